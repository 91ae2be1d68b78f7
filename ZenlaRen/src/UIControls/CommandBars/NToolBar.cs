/*
 * Draws a strip of buttons behind a left-hand gripper, lays them out left to right, and turns
 * mouse input into hover, press, click and drop-down states. The mouse handlers track a hovered,
 * pressed, designer-selected and dropped-down button, and invalidate only the rectangles whose
 * look changes; OnPaint then has each button draw itself and adds the gripper. A left press stores
 * the button in m_PressedButton, and releasing over that same enabled button runs OnButtonClick.
 * Dragging from the gripper asks a parent NCommandBarRow to move the toolbar, and the sibling
 * helpers clamp positions so neighbouring toolbars stay apart. Layout follows the parent row's
 * RowLayout and is redone when a child control is added or ButtonSize or ImageList changes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel.Design;

using ZenlaRen.UIControls.Designers;

using ZenlaRen.Utility;

namespace ZenlaRen.UIControls.CommandBars
{
  /// <summary>
  /// NToolBar class represents a tool bar in the look of Visual Studio .NET
  /// </summary>
  [ToolboxItem(false)]
  [Designer(typeof(NToolBarDesigner))]
  public class NToolBar : Control
  {
    #region Fields
    /// <summary>
    /// Created in the constructor with this toolbar as owner; paint, hit testing and layout all
    /// walk it in collection order.
    /// </summary>
    internal NToolBarButtonCollection m_Buttons;
    /// <summary>
    /// Smallest button cell; the ButtonSize setter rejects anything under 22 in either dimension,
    /// and horizontal layout uses its height as the floor for the row height.
    /// </summary>
    internal Size m_ButtonSize;
    internal ImageList m_ImageList;
    /// <summary>
    /// The button where the mouse currently is 
    /// </summary>
    [NonSerialized]
    internal NToolBarButton m_HoveredButton = null;
    /// <summary>
    /// The button where the mouse is down 
    /// </summary>
    [NonSerialized]
    internal NToolBarButton m_PressedButton = null;
    /// <summary>
    /// The selected button, it is only used in the Designer
    /// </summary>
    [NonSerialized]
    internal NToolBarButton m_SelectedButton = null;
    /// <summary>
    /// The button which dropped down menu is visible
    /// </summary>
    [NonSerialized]
    internal NToolBarButton m_DroppedDownButton = null;
    /// <summary>
    /// Set by a left press inside the gripper strip and cleared on every mouse up; while true, each
    /// mouse move forwards the cursor position to the parent row.
    /// </summary>
    [NonSerialized]
    internal bool m_bButtonsRearanged = false;
    [NonSerialized]
    internal bool m_bMouseInGripper = false;
    [NonSerialized]
    internal bool m_bSuspendRefresh = false;
    [NonSerialized]
    internal bool m_bSpaceDown = false;
    /// <summary>
    /// One ToolTip serves the whole control; its text is swapped as the hovered button changes.
    /// </summary>
    [NonSerialized]
    internal ToolTip m_ToolTip = null;
    /// <summary>
    /// Backing store for the Text property and ToString.
    /// </summary>
    internal string m_Text = null;
    #endregion

    #region Constructors
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool m_bDefaultToolBar = false;

    /// <summary>
    /// Initializes a new instance of the NToolBar class.
    /// </summary>
    public NToolBar() 
    {
      // UserPaint together with AllPaintingInWmPaint and DoubleBuffer makes OnPaint the only
      // painter and draws off-screen, so invalidating single button rectangles repaints without
      // flicker.
      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);
      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      this.ResizeRedraw = true;
      // OnSystemColorsChanged applies the same blend again, so the background follows system
      // colour changes.
      this.BackColor = NDrawHelper.CalculateColor(SystemColors.Control,
        SystemColors.ControlLightLight, 210);
      m_ToolTip = new ToolTip();
      // AutomaticDelay of 500 ms sets the tooltip's initial, reshow and autopop delays together.
      m_ToolTip.AutomaticDelay = 500;
      this.m_bButtonsRearanged = false;
      this.m_bMouseInGripper = false;
      this.m_bSuspendRefresh = false;
      this.m_bSpaceDown = false;
      m_ButtonSize = new Size(22, 22);
      // Leaves room for the 8-pixel gripper plus 2 pixels on the right and 2 above and below: with
      // 22x22 buttons the control starts at 32x26.
      this.Size = new Size(m_ButtonSize.Width+10, m_ButtonSize.Height + 4);
      m_Text = "New ToolBar";
      // The collection is created last, after size and colours are set.
      m_Buttons = new NToolBarButtonCollection(this);
    }

    /// <summary>
    /// Returns the Text property value
    /// </summary>
    public override string ToString()
    {
      // Gives an empty string instead of null when no text has been set.
      if (m_Text != null)
        return m_Text;
      else
        return "";
    }
    #endregion



    /// <summary>
    /// Raises the ControlAdded event
    /// </summary>
    protected override void OnControlAdded(ControlEventArgs e)
    {
      base.OnControlAdded (e);
      // Adding a hosted control can change button widths, so the whole row is laid out again.
      this.ArrangeButtons();
    }

    protected override void OnSystemColorsChanged(EventArgs e)
    {
      base.OnSystemColorsChanged (e);
      this.BackColor = NDrawHelper.CalculateColor(SystemColors.Control, 
                                                  SystemColors.ControlLightLight, 210);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        m_Buttons = null;
        if (m_SelectedButton != null)
          m_SelectedButton.Dispose();
        if (m_PressedButton != null)
          m_PressedButton.Dispose();
        if (m_HoveredButton != null)
          m_HoveredButton.Dispose();
        if (m_ToolTip != null)
          m_ToolTip.Dispose();
      }
      base.Dispose (disposing);
    }

    #region Drawning

    /// <summary>
    /// Paints the control
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {    
      // Dispose sets m_Buttons to null, so painting after disposal only draws the gripper.
      if (m_Buttons != null)
      {
        foreach (NToolBarButton tbb in m_Buttons)
        {
          tbb.DrawButton(e.Graphics);
        }
      }
      // The gripper is drawn after the buttons, so it ends up on top.
      this.DrawGripper(e.Graphics);
    }

    #endregion

    #region Event handling

    /// <summary>
    /// Raises the MouseMove event
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      // In the designer, moves are ignored, so hover state and tooltips exist only at run time.
      if ((this.DesignMode) || (this.Disposing)) return;

      // During a gripper drag the cursor is converted to the parent's client coordinates for
      // row.MoveToolBar; if the parent is not a NCommandBarRow, nothing moves, and hover handling
      // still runs below.
      if (m_bMouseInGripper)
      {
        NCommandBarRow row = this.Parent as NCommandBarRow;
        if (row != null)
          row.MoveToolBar(this, Parent.PointToClient(Control.MousePosition));
      }
      NToolBarButton newHovButton = this.GetButtonFromPoint(new Point(e.X, e.Y));
      string sTooltip = String.Empty;

      // While the mouse is captured after a press, only the pressed button is repainted, so it can
      // show whether the cursor is still over it; hover and tooltips stay frozen.
      if (this.Capture)
      {
        if (m_PressedButton != null)
          Invalidate(m_PressedButton.Rectangle);
        return;
      }

      this.Cursor = GetCursor(new Point(e.X, e.Y));

      // Separators never become the hovered button.
      if (newHovButton != null && newHovButton.m_Style != NToolBarButtonStyle.Separator)
      {
        // With a menu already open, sliding onto another enabled button closes that menu, and it
        // opens the new button's menu if the new button is a drop-down, like moving along a menu
        // bar.
        if(m_DroppedDownButton != null && newHovButton != m_DroppedDownButton && newHovButton.Enabled)
        {
          m_DroppedDownButton.ContextMenu.HidePopupWindow();
          if (newHovButton.Style == NToolBarButtonStyle.DropDownButton)
            OnButtonDropDown(newHovButton);
        }                
        //	Tooltip check
        if (newHovButton.Command != null)
          sTooltip = newHovButton.Command.Tooltip;
        else
          sTooltip = newHovButton.m_sTooltip;

        // The old hovered rectangle is invalidated before the swap, so both the old and the new
        // button repaint.
        if (m_HoveredButton != null)
          this.Invalidate(m_HoveredButton.m_Rectangle);
        m_HoveredButton = newHovButton;
        this.Invalidate(newHovButton.m_Rectangle);
      }
      else
      {
        // Leaving every button clears the tooltip; hovering a separator keeps the current text.
        if (newHovButton == null && this.m_ToolTip.Active)
          m_ToolTip.RemoveAll();
        if (m_HoveredButton != null)
        {
          Rectangle rect = m_HoveredButton.m_Rectangle;
          m_HoveredButton = null;
          this.Invalidate(rect);
        }
      }

      // This return and the capture return above skip base.OnMouseMove, so MouseMove subscribers
      // hear only moves over a button while nothing is captured.
      if (newHovButton == null)
        return;
      //	Tooltip check
      if (newHovButton.Style == NToolBarButtonStyle.DropDownButton && newHovButton.ContextMenu != null && newHovButton.ContextMenu.Visible)
        m_ToolTip.RemoveAll();
      else if (sTooltip != String.Empty && 
        m_ToolTip.GetToolTip(this) != sTooltip)
      {
        m_ToolTip.Active = false;
        m_ToolTip.SetToolTip(this, sTooltip);
        m_ToolTip.Active = true;
      }      

      base.OnMouseMove (e);
    }

    /// <summary>
    /// Raises the MouseLeave event
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
      if ((this.DesignMode) || (this.Disposing)) return;

      // Only the departing hover highlight is cleared; pressed and dropped-down state survive
      // leaving the control.
      if (m_HoveredButton != null)
      {
        Rectangle rect = m_HoveredButton.m_Rectangle;
        m_HoveredButton = null;
        this.Invalidate(rect);
      }
      base.OnMouseLeave (e);
    }

    /// <summary>
    /// Raises the MouseDown event
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Only the left button is handled, and base.OnMouseDown runs only on the designer-selection
      // and gripper paths, so the MouseDown event is raised only there.
      if (this.Disposing) return;

      if (e.Button == MouseButtons.Left)
      {
        NToolBarButton hittestButton = GetButtonFromPoint(new Point(e.X, e.Y));

        //	When we are in designe-time then we select the button when the left clicked it
        if(this.DesignMode && hittestButton != null)
        {
          // In the designer, a click makes the button the selected component;
          // SelectedButtonChanged later reads that selection back to paint the highlight.
          ISelectionService selSvc = (ISelectionService)this.GetService(typeof(ISelectionService));
          ArrayList buttons = new ArrayList();
          buttons.Add(hittestButton);
          selSvc.SetSelectedComponents(buttons);

          base.OnMouseDown (e);
          return;
        }
        //	Check for gripper
        if (this.GetGripper().Contains(new Point(e.X, e.Y)))
        {
          m_bMouseInGripper = true;          
          base.OnMouseDown (e);
          return;
        }
        if (hittestButton != null && hittestButton.m_Style != NToolBarButtonStyle.Separator && hittestButton.Enabled)
        {
          // A click on a drop-down's arrow opens the menu at once without a pressed state; a click
          // on the button body falls through to the normal press below.
          if (hittestButton.m_Style == NToolBarButtonStyle.DropDownButton && 
            hittestButton.GetArrowRect().Contains(new Point(e.X, e.Y)))
          {
            OnButtonDropDown(hittestButton);
            return;
          }
          // Pressing any other enabled button closes an open drop-down menu first.
          if (m_DroppedDownButton != null)
            m_DroppedDownButton.ContextMenu.HidePopupWindow();
          m_PressedButton = hittestButton;
          Invalidate(hittestButton.m_Rectangle);
        }
        else
			  {
          // A click on empty space, a separator or a disabled button just closes an open menu.
          if (m_DroppedDownButton != null)
            m_DroppedDownButton.ContextMenu.HidePopupWindow();
			  }
      }
    }

    /// <summary>
    /// Raises the MouseUp event
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if ((this.DesignMode) || (this.Disposing)) return;

      // Cleared on any button release, which ends a gripper drag.
      m_bMouseInGripper = false;
      m_bSuspendRefresh = false;

      if (e.Button == MouseButtons.Left)
      {
        if (m_PressedButton != null)
        {
          // The click fires only when the release lands inside the rectangle of the button that
          // was pressed; otherwise the press is dropped and the button repainted. On a hit,
          // OnButtonClick clears m_PressedButton itself.
          bool bHit = m_PressedButton.Rectangle.Contains(new Point(e.X, e.Y));
          bool bEnabled = m_PressedButton.Enabled;

          if (bHit && bEnabled)
          {
            this.OnButtonClick(m_PressedButton);
          }
          else
          {
            Invalidate(m_PressedButton.m_Rectangle);
            m_PressedButton = null;
          }
        }
      }
      base.OnMouseUp (e);
    }
    #endregion

    internal void SelectedButtonChanged()
    {
      //	This method can only be called by DesignTime
      if ((this.DesignMode == false) && (this.Disposing == false)) return;

      // Matches ISelectionService.PrimarySelection against each button by reference; when the
      // match changes, both the old and the new selection are repainted.
      NToolBarButton newSelBtn = null;
      ISelectionService selSvc = (ISelectionService)this.GetService(typeof(ISelectionService));
      foreach (NToolBarButton tbb in this.m_Buttons)
      {
        if (selSvc.PrimarySelection == tbb)
        {
          newSelBtn = tbb;
          break;
        }
      }
      if (m_SelectedButton != newSelBtn)
      {
        if (m_SelectedButton != null)
          this.Invalidate(m_SelectedButton.Rectangle);
        m_SelectedButton = newSelBtn;
        if (m_SelectedButton != null)
          this.Invalidate(m_SelectedButton.Rectangle);
      }
    }

    #region Internal methods

    internal Rectangle GetGripper()
    {
      // A strip 8 pixels wide over the full height; it serves hit testing, the cursor and drawing.
      return new Rectangle(0, 0, 8, this.Height);
    }
    internal void DrawGripper(Graphics g)
    {
      Rectangle gripper = this.GetGripper();
      // Dotted look: lines every 2 pixels from y=5 to Height-5, inset 3 pixels each side. For
      // Height 26 that is nine lines, at y 5, 7, … 21, each running from x 3 to x 5.
      for (int y = 5; y <= Height-5; y+=2)
      {
        g.DrawLine(SystemPens.ControlDark, gripper.Left+3, y, gripper.Right-3, y);
      }
    }
    
    /// <summary>
    /// Finds the button under the specified point in toolbar's paint coordinate
    /// </summary>
    /// <param name="pt"></param>
    /// <returns></returns>
    internal NToolBarButton GetButtonFromPoint(Point pt)
    {
      // Returns the first rectangle that contains the point, in collection order; separators are
      // returned too, so callers filter them out.
      foreach (NToolBarButton tbb in m_Buttons)
      {
        Rectangle r = tbb.m_Rectangle;
        if (r.Contains(pt))
        {
          return tbb;
        }
      }
      return null;
    }

    internal Cursor GetCursor(Point pt)
    {
      if (this.GetGripper().Contains(pt))
      {
        return Cursors.SizeAll;
      }
      return Cursors.Default;
    }

    internal void ArrangeButtons() 
    {
      // Outside a NCommandBarRow the layout is always horizontal.
      if ((this.Parent == null) || ((this.Parent as NCommandBarRow)==null))
      {
        ArrangeButtonsHorizontally();
        return;
      }
      RowLayout layout = (this.Parent as NCommandBarRow).RowLayout;

      switch (layout)
      {
        case RowLayout.Horizontal:
          ArrangeButtonsHorizontally();
          break;
        case RowLayout.Vertical:
          ArrangeButtonsVertically();
          break;
      }
    }

    internal void ArrangeButtonsHorizontally() 
    {
      // Passing true makes every button recalculate its rectangle first, so the widths read below
      // are current. Example: 22-pixel buttons with ButtonSize 22 give Height 26 and newTop 2.
      int maxHeight = GetMaxButtonHeight(true);
      maxHeight = Math.Max(m_ButtonSize.Height, maxHeight);
      this.Height = maxHeight + 4;
      Rectangle rect = Rectangle.Empty;
      for (int i = 0; i < m_Buttons.Count; i++)
      {
        NToolBarButton tbb = m_Buttons[i];
        rect = tbb.m_Rectangle;
        
        int newLeft = 0;
        int newTop = (this.Height - maxHeight)/2;        
        // The first button starts right after the 8-pixel gripper; each later one starts at the
        // previous one's Right, with no gap.
        if (i == 0)
          newLeft = 8;
        else
        {
          Rectangle prev = m_Buttons[i-1].m_Rectangle;
          newLeft = prev.Right;
        }
        // Each button keeps its recalculated width but is stretched to the tallest height, so all
        // buttons line up.
        tbb.m_Rectangle = new Rectangle(newLeft, newTop, rect.Width, maxHeight);
        if (tbb.Control != null)
        {
          // A hosted control is centred vertically, rounding up: Height 26 and a control 21 tall
          // give ceil(2.5) = 3.
          int newY = (int) Math.Ceiling((this.Height-tbb.Control.Height) / 2.0);
          tbb.Control.Location = new Point(tbb.Rectangle.Left, newY);
        }
      
        // Rewritten on every pass, so the width ends at the last button's Right plus 2; with no
        // buttons, only Height changes.
        Width = tbb.Rectangle.Right + 2;
        this.Invalidate(tbb.m_Rectangle);
      }
    }
    internal void ArrangeButtonsVertically() 
    {
    }

    internal int GetMaxButtonHeight(bool recalc) 
    {
      int maxHeight = 0;
      foreach (NToolBarButton tbb in m_Buttons)
      {
        if(recalc)
          tbb.RecalcRectangle();
        maxHeight = Math.Max(maxHeight, tbb.Rectangle.Height);
      }
      return maxHeight;
    }

    internal int GetMaxButtonWidth() 
    {
      int maxWidth = 0;

      foreach (NToolBarButton tbb in m_Buttons)
      {
        // Unlike GetMaxButtonHeight, this always recalculates each button's rectangle before
        // measuring.
        tbb.RecalcRectangle();
        Rectangle r = tbb.m_Rectangle;
        maxWidth = Math.Max(maxWidth, r.Width);
      }
      return maxWidth;
    }

    /// <summary>
    /// Gives accept to move the toolbar to the specified coordinate.
    /// </summary>
    /// <param name="newLoc">The new location.</param>
    /// <returns>True if space is enough in the new location to place the specified toolbar</returns>
    internal bool CanAcceptLocation(Point newLoc)
    {
      // A toolbar that is the parent's only child is always accepted. Otherwise the candidate is
      // widened by 2 pixels to keep a gap and is rejected if it overlaps any visible sibling.
      if (Parent.Controls.Count == 1)
        return true;
      Size newSize = new Size(this.Size.Width+2, this.Size.Height);
      Rectangle newRectangle = new Rectangle(newLoc, newSize);

      foreach (Control ctl in Parent.Controls)
      {
        if (  ctl.Visible 
              && ctl != this
              && Rectangle.Intersect(newRectangle, ctl.Bounds) != Rectangle.Empty
           )
          return false;
      }
      return true;
    }

    /// <summary>
    /// Returns the correct left position for the ToolBar
    /// </summary>
    /// <param name="newX">The specified left position.</param>
    /// <returns>The optimal left position for the ToolBar</returns>
    internal int GetCorrectLeftPosition(int newX)
    {
      int ownIndexOfSibling = Parent.Controls.IndexOf(this);

      //	Find the left visible sibling
      Control leftVisibleSibling = null;
      // "Left" here means earlier in Parent.Controls order, not a smaller X. Without such a
      // sibling the toolbar snaps to x=0; otherwise it is clamped 2 pixels past the neighbour:
      // neighbour Right 120 and newX 100 give 122.
      leftVisibleSibling = GetLeftVisibleToolBar();

      if (leftVisibleSibling == null)
        return 0;

      //	There are some visible elements on the left
      if (newX < leftVisibleSibling.Right + 2)
        newX = leftVisibleSibling.Right + 2;
      return newX;
    }
    /// <summary>
    /// Returns the correct right position for the ToolBar
    /// </summary>
    /// <param name="newX">The specified right position.</param>
    /// <returns>The optimal left position for the ToolBar</returns>
    internal int GetCorrectRightPosition(int newX)
    {
      // A toolbar at x=0, or one with no visible right sibling, keeps its current Left and ignores
      // newX. Otherwise it is clamped: sibling Left 300, Width 80 and newX 250 give 250+80+2 = 332
      // > 300, so newX becomes 218.
      if (Left == 0) 
        return Left;
      Control rightVisibleSibling = GetRightVisibleToolBar();

      if (rightVisibleSibling == null)
        return Left;

      //	There are some visible elements on the right
      if (newX+Width+2 > rightVisibleSibling.Left)
        newX = rightVisibleSibling.Left - Width - 2;
      return newX;
    }

    /// <summary>
    /// Finds the first visible toolbar on the left
    /// </summary>
    internal Control GetLeftVisibleToolBar()
    {
      // Walks Parent.Controls backwards from this toolbar and skips hidden controls;
      // GetRightVisibleToolBar walks forwards the same way.
      int ownIndex = Parent.Controls.IndexOf(this);
      if (ownIndex == 0) 
        return null;

      int myIndex = ownIndex-1;
      while(myIndex >= 0)
      {
        Control neibor = Parent.Controls[myIndex];
        if (neibor.Visible)
          return neibor;
        myIndex--;
      }
      return null;
    }
    /// <summary>
    /// Finds the first visible toolbar on the right
    /// </summary>
    internal Control GetRightVisibleToolBar()
    {
      int ownIndex = Parent.Controls.IndexOf(this);
      if (ownIndex == Parent.Controls.Count-1) 
        return null;

      int myIndex = ownIndex+1;
      while(myIndex <= Parent.Controls.Count-1)
      {
        Control neibor = Parent.Controls[myIndex];
        if (neibor.Visible)
          return neibor;
        myIndex++;
      }
      return null;
    }

    /// <summary>
    /// Called internally when a button is clicked
    /// </summary>
    internal void OnButtonClick(NToolBarButton button)
    {
      // Control and separator styles never click. The command runs before ButtonClick is raised,
      // and the event's sender is the button, not the toolbar.
      if(button.Style == NToolBarButtonStyle.Control) return;
      if(button.Style == NToolBarButtonStyle.Separator) return;
      if(button.Enabled)
      {
        Invalidate(button.m_Rectangle);
        m_PressedButton = null;
        if (button.Command != null)
          button.Command.Execute(null);
        if (this.ButtonClick != null)
          ButtonClick(button, new EventArgs());
      }
    }

    /// <summary>
    /// Raises the ButtonDropDown event
    /// </summary>
    internal void OnButtonDropDown(NToolBarButton tbb)
    {
      // Acts as a toggle: if the menu is already showing, the call only hides it. ButtonDropDown
      // is raised before the popup is shown, placed against the button's screen rectangle.
      if(tbb.Enabled && tbb.ContextMenu != null)
      {
        Rectangle toolBarRectangle = this.RectangleToScreen(tbb.Rectangle);

        if(tbb.ContextMenu.Visible)
        {
          tbb.ContextMenu.HidePopupWindow();
          return;
        }
        if(ButtonDropDown != null)
          ButtonDropDown(tbb, new EventArgs());
        tbb.ContextMenu.ShowPopupWindow(toolBarRectangle, this);
        m_DroppedDownButton = tbb;
        // The handler is added on every opening; PopupWindowHided removes it again when the menu
        // closes.
        tbb.ContextMenu.WindowHide += new EventHandler(PopupWindowHided);
        Invalidate(tbb.Rectangle);      
      }
    }
    #endregion

    #region Events
    public event EventHandler ButtonClick;
    public event EventHandler ButtonDropDown;
    #endregion

    #region Properties
    internal bool DesignTime { get { return this.DesignMode; } }
    /// <summary>
    /// The value lives only in m_Text and is not passed to the base Control.Text.
    /// </summary>
    public string Text { get { return m_Text; } set { m_Text = value; } }
    public Size ButtonSize 
    { 
      get { return m_ButtonSize;} 
      set 
      { 
        // Smaller sizes are ignored without notice. The control only grows to fit the new cell,
        // never shrinks, and then lays the buttons out again.
        if (value.Width < 22 || value.Height < 22) return; 
        m_ButtonSize = value;
        if(value.Width+10 > this.Width)
          Width = value.Width + 10;
        if (value.Height+4 > this.Height)
          Height = value.Height + 4;
        this.ArrangeButtons();
      } 
    }

    private bool ShouldSerializeButtonSize()
    {
      // The designer writes ButtonSize into the form code only when it differs from the 22x22
      // default set in the constructor.
      Size defaultSize = new Size(22, 22);
      return (m_ButtonSize != defaultSize);
    }

    /// <summary>
    /// Content visibility makes the designer serialize the buttons inside the collection rather
    /// than assigning a new collection.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public NToolBarButtonCollection Buttons { get {return m_Buttons;} set { m_Buttons = value;} }
    public ImageList ImageList 
    { 
      get { return m_ImageList;} 
      set 
      { 
        // A new image list can change button sizes, so the buttons are laid out again and Refresh
        // repaints at once.
        this.m_ImageList = value;
        this.ArrangeButtons();
        this.Refresh();
      }
    }

    private bool ShouldSerializeImageList()
    {
      return (m_ImageList != null);
    }
    #endregion


    /// <summary>
    /// Runs when the dropped-down menu closes: it clears the pressed and dropped-down state and
    /// unsubscribes. Removing with a new delegate works because delegates compare equal when their
    /// target and method match.
    /// </summary>
    private void PopupWindowHided(object sender, EventArgs e)
    {
      if (m_PressedButton != null)
      {
        this.Invalidate(m_PressedButton.Rectangle);
        m_PressedButton = null;
      }
      if (m_DroppedDownButton != null)
      {
        this.m_DroppedDownButton.ContextMenu.WindowHide -= new EventHandler(PopupWindowHided);
        Invalidate(m_DroppedDownButton.Rectangle);
        m_DroppedDownButton = null;
      }
    }

  }
}
