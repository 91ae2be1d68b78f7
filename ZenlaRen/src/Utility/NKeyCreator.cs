/*
 * Builds a key string by appending values in call order. Most values are followed by ';', and
 * multi-part values are split by ','. GetKeyString returns the text built so far. Create it with
 * the int constructor, because a default instance has no StringBuilder. Copies of the struct share
 * one builder, so appends through any copy show in all.
 */
using System.Drawing;
using System.Text;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Summary description for NKeyCreator.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct NKeyCreator
	{
		private System.Text.StringBuilder m_StringBuilder;

		/// <summary>
		/// nDummy is unused; calling this constructor is what creates the builder.
		/// </summary>
		public NKeyCreator(int nDummy)
		{
			m_StringBuilder = new System.Text.StringBuilder();
		}

		public void AddInt(int nValue)
		{
			m_StringBuilder.Append(nValue);
			m_StringBuilder.Append(";");
		}

		/// <summary>
		/// Unlike AddColorNoAlphaNoSeparator, this uses NSystem.FormatColor and ends with ';'.
		/// </summary>
		public void AddColor(Color cValue)
		{
			m_StringBuilder.Append(NSystem.FormatColor(cValue));
			m_StringBuilder.Append(";");
		}

		public void AddColorNoAlphaNoSeparator(Color cValue)
		{
			m_StringBuilder.Append(NSystem.FormatColorNoAlpha(cValue));
		}

		/// <summary>
		/// No separator follows, so the digit joins the next value: AddBool(true) then AddInt(5)
		/// gives "15;".
		/// </summary>
		public void AddBool(bool bValue)
		{
			if(bValue)
				m_StringBuilder.Append("1");
			else
				m_StringBuilder.Append("0");
		}

		public void AddByte(byte nValue)
		{
			m_StringBuilder.Append(nValue.ToString());
			m_StringBuilder.Append(";");
		}

		public void AddFloat(float fValue)
		{
			// Formatted with the current culture, so the decimal mark can vary by machine.
			m_StringBuilder.Append(fValue);
			m_StringBuilder.Append(";");
		}

		public void AddSize(Size szSize)
		{
			m_StringBuilder.Append(szSize.Width);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(szSize.Height);
			m_StringBuilder.Append(";");
		}

		public void AddSizeF(SizeF szSize)
		{
			m_StringBuilder.Append(szSize.Width);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(szSize.Height);
			m_StringBuilder.Append(";");
		}

		public void AddPointF(PointF point)
		{
			m_StringBuilder.Append(point.X);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(point.Y);
			m_StringBuilder.Append(";");
		}

		/// <summary>
		/// Example: a rectangle at 1,2 sized 3 by 4 adds "1,2,3,4;".
		/// </summary>
		public void AddRectangle(Rectangle rcRect)
		{
			m_StringBuilder.Append(rcRect.Left);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Top);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Width);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Height);
			m_StringBuilder.Append(";");
		}

		public void AddRectangleF(RectangleF rcRect)
		{
			m_StringBuilder.Append(rcRect.Left);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Top);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Width);
			m_StringBuilder.Append(",");
			m_StringBuilder.Append(rcRect.Height);
			m_StringBuilder.Append(";");
		}

		public void AddString(string sValue)
		{
			m_StringBuilder.Append(sValue);
			m_StringBuilder.Append(";");
		}

		public void AddStringNoSeparator(string sValue)
		{
			m_StringBuilder.Append(sValue);
		}

		public void AddKey(string sValue)
		{
			m_StringBuilder.Append(sValue);
		}

		/// <summary>
		/// Always writes the bool digit; the colour and its ';' follow only when bHasBorder is
		/// true.
		/// </summary>
		public void AddTextureInfo(bool bHasBorder, Color borderColor)
		{
			if(bHasBorder)
			{
				AddBool(bHasBorder);
				AddColor(borderColor);
			}
			else
				AddBool(bHasBorder);

		}

		public string GetKeyString()
		{
			return m_StringBuilder.ToString();
		}
	}
}
