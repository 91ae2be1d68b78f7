using System;
using Nevron.NChart;
using Melleren.Facade;
using Melleren.Common;
using Melleren.Common.Data;
using System.Data;
using Melleren.Framework;

namespace Melleren.Reports
{
    /// <summary>
    /// Implementiert die Zuweisung von Achsenbeschriftungen, AchsenLinien und Achsenstreifen
    /// für ein Diagramm gemäß der Diagrammdefinition.
    /// </summary>
    /// <remarks>
    /// Die Diagrammdefinition (Kapitel 'AchsenProperties') wird im Feld {Chart}.Settings gespeichert.
    /// </remarks>
    internal class ChartPropertyBinder
    {
        protected NChart m_Chart;
        protected PlantDocument m_PlantDoc;
        private MacroText m_MacroText;
        private DataTable m_dtExp;
        private DataRow m_drExp;
        private DataColumn m_dcExp;

        /// <summary>
        /// Initialisiert ein neues Objekt vom Typ ChartBinder 
        /// mit den Parametern die von der Steuerung anhand der Diagrammdefinition uebernommen werden.
        /// </summary>
        /// <remarks>
        /// Der Konstruktor wird von ChartBinder.Create() aufgerufen.
        /// </remarks>
        public ChartPropertyBinder(NChart chart, PlantDocument doc)
        {
            m_Chart = chart;
            m_PlantDoc = doc;

            // A one-row table with a computed column serves as a DataTable expression evaluator;
            // the row is added before the column so that the column's value is computed for that
            // single row.
            m_dtExp = new DataTable();
            m_drExp = m_dtExp.Rows.Add(new object[] {});
            // The column is typed as double, so every evaluated expression yields a double or
            // DBNull.
            m_dcExp = m_dtExp.Columns.Add("Exp", typeof(double));
        }

        /// <summary>
        /// Die Funktionen welche in der Diagrammdefinition verwendet werden, koennen eine Aggregat-Funktion sein, welche
        /// nur einmal ausgefuehrt wird, aber in mehreren Diagrammeinstellungen vorkommen (bsp. Summe(...)).
        /// Die Aggregat-Funktion wird vor der eigentlichen ausfuehrung in der AufgezeichneterWerteTabelle als berechnete Spalte angelegt.
        /// </summary>
        /// <param name="table"> Eine AufgezeichneterWerteTabelle, in wechler eine berechnete Spalte fur die Aggregatfunktion eingefuegt wird.</param>
        /// <param name="bindingData">Einstelungen der Diagrammdefinition</param>
        public void AddExpressionCols(RecordedValueTable table, ChartBindingData bindingData)
        {
            // Only aggregate expressions become columns; scalar expressions are evaluated later on
            // demand.
            foreach (ChartBindingData.AxisLabel label in bindingData.Axes.Labels)
            {
                if (table.IsAggregateFunction(label.ExpValue))
                    table.AddColumn(label.ExpValue);
            }

            foreach (ChartBindingData.AxisLine line in bindingData.Axes.Lines)
            {
                if (table.IsAggregateFunction(line.ExpValue))
                    table.AddColumn(line.ExpValue);
            }

            foreach (ChartBindingData.AxisStripe stripe in bindingData.Axes.Stripes)
            {
                // A stripe has two independent expressions, and each one may or may not be an
                // aggregate.
                if (table.IsAggregateFunction(stripe.ExpFrom))
                    table.AddColumn(stripe.ExpFrom);
                if (table.IsAggregateFunction(stripe.ExpTo))
                    table.AddColumn(stripe.ExpTo);
            }
        }


        /// <summary>
        /// Bindet die Achsenbeschriftungen, Achsenlinien und die Achsenstreifen an das zugehoerige Diagramm.
        /// </summary>
        /// <param name="table">Die "DataTable", mit deren Daten das Diagramm erstellt wird</param>
        /// <param name="bindingData">Definition des Bindung eines Diagramms</param>
        public void BindProperties(RecordedValueTable table, ChartBindingData bindingData)
        {
            foreach (ChartBindingData.AxisLabel label in bindingData.Axes.Labels)
                BindAxisLabel(table, label);

            foreach (ChartBindingData.AxisLine line in bindingData.Axes.Lines)
                BindAxisLine(table, line);

            foreach (ChartBindingData.AxisStripe stripe in bindingData.Axes.Stripes)
                BindAxisStripe(table, stripe);
        }

        /// <summary>
        /// Liefert das zugehörige MacroText Objekt des Dokuments.
        /// </summary>
        protected MacroText MacroText
        {
            get
            {
                // Created lazily with invariant culture and a format without exponent, so substituted
                // numbers use a dot as decimal separator and keep their decimals, e.g. 12.34 becomes
                // "12.34", which the DataTable expression parser accepts.
                if (m_MacroText == null)
                {
                    m_MacroText = new MacroText(m_PlantDoc);
                    m_MacroText.Culture = System.Globalization.CultureInfo.InvariantCulture;
                    m_MacroText.NumberFormat = "0.###############";
                }
                return m_MacroText;
            }
        }

