/*
 * Hosts a diagram editing panel inside an auto-scrolling container, framed by a horizontal ruler
 * docked at the top, a vertical ruler docked at the left and a status bar docked at the bottom,
 * and draws its own border around all of them. Both constructors run InitControl, which settles
 * demo mode, builds the child controls, subscribes to events and attaches to the active document.
 * Resize and location events from the diagram panel keep ruler lengths and offsets in step with
 * scrolling. Switching the active document detaches handlers from the old document and attaches
 * them to the new one. Transformation changes rebuild the rulers from grid and page geometry, and
 * the idle handler writes the selection's position and size into the status bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Rulers;
using ZenlaRen.UIControls.StatusBars;
using ZenlaRen.Utility;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.WinForm
{
	// Diagram Control
	[ToolboxBitmap(typeof(ZenlaRenControl), "ZenlaRenControl.bmp")]
	[LicenseProviderAttribute(typeof(ZenlaRenLicenseProvider))]
	[Designer(typeof(ZenlaRenControlDesigner))]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ZenlaRenControl : Panel
	{		
		#region Internal Fields

		/// <summary>
		/// Panel that shows and edits the diagram; Document, Settings and the wizard and options
		/// calls all go through its DocumentManager, so it must exist before any of them is used.
		/// </summary>
		internal ZenlaRenPanel m_DiagramPanel;
		internal NHorizontalRuler m_HorzRuler;
		internal NVerticalRuler m_VertRuler;
		internal NStatusBar m_StatusBar;
		/// <summary>
		/// Auto-scrolling parent of m_DiagramPanel; scrolling moves the panel's Location, which
		/// fires OzenlaRenPanel_LocationChanged and shifts the rulers to match.
		/// </summary>
		internal Panel m_DiagramPanelContainer;
		internal Panel m_HorzRulerContainer;
		internal Panel m_VertRulerContainer;
		internal ZenlaRenCommandManager m_CommandManager;		
		/// <summary>
		/// Ruler thickness, gap from the strip edge and gap to the edit area; CreateRulers adds
		/// them into the strip size, 20 + 0 + 2 = 22 pixels by default.
		/// </summary>
		internal int m_nRulerSize;
		internal int m_nRulerEdgeOffset;
		internal int m_nEditAreaOffset;
		/// <summary>
		/// Copied into both rulers' SnapToStep each time UpdateRulers runs.
		/// </summary>
		internal bool m_bSnapToRulerStep;
		internal Border m_Border;
		internal Color m_LightColor;
		internal Color m_DarkColor;		
		internal bool m_bAttachedToDocument;
		/// <summary>
		/// Set only when the license came from LicenseManager; the key constructor leaves it null.
		/// </summary>
		private ZenlaRenLicense license;
		
		#endregion

		#region Construction and Destruction

		// Default Constructor
		public ZenlaRenControl()
		{
			// The license comes from LicenseManager, through ZenlaRenLicenseProvider, and its
			// DemoMode decides demo mode.
			InitControl( true, true );
		}

		// Key Constructor
		public ZenlaRenControl( string key )
		{
			// This license is local and only its DemoMode is used; the license field stays null
			// because InitControl is told not to check.
			ZenlaRenLicense license = new ZenlaRenLicense( null, key );			
			InitControl( false, license.DemoMode );
		}

		// Dispose
		protected override void Dispose( bool disposing )
		{
			// Only a license obtained through LicenseManager is held here, and it is released
			// once.
			if( disposing && license != null)
			{
				license.Dispose();
				license = null;
			}

			base.Dispose( disposing );
		}

		#endregion

		#region Public

		// Special Border Drawing Procedure

		protected override void OnPaint( PaintEventArgs e )
		{
			Pen lightPen = new Pen( m_LightColor );
			Pen darkPen = new Pen( m_DarkColor );
			// One pixel is taken off the width and height so lines drawn along the right and
			// bottom edges of the rectangle stay on the control's pixels.
			Rectangle bounds = new Rectangle( 0, 0, this.Width - 1, this.Height - 1 );
			
			NDrawHelper.DrawBorder( e.Graphics, bounds, m_Border, lightPen, darkPen );

			// Pens are made for each paint and released straight after drawing.
			lightPen.Dispose();
			darkPen.Dispose();			
		}

		#endregion
		
		#region Change Events
		
		// Special Bordered Control Handling
		protected override void OnSystemColorsChanged( EventArgs e )
		{
			base.OnSystemColorsChanged( e );

			// Passed by ref so the helper can replace the stored light and dark colors after a
			// system color change.
			NDrawHelper.ReInitSystemColor( ref m_LightColor );
			NDrawHelper.ReInitSystemColor( ref m_DarkColor );
		}

		// Diagram Control Resizing
		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize (eventargs);

			// The handler ignores its arguments, so nulls are passed; this recomputes ruler
			// lengths when the outer control resizes, not only when the diagram panel does.
			OzenlaRenPanel_Resize( null, null );
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hides Panel.BorderStyle as read-only and invisible in the designer, since the border is
		/// drawn from the Border property instead.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Category("Appearance")]
		public new System.Windows.Forms.BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
		}

		[Category("Appearance")]
		[Description("Gets or sets the border for the control. Use the LightColor and DarkColor properties to customize the look  of the border.")]
		[DefaultValue(Border.Solid)]
		public Border Border
		{
			get
			{
				return m_Border;
			}
			set
			{
				if(value == m_Border)
				{
					return;
				}

				m_Border = value;

				// DockPadding reserves room for the drawn border so docked children do not cover
				// it: 2 pixels for Solid, Raised and Bump, 4 for Sunken, 5 for Etched and 0 for
				// None; any other value keeps the old padding.
				switch(m_Border)
				{
					case Border.Solid:
					case Border.Raised:
					case Border.Bump:
						this.DockPadding.All = 2;
						break;
					case Border.None:
						this.DockPadding.All = 0;
						break;
					case Border.Sunken:
						this.DockPadding.All = 4;
						break;
					case Border.Etched:
						this.DockPadding.All = 5;
						break;					
				}

				this.Refresh();
			}
		}

		[Category("Appearance")]
		[Description("Gets or sets the color for the light part of a three-dimensional border.")]
		public Color BorderLightColor
		{
			get
			{
				return m_LightColor;
			}
			set
			{
				if(value == m_LightColor)
				{
					return;
				}

				m_LightColor = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// The designer writes the color out only when it differs from the default set in
		/// InitControl.
		/// </summary>
		private bool ShouldSerializeBorderLightColor()
		{
			return m_LightColor != SystemColors.ControlLightLight;
		}		

		[Category("Appearance")]
		[Description("Gets or sets the color for the dark part of a three-dimensional border.")]
		public Color BorderDarkColor
		{
			get
			{
				return m_DarkColor;
			}
			set
			{
				if(value == m_DarkColor)
				{
					return;
				}
				
				m_DarkColor = value;				
				this.Refresh();
			}
		}	

		/// <summary>
		/// Same rule as the light color, against the dark default set in InitControl.
		/// </summary>
		private bool ShouldSerializeBorderDarkColor()
		{
			return m_DarkColor != SystemColors.ControlDarkDark;
		}		
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Nevron Diagram for .NET")]
		[Description("Gives you access to the currently active document")]
		public NWinFormDocument Document 
		{
			get
			{
				// Reads whatever document the manager has active now, so handlers added through
				// this property must be moved when the active document changes.
				return m_DiagramPanel.DocumentManager.WinFormDocument;
			}
			set
			{
				m_DiagramPanel.DocumentManager.WinFormDocument = value;
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Nevron Diagram for .NET")]
		[Description("Gives you access to settings applied on all documents")]
		public NSettings Settings
		{
			get
			{
				return m_DiagramPanel.DocumentManager.Settings;
			}
			set
			{
				m_DiagramPanel.DocumentManager.Settings = value;
			}
		}
		
		[Category("Nevron Diagram for .NET")]
		[Description("Gives you access to the diagram command manager")]
		[Browsable(false)]
		public ZenlaRenCommandManager CommandManager
		{
			get
			{
				return m_CommandManager;
			}
		}
		
		[Category("Nevron Diagram for .NET")]
		[Description("Gives you access to diagram panel.")]
		[Browsable(false)]
		public ZenlaRenPanel DiagramPanel
		{
			get
			{
				return m_DiagramPanel;
			}
			set
			{
				m_DiagramPanel = value;
			}
		}

		#endregion

		#region Public Methods

		// Reset Control
		public void Reset()
		{
			m_DiagramPanel.Reset();
		}		
		
		// Update Control
		public void SmartRefresh()
		{
			m_DiagramPanel.SmartRefresh();
		}

		// Wizard
		public void ShowWizard()
		{
			m_DiagramPanel.DocumentManager.ShowWizard();
		}

		// Options
		public void ShowOptions()
		{
			m_DiagramPanel.DocumentManager.ShowOptions();
		}

		#endregion

		#region Event Handling

		// Resize Event Handling
		private void OzenlaRenPanel_Resize(Object sender, EventArgs e)
		{
			// Starts from the diagram panel's size and lengthens each ruler across any scrollbar
			// the container shows.
			int cx = m_DiagramPanel.Width;
			int cy = m_DiagramPanel.Height;			
			
			// Adjust For Scrollbars
			if( cy > m_DiagramPanelContainer.Height )
			{				
				cx += SystemInformation.VerticalScrollBarWidth;				
			}

			// Tested after cx may have grown, so a vertical scrollbar alone can push cx past the
			// container width and add the horizontal scrollbar height as well.
			if( cx > m_DiagramPanelContainer.Width )
			{
				cy += SystemInformation.HorizontalScrollBarHeight;
			}

			// Update Control Sizes
			m_HorzRuler.Width = cx;
			m_VertRuler.Height = cy;
		}

		// Scroll Event Handling
		private void OzenlaRenPanel_LocationChanged( Object sender, EventArgs e )
		{
			// The panel's Location goes negative while scrolled; the horizontal ruler follows its
			// X plus the vertical ruler strip width, because it starts after the corner separator.
			// Example: scrolled 100 pixels with a 22-pixel strip gives X = -100 + 22 = -78.
			int cx = m_VertRulerContainer.Width;
			m_HorzRuler.Location = new Point( m_DiagramPanel.Location.X + cx, m_HorzRuler.Location.Y );
			m_VertRuler.Location = new Point( m_VertRuler.Location.X, m_DiagramPanel.Location.Y );
		}

		// View Components Changed
		private void OnUpdateViewComponents(Object sender, EventArgs e)
		{
			// Both ruler strips share the view's ShowRulers setting.
			m_HorzRulerContainer.Visible = Document.View.ShowRulers;
			m_VertRulerContainer.Visible = Document.View.ShowRulers;
			m_StatusBar.Visible = Document.View.ShowStatusBar;
		}
		
		// Keyboard Event Handler
		private bool OnKeyboardProcessor_PreviewCmdKey(KeyPreviewEventArgs e)
		{
			// The command manager's result is handed back to the keyboard processor as the preview
			// result.
			return m_CommandManager.ProcessCmdKey( e.Keys );
		}
				
		// Ruler Drag Handling
		private void OnRulerDrag( object sender, RulerEventArgs e )
		{
			// Drags on either ruler go to the view, which applies them to the document.
			Document.View.UpdateFromRulers( e );
		}

		// Document Manager Events
		private void OnBeforeActiveDocumentChange( Object sender, EventArgs e )
		{
			// Runs before the switch, while Document still returns the old document, so handlers
			// come off the same document they were added to.
			DetachFromDocument();
		}

		private void OnAfterActiveDocumentChange( Object sender, EventArgs e )
		{
			// Runs after the switch, so handlers go onto the new document.
			AttachToDocument();
		}

		// Transformation Changed
		private void OnDocumentTransformationChanged( Object sender, EventArgs e )
		{
			// Update Status Bar
            MeasurementUnit eMeasurementUnit = m_DiagramPanel.DocumentManager.Document.MeasurementUnit;
            // The second status bar panel shows the enum name of the document's measurement unit.
            m_StatusBar.Panels[1].Text = eMeasurementUnit.ToString();
			
			// Update Rulers
			UpdateRulers();
		}

		// Context Menu
		private void OzenlaRenPanel_ContextMenuHide( object sender, EventArgs e )
		{
			// Clearing the flag lets OnApplication_Idle resume status bar updates once the context
			// menu is hidden.
			m_StatusBar.m_bSuspendUpdate = false;
		}

		// Idle Time
		private void OnApplication_Idle( Object sender, EventArgs e )
		{
			// Idle updates are skipped while the status bar is hidden, while updates are
			// suspended, and while the diagram panel holds mouse capture.
			if( !m_StatusBar.Visible )
			{
				return;
			}

			if( m_StatusBar.m_bSuspendUpdate )
			{
				return;
			}
			
			if( m_DiagramPanel.Capture == true )
			{
				return;
			}

			// Update Status Bar
			m_StatusBar.UpdatePanels();
			UpdateStatusBar();
		}
		
		#endregion

		#region Initialization

		// Control Initialization
		private void InitControl( bool bCheckLicense, bool bDemoMode )
		{
			// Check License			
			if( bCheckLicense )
			{
				// LicenseManager.Validate throws a LicenseException when no valid license can be
				// granted, so construction fails rather than running without a license.
				license = (ZenlaRenLicense)System.ComponentModel.LicenseManager.Validate(typeof(ZenlaRenControl), this);
				bDemoMode = license.DemoMode;				
			}
			else
			{
				license = null;
			}

			// Add Demo Message
			m_bAttachedToDocument = false;
			// Set on NDocument itself rather than on this control, so the value is shared by every
			// control in the process.
			NDocument.m_bCreateDemoLabel = bDemoMode;

			// Set Styles
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.DoubleBuffer, true );
			ResizeRedraw = true;

			// Configure Border
			m_LightColor = SystemColors.ControlLightLight;
			m_DarkColor  = SystemColors.ControlDarkDark;
			m_Border = Border.Solid;
			// Matches the Solid padding from the Border setter; the field is set directly because
			// the setter returns early when the value is unchanged.
			this.DockPadding.All = 2;

			// Initialize Editing Parameters
			m_nRulerSize = 20;
			m_nRulerEdgeOffset = 0;
			m_nEditAreaOffset = 2;
			m_bSnapToRulerStep = false;

			// Create Command Manager
			m_CommandManager = new ZenlaRenCommandManager();

			// Layout stays suspended until ResumeLayout(true), so docking is worked out once,
			// after all children are added.
			this.SuspendLayout();

			// Create diagram Panel
			CreateDiagramPanel();

			// Create Rulers & StatusBar
			CreateRulers();
			CreateStatusBar();

			// Register Events
			SubscribeForEvents();

			// Add Child Controls
			this.Controls.Add( m_VertRulerContainer );
			this.Controls.Add( m_StatusBar );
			this.Controls.Add( m_HorzRulerContainer );
			this.Controls.Add( m_DiagramPanelContainer );

			m_DiagramPanelContainer.BringToFront();

			this.ResumeLayout( true );

			// Update Transformations
			Document.View.UpdateTransformations();
		}
		
		// Diagram Panel Creation
		internal void CreateDiagramPanel()
		{
			m_DiagramPanel = new ZenlaRenPanel();
			m_DiagramPanel.Dock = DockStyle.Fill;

			m_DiagramPanelContainer = new System.Windows.Forms.Panel();
			m_DiagramPanelContainer.Dock = DockStyle.Fill;
			m_DiagramPanelContainer.Parent = this;
			// AutoScroll lets the container show scrollbars when the diagram panel is larger than
			// it.
			m_DiagramPanelContainer.AutoScroll = true;
			m_DiagramPanelContainer.Controls.Add( m_DiagramPanel );

			// Register To Context Menu Events
			m_DiagramPanel.ContextMenuHide += new EventHandler(OzenlaRenPanel_ContextMenuHide);			
		}
		
		// StatusBar Creation
		internal void CreateStatusBar()
		{
			// Create
			m_StatusBar = new NStatusBar();
			m_StatusBar.Dock = DockStyle.Bottom;
		}		

		// Rulers Creation
		internal void CreateRulers()
		{
			// Calculate Sizes
			int nRulerSegmentSize = m_nRulerSize + m_nRulerEdgeOffset + m_nEditAreaOffset;

			// Create Horizontal Ruler
			m_HorzRulerContainer = new System.Windows.Forms.Panel();
			m_HorzRulerContainer.Dock = DockStyle.Top;
			m_HorzRulerContainer.BackColor = SystemColors.Control;
            m_HorzRulerContainer.Height = nRulerSegmentSize;

			m_HorzRuler = new NHorizontalRuler();
			m_HorzRuler.Height = m_nRulerSize;
			// Only a starting width; OzenlaRenPanel_Resize sets the real length once sizes are
			// known.
			m_HorzRuler.Width = m_HorzRulerContainer.Width;
			m_HorzRuler.Location = new Point( nRulerSegmentSize, m_nRulerEdgeOffset );
			
			// Create Ruler Separator
			NRulerSeparatorPanel splitter = new NRulerSeparatorPanel( m_DiagramPanel );
			splitter.Location = new Point( 0, 0 );
			splitter.Size = new Size( nRulerSegmentSize, nRulerSegmentSize );

			m_HorzRulerContainer.Controls.Add( splitter );
			m_HorzRulerContainer.Controls.Add( m_HorzRuler );

			// Create Vertical Ruler
			m_VertRulerContainer = new System.Windows.Forms.Panel();
			m_VertRulerContainer.Dock = DockStyle.Left;
			m_VertRulerContainer.Width = nRulerSegmentSize;

			m_VertRulerContainer.BackColor = SystemColors.Control;
			m_VertRuler = new NVerticalRuler();
			m_VertRuler.Width = m_nRulerSize;
			// The container has no real height yet; OzenlaRenPanel_Resize sets the length later.
			m_VertRuler.Height = m_VertRulerContainer.Height;			
			m_VertRuler.Location = new Point( m_nRulerEdgeOffset, 0 );
			
			m_VertRulerContainer.Controls.Add( m_VertRuler );
		}
		
		// Event Registration
		internal void SubscribeForEvents()
		{
			m_DiagramPanel.Resize += new EventHandler(OzenlaRenPanel_Resize);
			m_DiagramPanel.LocationChanged +=new EventHandler(OzenlaRenPanel_LocationChanged);			
			
			m_DiagramPanel.KeyboardProcessor.OnPreviewCmdKey +=new KeyPreviewHandler(OnKeyboardProcessor_PreviewCmdKey);
			
			m_DiagramPanel.DocumentManager.BeforeActiveDocumentChange += new EventHandler(OnBeforeActiveDocumentChange);
			m_DiagramPanel.DocumentManager.AfterActiveDocumentChange += new EventHandler(OnAfterActiveDocumentChange);			
			// The two handlers above cover later switches; this call attaches the document that is
			// active when the control is built.
			AttachToDocument();

			// Register Ruler Events
			m_HorzRuler.RulerDrag += new RulerEventHandler(OnRulerDrag);
			m_VertRuler.RulerDrag += new RulerEventHandler(OnRulerDrag);
		}

		// Attach Current Document
		internal void AttachToDocument()
		{
			// Register Transformation Events
			Document.TransformationChanged +=new EventHandler(OnDocumentTransformationChanged);
			Document.UpdateViewComponents +=new EventHandler(OnUpdateViewComponents);
			
			// Bind Command Manager
			if( m_CommandManager != null )
			{
				// Binds the commands to this control; DetachFromDocument binds them to null.
				this.m_CommandManager.BindCommandsToControl( this );
				m_DiagramPanel.MouseProcessor.GetContextMenu +=new CreateContextMenuHandler(m_CommandManager.OnMouseProcessor_GetContextMenu);
			}

			m_bAttachedToDocument = true;
		}

		// Detach Current Document
		internal void DetachFromDocument()
		{
			// Unregister Transformation Events
			Document.TransformationChanged -= new EventHandler(OnDocumentTransformationChanged);
			Document.UpdateViewComponents -= new EventHandler(OnUpdateViewComponents);
			
			// Release Command Manager
			if( m_CommandManager != null )
			{
				this.m_CommandManager.BindCommandsToControl( null );
				m_DiagramPanel.MouseProcessor.GetContextMenu -= new CreateContextMenuHandler(m_CommandManager.OnMouseProcessor_GetContextMenu);
			}

			m_bAttachedToDocument = false;
		}

		#endregion

		#region Possible Overrides

		// Update Ruler Display
		internal void UpdateRulers()
		{
			// Check If Rulers Are Visible
			NView view = Document.View;
			// When rulers are hidden nothing is recomputed.
			if( !view.ShowRulers )
			{
				return;
			}
						
			// Get Grid Info
			NDocument doc = Document;
			NGrid grid = doc.Grid;
			
			// Begin Update
			m_HorzRuler.SuspendRefresh = true;
			m_VertRuler.SuspendRefresh = true;

			// Update Model Grid
			SizeF szfModelStep = doc.Mapper.Model2View( grid.CellSize );
			m_HorzRuler.Step = szfModelStep.Width;
			m_VertRuler.Step = szfModelStep.Height;
			m_VertRuler.Origin = m_HorzRuler.Origin = doc.Mapper.Model2View( grid.Origin );		
                     
			// Update Indent And Margins
            RectangleF rcfClient = RectangleF.Empty;
			RectangleF rcfMargin = RectangleF.Empty;
			bool bShowHorzIndent = false;
			bool bShowHorzMargin = false;
			
			// Canvas uses the document client rectangle for both indents and margins and enables
			// the position and size handles; Page uses the page's client and margin rectangles and
			// enables the margin handles. Any other style leaves both rectangles empty, so every
			// value is 0, and both flags false.
			switch( view.ViewStyle )
			{
				case ViewStyle.Canvas:
				{
					rcfClient = doc.GetClientRect();
					rcfMargin = doc.GetClientRect();
					bShowHorzIndent = true;
					bShowHorzMargin = false;
					break;
				}

				case ViewStyle.Page:
				{
					rcfClient = doc.Page.GetClientRect();
					rcfMargin = doc.Page.GetMarginsClientRect();
					bShowHorzIndent = false;
					bShowHorzMargin = true;
					break;
				}				
			}
                       
			m_HorzRuler.LeftIndent = rcfClient.Left;
            m_HorzRuler.RightIndent = rcfClient.Right;
			m_VertRuler.TopIndent = rcfClient.Top;
			m_VertRuler.BottomIndent = rcfClient.Bottom;

			m_HorzRuler.LeftMargin = rcfMargin.Left;
            m_HorzRuler.RightMargin = rcfMargin.Right;
            m_VertRuler.TopMargin = rcfMargin.Top;
            m_VertRuler.BottomMargin = rcfMargin.Bottom;

			// Update Enabling State
			m_HorzRuler.SnapToStep = m_bSnapToRulerStep;
			m_VertRuler.SnapToStep = m_bSnapToRulerStep;

			// The X, width, Y and height handles on both rulers follow bShowHorzIndent; only the
			// left and top margin handles are toggled, by bShowHorzMargin.
			m_HorzRuler.EnableRuler( RulerChange.XChanges, bShowHorzIndent );
			m_HorzRuler.EnableRuler( RulerChange.WidthChanges, bShowHorzIndent );
			m_VertRuler.EnableRuler( RulerChange.YChanges, bShowHorzIndent );
			m_VertRuler.EnableRuler( RulerChange.HeightChanges, bShowHorzIndent );
			
			m_HorzRuler.EnableRuler( RulerChange.LeftMarginChanges, bShowHorzMargin );
			m_VertRuler.EnableRuler( RulerChange.TopMarginChanges, bShowHorzMargin );

			// End New Update
			m_HorzRuler.SuspendRefresh = false;
			m_VertRuler.SuspendRefresh = false;

			// Refresh Rulers
			m_HorzRuler.Refresh();
			m_VertRuler.Refresh();
		}
		
		// StatusBar Update
		internal void UpdateStatusBar()
		{
			// The last selected node wins; a link is used only when no node is selected, and with
			// neither the panel shows "Ready".
			NSelection selection = Document.Selection;
			NVisualObject obj    = selection.GetLastSelected(VisualObjectMask.Node);

			// Try To Find Link If No Nodes Are Selected
			if(obj == null)
			{
				obj = selection.GetLastSelected(VisualObjectMask.Link);
			}

			// Reset StatusBar
			if( obj == null )
			{
				m_StatusBar.MainPanel.Text = "Ready";
				return;
			}

			// Get Selection Info
			String sInfo = String.Empty;

			// Get Used Measurement Unit
            short unit = 0;
            switch (Document.MeasurementUnit)
			{
				case MeasurementUnit.Millimeter: unit = 1; break;
				case MeasurementUnit.Inch: unit = 2; break;
			}

			// Get Node Info
			if( (obj as NNode) != null )
			{
				sInfo += "Node: ";
				sInfo += "X: "      + NEnvironment.FormatValue(obj.Bounds.Location.X, unit);
				sInfo += " Y: "     + NEnvironment.FormatValue(obj.Bounds.Location.Y, unit);
				sInfo += " Width: " + NEnvironment.FormatValue(obj.Bounds.Width, unit);
				sInfo += " Height: "+ NEnvironment.FormatValue(obj.Bounds.Height, unit);
			}
             
			// Get Link Info
			else if( ( obj as NLineLink ) != null )
			{
				NLink link = ( obj as NLink );
				sInfo += "Link: ";
				PointF pt = link.GetFromConnector().Location;
				sInfo += "From Connector: X: " + NEnvironment.FormatValue(pt.X, unit);
				sInfo += " Y: " + NEnvironment.FormatValue(pt.Y, unit );

				pt = link.GetToConnector().Location;
				sInfo += "; To Connector: X: " + NEnvironment.FormatValue(pt.X, unit);
				sInfo += " Y: " + NEnvironment.FormatValue(pt.Y, unit );
			}
			m_StatusBar.MainPanel.Text = sInfo;
		}

		#endregion
	}
}
