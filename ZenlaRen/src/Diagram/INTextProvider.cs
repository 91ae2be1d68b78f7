using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Diagram
{
	/// <summary> An object whose text can be edited in a text box</summary>
	internal interface INTextProvider
	{
		/// <summary> The text shown in the edit box</summary>
		string BoxText
		{
			// Setting this replaces the object's text with what the edit box holds.
			get;
			set;
		}

		/// <summary> Applies the object's text properties to the edit box</summary>
		void ApplyTextBoxProps(TextBox textBox);

		/// <summary> Whether the object resizes to its text</summary>
		bool AutoResize
		{
			// Read only; callers use GetTextBounds to size the object when this is true.
			get;
		}

		/// <summary> Gets the bounds needed by the given text</summary>
		RectangleF GetTextBounds(string text);
	}
}
