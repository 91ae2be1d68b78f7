/*
 * Builds the main application window: menus and toolbars run by one command manager, docked
 * content, trace, symbol and property panels, and a status bar showing progress, status and the
 * current user. The constructor builds the controls and records the built-in command and panel
 * layouts as defaults. It then applies the layouts saved in the settings, falling back to those
 * defaults. Clicks and combo changes go by command key to the command classes, and an idle handler
 * refreshes every command's state. Period and layer combos are rebuilt from the active plant
 * document, and on close the layouts go back into the settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.EditControls;
using Melleren.Framework;
using Melleren.Command;
using Melleren.Documents;
using Melleren.Panels;
using Melleren.Common;

namespace Melleren
{
	/// <summary>
	/// Top-level window of the program. It owns the command manager and panel manager that other
	/// code reaches through the internal members, and it shares its command and panel state with
	/// the application through app.
	/// </summary>
	internal class MainForm : Form
	{
        /// <summary>
        /// Taken from MellerenApplication.Current before InitializeComponent runs, so the document,
        /// permission and panel services are available to everything the constructor calls.
        /// </summary>
        private MellerenApplication app;

		/// <summary>
		/// Command layout serialized right after InitializeComponent, before any saved layout is
		/// applied. It is the fallback when the saved layout fails to load, and the target of a
		/// command-layout reset.
		/// </summary>
		private string defCommandLayout;
        /// <summary>
        /// Panel layout captured the same way as defCommandLayout. It is used as the fallback in
        /// LoadCurrentPanelLayout and as the reset target in ResetPanelLayout.
        /// </summary>
        private string defPanelLayout;

		/// <summary>
		/// Cache for ProductNameInTitle, built on first read. It stays null until then.
		/// </summary>
		private string _productNameInTitle;
        /// <summary>
        /// Set while the period combo is being refilled, so the value changes caused by the refill
        /// are not treated as user selections in OnUICommandValueChanged.
        /// </summary>
        private bool InUpdatePeriodList = false;
        /// <summary>
        /// Same guard as InUpdatePeriodList, but for the layer combo.
        /// </summary>
        private bool InUpdateLayerList = false;

        #region WinForm-Designer generated Members

        private System.ComponentModel.IContainer components;
        private Janus.Windows.UI.CommandBars.UICommand File;
        private Janus.Windows.UI.CommandBars.UICommandBar cmdBarMainMenu;
        private Janus.Windows.UI.CommandBars.UICommand FileOpen;
        private Janus.Windows.UI.CommandBars.UICommand FileClose;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UICommand File1;
        private Janus.Windows.UI.CommandBars.UICommand FileOpen1;
        private Janus.Windows.UI.CommandBars.UICommand FileClose1;
        private Janus.Windows.UI.CommandBars.UICommand Separator1;
        private Janus.Windows.UI.CommandBars.UICommand FileExit1;
        private Janus.Windows.UI.CommandBars.UICommand FileExit;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer tracePanelContainer;
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        /// <summary>
        /// Internal so other code can reach the docking panels, and the active panel through
        /// ActiveUIPanel.
        /// </summary>
        internal Janus.Windows.UI.Dock.UIPanelManager uiPanelManager;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer propertyPanelContainer;
        private Janus.Windows.UI.CommandBars.UICommand Edit;
        private Janus.Windows.UI.CommandBars.UICommand EditUndo;
        private Janus.Windows.UI.CommandBars.UICommand EditRedo;
        private Janus.Windows.UI.CommandBars.UICommand Edit1;
        private Janus.Windows.UI.CommandBars.UICommand EditCut;
        private Janus.Windows.UI.CommandBars.UICommand EditCopy;
        private Janus.Windows.UI.CommandBars.UICommand EditPaste;
        private Janus.Windows.UI.CommandBars.UICommand EditUndo1;
        private Janus.Windows.UI.CommandBars.UICommand EditRedo1;
        private Janus.Windows.UI.CommandBars.UICommand Separator2;
        private Janus.Windows.UI.CommandBars.UICommand EditCut1;
        private Janus.Windows.UI.CommandBars.UICommand EditCopy1;
        private Janus.Windows.UI.CommandBars.UICommand EditPaste1;
        private Janus.Windows.UI.CommandBars.UICommand View;
        private Janus.Windows.UI.CommandBars.UICommand ViewSymbolPanel;
        private Janus.Windows.UI.CommandBars.UICommand ViewPropertyPanel;
        private Janus.Windows.UI.CommandBars.UICommand ViewTracePanel;
        private Janus.Windows.UI.CommandBars.UICommand ViewStatusBar;
        private Janus.Windows.UI.CommandBars.UICommand View1;
        private Janus.Windows.UI.CommandBars.UICommand ViewSymbolPanel1;
        private Janus.Windows.UI.CommandBars.UICommand ViewPropertyPanel1;
        private Janus.Windows.UI.CommandBars.UICommand ViewTracePanel1;
        private Janus.Windows.UI.CommandBars.UICommand Separator3;
        private Janus.Windows.UI.CommandBars.UICommand ViewStatusBar1;
        private Janus.Windows.UI.CommandBars.UICommand ViewToolbars1;
        private Janus.Windows.UI.CommandBars.UICommand ViewToolBars;
        protected internal Janus.Windows.UI.Dock.UIPanel tracePanel;
        protected internal Janus.Windows.UI.Dock.UIPanelInnerContainer symbolPanelContainer;
        protected internal Janus.Windows.UI.Dock.UIPanel propertyPanel;
        protected internal Janus.Windows.UI.StatusBar.UIStatusBar uiStatusBar;
        protected internal Janus.Windows.UI.Dock.UIPanel symbolPanel;
        private Janus.Windows.UI.CommandBars.UICommand Extras;
        private Janus.Windows.UI.CommandBars.UICommand ExtrasOptions;
        private Janus.Windows.UI.CommandBars.UICommand Help;
        private Janus.Windows.UI.CommandBars.UICommand HelpContext;
        private Janus.Windows.UI.CommandBars.UICommand Extras1;
        private Janus.Windows.UI.CommandBars.UICommand Help1;
        private Janus.Windows.UI.CommandBars.UICommand ExtrasOptions1;
        private Janus.Windows.UI.CommandBars.UICommand HelpContext1;
        private Janus.Windows.UI.CommandBars.UICommand HelpIndex1;
        private Janus.Windows.UI.CommandBars.UICommand HelpInfo1;
        private Janus.Windows.UI.CommandBars.UICommand HelpIndex;
        private Janus.Windows.UI.CommandBars.UICommand HelpInfo;
        private Janus.Windows.UI.CommandBars.UICommand ViewResetUI;
        private Janus.Windows.UI.CommandBars.UICommand Separator4;
        private Janus.Windows.UI.CommandBars.UICommand ViewResetUI1;
        private System.Windows.Forms.ImageList smallImages;
        private Janus.Windows.UI.CommandBars.UIContextMenu ctxTracePanel;
        /// <summary>
        /// Holds every command, bar and context menu. UpdateCommands walks only its Commands
        /// collection, so a command missing from that collection is never refreshed.
        /// </summary>
        internal Janus.Windows.UI.CommandBars.UICommandManager uiCommandManager;
        private Janus.Windows.UI.CommandBars.UICommand TracePanelClear;
        private Janus.Windows.UI.CommandBars.UICommand TracePanelClear1;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevel;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelOff;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelError;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelError1;
        private Janus.Windows.UI.CommandBars.UICommand TraveLevelWarning1;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelInfo1;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelVerbose1;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelOff1;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelWarning;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelInfo;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevelVerbose;
        private Janus.Windows.UI.CommandBars.UICommand TraceLevel1;
        private Janus.Windows.UI.Dock.UIPanel contentPanel;
        private Janus.Windows.UI.Dock.UIPanelInnerContainer contentPanelContainer;
        private Janus.Windows.UI.CommandBars.UICommand FileSave1;
        private Janus.Windows.UI.CommandBars.UICommand FileSave;
        private Janus.Windows.UI.CommandBars.UICommand FileNew1;
        private Janus.Windows.UI.CommandBars.UICommand FileNew;
        private Janus.Windows.UI.CommandBars.UICommandBar cmdBarFile;
        private Janus.Windows.UI.CommandBars.UICommand FileNew2;
        private Janus.Windows.UI.CommandBars.UICommand FileSave2;
        private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramTooltip1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramTooltips;
        private Janus.Windows.UI.CommandBars.UICommand Separator5;
        private Janus.Windows.UI.CommandBars.UICommand FileLogon1;
        private Janus.Windows.UI.CommandBars.UICommand FileLogoff1;
        private Janus.Windows.UI.CommandBars.UICommand FileLogon;
        private Janus.Windows.UI.CommandBars.UICommand FileLogoff;
        private Janus.Windows.UI.CommandBars.UICommand EditDelete1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramDelete;
        private Janus.Windows.UI.CommandBars.UICommand Layer;
        private Janus.Windows.UI.CommandBars.UICommand Period;
        private Janus.Windows.UI.CommandBars.UICommandBar cmdBarData;
        private Janus.Windows.UI.CommandBars.UICommand Period1;
        private Janus.Windows.UI.CommandBars.UICommand Layer1;
        private Janus.Windows.UI.CommandBars.UICommand Separator6;
        private Janus.Windows.UI.CommandBars.UICommand DiagramUpdate;
        private Janus.Windows.UI.CommandBars.UICommand DiagramUpdate1;
        private Janus.Windows.UI.CommandBars.UICommand CalculateFigures;
        private Janus.Windows.UI.CommandBars.UICommand CalculateFigures1;
        private Janus.Windows.UI.CommandBars.UICommand FileSaveAs;
        private Janus.Windows.UI.CommandBars.UICommand FileSaveAs1;
        private Janus.Windows.UI.CommandBars.UICommand FileOpenDbDoc1;
        private Janus.Windows.UI.CommandBars.UICommand Separator7;
        private Janus.Windows.UI.CommandBars.UICommand FileOpenDbDoc;
        private Janus.Windows.UI.CommandBars.UICommand FileOpenDbDoc2;
        private Janus.Windows.UI.CommandBars.UICommand ShowSourceCode;
        private Janus.Windows.UI.CommandBars.UICommand Separator8;
        private Janus.Windows.UI.CommandBars.UICommand ShowSourceCode1;
        private Janus.Windows.UI.CommandBars.UICommand ShowFiguresView;
        private Janus.Windows.UI.CommandBars.UICommand ShowFiguresView1;
        private Janus.Windows.UI.CommandBars.UICommand Separator9;
        private Janus.Windows.UI.CommandBars.UICommand ShowFiguresView2;
        private Janus.Windows.UI.CommandBars.UICommand DiagramGridShow;
        private Janus.Windows.UI.CommandBars.UICommand GridShow1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramGridSnap;
        private Janus.Windows.UI.CommandBars.UICommand GridSnap1;
        private Janus.Windows.UI.CommandBars.UICommand AnchorShow1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramAnchorShow;
        private Janus.Windows.UI.CommandBars.UICommand DiagramShowSankey;
        private Janus.Windows.UI.CommandBars.UICommand FlowAsSankey1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramZoomIn;
        private Janus.Windows.UI.CommandBars.UICommand DiagramZoomOut;
        private Janus.Windows.UI.CommandBars.UICommand ZoomIn1;
        private Janus.Windows.UI.CommandBars.UICommand ZoomOut1;
        private Janus.Windows.UI.CommandBars.UICommand Separator10;
        private Janus.Windows.UI.CommandBars.UICommand DiagramZoomFactor;
        private Janus.Windows.UI.CommandBars.UICommand ZoomFactor1;
        private Janus.Windows.UI.CommandBars.UICommand Separator11;
        private Janus.Windows.UI.CommandBars.UICommand EditUndo2;
        private Janus.Windows.UI.CommandBars.UICommand EditRedo2;
        private Janus.Windows.UI.CommandBars.UICommandBar cmdBarDebug;
        private Janus.Windows.UI.CommandBars.UICommand DebugShowMemoryUsed1;
        private Janus.Windows.UI.CommandBars.UICommand DebugShowMemory;
        private Janus.Windows.UI.CommandBars.UICommand DiagramPointer;
        private Janus.Windows.UI.CommandBars.UICommand DiagramFlow;
        private Janus.Windows.UI.CommandBars.UICommand DiagramPointer1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramFlow1;
        private Janus.Windows.UI.CommandBars.UICommand Separator12;
        private Janus.Windows.UI.CommandBars.UICommand EditPeriods;
        private Janus.Windows.UI.CommandBars.UICommand EditLayers;
        private Janus.Windows.UI.CommandBars.UICommand EditPeriods1;
        private Janus.Windows.UI.CommandBars.UICommand EditLayers1;
        private Janus.Windows.UI.CommandBars.UICommand FilePrint1;
        private Janus.Windows.UI.CommandBars.UICommand FilePrint;
        private Janus.Windows.UI.CommandBars.UICommand ShowBalanceView;
        private Janus.Windows.UI.CommandBars.UICommand ShowBalanceView2;
        private Janus.Windows.UI.Dock.UIPanelGroup uiPanelGroup1;
        private Janus.Windows.UI.CommandBars.UICommand ImportRecValues1;
        private Janus.Windows.UI.CommandBars.UICommand Separator13;
        private Janus.Windows.UI.CommandBars.UICommand ImportRecValues;
        private Janus.Windows.UI.CommandBars.UICommand ShowChartView;
        private Janus.Windows.UI.CommandBars.UICommand ShowBalanceView1;
        private Janus.Windows.UI.CommandBars.UICommand ShowChartView2;
        private Janus.Windows.UI.CommandBars.UICommand ShowChartView1;
        private Janus.Windows.UI.CommandBars.UICommand BuildReports;
        private Janus.Windows.UI.CommandBars.UICommand BuildReports1;
        private Janus.Windows.UI.CommandBars.UICommand FileNewFromTemplate1;
        private Janus.Windows.UI.CommandBars.UICommand FileNewFromTemplate;
        private Janus.Windows.UI.CommandBars.UICommand Admin;
        private Janus.Windows.UI.CommandBars.UICommand AdminUser1;
        private Janus.Windows.UI.CommandBars.UICommand AdminUser;
        private Janus.Windows.UI.CommandBars.UICommand Admin1;
        private Janus.Windows.UI.CommandBars.UICommand AdminPlantDocs;
        private Janus.Windows.UI.CommandBars.UICommand AdminPlantDocs1;
        private Janus.Windows.UI.CommandBars.UICommand EditSludgeReport1;
        private Janus.Windows.UI.CommandBars.UICommand EditSludgeReport;
        private Janus.Windows.UI.CommandBars.UICommand PlantConfigWizard1;
        private Janus.Windows.UI.CommandBars.UICommand PlantConfigWizard;
        private Janus.Windows.UI.CommandBars.UICommand AdminDatabase;
        private Janus.Windows.UI.CommandBars.UICommand AdminDatabase1;
        private Janus.Windows.UI.CommandBars.UICommand Separator14;
        private Janus.Windows.UI.CommandBars.UICommand UiParamSetup1;
        private Janus.Windows.UI.CommandBars.UICommand UiParamSetup;
        private Janus.Windows.UI.CommandBars.UICommand EditUserInput1;
        private Janus.Windows.UI.CommandBars.UICommand EditUserInput;
        private Janus.Windows.UI.CommandBars.UICommand EditUserInput2;
        private Janus.Windows.UI.CommandBars.UICommand EditParamDefinition1;
        private Janus.Windows.UI.CommandBars.UICommand EditParamDefinition;
        private Janus.Windows.UI.CommandBars.UICommand ExcelExport1;
        private Janus.Windows.UI.CommandBars.UICommand ExcelExport;
        private Janus.Windows.UI.CommandBars.UICommand AdminImportDef1;
        private Janus.Windows.UI.CommandBars.UICommand AdminExportDef1;
        private Janus.Windows.UI.CommandBars.UICommand AdminImportDef;
        private Janus.Windows.UI.CommandBars.UICommand AdminExportDef;
        private Janus.Windows.UI.CommandBars.UICommand AdminBackupPlant1;
        private Janus.Windows.UI.CommandBars.UICommand AdminPlantRestore1;
        private Janus.Windows.UI.CommandBars.UICommand Separator15;
        private Janus.Windows.UI.CommandBars.UICommand AdminBackupPlant;
        private Janus.Windows.UI.CommandBars.UICommand AdminRestorePlant;
        private Janus.Windows.UI.CommandBars.UICommand AdminReportDef1;
        private Janus.Windows.UI.CommandBars.UICommand Separator16;
        private Janus.Windows.UI.CommandBars.UICommand AdminReportDef;
        private Janus.Windows.UI.CommandBars.UICommand DefaultExport1;
        private Janus.Windows.UI.CommandBars.UICommand DefaultExport;
        private Janus.Windows.UI.CommandBars.UICommand DefaultExport2;
        private Janus.Windows.UI.CommandBars.UICommand DiagramCleanup1;
        private Janus.Windows.UI.CommandBars.UICommand DiagramCleanup;
        private Janus.Windows.UI.CommandBars.UICommand LinkStyle;
        private Janus.Windows.UI.CommandBars.UIContextMenu ctxLinks;
        private Janus.Windows.UI.CommandBars.UICommand LinkStyle1;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchema1;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchema;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchemaExport1;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchemaImport1;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchemaExport;
        private Janus.Windows.UI.CommandBars.UICommand AdminCalcSchemaImport;
        private Janus.Windows.UI.CommandBars.UICommand AutoExport1;
        private Janus.Windows.UI.CommandBars.UICommand AutoExport;
        private Janus.Windows.UI.CommandBars.UICommand ChartCopy;
        private Janus.Windows.UI.CommandBars.UICommand ChartExport;
        private Janus.Windows.UI.CommandBars.UICommand ChartPaste;
        private Janus.Windows.UI.CommandBars.UICommand ChartImport;
        private Janus.Windows.UI.CommandBars.UIContextMenu ctxChartNode;
        private Janus.Windows.UI.CommandBars.UICommand ChartCopy1;
        private Janus.Windows.UI.CommandBars.UICommand ChartPaste1;
        private Janus.Windows.UI.CommandBars.UICommand ChartImport1;
        private Janus.Windows.UI.CommandBars.UICommand ChartExport1;
        private Janus.Windows.UI.CommandBars.UICommand HelpSupport1;
        private Janus.Windows.UI.CommandBars.UICommand HelpSupport;
        private Janus.Windows.UI.CommandBars.UICommand ShowEnergyView1;
        private Janus.Windows.UI.CommandBars.UICommand ShowEnergyView;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRenExport;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRenImport;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRen;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRenExport1;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRenImport1;
        private Janus.Windows.UI.CommandBars.UICommand AdmizenlaRen1;
        private Janus.Windows.UI.CommandBars.UICommand CalculateAllFigures;
        private Janus.Windows.UI.CommandBars.UICommand CalculateFigures2;
        private Janus.Windows.UI.CommandBars.UICommand CalculateAllFigures1;
        private Janus.Windows.UI.CommandBars.UICommand Separator17;
        private Janus.Windows.UI.CommandBars.UICommand LeExportDatabase;
        private Janus.Windows.UI.CommandBars.UICommand Separator18;
        private Janus.Windows.UI.CommandBars.UICommand ViewSimpleMode1;
        private Janus.Windows.UI.CommandBars.UICommand ViewSimpleMode;
        private Janus.Windows.UI.CommandBars.UICommand LeExportDatabase1;

        /// <summary>
        /// Disposes the component container, which owns the command manager, panel manager and
        /// image list created with it, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and wires all bars, commands, context menus, panels and the status bar. Each
        /// toolbar or menu entry is a separate instance whose Key matches a master command in
        /// uiCommandManager.Commands, and UpdateCommands and the click routing both work through
        /// those keys. The panel manager ties each dock panel to its Guid, and the dock info
        /// repeats the same Guids to place the panels. The status bar panel keys Progress, Status
        /// and UserName are looked up by string elsewhere, so renaming them breaks those lookups.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory1 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory2 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory3 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory4 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory5 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory6 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory7 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory8 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory9 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory uiCommandCategory10 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel1 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel2 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel uiStatusBarPanel3 = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            this.uiCommandManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.cmdBarMainMenu = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.File1 = new Janus.Windows.UI.CommandBars.UICommand("File");
            this.Edit1 = new Janus.Windows.UI.CommandBars.UICommand("Edit");
            this.View1 = new Janus.Windows.UI.CommandBars.UICommand("View");
            this.Extras1 = new Janus.Windows.UI.CommandBars.UICommand("Extras");
            this.Help1 = new Janus.Windows.UI.CommandBars.UICommand("Help");
            this.cmdBarFile = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.FileNew2 = new Janus.Windows.UI.CommandBars.UICommand("FileNew");
            this.FileSave2 = new Janus.Windows.UI.CommandBars.UICommand("FileSave");
            this.FileOpenDbDoc2 = new Janus.Windows.UI.CommandBars.UICommand("FileOpenDbDoc");
            this.FilePrint1 = new Janus.Windows.UI.CommandBars.UICommand("FilePrint");
            this.DefaultExport1 = new Janus.Windows.UI.CommandBars.UICommand("DefaultExport");
            this.AutoExport1 = new Janus.Windows.UI.CommandBars.UICommand("AutoExport");
            this.cmdBarData = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.Period1 = new Janus.Windows.UI.CommandBars.UICommand("Period");
            this.Layer1 = new Janus.Windows.UI.CommandBars.UICommand("Layer");
            this.ShowFiguresView1 = new Janus.Windows.UI.CommandBars.UICommand("ShowFiguresView");
            this.ShowBalanceView1 = new Janus.Windows.UI.CommandBars.UICommand("ShowBalanceView");
            this.ShowEnergyView1 = new Janus.Windows.UI.CommandBars.UICommand("ShowEnergyView");
            this.ShowChartView2 = new Janus.Windows.UI.CommandBars.UICommand("ShowChartView");
            this.Separator8 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ShowSourceCode1 = new Janus.Windows.UI.CommandBars.UICommand("ShowSourceCode");
            this.CalculateFigures1 = new Janus.Windows.UI.CommandBars.UICommand("CalculateFigures");
            this.ExcelExport1 = new Janus.Windows.UI.CommandBars.UICommand("ExcelExport");
            this.EditUserInput2 = new Janus.Windows.UI.CommandBars.UICommand("EditUserInput");
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.DiagramPointer1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramPointer");
            this.DiagramFlow1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramFlow");
            this.Separator12 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.DiagramTooltip1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramTooltips");
            this.DiagramUpdate1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramUpdate");
            this.GridShow1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramGridShow");
            this.GridSnap1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramGridSnap");
            this.AnchorShow1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramAnchorShow");
            this.FlowAsSankey1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramShowSankey");
            this.ZoomIn1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomIn");
            this.ZoomOut1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomOut");
            this.ZoomFactor1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomFactor");
            this.Separator10 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditUndo2 = new Janus.Windows.UI.CommandBars.UICommand("EditUndo");
            this.EditRedo2 = new Janus.Windows.UI.CommandBars.UICommand("EditRedo");
            this.Separator11 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditDelete1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramDelete");
            this.DiagramCleanup1 = new Janus.Windows.UI.CommandBars.UICommand("DiagramCleanup");
            this.cmdBarDebug = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.DebugShowMemoryUsed1 = new Janus.Windows.UI.CommandBars.UICommand("DebugShowMemory");
            this.File = new Janus.Windows.UI.CommandBars.UICommand("File");
            this.FileNew1 = new Janus.Windows.UI.CommandBars.UICommand("FileNew");
            this.FileNewFromTemplate1 = new Janus.Windows.UI.CommandBars.UICommand("FileNewFromTemplate");
            this.FileOpenDbDoc1 = new Janus.Windows.UI.CommandBars.UICommand("FileOpenDbDoc");
            this.FileSave1 = new Janus.Windows.UI.CommandBars.UICommand("FileSave");
            this.FileClose1 = new Janus.Windows.UI.CommandBars.UICommand("FileClose");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.FileOpen1 = new Janus.Windows.UI.CommandBars.UICommand("FileOpen");
            this.FileSaveAs1 = new Janus.Windows.UI.CommandBars.UICommand("FileSaveAs");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.DefaultExport2 = new Janus.Windows.UI.CommandBars.UICommand("DefaultExport");
            this.ImportRecValues1 = new Janus.Windows.UI.CommandBars.UICommand("ImportRecValues");
            this.Separator13 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.FileLogon1 = new Janus.Windows.UI.CommandBars.UICommand("FileLogon");
            this.FileLogoff1 = new Janus.Windows.UI.CommandBars.UICommand("FileLogoff");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.FileExit1 = new Janus.Windows.UI.CommandBars.UICommand("FileExit");
            this.FileNew = new Janus.Windows.UI.CommandBars.UICommand("FileNew");
            this.FileNewFromTemplate = new Janus.Windows.UI.CommandBars.UICommand("FileNewFromTemplate");
            this.FileOpenDbDoc = new Janus.Windows.UI.CommandBars.UICommand("FileOpenDbDoc");
            this.FileOpen = new Janus.Windows.UI.CommandBars.UICommand("FileOpen");
            this.FileSave = new Janus.Windows.UI.CommandBars.UICommand("FileSave");
            this.FileSaveAs = new Janus.Windows.UI.CommandBars.UICommand("FileSaveAs");
            this.ImportRecValues = new Janus.Windows.UI.CommandBars.UICommand("ImportRecValues");
            this.AutoExport = new Janus.Windows.UI.CommandBars.UICommand("AutoExport");
            this.DefaultExport = new Janus.Windows.UI.CommandBars.UICommand("DefaultExport");
            this.FileLogon = new Janus.Windows.UI.CommandBars.UICommand("FileLogon");
            this.FileLogoff = new Janus.Windows.UI.CommandBars.UICommand("FileLogoff");
            this.FileClose = new Janus.Windows.UI.CommandBars.UICommand("FileClose");
            this.FileExit = new Janus.Windows.UI.CommandBars.UICommand("FileExit");
            this.FilePrint = new Janus.Windows.UI.CommandBars.UICommand("FilePrint");
            this.Edit = new Janus.Windows.UI.CommandBars.UICommand("Edit");
            this.EditUndo1 = new Janus.Windows.UI.CommandBars.UICommand("EditUndo");
            this.EditRedo1 = new Janus.Windows.UI.CommandBars.UICommand("EditRedo");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditCut1 = new Janus.Windows.UI.CommandBars.UICommand("EditCut");
            this.EditCopy1 = new Janus.Windows.UI.CommandBars.UICommand("EditCopy");
            this.EditPaste1 = new Janus.Windows.UI.CommandBars.UICommand("EditPaste");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditPeriods1 = new Janus.Windows.UI.CommandBars.UICommand("EditPeriods");
            this.CalculateFigures2 = new Janus.Windows.UI.CommandBars.UICommand("CalculateFigures");
            this.CalculateAllFigures1 = new Janus.Windows.UI.CommandBars.UICommand("CalculateAllFigures");
            this.Separator14 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.EditLayers1 = new Janus.Windows.UI.CommandBars.UICommand("EditLayers");
            this.EditUserInput1 = new Janus.Windows.UI.CommandBars.UICommand("EditUserInput");
            this.EditSludgeReport1 = new Janus.Windows.UI.CommandBars.UICommand("EditSludgeReport");
            this.BuildReports1 = new Janus.Windows.UI.CommandBars.UICommand("BuildReports");
            this.Separator17 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.PlantConfigWizard1 = new Janus.Windows.UI.CommandBars.UICommand("PlantConfigWizard");
            this.UiParamSetup1 = new Janus.Windows.UI.CommandBars.UICommand("UiParamSetup");
            this.EditParamDefinition1 = new Janus.Windows.UI.CommandBars.UICommand("EditParamDefinition");
            this.EditUndo = new Janus.Windows.UI.CommandBars.UICommand("EditUndo");
            this.EditRedo = new Janus.Windows.UI.CommandBars.UICommand("EditRedo");
            this.EditCut = new Janus.Windows.UI.CommandBars.UICommand("EditCut");
            this.EditCopy = new Janus.Windows.UI.CommandBars.UICommand("EditCopy");
            this.EditPaste = new Janus.Windows.UI.CommandBars.UICommand("EditPaste");
            this.EditPeriods = new Janus.Windows.UI.CommandBars.UICommand("EditPeriods");
            this.EditLayers = new Janus.Windows.UI.CommandBars.UICommand("EditLayers");
            this.PlantConfigWizard = new Janus.Windows.UI.CommandBars.UICommand("PlantConfigWizard");
            this.UiParamSetup = new Janus.Windows.UI.CommandBars.UICommand("UiParamSetup");
            this.EditUserInput = new Janus.Windows.UI.CommandBars.UICommand("EditUserInput");
            this.EditParamDefinition = new Janus.Windows.UI.CommandBars.UICommand("EditParamDefinition");
            this.EditSludgeReport = new Janus.Windows.UI.CommandBars.UICommand("EditSludgeReport");
            this.View = new Janus.Windows.UI.CommandBars.UICommand("View");
            this.ViewSymbolPanel1 = new Janus.Windows.UI.CommandBars.UICommand("ViewSymbolPanel");
            this.ViewPropertyPanel1 = new Janus.Windows.UI.CommandBars.UICommand("ViewPropertyPanel");
            this.ViewTracePanel1 = new Janus.Windows.UI.CommandBars.UICommand("ViewTracePanel");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ViewStatusBar1 = new Janus.Windows.UI.CommandBars.UICommand("ViewStatusBar");
            this.ViewToolbars1 = new Janus.Windows.UI.CommandBars.UICommand("ViewToolBars");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ViewResetUI1 = new Janus.Windows.UI.CommandBars.UICommand("ViewResetUI");
            this.Separator9 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ShowBalanceView2 = new Janus.Windows.UI.CommandBars.UICommand("ShowBalanceView");
            this.ShowFiguresView2 = new Janus.Windows.UI.CommandBars.UICommand("ShowFiguresView");
            this.ShowChartView1 = new Janus.Windows.UI.CommandBars.UICommand("ShowChartView");
            this.Separator18 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ViewSimpleMode1 = new Janus.Windows.UI.CommandBars.UICommand("ViewSimpleMode");
            this.ViewSymbolPanel = new Janus.Windows.UI.CommandBars.UICommand("ViewSymbolPanel");
            this.ViewPropertyPanel = new Janus.Windows.UI.CommandBars.UICommand("ViewPropertyPanel");
            this.ViewTracePanel = new Janus.Windows.UI.CommandBars.UICommand("ViewTracePanel");
            this.ViewStatusBar = new Janus.Windows.UI.CommandBars.UICommand("ViewStatusBar");
            this.ViewToolBars = new Janus.Windows.UI.CommandBars.UICommand("ViewToolBars");
            this.ViewResetUI = new Janus.Windows.UI.CommandBars.UICommand("ViewResetUI");
            this.ViewSimpleMode = new Janus.Windows.UI.CommandBars.UICommand("ViewSimpleMode");
            this.ShowFiguresView = new Janus.Windows.UI.CommandBars.UICommand("ShowFiguresView");
            this.ShowBalanceView = new Janus.Windows.UI.CommandBars.UICommand("ShowBalanceView");
            this.ShowEnergyView = new Janus.Windows.UI.CommandBars.UICommand("ShowEnergyView");
            this.ShowChartView = new Janus.Windows.UI.CommandBars.UICommand("ShowChartView");
            this.Extras = new Janus.Windows.UI.CommandBars.UICommand("Extras");
            this.ExtrasOptions1 = new Janus.Windows.UI.CommandBars.UICommand("ExtrasOptions");
            this.Admin1 = new Janus.Windows.UI.CommandBars.UICommand("Admin");
            this.ExtrasOptions = new Janus.Windows.UI.CommandBars.UICommand("ExtrasOptions");
            this.Help = new Janus.Windows.UI.CommandBars.UICommand("Help");
            this.HelpContext1 = new Janus.Windows.UI.CommandBars.UICommand("HelpContext");
            this.HelpIndex1 = new Janus.Windows.UI.CommandBars.UICommand("HelpIndex");
            this.HelpSupport1 = new Janus.Windows.UI.CommandBars.UICommand("HelpSupport");
            this.HelpInfo1 = new Janus.Windows.UI.CommandBars.UICommand("HelpInfo");
            this.HelpContext = new Janus.Windows.UI.CommandBars.UICommand("HelpContext");
            this.HelpIndex = new Janus.Windows.UI.CommandBars.UICommand("HelpIndex");
            this.HelpInfo = new Janus.Windows.UI.CommandBars.UICommand("HelpInfo");
            this.HelpSupport = new Janus.Windows.UI.CommandBars.UICommand("HelpSupport");
            this.TracePanelClear = new Janus.Windows.UI.CommandBars.UICommand("TracePanelClear");
            this.TraceLevel = new Janus.Windows.UI.CommandBars.UICommand("TraceLevel");
            this.TraceLevelError1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelError");
            this.TraveLevelWarning1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelWarning");
            this.TraceLevelInfo1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelInfo");
            this.TraceLevelVerbose1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelVerbose");
            this.TraceLevelOff1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelOff");
            this.TraceLevelError = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelError");
            this.TraceLevelWarning = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelWarning");
            this.TraceLevelInfo = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelInfo");
            this.TraceLevelVerbose = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelVerbose");
            this.TraceLevelOff = new Janus.Windows.UI.CommandBars.UICommand("TraceLevelOff");
            this.Layer = new Janus.Windows.UI.CommandBars.UICommand("Layer");
            this.Period = new Janus.Windows.UI.CommandBars.UICommand("Period");
            this.CalculateFigures = new Janus.Windows.UI.CommandBars.UICommand("CalculateFigures");
            this.CalculateAllFigures = new Janus.Windows.UI.CommandBars.UICommand("CalculateAllFigures");
            this.ExcelExport = new Janus.Windows.UI.CommandBars.UICommand("ExcelExport");
            this.ShowSourceCode = new Janus.Windows.UI.CommandBars.UICommand("ShowSourceCode");
            this.DiagramTooltips = new Janus.Windows.UI.CommandBars.UICommand("DiagramTooltips");
            this.DiagramDelete = new Janus.Windows.UI.CommandBars.UICommand("DiagramDelete");
            this.DiagramUpdate = new Janus.Windows.UI.CommandBars.UICommand("DiagramUpdate");
            this.DiagramGridShow = new Janus.Windows.UI.CommandBars.UICommand("DiagramGridShow");
            this.DiagramGridSnap = new Janus.Windows.UI.CommandBars.UICommand("DiagramGridSnap");
            this.DiagramAnchorShow = new Janus.Windows.UI.CommandBars.UICommand("DiagramAnchorShow");
            this.DiagramShowSankey = new Janus.Windows.UI.CommandBars.UICommand("DiagramShowSankey");
            this.DiagramZoomIn = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomIn");
            this.DiagramZoomOut = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomOut");
            this.DiagramZoomFactor = new Janus.Windows.UI.CommandBars.UICommand("DiagramZoomFactor");
            this.DebugShowMemory = new Janus.Windows.UI.CommandBars.UICommand("DebugShowMemory");
            this.DiagramPointer = new Janus.Windows.UI.CommandBars.UICommand("DiagramPointer");
            this.DiagramFlow = new Janus.Windows.UI.CommandBars.UICommand("DiagramFlow");
            this.DiagramCleanup = new Janus.Windows.UI.CommandBars.UICommand("DiagramCleanup");
            this.BuildReports = new Janus.Windows.UI.CommandBars.UICommand("BuildReports");
            this.Admin = new Janus.Windows.UI.CommandBars.UICommand("Admin");
            this.AdminImportDef1 = new Janus.Windows.UI.CommandBars.UICommand("AdminImportDef");
            this.AdminExportDef1 = new Janus.Windows.UI.CommandBars.UICommand("AdminExportDef");
            this.AdminReportDef1 = new Janus.Windows.UI.CommandBars.UICommand("AdminReportDef");
            this.AdminCalcSchema1 = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchema");
            this.AdmizenlaRen1 = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRen");
            this.Separator16 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.AdminBackupPlant1 = new Janus.Windows.UI.CommandBars.UICommand("AdminBackupPlant");
            this.AdminPlantRestore1 = new Janus.Windows.UI.CommandBars.UICommand("AdminRestorePlant");
            this.AdminPlantDocs1 = new Janus.Windows.UI.CommandBars.UICommand("AdminPlantDocs");
            this.LeExportDatabase1 = new Janus.Windows.UI.CommandBars.UICommand("LeExportDatabase");
            this.Separator15 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.AdminUser1 = new Janus.Windows.UI.CommandBars.UICommand("AdminUser");
            this.AdminDatabase1 = new Janus.Windows.UI.CommandBars.UICommand("AdminDatabase");
            this.AdminUser = new Janus.Windows.UI.CommandBars.UICommand("AdminUser");
            this.AdminPlantDocs = new Janus.Windows.UI.CommandBars.UICommand("AdminPlantDocs");
            this.AdminDatabase = new Janus.Windows.UI.CommandBars.UICommand("AdminDatabase");
            this.AdminImportDef = new Janus.Windows.UI.CommandBars.UICommand("AdminImportDef");
            this.AdminExportDef = new Janus.Windows.UI.CommandBars.UICommand("AdminExportDef");
            this.AdminReportDef = new Janus.Windows.UI.CommandBars.UICommand("AdminReportDef");
            this.AdminBackupPlant = new Janus.Windows.UI.CommandBars.UICommand("AdminBackupPlant");
            this.AdminRestorePlant = new Janus.Windows.UI.CommandBars.UICommand("AdminRestorePlant");
            this.LinkStyle = new Janus.Windows.UI.CommandBars.UICommand("LinkStyle");
            this.AdminCalcSchema = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchema");
            this.AdminCalcSchemaExport1 = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchemaExport");
            this.AdminCalcSchemaImport1 = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchemaImport");
            this.AdminCalcSchemaExport = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchemaExport");
            this.AdminCalcSchemaImport = new Janus.Windows.UI.CommandBars.UICommand("AdminCalcSchemaImport");
            this.AdmizenlaRen = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRen");
            this.AdmizenlaRenExport1 = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRenExport");
            this.AdmizenlaRenImport1 = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRenImport");
            this.AdmizenlaRenExport = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRenExport");
            this.AdmizenlaRenImport = new Janus.Windows.UI.CommandBars.UICommand("AdmizenlaRenImport");
            this.ChartCopy = new Janus.Windows.UI.CommandBars.UICommand("ChartCopy");
            this.ChartExport = new Janus.Windows.UI.CommandBars.UICommand("ChartExport");
            this.ChartPaste = new Janus.Windows.UI.CommandBars.UICommand("ChartPaste");
            this.ChartImport = new Janus.Windows.UI.CommandBars.UICommand("ChartImport");
            this.LeExportDatabase = new Janus.Windows.UI.CommandBars.UICommand("LeExportDatabase");
            this.ctxTracePanel = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.TracePanelClear1 = new Janus.Windows.UI.CommandBars.UICommand("TracePanelClear");
            this.TraceLevel1 = new Janus.Windows.UI.CommandBars.UICommand("TraceLevel");
            this.ctxLinks = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.LinkStyle1 = new Janus.Windows.UI.CommandBars.UICommand("LinkStyle");
            this.ctxChartNode = new Janus.Windows.UI.CommandBars.UIContextMenu();
            this.ChartExport1 = new Janus.Windows.UI.CommandBars.UICommand("ChartExport");
            this.ChartImport1 = new Janus.Windows.UI.CommandBars.UICommand("ChartImport");
            this.ChartCopy1 = new Janus.Windows.UI.CommandBars.UICommand("ChartCopy");
            this.ChartPaste1 = new Janus.Windows.UI.CommandBars.UICommand("ChartPaste");
            this.smallImages = new System.Windows.Forms.ImageList(this.components);
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.tracePanel = new Janus.Windows.UI.Dock.UIPanel();
            this.tracePanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.uiStatusBar = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.uiPanelManager = new Janus.Windows.UI.Dock.UIPanelManager(this.components);
            this.uiPanelGroup1 = new Janus.Windows.UI.Dock.UIPanelGroup();
            this.symbolPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.symbolPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.propertyPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.propertyPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            this.contentPanel = new Janus.Windows.UI.Dock.UIPanel();
            this.contentPanelContainer = new Janus.Windows.UI.Dock.UIPanelInnerContainer();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarMainMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarDebug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxTracePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxLinks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxChartNode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tracePanel)).BeginInit();
            this.tracePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelGroup1)).BeginInit();
            this.uiPanelGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.symbolPanel)).BeginInit();
            this.symbolPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyPanel)).BeginInit();
            this.propertyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).BeginInit();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiCommandManager
            // 
            this.uiCommandManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager.BottomRebar = this.BottomRebar1;
            this.uiCommandManager.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><AddRemoveButtons>Schaltflächen einfügen oder entfernen</AddRemoveButtons></LocalizableData>";
            uiCommandCategory1.CategoryName = "File";
            uiCommandCategory2.CategoryName = "Edit";
            uiCommandCategory3.CategoryName = "View";
            uiCommandCategory4.CategoryName = "Extras";
            uiCommandCategory5.CategoryName = "Help";
            uiCommandCategory6.CategoryName = "Diagram";
            uiCommandCategory7.CategoryName = "Data";
            uiCommandCategory8.CategoryName = "Debug";
            uiCommandCategory9.CategoryName = "Admin";
            uiCommandCategory10.CategoryName = "Chart";
            this.uiCommandManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
            uiCommandCategory1,
            uiCommandCategory2,
            uiCommandCategory3,
            uiCommandCategory4,
            uiCommandCategory5,
            uiCommandCategory6,
            uiCommandCategory7,
            uiCommandCategory8,
            uiCommandCategory9,
            uiCommandCategory10});
            this.uiCommandManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.cmdBarMainMenu,
            this.cmdBarFile,
            this.cmdBarData,
            this.uiCommandBar1,
            this.cmdBarDebug});
            this.uiCommandManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.File,
            this.FileNew,
            this.FileNewFromTemplate,
            this.FileOpenDbDoc,
            this.FileOpen,
            this.FileSave,
            this.FileSaveAs,
            this.ImportRecValues,
            this.AutoExport,
            this.DefaultExport,
            this.FileLogon,
            this.FileLogoff,
            this.FileClose,
            this.FileExit,
            this.FilePrint,
            this.Edit,
            this.EditUndo,
            this.EditRedo,
            this.EditCut,
            this.EditCopy,
            this.EditPaste,
            this.EditPeriods,
            this.EditLayers,
            this.PlantConfigWizard,
            this.UiParamSetup,
            this.EditUserInput,
            this.EditParamDefinition,
            this.EditSludgeReport,
            this.View,
            this.ViewSymbolPanel,
            this.ViewPropertyPanel,
            this.ViewTracePanel,
            this.ViewStatusBar,
            this.ViewToolBars,
            this.ViewResetUI,
            this.ViewSimpleMode,
            this.ShowFiguresView,
            this.ShowBalanceView,
            this.ShowEnergyView,
            this.ShowChartView,
            this.Extras,
            this.ExtrasOptions,
            this.Help,
            this.HelpContext,
            this.HelpIndex,
            this.HelpInfo,
            this.HelpSupport,
            this.TracePanelClear,
            this.TraceLevel,
            this.TraceLevelError,
            this.TraceLevelWarning,
            this.TraceLevelInfo,
            this.TraceLevelVerbose,
            this.TraceLevelOff,
            this.Layer,
            this.Period,
            this.CalculateFigures,
            this.CalculateAllFigures,
            this.ExcelExport,
            this.ShowSourceCode,
            this.DiagramTooltips,
            this.DiagramDelete,
            this.DiagramUpdate,
            this.DiagramGridShow,
            this.DiagramGridSnap,
            this.DiagramAnchorShow,
            this.DiagramShowSankey,
            this.DiagramZoomIn,
            this.DiagramZoomOut,
            this.DiagramZoomFactor,
            this.DebugShowMemory,
            this.DiagramPointer,
            this.DiagramFlow,
            this.DiagramCleanup,
            this.BuildReports,
            this.Admin,
            this.AdminUser,
            this.AdminPlantDocs,
            this.AdminDatabase,
            this.AdminImportDef,
            this.AdminExportDef,
            this.AdminReportDef,
            this.AdminBackupPlant,
            this.AdminRestorePlant,
            this.LinkStyle,
            this.AdminCalcSchema,
            this.AdminCalcSchemaExport,
            this.AdminCalcSchemaImport,
            this.AdmizenlaRen,
            this.AdmizenlaRenExport,
            this.AdmizenlaRenImport,
            this.ChartCopy,
            this.ChartExport,
            this.ChartPaste,
            this.ChartImport,
            this.LeExportDatabase});
            this.uiCommandManager.ContainerControl = this;
            this.uiCommandManager.ContextMenus.AddRange(new Janus.Windows.UI.CommandBars.UIContextMenu[] {
            this.ctxTracePanel,
            this.ctxLinks,
            this.ctxChartNode});
            this.uiCommandManager.EditContextMenu.Key = "";
            this.uiCommandManager.Id = new System.Guid("eb7e7400-fd63-4e87-bdf8-b06b773744f2");
            this.uiCommandManager.ImageList = this.smallImages;
            this.uiCommandManager.LeftRebar = this.LeftRebar1;
            this.uiCommandManager.RightRebar = this.RightRebar1;
            this.uiCommandManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandManager.TopRebar = this.TopRebar1;
            this.uiCommandManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager_CommandClick);
            this.uiCommandManager.CommandControlValueChanged += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCommandManager_CommandControlValueChanged);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCommandManager;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // cmdBarMainMenu
            // 
            this.cmdBarMainMenu.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdBarMainMenu.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.cmdBarMainMenu.CommandBarType = Janus.Windows.UI.CommandBars.CommandBarType.Menu;
            this.cmdBarMainMenu.CommandManager = this.uiCommandManager;
            this.cmdBarMainMenu.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.File1,
            this.Edit1,
            this.View1,
            this.Extras1,
            this.Help1});
            this.cmdBarMainMenu.FloatingLocation = new System.Drawing.Point(279, 150);
            this.cmdBarMainMenu.FloatingSize = new System.Drawing.Size(63, 22);
            this.cmdBarMainMenu.Key = "cmdBarMainMenu";
            this.cmdBarMainMenu.Location = new System.Drawing.Point(0, 0);
            this.cmdBarMainMenu.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.cmdBarMainMenu.Name = "cmdBarMainMenu";
            this.cmdBarMainMenu.RowIndex = 0;
            this.cmdBarMainMenu.Size = new System.Drawing.Size(1084, 26);
            this.cmdBarMainMenu.Text = "Menüleiste";
            // 
            // File1
            // 
            this.File1.Key = "File";
            this.File1.Name = "File1";
            // 
            // Edit1
            // 
            this.Edit1.Key = "Edit";
            this.Edit1.Name = "Edit1";
            // 
            // View1
            // 
            this.View1.Key = "View";
            this.View1.Name = "View1";
            // 
            // Extras1
            // 
            this.Extras1.Key = "Extras";
            this.Extras1.Name = "Extras1";
            // 
            // Help1
            // 
            this.Help1.Key = "Help";
            this.Help1.Name = "Help1";
            // 
            // cmdBarFile
            // 
            this.cmdBarFile.CommandManager = this.uiCommandManager;
            this.cmdBarFile.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.FileNew2,
            this.FileSave2,
            this.FileOpenDbDoc2,
            this.FilePrint1,
            this.DefaultExport1,
            this.AutoExport1});
            this.cmdBarFile.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdBarFile.Key = "cmdBarFile";
            this.cmdBarFile.Location = new System.Drawing.Point(0, 26);
            this.cmdBarFile.Name = "cmdBarFile";
            this.cmdBarFile.RowIndex = 1;
            this.cmdBarFile.Size = new System.Drawing.Size(59, 28);
            this.cmdBarFile.Text = "Datei";
            // 
            // FileNew2
            // 
            this.FileNew2.Key = "FileNew";
            this.FileNew2.Name = "FileNew2";
            // 
            // FileSave2
            // 
            this.FileSave2.Key = "FileSave";
            this.FileSave2.Name = "FileSave2";
            // 
            // FileOpenDbDoc2
            // 
            this.FileOpenDbDoc2.Key = "FileOpenDbDoc";
            this.FileOpenDbDoc2.Name = "FileOpenDbDoc2";
            // 
            // FilePrint1
            // 
            this.FilePrint1.Key = "FilePrint";
            this.FilePrint1.Name = "FilePrint1";
            // 
            // DefaultExport1
            // 
            this.DefaultExport1.Key = "DefaultExport";
            this.DefaultExport1.Name = "DefaultExport1";
            // 
            // AutoExport1
            // 
            this.AutoExport1.Key = "AutoExport";
            this.AutoExport1.Name = "AutoExport1";
            // 
            // cmdBarData
            // 
            this.cmdBarData.CommandManager = this.uiCommandManager;
            this.cmdBarData.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Period1,
            this.Layer1,
            this.ShowFiguresView1,
            this.ShowBalanceView1,
            this.ShowEnergyView1,
            this.ShowChartView2,
            this.Separator8,
            this.ShowSourceCode1,
            this.CalculateFigures1,
            this.ExcelExport1,
            this.EditUserInput2});
            this.cmdBarData.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.cmdBarData.Key = "cmdBarData";
            this.cmdBarData.Location = new System.Drawing.Point(59, 26);
            this.cmdBarData.Name = "cmdBarData";
            this.cmdBarData.RowIndex = 1;
            this.cmdBarData.Size = new System.Drawing.Size(580, 28);
            this.cmdBarData.Text = "Betriebsdaten";
            // 
            // Period1
            // 
            this.Period1.Key = "Period";
            this.Period1.Name = "Period1";
            // 
            // Layer1
            // 
            this.Layer1.Key = "Layer";
            this.Layer1.Name = "Layer1";
            // 
            // ShowFiguresView1
            // 
            this.ShowFiguresView1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.ShowFiguresView1.Key = "ShowFiguresView";
            this.ShowFiguresView1.Name = "ShowFiguresView1";
            // 
            // ShowBalanceView1
            // 
            this.ShowBalanceView1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.ShowBalanceView1.Key = "ShowBalanceView";
            this.ShowBalanceView1.Name = "ShowBalanceView1";
            // 
            // ShowEnergyView1
            // 
            this.ShowEnergyView1.Key = "ShowEnergyView";
            this.ShowEnergyView1.Name = "ShowEnergyView1";
            // 
            // ShowChartView2
            // 
            this.ShowChartView2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.ShowChartView2.Key = "ShowChartView";
            this.ShowChartView2.Name = "ShowChartView2";
            // 
            // Separator8
            // 
            this.Separator8.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator8.Key = "Separator";
            this.Separator8.Name = "Separator8";
            // 
            // ShowSourceCode1
            // 
            this.ShowSourceCode1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.ShowSourceCode1.Key = "ShowSourceCode";
            this.ShowSourceCode1.Name = "ShowSourceCode1";
            // 
            // CalculateFigures1
            // 
            this.CalculateFigures1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.CalculateFigures1.Key = "CalculateFigures";
            this.CalculateFigures1.Name = "CalculateFigures1";
            // 
            // ExcelExport1
            // 
            this.ExcelExport1.Key = "ExcelExport";
            this.ExcelExport1.Name = "ExcelExport1";
            // 
            // EditUserInput2
            // 
            this.EditUserInput2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.EditUserInput2.Key = "EditUserInput";
            this.EditUserInput2.Name = "EditUserInput2";
            this.EditUserInput2.Text = "Betriebsdaten";
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandManager = this.uiCommandManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.DiagramPointer1,
            this.DiagramFlow1,
            this.Separator12,
            this.DiagramTooltip1,
            this.DiagramUpdate1,
            this.GridShow1,
            this.GridSnap1,
            this.AnchorShow1,
            this.FlowAsSankey1,
            this.ZoomIn1,
            this.ZoomOut1,
            this.ZoomFactor1,
            this.Separator10,
            this.EditUndo2,
            this.EditRedo2,
            this.Separator11,
            this.EditDelete1,
            this.DiagramCleanup1});
            this.uiCommandBar1.FloatingLocation = new System.Drawing.Point(842, 205);
            this.uiCommandBar1.FloatingSize = new System.Drawing.Size(316, 22);
            this.uiCommandBar1.Key = "cmdBarDiagram";
            this.uiCommandBar1.Location = new System.Drawing.Point(639, 26);
            this.uiCommandBar1.Name = "uiCommandBar1";
            this.uiCommandBar1.RowIndex = 1;
            this.uiCommandBar1.Size = new System.Drawing.Size(412, 28);
            this.uiCommandBar1.Text = "Zeichenfläche";
            // 
            // DiagramPointer1
            // 
            this.DiagramPointer1.Key = "DiagramPointer";
            this.DiagramPointer1.Name = "DiagramPointer1";
            // 
            // DiagramFlow1
            // 
            this.DiagramFlow1.Key = "DiagramFlow";
            this.DiagramFlow1.Name = "DiagramFlow1";
            // 
            // Separator12
            // 
            this.Separator12.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator12.Key = "Separator";
            this.Separator12.Name = "Separator12";
            // 
            // DiagramTooltip1
            // 
            this.DiagramTooltip1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramTooltip1.Key = "DiagramTooltips";
            this.DiagramTooltip1.Name = "DiagramTooltip1";
            // 
            // DiagramUpdate1
            // 
            this.DiagramUpdate1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramUpdate1.Key = "DiagramUpdate";
            this.DiagramUpdate1.Name = "DiagramUpdate1";
            // 
            // GridShow1
            // 
            this.GridShow1.Key = "DiagramGridShow";
            this.GridShow1.Name = "GridShow1";
            // 
            // GridSnap1
            // 
            this.GridSnap1.Key = "DiagramGridSnap";
            this.GridSnap1.Name = "GridSnap1";
            // 
            // AnchorShow1
            // 
            this.AnchorShow1.Key = "DiagramAnchorShow";
            this.AnchorShow1.Name = "AnchorShow1";
            // 
            // FlowAsSankey1
            // 
            this.FlowAsSankey1.Key = "DiagramShowSankey";
            this.FlowAsSankey1.Name = "FlowAsSankey1";
            // 
            // ZoomIn1
            // 
            this.ZoomIn1.Key = "DiagramZoomIn";
            this.ZoomIn1.Name = "ZoomIn1";
            // 
            // ZoomOut1
            // 
            this.ZoomOut1.Key = "DiagramZoomOut";
            this.ZoomOut1.Name = "ZoomOut1";
            // 
            // ZoomFactor1
            // 
            this.ZoomFactor1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            this.ZoomFactor1.Key = "DiagramZoomFactor";
            this.ZoomFactor1.Name = "ZoomFactor1";
            // 
            // Separator10
            // 
            this.Separator10.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator10.Key = "Separator";
            this.Separator10.Name = "Separator10";
            // 
            // EditUndo2
            // 
            this.EditUndo2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.EditUndo2.Key = "EditUndo";
            this.EditUndo2.Name = "EditUndo2";
            // 
            // EditRedo2
            // 
            this.EditRedo2.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.EditRedo2.Key = "EditRedo";
            this.EditRedo2.Name = "EditRedo2";
            // 
            // Separator11
            // 
            this.Separator11.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator11.Key = "Separator";
            this.Separator11.Name = "Separator11";
            // 
            // EditDelete1
            // 
            this.EditDelete1.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.EditDelete1.Key = "DiagramDelete";
            this.EditDelete1.Name = "EditDelete1";
            // 
            // DiagramCleanup1
            // 
            this.DiagramCleanup1.Key = "DiagramCleanup";
            this.DiagramCleanup1.Name = "DiagramCleanup1";
            // 
            // cmdBarDebug
            // 
            this.cmdBarDebug.CommandManager = this.uiCommandManager;
            this.cmdBarDebug.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.DebugShowMemoryUsed1});
            this.cmdBarDebug.FloatingLocation = new System.Drawing.Point(1185, 207);
            this.cmdBarDebug.FloatingSize = new System.Drawing.Size(63, 22);
            this.cmdBarDebug.Key = "cmdBarDebug";
            this.cmdBarDebug.Location = new System.Drawing.Point(1051, 26);
            this.cmdBarDebug.Name = "cmdBarDebug";
            this.cmdBarDebug.RowIndex = 1;
            this.cmdBarDebug.Size = new System.Drawing.Size(33, 28);
            this.cmdBarDebug.Text = "Debug";
            this.cmdBarDebug.Visible = false;
            // 
            // DebugShowMemoryUsed1
            // 
            this.DebugShowMemoryUsed1.Key = "DebugShowMemory";
            this.DebugShowMemoryUsed1.Name = "DebugShowMemoryUsed1";
            // 
            // File
            // 
            this.File.CategoryName = "File";
            this.File.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.FileNew1,
            this.FileNewFromTemplate1,
            this.FileOpenDbDoc1,
            this.FileSave1,
            this.FileClose1,
            this.Separator7,
            this.FileOpen1,
            this.FileSaveAs1,
            this.Separator5,
            this.DefaultExport2,
            this.ImportRecValues1,
            this.Separator13,
            this.FileLogon1,
            this.FileLogoff1,
            this.Separator1,
            this.FileExit1});
            this.File.Key = "File";
            this.File.Name = "File";
            this.File.Text = "&Datei";
            this.File.ToolTipText = "Datei";
            // 
            // FileNew1
            // 
            this.FileNew1.Key = "FileNew";
            this.FileNew1.Name = "FileNew1";
            // 
            // FileNewFromTemplate1
            // 
            this.FileNewFromTemplate1.Key = "FileNewFromTemplate";
            this.FileNewFromTemplate1.Name = "FileNewFromTemplate1";
            // 
            // FileOpenDbDoc1
            // 
            this.FileOpenDbDoc1.Key = "FileOpenDbDoc";
            this.FileOpenDbDoc1.Name = "FileOpenDbDoc1";
            // 
            // FileSave1
            // 
            this.FileSave1.Key = "FileSave";
            this.FileSave1.Name = "FileSave1";
            // 
            // FileClose1
            // 
            this.FileClose1.Key = "FileClose";
            this.FileClose1.Name = "FileClose1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator7.Key = "Separator";
            this.Separator7.Name = "Separator7";
            // 
            // FileOpen1
            // 
            this.FileOpen1.Key = "FileOpen";
            this.FileOpen1.Name = "FileOpen1";
            // 
            // FileSaveAs1
            // 
            this.FileSaveAs1.Key = "FileSaveAs";
            this.FileSaveAs1.Name = "FileSaveAs1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator5.Key = "Separator";
            this.Separator5.Name = "Separator5";
            // 
            // DefaultExport2
            // 
            this.DefaultExport2.Key = "DefaultExport";
            this.DefaultExport2.Name = "DefaultExport2";
            // 
            // ImportRecValues1
            // 
            this.ImportRecValues1.Key = "ImportRecValues";
            this.ImportRecValues1.Name = "ImportRecValues1";
            // 
            // Separator13
            // 
            this.Separator13.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator13.Key = "Separator";
            this.Separator13.Name = "Separator13";
            // 
            // FileLogon1
            // 
            this.FileLogon1.Key = "FileLogon";
            this.FileLogon1.Name = "FileLogon1";
            // 
            // FileLogoff1
            // 
            this.FileLogoff1.Key = "FileLogoff";
            this.FileLogoff1.Name = "FileLogoff1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // FileExit1
            // 
            this.FileExit1.Key = "FileExit";
            this.FileExit1.Name = "FileExit1";
            // 
            // FileNew
            // 
            this.FileNew.CategoryName = "File";
            this.FileNew.ImageIndex = 4;
            this.FileNew.Key = "FileNew";
            this.FileNew.Name = "FileNew";
            this.FileNew.Text = "Neue Anlage erstellen";
            this.FileNew.ToolTipText = "Neue Anlage erstellen";
            // 
            // FileNewFromTemplate
            // 
            this.FileNewFromTemplate.CategoryName = "File";
            this.FileNewFromTemplate.Image = ((System.Drawing.Image)(resources.GetObject("FileNewFromTemplate.Image")));
            this.FileNewFromTemplate.Key = "FileNewFromTemplate";
            this.FileNewFromTemplate.Name = "FileNewFromTemplate";
            this.FileNewFromTemplate.Text = "Aus Vorlage erstellen ...";
            this.FileNewFromTemplate.ToolTipText = "Aus Vorlage erstellen ...";
            // 
            // FileOpenDbDoc
            // 
            this.FileOpenDbDoc.CategoryName = "File";
            this.FileOpenDbDoc.ImageIndex = 12;
            this.FileOpenDbDoc.Key = "FileOpenDbDoc";
            this.FileOpenDbDoc.Name = "FileOpenDbDoc";
            this.FileOpenDbDoc.Text = "Anlage aus Datenbank laden...";
            this.FileOpenDbDoc.ToolTipText = "Anlage aus Datenbank laden...";
            // 
            // FileOpen
            // 
            this.FileOpen.CategoryName = "File";
            this.FileOpen.ImageIndex = 3;
            this.FileOpen.Key = "FileOpen";
            this.FileOpen.Name = "FileOpen";
            this.FileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.FileOpen.Text = "Datei ö&ffnen...";
            this.FileOpen.ToolTipText = "Datei öffnen...";
            this.FileOpen.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // FileSave
            // 
            this.FileSave.CategoryName = "File";
            this.FileSave.ImageIndex = 5;
            this.FileSave.Key = "FileSave";
            this.FileSave.Name = "FileSave";
            this.FileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.FileSave.Text = "Speichern";
            this.FileSave.ToolTipText = "Speichern";
            // 
            // FileSaveAs
            // 
            this.FileSaveAs.CategoryName = "File";
            this.FileSaveAs.Key = "FileSaveAs";
            this.FileSaveAs.Name = "FileSaveAs";
            this.FileSaveAs.Text = "Als Vorlage speichern...";
            this.FileSaveAs.ToolTipText = "Als Vorlage speichern...";
            // 
            // ImportRecValues
            // 
            this.ImportRecValues.CategoryName = "File";
            this.ImportRecValues.Image = ((System.Drawing.Image)(resources.GetObject("ImportRecValues.Image")));
            this.ImportRecValues.Key = "ImportRecValues";
            this.ImportRecValues.Name = "ImportRecValues";
            this.ImportRecValues.Text = "Betriebsdaten Import und Export ...";
            this.ImportRecValues.TextAlignment = Janus.Windows.UI.CommandBars.ContentAlignment.MiddleLeft;
            this.ImportRecValues.ToolTipText = "Betriebsdaten Import und Export ...";
            // 
            // AutoExport
            // 
            this.AutoExport.CategoryName = "File";
            this.AutoExport.ImageIndex = 27;
            this.AutoExport.Key = "AutoExport";
            this.AutoExport.Name = "AutoExport";
            this.AutoExport.Text = "Automatisierter Export";
            this.AutoExport.ToolTipText = "Automatisierter Export (z.B. Export für Behörde)";
            // 
            // DefaultExport
            // 
            this.DefaultExport.CategoryName = "File";
            this.DefaultExport.ImageIndex = 25;
            this.DefaultExport.Key = "DefaultExport";
            this.DefaultExport.Name = "DefaultExport";
            this.DefaultExport.Text = "Standard-Export...";
            this.DefaultExport.ToolTipText = "Standard-Export (Betriebsprotokoll, Betriebsdaten)...";
            // 
            // FileLogon
            // 
            this.FileLogon.CategoryName = "File";
            this.FileLogon.Key = "FileLogon";
            this.FileLogon.Name = "FileLogon";
            this.FileLogon.Text = "Anmelden...";
            this.FileLogon.ToolTipText = "Anmelden...";
            // 
            // FileLogoff
            // 
            this.FileLogoff.CategoryName = "File";
            this.FileLogoff.Key = "FileLogoff";
            this.FileLogoff.Name = "FileLogoff";
            this.FileLogoff.Text = "Abmelden";
            this.FileLogoff.ToolTipText = "Abmelden";
            // 
            // FileClose
            // 
            this.FileClose.CategoryName = "File";
            this.FileClose.Key = "FileClose";
            this.FileClose.Name = "FileClose";
            this.FileClose.Text = "S&chließen";
            this.FileClose.ToolTipText = "Schließen";
            // 
            // FileExit
            // 
            this.FileExit.CategoryName = "File";
            this.FileExit.Key = "FileExit";
            this.FileExit.Name = "FileExit";
            this.FileExit.Text = "&Beenden";
            this.FileExit.ToolTipText = "Beenden";
            // 
            // FilePrint
            // 
            this.FilePrint.CategoryName = "File";
            this.FilePrint.ImageIndex = 22;
            this.FilePrint.Key = "FilePrint";
            this.FilePrint.Name = "FilePrint";
            this.FilePrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.FilePrint.Text = "PDF erstellen";
            this.FilePrint.ToolTipText = "PDF erstellen";
            // 
            // Edit
            // 
            this.Edit.CategoryName = "Edit";
            this.Edit.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.EditUndo1,
            this.EditRedo1,
            this.Separator2,
            this.EditCut1,
            this.EditCopy1,
            this.EditPaste1,
            this.Separator6,
            this.EditPeriods1,
            this.CalculateFigures2,
            this.CalculateAllFigures1,
            this.Separator14,
            this.EditLayers1,
            this.EditUserInput1,
            this.EditSludgeReport1,
            this.BuildReports1,
            this.Separator17,
            this.PlantConfigWizard1,
            this.UiParamSetup1,
            this.EditParamDefinition1});
            this.Edit.Key = "Edit";
            this.Edit.Name = "Edit";
            this.Edit.Text = "&Bearbeiten";
            // 
            // EditUndo1
            // 
            this.EditUndo1.Key = "EditUndo";
            this.EditUndo1.Name = "EditUndo1";
            // 
            // EditRedo1
            // 
            this.EditRedo1.Key = "EditRedo";
            this.EditRedo1.Name = "EditRedo1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // EditCut1
            // 
            this.EditCut1.Key = "EditCut";
            this.EditCut1.Name = "EditCut1";
            // 
            // EditCopy1
            // 
            this.EditCopy1.Key = "EditCopy";
            this.EditCopy1.Name = "EditCopy1";
            // 
            // EditPaste1
            // 
            this.EditPaste1.Key = "EditPaste";
            this.EditPaste1.Name = "EditPaste1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator6.Key = "Separator";
            this.Separator6.Name = "Separator6";
            // 
            // EditPeriods1
            // 
            this.EditPeriods1.Key = "EditPeriods";
            this.EditPeriods1.Name = "EditPeriods1";
            // 
            // CalculateFigures2
            // 
            this.CalculateFigures2.Key = "CalculateFigures";
            this.CalculateFigures2.Name = "CalculateFigures2";
            // 
            // CalculateAllFigures1
            // 
            this.CalculateAllFigures1.Key = "CalculateAllFigures";
            this.CalculateAllFigures1.Name = "CalculateAllFigures1";
            // 
            // Separator14
            // 
            this.Separator14.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator14.Key = "Separator";
            this.Separator14.Name = "Separator14";
            // 
            // EditLayers1
            // 
            this.EditLayers1.Key = "EditLayers";
            this.EditLayers1.Name = "EditLayers1";
            // 
            // EditUserInput1
            // 
            this.EditUserInput1.Key = "EditUserInput";
            this.EditUserInput1.Name = "EditUserInput1";
            // 
            // EditSludgeReport1
            // 
            this.EditSludgeReport1.Key = "EditSludgeReport";
            this.EditSludgeReport1.Name = "EditSludgeReport1";
            // 
            // BuildReports1
            // 
            this.BuildReports1.Key = "BuildReports";
            this.BuildReports1.Name = "BuildReports1";
            // 
            // Separator17
            // 
            this.Separator17.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator17.Key = "Separator";
            this.Separator17.Name = "Separator17";
            // 
            // PlantConfigWizard1
            // 
            this.PlantConfigWizard1.Key = "PlantConfigWizard";
            this.PlantConfigWizard1.Name = "PlantConfigWizard1";
            // 
            // UiParamSetup1
            // 
            this.UiParamSetup1.Key = "UiParamSetup";
            this.UiParamSetup1.Name = "UiParamSetup1";
            // 
            // EditParamDefinition1
            // 
            this.EditParamDefinition1.Key = "EditParamDefinition";
            this.EditParamDefinition1.Name = "EditParamDefinition1";
            // 
            // EditUndo
            // 
            this.EditUndo.CategoryName = "Edit";
            this.EditUndo.Image = ((System.Drawing.Image)(resources.GetObject("EditUndo.Image")));
            this.EditUndo.Key = "EditUndo";
            this.EditUndo.Name = "EditUndo";
            this.EditUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.EditUndo.Text = "&Rückgängig";
            this.EditUndo.ToolTipText = "Rückgängig";
            // 
            // EditRedo
            // 
            this.EditRedo.CategoryName = "Edit";
            this.EditRedo.Image = ((System.Drawing.Image)(resources.GetObject("EditRedo.Image")));
            this.EditRedo.Key = "EditRedo";
            this.EditRedo.Name = "EditRedo";
            this.EditRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.EditRedo.Text = "&Wiederholen";
            this.EditRedo.ToolTipText = "Wiederholen";
            // 
            // EditCut
            // 
            this.EditCut.CategoryName = "Edit";
            this.EditCut.Key = "EditCut";
            this.EditCut.Name = "EditCut";
            this.EditCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.EditCut.Text = "Ausschnei&den";
            this.EditCut.ToolTipText = "Ausschneiden";
            // 
            // EditCopy
            // 
            this.EditCopy.CategoryName = "Edit";
            this.EditCopy.Key = "EditCopy";
            this.EditCopy.Name = "EditCopy";
            this.EditCopy.Text = "&Kopieren";
            this.EditCopy.ToolTipText = "Kopieren";
            // 
            // EditPaste
            // 
            this.EditPaste.CategoryName = "Edit";
            this.EditPaste.Key = "EditPaste";
            this.EditPaste.Name = "EditPaste";
            this.EditPaste.Text = "E&infügen";
            this.EditPaste.ToolTipText = "Einfügen";
            // 
            // EditPeriods
            // 
            this.EditPeriods.CategoryName = "Edit";
            this.EditPeriods.Key = "EditPeriods";
            this.EditPeriods.Name = "EditPeriods";
            this.EditPeriods.Text = "Betrachtungszeitraum...";
            this.EditPeriods.ToolTipText = "Betrachtungszeitraum...";
            // 
            // EditLayers
            // 
            this.EditLayers.CategoryName = "Edit";
            this.EditLayers.Key = "EditLayers";
            this.EditLayers.Name = "EditLayers";
            this.EditLayers.Text = "Bilanzgrößen...";
            this.EditLayers.ToolTipText = "Bilanzgrößen...";
            // 
            // PlantConfigWizard
            // 
            this.PlantConfigWizard.CategoryName = "Edit";
            this.PlantConfigWizard.Key = "PlantConfigWizard";
            this.PlantConfigWizard.Name = "PlantConfigWizard";
            this.PlantConfigWizard.Text = "Parametersetup...";
            this.PlantConfigWizard.ToolTipText = "Parametersetup...";
            // 
            // UiParamSetup
            // 
            this.UiParamSetup.CategoryName = "Edit";
            this.UiParamSetup.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.UiParamSetup.Key = "UiParamSetup";
            this.UiParamSetup.Name = "UiParamSetup";
            this.UiParamSetup.Text = "Parameterzuordnung...";
            this.UiParamSetup.ToolTipText = "Parameterzuordnung...";
            // 
            // EditUserInput
            // 
            this.EditUserInput.CategoryName = "Edit";
            this.EditUserInput.ImageIndex = 11;
            this.EditUserInput.Key = "EditUserInput";
            this.EditUserInput.Name = "EditUserInput";
            this.EditUserInput.Text = "Betriebsdaten...";
            this.EditUserInput.ToolTipText = "Das Formular mit den Betriebsdaten öffnen...";
            // 
            // EditParamDefinition
            // 
            this.EditParamDefinition.CategoryName = "Edit";
            this.EditParamDefinition.Key = "EditParamDefinition";
            this.EditParamDefinition.Name = "EditParamDefinition";
            this.EditParamDefinition.Text = "Parameterdefinitionen bearbeiten...";
            this.EditParamDefinition.ToolTipText = "Parameterdefinitionen bearbeiten...";
            // 
            // EditSludgeReport
            // 
            this.EditSludgeReport.CategoryName = "Edit";
            this.EditSludgeReport.ImageIndex = 31;
            this.EditSludgeReport.Key = "EditSludgeReport";
            this.EditSludgeReport.Name = "EditSludgeReport";
            this.EditSludgeReport.Text = "Klärschlammgutachten...";
            this.EditSludgeReport.ToolTipText = "Klärschlammgutachten...";
            // 
            // View
            // 
            this.View.CategoryName = "View";
            this.View.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.ViewSymbolPanel1,
            this.ViewPropertyPanel1,
            this.ViewTracePanel1,
            this.Separator3,
            this.ViewStatusBar1,
            this.ViewToolbars1,
            this.Separator4,
            this.ViewResetUI1,
            this.Separator9,
            this.ShowBalanceView2,
            this.ShowFiguresView2,
            this.ShowChartView1,
            this.Separator18,
            this.ViewSimpleMode1});
            this.View.Key = "View";
            this.View.Name = "View";
            this.View.Text = "&Ansicht";
            // 
            // ViewSymbolPanel1
            // 
            this.ViewSymbolPanel1.Key = "ViewSymbolPanel";
            this.ViewSymbolPanel1.Name = "ViewSymbolPanel1";
            // 
            // ViewPropertyPanel1
            // 
            this.ViewPropertyPanel1.Key = "ViewPropertyPanel";
            this.ViewPropertyPanel1.Name = "ViewPropertyPanel1";
            // 
            // ViewTracePanel1
            // 
            this.ViewTracePanel1.Key = "ViewTracePanel";
            this.ViewTracePanel1.Name = "ViewTracePanel1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // ViewStatusBar1
            // 
            this.ViewStatusBar1.Key = "ViewStatusBar";
            this.ViewStatusBar1.Name = "ViewStatusBar1";
            // 
            // ViewToolbars1
            // 
            this.ViewToolbars1.Key = "ViewToolBars";
            this.ViewToolbars1.Name = "ViewToolbars1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // ViewResetUI1
            // 
            this.ViewResetUI1.Key = "ViewResetUI";
            this.ViewResetUI1.Name = "ViewResetUI1";
            // 
            // Separator9
            // 
            this.Separator9.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator9.Key = "Separator";
            this.Separator9.Name = "Separator9";
            // 
            // ShowBalanceView2
            // 
            this.ShowBalanceView2.Key = "ShowBalanceView";
            this.ShowBalanceView2.Name = "ShowBalanceView2";
            // 
            // ShowFiguresView2
            // 
            this.ShowFiguresView2.Key = "ShowFiguresView";
            this.ShowFiguresView2.Name = "ShowFiguresView2";
            // 
            // ShowChartView1
            // 
            this.ShowChartView1.Key = "ShowChartView";
            this.ShowChartView1.Name = "ShowChartView1";
            // 
            // Separator18
            // 
            this.Separator18.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator18.Key = "Separator";
            this.Separator18.Name = "Separator18";
            // 
            // ViewSimpleMode1
            // 
            this.ViewSimpleMode1.Key = "ViewSimpleMode";
            this.ViewSimpleMode1.Name = "ViewSimpleMode1";
            // 
            // ViewSymbolPanel
            // 
            this.ViewSymbolPanel.CategoryName = "View";
            this.ViewSymbolPanel.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.ViewSymbolPanel.ImageIndex = 0;
            this.ViewSymbolPanel.Key = "ViewSymbolPanel";
            this.ViewSymbolPanel.Name = "ViewSymbolPanel";
            this.ViewSymbolPanel.Text = "&Anlagensymbole";
            this.ViewSymbolPanel.ToolTipText = "&Anlagensymbole";
            // 
            // ViewPropertyPanel
            // 
            this.ViewPropertyPanel.CategoryName = "View";
            this.ViewPropertyPanel.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.ViewPropertyPanel.ImageIndex = 1;
            this.ViewPropertyPanel.Key = "ViewPropertyPanel";
            this.ViewPropertyPanel.Name = "ViewPropertyPanel";
            this.ViewPropertyPanel.Text = "&Eigenschaften";
            this.ViewPropertyPanel.ToolTipText = "Eigenschaften";
            // 
            // ViewTracePanel
            // 
            this.ViewTracePanel.CategoryName = "View";
            this.ViewTracePanel.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.ViewTracePanel.ImageIndex = 2;
            this.ViewTracePanel.Key = "ViewTracePanel";
            this.ViewTracePanel.Name = "ViewTracePanel";
            this.ViewTracePanel.Text = "System&meldungen";
            this.ViewTracePanel.ToolTipText = "Systemmeldungen";
            // 
            // ViewStatusBar
            // 
            this.ViewStatusBar.CategoryName = "View";
            this.ViewStatusBar.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.ViewStatusBar.Key = "ViewStatusBar";
            this.ViewStatusBar.Name = "ViewStatusBar";
            this.ViewStatusBar.Text = "Status&leiste";
            this.ViewStatusBar.ToolTipText = "Statusleiste";
            // 
            // ViewToolBars
            // 
            this.ViewToolBars.CategoryName = "View";
            this.ViewToolBars.Key = "ViewToolBars";
            this.ViewToolBars.Name = "ViewToolBars";
            this.ViewToolBars.Text = "Symbolleisten";
            this.ViewToolBars.ToolTipText = "Symbolleisten";
            // 
            // ViewResetUI
            // 
            this.ViewResetUI.CategoryName = "View";
            this.ViewResetUI.Key = "ViewResetUI";
            this.ViewResetUI.Name = "ViewResetUI";
            this.ViewResetUI.Text = "Standardansicht &wiederherstellen";
            this.ViewResetUI.ToolTipText = "Standardansicht &wiederherstellen";
            // 
            // ViewSimpleMode
            // 
            this.ViewSimpleMode.CategoryName = "View";
            this.ViewSimpleMode.ImageIndex = 30;
            this.ViewSimpleMode.Key = "ViewSimpleMode";
            this.ViewSimpleMode.Name = "ViewSimpleMode";
            this.ViewSimpleMode.Shortcut = System.Windows.Forms.Shortcut.F12;
            this.ViewSimpleMode.Text = "Einfacher Modus";
            // 
            // ShowFiguresView
            // 
            this.ShowFiguresView.CategoryName = "View";
            this.ShowFiguresView.ImageIndex = 14;
            this.ShowFiguresView.Key = "ShowFiguresView";
            this.ShowFiguresView.Name = "ShowFiguresView";
            this.ShowFiguresView.Text = "Systemvariablen anzeigen";
            this.ShowFiguresView.ToolTipText = "Die Ansicht mit den Systemvariablen anzeigen";
            // 
            // ShowBalanceView
            // 
            this.ShowBalanceView.CategoryName = "View";
            this.ShowBalanceView.Image = ((System.Drawing.Image)(resources.GetObject("ShowBalanceView.Image")));
            this.ShowBalanceView.Key = "ShowBalanceView";
            this.ShowBalanceView.Name = "ShowBalanceView";
            this.ShowBalanceView.Text = "Gesamtbilanz anzeigen";
            this.ShowBalanceView.ToolTipText = "Die Ansicht mit der Gesamtbilanz anzeigen";
            // 
            // ShowEnergyView
            // 
            this.ShowEnergyView.Image = ((System.Drawing.Image)(resources.GetObject("ShowEnergyView.Image")));
            this.ShowEnergyView.Key = "ShowEnergyView";
            this.ShowEnergyView.Name = "ShowEnergyView";
            this.ShowEnergyView.Text = "Energieschema anzeigen";
            this.ShowEnergyView.ToolTipText = "Die Ansicht mit dem Energieschema anzeigen";
            // 
            // ShowChartView
            // 
            this.ShowChartView.CategoryName = "View";
            this.ShowChartView.Image = ((System.Drawing.Image)(resources.GetObject("ShowChartView.Image")));
            this.ShowChartView.Key = "ShowChartView";
            this.ShowChartView.Name = "ShowChartView";
            this.ShowChartView.Text = "Diagramme anzeigen";
            this.ShowChartView.ToolTipText = "Die Ansicht mit den Diagrammen anzeigen";
            // 
            // Extras
            // 
            this.Extras.CategoryName = "Extras";
            this.Extras.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.ExtrasOptions1,
            this.Admin1});
            this.Extras.Key = "Extras";
            this.Extras.Name = "Extras";
            this.Extras.Text = "&Extras";
            // 
            // ExtrasOptions1
            // 
            this.ExtrasOptions1.Key = "ExtrasOptions";
            this.ExtrasOptions1.Name = "ExtrasOptions1";
            // 
            // Admin1
            // 
            this.Admin1.Key = "Admin";
            this.Admin1.Name = "Admin1";
            // 
            // ExtrasOptions
            // 
            this.ExtrasOptions.CategoryName = "Extras";
            this.ExtrasOptions.Key = "ExtrasOptions";
            this.ExtrasOptions.Name = "ExtrasOptions";
            this.ExtrasOptions.Text = "&Optionen...";
            this.ExtrasOptions.ToolTipText = "Optionen...";
            // 
            // Help
            // 
            this.Help.CategoryName = "Help";
            this.Help.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.HelpContext1,
            this.HelpIndex1,
            this.HelpSupport1,
            this.HelpInfo1});
            this.Help.Key = "Help";
            this.Help.Name = "Help";
            this.Help.Text = "&Hilfe";
            // 
            // HelpContext1
            // 
            this.HelpContext1.Key = "HelpContext";
            this.HelpContext1.Name = "HelpContext1";
            // 
            // HelpIndex1
            // 
            this.HelpIndex1.Key = "HelpIndex";
            this.HelpIndex1.Name = "HelpIndex1";
            // 
            // HelpSupport1
            // 
            this.HelpSupport1.Key = "HelpSupport";
            this.HelpSupport1.Name = "HelpSupport1";
            // 
            // HelpInfo1
            // 
            this.HelpInfo1.Key = "HelpInfo";
            this.HelpInfo1.Name = "HelpInfo1";
            // 
            // HelpContext
            // 
            this.HelpContext.CategoryName = "Help";
            this.HelpContext.Key = "HelpContext";
            this.HelpContext.Name = "HelpContext";
            this.HelpContext.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.HelpContext.Text = "melleRen Hilfe";
            this.HelpContext.ToolTipText = "melleRen Hilfe";
            // 
            // HelpIndex
            // 
            this.HelpIndex.CategoryName = "Help";
            this.HelpIndex.Key = "HelpIndex";
            this.HelpIndex.Name = "HelpIndex";
            this.HelpIndex.Text = "melleRen Handbücher...";
            this.HelpIndex.ToolTipText = "Ordner mit melleRen Handbüchern anzeigen...";
            // 
            // HelpInfo
            // 
            this.HelpInfo.CategoryName = "Help";
            this.HelpInfo.Key = "HelpInfo";
            this.HelpInfo.Name = "HelpInfo";
            this.HelpInfo.Text = "Inf&o...";
            this.HelpInfo.ToolTipText = "Info...";
            // 
            // HelpSupport
            // 
            this.HelpSupport.CategoryName = "Help";
            this.HelpSupport.ImageIndex = 28;
            this.HelpSupport.Key = "HelpSupport";
            this.HelpSupport.Name = "HelpSupport";
            this.HelpSupport.Text = "Fernwartung starten...";
            // 
            // TracePanelClear
            // 
            this.TracePanelClear.Key = "TracePanelClear";
            this.TracePanelClear.Name = "TracePanelClear";
            this.TracePanelClear.Text = "Ausgaben &löschen";
            this.TracePanelClear.ToolTipText = "Ausgaben löschen";
            // 
            // TraceLevel
            // 
            this.TraceLevel.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.TraceLevelError1,
            this.TraveLevelWarning1,
            this.TraceLevelInfo1,
            this.TraceLevelVerbose1,
            this.TraceLevelOff1});
            this.TraceLevel.Key = "TraceLevel";
            this.TraceLevel.Name = "TraceLevel";
            this.TraceLevel.Text = "Protokollierungstufe";
            // 
            // TraceLevelError1
            // 
            this.TraceLevelError1.Key = "TraceLevelError";
            this.TraceLevelError1.Name = "TraceLevelError1";
            // 
            // TraveLevelWarning1
            // 
            this.TraveLevelWarning1.Key = "TraceLevelWarning";
            this.TraveLevelWarning1.Name = "TraveLevelWarning1";
            // 
            // TraceLevelInfo1
            // 
            this.TraceLevelInfo1.Key = "TraceLevelInfo";
            this.TraceLevelInfo1.Name = "TraceLevelInfo1";
            // 
            // TraceLevelVerbose1
            // 
            this.TraceLevelVerbose1.Key = "TraceLevelVerbose";
            this.TraceLevelVerbose1.Name = "TraceLevelVerbose1";
            // 
            // TraceLevelOff1
            // 
            this.TraceLevelOff1.Key = "TraceLevelOff";
            this.TraceLevelOff1.Name = "TraceLevelOff1";
            // 
            // TraceLevelError
            // 
            this.TraceLevelError.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.TraceLevelError.Key = "TraceLevelError";
            this.TraceLevelError.Name = "TraceLevelError";
            this.TraceLevelError.Text = "Fehler";
            this.TraceLevelError.ToolTipText = "Fehler";
            // 
            // TraceLevelWarning
            // 
            this.TraceLevelWarning.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.TraceLevelWarning.Key = "TraceLevelWarning";
            this.TraceLevelWarning.Name = "TraceLevelWarning";
            this.TraceLevelWarning.Text = "Warnungen";
            this.TraceLevelWarning.ToolTipText = "Warnungen";
            // 
            // TraceLevelInfo
            // 
            this.TraceLevelInfo.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.TraceLevelInfo.Key = "TraceLevelInfo";
            this.TraceLevelInfo.Name = "TraceLevelInfo";
            this.TraceLevelInfo.Text = "Informationen";
            this.TraceLevelInfo.ToolTipText = "Informationen";
            // 
            // TraceLevelVerbose
            // 
            this.TraceLevelVerbose.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.TraceLevelVerbose.Key = "TraceLevelVerbose";
            this.TraceLevelVerbose.Name = "TraceLevelVerbose";
            this.TraceLevelVerbose.Text = "Detailliert";
            this.TraceLevelVerbose.ToolTipText = "Detailliert";
            // 
            // TraceLevelOff
            // 
            this.TraceLevelOff.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.TraceLevelOff.Key = "TraceLevelOff";
            this.TraceLevelOff.Name = "TraceLevelOff";
            this.TraceLevelOff.Text = "Aus";
            this.TraceLevelOff.ToolTipText = "Aus";
            // 
            // Layer
            // 
            this.Layer.CategoryName = "Data";
            this.Layer.CommandType = Janus.Windows.UI.CommandBars.CommandType.ComboBoxCommand;
            this.Layer.ControlWidth = 150;
            this.Layer.IsEditableControl = Janus.Windows.UI.InheritableBoolean.False;
            this.Layer.Key = "Layer";
            this.Layer.Name = "Layer";
            this.Layer.Text = "Bilanzgröße";
            this.Layer.ToolTipText = "Bilanzgröße";
            // 
            // Period
            // 
            this.Period.CategoryName = "Data";
            this.Period.CommandType = Janus.Windows.UI.CommandBars.CommandType.ComboBoxCommand;
            this.Period.ControlWidth = 150;
            this.Period.IsEditableControl = Janus.Windows.UI.InheritableBoolean.False;
            this.Period.Key = "Period";
            this.Period.Name = "Period";
            this.Period.Text = "Betrachtungszeitraum";
            this.Period.ToolTipText = "Betrachtungszeitraum";
            // 
            // CalculateFigures
            // 
            this.CalculateFigures.CategoryName = "Data";
            this.CalculateFigures.ImageIndex = 10;
            this.CalculateFigures.Key = "CalculateFigures";
            this.CalculateFigures.Name = "CalculateFigures";
            this.CalculateFigures.Text = "Aktuellen Betrachtungszeitraum berechnen ";
            this.CalculateFigures.ToolTipText = "Die Systemvariablen im aktuellen Betrachtungszeitraum neu berechnen ";
            // 
            // CalculateAllFigures
            // 
            this.CalculateAllFigures.CategoryName = "Data";
            this.CalculateAllFigures.ImageIndex = 29;
            this.CalculateAllFigures.Key = "CalculateAllFigures";
            this.CalculateAllFigures.Name = "CalculateAllFigures";
            this.CalculateAllFigures.Text = "Alle Betrachtungszeiträume berechnen  ";
            this.CalculateAllFigures.ToolTipText = "Die Systemvariablen in allen Betrachtungszeiträumen neu berechnen ";
            // 
            // ExcelExport
            // 
            this.ExcelExport.CategoryName = "Data";
            this.ExcelExport.ImageIndex = 24;
            this.ExcelExport.Key = "ExcelExport";
            this.ExcelExport.Name = "ExcelExport";
            this.ExcelExport.Text = "Als Excel Datei exportieren";
            this.ExcelExport.ToolTipText = "Als Excel Datei exportieren";
            // 
            // ShowSourceCode
            // 
            this.ShowSourceCode.CategoryName = "Data";
            this.ShowSourceCode.ImageIndex = 13;
            this.ShowSourceCode.Key = "ShowSourceCode";
            this.ShowSourceCode.Name = "ShowSourceCode";
            this.ShowSourceCode.Text = "Quellcode anzeigen...";
            this.ShowSourceCode.ToolTipText = "Generierten Quelltext anzeigen...";
            // 
            // DiagramTooltips
            // 
            this.DiagramTooltips.CategoryName = "Diagram";
            this.DiagramTooltips.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramTooltips.ImageIndex = 6;
            this.DiagramTooltips.Key = "DiagramTooltips";
            this.DiagramTooltips.Name = "DiagramTooltips";
            this.DiagramTooltips.Text = "Kurzinfo anzeigen";
            this.DiagramTooltips.ToolTipText = "Kurzinfo anzeigen";
            // 
            // DiagramDelete
            // 
            this.DiagramDelete.CategoryName = "Diagram";
            this.DiagramDelete.ImageIndex = 8;
            this.DiagramDelete.Key = "DiagramDelete";
            this.DiagramDelete.Name = "DiagramDelete";
            this.DiagramDelete.Text = "Entfernen";
            this.DiagramDelete.ToolTipText = "Ausgewählte Objekte aus dem Diagramm entfernen";
            // 
            // DiagramUpdate
            // 
            this.DiagramUpdate.CategoryName = "Diagram";
            this.DiagramUpdate.ImageIndex = 9;
            this.DiagramUpdate.Key = "DiagramUpdate";
            this.DiagramUpdate.Name = "DiagramUpdate";
            this.DiagramUpdate.Text = "Anzeige aktualisieren...";
            this.DiagramUpdate.ToolTipText = "Anzeige aktualisieren...";
            // 
            // DiagramGridShow
            // 
            this.DiagramGridShow.CategoryName = "Diagram";
            this.DiagramGridShow.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramGridShow.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramGridShow.ImageIndex = 15;
            this.DiagramGridShow.Key = "DiagramGridShow";
            this.DiagramGridShow.Name = "DiagramGridShow";
            this.DiagramGridShow.Text = "Raster anzeigen";
            this.DiagramGridShow.ToolTipText = "Raster anzeigen";
            // 
            // DiagramGridSnap
            // 
            this.DiagramGridSnap.CategoryName = "Diagram";
            this.DiagramGridSnap.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramGridSnap.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramGridSnap.ImageIndex = 16;
            this.DiagramGridSnap.Key = "DiagramGridSnap";
            this.DiagramGridSnap.Name = "DiagramGridSnap";
            this.DiagramGridSnap.Text = "Rasterschrittweite";
            this.DiagramGridSnap.ToolTipText = "Rasterschrittweite";
            // 
            // DiagramAnchorShow
            // 
            this.DiagramAnchorShow.CategoryName = "Diagram";
            this.DiagramAnchorShow.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramAnchorShow.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramAnchorShow.ImageIndex = 17;
            this.DiagramAnchorShow.Key = "DiagramAnchorShow";
            this.DiagramAnchorShow.Name = "DiagramAnchorShow";
            this.DiagramAnchorShow.Text = "Ankerpunkte anzeigen";
            this.DiagramAnchorShow.ToolTipText = "Ankerpunkte anzeigen";
            // 
            // DiagramShowSankey
            // 
            this.DiagramShowSankey.CategoryName = "Diagram";
            this.DiagramShowSankey.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramShowSankey.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramShowSankey.Image = ((System.Drawing.Image)(resources.GetObject("DiagramShowSankey.Image")));
            this.DiagramShowSankey.Key = "DiagramShowSankey";
            this.DiagramShowSankey.Name = "DiagramShowSankey";
            this.DiagramShowSankey.Text = "Sankey Darstellung";
            this.DiagramShowSankey.ToolTipText = "Sankey Darstellung";
            // 
            // DiagramZoomIn
            // 
            this.DiagramZoomIn.CategoryName = "Diagram";
            this.DiagramZoomIn.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("DiagramZoomIn.Image")));
            this.DiagramZoomIn.Key = "DiagramZoomIn";
            this.DiagramZoomIn.Name = "DiagramZoomIn";
            this.DiagramZoomIn.Text = "Heranzoomen";
            this.DiagramZoomIn.ToolTipText = "Heranzoomen";
            // 
            // DiagramZoomOut
            // 
            this.DiagramZoomOut.CategoryName = "Diagram";
            this.DiagramZoomOut.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("DiagramZoomOut.Image")));
            this.DiagramZoomOut.Key = "DiagramZoomOut";
            this.DiagramZoomOut.Name = "DiagramZoomOut";
            this.DiagramZoomOut.Text = "Herauszoomen";
            this.DiagramZoomOut.ToolTipText = "Herauszoomen";
            // 
            // DiagramZoomFactor
            // 
            this.DiagramZoomFactor.CategoryName = "Diagram";
            this.DiagramZoomFactor.CommandType = Janus.Windows.UI.CommandBars.CommandType.ComboBoxCommand;
            this.DiagramZoomFactor.ControlWidth = 60;
            this.DiagramZoomFactor.IsEditableControl = Janus.Windows.UI.InheritableBoolean.True;
            this.DiagramZoomFactor.Key = "DiagramZoomFactor";
            this.DiagramZoomFactor.Name = "DiagramZoomFactor";
            this.DiagramZoomFactor.Text = "Zoom";
            this.DiagramZoomFactor.ToolTipText = "Zoom";
            // 
            // DebugShowMemory
            // 
            this.DebugShowMemory.CategoryName = "Debug";
            this.DebugShowMemory.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DebugShowMemory.ImageIndex = 21;
            this.DebugShowMemory.Key = "DebugShowMemory";
            this.DebugShowMemory.Name = "DebugShowMemory";
            this.DebugShowMemory.Text = "Verwendeten Speicher anzeigen";
            this.DebugShowMemory.ToolTipText = "Verwendeten Speicher anzeigen";
            // 
            // DiagramPointer
            // 
            this.DiagramPointer.CategoryName = "Diagram";
            this.DiagramPointer.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramPointer.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramPointer.Image = ((System.Drawing.Image)(resources.GetObject("DiagramPointer.Image")));
            this.DiagramPointer.Key = "DiagramPointer";
            this.DiagramPointer.Name = "DiagramPointer";
            this.DiagramPointer.Text = "Auswählen";
            this.DiagramPointer.ToolTipText = "Auswählen";
            // 
            // DiagramFlow
            // 
            this.DiagramFlow.CategoryName = "Diagram";
            this.DiagramFlow.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramFlow.CommandType = Janus.Windows.UI.CommandBars.CommandType.ToggleButton;
            this.DiagramFlow.Image = ((System.Drawing.Image)(resources.GetObject("DiagramFlow.Image")));
            this.DiagramFlow.Key = "DiagramFlow";
            this.DiagramFlow.Name = "DiagramFlow";
            this.DiagramFlow.Text = "Verbindung zeichnen";
            this.DiagramFlow.ToolTipText = "Verbindung zeichnen";
            // 
            // DiagramCleanup
            // 
            this.DiagramCleanup.CategoryName = "Diagram";
            this.DiagramCleanup.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Image;
            this.DiagramCleanup.ImageIndex = 26;
            this.DiagramCleanup.Key = "DiagramCleanup";
            this.DiagramCleanup.Name = "DiagramCleanup";
            this.DiagramCleanup.Text = "Digramme bzw. Anlagendokument bereinigen...";
            this.DiagramCleanup.ToolTipText = "Digramme bzw. Anlagendokument bereinigen...";
            // 
            // BuildReports
            // 
            this.BuildReports.CategoryName = "Edit";
            this.BuildReports.Image = ((System.Drawing.Image)(resources.GetObject("BuildReports.Image")));
            this.BuildReports.Key = "BuildReports";
            this.BuildReports.Name = "BuildReports";
            this.BuildReports.Text = "Berichte erstellen...";
            this.BuildReports.ToolTipText = "Öffnet den Dialog für die Erstellung von Berichten";
            // 
            // Admin
            // 
            this.Admin.CategoryName = "Admin";
            this.Admin.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.AdminImportDef1,
            this.AdminExportDef1,
            this.AdminReportDef1,
            this.AdminCalcSchema1,
            this.AdmizenlaRen1,
            this.Separator16,
            this.AdminBackupPlant1,
            this.AdminPlantRestore1,
            this.AdminPlantDocs1,
            this.LeExportDatabase1,
            this.Separator15,
            this.AdminUser1,
            this.AdminDatabase1});
            this.Admin.Key = "Admin";
            this.Admin.Name = "Admin";
            this.Admin.Text = "&Verwaltung";
            // 
            // AdminImportDef1
            // 
            this.AdminImportDef1.Key = "AdminImportDef";
            this.AdminImportDef1.Name = "AdminImportDef1";
            // 
            // AdminExportDef1
            // 
            this.AdminExportDef1.Key = "AdminExportDef";
            this.AdminExportDef1.Name = "AdminExportDef1";
            // 
            // AdminReportDef1
            // 
            this.AdminReportDef1.Key = "AdminReportDef";
            this.AdminReportDef1.Name = "AdminReportDef1";
            // 
            // AdminCalcSchema1
            // 
            this.AdminCalcSchema1.Key = "AdminCalcSchema";
            this.AdminCalcSchema1.Name = "AdminCalcSchema1";
            // 
            // AdmizenlaRen1
            // 
            this.AdmizenlaRen1.Key = "AdmizenlaRen";
            this.AdmizenlaRen1.Name = "AdmizenlaRen1";
            // 
            // Separator16
            // 
            this.Separator16.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator16.Key = "Separator";
            this.Separator16.Name = "Separator16";
            // 
            // AdminBackupPlant1
            // 
            this.AdminBackupPlant1.Key = "AdminBackupPlant";
            this.AdminBackupPlant1.Name = "AdminBackupPlant1";
            // 
            // AdminPlantRestore1
            // 
            this.AdminPlantRestore1.Key = "AdminRestorePlant";
            this.AdminPlantRestore1.Name = "AdminPlantRestore1";
            // 
            // AdminPlantDocs1
            // 
            this.AdminPlantDocs1.Key = "AdminPlantDocs";
            this.AdminPlantDocs1.Name = "AdminPlantDocs1";
            // 
            // LeExportDatabase1
            // 
            this.LeExportDatabase1.Key = "LeExportDatabase";
            this.LeExportDatabase1.Name = "LeExportDatabase1";
            // 
            // Separator15
            // 
            this.Separator15.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator15.Key = "Separator";
            this.Separator15.Name = "Separator15";
            // 
            // AdminUser1
            // 
            this.AdminUser1.Key = "AdminUser";
            this.AdminUser1.Name = "AdminUser1";
            // 
            // AdminDatabase1
            // 
            this.AdminDatabase1.Key = "AdminDatabase";
            this.AdminDatabase1.Name = "AdminDatabase1";
            // 
            // AdminUser
            // 
            this.AdminUser.CategoryName = "Admin";
            this.AdminUser.Image = ((System.Drawing.Image)(resources.GetObject("AdminUser.Image")));
            this.AdminUser.Key = "AdminUser";
            this.AdminUser.Name = "AdminUser";
            this.AdminUser.Text = "Benutzer und Berechtigungen...";
            this.AdminUser.ToolTipText = "Benutzer und Berechtigungen...";
            // 
            // AdminPlantDocs
            // 
            this.AdminPlantDocs.CategoryName = "Admin";
            this.AdminPlantDocs.Image = ((System.Drawing.Image)(resources.GetObject("AdminPlantDocs.Image")));
            this.AdminPlantDocs.Key = "AdminPlantDocs";
            this.AdminPlantDocs.Name = "AdminPlantDocs";
            this.AdminPlantDocs.Text = "Anlagendokumente...";
            this.AdminPlantDocs.ToolTipText = "Anlagendokumente...";
            // 
            // AdminDatabase
            // 
            this.AdminDatabase.CategoryName = "Admin";
            this.AdminDatabase.Key = "AdminDatabase";
            this.AdminDatabase.Name = "AdminDatabase";
            this.AdminDatabase.Text = "Datenbankwartung...";
            this.AdminDatabase.ToolTipText = "Datenbankwartung...";
            // 
            // AdminImportDef
            // 
            this.AdminImportDef.CategoryName = "Admin";
            this.AdminImportDef.Key = "AdminImportDef";
            this.AdminImportDef.Name = "AdminImportDef";
            this.AdminImportDef.Text = "Importdefinitionen...";
            this.AdminImportDef.ToolTipText = "Importdefinitionen...";
            // 
            // AdminExportDef
            // 
            this.AdminExportDef.CategoryName = "Admin";
            this.AdminExportDef.Key = "AdminExportDef";
            this.AdminExportDef.Name = "AdminExportDef";
            this.AdminExportDef.Text = "Exportdefinitionen...";
            this.AdminExportDef.ToolTipText = "Exportdefinitionen...";
            // 
            // AdminReportDef
            // 
            this.AdminReportDef.CategoryName = "Admin";
            this.AdminReportDef.Key = "AdminReportDef";
            this.AdminReportDef.Name = "AdminReportDef";
            this.AdminReportDef.Text = "Berichte...";
            // 
            // AdminBackupPlant
            // 
            this.AdminBackupPlant.CategoryName = "Admin";
            this.AdminBackupPlant.Image = ((System.Drawing.Image)(resources.GetObject("AdminBackupPlant.Image")));
            this.AdminBackupPlant.Key = "AdminBackupPlant";
            this.AdminBackupPlant.Name = "AdminBackupPlant";
            this.AdminBackupPlant.Text = "Anlagensicherung erstellen...";
            // 
            // AdminRestorePlant
            // 
            this.AdminRestorePlant.CategoryName = "Admin";
            this.AdminRestorePlant.Image = ((System.Drawing.Image)(resources.GetObject("AdminRestorePlant.Image")));
            this.AdminRestorePlant.Key = "AdminRestorePlant";
            this.AdminRestorePlant.Name = "AdminRestorePlant";
            this.AdminRestorePlant.Text = "Anlagensicherung wiederherstellen...";
            // 
            // LinkStyle
            // 
            this.LinkStyle.CategoryName = "Diagram";
            this.LinkStyle.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
            this.LinkStyle.Key = "LinkStyle";
            this.LinkStyle.Name = "LinkStyle";
            this.LinkStyle.Text = "Art der Verbindung";
            // 
            // AdminCalcSchema
            // 
            this.AdminCalcSchema.CategoryName = "Admin";
            this.AdminCalcSchema.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.AdminCalcSchemaExport1,
            this.AdminCalcSchemaImport1});
            this.AdminCalcSchema.Key = "AdminCalcSchema";
            this.AdminCalcSchema.Name = "AdminCalcSchema";
            this.AdminCalcSchema.Text = "Rechenschema";
            // 
            // AdminCalcSchemaExport1
            // 
            this.AdminCalcSchemaExport1.Key = "AdminCalcSchemaExport";
            this.AdminCalcSchemaExport1.Name = "AdminCalcSchemaExport1";
            // 
            // AdminCalcSchemaImport1
            // 
            this.AdminCalcSchemaImport1.Key = "AdminCalcSchemaImport";
            this.AdminCalcSchemaImport1.Name = "AdminCalcSchemaImport1";
            // 
            // AdminCalcSchemaExport
            // 
            this.AdminCalcSchemaExport.CategoryName = "Admin";
            this.AdminCalcSchemaExport.Key = "AdminCalcSchemaExport";
            this.AdminCalcSchemaExport.Name = "AdminCalcSchemaExport";
            this.AdminCalcSchemaExport.Text = "Rechenschema exportieren...";
            // 
            // AdminCalcSchemaImport
            // 
            this.AdminCalcSchemaImport.CategoryName = "Admin";
            this.AdminCalcSchemaImport.Key = "AdminCalcSchemaImport";
            this.AdminCalcSchemaImport.Name = "AdminCalcSchemaImport";
            this.AdminCalcSchemaImport.Text = "Rechenschema importieren...";
            // 
            // AdmizenlaRen
            // 
            this.AdmizenlaRen.CategoryName = "Admin";
            this.AdmizenlaRen.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.AdmizenlaRenExport1,
            this.AdmizenlaRenImport1});
            this.AdmizenlaRen.Key = "AdmizenlaRen";
            this.AdmizenlaRen.Name = "AdmizenlaRen";
            this.AdmizenlaRen.Text = "Schemadiagramm";
            // 
            // AdmizenlaRenExport1
            // 
            this.AdmizenlaRenExport1.Key = "AdmizenlaRenExport";
            this.AdmizenlaRenExport1.Name = "AdmizenlaRenExport1";
            // 
            // AdmizenlaRenImport1
            // 
            this.AdmizenlaRenImport1.Key = "AdmizenlaRenImport";
            this.AdmizenlaRenImport1.Name = "AdmizenlaRenImport1";
            // 
            // AdmizenlaRenExport
            // 
            this.AdmizenlaRenExport.CategoryName = "Admin";
            this.AdmizenlaRenExport.Key = "AdmizenlaRenExport";
            this.AdmizenlaRenExport.Name = "AdmizenlaRenExport";
            this.AdmizenlaRenExport.Text = "Schemadiagramnm exportieren...";
            // 
            // AdmizenlaRenImport
            // 
            this.AdmizenlaRenImport.CategoryName = "Admin";
            this.AdmizenlaRenImport.Key = "AdmizenlaRenImport";
            this.AdmizenlaRenImport.Name = "AdmizenlaRenImport";
            this.AdmizenlaRenImport.Text = "Schemadiagramm importieren...";
            // 
            // ChartCopy
            // 
            this.ChartCopy.CategoryName = "Chart";
            this.ChartCopy.Key = "ChartCopy";
            this.ChartCopy.Name = "ChartCopy";
            this.ChartCopy.Text = "Kopieren (Strg+C)";
            // 
            // ChartExport
            // 
            this.ChartExport.CategoryName = "Chart";
            this.ChartExport.Key = "ChartExport";
            this.ChartExport.Name = "ChartExport";
            this.ChartExport.Text = "Exportieren...";
            // 
            // ChartPaste
            // 
            this.ChartPaste.CategoryName = "Chart";
            this.ChartPaste.Key = "ChartPaste";
            this.ChartPaste.Name = "ChartPaste";
            this.ChartPaste.Text = "Einfügen (Strg+V)";
            // 
            // ChartImport
            // 
            this.ChartImport.CategoryName = "Chart";
            this.ChartImport.Key = "ChartImport";
            this.ChartImport.Name = "ChartImport";
            this.ChartImport.Text = "Importieren...";
            // 
            // LeExportDatabase
            // 
            this.LeExportDatabase.CategoryName = "Extras";
            this.LeExportDatabase.Key = "LeExportDatabase";
            this.LeExportDatabase.Name = "LeExportDatabase";
            this.LeExportDatabase.Text = "Datenbankdatei erstellen (*.edf)...";
            // 
            // ctxTracePanel
            // 
            this.ctxTracePanel.CommandManager = this.uiCommandManager;
            this.ctxTracePanel.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.TracePanelClear1,
            this.TraceLevel1});
            this.ctxTracePanel.Key = "CtxTracePanel";
            // 
            // TracePanelClear1
            // 
            this.TracePanelClear1.Key = "TracePanelClear";
            this.TracePanelClear1.Name = "TracePanelClear1";
            // 
            // TraceLevel1
            // 
            this.TraceLevel1.Key = "TraceLevel";
            this.TraceLevel1.Name = "TraceLevel1";
            // 
            // ctxLinks
            // 
            this.ctxLinks.CommandManager = this.uiCommandManager;
            this.ctxLinks.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.LinkStyle1});
            this.ctxLinks.Key = "CtxLinks";
            // 
            // LinkStyle1
            // 
            this.LinkStyle1.Key = "LinkStyle";
            this.LinkStyle1.Name = "LinkStyle1";
            // 
            // ctxChartNode
            // 
            this.ctxChartNode.CommandManager = this.uiCommandManager;
            this.ctxChartNode.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.ChartExport1,
            this.ChartImport1,
            this.ChartCopy1,
            this.ChartPaste1});
            this.ctxChartNode.Key = "CtxChartNode";
            // 
            // ChartExport1
            // 
            this.ChartExport1.Key = "ChartExport";
            this.ChartExport1.Name = "ChartExport1";
            // 
            // ChartImport1
            // 
            this.ChartImport1.Key = "ChartImport";
            this.ChartImport1.Name = "ChartImport1";
            // 
            // ChartCopy1
            // 
            this.ChartCopy1.Key = "ChartCopy";
            this.ChartCopy1.Name = "ChartCopy1";
            // 
            // ChartPaste1
            // 
            this.ChartPaste1.Key = "ChartPaste";
            this.ChartPaste1.Name = "ChartPaste1";
            // 
            // smallImages
            // 
            this.smallImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImages.ImageStream")));
            this.smallImages.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImages.Images.SetKeyName(0, "symbols");
            this.smallImages.Images.SetKeyName(1, "properties");
            this.smallImages.Images.SetKeyName(2, "messages");
            this.smallImages.Images.SetKeyName(3, "fileopen");
            this.smallImages.Images.SetKeyName(4, "filenew");
            this.smallImages.Images.SetKeyName(5, "filesave");
            this.smallImages.Images.SetKeyName(6, "comment.png");
            this.smallImages.Images.SetKeyName(7, "delete.png");
            this.smallImages.Images.SetKeyName(8, "brick_delete.png");
            this.smallImages.Images.SetKeyName(9, "page_white_lightning.png");
            this.smallImages.Images.SetKeyName(10, "calculator.png");
            this.smallImages.Images.SetKeyName(11, "table_edit.png");
            this.smallImages.Images.SetKeyName(12, "loadfromdb");
            this.smallImages.Images.SetKeyName(13, "sourcecode");
            this.smallImages.Images.SetKeyName(14, "figureview");
            this.smallImages.Images.SetKeyName(15, "GridShow.bmp");
            this.smallImages.Images.SetKeyName(16, "GridSnap.png");
            this.smallImages.Images.SetKeyName(17, "AnchorShow.png");
            this.smallImages.Images.SetKeyName(18, "sankey.png");
            this.smallImages.Images.SetKeyName(19, "zoom_in.png");
            this.smallImages.Images.SetKeyName(20, "zoom_out.png");
            this.smallImages.Images.SetKeyName(21, "bug_link.png");
            this.smallImages.Images.SetKeyName(22, "PdfPage.png");
            this.smallImages.Images.SetKeyName(23, "Printer.png");
            this.smallImages.Images.SetKeyName(24, "ExcelExport");
            this.smallImages.Images.SetKeyName(25, "export");
            this.smallImages.Images.SetKeyName(26, "cleanup");
            this.smallImages.Images.SetKeyName(27, "autoexport");
            this.smallImages.Images.SetKeyName(28, "teamviewer");
            this.smallImages.Images.SetKeyName(29, "calculator_add.png");
            this.smallImages.Images.SetKeyName(30, "simplemode.png");
            this.smallImages.Images.SetKeyName(31, "sludgereport.png");
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCommandManager;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 566);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCommandManager;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.cmdBarMainMenu,
            this.cmdBarFile,
            this.cmdBarData,
            this.uiCommandBar1,
            this.cmdBarDebug});
            this.TopRebar1.CommandManager = this.uiCommandManager;
            this.TopRebar1.Controls.Add(this.cmdBarMainMenu);
            this.TopRebar1.Controls.Add(this.cmdBarFile);
            this.TopRebar1.Controls.Add(this.cmdBarData);
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            this.TopRebar1.Controls.Add(this.cmdBarDebug);
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(1084, 54);
            // 
            // tracePanel
            // 
            this.uiCommandManager.SetContextMenu(this.tracePanel, this.ctxTracePanel);
            this.tracePanel.ImageIndex = 2;
            this.tracePanel.InnerContainer = this.tracePanelContainer;
            this.tracePanel.Location = new System.Drawing.Point(3, 566);
            this.tracePanel.Name = "tracePanel";
            this.tracePanel.Size = new System.Drawing.Size(1078, 137);
            this.tracePanel.TabIndex = 4;
            this.tracePanel.Text = "Meldungen";
            // 
            // tracePanelContainer
            // 
            this.tracePanelContainer.Location = new System.Drawing.Point(1, 27);
            this.tracePanelContainer.Name = "tracePanelContainer";
            this.tracePanelContainer.Size = new System.Drawing.Size(1076, 109);
            this.tracePanelContainer.TabIndex = 0;
            // 
            // uiStatusBar
            // 
            this.uiStatusBar.Location = new System.Drawing.Point(0, 706);
            this.uiStatusBar.Name = "uiStatusBar";
            uiStatusBarPanel1.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel1.Key = "Progress";
            uiStatusBarPanel1.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.ProgressBar;
            uiStatusBarPanel1.ProgressBarValue = 0;
            uiStatusBarPanel1.Width = 150;
            uiStatusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            uiStatusBarPanel2.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel2.Key = "Status";
            uiStatusBarPanel2.ProgressBarValue = 0;
            uiStatusBarPanel2.Width = 899;
            uiStatusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            uiStatusBarPanel3.BorderColor = System.Drawing.Color.Empty;
            uiStatusBarPanel3.Key = "UserName";
            uiStatusBarPanel3.ProgressBarValue = 0;
            uiStatusBarPanel3.Width = 10;
            this.uiStatusBar.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            uiStatusBarPanel1,
            uiStatusBarPanel2,
            uiStatusBarPanel3});
            this.uiStatusBar.PanelsBorderColor = System.Drawing.SystemColors.ControlDark;
            this.uiStatusBar.Size = new System.Drawing.Size(1084, 23);
            this.uiStatusBar.TabIndex = 1;
            // 
            // uiPanelManager
            // 
            this.uiPanelManager.BackColorGradientAutoHideStrip = System.Drawing.Color.FromArgb(243, 243, 247);
            this.uiPanelManager.ContainerControl = this;
            this.uiPanelManager.ImageList = this.smallImages;
            this.uiPanelManager.PanelActivated += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager_PanelActivated);
            this.uiPanelManager.PanelDeactivate += new Janus.Windows.UI.Dock.PanelActionEventHandler(this.uiPanelManager_PanelDeactivate);
            this.tracePanel.Id = new System.Guid("e0016e26-0302-4b33-a912-20a892149502");
            this.uiPanelManager.Panels.Add(this.tracePanel);
            this.uiPanelGroup1.Id = new System.Guid("dc360968-09d1-4519-836d-dcb411ad01d7");
            this.symbolPanel.Id = new System.Guid("328a29e7-3c53-4333-9aa4-b974fbbd636a");
            this.uiPanelGroup1.Panels.Add(this.symbolPanel);
            this.propertyPanel.Id = new System.Guid("049427d4-81fc-4f87-88e1-8144657d0cef");
            this.uiPanelGroup1.Panels.Add(this.propertyPanel);
            this.uiPanelManager.Panels.Add(this.uiPanelGroup1);
            this.contentPanel.Id = new System.Guid("1f3cda38-272d-4d28-8d0d-73ca5712482f");
            this.uiPanelManager.Panels.Add(this.contentPanel);
            // 
            // Design Time Panel Info
            // 
            this.uiPanelManager.BeginPanelInfo();
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("e0016e26-0302-4b33-a912-20a892149502"), Janus.Windows.UI.Dock.PanelDockStyle.Bottom, new System.Drawing.Size(1078, 137), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("dc360968-09d1-4519-836d-dcb411ad01d7"), Janus.Windows.UI.Dock.PanelGroupStyle.HorizontalTiles, Janus.Windows.UI.Dock.PanelDockStyle.Right, false, new System.Drawing.Size(228, 509), true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("328a29e7-3c53-4333-9aa4-b974fbbd636a"), new System.Guid("dc360968-09d1-4519-836d-dcb411ad01d7"), 261, true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("049427d4-81fc-4f87-88e1-8144657d0cef"), new System.Guid("dc360968-09d1-4519-836d-dcb411ad01d7"), 261, true);
            this.uiPanelManager.AddDockPanelInfo(new System.Guid("1f3cda38-272d-4d28-8d0d-73ca5712482f"), Janus.Windows.UI.Dock.PanelDockStyle.Fill, new System.Drawing.Size(850, 509), true);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("e0016e26-0302-4b33-a912-20a892149502"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("049427d4-81fc-4f87-88e1-8144657d0cef"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("1f3cda38-272d-4d28-8d0d-73ca5712482f"), new System.Drawing.Point(-1, -1), new System.Drawing.Size(-1, -1), false);
            this.uiPanelManager.AddFloatingPanelInfo(new System.Guid("328a29e7-3c53-4333-9aa4-b974fbbd636a"), new System.Drawing.Point(589, 263), new System.Drawing.Size(200, 200), false);
            this.uiPanelManager.EndPanelInfo();
            // 
            // uiPanelGroup1
            // 
            this.uiPanelGroup1.Location = new System.Drawing.Point(853, 57);
            this.uiPanelGroup1.Name = "uiPanelGroup1";
            this.uiPanelGroup1.Size = new System.Drawing.Size(228, 509);
            this.uiPanelGroup1.TabIndex = 5;
            // 
            // symbolPanel
            // 
            this.symbolPanel.FloatingLocation = new System.Drawing.Point(589, 263);
            this.symbolPanel.ImageIndex = 0;
            this.symbolPanel.InnerContainer = this.symbolPanelContainer;
            this.symbolPanel.Location = new System.Drawing.Point(4, 0);
            this.symbolPanel.Name = "symbolPanel";
            this.symbolPanel.Size = new System.Drawing.Size(224, 253);
            this.symbolPanel.TabIndex = 4;
            this.symbolPanel.Text = "Anlagensymbole";
            // 
            // symbolPanelContainer
            // 
            this.symbolPanelContainer.Location = new System.Drawing.Point(1, 23);
            this.symbolPanelContainer.Name = "symbolPanelContainer";
            this.symbolPanelContainer.Size = new System.Drawing.Size(222, 229);
            this.symbolPanelContainer.TabIndex = 0;
            // 
            // propertyPanel
            // 
            this.propertyPanel.ImageIndex = 1;
            this.propertyPanel.InnerContainer = this.propertyPanelContainer;
            this.propertyPanel.Location = new System.Drawing.Point(4, 257);
            this.propertyPanel.Name = "propertyPanel";
            this.propertyPanel.Size = new System.Drawing.Size(224, 252);
            this.propertyPanel.TabIndex = 4;
            this.propertyPanel.Text = "Eigenschaften";
            // 
            // propertyPanelContainer
            // 
            this.propertyPanelContainer.Location = new System.Drawing.Point(1, 23);
            this.propertyPanelContainer.Name = "propertyPanelContainer";
            this.propertyPanelContainer.Size = new System.Drawing.Size(222, 228);
            this.propertyPanelContainer.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.AllowPanelDrag = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.AllowPanelDrop = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.AutoHideButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.BorderPanel = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.CaptionDoubleClickAction = Janus.Windows.UI.Dock.CaptionDoubleClickAction.None;
            this.contentPanel.CaptionVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.CloseButtonVisible = Janus.Windows.UI.InheritableBoolean.False;
            this.contentPanel.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.Window;
            this.contentPanel.InnerContainer = this.contentPanelContainer;
            this.contentPanel.Location = new System.Drawing.Point(3, 57);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(850, 509);
            this.contentPanel.TabIndex = 4;
            this.contentPanel.Text = "Content";
            // 
            // contentPanelContainer
            // 
            this.contentPanelContainer.Location = new System.Drawing.Point(0, 0);
            this.contentPanelContainer.Name = "contentPanelContainer";
            this.contentPanelContainer.Size = new System.Drawing.Size(850, 509);
            this.contentPanelContainer.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1084, 729);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.uiPanelGroup1);
            this.Controls.Add(this.tracePanel);
            this.Controls.Add(this.uiStatusBar);
            this.Controls.Add(this.TopRebar1);
            this.Name = "MainForm";
            this.Text = "melleRen - elektronisches Datenerfassungs-, Analyse- und Bilanzierungstool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarMainMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmdBarDebug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxTracePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxLinks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctxChartNode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tracePanel)).EndInit();
            this.tracePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiPanelGroup1)).EndInit();
            this.uiPanelGroup1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.symbolPanel)).EndInit();
            this.symbolPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyPanel)).EndInit();
            this.propertyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contentPanel)).EndInit();
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The order of steps matters here. app must be set before anything below uses it. The
        /// default layouts must be captured before the saved ones overwrite the built-in state. The
        /// panels must exist before the title and event handlers depend on them.
        /// </summary>
        public MainForm(bool debug)
		{
            app = MellerenApplication.Current;
			// Must run before the layout snapshots below, because those serialize the command and
			// panel managers that this call creates.
			InitializeComponent();

            FormUtil.SetAppIcon(this);

            // These snapshots hold the built-in arrangement. Taken after LoadCurrent*, they would
            // hold the user's saved layout instead.
            defCommandLayout = this.GetCommandLayout();
            defPanelLayout = this.GetPanelLayout();

			// Either call can throw ApplicationException when neither the saved nor the default
			// layout loads. In that case the form is never fully constructed.
			LoadCurrentCommandLayout();
			LoadCurrentPanelLayout();

			// Applied after the layout load, so the stored visibility setting decides the final
			// state of the status bar.
			this.uiStatusBar.Visible = Properties.Settings.Default.StatusBarVisible;
			// The debug toolbar is hidden in InitializeComponent and only shown when the caller
			// passes debug true.
			this.cmdBarDebug.Visible = debug;

			// The LinkStyle command is a control container. Its width is taken from the hosted
			// popup so the menu entry fits the control.
			this.LinkStyle.Control = new LinkStylePopup();
			this.LinkStyle.ControlWidth = this.LinkStyle.Control.Width;

			// The panels are created before UpdateUserPanel and SetTracePanelTitle run. Those two
			// methods only touch the status bar and the trace panel caption, but the panel
			// registry in app is filled here.
			this.AddPanels();
            this.UpdateUserPanel();
            this.SetTracePanelTitle();

            // Lets a change to a setting (layouts, trace level, status bar, auto-export) take
            // effect at once, through SettingPropertyChanged.
            Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(this.SettingPropertyChanged);

            app.Documents.AfterSetActiveDocument += new EventHandler(this.Documents_AfterSetActiveDocument);
            app.Perms.CurrentUserChanged += new EventHandler(this.Perms_CurrentUserChanged);

			this.SetWindowTitle();
            // UpdateCommands runs on every idle pass of the message loop. This keeps command
            // states current without each action having to refresh them.
            Application.Idle += new EventHandler(this.Application_Idle);
		}

		/// <summary>
		/// Refills the period combo with InUpdatePeriodList set, so the selection changes made
		/// while refilling do not run CmdSelectPeriod. The finally block clears the flag even if
		/// the refill throws.
		/// </summary>
		internal void UpdatePeriodList()
		{
			try
			{
				this.InUpdatePeriodList = true;
                UpdatePeriodCombo(this.Period.GetUIComboBox());               
			}
			finally
			{
				this.InUpdatePeriodList = false;
			}
		}

        /// <summary>
        /// The combo always gets a first entry with value -1 for "no period". If the active
        /// document is a UiPlantDocument, one entry per period row follows, sorted by FirstDay. The
        /// plant's stored period is selected only if it is non-null and present among the values.
        /// Otherwise -1 stays selected.
        /// </summary>
        private void UpdatePeriodCombo(UIComboBox combo)
        {
            combo.Items.Clear();
            // Clears the selection before adding new items, so no stale value remains from the old
            // list.
            combo.SelectedValue = null;

            combo.Items.Add(Melleren.Properties.StringResources.NoPeriodSelected, -1);
            combo.SelectedValue = -1;

            if (this.app.Documents.ActiveDocument is UiPlantDocument)
            {
                UiPlantDocument uiPlantDocument = (UiPlantDocument)this.app.Documents.ActiveDocument;
                foreach (System.Data.DataRow row in uiPlantDocument.Period.Select(string.Empty, "FirstDay"))
                {
                    PlantDocumentData.PeriodRow periodRow = (PlantDocumentData.PeriodRow)row;

                    // The text is both dates in the current culture's short date format, joined by
                    // a hyphen. The item value is the PeriodId, and that id is what
                    // CmdSelectPeriod later receives.
                    string txt = string.Format("{0:d}-{1:d}", periodRow.FirstDay, periodRow.LastDay);
                    combo.Items.Add(txt, periodRow.PeriodId);
                }

                // If the stored id is not among the listed periods, the -1 entry stays selected
                // rather than showing an empty combo.
                if (!uiPlantDocument.ThePlant.IsSelectedPeriodNull() && combo.Items.Contains(uiPlantDocument.ThePlant.SelectedPeriod))
                {
                    combo.SelectedValue = uiPlantDocument.ThePlant.SelectedPeriod;
                }
            }
        }

		/// <summary>
		/// Layer counterpart of UpdatePeriodList. It uses InUpdateLayerList to suppress
		/// CmdSelectLayer while the combo is rebuilt.
		/// </summary>
		internal void UpdateLayerList()
		{
			try
			{
                this.InUpdateLayerList = true;
                UpdateLayerCombo(this.Layer.GetUIComboBox());
			}
			finally
			{
                this.InUpdateLayerList = false;
			}
		}

        /// <summary>
        /// Same pattern as UpdatePeriodCombo. The "no layer" entry uses an empty string as its
        /// value, and the layer rows are sorted by LayerKey. Each item shows "LayerKey - Name" and
        /// carries LayerKey as its value. The stored SelectedLayer is restored only if it is
        /// non-null and present in the list.
        /// </summary>
        private void UpdateLayerCombo(UIComboBox combo)
        {
            combo.Items.Clear();
            combo.SelectedValue = null;

            combo.Items.Add(Melleren.Properties.StringResources.NoLayerSelected, string.Empty);
            combo.SelectedValue = string.Empty;
            
            if (this.app.Documents.ActiveDocument is UiPlantDocument)
            {
                UiPlantDocument uiPlantDocument = (UiPlantDocument)this.app.Documents.ActiveDocument;
                foreach (System.Data.DataRow row in uiPlantDocument.Layer.Select(string.Empty, "LayerKey"))
                {
                    PlantDocumentData.LayerRow layerRow = (PlantDocumentData.LayerRow)row;

                    string txt = string.Format("{0} - {1}", layerRow.LayerKey, layerRow.Name);
                    combo.Items.Add(txt, layerRow.LayerKey);
                }

                if (!uiPlantDocument.ThePlant.IsSelectedLayerNull() && combo.Items.Contains(uiPlantDocument.ThePlant.SelectedLayer))
                {
                    combo.SelectedValue = uiPlantDocument.ThePlant.SelectedLayer;
                }
            }
        }

        /// <summary>
        /// When the logged-in user changes, the title, command states and user panel are refreshed.
        /// The plant system is made read-only if the demo database is in use or the new user's
        /// permissions are read-only.
        /// </summary>
        private void Perms_CurrentUserChanged(object sender, EventArgs e)
        {
            this.SetWindowTitle();
            this.UpdateCommands();
            this.UpdateUserPanel();
            Melleren.Facade.PlantSystem.ReadOnlyAccess = app.UseDemoDB || app.Perms.ReadOnly;
        }

        /// <summary>
        /// A document switch changes what the title, the period and layer combos, and the
        /// auto-export tooltip show, so all of them are rebuilt from the new active document.
        /// </summary>
        private void Documents_AfterSetActiveDocument(object sender, EventArgs e)
        {
            this.SetWindowTitle();
            this.UpdatePeriodList();
            this.UpdateLayerList();
            UpdateAutoExportCommand();
        }

        /// <summary>
        /// Writes the current user name into the status bar panel keyed "UserName" in
        /// InitializeComponent.
        /// </summary>
        private void UpdateUserPanel()
        {
            this.uiStatusBar.Panels["UserName"].Text = app.Perms.CurrentUserName;
        }

        /// <summary>
        /// Composes the title from the short product name, the registered version, the localized
        /// title text and the current user in brackets, for example "melleRen 3.2 (Beta) -
        /// &lt;RegVersion&gt; | &lt;title&gt; [user]".
        /// </summary>
        private void SetWindowTitle()
        {
            string title = this.ProductNameInTitle + " - " + app.Perms.RegVersion + " | " + Melleren.Properties.StringResources.MainFormTitle;
            title += string.Format(" [{0}]", app.Perms.CurrentUserName);
            this.Text = title;            
        }

        internal string ProductNameInTitle
		{
			get
			{
				if(this._productNameInTitle == null)
				{
					this._productNameInTitle = "melleRen ";
                    // Split always returns at least one element. A version without dots, such as
                    // "3", therefore gives "melleRen 3".
                    String[] versionPart = Application.ProductVersion.Split('.');
                    if (versionPart.Length > 0)
                    {
                        this._productNameInTitle += versionPart[0];
                    }
                    if (versionPart.Length > 1)
                    {
                        this._productNameInTitle += "." + versionPart[1];
                    }
                    
					if(app.IsBetaVersion)
					{
						this._productNameInTitle += " (Beta)";
					}
				}
			
				return this._productNameInTitle;
			}
		}

        //
        // Idle-Handler
        //
        private void Application_Idle(object sender, EventArgs e)
        {
            // Runs once per idle pass. Its cost grows with the number of commands and with the
            // cost of each command's IsVisible and CanExecute checks.
            this.UpdateCommands();
        }

		//
		// Panels
		//
		private void AddPanels()
		{
            Control content = new ContentPanel();
			content.Dock = DockStyle.Fill;
			this.contentPanelContainer.Controls.Add(content);
            this.app.Panels.AddPanel((IPanel)content);

            Control trace = new TracePanel();
			trace.Dock = DockStyle.Fill;
			this.tracePanelContainer.Controls.Add(trace);
            this.app.Panels.AddPanel((IPanel)trace);

            Control symbols = new SymbolPanel();
            symbols.Dock = DockStyle.Fill;
            this.symbolPanelContainer.Controls.Add(symbols);
            this.app.Panels.AddPanel((IPanel)symbols);

            Control property = new PropertyPanel();
			property.Dock = DockStyle.Fill;
			this.propertyPanelContainer.Controls.Add(property);
            this.app.Panels.AddPanel((IPanel)property);
		}

        /// <summary>
        /// The caption is built from a format resource and the localized name looked up as
        /// "TraceLevel_" plus the current default trace level, so each level needs a matching
        /// string resource.
        /// </summary>
        private void SetTracePanelTitle()
        {
            this.tracePanel.Text = string.Format(Properties.StringResources.TracePanelTitle, Melleren.Properties.Strings.Find("TraceLevel_" + FWTrace.DefaultTraceLevel.ToString()));
        }

		//
		// Commandlayout
		//
		private string GetCommandLayout()
		{
			FWTrace.TraceInfo("MainForm->GetCommandLayout()");

			string layoutString = string.Empty;
			try
			{
                using (MemoryStream m = new MemoryStream())
                {
                    this.uiCommandManager.SaveLayoutFile(m);
                    m.Position = 0;
                    layoutString = new StreamReader(m).ReadToEnd();
                }
			}
			catch(Exception ex)
			{
				FWTrace.TraceException(ex, "GetCommandLayout()");
			}

			return layoutString;
		}

		/// <summary>
		/// Returns true only when the layout is non-empty and the command manager accepted it. An
		/// empty input returns false without touching the current layout. A failed load is traced
		/// and also returns false.
		/// </summary>
		private bool LoadCommandLayout(string layout)
		{
			FWTrace.TraceInfo("MainForm->LoadCommandLayout()");

			try
			{
				if(!String.IsNullOrEmpty(layout))
				{
                    // Decodes the string as UTF-8. That matches the StreamReader in
                    // GetCommandLayout, which reads UTF-8 unless the stream carries another byte
                    // order mark.
                    using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(layout)))
                    {
                        this.uiCommandManager.LoadLayoutFile(m);
                    }
			
					return true;
				}
			}
			catch(Exception ex)
			{
				FWTrace.TraceException(ex, "LoadCommandLayout()");
			}

			return false;
		}

		/// <summary>
		/// Lets other code show or hide the debug toolbar after construction, overriding the value
		/// passed to the constructor.
		/// </summary>
		internal void ShowDebugToolBar(bool show)
		{
			this.cmdBarDebug.Visible = show;
		}

		/// <summary>
		/// Restores the built-in command layout captured at construction. A failed load is only
		/// traced, and the return value is ignored.
		/// </summary>
		private void ResetCommandLayout()
		{
			FWTrace.TraceInfo("MainForm->ResetCommandLayout()");
			this.LoadCommandLayout(this.defCommandLayout);
		}

		/// <summary>
		/// If no layout is saved, the built-in layout from InitializeComponent stays. If the saved
		/// layout fails, the default snapshot is tried. If that also fails, an exception is thrown,
		/// which aborts construction of the form.
		/// </summary>
		private void LoadCurrentCommandLayout()
		{
			FWTrace.TraceInfo("MainForm->LoadCommandLayout()");

			if(!String.IsNullOrEmpty(Melleren.Properties.Settings.Default.CommandLayout))
			{
				bool ret = this.LoadCommandLayout(Melleren.Properties.Settings.Default.CommandLayout);
				if(!ret)
				{
					ret = this.LoadCommandLayout(this.defCommandLayout);
					if(!ret)
					{
						throw new ApplicationException("Das Original-Command-Layout konnte nicht geladen werden!");
					}
				}
			}
		}

        //
        // Panellayout
        //
        private string GetPanelLayout()
        {            
            string layoutString = string.Empty;
            try 
	        {	        
                using (MemoryStream m = new MemoryStream())
                {
                    this.uiPanelManager.SaveLayoutFile(m, Janus.Windows.UI.Dock.PersistMode.SizeAndPosition);
                    m.Position = 0;
                    layoutString = new StreamReader(m).ReadToEnd();
                }
	        }
	        catch (Exception ex)
	        {
                FWTrace.TraceException(ex, "GetPanelLayout()");
	        }
            
            return layoutString;
        }

        /// <summary>
        /// Mirrors LoadCommandLayout for the panel manager: empty input or a failed load returns
        /// false, and a failure is traced.
        /// </summary>
        private bool LoadPanelLayout(string layout)
        {
            try
            {
                if (!String.IsNullOrEmpty(layout))
                {
                    using (MemoryStream m = new MemoryStream(Encoding.UTF8.GetBytes(layout)))
                    {
                        this.uiPanelManager.LoadLayoutFile(m);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "LoadPanelLayout()");
            }

            return false;
        }

        /// <summary>
        /// Reloads the default panel layout, then sets the trace panel caption again. The reload
        /// can replace the caption with the one stored in the layout, which carries no trace level.
        /// </summary>
        internal void ResetPanelLayout()
        {
            this.LoadPanelLayout(this.defPanelLayout);
            this.SetTracePanelTitle();
        }

        /// <summary>
        /// Same fallback chain as LoadCurrentCommandLayout: saved layout first, then the default
        /// snapshot, then ApplicationException. An empty saved layout leaves the built-in one in
        /// place.
        /// </summary>
        private void LoadCurrentPanelLayout()
        {
            if (!String.IsNullOrEmpty(Melleren.Properties.Settings.Default.PanelLayout))
            {
                bool ret = this.LoadPanelLayout(Melleren.Properties.Settings.Default.PanelLayout);
                if (!ret)
                {
                    ret = this.LoadPanelLayout(this.defPanelLayout);
                    if (!ret)
                    {
                        throw new ApplicationException("Das Original-Panel-Layout konnte nicht geladen werden!");
                    } 
                }
            }
        }


		//
		// Reactions
		//
		private void SettingPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "PanelLayout" && Melleren.Properties.Settings.Default.PanelLayout == string.Empty)
			{
				this.ResetPanelLayout();
			}

			if(e.PropertyName == "CommandLayout" && Melleren.Properties.Settings.Default.CommandLayout == string.Empty)
			{
				this.ResetCommandLayout();
				this.UpdateCommands();
			}

			if(e.PropertyName == "FwTraceLevel")
			{
				FWTrace.DefaultTraceLevel = Melleren.Properties.Settings.Default.FwTraceLevel;
                this.SetTracePanelTitle();
				return;
			}

			if(e.PropertyName == "StatusBarVisible")
			{
				this.uiStatusBar.Visible = Melleren.Properties.Settings.Default.StatusBarVisible;
				return;
			}

            if(e.PropertyName == "ShowAutoExportCommand")
            {
                UpdateAutoExportCommand();
                return;
            }
		}

		/// <summary>
		/// Writes the current layouts and status bar visibility into the settings object at close.
		/// LoadCurrentCommandLayout and LoadCurrentPanelLayout read these values at the next start.
		/// Nothing here calls Save on the settings.
		/// </summary>
		private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
            Melleren.Properties.Settings.Default.CommandLayout = this.GetCommandLayout();
            Melleren.Properties.Settings.Default.PanelLayout = this.GetPanelLayout();
            Melleren.Properties.Settings.Default.StatusBarVisible = this.uiStatusBar.Visible;
		}

		/// <summary>
		/// Tries to close every document only while the form is visible. If any document refuses,
		/// for example because the user cancels a save prompt, the close is cancelled and the
		/// window stays open.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(this.Visible && !app.Documents.CloseAllDocuments())
			{
				e.Cancel = true;
			}
		}

        /// <summary>
        /// Every click on a menu, toolbar or context-menu entry arrives here. The key decides which
        /// command runs.
        /// </summary>
        private void uiCommandManager_CommandClick(object sender, CommandEventArgs e)
        {
            this.OnUICommandClicked(e.Command);
        }

        /// <summary>
        /// Raised when a combo command's value changes. OnUICommandValueChanged handles only Period
        /// and Layer.
        /// </summary>
        private void uiCommandManager_CommandControlValueChanged(object sender, CommandEventArgs e)
        {
            this.OnUICommandValueChanged(e.Command);
        }

        /// <summary>
        /// Forwards panel activation to the panel registry so the registered IPanel instances can
        /// react. Deactivation is forwarded the same way below.
        /// </summary>
        private void uiPanelManager_PanelActivated(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
        {
            app.Panels.OnPlanelActivate(e.Panel);
        }

        private void uiPanelManager_PanelDeactivate(object sender, Janus.Windows.UI.Dock.PanelActionEventArgs e)
        {
            app.Panels.OnPlanelDeactivate(e.Panel);
        }

		/// <summary>
		/// Refreshes every command in the manager. A key with no command class is a menu container:
		/// it is always visible and enabled only if it has subcommands. Otherwise visibility and
		/// enabled state come from the command class, with the command's Tag passed to CanExecute.
		/// The checked state is set only for toggle buttons.
		/// </summary>
		internal void UpdateCommands()
		{
			foreach(UICommand cmd in this.uiCommandManager.Commands)
			{
				CmdBase cmdTyped = CmdBase.GetFromKey(cmd.Key);
				if(cmdTyped == null)
				{
                    cmd.Visible = InheritableBoolean.True;
                    cmd.Enabled = Util.ToIhBool((cmd.Commands.Count > 0));
				}
				else
				{
					cmd.Visible = Util.ToIhBool(cmdTyped.IsVisible());
                    cmd.Enabled = Util.ToIhBool(cmdTyped.CanExecute(cmd.Tag));
					if(cmd.CommandType == CommandType.ToggleButton)
					{
						cmd.Checked = Util.ToIhBool(cmdTyped.IsChecked());
					}
				}
			}
		}

        /// <summary>
        /// Passt den Tooltip für den automatisierten Export an.
        /// </summary>
        private void UpdateAutoExportCommand()
        {
            UiPlantDocument uiPlantDocument = app.Documents.ActiveDocument as UiPlantDocument;
            if (uiPlantDocument != null)
            {
                Melleren.AutoExport.AutoExport autoExport = new Melleren.AutoExport.AutoExport(uiPlantDocument);
                var exportDefinitionName = autoExport.GetExportDefinitionName();
                if (!string.IsNullOrEmpty(exportDefinitionName))
                {
                    this.AutoExport.ToolTipText = exportDefinitionName;
                    return;
                }
            }

            this.AutoExport.ToolTipText = "Automatisierter Export (z.B. für Behörde)";       
        }

        /// <summary>
        /// Runs the command registered for the key, passing the entry's Tag. Because every bar
        /// instance shares the key of its master command, all entries for a command behave alike.
        /// </summary>
        private void OnUICommandClicked(UICommand cmd)
        {
            CmdBase.ExecuteFromKey(cmd.Key, cmd.Tag);
        }

        /// <summary>
        /// Turns a user selection in the Period or Layer combo into CmdSelectPeriod or
        /// CmdSelectLayer with the selected value: a PeriodId or -1 for periods, a LayerKey or an
        /// empty string for layers. Changes made during a refill are skipped through the guard
        /// flags. Exceptions are traced rather than thrown back into the command manager's event.
        /// </summary>
        private void OnUICommandValueChanged(UICommand cmd)
        {
            try
            {
                if (cmd.Key == Period.Key)
                {
                    if (this.InUpdatePeriodList) return;
                    new CmdSelectPeriod().Execute(((UIComboBox)cmd.Control).SelectedValue);
                }
                else if (cmd.Key == Layer.Key)
                {
                    if (this.InUpdateLayerList) return;
                    new CmdSelectLayer().Execute(((UIComboBox)cmd.Control).SelectedValue);
                }
            }
            catch (Exception ex)
            {
                FWTrace.TraceException(ex, "OnUICommandValueCahnged()");
            }
        }

		//
		// Properties
		//
		internal UIContextMenu CtxTracePanel
		{
			get
			{
				return this.ctxTracePanel;
			}
		}

        internal UIContextMenu CtxLinks
        {
            get
            {
                return this.ctxLinks;
            }
        }

        internal UIContextMenu CtxChartNode
        {
            get
            {
                return this.ctxChartNode;
            }
        }

        /// <summary>
        /// The dock panel that currently has focus in the panel manager. It can be null when no
        /// panel is active.
        /// </summary>
        internal Janus.Windows.UI.Dock.UIPanelBase ActiveUIPanel
        {
            get
            {
                return this.uiPanelManager.ActivePanel;
            }
        }
	}
}
