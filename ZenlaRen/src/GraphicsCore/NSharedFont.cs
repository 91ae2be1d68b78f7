using System;
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore
{
	#region NSharedFont
	/// <summary>
	/// Extends the System.Drawing.Font object. Adds some metric information about the font and 
	/// adds functionality for shared font objects.
	/// </summary>
	/// <exclude/>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedFont : NSharedObject, System.ICloneable
	{
		/// <summary>
		/// The Font object.
		/// </summary>
		public Font m_Font;

		/// <summary>
		/// The width, in pixels, of a space.
		/// </summary>
		public float m_fSpaceSize;

		/// <summary>
		/// The ascent, in pixels.
		/// </summary>
		public float m_fAscent;

		/// <summary>
		/// The descent, in pixels.
		/// </summary>
		public float m_fDescent;

		/// <summary>
		/// The line spacing, in pixels.
		/// </summary>
		public float m_fLineSpacing;

		/// <summary>
		/// This value is deprecated!
		/// </summary>
		public float m_fBaseLineOffset;

		/// <summary>
		/// The size of the font (the font's emSize), in pixels.
		/// </summary>
		public float m_fFontSizeInPixels;

		/// <summary>
		/// The font size, in points.
		/// </summary>
		protected float m_fOriginalSize;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fScaleRatio">The ratio with which the font size is multiplied.</param>
		/// <param name="familyName">The name of the font.</param>
		/// <param name="emSize">The size of the font (in the unit specified with the unit argument).</param>
		/// <param name="style">The style of the font.</param>
		/// <param name="unit">The unit with the font size is measured in.</param>
		/// <param name="gdiCharSet">The gdi character set.</param>
		/// <param name="gdiVerticalFont">Indicates whether the font is vertical (True) or not (False).</param>
		public NSharedFont(float fScaleRatio,
			string familyName,
			float emSize,
			FontStyle style,
			GraphicsUnit unit,
			byte gdiCharSet,
			bool gdiVerticalFont)
		{
			// The requested size is scaled before the font is built, so m_Font holds the zoomed
			// size while m_fOriginalSize keeps the unscaled one; ScaleFont works from the unscaled
			// value. Example: emSize 10 at ratio 0.05 gives 0.5, raised to 1.
			float fSize = emSize*fScaleRatio;
			if(fSize < 1)
				fSize = 1;
			
			m_Font = new Font(familyName, fSize, style, unit, gdiCharSet, gdiVerticalFont);

			// Only the unscaled size is kept, so repeated rescaling never compounds rounding from
			// earlier zoom levels.
			m_fOriginalSize = emSize;
		}


		/// <summary>
		/// Gets a reference to the underlying Font object.
		/// </summary>
		/// <returns></returns>
		public override object GetObject()
		{
			return m_Font;
		}

		/// <summary>
		/// Creates a clone of this instance.
		/// </summary>
		/// <returns>A clone of this instance.</returns>
		public object Clone()
		{
			// MemberwiseClone copies the metric fields as they are; the Font is cloned separately
			// so that disposing one copy does not dispose the other's font.
			NSharedFont font = (NSharedFont)this.MemberwiseClone();
			if(m_Font != null)
			{
				font.m_Font = (Font)m_Font.Clone();
			}
			return font;
		}

		/// <summary>
		/// Frees the resources associated with the underlying Font object. Call this method when 
		/// you do not need the font any longer.
		/// </summary>
		public override void Dispose()
		{
			// Setting m_Font to null makes a second Dispose a no-op, and Clone then skips the font
			// copy.
			if(m_Font != null)
			{
				m_Font.Dispose();
				m_Font = null;
			}
		}


		//----------------------------------------------
		// public properties
		//----------------------------------------------

		/// <summary>
		/// Gets or sets the underlying Font object.
		/// </summary>
		public Font Font
		{
			get{return m_Font;}
			set{m_Font=value;}
		}

		/// <summary>
		/// Gets the font size in points.
		/// </summary>
		public float OriginalSize
		{
			get{return m_fOriginalSize;}
		}

		/// <summary>
		/// Calculates the space size, the ascent, the descent and the line space. The original 
		/// BaseLineOffset is hold here for compability reasons.
		/// </summary>
		/// <param name="g">A graphics context.</param>
		public void InitTextMetric(Graphics g)
		{
			// The width of a space is taken as the difference between "o o" and "oo", because
			// measuring a lone space would not give its advance width. The 10000 width keeps both
			// strings on one line.
			SizeF twoSpaceSize = g.MeasureString("o o", m_Font, 10000);
			SizeF oneSpaceSize = g.MeasureString("oo", m_Font, 10000);
			m_fSpaceSize = twoSpaceSize.Width - oneSpaceSize.Width;

			// the ascent, the descent and the line spacing
			FontFamily fontFamily = m_Font.FontFamily;
			float fEmHeight = fontFamily.GetEmHeight(m_Font.Style);
			// The conversion uses the unit the font was created with. Example at 96 dpi: 12 pt
			// gives 12*96/72 = 16 pixels.
			m_fFontSizeInPixels = ConvertYValueToPixel(m_Font.Size, m_Font.Unit, g);

			float fSize = fontFamily.GetCellAscent(m_Font.Style);
			// Design units are scaled to pixels by size/emHeight. Example: ascent 1854, em height
			// 2048, 16 px gives about 14.5 px.
			m_fAscent = (fSize*m_fFontSizeInPixels) / fEmHeight;

			fSize = fontFamily.GetCellDescent(m_Font.Style);
			m_fDescent = (fSize*m_fFontSizeInPixels) / fEmHeight;

			fSize = fontFamily.GetLineSpacing(m_Font.Style);
			m_fLineSpacing = (fSize*m_fFontSizeInPixels) / fEmHeight;

			// the base line offset: if you draw a string at a given start point, then this
			// value determines the real start point from which the text is drawn.
			m_fBaseLineOffset = m_fAscent;
		}

		/// <summary>
		/// Converts a vertical length in the given unit to device pixels using the context's
		/// vertical resolution. Units without a case, such as Pixel, are returned unchanged.
		/// </summary>
		protected float ConvertYValueToPixel(float fValue, GraphicsUnit unit, Graphics g)
		{
			float fDpiY = g.DpiY;
			switch(unit)
			{
				case GraphicsUnit.Display:
					fValue = fValue*fDpiY/75;
					break;
				case GraphicsUnit.Document:
					fValue = fValue*fDpiY/300;
					break;
				case GraphicsUnit.Inch:
					fValue = fValue*fDpiY;
					break;
				case GraphicsUnit.Millimeter:
					fValue = fValue*fDpiY/25.4f;
					break;
				case GraphicsUnit.Point:
					fValue = fValue*fDpiY/72;
					break;
				case GraphicsUnit.World:
					 // For world units the length of a transformed unit vertical vector gives the
					 // scale of the current world transform, so rotation does not change the
					 // result.
					 PointF[] rgpt = new PointF[1];
					 rgpt[0] = new PointF(0, 1);
					 g.Transform.TransformVectors(rgpt);
					 float fLength = (float)Math.Sqrt(rgpt[0].X*rgpt[0].X + rgpt[0].Y*rgpt[0].Y);
					 fValue = fValue * fLength;
					break;
			}
			return fValue;
		}

		/// <summary>
		/// Enables you to scale (recreate) the underlying Font object.
		/// </summary>
		/// <param name="fScale">The scale factor with which the font size is multiplied.</param>
		/// <param name="g">The graphics context.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ScaleFont(float fScale, Graphics g)
		{
			// The result is rounded to a whole size by adding 0.5 and truncating. Example: scale
			// 1.3 on 11 gives 14.8, which becomes 14. The minimum is 1.
			float fFinalSize = (int)(fScale * m_fOriginalSize+0.5f); // round exactly
			if(fFinalSize<1)
				fFinalSize = 1;
			// If the size is unchanged the existing font and metrics are kept, so no GDI object is
			// recreated.
			if(fFinalSize == m_Font.Size)
				return;

			// The old font is disposed only after its name, style, unit and charset have been read
			// for the new one.
			Font font = m_Font;
			m_Font = new Font(font.Name, fFinalSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
			font.Dispose();

			// Metrics depend on the font size, so they must be measured again after every
			// recreation.
			InitTextMetric(g);
		}
	}
	#endregion
}
