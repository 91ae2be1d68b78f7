/*
 * Builds a table of recorded plant values with one row per day, month or year of a period, keyed
 * by a unique date column. Columns are added from parameter formulas before loading. Each formula
 * becomes a measured, text, ADO expression, function or condition column, and referenced
 * parameters are added recursively first. LoadRecordedValues creates the period rows and fills
 * measured and text columns from the data access layer or the plant document. It then runs
 * UpdateCalculatedValues, which reads each column's ExtendedProperties (colexp, func, args, cond*)
 * in column order, and finally calls AcceptChanges. All columns must therefore exist before a
 * load; columns added later stay empty until the next load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melleren.Facade
{
    using Melleren.Common;
    using static Melleren.Common.PlantDocumentData;
    using Melleren.DataAccess;
    using Melleren.Framework;
    using Obrotro.Math;

    public class RecordedValueTable : DataTable
    {
        // DataTable Methods

        public RecordedValueTable(PlantDocument doc)
        {
            // The date column is created first, so it becomes the primary key before any data
            // column exists; CopyRows and FindByRecDate depend on Rows.Find against it.
            m_PlantDoc = doc;
            InitDateColumn();
        }

        // Properties

        private void InitDateColumn()
        {
            // Create Column - RecDate
            m_dateCol = this.Columns.Add("RecDate", typeof(DateTime));
            m_dateCol.AllowDBNull = false;
            m_dateCol.Caption = Melleren.Facade.Properties.Resources.RecDateColCaption;
            // Unique plus PrimaryKey make Rows.Add throw on a second row with the same date, so
            // each period step appears once.
            m_dateCol.Unique = true;
            // ReadOnly also makes the load loop in CopyRows skip this column, in addition to its
            // explicit check.
            m_dateCol.ReadOnly = true;
            this.PrimaryKey = new DataColumn[] { m_dateCol };
        }

        public DataColumn RecDateColumn
        {
            get { return m_dateCol; }
            set { m_dateCol = value; }
        }
        protected PlantDocument m_PlantDoc;
        private DataColumn m_dateCol;
        /// <summary>
        /// Rows dated at or after this value count as calculated rows. Every row loop in this class
        /// stops at the first such row, so these rows must come after all period rows.
        /// </summary>
        public static DateTime CalcRowStartDate = new DateTime(9000, 1, 1);

        /// <summary>
        /// Selects between average and sum in CalcRowAggregate for the AvgDay and SumDay functions.
        /// </summary>
        private enum RowAggregate
        {
            Avg = 0,
            Sum = 1,
        }


        // Datenspalten hinzufügen

        public void AddColumn(String expression)
        {
            // Null or empty input throws here; whitespace-only input passes and becomes an empty
            // name.
            if (String.IsNullOrEmpty(expression))
            {
                throw new ArgumentException("Es muss ein Spaltenausdruck angegeben werden", "expression");
            }

            // The trimmed formula text is both the column name and the formula. For example,
            // "AVG(_C1)" yields a column named exactly "AVG(_C1)".
            string colName = expression.Trim();
            AddExpressionColumn(colName, expression);
        }

        /// <summary>
        /// Expects "left op right; trueExpr; falseExpr", for example "_C1 &gt;= 5; _C2; NaN".
        /// Operands and branches must be written without spaces, because the regex groups stop at
        /// whitespace. An existing column of the same name makes the call a no-op.
        /// </summary>
        public void AddConditionColumn(string colName, string condExpr)
        {
            if (this.Columns.Contains(colName))
            {
                return;
            }

            //In den Regulären Ausdruck sind die Operatoren mit aufzunehmen
            //Deshalb wird hier etwas mehr geparst als außerhalb benötigt!
            Regex rx = new Regex(@"^\s*(?<left>[^\s\<\>=\!]*)\s*(?<op>\>=|\>|\<=|\<|==|\!=)\s*(?<right>[^\s;]*)\s*;\s*(?<true>[^\s;]*)\s*;\s*(?<false>[^\s]*)\s*");
            Match match = rx.Match(condExpr);
            if (!match.Success)
            {
                // ThrowInvalidCondtion always throws, so the group reads below only run on a
                // successful match.
                ThrowInvalidCondtion(colName, condExpr);
            }

            string left = match.Groups["left"].Value;
            string op = match.Groups["op"].Value;
            string right = match.Groups["right"].Value;
            string expTrue = match.Groups["true"].Value;
            string expFalse = match.Groups["false"].Value;

            // Each branch gets its own hidden column named after the result column, so two
            // conditions never share branch values.
            string outTrue = "_true_" + colName;
            string outFalse = "_false_" + colName;

            // Ergebnis wahr anlegen
            if (String.Equals(expTrue, "NaN", StringComparison.OrdinalIgnoreCase))
            {
                // The NaN column must exist before the branch column is added. The name NaN in the
                // branch formula then resolves to an existing column instead of a parameter
                // lookup, which throws when no parameter has that key.
                AddNaNColumn();
            }
            AddExpressionColumn(outTrue, expTrue);

            // Ergebnis falsch anlegen
            if (String.Equals(expFalse, "NaN", StringComparison.OrdinalIgnoreCase))
            {
                AddNaNColumn();
            }
            AddExpressionColumn(outFalse, expFalse);

            // Spalten für Vergleich legen
            if (!(left.StartsWith("@") || this.Columns.Contains(left)))
            {
                AddExpressionColumn(left, left);
            }
            if (!(right.StartsWith("@") || this.Columns.Contains(right)))
            {
                AddExpressionColumn(right, right);
            }

            // Ergebnisspalte anlegen
            DataColumn colCond = this.Columns.Add(colName, typeof(double));
            colCond.AllowDBNull = true;
            colCond.Caption = colName;
            colCond.ReadOnly = false;

            // Metadaten auswerten
            colCond.ExtendedProperties.Add("condleft", left);
            colCond.ExtendedProperties.Add("condop", op);
            colCond.ExtendedProperties.Add("condright", right);
            colCond.ExtendedProperties.Add("trueExpr", outTrue);
            colCond.ExtendedProperties.Add("falseExpr", outFalse);
        }

        /// <summary>
        /// Returns true when the parameter's column was created or already existed. Returns false
        /// when the formula was rejected or an exception was traced. Each referenced parameter
        /// recurses through AddExpressionColumn and AddParamKeyColumn back into this method.
        /// </summary>
        public bool AddColumn(ParamRow paramRow)
        {
            string paramKey = paramRow.ParamKey;
            string expression = paramRow.IsExpressionNull() ? String.Empty : paramRow.Expression.Trim();

            // The throw happens before the try, so the finally never runs for this call. The
            // post-decrement passes the reached depth of 20 and keeps the counter balanced. The
            // exception then lands in the catch of the enclosing AddColumn call at depth 19, which
            // traces it and returns false.
            if (++m_AddColumnDepth >= 20)
            {
                ThrowAddNestedParam(paramRow, m_AddColumnDepth--);
            }

            try
            {
                // Expressionspalten
                // -----------------
                if (paramRow.GetParamType() == typeof(string))
                {
                    AddTextColumn(paramKey);
                    return true;
                }
                else if (expression.StartsWith("?"))
                {
                    FWTrace.TraceWarning(
                        String.Format("Die Formel '{0}' im Parameter '{1}' ist ungülig!", expression, paramRow.ParamKey) + 
                        Environment.NewLine +
                        "    -> Es wird keine Spalte für den Parameter angelegt!"
                    );
                }
                else if (expression.StartsWith("A?"))
                {
                    FWTrace.TraceWarning(
                        String.Format("Die Formel '{0}' im Parameter '{1}' ist ungülig!", expression, paramRow.ParamKey) +
                        Environment.NewLine + "    -> Der Fachexperte muss in der Parameterdefinition die zutreffende Formel auswählen." +
                        Environment.NewLine + "    -> Es wird keine Spalte für den Parameter angelegt!"
                    );
                }
                else if (expression.StartsWith("B?"))
                {
                    // The two-character prefix is removed, so "B?_C1 > 5; _C2; NaN" passes "_C1 >
                    // 5; _C2; NaN" on.
                    AddConditionColumn(paramKey, expression.Substring(2).Trim());
                    return true;
                }
                else
                {
                    AddExpressionColumn(paramKey, expression);
                    return true;
                }

            }
            catch (Exception ex)
            {
                // Exceptions from nested parameter resolution, an unknown key or an invalid
                // condition end here as a trace entry, and the method returns false.
                FWTrace.TraceError(
                    String.Format("Beim Anlegen der Spalte mit der Formel '{0}' für den Parameter '{1}' ist ein Fehler aufgetreten!", expression, paramKey) +
                    Environment.NewLine + ex.Message
                );
            }
            finally
            {
                --m_AddColumnDepth;
            }

            return false;
        }

        /// <summary>
        /// Current nesting depth of AddColumn calls; it is zero when no column is being built.
        /// </summary>
        private int m_AddColumnDepth;

        /// <summary>
        /// Text columns are filled by CopyRows from the record's original value instead of its
        /// numeric value.
        /// </summary>
        public void AddTextColumn(string colName)
        {
            if (this.Columns.Contains(colName))
            {
                return;
            }

            // Gemessenen Wert anlegen
            DataColumn col = this.Columns.Add(colName, typeof(string));
            col.AllowDBNull = true;
            col.Caption = colName;
            col.ReadOnly = false;
        }

        /// <summary>
        /// When set, CopyRows attaches an error text built from each record's original value to the
        /// loaded cell.
        /// </summary>
        private bool m_UseColumnErrorInfo;

        public bool UseColumnErrorInfo
        {
            get { return m_UseColumnErrorInfo; }
            set { m_UseColumnErrorInfo = value; }
        }

        /// <summary>
        /// True only while CopyRows runs; the finally in LoadRecordedValues resets it even when
        /// loading throws.
        /// </summary>
        private bool m_IsLoadingActice;

        public bool IsLoadingActice { get { return m_IsLoadingActice; } }

        /// <summary>
        /// Honoured only for the Day value base; other bases always load through the data access
        /// layer.
        /// </summary>
        private bool m_UseRecValuesInPlantDoc;

        public bool UseRecValuesInPlantDoc
        {
            get { return m_UseRecValuesInPlantDoc; }
            set { m_UseRecValuesInPlantDoc = value; }
        }

        /// <summary>
        /// Raised once per loaded column by FireProgress; a handler can cancel the rest of the
        /// load.
        /// </summary>
        private ProgressEventHandler m_Progress;

        public event ProgressEventHandler Progress
        {
            add { m_Progress += value; }
            remove { m_Progress -= value; }
        }

        private MacroText m_MacroText;

        private MacroText MacroText
        {
            get 
            {
                // Created on first use and then reused for every formula and condition constant.
                if (m_MacroText == null)
                {
                    m_MacroText = new MacroText(m_PlantDoc);
                    // Macros are formatted invariantly without exponent and keep their decimals.
                    // For example, 2.25 becomes "2.25" and 3.0 becomes "3", so substituted numbers
                    // do not depend on the user's culture.
                    m_MacroText.Culture = CultureInfo.InvariantCulture;
                    m_MacroText.NumberFormat = "0.###############";
                }

                return m_MacroText;
            }
        }


        public void LoadRecordedValues(ValueBase vBase)
        {
            // Betrachteten Zeitraum bestimmen
            if (m_PlantDoc.SelectedPeriodRow == null)
            {
                FWTrace.TraceWarning("Es können keine Betriebsdaten geladen werden, da kein Zeitraum ausgewählt ist!");
                this.Rows.Clear();
                return;
            }

            DateTime firstDay = m_PlantDoc.SelectedPeriodRow.FirstDay;
            DateTime lastDay = m_PlantDoc.SelectedPeriodRow.LastDay;

            LoadRecordedValues(firstDay, lastDay, vBase);
        }

        /// <summary>
        /// The period bounds are passed as given; GetPeriodDays normalises them to whole days,
        /// months or years.
        /// </summary>
        public void LoadRecordedValues(DateTime firstDay, DateTime lastDay, ValueBase vBase)
        {
            try
            {
                m_IsLoadingActice = true;
                CopyRows(vBase, firstDay, lastDay);
            }
            finally
            {
                m_IsLoadingActice = false;
            }
        }

        /// <summary>
        /// Identifiers found in formulas are treated as parameter keys. An existing column, such as
        /// NaN or a parameter added earlier, ends the lookup. An unknown key throws, which reaches
        /// the caller directly when the chain started from AddColumn(string).
        /// </summary>
        private void AddParamKeyColumn(string paramKey)
        {
            if (Columns.Contains(paramKey))
            {
                return;
            }

            ParamRow paramRow = m_PlantDoc.Param.FindByParamKey(paramKey);
            if (paramRow == null) 
            {
                ThrowParamNotFound(paramKey);
            }
            AddColumn(paramRow);
        }

        /// <summary>
        /// For name "P1" and formula "AVG(_C1 * 2)", ParseExpression gives func AVG and colExp "_C1
        /// * 2". Parameter _C1 is added, then a source column "_C1 * 2" with that ADO expression.
        /// Finally P1 is created with colexp and func set, and after loading ExecuteAggregate
        /// writes the average of the source into every row of P1.
        /// </summary>
        private void AddExpressionColumn(string name, string expression)
        {
            if (Columns.Contains(name))
            {
                return;
            }

            // An empty formula takes the else branch and creates a plain measured column that
            // CopyRows fills.
            expression = String.IsNullOrEmpty(expression) ? String.Empty : expression.Trim();

            if (expression.Length > 0)
            {
                string func, args, colExp;
                ParseExpression(
                    MacroText.Substitute(expression),
                    out func, out args, out colExp
                );
                
                // Spalte der Formel hinzufügen: _C1 oder Filter(_C1, 3)
                if (!String.IsNullOrEmpty(colExp))
                {
                    // Referenced columns are created first because setting an ADO Expression that
                    // names a missing column throws. This also places every dependency before its
                    // dependents in column order, which UpdateCalculatedValues relies on.
                    foreach (string paramKey in GetColumnsFromExpression(colExp))
                    {
                        AddParamKeyColumn(paramKey);
                    }

                    // Two parameters with the same column expression share one source column.
                    if (!Columns.Contains(colExp))
                    {
                        DataColumn colSource = Columns.Add(colExp, typeof(double));
                        colSource.AllowDBNull = true;
                        colSource.Caption = colExp;
                        colSource.Expression = colExp;
                    }
                }
                else if (!String.IsNullOrEmpty(args))
                {
                    // AvgDay and SumDay have no column expression; each comma-separated argument
                    // is a parameter whose column is summed or averaged per row.
                    foreach (string paramKey in args.Split(','))
                    {
                        AddParamKeyColumn(paramKey.Trim());
                    }
                }

                // Ausgabespalte anlegen
                DataColumn colDest;
                // When name equals colExp, for example AddColumn("_C1+_C2"), the source column
                // just added is the destination itself.
                if (!Columns.Contains(name))
                {
                    colDest = Columns.Add(name, typeof(double));
                    colDest.AllowDBNull = true;
                    colDest.Caption = name;
                }
                else
                {
                    colDest = Columns[name];
                }

                // In that case the column is a pure ADO expression column, recognised through
                // IsExpressionColumn, and needs no copy step.
                if (name != colExp)     // Verhindert rekursive Expression bei Hinzufügen von Condition-Spalten
                {
                    // For AvgDay and SumDay colExp is null. The key is still stored, which marks
                    // the column as calculated, and GetSamples checks for the null value.
                    colDest.ExtendedProperties.Add("colexp", colExp);
                }
                if (!String.IsNullOrEmpty(func))
                {
                    colDest.ExtendedProperties.Add("func", func);
                }
                if (!String.IsNullOrEmpty(args))
                {
                    colDest.ExtendedProperties.Add("args", args);
                }
            }
            else
            {
                // Gemessenen Wert anlegen
                DataColumn col = this.Columns.Add(name, typeof(double));
                col.AllowDBNull = true;
                col.Caption = name;
                col.ReadOnly = false;
            }
        }

        /// <summary>
        /// Every identifier-like token counts, so "_C1 * 2 + Flow_3" yields _C1 and Flow_3.
        /// Duplicates are kept and absorbed by the Columns.Contains check in AddParamKeyColumn.
        /// </summary>
        private List<string> GetColumnsFromExpression(string exp)
        {
            List<string> columns = new List<string>();
            Regex rx = new Regex("[a-zA-Z_][a-zA-Z0-9_]*");

            for (Match match = rx.Match(exp); match.Success; match = match.NextMatch())
            {
                columns.Add(match.Value);
            }

            return columns;
        }

        // Zeilen für den Zeitraum anlegen und gemessene Werte laden
        private void CopyRows(ValueBase vBase, DateTime firstDay, DateTime lastDay)
        {
            // Each load starts from an empty row set; column definitions survive.
            Rows.Clear();

            DataRow row;
            // All period rows exist before any value is read, so each record can be placed by date
            // through Rows.Find.
            foreach (DateTime day in GetPeriodDays(vBase, firstDay, lastDay))
            {
                row = NewRow();
                row[m_dateCol] = day;
                Rows.Add(row);
            }

            DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(m_PlantDoc.SourcePath);

            // Progress counts skipped columns too. For example, the fourth of eight columns
            // reports 0.5.
            int colIndex = 0;
            float progress = 0f;
            foreach (DataColumn col in Columns)
            {
                colIndex++;
                progress = (float)colIndex / (float)Columns.Count;

                // Only measured and text columns are loaded. Calculated columns are filled later,
                // and read-only ones such as the NaN column stay null.
                if (col == m_dateCol || IsCalculatedColumn(col) || col.ReadOnly)
                {
                    continue;
                }

                if (!FireProgress(String.Format("Daten für '{0}' werden geladen...", col.ColumnName), progress))
                {
                    // A cancel stops loading further columns, but calculated values are still
                    // computed and changes accepted for what was loaded.
                    break;
                }

                bool isText = col.DataType == typeof(string);

                RecValueDataTable recValues;
                if (UseRecValuesInPlantDoc && vBase == ValueBase.Day)
                {
                    recValues = LoadFromPlantDocument(firstDay, lastDay, col.ColumnName);
                }
                else
                {
                    recValues = dataAccess.LoadRecordedValuesByParamKey(m_PlantDoc.Key, firstDay, lastDay, vBase, col.ColumnName);
                }

                foreach (RecValueRow recRow in recValues.Rows)
                {
                    // The record's time of day is dropped before the key lookup. With a monthly
                    // base the rows carry day 1, so records must be dated on day 1 to match;
                    // records without a row are only traced.
                    row = Rows.Find(recRow.RecDate.Date);
                    if (row != null)
                    {
                        ColumnErrorInfo errorInfo = null;
                        if (UseColumnErrorInfo)
                        {
                            errorInfo = new ColumnErrorInfo(null, RecValueInfo.Parse(recRow["OrgValue"]));
                            row.SetColumnError(col, errorInfo.ToString());
                        }

                        if (isText)
                        {
                            // The parsed error info is reused when present, so the original value
                            // is parsed only once per cell. An empty original value stores null.
                            RecValueInfo info = errorInfo != null ? errorInfo.Info : RecValueInfo.Parse(recRow["OrgValue"]);
                            if (info != null && !String.IsNullOrEmpty(info.OrgValue))
                            {
                                row[col] = info.OrgValue;
                            }
                            else
                            {
                                row[col] = Convert.DBNull;
                            }
                        }
                        else
                        {
                            // Numeric columns take the stored numeric value unchanged, including
                            // null.
                            row[col] = recRow["NumValue"];
                        }
                    }
                    else
                    {
                        FWTrace.TraceWarning("Fur den Datensatz wurde keine Zeile in der Tabelle gefunden!");
                        FWTrace.TraceWarning(String.Format("     -> {0}, {1}", recRow.RecDate, recRow.ParamKey));
                    }
                }
            }

            // Calculated values need all measured values. AcceptChanges then makes the loaded
            // state the Original version that IsValueUnchanged compares against.
            UpdateCalculatedValues();
            AcceptChanges();
        }

        /// <summary>
        /// Returns true to continue. It returns false only when a subscribed handler sets Cancel,
        /// and true with no subscribers.
        /// </summary>
        private bool FireProgress(string msg, float progress)
        {
            if (m_Progress == null)
            {
                return true;
            }

            ProgressEventArgs e = new ProgressEventArgs(msg, progress);
            m_Progress(this, e);
            return !e.Cancel;
        }

        private RecValueDataTable LoadFromPlantDocument(DateTime firstDay, DateTime lastDay, string paramKey)
        {
            // Single quotes in the key are doubled so it stays inside the filter's string literal;
            // both date bounds are inclusive.
            string filter = String.Format("ParamKey = '{0}' AND RecDate >= {1} AND RecDate <= {2}",
                paramKey.Replace("'", "''"),
                StringUtil.AdoDateExpression(firstDay),
                StringUtil.AdoDateExpression(lastDay));

            RecValueDataTable result = new RecValueDataTable();
            foreach (RecValueRow sourceRow in m_PlantDoc.RecValue.Select(filter))
            {
                DataRow newRow = result.NewRow();
                // Rows are copied by position into a new row because a DataRow belongs to exactly
                // one table; the two tables must therefore share column order.
                newRow.ItemArray = (object[])sourceRow.ItemArray.Clone();
                result.Rows.Add(newRow);
            }

            return result;
        }

        /// <summary>
        /// Any value base other than Day, Month or Year yields an empty list and therefore no rows.
        /// </summary>
        private List<DateTime> GetPeriodDays(ValueBase vBase, DateTime firstDay, DateTime lastDay)
        {
            List<DateTime> dates = new List<DateTime>();

            if (vBase == ValueBase.Day)
            {
                AddDays(dates, firstDay, lastDay);
            }
            else if (vBase == ValueBase.Month)
            {
                AddMonths(dates, firstDay, lastDay);
            }
            else if (vBase == ValueBase.Year)
            {
                AddYears(dates, firstDay, lastDay);
            }

            return dates;
        }

        private void AddDays(List<DateTime> dates, DateTime firstDay, DateTime lastDay)
        {
            // Times are stripped and both ends are included, so a three-day period whose lastDay
            // carries a time of day still gives three rows.
            firstDay = firstDay.Date;
            lastDay = lastDay.Date;

            for (; firstDay <= lastDay; firstDay = firstDay.AddDays(1))
            {
                dates.Add(firstDay);
            }
        }

        private void AddMonths(List<DateTime> dates, DateTime firstDay, DateTime lastDay)
        {
            // Both bounds snap to day 1. A period from mid-month into the following month gives
            // two rows, each on day 1.
            firstDay = new DateTime(firstDay.Year, firstDay.Month, 1);
            lastDay = new DateTime(lastDay.Year, lastDay.Month, 1);

            for (; firstDay <= lastDay; firstDay = firstDay.AddMonths(1))
            {
                dates.Add(firstDay);
            }
        }

        private void AddYears(List<DateTime> dates, DateTime firstDay, DateTime lastDay)
        {
            // Both bounds snap to the first of January, giving one row per calendar year touched.
            firstDay = new DateTime(firstDay.Year, 1, 1);
            lastDay = new DateTime(lastDay.Year, 1, 1);

            for (; firstDay <= lastDay; firstDay = firstDay.AddYears(1))
            {
                dates.Add(firstDay);
            }
        }

        // egal ob Expression evaluiert wird, Ergebnisspalte ist die erste
        // bei Filter ist es nur die Quellspalte
        public void ParseExpression(string expression, out string func, out string args, out string colExp)
        {
            // Immer für Expression
            expression = expression.Trim();
            func = null;
            args = null;
            colExp = expression;

            // Funktion bestimmen
            int i = expression.IndexOf('(');
            // A parenthesis at position 0 is ordinary grouping, not a function call.
            if (i > 0)
            {
                string sFunc = expression.Substring(0, i).Trim();
                if (IsKnownFunction(sFunc))
                {
                    func = expression.Substring(0, i).Trim();
                    // The final character is dropped unconditionally, so the closing parenthesis
                    // must end the trimmed text. For "AVG(_C1)", i is 3 and the result is "_C1".
                    expression = expression.Substring(i + 1, expression.Length - i - 2);
                }
            }

            // Keine Funktion gefunden -> Fertig
            if (func == null)
            {
                return;
            }

            //Argumente bestimmen
            string[] sArgs = expression.Split(new char[] { ',' }, 2);

            if (IsFuncWithColExpr(func))
            {
                colExp = sArgs.Length > 0 ? sArgs[0].Trim() : expression;
                args = sArgs.Length > 1 ? sArgs[1].Trim() : null;
            }
            else if (IsFuncWithVarArgs(func))
            {
                colExp = null;
                args = expression;
            }
        }


        /// <summary>
        /// CopyRows skips these columns; all of them get their values from ADO or from
        /// UpdateCalculatedValues.
        /// </summary>
        public bool IsCalculatedColumn(DataColumn col)
        {
            return 
                IsExpressionColumn(col) || 
                IsConditionColumn(col) ||
                col.ExtendedProperties.ContainsKey("colexp");
        }

        /// <summary>
        /// Every name here has a branch in ExecuteAggregate, and each yields one value written to
        /// all period rows.
        /// </summary>
        public bool IsAggregateFunction(string func)
        {
            return IsFuncInList(func, "AVG", "SumDivN", "SUM", "Median", "QA", "Min", "Max", "Count", "MovAvgMin", "MovAvgMax");
        }

        public bool IsFuncWithColExpr(string func)
        {
            // MovAvg shares the column-expression argument layout but yields a value per row, so
            // it is not an aggregate.
            return IsFuncInList(func, "MovAvg") || IsAggregateFunction(func);
        }

        public bool IsFuncWithVarArgs(string func)
        {
           return IsFuncInList(func, "AvgDay", "SumDay");
        }

        public bool IsKnownFunction(string func)
        {
            return IsFuncWithColExpr(func) || IsFuncWithVarArgs(func);
        }


        // mit Arguments von Function arbeiten
        public double ExecuteAggregate(string func, string args, DataColumn col)
        {
            string[] sArgs = (!String.IsNullOrEmpty(args)) ? args.Split(',') : null;

            // Erste Rohwert aller Tage sammeln
            // (im Gegensatz mach "anderen" Funktionen wird bei aggregierten Funktionen bei der Suche nach den Messwerten nicht bei der Expression angehalten, 
            // sondern alle gemessenen Werte geladen)
            // Median, QA
            // na fast -> alle gemessenen Tagesmittelwerte
            // AVG...
            // -> das stört aber nicht, da die aggregierten Spalten erst nach den Messwerten gerechnet werden.
            // Dadurch werden unten nur die Spalten Betrachtet die noch nicht gesetzt worden sind.

            if (func.Equals("Median", StringComparison.InvariantCultureIgnoreCase))
            {
                // The median is computed as the 0.5 quantile.
                return Statistics.QA(0.5, GetSamples(col));
            }

            if (func.Equals("QA", StringComparison.InvariantCultureIgnoreCase))
            {
                // Exactly one extra argument is required, and it is parsed with the invariant
                // culture, so "0.9" works and "0,9" is rejected.
                if (sArgs == null || sArgs.Length != 1)
                {
                    FWTrace.TraceWarning("Der Parameter 'alpha' für Funktion QA(col, alpha) wurde nicht angegeben!");
                    return double.NaN;
                }
                double alpha = 0;
                try
                {
                    alpha = Convert.ToDouble(sArgs[0], CultureInfo.InvariantCulture);
                }
                catch
                {
                    FWTrace.TraceWarning("Der Parameter 'alpha' der Funktion QA(col, alpha) muss numerisch sein!");
                    return double.NaN;
                }
                return Statistics.QA(alpha, GetSamples(col));
            }

            if (func.Equals("AVG", StringComparison.InvariantCultureIgnoreCase))
            {
                return Statistics.Avg(GetSamples(col));
            }

            if (func.Equals("SumDivN", StringComparison.InvariantCultureIgnoreCase))
            {
                // SumDivN receives one entry per period row, with NaN for missing values.
                return Statistics.SumDivN(GetSamples(col, true));
            }

            if (func.Equals("SUM", StringComparison.InvariantCultureIgnoreCase))
            {
                return Statistics.Sum(GetSamples(col));
            }

            if (func.Equals("MIN", StringComparison.InvariantCultureIgnoreCase))
            {
                return Statistics.Min(GetSamples(col));
            }

            if (func.Equals("MAX", StringComparison.InvariantCultureIgnoreCase))
            {
                return Statistics.Max(GetSamples(col));
            }

            if (func.Equals("Count", StringComparison.InvariantCultureIgnoreCase))
            {
                // Counts values that are neither null nor NaN.
                return GetSamples(col, false).Length;
            }

            if (func.Equals("MovAvgMin", StringComparison.InvariantCultureIgnoreCase))
            {
                if (sArgs == null || sArgs.Length != 1)
                {
                    FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvgMin(col, window) wurde nicht angegeben!");
                    return double.NaN;
                }
                int window = 0;
                try
                {
                    // The window must be a positive integer. The series passed on includes NaN
                    // gaps, so window positions follow the rows.
                    window = Convert.ToInt32(sArgs[0], CultureInfo.InvariantCulture);
                    if (window < 1)
                    {
                        FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvgMin(col, window) muss größer 0 sein!");
                        return double.NaN;
                    }
                }
                catch
                {
                    FWTrace.TraceWarning("Der Parameter 'window' der Funktion MovAvgMin(col, window) muss numerisch sein!");
                    return double.NaN;
                }
                return Statistics.MovAvgMin(window, GetSamples(col, true));
            }

            if (func.Equals("MovAvgMax", StringComparison.InvariantCultureIgnoreCase))
            {
                if (sArgs == null || sArgs.Length != 1)
                {
                    FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvgMax(col, window) wurde nicht angegeben!");
                    return double.NaN; 
                }
                int window = 0;
                try
                {
                    window = Convert.ToInt32(sArgs[0], CultureInfo.InvariantCulture);
                    if (window < 1)
                    {
                        FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvgMax(col, window) muss größer 0 sein!");
                        return double.NaN;
                    }
                }
                catch
                {
                    FWTrace.TraceWarning("Der Parameter 'window' der Funktion MovAvgMax(col, window) muss numerisch sein!");
                    return double.NaN;
                }
                return Statistics.MovAvgMax(window, GetSamples(col, true));
            }

            FWTrace.TraceWarning(String.Format("Unbekannte Funktion '{0}({1})'", func, String.IsNullOrEmpty(args) ? String.Empty : args));


            return double.NaN;
        }

        /// <summary>
        /// Needs an exact match of the key, time of day included, unlike the date-only lookup in
        /// CopyRows.
        /// </summary>
        public DataRow FindByRecDate(DateTime dt)
        {
            return Rows.Find(new object[] {dt});
        }

        // Sucht in allen Spalten nach Funktionsreferenzen und ruft die jeweilige Funktion auf
        protected void UpdateCalculatedValues()
        {
            foreach (DataColumn col in this.Columns)
            {
                if (col == m_dateCol) 
                {
                    continue;
                }

                if (col.ExtendedProperties.ContainsKey("func"))
                {
                    string func = (string)col.ExtendedProperties["func"];
                    string args = col.ExtendedProperties.ContainsKey("args") ? (string)col.ExtendedProperties["args"] : null;

                    if (IsAggregateFunction(func))
                    {
                        // Aggregates produce one number that is written to every period row.
                        ApplyValueToAllRows(col, ExecuteAggregate(func, args, col));
                    }
                    else
                    {
                        ExecuteFunction(func, args, col);
                    }
                }
                else if (col.ExtendedProperties.ContainsKey("colexp"))
                {
                    // Without a function, a colexp column is a copy of its ADO source column.
                    CopyValues(Columns[col.ExtendedProperties["colexp"].ToString()], col);
                }

                // Column overwriten by conditional values
                if (IsConditionColumn(col))
                {
                    ApplyConditions(col);
                }
            }
        }

        private void ExecuteFunction(string func, string args, DataColumn col)
        {
            if (func.Equals("MovAvg", StringComparison.OrdinalIgnoreCase))
            {
                ApplyMovingAverage(args, col);
                return;
            }

            if (func.Equals("AvgDay", StringComparison.OrdinalIgnoreCase))
            {
                ApplyRowAggregate(RowAggregate.Avg, args, col);
                return;
            }

            if (func.Equals("SumDay", StringComparison.OrdinalIgnoreCase))
            {
                ApplyRowAggregate(RowAggregate.Sum, args, col);
                return;
            }

            FWTrace.TraceError(String.Format("Unbekannte Funktion: {0}", func));
            // An unknown function leaves the column null in every period row.
            ApplyValueToAllRows(col, double.NaN);
        }

        private void ApplyValueToAllRows(DataColumn col, double d)
        {
            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    return;
                }

                // NaN fails both comparisons and infinities fall outside the range, so both are
                // stored as null.
                row[col] = (d >= double.MinValue && d <= double.MaxValue) ? (object)d : Convert.DBNull;
            }
        }

        private void CopyValues(DataColumn colSource, DataColumn colDest)
        {
            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    return;
                }

                // When the source is the NaN column, the copy is null.
                row[colDest] = row[colSource];
            }
        }

        private void ApplyConditions(DataColumn col)
        {
            string left = col.ExtendedProperties["condleft"].ToString();
            string right = col.ExtendedProperties["condright"].ToString();
            string op = col.ExtendedProperties["condop"].ToString();
            DataColumn colTrue = Columns[col.ExtendedProperties["trueExpr"].ToString()];
            DataColumn colFalse = Columns[col.ExtendedProperties["falseExpr"].ToString()];

            // Konstanten aus Makros
            double constLeft = left.StartsWith("@") ? Convert.ToDouble(MacroText.Substitute(left), CultureInfo.InvariantCulture) : double.NaN;
            double constRight = right.StartsWith("@") ? Convert.ToDouble(MacroText.Substitute(right), CultureInfo.InvariantCulture) : double.NaN;

            double dLeft, dRight;
            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    return;
                }

                if (double.IsNaN(constLeft))
                {
                    dLeft = row.IsNull(left) ? double.NaN : (double)row[left];
                }
                else
                {
                    dLeft = constLeft;
                }

                if (double.IsNaN(constRight))
                {
                    dRight = row.IsNull(right) ? double.NaN : (double)row[right];
                }
                else
                {
                    dRight = constRight;
                }

                row[col] = GetConditionValue(col, dLeft, dRight, op, colTrue, colFalse, row);
            }
        }

        /// <summary>
        /// With _C1 at 7 and right operand 5, "&gt;=" returns the row's value from the true branch
        /// column. A null operand returns null whatever the operator.
        /// </summary>
        private object GetConditionValue(DataColumn col, double dLeft, double dRight, string op, DataColumn colTrue, DataColumn colFalse, DataRow row)
        {
            if (double.IsNaN(dLeft) || double.IsNaN(dRight))
            {
                return Convert.DBNull;
            }

            if (op == ">")
            {
                return dLeft > dRight ? row[colTrue] : row[colFalse];
            }
            if (op == ">=")
            {
                return dLeft >= dRight ? row[colTrue] : row[colFalse];
            }
            if (op == "<")
            {
                return dLeft < dRight ? row[colTrue] : row[colFalse];
            }
            if (op == "<=")
            {
                return dLeft <= dRight ? row[colTrue] : row[colFalse];
            }
            if (op == "==")
            {
                return dLeft == dRight ? row[colTrue] : row[colFalse];
            }
            if (op == "!=")
            {
                return dLeft != dRight ? row[colTrue] : row[colFalse];
            }

            FWTrace.TraceError(String.Format("Ungültiger Oprator '{0}' in Formel für Parameter '{1}'", op, col.ColumnName));
            return Convert.DBNull;
        }

        private void ApplyMovingAverage(string args, DataColumn col)
        {
            // On a missing, non-numeric or non-positive window, window stays at 0 or below, and
            // the int overload writes null to every row.
            string[] sArgs = String.IsNullOrEmpty(args) ? null : args.Split(',');
            int window = 0;

            if (sArgs == null || sArgs.Length != 1)
            {
                FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvg(window, col) wurde nicht angegeben!");
            }
            else
            {
                try
                {
                    window = Convert.ToInt32(sArgs[0], CultureInfo.InvariantCulture);
                    if (window < 1)
                    {
                        FWTrace.TraceWarning("Der Parameter 'window' für Funktion MovAvg(col, window) muss größer 0 sein!");
                    }
                }
                catch
                {
                    FWTrace.TraceWarning("Der Parameter 'window' der Funktion MovAvg(col, window) muss numerisch sein!");
                }
            }

            ApplyMovingAverage(window, col);
        }

        private void ApplyMovingAverage(int window, DataColumn col)
        {
            if (window < 1)
            {
                ApplyValueToAllRows(col, double.NaN);
                return;
            }

            // NaN placeholders keep samples[i] aligned with row i of the loop below.
            double[] samples = GetSamples(col, true);
            // Clearing a possible ADO expression and the read-only flag lets the loop write
            // computed values into the column.
            col.Expression = null;
            col.ReadOnly = false;

            MovingAverageCalculator calculator = new MovingAverageCalculator(window);
            double d;
            int i = 0;
            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    return;
                }

                d = calculator.NextValue(samples[i++]);
                row[col] = (d >= double.MinValue && d <= double.MaxValue) ? (object)d : Convert.DBNull;
            }
        }

        private void ApplyRowAggregate(RowAggregate func, string args, DataColumn col)
        {
            List<DataColumn> cols = new List<DataColumn>();
            // Each trimmed argument names a column. For a row holding 2, null and 4, Avg gives 3
            // and Sum gives 6.
            foreach (string colName in args.Split(','))
            {
                cols.Add(Columns[colName.Trim()]);
            }

            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    return;
                }

                double d = CalcRowAggregate(func, cols, row);
                row[col] = (d >= double.MinValue && d <= double.MaxValue) ? (object)d : Convert.DBNull;
            }
        }

        private double CalcRowAggregate(RowAggregate func, List<DataColumn> cols, DataRow row)
        {
            int count = 0;
            double sum = 0;

            foreach (DataColumn col in cols)
            {
                object value = row[col];
                // Null cells hold DBNull, which is not a double, so they are skipped together with
                // NaN; a row without any value gives NaN.
                if (value is double)
                {
                    double d = (double)value;
                    if (!double.IsNaN(d))
                    {
                        count++;
                        sum += d;
                    }
                }
            }

            if (count < 1)
            {
                return double.NaN;
            }

            if (func == RowAggregate.Avg)
            {
                return sum / count;
            }
            if (func == RowAggregate.Sum)
            {
                return sum;
            }

            return double.NaN;
        }

        private double[] GetSamples(DataColumn col, bool addNaNValues)
        {
            List<double> samples = new List<double>();

            // Function columns read from their source column. For AvgDay and SumDay the stored
            // null keeps the column itself.
            if (col.ExtendedProperties.ContainsKey("colexp") && col.ExtendedProperties["colexp"] != null)
            {
                col = Columns[(string)col.ExtendedProperties["colexp"]];
            }

            // For rows holding 1, null, NaN and 3, addNaNValues false gives [1, 3] and true gives
            // [1, NaN, NaN, 3].
            foreach (DataRow row in Rows)
            {
                if (IsCalulatedRow(row))
                {
                    break;
                }

                if (!row.IsNull(col))
                {
                    double d = (double)row[col];
                    if (addNaNValues || !double.IsNaN(d))
                    {
                        samples.Add(d);
                    }
                }
                else if (addNaNValues)
                {
                    samples.Add(double.NaN);
                }
            }

            return samples.ToArray();
        }

        private double[] GetSamples(DataColumn col)
        {
            return GetSamples(col, false);
        }

        protected bool IsExpressionColumn(DataColumn col)
        {
            return !String.IsNullOrEmpty(col.Expression);
        }

        protected bool IsConditionColumn(DataColumn col)
        {
            // The condop key is set only by AddConditionColumn.
            return col.ExtendedProperties.ContainsKey("condop");
        }

        // Die nachfolgenden Routinen sind nur während des Ladens der Daten gültig

        protected bool IsCalulatedRow(DataRow row)
        {
            return (DateTime)row[RecDateColumn] >= CalcRowStartDate;
        }
       
        protected bool IsValueUnchanged(DataRow row, DataColumn col)
        {
            // Both versions must exist. After AcceptChanges a row has an Original version, while
            // an added but unaccepted row does not, and reading its Original throws.
            object dataOld = row[col, DataRowVersion.Original];
            object dataNew = row[col, DataRowVersion.Current];

            // DBNull.Value is a single instance, so the reference comparison works. Mixed cases,
            // such as null against 2.0 or a string against a double, return false.
            if (dataOld == Convert.DBNull && dataNew == Convert.DBNull)
            {
                return true;
            }
            else if (dataOld is string && dataNew is string)
            {
                return (string)dataOld == (string)dataNew;
            }
            else if (dataOld is double && dataNew is double)
            {
                return (double)dataOld == (double)dataNew;
            }

            return false;
        }

        /// <summary>
        /// Read-only so CopyRows never loads it; its values stay null and it serves as the target
        /// of NaN branches.
        /// </summary>
        private void AddNaNColumn()
        {
            if (Columns.Contains("NaN"))
            {
                return;
            }

            DataColumn colNaN = this.Columns.Add("NaN", typeof(double));
            colNaN.AllowDBNull = true;
            colNaN.Caption = "NaN";
            colNaN.ReadOnly = true;
        }

        private void ThrowInvalidCondtion(string colName, string condExpr)
        {
            throw new InvalidOperationException(String.Format("Ungültiger bedingter Ausdruck '{0}' im Parameter '{1}'", condExpr, colName));
        }
  
        private void ThrowParamNotFound(string paramKey)
        {
            throw new InvalidOperationException(String.Format("Es existiert kein Parameter mit dem Kennzeichen '{0}'!", paramKey));
        }

        private void ThrowAddNestedParam(ParamRow paramRow, int depth)
        {
            // The message names the parameter, the reached depth and its formula.
            string expression = paramRow.IsExpressionNull() ? String.Empty : paramRow.Expression;
            
            throw new InvalidOperationException(String.Format(
                "Das Einfügen der Spalte für den Parameter '{0}' wurde abgebrochen, da die maximale Verschachtelungstiefe {1} erreicht wurde!\r\nWahrscheinlich enthät die Formel einen zirkulären Bezug (Formel = '{2}').",
                paramRow.ParamKey, depth, expression));
        }

		/// <summary>
		/// Adds one row per day of the first plant row's period regardless of vBase; without a
		/// selected period nothing is added.
		/// </summary>
		private void AddRowsForPeriod(ValueBase vBase)
		{
			if (! m_PlantDoc.Plant[0].IsSelectedPeriodNull())
			{
				DataRow row;
				DateTime day = m_PlantDoc.Plant[0].PeriodRow.FirstDay.Date;
				DateTime endDay = m_PlantDoc.Plant[0].PeriodRow.LastDay.Date;

				while(day <= endDay)
				{
					row = NewRow();
					row[m_dateCol] = day;
					this.Rows.Add(row);

					day = day.AddDays(1);
				}
			}
		}

        // Hilfsroutinen

        private bool IsFuncInList(string func, params string[] args)
        {
            // Matching ignores case ordinally, so "avg" matches AVG; a null func matches nothing.
            foreach (string elem in args)
            {
                if (String.Equals(func, elem, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
