/*
 * Turns recorded values into a box chart. The chart type expression "BoxChart(groupBy, alphaOpen,
 * alphaClose, alphaLow, alphaHigh, idxMedian, idxLow, idxHigh)" is parsed once in the constructor.
 * For each stock series, rows are sorted by RecDate and grouped by year or month. Each group's
 * samples are reduced through Statistics.QA at the four alphas, giving one open/high/low/close
 * point. The flag m_IsFirstStockSeries stays true until the first stock series has been bound, and
 * while it is true the binder also rebuilds the labels of axis 2 and can feed three optional
 * scatter series.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;

using Nevron.NChart;
using Obrotro.Math;
using Melleren.Framework;
using Melleren.Facade;
using Melleren.Common;
using Melleren.Common.Data;

namespace Melleren.Reports
{
	/// <summary>
	/// Specialnkik for the Box-Diagram.
	/// </summary>
	public class BoxChartBinder : ChartBinder
	{
		private ValueBase m_GroupBy = ValueBase.Year;
		/// <summary>
		/// Defaults for the four alphas; each can be overridden by arguments 2 to 5 and must lie
		/// between 0 and 1.
		/// </summary>
		private double m_AlphaOpen = 0.15;
		private double m_AlphaClose = 0.85;
		private double m_AlphaLow = 0.05;
		private double m_AlphaHigh = 0.95;
		/// <summary>
		/// Positions in m_Chart.Series of the optional scatter series; -1 means none, and
		/// GetXYSeries then returns null.
		/// </summary>
		private int m_IdxMedianSeries = -1;
		private int m_IdxLowSeries = -1;
		private int m_IdxHighSeries = -1;
		private bool m_IsFirstStockSeries = true;

		internal BoxChartBinder(NChart chart, PlantDocument doc, string chartType)
			: base(chart, doc)
		{
			InitFromChartType(chartType);
		}

		private void InitFromChartType(string chartTypeExp)
		{
			string func, args;
			
			// Example: "BoxChart(Month, 0.1, 0.9, 0, 1, 3, 4, 5)" groups by month, sets all four
			// alphas and names series 3, 4 and 5. With fewer than 5 parts only the grouping is
			// read, and with 5 to 7 parts the indices are ignored.
			ParseChartTypeExpression(chartTypeExp, out func, out args);
			// If the regex finds no word, func is null, and comparing it gives a nonzero result,
			// so the exception is thrown.
			if (string.Compare("BoxChart", func, true) != 0)
				throw new ArgumentOutOfRangeException("chartType", func,
					"Der Diagrammtyp muss 'BoxChart' sein!");
			if (string.IsNullOrEmpty(args))
				return;

			string[] sa = args.Split(new char[]{','});
			if (sa.Length >= 1)
				m_GroupBy = ParseValueBase(sa[0].Trim(), ValueBase.Year);
			if (sa.Length >= 5)
			{
				m_AlphaOpen = ParseAlpha(sa[1].Trim(), m_AlphaOpen);
				m_AlphaClose = ParseAlpha(sa[2].Trim(), m_AlphaClose);
				m_AlphaLow = ParseAlpha(sa[3].Trim(), m_AlphaLow);
				m_AlphaHigh = ParseAlpha(sa[4].Trim(), m_AlphaHigh);
			}
			if (sa.Length >= 8)
			{
				m_IdxMedianSeries = ParseSeriesIndex(sa[5].Trim());
				m_IdxLowSeries = ParseSeriesIndex(sa[6].Trim());
				m_IdxHighSeries = ParseSeriesIndex(sa[7].Trim());
			}
			// The Day check comes after parsing, so a parsed Day value is always replaced by Year.
			if (m_GroupBy == ValueBase.Day)
			{
				FWTrace.TraceWarning("Die Gruppierung nach Tagesweten ist nicht zulässog. Es werden Jahreswerte verwendet!");
				m_GroupBy = ValueBase.Year;
			}
		}

		private double ParseAlpha(string s, double def)
		{
			try
			{
				double d = Convert.ToDouble(s, NumberFormatInfo.InvariantInfo);
				// An out-of-range value throws into this method's own catch, so a bad format and a
				// bad range both trace an error and return the default.
				if (d < 0.0 || d > 1.0)
					throw new ArgumentException();
				return d;
			}
			catch
			{
				FWTrace.TraceError("Die Angabe von die 'alpha' Wertem im BoxChart- Ausdruck muss eine Zahl von 0.0 bis 1.0 sein.");
				return def;
			}
		}

		private int ParseSeriesIndex(string s)
		{
			try
			{
				return Convert.ToInt32(s, NumberFormatInfo.InvariantInfo);
			}
			catch
			{
				FWTrace.TraceError("Die Angabe von 'index' Werten BoxChart-Ausdruck muss eine ganze Zahl sein.");
				// -1 makes GetXYSeries return null, so that optional series is left out.
				return -1;
			}
		}

		private void ParseChartTypeExpression(string expression, out string func, out string args)
		{
			// func is the leading word, and args is everything from the first '(' to the last ')'.
			// "BoxChart(Year,0.1)" gives func "BoxChart" and args "Year,0.1"; without parentheses,
			// args is null.
			Regex re = new Regex(@"^\s*(?<func>\w+)\s*(\((?<args>.*)\))*");
			Match m = re.Match(expression);
			Group g = m.Groups["func"];
			func = g.Success ? g.Value : null;
			g = m.Groups["args"];
			args = g.Success ? g.Value.Trim() : null;
		}

		protected override void BindChartCommonSeries(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item)
		{
		}

		protected override void BindChartSeries(RecordedValueTable table, NHighLowSeries series, ChartBindingData.SeriesItem item)
		{
			base.BindChartSeries(table, series, item);
		}

		protected override void BindChartSeries(RecordedValueTable table, NStockSeries series, ChartBindingData.SeriesItem item)
		{
			// The flag is not cleared on this return, so the next stock series is still treated as
			// the first one.
			if (string.IsNullOrEmpty(item.ExpYValue))
			{
				FWTrace.TraceError("Bei Box-Diagrammen muss es einen Ausdruck 'ExpYValue' geben!");
				return;
			}

			// x-Achswerte werden geputzt und komplett (also nicht aus den Serienwerten) befüllt
			if (m_IsFirstStockSeries)
				((NAxis)m_Chart.Axes[2]).Labels.Clear();
			
			// For the first series the labels on axis 2 were just cleared, so the grouping below
			// rebuilds them from scratch.
			DataColumn xCol = table.RecDateColumn;
			DataColumn yCol = table.Columns[item.ExpYValue]; 
			
			// Only Year and Month add points; any other grouping adds nothing but still clears the
			// flag.
			if (m_GroupBy == ValueBase.Year)
				AddValuesGroupedByYear(table, series, item, xCol, yCol);
			else if (m_GroupBy == ValueBase.Month)
				AddValuesGroupedByMonth(table, series, item, xCol, yCol);

			m_IsFirstStockSeries = false;
		}

		private void AddValuesGroupedByYear(RecordedValueTable table, NStockSeries series, ChartBindingData.SeriesItem item, DataColumn xCol, DataColumn yCol)
		{
			// -1 means no group has been seen yet, so the first row does not flush. Example: rows
			// from 2019-03, 2019-07 and 2020-01 flush the two 2019 samples when the 2020 row
			// arrives, dated 2019-01-01, and the 2020 group is flushed after the loop. A group
			// whose values are all null still produces a call, with an empty array.
			int iCurYear = -1;
			List<double> samples = new List<double>();
			DateTime dt;
			foreach (DataRow row in table.Select(null, "RecDate"))
			{
				dt = (DateTime)row[table.RecDateColumn];
				if (iCurYear != dt.Year)
				{
					if (iCurYear > 0)
					{
						AddValues(series, item, xCol, yCol, new DateTime(iCurYear, 1, 1), samples.ToArray());
						samples.Clear();
					}
					iCurYear = dt.Year;
				}
				if (!row.IsNull(yCol))
					samples.Add((double)row[yCol]);
			}
			if (iCurYear > 0)
			{
				AddValues(series, item, xCol, yCol, new DateTime(iCurYear, 1, 1), samples.ToArray());
				samples.Clear();
			}
		}

		private void AddValuesGroupedByMonth(RecordedValueTable table, NStockSeries series, ChartBindingData.SeriesItem item, DataColumn xCol, DataColumn yCol)
		{
			int iCurYear = -1;
			int iCurMonth = -1;
			List<double> samples = new List<double>();
			DateTime dt;
			foreach (DataRow row in table.Select(null, "RecDate"))
			{
				dt = (DateTime)row[table.RecDateColumn];
				// The key is year plus month, so March of two different years forms two separate
				// groups, each dated the first of its month.
				if (iCurYear != dt.Year || iCurMonth != dt.Month)
				{
					if (iCurYear > 0)
					{
						AddValues(series, item, xCol, yCol, new DateTime(iCurYear, iCurMonth, 1), samples.ToArray());
						samples.Clear();
					}
					iCurYear = dt.Year;
					iCurMonth = dt.Month;
				}
				if (!row.IsNull(yCol))
					samples.Add((double)row[yCol]);
			}
			if (iCurYear > 0)
			{
				AddValues(series, item, xCol, yCol, new DateTime(iCurYear, iCurMonth, 1), samples.ToArray());
				samples.Clear();
			}
		}

		private void AddValues(NStockSeries series, ChartBindingData.SeriesItem item, DataColumn xCol, DataColumn yCol, DateTime dt, double[] samples)
		{
			double dOpen = Statistics.QA(m_AlphaOpen,  samples);
			double dClose = Statistics.QA(m_AlphaClose, samples);
			double dLow = Statistics.QA(m_AlphaLow,   samples);
			double dHigh = Statistics.QA(m_AlphaHigh,  samples);

			// CheckValues comes from the base class; AddStock takes its values in the order open,
			// high, low, close.
			if (CheckValues(dOpen, dClose, dHigh, dLow))
			{
				series.XValues.Add(dt); 
				series.AddStock(dOpen, dHigh, dLow, dClose);
				AddLabel(series, item, dt);
			}
			else if (!item.SkipNullValues)  // Achselwerte können nicht fehlen!
			{
				series.XValues.Add(dt);
				series.AddStock(0,0,0,0);
				AddLabel(series, item, dt);
			}

			// optional können auch die Serien mit Median, Min und Max mitlaufen
			if (m_IsFirstStockSeries)
			{
				NXYScatterSeries s = GetXYSeries(m_IdxMedianSeries);
				if (s != null)
					AddXYSeriesValue(s, item, dt, Statistics.QA(0.5, samples));
				s = GetXYSeries(m_IdxLowSeries);
				if (s != null)
					AddXYSeriesValue(s, item, dt, dLow);
				s = GetXYSeries(m_IdxHighSeries);
				if (s != null)
					AddXYSeriesValue(s, item, dt, dHigh);
			}
		}

		private void AddXYSeriesValue(NXYScatterSeries s, ChartBindingData.SeriesItem item, DateTime dt, double d)
		{
			if (MathUtil.IsValid(d))
				s.AddXY(d, dt.ToOADate());
			else if (!item.SkipNullValues)  // Achselwerte können nicht fehlen!
			{
				s.Values.Add(DBNull.Value);
				s.XValues.Add(dt);
			}
		}

		private void AddLabel(NStockSeries series, ChartBindingData.SeriesItem item, DateTime dt)
		{
			// For the first series, one axis label is added per point so that the axis labels stay
			// in step with the points. The label stays empty unless LabelType is RecDate, or when
			// the format is invalid.
			AddSeriesLabel(series.Labels, item, dt);
			string s = string.Empty;

			// bei der ersten Serie wird die Achsenbeschriftung komplett von hier bestimmt
			if (m_IsFirstStockSeries)
			{
				if (string.Equals(item.LabelType, "RecDate", StringComparison.InvariantCultureIgnoreCase))
				{
					if (string.IsNullOrEmpty(item.LabelFormat))
						s = dt.ToShortDateString();
					else
					{
						try
						{
							s = dt.ToString(item.LabelFormat);
						}
						catch
						{
							FWTrace.TraceWarning(string.Format("Ungültiges Datumsformat = '{0}'", item.LabelFormat));
						}
					}
				}
				((NAxis)m_Chart.Axes[2]).Labels.Add(s);
			}
		}

		private NXYScatterSeries GetXYSeries(int index)
		{
			// A negative, out-of-range or non-scatter index yields null.
			if (index >= 0 && index < m_Chart.Series.Count)
				if (m_Chart.Series[index] is NXYScatterSeries)
					return (NXYScatterSeries)m_Chart.Series[index];
			return null;
		}
	}
}
