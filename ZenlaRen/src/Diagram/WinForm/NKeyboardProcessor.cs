/*
 * Turns keyboard input on a ZenlaRenPanel into diagram actions: cycling the node selection with
 * Tab, moving selected objects with arrows, resizing with Ctrl+arrows, scrolling with
 * Shift+arrows, Page Up/Down and Home/End, starting text editing with Enter and clearing the
 * selection with Escape. OnShortcutPreview lets subscribers claim a key before normal handling,
 * and OnKeyDown dispatches on key and modifiers to the internal handlers. Moves and resizes step
 * by one grid cell when snapping is on, otherwise by one unit, and then ask the panel's
 * NAutoScroller to keep the object in view; OnKeyUp resets that scroller. The panel and document
 * come from UpdateBackpointers, which must run before any key is handled.
 */
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// Bound to a panel and its document only through UpdateBackpointers; all handlers dereference
	/// those references.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NKeyboardProcessor : INRebindable
	{
        [System.NonSerialized]
        internal ZenlaRenPanel              m_InnerControl;
        [System.NonSerialized]
        internal NWinFormDocument           m_Document;
        [System.NonSerialized]
        internal INRebindableParent        m_Parent;

		public NKeyboardProcessor()
		{
		}

        /// <summary>
        /// Raised from OnShortcutPreview; its return value decides whether the key counts as a
        /// handled shortcut.
        /// </summary>
        public event KeyPreviewHandler OnPreviewCmdKey;
        /// <summary>
        /// Raised after any arrow key is handled, whatever the modifiers.
        /// </summary>
        public event System.EventHandler ArrowKeyDown;


		public virtual bool OnShortcutPreview(Keys keyData)
		{
            // While the inline text box is shown, Delete is never reported as a shortcut and
            // subscribers are not asked.
            if(keyData == Keys.Delete && m_InnerControl.m_TextBox.Visible)
                return false;

            if(OnPreviewCmdKey != null)
            {
                KeyPreviewEventArgs e = new KeyPreviewEventArgs(keyData);
                // With several subscribers, the value returned is the one from the last handler
                // invoked.
                return OnPreviewCmdKey(e);
            }

            return false;
		}
		public virtual void OnKeyDown(KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
                case Keys.Tab:
                    // Tab selects the next node; Ctrl+Tab adds it to the existing selection.
                    SelectObjects(e.Modifiers == Keys.Control);
                    break;
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					// Only exact Ctrl or Shift modifiers pick the resize or scroll paths; any
					// other combination, such as Alt, falls through to a plain move.
					if(e.Modifiers == Keys.Control)
		                ProcessCtrlArrows(e.KeyCode);
		            else if(e.Modifiers == Keys.Shift) //Auto scrolling
		                ProcessShiftArrows(e.KeyCode);
		            else
						ProcessArrows(e.KeyCode);

		            if(ArrowKeyDown != null)
			            ArrowKeyDown(this, new System.EventArgs());
                    break;
				case Keys.PageDown:
				case Keys.PageUp:
				case Keys.End:
				case Keys.Home:
					// Ctrl turns the vertical scroll keys into horizontal ones; other modifiers
					// are ignored.
					if(e.Modifiers == Keys.None || e.Modifiers == Keys.Control)
							Scroll(e.KeyCode, e.Modifiers == Keys.Control);
                    break;
		        case Keys.Enter:
		            ProcessEnterKey();
		            break;
		        case Keys.Escape:
		            ProcessEscapeKey();
                    break;				

			}
		}	
		public virtual void OnKeyPress(KeyEventArgs e)
		{

		}	
		public virtual void OnKeyUp(KeyEventArgs e)
		{
			// A key released with any modifier held, such as Shift during Shift+arrow scrolling,
			// leaves the scroller running.
			if(e.Modifiers != Keys.None)
				return;
			
			switch(e.KeyCode)
			{
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
                    // Stops continuous scrolling and clears its state once the arrow key is
                    // released.
                    m_InnerControl.m_AutoScroller.Reset();
					break;
			}
		}
		/// <summary>
		/// Steps through selectable nodes in z-order: the first one when no node is selected,
		/// otherwise the one after the last selected node's z-order. In single-select mode the
		/// previous node is deselected first.
		/// </summary>
		internal void SelectObjects(bool multiSelect)
		{
		    if(m_Document.m_arrNodes.Count == 0)
		        return;

            NNode lastSelectedNode = m_Document.m_Selection.GetLastSelected(VisualObjectMask.Node) as NNode;
            NNode selectObject = null;
            if(lastSelectedNode == null)
                selectObject = m_Document.m_ZOrder.GetFirstSelectableNode();
		    else
                selectObject = m_Document.m_ZOrder.GetNextSelectableNode(lastSelectedNode.ZOrder);

            if(!multiSelect && lastSelectedNode != null)
                m_Document.Selection.Deselect(lastSelectedNode);

	        if(selectObject != null)
            {
                m_Document.Selection.Deselect(selectObject);
                m_Document.Selection.Select(selectObject, multiSelect);
            }

            // Refresh runs even when no next node was found.
            m_Document.m_Manager.SmartRefresh();
		}
        internal void ProcessEnterKey()
        {
		    // When both a node and a link are selected, ShowTextBox is called for the node and
		    // then for the link.
		    NVisualObject obj = m_Document.m_Selection.GetLastSelected(ZenlaRen.Diagram.VisualObjectMask.Node); 
	        if(obj != null)
		        m_InnerControl.ShowTextBox(obj);

		    obj = m_Document.m_Selection.GetLastSelected(VisualObjectMask.Link); 
	        if(obj != null)
		        m_InnerControl.ShowTextBox(obj);
		}
        internal void ProcessEscapeKey()
        {
            // Escape clears the selection only while no interactive operation is running.
            if(m_Document.Interactivity.m_CurrentOperation == null)
            {
                m_Document.m_Selection.DeselectAll(VisualObjectMask.All);
                m_Document.m_Manager.Refresh();
            }
        }

        /// <summary>
        /// Moves the last selected node, or failing that the last selected link, by one step.
        /// Example: with snapping on and 20x20 cells, Left moves x by -20 and asks the scroller to
        /// shift by 20; with snapping off both are 1.
        /// </summary>
        internal void ProcessArrows(Keys arrow)
        {
            NVisualObject visObj = m_Document.m_Selection.GetLastSelected(VisualObjectMask.Node);
            if(visObj == null)
                visObj = m_Document.m_Selection.GetLastSelected(VisualObjectMask.Link);
            if(visObj == null)
                return;
            //--------------------------------------
            if(visObj.m_Tracker == null)
                return;
            //--------------------------------------
            NGrid    grid 	 = m_Document.Grid;
            NAutoScroller scroller = m_InnerControl.m_AutoScroller;
            //--------------------------------------
            bool bSnap     = grid.Snap;
            System.Drawing.PointF pt = visObj.m_Bounds.View.Location;
            //--------------------------------------
            MoveDirection dir = MoveDirection.None;
            int iOffset = 0;
    
            // The node trackers need the start point before Translate and EndTranslation receive
            // the shifted point, so these three calls must stay in this order.
            m_Document.m_arrNodeTrackers.StartTranslation(pt);

            float x = pt.X;
            float y = pt.Y;           
            float cellWidth  = 1f;
            float cellHeight = 1f;
            if(bSnap)
            {
                cellWidth  = grid.m_CellSize.View.Width;
                cellHeight = grid.m_CellSize.View.Height;
            }
            switch(arrow)
            {
                case Keys.Left:
                    x -= cellWidth;
                    dir = MoveDirection.Left;
                    // Truncated to whole pixels for the scroller, so a fractional cell such as
                    // 12.7 scrolls by 12.
                    iOffset = (int)cellWidth;
                    break;
                case Keys.Right:
                    x += cellWidth;
                    dir = MoveDirection.Right;
                    iOffset = (int)cellWidth;
                    break;
                case Keys.Down:
                    y += cellHeight;
                    dir = MoveDirection.Bottom;
                    iOffset = (int)cellHeight;
                    break;
                case Keys.Up:
                    y -= cellHeight;
                    dir = MoveDirection.Top;
                    iOffset = (int)cellHeight;
                    break;
            }

            System.Drawing.PointF ptCur = new System.Drawing.PointF(x,y);
            m_Document.m_arrNodeTrackers.Translate(ptCur);
            m_Document.m_arrNodeTrackers.EndTranslation(ptCur);
           
            // The bounds are read after the translation, so the scroller works on the object's new
            // position.
            scroller.AutoScroll(dir, System.Drawing.Rectangle.Round(visObj.m_Bounds.View), iOffset);

            // The end-translate event is raised only for nodes, not for links.
            if(visObj is NNode)
                m_Document.FireEndTranslateNode(visObj as NNode);
            
            m_InnerControl.DocumentManager.Refresh();
        }
        internal void ProcessCtrlArrows(Keys arrow)
        {
            // Ctrl+arrows resize only nodes; without a selected node nothing happens.
            NNode node = (NNode)m_Document.m_Selection.GetLastSelected(VisualObjectMask.Node);
            if(node == null)
                return;

            if(node.m_Tracker == null)
                return;

            //--------------------------------------
            NGrid    grid = m_Document.Grid;
            NAutoScroller scroller = m_InnerControl.m_AutoScroller;
            //--------------------------------------
            MoveDirection dir = MoveDirection.None;
            int iOffset = 0;
            //--------------------------------------

            bool bSnap     = grid.Snap;
            float cellWidth  = 1f;
            float cellHeight = 1f;
            if(bSnap)
            {
                cellWidth  = grid.m_CellSize.View.Width;
                cellHeight = grid.m_CellSize.View.Height;
            }

            RectTrackerGrippers gripper = RectTrackerGrippers.RightCenter;
            System.Drawing.RectangleF rcBounds = node.m_Bounds.View;
            // Left and Up shrink and Right and Down grow the width or height by one step while the
            // left or top edge stays put. Example: width 100 with 20-unit cells becomes 80 on
            // Left.
            switch(arrow)
            {
                case Keys.Left:
                    rcBounds.Width -= cellWidth;
                    dir = MoveDirection.Left;
                    iOffset = (int)cellWidth;
                    gripper = RectTrackerGrippers.RightCenter;
                    break;
                case Keys.Right:
                    rcBounds.Width += cellWidth;
                    dir = MoveDirection.Right;
                    iOffset = (int)cellWidth;
                    gripper = RectTrackerGrippers.RightCenter;
                    break;
                case Keys.Down:
                    rcBounds.Height += cellHeight;
                    dir = MoveDirection.Bottom;
                    iOffset = (int)cellHeight;
                    gripper = RectTrackerGrippers.BottomCenter;
                    break;
                case Keys.Up:
                    rcBounds.Height -= cellHeight;
                    dir = MoveDirection.Top;
                    iOffset = (int)cellHeight;
                    gripper = RectTrackerGrippers.BottomCenter;
                    break;
            }

            node.SetBounds(rcBounds, gripper);

            // Uses the tracker's bounds after SetBounds, so scrolling follows the resized outline.
            scroller.AutoScroll(dir, System.Drawing.Rectangle.Round(node.m_Tracker.GetTrackerBounds()), iOffset);

            m_Document.FireEndResizeNode(node);

            m_InnerControl.Refresh();
        }
        /// <summary>
        /// Scrolls the view by 10 pixels without touching the selection; the negative
        /// AutoScrollPosition is made positive before adjusting, as the setter expects.
        /// </summary>
        internal void ProcessShiftArrows(Keys arrow)
        {
            System.Windows.Forms.Panel pnl = m_InnerControl.Parent as System.Windows.Forms.Panel;

            System.Drawing.Point pt = pnl.AutoScrollPosition;
            pt = new System.Drawing.Point(System.Math.Abs(pt.X), System.Math.Abs(pt.Y));
            switch(arrow)
            {
                case Keys.Right:
                    pt.X += 10;
                    break;
                case Keys.Left:
                    pt.X -= 10;
                    break;
                case Keys.Down:
                    pt.Y += 10;
                    break;
                case Keys.Up:
                    pt.Y -= 10;
                    break;
            }
            pnl.AutoScrollPosition = pt;
        }
        /// <summary>
        /// Works in the negative offsets the getter reports and converts to positive ones only on
        /// return. Example: Y at -300 with a 500-high panel gives 800 for Page Down, and 0 for Page
        /// Up since -300 + 500 is capped at 0. Home sets the chosen axis to 0, and End to the
        /// control's size plus the scroll margin.
        /// </summary>
        internal System.Drawing.Point GenerateScrollPosition(Keys keys, bool ctrl)
        {
            System.Windows.Forms.Panel pnl = m_InnerControl.Parent as System.Windows.Forms.Panel;

            int iScrollX = pnl.AutoScrollPosition.X;
            int iScrollY = pnl.AutoScrollPosition.Y;
            switch(keys)
            {
                case Keys.Home:
	              	  if(ctrl) 
		                  iScrollX = 0; 
		              else 
		                  iScrollY = 0;
                    break;
                case Keys.End:
                    if(ctrl)
			            iScrollX = m_InnerControl.Width + pnl.AutoScrollMargin.Width;
	                else
			            iScrollY = m_InnerControl.Height + pnl.AutoScrollMargin.Height;
                    break;
                case Keys.PageDown:
                    if(ctrl)
	                    iScrollX -= pnl.Width;
                    else
	                    iScrollY -= pnl.Height;
                    break;
                case Keys.PageUp:
	              	  if(ctrl)
	              	  {
		                  iScrollX += pnl.Width;
                          iScrollX = System.Math.Min(0, iScrollX);
	              	  }
	              	  else
	              	  {
		                  iScrollY += pnl.Height;
                          iScrollY = System.Math.Min(0, iScrollY);
	              	  }
                    break;
            }
            return new System.Drawing.Point(System.Math.Abs(iScrollX), System.Math.Abs(iScrollY));  
        }
        /// <summary>
        /// Ctrl selects the horizontal axis; the new position is applied directly to the parent
        /// panel.
        /// </summary>
        internal void Scroll(Keys keys, bool ctrl)
        {
            System.Drawing.Point pt = GenerateScrollPosition(keys, ctrl);
            //------------------------------
            System.Windows.Forms.Panel pnl = m_InnerControl.Parent as System.Windows.Forms.Panel;
            pnl.AutoScrollPosition = pt;
        }

        ///	<summary>
		///	Update backpointers of current object. Automatical method.
		///	</summary>
		///	<param name="parent">
		///	Root of the object's tree structure.
		///	
		///	</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers( INRebindableParent parent )
		{
			m_Parent = parent;
			m_InnerControl = (ZenlaRenPanel) m_Parent.ConvertTo( typeof(ZenlaRenPanel) );
			// Throws if the parent cannot convert to ZenlaRenPanel. The document is taken from the
			// panel's manager, so the panel must already be bound.
			m_Document     = (NWinFormDocument)m_InnerControl.m_Manager.m_Document;
			NReflectorReplicator replicator = new NReflectorReplicator();
			replicator.UpdateBackpointers( this, m_Parent );
		}
		///	<summary>
		///	Clear backpointers of current object. Automatical method.
		///	</summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_InnerControl = null;
			m_Document     = null;
			m_Parent	   = null;
		}
		///	<summary>
		///	Create all non-serialized objects after deserialization
		///	</summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
		}
		/// <summary>
		/// Gets the parent of current object
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}
		/// <summary>
		/// Sets the parent of current object
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public virtual void SetParent( INRebindableParent parent )
		{
			m_Parent = parent;
		}

	}
    /// <summary>
    /// Carries the key combination passed to OnPreviewCmdKey subscribers; read-only after
    /// construction.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class KeyPreviewEventArgs : System.EventArgs 
	{
		Keys m_Keys;
		public KeyPreviewEventArgs(Keys keys)
		{
			m_Keys = keys;
		}
		public Keys Keys
		{
			get
			{
				return m_Keys;
			}
		}
	}     

}
