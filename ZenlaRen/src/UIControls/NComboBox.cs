/*
 * Extends the standard combo box with an optional flat look, hover tracking and an attached
 * command. When Appearance is Flat, WndProc lets the normal paint run and then DoCustomPaint draws
 * over it with PaintBorder and DrawDropDownArrow, while the non-client frame is suppressed and
 * list items are drawn in OnDrawItem. The mouse, focus and selection overrides mostly keep
 * m_bMouseOver current and call Refresh so those painters redraw with the new state. Committing a
 * selection passes SelectedItem to the command, and Enter in an editable box raises
 * SelectedTextChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.UIControls.CommandBars;

namespace ZenlaRen.UIControls
{
  [ToolboxItem(false)] 
  public class NComboBox : System.Windows.Forms.ComboBox
  {
    #region Fields

    /// <summary>
    /// Set through MouseSelect; when true, hover and focus changes trigger repaints and the border
    /// and arrow take highlight colours.
    /// </summary>
    internal bool m_bTrackMouse;
    internal bool m_bMouseOver;
    /// <summary>
    /// Executed with SelectedItem on each committed selection; null means none.
    /// </summary>
    internal NCommand m_Command;
    /// <summary>
    /// Any value but Flat leaves painting, item drawing and message handling to the base class.
    /// </summary>
    internal ControlAppearance m_Appearance;

    #endregion

    #region Events

    /// <summary>
    /// Raised only by OnKeyDown, on Enter while DropDownStyle is DropDown, so typed text can be
    /// acted on without a list selection.
    /// </summary>
    public event EventHandler SelectedTextChanged;

    #endregion

    public NComboBox()
    {
      m_bTrackMouse = false ;
      m_Appearance = ControlAppearance.Default ;
      m_Command = null;
    }

    #region overrides

    protected override void OnMouseEnter(EventArgs e)
    {
      // The repaint is skipped while focused, since focus already draws the highlighted frame.
      if (m_Appearance == ControlAppearance.Flat &&
          !this.Focused && m_bTrackMouse)
        this.Refresh();        
      m_bMouseOver = true ;
      base.OnMouseEnter (e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      if (m_Appearance == ControlAppearance.Flat &&
          !this.Focused && m_bTrackMouse )
        this.Refresh();      
      m_bMouseOver = false ;
      base.OnMouseLeave (e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      // Covers a pointer already inside without the flag set: repaints once, then marks it.
      if ( m_bTrackMouse && !m_bMouseOver )
      {
        this.Refresh() ;
        m_bMouseOver = true ;
      }
      
      base.OnMouseMove (e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // A non-selectable control hands focus to its parent in OnEnter, so the list is opened here
      // directly.
      if ( !this.Focused && !this.Selectable )      
        this.DroppedDown = true ;
    
      base.OnMouseDown (e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      // DrawDropDownArrow shows the pressed colour only while the left button is down, so the
      // release repaints it.
      if (m_Appearance == ControlAppearance.Flat &&
          e.Button == MouseButtons.Left)
        this.Refresh();

      base.OnMouseUp (e);
    }

    protected override void OnEnter(EventArgs e)
    {
      base.OnEnter (e);
      // Non-selectable instances refuse focus by passing it straight to the parent.
      if (! GetStyle(ControlStyles.Selectable))
        Parent.Focus() ;
    }

    protected override void OnLostFocus(EventArgs e)
    {
      if (m_Appearance == ControlAppearance.Flat &&
          m_bTrackMouse )
        this.Refresh();
      
      base.OnLostFocus (e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
      if (m_Appearance == ControlAppearance.Flat && m_bTrackMouse )
        this.Refresh();
      
      base.OnGotFocus (e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);

      if (DropDownStyle != ComboBoxStyle.DropDown)
        return ;
      if (e.KeyCode == Keys.Enter )          
        if (SelectedTextChanged != null )        
          SelectedTextChanged(this, new EventArgs());
    }

    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
      // Text 80 px wide with a 17 px scroll bar gives 80 + 4 + 17 = 101; Math.Max means
      // DropDownWidth only grows.
      object item = Items[e.Index];
      Size itemSize = e.Graphics.MeasureString (item.ToString(), Font).ToSize() ;
      int guessSize = itemSize.Width + 4 + SystemInformation.VerticalScrollBarWidth ;
      DropDownWidth = System.Math.Max (guessSize, DropDownWidth); 
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      if ( m_Appearance != ControlAppearance.Flat )
      {
        base.OnDrawItem (e);
        return ;
      }

      // A negative index arrives when there is no item to draw.
      if ( e.Index < 0 )
        return ;
      Graphics g = e.Graphics ;
      object item = Items[e.Index];

      bool bHighlight = false;
      Color bgcolor = this.BackColor ;

      if ( !this.Enabled )
        bgcolor = this.Parent.BackColor ;

      // Disabled items get plain background in the parent's colour and return before any text is
      // drawn.
      e.Graphics.FillRectangle(new SolidBrush(bgcolor), e.Bounds);
      if ( ! this.Enabled )      
        return;

      if ( (e.State & DrawItemState.Selected) != 0 )
      {
        // Selected rows blend Highlight over ControlLightLight at alpha 100 of 255 and get a
        // Highlight outline.
        bgcolor = NDrawHelper.CalculateColor(SystemColors.Highlight, 
                                             SystemColors.ControlLightLight, 
                                             100);
        bHighlight = true ;
      } 
      else
        bgcolor = this.BackColor;
      
      Rectangle r = e.Bounds;
      // DrawRectangle covers Width + 1 pixels, so shrinking by one keeps the outline inside
      // e.Bounds.
      r.Width -= 1;
      r.Height -= 1;
      g.FillRectangle(new SolidBrush(bgcolor), e.Bounds);      
      if (bHighlight)
        g.DrawRectangle(SystemPens.Highlight, r);
      
      StringFormat st = new StringFormat() ;
      st.LineAlignment = StringAlignment.Center ;
      st.Alignment = StringAlignment.Near;

      string str = item.ToString() ;
      // The drawn text can differ from ToString, as it passes through InsertSpacesBeforeUppers.
      str = ZenlaRen.Utility.NSystem.InsertSpacesBeforeUppers (str);      
      g.DrawString(str, this.Font, new SolidBrush(ForeColor), e.Bounds, st ) ;            
    }

        protected override void WndProc(ref Message m)
        {
            if (m_Appearance != ControlAppearance.Flat)
            {
                base.WndProc(ref m);
                return;
            }

            const int WM_PAINT = 0xF;
            const int WM_NCPAINT = 0x85;

            switch (m.Msg)
            {
                case WM_PAINT:
                    // The default paint must run first; the custom border and arrow are drawn over
                    // its result.
                    base.WndProc(ref m);
                    DoCustomPaint();
                    break;
                case WM_NCPAINT:
                    // A zero result without calling base keeps the system from drawing the
                    // non-client frame.
                    m.Result = IntPtr.Zero;
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }


        protected override void OnSelectionChangeCommitted(EventArgs e)
      {
        m_bMouseOver = false ;
        if (m_bTrackMouse)
          this.Refresh();

        // The command runs before base raises SelectionChangeCommitted, so it acts ahead of event
        // handlers.
        if (m_Command != null)
          m_Command.Execute(SelectedItem) ;   

        base.OnSelectionChangeCommitted(e);
      }

    protected override void OnSystemColorsChanged(EventArgs e)
    {      
      // Flat mode recreates the handle so the control is rebuilt with the new SystemColors values.
      if ( m_Appearance == ControlAppearance.Flat )
        RecreateHandle ();
      base.OnSystemColorsChanged (e);
    }
    
    #endregion
    

    #region XP rendering

    /// <summary>
    /// Draws an outer state rectangle and an inner BackColor one a pixel in; hover is judged from
    /// the live cursor, not m_bMouseOver.
    /// </summary>
    internal void PaintBorder(Graphics g)
    {            
      Rectangle bounds = this.ClientRectangle ;
      bounds.Width -= 1 ;
      bounds.Height -= 1;
      Point mousePoint = this.PointToClient( Control.MousePosition );
      bool bMouseOver = this.ClientRectangle.Contains(mousePoint);

      Pen p = new Pen(this.Parent.BackColor);      
      // Highlight when tracking and hovered, focused or dropped; the parent's colour when tracking
      // but idle, so the frame blends away; ControlDarkDark when tracking is off.
      if ( m_bTrackMouse && ( bMouseOver || this.Focused ||
           this.DroppedDown) )
        p.Color = SystemColors.Highlight ;
      else
        if (m_bTrackMouse)
          p.Color = this.Parent.BackColor ;      
        else
          p.Color = SystemColors.ControlDarkDark;
        
      g.DrawRectangle(p, bounds);
      bounds.Inflate(-1, -1);
      p.Color = this.BackColor ;
      g.DrawRectangle(p, bounds);
      p.Dispose();     
    }
    
    internal void DrawDropDownArrow(Graphics g)
    {   
      SolidBrush br = new SolidBrush(SystemColors.Control);
      Pen border = new Pen(this.BackColor);
      Color c = this.ForeColor;      
      Rectangle arrowRect = GetArrowRect();
          
      Point mousePoint = this.PointToClient( Control.MousePosition );
      bool leftButtonDown = (Control.MouseButtons == MouseButtons.Left);
      bool bMouseOver = this.ClientRectangle.Contains(mousePoint);

      // Pressed and dropped uses the alpha 160 blend, or ControlDark, with a Window-coloured
      // glyph; hover or focus while tracking uses the alpha 100 blend; otherwise Control.
      if ( leftButtonDown && this.DroppedDown)
      {        
        if (m_bTrackMouse)
          br.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 160);
        else
          br.Color = SystemColors.ControlDark ;
        c = SystemColors.Window ;
      }
      else if ((bMouseOver || this.Focused) && m_bTrackMouse )
        br.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 100);       

      g.FillRectangle(br, arrowRect);

      // Only the idle tracking state gets a BackColor frame; the size is restored because the
      // glyph uses the full rectangle.
      if (m_bTrackMouse && !bMouseOver && !this.Focused && !this.DroppedDown )
      {        
        arrowRect.Width-=1 ;
        arrowRect.Height-=1;
        g.DrawRectangle(border, arrowRect);        
        arrowRect.Width+=1 ;
        arrowRect.Height+=1;            
      }
      // With tracking on, the separator appears only when hovered, focused or dropped; with it
      // off, always.
      if (m_bTrackMouse)
      {
        border.Color = SystemColors.Highlight;
        if ( bMouseOver || this.Focused || this.DroppedDown)
          g.DrawLine(border, arrowRect.Left, 0, arrowRect.Left, this.Bottom) ;
      }
      else
      {        
        border.Color = SystemColors.ControlDarkDark;
        g.DrawLine(border, arrowRect.Left, 0, arrowRect.Left, this.Bottom) ;
      }
        
      StringFormat format = new StringFormat() ;
      format.LineAlignment = StringAlignment.Center ;
      format.Alignment = StringAlignment.Center;
      if ( !this.Enabled )
        c = SystemColors.GrayText ;
      
      br.Color = c ;
      // The Marlett glyph "6" is drawn centred at the control's font size, in GrayText when
      // disabled.
      Font f = new Font("Marlett", Font.SizeInPoints);
      g.DrawString("6", f, br, arrowRect, format);            

      border.Dispose() ;
      br.Dispose();
      f.Dispose();
    }


    /// <summary>
    /// Draws on a fresh Graphics outside any paint event. The arrow goes second and covers the
    /// inner border along its area, leaving the outer frame visible.
    /// </summary>
    internal void DoCustomPaint()
    {      
      Graphics g = CreateGraphics() ;      
      
      PaintBorder (g) ;
      DrawDropDownArrow(g);
      g.Dispose() ;
    }
  
    /// <summary>
    /// Width 120, height 21 and a 17 px scroll bar give x 101, y 1, width 18, height 19, ending one
    /// pixel short of the right edge so the outer border shows.
    /// </summary>
    internal Rectangle GetArrowRect()
    {
      int scrollWidth = SystemInformation.VerticalScrollBarWidth;      
      Rectangle rect = new Rectangle (this.Width - scrollWidth - 2 , 1,    
                                      scrollWidth + 1, this.Height - 2 );       
      return rect;
    }
      
    #endregion      
    #region Properties
      
    [Browsable(false)]
    public NCommand Command
    {
      get{return m_Command ;}
      set 
      {
        m_Command = value ;    
        if (m_Command != null)
        {
          // Each non-null assignment creates a ToolTip showing Description after a 300 ms delay.
          ToolTip tip = new ToolTip() ;
          tip.AutomaticDelay = 300 ;        
          tip.SetToolTip(this, m_Command.Description);            
        }
      }
    }

    [Description("Gets or sets a value whether the controlwill be automatically selected/deselected " +
                    "on mouse hover/leave")]
    [DefaultValue (false)]
    public bool MouseSelect
    {
      get{ return m_bTrackMouse ;}
      set {m_bTrackMouse = value ;}
    }

    [Description ("Gets or sets the ControlAppearance value for the combobox.")]
    [DefaultValue (ControlAppearance.Default)]
    public ControlAppearance Appearance
    {
      get{return m_Appearance ;}
      set
      {
        // Same value returns early, since the setter recreates the window handle.
        if (value == m_Appearance)
          return ;
        m_Appearance = value ;                        
        RecreateHandle ();
      }
    }

    [DefaultValue (true)]
    public new bool Selectable
    {
      get{return GetStyle (ControlStyles.Selectable);}
      set
      {
        // TabStop follows the style, so a non-selectable control is skipped by the Tab key.
        SetStyle (ControlStyles.Selectable, value );
        TabStop = value ;
      }
    }
    
    #endregion
  }
}
