using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZenlaRen.UIControls
{
	[ToolboxItem(false)]
	public class NNumericUpDown : NumericUpDown
	{
		// For painting the (XP) borders for this control.
		internal class UpDownHooker : NativeWindow
		{
			internal NNumericUpDown m_Parent;
			internal Control m_Control;
			internal StringFormat m_Format;
			
			internal UpDownHooker(NNumericUpDown parent)
			{
				m_Parent = parent;
				m_Control = m_Parent.Controls[0];	// NUpDown always has only one child control
				AssignHandle(m_Control.Handle);
				m_Format = new StringFormat();
				m_Format.Alignment = StringAlignment.Center;
				m_Format.LineAlignment = StringAlignment.Center;
				m_Format.FormatFlags = StringFormatFlags.NoWrap;
			}
			
			/// <summary>
			/// WM_PAINT is handled here and never passed to the native handler, so only the buttons
			/// drawn by PaintButtons appear.
			/// </summary>
			protected override void WndProc(ref Message m)
			{
				const int WM_PAINT = 0x000F;
				const int WM_DESTROY = 0x0002;
				const int WM_ERASEBKGND = 0x0014;
				
				switch (m.Msg)
				{
					case WM_PAINT:
						// We play around with painting manually, as there's no easy way to modify
						// the theme's drawing stuff and still have the up/down arrows.
						NInterop.PAINTSTRUCT ps;
						Graphics g;
						
						ps = new NInterop.PAINTSTRUCT();
						// BeginPaint validates the update region so Windows stops resending
						// WM_PAINT; it must always be paired with EndPaint.
						g = Graphics.FromHdc(NInterop.BeginPaint(m.HWnd, ref ps));
						PaintButtons(g);
						// The Graphics wraps the paint DC and is disposed before EndPaint releases
						// that DC.
						g.Dispose();
						NInterop.EndPaint(m.HWnd, ref ps);

						// Indicate that we processed this message
						m.Result = IntPtr.Zero;
						break;
					
					case WM_DESTROY:
						// Detaches before the child window is destroyed, so this NativeWindow
						// never keeps a dead handle.
						ReleaseHandle();
						base.WndProc (ref m);
						break;
					
					case WM_ERASEBKGND:
						// PaintButtons fills the whole client area itself, so the background erase
						// is skipped to avoid flicker.
						m.Result = IntPtr.Zero;
						break;
					
					default:
						base.WndProc (ref m);
						break;
				}
			}
			
			internal void PaintButtons(Graphics g)
			{
				Rectangle clientrect = new Rectangle(0, 0, m_Control.Width, m_Control.Height);
	
				// The pressed look comes from the global mouse state at paint time; whichever
				// button rectangle contains the cursor gets the lighter fill.
				bool MOUSE_LEFT_DOWN = (Control.MouseButtons == MouseButtons.Left);
				SolidBrush sb = new SolidBrush(SystemColors.Control);
				
				g.FillRectangle(sb, clientrect);
				
				// For a 20-pixel-high child, UpRect covers rows 0 to 9 and DownRect rows 11 to 19,
				// leaving row 10 as a gap between the two borders.
				Rectangle UpRect = new Rectangle(0, 0, clientrect.Width-1, clientrect.Height/2-1);
				Rectangle DownRect = new Rectangle(0, UpRect.Bottom+2, clientrect.Width-1, clientrect.Height/2-2);
				Point client = m_Control.PointToClient(Control.MousePosition);
				
				// Draw the selected/pushed button.
				// Left is clicked for up
				if (MOUSE_LEFT_DOWN)
				{
					sb.Color = SystemColors.ControlLightLight;
					if (UpRect.Contains(client))
						g.FillRectangle(sb, UpRect);
					else if (DownRect.Contains(client))
						g.FillRectangle(sb, DownRect);
				}

				// Draw the border
				g.DrawRectangle(SystemPens.ControlDarkDark, UpRect);
				g.DrawRectangle(SystemPens.ControlDarkDark, DownRect);
				
				// Create the font used for the buttons scrollbar characters
				Font fArrows = new Font("Marlett", m_Control.Font.SizeInPoints);
				
				// Adjust UpRect for the button arrow
				UpRect.Offset(1, 2);
				
				// Draw the 'Up' button
				g.DrawString("5", fArrows, SystemBrushes.ControlText, UpRect, m_Format);

				// Draw the 'Down' button
				DownRect.Offset(1, 0);
				g.DrawString("6", fArrows, SystemBrushes.ControlText, DownRect, m_Format);
				
				sb.Dispose();
				fArrows.Dispose();
			}
		}
		
		public NNumericUpDown()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
		}
		
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				default:
					base.WndProc (ref m);
					break;
			}
		}
					
		protected override void OnHandleCreated(System.EventArgs e)
		{
			base.OnHandleCreated (e);
		}

		/// <summary>
		/// Draws a two-pixel frame on the window DC, which includes the non-client area: a dark
		/// outer line and a window-coloured inner line.
		/// </summary>
		internal void DrawBorder()
		{
			Graphics g;
			Pen p = new Pen(Color.Empty);
			IntPtr hdc = NInterop.GetWindowDC(Handle);
			
			g = Graphics.FromHdc(hdc);
			
			// DrawRectangle covers width+1 by height+1 pixels, hence the -1.
			Rectangle clientrect = new Rectangle(0, 0, Width-1, Height-1);
			
			p.Color = SystemColors.ControlDarkDark;
			g.DrawRectangle(p, clientrect);
			
			clientrect.Inflate(-1, -1);
			p.Color = SystemColors.Window;
			g.DrawRectangle(p, clientrect);
			
			p.Dispose();
			g.Dispose();
			
			NInterop.ReleaseDC(this.Handle, hdc);
		}
		
		// The BorderStyle should always be Fixed3D as the NNumericUpDown 
		// control draws the border manually.  (You can't put a custom 
		// border on Fixed3D anyway!)
		public new BorderStyle BorderStyle 
		{
			get { return base.BorderStyle; }
			set
			{
				// BorderStyle must always be fixed 3D
				// otherwise we can't draw the border
				if (value != BorderStyle.Fixed3D)
					return;
				// Any style other than Fixed3D is dropped without an exception, and the current
				// style stays.
				base.BorderStyle = value;
			}
		}
	}
}
