using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using Melleren.Framework;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;

#if ZENLAREN_DIAGRAM
using ZenlaRen.Utility;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
#endif
using Melleren.Facade.Properties;


namespace Melleren.Facade
{
    /// <summary>
    /// Replaces macros and calculation expressions within texts.
    /// </summary>
    public class MacroText
    {
        public const char MacroToken = '@';
        public const char CalcToken = '#';
        private PlantDocument m_PlantDoc = null;

        /// <summary>
        /// Every macro receives its own name as args[0], followed by the trimmed arguments from
        /// inside the parentheses, so one method can serve several macro names.
        /// </summary>
        private delegate string MacroMethod(params object[] args);
        private Dictionary<string, MacroMethod> m_MacroList;

        private bool m_isCachingEnabled;
        private Dictionary<string, string> m_cache;
        private Dictionary<string, string> m_CalcCache;

        private CultureInfo m_Culture;                // default culture
        private string m_NumberFormat = null;

#if ZENLAREN_DIAGRAM
        private NDocument m_BalanceDetailDocument = null;
        private NDocument m_BalanceTotalDocument = null;
#endif


        private ExpressionCalculator m_ExpressionCalculator = null;

        internal event EventHandler MacrosResultsChanged;
        
        public MacroText(PlantDocument plantDoc)
        {
            m_PlantDoc = plantDoc;
            m_isCachingEnabled = true;
            m_cache = new Dictionary<string, string>();
            m_CalcCache = new Dictionary<string,string>();
            m_Culture = CultureInfo.CurrentUICulture;
            m_NumberFormat = m_PlantDoc.DocumentSettings.NumberFormat;
            m_ExpressionCalculator = new ExpressionCalculator(plantDoc);
            BuildMacroList();
        }

        /// <summary>
        /// Keys must match the text before "(" exactly and case-sensitively; an unknown name is not
        /// an error and is written back with its tokens.
        /// </summary>
        private void BuildMacroList()
        {
            m_MacroList = new Dictionary<string, MacroMethod>();
            m_MacroList.Add("Layer.LayerKey", new MacroMethod(GetLayerInfo));
            m_MacroList.Add("Layer.Name", new MacroMethod(GetLayerInfo));

            m_MacroList.Add("Period.FirstDay", new MacroMethod(GetPeriodInfo));
            m_MacroList.Add("Period.LastDay", new MacroMethod(GetPeriodInfo));

            m_MacroList.Add("FlowFigure.FigureKey", new MacroMethod(GetFlowFigureInfo));
            m_MacroList.Add("FlowFigure.Name", new MacroMethod(GetFlowFigureInfo));
            m_MacroList.Add("FlowFigure.Description", new MacroMethod(GetFlowFigureInfo));
            m_MacroList.Add("FlowFigure.SourceCode", new MacroMethod(GetFlowFigureInfo));
            m_MacroList.Add("FlowFigure.Value", new MacroMethod(GetFlowFigureInfo));

            m_MacroList.Add("Figure.FigureKey", new MacroMethod(GetFigureInfo)); 
            m_MacroList.Add("Figure.Name", new MacroMethod(GetFigureInfo));
            m_MacroList.Add("Figure.Description", new MacroMethod(GetFigureInfo));
            m_MacroList.Add("Figure.SourceCode", new MacroMethod(GetFigureInfo));
            m_MacroList.Add("Figure.Value", new MacroMethod(GetFigureInfo));

            m_MacroList.Add("Property.Name", new MacroMethod(GetPropertyInfo));
            m_MacroList.Add("Property.Description", new MacroMethod(GetPropertyInfo));
            m_MacroList.Add("Property.Value", new MacroMethod(GetPropertyInfo));
            m_MacroList.Add("Property.Unit", new MacroMethod(GetPropertyInfo));

#if ZENLAREN_DIAGRAM
            m_MacroList.Add("Balance.Detail", new MacroMethod(GetBalanceDetailInfo));
            m_MacroList.Add("Balance.Total", new MacroMethod(GetBalanceTotalInfo));
#endif
        }

        #region public Properties

