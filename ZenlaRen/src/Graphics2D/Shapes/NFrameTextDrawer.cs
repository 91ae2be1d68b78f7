/*
 * Lays out text inside the frame rectangle m_rcPosition and draws it. InternalParseAndMeasure
 * either keeps plain text as one measured line element or builds a paragraph fitted to the frame.
 * It records that choice in m_bRenderAsParagraph, which Render reads to pick its branch. Plain
 * text stays a single line only when it has no newline and fits the frame; HTML text is always
 * parsed into the paragraph.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NFrameTextDrawer : NTextDrawerBase
	{
		public RectangleF m_rcPosition;

		public NFrameTextDrawer(NGraphicsDeviceGDI device)
			: base(device)
		{
		}

		public override void Render()
		{
			SmoothingMode oldSmoothing = SmoothingMode.Default;
			WrapMode oldWrap = m_pDevice.m_ActiveBrush.m_StretchWrapMode;

			// Tiled brush wrapping holds for the whole render, and so does AntiAlias smoothing
			// when the device enables antialiasing. Both are restored at the end, under the same
			// tests.
			m_pDevice.m_ActiveBrush.m_StretchWrapMode = WrapMode.Tile;

			StringAlignment halign = m_TextProps.m_StringFormat.Alignment;
			StringAlignment valign = m_TextProps.m_StringFormat.LineAlignment;

			if(m_pDevice.EnableAntialiasing)
			{
				oldSmoothing = m_pDevice.SmoothingMode;
				m_pDevice.SmoothingMode = SmoothingMode.AntiAlias;
			}

			PointF paintPoint = GetAlignedPoint(halign, valign);
			if(m_bRenderAsParagraph == false)
			{
				AlignPointToTextLineElement(ref paintPoint, halign, valign);
				RenderTextLineElement(ref paintPoint);
			}
			else	//rendering of paragraph
			{
				//generate a correct and complete rendering from the formatted paragraph 
				if((m_nRequiredTextRenderPasses & 4) != 0)
					m_TextParagraph.Render(TextRenderPass.PassPaintShadow,
						m_pDevice, paintPoint, halign, valign);

				// The fill pass always runs, between the optional shadow pass (bit 4 of
				// m_nRequiredTextRenderPasses) and the optional border pass (bit 2). This order
				// paints the border over the fill and the fill over the shadow.
				m_TextParagraph.Render(TextRenderPass.PassPaintFill, m_pDevice, paintPoint, halign, valign);

				if((m_nRequiredTextRenderPasses & 2) != 0)
					m_TextParagraph.Render(TextRenderPass.PassPaintBorder,
						m_pDevice, paintPoint, halign, valign);

				m_TextParagraph.Dispose();
			}

			m_pDevice.m_ActiveBrush.m_StretchWrapMode = oldWrap;

			if(m_pDevice.EnableAntialiasing)
				m_pDevice.SmoothingMode = oldSmoothing;
		}

		/// <summary>
		/// Near picks the left or top edge, Center the midpoint and Far the right or bottom edge.
		/// For example, a frame at (10, 20) sized 100 x 50 with Center horizontal and Far vertical
		/// gives (60, 70).
		/// </summary>
		protected PointF GetAlignedPoint(StringAlignment horizontalAlign, StringAlignment verticalAlign)
		{
			PointF pt = new PointF(0.0f, 0.0f);

			//compute paint reference point as the correct vertex of the frame
			//rectangle based on the alignment characteristics
			switch(horizontalAlign)
			{
				case StringAlignment.Center:
					pt.X = m_rcPosition.Left + m_rcPosition.Width * 0.5f;
					break;
				case StringAlignment.Far:
					pt.X = m_rcPosition.Right;
					break;
				case StringAlignment.Near:
					pt.X = m_rcPosition.Left;
					break;
			}

			switch(verticalAlign)
			{
				case StringAlignment.Center:
					pt.Y = m_rcPosition.Top + m_rcPosition.Height * 0.5f;
					break;
				case StringAlignment.Far:
					pt.Y = m_rcPosition.Bottom;
					break;
				case StringAlignment.Near:
					pt.Y = m_rcPosition.Top;
					break;
			}
			return pt;
		}
		
		protected override SizeF InternalParseAndMeasure()
		{
			if(m_TextProps.m_bReplaceTabsWithSpaces)
				ReplaceTabWithSpaces();

			NSharedFont sharedFont = m_pDevice.m_SharedFonts.GetSharedFont(m_TextProps);
		
			if(m_TextProps.m_nTextType == TextType.ttPlainText)
			{
				//pot face decat single line
				if(m_sText.IndexOf('\n') == -1)
				{
					//masoara one-line text elementul
					m_TextLineElement.Init(m_sText, sharedFont, 
						TextFontType.Normal,
						m_TextProps.m_StringFormat, 
						m_TextProps.m_FillEffect, 
						m_TextProps.m_Border,
						m_TextProps.m_Shadow);
					m_TextLineElement.MeasureSingleLine(m_pDevice.m_Graphics);

					SizeF sizef = m_TextLineElement.GetTotalSize();
					// A single line taller than the frame has its text emptied and its lead and
					// trail spaces zeroed, and a zero size is returned. Render then draws an empty
					// line element.
					if(sizef.Height > m_rcPosition.Height)
					{
						//avoid paint and cleanup
						m_TextLineElement.m_sText = "";
						m_TextLineElement.m_fLeadSpace = 0.0f;
						m_TextLineElement.m_fTrailSpace = 0.0f;
						m_bRenderAsParagraph = false;
						return new SizeF(0.0f, 0.0f);
					}
					// Only a width strictly below the frame's width keeps the single-line path;
					// text of equal or greater width is converted to a paragraph.
					if(sizef.Width < m_rcPosition.Width)
					{
						m_bRenderAsParagraph = false;
						return sizef;
					}
				}

				//if multi-line or too wide -> convert to paragraph
				ConvertToParagraph();
			}
			else
			{
				//prepare html paragraph to receive content
				m_TextParagraph.Clear();
				m_TextLine.Clear();

				//generate tab string
				String sTabs = new String(' ', m_TextProps.m_nTabSizeInSpaces);

				//init HTML context
				m_HTMLParserContext.Init(m_pDevice, sharedFont, 
					m_TextProps.m_StringFormat, sTabs,
					m_TextProps.m_FillEffect, m_TextProps.m_Border,
					m_TextProps.m_Shadow, m_TextParagraph, m_TextLine);

				//parse html string
				m_HTMLParser.ParseHTML(m_sText, m_HTMLParserContext);

				//get required content render passes from HTML context
				m_nRequiredTextRenderPasses = (int)m_HTMLParserContext.m_nRequiredTextRenderPasses;
			}
			// Converted plain text and parsed HTML both end here: the paragraph is fitted into the
			// frame using the horizontal alignment, and its fitted size is what the caller
			// receives.
			m_TextParagraph.FitInRectAndMeasure(m_pDevice, 
				m_rcPosition, m_TextProps.m_StringFormat.Alignment);
			m_bRenderAsParagraph = true;
			return m_TextParagraph.m_Size;
		}
	}
}
