using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using ZenlaRen.UIControls.Designers;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	/// Represents a button on a NToolBar
	/// </summary>
	[Serializable]
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class NToolBarButton: Component
	{
		/// <summary>
		/// Bounds in toolbar client coordinates; empty until RecalcRectangle runs and the toolbar
		/// positions the button.
		/// </summary>
		internal Rectangle			m_Rectangle;
		internal NToolBarButtonStyle	m_Style;
		/// <summary>
		/// Parent, popup and hosted control are left out of serialization; RegisterButton sets the
		/// parent again on Add or Insert.
		/// </summary>
		[NonSerialized] internal NToolBar m_Parent;
		[NonSerialized] internal NPopupWindow	m_ContextMenu;
		[NonSerialized] internal Control		m_Control;
        internal object             m_Tag;

		internal bool				m_bPushed;
		internal bool				m_bEnabled;
		internal int				m_iImageIndex;
		internal string				m_sTooltip;
		internal NCommand			m_Command;
		#region Constructors/Destructors
		/// <summary>
		/// Constructs a NToolBarButton.
		/// </summary>
		public NToolBarButton()
		{
			m_Style = NToolBarButtonStyle.Push;
			m_Rectangle = Rectangle.Empty;
			m_Parent = null;
			m_sTooltip = "";
			m_bEnabled = true;
			// -1 means no image; GetImage treats it and any out-of-range index as "no image".
			m_iImageIndex = -1;
		}

		/// <summary>
		/// Constructs a NToolBarButton and initializes properties.
		/// </summary>
		/// <param name="command">A command to assign to this button</param>
		public NToolBarButton(NCommand command): this()
		{
			m_sTooltip = "";
			m_Command = command;
		}

		/// <summary>
		/// Creates a copy of a NToolBarButton
		/// </summary>
		/// <param name="tbb">Button to be cloned</param>
		public NToolBarButton(NToolBarButton tbb)
		{
			m_bEnabled = true;
			m_Style = tbb.m_Style;
			m_sTooltip = tbb.m_sTooltip;
			m_ContextMenu = tbb.m_ContextMenu;
            m_Tag = tbb.m_Tag;
			m_iImageIndex = tbb.m_iImageIndex;
			m_Command = tbb.m_Command;
		}

		/// <summary>
		/// Sets the variables to NULL or releases any Unmanaged items.
		/// </summary>
		/// <param name="disposing">set TRUE to release all resources</param>
		protected override void Dispose(bool disposing)
		{
			// The context menu is disposed only at design time. At run time the popup may be
			// shared with a command or a clone, so it is left alive.
			if(DesignMode && m_ContextMenu!=null)
				m_ContextMenu.Dispose();

            m_Tag = null;
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Return the text representation of this object
		/// </summary>
		public override string ToString()
		{
			if(m_Command!=null)
				return m_Command.Description;
			return m_Style.ToString();
		}
		#region Control Rectangle Calculation/Drawing
		/// <summary>
		/// Sizes the button at origin 0,0 and leaves positioning to the toolbar. With no parent it
		/// falls back to 22x22. A drop-down adds a 14-pixel arrow strip, so a 22x22 button becomes
		/// 36x22.
		/// </summary>
		internal void RecalcRectangle()
		{
			Size	szButton;
			if(m_Parent==null)
				szButton = new Size(22, 22);
			else
				szButton = m_Parent.ButtonSize; 

			switch( m_Style )
			{
				case NToolBarButtonStyle.DropDown:
					m_Rectangle = new Rectangle(0, 0, szButton.Width + 14, szButton.Height);
					break;
				case NToolBarButtonStyle.Push:
				case NToolBarButtonStyle.Toggle:
					m_Rectangle = new Rectangle(0, 0, szButton.Width, szButton.Height);
					break;
				case NToolBarButtonStyle.Separator:
					// A separator is a fixed 5x4 strip, and DrawSeparator draws its line 2 pixels
					// in.
					m_Rectangle = new Rectangle(0,0, 5, 4);
					break;
				case NToolBarButtonStyle.Control:
					if(m_Control!=null)
					{
						m_Rectangle = new Rectangle(0, 0, m_Control.Width, m_Control.Height);
					}
					else
						m_Rectangle = Rectangle.Empty;
					break;
			}
		}

		/// <summary>
		/// Centres a 16x16 image in the button, leaving out the 14-pixel arrow strip. For a 36x22
		/// drop-down at 0,0: x = (36-16-14)/2 = 3 and y = (22-16)/2 = 3.
		/// </summary>
		internal Rectangle GetImageRect()
		{
			int width, height;
			int x, y;
			width = height = 16;
			if( m_Style == NToolBarButtonStyle.DropDown )
				x = m_Rectangle.Left + ((m_Rectangle.Width - 16 - 14)/2);
			else
				x = m_Rectangle.Left + ((m_Rectangle.Width - 16)/2);
			y = m_Rectangle.Top + ((m_Rectangle.Height - height)/2);
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// This is the 14-pixel strip on the right that RecalcRectangle adds for DropDown buttons.
		/// </summary>
		internal Rectangle GetArrowRect()
		{
			return new Rectangle(m_Rectangle.Right - 14, m_Rectangle.Top, 14, m_Rectangle.Height);
		}

		/// <summary>
		/// Without a command the image comes from the parent's image list, so m_Parent must be set.
		/// With a command, the command's own image list and index are used instead.
		/// </summary>
		internal Image GetImage()
		{
			if(m_Command==null)
			{
				if(m_Parent.m_ImageList==null)
					return null;
				if(m_iImageIndex==-1 || m_iImageIndex > m_Parent.m_ImageList.Images.Count - 1)
					return null;
				return m_Parent.m_ImageList.Images[m_iImageIndex];
			}
			else
			{
				if(m_Command.ImageList==null)
					return null;
				if(m_Command.ImageIndex>-1 && m_Command.ImageIndex < m_Command.ImageList.Images.Count)
					return m_Command.ImageList.Images[m_Command.ImageIndex];
				return null;
			}
		}

		/// <summary>
		/// Update Properties from command
		/// </summary>
		public void UpdateFromCommand()
		{
			if(m_Command==null)
				return;
			switch(Command.CommandType)
			{
				case NCommandType.Method:
					if(m_Style != NToolBarButtonStyle.Push)
						Style = NToolBarButtonStyle.Push;
					break;
				case NCommandType.Check:
					if(m_Style != NToolBarButtonStyle.Toggle)
						Style = NToolBarButtonStyle.Toggle;
					Pushed = Command.IsChecked();
					break;
				case NCommandType.Choice:
					if(m_Style != NToolBarButtonStyle.DropDown)
						Style = NToolBarButtonStyle.DropDown;
					// An existing menu is kept, so GetDropMenu is only called the first time.
					if(ContextMenu==null)
						ContextMenu = Command.GetDropMenu();
					Pushed = Command.IsChecked();
					break;
				case NCommandType.Radio:
					if(m_Style != NToolBarButtonStyle.Control)
						Style = NToolBarButtonStyle.Control;
					if(Control==null)
					{
						Control = m_Command.GetCommandControl();
						// Without a parent the control is not added yet; RegisterButton adds it
						// when the button joins a toolbar.
						if (m_Parent != null)
							m_Parent.Controls.Add(Control);
					}
					break;
			}
			// Runs for every command type, including types not handled by the switch.
			Enabled = m_Command.CanExecute();
		}

		internal void DrawButton(Graphics g)
		{
			// Control-style buttons draw nothing here, because the hosted control paints itself.
			switch( m_Style )
			{
				case NToolBarButtonStyle.Push:
				case NToolBarButtonStyle.Toggle:
					DrawPushButton(g);
					break;
				case NToolBarButtonStyle.Separator:
					DrawSeparator(g);
					break;
				case NToolBarButtonStyle.DropDown:
					DrawDropDownButton(g);
					break;
			}
		}

		/// <summary>
		/// Draws a button to the specified graphics object
		/// </summary>
		/// <param name="g">Graphics object</param>
		protected void DrawPushButton(Graphics g)
		{
			Rectangle rImage = GetImageRect();
			if(!m_bEnabled) //this button is disabled
			{
				DrawImage(g, rImage, true, false, 0, 0);
				return;
			}

			Rectangle r = m_Rectangle;
			bool bHighlight = (this == m_Parent.m_HoveredButton);
			bool bPressed = (this == m_Parent.m_PressedButton);
			bool bHovered = m_Rectangle.Contains(m_Parent.PointToClient(Control.MousePosition));
			SolidBrush brush = new SolidBrush(Color.Empty);
			bool boolRect = false;
			// Normal
			if(bHighlight && !bPressed)
			{
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 100);
				boolRect = true;
				g.FillRectangle(brush, r);
				if (!m_bPushed)
					DrawImage(g, rImage, true, false, 1, 1);
				if (!m_bPushed)
					DrawImage(g, rImage, false, false, -1, -1);
				else
					DrawImage(g, rImage, false, false, 0, 0);
			}
			else if ( bPressed ) // Pressed
			{
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 150);
				boolRect = true;
				g.FillRectangle(brush, m_Rectangle);
				// If the pointer has left a pressed button, it is drawn raised again so the user
				// can see releasing there will not click.
				if(bHovered)
					DrawImage(g, rImage, false, false, 0, 0);
				else
				{
					DrawImage(g, rImage, true, false, 1, 1);
					DrawImage(g, rImage, false, false, -1, -1);
				}
			}
			else //Normal
			{
				if(m_bPushed)
				{
					brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 50); 
					g.FillRectangle(brush, m_Rectangle);
					boolRect = true;
				}
				DrawImage(g, rImage, false, true, 0, 0);
			}
			if(boolRect)
			{
				// DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
				// border inside the button.
				r.Width -= 1;
				r.Height -= 1;
				g.DrawRectangle(SystemPens.Highlight, r);
			}
			brush.Dispose();
		}
		protected void DrawSeparator(Graphics g)
		{
			// A separator is drawn only in a horizontal row; in a vertical row or outside a row it
			// is left blank.
			if(m_Parent.Parent is NCommandBarRow)
			{
				RowLayout layout = (m_Parent.Parent as NCommandBarRow).m_Layout;
				if(layout == RowLayout.Horz)
					g.DrawLine(SystemPens.ControlDark, m_Rectangle.Left + 2,
						m_Rectangle.Top + 2, m_Rectangle.Left + 2, m_Rectangle.Bottom -2);
			}
		}
		protected void DrawDropDownButton(Graphics g)
		{
			Rectangle rImage = GetImageRect();
			if(!m_bEnabled)
			{
				DrawImage(g, rImage, true, false, 0, 0);
				DrawDropDownArrow(g);
				return;
			}
			Rectangle r = m_Rectangle;
			SolidBrush brush = new SolidBrush(Color.Empty);
			Color borderColor = SystemColors.Highlight;
			bool bRectDrawn = false;
			bool bHighlight = (this == m_Parent.m_HoveredButton);
			// Precedence is hover (when neither pressed nor dropped), then pressed, then dropped,
			// then normal.
			bool bDropped = (this == m_Parent.m_DroppedDownButton);
			bool bPressed = (this == m_Parent.m_PressedButton);

			if( bHighlight && !bPressed && !bDropped)
			{
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 100);
				bRectDrawn = true;
				g.FillRectangle(brush, r);
				g.DrawLine(SystemPens.Highlight, r.Right - 14, r.Top,
							r.Right - 14, r.Bottom - 1);

				DrawDropDownArrow(g);
				DrawImage(g, rImage, true, false, 1, 1);
				DrawImage(g, rImage, false, false, -1, -1);
			}
			else if ( bPressed )
			{
				brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 150);
				bRectDrawn = true;
				g.FillRectangle(brush, r);
				g.DrawLine(SystemPens.Highlight, r.Right - 14, r.Top,
					r.Right - 14, r.Bottom - 1);

				DrawDropDownArrow(g);
				DrawImage(g, rImage, false, false, 0, 0);
			}
			else if (bDropped)
			{
				// While the menu is open the button is filled with the toolbar back colour and a
				// dark border.
				brush.Color = m_Parent.BackColor;
				bRectDrawn = true;
				borderColor = SystemColors.ControlDarkDark;
				g.FillRectangle(brush, m_Rectangle);
				DrawDropDownArrow(g);
				DrawImage(g, rImage, false, false, -1, -1);
			}
			else //Normal
			{
				if(m_bPushed)
				{
					brush.Color = NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 50); 
					g.FillRectangle(brush, m_Rectangle);
					bRectDrawn = true;
				}
				DrawDropDownArrow(g);
				DrawImage(g, rImage, false, true, 0, 0);
			}

			if(bRectDrawn)
			{
				r.Width -= 1;
				r.Height -= 1;
				g.DrawRectangle(new Pen(borderColor), r);
			}
			brush.Dispose();
		}
		protected void DrawImage(Graphics g, Rectangle r, bool disabled, bool fade, int xOffset, int yOffset)
		{
			Image image = GetImage();
			if(image == null)
				return;
			NDrawHelper.DrawImage(g, image,r, xOffset, yOffset, disabled, fade);
		}
		protected void DrawDropDownArrow(Graphics g)
		{
			Color color = Color.Empty;
			if(m_bEnabled)
				color = m_Parent.ForeColor;
			else
				color = SystemColors.GrayText;
			
			// "6" is passed to DrawGlyph as the arrow glyph, sized from the parent font.
			NDrawHelper.DrawGlyph(g, "6", GetArrowRect(), 
									color, m_Parent.Font.SizeInPoints);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the parent of this NToolBarButton
		/// </summary>
		[Browsable(false)]
		public NToolBar Parent
		{
			get
			{
				return m_Parent;
			}
		}

		/// <summary>
		/// Gets or sets the context menu (drop down menu) of this button.
		/// Applies only to DropDown buttons.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public NPopupWindow ContextMenu
		{
			get
			{
				return m_ContextMenu;
			}
			set
			{
				// Assignment is silently ignored unless Style is DropDown, so set Style first.
				if( value == m_ContextMenu 
                    || (m_Style != NToolBarButtonStyle.DropDown) )
					return;

				m_ContextMenu = value;
			}
		}

		/// <summary>
		/// The control this button will display. Applies only with
		/// Style set to NToolBarButtonStyle.Control
		/// </summary>
		[DefaultValue(null),
        Description("The control this button will display. Applies only with Style set to NToolBarButtonStyle.Control")]
		public Control Control
		{
			get { return m_Control; }
			set 
			{ 
				// Ignored unless Style is Control. Assigning a control also adds it to the
				// parent's Controls.
				if( m_Style != NToolBarButtonStyle.Control )
					return;
				m_Control = value;
				if( m_Parent != null )
					m_Parent.Controls.Add(m_Control);
			}
		}

		/// <summary>
		/// Gets or sets the enabled state of the button.
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled
		{
			get{ return m_bEnabled; }
			set
			{ 
				if( value == m_bEnabled )
					return;

				m_bEnabled = value;

				// Repaints the old bounds and keeps a hosted control's Enabled state in step.
				if( m_Parent != null )
					m_Parent.Invalidate(m_Rectangle);
				if( m_Control!=null )
					m_Control.Enabled = m_bEnabled;				
			}
		}


		/// <summary>
		/// Gets or sets the object that contains data about the button that 
		/// aren't associated with a style.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public object Tag
		{
			get{ return m_Tag; }
			set{ m_Tag = value; }
		}

		/// <summary>
		/// Returns the bounding rectangle of this button
		/// </summary>
		[DefaultValue(typeof(Rectangle), "Empty")]
		public Rectangle Rectangle
		{
			get
			{
				return m_Rectangle;
			}
		}

		/// <summary>
		/// Changes the style (type) of this button
		/// </summary>
		[Description("The style of the button"), 
        DefaultValue(ToolBarButtonStyle.PushButton)]
		public NToolBarButtonStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				if( value == m_Style)
					return;
				// Changing the style does not recalculate the rectangle or repaint; the toolbar
				// must arrange the buttons again.
				m_Style = value;
			}
		}

		/// <summary>
		/// Sets or retrieves the pushed state of the button.  Applies only if style is
		/// Toggle or DropDown.
		/// </summary>
		[DefaultValue(false)]
		public bool Pushed
		{
			get{ return m_bPushed; }
			set
			{ 
				if( value == m_bPushed)
					return;

				m_bPushed = value;
			
				if( m_Parent != null)
					m_Parent.Invalidate(m_Rectangle);
			}
		}

		/// <summary>
		/// Gets a reference to the underlying command object (if one exists) for 
		/// this button.
		/// </summary>
		[Browsable(false)]
		public NCommand Command
		{
			get{ return m_Command; }
			// Applies the command at once, which may change Style, Pushed, Enabled and the hosted
			// control.
			set
			{
				m_Command = value;
                UpdateFromCommand();
			}
		}

		/// <summary>
		/// The index of this tool bar button's image in the tool bar's ImageList
		/// </summary>
		[Browsable(false)]
		public int ImageIndex
		{
			get
			{
				return m_iImageIndex;
			}
			set
			{
				m_iImageIndex = value;
				if( m_Parent != null )
					m_Parent.Invalidate(m_Rectangle);
			}
		}

		/// <summary>
		/// The text in the ToolTip for this button.
		/// </summary>
		[DefaultValue(null)]
		public string ToolTipText
		{
			get{ return m_sTooltip; }
			set{ m_sTooltip = value; }
		}
        #endregion
    }

	/// <summary>
	/// Collection of NToolBarButton
	/// </summary>
	[Serializable]
	public class NToolBarButtonCollection: NCollectionWithEvents
	{
		[NonSerialized] internal NToolBar m_ToolBar;

		/// <summary>
		/// Constructs a ToolBarButtonCollection
		/// </summary>
		public NToolBarButtonCollection(NToolBar toolBar)
		{
			m_ToolBar = toolBar;
		}

		/// <summary>
		/// Adds a NToolBarButton to this collection
		/// </summary>
		/// <param name="button">button to add</param>
		/// <returns>index of added button</returns>
		public int Add(NToolBarButton button)
		{
			int index = List.Add(button);
			// The button is registered after it is added to the list, so ArrangeButtons sees it.
			RegisterButton ( button );
			return index;
		}

		/// <summary>
		/// Adds a range of NToolBarButton to this collection
		/// </summary>
		/// <param name="buttons">buttons to add</param>
		public void AddRange(NToolBarButton[] buttons)
		{
			foreach(NToolBarButton tbb in buttons)
				Add(tbb);
		}

		/// <summary>
		/// Insert a NToolBarButton into this collection
		/// </summary>
		/// <param name="index">insertion position</param>
		/// <param name="button">button to add</param>
		public void Insert(int index, NToolBarButton button)
		{
			List.Insert(index, button);
			RegisterButton ( button );
		}
		
		/// <summary>
		/// Returns the NToolBarButton at the specified index position
		/// </summary>
		public NToolBarButton this[int index]
		{
			get
			{
				return List[index] as NToolBarButton;
			}
		}

		/// <summary>
		/// Removes the specified NToolBarButton from this collection
		/// </summary>
		public void Remove(NToolBarButton button)
		{
			List.Remove(button);
			UnregisterButton(button);
		}

        /// <summary>
        /// Return the index of the specified button
        /// </summary>
		public int IndexOf(NToolBarButton button)
		{
			return List.IndexOf(button);
		}

		/// <summary>
		/// Returns true if button exists in this collection.
		/// </summary>
		/// <param name="tbb">button to check.</param>
		public bool Contains(NToolBarButton tbb)
		{
			return List.Contains(tbb);
		}

		/// <summary>
		/// Removes the NToolBarButton at the specified index position
		/// </summary>
		/// <param name="index">position to remove</param>
		public void RemoveAt(int index)
		{
			// The button is read before removal so it can be unregistered, which also disposes it.
			NToolBarButton tbb = this[index];
			base.RemoveAt(index);
			UnregisterButton(tbb);
		}

		/// <summary>
		/// Remove all the references
		/// </summary>
		protected override void OnClear()
		{
			foreach( NToolBarButton button in this)
			{
				if( button.Control != null )
					m_ToolBar.Controls.Remove(button.Control);
			}
			base.OnClear();
		}

		/// <summary>
		/// Hides the tool bar when it becomes empty, otherwise rearranges its buttons
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);
			if( m_ToolBar!= null )
			{
				// At run time an empty toolbar is hidden; in the designer it stays visible so it
				// can still be edited.
				if(this.Count==0 && !m_ToolBar.DesignTime)
					m_ToolBar.Visible = false;
				else
					m_ToolBar.ArrangeButtons();
			}
		}

		/// <summary>
		/// Registers the button with the specified tool bar
		/// </summary>
		public void RegisterButton ( NToolBarButton button )
		{
			button.m_Parent = m_ToolBar;
			if( button.m_Control != null )
				m_ToolBar.Controls.Add(button.m_Control);

			if(button.Command !=null)
				button.UpdateFromCommand();

			m_ToolBar.ArrangeButtons();
            if (m_ToolBar.Parent != null && (m_ToolBar.Parent as Control) is NCommandBarRow)
            {
                (m_ToolBar.Parent as NCommandBarRow).RepositionBars();
            }

		}

		/// <summary>
		/// Unregisters the button from the collection (dispose)
		/// </summary>
		public void UnregisterButton( NToolBarButton button )
		{
			if(button.Control != null)
				m_ToolBar.Controls.Remove(button.Control);
			button.m_Parent = null;
			button.Dispose();
			
			m_ToolBar.ArrangeButtons();
            if (m_ToolBar.Parent != null && (m_ToolBar.Parent as Control) is NCommandBarRow)
            {
                (m_ToolBar.Parent as NCommandBarRow).RepositionBars();
            }
        }
	}
}
