/*
 * Builds SVG markup as text in m_sSVG, one element per draw call, writing every number in
 * invariant culture so decimals use a point. Only DrawString calls the device's style collection,
 * after setting the font style first; the other methods write geometry alone. A pie whose sweep is
 * under 360 is laid out by a GDI+ GraphicsPath and written as SVG path data through DrawPath.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Text;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class  NGraphicsSVG
	{
		/// <summary>
		/// The style classes append their tags to this buffer through the device's m_GraphicsSVG,
		/// so shapes and style tags interleave in one stream.
		/// </summary>
		internal StringBuilder m_sSVG = null;
		NGraphicsDeviceGDI m_Device = null;
		public NGraphicsSVG(NGraphicsDeviceGDI device)
		{
			m_Device = device;
			m_sSVG = new StringBuilder();
		}	
		public void DrawEllipse(RectangleF rcRect)
		{
			// Turns the bounding box into a centre and radii. Example: (10, 20, 40, 30) gives cx
			// 30, cy 35, rx 20 and ry 15.
			float fRadiusX = rcRect.Width/2;
			float fRadiusY = rcRect.Height/2;
			float fX = rcRect.Left + fRadiusX;
			float fY = rcRect.Top + fRadiusY;
			m_sSVG.Append("<ellipse cx = '" + fX.ToString(CultureInfo.InvariantCulture) + "' cy = '" + fY.ToString(CultureInfo.InvariantCulture)  + "' rx = '" + fRadiusX.ToString(CultureInfo.InvariantCulture) + "' ry = '" + fRadiusY.ToString(CultureInfo.InvariantCulture) + "' />\r\n");
		}
		public void DrawLine(float fX1, float fY1, float fX2, float fY2)
		{
			m_sSVG.Append("<line x1 = '" + fX1.ToString(CultureInfo.InvariantCulture)  + "' y1 = '" + fY1.ToString(CultureInfo.InvariantCulture)  + "' x2 = '" + fX2.ToString(CultureInfo.InvariantCulture) + "' y2 = '" + fY2.ToString(CultureInfo.InvariantCulture) + "' />\r\n");
		}
		public void DrawLine(PointF ptStart, PointF ptEnd)
		{
			m_sSVG.Append("<line x1 = '" + ptStart.X.ToString(CultureInfo.InvariantCulture) + "' y1 = '" + ptStart.Y.ToString(CultureInfo.InvariantCulture)  + "' x2 = '" + ptEnd.X.ToString(CultureInfo.InvariantCulture) + "' y2 = '" + ptEnd.Y.ToString(CultureInfo.InvariantCulture) + "' />\r\n");
		}
		public void DrawPie(RectangleF rcRect, float fStartAngle, float fSweepAngle)
		{
			// A sweep of 360 or more is drawn as the whole ellipse rather than as a pie outline.
			if(fSweepAngle >= 360)
			{
				DrawEllipse(rcRect);
				return;
			}
			// GDI+ builds the pie outline, an arc as Bezier segments plus two radius lines, and
			// DrawPath translates it. The path is disposed once the text is written.
			GraphicsPath path = new GraphicsPath();
			path.AddPie(rcRect.Left, rcRect.Top, rcRect.Width, rcRect.Height, fStartAngle, fSweepAngle);
			DrawPath(path);
			path.Dispose();
		}
		public void DrawPolygon(PointF[] arrPoints)
		{
			// Points are written as space-separated x y pairs. An SVG polygon closes itself, so
			// the first point is not repeated.
			m_sSVG.Append("<polygon points = '");
			for(int i = 0; i < arrPoints.Length; i++)
			{
				m_sSVG.Append(arrPoints[i].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i].Y.ToString(CultureInfo.InvariantCulture) + " ");
			}
			m_sSVG.Append("' />\r\n");
		}
		public void DrawPath(GraphicsPath path)
		{
			PathData pathData = path.PathData;
			PointF[] arrPoints = pathData.Points;
			byte[] arrTypes = pathData.Types;
			byte typeMask = 0x07;  
			byte closeMask = 0xF8;
			m_sSVG.Append("<path d = '");
			for(int i = 0; i < arrTypes.Length; i++)
			{
				switch((PathPointType)(arrTypes[i] & typeMask))
				{
					case PathPointType.Start:
						m_sSVG.Append("M " + arrPoints[i].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i].Y.ToString(CultureInfo.InvariantCulture));
						break;
					case PathPointType.Line:
						m_sSVG.Append("L " + arrPoints[i].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i].Y.ToString(CultureInfo.InvariantCulture));
						break;
					case PathPointType.Bezier:
						m_sSVG.Append("C " + arrPoints[i].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i].Y.ToString(CultureInfo.InvariantCulture) + " " +
											arrPoints[i+1].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i+1].Y.ToString(CultureInfo.InvariantCulture)  + " " +
											arrPoints[i+2].X.ToString(CultureInfo.InvariantCulture) + " " + arrPoints[i+2].Y.ToString(CultureInfo.InvariantCulture));
						// One cubic segment uses this point and the next two. Skipping ahead
						// leaves i on the segment's end point, whose type byte carries any close
						// marker.
						i += 2;
						break;
				}
				// This is checked after the Bezier skip, so a close marker on a curve's last point
				// is still found.
				if((arrTypes[i] & closeMask) == 0x80)
					m_sSVG.Append(" z ");
			}
			m_sSVG.Append("' />\r\n");
		}
		public void  DrawRectangle(float fX, float fY, float fWidth, float fHeight)
		{
			// AppendFormat with invariant culture keeps a point as the decimal separator whatever
			// the thread culture is.
			m_sSVG.AppendFormat(CultureInfo.InvariantCulture, "<rect x = '{0}' y = '{1}' width = '{2}' height = '{3}'/>\r\n", fX, fY, fWidth, fHeight);
		}
		public void  DrawRectangle(RectangleF rect)
		{
			m_sSVG.AppendFormat(CultureInfo.InvariantCulture, "<rect x = '{0}' y = '{1}' width = '{2}' height = '{3}'/>\r\n", rect.Left, rect.Top, rect.Width, rect.Height);
		}
		public void DrawString(string sText, NSharedFont sharedFont, PointF ptPoint, StringFormat stringFormat)
		{
			Font pFont = sharedFont.m_Font;
			m_Device.m_ActiveFontStyleSVG.SetSharedFont(sharedFont);
			// Setting the font style before ApplyStyle makes the font's tag open before the text
			// element is written.
			m_Device.m_ActiveStyleCollection.ApplyStyle();
			// correct coordinates as SVG use base line for text coordinates
			switch(stringFormat.LineAlignment)
			{
				case StringAlignment.Near:
					ptPoint.Y += sharedFont.m_fBaseLineOffset;
					break;
				case StringAlignment.Center:
					ptPoint.Y += sharedFont.m_fBaseLineOffset/2;
					break;
				case StringAlignment.Far:
					break;
			}
			string  sAttributes = "x = '" + ptPoint.X.ToString(CultureInfo.InvariantCulture) + "' y = '" + ptPoint.Y.ToString(CultureInfo.InvariantCulture) +"' ";
			// set horizontal align
			switch(stringFormat.Alignment)
			{
				case StringAlignment.Near:
					sAttributes += "text-anchor = 'start' ";
					break;
				case StringAlignment.Far:
					sAttributes += "text-anchor = 'end' ";
					break;
				case StringAlignment.Center:
					sAttributes += "text-anchor = 'middle' ";
					break;
			}

			m_sSVG.Append("<text " + sAttributes + ">\r\n");
			// Text containing <, > or & is wrapped in CDATA so the surrounding markup stays well
			// formed; any other text is appended as is.
			if(sText.IndexOf('<', 0, sText.Length) != -1 || sText.IndexOf('>', 0, sText.Length) != -1 || sText.IndexOf('&', 0, sText.Length) != -1)
			{
				m_sSVG.Append("<![CDATA[");
				m_sSVG.Append(sText);
				m_sSVG.Append("]]>\r\n");
			}
			else
				m_sSVG.Append(sText);
			m_sSVG.Append("\r\n</text>\r\n");
		}
	}
}