        public bool IsCachingEnabled
        {
            get 
            { 
                return m_isCachingEnabled; 
            }
            set 
            {
                // The cache is cleared only when the flag really changes, so results kept while
                // caching was off can never be served later.
                if (m_isCachingEnabled != value)
                {
                    ClearCache();
                    m_isCachingEnabled = value;                    
                }
            }
        }

        public CultureInfo Culture
        {
            get
            {
                return m_Culture;
            }
            set
            {
                // A null culture is refused because every date and number conversion below formats
                // with it.
                if (value == null)
                {
                    throw new ArgumentException("Es muss eine 'Culture' angegeben werden!", "value");
                }
                // Changing culture or number format clears both caches, since cached texts were
                // formatted with the old settings.
                if (m_Culture != value)
                {
                    m_Culture = value;
                    ClearCache();
                }
            }
        }

        public string NumberFormat
        {
            get
            {
                return m_NumberFormat;
            }
            set
            {
                // A null format is refused; an empty string is accepted and passed on to the
                // ToString calls as it is.
                if (value == null)
                {
                    throw new ArgumentException("Es muss ein Zahlenformat angegeben werden!", "value");
                }
                if (m_NumberFormat != value)
                {
                    m_NumberFormat = value;
                    ClearCache();
                }
            }
        }

        #endregion public Properties

        #region public Methods

        /// <summary>
        /// clears the internal macro text cache
        /// </summary>
        public void ClearCache()
        {
            m_cache.Clear();
            m_CalcCache.Clear();
        }

        #endregion public Methods

        #region public Methods to Substitute Tags & Macros
        /// <summary>
        /// Substitues all calculation expressions and macros within a given string with their results.
        ///
        /// Calculation expressions are located between two "#",
        /// macros are located between two "@" like:
        /// Substitute("@Figure.Value(FigureKey)@");
        /// </summary>
        /// <param name="sSource">The source, with or without substitutions</param>
        /// <returns>Returns the original string if no substitutions are found. Otherwise, returns the substituted string</returns>
        public string Substitute(string sSource)
        {
            // A null or empty source is returned unchanged, so callers can pass unset texts
            // without a check.
            if (string.IsNullOrEmpty(sSource))
            {
                return sSource;
            }

            // Calculation expressions are replaced before macros, so a "#...#" result that
            // contains "@...@" is then expanded as a macro, while macro results are never passed
            // back through the calculator.
            TextReplacer calculator = new TextReplacer(CalcToken, ExecuteCalcExpression);
            sSource = calculator.Replace(sSource);

            // Each pass resolves only text between a pair of its own token; nested expressions of
            // the same kind are not evaluated again.
            TextReplacer macroExecutor = new TextReplacer(MacroToken, ExecuteMacroText);
            sSource = macroExecutor.Replace(sSource);

            return sSource;
        }

        #endregion public Methods to Substitute Tags & Macros

        #region internal Methods
        
        /// <summary>
        /// Figure, layer, period, plant and diagram changes invalidate cached text results; diagram
        /// changes also drop the loaded balance documents, which are rebuilt on next use.
        /// </summary>
        internal void SubscribeEvents()
        {
            m_PlantDoc.Plant.RowChanged += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Figure.RowChanged += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Figure.RowDeleted += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Layer.RowChanged += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Layer.RowDeleted += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Period.RowChanged += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Period.RowDeleted += new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Diagram.RowChanged += new DataRowChangeEventHandler(DiagramRowChangeHandler);
            m_PlantDoc.Diagram.RowDeleted += new DataRowChangeEventHandler(DiagramRowChangeHandler);
        }

        /// <summary>
        /// Removal uses new delegate instances, which works because delegates with the same target
        /// and method compare equal.
        /// </summary>
        internal void UnSubscribeEvents()
        {
            m_PlantDoc.Plant.RowChanged -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Figure.RowChanged -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Figure.RowDeleted -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Layer.RowChanged -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Layer.RowDeleted -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Period.RowChanged -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Period.RowDeleted -= new DataRowChangeEventHandler(PlanDocChangeHandler);
            m_PlantDoc.Diagram.RowChanged -= new DataRowChangeEventHandler(DiagramRowChangeHandler);
            m_PlantDoc.Diagram.RowDeleted -= new DataRowChangeEventHandler(DiagramRowChangeHandler);
        }

