using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Gallery control that lays out NBasePanel objects in a grid and handles hover, selection,
	/// keyboard movement and deletion. The colour, gradient, pattern, line and image selectors
	/// derive from it and fill m_arrPanels.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NImageSelector : System.Windows.Forms.UserControl
	{
		#region Members
		/// <summary>
		/// The list order is the grid order; keyboard movement finds row and column from the index.
		/// </summary>
		protected ArrayList m_arrPanels;

		protected Size m_panelSize;
		protected Size m_panelDistance;

		protected LayoutStrategy m_nLayoutStrategy;
		protected bool m_bAcceptEnterKey;
		protected bool m_bLockInvalidate;
		protected int m_nMaxRowCount;
		protected int m_nMaxColCount;
		protected bool m_bRespondToKeyboardEvents;
		protected bool m_bRespondToMouseEvents;
		protected bool m_bAllowMultipleSelection;
		protected int m_nRowCount;
		protected int m_nColCount;
		protected bool m_bAcceptDeleteButton;

		/// <summary>
		/// Width the panels were last laid out for; a resize to another width lays them out again.
		/// </summary>
		private int m_nLayoutWidth = -1;

		public event EventHandler SelectedItemChanged;
		public event EventHandler LayoutChanged;
		#endregion

		#region Constructors
		public NImageSelector() : this(new Size(10, 10), new Size(1, 1), LayoutStrategy.lsHorizontalOverflow)
		{
		}

		public NImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy)
		{
			SetStyle(ControlStyles.Selectable, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			TabStop = true;

			m_arrPanels = new ArrayList();
			m_panelSize = panelSize;
			m_panelDistance = panelDistance;
			m_nLayoutStrategy = layoutStrategy;

			m_nMaxRowCount = 30;
			m_nMaxColCount = 30;
			m_bRespondToMouseEvents = true;
			m_bRespondToKeyboardEvents = true;
			m_bAcceptEnterKey = false;
			m_bLockInvalidate = false;
			m_bAcceptDeleteButton = false;
			m_bAllowMultipleSelection = false;
			m_nRowCount = 0;
			m_nColCount = 0;
		}
		#endregion

		#region Properties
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
			get { return m_bAcceptDeleteButton; }
			set { m_bAcceptDeleteButton = value; }
		}

		public bool AcceptEnterKey
		{
			get { return m_bAcceptEnterKey; }
			set { m_bAcceptEnterKey = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ArrayList Panels
		{
			get { return m_arrPanels; }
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

		public Size PanelSize
		{
			get { return m_panelSize; }
			set
			{
				m_panelSize = value;
				RearrangePanels();
				SmartInvalidate();
			}
		}

		public Size PanelDistance
		{
			get { return m_panelDistance; }
			set
			{
				m_panelDistance = value;
				RearrangePanels();
				SmartInvalidate();
			}
		}

		/// <summary>
		/// Index of the first selected panel, -1 when none is. Setting it selects only that panel;
		/// an index out of range leaves nothing selected.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedPanelIndex
		{
			get
			{
				for (int i = 0; i < m_arrPanels.Count; i++)
				{
					NBasePanel panel = (NBasePanel)m_arrPanels[i];
					if (panel.PanelState == PanelState.psSelected || panel.PanelState == PanelState.psTrackSelected)
						return i;
				}
				return -1;
			}
			set
			{
				ResetSelectedState(null);
				if (value >= 0 && value < m_arrPanels.Count)
					((NBasePanel)m_arrPanels[value]).PanelState = PanelState.psSelected;
				SmartInvalidate();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NBasePanel SelectedPanel
		{
			get
			{
				int nIndex = SelectedPanelIndex;
				return nIndex == -1 ? null : (NBasePanel)m_arrPanels[nIndex];
			}
			set
			{
				SelectedPanelIndex = (value == null) ? -1 : m_arrPanels.IndexOf(value);
			}
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Appends a panel and lays the panels out again; the selection is left as it is.
		/// </summary>
		public void AddPanel(NBasePanel panel)
		{
			m_arrPanels.Add(panel);
			RearrangePanels();
			SmartInvalidate();
		}

		/// <summary>
		/// Removes a panel; the panel that takes its place, or the new last one, becomes selected.
		/// </summary>
		public void DeletePanel(int nIndex)
		{
			NBasePanel removed = (NBasePanel)m_arrPanels[nIndex];
			m_arrPanels.RemoveAt(nIndex);
			removed.Clear();
			if (nIndex >= m_arrPanels.Count)
				nIndex--;
			ResetSelectedState(null);
			if (nIndex >= 0)
				((NBasePanel)m_arrPanels[nIndex]).PanelState = PanelState.psSelected;
			RearrangePanels();
			Invalidate();
			OnSelectedItemChanged();
		}

		/// <summary>
		/// Size of the laid-out panels, including the trailing distance on the right and bottom.
		/// </summary>
		public Size GetSize()
		{
			int nRight = 0;
			int nBottom = 0;
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.Position.Bottom > nBottom)
					nBottom = panel.Position.Bottom;
				if (panel.Position.Right > nRight)
					nRight = panel.Position.Right;
			}
			return new Size(nRight + m_panelDistance.Width, nBottom + m_panelDistance.Height);
		}

		/// <summary>
		/// Repaints only the panels flagged NeedsRedraw, and nothing while LockInvalidate is set.
		/// </summary>
		public void SmartInvalidate()
		{
			if (m_bLockInvalidate)
				return;

			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.NeedsRedraw)
					Invalidate(panel.InflatedPosition, false);
			}
		}

		/// <summary>
		/// Single selection: every panel except currentSelection goes back to normal. Multiple
		/// selection: only the track highlight is removed and the selections stay.
		/// </summary>
		public void ResetSelectedState(NBasePanel currentSelection)
		{
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (m_bAllowMultipleSelection)
				{
					if (panel.PanelState == PanelState.psTrack)
						panel.PanelState = PanelState.psNormal;
					else if (panel.PanelState == PanelState.psTrackSelected)
						panel.PanelState = PanelState.psSelected;
				}
				else if (panel != currentSelection)
				{
					panel.PanelState = PanelState.psNormal;
				}
			}
		}

		public void RearrangePanels()
		{
			switch (m_nLayoutStrategy)
			{
				case LayoutStrategy.lsHorizontalOverflow:
					RearrangeHorizontalOverflow();
					break;
				case LayoutStrategy.lsHorizontalMaxCol:
					RearrangeHorizontalMaxCol();
					break;
				case LayoutStrategy.lsVertical:
					RearrangeVertical();
					break;
			}
			m_nLayoutWidth = Width;
			OnLayoutChanged();
			Invalidate();
		}

		/// <summary>
		/// Mouse press at a point in client coordinates; public so that a pop-up form holding the
		/// mouse capture can pass its clicks on.
		/// </summary>
		public void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!m_bRespondToMouseEvents || e.Button != MouseButtons.Left)
				return;

			bool bHit = false;
			Point pt = new Point(e.X, e.Y);
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.IsPointInPanel(pt))
				{
					ResetSelectedState(panel);
					SetPanelState(panel, PanelState.psTrackSelected);
					bHit = true;
				}
			}
			SmartInvalidate();

			if (bHit)
				OnSelectedItemChanged();
		}

		/// <summary>
		/// Mouse move at a point in client coordinates: the panel under it gets the track
		/// highlight, the others lose it.
		/// </summary>
		public void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!m_bRespondToMouseEvents || e.Button == MouseButtons.Left)
				return;

			bool bInvalidate = false;
			Point pt = new Point(e.X, e.Y);
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				PanelState nOld = panel.PanelState;
				if (panel.IsPointInPanel(pt))
				{
					panel.PanelState = panel.UpgradedTrackState();
				}
				else if (panel.PanelState == PanelState.psTrackSelected)
				{
					panel.PanelState = PanelState.psSelected;
				}
				else if (panel.PanelState == PanelState.psTrack)
				{
					panel.PanelState = PanelState.psNormal;
				}
				if (panel.PanelState != nOld)
					bInvalidate = true;
			}
			if (bInvalidate)
				SmartInvalidate();
		}
		#endregion

		#region Control overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			Bitmap bitmap = null;
			Graphics g = null;

			// Each panel paints at 0,0 into a scratch bitmap of its own size, which is then copied
			// to the panel's position.
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				Rectangle position = panel.Position;
				if (position.Width <= 0 || position.Height <= 0 || !position.IntersectsWith(e.ClipRectangle))
					continue;

				if (bitmap == null || bitmap.Size != position.Size)
				{
					if (g != null)
						g.Dispose();
					if (bitmap != null)
						bitmap.Dispose();
					bitmap = new Bitmap(position.Width, position.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					g = Graphics.FromImage(bitmap);
				}
				panel.PanelPaint(g);
				e.Graphics.DrawImage(bitmap, position.Left, position.Top);
			}

			if (g != null)
				g.Dispose();
			if (bitmap != null)
				bitmap.Dispose();
			base.OnPaint(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (Width != m_nLayoutWidth && m_arrPanels != null)
				RearrangePanels();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			OnMouseDown(this, e);
			base.OnMouseDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			OnMouseMove(this, e);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (m_bRespondToMouseEvents)
			{
				for (int i = 0; i < m_arrPanels.Count; i++)
				{
					NBasePanel panel = (NBasePanel)m_arrPanels[i];
					if (panel.PanelState == PanelState.psTrack)
						panel.PanelState = PanelState.psNormal;
					else if (panel.PanelState == PanelState.psTrackSelected)
						panel.PanelState = PanelState.psSelected;
				}
				SmartInvalidate();
			}
			base.OnMouseLeave(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return m_bRespondToKeyboardEvents;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (ProcessSelectionKey(e.KeyCode))
				e.Handled = true;
			base.OnKeyDown(e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (ProcessSelectionKey(keyData))
				return true;
			return base.ProcessDialogKey(keyData);
		}
		#endregion

		#region Keyboard selection
		/// <summary>
		/// Arrow keys move the track highlight through the grid, Space (and Enter when
		/// AcceptEnterKey is set) selects the tracked panel, Delete removes it when
		/// AcceptDeleteButton is set. Returns true when the key was used.
		/// </summary>
		protected bool ProcessSelectionKey(Keys keyCode)
		{
			if (!m_bRespondToKeyboardEvents)
				return false;

			switch (keyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Space:
				case Keys.Return:
				case Keys.Delete:
					break;
				default:
					return false;
			}

			NBasePanel trackPanel = GetTrackPanel();
			// The first key with nothing tracked or selected only puts the track on the first
			// panel.
			if (trackPanel == null)
			{
				if (m_arrPanels.Count == 0)
					return false;
				((NBasePanel)m_arrPanels[0]).PanelState = PanelState.psTrack;
				SmartInvalidate();
				return true;
			}

			PanelState nTrackState = PanelState.psTrack;
			bool bGotHit = false;
			bool bSmartInvalidate = true;
			bool bSelectionChanged = false;
			switch (keyCode)
			{
				case Keys.Up:
					bGotHit = true;
					trackPanel = MoveTrackPanelUp(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				case Keys.Down:
					bGotHit = true;
					trackPanel = MoveTrackPanelDown(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				case Keys.Left:
					bGotHit = true;
					trackPanel = MoveTrackPanelLeft(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				case Keys.Right:
					bGotHit = true;
					trackPanel = MoveTrackPanelRight(trackPanel);
					nTrackState = trackPanel.UpgradedTrackState();
					break;
				case Keys.Space:
					bGotHit = true;
					if (m_bAllowMultipleSelection)
					{
						RemoveTrackState();
						nTrackState = trackPanel.TogglePanelState();
					}
					else
						nTrackState = PanelState.psTrackSelected;
					bSelectionChanged = true;
					break;
				case Keys.Return:
					if (m_bAcceptEnterKey)
					{
						bGotHit = true;
						nTrackState = PanelState.psTrackSelected;
						bSelectionChanged = true;
					}
					break;
				case Keys.Delete:
					if (m_bAcceptDeleteButton)
					{
						int nIndex = m_arrPanels.IndexOf(trackPanel);
						m_arrPanels.RemoveAt(nIndex);
						trackPanel.Clear();
						if (nIndex >= m_arrPanels.Count)
							nIndex--;
						if (nIndex >= 0)
						{
							trackPanel = (NBasePanel)m_arrPanels[nIndex];
							bGotHit = true;
						}
						bSelectionChanged = true;
						bSmartInvalidate = false;
						nTrackState = PanelState.psSelected;
						RearrangePanels();
					}
					break;
			}

			if (bGotHit)
			{
				// A selection change clears the other selections; plain movement keeps them.
				if (bSelectionChanged)
					ResetSelectedState(null);
				else
					ResetSelectedState(SelectedPanel);

				if (m_bAllowMultipleSelection || SelectedPanel != trackPanel)
				{
					RemoveTrackState();
					RemoveTrack();
					trackPanel.PanelState = nTrackState;
				}
				else
					trackPanel.PanelState = PanelState.psTrackSelected;
			}

			if (bSmartInvalidate)
				SmartInvalidate();
			else
				Invalidate();

			if (bSelectionChanged)
				OnSelectedItemChanged();

			return bGotHit || bSelectionChanged;
		}

		protected NBasePanel MoveTrackPanelUp(NBasePanel currentTrackPanel)
		{
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(m_arrPanels.IndexOf(currentTrackPanel), ref nRow, ref nCol);
			nRow--;
			if (nRow < 0)
				nRow = m_nRowCount;
			return (NBasePanel)m_arrPanels[GetPanelIndexFromRowCol(nRow, nCol)];
		}

		protected NBasePanel MoveTrackPanelDown(NBasePanel currentTrackPanel)
		{
			int nRow = 0, nCol = 0;
			GetPanelRowColFromIndex(m_arrPanels.IndexOf(currentTrackPanel), ref nRow, ref nCol);
			nRow++;
			if (nRow > m_nRowCount)
				nRow = 0;
			return (NBasePanel)m_arrPanels[GetPanelIndexFromRowCol(nRow, nCol)];
		}

		protected NBasePanel MoveTrackPanelLeft(NBasePanel currentTrackPanel)
		{
			int nIndex = m_arrPanels.IndexOf(currentTrackPanel) - 1;
			if (nIndex < 0)
				nIndex = m_arrPanels.Count - 1;
			return (NBasePanel)m_arrPanels[nIndex];
		}

		protected NBasePanel MoveTrackPanelRight(NBasePanel currentTrackPanel)
		{
			int nIndex = m_arrPanels.IndexOf(currentTrackPanel) + 1;
			if (nIndex >= m_arrPanels.Count)
				nIndex = 0;
			return (NBasePanel)m_arrPanels[nIndex];
		}

		protected void GetPanelRowColFromIndex(int nIndex, ref int nRow, ref int nCol)
		{
			int nColCount = Math.Max(1, m_nColCount);
			nRow = nIndex / nColCount;
			nCol = nIndex - nRow * nColCount;
		}

		/// <summary>
		/// Cells past either end wrap: below zero to the last panel, past the end to the first.
		/// </summary>
		protected int GetPanelIndexFromRowCol(int nRow, int nCol)
		{
			int nIndex = nRow * Math.Max(1, m_nColCount) + nCol;
			if (nIndex < 0)
				nIndex = m_arrPanels.Count - 1;
			if (nIndex >= m_arrPanels.Count)
				nIndex = 0;
			return nIndex;
		}

		/// <summary>
		/// The tracked panel, or else the first selected one, so that keyboard movement continues
		/// from the selection.
		/// </summary>
		protected NBasePanel GetTrackPanel()
		{
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.PanelState == PanelState.psTrack || panel.PanelState == PanelState.psTrackSelected)
					return panel;
			}
			return SelectedPanel;
		}

		protected void RemoveTrackState()
		{
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.PanelState == PanelState.psTrackSelected)
					panel.PanelState = PanelState.psSelected;
			}
		}

		private void RemoveTrack()
		{
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (panel.PanelState == PanelState.psTrack)
					panel.PanelState = PanelState.psNormal;
			}
		}

		/// <summary>
		/// With multiple selection, selecting a panel that is already selected takes the selection
		/// away again (a click or Space toggles).
		/// </summary>
		protected void SetPanelState(NBasePanel panel, PanelState nPanelState)
		{
			if (m_bAllowMultipleSelection &&
				(nPanelState == PanelState.psSelected || nPanelState == PanelState.psTrackSelected) &&
				(panel.PanelState == PanelState.psSelected || panel.PanelState == PanelState.psTrackSelected))
			{
				panel.PanelState = PanelState.psTrack;
				return;
			}
			panel.PanelState = nPanelState;
		}
		#endregion

		#region Layout
		protected void RearrangeVertical()
		{
			Point pt = new Point(m_panelDistance.Width, m_panelDistance.Height);
			m_nColCount = 1;
			m_nRowCount = 0;
			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				panel.Position = new Rectangle(pt, m_panelSize);
				panel.Invalidate();
				pt.Y += m_panelDistance.Height + m_panelSize.Height;
				if (i > 0)
					m_nRowCount++;
			}
		}

		/// <summary>
		/// Rows of at most MaxColCount panels that also wrap at the control width.
		/// </summary>
		protected void RearrangeHorizontalMaxCol()
		{
			RearrangeRows(Math.Max(1, m_nMaxColCount));
		}

		/// <summary>
		/// Rows that wrap at the control width only; a row always holds at least one panel.
		/// </summary>
		protected void RearrangeHorizontalOverflow()
		{
			RearrangeRows(int.MaxValue);
		}

		private void RearrangeRows(int nMaxCols)
		{
			Point pt = new Point(m_panelDistance.Width, m_panelDistance.Height);
			m_nColCount = 0;
			m_nRowCount = 0;
			int nCurrentRowCount = 0;

			for (int i = 0; i < m_arrPanels.Count; i++)
			{
				NBasePanel panel = (NBasePanel)m_arrPanels[i];
				if (nCurrentRowCount != 0 &&
					(pt.X + m_panelSize.Width + m_panelDistance.Width > Width || nCurrentRowCount >= nMaxCols))
				{
					pt = new Point(m_panelDistance.Width, pt.Y + m_panelDistance.Height + m_panelSize.Height);
					m_nRowCount++;
					if (nCurrentRowCount > m_nColCount)
						m_nColCount = nCurrentRowCount;
					nCurrentRowCount = 0;
				}
				panel.Position = new Rectangle(pt, m_panelSize);
				panel.Invalidate();
				pt.X += m_panelDistance.Width + m_panelSize.Width;
				nCurrentRowCount++;
			}
			if (nCurrentRowCount > m_nColCount)
				m_nColCount = nCurrentRowCount;
		}
		#endregion

		#region Events
		protected void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, new EventArgs());
		}

		protected void OnLayoutChanged()
		{
			if (LayoutChanged != null)
				LayoutChanged(this, new EventArgs());
		}
		#endregion
	}
}
