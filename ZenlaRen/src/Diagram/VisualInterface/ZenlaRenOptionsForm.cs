/*
 * Implements a modal options dialog that edits the settings of one diagram document, plus
 * manager-wide settings. The constructor takes references to the document's grid, view, page and
 * interactivity objects and fills the enum combos. The Load handler then copies current values
 * into the controls through the Load methods. Appearance objects and default-object settings are
 * copied into private working instances, so the editors and the property grid change only those
 * copies. The document receives values only when the OK handler runs the Save methods. A
 * measurement-unit change rescales every measurement box, with the integrity handlers switched off
 * for the duration.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Utility;
using ZenlaRen.Standard;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.TabControl;
using System.Windows.Forms;

namespace ZenlaRen.Diagram.VisualInterface
{
	/// <summary>
	/// The form must be constructed with a manager whose document is an NWinFormDocument. The
	/// controls are filled only when the Load event fires, so nothing is populated until the form
	/// is shown.
	/// </summary>
	internal class ZenlaRenOptionsForm : System.Windows.Forms.Form
	{
		#region Class variables
		/// <summary>
		/// References taken from the manager's document in the constructor. Each Load and Save
		/// method reads and writes through them, so they point at the live document, not at copies.
		/// </summary>
		public NDocumentManager m_Manager;
		public NWinFormDocument m_Document;
		public NGrid m_Grid;
		public NView m_View;
		public NPage m_Page;
		public NWinFormInteractivity m_Interactivity;

		/// <summary>
		/// Working copies made by NReflectorReplicator in LoadDefaultObjects. The property grid
		/// edits these copies, and SaveDefaultObjects copies their fields back into the document's
		/// own default objects.
		/// </summary>
		private NDefaultShapeProperties m_ShapeProps;
		private NDefaultLineProperties m_LineProps;
		private NDefaultTreeLayoutProperties m_DefaultTreeLayoutProperties;
		private NDefaultForceDirectedLayoutProperties m_DefaultForceDirectedLayoutProperties;

		/// <summary>
		/// Clones of the document, page and grid appearance objects. The appearance buttons edit
		/// these clones in place, and the Save methods clone them again into the document.
		/// </summary>
		private NBackground m_DocBackground;
		private NFillEffect m_PageFillEffect;
		private NLineProperties m_PageBorder;
		private NLineProperties m_GridMajorLines;
		private NLineProperties m_GridMinorLines;
		private NFillEffect m_GridVertStripes;
		private NFillEffect m_GridHorzStripes;


		/// <summary>
		/// The unit the measurement boxes currently display. LoadSettings sets it, and the unit
		/// combo handler updates it. Comparing against it lets that handler ignore selections that
		/// do not change the unit.
		/// </summary>
		private MeasurementUnit m_CurrentMeasureUnit;
		/// <summary>
		/// Created and initialised from the form's Graphics in the constructor. SetConvertion fixes
		/// the source and target unit before GetScaleX is read.
		/// </summary>
		private NMeasureUnitConverter m_MeasureUnitConvertor;
		/// <summary>
		/// When false, every integrity handler (clamping, enabling) returns at once. It starts
		/// false, so handlers fired during InitializeComponent do nothing. It becomes true in the
		/// constructor, and is false again only while a unit change rescales values, so clamps
		/// cannot act on half-converted pairs.
		/// </summary>
		private bool m_bEnableIntegrityControl;
		/// <summary>
		/// Stays null when NPrintManager construction throws; the paper-size combo and its label
		/// are then hidden.
		/// </summary>
		private NPrintManager m_PrintManager;
		/// <summary>
		/// Holds the enumerated PaperSize objects; their names are added to PaperSizeCombo in the
		/// same order.
		/// </summary>
		private System.Collections.ArrayList m_arrPaperSizes;

		private HelpProvider m_HelpProvider;
		private System.Windows.Forms.Panel TabPanel;
		private System.Windows.Forms.Panel ControlPanel;
		private NGroupBox groupBox1;
		private System.Windows.Forms.Button CancelButton;
		private System.Windows.Forms.Button OKButton;

		private NTabControl MainTabControl;
		private NTabPage DocumentTabPage;
		private NTabPage ViewTabPage;
		private NTabPage PageTabPage;
		private NTabPage InteractivityTabPage;
		private NTabPage DefaultObjectsTabPage;
		private NTabPage GridTabPage;
		private NTabPage GeneralTabPage;

		// Document Tab
		private NGroupBox groupBox2;
		private NGroupBox groupBox3;
		private NGroupBox groupBox10;
		private NGroupBox groupBox17;
		private NGroupBox groupBox9;
		private NGroupBox groupBox5;
		private Label DocMinHeightLabel;
		private Label DocMinWidthLabel;
		private NMeasurementNumericUpDown DocHeight;
		private NMeasurementNumericUpDown DocWidth;
		private NMeasurementNumericUpDown DocBeginY;
		private NMeasurementNumericUpDown DocBeginX;
		private ComboBox DocAutoSizeCombo;
		private Label label6;
		private Label DocBeginYLabel;
		private Label DocBeginXLabel;
		private Label DocHeightLabel;
		private Label DocWidthLabel;
		private NMeasurementNumericUpDown DocMinHeight;
		private NMeasurementNumericUpDown DocMinWidth;  
		private NGroupBox groupBox20;
		private NumericUpDown DocUndoLevels;
		private Label label20;
		private NGroupBox groupBox4;
		private Label DocOriginLocYLabel;
		private Label DocOriginLocXLabel;
		private NMeasurementNumericUpDown GridOriginY;
		private NMeasurementNumericUpDown GridOriginX;
		private CheckBox GridShowOrigin;
		private NGroupBox groupBox16;
		private Button GridMajorLinesButton;
		private Button GridMinorLinesButton;
		private Button GridHorzStripesButton;
		private Button GridVertStripesButton;
		private NGroupBox groupBox12;
		private NMeasurementNumericUpDown GridCellHeight;
		private NMeasurementNumericUpDown GridCellWidth;
		private NGroupBox groupBox15;
		private CheckBox GridVisible;
		private CheckBox GridSnap;
		private Label label5;
		private ComboBox GridStyleCombo;
		private Label label4;
		private Label label1;
		private NGroupBox groupBox19;
		private Button PageBorderButton;
		private Button PageFillEffectButton;
		private NGroupBox groupBox18;
		private Label label16;
		private Label label18;
		private ComboBox PageDocumentAlignCombo;
		private NGroupBox groupBox8;
		private NMeasurementNumericUpDown BottomMargin;
		private NMeasurementNumericUpDown TopMargin;
		private NMeasurementNumericUpDown RightMargin;
		private NMeasurementNumericUpDown LeftMargin;
		private Label label15;
		private Label label14;
		private Label label13;
		private Label label12;
		private NGroupBox groupBox7;
		private Label LoadPaperSizeLabel;
		private ComboBox PaperSizeCombo;
		private NMeasurementNumericUpDown PageHeight;
		private NMeasurementNumericUpDown PageWidth;
		private Label label9;
		private ComboBox PageModeCombo;
		private Label label11;
		private Label label10;
		private ComboBox PageFitStrategyCombo;
		// View Tab
		private NGroupBox groupBox6;
		private NGroupBox groupBox11;
		private ComboBox ViewZoomFactorCombo;
		private CheckBox ViewShowStatusBar;
		private CheckBox ViewShowRulers;
		private Label label7;
		private Label label8;
		private ComboBox ViewStyleCombo;
		// Interactivity Tab
		private Label label3;
		private ComboBox InteractivityOperationCombo;
		private CheckBox EnableContextMenues;
		private CheckBox EnableKeyboard;
		private CheckBox EnableTextEditing;
		private PropertyGrid DefaultObjectPropertyGrid;
		private ComboBox DefaultObjectTypeCombo;
		private Panel panel1;
		private Label label2;
		private NGroupBox groupBox22;
		private CheckBox AutoSelectConnectors;
		private NGroupBox groupBox21;
		private CheckBox EnableMultipleSelection;
		private CheckBox EnableSelection;
		private NMeasurementNumericUpDown TranslateY;
		private NMeasurementNumericUpDown TranslateX;
		private Label label22;
		private Label label23;
		private Label label24;
		private ComboBox PastePositionModeCombo;
		// Settings Tab
		private ComboBox SettingsMeasurementUnitCombo;
		private CheckBox SettingsUseAntialiasing;
		private Label label19;
		/// <summary>
		/// Unlike the other controls, this button is created in the constructor rather than in
		/// InitializeComponent.
		/// </summary>
		private NColorButton SettingsBackColorButton;
		private Label label17;
		private CheckBox DocAllowOutsideLinks;
		private CheckBox DocAllowOutsideNodes;
		private ComboBox SettingsTrackersStyleCombo;
		private Label label21;
		private Button DocBackgroundButton;  
		private System.ComponentModel.Container components;
		#endregion


		/// <summary>
		/// Shows a wait cursor while the designer layout is built, the document references are
		/// taken, the unit converter is set up, the enum combos are filled and paper sizes are
		/// enumerated.
		/// </summary>
		public ZenlaRenOptionsForm(NDocumentManager core)
		{			
			Cursor currentCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			InitializeComponent();
			// The colour button is added to groupBox9 after the designer code has run, with layout
			// suspended around the insertion.
			this.groupBox9.SuspendLayout();
			this.SettingsBackColorButton = new NColorButton();
			// 
			// SettingsBackColorButton
			//
			this.SettingsBackColorButton.Location = new System.Drawing.Point(120, 48);
			this.SettingsBackColorButton.Name = "SettingsBackColorButton";
			this.SettingsBackColorButton.Size = new System.Drawing.Size(88, 23);
			this.SettingsBackColorButton.TabIndex = 3;
			this.SettingsBackColorButton.Text = "";
			this.groupBox9.Controls.Add(this.SettingsBackColorButton);
			this.groupBox9.ResumeLayout(false);

			m_Manager = core;
			// The cast throws InvalidCastException if the manager's document is not an
			// NWinFormDocument.
			m_Document = (NWinFormDocument)m_Manager.m_Document;
			m_Grid = m_Document.m_Grid;
			m_View = m_Document.m_View;
			m_Page = m_Document.m_Page;
			m_Interactivity = m_Document.Interactivity;

			// These two lines turn back on the toolbar and help pane that InitializeComponent
			// switches off.
			DefaultObjectPropertyGrid.ToolbarVisible = true;
			DefaultObjectPropertyGrid.HelpVisible = true;

			m_MeasureUnitConvertor = new NMeasureUnitConverter();
			// The Graphics is needed only to initialise the converter and is disposed right away.
			Graphics gfx = this.CreateGraphics();
			m_MeasureUnitConvertor.InitFromGraphics(gfx);
			gfx.Dispose();

			// From here on, control events fired by the code run their integrity logic. This
			// includes the SelectedIndexChanged handlers raised when the Load methods set combo
			// indexes.
			m_bEnableIntegrityControl = true;

			// The Load and Save methods cast SelectedIndex directly to and from these enums. That
			// mapping holds only while item i of each combo stands for the enum value i.
			NSystem.FillComboFromEnum(this.ViewStyleCombo,
				null, typeof(ViewStyle), true);
			NSystem.FillComboFromEnum(this.PageModeCombo,
				null, typeof(PageMode), true);
			NSystem.FillComboFromEnum(this.PageFitStrategyCombo,
				null, typeof(FitStrategy), true);
			NSystem.FillComboFromEnum(this.InteractivityOperationCombo,
				null, typeof(InteractivityOperation), true);
			NSystem.FillComboFromEnum(this.GridStyleCombo,
				null, typeof(GridStyle), true);
			NSystem.FillComboFromEnum(this.DocAutoSizeCombo,
				null, typeof(DocumentBoundsMode), true);
			NSystem.FillComboFromEnum(this.SettingsMeasurementUnitCombo,
				null, typeof(MeasurementUnit), true);
			NSystem.FillComboFromEnum(this.PastePositionModeCombo,
				null, typeof(ClipboardPastePositionMode), true);
			NSystem.FillComboFromEnum(this.SettingsTrackersStyleCombo,
				null, typeof(TrackersStyle), true);

			// Any exception from the print manager constructor is swallowed and leaves it null,
			// and the paper-size UI is hidden below.
			try
			{
				m_PrintManager = new NPrintManager(m_Document);
			}
			catch(Exception )
			{
				m_PrintManager = null;
			}
			if (m_PrintManager != null)
			{
				m_arrPaperSizes = new System.Collections.ArrayList();
				m_PrintManager.EnumeratePaperSizes(m_arrPaperSizes, false);
				// Each combo entry is the PaperName of the matching list element, so the combo
				// index equals the list index.
				foreach(PaperSize paperSize in m_arrPaperSizes)
				{
					this.PaperSizeCombo.Items.Add(paperSize.PaperName);
				}
			}
			else
			{
				this.PaperSizeCombo.Visible = false;
				this.LoadPaperSizeLabel.Visible = false;
			}
			// Restores the cursor saved on entry.
			Cursor.Current = currentCursor;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The child controls are disposed by the base Form.Dispose; only the components
			// container is handled here.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: seven tab pages of docked group boxes, with event handlers attached.
		/// The decimal arrays are lo, mid, hi and flags words. A flags value of -2147483648 sets
		/// the sign bit, so {10000,0,0,-2147483648} is -10000. A flags value of 524288 is scale 8,
		/// so {1,0,0,524288} is 0.00000001. A flags value of 131072 is scale 2, so an increment of
		/// {20,0,0,131072} is 0.20. Assigning a Value outside a box's Minimum..Maximum throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZenlaRenOptionsForm));
			MainTabControl = new NTabControl();
			DocumentTabPage = new NTabPage();
			groupBox20 = new NGroupBox();
			DocUndoLevels = new NumericUpDown();
			label20 = new Label();
			groupBox17 = new NGroupBox();
			DocBackgroundButton = new Button();
			groupBox5 = new NGroupBox();
			DocAllowOutsideLinks = new CheckBox();
			DocAllowOutsideNodes = new CheckBox();
			groupBox2 = new NGroupBox();
			DocMinHeight = new NMeasurementNumericUpDown();
			DocMinWidth = new NMeasurementNumericUpDown();
			DocMinHeightLabel = new Label();
			DocMinWidthLabel = new Label();
			groupBox3 = new NGroupBox();
			DocHeight = new NMeasurementNumericUpDown();
			DocWidth = new NMeasurementNumericUpDown();
			DocBeginY = new NMeasurementNumericUpDown();
			DocBeginX = new NMeasurementNumericUpDown();
			DocAutoSizeCombo = new ComboBox();
			label6 = new Label();
			DocBeginYLabel = new Label();
			DocBeginXLabel = new Label();
			DocHeightLabel = new Label();
			DocWidthLabel = new Label();
			PageTabPage = new NTabPage();
			groupBox19 = new NGroupBox();
			PageBorderButton = new Button();
			PageFillEffectButton = new Button();
			groupBox18 = new NGroupBox();
			label16 = new Label();
			label18 = new Label();
			PageDocumentAlignCombo = new ComboBox();
			PageFitStrategyCombo = new ComboBox();
			groupBox8 = new NGroupBox();
			BottomMargin = new NMeasurementNumericUpDown();
			TopMargin = new NMeasurementNumericUpDown();
			RightMargin = new NMeasurementNumericUpDown();
			LeftMargin = new NMeasurementNumericUpDown();
			label15 = new Label();
			label14 = new Label();
			label13 = new Label();
			label12 = new Label();
			groupBox7 = new NGroupBox();
			LoadPaperSizeLabel = new Label();
			PaperSizeCombo = new ComboBox();
			PageHeight = new NMeasurementNumericUpDown();
			PageWidth = new NMeasurementNumericUpDown();
			label9 = new Label();
			PageModeCombo = new ComboBox();
			label11 = new Label();
			label10 = new Label();
			GridTabPage = new NTabPage();
			groupBox4 = new NGroupBox();
			GridOriginY = new NMeasurementNumericUpDown();
			GridOriginX = new NMeasurementNumericUpDown();
			DocOriginLocYLabel = new Label();
			DocOriginLocXLabel = new Label();
			GridShowOrigin = new CheckBox();
			groupBox16 = new NGroupBox();
			GridVertStripesButton = new Button();
			GridMinorLinesButton = new Button();
			GridHorzStripesButton = new Button();
			GridMajorLinesButton = new Button();
			label5 = new Label();
			GridStyleCombo = new ComboBox();
			groupBox12 = new NGroupBox();
			GridCellHeight = new NMeasurementNumericUpDown();
			GridCellWidth = new NMeasurementNumericUpDown();
			label1 = new Label();
			label4 = new Label();
			groupBox15 = new NGroupBox();
			GridVisible = new CheckBox();
			GridSnap = new CheckBox();
			ViewTabPage = new NTabPage();
			groupBox6 = new NGroupBox();
			ViewShowStatusBar = new CheckBox();
			ViewShowRulers = new CheckBox();
			groupBox11 = new NGroupBox();
			ViewZoomFactorCombo = new ComboBox();
			label7 = new Label();
			label8 = new Label();
			ViewStyleCombo = new ComboBox();
			InteractivityTabPage = new NTabPage();
			groupBox22 = new NGroupBox();
			PastePositionModeCombo = new ComboBox();
			label24 = new Label();
			TranslateY = new NMeasurementNumericUpDown();
			TranslateX = new NMeasurementNumericUpDown();
			label22 = new Label();
			label23 = new Label();
			groupBox21 = new NGroupBox();
			AutoSelectConnectors = new CheckBox();
			EnableSelection = new CheckBox();
			EnableMultipleSelection = new CheckBox();
			groupBox10 = new NGroupBox();
			InteractivityOperationCombo = new ComboBox();
			label3 = new Label();
			EnableContextMenues = new CheckBox();
			EnableKeyboard = new CheckBox();
			EnableTextEditing = new CheckBox();
			DefaultObjectsTabPage = new NTabPage();
			DefaultObjectPropertyGrid = new PropertyGrid();
			panel1 = new Panel();
			label2 = new Label();
			DefaultObjectTypeCombo = new ComboBox();
			GeneralTabPage = new NTabPage();
			groupBox9 = new NGroupBox();
			label19 = new Label();
			label17 = new Label();
			SettingsMeasurementUnitCombo = new ComboBox();
			SettingsUseAntialiasing = new CheckBox();
			SettingsTrackersStyleCombo = new ComboBox();
			label21 = new Label();
			TabPanel = new Panel();
			ControlPanel = new Panel();
			CancelButton = new Button();
			OKButton = new Button();
			groupBox1 = new NGroupBox();
			MainTabControl.SuspendLayout();
			DocumentTabPage.SuspendLayout();
			groupBox20.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DocUndoLevels)).BeginInit();
			groupBox17.SuspendLayout();
			groupBox5.SuspendLayout();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DocMinHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DocMinWidth)).BeginInit();
			groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DocHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DocWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DocBeginY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DocBeginX)).BeginInit();
			PageTabPage.SuspendLayout();
			groupBox19.SuspendLayout();
			groupBox18.SuspendLayout();
			groupBox8.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightMargin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).BeginInit();
			groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PageHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PageWidth)).BeginInit();
			GridTabPage.SuspendLayout();
			groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridOriginY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridOriginX)).BeginInit();
			groupBox16.SuspendLayout();
			groupBox12.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridCellHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridCellWidth)).BeginInit();
			groupBox15.SuspendLayout();
			ViewTabPage.SuspendLayout();
			groupBox6.SuspendLayout();
			groupBox11.SuspendLayout();
			InteractivityTabPage.SuspendLayout();
			groupBox22.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TranslateY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TranslateX)).BeginInit();
			groupBox21.SuspendLayout();
			groupBox10.SuspendLayout();
			DefaultObjectsTabPage.SuspendLayout();
			panel1.SuspendLayout();
			GeneralTabPage.SuspendLayout();
			groupBox9.SuspendLayout();
			TabPanel.SuspendLayout();
			ControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainTabControl
			// 
			MainTabControl.Controls.Add(DocumentTabPage);
			MainTabControl.Controls.Add(PageTabPage);
			MainTabControl.Controls.Add(GridTabPage);
			MainTabControl.Controls.Add(ViewTabPage);
			MainTabControl.Controls.Add(InteractivityTabPage);
			MainTabControl.Controls.Add(DefaultObjectsTabPage);
			MainTabControl.Controls.Add(GeneralTabPage);
			MainTabControl.Dock = DockStyle.Fill;
			MainTabControl.Location = new Point(0, 0);
			MainTabControl.Name = "MainTabControl";
			MainTabControl.SelectedIndex = 0;
			MainTabControl.SelectedTab = DocumentTabPage;
			MainTabControl.Size = new Size(402, 391);
			MainTabControl.TabIndex = 0;
			// 
			// DocumentTabPage
			// 
			DocumentTabPage.Caption = "nTabPage1";
			DocumentTabPage.Controls.Add(groupBox20);
			DocumentTabPage.Controls.Add(groupBox17);
			DocumentTabPage.Controls.Add(groupBox5);
			DocumentTabPage.Controls.Add(groupBox2);
			DocumentTabPage.Controls.Add(groupBox3);
			DocumentTabPage.DockPadding.All = 3;
			DocumentTabPage.Name = "DocumentTabPage";
			DocumentTabPage.TabIndex = 0;
			// 
			// groupBox20
			// 
			groupBox20.Controls.Add(DocUndoLevels);
			groupBox20.Controls.Add(label20);
			groupBox20.Dock = DockStyle.Top;
			groupBox20.Location = new Point(3, 282);
			groupBox20.Name = "groupBox20";
			groupBox20.Size = new Size(391, 49);
			groupBox20.TabIndex = 4;
			groupBox20.TabStop = false;
			groupBox20.Text = "History";
			// 
			// DocUndoLevels
			// 
			DocUndoLevels.Location = new Point(97, 17);
			DocUndoLevels.Maximum = new decimal(new Int32[] {
															   10000000,
															   0,
															   0,
															   0});
			DocUndoLevels.Minimum = new decimal(new Int32[] {
																1,
																0,
																0,
																0});
			DocUndoLevels.Name = "DocUndoLevels";
			DocUndoLevels.Size = new Size(72, 20);
			DocUndoLevels.TabIndex = 2;
			DocUndoLevels.Value = new decimal(new Int32[] {
															  1,
															  0,
															  0,
															  0});
			// 
			// label20
			// 
			label20.Location = new Point(11, 21);
			label20.Name = "label20";
			label20.Size = new Size(79, 13);
			label20.TabIndex = 1;
			label20.Text = "Undo Levels:";
			label20.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox17
			// 
			groupBox17.Controls.Add(DocBackgroundButton);
			groupBox17.Dock = DockStyle.Top;
			groupBox17.Location = new Point(3, 229);
			groupBox17.Name = "groupBox17";
			groupBox17.Size = new Size(391, 53);
			groupBox17.TabIndex = 3;
			groupBox17.TabStop = false;
			groupBox17.Text = "Appearance";
			// 
			// DocBackgroundButton
			// 
			DocBackgroundButton.Location = new Point(11, 23);
			DocBackgroundButton.Name = "DocBackgroundButton";
			DocBackgroundButton.Size = new Size(94, 23);
			DocBackgroundButton.TabIndex = 0;
			DocBackgroundButton.Text = "Background...";
			DocBackgroundButton.Click += new EventHandler(this.DocBackgroundButton_Click);
			// 
			// groupBox5
			// 
			groupBox5.Controls.Add(DocAllowOutsideLinks);
			groupBox5.Controls.Add(DocAllowOutsideNodes);
			groupBox5.Dock = DockStyle.Top;
			groupBox5.Location = new Point(3, 161);
			groupBox5.Name = "groupBox5";
			groupBox5.Size = new Size(391, 68);
			groupBox5.TabIndex = 2;
			groupBox5.TabStop = false;
			groupBox5.Text = "Permissions";
			// 
			// DocAllowOutsideLinks
			// 
			DocAllowOutsideLinks.Location = new Point(11, 42);
			DocAllowOutsideLinks.Name = "DocAllowOutsideLinks";
			DocAllowOutsideLinks.Size = new Size(127, 16);
			DocAllowOutsideLinks.TabIndex = 1;
			DocAllowOutsideLinks.Text = "Allow outside links";
			// 
			// DocAllowOutsideNodes
			// 
			DocAllowOutsideNodes.Location = new Point(11, 21);
			DocAllowOutsideNodes.Name = "DocAllowOutsideNodes";
			DocAllowOutsideNodes.Size = new Size(135, 16);
			DocAllowOutsideNodes.TabIndex = 0;
			DocAllowOutsideNodes.Text = "Allow outside nodes";
			// 
			// groupBox2
			// 
			groupBox2.Controls.Add(DocMinHeight);
			groupBox2.Controls.Add(DocMinWidth);
			groupBox2.Controls.Add(DocMinHeightLabel);
			groupBox2.Controls.Add(DocMinWidthLabel);
			groupBox2.Dock = DockStyle.Top;
			groupBox2.Location = new Point(3, 103);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(391, 58);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "Minimal size";
			// 
			// DocMinHeight
			// 
			DocMinHeight.Location = new Point(200, 21);
			DocMinHeight.Maximum = new decimal(new Int32[] {
															   10000,
															   0,
															   0,
															   0});
			DocMinHeight.Minimum = new decimal(new Int32[] {
															   10000,
															   0,
															   0,
															   -2147483648});
			DocMinHeight.Name = "DocMinHeight";
			DocMinHeight.Size = new Size(72, 20);
			DocMinHeight.TabIndex = 5;
			DocMinHeight.ValueChanged += new EventHandler(this.DocMinHeight_ValueChanged);
			// 
			// DocMinWidth
			// 
			DocMinWidth.Location = new Point(64, 21);
			DocMinWidth.Maximum = new decimal(new Int32[] {
															 10000,
															 0,
															 0,
															 0});
			DocMinWidth.Minimum = new decimal(new Int32[] {
															 10000,
															 0,
															 0,
															 -2147483648});
			DocMinWidth.Name = "DocMinWidth";
			DocMinWidth.Size = new Size(72, 20);
			DocMinWidth.TabIndex = 4;
			DocMinWidth.Value = new decimal(new Int32[] {
															1,
															0,
															0,
															0});
			DocMinWidth.ValueChanged += new EventHandler(this.DocMinWidth_ValueChanged);
			// 
			// DocMinHeightLabel
			// 
			DocMinHeightLabel.Location = new Point(152, 25);
			DocMinHeightLabel.Name = "DocMinHeightLabel";
			DocMinHeightLabel.Size = new Size(40, 13);
			DocMinHeightLabel.TabIndex = 2;
			DocMinHeightLabel.Text = "Height:";
			DocMinHeightLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocMinWidthLabel
			// 
			DocMinWidthLabel.Location = new Point(11, 25);
			DocMinWidthLabel.Name = "DocMinWidthLabel";
			DocMinWidthLabel.Size = new Size(41, 13);
			DocMinWidthLabel.TabIndex = 0;
			DocMinWidthLabel.Text = "Width:";
			DocMinWidthLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(DocHeight);
			groupBox3.Controls.Add(DocWidth);
			groupBox3.Controls.Add(DocBeginY);
			groupBox3.Controls.Add(DocBeginX);
			groupBox3.Controls.Add(DocAutoSizeCombo);
			groupBox3.Controls.Add(label6);
			groupBox3.Controls.Add(DocBeginYLabel);
			groupBox3.Controls.Add(DocBeginXLabel);
			groupBox3.Controls.Add(DocHeightLabel);
			groupBox3.Controls.Add(DocWidthLabel);
			groupBox3.Dock = DockStyle.Top;
			groupBox3.Location = new Point(3, 3);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(391, 100);
			groupBox3.TabIndex = 0;
			groupBox3.TabStop = false;
			groupBox3.Text = "Bounds";
			// 
			// DocHeight
			// 
			DocHeight.Location = new Point(200, 70);
			DocHeight.Maximum = new decimal(new Int32[] {
														   10000,
														   0,
														   0,
														   0});
			DocHeight.Minimum = new decimal(new Int32[] {
															10000,
															0,
															0,
															-2147483648});
			DocHeight.Name = "DocHeight";
			DocHeight.Size = new Size(72, 20);
			DocHeight.TabIndex = 13;
			DocHeight.ValueChanged += new EventHandler(this.DocHeight_ValueChanged);
			// 
			// DocWidth
			// 
			DocWidth.Location = new Point(200, 46);
			DocWidth.Maximum = new decimal(new Int32[] {
														  10000,
														  0,
														  0,
														  0});
			DocWidth.Minimum = new decimal(new Int32[] {
														  10000,
														  0,
														  0,
														  -2147483648});
			DocWidth.Name = "DocWidth";
			DocWidth.Size = new Size(72, 20);
			DocWidth.TabIndex = 12;
			DocWidth.ValueChanged += new EventHandler(this.DocWidth_ValueChanged);
			// 
			// DocBeginY
			// 
			DocBeginY.Location = new Point(64, 70);
			DocBeginY.Maximum = new decimal(new Int32[] {
															10000,
															0,
															0,
															0});
			DocBeginY.Minimum = new decimal(new Int32[] {
															10000,
															0,
															0,
															-2147483648});
			DocBeginY.Name = "DocBeginY";
			DocBeginY.Size = new Size(72, 20);
			DocBeginY.TabIndex = 11;
			// 
			// DocBeginX
			// 
			DocBeginX.Location = new Point(64, 46);
			DocBeginX.Maximum = new decimal(new Int32[] {
														   10000,
														   0,
														   0,
														   0});
			DocBeginX.Minimum = new decimal(new Int32[] {
															10000,
															0,
															0,
															-2147483648});
			DocBeginX.Name = "DocBeginX";
			DocBeginX.Size = new Size(72, 20);
			DocBeginX.TabIndex = 10;
			// 
			// DocAutoSizeCombo
			// 
			DocAutoSizeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			DocAutoSizeCombo.Location = new Point(64, 21);
			DocAutoSizeCombo.Name = "DocAutoSizeCombo";
			DocAutoSizeCombo.Size = new Size(208, 21);
			DocAutoSizeCombo.TabIndex = 9;
			DocAutoSizeCombo.SelectedIndexChanged += new EventHandler(this.DocAutoSizeCombo_SelectedIndexChanged);
			// 
			// label6
			// 
			label6.Location = new Point(11, 25);
			label6.Name = "label6";
			label6.Size = new Size(48, 13);
			label6.TabIndex = 8;
			label6.Text = "Mode:";
			label6.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocBeginYLabel
			// 
			DocBeginYLabel.Location = new Point(11, 74);
			DocBeginYLabel.Name = "DocBeginYLabel";
			DocBeginYLabel.Size = new Size(48, 13);
			DocBeginYLabel.TabIndex = 2;
			DocBeginYLabel.Text = "Begin Y:";
			DocBeginYLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocBeginXLabel
			// 
			DocBeginXLabel.Location = new Point(11, 50);
			DocBeginXLabel.Name = "DocBeginXLabel";
			DocBeginXLabel.Size = new Size(48, 13);
			DocBeginXLabel.TabIndex = 0;
			DocBeginXLabel.Text = "Begin X:";
			DocBeginXLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocHeightLabel
			// 
			DocHeightLabel.Location = new Point(152, 74);
			DocHeightLabel.Name = "DocHeightLabel";
			DocHeightLabel.Size = new Size(40, 13);
			DocHeightLabel.TabIndex = 6;
			DocHeightLabel.Text = "Height:";
			DocHeightLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocWidthLabel
			// 
			DocWidthLabel.Location = new Point(152, 50);
			DocWidthLabel.Name = "DocWidthLabel";
			DocWidthLabel.Size = new Size(40, 13);
			DocWidthLabel.TabIndex = 4;
			DocWidthLabel.Text = "Width:";
			DocWidthLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PageTabPage
			// 
			PageTabPage.Caption = "nTabPage2";
			PageTabPage.Controls.Add(groupBox19);
			PageTabPage.Controls.Add(groupBox18);
			PageTabPage.Controls.Add(groupBox8);
			PageTabPage.Controls.Add(groupBox7);
			PageTabPage.DockPadding.All = 3;
			PageTabPage.Name = "PageTabPage";
			PageTabPage.TabIndex = 2;
			// 
			// groupBox19
			// 
			groupBox19.Controls.Add(PageBorderButton);
			groupBox19.Controls.Add(PageFillEffectButton);
			groupBox19.Dock = DockStyle.Top;
			groupBox19.Location = new Point(3, 262);
			groupBox19.Name = "groupBox19";
			groupBox19.Size = new Size(391, 57);
			groupBox19.TabIndex = 4;
			groupBox19.TabStop = false;
			groupBox19.Text = "Appearance";
			// 
			// PageBorderButton
			// 
			PageBorderButton.Location = new Point(97, 23);
			PageBorderButton.Name = "PageBorderButton";
			PageBorderButton.TabIndex = 1;
			PageBorderButton.Text = "Border...";
			PageBorderButton.Click += new EventHandler(this.PageBorderButton_Click);
			// 
			// PageFillEffectButton
			// 
			PageFillEffectButton.Location = new Point(11, 23);
			PageFillEffectButton.Name = "PageFillEffectButton";
			PageFillEffectButton.TabIndex = 0;
			PageFillEffectButton.Text = "Fill effect...";
			PageFillEffectButton.Click += new EventHandler(this.PageFillEffectButton_Click);
			// 
			// groupBox18
			// 
			groupBox18.Controls.Add(label16);
			groupBox18.Controls.Add(label18);
			groupBox18.Controls.Add(PageDocumentAlignCombo);
			groupBox18.Controls.Add(PageFitStrategyCombo);
			groupBox18.Dock = DockStyle.Top;
			groupBox18.Location = new Point(3, 181);
			groupBox18.Name = "groupBox18";
			groupBox18.Size = new Size(391, 81);
			groupBox18.TabIndex = 2;
			groupBox18.TabStop = false;
			groupBox18.Text = "Document placement in page";
			// 
			// label16
			// 
			label16.ImageAlign = ContentAlignment.MiddleRight;
			label16.Location = new Point(11, 53);
			label16.Name = "label16";
			label16.Size = new Size(92, 13);
			label16.TabIndex = 8;
			label16.Text = "Document Align:";
			label16.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			label18.ImageAlign = ContentAlignment.MiddleRight;
			label18.Location = new Point(11, 25);
			label18.Name = "label18";
			label18.Size = new Size(92, 13);
			label18.TabIndex = 7;
			label18.Text = "Fit Strategy:";
			label18.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PageDocumentAlignCombo
			// 
			PageDocumentAlignCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			PageDocumentAlignCombo.Items.AddRange(new object[] {
																   "BottomCenter",
																   "BottomLeft",
																   "BottomRight",
																   "MiddleCenter",
																   "MiddleLeft",
																   "MiddleRight",
																   "TopCenter ",
																   "TopLeft ",
																   "TopRight"});
			PageDocumentAlignCombo.Location = new Point(103, 49);
			PageDocumentAlignCombo.Name = "PageDocumentAlignCombo";
			PageDocumentAlignCombo.Size = new Size(169, 21);
			PageDocumentAlignCombo.TabIndex = 3;
			// 
			// PageFitStrategyCombo
			// 
			PageFitStrategyCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			PageFitStrategyCombo.Location = new Point(103, 21);
			PageFitStrategyCombo.Name = "PageFitStrategyCombo";
			PageFitStrategyCombo.Size = new Size(169, 21);
			PageFitStrategyCombo.TabIndex = 1;
			// 
			// groupBox8
			// 
			groupBox8.Controls.Add(BottomMargin);
			groupBox8.Controls.Add(TopMargin);
			groupBox8.Controls.Add(RightMargin);
			groupBox8.Controls.Add(LeftMargin);
			groupBox8.Controls.Add(label15);
			groupBox8.Controls.Add(label14);
			groupBox8.Controls.Add(label13);
			groupBox8.Controls.Add(label12);
			groupBox8.Dock = DockStyle.Top;
			groupBox8.Location = new Point(3, 103);
			groupBox8.Name = "groupBox8";
			groupBox8.Size = new Size(391, 78);
			groupBox8.TabIndex = 1;
			groupBox8.TabStop = false;
			groupBox8.Text = "Margins";
			// 
			// BottomMargin
			// 
			BottomMargin.Location = new Point(200, 46);
			BottomMargin.Maximum = new decimal(new Int32[] {
															   1000000,
															   0,
															   0,
															   0});
			BottomMargin.Name = "BottomMargin";
			BottomMargin.Size = new Size(72, 20);
			BottomMargin.TabIndex = 15;
			BottomMargin.Value = new decimal(new Int32[] {
															 1,
															 0,
															 0,
															 0});
			// 
			// TopMargin
			// 
			TopMargin.Location = new Point(200, 21);
			TopMargin.Maximum = new decimal(new Int32[] {
														   1000000,
														   0,
														   0,
														   0});
			TopMargin.Name = "TopMargin";
			TopMargin.Size = new Size(72, 20);
			TopMargin.TabIndex = 14;
			TopMargin.Value = new decimal(new Int32[] {
														  1,
														  0,
														  0,
														  0});
			// 
			// RightMargin
			// 
			RightMargin.Location = new Point(64, 46);
			RightMargin.Maximum = new decimal(new Int32[] {
															 1000000,
															 0,
															 0,
															 0});
			RightMargin.Name = "RightMargin";
			RightMargin.Size = new Size(72, 20);
			RightMargin.TabIndex = 13;
			RightMargin.Value = new decimal(new Int32[] {
															1,
															0,
															0,
															0});
			// 
			// LeftMargin
			// 
			LeftMargin.Location = new Point(64, 21);
			LeftMargin.Maximum = new decimal(new Int32[] {
															1000000,
															0,
															0,
															0});
			LeftMargin.Name = "LeftMargin";
			LeftMargin.Size = new Size(72, 20);
			LeftMargin.TabIndex = 12;
			LeftMargin.Value = new decimal(new Int32[] {
														   1,
														   0,
														   0,
														   0});
			// 
			// label15
			// 
			label15.ImageAlign = ContentAlignment.MiddleRight;
			label15.Location = new Point(152, 50);
			label15.Name = "label15";
			label15.Size = new Size(43, 13);
			label15.TabIndex = 10;
			label15.Text = "Bottom:";
			label15.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			label14.ImageAlign = ContentAlignment.MiddleRight;
			label14.Location = new Point(152, 25);
			label14.Name = "label14";
			label14.Size = new Size(43, 13);
			label14.TabIndex = 8;
			label14.Text = "Top:";
			label14.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			label13.ImageAlign = ContentAlignment.MiddleRight;
			label13.Location = new Point(11, 50);
			label13.Name = "label13";
			label13.Size = new Size(43, 13);
			label13.TabIndex = 6;
			label13.Text = "Right:";
			label13.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			label12.ImageAlign = ContentAlignment.MiddleRight;
			label12.Location = new Point(11, 25);
			label12.Name = "label12";
			label12.Size = new Size(43, 13);
			label12.TabIndex = 4;
			label12.Text = "Left:";
			label12.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox7
			// 
			groupBox7.Controls.Add(LoadPaperSizeLabel);
			groupBox7.Controls.Add(PaperSizeCombo);
			groupBox7.Controls.Add(PageHeight);
			groupBox7.Controls.Add(PageWidth);
			groupBox7.Controls.Add(label9);
			groupBox7.Controls.Add(PageModeCombo);
			groupBox7.Controls.Add(label11);
			groupBox7.Controls.Add(label10);
			groupBox7.Dock = DockStyle.Top;
			groupBox7.Location = new Point(3, 3);
			groupBox7.Name = "groupBox7";
			groupBox7.Size = new Size(391, 100);
			groupBox7.TabIndex = 0;
			groupBox7.TabStop = false;
			groupBox7.Text = "Dimensions";
			// 
			// LoadPaperSizeLabel
			// 
			LoadPaperSizeLabel.ImageAlign = ContentAlignment.MiddleRight;
			LoadPaperSizeLabel.Location = new Point(217, 50);
			LoadPaperSizeLabel.Name = "LoadPaperSizeLabel";
			LoadPaperSizeLabel.Size = new Size(95, 13);
			LoadPaperSizeLabel.TabIndex = 16;
			LoadPaperSizeLabel.Text = "Load Paper Size:";
			LoadPaperSizeLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PaperSizeCombo
			// 
			PaperSizeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			PaperSizeCombo.Location = new Point(217, 70);
			PaperSizeCombo.Name = "PaperSizeCombo";
			PaperSizeCombo.Size = new Size(148, 21);
			PaperSizeCombo.TabIndex = 15;
			PaperSizeCombo.SelectedIndexChanged += new EventHandler(this.PaperSizeCombo_SelectedIndexChanged);
			// 
			// PageHeight
			// 
			PageHeight.Location = new Point(64, 70);
			PageHeight.Maximum = new decimal(new Int32[] {
															 1000000,
															 0,
															 0,
															 0});
			PageHeight.Name = "PageHeight";
			PageHeight.Size = new Size(72, 20);
			PageHeight.TabIndex = 14;
			PageHeight.Value = new decimal(new Int32[] {
														   10,
														   0,
														   0,
														   0});
			// 
			// PageWidth
			// 
			PageWidth.Location = new Point(64, 46);
			PageWidth.Maximum = new decimal(new Int32[] {
														   1000000,
														   0,
														   0,
														   0});
			PageWidth.Name = "PageWidth";
			PageWidth.Size = new Size(72, 20);
			PageWidth.TabIndex = 13;
			PageWidth.Value = new decimal(new Int32[] {
														  10,
														  0,
														  0,
														  0});
			// 
			// label9
			// 
			label9.ImageAlign = ContentAlignment.MiddleRight;
			label9.Location = new Point(11, 25);
			label9.Name = "label9";
			label9.Size = new Size(43, 13);
			label9.TabIndex = 0;
			label9.Text = "Mode:";
			label9.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// PageModeCombo
			// 
			PageModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			PageModeCombo.Location = new Point(64, 21);
			PageModeCombo.Name = "PageModeCombo";
			PageModeCombo.Size = new Size(148, 21);
			PageModeCombo.TabIndex = 1;
			PageModeCombo.SelectedIndexChanged += new EventHandler(this.PageModeCombo_SelectedIndexChanged);
			// 
			// label11
			// 
			label11.ImageAlign = ContentAlignment.MiddleRight;
			label11.Location = new Point(11, 50);
			label11.Name = "label11";
			label11.Size = new Size(43, 13);
			label11.TabIndex = 2;
			label11.Text = "Width:";
			label11.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			label10.ImageAlign = ContentAlignment.MiddleRight;
			label10.Location = new Point(11, 74);
			label10.Name = "label10";
			label10.Size = new Size(43, 13);
			label10.TabIndex = 4;
			label10.Text = "Height:";
			label10.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// GridTabPage
			// 
			GridTabPage.Caption = "nTabPage3";
			GridTabPage.Controls.Add(groupBox4);
			GridTabPage.Controls.Add(groupBox16);
			GridTabPage.Controls.Add(groupBox12);
			GridTabPage.Controls.Add(groupBox15);
			GridTabPage.DockPadding.All = 3;
			GridTabPage.Name = "GridTabPage";
			GridTabPage.TabIndex = 6;
			// 
			// groupBox4
			// 
			groupBox4.Controls.Add(GridOriginY);
			groupBox4.Controls.Add(GridOriginX);
			groupBox4.Controls.Add(DocOriginLocYLabel);
			groupBox4.Controls.Add(DocOriginLocXLabel);
			groupBox4.Controls.Add(GridShowOrigin);
			groupBox4.Dock = DockStyle.Top;
			groupBox4.Location = new Point(3, 249);
			groupBox4.Name = "groupBox4";
			groupBox4.Size = new Size(391, 100);
			groupBox4.TabIndex = 4;
			groupBox4.TabStop = false;
			groupBox4.Text = "Origin";
			// 
			// GridOriginY
			// 
			GridOriginY.Location = new Point(71, 71);
			GridOriginY.Maximum = new decimal(new Int32[] {
															  100000,
															  0,
															  0,
															  0});
			GridOriginY.Minimum = new decimal(new Int32[] {
															  100000,
															  0,
															  0,
															  -2147483648});
			GridOriginY.Name = "GridOriginY";
			GridOriginY.Size = new Size(66, 20);
			GridOriginY.TabIndex = 5;
			// 
			// GridOriginX
			// 
			GridOriginX.Location = new Point(71, 46);
			GridOriginX.Maximum = new decimal(new Int32[] {
															 100000,
															 0,
															 0,
															 0});
			GridOriginX.Minimum = new decimal(new Int32[] {
															 100000,
															 0,
															 0,
															 -2147483648});
			GridOriginX.Name = "GridOriginX";
			GridOriginX.Size = new Size(66, 20);
			GridOriginX.TabIndex = 3;
			// 
			// DocOriginLocYLabel
			// 
			DocOriginLocYLabel.Location = new Point(11, 75);
			DocOriginLocYLabel.Name = "DocOriginLocYLabel";
			DocOriginLocYLabel.Size = new Size(58, 13);
			DocOriginLocYLabel.TabIndex = 4;
			DocOriginLocYLabel.Text = "Y position:";
			DocOriginLocYLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// DocOriginLocXLabel
			// 
			DocOriginLocXLabel.Location = new Point(11, 50);
			DocOriginLocXLabel.Name = "DocOriginLocXLabel";
			DocOriginLocXLabel.Size = new Size(60, 13);
			DocOriginLocXLabel.TabIndex = 2;
			DocOriginLocXLabel.Text = "X position: ";
			DocOriginLocXLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// GridShowOrigin
			// 
			GridShowOrigin.Location = new Point(11, 21);
			GridShowOrigin.Name = "GridShowOrigin";
			GridShowOrigin.Size = new Size(104, 16);
			GridShowOrigin.TabIndex = 0;
			GridShowOrigin.Text = "Show origin";
			// 
			// groupBox16
			// 
			groupBox16.Controls.Add(GridVertStripesButton);
			groupBox16.Controls.Add(GridMinorLinesButton);
			groupBox16.Controls.Add(GridHorzStripesButton);
			groupBox16.Controls.Add(GridMajorLinesButton);
			groupBox16.Controls.Add(label5);
			groupBox16.Controls.Add(GridStyleCombo);
			groupBox16.Dock = DockStyle.Top;
			groupBox16.Location = new Point(3, 143);
			groupBox16.Name = "groupBox16";
			groupBox16.Size = new Size(391, 106);
			groupBox16.TabIndex = 2;
			groupBox16.TabStop = false;
			groupBox16.Text = "Appearance";
			// 
			// GridVertStripesButton
			// 
			GridVertStripesButton.Location = new Point(131, 76);
			GridVertStripesButton.Name = "GridVertStripesButton";
			GridVertStripesButton.Size = new Size(111, 22);
			GridVertStripesButton.TabIndex = 5;
			GridVertStripesButton.Text = "Vertical stripes...";
			GridVertStripesButton.Click += new EventHandler(this.GridVertStripesButton_Click);
			// 
			// GridMinorLinesButton
			// 
			GridMinorLinesButton.Location = new Point(131, 48);
			GridMinorLinesButton.Name = "GridMinorLinesButton";
			GridMinorLinesButton.Size = new Size(111, 22);
			GridMinorLinesButton.TabIndex = 3;
			GridMinorLinesButton.Text = "Minor lines...";
			GridMinorLinesButton.Click += new EventHandler(this.GridMinorLinesButton_Click);
			// 
			// GridHorzStripesButton
			// 
			GridHorzStripesButton.Location = new Point(11, 76);
			GridHorzStripesButton.Name = "GridHorzStripesButton";
			GridHorzStripesButton.Size = new Size(111, 22);
			GridHorzStripesButton.TabIndex = 4;
			GridHorzStripesButton.Text = "Horizontal stripes...";
			GridHorzStripesButton.Click += new EventHandler(this.GridHorzStripesButton_Click);
			// 
			// GridMajorLinesButton
			// 
			GridMajorLinesButton.Location = new Point(11, 48);
			GridMajorLinesButton.Name = "GridMajorLinesButton";
			GridMajorLinesButton.Size = new Size(111, 22);
			GridMajorLinesButton.TabIndex = 2;
			GridMajorLinesButton.Text = "Major lines...";
			GridMajorLinesButton.Click += new EventHandler(this.GridMajorLinesButton_Click);
			// 
			// label5
			// 
			label5.Location = new Point(11, 25);
			label5.Name = "label5";
			label5.Size = new Size(40, 13);
			label5.TabIndex = 0;
			label5.Text = "Style:";
			label5.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// GridStyleCombo
			// 
			GridStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			GridStyleCombo.Items.AddRange(new object[] {
														   "Major Lines",
														   "Major Dots",
														   "Major Minor Lines",
														   "Interlaced",
														   "Interlaced Horizontally",
														   "Interlaced Vertically"});
			GridStyleCombo.Location = new Point(71, 21);
			GridStyleCombo.Name = "GridStyleCombo";
			GridStyleCombo.Size = new Size(171, 21);
			GridStyleCombo.TabIndex = 1;
			// 
			// groupBox12
			// 
			groupBox12.Controls.Add(GridCellHeight);
			groupBox12.Controls.Add(GridCellWidth);
			groupBox12.Controls.Add(label1);
			groupBox12.Controls.Add(label4);
			groupBox12.Dock = DockStyle.Top;
			groupBox12.Location = new Point(3, 70);
			groupBox12.Name = "groupBox12";
			groupBox12.Size = new Size(391, 73);
			groupBox12.TabIndex = 1;
			groupBox12.TabStop = false;
			groupBox12.Text = "Cell size";
			// 
			// GridCellHeight
			// 
			GridCellHeight.Location = new Point(71, 45);
			GridCellHeight.Maximum = new decimal(new Int32[] {
																 10000,
																 0,
																 0,
																 0});
			GridCellHeight.Minimum = new decimal(new Int32[] {
																 1,
																 0,
																 0,
																 524288});
			GridCellHeight.Name = "GridCellHeight";
			GridCellHeight.Size = new Size(72, 20);
			GridCellHeight.TabIndex = 5;
			GridCellHeight.Value = new decimal(new Int32[] {
															   1,
															   0,
															   0,
															   0});
			// 
			// GridCellWidth
			// 
			GridCellWidth.Increment = new decimal(new Int32[] {
																 20,
																 0,
																 0,
																 131072});
			GridCellWidth.Location = new Point(71, 21);
			GridCellWidth.Maximum = new decimal(new Int32[] {
															   10000,
															   0,
															   0,
															   0});
			GridCellWidth.Minimum = new decimal(new Int32[] {
																1,
																0,
																0,
																524288});
			GridCellWidth.Name = "GridCellWidth";
			GridCellWidth.Size = new Size(72, 20);
			GridCellWidth.TabIndex = 4;
			GridCellWidth.Value = new decimal(new Int32[] {
															  1,
															  0,
															  0,
															  0});
			// 
			// label1
			// 
			label1.Location = new Point(11, 25);
			label1.Name = "label1";
			label1.Size = new Size(43, 13);
			label1.TabIndex = 0;
			label1.Text = "Width:";
			label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			label4.Location = new Point(11, 49);
			label4.Name = "label4";
			label4.Size = new Size(43, 13);
			label4.TabIndex = 2;
			label4.Text = "Height:";
			label4.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox15
			// 
			groupBox15.Controls.Add(GridVisible);
			groupBox15.Controls.Add(GridSnap);
			groupBox15.Dock = DockStyle.Top;
			groupBox15.Location = new Point(3, 3);
			groupBox15.Name = "groupBox15";
			groupBox15.Size = new Size(391, 67);
			groupBox15.TabIndex = 0;
			groupBox15.TabStop = false;
			groupBox15.Text = "General";
			// 
			// GridVisible
			// 
			GridVisible.Location = new Point(11, 21);
			GridVisible.Name = "GridVisible";
			GridVisible.Size = new Size(66, 18);
			GridVisible.TabIndex = 0;
			GridVisible.Text = "Visible";
			// 
			// GridSnap
			// 
			GridSnap.Location = new Point(11, 41);
			GridSnap.Name = "GridSnap";
			GridSnap.Size = new Size(64, 18);
			GridSnap.TabIndex = 1;
			GridSnap.Text = "Snap";
			// 
			// ViewTabPage
			// 
			ViewTabPage.Caption = "nTabPage4";
			ViewTabPage.Controls.Add(groupBox6);
			ViewTabPage.Controls.Add(groupBox11);
			ViewTabPage.DockPadding.All = 3;
			ViewTabPage.Name = "ViewTabPage";
			ViewTabPage.TabIndex = 1;
			// 
			// groupBox6
			// 
			groupBox6.Controls.Add(ViewShowStatusBar);
			groupBox6.Controls.Add(ViewShowRulers);
			groupBox6.Dock = DockStyle.Top;
			groupBox6.Location = new Point(3, 84);
			groupBox6.Name = "groupBox6";
			groupBox6.Size = new Size(391, 74);
			groupBox6.TabIndex = 1;
			groupBox6.TabStop = false;
			groupBox6.Text = "View components";
			// 
			// ViewShowStatusBar
			// 
			ViewShowStatusBar.Location = new Point(11, 47);
			ViewShowStatusBar.Name = "ViewShowStatusBar";
			ViewShowStatusBar.Size = new Size(155, 17);
			ViewShowStatusBar.TabIndex = 2;
			ViewShowStatusBar.Text = "Show status bar";
			// 
			// ViewShowRulers
			// 
			ViewShowRulers.Location = new Point(11, 22);
			ViewShowRulers.Name = "ViewShowRulers";
			ViewShowRulers.Size = new Size(155, 17);
			ViewShowRulers.TabIndex = 0;
			ViewShowRulers.Text = "Show rulers";
			// 
			// groupBox11
			// 
			groupBox11.Controls.Add(ViewZoomFactorCombo);
			groupBox11.Controls.Add(label7);
			groupBox11.Controls.Add(label8);
			groupBox11.Controls.Add(ViewStyleCombo);
			groupBox11.Dock = DockStyle.Top;
			groupBox11.Location = new Point(3, 3);
			groupBox11.Name = "groupBox11";
			groupBox11.Size = new Size(391, 81);
			groupBox11.TabIndex = 0;
			groupBox11.TabStop = false;
			groupBox11.Text = "General";
			// 
			// ViewZoomFactorCombo
			// 
			ViewZoomFactorCombo.Items.AddRange(new object[] {
																"10",
																"20",
																"30",
																"40",
																"50",
																"60",
																"70",
																"80",
																"90",
																"100",
																"150",
																"200",
																"400"});
			ViewZoomFactorCombo.Location = new Point(93, 47);
			ViewZoomFactorCombo.Name = "ViewZoomFactorCombo";
			ViewZoomFactorCombo.Size = new Size(103, 21);
			ViewZoomFactorCombo.TabIndex = 3;
			// 
			// label7
			// 
			label7.Location = new Point(11, 51);
			label7.Name = "label7";
			label7.Size = new Size(79, 13);
			label7.TabIndex = 2;
			label7.Text = "Zoom percent:";
			label7.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			label8.Location = new Point(11, 23);
			label8.Name = "label8";
			label8.Size = new Size(72, 13);
			label8.TabIndex = 0;
			label8.Text = "View style:";
			label8.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ViewStyleCombo
			// 
			ViewStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			ViewStyleCombo.Items.AddRange(new object[] {
														   "Normal",
														   "Page"});
			ViewStyleCombo.Location = new Point(93, 21);
			ViewStyleCombo.Name = "ViewStyleCombo";
			ViewStyleCombo.Size = new Size(103, 21);
			ViewStyleCombo.TabIndex = 1;
			// 
			// InteractivityTabPage
			// 
			InteractivityTabPage.Caption = "nTabPage5";
			InteractivityTabPage.Controls.Add(groupBox22);
			InteractivityTabPage.Controls.Add(groupBox21);
			InteractivityTabPage.Controls.Add(groupBox10);
			InteractivityTabPage.DockPadding.All = 3;
			InteractivityTabPage.Name = "InteractivityTabPage";
			InteractivityTabPage.TabIndex = 3;
			// 
			// groupBox22
			// 
			groupBox22.Controls.Add(PastePositionModeCombo);
			groupBox22.Controls.Add(label24);
			groupBox22.Controls.Add(TranslateY);
			groupBox22.Controls.Add(TranslateX);
			groupBox22.Controls.Add(label22);
			groupBox22.Controls.Add(label23);
			groupBox22.Dock = DockStyle.Top;
			groupBox22.Location = new Point(3, 212);
			groupBox22.Name = "groupBox22";
			groupBox22.Size = new Size(391, 105);
			groupBox22.TabIndex = 2;
			groupBox22.TabStop = false;
			groupBox22.Text = "Clipboard";
			// 
			// PastePositionModeCombo
			// 
			PastePositionModeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			PastePositionModeCombo.Location = new Point(127, 22);
			PastePositionModeCombo.Name = "PastePositionModeCombo";
			PastePositionModeCombo.Size = new Size(225, 21);
			PastePositionModeCombo.TabIndex = 11;
			PastePositionModeCombo.SelectedIndexChanged += new EventHandler(this.PastePositionModeCombo_SelectedIndexChanged);
			// 
			// label24
			// 
			label24.Location = new Point(13, 25);
			label24.Name = "label24";
			label24.Size = new Size(110, 15);
			label24.TabIndex = 10;
			label24.Text = "Paste position mode:";
			// 
			// TranslateY
			// 
			TranslateY.Location = new Point(127, 73);
			TranslateY.Maximum = new decimal(new Int32[] {
															 10000,
															 0,
															 0,
															 0});
			TranslateY.Minimum = new decimal(new Int32[] {
															 1,
															 0,
															 0,
															 524288});
			TranslateY.Name = "TranslateY";
			TranslateY.Size = new Size(72, 20);
			TranslateY.TabIndex = 9;
			TranslateY.Value = new decimal(new Int32[] {
														   1,
														   0,
														   0,
														   0});
			// 
			// TranslateX
			// 
			TranslateX.Increment = new decimal(new Int32[] {
															   20,
															   0,
															   0,
															   131072});
			TranslateX.Location = new Point(127, 48);
			TranslateX.Maximum = new decimal(new Int32[] {
															 10000,
															 0,
															 0,
															 0});
			TranslateX.Minimum = new decimal(new Int32[] {
															 1,
															 0,
															 0,
															 524288});
			TranslateX.Name = "TranslateX";
			TranslateX.Size = new Size(72, 20);
			TranslateX.TabIndex = 8;
			TranslateX.Value = new decimal(new Int32[] {
														   1,
														   0,
														   0,
														   0});
			// 
			// label22
			// 
			label22.Location = new Point(13, 51);
			label22.Name = "label22";
			label22.Size = new Size(110, 15);
			label22.TabIndex = 6;
			label22.Text = "Translate X:";
			label22.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// label23
			// 
			label23.Location = new Point(13, 76);
			label23.Name = "label23";
			label23.Size = new Size(110, 15);
			label23.TabIndex = 7;
			label23.Text = "Translate Y:";
			label23.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox21
			// 
			groupBox21.Controls.Add(AutoSelectConnectors);
			groupBox21.Controls.Add(EnableSelection);
			groupBox21.Controls.Add(EnableMultipleSelection);
			groupBox21.Dock = DockStyle.Top;
			groupBox21.Location = new Point(3, 123);
			groupBox21.Name = "groupBox21";
			groupBox21.Size = new Size(391, 89);
			groupBox21.TabIndex = 1;
			groupBox21.TabStop = false;
			groupBox21.Text = "Selection";
			// 
			// AutoSelectConnectors
			// 
			AutoSelectConnectors.Location = new Point(12, 60);
			AutoSelectConnectors.Name = "AutoSelectConnectors";
			AutoSelectConnectors.Size = new Size(151, 17);
			AutoSelectConnectors.TabIndex = 5;
			AutoSelectConnectors.Text = "Auto select connectors";
			// 
			// EnableSelection
			// 
			EnableSelection.Checked = true;
			EnableSelection.CheckState = CheckState.Checked;
			EnableSelection.Location = new Point(12, 20);
			EnableSelection.Name = "EnableSelection";
			EnableSelection.Size = new Size(151, 17);
			EnableSelection.TabIndex = 3;
			EnableSelection.Text = "Enable selection";
			EnableSelection.CheckedChanged += new EventHandler(this.EnableSelection_CheckedChanged);
			// 
			// EnableMultipleSelection
			// 
			EnableMultipleSelection.Location = new Point(12, 40);
			EnableMultipleSelection.Name = "EnableMultipleSelection";
			EnableMultipleSelection.Size = new Size(151, 17);
			EnableMultipleSelection.TabIndex = 4;
			EnableMultipleSelection.Text = "Enable multiple selection";
			EnableMultipleSelection.CheckedChanged += new EventHandler(this.EnableMultipleSelection_CheckedChanged);
			// 
			// groupBox10
			// 
			groupBox10.Controls.Add(InteractivityOperationCombo);
			groupBox10.Controls.Add(label3);
			groupBox10.Controls.Add(EnableContextMenues);
			groupBox10.Controls.Add(EnableKeyboard);
			groupBox10.Controls.Add(EnableTextEditing);
			groupBox10.Dock = DockStyle.Top;
			groupBox10.Location = new Point(3, 3);
			groupBox10.Name = "groupBox10";
			groupBox10.Size = new Size(391, 120);
			groupBox10.TabIndex = 0;
			groupBox10.TabStop = false;
			groupBox10.Text = "Interactive features and tools";
			// 
			// InteractivityOperationCombo
			// 
			InteractivityOperationCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			InteractivityOperationCombo.Items.AddRange(new object[] {
																		"None",
																		"Pointer",
																		"Create Shapes",
																		"Create Links",
																		"Create Flow Diagram"});
			InteractivityOperationCombo.Location = new Point(83, 87);
			InteractivityOperationCombo.Name = "InteractivityOperationCombo";
			InteractivityOperationCombo.Size = new Size(209, 21);
			InteractivityOperationCombo.TabIndex = 4;
			// 
			// label3
			// 
			label3.Location = new Point(12, 91);
			label3.Name = "label3";
			label3.Size = new Size(66, 13);
			label3.TabIndex = 3;
			label3.Text = "Active tool:";
			// 
			// EnableContextMenues
			// 
			EnableContextMenues.Location = new Point(12, 19);
			EnableContextMenues.Name = "EnableContextMenues";
			EnableContextMenues.Size = new Size(154, 18);
			EnableContextMenues.TabIndex = 0;
			EnableContextMenues.Text = "Enable context menues";
			// 
			// EnableKeyboard
			// 
			EnableKeyboard.Location = new Point(12, 39);
			EnableKeyboard.Name = "EnableKeyboard";
			EnableKeyboard.Size = new Size(154, 18);
			EnableKeyboard.TabIndex = 1;
			EnableKeyboard.Text = "Enable keyboard";
			// 
			// EnableTextEditing
			// 
			EnableTextEditing.Location = new Point(12, 59);
			EnableTextEditing.Name = "EnableTextEditing";
			EnableTextEditing.Size = new Size(154, 18);
			EnableTextEditing.TabIndex = 2;
			EnableTextEditing.Text = "Enable text editing";
			// 
			// DefaultObjectsTabPage
			// 
			DefaultObjectsTabPage.Caption = "nTabPage6";
			DefaultObjectsTabPage.Controls.Add(DefaultObjectPropertyGrid);
			DefaultObjectsTabPage.Controls.Add(panel1);
			DefaultObjectsTabPage.DockPadding.All = 3;
			DefaultObjectsTabPage.Name = "DefaultObjectsTabPage";
			DefaultObjectsTabPage.TabIndex = 5;
			// 
			// DefaultObjectPropertyGrid
			// 
			DefaultObjectPropertyGrid.CommandsVisibleIfAvailable = true;
			DefaultObjectPropertyGrid.Dock = DockStyle.Fill;
			DefaultObjectPropertyGrid.HelpVisible = false;
			DefaultObjectPropertyGrid.LargeButtons = false;
			DefaultObjectPropertyGrid.LineColor = SystemColors.ScrollBar;
			DefaultObjectPropertyGrid.Location = new Point(3, 48);
			DefaultObjectPropertyGrid.Name = "DefaultObjectPropertyGrid";
			DefaultObjectPropertyGrid.Size = new Size(391, 313);
			DefaultObjectPropertyGrid.TabIndex = 0;
			DefaultObjectPropertyGrid.Text = "PropertyGrid";
			DefaultObjectPropertyGrid.ToolbarVisible = false;
			DefaultObjectPropertyGrid.ViewBackColor = SystemColors.Window;
			DefaultObjectPropertyGrid.ViewForeColor = SystemColors.WindowText;
			// 
			// panel1
			// 
			panel1.Controls.Add(label2);
			panel1.Controls.Add(DefaultObjectTypeCombo);
			panel1.Dock = DockStyle.Top;
			panel1.Location = new Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new Size(391, 45);
			panel1.TabIndex = 2;
			// 
			// label2
			// 
			label2.Location = new Point(8, 18);
			label2.Name = "label2";
			label2.Size = new Size(135, 14);
			label2.TabIndex = 0;
			label2.Text = "Show default settings for:";
			// 
			// DefaultObjectTypeCombo
			// 
			DefaultObjectTypeCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			DefaultObjectTypeCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			DefaultObjectTypeCombo.ItemHeight = 13;
			DefaultObjectTypeCombo.Items.AddRange(new object[] {
																   "Shape Nodes",
																   "Line Links",
																   "Tree Layout",
																   "Force-Directed Layout"});
			DefaultObjectTypeCombo.Location = new Point(151, 15);
			DefaultObjectTypeCombo.Name = "DefaultObjectTypeCombo";
			DefaultObjectTypeCombo.Size = new Size(233, 21);
			DefaultObjectTypeCombo.TabIndex = 1;
			DefaultObjectTypeCombo.SelectedIndexChanged += new EventHandler(this.DefaultObjectTypeCombo_SelectedIndexChanged);
			// 
			// GeneralTabPage
			// 
			GeneralTabPage.Caption = "nTabPage7";
			GeneralTabPage.Controls.Add(groupBox9);
			GeneralTabPage.DockPadding.All = 3;
			GeneralTabPage.Name = "GeneralTabPage";
			GeneralTabPage.TabIndex = 7;
			// 
			// groupBox9
			// 
			groupBox9.Controls.Add(label19);
			groupBox9.Controls.Add(label17);
			groupBox9.Controls.Add(SettingsMeasurementUnitCombo);
			groupBox9.Controls.Add(SettingsUseAntialiasing);
			groupBox9.Controls.Add(SettingsTrackersStyleCombo);
			groupBox9.Controls.Add(label21);
			groupBox9.Dock = DockStyle.Top;
			groupBox9.Location = new Point(3, 3);
			groupBox9.Name = "groupBox9";
			groupBox9.Size = new Size(391, 157);
			groupBox9.TabIndex = 0;
			groupBox9.TabStop = false;
			groupBox9.Text = "General options";
			// 
			// label19
			// 
			label19.Location = new Point(12, 51);
			label19.Name = "label19";
			label19.Size = new Size(64, 16);
			label19.TabIndex = 2;
			label19.Text = "Back Color";
			// 
			// label17
			// 
			label17.Location = new Point(12, 83);
			label17.Name = "label17";
			label17.Size = new Size(108, 14);
			label17.TabIndex = 0;
			label17.Text = "Measurement units:";
			label17.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// SettingsMeasurementUnitCombo
			// 
			SettingsMeasurementUnitCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			SettingsMeasurementUnitCombo.ItemHeight = 13;
			SettingsMeasurementUnitCombo.Location = new Point(120, 80);
			SettingsMeasurementUnitCombo.Name = "SettingsMeasurementUnitCombo";
			SettingsMeasurementUnitCombo.Size = new Size(120, 21);
			SettingsMeasurementUnitCombo.TabIndex = 0;
			SettingsMeasurementUnitCombo.SelectedIndexChanged += new EventHandler(this.SettingsMeasurementUnitCombo_SelectedIndexChanged);
			// 
			// SettingsUseAntialiasing
			// 
			SettingsUseAntialiasing.Location = new Point(12, 19);
			SettingsUseAntialiasing.Name = "SettingsUseAntialiasing";
			SettingsUseAntialiasing.Size = new Size(144, 16);
			SettingsUseAntialiasing.TabIndex = 1;
			SettingsUseAntialiasing.Text = "Use antialising";
			// 
			// SettingsTrackersStyleCombo
			// 
			SettingsTrackersStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			SettingsTrackersStyleCombo.ItemHeight = 13;
			SettingsTrackersStyleCombo.Location = new Point(120, 112);
			SettingsTrackersStyleCombo.Name = "SettingsTrackersStyleCombo";
			SettingsTrackersStyleCombo.Size = new Size(120, 21);
			SettingsTrackersStyleCombo.TabIndex = 1;
			// 
			// label21
			// 
			label21.Location = new Point(12, 115);
			label21.Name = "label21";
			label21.Size = new Size(108, 14);
			label21.TabIndex = 2;
			label21.Text = "Trackers style:";
			label21.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// TabPanel
			// 
			TabPanel.Controls.Add(MainTabControl);
			TabPanel.Dock = DockStyle.Fill;
			TabPanel.Location = new Point(0, 0);
			TabPanel.Name = "TabPanel";
			TabPanel.Size = new Size(402, 391);
			TabPanel.TabIndex = 1;
			// 
			// ControlPanel
			// 
			ControlPanel.Controls.Add(CancelButton);
			ControlPanel.Controls.Add(OKButton);
			ControlPanel.Controls.Add(groupBox1);
			ControlPanel.Dock = DockStyle.Bottom;
			ControlPanel.Location = new Point(0, 391);
			ControlPanel.Name = "ControlPanel";
			ControlPanel.Size = new Size(402, 48);
			ControlPanel.TabIndex = 2;
			// 
			// CancelButton
			// 
			CancelButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			CancelButton.DialogResult = DialogResult.Cancel;
			CancelButton.Location = new Point(318, 17);
			CancelButton.Name = "CancelButton";
			CancelButton.TabIndex = 2;
			CancelButton.Text = "Cancel";
			// 
			// OKButton
			// 
			OKButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			OKButton.DialogResult = DialogResult.OK;
			OKButton.Location = new Point(235, 17);
			OKButton.Name = "OKButton";
			OKButton.TabIndex = 1;
			OKButton.Text = "OK";
			OKButton.Click += new EventHandler(this.OKButton_Click);
			// 
			// groupBox1
			// 
			groupBox1.Location = new Point(-8, 6);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(456, 8);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			// 
			// ZenlaRenOptionsForm
			// 
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(402, 439);
			Controls.Add(this.TabPanel);
			Controls.Add(this.ControlPanel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			Icon = ((Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ZenlaRenOptionsForm";
			Text = "Diagram Options";
			Load += new EventHandler(this.ZenlaRenOptionsForm_Load);
			MainTabControl.ResumeLayout(false);
			DocumentTabPage.ResumeLayout(false);
			groupBox20.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DocUndoLevels)).EndInit();
			groupBox17.ResumeLayout(false);
			groupBox5.ResumeLayout(false);
			groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DocMinHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DocMinWidth)).EndInit();
			groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.DocHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DocWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DocBeginY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DocBeginX)).EndInit();
			PageTabPage.ResumeLayout(false);
			groupBox19.ResumeLayout(false);
			groupBox18.ResumeLayout(false);
			groupBox8.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BottomMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightMargin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftMargin)).EndInit();
			groupBox7.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PageHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PageWidth)).EndInit();
			GridTabPage.ResumeLayout(false);
			groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridOriginY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridOriginX)).EndInit();
			groupBox16.ResumeLayout(false);
			groupBox12.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridCellHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridCellWidth)).EndInit();
			groupBox15.ResumeLayout(false);
			ViewTabPage.ResumeLayout(false);
			groupBox6.ResumeLayout(false);
			groupBox11.ResumeLayout(false);
			InteractivityTabPage.ResumeLayout(false);
			groupBox22.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TranslateY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TranslateX)).EndInit();
			groupBox21.ResumeLayout(false);
			groupBox10.ResumeLayout(false);
			DefaultObjectsTabPage.ResumeLayout(false);
			panel1.ResumeLayout(false);
			GeneralTabPage.ResumeLayout(false);
			groupBox9.ResumeLayout(false);
			TabPanel.ResumeLayout(false);
			ControlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Form related methods
		/// <summary>
		/// Replaces the designer placeholder captions, then loads every tab with a wait cursor on
		/// the diagram panel.
		/// </summary>
		private void ZenlaRenOptionsForm_Load(object sender, System.EventArgs e)
		{
			DocumentTabPage.Caption = "Document";
			GridTabPage.Caption = "Grid";
			GeneralTabPage.Caption = "General";
			ViewTabPage.Caption = "View";
			PageTabPage.Caption = "Page";
			InteractivityTabPage.Caption = "Interactivity";
			DefaultObjectsTabPage.Caption = "Default Objects";

			MainTabControl.HasArrows = false;

			// set wait cursor
			Cursor currentCursor = m_Manager.m_DiagramPanel.Cursor;
			m_Manager.m_DiagramPanel.Cursor = Cursors.WaitCursor;

			this.BuildHelpInfo();
			// LoadSettings runs first so that m_CurrentMeasureUnit is set before any other load.
			// LoadDefaultObjects creates the copies that the unit handler would touch, so it must
			// not run after a real unit change.
			this.LoadSettings();
			this.LoadDocument();			
			this.LoadGrid();
			this.LoadView();
			this.LoadPage();
			this.LoadInteractivity();
			this.LoadDefaultObjects();

			// Applies the current unit to every measurement box in the form. Values are not
			// converted; only the unit each box reports is changed.
			this.UpdateNumericUpDowns(this);

			// restore cursor
			m_Manager.m_DiagramPanel.Cursor = currentCursor;			
		}

		/// <summary>
		/// Registers the popup text shown by the HelpProvider when a control has focus and F1 is
		/// pressed, or when it is clicked after the title-bar help button (HelpButton is true).
		/// </summary>
		private void BuildHelpInfo()
		{
			m_HelpProvider = new HelpProvider();
			m_HelpProvider.SetHelpString(this.DocAutoSizeCombo, "Controls the mode in which document bounds are determined. Available are the following options:\r\nCustom - bounds are controlled manually\r\nInflate - bounds are automatically inflated if an object is placed outside of them\r\nExact - bounds are automatically set to fit all document objects");
			m_HelpProvider.SetHelpString(this.DocMinWidth, "Controls the minimal document width. This will prevent you from setting a document width smaller than this value");
			m_HelpProvider.SetHelpString(this.DocMinHeight, "Controls the minimal document height. This will prevent you from setting a document height smaller than this value");
			m_HelpProvider.SetHelpString(this.DocBeginX, "The X beginning of the document in model coordinates.");
			m_HelpProvider.SetHelpString(this.DocBeginY, "The Y beginning of the document in model coordinates.");
			m_HelpProvider.SetHelpString(this.DocWidth, "The current width of the document in model coordinates.");
			m_HelpProvider.SetHelpString(this.DocHeight, "The current height of the document in model coordinates.");
			m_HelpProvider.SetHelpString(this.DocAllowOutsideNodes, "Specifies whether a node can be placed outside the document bounds");
			m_HelpProvider.SetHelpString(this.DocAllowOutsideLinks, "Specifies whether a link point can be placed outside the document bounds");
			m_HelpProvider.SetHelpString(this.DocBackgroundButton, "Controls the fill effect and frame used as document background");
			m_HelpProvider.SetHelpString(this.DocUndoLevels, "Controls the the count of operations in the history undo stack");
			m_HelpProvider.SetHelpString(this.EnableSelection, "Enables the selection of document objects");
			m_HelpProvider.SetHelpString(this.EnableMultipleSelection, "Enables the multiple selection of document objects");
			m_HelpProvider.SetHelpString(this.AutoSelectConnectors, "Specifies whether connectors belonging to a link should be automatically selected/deselected when the user selects/deselects the link");
			m_HelpProvider.SetHelpString(this.GridVisible, "Controls the visibility of the Grid");
			m_HelpProvider.SetHelpString(this.GridSnap, "Controls whether mouse and keyboard input should be snapped to grid lines coordinates.");
			m_HelpProvider.SetHelpString(this.GridCellWidth, "Controls width of grid cells in model coordinates.");
			m_HelpProvider.SetHelpString(this.GridCellHeight, "Controls height of grid cells in model coordinates.");
			m_HelpProvider.SetHelpString(this.GridStyleCombo, "Controls the visualization style of the grid");
			m_HelpProvider.SetHelpString(this.GridShowOrigin, "Specifies whether the Grid Origin is displayed");
			m_HelpProvider.SetHelpString(this.GridOriginX, "Controls the X position of the Grid Origin in model coordinates");
			m_HelpProvider.SetHelpString(this.GridOriginY, "Controls the Y position of the Grid Origin in model coordinates");
			m_HelpProvider.SetHelpString(this.GridMajorLinesButton, "Controls the line properties of the major grid lines");
			m_HelpProvider.SetHelpString(this.GridMinorLinesButton, "Controls the line properties of the minor grid lines");
			m_HelpProvider.SetHelpString(this.GridHorzStripesButton, "Controls the fill effect of the horizontal grid stripes");
			m_HelpProvider.SetHelpString(this.GridVertStripesButton, "Controls the fill effect of the vertical grid stripes");
			m_HelpProvider.SetHelpString(this.ViewShowRulers, "Controls the visibility of the rulers");
			m_HelpProvider.SetHelpString(this.ViewShowStatusBar, "Controls the visibility of the status bar");
			m_HelpProvider.SetHelpString(this.ViewStyleCombo, "Controls the current mode in which the document is viewed. Note that the Page settings are only active when this mode is set to Page");
			m_HelpProvider.SetHelpString(this.ViewZoomFactorCombo, "Controls the current zoom percent");
			m_HelpProvider.SetHelpString(this.PageModeCombo, "Controls the mode of the page. Available are the following options:\r\nNormal - the page size is determined by the Page Widht and Page Height settings.\r\nStretch To Window - the page size is synchronized with the window size. In this mode zooming and scrolling are disabled.\r\nFit In Window - the page size is fit inside the window and the proportions are kept. The Page Widht and Page Height settings determine the page aspect.");
			m_HelpProvider.SetHelpString(this.PageWidth, "Specifies the width of the page");
			m_HelpProvider.SetHelpString(this.PageHeight, "Specifies the height of the page");
			m_HelpProvider.SetHelpString(this.PaperSizeCombo, "Helps you specify a paper size, which is supported by the currently installed printer.");
			m_HelpProvider.SetHelpString(this.PageFitStrategyCombo, "Controls the way in which the document is positioned inside the Page Margins. Available are the following options:\r\nStretch - Stretches the document to the page margins. This may break document aspect ratio.\r\nFit - Document is stretched to the page margins dimension, which least scales the document while the document is displayed with correct aspect ratio inside the margins.\r\nExact - Document dimension are not modified. Document may go outside the Margins Box");
			m_HelpProvider.SetHelpString(this.PageDocumentAlignCombo, "Controls alignment of the document inside the page Margins Box.");
			m_HelpProvider.SetHelpString(this.LeftMargin, "Controls the indent from the Left page edge");
			m_HelpProvider.SetHelpString(this.RightMargin, "Controls the indent from the Right page edge");
			m_HelpProvider.SetHelpString(this.TopMargin, "Controls the indent from the Top page edge");
			m_HelpProvider.SetHelpString(this.BottomMargin, "Controls the indent from the Bottom page edge");
			m_HelpProvider.SetHelpString(this.PageFillEffectButton, "Controls the fill effect used as page background");
			m_HelpProvider.SetHelpString(this.PageBorderButton, "Controls the line properties applied on the page rim");
			m_HelpProvider.SetHelpString(this.EnableContextMenues, "Specifies whether Context Menus should appear when you Right Click inside the document or an object");
			m_HelpProvider.SetHelpString(this.EnableKeyboard, "Specifies whether keyboard input is accepted");
			m_HelpProvider.SetHelpString(this.EnableTextEditing, "Specifies whether inplace text editing is enabled (attached to Double Left Click)");
			m_HelpProvider.SetHelpString(this.InteractivityOperationCombo, "Controls the currently active tool");
			m_HelpProvider.SetHelpString(this.PastePositionModeCombo, "When pasting content in a docement the component can be configured to position it in three modes:\r\nTranslate Always - pasted content is always translated with specified amount.\r\nTranslate In Same Document - pasted content is translated with specified amount only when pasted in the same document.\r\nPosition in Document Center - pasted content is positioned in the center of the document in which it is pasted.");
			m_HelpProvider.SetHelpString(this.TranslateX, "Defines the X translation of pasted content");
			m_HelpProvider.SetHelpString(this.TranslateY, "Defines the Y translation of pasted content");
			m_HelpProvider.SetHelpString(this.DefaultObjectTypeCombo, "Select the type of objects for which you want to show the current default settings");
			m_HelpProvider.SetHelpString(this.SettingsUseAntialiasing, "Specifies whether rendered documents should use antialiasing or not");
			m_HelpProvider.SetHelpString(this.SettingsMeasurementUnitCombo, "Controls the measurement units used by all documents");
			m_HelpProvider.SetHelpString(this.SettingsTrackersStyleCombo, "Defines the style of the trackers");
		}

		/// <summary>
		/// Writes every tab back to the manager and document, then closes. The button's
		/// DialogResult is OK, so the caller of ShowDialog sees OK.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			this.SaveSettings();
			this.SaveDocument();			
			this.SaveGrid();
			this.SaveView();
			this.SavePage();
			this.SaveInteractivity();
			this.SaveDefaultObjects();
			this.Close();
		}

		private void LoadDocument()
		{
			// Setting the index fires DocAutoSizeCombo_SelectedIndexChanged, which enables or
			// disables the bound boxes for that mode.
			DocAutoSizeCombo.SelectedIndex = (int)m_Document.BoundsMode;
			// Setting the minimums fires the clamp handlers before the bounds are loaded. The
			// later DocWidth and DocHeight assignments are clamped again. For example, a minimum
			// width of 100 with a bounds width of 50 shows 100.
			DocMinWidth.Value = (decimal)m_Document.MinSize.Width;
			DocMinHeight.Value = (decimal)m_Document.MinSize.Height;

			DocBeginX.Value = (decimal)m_Document.Bounds.X;
			DocBeginY.Value = (decimal)m_Document.Bounds.Y; 
			DocWidth.Value = (decimal)m_Document.Bounds.Width; 
			DocHeight.Value = (decimal)m_Document.Bounds.Height; 

			DocAllowOutsideLinks.Checked = m_Document.AllowOutsideLinks; 
			DocAllowOutsideNodes.Checked = m_Document.AllowOutsideNodes; 

			// The background is cloned, so the Background... editor changes only m_DocBackground
			// until SaveDocument runs.
			m_DocBackground = (NBackground)((NBackgroundBase)m_Document.m_Background).Clone();

			// DocUndoLevels has Minimum 1, so an UndoLevels value of 0 would throw here.
			DocUndoLevels.Value = m_Document.m_History.UndoLevels;
		}

		private void SaveDocument()
		{
			// The decimal values are narrowed to float, so digits beyond float precision are
			// dropped.
			RectangleF bounds = new RectangleF((float)DocBeginX.Value, (float)DocBeginY.Value, (float)DocWidth.Value, (float)DocHeight.Value); 
			m_Document.Bounds = bounds; 
			m_Document.BoundsMode = (DocumentBoundsMode)DocAutoSizeCombo.SelectedIndex;

			SizeF minSize = new SizeF((float)DocMinWidth.Value, (float)DocMinHeight.Value); 
			m_Document.MinSize = minSize;

			m_Document.AllowOutsideNodes = DocAllowOutsideNodes.Checked; 
			m_Document.AllowOutsideLinks = DocAllowOutsideLinks.Checked;

			// The document gets its own clone, separate from m_DocBackground.
			m_Document.Background = (NBackground)((NBackgroundBase)m_DocBackground).Clone();
			m_Document.m_History.UndoLevels = (int)DocUndoLevels.Value;
		}

		private void LoadGrid()
		{
			this.GridVisible.Checked = m_Grid.Visible;
			this.GridSnap.Checked = m_Grid.Snap;
			// GridCellWidth and GridCellHeight have Minimum 0.00000001, so a cell size of 0 throws
			// ArgumentOutOfRangeException.
			this.GridCellWidth.Value = (decimal)m_Grid.CellSize.Width;
			this.GridCellHeight.Value = (decimal)m_Grid.CellSize.Height;
			this.GridStyleCombo.SelectedIndex = (int)m_Grid.Style;
			this.GridShowOrigin.Checked = m_Grid.ShowOrigin;
			this.GridOriginX.Value = (decimal)m_Grid.Origin.X;
			this.GridOriginY.Value = (decimal)m_Grid.Origin.Y;

			// The four appearance objects are cloned so that the grid buttons edit copies until
			// SaveGrid runs.
			m_GridMajorLines = (NLineProperties)((NLinePropertiesBase)m_Grid.MajorLines).Clone();
			m_GridMinorLines = (NLineProperties)((NLinePropertiesBase)m_Grid.MinorLines).Clone();
			m_GridHorzStripes = (NFillEffect)((NFillEffectBase)m_Grid.HorizontalStripes).Clone();
			m_GridVertStripes = (NFillEffect)((NFillEffectBase)m_Grid.VerticalStripes).Clone();
		}

		private void SaveGrid()
		{
			m_Grid.Visible = this.GridVisible.Checked;
			m_Grid.Snap = this.GridSnap.Checked;
			SizeF cellSize = new SizeF((float)this.GridCellWidth.Value, (float)this.GridCellHeight.Value); 
			m_Grid.CellSize = cellSize;
			m_Grid.Style = (GridStyle)this.GridStyleCombo.SelectedIndex;
			m_Grid.ShowOrigin = this.GridShowOrigin.Checked;
			PointF origin = new PointF((float)this.GridOriginX.Value, (float)this.GridOriginY.Value); 
			m_Grid.Origin = origin;

			// Fresh clones are assigned, so the grid and the form's working copies never share an
			// instance.
			m_Grid.MajorLines = (NLineProperties)((NLinePropertiesBase)m_GridMajorLines).Clone();
			m_Grid.MinorLines = (NLineProperties)((NLinePropertiesBase)m_GridMinorLines).Clone();
			m_Grid.HorizontalStripes = (NFillEffect)((NFillEffectBase)m_GridHorzStripes).Clone();
			m_Grid.VerticalStripes = (NFillEffect)((NFillEffectBase)m_GridVertStripes).Clone();
		}

		private void LoadView()
		{
			this.ViewStyleCombo.SelectedIndex = (int)m_View.ViewStyle;
			// The int cast drops the fractional part of the zoom, so 37.5 is shown as "37". The
			// combo is editable, so the user may type any text.
			this.ViewZoomFactorCombo.Text = ((int)m_View.Zoom).ToString();
			this.ViewShowStatusBar.Checked = m_View.ShowStatusBar;
			this.ViewShowRulers.Checked = m_View.ShowRulers;
		}

		private void SaveView()
		{
			m_View.ViewStyle = (ViewStyle)this.ViewStyleCombo.SelectedIndex;
			int zoom;
			// Text that does not parse as an integer, such as "50%" or an empty string, leaves the
			// view's zoom unchanged.
			if (int.TryParse(this.ViewZoomFactorCombo.Text, out zoom))
			{
				m_View.Zoom = zoom;
			}
			m_View.ShowStatusBar = this.ViewShowStatusBar.Checked;
			m_View.ShowRulers = this.ViewShowRulers.Checked;
		}

		private void LoadPage()
		{
			// Setting the index fires PageModeCombo_SelectedIndexChanged, which disables the size
			// boxes in StretchToWindow mode.
			PageModeCombo.SelectedIndex = (int)m_Page.PageMode;

			PageWidth.Value = (decimal)m_Page.Width; 
			PageHeight.Value = (decimal)m_Page.Height;

			PageFitStrategyCombo.SelectedIndex = (int)m_Page.FitStrategy;

			LeftMargin.Value = (decimal)m_Page.LeftMargin; 
			RightMargin.Value = (decimal)m_Page.RightMargin; 
			TopMargin.Value = (decimal)m_Page.TopMargin; 
			BottomMargin.Value = (decimal)m_Page.BottomMargin;

			// The indexes follow the item order in PageDocumentAlignCombo. Any alignment not
			// listed keeps index 0, which is BottomCenter.
			int alignIndex = 0;
			switch(m_Page.DocumentAlignment)
			{
				case ContentAlignment.BottomCenter:
					alignIndex = 0;
					break;
				case ContentAlignment.BottomLeft:
					alignIndex = 1;
					break;
				case ContentAlignment.BottomRight:
					alignIndex = 2;
					break;
				case ContentAlignment.MiddleCenter:
					alignIndex = 3;
					break;
				case ContentAlignment.MiddleLeft:
					alignIndex = 4;
					break;
				case ContentAlignment.MiddleRight:
					alignIndex = 5;
					break;
				case ContentAlignment.TopCenter:
					alignIndex = 6;
					break;
				case ContentAlignment.TopLeft:
					alignIndex = 7;
					break;
				case ContentAlignment.TopRight:
					alignIndex = 8;
					break;
			}
			PageDocumentAlignCombo.SelectedIndex = alignIndex;

			// Cloned so that the Fill effect... and Border... buttons edit copies until SavePage
			// runs.
			m_PageFillEffect = (NFillEffect)((NFillEffectBase)m_Page.FillEffect).Clone();
			m_PageBorder = (NLineProperties)((NLinePropertiesBase)m_Page.Border).Clone();
		}

		private void SavePage()
		{
			m_Page.PageMode = (PageMode)PageModeCombo.SelectedIndex;				

			m_Page.Width = (float)PageWidth.Value; 
			m_Page.Height = (float)PageHeight.Value;

			m_Page.FitStrategy = (FitStrategy)PageFitStrategyCombo.SelectedIndex;

			m_Page.LeftMargin = (float)LeftMargin.Value; 
			m_Page.RightMargin = (float)RightMargin.Value; 
			m_Page.TopMargin = (float)TopMargin.Value; 
			m_Page.BottomMargin = (float)BottomMargin.Value;
              
			// An index outside 0..8, such as -1 when nothing is selected, keeps the default
			// TopLeft.
			ContentAlignment align = ContentAlignment.TopLeft;
			switch(PageDocumentAlignCombo.SelectedIndex)
			{
				case 0:
					align = ContentAlignment.BottomCenter;
					break;
				case 1:
					align = ContentAlignment.BottomLeft;
					break;
				case 2:
					align = ContentAlignment.BottomRight;
					break;
				case 3:
					align = ContentAlignment.MiddleCenter;
					break;
				case 4:
					align = ContentAlignment.MiddleLeft;
					break;
				case 5:
					align = ContentAlignment.MiddleRight;
					break;
				case 6:
					align = ContentAlignment.TopCenter;
					break;
				case 7:
					align = ContentAlignment.TopLeft;
					break;
				case 8:
					align = ContentAlignment.TopRight;
					break;
			}
			m_Page.DocumentAlignment = align;

			// Fresh clones keep the page from sharing instances with the form's working copies.
			m_Page.FillEffect = (NFillEffect)((NFillEffectBase)m_PageFillEffect).Clone();
			m_Page.Border = (NLineProperties)((NLinePropertiesBase)m_PageBorder).Clone();
		}

		private void LoadInteractivity()
		{
			this.EnableContextMenues.Checked = m_Interactivity.EnableContextMenues;
			this.EnableKeyboard.Checked = m_Interactivity.EnableKeyboard;
			this.EnableTextEditing.Checked = m_Interactivity.EnableTextEditing;
			this.InteractivityOperationCombo.SelectedIndex = (int)m_Interactivity.ActiveOperation;

			// CheckedChanged fires only when the value differs from the current state. Dependent
			// Enabled states are recomputed only for settings that differ from the designer
			// defaults (selection on, multiple selection off).
			this.EnableSelection.Checked = m_Document.m_Selection.Enable;
			this.EnableMultipleSelection.Checked = m_Document.m_Selection.EnableMultipleSelection;
			this.AutoSelectConnectors.Checked = m_Document.m_Selection.AutoSelectConnectors;

			// Changing the index from -1 fires the paste-mode handler, which disables the
			// translate boxes for PositionInDocumentCenter.
			this.PastePositionModeCombo.SelectedIndex = (int)m_Document.Clipboard.PastePositionMode;
			// TranslateX and TranslateY have Minimum 0.00000001 and Maximum 10000, so a zero or
			// negative translation would throw here.
			this.TranslateX.Value = (decimal)m_Document.Clipboard.TranslateSize.Width;
			this.TranslateY.Value = (decimal)m_Document.Clipboard.TranslateSize.Height;
		}

		private void SaveInteractivity()
		{
			m_Interactivity.EnableContextMenues = this.EnableContextMenues.Checked;
			m_Interactivity.EnableKeyboard = this.EnableKeyboard.Checked;
			m_Interactivity.EnableTextEditing = this.EnableTextEditing.Checked;
			m_Interactivity.ActiveOperation = (InteractivityOperation)this.InteractivityOperationCombo.SelectedIndex;

			m_Document.m_Selection.Enable = this.EnableSelection.Checked;
			m_Document.m_Selection.EnableMultipleSelection = this.EnableMultipleSelection.Checked;
			m_Document.m_Selection.AutoSelectConnectors = this.AutoSelectConnectors.Checked;

			m_Document.Clipboard.PastePositionMode = (ClipboardPastePositionMode)this.PastePositionModeCombo.SelectedIndex;
			m_Document.Clipboard.TranslateSize = new SizeF((float)TranslateX.Value, (float)TranslateY.Value);
		}

		/// <summary>
		/// Replicates the four default-settings objects into working copies that the property grid
		/// can edit without touching the document.
		/// </summary>
		private void LoadDefaultObjects()
		{
			NReflectorReplicator replicator = new NReflectorReplicator(); 

			m_ShapeProps = (NDefaultShapeProperties)replicator.Replicate(m_Document.Nodes.DefaultShapeProps);
			m_LineProps = (NDefaultLineProperties)replicator.Replicate(m_Document.Links.DefaultLineProps);
			m_DefaultTreeLayoutProperties = (NDefaultTreeLayoutProperties)replicator.Replicate(m_Document.DefaultTreeLayoutProperties); 
			m_DefaultForceDirectedLayoutProperties = (NDefaultForceDirectedLayoutProperties)replicator.Replicate(m_Document.DefaultForceDirectedLayoutProperties); 

			// This must follow the replication, because the index change fires
			// DefaultObjectTypeCombo_SelectedIndexChanged, which hands m_ShapeProps to the
			// property grid.
			DefaultObjectTypeCombo.SelectedIndex = 0;
		}

		private void SaveDefaultObjects()
		{
			NReflectorReplicator replicator = new NReflectorReplicator(); 

			// CopyFields writes into the document's existing default objects instead of replacing
			// them. UpdateBackpointers is then called with the document for nodes and links; the
			// two layout defaults receive no such call.
			replicator.CopyFields(m_ShapeProps, m_Document.Nodes.DefaultShapeProps);
			m_Document.Nodes.UpdateBackpointers(m_Document);

			replicator.CopyFields(m_LineProps, m_Document.Links.DefaultLineProps);
			m_Document.Links.UpdateBackpointers(m_Document);	

			replicator.CopyFields(m_DefaultTreeLayoutProperties, m_Document.m_DefaultTreeLayoutProperties);
			replicator.CopyFields(m_DefaultForceDirectedLayoutProperties, m_Document.m_DefaultForceDirectedLayoutProperties);
		}

		private void LoadSettings()
		{
			this.SettingsUseAntialiasing.Checked = m_Manager.m_Settings.m_bUseAntialiasing;
			// m_CurrentMeasureUnit is assigned before the combo index. When the index change fires
			// SettingsMeasurementUnitCombo_SelectedIndexChanged, the units then match and the
			// handler returns without rescaling anything.
			m_CurrentMeasureUnit = m_Manager.m_Settings.m_MeasurementUnit;
			this.SettingsMeasurementUnitCombo.SelectedIndex = (int)m_Manager.m_Settings.m_MeasurementUnit;
			this.SettingsBackColorButton.Color = m_Manager.m_Settings.BackColor;
			this.SettingsTrackersStyleCombo.SelectedIndex = (int)m_Manager.m_Settings.m_TrackersStyle;
		}

		/// <summary>
		/// Manager settings are written first in the OK sequence, before the document-level Save
		/// methods.
		/// </summary>
		private void SaveSettings()
		{
			m_Manager.m_Settings.m_bUseAntialiasing = this.SettingsUseAntialiasing.Checked;
			m_Manager.m_Settings.MeasurementUnit = (MeasurementUnit)this.SettingsMeasurementUnitCombo.SelectedIndex;
			m_Manager.m_Settings.BackColor = this.SettingsBackColorButton.Color;
			m_Manager.m_Settings.TrackersStyle = (TrackersStyle)this.SettingsTrackersStyleCombo.SelectedIndex;
		}

		#endregion
		#region Tab related methods
		/// <summary>
		/// Walks the control tree depth first and sets m_CurrentMeasureUnit on every
		/// NMeasurementNumericUpDown. It does not descend into the children of those boxes. Only
		/// the unit is changed, never the numeric value.
		/// </summary>
		private void UpdateNumericUpDowns(Control parent)
		{
			foreach(Control control in parent.Controls)
			{
				if (control is NMeasurementNumericUpDown)
				{
					(control as NMeasurementNumericUpDown).MeasurementUnit = m_CurrentMeasureUnit;
				}
				else
				{
					if (control.Controls.Count > 0)
					{
						UpdateNumericUpDowns(control);
					}
				}
			}
		}

		/// <summary>
		/// Raising the minimum width above the current width pulls the width up. For example, with
		/// a width of 40, a new minimum of 60 sets the width to 60.
		/// </summary>
		private void DocMinWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			if (this.DocWidth.Value < this.DocMinWidth.Value)
			{
				this.DocWidth.Value = this.DocMinWidth.Value;
			}
		}

		private void DocMinHeight_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			if (this.DocHeight.Value < this.DocMinHeight.Value)
			{
				this.DocHeight.Value = this.DocMinHeight.Value;
			}
		}

		/// <summary>
		/// In Exact mode the bounds are computed from the content, so the four bound boxes are
		/// disabled. Every other mode leaves them editable.
		/// </summary>
		private void DocAutoSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			bool enable = this.DocAutoSizeCombo.SelectedIndex != (int)DocumentBoundsMode.Exact;
			this.DocBeginX.Enabled = enable;
			this.DocBeginY.Enabled = enable;
			this.DocWidth.Enabled = enable;
			this.DocHeight.Enabled = enable;
		}

		/// <summary>
		/// Keeps the width at or above the minimum. The reassignment raises ValueChanged once more,
		/// but Value then equals the minimum, so the test fails and the recursion stops.
		/// </summary>
		private void DocWidth_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			if (this.DocWidth.Value < this.DocMinWidth.Value)
			{
				this.DocWidth.Value = this.DocMinWidth.Value;
			}
		}

		/// <summary>
		/// Same clamp as the width handler, applied to height against DocMinHeight.
		/// </summary>
		private void DocHeight_ValueChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			if (this.DocHeight.Value < this.DocMinHeight.Value)
			{
				this.DocHeight.Value = this.DocMinHeight.Value;
			}
		}

		/// <summary>
		/// Multiple selection is editable only while selection is enabled. Auto-selecting
		/// connectors additionally needs multiple selection to be checked.
		/// </summary>
		private void EnableSelection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			bool enable = this.EnableSelection.Checked; 
			this.EnableMultipleSelection.Enabled = enable;
			this.AutoSelectConnectors.Enabled = enable && this.EnableMultipleSelection.Checked;
		}

		/// <summary>
		/// Recomputes only the AutoSelectConnectors state, with the same rule as
		/// EnableSelection_CheckedChanged.
		/// </summary>
		private void EnableMultipleSelection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			bool enable = this.EnableSelection.Checked; 
			this.AutoSelectConnectors.Enabled = enable && this.EnableMultipleSelection.Checked;
		}

		private void PageModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}
			// In StretchToWindow mode the page follows the window size, so the width and height
			// boxes are disabled.
			bool enable = this.PageModeCombo.SelectedIndex != (int)PageMode.StretchToWindow;
			this.PageWidth.Enabled = enable;
			this.PageHeight.Enabled = enable;
		}

		private void PastePositionModeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!m_bEnableIntegrityControl)
			{
				return;
			}

			// Centered pasting ignores the translation, so the translate boxes are editable for
			// every other mode.
			bool enable = this.PastePositionModeCombo.SelectedIndex != (int)ClipboardPastePositionMode.PositionInDocumentCenter;
			this.TranslateX.Enabled = enable;
			this.TranslateY.Enabled = enable;
		}

		/// <summary>
		/// ShowEditor edits the cloned line properties in place; the result reaches the grid only
		/// through SaveGrid.
		/// </summary>
		private void GridMajorLinesButton_Click(object sender, System.EventArgs e)
		{
			m_GridMajorLines.ShowEditor();
		}

		private void GridMinorLinesButton_Click(object sender, System.EventArgs e)
		{
			m_GridMinorLines.ShowEditor();
		}

		private void GridHorzStripesButton_Click(object sender, System.EventArgs e)
		{
			m_GridHorzStripes.ShowEditor();
		}

		private void GridVertStripesButton_Click(object sender, System.EventArgs e)
		{
			m_GridVertStripes.ShowEditor();
		}

		/// <summary>
		/// The cases follow the designer item order: shapes, lines, tree layout, force-directed
		/// layout. Any other index leaves the grid's current object in place.
		/// </summary>
		private void DefaultObjectTypeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(this.DefaultObjectTypeCombo.SelectedIndex)
			{
				case 0:
					this.DefaultObjectPropertyGrid.SelectedObject = m_ShapeProps;
					break;
				case 1:
					this.DefaultObjectPropertyGrid.SelectedObject = m_LineProps;
					break;
				case 2:
					this.DefaultObjectPropertyGrid.SelectedObject = m_DefaultTreeLayoutProperties;
					break;
				case 3:
					this.DefaultObjectPropertyGrid.SelectedObject = m_DefaultForceDirectedLayoutProperties;
					break;
			}
		}

		private void PageFillEffectButton_Click(object sender, System.EventArgs e)
		{
			m_PageFillEffect.ShowEditor();
		}

		private void PageBorderButton_Click(object sender, System.EventArgs e)
		{			
			m_PageBorder.ShowEditor();
		}

		/// <summary>
		/// Converts every displayed length from the old unit to the new one, including values
		/// already edited but not saved, and converts the default-object copies.
		/// </summary>
		private void SettingsMeasurementUnitCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_CurrentMeasureUnit == (MeasurementUnit)this.SettingsMeasurementUnitCombo.SelectedIndex)
			{
				return;
			}
			// Suppresses the clamps while pairs are converted one at a time. Take a scale of 10, a
			// minimum of 5 and a width of 20. The minimum becomes 50 while the width is still 20,
			// so the clamp would raise the width to 50, and scaling would then give 500 instead of
			// 200.
			m_bEnableIntegrityControl = false;

			MeasurementUnit newMeasureUnit = (MeasurementUnit)this.SettingsMeasurementUnitCombo.SelectedIndex;
			// The converter's scale is fixed from the old unit to the new one before
			// m_CurrentMeasureUnit is overwritten.
			m_MeasureUnitConvertor.SetConvertion(m_CurrentMeasureUnit, newMeasureUnit);
			m_CurrentMeasureUnit = newMeasureUnit;

			// The boxes receive the new unit before their values are rescaled.
			this.UpdateNumericUpDowns(this);

			float scaleX = m_MeasureUnitConvertor.GetScaleX();
			float scaleY = m_MeasureUnitConvertor.GetScaleX();
			// document
			this.DocMinWidth.Value = (decimal)((float)this.DocMinWidth.Value * scaleX);
			this.DocMinHeight.Value = (decimal)((float)this.DocMinHeight.Value * scaleY);
			this.DocBeginX.Value = (decimal)((float)this.DocBeginX.Value * scaleX);
			this.DocBeginY.Value = (decimal)((float)this.DocBeginY.Value * scaleY);
			this.DocWidth.Value = (decimal)((float)this.DocWidth.Value * scaleX);
			this.DocHeight.Value = (decimal)((float)this.DocHeight.Value * scaleY);
			// page
			this.PageWidth.Value = (decimal)((float)this.PageWidth.Value * scaleX);
			this.PageHeight.Value = (decimal)((float)this.PageHeight.Value * scaleY);
			this.LeftMargin.Value = (decimal)((float)this.LeftMargin.Value * scaleX);
			this.RightMargin.Value = (decimal)((float)this.RightMargin.Value * scaleY);
			this.TopMargin.Value = (decimal)((float)this.TopMargin.Value * scaleX);
			this.BottomMargin.Value = (decimal)((float)this.BottomMargin.Value * scaleY);
			// grid
			this.GridCellWidth.Value = (decimal)((float)this.GridCellWidth.Value * scaleX);
			this.GridCellHeight.Value = (decimal)((float)this.GridCellHeight.Value * scaleY);
			this.GridOriginX.Value = (decimal)((float)this.GridOriginX.Value * scaleX);
			this.GridOriginY.Value = (decimal)((float)this.GridOriginY.Value * scaleY);
			// interactivity
			this.TranslateX.Value = (decimal)((float)this.TranslateX.Value * scaleX);
			this.TranslateY.Value = (decimal)((float)this.TranslateY.Value * scaleY);
			// default objects
			m_ShapeProps.OnMeasurementUnitChanged(m_MeasureUnitConvertor);
			m_ShapeProps.m_MeasurementUnit = newMeasureUnit;
			m_LineProps.OnMeasurementUnitChanged(m_MeasureUnitConvertor);
			m_LineProps.m_MeasurementUnit = newMeasureUnit;
			m_LineProps.m_FromConnector.m_MeasurementUnit = newMeasureUnit;
			m_LineProps.m_ToConnector.m_MeasurementUnit = newMeasureUnit;
			m_DefaultForceDirectedLayoutProperties.OnMeasurementUnitChanged(m_MeasureUnitConvertor);
			m_DefaultForceDirectedLayoutProperties.m_MeasurementUnit = newMeasureUnit;
			m_DefaultTreeLayoutProperties.OnMeasurementUnitChanged(m_MeasureUnitConvertor);
			m_DefaultTreeLayoutProperties.m_MeasurementUnit = newMeasureUnit;

			// Refresh redraws the property grid so that it shows the converted default values.
			this.DefaultObjectPropertyGrid.Refresh();

			// Integrity handlers are active again once all values are consistent in the new unit.
			m_bEnableIntegrityControl = true;

		}

		/// <summary>
		/// Loads the printer's size for the chosen paper name into the page size boxes. The combo
		/// receives items only when m_PrintManager was created.
		/// </summary>
		private void PaperSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			m_PrintManager.PaperSize = (string)PaperSizeCombo.SelectedItem;
			// The paper size is read in the print document's unit and scaled into
			// m_CurrentMeasureUnit. For example, a paper width of 8.5 with a scale of 2.54 shows
			// 21.59.
			MeasurementUnit measurementUnit = m_PrintManager.m_Document.m_MeasurementUnit;
			float scaleX = m_MeasureUnitConvertor.GetScaleX(measurementUnit, m_CurrentMeasureUnit);
			float scaleY = m_MeasureUnitConvertor.GetScaleX(measurementUnit, m_CurrentMeasureUnit);

			this.PageWidth.Value = (decimal)(m_PrintManager.PaperWidth * scaleX);
			this.PageHeight.Value = (decimal)(m_PrintManager.PaperHeight * scaleY);
		}

		/// <summary>
		/// Opens the editor on the cloned background; SaveDocument later copies it into the
		/// document.
		/// </summary>
		private void DocBackgroundButton_Click(object sender, System.EventArgs e)
		{
			m_DocBackground.ShowEditor();
		}

		#endregion
	}
}