        #endregion internal Methods

        #region privateMethods

        private void PlanDocChangeHandler(object sender, EventArgs e)
        {
            // Changes raised while the document is being saved are ignored, so saving neither
            // clears the caches nor raises MacrosResultsChanged.
            if (m_PlantDoc.IsSavingActive)
            {
                return;
            }
            ResetMakroResults();
        }

        private void DiagramRowChangeHandler(object sender, EventArgs e)
        {
#if ZENLAREN_DIAGRAM
            m_BalanceTotalDocument = null;
            m_BalanceDetailDocument = null;
            ClearCache();
#endif
        }

        private void FireMacrosResultsChanged()
        {
            if (MacrosResultsChanged != null)
            {
                MacrosResultsChanged(this, new EventArgs());
            }
        }
            
        private void ResetMakroResults()
        {
            // The event is raised even with caching off, so listeners can redraw texts that are
            // computed fresh each time.
            if (m_isCachingEnabled)
            {
                ClearCache();
            }
            FireMacrosResultsChanged();
        }

        /// <summary>
        /// This returns false only for NaN; both infinities still pass, because they compare within
        /// or equal to the double limits.
        /// </summary>
        private bool CheckRange(double d)
        {
            if (d >= Double.MinValue && d <= Double.MaxValue)
            {
                return true;
            }
            return false;
        }

        #endregion  privateMethods

        #region Execute Methods

        /// <summary>
        /// The cache is keyed on the whole macro text including arguments, so "Figure.Value(A)" and
        /// "Figure.Value(A, 0.0)" are stored separately.
        /// </summary>
        private string ExecuteMacroText(string text)
        {
            object[] methodNameAndArgs = GetMethodArgs(text);
            string methodName = (string)methodNameAndArgs[0];

            // For performance reasons, we'll retrieve the cached result, if user doesn't require otherwise
            if (m_isCachingEnabled && m_cache.ContainsKey(text))
            {
                return m_cache[text];
            }

            if (m_MacroList.ContainsKey(methodName))
            {
                string result;
                try
                {
                    result = m_MacroList[methodName](methodNameAndArgs);
                    if (m_isCachingEnabled)
                    {
                        // Add would throw on a duplicate key; this is reached only when the key
                        // was missing in the check above, and any throw lands in the catch and
                        // yields the error text.
                        m_cache.Add(text, result);
                    }
                    return result;
                }
                catch (Exception ex)
                {
                    FWTrace.TraceException(ex, "Fehler beim ausführen des Makros: " + text);
                    return Resources.MacroErrorResult;
                }
            }
            else
            {
                // Unknown names keep their tokens, so text such as an e-mail address with an "@"
                // comes back unchanged.
                return MacroToken + text + MacroToken;
            }
        }

        /// <summary>
        /// Build an array containing the method name and the arguments.
        /// The method name is in the frist array element.
        /// </summary>
        /// <param name="macroText"></param>
        /// <returns></returns>
        private object[] GetMethodArgs(string macroText)
        {
            List<object> methodAndArgs = new List<object>();
            // The first "(" and the last ")" are used, so arguments may contain parentheses
            // themselves, e.g. "Figure.Value(A, (0.00))" gives the argument list "A" and "(0.00)".
            int indexBrace1 = macroText.IndexOf('(');
            int indexBrace2 = macroText.LastIndexOf(')');
            // A "(" at position 0 or a missing ")" makes the whole trimmed text the method name,
            // with no arguments.
            if (indexBrace1 > 0 && indexBrace2 > indexBrace1)
            {
                methodAndArgs.Add(macroText.Substring(0, indexBrace1).Trim());
                foreach (string theArg in StringUtil.SplitArguments(macroText.Substring(indexBrace1 + 1, 
                    indexBrace2 - indexBrace1 - 1)))
                {
                    methodAndArgs.Add(theArg.Trim());
                }
            }
            else
            {
                methodAndArgs.Add(macroText.Trim());
            }
            return methodAndArgs.ToArray();
        }


        #endregion Execute Methods


        #region Layer



