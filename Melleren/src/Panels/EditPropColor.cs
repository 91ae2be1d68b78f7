using System;
using System.Drawing;
using Janus.Windows.EditControls;
using Melleren.Common;

namespace Melleren.Panels
{
	/// <summary>
	/// Cell editor of PropertyEditControl for colour properties. The colour picker's settings
	/// (texts of its buttons) are kept in EditPropColorPicker.
	/// </summary>
	public class EditPropColor : UIColorButton
	{
		private readonly EditPropColorPicker colorPicker = new EditPropColorPicker();

		public new EditPropColorPicker ColorPicker
		{
			get { return colorPicker; }
		}

		public Janus.Windows.UI.Appearance Appearance { get; set; }
		public Color FlatBorderColor { get; set; }
		public ImageHorizontalAlignment ImageHorizontalAlignment { get; set; }
		public bool ShowFocusRectangle { get; set; }
		public TextAlignment TextHorizontalAlignment { get; set; }
		public Janus.Windows.UI.VisualStyle VisualStyle { get; set; }

		/// <summary>
		/// Shows the stored colour; a property without value shows no colour.
		/// </summary>
		public void Init(PlantDocumentData.PropertyRow propRow)
		{
			object value = propRow.GetTypedValue();
			SelectedColor = value is Color ? (Color)value : Color.Empty;
			Text = SelectedColor.IsEmpty ? EmptyColorText : (UseColorName ? Util.GetColorName(SelectedColor) : string.Empty);
		}
	}

	/// <summary>
	/// Settings of the colour picker of EditPropColor.
	/// </summary>
	public class EditPropColorPicker : UIColorPicker
	{
		public string AutomaticButtonText { get; set; }
	}
}
