/*
 * Builds parameter groups and parameter rows in a PlantDocument from the rows of an RB13Data
 * template. Each public AddModuleN call first adds one group row keyed "RB13" plus a four-digit
 * module number. When the module is active, it then copies that module's template rows into
 * parameter rows through AddParamRow. Template rows whose column caption holds "{0}" are expanded
 * into numbered copies by AddModuleParamClass, and all other rows are added once by
 * AddModuleParam. DeleteModules removes groups with their parameters and import references, and
 * ImportPlantParams adds template rows whose key the document lacks. The static Build helpers
 * derive type, format string and expression, and RB13ParamUtility reuses them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using Melleren.Common;
using Melleren.Framework;

namespace Melleren.Facade
{
	/// <summary>
	/// Erzeugt die Parameterdefinitionen der RB13-Module.
	/// </summary>
	public class RB13ParamSetup
	{
		/// <summary>
		/// Starts every group key built here, and DeleteModules uses it in a LIKE filter to find
		/// those groups again.
		/// </summary>
		public const string ParamGroupPrefix = "RB13";
		
		/// <summary>
		/// Checked only by ImportPlantParams; the AddModuleN and DeleteModules methods change the
		/// document without a permission check.
		/// </summary>
		private Permissions _perms;
		private PlantDocument _doc;
		/// <summary>
		/// Source of parameter rows; ImportPlantParams writes clamped ModuleID values back into it.
		/// </summary>
		private RB13Data _template;
		
		public RB13ParamSetup(Permissions perms, PlantDocument doc, RB13Data template)
		{
			_perms = perms;
			_doc = doc;
			_template = template;
		}
		
		
		/// <summary>
		/// Example: module 7 gives "RB130007"; a number over 9999 is not cut off but simply takes
		/// more digits.
		/// </summary>
		private string BuildParamGroupKey(int module)
		{
			return string.Format("{0}{1:0000}", ParamGroupPrefix, module);
		}
		
		private void AddModuleRow(string paramGroupKey, string moduleName, bool isActive)
		{
			// There is no check for an existing key here; ImportPlantParams looks the key up
			// first, while the AddModuleN methods do not.
			_doc.ParamGroup.AddParamGroupRow(paramGroupKey, moduleName, isActive, (byte[])null);
		}

		private void AddModuleParamClass(int moduleId, string paramGroupKey, string namePrefix, int count)
		{
			// A null, empty or "@ALL" prefix selects every row of the module; any other prefix
			// narrows by name, e.g. "HL -" gives "ModuleID=7 AND Name LIKE 'HL -%'".
			string filter = "ModuleID=" + moduleId.ToString();
			if (!string.IsNullOrEmpty(namePrefix))
			{
				if (namePrefix != "@ALL")
					filter += string.Format(" AND Name LIKE '{0}%'", namePrefix);
			}
			var rows = _template.Param.Select(filter);
			foreach (RB13Data.ParamRow paramRow in rows)
			{
				// Only rows with a new ID and a "{0}" caption count as class rows; AddModuleParam
				// takes exactly the other rows, so no template row is added twice.
				if (!paramRow.IsParamIDNewNull() && !paramRow.IsColCaptionNull() && paramRow.ColCaption.Contains("{0}"))
				{
					// The unnumbered base row is always added. Copies 1..count follow only when
					// count > 1, so for count 3 and key "Q" the keys are Q, Q_1, Q_2 and Q_3,
					// while count 0 or 1 gives Q alone.
					AddParamRow(paramGroupKey, paramRow, 0);
					if (count > 1)
					{
						for (int i = 1; i <= count; i++)						
						{
							AddParamRow(paramGroupKey, paramRow, i);
						}
					}
					// Runs after the copies exist, so the base row's expression can refer to their
					// keys.
					UpdateExpression(paramRow, count);
				}
			}
		}
		
		/// <summary>
		/// Turns the base row of a class into an aggregate over its numbered copies; the base key
		/// itself is not part of the list.
		/// </summary>
		private void UpdateExpression(RB13Data.ParamRow rb13Row, int count)
		{
			if (count < 2)				// nix zu summieren
				return;
			// Finds the base row added just before; it is left alone when it is missing or
			// IsCalculatedValue reports true.
			PlantDocumentData.ParamRow paramRow = _doc.Param.FindByParamKey(rb13Row.ParamKey.Trim());
			if (paramRow == null || paramRow.IsCalculatedValue())
				return;
			string unit = rb13Row.IsParamUnitNull() ? string.Empty : rb13Row.ParamUnit.Trim();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Volume and daily-rate units are summed, the unit "h" gets the literal text shown,
			// and every other unit, including none, gets AvgDay.
			if (unit == "m³" || unit == "Nm³" || unit == "kg/d" || unit == "m³/d")
				sb.Append("SumDay");
			else if (unit == "h")
				sb.Append("A? SumDay oder AvgDay");
			else
				sb.Append("AvgDay");
			sb.Append('(');
			// Example: key "Q" with count 3 yields "SumDay(Q_1,Q_2,Q_3)" when the unit is m³.
			for (int i = 1; i <= count; i++)
			{
				if (i > 1)
					sb.Append(',');
				sb.Append(paramRow.ParamKey).Append('_').Append(i.ToString());
			}
			sb.Append(')');
			paramRow.Expression = sb.ToString();
		}

		/// <summary>
		/// Adds each row of the module that has a new ID and no "{0}" caption, once, with subCount
		/// 0.
		/// </summary>
		private void AddModuleParam(int moduleId, string paramGroupKey, Dictionary<string, int> exceptions)
		{
			string filter = "ModuleID=" + moduleId.ToString();
			var rows = _template.Param.Select(filter);
			foreach (RB13Data.ParamRow paramRow in rows)
			{
				if (!paramRow.IsParamIDNewNull())
				{
					if (paramRow.IsColCaptionNull() || !paramRow.ColCaption.Contains("{0}"))
					{
						AddParamRow(paramGroupKey, paramRow, 0);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true when name starts with any key of the dictionary; a null dictionary gives
		/// false.
		/// </summary>
		private bool ContainsPrefix(Dictionary<string, int> prefixes, string name)
		{
			if (prefixes == null)
				return false;
			foreach (string prefix in prefixes.Keys)
			{
				if (name.StartsWith(prefix))
					return true;
			}
			return false;
		}

		private void AddModuleWithAllParams(int moduleId, bool isActive, string name)
		{
			// The group row is added even for an inactive module; only its parameters are skipped.
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			if (isActive)
				AddModuleParam(moduleId, paramGroupKey, null);
		}

		/// <summary>
		/// Maps one template row to a new document parameter row; subCount 0 means the base row,
		/// and n &gt; 0 means the n-th numbered copy.
		/// </summary>
		private void AddParamRow(string paramGroupKey, RB13Data.ParamRow rb13Row, int subCount, bool isSystem)
		{
			PlantDocumentData.ParamRow paramRow = _doc.Param.NewParamRow();
			
			paramRow.ParamKey = rb13Row.ParamKey.Trim();
			paramRow.IsSystem = isSystem;

			paramRow.ParamGroupKey = paramGroupKey;
			paramRow.Position = rb13Row.ParamIDNew;
			if (subCount > 0)
			{
				// Copy n gets key suffix "_n", e.g. "Q" with subCount 2 becomes "Q_2".
				paramRow.ParamKey = paramRow.ParamKey + '_' + subCount.ToString();
				// The position offset is capped at 9: with ParamIDNew 100, copies 9, 10 and 12 all
				// sit at 109.
				paramRow.Position += Math.Min(subCount, 9);
			}
			
			paramRow.Name = rb13Row.Name;
			if (subCount > 0)
				paramRow.Name = string.Format("{0} ({1})", paramRow.Name, subCount);
			// Mandatory only when AB14new reads "Ja" in any letter case; the row starts active
			// exactly when it is mandatory.
			paramRow.IsMandatory = !rb13Row.IsAB14newNull() && rb13Row.AB14new.Trim().Equals("Ja", StringComparison.InvariantCultureIgnoreCase);
			paramRow.IsActive = paramRow.IsMandatory;
			paramRow.IsSelection = false;
			
			paramRow.ParamType = BuildParamType(rb13Row);
			paramRow.ParamUnit = rb13Row.IsParamUnitNull() ? string.Empty : rb13Row.ParamUnit;
			
			// Yields a formula only for Source "Re", so other rows keep the table's default
			// expression.
			string expr = BuildExpression(rb13Row);
			if (!string.IsNullOrEmpty(expr))
				paramRow.Expression = expr;
			// Min and max are stored as invariant-culture strings, so the decimal point does not
			// depend on the user's locale.
			if (!rb13Row.IsMinValueNull())
				paramRow.MinValue = rb13Row.MinValue.ToString(CultureInfo.InvariantCulture);
			if (!rb13Row.IsMaxValueNull())
				paramRow.MaxValue = rb13Row.MaxValue.ToString(CultureInfo.InvariantCulture);
			
			string fmt = BuildFormatString(rb13Row);
			if (!string.IsNullOrEmpty(fmt))
				paramRow.FormatString = fmt;
			if (!rb13Row.IsDescriptionNull() && rb13Row.Description.Trim().Length > 0)
				paramRow.Description = rb13Row.Description.Trim();

			if (!rb13Row.IsColCaptionNull() && rb13Row.ColCaption.Trim().Length > 0)
			{
				string colCaption = rb13Row.ColCaption.Trim();
				if (colCaption.Contains("{0}"))
				{
					try
					{
						// The base row fills "{0}" with an empty string and copy n fills it with
						// n; on a FormatException the caption is kept unformatted and an error is
						// traced.
						colCaption = string.Format(colCaption, subCount > 0 ? subCount.ToString() : string.Empty);
					}
					catch (FormatException)
					{
						FWTrace.TraceError(string.Format("Kennzeichen '{0}': Fehler in Spaltenüberschrift '{1}'!", rb13Row.ParamKey, colCaption));
					}
				}
				paramRow.ColCaption = colCaption;
			}
			string aggregates = rb13Row.IsAggregationNull() ? null : rb13Row.Aggregation.Trim();
			if (!string.IsNullOrEmpty(aggregates))
				paramRow.Aggregates = aggregates;
			// Rows with Source "Ea" are flagged as operating-state parameters.
			paramRow.IsOpState = !rb13Row.IsSourceNull() && rb13Row.Source.Trim() == "Ea";
			
			// The row joins the table only after all fields are set, so an exception above leaves
			// no partial row behind.
			_doc.Param.AddParamRow(paramRow);
		}
		
		/// <summary>
		/// Rows created by the module definitions are marked as system rows; ImportPlantParams
		/// calls the four-argument overload with false.
		/// </summary>
		private void AddParamRow(string paramGroupKey, RB13Data.ParamRow rb13Row, int subCount)
		{
			AddParamRow(paramGroupKey, rb13Row, subCount, true);
		}
		
		#region Definitionen der Module
		
		public void AddModule1(bool isActive, string name, int count)
		{
			int moduleId = 1;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			if (isActive)
			{
				// "@ALL" expands every class row of module 1 with the same count before the single
				// rows are added.
				AddModuleParamClass(moduleId, paramGroupKey, "@ALL", count);
				AddModuleParam(moduleId, paramGroupKey, null);
			}
		}

		public void AddModule2(bool isActive, string name)
		{
			AddModuleWithAllParams(2, isActive, name);
		}

		public void AddModule3(bool isActive, string name)
		{
			AddModuleWithAllParams(3, isActive, name);
		}

		public void AddModule4(bool isActive, string name)
		{
			AddModuleWithAllParams(4, isActive, name);
		}
		
		public void AddModule5(bool isActive, string name)
		{
			AddModuleWithAllParams(5, isActive, name);
		}
		
		public void AddModule6(bool isActive, string name)
		{
			AddModuleWithAllParams(6, isActive, name);
		}
		
		/// <summary>
		/// Each name prefix has its own copy count. A class row whose name starts with none of the
		/// four prefixes is added by neither call, because AddModuleParam skips "{0}" rows.
		/// </summary>
		public void AddModule7(bool isActive, string name, int countHL, int countZKB, int countRSHL, int countUSHL)
		{
			int moduleId = 7;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			var exceptions = new Dictionary<string, int>();
			exceptions.Add("HL -", countHL);
			exceptions.Add("ZKB -", countZKB);
			exceptions.Add("RSHL -", countRSHL);
			exceptions.Add("ÜSHL -", countUSHL);
			if (isActive)
			{
				foreach (string key in exceptions.Keys)
				{
					AddModuleParamClass(moduleId, paramGroupKey, key, exceptions[key]);
				}
				AddModuleParam(moduleId, paramGroupKey, exceptions);
			}
		}

		/// <summary>
		/// Same scheme as module 7, using this module's four prefixes.
		/// </summary>
		public void AddModule8(bool isActive, string name, int countBB, int countNKB, int countRS, int countUESS)
		{
			int moduleId = 8;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			var exceptions = new Dictionary<string, int>();
			exceptions.Add("BB -", countBB);
			exceptions.Add("NKB -", countNKB);
			exceptions.Add("RS -", countRS);
			exceptions.Add("ÜS -", countUESS);
			if (isActive)
			{
				foreach (string key in exceptions.Keys)
				{
					AddModuleParamClass(moduleId, paramGroupKey, key, exceptions[key]);
				}
				AddModuleParam(moduleId, paramGroupKey, exceptions);
			}
		}
		
		public void AddModule9(bool isActive, string name, int count)
		{
			int moduleId = 9;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			var exceptions = new Dictionary<string, int>();
			exceptions.Add("@ALL", count);
			if (isActive)
			{
				foreach (string key in exceptions.Keys)
				{
					AddModuleParamClass(moduleId, paramGroupKey, key, exceptions[key]);
				}
				AddModuleParam(moduleId, paramGroupKey, exceptions);
			}
		}

		public void AddModule10(bool isActive, string name)
		{
			AddModuleWithAllParams(10, isActive, name);
		}
		
		public void AddModule11(bool isActive, string name)
		{
			AddModuleWithAllParams(11, isActive, name);
		}
		
		public void AddModule12(bool isActive, string name, int count)
		{
			int moduleId = 12;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			var exceptions = new Dictionary<string, int>();
			exceptions.Add("@ALL", count);
			if (isActive)
			{
				foreach (string key in exceptions.Keys)
				{
					AddModuleParamClass(moduleId, paramGroupKey, key, exceptions[key]);
				}
				AddModuleParam(moduleId, paramGroupKey, exceptions);
			}
		}
		
		public void AddModule13(bool isActive, string name, int PS, int USS, int RS, int FLS, int AES, int FKS, int MS)
		{
			AddModuleWithAllParams(13, isActive, name);
		}

		public void AddModule14(bool isActive, string name)
		{
			AddModuleWithAllParams(14, isActive, name);
		}

		public void AddModule15(bool isActive, string name, int count)
		{
			int moduleId = 15;
			
			string paramGroupKey = BuildParamGroupKey(moduleId);
			AddModuleRow(paramGroupKey, name, isActive);
			var exceptions = new Dictionary<string, int>();
			exceptions.Add("@ALL", count);
			if (isActive)
			{
				foreach (string key in exceptions.Keys)
				{
					AddModuleParamClass(moduleId, paramGroupKey, key, exceptions[key]);
				}
				AddModuleParam(moduleId, paramGroupKey, exceptions);
			}
		}
		
		public void AddModule16(bool isActive, string name)
		{
			AddModuleWithAllParams(16, isActive, name);
		}
		
		public void AddModule17(bool isActive, string name)
		{
			AddModuleWithAllParams(17, isActive, name);
		}
		
		public void AddModule18(bool isActive, string name)
		{
			AddModuleWithAllParams(18, isActive, name);
		}
		
		public void AddModule19(bool isActive, string name)
		{
			AddModuleWithAllParams(19, isActive, name);
		}
		
		public void AddModule20(bool isActive, string name)
		{
			AddModuleWithAllParams(20, isActive, name);
		}
		
		public void AddModule21(bool isActive, string name)
		{
			AddModuleWithAllParams(21, isActive, name);
		}

		public void AddModule22(bool isActive, string name)
		{
			AddModuleWithAllParams(22, isActive, name);
		}

		public void AddModule23(bool isActive, string name)
		{
			AddModuleWithAllParams(23, isActive, name);
		}

		public void AddModule24(bool isActive, string name)
		{
			AddModuleWithAllParams(24, isActive, name);
		}

		public void AddModule25(bool isActive, string name)
		{
			AddModuleWithAllParams(25, isActive, name);
		}
		
		public void AddModule26(bool isActive, string name)
		{
			AddModuleWithAllParams(26, isActive, name);
		}
		
		public void AddModule27(bool isActive, string name)
		{
			AddModuleWithAllParams(27, isActive, name);
		}
		
		public void AddModule28(bool isActive, string name)
		{
			AddModuleWithAllParams(28, isActive, name);
		}
		#endregion Definitionen der Module
		
		/// <summary>
		/// With allModules true the filter stays null, so Select returns every group, not just the
		/// RB13 ones.
		/// </summary>
		public void DeleteModules(bool allModules)
		{
			string paramFilter = null;
			if (!allModules)
				paramFilter = string.Format("ParamGroupKey LIKE '{0}%'", ParamGroupPrefix);
			var rows = _doc.ParamGroup.Select(paramFilter);
			foreach (PlantDocumentData.ParamGroupRow pgRow in rows)
			{
				// Import references are deleted before their parameter, and parameters before
				// their group, so no child row is left pointing at a deleted parent.
				PlantDocumentData.ParamRow[] paramRows = pgRow.GetParamRows();
				foreach (PlantDocumentData.ParamRow paramRow in paramRows)
				{
					PlantDocumentData.ImportRefRow[] refRows = paramRow.GetImportRefRows();
					foreach (PlantDocumentData.ImportRefRow refRow in refRows)
					{
						refRow.Delete();
					}
					paramRow.Delete();
				}
				pgRow.Delete();
			}
		}
		
		/// <summary>
		/// Importiert die anlagenspezifischen Parameter aus dem Template.
		/// </summary>
		/// <returns>Protokolltext</returns>
		public string ImportPlantParams()
		{
			System.Text.StringBuilder protocol = new System.Text.StringBuilder();
			// The check runs before any row is read, so a user without EditSchema causes no change
			// at all.
			if (!_perms.EditSchema)
				throw new PermissionException("EditSchema", "Keine ausreichenden Berechtigungen für das Importieren von Anlagenspezifischen Parametern.");
			int count = 0;
			var rows = _template.Param.Select();
			foreach (RB13Data.ParamRow rb13Row in rows)
			{
				// Rows without a ModuleID or ParamGroup, or with a ModuleID below 1, are skipped
				// without a protocol line.
				if (!rb13Row.IsModuleIDNull() && !rb13Row.IsParamGroupNull() && !rb13Row.IsParamGroupNull() && rb13Row.ModuleID >= 1)
				{
					// Module numbers above 99 collapse into group 99; e.g. 150 is written back as
					// 99 and lands in "RB130099".
					if (rb13Row.ModuleID > 99)
						rb13Row.ModuleID = 99;
						
					// An existing key is never overwritten; it only produces a protocol line.
					PlantDocumentData.ParamRow paramRow = _doc.Param.FindByParamKey(rb13Row.ParamKey.Trim());
					if (paramRow == null)
					{
						string paramGroupKey = BuildParamGroupKey(rb13Row.ModuleID);
						// A missing group is created with the template's ParamGroup text as its
						// name and as active.
						if (_doc.ParamGroup.FindByParamGroupKey(paramGroupKey) == null)
						{
							// Modul noch nicht vorhanden => anlegen
							AddModuleRow(paramGroupKey, rb13Row.ParamGroup, true);
						}
						// subCount 0 and isSystem false: imported parameters are neither numbered
						// copies nor system rows.
						AddParamRow(paramGroupKey, rb13Row, 0, false);
						protocol.AppendFormat("Der Parameter dem Kennzeichen '{0}' wurde angelegt!", rb13Row.ParamKey).AppendLine();
						count++;
					}
					else
						protocol.AppendFormat("Es gibt bereits einen Parameter mit dem Kennzeichen '{0}'!", rb13Row.ParamKey).AppendLine();
				}
			}
			// The summary line comes first, followed by one protocol line per template row that
			// was looked at.
			return (count > 0 ? string.Format("Es wurden {0} neue Parameter angelgt!", count) : "Es wurden keine neuen Parameter angelgt!") + 
				Environment.NewLine + protocol.ToString();
		}
		
		/// <summary>
		/// True as soon as any template row belongs to modules 1 through 28, the range covered by
		/// AddModule1 to AddModule28.
		/// </summary>
		public bool HasStandardParams()
		{
			var rows = _template.Param.Select();
			foreach (RB13Data.ParamRow rb13Row in rows)
			{
				if (!rb13Row.IsModuleIDNull() && !rb13Row.IsParamGroupNull() &&
				    !rb13Row.IsParamGroupNull() && rb13Row.ModuleID >= 1 && rb13Row.ModuleID < 29)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// The template format uses a comma before the decimals, so the number of characters after
		/// the first comma gives the decimal places: "0,00" yields "#,0.00". A format without a
		/// comma yields "#,0", and "string" yields null.
		/// </summary>
		public static string BuildFormatString(RB13Data.ParamRow rb13Row)
		{
			if (rb13Row.IsFormatNull())
				return null;
			string format = rb13Row.Format.Trim();
			if (string.Equals(format, "string", StringComparison.InvariantCultureIgnoreCase))
				return null;
			string[] l = format.Split(",".ToCharArray(), 2);
			int digits = l.Length > 1 ? l[1].Length : 0;
			string formatString = "#,0";
			if (digits > 0)
				formatString += '.' + new string('0', digits);
			try
			{
				// Formats a sample value; any exception is traced and makes the method return null
				// instead of a format string.
				string.Format(formatString, 12.5);
			}
			catch
			{
				Melleren.Framework.FWTrace.TraceError(string.Format("Kennzeichen '{0}': Fehler in Format '{1}' => Formatstring = '{2}'!", rb13Row.ParamKey, format, formatString));
				return null;
			}
			return formatString;
		}
		
		/// <summary>
		/// "string" in the Format column, in any letter case, gives System.String; anything else,
		/// including a null Format, gives System.Double.
		/// </summary>
		public static string BuildParamType(RB13Data.ParamRow rb13Row)
		{
			if (!rb13Row.IsFormatNull() && string.Equals(rb13Row.Format.Trim(), "string", StringComparison.InvariantCultureIgnoreCase))
				return typeof(string).FullName;
			return typeof(System.Double).FullName;
		}
		
		/// <summary>
		/// Only Source "Re" gets an expression. Its FormulaLinear text is returned untrimmed, and a
		/// missing or blank formula returns "?" with a warning. Every other source returns null,
		/// and callers then leave the expression unchanged.
		/// </summary>
		public static string BuildExpression(RB13Data.ParamRow rb13Row)
		{
			if (!rb13Row.IsSourceNull() && rb13Row.Source.Trim() == "Re")
			{
				if (rb13Row.IsFormulaLinearNull() || rb13Row.FormulaLinear.Trim().Length < 1)
				{
					Melleren.Framework.FWTrace.TraceWarning(string.Format("Für den Rechenwert '{0}' wurde keine Formel gefunden!", rb13Row.ParamKey));
					return "?";
				}
				return rb13Row.FormulaLinear;
			}
			return null;
		}
	}
}
