/*
 * Evaluates small semicolon-separated report expressions against a plant document and returns the
 * result as text. Calculate splits the expression and turns the period kind and offset into a date
 * range with the Get…Period helpers, relative to the document's selected period. It then does one
 * of three things: formats a date (DateOffset), finds the date of a column's minimum or maximum
 * (DateOf…), or formats the first loaded recorded value of a column. Any exception is traced and
 * returned as an error string rather than thrown to the caller.
 */
using System;
using Melleren.Common;
using Melleren.Facade;
using Nevron.GraphicsCore;
using Nevron.Diagram;
using Nevron.Chart;
using System.Data;
using Melleren.Common.Data;
using Melleren.Framework;

namespace Melleren.Reports
{
	public class ExpressionCalculator
	{
		private PlantDocument m_plantDoc;
		
		public ExpressionCalculator(PlantDocument doc)
		{
			m_plantDoc = doc;
		}

		public string Calculate(string expr)
		{
			try
			{
				// Fields are function; format; NaN symbol; period; offset, e.g. "Temp1; '0.00';
				// '-'; Month; Last -1". The limit of 5 keeps any further semicolons inside the
				// offset field. Missing fields fall back to the document number format, an empty
				// NaN symbol, Day and no offset.
				string[] token = expr.Split(new char[] { ';' }, 5);
				string displayFormat = token.Length > 1 ? token[1].Trim().Trim('\'') : m_plantDoc.DocumentSettings.NumberFormat;
				string nanSymbol = token.Length>2 ? token[2].Trim().Trim('\'') : "";
				string period = token.Length>3 ? token[3].Trim().Trim('\'') : "Day";
				string sOffset = token.Length>4 ? token[4].Trim().Trim('\'') : "";
				string func = token.Length>0 ? token[0].Trim() : "";

				if(func.Equals("DateOffset", StringComparison.OrdinalIgnoreCase))
					return CalulateDateOffset(displayFormat, nanSymbol, period, sOffset);


				Period p;
				if (period.Equals("Day", StringComparison.OrdinalIgnoreCase))
					p = GetDayPeriod(sOffset);
				else if (period.Equals("Month", StringComparison.OrdinalIgnoreCase))
					p = GetMonthPeriod(sOffset);
				else if (period.Equals("Year", StringComparison.OrdinalIgnoreCase))
					p = GetYearPeriod(sOffset);
				else
					throw new ArgumentException("Ungültiger Zeitraum (Period)");

				// Prefix match, so every function starting with DateOf goes to the min/max date
				// search.
				if (func.StartsWith("DateOf", StringComparison.OrdinalIgnoreCase))
					return CalculateDateOfMinMax(func, displayFormat, nanSymbol, p);
				else
				{
					RecordedValueTable tab = new RecordedValueTable(m_plantDoc);
					tab.AddColumn(func);
					tab.LoadRecordedValues(p.First, p.Last, ValueBase.UserRelevantOnly);

					// Only the first loaded row is read; no rows, a null cell or NaN all yield the
					// NaN symbol.
					if (tab.Rows.Count < 1 || tab.Rows[0].IsNull(func))
						return nanSymbol;
					double v = (double)tab.Rows[0][func];

					if (double.IsNaN(v))
						return nanSymbol;
					else
						return v.ToString(displayFormat);
				}
			}
			catch(Exception ex)
			{
				FWTrace.TraceException(ex);
				return string.Format("Fehler im Ausdruck: '{0}'", expr);
			}
		}

		/// <summary>
		/// Splits an offset like "LAST -1" at its first sign. The word before the sign selects
		/// LastDay when it is Last (any case) and FirstDay otherwise; the signed rest is the count,
		/// here -1. "+2" gives FirstDay and 2. Text without a sign, or with a non-numeric count,
		/// becomes an ArgumentException.
		/// </summary>
		private int GetOffset(string sOffset, out bool fromFirstDay)
		{
			try
			{
				int offsetPos = sOffset.IndexOfAny(new char[] { '+', '-' });
				fromFirstDay = ! sOffset.Substring(0, offsetPos).Trim().Equals("Last", StringComparison.OrdinalIgnoreCase);
				return Convert.ToInt32(sOffset.Substring(offsetPos, sOffset.Length - offsetPos));
			}
			catch
			{
				throw new ArgumentException("Ungültige Angabe für den Offset", "sOffset");
			}
		}

