using System;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.IO;
using System.ComponentModel;

using ZenlaRen.UIControls.CommandBars.Persistency;
using ZenlaRen.UIControls.Menus;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	/// Defines a command bar Control that hosts rows of NToolBar controls.
	/// </summary>
	[ToolboxItem(false)]
	public class NCommandBar : Control
	{
		#region Constructors

		/// <summary>
		/// Constructs an instance of NCommandBar.
		/// </summary>
		public NCommandBar()
		{
			Dock					= DockStyle.Top;

			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint                   , true);
			SetStyle(ControlStyles.DoubleBuffer                , true);
			SetStyle(ControlStyles.AllPaintingInWmPaint        , true);

			m_arrToolBars			= new ArrayList();
			m_bAllowCustomize		= true;

			m_ToolBarsMenu			= new ContextMenu();
			this.ContextMenu		= m_ToolBarsMenu;
			this.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
		}
		#endregion Constructors

		#region Methods
		
		/// <summary>
		/// This methods needs to be overriden in derived classes.
		/// </summary>
		public virtual void ShowEditor()
		{
		}

		/// <summary>
		/// Adds the specified toolbar to the specified row. 
		/// </summary>
		/// <param name="toolbar"></param>
		/// <param name="rowIndex"></param>
		public void AddToolBar(NToolBar toolbar, int rowIndex)
		{
			if(toolbar == null)
				return;

			SuspendLayout();

			toolbar.VisibleChanged  += new EventHandler(ToolBarVisibleChanged);

			m_arrToolBars.Add(toolbar);

			NCommandBarRow row;

			if(rowIndex >= 0 && rowIndex < Controls.Count)
			{
				row					= Controls[rowIndex] as NCommandBarRow;
				row.Controls.Add(toolbar);
			}
			else
			{
				row					= new NCommandBarRow();
				row.Controls.Add(toolbar);

				Controls.Add(row);
			}

			ResumeLayout();
		}

		/// <summary>
		/// Removes the specified toolbar from the control.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public bool RemoveToolBar(string name)
		{
			NToolBar toolband		= GetToolBar(name);

			if(toolband != null)
			{
				toolband.VisibleChanged -= new EventHandler(ToolBarVisibleChanged);

				m_arrToolBars.Remove(toolband);

				NCommandBarRow row		= toolband.Parent as NCommandBarRow;

				row.Controls.Remove(toolband);

				if(row.Controls.Count == 0)
					Controls.Remove(row);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets a NToolBar with the specified name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public NToolBar GetToolBar(string name)
		{
			foreach(NToolBar bar in m_arrToolBars)
			{
				if(bar.Text == name)
					return bar;
			}
			
			return null;
		}

		/// <summary>
		/// Clears all toolbars from the control.
		/// </summary>
		public void ClearToolBars()
		{
			Controls.Clear();

			foreach(NToolBar bar in m_arrToolBars)
				bar.Controls.Clear();
			
			m_arrToolBars.Clear();
		}

		/// <summary>
		/// Saves the state of the control to a file.
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public virtual bool SaveState(string filePath)
		{
			Stream stream			= File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);

			if(stream == null)
				return false;

			BinaryFormatter bf		= new BinaryFormatter();

			NCommandBarState state	= new NCommandBarState(this);

			bf.Serialize(stream, state); 

			stream.Close();

			return true;
		}
		
		/// <summary>
		/// Saves the state of the toolbar using the specified Stream object.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public virtual bool SaveState(Stream stream)
		{
			if(stream == null)
				return false;

			BinaryFormatter bf			= new BinaryFormatter();
			
			NCommandBarState state		= new NCommandBarState(this);

			bf.Serialize(stream, state);

			return true;
		}
		
		/// <summary>
		/// Sets the state of the control from a file. 
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public virtual bool LoadState(string filePath)
		{
			if(!File.Exists(filePath))
				return false;

			Stream stream				= File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);

			if(stream == null)
				return false;

			BinaryFormatter bf			= new BinaryFormatter();
			bf.Binder					= new ZenlaRen.Diagram.NDocumentState.MySeBinder();
			
			NCommandBarState state		= (NCommandBarState)bf.Deserialize(stream);

			if(state == null)
				return false;

			stream.Close();

			this.ResolveState(state);
			
			return true;
		}
		
		/// <summary>
		/// Sets the state of the control.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public virtual bool LoadState(Stream stream)
		{
			if(stream == null)
				return false;

			BinaryFormatter bf			= new BinaryFormatter();
			bf.Binder					= new ZenlaRen.Diagram.NDocumentState.MySeBinder();
			
			NCommandBarState state		= (NCommandBarState)bf.Deserialize(stream);

			if(state == null)
				return false;

			ResolveState(state);
			
			return true;
		}

		/// <summary>
		/// Used to resolve the state object.
		/// </summary>
		/// <param name="state"></param>
		protected virtual void ResolveState(NCommandBarState state)
		{
			this.SuspendLayout();

			this.Controls.Clear();

			foreach(NToolBar bar in m_arrToolBars)
				bar.Controls.Clear();

			m_arrToolBars.Clear();

			this.Dock						= state.m_DockStyle;

			foreach(NCommandBarRowState rowState in state.m_arrRows)
			{
				NCommandBarRow row			= new NCommandBarRow();

				row.m_Layout				= rowState.m_Layout;

				foreach(NToolBarState barState in rowState.m_arrToolBars)
				{
					NToolBar bar			= new NToolBar();

					bar.m_ButtonSize		= barState.m_ButtonSize;
					bar.m_Text				= barState.m_Text;
					bar.VisibleChanged		+= new EventHandler(ToolBarVisibleChanged);
					bar.m_bDefaultToolBar	= barState.m_bDefaultToolBar;

					foreach(NToolBarButtonState buttonState in barState.m_arrButtons)
					{
						NToolBarButton button		= new NToolBarButton();

						button.m_Style				= buttonState.m_Style;

						bar.Buttons.Add(button);
						
						if(m_Manager != null && buttonState.m_iCommandID != -1)
						{
							NCommand command			= m_Manager.GetCommand(buttonState.m_iCommandID);

							if(buttonState.m_Shortcut != null)
								command.Shortcut			= buttonState.m_Shortcut;

							button.m_Command			= command;
							button.UpdateFromCommand();
						}
					}

					row.Controls.Add(bar);

					m_arrToolBars.Add(bar);

					bar.Visible				= barState.m_bVisible;
				}

				this.Controls.Add(row);
			}

			this.InitContextMenu();

			this.ResumeLayout();
		}

		/// <summary>
		/// Used internally to resize.
		/// </summary>
		internal void UpdateHeight()
		{
			int iHeight					= 5;

			m_bUpdatingRows				= true;

			foreach(Control ctrl in this.Controls)
			{
				if(ctrl.Visible)
					iHeight						+= ctrl.Height;
			}
			
			if(iHeight > 5)
				iHeight -= 5;

			this.Height					= iHeight;
			m_bUpdatingRows				= false;
		}

		/// <summary>
		/// Initializes the context menu.
		/// </summary>
		protected virtual void InitContextMenu()
		{
			NOwnerDrawMenuItem item;

			EventHandler clickHandler		= new EventHandler(ContextMenuItemClicked);

			ArrayList arrMenus				= new ArrayList();
			ArrayList arrStrings			= new ArrayList();

			foreach(NToolBar bar in m_arrToolBars)
			{
				item						= new NOwnerDrawMenuItem(bar.ToString());

				if(bar.Visible) 
					item.Checked			= true;

				item.Param					= bar;

				arrMenus.Add(item);
				arrStrings.Add(bar.ToString());
			}

			MenuItem[] itemsMenu			= new MenuItem[arrMenus.Count];
			string[] items					= new string[arrStrings.Count];
			
			for(int i=0; i<itemsMenu.Length; i++)
				itemsMenu[i]			    = arrMenus[i] as MenuItem;

			for(int i=0; i<items.Length; i++)
				items[i]					= arrStrings[i] as string;
			
			Array.Sort(items, itemsMenu);

			foreach(MenuItem toSet in itemsMenu)
				this.ContextMenu.MenuItems.Add(toSet);

			item							= new NOwnerDrawMenuItem("-");
			this.ContextMenu.MenuItems.Add(item);

			item							= new NOwnerDrawMenuItem("Customize...");
			this.ContextMenu.MenuItems.Add(item);


			foreach(NOwnerDrawMenuItem i in this.ContextMenu.MenuItems)
			{
				if(i.Text != "-")
					i.Click		+= clickHandler;
			}
		}

		/// <summary>
		/// Overrides the System.Windows.Forms.Control's OnResize event and updates the height.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e)
		{
			if(!m_bUpdatingRows)
				this.UpdateHeight();

			base.OnResize (e);
		}

		/// <summary>
		/// Overrides the System.Windows.Forms.Control's OnControlAdded event, rejects controls that are not rows and updates the height.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if(!(e.Control is NCommandBarRow))
			{
				this.Controls.Remove(e.Control);
				return;
			}
			
			this.UpdateHeight();
			base.OnControlAdded (e);
		}

		/// <summary>
		/// Overrides the System.Windows.Forms.Control's OnControlRemoved event and updates the height.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			this.UpdateHeight();
			base.OnControlRemoved (e);
		}
		#endregion Methods

		#region Event Delegates

		/// <summary>
		/// Occurs when a menu item has been clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ContextMenuItemClicked(object sender, EventArgs e)
		{
			NOwnerDrawMenuItem menuItem		= sender as NOwnerDrawMenuItem;

			if(menuItem.Text != "Customize...")
			{
				NToolBar menuBar			= menuItem.Param as NToolBar;

				if(!menuBar.Parent.Visible)
					menuBar.Parent.Visible = true;

				menuBar.Visible			= !menuBar.Visible;
				menuItem.Checked			= menuBar.Visible;
			}
			else if(menuItem.Text == "Customize...")
			{
				this.ShowEditor();
			}
		}

		/// <summary>
		/// Occurs when the context menu is popping up.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			this.ContextMenu.MenuItems.Clear();

			if(!this.m_bAllowCustomize)
				return;

			InitContextMenu();
		}

		/// <summary>
		/// Occurs when a toolband changes visibility.
		/// </summary>
		private void ToolBarVisibleChanged(object sender, EventArgs e)
		{
			NToolBar toolBar				= sender as NToolBar;

			if(toolBar.Parent == null)
				return;

			if(toolBar.Visible)
			{
				toolBar.Parent.Visible		= true;
				(toolBar.Parent as NCommandBarRow).RepositionBars();
			}
			else
			{
				NCommandBarRow row			= toolBar.Parent as NCommandBarRow;

				if(!row.HasVisibleToolBars())
					row.Visible				= false;
			}
		}
		#endregion Event Delegates

		#region Properties

		/// <summary>
		/// Gets or sets the DockStyle for the control. Currently supported dock styles are DockStyle.Top and DockStyle.Bottom.
		/// </summary>
		[DefaultValue(DockStyle.Top)]
		[Category("Nevron NCommandBar")]
		[Description("Gets or sets the DockStyle for the control. Currently supported dock styles are DockStyle.Top and DockStyle.Bottom.")]
		public new DockStyle Dock
		{
			get
			{
				return base.Dock;
			}
			set
			{
				if ( value != DockStyle.Bottom && value != DockStyle.Top)
					return;

				base.Dock = value;
			}
		}

		/// <summary>
		/// Gets or sets a value whether run-time customizing of the command bar is allowed.
		/// </summary>
		[DefaultValue(true)]
		[Category("Nevron NCommandBar")]
		[Description("Gets or sets a value whether run-time customizing of the command bar is allowed.")]
		public bool AllowCustomize
		{
			get
			{
				return m_bAllowCustomize;
			}
			set
			{
				m_bAllowCustomize					= value;
			}
		}

		/// <summary>
		/// Gets an ArrayList of all Toolbars in the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ArrayList ToolBars
		{
			get
			{
				return this.m_arrToolBars;
			}
		}

		#endregion Properties

		#region Fields

		/// <summary>
		/// Context menu associated with this control.
		/// </summary>
		[NonSerialized]
		internal ContextMenu m_ToolBarsMenu;

		/// <summary>
		/// Manager associated with this control.
		/// </summary>
		[NonSerialized]
		internal NCommandManager m_Manager;

		/// <summary>
		/// Determines whether the control can be customized at run-time.
		/// </summary>
		protected bool m_bAllowCustomize;

		/// <summary>
		/// Array of all toolbar objects added to this control.
		/// </summary>
		protected ArrayList m_arrToolBars;

		/// <summary>
		/// Used internally to suspend updating rows.
		/// </summary>
		[NonSerialized]
		internal bool m_bUpdatingRows;
		#endregion Fields
	}
}
