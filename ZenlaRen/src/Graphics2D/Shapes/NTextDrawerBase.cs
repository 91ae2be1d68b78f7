using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	/// <summary>
	/// Nondocumented helper class
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NTextDrawerBase: NBasePrimitive
	{
		/// <summary>
		/// Text to paint
		/// </summary>
		public string m_sText;
		/// <summary>
		/// Text properties
		/// </summary>
		public NTextBase m_TextProps;
		/// <summary>
		/// Cached text line element
		/// </summary>
		public NTextParagraph m_TextParagraph;
		/// <summary>
		/// Parsed text
		/// </summary>
		public NTextLine m_TextLine; 
		/// <summary>
		/// Parsed text. Stores information how text is rendered.
		/// </summary>
		public NTextLineElement m_TextLineElement; 
		/// <summary>
		/// HTML parser
		/// </summary>
		public NHTMLParser m_HTMLParser;  
		/// <summary>
		/// HTML parser context
		/// </summary>
		public NHTMLParserContext m_HTMLParserContext;
		/// <summary>
		/// Cache value
		/// </summary>
		protected int m_nRequiredTextRenderPasses;
		/// <summary>
		/// Cache value
		/// </summary>
		protected bool m_bRenderAsParagraph;
		/// <summary>
		/// Usual constructor
		/// </summary>
		/// <param name="device"></param>
		public NTextDrawerBase(NGraphicsDeviceGDI device):base(device)
		{
			m_TextLineElement=new NTextLineElement();
			m_TextParagraph=new NTextParagraph();
			m_TextLine=new NTextLine();
		}
		/// <summary>
		/// This member is reserved for internal use.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public SizeF ParseAndMeasure()
		{
			//this method reset transform - need to save/restore graphics state
			Graphics g=m_pDevice.m_Graphics;
			// Measuring is done without the current transform, and the graphics state is restored
			// afterwards, so the caller's transform is left unchanged.
			GraphicsState gs=g.Save();
			g.ResetTransform();
			SizeF size=InternalParseAndMeasure();
			g.Restore(gs);
			return size;
		}

		/// <summary>
		/// Specific
		/// </summary>
		/// <returns></returns>
		protected virtual SizeF InternalParseAndMeasure()
		{
			// The base class measures nothing and returns an empty size.
			return new Size(0,0);
		}

		/// <summary>
		/// Rneders single text line
		/// </summary>
		/// <param name="ptPosition">[Out[[Position to render string at</param>
		protected void RenderTextLineElement(ref PointF ptPosition)
		{
			// The passes run in this order: shadow, fill, border. This matches the paragraph order
			// in Render.
			switch (m_TextLineElement.m_StringFormat.Alignment)
			{
				case StringAlignment.Near:
				{
					//Render shadow
					if (m_TextProps.m_Shadow.m_nType != ShadowType.None)
						m_TextLineElement.RenderNear(TextRenderPass.PassPaintShadow,m_pDevice,ptPosition);
					//Render text
					m_TextLineElement.RenderNear(TextRenderPass.PassPaintFill,m_pDevice,ptPosition);
					//Render border
					if (m_TextProps.m_Border.m_nWidth !=0)
						m_TextLineElement.RenderNear(TextRenderPass.PassPaintBorder,m_pDevice,ptPosition);
					break;
				}
				case StringAlignment.Center:
				{
					if (m_TextProps.m_Shadow.m_nType != ShadowType.None)
						m_TextLineElement.RenderCenter(TextRenderPass.PassPaintShadow,m_pDevice,ptPosition);
					m_TextLineElement.RenderCenter(TextRenderPass.PassPaintFill, m_pDevice, ptPosition);
					if (m_TextProps.m_Border.m_nWidth != 0)
						m_TextLineElement.RenderCenter(TextRenderPass.PassPaintBorder, m_pDevice, ptPosition);
					break;
				}
				case StringAlignment.Far:
				{
					if (m_TextProps.m_Shadow.m_nType != ShadowType.None)
						m_TextLineElement.RenderFar(TextRenderPass.PassPaintShadow,m_pDevice,ptPosition);
					m_TextLineElement.RenderFar(TextRenderPass.PassPaintFill,m_pDevice,ptPosition);
					if (m_TextProps.m_Border.m_nWidth !=0)
						m_TextLineElement.RenderFar(TextRenderPass.PassPaintBorder,m_pDevice,ptPosition);
					break;
				}
			}
			// The line element is disposed after drawing, so it has to be parsed and measured
			// again before it is drawn again.
			m_TextLineElement.Dispose();
		}
		/// <summary>
		/// Replace tabs in this instance of String with the number of spaces calculated from NTextProps::m_nTabSizeInSpaces
		/// </summary>
		protected void ReplaceTabWithSpaces()
		{
			// A tab size of zero makes each tab an empty string, which removes the tabs.
			char[] chars=new char[m_TextProps.m_nTabSizeInSpaces];
			for (int i=0;i<m_TextProps.m_nTabSizeInSpaces;i++)chars[i]=' ';
			string sTab=new string(chars);
			m_sText=m_sText.Replace("\t",sTab);
		}

		/// <summary>
		/// Parses multi-line simple text string to text paragraph
		/// </summary>
		protected void ConvertToParagraph()
		{
			NTextLine textLine;
			NTextLineElement textLineElement;
			//replacemenur removed "\n"
			string sText2=m_sText;
			int n=sText2.IndexOf('\n');
			NSharedFont sharedFont=m_pDevice.m_SharedFonts.GetSharedFont(m_TextProps);
			//Clear paragraph 
			m_TextParagraph.Clear();
			while (n!=-1)
			{
				//Create new text line and add into paragraph
				textLineElement=new NTextLineElement(sText2.Substring(0,n),sharedFont,TextFontType.Normal,m_TextProps.m_StringFormat,m_TextProps.m_FillEffect,m_TextProps.m_Border,m_TextProps.m_Shadow);
				// Everything after the newline is kept; the newline character itself is dropped.
				sText2=sText2.Substring(n+1,sText2.Length-n-1);
				//Create new text line and add into paragraph
				textLine=new NTextLine();
				textLine.m_arrTextElements.Add(textLineElement);
				m_TextParagraph.m_arrTextElements.Add(textLine);
				n=sText2.IndexOf('\n');
			}
			//add rest of the string
			if (sText2.Length!=0)
			{
				textLineElement=new NTextLineElement(sText2,sharedFont,TextFontType.Normal,m_TextProps.m_StringFormat,m_TextProps.m_FillEffect,m_TextProps.m_Border,m_TextProps.m_Shadow);
				textLine=new NTextLine();
				textLine.m_arrTextElements.Add(textLineElement);
				m_TextParagraph.m_arrTextElements.Add(textLine);
			}
			// Fill is always needed; border and shadow are added only when they are set, which
			// mirrors the checks in RenderTextLineElement.
			m_nRequiredTextRenderPasses=(int)TextRenderPass.PassPaintFill;
			if (m_TextProps.m_Border.m_nWidth != 0)
				m_nRequiredTextRenderPasses |= (int)TextRenderPass.PassPaintBorder;
			if (m_TextProps.m_Shadow.m_nType != ShadowType.None)
				m_nRequiredTextRenderPasses |= (int)TextRenderPass.PassPaintShadow;
		}

		/// <summary>
		/// This method aligns point to text line element bounds according to 
		/// alignment horizontal and vertical
		/// </summary>
		/// <param name="ptPosition">[Out] top/left rendering point of line element</param>
		/// <param name="horizontalAlign"></param>
		/// <param name="verticalAlign"></param>
		protected void AlignPointToTextLineElement(ref PointF ptPosition, StringAlignment horizontalAlign, StringAlignment verticalAlign)
		{
			switch (horizontalAlign)
			{
				case StringAlignment.Center:
				{
					// The shifts use the measured line size, so this has to run after the line
					// element has been measured.
					ptPosition.X-=m_TextLineElement.m_Size.Width/2;
					break;
				}
				case StringAlignment.Far:
				{
					ptPosition.X-=m_TextLineElement.m_Size.Width;
					break;
				}
				case StringAlignment.Near:
				{
					break;
				}
			}
			switch (verticalAlign)
			{
				case StringAlignment.Center:
				{
					ptPosition.Y-=m_TextLineElement.m_Size.Height/2;
					break;
				}
				case StringAlignment.Far:
				{
					ptPosition.Y-=m_TextLineElement.m_Size.Height;
					break;
				}
				case StringAlignment.Near:
				{
					break;
				}
			}
		}
	}
}
