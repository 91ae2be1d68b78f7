/*
 * Draws a string at m_Position on the GDI device, either as one measured line or as a multi-line
 * paragraph. InternalParseAndMeasure, reached through the base ParseAndMeasure, has to run first.
 * Normal text without a line break stays a single line element, normal text with breaks becomes a
 * paragraph, and HTML is parsed into the paragraph; the method also sets m_bRenderAsParagraph and
 * the required passes. Render then temporarily switches the brush wrap mode, and the smoothing and
 * text hints when antialiasing is on. It draws the passes, disposes the line element or paragraph,
 * and restores the saved device state.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	/// <summary>
	/// Nondocumented helper class
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NTextDrawer:NTextDrawerBase
	{
		/// <summary>
		/// Top/Left position
		/// </summary>
		public PointF m_Position; //lt 

		/// <summary>
		/// Usual constructor
		/// </summary>
		/// <param name="device"></param>
		public NTextDrawer(NGraphicsDeviceGDI device):base(device)
		{}

		/// <summary>
		/// Initiate rendering text
		/// </summary>
		public override void Render()
		{
			// These defaults are only placeholders. When antialiasing is off they are never read
			// back.
			SmoothingMode smModeCache=SmoothingMode.Default;
			TextRenderingHint hintCache=TextRenderingHint.SystemDefault;
			WrapMode wrapModeCache=m_pDevice.m_ActiveBrush.m_StretchWrapMode;
			// The brush tiles for the duration of the draw, and the saved mode is written back at
			// the end of Render.
			m_pDevice.m_ActiveBrush.m_StretchWrapMode=WrapMode.Tile;
			// Horizontal and vertical alignment decide how the anchor point is shifted relative to
			// the measured text.
			StringAlignment horizontalAlign=m_TextProps.m_StringFormat.Alignment;
			StringAlignment verticalAlign=m_TextProps.m_StringFormat.LineAlignment;

			if (m_pDevice.EnableAntialiasing)
			{
				smModeCache=m_pDevice.SmoothingMode;
				// The hint is read from the Graphics object but set through the device. Caching it
				// lets the same value be restored afterwards.
				hintCache=m_pDevice.m_Graphics.TextRenderingHint;
				m_pDevice.SmoothingMode=SmoothingMode.AntiAlias;
				m_pDevice.TextRenderingHint=System.Drawing.Text.TextRenderingHint.SystemDefault;
			}

			if (!m_bRenderAsParagraph)
			{
				//Simple single-line rendering
				//***************************************************************
				PointF pointPosistion=m_Position;
				// Converts the anchor to a top-left corner using the measured line size. For
				// example, Center/Center alignment with a 100x20 line at (50,50) gives (0,40).
				AlignPointToTextLineElement(ref pointPosistion,horizontalAlign,verticalAlign);
				RenderTextLineElement(ref pointPosistion);
			}
			else
			{
				//Paragraph rendering
				//***************************************************************
				if ((m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintShadow)!=0)
				{
					// The shadow pass is drawn first so the fill and border paint over it. The
					// fill pass is drawn unconditionally, and the border pass last.
					m_TextParagraph.Render(TextRenderPass.PassPaintShadow,m_pDevice,m_Position,horizontalAlign,verticalAlign);
				}
				m_TextParagraph.Render(TextRenderPass.PassPaintFill,m_pDevice,m_Position,horizontalAlign,verticalAlign);
				if ((m_nRequiredTextRenderPasses & (int)TextRenderPass.PassPaintBorder)!=0)
				{
					m_TextParagraph.Render(TextRenderPass.PassPaintBorder,m_pDevice,m_Position,horizontalAlign,verticalAlign);
				}
				//Free resources
				m_TextParagraph.Dispose();
			}
			//Restore device state
			m_pDevice.m_ActiveBrush.m_StretchWrapMode=wrapModeCache;
			// The antialiasing settings are restored under the same condition that saved them.
			if (m_pDevice.EnableAntialiasing)
			{
				m_pDevice.SmoothingMode=smModeCache;
				m_pDevice.TextRenderingHint=hintCache;
			}
		}

		protected override SizeF InternalParseAndMeasure()
		{
			// Tabs are expanded before measuring, so the measured widths include the inserted
			// spaces.
			if (m_TextProps.m_bReplaceTabsWithSpaces)ReplaceTabWithSpaces();

			NSharedFont sharedFont=m_pDevice.m_SharedFonts.GetSharedFont(m_TextProps);
			//If NORMAL rendering
			if (m_TextProps.m_nTextType==TextType.Normal)
			{
				//And if in this single text-line no "\n" we can optimize performance
				//so text will be NOT paragraph
				if (m_sText.IndexOf('\n')==-1)
				{
					// In the single-line shortcut the pass flags are not set. At render time
					// RenderTextLineElement decides the shadow and border passes from the text
					// properties instead.
					m_TextLineElement.Init(m_sText,sharedFont,TextFontType.Normal,m_TextProps.m_StringFormat,m_TextProps.m_FillEffect,m_TextProps.m_Border,m_TextProps.m_Shadow);
					m_TextLineElement.MeasureSingleLine(m_pDevice.m_Graphics);
					m_bRenderAsParagraph=false;
					return m_TextLineElement.GetTotalSize();
				}
				//It is hard line so it is paragraph
				ConvertToParagraph();
			}
			//If HTML rendering
			else
			{
				// Both containers are cleared because the HTML parser appends into them through
				// its context.
				m_TextParagraph.Clear();
				m_TextLine.Clear();
				// This is the tab replacement used during HTML parsing. For example, a tab size of
				// 4 gives four spaces.
				string sNSpaces=new string(' ',m_TextProps.m_nTabSizeInSpaces);
				m_HTMLParserContext.Init(m_pDevice,
					sharedFont,m_TextProps.m_StringFormat,sNSpaces,
					m_TextProps.m_FillEffect,m_TextProps.m_Border,m_TextProps.m_Shadow,m_TextParagraph,m_TextLine);
				m_HTMLParser.ParseHTML(m_sText,m_HTMLParserContext);
				// For HTML, the shadow and border passes come from what the parser found in the
				// markup.
				m_nRequiredTextRenderPasses=(int)m_HTMLParserContext.m_nRequiredTextRenderPasses;
			}

			// Both the converted multi-line text and the parsed HTML reach this point, so the
			// paragraph is measured here and its size is returned.
			m_TextParagraph.Measure(m_pDevice.m_Graphics);
			m_bRenderAsParagraph=true;
			return m_TextParagraph.m_Size;
		}
	}
}