		/// <summary>
		/// With no offset, the whole selected period is returned; otherwise a single day shifted by
		/// the offset from its first or last day.
		/// </summary>
		private Period GetDayPeriod(string sOffset)
		{
			bool fromFirstDay;
			int offset; 
			DateTime d;

			if (string.IsNullOrEmpty(sOffset))
				return new Period(m_plantDoc.SelectedPeriodRow.FirstDay.Date, m_plantDoc.SelectedPeriodRow.LastDay.Date);

			offset = GetOffset(sOffset, out fromFirstDay);
			if (fromFirstDay)
				d = m_plantDoc.SelectedPeriodRow.FirstDay.AddDays(offset).Date;
			else
				d = m_plantDoc.SelectedPeriodRow.LastDay.AddDays(offset).Date;
			
			return new Period(d, d);
		}
		private Period GetMonthPeriod(string sOffset)
		{
			if (string.IsNullOrEmpty(sOffset))
				throw new ArgumentException("Es muss eine Angabe für den Offset geben, wenn Monate aggregiert werden!", "sOffset");

			bool fromFirstDay;
			int offset = GetOffset(sOffset, out fromFirstDay);
			DateTime d, d1, d2;
			if (fromFirstDay)
				d = m_plantDoc.SelectedPeriodRow.FirstDay.AddMonths(offset).Date;
			else
				d = m_plantDoc.SelectedPeriodRow.LastDay.AddMonths(offset).Date;
			// Snaps to the first of the shifted month and ends on the day before the next month's
			// first, so the result covers the whole calendar month, e.g. "Last -1" with LastDay in
			// March gives all of February.
			d = new DateTime(d.Year, d.Month, 1);
			d1 = d.AddMonths(1);
			d2 = d1.AddDays(-1);

			return new Period(d, d2);
		}
		private Period GetYearPeriod(string sOffset)
		{
			if (string.IsNullOrEmpty(sOffset))
				throw new ArgumentException("Es muss eine Angabe für den Offset geben, wenn Jahre aggregiert werden!", "sOffset");

			bool fromFirstDay;
			int offset = GetOffset(sOffset, out fromFirstDay);
			DateTime d, d1, d2;
			if (fromFirstDay)
				d = m_plantDoc.SelectedPeriodRow.FirstDay.AddYears(offset).Date;
			else
				d = m_plantDoc.SelectedPeriodRow.LastDay.AddYears(offset).Date;
			// Same as the month case for calendar years, covering the whole shifted year.
			d = new DateTime(d.Year, 1, 1);
			d1 = d.AddYears(1);
			d2 = d1.AddDays(-1);

			return new Period(d, d2);
		}

		/// <summary>
		/// Resolves the period the same way as Calculate but only formats its first day; returns
		/// "?" when no period is selected.
		/// </summary>
		private string CalulateDateOffset(string fmt, string nanSymbol, string period, string sOffset)
		{
			if (m_plantDoc.SelectedPeriodRow == null)
				return "?";

			Period p;
			if (period.Equals("Day", StringComparison.OrdinalIgnoreCase))
				p = GetDayPeriod(sOffset);
			else if (period.Equals("Month", StringComparison.OrdinalIgnoreCase))
				p = GetMonthPeriod(sOffset);
			else if (period.Equals("Year", StringComparison.OrdinalIgnoreCase))
				p = GetYearPeriod(sOffset);
			else
				throw new ArgumentException("Ungültiger Zeitraum (Period)");

			return p.First.ToString(fmt);
		}


		private string CalculateDateOfMinMax(string exp, string fmt, string nanSymbol, Period p)
		{
			int pos1 = exp.IndexOf('(');
			int pos2 = exp.IndexOf(')');

			if (pos1 < 0 || pos1 < 0 || pos1 >= pos2)
				return nanSymbol;

			// For "DateOfMax(Temp1)": pos1 is 9 and pos2 is 15, so the column is "Temp1" and the
			// type is "MAX". Any other type leaves MinValue, which yields the NaN symbol.
			string colName = exp.Substring(pos1 + 1, pos2 - pos1 - 1);
			string expType = exp.Substring("DateOf".Length, pos1 - "DateOf".Length).Trim().ToUpper();

			RecordedValueTable tab = new RecordedValueTable(m_plantDoc);
			tab.AddColumn(colName);
			tab.LoadRecordedValues(p.First, p.Last, ValueBase.UserRelevantOnly);

			DateTime d;
			if(expType == "MIN")
				d = FindMinDate(tab, colName);
			else if (expType == "MAX")
				d = FindMaxDate(tab, colName);
			else
				d = DateTime.MinValue;

			if (d > DateTime.MinValue)
				return d.ToString(fmt);
			else
				return nanSymbol;
		}
		/// <summary>
		/// Keeps the date of the row with the smallest non-null, non-NaN value; the strict
		/// comparison keeps the earlier row on ties. With no usable row it returns MinValue, which
		/// the caller turns into the NaN symbol.
		/// </summary>
		private DateTime FindMinDate(RecordedValueTable table, string colName)
		{
			DateTime date = DateTime.MinValue;
			double minValue = double.MaxValue;

			foreach (DataRow row in table.Rows)
			{
				if (row.IsNull(colName))
					continue;

				double value = (double) row[colName];
				if (double.IsNaN(value))
					continue;

				if (value < minValue)
				{
					minValue = value;
					date = (DateTime) row[table.RecDateColumn];
				}
			}

			return date;
		}
		/// <summary>
		/// Mirror of FindMinDate for the largest value.
		/// </summary>
		private DateTime FindMaxDate(RecordedValueTable table, string colName)
		{
			DateTime date = DateTime.MinValue;
			double maxValue = double.MinValue;

			foreach (DataRow row in table.Rows)
			{
				if (row.IsNull(colName))
					continue;

				double value = (double)row[colName];
				if (double.IsNaN(value))
					continue;

				if (value > maxValue)
				{
					maxValue = value;
					date = (DateTime)row[table.RecDateColumn];
				}
			}

			return date;
		}
	}
}
