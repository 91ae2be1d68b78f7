namespace Melleren.Simple
{
    partial class ReportsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.UI.CommandBars.UICommandCategory File91 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Edit91 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory View91 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Extras91 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Help91 = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Diagram = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Data = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Debug = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Admin = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory Chart = new Janus.Windows.UI.CommandBars.UICommandCategory();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportsPanel));
            this.reportItemsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.cboPeriod = new Janus.Windows.EditControls.UIComboBox();
            this.uiCmdManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar6 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.Period1 = new Janus.Windows.UI.CommandBars.UICommand("Period");
            this.Period = new Janus.Windows.UI.CommandBars.UICommand("Period");            
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();            
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.CalcFigures = new Janus.Windows.UI.CommandBars.UICommand("CalcFigures");
            this.CalcFigures1 = new Janus.Windows.UI.CommandBars.UICommand("CalcFigures");
            ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar6)).BeginInit();
            this.uiCommandBar6.SuspendLayout();            
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // reportItemsPanel
            // 
            this.reportItemsPanel.AutoScroll = true;
            this.reportItemsPanel.BackColor = System.Drawing.Color.White;
            this.reportItemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportItemsPanel.Location = new System.Drawing.Point(0, 28);
            this.reportItemsPanel.Name = "reportItemsPanel";
            this.reportItemsPanel.Size = new System.Drawing.Size(1116, 719);
            this.reportItemsPanel.TabIndex = 3;
            // 
            // cboPeriod
            // 
            this.cboPeriod.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboPeriod.Location = new System.Drawing.Point(54, 4);
            this.cboPeriod.Name = "cboPeriod";
            this.cboPeriod.Size = new System.Drawing.Size(150, 20);
            this.cboPeriod.TabIndex = 8;
            this.cboPeriod.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            this.cboPeriod.SelectedIndexChanged += new System.EventHandler(this.cboPeriod_SelectedIndexChanged);
            // 
            // uiCmdManager
            // 
            this.uiCmdManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.BottomRebar = this.BottomRebar1;
            this.uiCmdManager.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><AddRemoveButtons>Sc" +
    "haltflächen einfügen oder entfernen</AddRemoveButtons></LocalizableData>";
            File91.CategoryName = "File";
            Edit91.CategoryName = "Edit";
            View91.CategoryName = "View";
            Extras91.CategoryName = "Extras";
            Help91.CategoryName = "Help";
            Diagram.CategoryName = "Diagram";
            Data.CategoryName = "Data";
            Debug.CategoryName = "Debug";
            Admin.CategoryName = "Admin";
            Chart.CategoryName = "Chart";
            this.uiCmdManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
            File91,
            Edit91,
            View91,
            Extras91,
            Help91,
            Diagram,
            Data,
            Debug,
            Admin,
            Chart});
            this.uiCmdManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar6});
            this.uiCmdManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Period,
            this.CalcFigures});
            this.uiCmdManager.ContainerControl = this;
            this.uiCmdManager.EditContextMenu.Key = "";
            this.uiCmdManager.Id = new System.Guid("9c06d387-56af-4fce-83d1-1f036d4d6a8e");
            this.uiCmdManager.LeftRebar = this.LeftRebar1;
            this.uiCmdManager.RightRebar = this.RightRebar1;
            this.uiCmdManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;            
            this.uiCmdManager.TopRebar = this.TopRebar1;
            this.uiCmdManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCmdManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCmdManager;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // uiCommandBar6
            // 
            this.uiCommandBar6.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar6.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar6.CommandManager = this.uiCmdManager;
            this.uiCommandBar6.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Period1,
            this.CalcFigures1});
            this.uiCommandBar6.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.ImageAndText;
            this.uiCommandBar6.FloatingLocation = new System.Drawing.Point(381, 102);
            this.uiCommandBar6.FloatingSize = new System.Drawing.Size(152, 22);
            this.uiCommandBar6.FullRow = true;
            this.uiCommandBar6.Key = "Reports";
            this.uiCommandBar6.Location = new System.Drawing.Point(0, 0);
            this.uiCommandBar6.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
            this.uiCommandBar6.Name = "uiCommandBar6";
            this.uiCommandBar6.RowIndex = 0;            
            this.uiCommandBar6.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar6.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCommandBar6.Size = new System.Drawing.Size(1116, 28);
            this.uiCommandBar6.Text = "Berichte";
            // 
            // Period1
            // 
            this.Period1.Control = this.cboPeriod;
            this.Period1.Key = "Period";
            this.Period1.Name = "Period1";
            this.Period1.ShowTextInContainers = Janus.Windows.UI.InheritableBoolean.True;
            // 
            // Period
            // 
            this.Period.CategoryName = "Data";
            this.Period.CommandStyle = Janus.Windows.UI.CommandBars.CommandStyle.Text;
            this.Period.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
            this.Period.Control = this.cboPeriod;
            this.Period.ControlWidth = 150;
            this.Period.IsEditableControl = Janus.Windows.UI.InheritableBoolean.False;
            this.Period.Key = "Period";
            this.Period.Name = "Period";
            this.Period.Text = "Zeitraum:";
            this.Period.ToolTipText = "Berichtszeitraum";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCmdManager;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCmdManager;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar6});
            this.TopRebar1.CommandManager = this.uiCmdManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar6);
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(1116, 28);
            // 
            // CalcFigures
            // 
            this.CalcFigures.Image = ((System.Drawing.Image)(resources.GetObject("CalcFigures.Image")));
            this.CalcFigures.Key = "CalcFigures";
            this.CalcFigures.Name = "CalcFigures";
            this.CalcFigures.Text = "Kennzahlen berechnen...";
            this.CalcFigures.ToolTipText = "Kennzahlen berechnen...";
            // 
            // CalcFigures1
            // 
            this.CalcFigures1.Key = "CalcFigures";
            this.CalcFigures1.Name = "CalcFigures1";
            // 
            // ReportsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.reportItemsPanel);
            this.Controls.Add(this.TopRebar1);
            this.Name = "ReportsPanel";
            this.Size = new System.Drawing.Size(1116, 747);
            ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar6)).EndInit();
            this.uiCommandBar6.ResumeLayout(false);            
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private Janus.Windows.UI.CommandBars.UICommandManager uiCmdManager;
        private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
        private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;        
        private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
        private System.Windows.Forms.FlowLayoutPanel reportItemsPanel;
        private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar6;
        private Janus.Windows.UI.CommandBars.UICommand Period1;
        private Janus.Windows.UI.CommandBars.UICommand Period;
        private Janus.Windows.EditControls.UIComboBox cboPeriod;
        private Janus.Windows.UI.CommandBars.UICommand CalcFigures1;
        private Janus.Windows.UI.CommandBars.UICommand CalcFigures;
    }
}
