using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D.Text
{
	/// <summary>
	/// A line of text
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NTextLine : NTextElementCollection
	{
		/// <summary>
		/// A bullet for this text line.
		/// </summary>
		public NBullet m_Bullet;			// A bullet for this text line.

		/// <summary>
		/// Creates a new text line.
		/// </summary>
		public NTextLine()
		{
		}

		/// <summary>
		/// Calculates text line size.
		/// </summary>
		/// <param name="g">Graphics object for measuring</param>
		public override void Measure(Graphics g)
		{
			MeasureInternal(g, true);
		}

		/// <summary>
		/// Deletes all the items and frees resources.
		/// </summary>
		public void Clear()
		{
			m_arrTextElements.Clear();
			m_Bullet = null;
		}

		/// <summary>
		/// Renders this line of text near alligned.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point.</param>
		public void RenderNear(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			int nCount = m_arrTextElements.Count;
			// The baseline is truncated to a whole pixel so every run in the line shares one
			// integer baseline; RenderFar does not truncate, so far-aligned text can sit up to a
			// pixel off from near or centre text.
			float fMaxBaselineOffset = (int)(ptPosition.Y + GetMaxBaselineOffset());

			// The bullet is drawn before the empty-line check, so a line holding only a bullet
			// still shows it.
			if (m_Bullet != null)
			{
				m_Bullet.RenderNear(renderPass, device, new PointF(ptPosition.X, fMaxBaselineOffset - m_Bullet.m_Font.m_fBaseLineOffset));
				ptPosition.X += m_Bullet.GetTotalWidth();
			}

			if (nCount == 0)
				return;

			NTextLineElement textElement;
			float fBaseLineOffset;
			float fAccumBaseLineOffset = 0;

			for (int i = 0; i < nCount; i++)
			{
				textElement = (NTextLineElement) m_arrTextElements[i];

				fBaseLineOffset = textElement.m_Font.m_fBaseLineOffset;
				// Consecutive super or subscript runs stack: each adds its own shift to the
				// running total, so a superscript of a superscript rises twice. Any normal run
				// resets the stack.
				if (textElement.m_TextFontType == TextFontType.SuperScript || textElement.m_TextFontType == TextFontType.SubScript)
				{
					fAccumBaseLineOffset += textElement.m_fAccumBaseLineOffset;
					fBaseLineOffset += fAccumBaseLineOffset;
				}
				else
					fAccumBaseLineOffset = 0;

				// Each run's top is the shared baseline minus its own ascent plus shift, so runs
				// in different fonts line up on one baseline.
				textElement.RenderNear(renderPass, device, new PointF(ptPosition.X, fMaxBaselineOffset - fBaseLineOffset));

				ptPosition.X += textElement.GetTotalWidth();
			}
		}


		/// <summary>
		/// Renders this line of text center alligned.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point. Text is horizontally alligned around this point.</param>
		public void RenderCenter(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			int nCount = m_arrTextElements.Count;
			float fMaxBaselineOffset = (int)(ptPosition.Y + GetMaxBaselineOffset());
			float fBaseLineOffset;
			float fAccumBaseLineOffset = 0;
			NTextLineElement textElement;

			if (m_Bullet != null)
			{
				// The bullet is drawn with RenderNear here too, because the caller has already
				// moved the start point left by half the line width.
				m_Bullet.RenderNear(renderPass, device, new PointF(ptPosition.X, fMaxBaselineOffset - m_Bullet.m_Font.m_fBaseLineOffset));
				ptPosition.X += m_Bullet.GetTotalWidth();
			}

			if (nCount == 0)
				return;

			for (int i = 0; i < nCount; i++)
			{
				textElement = (NTextLineElement) m_arrTextElements[i];

				fBaseLineOffset = textElement.m_Font.m_fBaseLineOffset;
				if (textElement.m_TextFontType == TextFontType.SuperScript || textElement.m_TextFontType == TextFontType.SubScript)
				{
					fAccumBaseLineOffset += textElement.m_fAccumBaseLineOffset;
					fBaseLineOffset += fAccumBaseLineOffset;
				}
				else
					fAccumBaseLineOffset = 0;

				textElement.RenderCenter(renderPass, device, new PointF(ptPosition.X, fMaxBaselineOffset - fBaseLineOffset));

				ptPosition.X += textElement.GetTotalWidth();
			}
		}
              
		/// <summary>
		/// Renders the text line far alligned.
		/// </summary>
		/// <param name="renderPass">The render pass.</param>
		/// <param name="device">Renderer.</param>
		/// <param name="ptPosition">Transformation point.</param>
		public void RenderFar(TextRenderPass renderPass, NGraphicsDeviceGDI device, PointF ptPosition)
		{
			int nCount = m_arrTextElements.Count;
			float fMaxBaselineOffset = ptPosition.Y + GetMaxBaselineOffset();
			float fBaseLineOffset;
			float fAccumBaseLineOffset = 0;
			NTextLineElement textElement;

			// Far alignment walks the runs from last to first, stepping left from the right edge,
			// so the shift stack builds in reverse order of the near and centre passes.
			for(int i = nCount - 1; i >= 0; i--)
			{
				textElement = (NTextLineElement) m_arrTextElements[i];

				fBaseLineOffset = textElement.m_Font.m_fBaseLineOffset;
				if (textElement.m_TextFontType == TextFontType.SuperScript || textElement.m_TextFontType == TextFontType.SubScript)
				{
					fAccumBaseLineOffset += textElement.m_fAccumBaseLineOffset;
					fBaseLineOffset += fAccumBaseLineOffset;
				}else
					fAccumBaseLineOffset = 0;

				// The start point is moved left before drawing, so each run ends where the
				// previous one began.
				ptPosition.X -= textElement.GetTotalWidth();

				textElement.RenderFar(renderPass, device, new PointF(
					ptPosition.X, fMaxBaselineOffset - fBaseLineOffset));
			}

			// The bullet goes last, left of the first run, once all run widths have been
			// subtracted.
			if (m_Bullet != null)
			{
				ptPosition.X -= m_Bullet.GetTotalWidth();
				m_Bullet.RenderFar(renderPass, device, new PointF(ptPosition.X, fMaxBaselineOffset -m_Bullet.m_Font.m_fBaseLineOffset));
			}
		}

		/// <summary>
		/// Splits the line into several smaller lines fit in a rectangle.
		/// </summary>
		/// <param name="device">Renderer.</param>
		/// <param name="rcPosition">Rectangle lines are fit in. When a line is fit, the rectangle is resized and moved.</param>
		/// <param name="parentCollection">All the new lines are added here.</param>
		/// <param name="horzAlignment">Horizontal text alignment.</param>
		/// <returns>Height of the text that was succesfully fit.</returns>
		public float FitInRectAndMeasure(NGraphicsDeviceGDI device, RectangleF rcPosition, ArrayList parentCollection, StringAlignment horzAlignment)
		{
			// A line with no runs is passed through unchanged, so blank lines keep their height in
			// the paragraph.
			if (m_arrTextElements.Count == 0)
			{
				parentCollection.Add(this);
				return m_Size.Height;
			}

			float fBulletWidth = 0;
			NTextLineElement element;
			NTextLine currentTextLine = new NTextLine();
			// Only the first wrapped line carries the bullet; AddNewTextLine returns lines without
			// one.
			currentTextLine.m_Bullet = m_Bullet;
			Graphics g = device.m_Graphics;
			float fCurrentHeight = 0;
			float fCurrentWidth= rcPosition.Width;
			float fMaxHeight = rcPosition.Height;

			if (m_Bullet != null)
			{
				m_Bullet.Measure(g);
				fBulletWidth = m_Bullet.GetTotalWidth();
			}

			// Leading and trailing spaces become separate empty runs first, so a break can fall
			// between words and a run's own lead space is zero when it is tested.
			SplitElementsWithLeadAndTrailSpace(g);

			for(int i = 0; i < m_arrTextElements.Count; i++)
			{
				element = (NTextLineElement) m_arrTextElements[i];

				// fBulletWidth holds the width used so far on the current line, bullet included,
				// not only the bullet.
				if (fBulletWidth + element.GetTotalWidth() < fCurrentWidth)
				{
					// Element fits in the line
					fBulletWidth += element.GetTotalWidth();
					currentTextLine.m_arrTextElements.Add(element);
				}
				else if (fBulletWidth + element.m_fLeadSpace > fCurrentWidth)
				{
					// Not even one character fits in the rectangle
					if (element.m_fLeadSpace > fCurrentWidth)
					{
						NTextLine newTextLine = new NTextLine();
						newTextLine.m_arrTextElements.Add(element.CreateEmptyTextLineElement(fCurrentWidth, 0));
						newTextLine.MeasureInternal(g, false);
						fCurrentHeight += newTextLine.m_Size.Height;
						if (fCurrentHeight > fMaxHeight)
							break;
						parentCollection.Add(newTextLine);
					}
					// The lead space is dropped so the run starts flush at the start of the next
					// line.
					element.m_fLeadSpace = 0;
					currentTextLine = AddNewTextLine(currentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, g);
					if (currentTextLine == null)
						break;
					fBulletWidth = 0;
					i--;
				}
				else
				{
					NTextLineElement splitElement = null;

					// Word splitting is only tried when the run still contains an inner space
					// after trimming.
					if (element.m_sText.IndexOf(' ') != -1)
					{
						// Element contains whitespace
						splitElement = element.SplitWord(fCurrentWidth - fBulletWidth, g);
					}

					if (splitElement == null)
					{
						// Splitting by letter is only allowed on an empty line; otherwise the line
						// is closed and the whole run moves to the next line.
						if (currentTextLine.m_arrTextElements.Count == 0)
						{
							// With nothing yet on the line, cutting mid-word is the only way
							// forward.
							if (fBulletWidth == 0)
							{
								splitElement = element.Split(fCurrentWidth - fBulletWidth, device.m_Graphics);

								if (splitElement == null)
								{
									// Could not split even one character.
									splitElement = element.SplitFirstLetter(g);
								}
							}
							else
							{
								fBulletWidth = 0;
								currentTextLine = AddNewTextLine(currentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, g);
								if (currentTextLine == null)
									break;
							}
						}
					}

					if (splitElement != null)
					{
						// String was split
						currentTextLine.m_arrTextElements.Add(splitElement);
						fBulletWidth += splitElement.GetTotalWidth();

						// The rest of the run is measured again, since its text was cut down by
						// the split.
						element.Measure(g);
						element.m_fLeadSpace = 0;
					}

					// We had to split the string, thus we need to move to the next line
					currentTextLine = AddNewTextLine(currentTextLine, ref fCurrentHeight, fMaxHeight, parentCollection, g);
					if (currentTextLine == null)
						break;

					// Decrease i: process the same element - since it was split
					i--;

					// Prepare bullet width for processing.
					fBulletWidth = 0;
				}
			}

			// currentTextLine is null after a break because the height ran out; in that case
			// nothing more is added.
			if (currentTextLine != null  && currentTextLine.m_arrTextElements.Count > 0)
			{
				currentTextLine.MeasureInternal(g, false);

				fCurrentHeight += currentTextLine.m_Size.Height;
				// The height of a last line that does not fit is still counted in the returned
				// total, though the line is left out.
				if (fCurrentHeight <= fMaxHeight)
					parentCollection.Add(currentTextLine);
			}

			// The caller shifts the rectangle down by this amount, including any line that
			// overflowed.
			return fCurrentHeight;
		}

		/// <summary>
		/// Splits lead and trail spaces into separate items.
		/// It makes further processing with items easier and more efficient
		/// </summary>
		/// <param name="graphics">Graphics connected to a rich text element.</param>
		protected void SplitElementsWithLeadAndTrailSpace(Graphics graphics)
		{
			for(int nCurrentIndex = 0; nCurrentIndex < m_arrTextElements.Count; nCurrentIndex++)
			{
				NTextLineElement element = (NTextLineElement) m_arrTextElements[nCurrentIndex];
				element.Measure(graphics);

				// The empty run is inserted before the element, so the index is moved on to stay
				// on the element.
				if (element.m_fLeadSpace != 0)
				{
					m_arrTextElements.Insert(nCurrentIndex, element.CreateEmptyTextLineElement(element.m_fLeadSpace, 0));
					element.m_fLeadSpace = 0;
					nCurrentIndex++;
				}

				if (element.m_fTrailSpace != 0)
				{
					// The trail space goes after the element, and the index is moved past it so it
					// is not processed again.
					m_arrTextElements.Insert(nCurrentIndex + 1, element.CreateEmptyTextLineElement(element.m_fTrailSpace, 0));
					element.m_fTrailSpace = 0;
					nCurrentIndex++;
				}
			}
		}

		/// <summary>
		/// Calculates text line size.
		/// </summary>
		/// <param name="g">Graphics object for measurements.</param>
		/// <param name="bMeasureItems">Should text items be measured?</param>
		protected void MeasureInternal(Graphics g, bool bMeasureItems)
		{
			if (m_arrTextElements.Count != 0)
			{
				// Evaluate max max height and calculate total width
				float fWidth = 0;
				float fHeight = 0;
				int nCount = m_arrTextElements.Count;
				SizeF size;
				float fOldWidth = 0;

				NTextLineElement element;

				for(int i = 0; i < nCount; i++)
				{
					element = (NTextLineElement) m_arrTextElements[i];
					if (bMeasureItems)
						element.Measure(g);
					
					size = element.m_Size;

					if (size.Height > fHeight)
						fHeight = size.Height;

					fWidth += size.Width + element.m_fLeadSpace + element.m_fTrailSpace;
					fOldWidth = element.m_fTrailSpace;
				}

				// A trailing space on the last run does not count toward the line width.
				fWidth -= fOldWidth;
				SizeF newSize = new SizeF(fWidth, fHeight);

				// Calctulate size of the element as a rectangle which encloses all of its subelements
				fWidth = 0;
				fHeight = 0;

				float fCurrHeight = 0;
				float fMaxHeight = 0;
				fOldWidth = 0;
				float fBaseLineOffset;
				float fCurrFontHeight;
				float fAccumBaseLineOffset = 0;

				float fMaxBaselineOffset = GetMaxBaselineOffset();

				for(int i = 0; i < nCount; i++)
				{
					element = (NTextLineElement) m_arrTextElements[i];

					fBaseLineOffset = element.m_Font.m_fBaseLineOffset;
					if (element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript)
					{
						fAccumBaseLineOffset += element.m_fAccumBaseLineOffset;
						fBaseLineOffset += fAccumBaseLineOffset;
					}
					else
						fAccumBaseLineOffset = 0;

					fCurrFontHeight = element.m_Size.Height;
					// The line height is measured from the top to the bottom of the lowest run, so
					// a subscript can make the line taller than its font height.
					fCurrHeight = fMaxBaselineOffset - fBaseLineOffset + fCurrFontHeight;
					if (fMaxHeight < fCurrHeight)
						fMaxHeight = fCurrHeight;

					fWidth += element.m_Size.Width + element.m_fLeadSpace + element.m_fTrailSpace;
					fOldWidth = element.m_fTrailSpace;

				}

				// remove ending trail space
				fWidth -= fOldWidth;

				m_Size.Width = fWidth;
				m_Size.Height = fMaxHeight;
			}else
			{
				m_Size.Width = 0;
				m_Size.Height = 0;
			}

			if (m_Bullet != null)
			{
				if (bMeasureItems)
					m_Bullet.Measure(g);

				// The bullet adds to the width, and makes the line taller only if it is taller
				// than the text.
				m_Size.Width += m_Bullet.m_Size.Width;
				if (m_Size.Height < m_Bullet.m_Size.Height)
					m_Size.Height = m_Bullet.m_Size.Height;
			}
		}

		/// <summary>
		/// Moves current text line on to parent's collection, and creates a new one.
		/// </summary>
		/// <param name="currentTextLine">Text line to add.</param>
		/// <param name="fCurrentHeight">Current item height - parameter gets changed.</param>
		/// <param name="fMaxHeight">Maximum height for a text line.</param>
		/// <param name="parentCollection">A collection of lines. The text line is added to the collection.</param>
		/// <param name="graphics">Graphics attached to a rich text element.</param>
		/// <returns>Null if the line dooes not fit in a rectangle. When a line fit
		/// a new item is returned.</returns>
		protected NTextLine AddNewTextLine(NTextLine currentTextLine, ref float fCurrentHeight, float fMaxHeight, ArrayList parentCollection, Graphics graphics)
		{
			currentTextLine.MeasureInternal(graphics, false);
			// The height is added before the check, so the caller's total includes the rejected
			// line.
			fCurrentHeight += currentTextLine.m_Size.Height;
			
			if (fCurrentHeight > fMaxHeight)
			{
				// If ever this line does not fit in source rectangle - return null
				return null;
			}
			else
			{
				// Add this line and create a new one
				parentCollection.Add(currentTextLine);
				// The returned line has no bullet, so wrapped continuations are drawn without one.
				return new NTextLine();
			}
		}

		/// <summary>
		/// Calculates max base line offset for the line.
		/// </summary>
		/// <returns>Max baseline offset.</returns>
		protected float GetMaxBaselineOffset()
		{
			NTextLineElement element;
			// Calculate the biggest offset for the line
			float fMaxBaseLineOffset = 0;
			float fBaseLineOffset;
			float fAccumBaseLineOffset = 0;

			// The bullet's ascent is included so text and bullet share the same baseline.
			if (m_Bullet != null)
				fMaxBaseLineOffset = m_Bullet.m_Font.m_fBaseLineOffset;

			for (int i = 0, nCount = m_arrTextElements.Count; i < nCount; i++)
			{
				element = (NTextLineElement) m_arrTextElements[i];
				fBaseLineOffset = element.m_Font.m_fBaseLineOffset;
				// This uses the same stacking rule as the renderers; change them together so
				// drawing and height stay in step.
				if (element.m_TextFontType == TextFontType.SuperScript || element.m_TextFontType == TextFontType.SubScript)
				{
					fAccumBaseLineOffset += element.m_fAccumBaseLineOffset;
					fBaseLineOffset += fAccumBaseLineOffset;
				}
				else
					fAccumBaseLineOffset = 0;

				if (fBaseLineOffset > fMaxBaseLineOffset)
					fMaxBaseLineOffset = fBaseLineOffset;
			}
			return fMaxBaseLineOffset;
		}
		
	}
}
