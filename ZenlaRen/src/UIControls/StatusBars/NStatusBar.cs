/*
 * Owner-draws a status bar of four panels: a springing main text panel, a measurement-unit panel
 * sized to its contents, and Ctrl and Shift indicators. OnPaint walks the Panels collection left
 * to right, giving each panel a rectangle as wide as the panel and passing it to DrawPanel, which
 * frames the panel and renders its text. UpdatePanels fills the Ctrl and Shift panels from the
 * current keyboard state and returns at once while m_bSuspendUpdate is true.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.StatusBars
{
	[ToolboxItem(false)]
	public class NStatusBar : StatusBar
	{
		// Panels
		internal StatusBarPanel m_MainPanel;
		internal StatusBarPanel m_CtrlPanel;
		internal StatusBarPanel m_ShiftPanel;
		internal StatusBarPanel m_MeasureUnitPanel;
		
		/// Suspend updating of the panel text.
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool m_bSuspendUpdate;
		
		public NStatusBar()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			ShowPanels = true;
			SizingGrip = false;
			Font = new Font(FontFamily.GenericSansSerif, 8.0f);
			
			InitPanels();
		}
		
		internal void InitPanels()
		{
			m_MainPanel = new StatusBarPanel();
			m_MainPanel.Text = "Ready";
			m_MainPanel.ToolTipText = "Displays the bounds of the last selected node.";
			m_MainPanel.Alignment = HorizontalAlignment.Left;
			m_MainPanel.AutoSize = StatusBarPanelAutoSize.Spring;
			
			m_CtrlPanel = new StatusBarPanel();
			m_CtrlPanel.ToolTipText = "Shows if the Ctrl key is currently down.";
			m_CtrlPanel.BorderStyle = StatusBarPanelBorderStyle.Sunken;
			m_CtrlPanel.Alignment = HorizontalAlignment.Center;
			m_CtrlPanel.Width = 45;
			
			m_ShiftPanel = new StatusBarPanel();
			m_ShiftPanel.ToolTipText = "Shows if the Shift key is currently down.";
			m_ShiftPanel.Alignment = HorizontalAlignment.Center;
			m_ShiftPanel.Width = 45;
			
			// MeasureUnit panel
			m_MeasureUnitPanel = new StatusBarPanel();
			m_MeasureUnitPanel.ToolTipText = "Shows the current measurement unit.";
			m_MeasureUnitPanel.Alignment = HorizontalAlignment.Center;
			m_MeasureUnitPanel.AutoSize = StatusBarPanelAutoSize.Contents;
			
			// The order of adding sets the drawing order from the left: main, measurement unit,
			// Ctrl, Shift.
			Panels.Add(m_MainPanel);
			Panels.Add(m_MeasureUnitPanel);
			Panels.Add(m_CtrlPanel);
			Panels.Add(m_ShiftPanel);
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			int left = 0;
			Rectangle rect;
			foreach (StatusBarPanel panel in Panels)
			{
				// Each panel starts where the previous one ended; widths 300, 40, 45 and 45 give
				// left edges 0, 300, 340 and 385.
				rect = new Rectangle(left, 1, panel.Width, Height - 1);
				DrawPanel(e.Graphics, rect, panel);
				left += panel.Width;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Shrinks the cell by 1 pixel on each side horizontally and 2 vertically, fills it with
		/// the bar's back colour, outlines it, then draws the text vertically centred on one line,
		/// trimmed by character when too long.
		/// </summary>
		internal void DrawPanel(Graphics g, Rectangle r, StatusBarPanel p)
		{
			// Adjust for dock/align difference between panels and SB
			r.Inflate( -1, -2);
			
			// Draw the panel 
			g.FillRectangle(new SolidBrush(BackColor), r);
			g.DrawRectangle(SystemPens.ControlDark, r);
			
			// Setup the string format for rendering
			StringFormat format = new StringFormat();
			format.LineAlignment = StringAlignment.Center;
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.Character;
			
			switch (p.Alignment)
			{
				case HorizontalAlignment.Center: format.Alignment = StringAlignment.Center; break;
				case HorizontalAlignment.Left: format.Alignment = StringAlignment.Near; break;
				case HorizontalAlignment.Right: format.Alignment = StringAlignment.Far; break;
			}
			// Keeps the text 2 pixels clear of the outline on each side.
			r.Inflate(-2, 0);
			
			// Draw the string
			if (p == m_MainPanel)
			{
				string[] words = p.Text.Split(new char[]{' '});
				Size sz = g.MeasureString(p.Text, Font).ToSize();
				// Set during painting so the springing main panel never narrows below its text
				// plus 10 pixels.
				// Only a change is set: under Mono the setter repaints the bar at once, which
				// would call this again.
				if (p.MinWidth != sz.Width + 10)
					p.MinWidth = sz.Width + 10;
				
				// Draw each word separately
				Rectangle r1;
				int left = r.Left;
				// The main text is split on single spaces and drawn one word at a time, each in a
				// rectangle one pixel wider than its measured width, with the next word starting
				// at the previous word's measured width.
				foreach (string s in words)
				{
					sz = g.MeasureString(s, Font).ToSize();
					r1 = new Rectangle(left, r.Top, sz.Width + 1, r.Height);
					g.DrawString(s, Font, SystemBrushes.ControlText, r1, format);
					left += sz.Width;
				}
			}
			else
			{
				g.DrawString(p.Text, Font, SystemBrushes.ControlText, r, format);
			}
		}

		public virtual void UpdatePanels()
		{
			if (m_bSuspendUpdate) return;
			
			// The keys are read when the method is called, so the panels show the modifier state
			// as of the last call.
			bool shift = ((Control.ModifierKeys & Keys.Shift) != 0);
			bool ctrl = ((Control.ModifierKeys & Keys.Control) != 0);

			if (shift)
				m_ShiftPanel.Text = "SHIFT";
			else
				m_ShiftPanel.Text = "";

			if (ctrl)
				m_CtrlPanel.Text = "CTRL";
			else
				m_CtrlPanel.Text = "";
		}
		
		public StatusBarPanel MainPanel
		{
			get { return m_MainPanel; }
		}
		
		public StatusBarPanel CtrlPanel
		{
			get { return m_CtrlPanel; }
		}
		
		public StatusBarPanel ShiftPanel
		{
			get { return m_ShiftPanel; }
		}
	}
}
