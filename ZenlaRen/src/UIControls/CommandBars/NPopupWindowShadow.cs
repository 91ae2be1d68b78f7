/*
 * A borderless form at 15% opacity in ControlDarkDark that serves as a shadow. Its window region
 * is cut to an outline built from the caller and parent rectangles and an offset. The constructor
 * sets Bounds before SetRegion because CreateShadowRegion reads Width and Height.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaRen.UIControls.CommandBars
{
	[ToolboxItem(false)]
	internal class NPopupWindowShadow : System.Windows.Forms.Form
	{
		internal	int									m_iShadowOffset;
		internal	Rectangle							m_Caller;
		internal	Rectangle							m_Parent;

		public NPopupWindowShadow(Rectangle shadowBounds, Rectangle callerBounds, Rectangle parentBounds, int shadowOffset)
		{
			InitializeComponent();

			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			MinimumSize = new Size(1, 1);

			m_iShadowOffset = shadowOffset;
			m_Caller = callerBounds;
			m_Parent = parentBounds;
			Bounds = shadowBounds;
			SetRegion();
		}

		internal void SetRegion()
		{
			Region = CreateShadowRegion();
		}

		internal Region CreateShadowRegion()
		{
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			int iOffset = m_iShadowOffset;
			// Horizontal distance between the parent's and the caller's left edges, which
			// positions the caller inside the shadow's coordinates.
			int iDelta = Math.Abs(m_Parent.Left - m_Caller.Left);

			Point[] pts = new Point[8];
			// When the caller lies above the parent's bottom, an eight-point outline runs down the
			// caller's right side, then across to the parent's right edge and bottom. Otherwise a
			// ten-point outline mirrors this measured from the bottom.
			if(m_Caller.Bottom < m_Parent.Bottom)
			{
				pts[0] = new Point(iDelta + m_Caller.Width - iOffset, 0);
				pts[1] = new Point(iDelta + m_Caller.Width, 0);
				pts[2] = new Point(iDelta + m_Caller.Width, m_Caller.Height);
				pts[3] = new Point(m_Parent.Width, m_Caller.Height);
				pts[4] = new Point(m_Parent.Width, Height);
				pts[5] = new Point(0, Height);
				pts[6] = new Point(0, m_Caller.Height - iOffset);
				pts[7] = new Point(iDelta + m_Caller.Width - iOffset, m_Caller.Height - iOffset);
			}
			else
			{
				pts = new Point[] {
									  new Point(iDelta, Height - iOffset),
									  new Point(iDelta, Height),
									  new Point(iDelta + m_Caller.Width, Height),
									  new Point(iDelta + m_Caller.Width, Height - m_Caller.Height),
									  new Point(Width, Height - m_Caller.Height),
									  new Point(Width, 0),
									  new Point(Width - iOffset, 0),
									  new Point(Width - iOffset, Height - iOffset - m_Caller.Height),
									  new Point(iDelta + m_Caller.Width - iOffset, Height - iOffset - m_Caller.Height),
									  new Point(iDelta + m_Caller.Width - iOffset, Height - iOffset),
				};
			}

			path.AddLines(pts);				
			path.CloseAllFigures();

			Region iRegion = new Region(path);

			// When the caller is offset and reaches below the parent, a small strip left of the
			// caller is added to the region.
			if(iDelta > 0 && m_Caller.Bottom > m_Parent.Bottom)
			{
				System.Drawing.Drawing2D.GraphicsPath path2 = new System.Drawing.Drawing2D.GraphicsPath();
				pts = new Point[] {
									  new Point(0, Height - iOffset - m_Caller.Height),
									  new Point(0, Height - m_Caller.Height),
									  new Point(iDelta - iOffset, Height - m_Caller.Height),
									  new Point(iDelta - iOffset, Height - iOffset - m_Caller.Height),
				};
				path2.AddLines(pts);				
				path2.CloseAllFigures();
				Region iRegion2 = new Region(path2);
				iRegion.Union(iRegion2);
			}

			return iRegion;
		}

		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NPopupWindowShadow";
			this.Opacity = 0.15;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// Clicking the shadow never activates it.
				case 0x21: // WM_MOUSEACTIVATE
					m.Result = new IntPtr(3); // MA_NOACTIVATE
					return;
				default:
					base.WndProc(ref m);
					return;		
			}
		}
	}
}
