using System;
using Janus.Windows.EditControls;
using Melleren.Common;

namespace Melleren.Panels
{
	/// <summary>
	/// Cell editor of PropertyEditControl for selection properties: the options are the
	/// property's SelectionList ('|' separated), the stored value is the chosen index.
	/// </summary>
	public class EditPropOptions : UIComboBox
	{
		private Janus.Windows.UI.BorderStyle borderStyle;
		private bool readOnly;

		public Janus.Windows.UI.BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}

		/// <summary>
		/// A read-only editor shows the choice but cannot be opened.
		/// </summary>
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; Enabled = !value; }
		}

		public void Init(PlantDocumentData.PropertyRow propRow)
		{
			Items.Clear();
			string list = propRow.IsSelectionListNull() ? string.Empty : propRow.SelectionList;
			string[] options = list.Split('|');
			for (int i = 0; i < options.Length; i++)
				Items.Add(options[i], i);
			object value = propRow.GetTypedValue();
			int index = value is int ? (int)value : -1;
			SelectedIndex = index >= 0 && index < Items.Count ? index : -1;
		}
	}
}
