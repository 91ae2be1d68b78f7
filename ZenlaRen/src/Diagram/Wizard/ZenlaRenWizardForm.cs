/*
 * Runs a diagram wizard dialog that builds the diagram in a private preview panel and then applies
 * the chosen settings to the document's real panel. The constructor snapshots the real panel's
 * measurement unit and default shape and line properties, builds the pages and points every page
 * at the preview panel. On OK, SetRealControl points the pages at the real panel, UpdateControl
 * lets the pages write to it, and the snapshotted defaults are put back. On Cancel, only the
 * defaults are put back.
 */
namespace ZenlaRen.Diagram.Wizard
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using ZenlaRen.Utility;
	using ZenlaRen.Diagram.WinForm;
	using ZenlaRen.UIControls.TabControl;
	using ZenlaRen.UIControls;

	[ToolboxItem(false)]
	internal class ZenlaRenWizardForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Panel of the document manager passed to the constructor; the pages write to it only
		/// after OK retargets them.
		/// </summary>
		internal ZenlaRenPanel  m_RealControl;
		/// <summary>
		/// Panel created by this form and docked into PreviewPanel, so page changes can be shown
		/// without touching the real document.
		/// </summary>
		internal ZenlaRenPanel  m_PreviewControl;

		/// <summary>
		/// Pages built by InitializeTemplateSettingsPages; they are retargeted with the tab pages
		/// but never added to a tab here.
		/// </summary>
		internal System.Collections.ArrayList m_arrTemplateSettingsPages;
		internal MeasurementUnit m_curMeasurementUnit;
		

		/// <summary>
		/// Clones taken when the form opens, so that changes made to the real document's defaults
		/// can be undone.
		/// </summary>
		NDefaultShapeProperties			m_curShapeProperties;
		NDefaultLineProperties			m_curLineProperties;

		private	System.Collections.ArrayList m_arrWizPages;
		private ZenlaRen.UIControls.TabControl.NTabControl m_WizardTab;
		private System.Windows.Forms.Button m_BtnCancel;
		private System.Windows.Forms.Button m_BtnOK;
		private System.Windows.Forms.Label m_Label1;
		internal System.Windows.Forms.Label m_DescriptionLabel;
		private System.Windows.Forms.Panel PreviewPanel;
		internal NTabPage SelectTemplatePage;
		internal NTabPage DefaultSettingsPage;
		internal NTabPage TemplateSettingsPage;
		private System.ComponentModel.Container components = null;

		public ZenlaRenWizardForm(NDocumentManager core)
		{
			// The order below matters: the snapshot reads the real panel, and the pages need the
			// form and m_arrTemplateSettingsPages to exist before SetPreviewControl loops over
			// them.
			m_RealControl = core.m_DiagramPanel;
			m_PreviewControl = new ZenlaRenPanel();
			m_PreviewControl.Dock = DockStyle.Fill;

			//Current settings for undo operation
			m_curMeasurementUnit = m_RealControl.m_Manager.Settings.MeasurementUnit;
			m_curShapeProperties = (NDefaultShapeProperties)m_RealControl.m_Manager.m_Document.Nodes.DefaultShapeProps.Clone();
			m_curLineProperties = (NDefaultLineProperties)m_RealControl.m_Manager.m_Document.Links.DefaultLineProps.Clone();

			//Initialize template settings pages
			InitializeTemplateSettingsPages();
			//Windows Form Designer support
			InitializeComponent();

			//Add the preview control
			PreviewPanel.Controls.Add(m_PreviewControl);
			
			//Create the control pages
			m_arrWizPages = new System.Collections.ArrayList();

			//Common template selection
			NPageBase wizPageDiagramSelect = new NPageDiagramSelect(this);
			// The indexes 0, 1 and 2 used below depend on this order of Add calls.
			m_arrWizPages.Add(wizPageDiagramSelect);

			//Common diagram settings
			NPageBase wizPageCommonSettings= new NPageCommonSettings(this);
			m_arrWizPages.Add(wizPageCommonSettings);
	
			//Family tree
			NPageBase wizPageChartType = new NPageFamilyTreeOptions(this);
			m_arrWizPages.Add(wizPageChartType);
						
			//Add in the tab control
			SelectTemplatePage.Controls.Add((NPageDiagramSelect)m_arrWizPages[0]);
			DefaultSettingsPage.Controls.Add((NPageCommonSettings)m_arrWizPages[1]);
			// This family tree page is a separate instance from the one in
			// m_arrTemplateSettingsPages, so it is the only one the user sees in a tab.
			TemplateSettingsPage.Controls.Add((NPageFamilyTreeOptions)m_arrWizPages[2]);
			//Clear the demo text properties of the preview
			m_PreviewControl.DocumentManager.Document.m_DemoTextProps = null;

			// Runs last so the pages made above receive the preview panel with bPreview true.
			SetPreviewControl();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Create the template settings pages
		/// </summary>
		internal void InitializeTemplateSettingsPages()
		{
			m_arrTemplateSettingsPages = new System.Collections.ArrayList();

			//Family tree
			NPageBase wizPageFamilyTreeOpts = new NPageFamilyTreeOptions(this);
			m_arrTemplateSettingsPages.Add(wizPageFamilyTreeOpts);

			//Graph
			NPageBase wizPageGraphOpts = new NPageGraphOptions(this);
			m_arrTemplateSettingsPages.Add(wizPageGraphOpts);
			
			//Organization chart
			NPageBase wizPageOrgChartOpts = new NPageOrganizationChartOptions(this);
			m_arrTemplateSettingsPages.Add(wizPageOrgChartOpts);
			
			//Tree
			NPageBase wizPageTreeOpts = new NPageTreeOptions(this);
			m_arrTemplateSettingsPages.Add(wizPageTreeOpts);
		}

		/// <summary>
		/// Set to control
		/// </summary>
		internal void SetRealControl()
		{
			//Put it to the normal mode to work
			m_RealControl.m_Manager.WinFormDocument.Interactivity.ActiveOperation = InteractivityOperation.Pointer;

			// Every page, shown in a tab or not, is retargeted so that a later
			// UpdateDiagramFromPage writes to the real document.
			ZenlaRenPanel control = m_RealControl;

			//Notify m_arrWizPages
			foreach (NPageBase uc in m_arrWizPages)
			{
				uc.SetDiagramControl(control,false);
			}

			//Notify m_arrTemplateSettingsPages
			foreach (NPageBase uc in m_arrTemplateSettingsPages)
			{
				uc.SetDiagramControl(control,false);
			}
		}

		/// <summary>
		/// Set the preview control
		/// </summary>
		internal void SetPreviewControl()
		{
			//Measurement units
			m_PreviewControl.m_Manager.Settings.MeasurementUnit = this.m_curMeasurementUnit;

			//Suspend the history
			m_PreviewControl.m_Manager.m_Document.History.Suspend = true;

			//Set some default view properties 
			NWinFormDocument		controlDoc = m_PreviewControl.m_Manager.WinFormDocument;
			// The preview starts from clones of the real panel's defaults, so editing them here
			// leaves the real panel unchanged.
			NWinFormDocument		realControlDoc = m_RealControl.m_Manager.WinFormDocument;

			//Default diagram settings
			controlDoc.Nodes.DefaultShapeProps = (NDefaultShapeProperties)realControlDoc.Nodes.DefaultShapeProps.Clone();
			controlDoc.Links.DefaultLineProps = (NDefaultLineProperties)realControlDoc.Links.DefaultLineProps.Clone();
			controlDoc.Background.FillEffect = realControlDoc.Background.FillEffect;
			// Set on the preview's clone only; the real panel's line style is not touched.
			controlDoc.Links.DefaultLineProps.Style = LineLinkStyle.Polyline;
				
			//Interactivity
			NWinFormInteractivity		interactivity = controlDoc.Interactivity;
			// The preview is display only: operations, menus, keyboard, text editing and selection
			// are all turned off.
			interactivity.ActiveOperation = InteractivityOperation.None;
			interactivity.EnableContextMenues = false;
			interactivity.EnableKeyboard = false;
			interactivity.EnableTextEditing = false;
			controlDoc.Selection.Enable = false;
			
			//View
			controlDoc.View.ViewStyle = ViewStyle.Page;

			//Page
			NPage page = controlDoc.Page;
			page.PageMode = PageMode.StretchToWindow;
			page.FitStrategy = FitStrategy.Fit;
			page.DocumentAlignment = ContentAlignment.MiddleCenter;
			page.FillEffect.SetSolidColor(SystemColors.Control);
			page.Border.Width = 0;

			//Compute the margins in the current measurement unit
			NMeasureUnitConverter m_converter = m_PreviewControl.m_Manager.m_UnitConverter;
			// Scales from pixels to the current unit, so each margin below is 2 pixels in that
			// unit; with a scale of 0.5, a margin is 1 unit.
			float scaleX = m_converter.GetScaleX(MeasurementUnit.Pixel, m_curMeasurementUnit);
			float scaleY = m_converter.GetScaleY(MeasurementUnit.Pixel, m_curMeasurementUnit);

			//Some margins look good
			page.LeftMargin = 2 * scaleX;
			page.RightMargin = 2 * scaleX;
			page.TopMargin = 2 * scaleY;
			page.BottomMargin = 2 * scaleY;

			//Notify m_arrWizPages
			foreach (NPageBase uc in m_arrWizPages)
			{
				// bPreview true tells each page that its panel is the preview panel.
				uc.SetDiagramControl(m_PreviewControl,true);
			}

			//Notify m_arrTemplateSettingsPages
			foreach (NPageBase uc in m_arrTemplateSettingsPages)
			{
				uc.SetDiagramControl(m_PreviewControl,true);
			}
		}
		
		/// <summary>
		/// To update the real control
		/// </summary>
		internal void UpdateControl()
		{
			//Update the diagram's from the control property pages
			for (int i=0;i<1;i++)
			{
				((NPageBase)m_arrWizPages[i]).UpdateDiagramFromPage();
			}

		}

		/// <summary>
		/// Set back default settings for drawint tools
		/// </summary>
		internal void SetRealControlDefaultSettings()
		{
			// Puts back the objects cloned in the constructor. On OK this runs after
			// UpdateControl, so the defaults end up as they were when the form opened.
			m_RealControl.m_Manager.m_Document.Nodes.DefaultShapeProps = m_curShapeProperties;
			m_RealControl.m_Manager.m_Document.Links.DefaultLineProps = m_curLineProperties;
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZenlaRenWizardForm));
			this.m_WizardTab = new ZenlaRen.UIControls.TabControl.NTabControl();
			this.SelectTemplatePage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.DefaultSettingsPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.TemplateSettingsPage = new ZenlaRen.UIControls.TabControl.NTabPage();
			this.m_BtnCancel = new System.Windows.Forms.Button();
			this.m_BtnOK = new System.Windows.Forms.Button();
			this.m_DescriptionLabel = new System.Windows.Forms.Label();
			this.m_Label1 = new System.Windows.Forms.Label();
			this.PreviewPanel = new System.Windows.Forms.Panel();
			this.m_WizardTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_WizardTab
			// 
			this.m_WizardTab.Controls.Add(this.SelectTemplatePage);
			this.m_WizardTab.Controls.Add(this.DefaultSettingsPage);
			this.m_WizardTab.Controls.Add(this.TemplateSettingsPage);
			this.m_WizardTab.HasArrows = false;
			this.m_WizardTab.Location = new System.Drawing.Point(3, 3);
			this.m_WizardTab.Name = "m_WizardTab";
			this.m_WizardTab.SelectedIndex = 0;
			this.m_WizardTab.SelectedTab = this.SelectTemplatePage;
			this.m_WizardTab.Size = new System.Drawing.Size(352, 339);
			this.m_WizardTab.TabIndex = 0;
			// 
			// SelectTemplatePage
			// 
			this.SelectTemplatePage.Caption = "Select Template";
			this.SelectTemplatePage.Name = "SelectTemplatePage";
			this.SelectTemplatePage.TabIndex = 0;
			// 
			// DefaultSettingsPage
			// 
			this.DefaultSettingsPage.Caption = "Default Settings";
			this.DefaultSettingsPage.Name = "DefaultSettingsPage";
			this.DefaultSettingsPage.TabIndex = 1;
			// 
			// TemplateSettingsPage
			// 
			this.TemplateSettingsPage.Caption = "Template Settings";
			this.TemplateSettingsPage.Name = "TemplateSettingsPage";
			this.TemplateSettingsPage.TabIndex = 2;
			// 
			// m_BtnCancel
			// 
			this.m_BtnCancel.Location = new System.Drawing.Point(461, 348);
			this.m_BtnCancel.Name = "m_BtnCancel";
			this.m_BtnCancel.Size = new System.Drawing.Size(89, 24);
			this.m_BtnCancel.TabIndex = 4;
			this.m_BtnCancel.Text = "Cancel";
			this.m_BtnCancel.Click += new System.EventHandler(this.m_BtnCancel_Click);
			// 
			// m_BtnOK
			// 
			this.m_BtnOK.Location = new System.Drawing.Point(361, 348);
			this.m_BtnOK.Name = "m_BtnOK";
			this.m_BtnOK.Size = new System.Drawing.Size(93, 24);
			this.m_BtnOK.TabIndex = 3;
			this.m_BtnOK.Text = "OK";
			this.m_BtnOK.Click += new System.EventHandler(this.m_BtnOK_Click);
			// 
			// m_DescriptionLabel
			// 
			this.m_DescriptionLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_DescriptionLabel.Location = new System.Drawing.Point(360, 188);
			this.m_DescriptionLabel.Name = "m_DescriptionLabel";
			this.m_DescriptionLabel.Size = new System.Drawing.Size(190, 154);
			this.m_DescriptionLabel.TabIndex = 2;
			// 
			// m_Label1
			// 
			this.m_Label1.Location = new System.Drawing.Point(364, 7);
			this.m_Label1.Name = "m_Label1";
			this.m_Label1.Size = new System.Drawing.Size(180, 16);
			this.m_Label1.TabIndex = 1;
			this.m_Label1.Text = "Preview:";
			// 
			// PreviewPanel
			// 
			this.PreviewPanel.Location = new System.Drawing.Point(360, 24);
			this.PreviewPanel.Name = "PreviewPanel";
			this.PreviewPanel.Size = new System.Drawing.Size(192, 160);
			this.PreviewPanel.TabIndex = 6;
			// 
			// ZenlaRenWizardForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(555, 376);
			this.Controls.Add(this.PreviewPanel);
			this.Controls.Add(this.m_Label1);
			this.Controls.Add(this.m_DescriptionLabel);
			this.Controls.Add(this.m_BtnCancel);
			this.Controls.Add(this.m_BtnOK);
			this.Controls.Add(this.m_WizardTab);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ZenlaRenWizardForm";
			this.Text = "Diagram Wizard";
			this.Load += new System.EventHandler(this.ZenlaRenWizardForm_Load);
			this.m_WizardTab.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void m_BtnCancel_Click(object sender, System.EventArgs e)
		{
			// Only the defaults are put back; the real panel's diagram is left as it was.
			SetRealControlDefaultSettings();

			Close();
		}

		private void m_BtnOK_Click(object sender, System.EventArgs e)
		{
			//Set the real control
			SetRealControl();
			//Update the diagram from settings
			UpdateControl();

			// SetRealControl must run before UpdateControl, so the pages update the real panel and
			// not the preview.
			SetRealControlDefaultSettings();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void ZenlaRenWizardForm_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
