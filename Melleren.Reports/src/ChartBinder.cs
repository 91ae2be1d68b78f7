/*
 * Fills the series of an NChart with recorded plant values described by the chart's binding data,
 * then clamps outlying points so they stay near the axis scale. The static Create factories read
 * the binding data and pick BoxChartBinder or this class. RefreshChartData then drives one pass:
 * it clears the series and collects every series' expressions as columns of one shared
 * RecordedValueTable. It loads that table for the configured period, binds each series by type
 * (stock, high-low, or common with an optional aggregate interval), and lets ChartPropertyBinder
 * bind the remaining chart properties last. Series with their own period expression get a separate
 * table loaded per series.
 */
using Nevron.NChart;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.Facade;
using System.Data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Melleren.Reports
{
    /// <summary>
    /// Provides the functionality to bind data to a NChart object.
    /// </summary>
    public class ChartBinder
    {
        #region Constants

        /// <summary>
        /// Widens each fixed axis limit by this many multiples of its own size before values are
        /// clamped. For example, a fixed maximum of 50 gives a clamp limit of 50 + |50 * 100| =
        /// 5050, and a fixed minimum of -10 gives -10 - 1000 = -1010.
        /// </summary>
        private const double OutOfAxisScaleFactor = 100;

        #endregion Constants

        # region Fields

        /// <summary>
        /// The NChart object.
        /// </summary>
        protected NChart m_Chart;

        /// <summary>
        /// Stores the PlantDocument that is needed for data access.
        /// </summary>
        protected PlantDocument m_PlantDoc;

        #endregion Fields

        # region Constructor

        /// <summary>
        /// Initializes a new instance of the ChartBinder class.
        /// </summary>
        /// <param name="chart">The NChart object.</param>
        /// <param name="doc">The PlantDocument that is needed for data access.</param>
        protected ChartBinder(NChart chart, PlantDocument doc)
        {
            // Both references are kept for the binder's lifetime: every refresh reads and writes
            // series on m_Chart and reads binding data, the selected period and recorded values
            // through m_PlantDoc.
            m_Chart = chart;
            m_PlantDoc = doc;
        }

        #endregion Constructor

        # region Factory methods

        /// <summary>
        /// Creates an instance of ChartBinder with data defined by chartKey.
        /// </summary>
        /// <param name="chartKey">The key for the retrieval of binding data.</param>
        /// <param name="chart">The NChart object.</param>
        /// <param name="doc">The PlantDocument that is needed for data access.</param>
        /// <returns>The ChartBinder object.</returns>
        static public ChartBinder Create(string chartKey, NChart chart, PlantDocument doc)
        {
            // Looks up the chart row by key and delegates to the row overload, so both factories
            // choose the binder type by the same rules.
            return Create(doc.Chart.FindByChartKey(chartKey), chart, doc);
        }
        
        /// <summary>
        /// Creates an instance of ChartBinder with data defined by chartRow.
        /// </summary>
        /// <param name="chartRow">The DataRow containing the binding data.</param>
        /// <param name="chart">The NChart object.</param>
        /// <param name="doc">The PlantDocument that is needed for data access.</param>
        /// <returns>The ChartBinder object.</returns>
        static public ChartBinder Create(PlantDocumentData.ChartRow chartRow, NChart chart, PlantDocument doc)
        {
            // The binding data decides which binder is built; the chart row itself is not kept by
            // the binder.
            ChartBindingData data = doc.GetChartBindingData(chartRow);
            if (data != null)
            {
                // The type match is a case-insensitive prefix test, so any chart type whose text
                // begins with "BoxChart" gets the box binder, which also receives the full type
                // text.
                if (!string.IsNullOrEmpty(data.ChartType) && data.ChartType.StartsWith("BoxChart", StringComparison.InvariantCultureIgnoreCase))
                {
                    return new BoxChartBinder(chart, doc, data.ChartType);
                }
                // Any other chart type, including an empty one, gets the plain binder.
                return new ChartBinder(chart, doc);
            }
            // Without binding data no binder is created, so callers must handle a null result.
            return null;
        }

        #endregion Factory methods

        # region Methods

        /// <summary>
        /// Refreshes the NChart object's data.
        /// </summary>
        /// <param name="chartKey">Identifies the setting for the current chart to refresh.</param>
        public void RefreshChartData(string chartKey)
        {
            // Diagrammbindung holen
            ChartBindingData data = m_PlantDoc.GetChartBindingData(chartKey);
            // Returning here happens before ClearChartSeries, so a chart without binding data
            // keeps whatever series data it already showed.
            if (data == null)
            {
                FWTrace.TraceWarning(string.Format("Für das Diagramm '{0}' gibt es keine Bindungsdaten.", chartKey));
                return;
            }
            // Clear all Series-Data
            ClearChartSeries();
            // Neue DataTable erzeugen
            RecordedValueTable table = new RecordedValueTable(m_PlantDoc);
            // Alle Seriesdefinition übergehen
            foreach (ChartBindingData.SeriesItem item in data.Series)
            {
                // A binding whose index does not name an NSeries in the chart is skipped in both
                // passes; GetChartSeries returns null for it.
                if(GetChartSeries(item.SeriesIndex) == null)
                {
                    FWTrace.TraceWarning(string.Format("Für das Diagramm '{0}' existiert keine Serie mit dem Index = {1}", chartKey, item.SeriesIndex));
                    continue;
                }
                // Series with their own period expression get no columns in the shared table,
                // because BindChartSeries loads a separate table for them.
                if (IsSeriesWithPeriodExpression(item))
                    continue;
                AddColumns(table, item);
            }
            // Exrpessions in der Tablle holen, die als Wert in dem Attribut ausserhalb der Serien definiert wurden.
            // z.B. <XAxis>Date/Time</XAxis>
            ChartPropertyBinder propertyBinder = new ChartPropertyBinder(m_Chart, m_PlantDoc);
            // The property binder adds its own expression columns before the load, so every column
            // is in place when LoadRecValues fills the table.
            propertyBinder.AddExpressionCols(table, data);
            LoadRecValues(table, data);
            //Für jede Serienbindung einen Eintrag in ChartSeries
            foreach (ChartBindingData.SeriesItem item in data.Series)
            {
                // Second pass: the table is now loaded, so each valid series is named and then
                // bound from it.
                NSeries series = GetChartSeries(item.SeriesIndex);
                if (series != null)
                {
                    // The name is set even when the series has no Y expression and is left
                    // unbound.
                    series.Name = GetSeriesName(item, series.Name);
                    if (!string.IsNullOrEmpty(item.ExpYValue))
                    {
                        BindChartSeries(table, series, item);
                    }
                    else
                    {
                        FWTrace.TraceWarning(string.Format("Für die Serie '{0}' gibt es keinen Ausdruck zur Berechnung der Y-Werte!", series.Name));
                    }
                }
            }
            // Chart properties are bound last, after all series have received their values.
            propertyBinder.BindProperties(table, data);
        }
        
        /// <summary>
        /// Parses the period expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="func">The function.</param>
        /// <param name="args">The args.</param>
        public static void ParsePeriodExpression(string expression, out string func, out string args)
        {
            // Captures a leading word as func and the text between the first "(" and the last ")"
            // as args; for example, "YearOffset(-1, 0)" gives func "YearOffset" and args "-1, 0".
            Regex re = new Regex(@"^\s*(?<func>\w+)\s*(\((?<args>.*)\))*");
            Match match = re.Match(expression);
            Group group = match.Groups["func"];
            // When the text does not start with a word character there is no match and both
            // outputs become null.
            func = (group.Success) ? group.Value : null;
            group = match.Groups["args"];
            args = (group.Success) ? group.Value.Trim() : null;
        }

        /// <summary>
        /// Splits an aggregate expression into a function name and an interval. Empty input keeps
        /// the defaults AVG and Day. Text without parentheses is taken whole as the interval, so
        /// "Month" gives AVG over Month. "MAX(Year)" gives MAX and Year.
        /// </summary>
        public static void ParseAggregateExpression(string expression, out string func, out string interval)
        {
            func = "AVG";
            interval = "Day";
            if (string.IsNullOrEmpty(expression))
                return;
            // No parenthesis means the text names only the interval, and the function stays AVG.
            if (expression.IndexOfAny("()".ToCharArray()) < 0)
            {
                interval = expression;
                return;
            }
            
            // Same pattern as ParsePeriodExpression; if the text cannot be matched, func and
            // interval become null and BindChartCommonSeries treats them as unknown.
            Regex re = new Regex(@"^\s*(?<func>\w+)\s*(\((?<args>.*)\))*");
            Match match = re.Match(expression);
            Group group = match.Groups["func"];
            func = (group.Success) ? group.Value : null;
            group = match.Groups["args"];
            interval = (group.Success) ? group.Value.Trim() : null;
        }

        /// <summary>
        /// Parses the period expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="func">The func.</param>
        /// <param name="offset">The offset.</param>
        public static void ParsePeriodExpression(string expression, out string func, out int offset)
        {
            // Defaults returned for empty text or text without parentheses;
            // IsSeriesWithPeriodExpression treats "Default" as no period expression.
            func = "Default";
            offset = 0;
            if (string.IsNullOrEmpty(expression))
                return;
            // A bare word such as "YearCompare" without parentheses still yields "Default" and
            // offset 0.
            if (expression.IndexOfAny("()".ToCharArray()) < 0)
                return;

            // For example, "YearCompare(-1)" yields func "YearCompare" and offset -1.
            Regex re = new Regex(@"^\s*(?<func>\w+)\s*(\((?<args>.*)\))*");
            Match match = re.Match(expression);
            Group group = match.Groups["func"];
            func = (group.Success) ? group.Value : null;
            group = match.Groups["args"];
            if (group.Success)
            {
                // If the argument is not an integer, TryParse leaves offset at 0, so
                // "YearCompare(x)" behaves like "YearCompare(0)".
                int.TryParse(group.Value.Trim(), out offset);
            }
        }

        /// <summary>
        /// Lades a bereits angelegte Tabelle mit den aufgezeichneten 
        /// Werten (Dateitabellen Zeile für Zeile)
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="data">The data.</param>
        private void LoadRecValues(RecordedValueTable table, ChartBindingData data)
        {
            // An empty Period setting means the document's selected period is loaded unchanged.
            string strPeriod = string.IsNullOrEmpty(data.Period) ? "SelectedPeriod" : data.Period;

            string func;
            string passing;
            // Only the function name and the raw argument text are needed here; the offset loaders
            // convert the arguments themselves.
            ParsePeriodExpression(strPeriod, out func, out passing);
            string[] pArr;
            // The arguments are split on commas only, so "-1, 0" becomes "-1" and " 0"; the
            // surrounding spaces are accepted later by Convert.ToInt32.
            if (!string.IsNullOrEmpty(passing))
                pArr = passing.Split(',');
            else
                pArr = null;
            // The value base set in the chart binding data controls which value base the table is
            // loaded with; an unknown text falls back to Day with a warning.
            ValueBase valueBase = ParseValueBase(data.ValueBase, ValueBase.Day);
            // Function names are compared case-insensitively, and the first match loads the table
            // and returns.
            if (string.Equals(func, "SelectedPeriod", System.StringComparison.InvariantCultureIgnoreCase))
            {
                table.LoadRecordedValues(valueBase);
                return;
            }
            if (string.Equals(func, "YearOffset", System.StringComparison.InvariantCultureIgnoreCase))
            {
                LoadRecValuesWithYearOffset(table, valueBase, pArr);
                return;
            }
            if (string.Equals(func, "MonthOffset", System.StringComparison.InvariantCultureIgnoreCase))
            {
                LoadRecValuesWithMonthOffset(table,valueBase, pArr);
                return;
            }
            if (string.Equals(func, "DayOffset", System.StringComparison.InvariantCultureIgnoreCase))
            {
                LoadRecValuesWithDayOffset(table, valueBase, pArr);
                return;
            }
            // For an unknown period function no values are loaded, so the series receive no data
            // points from this table.
            FWTrace.TraceWarning(string.Format("Unbekannter Ausdruck für 'Period': '{0}'!", strPeriod));
        }

        /// <summary>
        /// Lädt Betriebsdaten für einen Betrachtungszeitraum plus eine Anzahl von abzuziehenden/dazuzurechnenden Jahren
        /// </summary>
        /// <param name="table">Die zu füllende Tabelle</param>
        /// <param name="valueBase">The value base.</param>
        /// <param name="sArr">Die Offsets für Anfang und Ende</param>
        private void LoadRecValuesWithYearOffset(RecordedValueTable table, ValueBase valueBase, string[] sArr)
        {
            // The offsets are applied to the selected period's first and last day, so without a
            // selected period nothing is loaded.
            PlantDocumentData.PeriodRow prow = m_PlantDoc.SelectedPeriodRow;
            if (prow == null)
            {
                FWTrace.TraceWarning("Es ist kein Betrachtungszeitraum ausgewählt!");
                return;
            }
            // Exactly two arguments are required: the offset for the start and the offset for the
            // end.
            if (sArr == null || sArr.Length != 2)
            {
                FWTrace.TraceWarning("Der Ausdruck 'YearOffset' erfordert zwei Parameter!");
                return;
            }
            int fYOffset;
            int tYOffset;
            // Any conversion failure, such as non-numeric text or a value outside the int range,
            // is reported and leaves the table unloaded.
            try
            {
                fYOffset = Convert.ToInt32(sArr[0], System.Globalization.CultureInfo.InvariantCulture);
                tYOffset = Convert.ToInt32(sArr[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                FWTrace.TraceWarning("Die Parameter 'fromOffset' und 'toOffset' im Ausdruck 'YearOffset(fromOffset, toOffset)' müssen numerisch sein!");
                return;
            }

            // For example, YearOffset(-1, 0) moves the start back one year and keeps the end, so a
            // one-year period grows to two years.
            DateTime fDate = prow.FirstDay.AddYears(fYOffset);
            DateTime tDate = prow.LastDay.AddYears(tYOffset);
            table.LoadRecordedValues(fDate, tDate, valueBase);
        }

        /// <summary>
        /// Lädt Betriebsdaten für einen Betrachtungszeitraum plus eine Anzahl von abzuziehenden/dazuzurechnenden Monaten
        /// </summary>
        /// <param name="table">Die zu füllende Tabelle</param>
        /// <param name="valueBase">The value base.</param>
        /// <param name="sArr">Die Offsets für Anfang und Ende</param>
        private void LoadRecValuesWithMonthOffset(RecordedValueTable table, ValueBase valueBase, string[] sArr)
        {
            // Same steps as the year variant, but the offsets are counted in months.
            PlantDocumentData.PeriodRow prow = m_PlantDoc.SelectedPeriodRow;
            if (prow == null)
            {
                FWTrace.TraceWarning("Es ist kein Betrachtungszeitraum ausgewählt!");
                return;
            }

            int fMOffset;
            int tMOffset;
            if (sArr == null || sArr.Length != 2)
            {
                FWTrace.TraceWarning("Der Ausdruck 'MonthOffset' erfordert zwei Parameter!");
                return;
            }
            try
            {
                fMOffset = Convert.ToInt32(sArr[0], System.Globalization.CultureInfo.InvariantCulture);
                tMOffset = Convert.ToInt32(sArr[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                FWTrace.TraceWarning("Die Parameter 'fromOffset' und 'toOffset' im Ausdruck 'MonthOffset(fromOffset, toOffset)' müssen numerisch sein!");
                return;
            }

            // AddMonths keeps the day where possible and otherwise uses the last day of the target
            // month, so day 31 moved into a 30-day month becomes day 30.
            DateTime fDate = prow.FirstDay.AddMonths(fMOffset);
            DateTime tDate = prow.LastDay.AddMonths(tMOffset);
            table.LoadRecordedValues(fDate, tDate, valueBase);
        }


        /// <summary>
        /// Lädt Betriebsdaten für einen Betrachtungszeitraum plus eine Anzahl von abzuziehenden/dazuzurechnenden Tage
        /// </summary>
        /// <param name="table">Die zu füllende Tabelle</param>
        /// <param name="valueBase">The value base.</param>
        /// <param name="sArr">Die Offsets für Anfang und Ende</param>
        private void LoadRecValuesWithDayOffset(RecordedValueTable table, ValueBase valueBase, string[] sArr)
        {
            // Same steps as the year variant, but the offsets are counted in days; for example,
            // DayOffset(-7, 7) widens the period by one week on each side.
            PlantDocumentData.PeriodRow prow = m_PlantDoc.SelectedPeriodRow;
            if (prow == null)
            {
                FWTrace.TraceWarning("Es ist kein Betrachtungszeitraum ausgewählt!");
                return;
            }

            int fDOffset;
            int tDOffset;
            if (sArr == null || sArr.Length != 2)
            {
                FWTrace.TraceWarning("Der Ausdruck 'DayOffset' erfordert zwei Parameter!");
                return;
            }
            try
            {
                fDOffset = Convert.ToInt32(sArr[0], System.Globalization.CultureInfo.InvariantCulture);
                tDOffset = Convert.ToInt32(sArr[1], System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                FWTrace.TraceWarning("Die Parameter 'fromOffset' und 'toOffset' im Ausdruck 'DayOffset(fromOffset, toOffset)' müssen numerisch sein!");
                return;
            }

            DateTime fDate = prow.FirstDay.AddDays(fDOffset);
            DateTime tDate = prow.LastDay.AddDays(tDOffset);
            table.LoadRecordedValues(fDate, tDate, valueBase);
        }
        
        /// <summary>
        /// The name is taken from the first that is set: the binding's Name, then its Y expression,
        /// then the series' current name. Macros in the chosen text are then replaced through
        /// TextProcessor.
        /// </summary>
        private string GetSeriesName(ChartBindingData.SeriesItem item, string defName)
        {
            string s;
            if (!string.IsNullOrEmpty(item.Name))
                s = item.Name;
            else
                if (!string.IsNullOrEmpty(item.ExpYValue))
                    s = item.ExpYValue;
                else
                    s = defName;

            return TextProcessor.Substitute(s);
        }

        /// <summary>
        /// Parses the value base.
        /// </summary>
        /// <param name="sBase">The s base.</param>
        /// <param name="def">The def.</param>
        /// <returns></returns>
        protected internal ValueBase ParseValueBase(string sBase, ValueBase def)
        {
            // Empty input yields Day; names are matched case-insensitively, and any other text
            // logs two warnings and returns def.
            if(string.IsNullOrEmpty(sBase))
                return ValueBase.Day;
            if (sBase.Equals("Day", StringComparison.InvariantCultureIgnoreCase))
                return ValueBase.Day;
            if (sBase.Equals("Month", StringComparison.InvariantCultureIgnoreCase))
                return ValueBase.Month;
            if (sBase.Equals("Year", StringComparison.InvariantCultureIgnoreCase))
                return ValueBase.Year;
            FWTrace.TraceWarning(string.Format("Unbekannte Verdichtungsstufe (ValueBase): '{0}'", sBase));
            FWTrace.TraceWarning(string.Format("Es wird die Standard-Verdichtungstufe '{0}' verwendet", def));
            return def;
        }

        /// <summary>
        /// Returns null when the index is outside the chart's series list or the entry there is not
        /// an NSeries.
        /// </summary>
        private NSeries GetChartSeries(int index)
        {
            if(index >= 0 && index < m_Chart.Series.Count)
            {
                NSeriesBase s = m_Chart.Series[index];
                if(s is NSeries)
                    return ((NSeries)s);
            }
            return null;
        }

        /// <summary>
        /// Replaces out of range values by nearest values of the axes.
        /// </summary>
        /// <param name="series">The chart series.</param>
        private void ReplaceOutOfRangeValues(NSeries series)
        {
            // Works in place on the series values, so it must run after a binder has filled them.
            object obj;
            double value;
            double minValue;
            double maxValue;
            CalculateMinMaxValue(series, out minValue, out maxValue);

            int valuesOutOfRange = 0;
            for (int i = 0; i < series.Values.Count; i++)
            {
                obj = series.Values[i];
                // Entries that are not doubles, such as DBNull cells from empty rows, are left as
                // they are.
                if (!(obj is double))
                    continue;

                value = (double)obj;

                // NaN is shown as an empty point and is not counted as out of range.
                if (double.IsNaN(value))
                {
                    series.Values[i] = Convert.DBNull;
                    continue;
                }

                // Values beyond the widened limits are set to the limit itself; for example, 9000
                // with a limit of 5050 becomes 5050.
                if (value < minValue)
                {
                    valuesOutOfRange++;
                    series.Values[i] = minValue;
                }
                else if (value > maxValue)
                {
                    valuesOutOfRange++;
                    series.Values[i] = maxValue;
                }
            }

            // One warning per series reports how many values were changed; nothing is logged when
            // all values were in range.
            if (valuesOutOfRange > 0)
                TraceValuesOutOfAxisScaleMessage(series, valuesOutOfRange);
        }

        /// <summary>
        /// Logs the series name, the number of changed values and OutOfAxisScaleFactor, so the
        /// message states how far outside the scale the changed values lay.
        /// </summary>
        private void TraceValuesOutOfAxisScaleMessage(NSeries series, int outOfRangeCount)
        {
            string message = string.Format(
                  "In der Serie '{0}' wurden {1} Wert(e) für die Anzeige geändert!\r\n" 
                + "    -> Die Werte liegen um das mehr {2}-fache ausserhalb des durch die Achsenskalierung vorgegebenen Bereichs " 
                + "und wurden auf das ensprechende Limit geändert.", series.Name, outOfRangeCount, OutOfAxisScaleFactor);
            FWTrace.TraceWarning(message);
        }

        /// <summary>
        /// Starts from the full double range and narrows it with every axis the series is displayed
        /// on, so the tightest fixed limit of all those axes wins.
        /// </summary>
        private void CalculateMinMaxValue(NSeries series, out double min, out double max)
        {
            // These extremes mean "no limit"; an axis whose minimum or maximum is automatic leaves
            // the matching side unrestricted.
            min = double.MinValue;
            max = double.MaxValue;

            for (int i = 0; i < m_Chart.Axes.Count; i++)
            {
                if (series.IsDisplayedOnAxis(i))
                {
                    NAxis axis = m_Chart.Axes[i] as NAxis;

                    double axisMin = double.MinValue;
                    double axisMax = double.MaxValue;

                    // A fixed numeric limit is widened by OutOfAxisScaleFactor times its own
                    // absolute value; for example, a fixed minimum of 10 gives 10 - 1000 = -990.
                    if (axis.ScaleMode == AxisScaleMode.Numeric)
                    {
                        if (!axis.NumericScale.AutoMin)
                        {
                            axisMin = axis.NumericScale.Min - Math.Abs(axis.NumericScale.Min * OutOfAxisScaleFactor);
                        }

                        if (!axis.NumericScale.AutoMax)
                        {
                            axisMax = axis.NumericScale.Max + Math.Abs(axis.NumericScale.Max * OutOfAxisScaleFactor);
                        }
                    }

                    // Logarithmic scales use the same widening rule with their own fixed minimum
                    // and maximum.
                    if (axis.ScaleMode == AxisScaleMode.Logarithmic)
                    {
                        if (!axis.LogarithmicScale.AutoMin)
                        {
                            axisMin = axis.LogarithmicScale.Min - Math.Abs(axis.LogarithmicScale.Min * OutOfAxisScaleFactor);
                        }

                        if (!axis.LogarithmicScale.AutoMax)
                        {
                            axisMax = axis.LogarithmicScale.Max + Math.Abs(axis.LogarithmicScale.Max * OutOfAxisScaleFactor);
                        }
                    }

                    // Infinite results are ignored, and a limit only replaces the current one when
                    // it is tighter.
                    if (!double.IsInfinity(axisMin) && axisMin > min)
                        min = axisMin;

                    if (!double.IsInfinity(axisMax) && axisMax < max)
                        max = axisMax;

                    if (min == 0)
                        min = -1 * max;
                }
            }
        }

        /// <summary>
        /// Clears every data series that GetDataSeries returns for the ValuesOrWeight mask, so a
        /// refresh starts from empty values instead of appending to old ones.
        /// </summary>
        private void ClearSeriesData(NSeries series)
        {
            foreach (NDataSeries ds in series.GetDataSeries(DataSeriesMask.ValuesOrWeight, DataSeriesMask.All, false))
            {
                ds.Clear();
            }
        }

        /// <summary>
        /// Only NSeries entries are expected here, because the foreach casts every chart series to
        /// NSeries.
        /// </summary>
        private void ClearChartSeries()
        {
            foreach (NSeries series in m_Chart.Series)
            {
                ClearSeriesData(series);
            }
        }

        /// <summary>
        /// Helpers that Month and Year grouping use to decide whether the next row still belongs to
        /// the current group.
        /// </summary>
        private bool IsSameMonth(DateTime day1, DateTime day2)
        {
            return (day1.Year == day2.Year && day1.Month == day2.Month);
        }

        private bool IsSameYear(DateTime day1, DateTime day2)
        {
            return (day1.Year == day2.Year);
        }

        /// <summary>
        /// False for NaN and for either infinity, since those compare false against the finite
        /// double range; the callers store such results as DBNull.
        /// </summary>
        private bool Check(double d)
        {
            return d >=double.MinValue && d <= double.MaxValue;
        }

        /// <summary>
        /// Adapters with the AggregatFunction signature so COUNT and MEDIAN can be chosen like the
        /// other aggregate functions.
        /// </summary>
        private double CountFunc(params double[] samples)
        {
            return Obrotro.Math.Statistics.Count(samples);
        }

        /// <summary>
        /// Passes 0.5 and the samples to Statistics.QA.
        /// </summary>
        private double MedianFunc(params double[] samples)
        {
            return Obrotro.Math.Statistics.QA(0.5, samples);
        }

        /// <summary>
        /// Period-expression series swap in their own table before the type dispatch, so every
        /// binding path below works the same way on either table.
        /// </summary>
        private void BindChartSeries(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item)
        {
            if (IsSeriesWithPeriodExpression(item))
                table = LoadSeriesDataForYearCompare(item);

            // The type tests run in this order and the first match wins; any other NSeries is
            // bound as a common series.
            if (series is NStockSeries)
                BindChartSeries(table, (NStockSeries)series, item);
            else if (series is NHighLowSeries)
                BindChartSeries(table, (NHighLowSeries)series, item);
            else
                BindChartCommonSeries(table, series, item);

            // Ausserhalb des Bereichs einer Achse liegende Werte werden durch den jeweiligen Grenzwert ersetzt.
            ReplaceOutOfRangeValues(series);
        }

        /// <summary>
        /// Only a non-empty Period other than "Default" (trimmed, case-insensitive) counts as a
        /// per-series period expression.
        /// </summary>
        private bool IsSeriesWithPeriodExpression(ChartBindingData.SeriesItem item)
        {
            if (string.IsNullOrEmpty(item.Period))
                return false;
            return !string.Equals(item.Period.Trim(), "Default", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Adds one table column per non-empty expression; the binders later look columns up by
        /// these same expression texts.
        /// </summary>
        private void AddColumns(RecordedValueTable table, ChartBindingData.SeriesItem item)
        {
            if (!string.IsNullOrEmpty(item.ExpYValue))
            {
                table.AddColumn(item.ExpYValue);
            }
            if (!string.IsNullOrEmpty(item.ExpXValue))
            {
                table.AddColumn(item.ExpXValue);
            }
            if (!string.IsNullOrEmpty(item.ExpOpenValue))
            {
                table.AddColumn(item.ExpOpenValue);
            }
            if (!string.IsNullOrEmpty(item.ExpCloseValue))
            {
                table.AddColumn(item.ExpCloseValue);
            }
            if (!string.IsNullOrEmpty(item.ExpHighValue))
            {
                table.AddColumn(item.ExpHighValue);
            }
            if (!string.IsNullOrEmpty(item.ExpLowValue))
            {
                table.AddColumn(item.ExpLowValue);
            }
        }

        /// <summary>
        /// Builds and loads a private table for one series: the whole calendar year that contains
        /// the selected period's start, shifted by the YearCompare offset.
        /// </summary>
        private RecordedValueTable LoadSeriesDataForYearCompare(ChartBindingData.SeriesItem item)
        {
            RecordedValueTable table = new RecordedValueTable(m_PlantDoc);
            PlantDocumentData.PeriodRow prow = m_PlantDoc.SelectedPeriodRow;
            // Without a selected period, and again below for any function other than YearCompare,
            // an empty table without columns is returned and the series gets no values.
            if (prow == null)
            {
                FWTrace.TraceWarning("Es können keine Betriebsdaten geladen werden, da kein Zeitraum ausgewählt ist!");
                return table;
            }
            string func = "Default";
            int offset = 0;
            // "YearCompare(-1)" gives offset -1, so the previous year is loaded.
            ParsePeriodExpression(item.Period, out func, out offset);
            if (!string.Equals(func, "YearCompare", StringComparison.InvariantCultureIgnoreCase))
            {
                FWTrace.TraceError(string.Format("Ungültiger Ausdruck für Zeitraum: '{0}'! Serienindex = {1}", item.Period, item.SeriesIndex));
                return table;
            }
            // Columns are added only after the function check, so a rejected expression leaves the
            // table without columns.
            AddColumns(table, item);
            DateTime fDate;
            DateTime tDate;

            DateTime firstDay = prow.FirstDay;
            // The period start is reduced to January 1 of its year, so the loaded range always
            // covers a full calendar year.
            firstDay = new DateTime(firstDay.Year, 1, 1);
            fDate = firstDay.AddYears(offset);
            tDate = new DateTime(fDate.Year, 12, 31);
            // This load always uses the Day value base, whatever ValueBase the chart binding data
            // sets.
            table.LoadRecordedValues(fDate, tDate, ValueBase.Day);
            // The recording date column is read-only once loaded, so it has to be unlocked before
            // the dates are rewritten.
            table.RecDateColumn.ReadOnly = false;
            foreach (DataRow dataRow in table.Select())
            {
                DateTime recDate = (DateTime)dataRow[table.RecDateColumn];
                // Every date is moved into year 2000, a leap year, so any day including February
                // 29 is valid, and series for different years share the same calendar days on the
                // X axis.
                dataRow[table.RecDateColumn] = new DateTime(2000, recDate.Month, recDate.Day);
            }
            return table;
        }

        #endregion Methods

        # region Properties

        /// <summary>
        /// Created on first use and then reused for the binder's lifetime; GetSeriesName uses it to
        /// substitute macros in series names.
        /// </summary>
        protected MacroText TextProcessor
        {
            get
            {
                // m_TextProcessor is only set here, so code must go through this property rather
                // than the field.
                if (m_TextProcessor == null)
                    m_TextProcessor = new MacroText(m_PlantDoc);
                return m_TextProcessor;
            }
        }

        /// <summary>
        /// Backing field of TextProcessor; it stays null until the property is first read.
        /// </summary>
        private MacroText m_TextProcessor;

        #endregion Properties

        #region BindChartSeries for NStockSeries (NXYScatterSeries based Series)

        /// <summary>
        /// Binds one stock point per table row in sort order, with the X value taken from the X
        /// expression column or RecDate.
        /// </summary>
        protected virtual void BindChartSeries(RecordedValueTable table, NStockSeries series, ChartBindingData.SeriesItem item)
        {
            // All four value expressions must be set; otherwise the series is left empty.
            if (!CheckColums(series, item))
                return;
            // Stock series are never aggregated; an Aggregate setting only produces a warning.
            if (!string.IsNullOrEmpty(item.Aggregate))
                FWTrace.TraceWarning(string.Format("<Aggregate>{0}</Aggregate> wird für 'Stock Serien' derzeit nicht unterstützt!", item.Aggregate));

            DataColumn xCol = table.Columns[string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue];
            DataColumn openCol = table.Columns[item.ExpOpenValue];
            DataColumn closeCol = table.Columns[item.ExpCloseValue];
            DataColumn highCol = table.Columns[item.ExpHighValue];
            DataColumn lowCol = table.Columns[item.ExpLowValue];
            // Sort is passed as a DataTable sort expression, and the default orders rows by the
            // recording date.
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;

            foreach (DataRow row in table.Select(null, sort))
            {
                // Empty cells become NaN, so rows with a missing value fail CheckValues below.
                double open = (row.IsNull(openCol) ? double.NaN : (double)row[openCol]);
                double close = (row.IsNull(closeCol) ? double.NaN : (double)row[closeCol]);
                double high = (row.IsNull(highCol) ? double.NaN : (double)row[highCol]);
                double low = (row.IsNull(lowCol) ? double.NaN : (double)row[lowCol]);

                // A row gets a stock point only when all four values pass MathUtil.IsValid.
                if (CheckValues(open, close, high, low))
                {
                    series.XValues.Add(row[xCol]);
                    series.AddStock(open, high, low, close);
                    AddSeriesLabel(series.Labels, item, row[table.RecDateColumn]);
                }
                else
                {
                    // With SkipNullValues off, a failing row still adds an X value and a label,
                    // but no stock point.
                    if (!item.SkipNullValues)
                    {
                        series.XValues.Add(row[xCol]);
                        AddSeriesLabel(series.Labels, item, row[table.RecDateColumn]);
                    }
                }
            }
        }

        /// <summary>
        /// True only if open, close, high and low all pass MathUtil.IsValid.
        /// </summary>
        protected bool CheckValues(double open, double close, double heigh, double low)
        {
            return MathUtil.IsValid(open) && MathUtil.IsValid(close) && MathUtil.IsValid(heigh) && MathUtil.IsValid(low);
        }
        
        /// <summary>
        /// Checks all four expressions and logs one error for each missing one, instead of stopping
        /// at the first.
        /// </summary>
        protected bool CheckColums(NStockSeries series, ChartBindingData.SeriesItem item)
        {
            // Any missing expression makes the result false, even though the later checks still
            // run and log.
            bool result = true;
            if (string.IsNullOrEmpty(item.ExpHighValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NStockSeries' muss es eine Ausdruck 'ExpHighValue' geben!");
                result = false;
            }
            if (string.IsNullOrEmpty(item.ExpLowValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NStockSeries' muss es eine Ausdruck 'ExpLowValue' geben!");
                result = false;
            }
            if (string.IsNullOrEmpty(item.ExpOpenValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NStockSeries' muss es eine Ausdruck 'ExpOpenValue' geben!");
                result = false;
            }
            if (string.IsNullOrEmpty(item.ExpCloseValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NStockSeries' muss es eine Ausdruck 'ExpCloseValue' geben!");
                result = false;
            }
            return result;
        }
        #endregion BindChartSeries for NStockSeries (NXYScatterSeries based Series)

        #region BindChartSeries for NHighLowSeries (NXYScatterSeries based Series)
        
        /// <summary>
        /// Binds high-low pairs the same way as the stock overload, using only the high and low
        /// columns.
        /// </summary>
        protected virtual void BindChartSeries(RecordedValueTable table, NHighLowSeries series, ChartBindingData.SeriesItem item)
        {
            if (!CheckColums(series, item))
                return;
            if (!string.IsNullOrEmpty(item.Aggregate))
                FWTrace.TraceWarning(string.Format("<Aggregate>{0}</Aggregate> wird für 'HighLow Serien' derzeit nicht unterstützt!", item.Aggregate));

            DataColumn xCol = table.Columns[string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue];
            DataColumn highCol = table.Columns[item.ExpHighValue];
            DataColumn lowCol = table.Columns[item.ExpLowValue];
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;

            foreach (DataRow row in table.Select(null, sort))
            {
                double high = (row.IsNull(highCol) ? double.NaN : (double)row[highCol]);
                double low = (row.IsNull(lowCol) ? double.NaN : (double)row[lowCol]);

                // The two-value overload is chosen here, so only high and low must pass
                // MathUtil.IsValid.
                if (CheckValues(high, low))
                {
                    series.XValues.Add(row[xCol]);
                    series.AddHighLow(high, low);
                    AddSeriesLabel(series.Labels, item, row[table.RecDateColumn]);
                }
                else
                {
                    if (!item.SkipNullValues)
                    {
                        series.XValues.Add(row[xCol]);
                        AddSeriesLabel(series.Labels, item, row[table.RecDateColumn]);
                    }
                }
            }
        }
        
        /// <summary>
        /// True only if both high and low pass MathUtil.IsValid.
        /// </summary>
        protected bool CheckValues(double heigh, double low)
        {
            return MathUtil.IsValid(heigh) && MathUtil.IsValid(low);
        }
        
        /// <summary>
        /// Both expressions are checked and every missing one is logged before the result is
        /// returned.
        /// </summary>
        protected bool CheckColums(NHighLowSeries series, ChartBindingData.SeriesItem item)
        {
            bool result = true;
            if (string.IsNullOrEmpty(item.ExpHighValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NHighLowSeries' muss es eine Ausdruck 'ExpHighValue' geben!");
                result = false;
            }
            if (string.IsNullOrEmpty(item.ExpLowValue))
            {
                FWTrace.TraceError("Für Serien vom Typ 'NHighLowSeries' muss es eine Ausdruck 'ExpLowValue' geben!");
                result = false;
            }
            return result;
        }
        #endregion BindChartSeries for NHighLowSeries (NXYScatterSeries based Series)

        #region BindChartSeries for Common Series

        /// <summary>
        /// Signature shared by the Statistics functions and the CountFunc and MedianFunc adapters,
        /// so one interval binder can run any chosen function.
        /// </summary>
        protected delegate double AggregatFunction(params double[] samples);

        /// <summary>
        /// Picks the aggregate function and the interval from the Aggregate setting, then hands the
        /// rows to the matching interval binder.
        /// </summary>
        protected virtual void BindChartCommonSeries(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item)
        {
            string func;
            string interval;
            // An empty Aggregate gives AVG and Day, so plain series are bound row by row.
            ParseAggregateExpression(item.Aggregate, out func, out interval);
            AggregatFunction aggregate;
            // Function names are compared case-insensitively; an unknown or null name falls back
            // to AVG with a warning.
            if(string.Equals(func, "MIN", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(Obrotro.Math.Statistics.Min);
            else if(string.Equals(func, "MAX", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(Obrotro.Math.Statistics.Max);
            else if (string.Equals(func, "SUM", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(Obrotro.Math.Statistics.Sum);
            else if (string.Equals(func, "AVG", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(Obrotro.Math.Statistics.Avg);
            else if (string.Equals(func, "MEDIAN", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(MedianFunc);
            else if (string.Equals(func, "COUNT", StringComparison.InvariantCultureIgnoreCase))
                aggregate = new AggregatFunction(CountFunc);
            else
            {
                FWTrace.TraceWarning(string.Format("<Aggregate>{0}</Aggregate> wird -> Ungültige Aggregatfunktion es wird der Mittelwert (AVG) verwendet!", item.Aggregate));
                aggregate = new AggregatFunction(Obrotro.Math.Statistics.Avg);
            }
            
            // The Day interval binds rows as they are and ignores the chosen function; an unknown
            // interval only logs a warning and binds no values.
            if (string.Equals(interval, "Year", StringComparison.InvariantCultureIgnoreCase))
                BindChartCommonSeriesYear(table, series, item, aggregate);
            else if (string.Equals(interval, "Month", StringComparison.InvariantCultureIgnoreCase))
                BindChartCommonSeriesMonth(table, series, item, aggregate);
            else if (string.Equals(interval, "DayOfWeek", StringComparison.InvariantCultureIgnoreCase))
                BindChartCommonSeriesDayOfWeek(table, series, item, aggregate);
            else if (string.Equals(interval, "Day", StringComparison.InvariantCultureIgnoreCase))
                BindChartCommonSeriesDay(table, series, item);
            else 
                FWTrace.TraceWarning(string.Format("<Aggregate>{0}</Aggregate> wird -> Ungültiges Intervall es werden Tage (Day) verwendet!", item.Aggregate));
        }

        /// <summary>
        /// Adds one point per table row in sort order, without aggregation.
        /// </summary>
        protected virtual void BindChartCommonSeriesDay(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item)
        {
            NDataSeries values = series.Values;
            NDataSeries labels = series.Labels;
            // Only XY scatter series take explicit X values; other series get only values and
            // labels.
            NDataSeries xValues = (series is NXYScatterSeries) ? ((NXYScatterSeries)series).XValues : null;
            string valueName = item.ExpYValue;
            string xName = string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue;
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;
            foreach (DataRow row in table.Select(null, sort))
            {
                // A null row is kept as an empty point unless SkipNullValues is set.
                if (!item.SkipNullValues || !row.IsNull(valueName))
                {
                    // The raw cell is added, so an empty cell arrives as DBNull; non-double values
                    // are later left alone by ReplaceOutOfRangeValues.
                    values.Add(row[valueName]);
                    if (xValues != null)
                        xValues.Add(row[xName]);
                    AddSeriesLabel(labels, item, row[table.RecDateColumn]);
                }
            }
        }

        /// <summary>
        /// Produces exactly seven points, Monday to Sunday, each holding the aggregate of all
        /// non-null rows recorded on that weekday.
        /// </summary>
        protected virtual void BindChartCommonSeriesDayOfWeek(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item, AggregatFunction func)
        {
            NDataSeries values = series.Values;
            NDataSeries labels = series.Labels;
            NDataSeries xValues = (series is NXYScatterSeries) ? ((NXYScatterSeries)series).XValues : null;
            string valueName = item.ExpYValue;
            string xName = string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue;
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;
            // This array fixes the point order as Monday first, whatever the culture's first day
            // of the week is.
            DayOfWeek[] weekdays = new DayOfWeek[]{
                DayOfWeek.Monday,
                DayOfWeek.Tuesday,
                DayOfWeek.Wednesday,
                DayOfWeek.Thursday,
                DayOfWeek.Friday,
                DayOfWeek.Saturday,
                DayOfWeek.Sunday
            };
            int seriesCount = 0;
            foreach (DayOfWeek weekday in weekdays)
            {
                seriesCount++;
                List<double> values4Calc = new List<double>();
                // The whole table is scanned again for each weekday, which is seven passes in all.
                foreach (DataRow row in table.Select(null, sort))
                {
                    DateTime recDay = ((DateTime)row[table.RecDateColumn]).Date;
                    if (recDay.DayOfWeek == weekday && !row.IsNull(valueName))
                    {
                        values4Calc.Add((double)row[valueName]);
                    }
                }
                // Scatter series get a real date of that weekday as X; see
                // GetFirstDayOfWeekInSelectedPeriod.
                DateTime firstDayInPeriodOfWeekday = GetFirstDayOfWeekInSelectedPeriod(weekday);
                if (xValues != null)
                    xValues.Add(firstDayInPeriodOfWeekday);
                // The weekday labels always use the current culture's day names, whatever
                // LabelType is set.
                labels.Add(DateTimeFormatInfo.CurrentInfo.GetDayName(firstDayInPeriodOfWeekday.DayOfWeek));
                // A weekday without values gives NaN, which Check turns into an empty point;
                // SkipNullValues does not apply here.
                double val = (values4Calc.Count > 0) ? func(values4Calc.ToArray()) : double.NaN;
                if (Check(val))
                    values.Add(val);
                else
                    values.Add(Convert.DBNull);
            }
        }

        /// <summary>
        /// Groups rows into calendar months and adds one aggregated point per month. The X value
        /// and label of each point are the first day of its month.
        /// </summary>
        protected virtual void BindChartCommonSeriesMonth(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item, AggregatFunction func)
        {
            NDataSeries values = series.Values;
            NDataSeries labels = series.Labels;
            NDataSeries xValues = (series is NXYScatterSeries) ? ((NXYScatterSeries)series).XValues : null;
            string valueName = item.ExpYValue;
            string xName = string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue;
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;
            // DateTime.MinValue marks "no row seen yet"; it is replaced by the first row's month.
            DateTime months = DateTime.MinValue;
            List<double> values4Calc = new List<double>();

            foreach (DataRow row in table.Select(null, sort))
            {
                DateTime currDay = ((DateTime)row[table.RecDateColumn]).Date;

                // The first row opens the first group, so that group is not flushed by the month
                // test below.
                if (months == DateTime.MinValue)
                {
                    months = new DateTime(currDay.Year, currDay.Month, 1);
                }

                // A group closes as soon as a row from another month appears, so one month gives a
                // single point only while its rows are adjacent in the chosen sort order.
                if (!IsSameMonth(months, currDay))
                {
                    // A month without any non-null value still gets an empty point unless
                    // SkipNullValues is set.
                    if (values4Calc.Count > 0 || !item.SkipNullValues)
                    {
                        // For example, values 2, 4 and 6 in one month with AVG give a single point
                        // of 4 for that month.
                        double val = (values4Calc.Count > 0) ? func(values4Calc.ToArray()) : double.NaN;
                        if (xValues != null)
                            xValues.Add(months);
                        AddSeriesLabel(labels, item, months);
                        if (Check(val))
                            values.Add(val);
                        else
                            values.Add(Convert.DBNull);
                    }
                    values4Calc.Clear();
                    // The current row opens the new group and is collected just below, so it is
                    // not lost when a group closes.
                    months = new DateTime(currDay.Year, currDay.Month, 1);
                }

                // Null cells are left out of the aggregate, so COUNT counts only non-null values.
                if (!row.IsNull(valueName))
                {
                    values4Calc.Add((double)row[valueName]);
                }
            }

            // letzte Werte bis zum Ende der Loop für Monatsbildung übrig
            if (months != DateTime.MinValue)
            {
                // The last month is not closed inside the loop, so it is flushed here under the
                // same SkipNullValues rule; an empty table adds nothing.
                if (!(item.SkipNullValues && values4Calc.Count < 1))
                {
                    double val = (values4Calc.Count > 0) ? func(values4Calc.ToArray()) : double.NaN;
                    if (xValues != null)
                        xValues.Add(months);
                    AddSeriesLabel(labels, item, months);
                    if (Check(val))
                        values.Add(val);
                    else
                        values.Add(Convert.DBNull);
                }
            }
        }

        /// <summary>
        /// Same grouping as the Month binder but by calendar year, with January 1 as the X value
        /// and label date of each point.
        /// </summary>
        protected virtual void BindChartCommonSeriesYear(RecordedValueTable table, NSeries series, ChartBindingData.SeriesItem item, AggregatFunction func)
        {
            NDataSeries values = series.Values;
            NDataSeries labels = series.Labels;
            NDataSeries xValues = (series is NXYScatterSeries) ? ((NXYScatterSeries)series).XValues : null;
            string valueName = item.ExpYValue;
            string xName = string.IsNullOrEmpty(item.ExpXValue) ? "RecDate" : item.ExpXValue;
            string sort = string.IsNullOrEmpty(item.Sort) ? "RecDate" : item.Sort;
            // DateTime.MinValue marks that no row has been seen; the first row replaces it with
            // its year.
            DateTime years = DateTime.MinValue;
            List<double> values4Calc = new List<double>();

            foreach (DataRow row in table.Select(null, sort))
            {
                DateTime currDay = ((DateTime)row[table.RecDateColumn]).Date;


                if (years == DateTime.MinValue)
                {
                    years = new DateTime(currDay.Year, 1, 1);
                }

                // A new year closes the current group; rows of one year must be adjacent in the
                // sort order to form one point.
                if (!IsSameYear(years, currDay))
                {
                    if (values4Calc.Count > 0 || !item.SkipNullValues)
                    {
                        double val = (values4Calc.Count > 0) ? func(values4Calc.ToArray()) : double.NaN;
                        if (xValues != null)
                            xValues.Add(years);
                        AddSeriesLabel(labels, item, years);
                        if (Check(val))
                            values.Add(val);
                        else
                            values.Add(Convert.DBNull);
                    }
                    values4Calc.Clear();
                    years = new DateTime(currDay.Year, 1, 1);
                }

                if (!row.IsNull(valueName))
                {
                    values4Calc.Add((double)row[valueName]);
                }
            }

            // letzte Werte bis zum Ende der Loop für Jahresbildung übrig
            if (years != DateTime.MinValue)
            {
                // Flushes the last year, which no later row closed inside the loop.
                if (!(item.SkipNullValues && values4Calc.Count < 1))
                {
                    double val = (values4Calc.Count > 0) ? func(values4Calc.ToArray()) : double.NaN;
                    if (xValues != null)
                        xValues.Add(years);
                    AddSeriesLabel(labels, item, years);
                    if (Check(val))
                        values.Add(val);
                    else
                        values.Add(Convert.DBNull);
                }
            }

        }

        #endregion BindChartSeries for Common Series

        #region Other helper methods

        /// <summary>
        /// Adds a label only when LabelType is "RecDate" (case-insensitive) and the value is a
        /// DateTime; otherwise nothing is added, so the labels may be fewer than the values.
        /// </summary>
        protected void AddSeriesLabel(NDataSeries labels, ChartBindingData.SeriesItem item, object obj)
        {
            string s = null;
            if (string.Equals(item.LabelType, "RecDate", StringComparison.InvariantCultureIgnoreCase) &&
                obj is DateTime)
            {
                DateTime date = (DateTime)obj;
                if (string.IsNullOrEmpty(item.LabelFormat))
                {
                    // Without LabelFormat the short date pattern of the current culture is used.
                    s = date.ToShortDateString();
                }
                else
                {
                    try
                    {
                        // A format string that DateTime.ToString rejects is logged, and the label
                        // is still added, as null.
                        s = date.ToString(item.LabelFormat);
                    }
                    catch
                    {
                        FWTrace.TraceWarning(string.Format("Ungültiges Datumsformat = '{0}'", item.LabelFormat));
                    }
                }
                labels.Add(s);
            }
        }

        /// <summary>
        /// Returns a date on the given weekday in the first week that starts on a Monday on or
        /// after the selected period's first day, or on or after today when no period is selected.
        /// </summary>
        protected DateTime GetFirstDayOfWeekInSelectedPeriod(DayOfWeek weekday)
        {
            DateTime date = m_PlantDoc.SelectedPeriodRow != null
                ? m_PlantDoc.SelectedPeriodRow.FirstDay
                : DateTime.Now;
            date = date.Date;
            // Moves forward to the first Monday; a start that is already a Monday stays put.
            for (; date.DayOfWeek != DayOfWeek.Monday; date = date.AddDays(1)) ;
            // Then moves forward to the wanted weekday; for example, from that Monday, Wednesday
            // is two days later and Sunday six.
            for (; date.DayOfWeek != weekday; date = date.AddDays(1)) ;
            return date;
        }

        #endregion Other helper methods
    }
}
