using System;
using Janus.Windows.GridEX.EditControls;
using Melleren.Common;

namespace Melleren.Panels
{
	/// <summary>
	/// Cell editor of PropertyEditControl for text properties; its button opens the multi-line
	/// editor.
	/// </summary>
	public class EditPropString : EditBox
	{
		/// <summary>
		/// Shows the property's text and takes over the length limit of its value column.
		/// </summary>
		public void Init(PlantDocumentData.PropertyRow propRow)
		{
			int maxLength = propRow.GetMaxStringLength();
			MaxLength = maxLength > 0 ? maxLength : 32767;
			Text = propRow.IsPropValueNull() ? string.Empty : propRow.PropValue;
		}
	}
}
