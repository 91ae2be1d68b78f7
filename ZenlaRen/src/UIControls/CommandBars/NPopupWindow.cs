/*
 * Shows a borderless popup listing NPopupItem entries, sizes itself around them, places itself
 * next to a caller rectangle, and closes when the user clicks elsewhere. ShowPopupWindow raises
 * WindowPopup and shows the window without activating it. It then runs SetPopupBounds (RecalcSize,
 * then RecalcLocation), stores the caller bounds and owner, and hooks the owner's top-level window
 * through NHooker. Mouse moves track m_SelectedItem and the status bar text, and a mouse-up hides
 * the popup before dispatching the click. HidePopupWindow reads m_Owner, which only
 * ShowPopupWindow sets, so a popup must be shown before it can be hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.StatusBars;

namespace ZenlaRen.UIControls.CommandBars
{
	[ToolboxItem(false)]
	[Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NPopupWindow : ScrollableControl
	{
		public event EventHandler MenuItemClicked;
		public event EventHandler ButtonItemClicked;
		public event EventHandler WindowPopup;
		public event EventHandler WindowHide;
		/// <summary>
		/// Margin kept free for the shadow: RecalcLocation uses it when shifting left and when
		/// testing the bottom edge.
		/// </summary>
		internal int m_iShadowOffset;
		[NonSerialized()]
		internal NPopupWindowShadow m_Shadow;
		[NonSerialized()]
		internal NHooker m_Hooker;
		[NonSerialized()]
		internal Control m_Owner;
		internal bool m_bHasShadow;
		/// <summary>
		/// True on OS major version 5 or later, and only then does OnPaint draw the border and the
		/// joining line.
		/// </summary>
		internal bool m_bCanHaveShadow;
		[NonSerialized()]
		internal Rectangle m_CallerBounds;
		internal NMenuItemCollection m_arrMenuItems;
		[NonSerialized()]
		internal NPopupItem m_SelectedItem;
		[NonSerialized()]
		internal NPopupItem m_Button;
		internal bool m_bHasButton;
		internal NCommand m_Command;
		[NonSerialized()]
		internal NStatusBar m_StatusBar;

		public NPopupWindow()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			BackColor = SystemColors.Window;
			Version osVersion = Environment.OSVersion.Version;
			m_bCanHaveShadow = osVersion.Major >= 5;
			m_bHasShadow = m_bCanHaveShadow;
			m_iShadowOffset = 4;
			m_Hooker = new NHooker(this);

			m_arrMenuItems = new NMenuItemCollection(this);
			m_Button = new NPopupItem();
			m_Button.m_Alignment = StringAlignment.Center;
			m_bHasButton = false;

			Visible = false;
			m_Shadow = null;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Horizontal position of the caller's left edge inside the popup, plus one. For
			// example, caller Left 100 and popup Left 100 give iX = 1.
			int iX = 1 + Math.Abs(m_CallerBounds.Left - Bounds.Left);
			int iCorrection = 3;
			// The line is shortened by 3, or by 4 when the popup is narrower than the caller. With
			// iX = 1 and a caller width of 60, it runs from x = 1 to x = 58.
			if(Width < m_CallerBounds.Width)
				iCorrection ++;
			Color LineColor;
			if(m_Owner != null)
				LineColor = m_Owner.BackColor;
			else
				LineColor = BackColor;

			if(m_bCanHaveShadow)
			{
				g.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1);

				// Paints over the border edge that touches the caller in the owner's background
				// colour, so the popup looks joined to it. That is the top edge when the popup
				// opens below the caller, and the bottom edge otherwise.
				if(m_CallerBounds.Bottom < Bounds.Bottom)
					g.DrawLine(new Pen(LineColor), iX, 0, iX + m_CallerBounds.Width - iCorrection, 0);
				else
					g.DrawLine(new Pen(LineColor), iX, Height - 1, iX + m_CallerBounds.Width - iCorrection, Height - 1);
			
			}
			foreach(NPopupItem pi in m_arrMenuItems)
				pi.Paint(g);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams Param = new CreateParams();
				// An empty caption, not null: Mono's window creation sets the window text from it.
				Param.Caption = String.Empty;
				// With no parent the window is top-level, so Location and Bounds are in screen
				// coordinates.
				Param.Parent = new IntPtr(0);
				Param.Style = unchecked((int)0x80000000); // WS_POPUP
				Param.ExStyle = 0x00000008 | 0x00000080; // WS_EX_TOPMOST | WS_EX_TOOLWINDOW
				return Param;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if(m_SelectedItem != null)
			{
				Invalidate(m_SelectedItem.Bounds);
				m_SelectedItem = null;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// MousePosition is in screen coordinates, so this compares it against the top-level
			// Bounds. The item lookup then uses client coordinates.
			if(Bounds.Contains(MousePosition))
			{
				NPopupItem pi = GetItemFromPoint(new Point(e.X, e.Y));
				if(pi == null)
					return;
				// The popup hides first, so click handlers and commands run with the popup closed
				// and the status bar restored.
				HidePopupWindow();
				OnItemClicked(pi);
			}
		}
		 
		protected override void OnMouseMove(MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			NPopupItem pi = GetItemFromPoint(pt);
			if(pi != null)
			{
				// Both the old and the new item are invalidated, so the old highlight is repainted
				// away.
				if(m_SelectedItem != null)
					Invalidate(m_SelectedItem.Bounds);

				m_SelectedItem = pi;
				Invalidate(pi.Bounds);

				if(m_StatusBar != null)
				{
					m_StatusBar.Panels[0].Text = pi.Description;
				}
			}
			else
			{
				if(m_SelectedItem != null)
				{
					// The bounds are saved before the field is cleared, so the old item's area can
					// still be repainted.
					Rectangle iFinal = m_SelectedItem.Bounds;
					m_SelectedItem = null;
					Invalidate(iFinal);
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			bool bResult;
			switch(m.Msg)
			{
				// A visible popup closes when application activation changes. In both branches the
				// message is never passed to base.WndProc.
				case 0x1C: // WM_ACTIVATEAPP
					bResult = Visible;
					if(bResult)
					{
						HidePopupWindow();
						return;
					}
					break;
				case 0x21: // WM_MOUSEACTIVATE
					// Clicking the popup does not take activation away from the owner's window.
					m.Result = new IntPtr(3); // MA_NOACTIVATE
					return;
				default:
					base.WndProc(ref m);
					return;		
			}
        
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		public virtual void ShowPopupWindow(Rectangle bounds, Control owner)
		{
			OnWindowPopup();
			// The window is shown before it is sized and positioned, so it never takes focus from
			// the owner.
			NInterop.ShowWindow(Handle, 4); // SW_SHOWNOACTIVATE
			SetPopupBounds(bounds);

			// Status bar updates stay suspended while the popup is open. HidePopupWindow lifts the
			// suspension.
			if(m_StatusBar != null)
				m_StatusBar.m_bSuspendUpdate = true;

			m_CallerBounds = bounds;
			m_Owner = owner;
			// The hook is attached only when the top-level handle differs, so the same window is
			// not subclassed again. The owner must have a top-level control.
			if(m_Hooker.Handle != owner.TopLevelControl.Handle)
				m_Hooker.AssignHandle(owner.TopLevelControl.Handle);
		}

		public virtual void HidePopupWindow()
		{
			// Repeated calls, such as one from NHooker and one from a click, do nothing after the
			// first.
			if(!Visible)
				return;
			if(m_Shadow != null)
				m_Shadow.Dispose();
			SetTopMost(false);
			m_SelectedItem = null;
			Hide();
			// Forces the owner's window to repaint the area the popup covered.
			m_Owner.TopLevelControl.Update();

			if(m_StatusBar != null)
			{
				m_StatusBar.Panels[0].Text = "Ready";
				m_StatusBar.m_bSuspendUpdate = false;
			}
            
			if(WindowHide != null)
				WindowHide(this, new EventArgs());
		}

		internal void SetTopMost(bool topMost)
		{
			if(topMost)
				CreateParams.ExStyle |= 0x00000008; // WS_EX_TOPMOST
			else
				CreateParams.ExStyle = 0x00000080; // WS_EX_TOOLWINDOW
			RecreateHandle();
		}

		internal void SetPopupBounds(Rectangle bounds)
		{
			// The size is computed first because RecalcLocation needs it to decide whether to flip
			// or shift.
			Size iSize = RecalcSize();
			RecalcLocation(bounds, iSize);
			Size = new Size(iSize.Width, iSize.Height);
		}

		internal void RecalcLocation(Rectangle bounds, Size sz)
		{
			Rectangle bScreen = Screen.PrimaryScreen.WorkingArea;
			int iX = bounds.Left;
			// By default the popup is left-aligned under the caller and overlaps the caller's
			// bottom pixel. Only the primary screen's working area is checked.
			int iY = bounds.Bottom - 1;
			int iRight = bounds.Left + sz.Width;
			int iBottom = bounds.Bottom - 1 + sz.Height;

			// check vis-a-vis right
			if(iRight > bScreen.Right)
			{
				// If the caller reaches the screen's right edge, the popup is right-aligned to the
				// caller. Otherwise it shifts left by the overflow plus the shadow offset. For
				// example, with screen right 1024, caller 900–980 and width 200: iRight is 1100,
				// so iX = 900 − 76 − 4 = 820.
				if(bounds.Right >= bScreen.Right)
					iX = bounds.Right - sz.Width;
				else
					iX = (bounds.Left - (iRight - bScreen.Right)) - m_iShadowOffset;
			}

			// check vis-a-vis bottom
			if((iBottom + m_iShadowOffset) > bScreen.Bottom) 
				iY = bounds.Top + 1 - sz.Height;
			
			Location = new Point(iX, iY);
		}

		protected virtual Size RecalcSize()
		{
			int iHeight = 0;
			int iWidth = 0;
			int iPos = 0;

			// The button is removed so it is not measured as a menu item, then re-added at the end
			// when enabled.
			if(m_arrMenuItems.IndexOf(m_Button) != -1)
				m_arrMenuItems.Remove(m_Button);

			// Items already carry their Bounds. An item with m_bBreak starts a new column, and the
			// previous column (iPos..iIndex−1) is widened to its widest item, plus one pixel. An
			// item whose Bottom+2 passes the running height extends it. A single item of 80×18
			// gives 84×22 here and a returned size of 88×22.
			foreach(NPopupItem pi in m_arrMenuItems)
			{
				int iIndex = m_arrMenuItems.IndexOf(pi);
				if(iIndex == 0)
				{
					iHeight = pi.Bounds.Height + 4;
					if(m_arrMenuItems.Count == 1)
						iWidth = pi.Bounds.Width + 4;
				}
				else 
				{
					if(pi.m_bBreak)
					{
						iWidth += AdjustColumnWidth(iIndex - 1, iPos) + 1;
						if(iIndex == m_arrMenuItems.Count - 1)
							iWidth += pi.Bounds.Width + 1;
						iPos = iIndex;
					}
					else
					{	
						if(pi.Bounds.Bottom + 2 > iHeight)
							iHeight += (pi.Bounds.Height + 1);
						if(iIndex == m_arrMenuItems.Count - 1)
							iWidth += AdjustColumnWidth(iIndex, iPos);
					}		
				}
			}

			if(m_bHasButton) 
			{
				m_arrMenuItems.Add(m_Button);
				int iButtonHeight = SystemInformation.MenuHeight + 2;
				// The button spans the full content width below the items, and its height plus
				// three pixels is added.
				m_Button.SetBounds(new Rectangle(2, iHeight + 1, iWidth, iButtonHeight));
				iHeight += m_Button.Bounds.Height + 3;
			}

			int iMinWidth = 20;			
			int iMinHeight = 20;

			int iFinalWidth = Math.Max(iWidth, iMinWidth);
			int iFinalHeight = Math.Max(iHeight, iMinHeight);

			return new Size(iFinalWidth + 4, iFinalHeight);
		}

		/// <summary>
		/// Walks from index down to end inclusive twice: the first pass finds the widest item, the
		/// second sets every item to that width. Widths 50, 70 and 60 all become 70, and 70 is
		/// returned. If end is greater than index, it returns 0 and changes nothing.
		/// </summary>
		internal int AdjustColumnWidth(int index, int end)
		{
			int iMax = 0;
			for(int i = index; i >= end; i--)
			{
				NPopupItem pi = m_arrMenuItems[i];
				iMax = Math.Max(iMax, pi.Bounds.Width);
			}
			for(int i = index; i >= end; i--)
			{
				m_arrMenuItems[i].Width = iMax;
			}
			return iMax;
		}

		/// <summary>
		/// Returns the first item, in collection order, whose bounds contain the client point, or
		/// null if none does. The button is appended last, so it is tested last.
		/// </summary>
		internal NPopupItem GetItemFromPoint(Point pt)
		{
			foreach(NPopupItem pi in m_arrMenuItems)
			{
				if(pi.Bounds.Contains(pt))
					return pi;
			}
			return null;
		}

		protected void OnItemClicked(NPopupItem item)
		{
			// Disabled items are ignored. The button is recognised by matching bounds, and a menu
			// item runs its command before MenuItemClicked is raised.
			if(item.m_bEnabled)
			{
				if(item.Bounds == m_Button.Bounds)
				{
					if(ButtonItemClicked != null)
						ButtonItemClicked(m_Button, new EventArgs());
				}
				else
				{
					if(item.m_Command != null)
						item.m_Command.Execute(item.m_Param);
					if(MenuItemClicked != null)
						MenuItemClicked(item, new EventArgs());
				}
			}
		}

		protected virtual void OnWindowPopup()
		{
			if(WindowPopup != null)
				WindowPopup(this, new EventArgs());
		}

		internal bool RedirectMessage(IntPtr handle, ref Message m)
		{
			return ReflectMessage(handle, ref m);
		}

		public	NCommand	Command
		{
			get				{ return m_Command; }
			set				{ m_Command = value;}
		}

		public NPopupItem SelectedItem
		{
			get				{ return m_SelectedItem; }
		}

		public	NMenuItemCollection MenuItems
		{
			get				{ return m_arrMenuItems; }
		}

		public	bool				HasButton
		{
			get				{ return m_bHasButton; }
			set				{ m_bHasButton = value;}
		}

		public	bool HasShadow
		{
			get				{ return m_bHasShadow; }
			set				{ m_bHasShadow = value; }
		}

		public NPopupItem Button
		{
			get				{ return m_Button; }
		}

		public	NStatusBar	StatusBar
		{
			get				{ return m_StatusBar; }
			set				{ m_StatusBar = value; }
		}

		/// <summary>
		/// Subclasses the owner's top-level window from ShowPopupWindow, so clicks outside the
		/// popup can close it. While the popup is hidden, messages pass straight through.
		/// </summary>
		internal class NHooker : NativeWindow
		{
			internal	NPopupWindow				m_Window;
		
			internal NHooker(NPopupWindow window)
			{
				m_Window = window;
			}

			protected override void WndProc(ref Message m)
			{
				if(!m_Window.Visible)
				{
					base.WndProc(ref m);
					return;
				}
			
				switch(m.Msg)
				{
					// The hook is released when the owner window is destroyed, then the message is
					// forwarded.
					case 0x02: // WM_DESTROY
						ReleaseHandle();
						base.WndProc(ref m);
						break;
					default:
						// WM_MOUSEACTIVATE, WM_NCLBUTTONDOWN, WM_NCLBUTTONUP, WM_NCRBUTTONDOWN,
						// WM_NCRBUTTONUP, WM_LBUTTONDOWN, WM_RBUTTONDOWN
						if(m.Msg == 0x21 || m.Msg == 0xA1 || m.Msg == 0xA2 ||
							m.Msg == 0xA4 || m.Msg == 0xA5 ||
							m.Msg == 0x201 || m.Msg == 0x204)
						{
							Rectangle rcCaller = m_Window.m_CallerBounds;
							// A click over the caller passes through untouched and leaves the
							// popup open.
							if(rcCaller.Contains(Control.MousePosition))
							{
								base.WndProc(ref m);
								return;
							}
							// Any other click hides the popup. The message is still forwarded
							// below, so the click also reaches the owner.
							if(m_Window.Visible)
								m_Window.HidePopupWindow();
						}
						base.WndProc(ref m);
						break;
				}
			}
		}
	}
}
