/*
 * Builds the diagram control's commands, their toolbar images and the one right-click menu it
 * shows. The constructor loads the image strips first and then creates each command group from its
 * static factory. Every command in a group is given that group's image list, and all groups are
 * joined into m_arrCommands for lookup by ID and for binding to a control. On each context-menu
 * request the shared ContextMenu is emptied and refilled. It shows either commands picked by fixed
 * position for the clicked object, or the interactivity commands plus paste when nothing is under
 * the mouse.
 */
namespace ZenlaRen.Diagram.WinForm
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using System.ComponentModel;

	using ZenlaRen.UIControls.CommandBars;
	using ZenlaRen.UIControls.Menus;
	using ZenlaRen.Diagram.Commands;
	using ZenlaRen.Diagram.Format;


	/// <summary>
	/// Contains commands of diagram control. Provides access to UI of commands.
	/// </summary>
	public class ZenlaRenCommandManager : NCommandManager
	{
		#region <Fields>
		/// <summary>
		/// Stays null until BindCommandsToControl is called.
		/// </summary>
		[NonSerialized] internal  ZenlaRenControl		m_Control			= null;

		[NonSerialized] internal NLayoutBase            m_Layout            = null;
		// Diagram command container
		[NonSerialized] internal ArrayList		m_arrGridCommands			= null;
		/// <summary>
		/// Each group list holds the same command instances that InitCommands also adds to
		/// m_arrCommands. The menu code reads the standard list by fixed positions 3, 4, 5 and 6,
		/// so the factory order of that list must not change.
		/// </summary>
		[NonSerialized] internal ArrayList		m_arrStandardCommands	    = null;
		[NonSerialized] internal ArrayList		m_arrLayoutCommands		    = null;
		[NonSerialized] internal ArrayList		m_arrViewCommands			= null;
		[NonSerialized] internal ArrayList		m_arrInteractivityCommands = null;
		[NonSerialized] internal ArrayList		m_arrToolsCommands			= null;
		[NonSerialized] internal ArrayList		m_arrPageCommands			= null;
		[NonSerialized] internal ArrayList		m_arrHelpCommands			= null;
		[NonSerialized] internal ArrayList		m_arrDocumentCommands		= null;

		// Object command container
		[NonSerialized] internal ArrayList		m_arrObjectCommands		= null;

		/// <summary>
		/// Each list holds 16x16 images cut from one resource strip. Some lists are shared between
		/// groups: help commands use the standard images, and document commands use the tools
		/// images.
		/// </summary>
		[NonSerialized] internal ImageList		m_StandardImages			= null;
		[NonSerialized] internal ImageList		m_LayoutImages				= null;
		[NonSerialized] internal ImageList		m_GridImages				= null;
		[NonSerialized] internal ImageList		m_ViewImages				= null;
		[NonSerialized] internal ImageList		m_InteractivityImages		= null;
		[NonSerialized] internal ImageList		m_VisualObjectImages		= null;
		[NonSerialized] internal ImageList		m_ToolsImages				= null;
		[NonSerialized] internal ImageList		m_PageImages				= null;

		/// <summary>
		/// One menu instance is reused for every request; its items are disposed and rebuilt each
		/// time it is shown.
		/// </summary>
		[NonSerialized] internal ContextMenu	m_ContextMenu				= null;
		#endregion


		#region <Constructors>
		/// <summary>
		/// Initializes a new instance of the ZenlaRenCommandManager class.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never)]
		public ZenlaRenCommandManager() 
		{
			// Must run before InitCommands, because the Init methods copy these image list
			// references into the commands; in the other order every command would get a null
			// image list.
			this.InitImageLists();

			this.m_Layout = new NLayoutBase();
			// Created before InitCommands because that method appends every group to this list.
			this.m_arrCommands = new ArrayList();
			this.InitCommands();

			this.m_ContextMenu = new ContextMenu();
		}
		#endregion


		#region <Diagram Commands>
		/// <summary>
		/// Gets command by its id.
		/// </summary>
		/// <param name="id">Identifier of command.</param>
		/// <returns>Command.</returns>
		public NCommand GetCommandByID(CommandID id)
		{
			// Linear search that returns the first command whose integer ID matches, or null if
			// none does. If IDs repeat, group order in InitCommands decides the winner, with
			// standard commands first.
			foreach(NCommand command in m_arrCommands)
				if(command.ID == (int)id)
					return command;

			return null;
		}
		#endregion


		#region <Diagram Commands Initialization>
		internal ArrayList InitStandardCommands()
		{
			// Every group Init method follows the same pattern: get the group's list from its
			// factory, then attach the group's image list to each command.
			ArrayList tmp = NStandardCommand.GetStandardCommands();

			foreach(NStandardCommand command in tmp)
				command.ImageList = this.m_StandardImages;
			
			return tmp;
		}


		internal ArrayList InitGridCommands()
		{
			ArrayList tmp = NGridCommand.GetGridCommands();

			foreach(NGridCommand command in tmp)
				command.ImageList = this.m_GridImages;
			
			return tmp;
		}


		internal ArrayList InitViewCommands()
		{
			ArrayList tmp = NViewCommand.GetViewCommands();

			foreach(NViewCommand command in tmp)
				command.ImageList = this.m_ViewImages;
			
			return tmp;
		}


		internal ArrayList InitPageCommands()
		{
			ArrayList tmp = NPageCommand.GetPageCommands();

			foreach(NPageCommand command in tmp)
				command.ImageList = this.m_PageImages;
			
			return tmp;
		}


		internal ArrayList InitDocumentCommands()
		{
			ArrayList tmp = NDocumentCommand.GetDocumentCommands();

			foreach(NDocumentCommand command in tmp)
				command.ImageList = this.m_ToolsImages;

			return tmp;
		}


		internal ArrayList InitHelpCommands()
		{
			ArrayList tmp = NHelpCommand.GetHelpCommands();

			foreach(NHelpCommand command in tmp)
				command.ImageList = this.m_StandardImages;
			
			return tmp;
		}

		internal ArrayList InitLayoutCommands()
		{
			ArrayList tmp = NLayoutCommand.GetLayoutCommands();

			foreach(NLayoutCommand command in tmp)
				command.ImageList = this.m_LayoutImages;

			return tmp;
		}
		
		internal ArrayList InitToolsCommands()
		{
			ArrayList tmp = NToolsCommand.GetToolsCommands();

			foreach(NToolsCommand command in tmp)
			{
				command.ImageList = this.m_ToolsImages;
				// Tools commands also get a back-reference to this manager, which the other groups
				// do not receive.
				command.m_Manager = this;
			}
			return tmp;
		}


		internal ArrayList InitInteractivityCommands()
		{
			ArrayList tmp = NInteractivityCommand.GetInteractivityCommands();

			foreach(NInteractivityCommand command in tmp)
				command.ImageList = this.m_InteractivityImages;

			return tmp;
		}


		/// <summary>
		/// Returns a new list that holds the shared command instances picked from
		/// m_arrObjectCommands by fixed index, so that list needs at least 12 entries. A shape node
		/// gets 0, 8, 9, 10, 11, 3, 4 and a line link gets 1, 6, 7, 10, 11, 3, 4. A connector gets
		/// 2, 9, 10. Index 5 is then appended, so a node yields 8 commands and a connector yields
		/// 4.
		/// </summary>
		internal ArrayList InitVisualObjectCommands(ZenlaRen.Diagram.NVisualObject obj) 
		{
			if(obj == null)
				return null;

			ArrayList tmp = new ArrayList();

			// Node commands
			if(obj is ZenlaRen.Diagram.NShapeNode)
			{
				tmp.Add(this.m_arrObjectCommands[0]);
				tmp.Add(this.m_arrObjectCommands[8]);
				tmp.Add(this.m_arrObjectCommands[9]);
				tmp.Add(this.m_arrObjectCommands[10]);
				tmp.Add(this.m_arrObjectCommands[11]);
				tmp.Add(this.m_arrObjectCommands[3]);
				tmp.Add(this.m_arrObjectCommands[4]);
			}

			// LineLink commands
			else if(obj is ZenlaRen.Diagram.NLineLink)
			{
				tmp.Add(this.m_arrObjectCommands[1]);
				tmp.Add(this.m_arrObjectCommands[6]);
				tmp.Add(this.m_arrObjectCommands[7]);
				tmp.Add(this.m_arrObjectCommands[10]);
				tmp.Add(this.m_arrObjectCommands[11]);
				tmp.Add(this.m_arrObjectCommands[3]);
				tmp.Add(this.m_arrObjectCommands[4]);

			}
			// Connector commands
			else if(obj is ZenlaRen.Diagram.NConnector)
			{
				tmp.Add(this.m_arrObjectCommands[2]);
				tmp.Add(this.m_arrObjectCommands[9]);
				tmp.Add(this.m_arrObjectCommands[10]);
			}


			// Index 5 is always last for any non-null object; GetVisualObjectMenuItems relies on
			// this when it inserts items at Count - 1.
			tmp.Add(this.m_arrObjectCommands[5]);

			return tmp;
		}

		internal ArrayList InitVisualObjectCommands()
		{
			ArrayList tmp = NVisualObjectCommand.GetVisualObjectCommands();

			foreach(NVisualObjectCommand command in tmp)
				command.ImageList = this.m_VisualObjectImages;

			return tmp;
		}
		#endregion


		#region <Diagram Command Methods>
		/// <summary>
		/// Create and fill context menu, that every diagram uses.
		/// </summary>
		internal void CreateVisualObjectContextMenu(ZenlaRen.Diagram.NVisualObject obj)
		{
			ArrayList itm = this.GetVisualObjectMenuItems(obj);

			foreach(NOwnerDrawMenuItem tmp in itm)
				m_ContextMenu.MenuItems.Add(tmp);

		}

		/// <summary>
		/// Wraps each selected object command in a menu item with its submenu, then inserts
		/// separators and standard commands around that list. The final item always stays the index
		/// 5 command.
		/// </summary>
		internal ArrayList GetVisualObjectMenuItems(ZenlaRen.Diagram.NVisualObject obj)
		{
			if(obj == null)
				return null;

			ArrayList arr = this.InitVisualObjectCommands(obj);

			ArrayList tmp = new ArrayList();

			NOwnerDrawMenuItem mnRoot;

			foreach(NVisualObjectCommand command in arr)
			{
				// The commands are shared instances, so this target object is overwritten each
				// time a menu is built for a different object.
				command.m_Object = obj;
				mnRoot = new NOwnerDrawMenuItem(command.Description);
				mnRoot.Command = command;
				tmp.Add(mnRoot);

				foreach(NOwnerDrawMenuItem item in command.GetMenuItems())
					mnRoot.MenuItems.Add(item);
			}
			
			NOwnerDrawMenuItem mn = new NOwnerDrawMenuItem();

			mn = new NOwnerDrawMenuItem("-");
			// For a node or line link with 7 + 1 commands, this separator goes after the first
			// five, before object commands 3 and 4.
			if(!(obj is NConnector))
				tmp.Insert(5, mn);

			mn = new NOwnerDrawMenuItem("-");
			// Inserting at Count - 1 puts the separator just before the last item. A node then
			// goes from 9 entries to 10.
			tmp.Insert(tmp.Count - 1, mn);


			// A connector ends here with 5 entries: its four commands plus a separator before the
			// last one.
			if(obj is NConnector)
				return tmp;

			NStandardCommand std;
			// Standard commands 3, 4 and 6 are each inserted before the last item, so they keep
			// this order. Enabled is taken from CanExecute when the menu is built, not when it is
			// clicked.
			std = (NStandardCommand)this.m_arrStandardCommands[3];
			mn = new NOwnerDrawMenuItem(std.Description);
			mn.Command = std;
			mn.Enabled = std.CanExecute();
			tmp.Insert(tmp.Count - 1, mn);
	
			std = (NStandardCommand)this.m_arrStandardCommands[4];
			mn = new NOwnerDrawMenuItem(std.Description);
			mn.Command = std;
			mn.Enabled = std.CanExecute();
			tmp.Insert(tmp.Count - 1, mn);
	
			std = (NStandardCommand)this.m_arrStandardCommands[6];
			mn = new NOwnerDrawMenuItem(std.Description);
			mn.Command = std;
			mn.Enabled = std.CanExecute();
			tmp.Insert(tmp.Count - 1, mn);

			// Final node layout is 14 entries: five commands, a separator, two commands, a
			// separator, standard 3, 4 and 6, a separator, then object command 5.
			mn = new NOwnerDrawMenuItem("-");
			tmp.Insert(tmp.Count - 1, mn);
	

			return tmp;
		}
		#endregion


		#region <Diagram Command Methods>
		/// <summary>
		/// Create and fill context menu, that every diagram uses.
		/// </summary>
		internal void CreateDiagramContextMenu(ZenlaRen.Diagram.NVisualObject obj)
		{
			// When an object was hit, only the object menu is built and the diagram items are
			// skipped.
			if(obj != null)
			{
				this.CreateVisualObjectContextMenu(obj);
				return;
			}
			
			foreach(ZenlaRenCommand command in m_arrInteractivityCommands)
				m_ContextMenu.MenuItems.Add(command.CreateMenuItem());
			
			// Standard command 5 is added as the paste entry after all interactivity commands.
			NStandardCommand paste = (NStandardCommand)this.m_arrStandardCommands[5];
			m_ContextMenu.MenuItems.Add(paste.CreateMenuItem());

			NOwnerDrawMenuItem mn = new NOwnerDrawMenuItem("-");

			// Count - 2 places the separator before the last interactivity command. With three
			// interactivity commands the menu reads i0, i1, separator, i2, paste.
			m_ContextMenu.MenuItems.Add(m_ContextMenu.MenuItems.Count - 2, mn as MenuItem);
		}


		/// <summary>
		/// Walks back to front and disposes submenus before their parent. Disposing a WinForms
		/// MenuItem removes it from its parent collection, so the indices of the items not yet
		/// visited stay valid.
		/// </summary>
		private void DisposeMenuItems(Menu.MenuItemCollection col)
		{
			for(int i = col.Count - 1; i >= 0; i--)
			{
				MenuItem mnItem = col[i];

				if(mnItem.IsParent)
					this.DisposeMenuItems(mnItem.MenuItems);

				mnItem.Dispose();
			}
		}


		internal ContextMenu OnMouseProcessor_GetContextMenu(NVisualObject sender)
		{
			// Without this step the shared menu would keep the previous request's items and grow
			// on every right click.
			this.DisposeMenuItems(this.m_ContextMenu.MenuItems);
			this.CreateDiagramContextMenu(sender);
			return this.m_ContextMenu;
		}
		#endregion


		#region <Coommands Init>
		/// <summary>
		/// Also sets the order of m_arrCommands: standard commands first, then grid, layout, view,
		/// interactivity, tools, page, help, document, and object commands last. The base method
		/// runs only after the list is filled.
		/// </summary>
		protected override void InitCommands() 
		{
			this.m_arrGridCommands = this.InitGridCommands();
			this.m_arrStandardCommands = this.InitStandardCommands();
			this.m_arrLayoutCommands = this.InitLayoutCommands();
			this.m_arrViewCommands = this.InitViewCommands();
			this.m_arrInteractivityCommands = this.InitInteractivityCommands();
			this.m_arrToolsCommands = this.InitToolsCommands();
			this.m_arrPageCommands = this.InitPageCommands();
			this.m_arrHelpCommands = this.InitHelpCommands();
			this.m_arrDocumentCommands = this.InitDocumentCommands();
			this.m_arrObjectCommands = this.InitVisualObjectCommands();
		
			this.m_arrCommands.AddRange(m_arrStandardCommands);
			this.m_arrCommands.AddRange(m_arrGridCommands);

			this.m_arrCommands.AddRange(m_arrLayoutCommands);
			this.m_arrCommands.AddRange(m_arrViewCommands);
			this.m_arrCommands.AddRange(m_arrInteractivityCommands);
			this.m_arrCommands.AddRange(m_arrToolsCommands);
			this.m_arrCommands.AddRange(m_arrPageCommands);
			this.m_arrCommands.AddRange(m_arrHelpCommands);
			this.m_arrCommands.AddRange(m_arrDocumentCommands);

			this.m_arrCommands.AddRange(this.m_arrObjectCommands);

			base.InitCommands ();
		}


		internal void InitImageLists()
		{
			this.m_StandardImages = new ImageList();
			this.m_StandardImages.ImageSize = new Size(16, 16);

			// Every strip is read from this type's assembly as a manifest resource, and
			// construction fails if a resource is absent. Magenta pixels become transparent.
			// AddStrip cuts each bitmap into 16-pixel-wide images in left-to-right order.
			Assembly asm = Assembly.GetAssembly(this.GetType());
			Bitmap bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.standard.bmp"));

			bmp.MakeTransparent(Color.Magenta);
			this.m_StandardImages.Images.AddStrip(bmp);
			

			// Grid commands
			this.m_GridImages = new ImageList();
			this.m_GridImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.grid.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_GridImages.Images.AddStrip(bmp);

			// Layout commands
			this.m_LayoutImages = new ImageList();
			this.m_LayoutImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.layout.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_LayoutImages.Images.AddStrip(bmp);

			// View commands
			this.m_ViewImages = new ImageList();
			this.m_ViewImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.view.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_ViewImages.Images.AddStrip(bmp);

			// Interactivity commands
			this.m_InteractivityImages = new ImageList();
			this.m_InteractivityImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.interactivity.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_InteractivityImages.Images.AddStrip(bmp);

			// VisualObject commands
			this.m_VisualObjectImages = new ImageList();
			this.m_VisualObjectImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.visualObject.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_VisualObjectImages.Images.AddStrip(bmp);

			// Tools commands
			this.m_ToolsImages = new ImageList();
			this.m_ToolsImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.tools.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_ToolsImages.Images.AddStrip(bmp);

			// Page commands
			this.m_PageImages = new ImageList();
			this.m_PageImages.ImageSize = new Size(16, 16);

			bmp = new Bitmap(asm.GetManifestResourceStream("ZenlaRen.Diagram.WinForm.Resources.page.bmp"));
			bmp.MakeTransparent(Color.Magenta);

			this.m_PageImages.Images.AddStrip(bmp);
		}


		internal void BindCommandsToControl(ZenlaRenControl control)
		{
			// Every command in the combined list is bound, including the object commands used for
			// context menus.
			this.m_Control = control;

			foreach(ZenlaRenCommand command in m_arrCommands)
				command.BindToControl(control);
		}
		#endregion
	}
}