        /// <summary>
        /// Wertet einen Ausdruck (Funktion + Argument) aus und liefert das Ergebnis als Tupel.
        /// </summary>
        /// <remarks>
        /// Ist der Ausdruck ein Funktionsaufruf einer Aggregatsfunktion, dann wird die Aggregatsfunktion ausgefuehrt.
        /// Ist der Ausdruck eine skalare Rechenanweisung, dann wird die Anweisung ausgeführt.      
        /// </remarks>
        /// <param name="expression">Der zu bearbeiteneden Ausdruck ( "Sum(Name1, Name2, Eval(Name3))" oder "Min(Name)" oder "Eval(Rechenanweisung)")</param>
        /// <param name="table">Tabelle aus welcher die Spalten für die Aggregatsfunktion verwendet werden </param>
        private double ExecuteFunction(string expression, RecordedValueTable table)
        {
            string func, modifier, args;
            table.ParseExpression(expression, out func, out modifier, out args);
            // For an aggregate, args is looked up as a column name, so AddExpressionCols must have
            // created that column first.
            if (table.IsAggregateFunction(func))
            {
                if (!table.Columns.Contains(args))
                {
                    FWTrace.TraceWarning(String.Format("In der Tabelle existiert keine Spalte '{0}'.", args));
                    // NaN signals a missing value; callers replace it with 0 through Check.
                    return double.NaN;
                }
                return table.ExecuteAggregate(func, modifier, table.Columns[args]);
            }
            else
            {
                //Funktion ausfuehren ( Bsp. "=Eval(EnthalpyDiff([VorJahr],[VorJahr],Wasser_Dampf([EVU_Link_HD.Druck],[EVU_Link_HD.TempE]),Wasser_Dampf([EVU_Link_HD.Druck],[EVU_Link_HD.TempA]),Dampf_Nassdampf))*-1" )
                return this.ExecuteScalar(func, args);
            }
        }
        /// <summary>
        /// Wertet eine skalare Rechenanweisung aus oder liest einen festgelegten Wert aus der Facade par oder CalculationDataBase.
        /// </summary>
        ///<param name="func">Funktion die ausgeführt werden soll. Wenn "Eval" angegeben ist, dann wird die Rechenanweisung ausgewertet. 
        /// Es sind aber auch festgelegte Werte verwendbar, die in der Facade par oder der CalculationDataBase gespeichert werden.</param>
        ///<param name="args">Entweder eine Rechenanweisung wie Bsp. EnthalpyDiff([VorJahr],[VorJahr],Wasser_Dampf([EVU_Link_HD.Druck],[EVU_Link_HD.TempE]),Wasser_Dampf([EVU_Link_HD.Druck],[EVU_Link_HD.TempA]),Dampf_Nassdampf))*-1 oder festgelegten Wert wie MinDaempfeUFU.</param>
        private double ExecuteScalar(string func, string args)
        {
            // An expression without a function name is evaluated as a plain arithmetic expression,
            // just like Eval.
            if (String.IsNullOrEmpty(func))
                return this.Evaluate(args);

            if (func.Equals("Eval", StringComparison.InvariantCultureIgnoreCase))
                return this.Evaluate(args);

            // Any function name other than Eval produces NaN.
            return Double.NaN;
        }

        /// <summary>
        /// Returns false for NaN and for both infinities, because these fail both comparisons;
        /// finite values pass.
        /// </summary>
        private bool Check(double d)
        {
            return ((d >= Double.MinValue) && (d <= Double.MaxValue));
        }

        #region AchsenBeschriftung

        /// <summary>
        /// Bindet das Label an das zugehoerige Achsenbeschriftungsobjekt im Diagramm
        /// </summary>
        /// <param name="table">Tabelle mit Spalte die gebunden werden soll.</param>
        /// <param name="label">Definition der Daten-Binding fuer eine Achsenbeschriftung.</param>
        private void BindAxisLabel(RecordedValueTable table, ChartBindingData.AxisLabel label)
        {
            NAxisLabel axisLabel = this.GetAxisLabel(label);
            if (axisLabel == null)
                return;

            // The unchecked value is kept for the label text, so NaN shows up in the formatted
            // text even though the label position falls back to 0.
            double value = this.ExecuteFunction(label.ExpValue, table);
            axisLabel.Value = this.Check(value) ? value : 0;

            // label.Format is a composite format string with the value as argument {0}, e.g.
            // "{0:0.0} t" gives "12.5 t".
            string txt = String.Format(label.Format, value);
            // The label text shows substituted numbers with one decimal at most.
            MacroText.NumberFormat = "0.#";
            axisLabel.Text = MacroText.Substitute(txt);
        }

