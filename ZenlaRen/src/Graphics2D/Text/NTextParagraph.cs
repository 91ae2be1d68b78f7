using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// Text paragrah - a collection of lines.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never)]
	public class NTextParagraph : NTextElementCollection
	{
		/// <summary>
		/// Interline spacing in pixels - space between the last baseline of one line
		/// and the first baseline of a new line.
		/// </summary>
		public float m_fLineSpacing;			// Interline spacing in pixels

		/// <summary>
		/// Creates a new text paragraph.
		/// </summary>
		public NTextParagraph()
		{
		}

		/// <summary>
		/// Measures the rich text element size.
		/// </summary>
		/// <param name="g">Graphics for text measurements.</param>
		public override void Measure(Graphics g)
		{
			MeasureInternal(g, true);
		}

		/// <summary>
		/// Renders this paragraph using the specified location and format.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPostion">Transformation point. Can be top or bottom, depending on vertical alignment.
		/// Paragraph is rendered starting from the this point.</param>
		/// <param name="horizontalAlign">Horizontal alignment - near, far or center.</param>
		/// <param name="verticalAlign">Vertical alignment - near, far or center.</param>
		public void Render(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPostion, StringAlignment horizontalAlign, StringAlignment verticalAlign)
		{
			// A paragraph that was fitted into an empty rectangle, or that has no lines, draws
			// nothing.
			if (m_Size.Width == 0 || m_Size.Height == 0)
				return;

			PointF ptRenderPoint = ptPostion;
			VerticalAlignPoint(ref ptRenderPoint, verticalAlign);

			int nItemCount = m_arrTextElements.Count;
			NTextLine textLine;

			switch(horizontalAlign)
			{
				case StringAlignment.Near:
					for(int i = 0; i < nItemCount; i++)
					{
						textLine = (NTextLine)m_arrTextElements[i];
						textLine.RenderNear(renderPass, device, ptRenderPoint);
						ptRenderPoint.Y += textLine.m_Size.Height + m_fLineSpacing;
					}
					break;

				case StringAlignment.Center:
					for(int i = 0; i < nItemCount; i++)
					{
						textLine = (NTextLine)m_arrTextElements[i];
						// Centring is done per line around the given X, so lines of different
						// widths each centre on their own.
						ptRenderPoint.X = ptPostion.X - (textLine.m_Size.Width)/2;
						textLine.RenderCenter( renderPass, device, ptRenderPoint);
						ptRenderPoint.Y += textLine.m_Size.Height + m_fLineSpacing;
					}
					break;

				case StringAlignment.Far:
					for(int i = 0; i < nItemCount; i++)
					{
						textLine = (NTextLine)m_arrTextElements[i];
						// For far alignment, the given X is the right edge of each line.
						textLine.RenderFar(renderPass, device, ptRenderPoint);
						ptRenderPoint.Y += textLine.m_Size.Height + m_fLineSpacing;
					}
					break;
			}
		}

		/// <summary>
		/// Splits text file by lines and different fonts to rectangles with maximum size.
		/// </summary>
		/// <param name="device">Renderer.</param>
		/// <param name="rcPosition">Initial rectangle, results will be written here.</param>
		/// <param name="horzAlignment">Horizontal aligment.</param>
		public void FitInRectAndMeasure(NGraphicsDeviceGDI device, RectangleF rcPosition, StringAlignment horzAlignment)
		{
			// A rectangle with no width or height clears the size but keeps the lines, so Render
			// then draws nothing.
			if (rcPosition.Width == 0 || rcPosition.Height == 0)
			{
				m_Size = new SizeF(0,0);
				return;
			}

			ArrayList parentCollection = new ArrayList();
			// For each line
			foreach(NTextLine textLine in m_arrTextElements)
			{
				float fCurrentHeight = textLine.FitInRectAndMeasure(device, rcPosition, parentCollection, horzAlignment);
				// The rectangle shrinks by the height used, so each following line fits into the
				// space that is left.
				rcPosition.Offset(0, fCurrentHeight);
				rcPosition.Height -= fCurrentHeight;

				// Vertical space
				if (rcPosition.Height <= 0)
					break;
			}
			// The wrapped lines replace the original ones, so fitting again works on lines that
			// are already split.
			m_arrTextElements = parentCollection;

			// Redefine paragraphs height
			MeasureInternal(device.m_Graphics, false);
		}
	
		/// <summary>
		/// Deletes all the items and frees resources.
		/// </summary>
		public void Clear()
		{
			m_arrTextElements.Clear();
		}

		/// <summary>
		/// Calculates text paragraph size.
		/// </summary>
		/// <param name="g">Graphics object for measurements.</param>
		/// <param name="bMeasureItems">Should text items be measured?</param>
		protected void MeasureInternal(Graphics g, bool bMeasureItems)
		{
			// Evaluate max width and total height
			float fWidth = 0;
			float fHeight = 0;
			SizeF size;

			foreach(NTextLine textline in m_arrTextElements)
			{
				// Line spacing is added after every line and then removed once, so it only falls
				// between lines.
				if (bMeasureItems)
					textline.Measure(g);

				size = textline.m_Size;
				
				if (size.Width > fWidth)
					fWidth = size.Width;

				fHeight += size.Height + m_fLineSpacing;
			}
			if (m_arrTextElements.Count != 0)
				fHeight -= m_fLineSpacing;

			m_Size.Width = fWidth;
			m_Size.Height = fHeight;
		}

		/// <summary>
		/// Calculates horizontal alignment.
		/// </summary>
		/// <param name="ptPoint">Coordinates where text has to be repositioned after alignment.</param>
		/// <param name="fOriginX">Original align point.</param>
		/// <param name="fWidth">Width before alignment.</param>
		/// <param name="horizontalAlign">Horizontal alignment.</param>
		private void HorizontalAlignPoint(ref PointF ptPoint, float fOriginX, float fWidth, StringAlignment horizontalAlign)
		{
			switch( horizontalAlign)
			{
				case StringAlignment.Center:
					ptPoint.X = fOriginX - fWidth / 2;
					break;

				case StringAlignment.Far:
					ptPoint.X = fOriginX - fWidth;
					break;
			}
		}
	
		/// <summary>
		/// Calculates vertical height alignment.
		/// </summary>
		/// <param name="ptPoint">Coordinates where text has to be repositioned after alignment.</param>
		/// <param name="verticalAlign">Vertical alignment..</param>
		private void VerticalAlignPoint(ref PointF ptPoint, StringAlignment verticalAlign)
		{
			switch( verticalAlign)
			{
				case StringAlignment.Center:
					ptPoint.Y -= m_Size.Height / 2;
					break;
				case StringAlignment.Far:
					ptPoint.Y -= m_Size.Height;
					break;
			}
		}
	}
}
