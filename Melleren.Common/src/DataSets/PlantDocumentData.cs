using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace Melleren.Common
{
    /// <summary>
    /// Hand-written members of the typed DataSet; the tables, rows and finders are generated from
    /// PlantDocumentData.xsd into PlantDocumentData.Designer.cs (see generate.sh).
    /// </summary>
    public partial class PlantDocumentData
    {
        /// <summary>
        /// The database version this schema belongs to: 1.4.1, the version the last conversion
        /// script (Update14to14_1.sql) leaves behind.
        /// </summary>
        public static DbVersionInfo RequiredDbVersion
        {
            get { return new DbVersionInfo(1, 4, 1); }
        }

        // Property values are stored culture-invariant, since FigureCompiler writes them into the
        // generated source as literals and GetTypedValue reads them back the same way.
        public static string ToPropertyString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static string ToPropertyString(decimal value)
        {
            // Without trailing zeros, so a whole number stays readable as an Int32 value.
            return value.ToString("0.############################", CultureInfo.InvariantCulture);
        }

        public static string ToPropertyString(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static string ToPropertyString(string value)
        {
            return value;
        }

        /// <summary>
        /// Removes the recorded values of the loaded period. Figure values belong to the schema
        /// and stay.
        /// </summary>
        public void ClearRecordedValues()
        {
            this.RecValue.Clear();
        }

        /// <summary>
        /// Compares two key strings the way the table's own finders do.
        /// </summary>
        private static bool KeyEquals(DataTable table, string a, string b)
        {
            return string.Equals(a, b, table.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Resolves a stored type name such as "System.Int32" or "System.Drawing.Color".
        /// </summary>
        private static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
                return null;
            typeName = typeName.Trim();
            Type type = Type.GetType(typeName, false, true);
            if (type == null)
                type = typeof(Color).Assembly.GetType(typeName, false, true);
            if (type == null)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(typeName, false, true);
                    if (type != null)
                        break;
                }
            }
            return type;
        }

        public partial class PropertyDataTable
        {
            public PropertyRow GetByComponentKey(int componentId, string propertyKey)
            {
                foreach (PropertyRow row in this.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && !row.IsComponentIdNull() && row.ComponentId == componentId
                        && KeyEquals(this, row.PropertyKey, propertyKey))
                        return row;
                }
                return null;
            }

            public PropertyRow GetByPlantKey(Guid plantGuid, string propertyKey)
            {
                foreach (PropertyRow row in this.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && !row.IsPropPlantGuidNull() && row.PropPlantGuid == plantGuid
                        && KeyEquals(this, row.PropertyKey, propertyKey))
                        return row;
                }
                return null;
            }
        }

        public partial class PropertyRow
        {
            /// <summary>
            /// The type named in PropType, or null when no loaded assembly knows it.
            /// </summary>
            public Type GetPropType()
            {
                return FindType(this.PropType);
            }

            /// <summary>
            /// PropValue converted to the PropType: Int32, Double, Boolean …, a Color from its ARGB
            /// number (or name), an enum from its name or number. Single values come back as Double,
            /// as the editors read them. Null when no value is set; the text itself when the type is
            /// String or unknown.
            /// </summary>
            public object GetTypedValue()
            {
                if (this.IsPropValueNull())
                    return null;
                string value = this.PropValue;
                Type type = GetPropType();
                if (type == null || type == typeof(string))
                    return value;
                if (type == typeof(Color))
                {
                    int argb;
                    if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
                        return Color.FromArgb(argb);
                    return ColorTranslator.FromHtml(value);
                }
                if (type.IsEnum)
                    return Enum.Parse(type, value, true);
                if (type == typeof(float))
                    return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }

            public int GetMaxStringLength()
            {
                return this.tableProperty.PropValueColumn.MaxLength;
            }
        }

        public partial class DiagramDataTable
        {
            public DiagramRow FindPlantShemaRow()
            {
                return FindDiagramRow(Melleren.Common.DiagramType.PlantSchema);
            }

            public DiagramRow FindPlantBalanceRow()
            {
                return FindDiagramRow(Melleren.Common.DiagramType.PlantBalance);
            }

            public DiagramRow FindPlantEnergyRow()
            {
                return FindDiagramRow(Melleren.Common.DiagramType.EnergyBalance);
            }

            public Guid FindPlantShemaGuid()
            {
                DiagramRow row = FindPlantShemaRow();
                return row == null ? Guid.Empty : row.DocumentGuid;
            }

            /// <summary>
            /// The first row whose DiagramType names the given value; any alias name of the value
            /// matches too.
            /// </summary>
            private DiagramRow FindDiagramRow(DiagramType diagramType)
            {
                foreach (DiagramRow row in this.Rows)
                {
                    DiagramType rowType;
                    if (row.RowState != DataRowState.Deleted && Enum.TryParse(row.DiagramType, out rowType) && rowType == diagramType)
                        return row;
                }
                return null;
            }
        }

        public partial class ParamDataTable
        {
            /// <summary>
            /// The aggregate names a Param's Aggregates list may hold (comma separated).
            /// </summary>
            public static readonly string[] SuppotedAggregates = new string[] {
                "SUM", "MW", "MEDIAN", "PERC50", "SUM/nTage", "AVG*nTage", "MW*nTage", "PERC15", "PERC80", "MIN", "MAX" };

            /// <summary>
            /// The copy number n of a key "K_n", e.g. 3 for "Q_3"; -1 for a key without one.
            /// </summary>
            public static int ParamIndex(string paramKey)
            {
                int pos = paramKey.LastIndexOf('_');
                if (pos <= 0 || pos == paramKey.Length - 1)
                    return -1;
                int index;
                if (int.TryParse(paramKey.Substring(pos + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index))
                    return index;
                return -1;
            }

            /// <summary>
            /// The keys of the numbered copies "K_1", "K_2" … of the parameter class K, by number.
            /// The key K itself is not part of its class.
            /// </summary>
            public string[] QueryParamsOfClass(string paramClass)
            {
                List<KeyValuePair<int, string>> members = new List<KeyValuePair<int, string>>();
                foreach (ParamRow row in this.Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    string key = row.ParamKey;
                    int index = ParamIndex(key);
                    if (index >= 0 && key.LastIndexOf('_') == paramClass.Length && KeyEquals(this, key.Substring(0, paramClass.Length), paramClass))
                        members.Add(new KeyValuePair<int, string>(index, key));
                }
                members.Sort((a, b) => a.Key.CompareTo(b.Key));
                return members.ConvertAll(m => m.Value).ToArray();
            }

            /// <summary>
            /// A detached copy of the row under a new key ("K_Kopie", "K_Kopie2" …) that no row
            /// of the table holds yet; the caller adds it.
            /// </summary>
            public ParamRow Duplicate(ParamRow row)
            {
                ParamRow copy = this.NewParamRow();
                copy.ItemArray = row.ItemArray;
                copy.SetStampNull();
                int maxLength = this.ParamKeyColumn.MaxLength;
                for (int i = 1; ; i++)
                {
                    string suffix = i == 1 ? "_Kopie" : "_Kopie" + i.ToString(CultureInfo.InvariantCulture);
                    string key = row.ParamKey;
                    if (maxLength > 0 && key.Length + suffix.Length > maxLength)
                        key = key.Substring(0, maxLength - suffix.Length);
                    if (this.FindByParamKey(key + suffix) == null)
                    {
                        copy.ParamKey = key + suffix;
                        return copy;
                    }
                }
            }
        }

        public partial class ParamRow
        {
            /// <summary>
            /// The value type named in ParamType ("System.Double" or "System.String", any letter
            /// case); Double when none is given.
            /// </summary>
            public Type GetParamType()
            {
                if (this.IsParamTypeNull() || this.ParamType.Trim().Length == 0)
                    return typeof(double);
                return Type.GetType(this.ParamType.Trim(), false, true) ?? typeof(double);
            }

            /// <summary>
            /// A calculated parameter carries an expression instead of recorded values.
            /// </summary>
            public bool IsCalculatedValue()
            {
                return !this.IsExpressionNull() && this.Expression.Trim().Length > 0;
            }
        }

        public partial class RecValueDataTable
        {
            public RecValueRow FindByPrimaryKey(string paramKey, DateTime recDate)
            {
                return this.FindByParamKeyRecDate(paramKey, recDate);
            }
        }

        public partial class UiParamDataTable
        {
            /// <summary>
            /// The row assigning the parameter to the group; a parameter stands at most once in a
            /// group.
            /// </summary>
            public UiParamRow FindByKeys(string paramKey, string uiGroupKey)
            {
                foreach (UiParamRow row in this.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && KeyEquals(this, row.ParamKey, paramKey)
                        && KeyEquals(this, row.UiParamGroupKey, uiGroupKey))
                        return row;
                }
                return null;
            }
        }

        public partial class ReportRow
        {
            /// <summary>
            /// A report can be built only from a template file ("F") or an installed template
            /// ("D"); without a template source ("N") it is disabled.
            /// </summary>
            public bool IsReportDisabled()
            {
                return this.TemplateSource != "F" && this.TemplateSource != "D";
            }
        }

        public partial class ChartRow
        {
            /// <summary>
            /// The main category (Category1) the program gives the charts a user adds.
            /// </summary>
            private const string UserChartCategory = "Eigene Diagramme";

            public bool IsUserChart()
            {
                return !this.IsCategory1Null() && this.Category1 == UserChartCategory;
            }

            /// <summary>
            /// Every chart outside the user category belongs to the system charts.
            /// </summary>
            public bool IsSystemChart()
            {
                return !IsUserChart();
            }
        }
    }
}
