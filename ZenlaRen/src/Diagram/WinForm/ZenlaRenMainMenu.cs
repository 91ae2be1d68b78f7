/*
 * Builds the main menu bar for a diagram control. Nine owner-drawn top-level entries are created
 * at construction, and their sub-items are filled in only when a ZenlaRenControl is assigned
 * through DiagramControl, which also copies the control's command manager into m_Manager. Most
 * sub-items are bound to NCommand objects looked up by enum index in the manager's command arrays,
 * and groups of choices share one command that tells them apart by the value stored in Param.
 * Popup handlers re-read the document each time a submenu opens, so check marks follow the current
 * grid, page, zoom and interactivity settings. Every submenu is reached by its position in
 * MenuItems, so the order of the Add calls ties the builders and the handlers together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;

using ZenlaRen.Standard;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.CommandBars;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// Main menu whose top-level layout is fixed at construction. Its submenus exist only while a
	/// diagram control is attached; without one, the nine top-level entries stay empty.
	/// </summary>
	[ToolboxBitmap(typeof(ZenlaRenMainMenu), "ZenlaRenMainMenu.bmp")]
	public class ZenlaRenMainMenu : MainMenu
	{
		/// <summary>
		/// Control whose document the popup and click handlers read and write. It is null until
		/// DiagramControl is set and goes back to null when that property is cleared; the handlers
		/// read it directly.
		/// </summary>
		internal ZenlaRenControl	m_Control;
		/// <summary>
		/// Command manager taken from m_Control.m_CommandManager. Every Init builder indexes its
		/// command arrays, so it must be set before any of them runs, and ProcessCmdKey treats null
		/// as no control attached.
		/// </summary>
		internal ZenlaRenCommandManager	m_Manager;
	
		/// <summary>
		/// Creates only the top-level entries; the submenus stay empty until DiagramControl
		/// supplies a control and its command manager.
		/// </summary>
		public ZenlaRenMainMenu()
		{
			// Remove all the default items, becuse we want to use our ownerdraw menu items
			MenuItems.Clear();
			
			// The positions fixed here, File at 0 through Help at 8, are the indexes hard-coded in
			// every Init builder below.
			InitTopMenuItems();
		}

		//---------------------------------------------------------------------------------
		// Some initialization tasks...
		//---------------------------------------------------------------------------------
		internal void InitTopMenuItems()
		{
			// The order of these Add calls fixes each entry's index: File 0, Edit 1, Grid 2, Page
			// 3, View 4, Document 5, Interactivity 6, Tools 7, Help 8. No builder in this class
			// adds sub-items under Help.
			NOwnerDrawMenuItem mi;
			
			mi = new NOwnerDrawMenuItem("&File");
			MenuItems.Add(mi);

			mi = new NOwnerDrawMenuItem("&Edit");
			MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Grid");
			MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Page");
			MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&View");
			MenuItems.Add(mi);

			mi = new NOwnerDrawMenuItem("&Document");
			MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Interactivity");
			// Interactivity is the only top-level entry given a Popup handler, and it is wired
			// here rather than in its builder. Its six check marks are refreshed from the document
			// each time it opens.
			mi.Popup += new EventHandler(InteractivityPopup);
			MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Tools");
			MenuItems.Add(mi);

			mi = new NOwnerDrawMenuItem("&Help");
			MenuItems.Add(mi);
		}
		
		//---------------------------------------------------------------------------------
		internal void InitFileSubMenu()
		{
			// Fills MenuItems[0]. Each command is fetched by casting an ENStandardCommand value to
			// an int index into the standard array; the "as" cast leaves Command null if that slot
			// holds something that is not an NCommand.
			NOwnerDrawMenuItem mi;
	
			// New
			mi = new NOwnerDrawMenuItem("&New");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscNew] as NCommand;
			MenuItems[0].MenuItems.Add(mi);
	
			// Open...
			mi = new NOwnerDrawMenuItem("&Open...");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscOpen] as NCommand;
			MenuItems[0].MenuItems.Add(mi);
	
			// Save
			mi = new NOwnerDrawMenuItem("&Save");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscSave] as NCommand;
			MenuItems[0].MenuItems.Add(mi);
			
			// -
			mi = new NOwnerDrawMenuItem("-");
			// A "-" caption marks a separator, and it still counts as an item when submenu
			// positions are counted.
			MenuItems[0].MenuItems.Add(mi);
			
			// Print Preview
			mi = new NOwnerDrawMenuItem("Print Pre&view");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscPrintPreview] as NCommand;
			MenuItems[0].MenuItems.Add(mi);
			
			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[0].MenuItems.Add(mi);
	
			// Exit
			mi = new NOwnerDrawMenuItem("E&xit");
			// Exit is the one File item with no command. It goes through ExitClick, which asks for
			// confirmation first.
			mi.Click += new EventHandler(ExitClick);
			MenuItems[0].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitEditSubMenu()
		{
			// Fills MenuItems[1]. Every item comes from the standard command array except Select
			// All, which is taken from the interactivity commands.
			NOwnerDrawMenuItem mi;
	
			// Undo
			mi = new NOwnerDrawMenuItem("&Undo");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscUndo] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
	
			// Redo
			mi = new NOwnerDrawMenuItem("&Redo");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscRedo] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
			
			// -             
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[1].MenuItems.Add(mi);
			
			// Cut
			mi = new NOwnerDrawMenuItem("Cu&t");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscCut] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
			
			// Copy
			mi = new NOwnerDrawMenuItem("&Copy");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscCopy] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
			
			// Paste
			mi = new NOwnerDrawMenuItem("&Paste");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscPaste] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
			
			// Delete
			mi = new NOwnerDrawMenuItem("&Delete");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscDelete] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
			
			// -             
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[1].MenuItems.Add(mi);
			
			// Select All
			mi = new NOwnerDrawMenuItem("Select &All");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmSelectAll] as NCommand;
			MenuItems[1].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitGridSubMenu()
		{
			// Fills MenuItems[2]. Grid Style is the fourth item added, after Show Grid, Snap To
			// Grid and Show Grid Origin, so its choices go under MenuItems[2].MenuItems[3].
			// Inserting an item above it would put the style choices under the wrong parent.
			NOwnerDrawMenuItem mi;

			// Show Grid
	 		mi = new NOwnerDrawMenuItem("&Show Grid");
			// The first three grid items each have their own command and no Param.
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcShow] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Snap To Grid
	 		mi = new NOwnerDrawMenuItem("S&nap To Grid");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcSnap] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Show Grid Origin
	 		mi = new NOwnerDrawMenuItem("Show Grid &Origin");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcShowOrigin] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Grid Style Menu
			mi = new NOwnerDrawMenuItem("Grid Style");
			// GridStylePopup sets the check marks on the style choices when this submenu opens.
			mi.Popup += new EventHandler(GridStylePopup);
			MenuItems[2].MenuItems.Add(mi);
			
			// Major Lines
	 		mi = new NOwnerDrawMenuItem("Major Lines");
	 		// All six style choices share the single engcStyle command, and Param carries the
	 		// GridStyle value that tells them apart. GridStylePopup unboxes Param with a GridStyle
	 		// cast, so the value stored here must be of that enum type.
	 		mi.Param = GridStyle.Lines;
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			// Images are switched off for the six style choices only; the other grid items keep
			// the default.
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// Major Dots
	 		mi = new NOwnerDrawMenuItem("Major Dots");
			mi.Param = GridStyle.Dots; 
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// Major & Minor Lines
	 		mi = new NOwnerDrawMenuItem("MajorMinor Lines");
			mi.Param = GridStyle.LinesMinor; 
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// Interlaced
	 		mi = new NOwnerDrawMenuItem("Interlaced");
			mi.Param = GridStyle.Interlaced; 
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// Interlaced Horizontally
	 		mi = new NOwnerDrawMenuItem("Interlaced Horizontally");
			mi.Param = GridStyle.InterlacedHor; 
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// Interlaced Vertically
	 		mi = new NOwnerDrawMenuItem("Interlaced Vertically");
			mi.Param = GridStyle.InterlacedVer; 
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcStyle] as NCommand;
			mi.ShouldDrawImage = false;
	 		MenuItems[2].MenuItems[3].MenuItems.Add(mi);
			
			// -
	 		mi = new NOwnerDrawMenuItem("-");
	 		// This separator and the four editor items after it go back on the Grid submenu
	 		// itself, not under Grid Style.
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Major Lines
	 		mi = new NOwnerDrawMenuItem("Major Lines...");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcEditMajorLines] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Minor Lines
	 		mi = new NOwnerDrawMenuItem("Minor Lines...");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcEditMinorLines] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Horizontal Stripes
	 		mi = new NOwnerDrawMenuItem("Horizontal Stripes...");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcEditHorStripes] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
			
			// Vertical Stripes
	 		mi = new NOwnerDrawMenuItem("Vertical Stripes...");
			mi.Command = m_Manager.m_arrGridCommands[(int)ENGridCommand.engcEditVerStripes] as NCommand;
	 		MenuItems[2].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitPageSubMenu()
		{
			// Fills MenuItems[3] with three choice submenus at positions 0, 1 and 2 (Page Mode,
			// Fit Strategy, Document Alignment), followed by a separator and two dialog commands.
			// Each choice submenu uses one shared command plus a Param value.
			NOwnerDrawMenuItem mi;

			//---------------------------------------------------------------
			// Page mode
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Page Mode");
			mi.Popup += new EventHandler(PageModePopup);
			MenuItems[3].MenuItems.Add(mi);
			
			// Normal
			mi = new NOwnerDrawMenuItem("&Normal");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcPageMode] as NCommand;
			// Param is boxed as a PageMode because PageModePopup unboxes it with a PageMode cast;
			// the value type here must match.
			mi.Param = PageMode.Normal;
			MenuItems[3].MenuItems[0].MenuItems.Add(mi);

			// Stretch To Window
			mi = new NOwnerDrawMenuItem("&Stretch To Window");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcPageMode] as NCommand;
			mi.Param = PageMode.StretchToWindow;
			MenuItems[3].MenuItems[0].MenuItems.Add(mi);
			
			// Fit In Window
			mi = new NOwnerDrawMenuItem("&Fit In Window");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcPageMode] as NCommand;
			mi.Param = PageMode.FitInWindow;
			MenuItems[3].MenuItems[0].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Fit Strategy
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Fit Strategy");
			mi.Popup += new EventHandler(FitStrategyPopup);
			MenuItems[3].MenuItems.Add(mi);
			
			// Stretch
			mi = new NOwnerDrawMenuItem("&Stretch");
			// The three fit strategies share enpcFitStrategy, and FitStrategyPopup compares their
			// FitStrategy Param against Document.Page.FitStrategy.
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcFitStrategy] as NCommand;
			mi.Param = FitStrategy.Stretch;
			MenuItems[3].MenuItems[1].MenuItems.Add(mi);

			// Fit
			mi = new NOwnerDrawMenuItem("&Fit");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcFitStrategy] as NCommand;
			mi.Param = FitStrategy.Fit;
			MenuItems[3].MenuItems[1].MenuItems.Add(mi);
			
			// Exact
			mi = new NOwnerDrawMenuItem("&Exact");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcFitStrategy] as NCommand;
			mi.Param = FitStrategy.Exact;
			MenuItems[3].MenuItems[1].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Document alignment
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Document Alignment");
			mi.Popup += new EventHandler(DocAlignPopup);
			MenuItems[3].MenuItems.Add(mi);
			
			// One item is generated for each of the nine ContentAlignment values, so the submenu
			// follows the enum rather than a hand-written list. The caption is the value's name
			// passed through NSystem.InsertSpacesBeforeUppers, and the value itself is stored in
			// Param for DocAlignPopup to compare.
			foreach(ContentAlignment ca in System.Enum.GetValues(typeof(ContentAlignment)))
			{
				mi = new NOwnerDrawMenuItem(NSystem.InsertSpacesBeforeUppers(ca.ToString()));
				mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcDocAlign] as NCommand;
				mi.Param = ca;
				MenuItems[3].MenuItems[2].MenuItems.Add(mi);
			}
				
			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[3].MenuItems.Add(mi);
			
			// Fill Effect...
			mi = new NOwnerDrawMenuItem("Fill &Effect...");
			// Fill Effect and Border follow the separator, at positions 4 and 5, and carry no
			// Param.
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcFillEffect] as NCommand;
			MenuItems[3].MenuItems.Add(mi);
			
			// Border...
			mi = new NOwnerDrawMenuItem("&Border...");
			mi.Command = m_Manager.m_arrPageCommands[(int)ENPageCommand.enpcBorder] as NCommand;
			MenuItems[3].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitViewSubMenu()
		{
			// Fills MenuItems[4] in this order: Rulers 0, Status Bar 1, View Style 2, separator 3,
			// Zoom In 4, Zoom Out 5, Zoom 6. Because the separator counts, View Style's children
			// go under index 2 and the zoom presets under index 6.
			NOwnerDrawMenuItem mi;
	
			// Rulers
			mi = new NOwnerDrawMenuItem("&Rulers");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcRulers] as NCommand;
			MenuItems[4].MenuItems.Add(mi);
			
			// Status Bar
			mi = new NOwnerDrawMenuItem("&Status Bar");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcStatusBar] as NCommand;
			MenuItems[4].MenuItems.Add(mi);
	
			//---------------------------------------------------------------
			// View style
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&View Style");
			// View Style has no Popup handler, so this class never sets check marks on its two
			// items; each item has its own command.
			MenuItems[4].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Normal");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcNormalView] as NCommand;
			MenuItems[4].MenuItems[2].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("&Page");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcPageView] as NCommand;
			MenuItems[4].MenuItems[2].MenuItems.Add(mi);
			
			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[4].MenuItems.Add(mi);

			// Zoom In
			mi = new NOwnerDrawMenuItem("Zoom &In");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoomIn] as NCommand;
			MenuItems[4].MenuItems.Add(mi);
			
			// Zoom Out
			mi = new NOwnerDrawMenuItem("Zoom &Out");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoomOut] as NCommand;
			MenuItems[4].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Zoom
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Zoom...");
			// ZoomPopup checks the preset that equals the document's current zoom.
			mi.Popup += new EventHandler(ZoomPopup);
			MenuItems[4].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("20%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			// The explicit float cast matters. ZoomPopup unboxes Param with (float), and unboxing
			// a boxed int as float throws InvalidCastException. The preset is compared directly
			// with Document.View.Zoom, so this item is checked only when Zoom is exactly 20.
			mi.Param = (float)  20;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("50%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float)  50;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("70%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float)  70;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("100%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float) 100;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("150%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float) 150;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("200%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float) 200;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("300%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float) 300;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
			
			mi = new NOwnerDrawMenuItem("400%");
			mi.Command = m_Manager.m_arrViewCommands[(int)ENViewCommand.envcZoom] as NCommand;
			mi.Param = (float) 400;
			MenuItems[4].MenuItems[6].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitDocumentSubMenu()
		{
			// Fills MenuItems[5]. Bounds Mode is the third item added, hence
			// MenuItems[5].MenuItems[2]. Unlike the page choices, its three options each have
			// their own command and no Param.
			NOwnerDrawMenuItem mi;
			//---------------------------------------------------------------
			// Allow outside nodes
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("Allow Outside &Nodes");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcOutsideNodes] as NCommand;
			MenuItems[5].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Allow outside links
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("Allow Outside &Links");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcOutsideLinks] as NCommand;
			MenuItems[5].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Bounds mode
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Bounds Mode");
			// Bounds Mode gets no Popup handler, so this class sets no check marks on its options.
			MenuItems[5].MenuItems.Add(mi);
			
			// Custom
			mi = new NOwnerDrawMenuItem("&Custom");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcBoundsCustom] as NCommand;
			MenuItems[5].MenuItems[2].MenuItems.Add(mi);
			
			// Inflate
			mi = new NOwnerDrawMenuItem("&Inflate");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcBoundsInflate] as NCommand;
			MenuItems[5].MenuItems[2].MenuItems.Add(mi);
			
			// Exact
			mi = new NOwnerDrawMenuItem("&Exact");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcBoundsExact] as NCommand;
			MenuItems[5].MenuItems[2].MenuItems.Add(mi);

			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[5].MenuItems.Add(mi);
			
			//---------------------------------------------------------------
			// Background
			//---------------------------------------------------------------
			mi = new NOwnerDrawMenuItem("&Background...");
			mi.Command = m_Manager.m_arrDocumentCommands[(int)ENDocumentCommand.endcBackground] as NCommand;
			MenuItems[5].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitInteractivitySubMenu()
		{
			// Fills MenuItems[6] with six toggles that bypass the command manager. All of them
			// share InteractivityItemClicked, which tells them apart by Index, so this Add order
			// must match that method's case numbers and the slots set in InteractivityPopup.
			NOwnerDrawMenuItem mi;
			// One delegate instance is reused for all six Click subscriptions.
			EventHandler itemClicked = new EventHandler(InteractivityItemClicked);
		 	
			// Enable Context Menus
			mi = new NOwnerDrawMenuItem("Enable &Context Menus");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
			
			// Enable Keyboard
			mi = new NOwnerDrawMenuItem("Enable &Keyboard");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
			
			// Enable Text Editing
			mi = new NOwnerDrawMenuItem("Enable &Text Editing");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
		 	
			// Enable Selection
			mi = new NOwnerDrawMenuItem("Enable &Selection");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
		 	
			// Enable Multiple Selection
			mi = new NOwnerDrawMenuItem("Enable &Multiple Selection");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
		 	
			// Auto Select Connectors
			mi = new NOwnerDrawMenuItem("Auto-select &Connectors");
			mi.Click += itemClicked;
			MenuItems[6].MenuItems.Add(mi);
		}
		//---------------------------------------------------------------------------------
		internal void InitToolsSubMenu()
		{
			// Fills MenuItems[7]. The tool selections come from the interactivity array, Wizard
			// and Export Image from the tools array, and Diagram Options from the standard array.
			NOwnerDrawMenuItem mi;
	
			//---------------------------------------------------------------
			// Tools
			//---------------------------------------------------------------
			
			// Selector
			mi = new NOwnerDrawMenuItem("&Selector");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmSelector] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// Pointer
			mi = new NOwnerDrawMenuItem("&Pointer");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmPointer] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// Shape tool
			mi = new NOwnerDrawMenuItem("Create Sha&pes");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmShapeTool] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// Link tool
			mi = new NOwnerDrawMenuItem("Create &Links");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmLinkTool] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// Flow diagram tool
			mi = new NOwnerDrawMenuItem("Create Flow &Diagram");
			mi.Command = m_Manager.m_arrInteractivityCommands[(int)ENInteractivityCommand.enicmFlowDiagramTool] as NCommand;
			MenuItems[7].MenuItems.Add(mi);

			//---------------------------------------------------------------
			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[7].MenuItems.Add(mi);

			// Wizard
			mi = new NOwnerDrawMenuItem("&Wizard...");
			// The separator above shifts these items to positions 6 and 7.
			mi.Command = m_Manager.m_arrToolsCommands[(int)ENToolsCommand.etcWizard] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// Export Image
			mi = new NOwnerDrawMenuItem("&Export Image...");
			mi.Command = m_Manager.m_arrToolsCommands[(int)ENToolsCommand.etcExportImage] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
			
			// -
			mi = new NOwnerDrawMenuItem("-");
			MenuItems[7].MenuItems.Add(mi);
			
			// Diagram Options
			mi = new NOwnerDrawMenuItem("Diagram &Options...");
			mi.Command = m_Manager.m_arrStandardCommands[(int)ENStandardCommand.enscDiagramOptions] as NCommand;
			MenuItems[7].MenuItems.Add(mi);
		}
	 	
		//---------------------------------------------------------------------------------
		// Event handlers
		//---------------------------------------------------------------------------------
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// With no control attached there is no manager, so keys go straight to the base menu
			// handling.
			if(m_Manager == null)
				return base.ProcessCmdKey (ref msg, keyData);
				
			// The manager gets the first chance at the key. When it returns true the key counts as
			// handled and the base processing, including its own shortcut matching, is skipped.
			if(m_Manager.ProcessCmdKey(keyData))
				return true;
		 		
		 	return base.ProcessCmdKey (ref msg, keyData);
		}
		
		//---------------------------------------------------------------------------------
		// Properties
		//---------------------------------------------------------------------------------
		[Category("Nevron ZenlaRenMainMenu")]
		[DefaultValue(null)] 
		[Description("Attach a ZenlaRenControl object this main menu will serve to.")]
		public ZenlaRenControl DiagramControl
		{
			get
			{
				return m_Control;
			}
			set
			{
				// Reassigning the same control returns here, so its submenus are not cleared and
				// built a second time.
				if(m_Control == value)
					return;  // No need to change anything...
				
		 		// Detaching drops both references and empties every submenu, but keeps the nine
		 		// top-level entries. No builder runs, so the menu stays empty until another
		 		// control is assigned.
		 		if(value == null)
		 		{
		 			m_Control = null;
					m_Manager = null;
					
					foreach(Menu mi in MenuItems)
						mi.MenuItems.Clear();
						
		 			return;
		 		}
		 			
		 			
				// Existing submenus are cleared before switching controls. Without this the
				// builders would append a second set of items, and hard-coded indexes such as
				// MenuItems[2].MenuItems[3] would still point into the first set.
				foreach(Menu mi in MenuItems)
					mi.MenuItems.Clear();
				
				m_Control = value;
		 		// The manager must come from the new control before the builders run, because each
		 		// of them reads m_Manager's command arrays.
		 		m_Manager = m_Control.m_CommandManager;
		 		
		 		// Each builder fills a different top-level index, so their relative order here
		 		// does not change the result.
		 		InitFileSubMenu();
		 		InitEditSubMenu();
		 		InitGridSubMenu();
		 		InitPageSubMenu();
		 		InitViewSubMenu();
		 		InitDocumentSubMenu();
		 		InitInteractivitySubMenu();
		 		InitToolsSubMenu();
			}
		}
		
		//---------------------------------------------------------------------------------
		// Event handlers
		//---------------------------------------------------------------------------------
		private void ExitClick(object sender, EventArgs e)
		{
			// Only Yes closes the form that GetForm returns. No and Cancel both leave it open.
			if(MessageBox.Show("Are you sure you want to exit?", "Nevron Diagram", 
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				GetForm().Close();
			} 		
		}
		//---------------------------------------------------------------------------------
		private void GridStylePopup(object sender, EventArgs e)
		{
			// While the grid is hidden, the check marks are left untouched and keep whatever state
			// an earlier popup set.
			if(!m_Control.Document.Grid.Visible)
				return;
				
			// sender is the Grid Style item, so its children are the six style choices whose Param
			// holds a GridStyle.
			MenuItem mi = sender as MenuItem;
			foreach(NOwnerDrawMenuItem item in mi.MenuItems)
			{
		 		item.Checked = m_Control.Document.Grid.Style == (GridStyle) item.Param;
		 	}
		}
		//---------------------------------------------------------------------------------
		private void PageModePopup(object sender, EventArgs e)
		{
			// Checks the page mode item whose Param equals Document.Page.PageMode and clears the
			// other two.
			MenuItem mi = sender as MenuItem;
			foreach(NOwnerDrawMenuItem item in mi.MenuItems)
			{
		 		item.Checked = m_Control.Document.Page.PageMode == (PageMode) item.Param;
		 	}
		}
		//---------------------------------------------------------------------------------
		private void FitStrategyPopup(object sender, EventArgs e)
		{
			// Same pattern as PageModePopup, comparing against Document.Page.FitStrategy.
			MenuItem mi = sender as MenuItem;
			foreach(NOwnerDrawMenuItem item in mi.MenuItems)
			{
		 		item.Checked = m_Control.Document.Page.FitStrategy == (FitStrategy) item.Param;
		 	}
		}
		//---------------------------------------------------------------------------------
		private void DocAlignPopup(object sender, EventArgs e)
		{
			// Checks the one alignment among the nine generated items that equals
			// Document.Page.DocumentAlignment.
			MenuItem mi = sender as MenuItem;
			foreach(NOwnerDrawMenuItem item in mi.MenuItems)
			{
		 		item.Checked = m_Control.Document.Page.DocumentAlignment == (ContentAlignment) item.Param;
		 	}
		}
		//---------------------------------------------------------------------------------
		private void ZoomPopup(object sender, EventArgs e)
		{
			foreach(NOwnerDrawMenuItem mi in (sender as MenuItem).MenuItems)
			{
		 		// Exact float equality is used: a zoom of 100 checks the 100% preset, while a zoom
		 		// such as 125 leaves every preset unchecked.
		 		mi.Checked = m_Control.Document.View.Zoom == (float) mi.Param;
		 	}
		}
		//---------------------------------------------------------------------------------
		private void InteractivityItemClicked(object sender, EventArgs e)
		{
		 	MenuItem mi = sender as MenuItem;
			// Index is the item's position within the Interactivity submenu, matching the Add
			// order in InitInteractivitySubMenu.
			switch(mi.Index)
			{
				case 0: // Enable Context Menus
					// Checked still holds the state InteractivityPopup set when the submenu
					// opened, so negating it toggles. With context menus enabled the item shows a
					// check, and clicking it writes false.
					m_Control.Document.Interactivity.EnableContextMenues = !mi.Checked;
					break;
				case 1: // Enable Keyboard
					m_Control.Document.Interactivity.EnableKeyboard = !mi.Checked;
					break;
				case 2: // Enable Text Editing
					m_Control.Document.Interactivity.EnableTextEditing = !mi.Checked;
					break;
				case 3: // Enable Selection
					// Cases 3 to 5 write to Document.Selection instead of Document.Interactivity,
					// mirroring the slots read in InteractivityPopup.
					m_Control.Document.Selection.Enable = !mi.Checked;
					break;
				case 4: // Enable Multiple Selection
					m_Control.Document.Selection.EnableMultipleSelection = !mi.Checked;
					break;
				case 5: // Auto Select Connectors
					m_Control.Document.Selection.AutoSelectConnectors = !mi.Checked;
					break;			 			
			}
			
			// A refresh runs after any of the six toggles so the control reflects the new setting.
			m_Control.SmartRefresh();
		 }
		//---------------------------------------------------------------------------------
		private void InteractivityPopup(object sender, EventArgs e)
		{
		 	MenuItem popup = sender as MenuItem;
		 	// Copies the document's current flags into the six toggles each time the submenu
		 	// opens. The slot numbers here must stay in step with InteractivityItemClicked's
		 	// cases.
		 	popup.MenuItems[0].Checked = m_Control.Document.Interactivity.EnableContextMenues;
		 	popup.MenuItems[1].Checked = m_Control.Document.Interactivity.EnableKeyboard;
		 	popup.MenuItems[2].Checked = m_Control.Document.Interactivity.EnableTextEditing;
		 	popup.MenuItems[3].Checked = m_Control.Document.Selection.Enable;
		 	popup.MenuItems[4].Checked = m_Control.Document.Selection.EnableMultipleSelection;
		 	popup.MenuItems[5].Checked = m_Control.Document.Selection.AutoSelectConnectors;
		}
	}
}
