/*
 * Implements a small square drag handle that a tracker places at a point. It holds the handle's
 * rectangle, its cursor and which axes it may move along. It hit-tests the mouse, zeroes the
 * movement on a locked axis, and paints itself in one of three shapes, with colours picked by
 * state and tracker style.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Trackers
{
	/// <summary>
	/// a rectangular piece of a tracker
	/// </summary>
	internal class NGripper
	{
		internal GripperStyle m_GripperStyle;
		internal Cursor m_Cursor;
		internal Cursor m_DirectionBothCursor;
		/// <summary>
		/// Top-left corner of the handle; ConstructRect builds m_Rect from it.
		/// </summary>
		internal PointF m_ptLocation;
		internal RectangleF m_Rect;
		internal GripperDirection m_Direction;
		/// <summary>
		/// A disabled gripper is never hit and always paints gray.
		/// </summary>
		internal bool m_bEnabled;
		/// <summary>
		/// Side length shared by every gripper; 6 unless changed.
		/// </summary>
		public static float s_fSize;
		
		//constructor
		public NGripper()  
		{
			m_DirectionBothCursor = System.Windows.Forms.Cursors.SizeAll;
			m_GripperStyle = GripperStyle.Rectangle;
		}
		
		static NGripper()
		{
			s_fSize = 6.0f;
		}

		/// <summary>
		/// Any direction other than the three listed leaves m_Cursor as it was.
		/// </summary>
		public void SetDirection(GripperDirection dir)  
		{
			m_Direction = dir;

			switch (m_Direction)  
			{
				case GripperDirection.Both:
					m_Cursor = this.m_DirectionBothCursor;
					break;
				case GripperDirection.Horizontal:
					m_Cursor = Cursors.SizeWE;
					break;
				case GripperDirection.Vertical:
					m_Cursor = Cursors.SizeNS;
					break;
			}
		}

		public bool HitTest(PointF pt) 
		{
			if (!m_bEnabled)
				return false;

			return m_Rect.Contains(pt);
		}
    
		/// <summary>
		/// Zeroes the movement on the locked axis; for Both, both values pass through unchanged.
		/// </summary>
		public void TransformCoordinateChange(ref float xPos, ref float yPos) 
		{
			switch (m_Direction)  
			{
				case GripperDirection.Horizontal:
					yPos = 0;
					break;
				case GripperDirection.Vertical:
					xPos = 0;
					break;
			}
		}

		public void ConstructRect() 
		{
			m_Rect = new RectangleF(m_ptLocation.X , m_ptLocation.Y, NGripper.s_fSize, NGripper.s_fSize);
		}

		/// <summary>
		/// The disabled state is checked before the inverted one. Styles other than the two listed
		/// paint nothing.
		/// </summary>
		public void Paint(Graphics g, TrackersStyle style, bool bPaintInverted) 
		{
			if (!m_bEnabled)
			{
                PaintGripper(g, Color.Gray, Color.Black);
				return;
			}	

			if (bPaintInverted)
			{
                PaintGripper(g, Color.Black, Color.DarkGray);
				return;
			}

			switch (style) 
			{
				case TrackersStyle.SlimGreen:
                    PaintGripper(g, Color.LightGreen, Color.Black);
					break;
				case TrackersStyle.HatchedWhite:
					PaintGripper(g, Color.White, Color.Black);
					break;
			}
		}

        /// <summary>
        /// The brush and pen are created and disposed on every call.
        /// </summary>
        internal void PaintGripper(Graphics g, Color colorFill, Color colorBorder)
        {
            RectangleF newRect = NSystem.RoundRectangle(ref m_Rect);
            SolidBrush fillBrush = new SolidBrush(colorFill);
            Pen borderPen = new Pen(colorBorder, 1.0f);

            switch (m_GripperStyle)
            {
                case GripperStyle.Rectangle:
                    g.FillRectangle(fillBrush, newRect);
                    g.DrawRectangle(borderPen, Rectangle.Round(newRect));
                    break;

                case GripperStyle.Diamond:
                    Point[] ptArray = new Point[4];
                    // The offset of 3 is half the default size of 6. For a rect at (10,20) the
                    // points are (13,20), (16,23), (13,26) and (10,23).
                    ptArray[0].X = ptArray[2].X = (int)(newRect.Left) + 3;
                    ptArray[1].Y = ptArray[3].Y = (int)(newRect.Top) + 3;
                    ptArray[0].Y = (int)(newRect.Top);
                    ptArray[1].X = (int)(newRect.Right);
                    ptArray[2].Y = (int)(newRect.Bottom);
                    ptArray[3].X = (int)(newRect.Left);

                    g.FillPolygon(fillBrush, ptArray, FillMode.Alternate);
                    g.DrawPolygon(borderPen, ptArray);
                    break;

                case GripperStyle.RectanglePlus:
                    g.FillRectangle(fillBrush, newRect);
                    g.DrawRectangle(borderPen, Rectangle.Round(newRect));

                    // Adds a small plus inside the square: a horizontal stroke from (x+2,y+3) to
                    // (x+4,y+3) and a vertical one from (x+3,y+2) to (x+3,y+4).
                    PointF p1 = new PointF(newRect.Location.X + 2, newRect.Location.Y + 3);
                    PointF p2 = new PointF(p1.X + 2, p1.Y);
                    g.DrawLine(borderPen, p1, p2);

                    p1 = new PointF(newRect.Location.X + 3, newRect.Location.Y + 2);
                    p2 = new PointF(p1.X, p1.Y + 2);
                    g.DrawLine(borderPen, p1, p2);
                    break;
            }

            fillBrush.Dispose();
            borderPen.Dispose();
        }
	}
}
