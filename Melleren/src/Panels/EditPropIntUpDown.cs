/*
 * Integer up-down property cell editor. Init takes the limits from the row's MinValue/MaxValue
 * text and falls back to the full int range, then sets the value. EditorBox finds the inner text
 * box so that its selection can be read and set through this control.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;

namespace Melleren.Panels
{
	/// <summary>
	/// Cell editor of PropertyEditControl for whole-number properties, limited by the property's
	/// MinValue/MaxValue when they are set.
	/// </summary>
	public class EditPropIntUpDown : IntegerUpDown
	{
		private Janus.Windows.GridEX.BorderStyle borderStyle;

		public Janus.Windows.GridEX.BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}

		public void Init(PlantDocumentData.PropertyRow propRow)
		{
			// The limits are set before Value, so the value is placed within the new range.
			Minimum = ParseLimit(propRow.IsMinValueNull() ? null : propRow.MinValue, int.MinValue);
			Maximum = ParseLimit(propRow.IsMaxValueNull() ? null : propRow.MaxValue, int.MaxValue);
			object value = propRow.GetTypedValue();
			// A value that is not an int shows as 0.
			Value = value is int ? (int)value : 0;
		}

		private static int ParseLimit(string text, int byDefault)
		{
			int limit;
			// Limits are parsed with invariant culture: "-5" gives -5, while "1.5", "abc" or an
			// empty text fall back to the default bound.
			if (!string.IsNullOrEmpty(text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out limit))
				return limit;
			return byDefault;
		}

		private TextBoxBase EditorBox
		{
			get
			{
				// Searches only direct children and their children, and returns the first
				// TextBoxBase found.
				foreach (Control c in Controls)
				{
					foreach (Control inner in c.Controls)
					{
						if (inner is TextBoxBase)
							return (TextBoxBase)inner;
					}
				}
				// Without an inner text box the selection properties read 0 and ignore writes.
				return null;
			}
		}

		public int SelectionStart
		{
			get { return EditorBox == null ? 0 : EditorBox.SelectionStart; }
			set { if (EditorBox != null) EditorBox.SelectionStart = value; }
		}

		public int SelectionLength
		{
			get { return EditorBox == null ? 0 : EditorBox.SelectionLength; }
			set { if (EditorBox != null) EditorBox.SelectionLength = value; }
		}

		public int TextLength
		{
			// Counted from Text, not from the inner box.
			get { return Text.Length; }
		}
	}
}
