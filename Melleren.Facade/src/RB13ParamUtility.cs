/*
 * Copies selected fields from an RB13Data template onto parameter rows that already exist in a
 * PlantDocument. The public bool fields choose which fields are copied. UpdateParams(doc) matches
 * each template row by its trimmed key, then updates the row found directly and every row returned
 * by QueryParamsOfClass for that key. It derives type, format and expression through
 * RB13ParamSetup's static helpers, so updated rows get the same values a fresh setup would.
 */
using System;
using System.Data;
using System.Globalization;
using Melleren.Common;

namespace Melleren.Facade
{
	/// <summary>
	/// Dient zum Aktualisieren der RB13-Parameter in einer Anlagendokumentation.
	/// </summary>
	public class RB13ParamUtility
	{
		private Permissions _perms;
		private RB13Data _template;
		/// <summary>
		/// Every flag starts false, so UpdateParams changes nothing until the caller sets the
		/// fields to copy.
		/// </summary>
		public bool UpdateName;
		public bool UpdateDescription;
		public bool UpdateParamUnit;
		public bool UpdateColCaption;
		public bool UpdateExpression;
		public bool UpdateIsMandatory;
		public bool UpdateFormatString;
		public bool UpdateAggregation;
		public bool UpdateMinValue;
		public bool UpdateMaxValue;
		public bool UpdateParamType;
		
		public RB13ParamUtility(RB13Data template)
		{
			// Permissions are taken once, at construction, from Permissions.Current, not when
			// UpdateParams runs.
			_perms = Permissions.Current;
			_template = template;
		}
		
		/// <summary>
		/// Aktualisiert alle Parameter gemäß Template.
		/// </summary>
		public void UpdateParams(PlantDocument doc)
		{
			if (!_perms.EditSchema)
				throw new PermissionException("EditSchema", "Keine ausreichenden Berechtigungen für das Aktualisieren der Parameter.");
				
			var rows = _template.Param.Select();
			foreach (RB13Data.ParamRow rb13Row in rows)
			{
				// Module numbers above 99 are skipped here, whereas ImportPlantParams clamps them
				// to 99.
				if (!rb13Row.IsModuleIDNull() && !rb13Row.IsParamGroupNull() && 
				    rb13Row.ModuleID >= 1 && rb13Row.ModuleID <= 99)
				{
					// Vorsicht: FindByParamKey gibt nur den ersten Parameter zurück. Wir brauchen alle!
					PlantDocumentData.ParamRow paramRow = doc.Param.FindByParamKey(rb13Row.ParamKey.Trim());

					if (paramRow != null)
						UpdateParams(paramRow, rb13Row);
					
					// Also updates the numbered class members, e.g. Q_1 and Q_2 for template key
					// "Q".
					foreach (string key in doc.Param.QueryParamsOfClass(rb13Row.ParamKey.Trim()))
					{
						UpdateParams(doc.Param.FindByParamKey(key), rb13Row);
					}
				}
			}
		}

		/// <summary>
		/// Name and description are overwritten only when the template holds non-blank text, and
		/// then untrimmed. Unit, caption, aggregation, format, min and max are cleared to null when
		/// the template is blank.
		/// </summary>
		private void UpdateParams(PlantDocumentData.ParamRow paramRow, RB13Data.ParamRow templateRow)
		{
			string s;
			if (UpdateName)
			{
				s = templateRow.IsNameNull() ? null : templateRow.Name.Trim();
				if (!string.IsNullOrEmpty(s))
					paramRow.Name = templateRow.Name;
			}				
			if (UpdateDescription)
			{
				s = templateRow.IsDescriptionNull() ? null : templateRow.Description.Trim();
				if (!string.IsNullOrEmpty(s))
					paramRow.Description = templateRow.Description;
			}				
			if (UpdateParamUnit)
			{
				s = templateRow.IsParamUnitNull() ? null : templateRow.ParamUnit.Trim();
				if (string.IsNullOrEmpty(s))
					paramRow.SetParamUnitNull();
				else
					paramRow.ParamUnit = s;
			}				
			if (UpdateColCaption)
			{
				s = templateRow.IsColCaptionNull() ? null : templateRow.ColCaption.Trim();
				if (string.IsNullOrEmpty(s))
					paramRow.SetColCaptionNull();
				else
				{
					if (s.Contains("{0}"))
					{
						// The caption's "{0}" is filled from the index ParamIndex derives from the
						// row's key; a negative index leaves it empty, as with a base row in
						// setup.
						int index = PlantDocumentData.ParamDataTable.ParamIndex(paramRow.ParamKey);
						try
						{
							s = string.Format(s, index < 0 ? string.Empty : index.ToString());
						}
						catch (FormatException)
						{
							Melleren.Framework.FWTrace.TraceError(string.Format("Kennzeichen '{0}': Fehler in Spaltenüberschrift '{1}'!", templateRow.ParamKey, s));
						}

					}
					paramRow.ColCaption = s;
				}
			}				
			// Only rows with Source "Re" get a new expression, and every other row keeps its
			// current one.
			if (UpdateExpression)
			{
				s = RB13ParamSetup.BuildExpression(templateRow);
				if (!string.IsNullOrEmpty(s))
					paramRow.Expression = s;
			}				
			if (UpdateAggregation)
			{
				s = templateRow.IsAggregationNull() ? null : templateRow.Aggregation.Trim();
				if (string.IsNullOrEmpty(s))
					paramRow.SetAggregatesNull();
				else
					paramRow.Aggregates = s;
			}				
			if (UpdateIsMandatory)
			{
				// Unlike setup, IsActive is left unchanged when the mandatory flag changes.
				paramRow.IsMandatory = !templateRow.IsAB14newNull() && templateRow.AB14new.Trim().Equals("Ja", StringComparison.InvariantCultureIgnoreCase);
			}				
			if (UpdateFormatString)
			{
				s = RB13ParamSetup.BuildFormatString(templateRow);
				if (string.IsNullOrEmpty(s))
					paramRow.SetFormatStringNull();
				else
					paramRow.FormatString = s;
			}				
			if (UpdateMinValue)
			{
				s = templateRow.IsMinValueNull() ? null : templateRow.MinValue.ToString(CultureInfo.InvariantCulture);
				if (string.IsNullOrEmpty(s))
					paramRow.SetMinValueNull();
				else
					paramRow.MinValue = s;
			}				
			if (UpdateMaxValue)
			{
				s = templateRow.IsMaxValueNull() ? null : templateRow.MaxValue.ToString(CultureInfo.InvariantCulture);
				if (string.IsNullOrEmpty(s))
					paramRow.SetMaxValueNull();
				else
					paramRow.MaxValue = s;
			}				
			if (UpdateParamType)
			{
				s = RB13ParamSetup.BuildParamType(templateRow);
				if (string.IsNullOrEmpty(s))
					paramRow.SetParamTypeNull();
				else
					paramRow.ParamType = s;
			}
		}
	}
}
