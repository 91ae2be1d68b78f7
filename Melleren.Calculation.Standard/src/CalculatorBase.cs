/*
 * Evaluates a set of keyed figures for a plant document and writes the results back into it. A
 * subclass registers the figures in AddFigures. Calculate then evaluates each one through
 * GetFigure, which caches values, computes dependencies first by recursion, detects circular
 * references with a stack of keys, and raises Progress so a handler can cancel. Values are written
 * to the document for the selected period only after every requested figure has succeeded. The
 * remaining helpers give figure formulas daily parameter values and statistics over them:
 * averages, quantiles, sums, per-day products and limit counts. Shared per-run state is the
 * figures dictionary, the key stack, the average cache and the progress counter.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Obrotro.Math;

using Melleren.Common;
using Melleren.Facade.Calculation;
using Melleren.Facade;
using ParamRow = Melleren.Common.PlantDocumentData.ParamRow;
using RecValueRow = Melleren.Common.PlantDocumentData.RecValueRow;
using FigureRow = Melleren.Common.PlantDocumentData.FigureRow;

/// <summary>
/// Basisklasse für alle Berechnungsobjekte im Standardverfahren
/// </summary>
namespace Melleren.Calculation.Standard
{
	/// <summary>
	/// Signature of a parameterless computation that yields a figure value.
	/// </summary>
	public delegate double CalculateFigureMethod();
	/// <summary>
	/// Per-run state lives in instance fields. Calculate resets that state at its start, so one
	/// instance can be run again.
	/// </summary>
	public abstract class CalculatorBase
	{
		/// <summary>
		/// Read for parameters, recorded values and the selected period; Calculate also writes
		/// figure results into it.
		/// </summary>
		protected Melleren.Facade.PlantDocument doc;
		/// <summary>
		/// Created on first use by the SlugdeReportSystem property. Calculate does not reset it, so
		/// it is reused across runs.
		/// </summary>
		private Melleren.Facade.SludgeReportSystem _sludgeReportSystem;
        /// <summary>
        /// Number of figures evaluated so far in the current run; used as the numerator of the
        /// progress fraction.
        /// </summary>
        private int _figuresCalculated;

        /// <summary>
        /// Raised before each figure is evaluated. A handler that sets Cancel makes GetFigure throw
        /// OperationCanceledException.
        /// </summary>
        public event ProgressEventHandler Progress;

		public CalculatorBase( Melleren.Facade.PlantDocument doc )
		{
			this.doc = doc;
		}

        /// <summary>
        /// Figures keyed by figure key. AddFigures fills it and Calculate clears it first, so it
        /// holds only what the current run registered.
        /// </summary>
        protected Dictionary<string, FigureListItem> figures =
            new Dictionary<string, FigureListItem>();
        /// <summary>
        /// Keys of the figures currently being evaluated, innermost on top. A key that reappears
        /// here means a circular reference.
        /// </summary>
        private Stack<string> _figureStack = new Stack<string>();

        private CalculationResult _result = new CalculationResult();

        /// <summary>
        /// A null figureKeys evaluates every registered figure. A restricted list still evaluates
        /// dependencies through GetFigure, and those are written back too, because the write-back
        /// loop takes every calculated item.
        /// </summary>
        public CalculationResult Calculate(List<string> figureKeys = null)
        {
            // A fresh result per run keeps messages and the error code from earlier runs out of
            // this one.
            _result = new CalculationResult();
            _result.ResultCode = ResultCode.OK;

            // All per-run state is cleared so figures, the cycle stack, cached averages and
            // progress reflect only this run and the current document data.
            figures.Clear();
            _figureStack.Clear();
            _avgs.Clear();
            _figuresCalculated = 0;

            // Registration must follow the clearing above. Otherwise stale figures from an earlier
            // run would remain.
            AddFigures();
            foreach (FigureListItem figureItem in figures.Values)
            {
                if (figureKeys == null || 
                    figureKeys.Contains(figureItem.FigureRow.FigureKey))
                {
                    // A figure already computed as a dependency of an earlier figure is skipped
                    // here. GetFigure would only return its cached value anyway.
                    if (!figureItem.IsCalculated)
                    {
                        try
                        {
                            // The result is discarded here; GetFigure stores it on the item, and
                            // the write-back loop reads it from there.
                            GetFigure(figureItem.FigureRow.FigureKey);
                        }
                        catch (CalculatorException e)
                        {
                            // The first CalculatorException ends the run with an error message for
                            // the figure that started the chain. Nothing is written to the
                            // document because write-back comes later. OperationCanceledException
                            // is not caught and reaches the caller.
                            CalcMessage msg = new CalcMessage();
                            msg.FigureKey = figureItem.FigureRow.FigureKey;
                            msg.Text = e.Message;
                            _result.Messages.Add(msg);
                            _result.ResultCode = ResultCode.Error;
                            return _result;
                        }
                    }
                }
            }

            // Runs only when every requested figure succeeded. Each calculated value goes to the
            // document's selected period.
            foreach (FigureListItem figureItem in figures.Values)
            {
                if (figureItem.IsCalculated)
                {
                    doc.SetFigureValue(figureItem.FigureRow.FigureKey,
                        doc.SelcetedPeriodId, figureItem.Value);
                }
            }

            return _result;
        }

		/// <summary>
		/// Must register every figure this calculator can produce, including ones other figures
		/// depend on, or GetFigure throws for the missing key.
		/// </summary>
		protected abstract void AddFigures();

        /// <summary>
        /// Figure formulas call this to obtain other figures, so evaluation recurses and each
        /// figure is computed at most once per run. Example: A needs B, and B asks for A. The stack
        /// holds A then B, so asking for A throws with the chain "A-&gt;B-&gt;A".
        /// </summary>
        public double GetFigure(string key)
        {
            if (!figures.ContainsKey(key))
            {
                throw new CalculatorException(
                    string.Format(
                        "Es konnte keine Systemvariable mit dem Kennzeichen '{0}' gefunden werden.",
                        key));
            }

            FigureListItem item = figures[key];
            if (!item.IsCalculated)
            {
                // The key is already on the stack but not yet finished, so the request came from
                // its own evaluation chain.
                if (_figureStack.Contains(key))
                {
                    throw new CalculatorException(
                        string.Format(
                            "Bei der Berechnung der Systemvariablen mit dem Kennzeichen '{0}' wurde ein zirkulärer Bezug festgestellt.",
                            key) + Environment.NewLine + "Aufrufkette: " + FigureStackTrace(key)
                        );
                }

                // Pushed before the progress event and the calculation so nested GetFigure calls
                // made by this figure's formula can see it.
                _figureStack.Push(key);

                if (!FireProgressEvent(item.FigureRow))
                {
                    // On cancel the key stays on the stack. Calculate clears it at the start of
                    // the next run.
                    throw new OperationCanceledException("Die Berechnung wurde abgebrochen!");
                }
                // If this throws, the key stays on the stack and the item remains uncalculated.
                // The exception ends the whole run.
                item.Value = item.Calculate();
                ++_figuresCalculated;

                _figureStack.Pop();
                // Marked only after success, so a failed figure is never cached with a partial
                // value.
                item.IsCalculated = true;
            }
            return item.Value;
        }

        /// <summary>
        /// Recorded rows for the parameter within the selected period. A null NumValue becomes NaN
        /// and is kept only when includeNaNValues is set. Gives an empty array when no period is
        /// selected.
        /// </summary>
        private double[] GetRecordedSamples(ParamRow paramRow, bool includeNaNValues)
        {
            double d;
            List<double> samples = new List<double>();
            foreach (RecValueRow recValueRow in GetRecValueRows(paramRow.ParamKey))
            {
							d = recValueRow.IsNumValueNull() ? double.NaN : recValueRow.NumValue;
							if (includeNaNValues || !double.IsNaN(d))
              {
								samples.Add(d);
							}
            }
            return samples.ToArray();
        }

        /// <summary>
        /// For calculated parameters: daily averages come from a RecordedValueTable that reads the
        /// document's recorded values. The values come in the table's row order.
        /// </summary>
        private double[] GetCalculatedSamples(ParamRow paramRow, bool includeNaNValues)
        {
            RecordedValueTable recValues = 
                new RecordedValueTable(doc);
            // WICHTIG: Um das Berechnungsverfahren zu vereinheitlichen, werden immer die
            // letzten, gemittelten Werte genommen und nicht die, die evtl zuerst in
            // der 2er-Tabelle eingegeben wurden, umgekehrt hätte extra noch eine option im
						// Admin-Bereich angelegt werden müssen und die Anzeige hätte angepasst werden müssen.
						// Das hätte zu viele Fehlerquellen aufgetan.
						recValues.UseRecValuesInPlantDoc = true;
            recValues.AddColumn(paramRow);
            // Loads without explicit dates, unlike the DB_ variants, which pass a range.
            recValues.LoadRecordedValues( ValueBase.Avg );

            // Spalte, in der z.B. der Messwert für Zufluss steht
            DataColumn samplesColumn = recValues.Columns[paramRow.ParamKey];

            List<double> samples = new List<double>();

            // Tageswerte durchlaufen
            foreach (DataRow valueRow in recValues.Rows)
            {
                // A null cell becomes NaN only when includeNaNValues is set. Otherwise it is
                // skipped, so the array can be shorter than the number of days.
                if (!valueRow.IsNull(samplesColumn))
                {
                    double d = (double)valueRow[samplesColumn];
										if (includeNaNValues || !double.IsNaN(d))
                    {
											samples.Add(d);
										}
                }
								else if (includeNaNValues)
                {
									samples.Add(double.NaN);
                }
            }

            return samples.ToArray();
        }

        /// <summary>
        /// Always takes the calculated-value path with an explicit period, whether or not the
        /// parameter is itself a calculated one. An unknown key throws CalculatorException.
        /// </summary>
        public double[] DB_GetSamples(CalcPeriod period, string paramKey, bool includeNaNValues)
        {
            // Parameter wird benötigt (RecValuTexts, SlugdeReports)
            ParamRow paramRow = doc.Param.FindByParamKey(paramKey);
            if (paramRow == null)
            {
                throw new CalculatorException(
                    string.Format(
                        "Es konnte kein Parameter mit dem Kennzeichen '{0}' gefunden werden.",
                        paramKey));
            }

            return DB_GetCalculatedSamples(period, paramRow, includeNaNValues);
        }

        /// <summary>
        /// NaN values are dropped by default.
        /// </summary>
        public double[] DB_GetSamples(CalcPeriod period, string paramKey)
        {
            return DB_GetSamples(period, paramKey, false);
        }

        /// <summary>
        /// Same as GetCalculatedSamples except that UseRecValuesInPlantDoc is false and the load is
        /// limited to the period's first and last day, both inclusive.
        /// </summary>
        private double[] DB_GetCalculatedSamples(CalcPeriod period, ParamRow paramRow, bool includeNaNValues)
        {
            RecordedValueTable recValues =
                new RecordedValueTable(doc);
            recValues.UseRecValuesInPlantDoc = false;
            recValues.AddColumn(paramRow);
            recValues.LoadRecordedValues(period.FirstDay, period.LastDay, ValueBase.Avg);

            // Spalte, in der z.B. der Messwert für Zufluss steht
            DataColumn samplesColumn = recValues.Columns[paramRow.ParamKey];

            List<double> samples = new List<double>();

            // Tageswerte durchlaufen
            foreach (DataRow valueRow in recValues.Rows)
            {
                if (!valueRow.IsNull(samplesColumn))
                {
                    double d = (double)valueRow[samplesColumn];
                    if (includeNaNValues || !double.IsNaN(d))
                    {
                        samples.Add(d);
                    }
                }
                else if (includeNaNValues)
                {
                    samples.Add(double.NaN);
                }
            }

            return samples.ToArray();
        }
        /// <summary>
        /// Selects the parameter's recorded rows with RecDate between the selected period's first
        /// and last day, both inclusive. Returns an empty array when no period is selected.
        /// </summary>
        private RecValueRow[] GetRecValueRows(string paramKey)
        {
            DateTime firstDay = DateTime.MinValue;
            DateTime lastDay = DateTime.MinValue;

            // Einschränkung auf den gewählten Bezugszeitraum
            if (!doc.ThePlant.IsSelectedPeriodNull())
            {
                firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
                lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            }
            // Both dates stay at MinValue only when no period is selected, which leads to the
            // empty result.
            if (firstDay > DateTime.MinValue && lastDay > DateTime.MinValue)
            {
                string filter =
                    string.Format("ParamKey='{0}' AND RecDate >= {1} AND RecDate <= {2}",
                                    paramKey,
                                    StringUtil.AdoDateExpression(firstDay),
                                    StringUtil.AdoDateExpression(lastDay));
                return
                    (RecValueRow[])doc.RecValue.Select(filter);
            }
            else
            {
                return new RecValueRow[0];
            }
        }

        /// <summary>
        /// Validates the key, then always uses the calculated path for one day of an explicit
        /// period. The period argument is not used for the load.
        /// </summary>
        private bool DB_QueryValue(CalcPeriod period, DateTime day, string paramKey, out double d)
        {
            // Parameter wird benötigt (RecValuTexts, SlugdeReports)
            ParamRow paramRow = doc.Param.FindByParamKey(paramKey);
            if (paramRow == null)
            {
                throw new CalculatorException(
                    string.Format(
                        "Es konnte kein Parameter mit dem Kennzeichen '{0}' gefunden werden.",
                        paramKey));
            }

            return DB_QueryCalculatedValue(period, day, paramRow, out d);
        }
        /// <summary>
        /// Looks up one day's value. It dispatches on IsCalculatedValue to either the expression
        /// path or the raw recorded rows. An unknown key throws CalculatorException.
        /// </summary>
        private bool QueryValue(DateTime day, string paramKey, out double d)
        {
            // Parameter wird benötigt (RecValuTexts, SlugdeReports)
            ParamRow paramRow = doc.Param.FindByParamKey(paramKey);
            if (paramRow == null)
            {
                throw new CalculatorException(
                    string.Format(
                        "Es konnte kein Parameter mit dem Kennzeichen '{0}' gefunden werden.",
                        paramKey));
            }

            if (paramRow.IsCalculatedValue())
            {
                return QueryCalculatedValue(day, paramRow, out d);
            }
            else
            {
                return QueryRecordedValue(day, paramRow, out d);
            }
        }

        /// <summary>
        /// Expects at most one recorded row per parameter and day. Two or more rows throw. No row,
        /// or a null NumValue, returns false with d left as NaN.
        /// </summary>
        private bool QueryRecordedValue(DateTime day, ParamRow paramRow, out double d)
        {
            d = double.NaN;

            string filter =
                string.Format("ParamKey='{0}' AND RecDate = {1}",
                                paramRow.ParamKey,
                                StringUtil.AdoDateExpression(day.Date));
            RecValueRow[] recValueRows = (RecValueRow[])doc.RecValue.Select(filter);

            if (recValueRows.Length > 1)
            {
                throw new CalculatorException(
                    string.Format(
                        "Am '{0}' gibt es mehr als einen Wert für den Parameter (ParamKey = '{1}')!",
                        day.Date,
                        paramRow.ParamKey));
            }

            if (recValueRows.Length == 1)
            {
                RecValueRow recValueRow = recValueRows[0];
                if (!recValueRow.IsNumValueNull())
                {
                    d = recValueRow.NumValue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Loads a single-day range. More than one row throws. A missing row or a null cell returns
        /// false with d as NaN.
        /// </summary>
        private bool DB_QueryCalculatedValue(CalcPeriod period, DateTime day, ParamRow paramRow, out double d)
        {
            d = double.NaN;

            RecordedValueTable recValues =
                new RecordedValueTable(doc);
            recValues.UseRecValuesInPlantDoc = false;
            recValues.AddColumn(paramRow);
            recValues.LoadRecordedValues(day, day, ValueBase.Avg);

            if (recValues.Rows.Count > 1)
            {
                throw new CalculatorException(
                    string.Format(
                        "Am '{0}' gibt es mehr als einen Wert für den Parameter (ParamKey = '{1}')!",
                        day.Date,
                        paramRow.ParamKey));
            }

            // Spalte, in der z.B. der Messwert für Zufluss steht
            DataColumn column = recValues.Columns[paramRow.ParamKey];

            if (recValues.Rows.Count == 1) // Sollte immer der Fall sein
            {
                DataRow valueRow = recValues.Rows[0];
                if (!valueRow.IsNull(column))
                {
                    d = (double)valueRow[column];
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Loads the parameter's trimmed Expression as the column, rather than its key. The column
        /// lookup below uses the same trimmed string, so the two must match.
        /// </summary>
        private bool QueryCalculatedValue(DateTime day, ParamRow paramRow, out double d)
        {
            d = double.NaN;

            // Eingetragene Rechenvorschrift kommt vor den Berechnungsprozeduren
            string sExpression = paramRow.Expression.Trim();

            RecordedValueTable recValues =
                new RecordedValueTable(doc);
						recValues.UseRecValuesInPlantDoc = true;
            recValues.AddColumn(sExpression);
						recValues.LoadRecordedValues(day, day, ValueBase.Avg);

						if (recValues.Rows.Count > 1)
						{
							throw new CalculatorException(
									string.Format(
											"Am '{0}' gibt es mehr als einen Wert für den Parameter (ParamKey = '{1}')!",
											day.Date,
											paramRow.ParamKey));
						}

            if (recValues.Rows.Count == 1) // Sollte immer der Fall sein
            {
								DataRow valueRow = recValues.Rows[0];
								// Spalte, in der z.B. der Messwert für Zufluss steht
								DataColumn column = recValues.Columns[sExpression];
								if (!valueRow.IsNull( column ))
								{
									d = (double)valueRow[column];
									return true;
								}
						}

						return false;
        }

        /// <summary>
        /// Builds the call chain for the circular-reference message. Stack&lt;T&gt;.ToArray returns
        /// the top first, so iterating backwards lists the outermost figure first. Example: push A,
        /// then B, ask for A → "A-&gt;B-&gt;A".
        /// </summary>
        private string FigureStackTrace(string key)
        {
            StringBuilder sb = new StringBuilder();
            string[] values = _figureStack.ToArray();
            for (int i = values.Length - 1; i >= 0; i--)
            {
                sb.AppendFormat("{0}->", values[i]);
            }
            sb.Append(key);
            return sb.ToString();
        }

        /// <summary>
        /// Loads reports from the document's SourcePath and Key on first access only. Later calls
        /// reuse the loaded instance.
        /// </summary>
        private SludgeReportSystem SlugdeReportSystem
        {
            get
            {
                if (_sludgeReportSystem == null)
                {
                    _sludgeReportSystem = new SludgeReportSystem(null);
                    _sludgeReportSystem.LoadReports(doc.SourcePath, doc.Key);
                }
                return _sludgeReportSystem;
            }
        }

        /// <summary>
        /// The progress fraction is figures done divided by figures registered. Example: 3 done of
        /// 12 → 0.25. With no handler the answer is always true; otherwise it is false only when
        /// the handler set Cancel.
        /// </summary>
        private bool FireProgressEvent(FigureRow figureRow)
        {
            if (Progress != null)
            {
                string text =
                    string.Format("'{0}' wird berechnet...", figureRow.FigureKey);
                float progress = (float)_figuresCalculated / (float)figures.Values.Count;
                ProgressEventArgs e = new ProgressEventArgs(text, progress);
                Progress(this, e);
                return !e.Cancel;
            }
            else
            {
                return true;
            }
        }

        /// --------------- Vereinfachungen für die Berechnungsmethoden -------------------

        public bool IsParamDefined(string paramKey)
        {
            // True when the document has a parameter row with this key.
            ParamRow paramRow = doc.Param.FindByParamKey(paramKey);
            if (paramRow == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Doubles single quotes so the key stays one string literal inside the DataTable filter
        /// expression.
        /// </summary>
        public bool IsComponentDefined(string componentKey)
        {
            string escapedKey = componentKey == null ? null : componentKey.Replace("'", "''");
            DataRow[] componentRows =
                doc.Property.Select("PropertyKey = 'Key' AND PropValue = '" + escapedKey + "'");
            return componentRows.Length > 0;
        }

        /// <summary>
        /// Inclusive count of calendar days in the selected period. Example: the 1st to the 31st of
        /// a month is 30 days apart, plus 1 gives 31. Abs keeps the count positive if the dates are
        /// reversed. Gives 0 with no period.
        /// </summary>
        public int DaysInPeriod()
        {
            int days = 0;

            if (!doc.ThePlant.IsSelectedPeriodNull())
            {
                DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
                DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;
                TimeSpan timespan =
                    new TimeSpan(Math.Abs(lastDay.Ticks - firstDay.Ticks));
                days = timespan.Days + 1;
            }

            return days;
        }


        /// <summary>
        /// Per day of the selected period, multiplies the values of all keys. It skips days where
        /// any key has no value, then averages the products. Example with keys A and B: 2·3=6 and
        /// 4·5=20, with B missing on a third day → (6+20)/2 = 13. Gives NaN with no period, no keys
        /// or no complete day.
        /// </summary>
        public double AvgProduct(params string[] paramKeys)
        {
            DateTime firstDay = DateTime.MinValue;
            DateTime lastDay = DateTime.MinValue;

            // Einschränkung auf den gewählten Bezugszeitraum
            if (!doc.ThePlant.IsSelectedPeriodNull())
            {
                firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
                lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            }

            double daysSum = 0.0;
            int daysCount = 0;
            double product;
            double value = 0.0;
            int i;

            if (firstDay > DateTime.MinValue && lastDay > DateTime.MinValue &&
                paramKeys.Length > 0)
            {
                // Bezugszeitraum durchlaufen
                for (DateTime day = firstDay; day <= lastDay; day = day.AddDays(1.0))
                {
                    product = 1.0;

                    for(i=0; i < paramKeys.Length; i++)
                    {
                        if (!QueryValue(day, paramKeys[i], out value))
                        {
                            // Leaves i below the key count, which excludes this day below.
                            break;
                        }
                        product *= value;
                    }
                    // True only if the inner loop ran through every key.
                    if (i == paramKeys.Length)
                    {
                        daysSum += product;
                        ++daysCount;
                    }
                }
            }

            if (daysCount > 0)
            {
                return daysSum / (double)daysCount;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Same per-day product average as AvgProduct, but over an explicit period whose dates are
        /// used as given. Each value goes through DB_QueryValue, which loads a table per key and
        /// day.
        /// </summary>
        public double DB_AvgProduct(CalcPeriod period, params string[] paramKeys)
        {
            DateTime firstDay = period.FirstDay;
            DateTime lastDay = period.LastDay;

            double daysSum = 0.0;
            int daysCount = 0;
            double product;
            double value = 0.0;
            int i;

            if (firstDay > DateTime.MinValue && lastDay > DateTime.MinValue &&
                paramKeys.Length > 0)
            {
                // Bezugszeitraum durchlaufen
                for (DateTime day = firstDay; day <= lastDay; day = day.AddDays(1.0))
                {
                    product = 1.0;

                    for (i = 0; i < paramKeys.Length; i++)
                    {
                        if (!DB_QueryValue(period, day, paramKeys[i], out value))
                        {
                            break;
                        }
                        product *= value;
                    }
                    if (i == paramKeys.Length)
                    {
                        daysSum += product;
                        ++daysCount;
                    }
                }
            }

            if (daysCount > 0)
            {
                return daysSum / (double)daysCount;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Two-key shorthand for AvgProduct.
        /// </summary>
        public double AvgProductAB(string paramKeyA, string paramKeyB)
        {
            return AvgProduct(paramKeyA, paramKeyB);
        }

        /// <summary>
        /// Collects the same per-day products as AvgProduct, then returns their alpha quantile from
        /// Statistics.QA. Gives NaN when no day has values for every key.
        /// </summary>
        public double QuantileProduct(double alpha, params string[] paramKeys)
        {
            ArrayList samples = new ArrayList();

            DateTime firstDay = DateTime.MinValue;
            DateTime lastDay = DateTime.MinValue;

            // Einschränkung auf den gewählten Bezugszeitraum
            if (!doc.ThePlant.IsSelectedPeriodNull())
            {
                firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
                lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            }

            int sampleCount = 0;
            double product;
            double value = 0.0;
            int i;

            if (firstDay > DateTime.MinValue && lastDay > DateTime.MinValue &&
                paramKeys.Length > 0)
            {
                // Bezugszeitraum durchlaufen
                for (DateTime day = firstDay; day <= lastDay; day = day.AddDays(1.0))
                {
                    product = 1.0;
                    
                    for (i = 0; i < paramKeys.Length; i++)
                    {
                        if (!QueryValue(day, paramKeys[i], out value))
                        {
                            break;
                        }
                        product *= value;
                    }

                    if (i == paramKeys.Length)
                    {
                        samples.Add(product);

                        ++sampleCount;
                    }
                }
            }

            if (sampleCount > 0)
            {
                // ToArray(typeof(double)) gives an Array of doubles, which the cast turns into
                // double[].
                return Quantile((double[])samples.ToArray( typeof( double ) ), alpha);
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Alpha comes last here but first in QuantileProduct.
        /// </summary>
        public double QuantileProductAB(string paramKeyA, string paramKeyB, double alpha)
        {
            return QuantileProduct(alpha, paramKeyA, paramKeyB);
        }

        /// <summary>
        /// Quantile over the parameter's samples with NaN values removed.
        /// </summary>
        public double Quantile(string paramKey, double alpha)
        {
            return Quantile(GetSamples(paramKey), alpha);
        }

        /// <summary>
        /// Passes alpha first and the values second to Statistics.QA, which does the computation.
        /// </summary>
        public double Quantile(double[] values, double alpha)
        {
            return Statistics.QA(alpha, values);
        }

        /// <summary>
        /// Counts days in the selected period on which both parameters have a value and each value
        /// is strictly above its own limit. Gives 0 with no period.
        /// </summary>
        public int LimitCount(string paramKey1, string paramKey2, double limit1, double limit2)
        {
            int counter = 0;
            if (doc.ThePlant.IsSelectedPeriodNull())
            {
                return counter;
            }

            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            double value1;
            double value2;

            for (DateTime day = firstDay; day <= lastDay; day = day.AddDays(1.0))
            {
                // The second parameter is looked up only when the first one has a value for that
                // day.
                if (QueryValue(day, paramKey1, out value1) &&
                    QueryValue(day, paramKey2, out value2) &&
                    value1 > limit1 && value2 > limit2)
                {
                    ++counter;
                }
            }

            return counter;
        }

        private enum LimitCountOperator { Above, Below, Equal };
        /// <summary>
        /// Compares every non-NaN sample with the limit using strict greater-than or less-than.
        /// Equal uses exact floating-point equality.
        /// </summary>
        private int LimitCount(string paramKey, double limit, LimitCountOperator op)
        {
            double[] values = GetSamples(paramKey);
            int counter = 0;
            foreach (double value in values)
            {
                if (op == LimitCountOperator.Above && value > limit)
                {
                    ++counter;
                }
                else if (op == LimitCountOperator.Below && value < limit)
                {
                    ++counter;
                }
                else if (op == LimitCountOperator.Equal && value == limit)
                {
                    ++counter;
                }
            }
            return counter;
        }

        /// <summary>
        /// Maps "&gt;", "&lt;" and "=" to the comparison; any other string throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int LimitCount(string paramKey, double limit, string op)
        {
            if (op == ">")
            {
                return LimitCount(paramKey, limit, LimitCountOperator.Above);
            }
            else if (op == "<")
            {
                return LimitCount(paramKey, limit, LimitCountOperator.Below);
            }
            else if (op == "=")
            {
                return LimitCount(paramKey, limit, LimitCountOperator.Equal);
            }
            else
            {
                throw new ArgumentOutOfRangeException("op", "Ungültiger Vergleichsoperator in LimitCount().");
            }
        }

        /// <summary>
        /// Counts samples strictly above the limit.
        /// </summary>
        public int LimitCount(string paramKey, double limit)
        {
            return LimitCount(paramKey, limit, LimitCountOperator.Above);
        }

        /// <summary>
        /// The sum is computed by Statistics.Sum.
        /// </summary>
        public double Sum(double[] values)
        {
            return Statistics.Sum(values);
        }

        public double Sum(string paramKey)
        {
            // NaN samples are excluded before summing.
            return Sum(GetSamples(paramKey));
        }

        /// <summary>
        /// Divides the sum by the period's calendar days, not by the sample count, so days without
        /// values lower the result. Example: sum 300 over a 30-day period with 20 samples → 10.
        /// Gives 0.0 with no period.
        /// </summary>
        public double SumDivDaysInPeriod(string paramKey)
        {
            int days = DaysInPeriod();
            if (days == 0)
            {
                return 0.0;
            }

            return Sum(paramKey) / (double)days;
        }


        /// <summary>
        /// Chooses the data source from the parameter's kind: expression-based daily averages for
        /// calculated parameters, raw recorded rows otherwise. An unknown key throws
        /// CalculatorException.
        /// </summary>
        public double[] GetSamples(string paramKey, bool includeNaNValues)
        {
            // Parameter wird benötigt (RecValuTexts, SlugdeReports)
            ParamRow paramRow = doc.Param.FindByParamKey(paramKey);
            if (paramRow == null)
            {
                throw new CalculatorException(
                    string.Format(
                        "Es konnte kein Parameter mit dem Kennzeichen '{0}' gefunden werden.",
                        paramKey));
            }
            
            if (paramRow.IsCalculatedValue())
            {
                return GetCalculatedSamples(paramRow, includeNaNValues);
            }
            else
            {
                return GetRecordedSamples(paramRow, includeNaNValues);
            }
        }

        public double[] GetSamples(string paramKey)
        {
            // NaN values are dropped by default.
            return GetSamples(paramKey, false);
        }

        /// <summary>
        /// Averages cached per parameter key for the current run. Calculate clears it, and a NaN
        /// average is cached too.
        /// </summary>
        Dictionary<string, double> _avgs = new Dictionary<string, double>();
        /// <summary>
        /// Mean of the parameter's non-NaN samples, or NaN when there are none. Computed once per
        /// key per run.
        /// </summary>
        public double CalcAvg(string paramKey)
        {
            if (_avgs.ContainsKey(paramKey))
            {
                return _avgs[paramKey];
            }

            double[] values = GetSamples(paramKey);
            double avg;
            if (values.Length > 0)
            {
                avg = Statistics.Avg(values);
            }
            else
            {
                avg = double.NaN;
            }
            _avgs.Add(paramKey, avg);
            return avg;
        }

        /// <summary>
        /// Mean of the per-parameter averages of every parameter in the class, ignoring NaN
        /// averages. Example: averages 2, NaN, 4 → 3. Gives NaN when none is available.
        /// </summary>
        public double AvgParamClass(string paramClass)
        {
            double sum = 0.0;
            int count = 0;
            string[] paramKeys = doc.Param.QueryParamsOfClass(paramClass);
            foreach (string paramKey in paramKeys)
            {
                double avg = CalcAvg(paramKey);
                if (!double.IsNaN(avg))
                {
                    ++count;
                    sum += avg;
                }
            }
            if (count > 0)
            {
                return sum / (double)count;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Sum of the non-NaN per-parameter averages in the class. Example: averages 2, NaN, 4 → 6.
        /// Gives NaN when none is available.
        /// </summary>
        public double AvgSumParamClass(string paramClass)
        {
            double sum = 0.0;
            int count = 0;
            string[] paramKeys = doc.Param.QueryParamsOfClass(paramClass);
            foreach (string paramKey in paramKeys)
            {
                double avg = CalcAvg(paramKey);
                if (!double.IsNaN(avg))
                {
                    ++count;
                    sum += avg;
                }
            }
            if (count > 0)
            {
                return sum;
            }
            else
            {
                return double.NaN;
            }
        }

        // In der Berechnung des Standardverfahrens wird immer vom Bezugszeitraum der AzV-Akte ausgegangen.

        public double AvgTs()
        {
            // Passes the selected period's date bounds to the sludge report system, which computes
            // the value.
            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            return SlugdeReportSystem.GetTsCalcValue(firstDay, lastDay);
        }

        public double AvgOts()
        {
            // Same date bounds as AvgTs, handed to a different sludge report value.
            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

            return SlugdeReportSystem.GetOtsCalcValue(firstDay, lastDay);
        }

        public double AvgNges()
        {
            // Same date bounds as AvgTs; the sludge report system computes this value from its
            // loaded reports.
            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

	        return SlugdeReportSystem.GetNgesCalcValue(firstDay, lastDay);
        }

        public double AvgPges()
        {
            // Same date bounds as AvgTs; only the requested sludge report value differs.
            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

	        return SlugdeReportSystem.GetPgesCalcValue(firstDay, lastDay);
        }

        public double AvgP2O5()
        {
            // Same date bounds as AvgTs, for the last of the sludge report values.
            DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
            DateTime lastDay = doc.ThePlant.PeriodRow.LastDay.Date;

	        return SlugdeReportSystem.GetP2O5CalcValue(firstDay, lastDay);
        }


        /// <summary>
        /// Full calendar year containing the selected period's first day, shifted by offset years.
        /// Example: a first day in March of year Y with offset -1 → January 1 to December 31 of
        /// Y-1. With no period the CalcPeriod is returned without dates set.
        /// </summary>
        public CalcPeriod YearOffset( int offset )
        {
            CalcPeriod period = new CalcPeriod();
            if (!doc.ThePlant.IsSelectedPeriodNull())
            {
                DateTime firstDay = doc.ThePlant.PeriodRow.FirstDay.Date;
                DateTime offsetDayOtherYear = firstDay.AddYears( offset );
                period.FirstDay = new DateTime( offsetDayOtherYear.Year, 1, 1 );
                period.LastDay = new DateTime( offsetDayOtherYear.Year, 12, 31 );
            }

            return period;
        }
	}
}
