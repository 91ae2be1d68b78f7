namespace Melleren.Simple
    {
    partial class SimpleMainForm
        {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.ButtonBar.ButtonBarGroup mainGroup = new Janus.Windows.ButtonBar.ButtonBarGroup();
            Janus.Windows.ButtonBar.ButtonBarItem opDataItem = new Janus.Windows.ButtonBar.ButtonBarItem();
            Janus.Windows.ButtonBar.ButtonBarItem chartsItem = new Janus.Windows.ButtonBar.ButtonBarItem();
            Janus.Windows.ButtonBar.ButtonBarItem reportsItem = new Janus.Windows.ButtonBar.ButtonBarItem();
            Janus.Windows.ButtonBar.ButtonBarItem inspectionsItem = new Janus.Windows.ButtonBar.ButtonBarItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimpleMainForm));
            Janus.Windows.ButtonBar.ButtonBarGroup extGroup = new Janus.Windows.ButtonBar.ButtonBarGroup();
            Janus.Windows.ButtonBar.ButtonBarItem extrasItem = new Janus.Windows.ButtonBar.ButtonBarItem();
            this.mainButtons = new Janus.Windows.ButtonBar.ButtonBar();
            this.ilMainMenu = new System.Windows.Forms.ImageList(this.components);
            this.tabMain = new Janus.Windows.UI.Tab.UITab();
            this.tabOpData = new Janus.Windows.UI.Tab.UITabPage();
            this.tabCharts = new Janus.Windows.UI.Tab.UITabPage();
            this.tabReports = new Janus.Windows.UI.Tab.UITabPage();
            this.tabInspections = new Janus.Windows.UI.Tab.UITabPage();
            this.uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
            this.extButtons = new Janus.Windows.ButtonBar.ButtonBar();
            ((System.ComponentModel.ISupportInitialize)(this.mainButtons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).BeginInit();
            this.tabMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.extButtons)).BeginInit();
            this.SuspendLayout();
            // 
            // mainButtons
            // 
            this.mainButtons.AllowDragGroups = false;
            this.mainButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainButtons.BorderStyle = Janus.Windows.ButtonBar.BorderStyle.None;
            this.mainButtons.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainButtons.GroupAppearance = Janus.Windows.ButtonBar.GroupAppearance.Flat;
            opDataItem.Key = "OpData";
            opDataItem.LargeImageKey = "le-edit-table.png";
            opDataItem.Text = "Betriebsdaten";
            chartsItem.Key = "Charts";
            chartsItem.LargeImageKey = "le-chart.png";
            chartsItem.Text = "Grafiken";
            reportsItem.Key = "Reports";
            reportsItem.LargeImageKey = "le-report.png";
            reportsItem.Text = "Berichte";
            inspectionsItem.Key = "Inspections";
            inspectionsItem.LargeImageKey = "le-inspect.png";
            inspectionsItem.Text = "Quick-Check";
            mainGroup.Items.AddRange(new Janus.Windows.ButtonBar.ButtonBarItem[] {
            opDataItem,
            chartsItem,
            reportsItem,
            inspectionsItem});
            mainGroup.Key = "Group1";
            this.mainButtons.Groups.AddRange(new Janus.Windows.ButtonBar.ButtonBarGroup[] {
            mainGroup});
            this.mainButtons.HeaderGroupVisible = false;
            this.mainButtons.ItemAppearance = Janus.Windows.ButtonBar.ItemAppearance.Flat;
            this.mainButtons.LargeImageList = this.ilMainMenu;
            this.mainButtons.LargeImageSize = new System.Drawing.Size(100, 50);
            this.mainButtons.Location = new System.Drawing.Point(0, 0);
            this.mainButtons.Name = "mainButtons";
            this.mainButtons.Orientation = Janus.Windows.ButtonBar.ButtonBarOrientation.Horizontal;
            this.mainButtons.ShadowOnHover = true;
            this.mainButtons.Size = new System.Drawing.Size(882, 95);
            this.mainButtons.TabIndex = 1;
            this.mainButtons.Text = "buttonBar1";
            this.mainButtons.ItemClick += new Janus.Windows.ButtonBar.ItemEventHandler(this.mainButtons_ItemClick);
            // 
            // ilMainMenu
            // 
            this.ilMainMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMainMenu.ImageStream")));
            this.ilMainMenu.TransparentColor = System.Drawing.Color.Transparent;
            this.ilMainMenu.Images.SetKeyName(0, "le-edit-table.png");
            this.ilMainMenu.Images.SetKeyName(1, "le-chart.png");
            this.ilMainMenu.Images.SetKeyName(2, "le-report.png");
            this.ilMainMenu.Images.SetKeyName(3, "le-inspect.png");
            this.ilMainMenu.Images.SetKeyName(4, "le-settings.png");
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Location = new System.Drawing.Point(0, 95);
            this.tabMain.Name = "tabMain";
            this.tabMain.Size = new System.Drawing.Size(1008, 634);
            this.tabMain.TabIndex = 20;
            this.tabMain.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabOpData,
            this.tabCharts,
            this.tabReports,
            this.tabInspections,
            this.uiTabPage1});
            this.tabMain.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabMain_SelectedTabChanged);
            // 
            // tabOpData
            // 
            this.tabOpData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabOpData.Key = "OpData";
            this.tabOpData.Location = new System.Drawing.Point(1, 21);
            this.tabOpData.Name = "tabOpData";
            this.tabOpData.Size = new System.Drawing.Size(1004, 610);
            this.tabOpData.TabStop = true;
            this.tabOpData.Text = "Betriebsdaten";
            // 
            // tabCharts
            // 
            this.tabCharts.Key = "Charts";
            this.tabCharts.Location = new System.Drawing.Point(1, 21);
            this.tabCharts.Name = "tabCharts";
            this.tabCharts.Size = new System.Drawing.Size(472, 196);
            this.tabCharts.TabStop = true;
            this.tabCharts.Text = "Grafik";
            // 
            // tabReports
            // 
            this.tabReports.Key = "Reports";
            this.tabReports.Location = new System.Drawing.Point(1, 21);
            this.tabReports.Name = "tabReports";
            this.tabReports.Size = new System.Drawing.Size(472, 196);
            this.tabReports.TabStop = true;
            this.tabReports.Text = "Berichte";
            // 
            // tabInspections
            // 
            this.tabInspections.Key = "Inspections";
            this.tabInspections.Location = new System.Drawing.Point(1, 21);
            this.tabInspections.Name = "tabInspections";
            this.tabInspections.Size = new System.Drawing.Size(1004, 610);
            this.tabInspections.TabStop = true;
            this.tabInspections.Text = "Quick-Check";
            // 
            // uiTabPage1
            // 
            this.uiTabPage1.Key = "Extras";
            this.uiTabPage1.Location = new System.Drawing.Point(1, 21);
            this.uiTabPage1.Name = "uiTabPage1";
            this.uiTabPage1.Size = new System.Drawing.Size(1004, 610);
            this.uiTabPage1.TabStop = true;
            this.uiTabPage1.Text = "Extras && Optionen";
            // 
            // extButtons
            // 
            this.extButtons.AllowDragGroups = false;
            this.extButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.extButtons.BorderStyle = Janus.Windows.ButtonBar.BorderStyle.None;
            this.extButtons.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extButtons.GroupAppearance = Janus.Windows.ButtonBar.GroupAppearance.Flat;
            extrasItem.Key = "Extras";
            extrasItem.LargeImageKey = "le-settings.png";
            extrasItem.Text = "Extras && Optionen";
            extGroup.Items.AddRange(new Janus.Windows.ButtonBar.ButtonBarItem[] {
            extrasItem});
            extGroup.Key = "Group1";
            this.extButtons.Groups.AddRange(new Janus.Windows.ButtonBar.ButtonBarGroup[] {
            extGroup});
            this.extButtons.HeaderGroupVisible = false;
            this.extButtons.ItemAppearance = Janus.Windows.ButtonBar.ItemAppearance.Flat;
            this.extButtons.LargeImageList = this.ilMainMenu;
            this.extButtons.LargeImageSize = new System.Drawing.Size(100, 50);
            this.extButtons.Location = new System.Drawing.Point(882, 0);
            this.extButtons.Name = "extButtons";
            this.extButtons.Orientation = Janus.Windows.ButtonBar.ButtonBarOrientation.Horizontal;
            this.extButtons.ShadowOnHover = true;
            this.extButtons.Size = new System.Drawing.Size(126, 95);
            this.extButtons.TabIndex = 21;
            this.extButtons.Text = "buttonBar1";
            this.extButtons.ItemClick += new Janus.Windows.ButtonBar.ItemEventHandler(this.extButtons_ItemClick);
            // 
            // SimpleMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.extButtons);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.mainButtons);
            this.KeyPreview = true;
            this.Name = "SimpleMainForm";
            this.Text = "MainFormLE";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SimpleMainForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SimpleMainForm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.mainButtons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabMain)).EndInit();
            this.tabMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.extButtons)).EndInit();
            this.ResumeLayout(false);

            }

        #endregion

        private Janus.Windows.ButtonBar.ButtonBar mainButtons;
        private System.Windows.Forms.ImageList ilMainMenu;
        private Janus.Windows.UI.Tab.UITab tabMain;
        private Janus.Windows.UI.Tab.UITabPage tabOpData;
        private Janus.Windows.UI.Tab.UITabPage tabCharts;
        private Janus.Windows.UI.Tab.UITabPage tabReports;
        private Janus.Windows.UI.Tab.UITabPage tabInspections;
        private Janus.Windows.ButtonBar.ButtonBar extButtons;
        private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
        }
    }
