/*
 * A focusable, double-buffered UserControl that lays out a list of NBandItem cells in a grid,
 * paints them, and moves their tracking and selection state in response to the mouse and keyboard.
 * RearrangePanels gives each item its Position under one of three layout strategies and records
 * the row and column counts that arrow-key navigation later uses to map an index to a row and
 * column and back. Input handlers change ItemState, which marks items dirty. SmartInvalidate then
 * invalidates just those items, and OnPaint draws each one that meets the clip. Selection changes
 * raise SelectedItemChanged, and every re-layout raises LayoutChanged.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.PanelBar
{
	
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NBandItemSelector : System.Windows.Forms.UserControl
	{
		#region Members
		/// <summary>
		/// List order is display order, and an index here is the same index used by
		/// SelectedPanelIndex and by the row/column mapping.
		/// </summary>
		internal ArrayList m_arrPanels = null;

		/// <summary>
		/// Every cell has this size, and OnPaint's off-screen bitmap has it too.
		/// </summary>
		protected Size  m_panelSize;
		/// <summary>
		/// Width is the gap to the left of each cell and Height the gap above each row, including
		/// before the first cell and first row.
		/// </summary>
		protected Size  m_panelDistance;
		
		protected LayoutStrategy m_nLayoutStrategy = LayoutStrategy.HorizontalOverflow;
		/// <summary>
		/// AcceptEnterKey and AcceptDeleteButton gate the Return and Delete branches of
		/// ProcessDialogKey.
		/// </summary>
		protected bool m_bAcceptEnterKey = false;
		/// <summary>
		/// When true, SmartInvalidate does nothing, so callers can change many states before one
		/// repaint.
		/// </summary>
		protected bool m_bLockInvalidate = false;
		protected int m_nMaxRowCount = 30;
		/// <summary>
		/// Caps the number of cells per row, but only in the HorizontalMaxCol layout.
		/// </summary>
		protected int m_nMaxColCount = 30;
		protected bool m_bRespondToKeyboardEvents = true;
		protected bool m_bRespondToMouseEvents = true;
		protected bool m_bAllowMultipleSelection = false;
		/// <summary>
		/// Set by the layout methods. In the horizontal layouts m_nRowCount counts row breaks,
		/// which makes it the zero-based index of the last row. In the vertical layout it counts
		/// items, and m_nColCount is 1.
		/// </summary>
		protected int m_nRowCount = 0;
		protected int m_nColCount = 0;
		protected bool m_bAcceptDeleteButton = false;

		#region Events
		public event EventHandler	SelectedItemChanged;
		public event EventHandler   LayoutChanged;
		#endregion Events

		/// <summary>
		/// Shows the Text of the item under the mouse, with an automatic delay of 300 ms.
		/// </summary>
		internal ToolTip		m_ToolTip;

		/// <summary>
		/// Location captured in OnEnter and read back in OnGotFocus.
		/// </summary>
		protected Point	m_LocationBeforeFocus;
		#endregion

		#region contructor
		public NBandItemSelector()
		{
			Init(new Size(10, 10), new Size(1, 1), LayoutStrategy.HorizontalOverflow);
		}
		public NBandItemSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy)
		{
			Init(panelSize, panelDistance, layoutStrategy);
		}

		protected void Init(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy)
		{
			this.Dock = DockStyle.Fill;
			// UserPaint, AllPaintingInWmPaint and DoubleBuffer make OnPaint draw everything
			// off-screen. Selectable and TabStop let the control take focus and so receive
			// ProcessDialogKey.
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.TabStop = true;

			m_ToolTip = new ToolTip();
			m_ToolTip.AutomaticDelay = 300;
			m_bRespondToMouseEvents = true;
			m_bRespondToKeyboardEvents = true;

			m_panelSize = panelSize;
			m_panelDistance = panelDistance;

			m_arrPanels = new ArrayList();
			m_nMaxRowCount = 30;
			m_nMaxColCount = 30;

			m_bAcceptEnterKey = false;
			m_bLockInvalidate = false;
			m_bAcceptDeleteButton = false;
			m_bAllowMultipleSelection = false;
			m_nRowCount = 0;
			m_nColCount = 0;

			m_nLayoutStrategy = layoutStrategy;
		}
		#endregion

		#region public properties
		public bool AllowMultipleSelection
		{
			get { return m_bAllowMultipleSelection; }
			set { m_bAllowMultipleSelection = value; }
		}

		public bool RespondToKeyboardEvents
		{
			get { return m_bRespondToKeyboardEvents; }
			set { m_bRespondToKeyboardEvents = value; }
		}

		public bool RespondToMouseEvents
		{
			get { return m_bRespondToMouseEvents; }
			set { m_bRespondToMouseEvents = value; }
		}

		public bool AcceptDeleteButton
		{
			get {return m_bAcceptDeleteButton;}
			set {m_bAcceptDeleteButton = value;}
		}

		
		public ArrayList Panels
		{
			get{return m_arrPanels;}
		}

		public bool LockInvalidate
		{
			get { return m_bLockInvalidate; }
			set { m_bLockInvalidate = value; }
		}

		public LayoutStrategy LayoutStrategy
		{
			get { return m_nLayoutStrategy; }
			set { m_nLayoutStrategy = value; }
		}

		public int MaxRowCount
		{
			get { return m_nMaxRowCount; }
			set { m_nMaxRowCount = value; }
		}

		public int MaxColCount
		{
			get { return m_nMaxColCount; }
			set { m_nMaxColCount = value; }
		}

		public bool AcceptEnterKey
		{
			get { return m_bAcceptEnterKey; }
			set { m_bAcceptEnterKey = value; }
		}

		public Size PanelSize
		{
			get { return m_panelSize; }
			set
			{
				m_panelSize = value;
				// A new cell size or gap re-lays out every item at once, and RearrangePanels
				// already forces a repaint with Refresh.
				this.RearrangePanels();
				this.SmartInvalidate();
			}
		}

		public Size PanelDistance
		{
			get { return m_panelDistance; }
			set
			{
				m_panelDistance = value;
				this.RearrangePanels();
				this.SmartInvalidate();
			}
		}

		public int SelectedPanelIndex
		{
			get
			{
				// Returns the first item whose state counts as selected (Selected or
				// TrackSelected), or -1 when there is none.
				for(int i=0; i< m_arrPanels.Count; i++)
				{
					NBandItem panel = (NBandItem)m_arrPanels[i];
					if(panel.ItemState == ItemState.Selected || panel.ItemState == ItemState.TrackSelected)
						return i;
				}
				return -1;
			}
			set
			{
				// Setting the property clears the old selection first, so an out-of-range value
				// leaves nothing selected.
				ResetSelectedState(null);
				if(value >=0 && value<m_arrPanels.Count)
					((NBandItem)m_arrPanels[value]).ItemState = ItemState.Selected;
			}
		}
		public NBandItem SelectedPanel
		{
			get
			{
				for(int i=0; i< m_arrPanels.Count; i++)
				{
					NBandItem panel = (NBandItem)m_arrPanels[i];
					if(panel.ItemState == ItemState.Selected || panel.ItemState == ItemState.TrackSelected)
						return panel;
				}
				return null;
			}
			set
			{
				// Clears the other selections, then marks the matching item as selected.
				this.ResetSelectedState(null);
				// Matching is by reference, and a value not in the list leaves the selection
				// cleared.
				for(int i=0; i<m_arrPanels.Count; i++)
				{
					NBandItem panel = (NBandItem)m_arrPanels[i];
					if(panel == value)
						panel.ItemState = ItemState.Selected;
				}
			}
		}

		#endregion

		#region implement methods

		public void AddPanel(NBandItem panel)
		{
			m_arrPanels.Add(panel);
			// A newly added item always becomes the selected one before layout and repaint.
			this.SelectedPanelIndex = m_arrPanels.Count-1;
			this.RearrangePanels();
			this.SmartInvalidate();
		}

		public Size GetSize()
		{
			// Takes the farthest right and bottom edges plus one gap. For example, a last cell
			// ending at (110,55) with 1x1 gaps gives 111x56, and an empty list gives just the gap.
			int nRight = 0;
			int nBottom = 0;
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(panel.Position.Bottom > nBottom)
					nBottom = panel.Position.Bottom;
				if(panel.Position.Right > nRight)
					nRight = panel.Position.Right;
			}
			return new Size(nRight+m_panelDistance.Width, nBottom+m_panelDistance.Height);
		}
		public Size GetSize(int width)
		{
			// Same as GetSize(), but the width never falls below the given one. UpdateSize uses it
			// to size the parent's scroll area.
			int nRight = width;
			int nBottom = 0;
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(panel.Position.Bottom > nBottom)
					nBottom = panel.Position.Bottom;
				if(panel.Position.Right > nRight)
					nRight = panel.Position.Right;
			}
			return new Size(nRight+m_panelDistance.Width, nBottom+m_panelDistance.Height);
		}

		public void SmartInvalidate()
		{
			if(m_bLockInvalidate)
				return;

			// Invalidates only items flagged as needing a redraw, using the inflated rectangle so
			// the frame is covered; false leaves child controls out.
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(panel.NeedsRedraw)
					this.Invalidate(panel.InflatedPosition, false);
			}	
		}

		/// <summary>
		/// In single selection, every item except currentSelection goes back to Normal. In multiple
		/// selection currentSelection is ignored, selections are kept and only tracking is dropped.
		/// </summary>
		public void ResetSelectedState(NBandItem currentSelection)
		{
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(this.m_bAllowMultipleSelection)
				{
					switch(panel.ItemState)
					{
						case(ItemState.Normal):
						case(ItemState.Selected):
							break;
						case(ItemState.Track):
							panel.ItemState = ItemState.Normal;
							break;
						
						case(ItemState.TrackSelected):
							panel.ItemState = ItemState.Selected;
							break;
					}
				}
				else
				{
					if(panel != currentSelection)
						panel.ItemState = ItemState.Normal;
				}
			}
		}

		public void RearrangePanels()
		{
			// Under a strategy none of the cases match, positions stay as they are, but
			// LayoutChanged is still raised and Refresh still repaints at once.
			switch(m_nLayoutStrategy)
			{
				case(LayoutStrategy.HorizontalOverflow):
					this.RearrageHorizontalOverflow();
					break;
				case(LayoutStrategy.HorizontalMaxCol):
					this.RearrageHorizontalMaxCol();
					break;
				case(LayoutStrategy.Vertical):
					RearrageVertical();
					break;
			}
			this.OnLayoutChanged();
			this.Refresh();
		}
		#endregion

		#region implementation
		protected override void OnPaint(PaintEventArgs e)
		{
			// One bitmap of cell size is reused for every item. Each item paints in its own local
			// coordinates and the result is copied to its Position, and PanelPaint clears the
			// item's redraw flag.
			Bitmap bitmap = new Bitmap(m_panelSize.Width, m_panelSize.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
			Graphics g = Graphics.FromImage(bitmap);

			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];

				if(panel.Position.IntersectsWith(e.ClipRectangle))
				{
					
					panel.PanelPaint(g);
					
					
					e.Graphics.DrawImage(bitmap, panel.Position.Left, panel.Position.Top);	
					
				}
			}
			g.Dispose();
			bitmap.Dispose();
		}
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			m_LocationBeforeFocus = this.Location;
		}
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			if(this.Parent is ScrollableControl)
			{
				// A child's Location in a scrolled parent is negative by the scroll offset, and
				// AutoScrollPosition is set with positive values, hence Math.Abs. This puts the
				// scroll back where it was on Enter.
				Point pt = new Point(Math.Abs(m_LocationBeforeFocus.X), Math.Abs(m_LocationBeforeFocus.Y));
				((ScrollableControl)this.Parent).AutoScrollPosition = pt;
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if(!m_bRespondToMouseEvents)
			{
				base.OnMouseLeave (e);
				return;
			}

			// Drops hover on every item: Track becomes Normal and TrackSelected becomes Selected,
			// while Selected is left alone.
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(panel.ItemState != ItemState.Selected && panel.ItemState != ItemState.TrackSelected)
					panel.ItemState = ItemState.Normal;
				if(panel.ItemState == ItemState.TrackSelected)
					panel.ItemState = ItemState.Selected;
			}
			this.SmartInvalidate();
			base.OnMouseLeave (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Hover tracking pauses while the left button is held down.
			if(!m_bRespondToMouseEvents || e.Button == MouseButtons.Left)
			{
				base.OnMouseMove (e);
				return;
			}
			NBandItem panel;
			bool bInvalidate = false;
			Point pt = new Point(e.X, e.Y);
			string sTooltip = string.Empty;
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				panel = (NBandItem)m_arrPanels[i];
				// Items under the point gain tracking and the others lose it. The tooltip takes
				// the Text of the last item hit, or an empty string when the point is over none.
				if(panel.IsPointInPanel(pt))
				{
					if(panel.ItemState == ItemState.Normal)
					{
						panel.ItemState = ItemState.Track;
						bInvalidate = true;
					}
					if(panel.ItemState == ItemState.Selected)
					{
						panel.ItemState = ItemState.TrackSelected;
						bInvalidate = true;
					}
					sTooltip = panel.Text;
				}
				else
				{
					if(panel.ItemState == ItemState.TrackSelected)
					{
						panel.ItemState = ItemState.Selected;
						bInvalidate = true;
					}
					if(panel.ItemState == ItemState.Track)
					{
						panel.ItemState = ItemState.Normal;
						bInvalidate = true;
					}
				}
			}
			// The tooltip is reset only when its text changes, so moving within one item does not
			// restart it.
			if(m_ToolTip.GetToolTip(this) != sTooltip)
			{
				m_ToolTip.Active = false;
				m_ToolTip.Active = true;
				m_ToolTip.SetToolTip(this, sTooltip);
			}
			if(bInvalidate == true)
				SmartInvalidate();
			base.OnMouseMove (e);
		}

		protected override bool ProcessDialogKey(Keys KeyCode)
		{
			if(!m_bRespondToKeyboardEvents)
				return base.ProcessDialogKey (KeyCode);

			// The tracked item is the first Track or TrackSelected item, or failing that the first
			// Selected one.
			NBandItem trackPanel = GetTrackPanel();
			ItemState nTrackState = ItemState.Track;
			bool bGotHit = false;
			bool bSmartInvalidate = true;
			bool bSelectionChanged = false;
			// With nothing tracked, the first key press only puts tracking on item 0 and returns
			// false without calling the base method.
			if(trackPanel == null)
			{
				if(m_arrPanels.Count == 0)
					return base.ProcessDialogKey (KeyCode);
				((NBandItem)m_arrPanels[0]).ItemState = ItemState.Track;
				this.SmartInvalidate();
				return false;
			}
			switch(KeyCode)
			{
				case(Keys.Up):
				{
					bGotHit = true;
					// The arrow keys move tracking through the row/column mapping, and
					// UpgradedTrackState keeps the target's selection visible.
					trackPanel = MoveTrackPanelUp(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				}
				case(Keys.Down):
				{
					bGotHit = true;
					trackPanel = MoveTrackPanelDown(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				}

				case(Keys.Left):
				{
					bGotHit = true;
					trackPanel = MoveTrackPanelLeft(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				}
				case(Keys.Right):
				{
					bGotHit = true;
					trackPanel = MoveTrackPanelRight(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				}
				case(Keys.Space):
				{
					bGotHit = true;
					nTrackState = ItemState.TrackSelected;
					// In multiple selection, other TrackSelected items first drop to Selected and
					// the tracked item toggles. In single selection it simply becomes
					// TrackSelected.
					if(this.m_bAllowMultipleSelection)
					{
						this.RemoveTrackState();
						nTrackState = trackPanel.ToggleItemState();
					}
					else
						nTrackState = ItemState.TrackSelected;
					bSelectionChanged = true;
					break;
				}
				case(Keys.Return):
				{
					if(m_bAcceptEnterKey)
					{
						bGotHit = true;
						nTrackState = ItemState.TrackSelected;
						bSelectionChanged = true;
					}
					break;
				}
				case(Keys.Delete):
				{
					if(m_bAcceptDeleteButton && trackPanel != null)
					{
						// The item that slides into the freed index is tracked next, or the
						// previous one if the last item was removed. For example, removing index 2
						// of 3 moves to index 1. An emptied list leaves nothing tracked.
						int nIndex = GetPanelIndex(trackPanel);
						m_arrPanels.RemoveAt(nIndex);
						if(nIndex >= m_arrPanels.Count)
							nIndex --;
						if(nIndex >= 0)
						{
							trackPanel = (NBandItem)m_arrPanels[nIndex];
							bGotHit = true;
						}
						else
						{
							bGotHit = false;
							trackPanel = null;
						}
						bSelectionChanged = true;
						// Positions have shifted, so the whole control is invalidated instead of
						// only the dirty items.
						bSmartInvalidate = false;
						nTrackState = ItemState.Selected;
						this.RearrangePanels();
					}
					break;
				}
				// These keys set no hit, so they fall through to the base method.
				case(Keys.PageUp):
				{
					break;
				}
				case(Keys.PageDown):
				{
					break;
				}
				case(Keys.End):
				{
					break;
				}
				case(Keys.Home):
				{
					break;
				}
			}
			if(bGotHit == true)
			{
				// A selection change clears the old selection first. Otherwise the current
				// selection is spared, so arrow moves do not deselect it.
				if(bSelectionChanged)
					this.ResetSelectedState(null);
				else
					this.ResetSelectedState(SelectedPanel);

				if(this.m_bAllowMultipleSelection)
				{
					this.RemoveTrackState();
					trackPanel.ItemState = nTrackState;
				}
				else
				{
					// In single selection, landing on the selected item shows it as TrackSelected.
					// Otherwise any other TrackSelected item drops to Selected and the target
					// takes the computed state.
					if(SelectedPanel != trackPanel)
					{
						this.RemoveTrackState();
						trackPanel.ItemState = nTrackState;
					}
					else
						trackPanel.ItemState = ItemState.TrackSelected;
				}
			}

			if(bSmartInvalidate)
				SmartInvalidate();
			else
				this.Invalidate();

			if(bSelectionChanged)
				OnSelectedItemChanged();
			// Keys this method handled return false, and any other key goes to the base method.
			return !bGotHit ? base.ProcessDialogKey (KeyCode) : false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(!m_bRespondToMouseEvents || e.Button != MouseButtons.Left)
			{
				base.OnMouseDown (e);
				return;
			}
			NBandItem panel;
			bool bInvalidate = false;
			Point pt = new Point(e.X, e.Y);

			for(int i=0; i<m_arrPanels.Count; i++)
			{
				panel = (NBandItem)m_arrPanels[i];
				if(panel.IsPointInPanel(pt))
				{
					// Every other item is reset first. In multiple selection, SetItemState then
					// toggles the clicked item, so clicking a selected item changes it to Track.
					ResetSelectedState(panel);
					this.SetItemState(panel, ItemState.TrackSelected);
					bInvalidate = true;
				}
			}
			
			this.SmartInvalidate();

			// The event fires whenever an item was hit, including when a click toggled it off.
			if(bInvalidate == true)
				OnSelectedItemChanged();

			base.OnMouseDown (e);
		}

		public void UpdateSize()
		{
			// Only a parent Panel that itself sits inside an NBand gets AutoScrollMinSize. The
			// width is 0, so only vertical scrolling is set.
			if(m_arrPanels != null)
			{
				this.RearrangePanels();
				if(this.Parent != null)
				{
					Panel parent = this.Parent as Panel;
					if(parent == null)
						return;
					if(!(parent.Parent is NBand))
						return;
					int nWidth = parent.DisplayRectangle.Width;
					Size sz = this.GetSize(nWidth);
					parent.AutoScrollMinSize = new Size(0, sz.Height);	
				}
			}
		}

		protected void RearrageVertical()
		{
			// Makes a single column, each cell one cell height plus one gap below the previous.
			// For example, 10x10 cells with 1x1 gaps sit at y = 1, 12, 23.
			Size szPoint = m_panelDistance;
			m_nColCount = 1;
			m_nRowCount = 0;
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				panel.Position = new Rectangle(szPoint.Width, szPoint.Height, m_panelSize.Width, m_panelSize.Height);
				szPoint = new Size(szPoint.Width, szPoint.Height+m_panelDistance.Height+m_panelSize.Height);
				panel.Invalidate();
				m_nRowCount ++;
			}
		}

		protected void RearrageHorizontalMaxCol()
		{
			Size szPoint = new Size(m_panelDistance.Width, m_panelDistance.Height);
			m_nColCount = 0;
			m_nRowCount = 0;
			int	nCurrentRowCount = 0;

			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				// Wraps when the cell plus one more gap would pass Width, or when the row already
				// holds m_nMaxColCount cells. With Width 40, 10x10 cells and 1x1 gaps, cells sit
				// at x = 1, 12 and 23, and the fourth wraps. The first cell can also wrap, leaving
				// row 0 empty.
				if(szPoint.Width+m_panelDistance.Width+m_panelSize.Width > this.Width ||
					nCurrentRowCount >= m_nMaxColCount)
				{
					szPoint = new Size(m_panelDistance.Width, szPoint.Height+m_panelDistance.Height+m_panelSize.Height);
					m_nRowCount ++;
					// m_nColCount ends as the widest row's cell count.
					if(nCurrentRowCount > m_nColCount)
						m_nColCount = nCurrentRowCount;
					nCurrentRowCount = 0;
				}
				panel.Position = new Rectangle(szPoint.Width, szPoint.Height, m_panelSize.Width, m_panelSize.Height);
				szPoint = new Size(szPoint.Width+m_panelDistance.Width+m_panelSize.Width, szPoint.Height);
				nCurrentRowCount ++;
				panel.Invalidate();
			}
			if(nCurrentRowCount > m_nColCount)
				m_nColCount = nCurrentRowCount;
		}
		protected void RearrageHorizontalOverflow()
		{
			Size szPoint = new Size(m_panelDistance.Width, m_panelDistance.Height);
			m_nColCount = 0;
			m_nRowCount = 0;
			int	nCurrentRowCount = 0;

			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				// Like HorizontalMaxCol but with no column cap. The nCurrentRowCount check keeps
				// at least one cell per row, even when Width is too small for it.
				if(szPoint.Width+m_panelDistance.Width+m_panelSize.Width > this.Width)
				{
					if(nCurrentRowCount != 0)
					{
						szPoint = new Size(m_panelDistance.Width, szPoint.Height+m_panelDistance.Height+m_panelSize.Height);
						m_nRowCount ++;
						if(nCurrentRowCount > m_nColCount)
							m_nColCount = nCurrentRowCount;
						nCurrentRowCount = 0;
					}
				}
				panel.Position = new Rectangle(szPoint.Width, szPoint.Height, m_panelSize.Width, m_panelSize.Height);
				szPoint = new Size(szPoint.Width+m_panelDistance.Width+m_panelSize.Width, szPoint.Height);
				nCurrentRowCount ++;
				panel.Invalidate();
			}
			if(nCurrentRowCount > m_nColCount)
				m_nColCount = nCurrentRowCount;
		}

		public void DeletePanel(int nIndex)
		{
			// ArrayList.RemoveAt throws ArgumentOutOfRangeException for a bad index. The item that
			// slides into the index, or the previous one, becomes selected, and the event is
			// raised even if the list is now empty.
			m_arrPanels.RemoveAt(nIndex);
			if(nIndex >= m_arrPanels.Count)
				nIndex --;
			if(nIndex >= 0)
			{
				NBandItem panel = (NBandItem)m_arrPanels[nIndex];
				ResetSelectedState(null);
				panel.ItemState = ItemState.Selected;
			}
			RearrangePanels();
			this.Invalidate();
			OnSelectedItemChanged();
		}

		protected void OnSelectedItemChanged()
		{
			if(SelectedItemChanged != null)
				SelectedItemChanged(this, new EventArgs());
		}

		protected void OnLayoutChanged()
		{
			if(LayoutChanged != null)
				LayoutChanged(this, new EventArgs());
		}

		public NBandItem MoveTrackPanelUp(NBandItem currentTrackPanel)
		{
			// Moves up one row, wrapping row 0 to m_nRowCount. For example, with 3 columns and 7
			// items, index 1 maps to row 2, column 1, which is index 7; that is past the end, so
			// it wraps to index 0.
			int nIndex = GetPanelIndex(currentTrackPanel);
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(nIndex, ref nRow, ref nCol);
			nRow --;
			if(nRow < 0)
				nRow = m_nRowCount;
			nIndex = GetPanelIndexFromRowCol(nRow, nCol);
			return (NBandItem)m_arrPanels[nIndex];
		}

		public NBandItem MoveTrackPanelDown(NBandItem currentTrackPanel)
		{
			// Moves down one row, wrapping back to row 0 after m_nRowCount, and an index past the
			// end falls to 0.
			int nIndex = GetPanelIndex(currentTrackPanel);
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(nIndex, ref nRow, ref nCol);
			nRow ++;
			if(nRow > this.m_nRowCount)
				nRow = 0;
			nIndex = GetPanelIndexFromRowCol(nRow, nCol);
			return (NBandItem)m_arrPanels[nIndex];
		}

		public NBandItem MoveTrackPanelLeft(NBandItem currentTrackPanel)
		{
			// Stepping left from column 0 goes to the last column of the previous row. With 3
			// columns, index 0 gives row -1 and column 2, which is index -1, so it wraps to the
			// last item.
			int nIndex = GetPanelIndex(currentTrackPanel);
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(nIndex, ref nRow, ref nCol);
			nCol --;
			if(nCol < 0)
			{
				nCol = this.m_nColCount-1;
				nRow --;
			}
			nIndex = GetPanelIndexFromRowCol(nRow, nCol);
			return (NBandItem)m_arrPanels[nIndex];
		}

		public NBandItem MoveTrackPanelRight(NBandItem currentTrackPanel)
		{
			// The wrap test uses > rather than >=, so from the last column it reaches column
			// m_nColCount, which maps to the next row's first index. With 3 columns, index 2 goes
			// to 3.
			int nIndex = GetPanelIndex(currentTrackPanel);
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(nIndex, ref nRow, ref nCol);
			nCol ++;
			if(nCol > this.m_nColCount)
			{
				nCol = 0;
				nRow ++;
			}
			nIndex = GetPanelIndexFromRowCol(nRow, nCol);
			return (NBandItem)m_arrPanels[nIndex];
		}

		/// <summary>
		/// Only TrackSelected is demoted to Selected, and plain Track is left in place.
		/// </summary>
		protected void RemoveTrackState()
		{
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(panel.ItemState == ItemState.TrackSelected)
					panel.ItemState = ItemState.Selected;
			}
		}

		protected void SetItemState(NBandItem panel, ItemState nItemState)
		{
			// In single selection the state is assigned directly. In multiple selection, asking
			// for a selected state toggles: an already selected item becomes Track, and any other
			// takes the requested state.
			if(!this.m_bAllowMultipleSelection)
			{
				panel.ItemState = nItemState;
				return;
			}

			if(nItemState == ItemState.Selected || nItemState == ItemState.TrackSelected)
			{
				switch(panel.ItemState)
				{
					case(ItemState.Selected):
						panel.ItemState = ItemState.Track;
						break;
					case(ItemState.TrackSelected):
						panel.ItemState = ItemState.Track;
						break;
					default:
						panel.ItemState = nItemState;
						break;
				}
			}
			else panel.ItemState = nItemState;
		}

		protected void GetPanelRowColFromIndex(int nIndex, ref int nRow, ref int nCol)
		{
			// Needs a layout that left m_nColCount above zero. For example, with 3 columns index 7
			// gives row 2, column 1.
			nRow = nIndex / this.m_nColCount;
			nCol = nIndex - nRow * this.m_nColCount;
		}

		protected int GetPanelIndexFromRowCol(int nRow, int nCol)
		{
			// Out-of-range results wrap: a negative index goes to the last item and one past the
			// end goes to index 0.
			int nIndex = nRow * m_nColCount + nCol;
			if(nIndex < 0)
				nIndex = m_arrPanels.Count-1;
			if(nIndex >= m_arrPanels.Count)
				nIndex = 0;
			return nIndex;
		}

		protected int GetPanelIndex(NBandItem searchPanel)
		{
			// Compares by reference and returns -1 when the item is not in the list.
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				NBandItem panel = (NBandItem)m_arrPanels[i];
				if(searchPanel == panel)
					return i;
			}
			return -1;
		}

		protected NBandItem GetTrackPanel()
		{
			NBandItem panel;
			// Tracked items win over selected ones, and null is returned only when every item is
			// Normal or the list is empty.
			for(int i=0; i<m_arrPanels.Count; i++)
			{
				panel = (NBandItem)m_arrPanels[i];
				if(panel.ItemState == ItemState.Track || panel.ItemState == ItemState.TrackSelected)
					return panel;
			}

			for(int i=0; i<m_arrPanels.Count; i++)
			{
				panel = (NBandItem)m_arrPanels[i];
				if(panel.ItemState == ItemState.Selected)
					return panel;
			}
			return null;
		}
		#endregion
	}
}