        private string GetLayerInfo(params object[] args)
        {
            string mName = (string)args[0];
            string layerKey = string.Empty;
            
            if (args.Length == 2 && args[1] is string)
            {
                layerKey = (string)args[1];
            }
            // A missing or empty key falls back to the selected layer.
            if (string.IsNullOrEmpty(layerKey))
            {
                layerKey = m_PlantDoc.SelcetedLayerKey;
            }

            PlantDocumentData.LayerRow layerRow = m_PlantDoc.Layer.FindByLayerKey(layerKey);

            if (layerRow != null)
            {
                if (mName == "Layer.LayerKey")
                {
                    return layerRow.LayerKey;
                }
                else if (mName == "Layer.Name")
                {
                    return layerRow.Name;
                }
            }

            return string.Empty;
        }


        #endregion Layer

        #region Period

        private string GetPeriodInfo(params object[] args)
        {
            string mName = (string)args[0];
            // "d" is the short date pattern of m_Culture; any standard or custom DateTime format
            // may be given as the second argument.
            string dateFormat = "d";

            if (args.Length == 2 && args[1] is string)
            {
                dateFormat = (string)args[1];
            }

            PlantDocumentData.PeriodRow periodRow = m_PlantDoc.SelectedPeriodRow;

            if (periodRow != null)
            {
                if (mName == "Period.FirstDay")
                {
                    return periodRow.FirstDay.ToString(dateFormat, m_Culture);
                }
                else if (mName == "Period.LastDay")
                {
                    return periodRow.LastDay.ToString(dateFormat, m_Culture);
                }
            }

            return string.Empty;
        }


        #endregion Period

        #region Figure

        // @FlowFigure.xxx(flowKey, format, notAvailable)@
        private string GetFlowFigureInfo(params object[] args)
        {
            string mName = (string)args[0];
            string flowKey = string.Empty;
            string figureNumberFormat = m_NumberFormat;
            string notAvailable = string.Empty;

            // With no flow key the result is empty, not the notAvailable text, since that argument
            // cannot have been given.
            if (args.Length < 2)
            {
                return string.Empty;
            }

            if (args.Length > 1 && args[1] is string)
            {
                flowKey = (string)args[1];
            }
            if (args.Length > 2 && args[2] is string)
            {
                figureNumberFormat = (string)args[2];
            }
            if (args.Length > 3 && args[3] is string)
            {
                notAvailable = (string)args[3];
            }

            PlantDocumentData.FigureRow row = m_PlantDoc.FindFigureRowByFlowKey(flowKey);
            // no row found -> return not available
            if (row == null)
            {
                return notAvailable;
            }

            if (mName == "FlowFigure.FigureKey")
            {
                return row.FigureKey;
            }
            else if (mName == "FlowFigure.Name")
            {
                return row.Name;
            }
            else if (mName == "FlowFigure.Description")
            {
                if (!row.IsDescriptionNull())
                {
                    return row.Description;
                }
            }
            else if (mName == "FlowFigure.SourceCode")
            {
                if (!row.IsSourceCodeNull())
                {
                    return row.SourceCode;
                }
            }
            else if (mName == "FlowFigure.Value")
            {
                PlantDocumentData.FigureValueRow figureValueRow = m_PlantDoc.FindFigureValueRow(row);
                // Missing, DBNull and NaN values all produce the notAvailable text instead of a
                // number.
                if (figureValueRow != null && !figureValueRow.IsCalcValueNull() && !Double.IsNaN(figureValueRow.CalcValue))
                {
                    return figureValueRow.CalcValue.ToString(figureNumberFormat, m_Culture);
                }
            }
            return notAvailable;
        }

