using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Melleren.Common;
using Melleren.Facade;
using NCalc;

namespace Melleren.DataExchange.Default
{
	/// <summary>
	/// Die Zuordnungen eines Arbeitsblatts: welche Spalte (0-basiert ab FirstColumn) das Datum
	/// enthält, welche Spalten gelesen werden (ColMappings, Schlüssel 'Blatt$Spalte') und welcher
	/// Parameter aus welcher Spalte bzw. aus welchem Ausdruck über Spalten gefüllt wird
	/// (ParamMappings, Schlüssel Parameterkennzeichen).
	/// Mit einer Kennzeichenzeile (ParamKeyRow &gt; 0) ordnet jede Zelle dieser Zeile, die das
	/// Kennzeichen eines Parameters enthält, ihre Spalte diesem Parameter zu; sonst kommen die
	/// Zuordnungen aus den Importreferenzen der Importdefinition (Path 'Blatt$Spalte' oder ein
	/// Ausdruck über solche Verweise, z.B. 'Daten$B + Daten$C').
	/// </summary>
	internal class XLMappings
	{
		/// <summary>
		/// Ein Spaltenverweis 'Blatt$Spalte'; der Blattname darf Punkte und Bindestriche enthalten
		/// (Dateinamen beim Text-Import) oder in Hochkommas stehen.
		/// </summary>
		private static readonly Regex ColRefRegex = new Regex(@"(?:'(?<sheet>[^']+)'|(?<sheet>[\w\.\-]+))\$(?<col>[A-Za-z]{1,3})(?![\w])");

		private Import m_Import;
		private Dictionary<string, XLColumnMapping> m_ColMappings = new Dictionary<string, XLColumnMapping>(StringComparer.OrdinalIgnoreCase);
		private Dictionary<string, XLParamMapping> m_ParamMappings = new Dictionary<string, XLParamMapping>();
		private int m_DateColumnIndex = -1;

		public XLMappings(Import import)
		{
			m_Import = import;
		}

		public bool HasDateColumn
		{
			get { return m_DateColumnIndex >= 0; }
		}

		public int DateColumnIndex
		{
			get { return m_DateColumnIndex; }
		}

		public Dictionary<string, XLColumnMapping> ColMappings
		{
			get { return m_ColMappings; }
		}

		public Dictionary<string, XLParamMapping> ParamMappings
		{
			get { return m_ParamMappings; }
		}

		public void BuildMappings(XLImportConfigData.WorkSheetsRow row)
		{
			m_ColMappings.Clear();
			m_ParamMappings.Clear();
			m_DateColumnIndex = -1;

			int firstCol = ExcelUtil.ColNameToNumber(row.FirstColumn);
			int colCount = ExcelUtil.ColNameToNumber(row.LastColumn) - firstCol + 1;

			DataTable keyRow = null;
			if (row.ParamKeyRow > 0 || row.DateColumnOrKey.StartsWith("C:"))
			{
				keyRow = m_Import.QueryParamKeyRow(row);
			}

			// Datumsspalte: 'C:Name' sucht den Namen in der Kennzeichenzeile, sonst Spaltenbuchstabe
			if (row.DateColumnOrKey.StartsWith("C:"))
			{
				m_DateColumnIndex = FindKey(keyRow, row.DateColumnOrKey.Substring(2));
			}
			else if (ExcelUtil.IsValidColumnName(row.DateColumnOrKey.ToUpper()))
			{
				int index = ExcelUtil.ColNameToNumber(row.DateColumnOrKey.ToUpper()) - firstCol;
				if (index >= 0 && index < colCount) m_DateColumnIndex = index;
			}

			if (row.ParamKeyRow > 0)
			{
				BuildFromKeyRow(row, keyRow, firstCol);
			}
			else
			{
				BuildFromImportRefs(row, firstCol, colCount);
			}
		}

		private static int FindKey(DataTable keyRow, string key)
		{
			if (keyRow == null || keyRow.Rows.Count < 1) return -1;
			for (int i = 0; i < keyRow.Columns.Count; i++)
			{
				object cell = keyRow.Rows[0][i];
				if (cell != DBNull.Value && string.Equals(cell.ToString().Trim(), key, StringComparison.OrdinalIgnoreCase)) return i;
			}
			return -1;
		}

		private void BuildFromKeyRow(XLImportConfigData.WorkSheetsRow row, DataTable keyRow, int firstCol)
		{
			if (keyRow == null || keyRow.Rows.Count < 1)
			{
				m_Import.AddLog(MessageLevel.Warning, "Das Arbeitsblatt '{0}' hat keine Zeile {1} mit Parameterkennzeichen.", row.Name, row.ParamKeyRow);
				return;
			}
			for (int i = 0; i < keyRow.Columns.Count; i++)
			{
				if (i == m_DateColumnIndex) continue;
				object cell = keyRow.Rows[0][i];
				if (cell == DBNull.Value || cell == null) continue;
				string paramKey = cell.ToString().Trim();
				if (paramKey.Length == 0) continue;

				PlantDocumentData.ParamRow paramRow = m_Import.m_PlantDoc.Param.FindByParamKey(paramKey);
				if (paramRow == null)
				{
					if (m_Import.m_Config.AddDebugInfo)
						m_Import.AddLog(MessageLevel.Info, "Arbeitsblatt '{0}', Spalte {1}: '{2}' ist kein Parameterkennzeichen.", row.Name, i + 1, paramKey);
					continue;
				}
				if (m_ParamMappings.ContainsKey(paramRow.ParamKey))
				{
					m_Import.AddLog(MessageLevel.Warning, "Arbeitsblatt '{0}': Das Parameterkennzeichen '{1}' steht mehrfach in der Kennzeichenzeile.", row.Name, paramKey);
					continue;
				}
				XLColumnMapping colMap = AddColMapping(row.Name, ExcelUtil.ColNumberToName(firstCol + i), i);
				m_ParamMappings.Add(paramRow.ParamKey, new XLParamMapping(paramRow, colMap.XlColumnRef));
			}
		}

