/*
 * A numeric box in decimal mode used as a property cell editor. It maps the grid's border and
 * text-alignment settings onto the WinForms ones, shows its value as a decimal, and Init loads the
 * value from a property row.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;

namespace Melleren.Panels
{
	/// <summary>
	/// Cell editor of PropertyEditControl for decimal properties.
	/// </summary>
	public class EditPropDouble : NumericEditBox
	{
		private Janus.Windows.GridEX.BorderStyle borderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
		private Janus.Windows.GridEX.TextAlignment textAlignment;

		public EditPropDouble()
		{
			ValueType = Janus.Windows.GridEX.NumericEditValueType.Decimal;
		}

		public new Janus.Windows.GridEX.BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				// Every style other than None draws a single fixed border.
				base.BorderStyle = value == Janus.Windows.GridEX.BorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		public Janus.Windows.GridEX.TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				// Center maps to Center and Near to Left; every other value, such as Far, maps to
				// Right.
				TextAlign = value == Janus.Windows.GridEX.TextAlignment.Center ? HorizontalAlignment.Center
					: value == Janus.Windows.GridEX.TextAlignment.Near ? HorizontalAlignment.Left : HorizontalAlignment.Right;
			}
		}

		/// <summary>
		/// The number shown; an empty box counts as 0.
		/// </summary>
		public new decimal Value
		{
			// A decimal is returned as it is, null or DBNull gives 0, and any other type is
			// converted, so a stored double 3.5 reads as 3.5m.
			get { return base.Value is decimal ? (decimal)base.Value : base.Value == null || base.Value == DBNull.Value ? 0m : Convert.ToDecimal(base.Value); }
			set { base.Value = value; }
		}

		public void Init(PlantDocumentData.PropertyRow propRow)
		{
			object value = propRow.GetTypedValue();
			// A missing value shows as 0.
			Value = value == null ? 0m : Convert.ToDecimal(value);
		}
	}
}