        /// <summary>
        /// Liefert eine Achse aufgrund des Achsenindex.
        /// </summary>
        /// <param name="axisIndex">Der Index der zu liefernden Achse.</param>
        private NAxis GetAxis(int axisIndex)
        {
            // An index outside the axis collection is traced as a warning and the binding is
            // skipped instead of throwing.
            if (axisIndex >= 0 && axisIndex < m_Chart.Axes.Count)
                return (NAxis)m_Chart.Axes[axisIndex];
            FWTrace.TraceWarning(String.Format("Für das Diagramm existiert keine Achse mit dem Index = {0}", axisIndex));
            return null;
        }

        /// <summary>
        /// Liefert das Achsenbeschriftungs-Objekt aufgrund der Angaben im ChartBindingData.AxisLabel Objekt.
        /// </summary>
        /// <param name="label">Die Definition eines aktuellen AchsenLabel Elements</param>
        private NAxisLabel GetAxisLabel(ChartBindingData.AxisLabel label)
        {
            NAxis axis = this.GetAxis(label.AxisIndex);
            if (axis == null)
                return null;
            if (label.LabelIndex >= 0 && label.LabelIndex < axis.CustomLabels.Count)
                return (NAxisLabel)axis.CustomLabels[label.LabelIndex];
            FWTrace.TraceWarning(String.Format("Für das Diagramm, Achse[{0}] existiert keine Achsenbeschriftung[{1}]", label.AxisIndex, label.LabelIndex));
            return null;
        }

        #endregion

        #region AchsenLine

        /// <summary>
        /// Bindet die AchsenLin an das zugehoerige Achsenlinie-Objekt im Diagramm
        /// </summary>
        /// <param name="table">Tabelle mit Spalte die gebunden werden soll.</param>
        /// <param name="line">Definition der Daten-Binding fuer eine Achsenlinie.</param>
        private void BindAxisLine(RecordedValueTable table, ChartBindingData.AxisLine line)
        {
            NAxisConstLine axisLine = this.GetAxisLine(line);
            if (axisLine == null)
                return;
            double value = this.ExecuteFunction(line.ExpValue, table);
            axisLine.Value = this.Check(value) ? value : 0;
        }

        /// <summary>
        /// Liefert die Achsenlinie welche definiert ist.
        /// </summary>
        /// <param name="line">Die Definition der Achsenlinie.</param>
        private NAxisConstLine GetAxisLine(ChartBindingData.AxisLine line)
        {
            NAxis axis = this.GetAxis(line.AxisIndex);
            if (axis == null)
                return null;
            if (line.LineIndex >= 0 && line.LineIndex < axis.ConstLines.Count)
                return axis.ConstLines[line.LineIndex];
            FWTrace.TraceWarning(String.Format("Für das Diagramm, Achse[{0}] existiert keine Achsenlinie[{1}]", line.AxisIndex, line.LineIndex));
            return null;
        }

        #endregion

        #region AchsenStripe

        /// <summary>
        /// Bindet die AchsenStripe an das zugehoerige Achsenstreifen-Objekt im Diagramm
        /// </summary>
        /// <param name="table">Tabelle mit Spalte die gebunden werden soll.</param>
        /// <param name="stripe">Definition der Daten-Binding fuer eine Achsenstreifen.</param>
        private void BindAxisStripe(RecordedValueTable table, ChartBindingData.AxisStripe stripe)
        {
            NAxisStripe axisStripe = this.GetAxisStripe(stripe);
            if (axisStripe == null)
                return;
            // Both ends are computed before assignment; each invalid end falls back to 0 on its
            // own.
            double from = this.ExecuteFunction(stripe.ExpFrom, table);

            double to = this.ExecuteFunction(stripe.ExpTo, table);

            axisStripe.From = this.Check(from) ? from : 0;
            axisStripe.To = this.Check(to) ? to : 0;
        }

        /// <summary>
        /// Liefert den Achsenstreifen BzW. die Achsenstreifen die definiert ist.
        /// </summary>
        /// <param name="stripe">Die Definitionder Achsenstreifen.</param>
        private NAxisStripe GetAxisStripe(ChartBindingData.AxisStripe stripe)
        {
            NAxis axis = this.GetAxis(stripe.AxisIndex);
            if (axis == null)
                return null;
            if (stripe.StripeIndex >= 0 && stripe.StripeIndex < axis.Stripes.Count)
                return axis.Stripes[stripe.StripeIndex];
            FWTrace.TraceWarning(String.Format("Für das Diagramm, Achse[{0}] existiert kein Achsensteifen[{1}]", stripe.AxisIndex, stripe.StripeIndex));
            return null;
        }

        #endregion

        private double Evaluate(string args)
        {
            try
            {
                // Macros are substituted first so that the expression contains only literals the
                // DataTable parser understands; setting Expression recomputes the single row
                // immediately.
                MacroText.NumberFormat = "0.###############";
                m_dcExp.Expression = MacroText.Substitute(args);
                // A DBNull result, for example from a null operand, is reported as NaN.
                if (m_drExp.IsNull(0))
                    return double.NaN;
                return (double)m_drExp[0];
            }
            catch
            {
                FWTrace.TraceError(String.Format("Ungültiger Ausdruck: '{0}'", args));
                return double.NaN;
            }
        }
    }
}