        // @Figure.xxx(figureKey, format, notAvailable)@
        private string GetFigureInfo(params object[] args)
        {
            string mName = (string)args[0];
            string figureKey = string.Empty;
            string figureNumberFormat = m_NumberFormat;
            string notAvailable = string.Empty;

            if (args.Length < 2)
            {
                return string.Empty;
            }

            if (args.Length > 1 && args[1] is string)
            {
                figureKey = (string)args[1];
            }
            if (args.Length > 2 && args[2] is string)
            {
                figureNumberFormat = (string)args[2];
            }
            if (args.Length > 3 && args[3] is string)
            {
                notAvailable = (string)args[3];
            }

            PlantDocumentData.FigureRow row = m_PlantDoc.Figure.FindByFigureKey(figureKey);

            // no row found -> return not available
            if (row == null)
            {
                return notAvailable;
            }

            if (mName == "Figure.FigureKey")
            {
                return row.FigureKey;
            }
            else if ( mName == "Figure.Name")
            {
                return row.Name;
            }
            else if (mName == "Figure.Description")
            {
                if (!row.IsDescriptionNull())
                {
                    return row.Description;
                }
            }
            else if (mName == "Figure.SourceCode")
            {
                if (!row.IsSourceCodeNull())
                {
                    return row.SourceCode;
                }
            }
            else if (mName == "Figure.Value")
            {
                PlantDocumentData.FigureValueRow figureValueRow = m_PlantDoc.FindFigureValueRow(row);
                if (figureValueRow != null && !figureValueRow.IsCalcValueNull() && !Double.IsNaN(figureValueRow.CalcValue))
                {
                    // A format of "AsBool|yes|no" prints "yes" for any nonzero value and "no" for
                    // zero; a missing part falls back to "Wahr" or "Falsch". The prefix match
                    // ignores case.
                    if (figureNumberFormat.StartsWith("AsBool", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string[] sa = figureNumberFormat.Split(new char[]{'|'});
                        // Only exactly 0 counts as false; a tiny value such as 1e-12 prints as
                        // true.
                        if (figureValueRow.CalcValue == 0)
                        {
                            if (sa.Length <= 2)
                            {
                                return "Falsch";
                            }
                            else
                            {
                                return sa[2];
                            }
                        }
                        else
                        {
                            if (sa.Length <= 1)
                            {
                                return "Wahr";
                            }
                            else
                            {
                                return sa[1];
                            }
                        }
                    }
                    else
                    {
                        return figureValueRow.CalcValue.ToString(figureNumberFormat, m_Culture);
                    }
                }
            }

            return notAvailable;
        }

        #endregion Figure

        #region Property

        // @Property.xxx(propKey, compKey, format, notAvailable)@
        private string GetPropertyInfo(params object[] args)
        {
            string mName = (string)args[0];
            string propKey = string.Empty;
            string compKey = string.Empty;
            // An empty format means m_NumberFormat for numeric values and the raw stored text for
            // all other types.
            string propValueFormat = string.Empty;
            string propValueNotAvailable = string.Empty;

            if (args.Length < 2)
            {
                return string.Empty;
            }
            if (args.Length > 1 && args[1] is string)
            {
                propKey = (string)args[1];
            }
            if (args.Length > 2 && args[2] is string )
            {
                compKey = (string)args[2];
            }
            if (args.Length > 3 && args[3] is string)
            {
                propValueFormat = (string)args[3];
            }
            if (args.Length > 4 && args[4] is string)
            {
                propValueNotAvailable = (string)args[4];
            }

            PlantDocumentData.PropertyRow row = GetPropertyRow(propKey, compKey);

            // no row found -> return not available
            if (row == null)
            {
                return propValueNotAvailable;
            }

            if (mName == "Property.Name")
            {
                return row.Name;
            }
            else if (mName == "Property.Description")
            {
                if (!row.IsDescriptionNull())
                {
                    return row.Description;
                }
            }
            else if (mName == "Property.Unit")
            {
                if (!row.IsPropUnitNull())
                {
                    return row.PropUnit;
                }
            }
            else if (mName == "Property.Value")
            {
                if (!row.IsPropValueNull())
                {
                    object propValue = row.GetTypedValue();
                    // "AsText" turns a selection index into its entry of the "|"-separated list;
                    // e.g. index 1 of "Low|Mid|High" gives "Mid". An index beyond the list throws
                    // and the macro returns the error text.
                    if (row.IsSelection && propValue is int && String.Equals(propValueFormat, "AsText", 
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        return row.SelectionList.Split(new char[] { '|' })[(int)propValue];
                    }
                    else if (propValue is float)
                    {
                        float fvalue = (float)propValue;
                        if (Single.IsNaN(fvalue))
                        {
                            return propValueNotAvailable;
                        }
                        else
                        {
                            return fvalue.ToString((propValueFormat.Length > 0) ? propValueFormat : m_NumberFormat, m_Culture);
                        }
                    }
                    else if (propValue is double)
                    {
                        double dvalue = (double)propValue;
                        if (Double.IsNaN(dvalue))
                        {
                            return propValueNotAvailable;
                        }
                        else
                        {
                            return dvalue.ToString((propValueFormat.Length > 0) ? propValueFormat : m_NumberFormat, m_Culture);
                        }
                    }
                    else if (propValue is int)
                    {
                        int ivalue = (int)propValue;
                        return ivalue.ToString((propValueFormat.Length > 0) ? propValueFormat : m_NumberFormat, m_Culture);
                    }
                    else if (propValue is Int64)
                    {
                        Int64 ivalue = (Int64)propValue;
                        return ivalue.ToString((propValueFormat.Length > 0) ? propValueFormat : m_NumberFormat, m_Culture);
                    }
                    else
                    {
                        if (propValueFormat.Length > 0)
                        {
                            try
                            {
                                // A custom format here is a composite pattern such as "{0} kg",
                                // not a numeric format string; a bad pattern is logged and the raw
                                // value is returned.
                                return string.Format(propValueFormat, row.PropValue);
                            }
                            catch (Exception ex)
                            {
                                FWTrace.TraceException(ex, string.Format(Resources.ErrorInFormat, propValueFormat));
                            }
                        }
                        return row.PropValue;
                    }
                }
            }

            return propValueNotAvailable;
        }

        private PlantDocumentData.PropertyRow GetPropertyRow(string propKey, string compKey)
        {
            PlantDocumentData.PropertyRow row;

            // With a component key the property is looked up on that component; without one it is
            // taken from the plant itself.
            if (!string.IsNullOrEmpty(compKey))
            {
                int compId = GetComponentId(compKey);
                if (compId < 0)
                {
                    FWTrace.TraceWarning(string.Format(Resources.NoComponentWithKey, compKey));
                    return null;
                }
                row = m_PlantDoc.Property.GetByComponentKey(compId, propKey);
                if (row == null)
                {
                    FWTrace.TraceWarning(string.Format(Resources.NoPropOfComponent, propKey, compKey));
                }
            }
            else
            {
                row = m_PlantDoc.Property.GetByPlantKey(m_PlantDoc.ThePlant.PlantGuid, propKey);
                if (row == null)
                {
                    FWTrace.TraceWarning(string.Format(Resources.NoPlantPropWithKey, propKey));
                }
            }

            return row;

        }

        private int GetComponentId(string compKey)
        {
            // Components are located through their property named 'Key'; quotes are doubled so the
            // key cannot end the DataTable filter literal early.
            string filter = string.Format("(PropertyKey = 'Key') AND (NOT (ComponentId IS NULL)) AND (PropValue = '{0}')", compKey.Replace("'", "''"));

            PlantDocumentData.PropertyRow[] rows = (PlantDocumentData.PropertyRow[])m_PlantDoc.Property.Select(filter);
            // Duplicate component keys only log a warning; the first matching row wins, in the
            // order Select returns them.
            if (rows.Length > 1)
            {
                FWTrace.TraceWarning(string.Format(Resources.PlantPropKeyNotUnique, compKey));
            }

            if (rows.Length > 0)
            {
                return rows[0].ComponentId;
            }
            else
            {
                // -1 means no match; the caller treats any negative id as a missing component.
                return -1;
            }
        }

        #endregion Property

#if ZENLAREN_DIAGRAM
        #region Balance

        private string GetBalanceDetailInfo(params object[] args)
        {
            return GetBalanceInfo(BalanceDetailDocument, args);
        }

        private string GetBalanceTotalInfo(params object[] args)
        {
            return GetBalanceInfo(BalanceTotalDocument, args);
        }

        private string GetBalanceInfo(NDocument nDoc, params object[] args)
        {
            // args[0] is the macro name, as for all macros; the flow key is the first real
            // argument.
            string bilanzKey = (string)args[0];
            string flowKey = string.Empty;
            string layerKey = string.Empty;
            string format = m_NumberFormat;
            string notAvailable = string.Empty;

            if (nDoc == null)
            {
                return notAvailable;
            }

            if (args.Length < 2)
            {
                return notAvailable;
            }

            if (args.Length > 1 && args[1] is string)
            {
                flowKey = (string)args[1];
            }
            if (args.Length > 2 && args[2] is string)
            {
                string aLayerKey = (string)args[2];
                // An empty layer argument selects the current layer, but leaving the argument out
                // passes an empty layer key to the calculator.
                layerKey = string.IsNullOrEmpty(aLayerKey) ? m_PlantDoc.SelcetedLayerKey : aLayerKey;
            }
            if (args.Length > 3 && args[3] is string)
            {
                format = (string)args[3];
            }
            if (args.Length > 4 && args[4] is string)
            {
                notAvailable = (string)args[4];
            }

            if (string.IsNullOrEmpty(flowKey))
            {
                return notAvailable;
            }


            BalanceCalculator calculator = new BalanceCalculator(nDoc, m_PlantDoc);

            double result;
            result = calculator.Calculate(flowKey, m_PlantDoc.SelcetedPeriodId,
                layerKey, false);

            // NaN from the calculator is shown as the notAvailable text rather than "NaN".
            if (!CheckRange(result))
            {
                return notAvailable;
            }

            return result.ToString(format, m_Culture);

        }

        /// <summary>
        /// The balance documents are loaded lazily from the diagram rows and kept until a diagram
        /// row changes.
        /// </summary>
        private NDocument BalanceDetailDocument
        {
            get
            {
                if (m_BalanceDetailDocument == null)
                {
                    m_BalanceDetailDocument = CreateDiagramDocument(m_PlantDoc.Diagram.FindPlantShemaRow());
                }
                return m_BalanceDetailDocument;
            }
        }

        private NDocument BalanceTotalDocument
        {
            get 
            {
                if (m_BalanceTotalDocument == null)
                {
                    m_BalanceTotalDocument = CreateDiagramDocument(m_PlantDoc.Diagram.FindPlantBalanceRow());
                }
                return m_BalanceTotalDocument;
            }
        }

        private NDocument CreateDiagramDocument(PlantDocumentData.DiagramRow diagramRow)
        {
            NWinFormDocument doc = CreateNWinFormDocument();
            if (diagramRow != null && !diagramRow.IsDocumentNull())
            {
                MemoryStream stream = new MemoryStream(diagramRow.Document);
                // A stream that cannot be read yields a reset, default document, so balance macros
                // still return values instead of failing.
                if (!doc.State.LoadFromStream(stream))
                {
                    FWTrace.TraceError("Fehler in nDoc.State.LoadFromStream(stream)"
                        + Environment.NewLine+ "   -> Vermutlich wurde das Diagramm mit einer anderen Version"
                        + Environment.NewLine + "   -> der Diagramm-Komponente erstellt!"
                        + Environment.NewLine + "   -> Das Diagramm wird mit den Vorgabewerten initialisiert.");
                    doc.Reset();
                }
            }
            return doc;
        }

        private NWinFormDocument CreateNWinFormDocument()
        {
            NDocumentManager manager = new NDocumentManager();
            // A 96 dpi surface with empty size is set so the document can be used without a
            // visible control.
            manager.RenderSurfaceDescriptor = new NRenderSurfaceDescriptor(96f, 96f, new SizeF());
            manager.UpdateBackpointers(null);
            manager.Reset();

            manager.Settings.MeasurementUnit = Melleren.Common.DataConstants.DefaultMeasurementUnit;    

            return manager.WinFormDocument;
        }

        #endregion Balance
#endif


        #region Calculator

        private string ExecuteCalcExpression(string expr)
        {
            // Results are cached per expression text and culture is not part of the key, which
            // works only because a culture change clears this cache.
            if (m_isCachingEnabled && m_CalcCache.ContainsKey(expr))
            {
                return m_CalcCache[expr];
            }
            try
            {
                string result = m_ExpressionCalculator.Calculate(expr, m_Culture);
                if (m_isCachingEnabled)
                {
                    m_CalcCache.Add(expr, result);
                }
                return result;
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "Fehler beim Berechnen des Ausdrucks: " + expr);
                return Resources.MacroErrorResult;
            }
        }

        #endregion Calculator


    }
}
