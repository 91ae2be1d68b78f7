using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.UIControls.CommandBars
{
	#region CommandBarRow

	/// <summary>
	/// A horizontal strip of toolbars inside a command bar; only NToolBar children are kept, so the
	/// casts in the layout and visibility loops rely on that.
	/// </summary>
	[Serializable]
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NCommandBarRow : Control
	{
		public NCommandBarRow()
		{
			Dock = DockStyle.Top;
			m_Layout = RowLayout.Horizontal;
		}

		#region dragging

		[NonSerialized]internal Point m_StartDragPos;

		// This method calculates where the toolbar should be
		internal Point GetNewLocation(NToolBar tb, Point ptTo)
		{
			int index = Controls.IndexOf(tb);
			// A bar wider than the row that sits first cannot be dragged within it; Point.Empty
			// means "do not move".
			if (tb.Width > Width && index == 0)
				return Point.Empty;
	
			// m_StartDragPos is the grip offset inside the bar captured on mouse down, so
			// subtracting it keeps the same spot under the cursor.
			int xOffset = ptTo.X - tb.Left - m_StartDragPos.X;
			int yOffset = ptTo.Y - tb.Top - m_StartDragPos.Y;
			int x = tb.Left + xOffset;
			int y = tb.Top + yOffset;
			// If the cursor left this row the bar has been reparented, and this row must not place
			// it.
			if (SetHorizontalNewParent(tb))
				return Point.Empty;
			// these checks keep the bar inside the row
			if (x < Left)
				x = Left;
			else if (x + tb.Width > Right)
				x = Right - tb.Width;
			// The top is clamped to the vertically centred position, so a bar never rises above
			// centre; e.g. row 30, bar 22 gives a minimum y of 4.
			if (y < (Height - tb.Height) / 2)
				y = (Height - tb.Height) / 2;
			else if (y + tb.Height > Height - 2)
				y = Height - 2 - tb.Height;

			Point pt = new Point(x, y);
			// When the bar would overlap a neighbour, it snaps to the nearest gripper edge in the
			// drag direction.
			if (tb.CanAcceptLocation(pt))
				return pt;
			else 
			{
				// compare the current x against the desired x to see which 
				//direction we are moving in
				if (x < tb.Location.X)
				{
					// we are moving to the left, so we want to use part of the tb that 
					// is closer to the left - so we set the left
					// of the point to the left gripper 
					pt.X = tb.GetCorrectLeftPosition(x);
					return pt;
				}
				else if (x > tb.Location.X)
				{
					// here we go to the right - the same as above
					// except we use the right gripper
					pt.X = tb.GetCorrectRightPosition(x);
					return pt;
				}
				else
				{
					// int e.g. in the case where we have overlapping toolbars, the toolbar can't move in
					// any direction, so the x val is equal to the tb x val, in which case we don't want to move
					return Point.Empty;
				}
			}	
		}

		// Moves the toolbar to a new location
		internal void MoveToolBar(NToolBar toolBar, Point ptTo)
		{
			Point pt = GetNewLocation(toolBar, ptTo);
			Point OldLocation = toolBar.Location;
			
			// if we are about to move the bar, because of the way rows work, we need to recalculate row positions after each operation.
			if (toolBar.Location != pt && pt != Point.Empty) 
			{
				toolBar.Location = pt;
				
				// The swap check depends on the new location, so the index is adjusted only after
				// assigning it.
				if (toolBar.Location.X < OldLocation.X)
					AdjustToolBarIndex(toolBar, true);
				else
					AdjustToolBarIndex(toolBar, false);
			}
		}

		// Sets the correct parent for the toolbar
		internal bool SetHorizontalNewParent(NToolBar tb)
		{
			
			// Uses the live cursor rather than the drag point, so a drop onto another row is
			// decided by where the mouse is.
			Point ptStrip = Parent.PointToClient(Control.MousePosition);

			foreach (Control myControl in Parent.Controls)
			{
				if (myControl != this && myControl.Visible)
				{
					if (myControl.Bounds.Contains(ptStrip))
					{
						myControl.Controls.Add(tb);
						return true;
					}
				}
			}


			// Dragging above or below the command bar opens a new row, unless this bar is the only
			// visible one here, which would just empty this row.
			if (ptStrip.Y > Parent.Height || ptStrip.Y < 0)
			{
				if (!HasOneVisibleToolBar())
				{
					// A hidden row is reused before a new one is made; z-order sets whether it
					// docks at the top or bottom.
					Control control = GetFirstInvisible();
					if (control != null)
					{
						// bring the row to the front or back
						if (ptStrip.Y > Parent.Height)
							control.BringToFront();
						else if (ptStrip.Y < 0)
							control.SendToBack();

						// move the bar to the row
						control.Controls.Add(tb);
						return true;
					}
					else
					{
						NCommandBarRow cbr = new NCommandBarRow();
						cbr.Controls.Add(tb);
						Parent.Controls.Add(cbr);
						if (ptStrip.Y < 0)
							cbr.SendToBack();
						else if (ptStrip.Y > Height)
							cbr.BringToFront();

						return true;
					}
				}
			}
			return false;
		}

		// sometimes there are hidden (invisible) rows.
		// We return the first one of those to put our toolbar into.
		internal NCommandBarRow GetFirstInvisible()
		{
			// Returns null when the first hidden sibling is not a row, even if a later one is.
			foreach (Control control in Parent.Controls)
			{
				if (control != this && control.Visible == false)
					return control as NCommandBarRow;
			}
			return null;
		}

		#endregion dragging
		
		#region Repositioning

		// The row offers horizontal and vertical layout.  This method makes sure toolbars are laid out 
		// relative to each other appropriately
		public void RepositionBars()
		{
			// Only horizontal layout positions bars; other layouts leave them where they are.
			RowLayout layout = m_Layout;
			switch (layout)
			{
				case RowLayout.Horizontal:

					int xPos = 0;
					int height = 0;

					for (int i = 0; i < Controls.Count; i++)
					{
						NToolBar cur = (NToolBar)Controls[i];
						if (i != 0)
						{
							NToolBar prev = (NToolBar)Controls[i - 1];
							
							// if the toolbar is visible
							if (prev.Visible)
								xPos = prev.Right + 2;
							else // the toolbar is not visible
								xPos = prev.Left;
						}
						height = Math.Max(height, cur.Height);
						// Centring uses the tallest height seen so far, so earlier bars are not
						// re-centred for a taller later one.
						cur.Location = new Point(xPos, (height + 4 - cur.Height) / 2);
					}
					// Row height is the tallest bar plus a 2-pixel margin top and bottom.
					Height = height + 4;
					break;

                default:
                    break;
			}
		}
		#endregion repositioning

		#region visibility checks

		public bool HasVisibleToolBars()
		{
			foreach (NToolBar tb in Controls) 
				if (tb.Visible) 
					return true;
			
			return false;
		}
		
		// this method checks whether exactly one toolbar is visible on a given row.  
		public bool HasOneVisibleToolBar (){
			// Zero or two or more visible bars both give false.
			int count = 0;
			foreach (NToolBar tb in Controls)
				if (tb.Visible)
					count++;
			
			return count == 1;
		}

		#endregion visibility checks

		#region Toolbar Index

		// Changes the index to the left or right of the control.  This happens quite often when manually dragging
		// toolbar around
		internal void AdjustToolBarIndex(NToolBar tb, bool leftDrag)
		{
			// Bars are swapped only once the dragged bar has fully passed the neighbour plus the
			// 2-pixel gap, so order matches the final x order.
			if (Controls.Count == 1)
				return;
			int index = Controls.IndexOf(tb);
			if (leftDrag)
			{
				if (index == 0) 
					return;
				Control prev = Controls[index - 1];
				if (prev.Left > tb.Right + 2)
				{
					// Both indexes are set so that the neighbour really lands in the vacated slot.
					Controls.SetChildIndex(tb, index - 1);
					Controls.SetChildIndex(prev, index);
					RepositionBars();
				}
			}
			else
			{
				if (index == Controls.Count - 1) 
					return;
				Control next = Controls[index + 1];
				if (next.Right + 2 < tb.Left)
				{
					Controls.SetChildIndex(tb, index + 1);
					Controls.SetChildIndex(next, index);
					RepositionBars();
				}
			}
		}
		#endregion toolbar index
		
		#region Property

		internal RowLayout m_Layout;
		[DefaultValue(RowLayout.Horizontal)]
		public RowLayout RowLayout
		{
			get
			{
				return m_Layout;
			}
			set
			{
				if (m_Layout == value)
					return;

				m_Layout = value;
			}
		}
		#endregion

		#region Events

		// remove and add methods
		private void ToolBarMouseDown(object sender, MouseEventArgs e)
		{
			// Only a press in the gripper starts a drag; presses elsewhere leave the old start
			// point.
			if ((sender as NToolBar).m_bMouseInGripper)
				m_StartDragPos = new Point(e.X, e.Y);
		}
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if (e.Control is NToolBar)
			{
				// Adding a bar shows the row again, since the row hides itself once it has no
				// visible bars.
				if (!Visible)
					Visible = true;

				RepositionBars();
				e.Control.MouseDown += new MouseEventHandler(ToolBarMouseDown);
				base.OnControlAdded (e);
			}
			else
			{
				// Any control other than a toolbar is rejected straight away.
				Controls.Remove(e.Control);
			}
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Detaching here matches the attach in OnControlAdded, so a bar moved to another row
			// answers only to that row.
			e.Control.MouseDown -= new MouseEventHandler(ToolBarMouseDown);
			if (!HasVisibleToolBars())
				Visible = false;
			base.OnControlRemoved(e);
		}
		#endregion events
		
		#region Overrides

		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged (e);
			// The parent is assumed to be an NCommandBar; its height follows the rows that are
			// visible.
			if(Parent != null)
			{
				((NCommandBar)Parent).UpdateHeight();
				RepositionBars();
			}
		}

		public override string ToString()
		{
			if(Parent != null)
				return "Row " + Parent.Controls.IndexOf(this);

			return base.ToString();
		}
		#endregion Overrides
	}
	#endregion CommandBarRow
}
