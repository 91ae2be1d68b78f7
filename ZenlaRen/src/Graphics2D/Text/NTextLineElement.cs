using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.Graphics2D.Shapes;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// Smallest text line item. When double byte languages are introduced break down 
	/// to characters will make sense.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never)]
	public class NTextLineElement : NTextElement
	{
		/// <summary>
		/// Text.
		/// </summary>
		public string m_sText;

		/// <summary>
		/// Fonts.
		/// </summary>
		public NSharedFont m_Font;

		/// <summary>
		/// How the element should be rendered - subscript, superscript or normal text.
		/// </summary>
		public TextFontType m_TextFontType;

		/// <summary>
		/// Text font type is superscript or subscript.
		/// It is needed to create align lines containing items with different font types horizontally 
		/// by changing Y.
		/// </summary>
		public float m_fAccumBaseLineOffset;

		/// <summary>
		/// String format holds string alignment, clipping information and HotKeyPrefix property.
		/// </summary>
		public StringFormat m_StringFormat;

		/// <summary>
		/// Defines shadow (drop, shadowed) text. Drop shadow is supported only.
		/// </summary>
		public NShadowBase m_Shadow;

		/// <summary>
		/// Fill type.
		/// </summary>
		public NFillEffectBase m_FillEffect;

		/// <summary>
		/// Line width and color.
		/// </summary>
		public NLinePropertiesBase m_LineProperties;

		/// <summary>
		/// Glyph paths.
		/// </summary>
		public NPathArray m_arrPaths;

		/// <summary>
		/// Creates an empty text line element.
		/// </summary>
		public NTextLineElement()
		{
		}

		/// <summary>
		/// Creates a new text line element.
		/// </summary>
		/// <param name="sText">Text.</param>
		/// <param name="font">Font.</param>
		/// <param name="textFontType">How the element should be rendered - subscript, superscript or normal text.</param>
		/// <param name="stringFormat">String format holds string alignment, clipping information and HotKeyPrefix property.</param>
		/// <param name="fillEffect">Fill type.</param>
		/// <param name="lineProperties">Line width and color.</param>
		/// <param name="shadow">Defines shadow (drop, shadowed) text. Drop shadow is supported only.</param>
		public NTextLineElement(string sText, NSharedFont font, TextFontType textFontType, StringFormat stringFormat, NFillEffectBase fillEffect, NLinePropertiesBase lineProperties, NShadowBase shadow)
		{
			m_sText = sText;
			m_Font = font;
			m_StringFormat = stringFormat;
			m_FillEffect = fillEffect;
			m_Shadow = shadow;
			m_LineProperties = lineProperties;
			m_TextFontType = textFontType;
			// The accumulated offset starts at zero. MeasureSingleLine sets the shift, so measuring
			// again does not change it.
			m_fAccumBaseLineOffset = 0;
		}

		/// <summary>
		/// Initiates a text line element.
		/// </summary>
		/// <param name="sText">Text.</param>
		/// <param name="font">Font.</param>
		/// <param name="textFontType">How the element should be rendered - subscript, superscript or normal text.</param>
		/// <param name="stringFormat">String format holds string alignment, clipping information and HotKeyPrefix property.</param>
		/// <param name="fillEffect">Fill type.</param>
		/// <param name="lineProperties">Line width and color.</param>
		/// <param name="shadow">Defines shadow (drop, shadowed) text. Drop shadow is supported only.</param>
		public void Init(string sText, NSharedFont font, TextFontType textFontType, StringFormat stringFormat, NFillEffectBase fillEffect, NLinePropertiesBase lineProperties, NShadowBase shadow)
		{
			m_sText = sText;
			m_Font = font;
			m_StringFormat = stringFormat;
			m_FillEffect = fillEffect;
			m_Shadow = shadow;
			m_LineProperties = lineProperties;
			m_TextFontType = textFontType;
			m_fAccumBaseLineOffset = 0;
		}

		/// <summary>
		/// Finds the end of the word which the character with nIndex index belongs to.
		/// </summary>
		/// <param name="nIndex">Character index.</param>
		/// <returns>The index of current word's end</returns>
		public int LocateWordEnd(int nIndex)
		{
			// Locate word end
			while (m_sText[nIndex] == ' ')
			{
				nIndex--;
				while (nIndex > 0 && m_sText[nIndex] == ' ')
				{
					nIndex--;
				}
				break;
			}
			// The index moves forward until the next character is a space or the text ends.
			while (nIndex < m_sText.Length - 1 && m_sText[nIndex + 1] != ' ')
			{
				nIndex++;
			}

			// If we have reached the end of the string
			// Move back
			if (nIndex == m_sText.Length)
				nIndex--;

			return nIndex;
		}

		/// <summary>
		/// Goes to the previous word.
		/// </summary>
		/// <param name="nIndex">Character index in the current word.</param>
		/// <returns>The index of the end of the previous word.</returns>
		public int MovePrevWord(int nIndex)
		{
			int nCharIndex = nIndex;
			// Steps back over the current word, then over the spaces before it; if no earlier word
			// exists, the index is returned unchanged.
			nIndex--;

			for(; nIndex >= 0; nIndex--)
			{
				if (m_sText[nIndex] == ' ')
					break;
			}

			if (nIndex == - 1)
				return nCharIndex;

			while (nIndex >= 0)
			{
				if (m_sText[nIndex] != ' ')
					break;

				nIndex--;
			}

			if (nIndex == -1)
				return nCharIndex;
			else
				return nIndex;
		}

		/// <summary>
		/// Goes to the next word.
		/// </summary>
		/// <param name="nIndex">Character index in the current word.</param>
		/// <returns>The index of the end of the next word.</returns>
		public int MoveNextWord(int nIndex)
		{
			int nCharIndex = nIndex;
			int nCount = m_sText.Length;
			// Skips the spaces after the current word, then runs to the end of the next word; at
			// the end of the text the index is returned unchanged.
			nIndex++;

			for (; nIndex < nCount; nIndex++)
			{
				if (m_sText[nIndex] != ' ')
					break;
			}

			if (nIndex == m_sText.Length)
				return nCharIndex;

			while(nIndex < nCount - 1)
			{
				if (m_sText[nIndex + 1] == ' ') 
					break;

				nIndex++;
			}

			return nIndex;
		}

		/// <summary>
		/// Splits the string by word if it cannot fit in the boundaries.
		/// </summary>
		/// <param name="fMaxWidth">Maximum width of the split text.</param>
		/// <param name="g">Grtaphics object for textline measurments.</param>
		/// <returns>The text which fit in the available size.</returns>
		public NTextLineElement SplitWord(float fMaxWidth, Graphics g)
		{
			SizeF size;
			string sSplitText;
			// The first guess assumes letters are of equal width: for fMaxWidth 50, width 100 and
			// 20 letters it starts at index 10. It is then clamped into the text.
			int nFirstOutOf100 = (int) (fMaxWidth / m_Size.Width * m_sText.Length);

			if (nFirstOutOf100 < 0)
				nFirstOutOf100 = 0;
			if (nFirstOutOf100 >= m_sText.Length)
				nFirstOutOf100 = m_sText.Length - 1;

			int nCurrentIndex = LocateWordEnd(nFirstOutOf100);
			int nTargetIndex;
			float fWidth;

			sSplitText = m_sText.Substring(0, nCurrentIndex + 1);
			SizeF crSize = InternalMeasureNoSpaces(sSplitText, g);
			float fOldWidth = crSize.Width;

			// If the first guess fits, whole words are added while they still fit. If it does not
			// fit, words are removed until it does.
			if (fOldWidth < fMaxWidth)
			{
				while (true)
				{
					nTargetIndex = MoveNextWord(nCurrentIndex);
					if (nTargetIndex == nCurrentIndex)
						break;

					sSplitText = m_sText.Substring(0, nTargetIndex + 1);
					fWidth = InternalMeasureNoSpaces(sSplitText, g).Width;
					if (fWidth >= fMaxWidth)
						break;

					fOldWidth = fWidth;
					nCurrentIndex = nTargetIndex;
				}
			}
			else
			{
				bool bDone = false;
				while (true)
				{
					nTargetIndex = MovePrevWord(nCurrentIndex);
					if (nTargetIndex == nCurrentIndex)
						break;
					
					sSplitText = m_sText.Substring(0, nTargetIndex + 1);
					nCurrentIndex = nTargetIndex;

					fWidth = InternalMeasureNoSpaces(sSplitText, g).Width;
					if (fWidth < fMaxWidth)
					{
						fOldWidth = fWidth;
						bDone = true;
						break;
					}
				}

				// Returns null when even the first word is too wide, so the caller falls back to
				// splitting by letter.
				if (!bDone)
					return null;
			}

			// Splitting operation was successful
			sSplitText = m_sText.Substring(0, nCurrentIndex + (1));
			// This element keeps the rest of the text, starting with the space after the cut. Its
			// next measure turns that space into lead space.
			m_sText =  m_sText.Substring(nCurrentIndex + 1, m_sText.Length - nCurrentIndex - 1);

			NTextLineElement newElement = new NTextLineElement(sSplitText, m_Font, m_TextFontType, m_StringFormat, 
				m_FillEffect, m_LineProperties, m_Shadow);

			// The width was measured without spaces, and the height is the font line spacing, so
			// the piece needs no further measuring.
			newElement.m_Size.Width = fOldWidth;
			newElement.m_Size.Height = m_Font.m_fLineSpacing;
			newElement.m_fLeadSpace = m_fLeadSpace;
			newElement.m_fAccumBaseLineOffset = m_fAccumBaseLineOffset;

			return newElement;
		}

		/// <summary>
		/// Splits the text by length.
		/// </summary>
		/// <param name="fMaxWidth">Maximum text length.</param>
		/// <param name="g">Graphics object for length measurements.</param>
		/// <returns>Text of the required length.</returns>
		public NTextLineElement Split(float fMaxWidth, Graphics g)
		{
			int nCurrentIndex = (int) (fMaxWidth / m_Size.Width * m_sText.Length);
			string sSplitText;

			if (nCurrentIndex < 0)
				nCurrentIndex = 0;
			if (nCurrentIndex >= m_sText.Length)
				nCurrentIndex = m_sText.Length - 1;

			sSplitText = m_sText.Substring(0, nCurrentIndex + 1);

			// Width is measured here with spaces counted at the font's space size, unlike
			// SplitWord.
			if (InternalMeasure(sSplitText, g).Width < fMaxWidth)
			{
				while (nCurrentIndex < m_sText.Length - 1)
				{
					nCurrentIndex++;
					sSplitText = m_sText.Substring(0, nCurrentIndex + 1);

					if (InternalMeasure(sSplitText, g).Width > fMaxWidth)
					{
						// The index steps back to the last letter that still fitted.
						nCurrentIndex--;
						break;
					}
				}
			}
			else
			{
				// Returns null when the first letter alone is too wide, so the caller takes one
				// letter by force.
				if (nCurrentIndex == 0)
					return null;

				while (nCurrentIndex >= 1)
				{
					nCurrentIndex--;
					sSplitText = m_sText.Substring(0, nCurrentIndex + 1);

					if (InternalMeasure(sSplitText, g).Width < fMaxWidth)
					{
						break;
					}
				}
			}

			sSplitText = m_sText.Substring(0, nCurrentIndex + 1);
			m_sText = m_sText.Substring(nCurrentIndex + 1, m_sText.Length - nCurrentIndex - 1);

			NTextLineElement newElement = new NTextLineElement(sSplitText, m_Font, m_TextFontType, m_StringFormat, 
				m_FillEffect, m_LineProperties,	m_Shadow);

			newElement.Measure(g);
			newElement.m_fLeadSpace = m_fLeadSpace;
			newElement.m_fAccumBaseLineOffset = m_fAccumBaseLineOffset;

			return newElement;
		}

		/// <summary>
		/// Splits the first letter from element.
		/// </summary>
		/// <param name="g">Graphics object for text magnitute measurements.</param>
		/// <returns>The first letter from the text.</returns>
		public NTextLineElement SplitFirstLetter(Graphics g)
		{
			string sSplit;

			// This assumes the text is not empty.
			sSplit = m_sText.Substring(0, 1);
			m_sText =  m_sText.Substring(1, m_sText.Length - 1);
			NTextLineElement newElement = new NTextLineElement(sSplit, m_Font, m_TextFontType, m_StringFormat, 
				m_FillEffect, m_LineProperties,	m_Shadow);

			newElement.Measure(g);
			newElement.m_fLeadSpace = m_fLeadSpace;
			newElement.m_fAccumBaseLineOffset = m_fAccumBaseLineOffset;

			return newElement;
		}

		/// <summary>
		/// Creates an element which consists of horizontal space. It cannot contain any text (text is empty on create)
		/// but it can contain a lead space and a trail space.
		/// </summary>
		/// <param name="fLeadSpace">Lead space.</param>
		/// <param name="fTrailSpace">Trail space.</param>
		/// <returns>Empty text rich text element.</returns>
		public NTextLineElement CreateEmptyTextLineElement(float fLeadSpace, float fTrailSpace)
		{
			// The empty run's width is all lead and trail space. Its height is the font line
			// spacing, so it still counts toward the line height.
			return new NTextLineElement("", m_Font, m_TextFontType, m_StringFormat, m_FillEffect, m_LineProperties, 
				m_Shadow){m_fLeadSpace = fLeadSpace, m_fTrailSpace = fTrailSpace, 
				m_Size = new SizeF(0, m_Font.m_fLineSpacing), m_fAccumBaseLineOffset = m_fAccumBaseLineOffset};
		}

		/// <summary>
		/// Gets a total element text width (with spaces).
		/// </summary>
		/// <returns>Returns element's text width with lead and trail spaces.</returns>
		public float GetTotalWidth()
		{
			return m_Size.Width + m_fLeadSpace + m_fTrailSpace;
		}

		/// <summary>
		/// Gets a total element text size with spaces.
		/// </summary>
		/// <returns>Element text size with spaces.</returns>
		public SizeF GetTotalSize()
		{
			return new SizeF(m_Size.Width + m_fLeadSpace + m_fTrailSpace, m_Size.Height);
		}

		/// <summary>
		/// Releases the resources.
		/// </summary>
		public override void Dispose()
		{
			if (m_arrPaths != null)
			{
				m_arrPaths.Dispose();
				m_arrPaths = null;
			}
		}
		
		/// <summary>
		/// Measures text line element.
		/// </summary>
		/// <param name="g">Graphics for measurements.</param>
		public override void Measure(Graphics g)
		{
			MeasureSingleLine(g);

			// The height is always the font's line spacing rather than the glyph bounds, so runs
			// in the same font have the same height.
			m_Size.Height = m_Font.m_fLineSpacing;
		}

		/// <summary>
		/// Measures text line element - including spaces.
		/// </summary>
		/// <param name="g">Graphics for measurements.</param>
		/// <remarks>Multiple measurement functions are called for better performance.</remarks>
		public void MeasureSingleLine(Graphics g)
		{
			int nTextLength = m_sText.Length;
			if (nTextLength == 0)
			{
				m_Size.Width = 0;
				m_Size.Height = 0;
				m_fLeadSpace = 0;
				m_fTrailSpace = 0;
				return;
			}

			RectangleF rect =  (RectangleF) new Rectangle(0, 0, 100000, 100000);

			// Measure text with spaces only if there are spaces around it indeed.
			if (m_sText[0] == ' ' || m_sText[nTextLength - 1] == ' ')
			{
				// measure lead space width
				int i = 0, nLeftSpaceCounter = 0, nRightSpaceCounter = 0;

				// count lead spaces
				for(;i < nTextLength; i ++)
					if (m_sText[i] == ' ')
						nLeftSpaceCounter ++;
					else
						break;

				// count tail spaces
				i = nTextLength - 1;
				// The count stops at the leading spaces, so text made only of spaces is not
				// counted twice.
				for(;i >= nLeftSpaceCounter; i --)
					if (m_sText[i] == ' ')
						nRightSpaceCounter ++;
					else
						break;

				m_fLeadSpace = m_Font.m_fSpaceSize * nLeftSpaceCounter;
				m_fTrailSpace = m_Font.m_fSpaceSize * nRightSpaceCounter;
				m_sText = m_sText.Substring(nLeftSpaceCounter, m_sText.Length - nLeftSpaceCounter - nRightSpaceCounter);
			}
			else
			{
				m_fLeadSpace = 0;
				m_fTrailSpace = 0;
			}

			// text other than spaces is present, measure if the remaining text is not empty
			if (m_sText.Length != 0)
			{
				CharacterRange[] charRanges = new CharacterRange[1];
				charRanges[0].First = 0;
				charRanges[0].Length = m_sText.Length;
				// This changes the shared StringFormat's measurable ranges, which other runs using
				// the same format also see.
				m_StringFormat.SetMeasurableCharacterRanges(charRanges);
				Region[] reg = g.MeasureCharacterRanges(m_sText, m_Font.m_Font,	rect, m_StringFormat);
				rect = reg[0].GetBounds(g);
				reg[0].Dispose();
			}
			else
			{
				rect = new RectangleF(0, 0, 0, m_Font.m_fLineSpacing);
			}

			// Each call sets the shift, so measuring a sub or superscript run twice keeps
			// its offset.
			if (m_TextFontType == TextFontType.SubScript)
			{
				m_fAccumBaseLineOffset = -m_Font.m_fBaseLineOffset;
			}
			else if (m_TextFontType == TextFontType.SuperScript)
			{
				m_fAccumBaseLineOffset = m_Font.m_fBaseLineOffset;
			}


			m_Size.Width = rect.Width;
			m_Size.Height = rect.Height;
		}

		/// <summary>
		/// Render element in a single line with center alignment.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point.</param>
		public virtual void RenderCenter(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			device.TextLineDrawer.m_TextLineElement = this;
			device.TextLineDrawer.m_Rect = new RectangleF(
				m_fLeadSpace +  ptPosition.X - 1, ptPosition.Y - 1, m_Size.Width + 2, m_Size.Height + 2);

			bool bNeedsPath = (m_LineProperties.m_nWidth != 0);

			// render the shape
			RenderShape(device, device.TextLineDrawer, renderPass, bNeedsPath);
		}

		/// <summary>
		/// Renders element in a single line with far alignment.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point.</param>
		public virtual void RenderFar(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			device.TextLineDrawer.m_TextLineElement = this;
			device.TextLineDrawer.m_Rect = new RectangleF(
				m_fLeadSpace +  ptPosition.X - 1, ptPosition.Y - 1, m_Size.Width + 2, m_Size.Height + 2);

			bool bNeedsPath = (m_LineProperties.m_nWidth != 0);

			// render the shape
			RenderShape(device, device.TextLineDrawer, renderPass, bNeedsPath);
		}

		/// <summary>
		/// Renders element in a single line with near alignment.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point.</param>
		public virtual void RenderNear(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			device.TextLineDrawer.m_TextLineElement = this;
			device.TextLineDrawer.m_Rect = new RectangleF(
				m_fLeadSpace +  ptPosition.X - 1, ptPosition.Y - 1, m_Size.Width + 2, m_Size.Height + 2);

			bool bNeedsPath = (m_LineProperties.m_nWidth != 0);

			// render the shape
			RenderShape(device, device.TextLineDrawer, renderPass, bNeedsPath);
		}

		/// <summary>
		/// Renders the shape.
		/// </summary>
		/// <param name="device">Renderer.</param>
		/// <param name="shape">Shape to render.</param>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="bNeedsPath">Indicates whether text glyph paths are needed.</param>
		protected void RenderShape(NGraphicsDeviceGDI device, NShapeBase shape, TextRenderPass renderPass, bool bNeedsPath)
		{
			// Glyph paths are built only when an outline is drawn outside Smooth mode. They are
			// cached and never rebuilt, even if the text or position changes.
			if (bNeedsPath && device.m_nRenderMode != DeviceRenderMode.Smooth)
			{
				if (m_arrPaths == null)
				{
					m_arrPaths = new NPathArray(1);
					shape.GeneratePaths(m_arrPaths, shape.m_Rect);
				}

				// render filling, shadow and line using the paths
				switch(renderPass)
				{
					case TextRenderPass.PassPaintSelection:
						break;

					case TextRenderPass.PassPaintFill:
						device.ActivateFillEffect(m_FillEffect);
						shape.RenderPathFilling(m_arrPaths[0], ShapeOrientation.Deg0);						
						break;

					case TextRenderPass.PassPaintShadow:
						// Path-based shadows are skipped for ShadowType.None; the non-path branch
						// below does not check this.
						if (m_Shadow.m_nType != ShadowType.None)
						{
							device.ActivateShadow(m_Shadow);
							shape.RenderPathShadow(m_arrPaths[0], ShapeOrientation.Deg0, true);
							device.ActivateShadowProjection(null);
						}
						break;

					case TextRenderPass.PassPaintBorder:
						device.ActivateLineProperties(m_LineProperties, 0);
						shape.RenderPathsLines(m_arrPaths);
						break;
				}
			}
			else
			{
				// in  other modes use render methods which do not need paths
				switch(renderPass)
				{
					case TextRenderPass.PassPaintSelection:
						break;
					case TextRenderPass.PassPaintFill:
						device.ActivateFillEffect(m_FillEffect);
						device.ActivateLineProperties(m_LineProperties, 0);
						shape.Render();
						break;
					case TextRenderPass.PassPaintShadow:
						device.ActivateShadow(m_Shadow);
						shape.RenderShadow();
						device.ActivateShadowProjection(null);
						break;
					case TextRenderPass.PassPaintBorder: // same as default
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Executes length measurements - removes extra spaces, calculates new width by text multiplication by the number of spaces.
		/// </summary>
		/// <param name="sText">Text to measure.</param>
		/// <param name="g">Graphics object for text magnitude measurements.</param>
		/// <returns>Text line element length.</returns>
		protected SizeF InternalMeasure(string sText, Graphics g)
		{
			// This checks the element's own text, not sText, so an empty sText with non-empty
			// m_sText would fail at sText[0].
			if (m_sText.Length == 0)
				return new SizeF(0, 0);

			// find first and last non-whitespace characters
			int nFirst = 0;
			int nLast = sText.Length - 1;
			while (sText[nFirst] == ' ' && nFirst < nLast)
			{
				nFirst++;
			}
			while (sText[nLast] == ' ' && nFirst < nLast)
			{
				nLast--;
			}

			RectangleF rect =  (RectangleF) new Rectangle(0, 0, 100000, 100000);
			// When nFirst equals nLast, only one character or space remains. It is not measured,
			// and only the line spacing is used for the height.
			if (nLast - nFirst != 0)
			{
				CharacterRange[] charRanges = new CharacterRange[1];
				charRanges[0].First = nFirst;
				charRanges[0].Length = nLast - nFirst + 1;
				m_StringFormat.SetMeasurableCharacterRanges(charRanges);
				Region[] reg = g.MeasureCharacterRanges(sText, m_Font.m_Font,
					rect, m_StringFormat);
				rect = reg[0].GetBounds(g);
				reg[0].Dispose();
			}
			else
			{
				rect = new RectangleF(0, 0, 0, m_Font.m_fLineSpacing);
			}

			// Spaces around the text count at the font space size. For example, "  ab " with a
			// space size of 4 gives ab's width plus 12.
			return new SizeF(rect.Width + (sText.Length - (nLast - nFirst + 1)) * m_Font.m_fSpaceSize, rect.Height);
		}

		/// <summary>
		/// Takes the string length without extra whitespaces at the beggining and
		/// end of the line.
		/// </summary>
		/// <param name="sText">Text to remove extra spaces from.</param>
		/// <param name="g">Graphics object for text measuring.</param>
		/// <returns>Text line element width.</returns>
		protected SizeF InternalMeasureNoSpaces(string sText, Graphics g)
		{
			// The measuring box is 100000 pixels square, so the text is never wrapped or clipped
			// while it is measured.
			RectangleF rect =  (RectangleF) new Rectangle(0, 0, 100000, 100000);
			if (sText.Length != 0)
			{
				CharacterRange[] charRanges = new CharacterRange[1];
				charRanges[0].First = 0;
				charRanges[0].Length = sText.Length;
				m_StringFormat.SetMeasurableCharacterRanges(charRanges);
				Region[] reg = g.MeasureCharacterRanges(sText, m_Font.m_Font,
					rect, m_StringFormat);
				rect = reg[0].GetBounds(g);
				reg[0].Dispose();
			}
			else
			{
				rect = new RectangleF(0, 0, 0, m_Font.m_fLineSpacing);
			}

			return new SizeF(rect.Width, rect.Height);
		}
	}
}
