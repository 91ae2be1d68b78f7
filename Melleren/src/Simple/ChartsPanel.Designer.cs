namespace Melleren.Simple
{
  partial class ChartsPanel
  {
    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Melleren.Simple.ChartsPanel));
      this.uiCmdManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
      this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
      this.Period1 = new Janus.Windows.UI.CommandBars.UICommand("Period");
      this.cboPeriod = new Janus.Windows.EditControls.UIComboBox();
      this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
      this.Charts1 = new Janus.Windows.UI.CommandBars.UICommand("Charts");
      this.cboCharts = new Janus.Windows.EditControls.UIComboBox();
      this.PreviousChart1 = new Janus.Windows.UI.CommandBars.UICommand("PreviousChart");
      this.NextChart1 = new Janus.Windows.UI.CommandBars.UICommand("NextChart");
      this.Period = new Janus.Windows.UI.CommandBars.UICommand("Period");
      this.PreviousChart = new Janus.Windows.UI.CommandBars.UICommand("PreviousChart");
      this.SelectChart = new Janus.Windows.UI.CommandBars.UICommand("SelectChart");
      this.NextChart = new Janus.Windows.UI.CommandBars.UICommand("NextChart");
      this.Charts = new Janus.Windows.UI.CommandBars.UICommand("Charts");
      this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
      this.CalcFigures = new Janus.Windows.UI.CommandBars.UICommand("CalcFigures");
      this.CalcFigures1 = new Janus.Windows.UI.CommandBars.UICommand("CalcFigures");
      ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
      this.uiCommandBar1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
      this.TopRebar1.SuspendLayout();
      this.SuspendLayout();
      // 
      // uiCmdManager
      // 
      this.uiCmdManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
      this.uiCmdManager.BottomRebar = this.BottomRebar1;
      this.uiCmdManager.BuiltInTextsData = "<LocalizableData ID=\"LocalizableStrings\" Collection=\"true\"><AddRemoveButtons>Sc" +
          "haltflächen einfügen oder entfernen</AddRemoveButtons></LocalizableData>";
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
      this.uiCmdManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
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
      this.uiCmdManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1});
      this.uiCmdManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Period,
            this.CalcFigures,
            this.PreviousChart,
            this.SelectChart,
            this.NextChart,
            this.Charts});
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
      this.BottomRebar1.Size = new System.Drawing.Size(100, 0);
      // 
      // uiCommandBar1
      // 
      this.uiCommandBar1.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
      this.uiCommandBar1.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
      this.uiCommandBar1.CommandManager = this.uiCmdManager;
      this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Period1,
            this.CalcFigures1,
            this.Separator1,
            this.Charts1,
            this.PreviousChart1,
            this.NextChart1});
      this.uiCommandBar1.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
      this.uiCommandBar1.FloatingLocation = new System.Drawing.Point(381, 102);
      this.uiCommandBar1.FloatingSize = new System.Drawing.Size(152, 22);
      this.uiCommandBar1.FullRow = true;
      this.uiCommandBar1.Key = "Reports";
      this.uiCommandBar1.Location = new System.Drawing.Point(0, 0);
      this.uiCommandBar1.LockCommandBar = Janus.Windows.UI.InheritableBoolean.True;
      this.uiCommandBar1.Name = "uiCommandBar1";
      this.uiCommandBar1.RowIndex = 0;
      this.uiCommandBar1.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
      this.uiCommandBar1.ShowToolTips = Janus.Windows.UI.InheritableBoolean.True;
      this.uiCommandBar1.Size = new System.Drawing.Size(1167, 28);
      this.uiCommandBar1.Text = "Diagramme";
      // 
      // Period1
      // 
      this.Period1.Control = this.cboPeriod;
      this.Period1.Key = "Period";
      this.Period1.Name = "Period1";
      this.Period1.ShowTextInContainers = Janus.Windows.UI.InheritableBoolean.True;
      // 
      // cboPeriod
      // 
      this.cboPeriod.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      this.cboPeriod.Location = new System.Drawing.Point(54, 4);
      this.cboPeriod.Name = "cboPeriod";
      this.cboPeriod.Size = new System.Drawing.Size(150, 20);
      this.cboPeriod.TabIndex = 7;
      this.cboPeriod.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.cboPeriod.SelectedItemChanged += new System.EventHandler(this.cboPeriod_SelectedItemChanged);
      // 
      // Separator1
      // 
      this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
      this.Separator1.Key = "Separator";
      this.Separator1.Name = "Separator1";
      // 
      // Charts1
      // 
      this.Charts1.Control = this.cboCharts;
      this.Charts1.Key = "Charts";
      this.Charts1.Name = "Charts1";
      // 
      // cboCharts
      // 
      this.cboCharts.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
      this.cboCharts.Location = new System.Drawing.Point(235, 4);
      this.cboCharts.Name = "cboCharts";
      this.cboCharts.Size = new System.Drawing.Size(200, 20);
      this.cboCharts.TabIndex = 7;
      this.cboCharts.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
      this.cboCharts.SelectedItemChanged += new System.EventHandler(this.cboCharts_SelectedItemChanged);
      // 
      // PreviousChart1
      // 
      this.PreviousChart1.Key = "PreviousChart";
      this.PreviousChart1.Name = "PreviousChart1";
      // 
      // NextChart1
      // 
      this.NextChart1.Key = "NextChart";
      this.NextChart1.Name = "NextChart1";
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
      this.Period.ToolTipText = "Zeitraum";
      // 
      // PreviousChart
      // 
      this.PreviousChart.Image = ((System.Drawing.Image)(resources.GetObject("PreviousChart.Image")));
      this.PreviousChart.Key = "PreviousChart";
      this.PreviousChart.Name = "PreviousChart";
      this.PreviousChart.Shortcut = System.Windows.Forms.Shortcut.AltLeftArrow;
      this.PreviousChart.Text = "Vorheriges Diagramm";
      this.PreviousChart.ToolTipText = "Vorheriges Diagramm (Alt+Linke Pfeiltaste)";
      // 
      // SelectChart
      // 
      this.SelectChart.CategoryName = "Chart";
      this.SelectChart.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
      this.SelectChart.ControlWidth = 200;
      this.SelectChart.Key = "SelectChart";
      this.SelectChart.Name = "SelectChart";
      this.SelectChart.Text = "Diagramm auswälen";
      // 
      // NextChart
      // 
      this.NextChart.CategoryName = "Chart";
      this.NextChart.Image = ((System.Drawing.Image)(resources.GetObject("NextChart.Image")));
      this.NextChart.Key = "NextChart";
      this.NextChart.Name = "NextChart";
      this.NextChart.Shortcut = System.Windows.Forms.Shortcut.AltRightArrow;
      this.NextChart.Text = "Nächstes Diagramm";
      this.NextChart.ToolTipText = "Nächstes Diagramm (Alt+Rechte Pfeiltaste)";
      // 
      // Charts
      // 
      this.Charts.CategoryName = "Chart";
      this.Charts.CommandType = Janus.Windows.UI.CommandBars.CommandType.ControlContainer;
      this.Charts.Control = this.cboCharts;
      this.Charts.ControlWidth = 200;
      this.Charts.Key = "Charts";
      this.Charts.Name = "Charts";
      this.Charts.Text = "Diagramme";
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
            this.uiCommandBar1});
      this.TopRebar1.CommandManager = this.uiCmdManager;
      this.TopRebar1.Controls.Add(this.uiCommandBar1);
      this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.TopRebar1.Location = new System.Drawing.Point(0, 0);
      this.TopRebar1.Name = "TopRebar1";
      this.TopRebar1.Size = new System.Drawing.Size(1167, 28);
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
      // ChartsPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.TopRebar1);
      this.Name = "ChartsPanel";
      this.Size = new System.Drawing.Size(1167, 707);
      ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
      this.uiCommandBar1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
      this.TopRebar1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #endregion
  }
}