		private void BuildFromImportRefs(XLImportConfigData.WorkSheetsRow row, int firstCol, int colCount)
		{
			string filter = string.Format("ImportDefId={0}", m_Import.m_ImportDefRow.ImportDefId);
			foreach (PlantDocumentData.ImportRefRow refRow in m_Import.m_PlantDoc.ImportRef.Select(filter))
			{
				if (refRow.Path.Trim().Length == 0) continue;
				string path = refRow.Path.Trim();

				// Nur Zuordnungen, deren Verweise alle auf dieses Arbeitsblatt zeigen
				MatchCollection refs = ColRefRegex.Matches(path);
				if (refs.Count < 1)
				{
					m_Import.AddLog(MessageLevel.Warning, "Kennzeichen '{0}': Die Zuordnung '{1}' enthält keinen Spaltenverweis 'Arbeitsblatt$Spalte'.", refRow.ParamKey, path);
					continue;
				}
				bool onSheet = true;
				foreach (Match m in refs)
				{
					if (!string.Equals(m.Groups["sheet"].Value, row.Name, StringComparison.CurrentCultureIgnoreCase)) onSheet = false;
				}
				if (!onSheet) continue;

				PlantDocumentData.ParamRow paramRow = m_Import.m_PlantDoc.Param.FindByParamKey(refRow.ParamKey);
				if (paramRow == null) continue;

				// Spaltenverweise anlegen, bei einem Ausdruck in der Reihenfolge x0, x1, ...
				List<string> colRefs = new List<string>();
				bool valid = true;
				foreach (Match m in refs)
				{
					string col = m.Groups["col"].Value.ToUpper();
					int index = ExcelUtil.ColNameToNumber(col) - firstCol;
					if (index < 0 || index >= colCount)
					{
						m_Import.AddLog(MessageLevel.Warning, "Kennzeichen '{0}': Die Spalte '{1}' liegt außerhalb des Bereichs {2}:{3} des Arbeitsblatts '{4}'.", refRow.ParamKey, col, row.FirstColumn, row.LastColumn, row.Name);
						valid = false;
						break;
					}
					colRefs.Add(AddColMapping(row.Name, col, index).XlColumnRef);
				}
				if (!valid) continue;

				XLParamMapping paramMap;
				if (refs.Count == 1 && refs[0].Length == path.Length)
				{
					paramMap = new XLParamMapping(paramRow, colRefs[0]);
				}
				else
				{
					// Jeder Verweis wird im Ausdruck durch seinen Parameter x0, x1, ... ersetzt
					int next = 0;
					List<string> varRefs = new List<string>();
					string expression = ColRefRegex.Replace(path, delegate(Match m)
					{
						string colRef = colRefs[next++];
						int i = varRefs.IndexOf(colRef);
						if (i < 0)
						{
							varRefs.Add(colRef);
							i = varRefs.Count - 1;
						}
						return "[x" + i.ToString() + "]";
					});
					paramMap = new XLParamMapping(paramRow, path, new Expression(expression), varRefs);
				}
				m_ParamMappings[paramRow.ParamKey] = paramMap;
			}
		}

		private XLColumnMapping AddColMapping(string sheet, string col, int index)
		{
			XLColumnMapping colMap = new XLColumnMapping(index, sheet, col);
			XLColumnMapping existing;
			if (m_ColMappings.TryGetValue(colMap.XlColumnRef, out existing)) return existing;
			m_ColMappings.Add(colMap.XlColumnRef, colMap);
			return colMap;
		}
	}

	/// <summary>
	/// Die Zuordnung eines Parameters: direkt zu einer Spalte (Mapping = 'Blatt$Spalte') oder zu
	/// einem Ausdruck über Spalten (Mapping = der Ausdruck, die Spalten in XlColReferences stehen
	/// darin als x0, x1, ...).
	/// </summary>
	internal class XLParamMapping
	{
		private string m_ParamKey;
		private string m_Mapping;
		private Expression m_Expression;
		private List<string> m_XlColReferences;
		private bool m_IsTextParam;

		public XLParamMapping(PlantDocumentData.ParamRow paramRow, string colRef)
			: this(paramRow, colRef, null, new List<string>(new string[] { colRef }))
		{
		}

		public XLParamMapping(PlantDocumentData.ParamRow paramRow, string mapping, Expression expression, List<string> colRefs)
		{
			m_ParamKey = paramRow.ParamKey;
			m_Mapping = mapping;
			m_Expression = expression;
			m_XlColReferences = colRefs;
			m_IsTextParam = !paramRow.IsParamTypeNull() && paramRow.ParamType == "System.String";
		}

		public string ParamKey
		{
			get { return m_ParamKey; }
		}

		public string Mapping
		{
			get { return m_Mapping; }
		}

		public bool IsExpression
		{
			get { return m_Expression != null; }
		}

		public Expression Expression
		{
			get { return m_Expression; }
		}

		public List<string> XlColReferences
		{
			get { return m_XlColReferences; }
		}

		public bool IsTextParam
		{
			get { return m_IsTextParam; }
		}
	}
}
