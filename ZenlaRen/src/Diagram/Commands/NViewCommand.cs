/*
 * Builds the view-range commands: toggles for the rulers and status bar, the normal and page view
 * styles, zoom in and zoom out, a zoom factor combo, actual size, zoom to fit and zoom to
 * selection. Each command reads or writes the shared view object, whose Zoom is a percentage.
 * CanExecute stops zoom in and zoom out at 400 and 10. IsChecked reports the toggle and style
 * state that Execute flips. The command supplies the zoom combo and also updates its text from the
 * view, and m_bSuspendExecute guards those writes so that Execute is not run while they happen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.Commands
{
	[Serializable]
	internal class NViewCommand : ZenlaRenCommand
	{
		internal NViewCommand (NCommandType type) : base(type)
		{
			// Marks every instance as a view-range command.
			this.m_CommandRange = CommandRange.View;
		}

		public override bool IsChecked ()
		{
			// Without a view there is no state to report, so nothing is checked.
			if (this.m_View == null)
				return false;

			switch (m_CommandID)
			{
				case (int)CommandID.ID_VIEW_RULERS:
					return m_View.ShowRulers;

				case (int)CommandID.ID_VIEW_STATUS_BAR:
					return m_View.ShowStatusBar;

				case (int)CommandID.ID_VIEW_NORMAL:
					return m_View.ViewStyle == ViewStyle.Normal;

				case (int)CommandID.ID_VIEW_PAGE:
					return m_View.ViewStyle == ViewStyle.Page;
			}

			// The zoom commands are actions, not toggles, so they are never checked.
			return false;
		}

		public override bool CanExecute ()
		{
			if (!base.CanExecute ())
				return false;

			// Every view command needs a view; with none, all of them are disabled.
			if (this.m_View == null)
				return false;

			switch (m_CommandID)
			{
				case (int)CommandID.ID_ZOOM_IN:
					// Zoom in is blocked from 400 upward and zoom out from 10 downward; the combo,
					// zoom to fit and zoom to selection are not bound by these checks.
					return m_View.Zoom < 400;

				case (int)CommandID.ID_ZOOM_OUT:
					return m_View.Zoom > 10;

				case (int)CommandID.ID_ZOOM_TO_RECT:
					// Zoom to selection needs a document with at least one selected object of any
					// kind.
					return m_Document != null && m_Document.Selection.GetSelected(VisualObjectMask.All).Count > 0;

			}

			return true;
		}

		public override bool Execute (object param)
		{
			// The flag is set while this command writes the current zoom into the combo; any
			// execution in that time returns false and leaves the view alone.
			if (this.m_bSuspendExecute)
				return false;

			if (!CanExecute())
				return false;

			float f;

			switch (m_CommandID)
			{
				case (int)CommandID.ID_ZOOM_FACTOR:
				{
					// The param is cast to float and becomes the zoom; a null param does nothing
					// and skips the refresh.
					if (param == null)
						return false;
					m_View.Zoom = (float)param;
				}
					break;

				case (int)CommandID.ID_ZOOM_IN:
				{
					f = m_View.Zoom;
					// The step size grows with zoom: 10 below 100, 50 from 100 up to 200, and 100
					// from 200 up. So 90 goes to 100, 100 to 150, 150 to 200 and 200 to 300.
					if (f < 100)
						f = f + 10;
					else if (f >= 100 && f < 200)
						f = f + 50;
					else
						f = f + 100;

					m_View.Zoom = f;
				}
					break;

				case (int)CommandID.ID_ZOOM_OUT:
				{
					f = m_View.Zoom;
					// Mirrors zoom in, with each boundary value falling into the lower band: 300
					// goes to 200, 200 to 150, 150 to 100 and 100 to 90. Repeated steps therefore
					// retrace the same values.
					if (f <= 100)
						f = f - 10;
					else if (f > 100 && f <= 200)
						f = f - 50;
					else
						f = f - 100;

					m_View.Zoom = f;
				}
					break;

				case (int)CommandID.ID_ZOOM_ACTUAL:
					m_View.Zoom = 100;
					break;

				case (int)CommandID.ID_ZOOM_TO_FIT:
					ZoomToViewRect(m_Document.GetClientRect());
					break;

				case (int)CommandID.ID_ZOOM_TO_RECT:
					ZoomToViewRect(m_Document.Selection.GetViewSelectedRect(VisualObjectMask.All));
					break;

				case (int)CommandID.ID_VIEW_NORMAL:
					m_View.ViewStyle = ViewStyle.Normal;
					break;

				case (int)CommandID.ID_VIEW_PAGE:
					m_View.ViewStyle = ViewStyle.Page;
					break;

				case (int)CommandID.ID_VIEW_RULERS:
					// IsChecked reads the current flag, so this line flips it; the status bar
					// below works the same way.
					m_View.ShowRulers = !IsChecked();
					break;

				case (int)CommandID.ID_VIEW_STATUS_BAR:
					m_View.ShowStatusBar = !IsChecked();
					break;
			}

			m_Control.m_DiagramPanel.Refresh();
			OnCommandExecuted ();
			return true;

		}

		public override void UpdateControl(Control c)
		{
			if (c == null)
				return;

			switch (m_CommandID)
			{
				// Combo update
			case (int) CommandID.ID_ZOOM_FACTOR:
				{
					// Only the zoom factor combo is synced. While its list is dropped down, the
					// text is left alone so it does not override a choice the user is making.
					NComboBox  cb = c as NComboBox;
					if (cb.DroppedDown)
						return;
					// The text write is wrapped in the suspend flag that Execute checks first.
					this.m_bSuspendExecute = true;
					cb.Text = this.m_View.Zoom.ToString ();
					this.m_bSuspendExecute = false;
				}
				break;
		
			}
		}

		public override Control GetCommandControl ()
		{
			switch (m_CommandID)
			{
				case (int)CommandID.ID_ZOOM_FACTOR:
					// Only the zoom factor command supplies its own control; every other id
					// returns null.
					return GetZoomCombo();
			}
			return null;
		}

		//IMPLEMENTATION

		/// <summary>
		/// Sets the zoom so that a rectangle in view coordinates fills the visible area, within
		/// the range zoom in and zoom out keep (10 to 400), and scrolls its corner into view.
		/// </summary>
		internal void ZoomToViewRect(RectangleF rect)
		{
			// A rectangle with zero or negative width or height, such as an empty selection,
			// leaves zoom and scroll unchanged.
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			// The diagram panel takes the size of the document; its parent is the scrolling
			// viewport.
			Panel pnl = (Panel)m_DocumentManager.DiagramPanel.Parent;
			// The rect is in view coordinates at the old zoom, so the new zoom is the old one
			// times the smaller fit ratio. For example, an 800 by 600 viewport and a 400 by 200
			// rect at zoom 100 give ratios 2 and 3, so zoom becomes 200, which is inside the 10 to
			// 400 clamp.
			float fOldZoom = m_View.Zoom;
			float f = fOldZoom * Math.Min(pnl.ClientSize.Width / rect.Width, pnl.ClientSize.Height / rect.Height);
			f = Math.Max(10, Math.Min(400, f));
			m_View.Zoom = f;

			// The rect position is scaled by the same ratio as the zoom, so a corner at (50, 30)
			// becomes (100, 60) at ratio 2 and is scrolled to the top left.
			float fScale = f / fOldZoom;
			pnl.AutoScrollPosition = new Point((int)(rect.X * fScale), (int)(rect.Y * fScale));
		}

		internal NComboBox GetZoomCombo ()
		{
			NComboBox b = new NComboBox();
			b.Appearance = ControlAppearance.Normal;
			// With DropDownList the user can only pick one of the listed values, not type a zoom.
			b.DropDownStyle = ComboBoxStyle.DropDownList;
            b.DrawMode = DrawMode.OwnerDrawFixed;
			b.MouseSelect = true;
			b.Command = this;
			b.Width = 60;
			b.MaxDropDownItems = 14;

			b.SelectedIndexChanged += new EventHandler (ZoomCombo_SelectedIndexChanged);

			// The entries are boxed floats, so they match the float cast in Execute and compare
			// equal to the view's float Zoom when selected below.
			b.Items.AddRange (new object[] {(float)10, (float)20, (float)30, 
											   (float)40, (float)50, (float)60, 
											   (float)70, (float)80, (float)90, 
											   (float)100, (float)150, (float)200,
											   (float)300, (float)400});

			// Selecting the current zoom runs under the suspend flag, so the selection does not
			// execute the command.
			if (this.m_View != null)
			{
				this.m_bSuspendExecute = true;
				b.SelectedItem = this.m_View.Zoom;
				this.m_bSuspendExecute = false;
			}

			return b;
		}


		// GENERATE

		internal static ArrayList GetViewCommands ()
		{
			// Builds the view commands in toolbar order. The rulers, status bar and both view
			// styles are check commands, and the zoom factor is a control-notify command with no
			// image or shortcut.
			ArrayList res = new ArrayList();

			NViewCommand c;
			NShortcut s;

			// rulers
			c = new NViewCommand(NCommandType.Check);
			c.ImageIndex = 1;
			c.Description = "Show Rulers";
			c.ID = (int)CommandID.ID_VIEW_RULERS;
			s = new NShortcut (Keys.R, Keys.Alt);
			c.Shortcut = s;
			res.Add (c);

			// status bar
			c = new NViewCommand(NCommandType.Check);
			c.ImageIndex = 4;
			c.Description = "Show StatusBar";
			c.ID = (int)CommandID.ID_VIEW_STATUS_BAR;
			s = new NShortcut (Keys.S, Keys.Alt);
			c.Shortcut = s;
			res.Add (c);

			// normal
			c = new NViewCommand(NCommandType.Check);
			c.ImageIndex = 6;
			c.Description = "View Style - Normal";
			c.ID = (int)CommandID.ID_VIEW_NORMAL;
			res.Add (c);

			// Page
			c = new NViewCommand(NCommandType.Check);
			c.ImageIndex = 5;
			c.Description = "View Style - Page";
			c.ID = (int)CommandID.ID_VIEW_PAGE;
			res.Add (c);

			// Zoom In
			c = new NViewCommand(NCommandType.None);
			c.Description = "Zoom In";
			c.ImageIndex = 2;
			c.ID = (int)CommandID.ID_ZOOM_IN;
			s = new NShortcut (Keys.Add, Keys.None);
			c.Shortcut = s;
			res.Add (c);

			// Zoom Out
			c = new NViewCommand(NCommandType.None);
			c.Description = "Zoom Out";
			c.ImageIndex = 3;
			c.ID = (int)CommandID.ID_ZOOM_OUT;
			s = new NShortcut (Keys.Subtract, Keys.None);
			c.Shortcut = s;
			res.Add (c);

			// Zoom factor
			c = new NViewCommand (NCommandType.ControlNotify);
			c.Description = "Select Zoom Factor";
			c.ID = (int)CommandID.ID_ZOOM_FACTOR;
			res.Add (c);

			// Zoom 100%
			c = new NViewCommand(NCommandType.None);
			c.Description = "Zoom 100%";
			c.ImageIndex = 7;
			c.ID = (int)CommandID.ID_ZOOM_ACTUAL;
			s = new NShortcut (Keys.D0, Keys.Control);
			c.Shortcut = s;
			res.Add (c);

			// Zoom to fit
			c = new NViewCommand(NCommandType.None);
			c.Description = "Zoom To Fit";
			c.ImageIndex = 8;
			c.ID = (int)CommandID.ID_ZOOM_TO_FIT;
			s = new NShortcut (Keys.F, Keys.Control | Keys.Shift);
			c.Shortcut = s;
			res.Add (c);

			// Zoom to the selection
			c = new NViewCommand(NCommandType.None);
			c.Description = "Zoom To Selection";
			c.ImageIndex = 9;
			c.ID = (int)CommandID.ID_ZOOM_TO_RECT;
			s = new NShortcut (Keys.R, Keys.Control | Keys.Shift);
			c.Shortcut = s;
			res.Add (c);


			return res;
		}

		/// <summary>
		/// Returns keyboard focus to the diagram panel after a zoom is picked; nothing happens when
		/// there is no document manager.
		/// </summary>
		private void ZoomCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// refocus the document
			if (m_DocumentManager != null)
				m_DocumentManager.DiagramPanel.Focus();
		}


	}
}
