/*
 * Evaluates semicolon-separated expressions against recorded values in the PlantDocument's
 * selected period and returns the result as formatted text. Calculate splits the expression into
 * five parts: value expression, number format, NaN symbol, period kind and offset. It resolves the
 * period through the Day/Month/Year helpers, which share GetOffset and read SelectedPeriodRow. It
 * then either formats a date (DateOffset, DateOf...) or loads a one-column RecordedValueTable and
 * formats its first value. Every exception inside Calculate is traced and turned into an error
 * text, so callers always get a string back.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;

using Melleren.Common;
using Melleren.DataAccess;

namespace Melleren.Facade
{
    public class ExpressionCalculator
	{
		/// <summary>
		/// Supplies the selected period (SelectedPeriodRow) and the default number format used when
		/// the expression gives none.
		/// </summary>
		PlantDocument m_plantDoc;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExpressionCalculator"/> class.
		/// </summary>
		/// <param name="doc">The current <see cref="PlantDocument"/></param>
		public ExpressionCalculator( PlantDocument doc)
		{
			m_plantDoc = doc;
		}

		/// <overloads>
		/// Berechnet den Ausdruck
		/// </overloads>
		/// <summary>
		/// Berechnet den Ausdruck im Kontext der aktiven Anlage und der ausgewählten Periode
		/// </summary>
		/// <param name="expr">Der Ausdruck</param>
		/// <param name="culture">Die Ländercodierung</param>
		/// <returns>Das berechnete Ergebnis oder der Ausdruck (wenn ein Fehler auftritt)</returns>
		public string Calculate( string expr, CultureInfo culture)
		{
			try
			{
				// Ausdruck: "Mittelwert;'#0,00';'N/A';"Day";'-1;-1'"
				string[] sParams = expr.Split(new char[] { ';' }, 5);

				string sOffset = (sParams.Length>4) ? sParams[4].Trim().Trim('\'') : string.Empty;
				string sPeriod = (sParams.Length>3) ? sParams[3].Trim().Trim('\'') : "Day";
				string sNanSymbol = (sParams.Length>2) ? sParams[2].Trim().Trim('\'') : string.Empty;
				string sFormat = (sParams.Length>1) ? sParams[1].Trim().Trim('\'') : m_plantDoc.DocumentSettings.NumberFormat;
				string sExpr = (sParams.Length>0) ? sParams[0].Trim() : string.Empty;

				// DateOffset resolves its own period and returns before the period check below,
				// because it needs no recorded value.
				if (sExpr.Equals("DateOffset",StringComparison.OrdinalIgnoreCase))
				{
					return CalulateDateOffset(sFormat,sNanSymbol, sPeriod, sOffset);
				}
				Period p;
				if (sPeriod.Equals("Day", StringComparison.OrdinalIgnoreCase))
				{
					p = GetDayPeriod(sOffset);
				}
				else if (sPeriod.Equals("Month",StringComparison.OrdinalIgnoreCase))
				{
					p = GetMonthPeriod(sOffset);
				}
				else if (sPeriod.Equals("Year",StringComparison.OrdinalIgnoreCase))
				{
					p = GetYearPeriod(sOffset);
				}
				else
				{
					// An unknown period kind ends in the catch below, so the caller gets the error
					// text, not the NaN symbol.
					throw new ArgumentException("Ungültiger Zeitraum (Period)");
				}
				if (sExpr.StartsWith("DateOf",StringComparison.OrdinalIgnoreCase))
				{
					return CalculateDateOfMinMax(sExpr, sFormat, sNanSymbol, p);
				}

				// Only the first row is read, so the table is expected to hold one value for the
				// whole range. An empty table or a null or NaN cell yields the NaN symbol.
				RecordedValueTable tempTable = new RecordedValueTable(m_plantDoc);
				tempTable.AddColumn(sExpr);

				// Messwerte laden
				tempTable.LoadRecordedValues( p.First, p.Last, ValueBase.V);

				if (tempTable.Rows.Count <1)
				{
					return sNanSymbol;
				}
				DataRow row = tempTable.Rows[0];

				if (row.IsNull(sExpr))
					return sNanSymbol;
				// The cast requires the cell to hold a boxed double; any other type throws and
				// ends in the error text.
				double val = (double)row[sExpr];
				if (double.IsNaN(val))
					return sNanSymbol;
				return val.ToString(sFormat, culture);

			}
			catch(Exception ex)
			{
				Framework.FWTrace.TraceException(ex);
				return string.Format("Fehler im Ausdruck: '{0}'", expr);
			} 
		
		}

		/// <summary>
		/// Berechnet den Ausdruck im Kontext der aktiven Anlage und der ausgewählten Periode
		/// </summary>
		/// <param name="expr">Der Ausdruck</param>
		/// <returns>Das berechnete Ergebnis oder der Ausdruck (wenn ein Fehler auftritt)</returns>
		public string Calculate( string expr)
		{
			return Calculate( expr, CultureInfo.CurrentUICulture);
		}
		/// <summary>
		/// Parses offsets such as "Last-2" or "First+3". The text before the first '+' or '-'
		/// selects the anchor, and the rest, sign included, is the count. "Last-2" gives
		/// fromFirstDay false and -2, while "+1" gives true and 1, because any prefix other than
		/// "Last" (even an empty one) anchors on the first day. An offset with no sign makes
		/// Substring fail, and every failure here is rethrown as ArgumentException.
		/// </summary>
		private int GetOffset(string sOffset, out bool fromFirstDay)
		{
			try
			{
				int idxMinusOrPlus = sOffset.IndexOfAny(new char[]{'+','-'});

				fromFirstDay= (!string.Equals(sOffset.Substring(0,idxMinusOrPlus).Trim(), "Last", StringComparison.OrdinalIgnoreCase));

				return Convert.ToInt32(sOffset.Substring(idxMinusOrPlus, sOffset.Length - idxMinusOrPlus));
			}
			catch
			{
				throw new ArgumentException("Ungültige Angabe für den Offset", "sOffset");
			}

		}

		/// <summary>
		/// Without an offset the whole selected range is used. With one, the result is a single day
		/// shifted from FirstDay or LastDay: "Last-1" gives the day before LastDay as both bounds.
		/// With no selected period, a default Period is returned.
		/// </summary>
		private Period GetDayPeriod(string sOffset)
		{
			if (m_plantDoc.SelectedPeriodRow == null)
				return new Period();

			if (string.IsNullOrEmpty(sOffset))
				return new Period(m_plantDoc.SelectedPeriodRow.FirstDay.Date, m_plantDoc.SelectedPeriodRow.LastDay.Date);

			bool fromFirstDay;
			int offset = GetOffset(sOffset, out fromFirstDay);

			DateTime dayFirst;
			if (fromFirstDay)
				dayFirst = m_plantDoc.SelectedPeriodRow.FirstDay.AddDays(offset).Date;
			else
				dayFirst = m_plantDoc.SelectedPeriodRow.LastDay.AddDays(offset).Date;
			return new Period(dayFirst, dayFirst);
		}


		/// <summary>
		/// The offset is mandatory and is checked before the selection, so an empty offset throws
		/// even when no period is selected. After shifting, the date snaps to the whole calendar
		/// month: a FirstDay in mid-March with "First-1" gives the 1st through the last day of
		/// February.
		/// </summary>
		private Period GetMonthPeriod(string sOffset)
		{
			if (string.IsNullOrEmpty(sOffset))
				throw new ArgumentException("Es muss eine Angabe für den Offset geben, wenn Monate aggregiert werden!", "sOffset");

			if (m_plantDoc.SelectedPeriodRow == null)
				return new Period();

			bool fromFirstDay;
			int offset = GetOffset(sOffset, out fromFirstDay);

			DateTime monthFirst;
			if (fromFirstDay)
				monthFirst = m_plantDoc.SelectedPeriodRow.FirstDay.AddMonths(offset).Date;
			else
				monthFirst = m_plantDoc.SelectedPeriodRow.LastDay.AddMonths(offset).Date;

			// Monatserster
			monthFirst = new DateTime(monthFirst.Year, monthFirst.Month, 1);

			// Monatsletzter
			DateTime monthLast = monthFirst.AddMonths(1).AddDays(-1);

			return new Period(monthFirst, monthLast);
		}

		/// <summary>
		/// Works like the month case but snaps to the whole calendar year of the shifted date, from
		/// 1 January to 31 December.
		/// </summary>
		private Period GetYearPeriod(string sOffset)
		{
			if (string.IsNullOrEmpty(sOffset))
				throw new ArgumentException("Es muss eine Angabe für den Offset geben, wenn Jahre aggregiert werden!", "sOffset");

			if (m_plantDoc.SelectedPeriodRow == null)
				return new Period();

			bool fromFirstDay;
			int offset = GetOffset(sOffset, out fromFirstDay);

			DateTime yearFirst;
			if (fromFirstDay)
				yearFirst = m_plantDoc.SelectedPeriodRow.FirstDay.AddYears(offset).Date;
			else
				yearFirst = m_plantDoc.SelectedPeriodRow.LastDay.AddYears(offset).Date;

			// Jahresanfang
			yearFirst = new DateTime(yearFirst.Year, 1, 1);

			// Jahresende
			DateTime yearLast = yearFirst.AddYears(1).AddDays(-1);

			return new Period(yearFirst, yearLast);
		}

		/// <summary>
		/// Returns "?" when nothing is selected. Otherwise only the start of the resolved period is
		/// formatted with fmt, so the format part must be a date format here.
		/// </summary>
		private string CalulateDateOffset(string fmt, string nanSymbol, string period, string sOffset)
		{
			if (m_plantDoc.SelectedPeriodRow == null)
				return "?";

			Period p;
			if (period.Equals("Day", StringComparison.OrdinalIgnoreCase))
				p = GetDayPeriod(sOffset);
			else if (period.Equals("Month", StringComparison.OrdinalIgnoreCase))
				p= GetMonthPeriod(sOffset);
			else if (period.Equals("Year", StringComparison.OrdinalIgnoreCase))
				p= GetYearPeriod(sOffset);
			else	
				throw new ArgumentException("Ungültiger Zeitraum (Period)");
			return p.First.ToString(fmt);
		}

		/// <summary>
		/// Expects "DateOfMin(x)" or "DateOfMax(x)". The text between the first '(' and the first
		/// ')' is the column to load, and the text between "DateOf" and '(' picks the function.
		/// Malformed parentheses, any other function name, or a search that finds no usable value
		/// all yield the NaN symbol.
		/// </summary>
		private string CalculateDateOfMinMax(string exp, string fmt, string nanSymbol, Period p)
		{
			int idxOpen = exp.IndexOf('(');
			int idxClose = exp.IndexOf(')');

			if (idxOpen < 0 || idxOpen < 0 || idxOpen >= idxClose)
				return nanSymbol;

			string data = exp.Substring(idxOpen + 1, idxClose - idxOpen - 1);
			string func = exp.Substring("DateOf".Length, idxOpen - "DateOf".Length).Trim().ToUpper();

			RecordedValueTable t = new RecordedValueTable(m_plantDoc);
			t.AddColumn(data);

			// Messwerte laden
			t.LoadRecordedValues(p.First, p.Last, ValueBase.V);


			DateTime date;

			if (func == "MIN")
				date = this.FindMinDate(t, data);
			else if (func =="MAX")
				date = this.FindMaxDate(t, data);	
			else 
				date = DateTime.MinValue;
			
			// DateTime.MinValue is the "not found" marker returned by FindMinDate and FindMaxDate.
			return (date> DateTime.MinValue) 
				? date.ToString(fmt) 
				: nanSymbol;
		}

		/// <summary>
		/// Scans every row, skipping null and NaN cells. The strict comparison keeps the first row
		/// in table order when values tie. Returns that row's RecDateColumn value, or
		/// DateTime.MinValue when no usable value exists.
		/// </summary>
		private DateTime FindMinDate(RecordedValueTable table, string colName)
		{
			DateTime min = DateTime.MinValue;
			double minVal = double.MaxValue;

			foreach(DataRow row in table.Rows)
			{
				if (row.IsNull(colName))
					continue;
				double v = (double)row[colName];
				if (double.IsNaN(v))
					continue;
				if (v < minVal)
				{
					minVal = v;
					min = (DateTime)row[table.RecDateColumn];
				}
			}

			return min;
		}

		/// <summary>
		/// Mirrors FindMinDate, starting from the most negative double; ties also keep the first
		/// row in table order.
		/// </summary>
		private DateTime FindMaxDate(RecordedValueTable table, string colName)
		{
			DateTime max = DateTime.MinValue;
			double maxVal = double.MinValue;

			foreach(DataRow row in table.Rows)
			{
				if (row.IsNull(colName))
					continue;
				double v = (double)row[colName];
				if (double.IsNaN(v))
					continue;
				if (v > maxVal)
				{
					maxVal = v;
					max = (DateTime)row[table.RecDateColumn];
				}
			}

			return max;
		}
	}
}
