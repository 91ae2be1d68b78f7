/*
 * Provides the organization-chart options page of the diagram wizard, with two modes that
 * UpdateControls picks from the sub-template index: a grid of levels, and a single parent with a
 * set number of children. The constructor builds the controls, then the level table and its grid
 * style, then the starting rows and the combos, in that order. m_DataTable holds one row per level
 * and is shown through a DataView, while the levels spinner adds or removes rows at its end and
 * keeps m_CurrentLevelsCount in step. Each value-change handler, including the table's RowChanged,
 * ends by calling UpdateDiagram. UpdateSettings copies the counter, the table itself and the
 * parent-mode choices into an NOrganizationChartTemplate and then refreshes the total label.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Diagram.Templates;
using ZenlaRen.UIControls.DataGridStyles;


namespace ZenlaRen.Diagram.Wizard
{
    /// <summary>
    /// Hidden from the toolbox. The page is created by the wizard form passed to the constructor
    /// and driven through the UpdateSettings and UpdateControls overrides.
    /// </summary>
    [ToolboxItem(false)]
	internal class NPageOrganizationChartOptions : NPageOptionsBase
	{
        /// <summary>
        /// One row per level. Columns are read by position elsewhere: 0 is the level number, 1 the
        /// shapes count, 2 the shape style and 3 the text.
        /// </summary>
        DataTable m_DataTable;
        /// <summary>
        /// Number of level rows this page has created. It is compared against numericUpDownLevels
        /// to decide how many rows to add or drop, and it is passed to the template as the level
        /// count.
        /// </summary>
        int m_CurrentLevelsCount;

        private System.ComponentModel.Container components;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DataGrid DataGrid;
        private System.Windows.Forms.NumericUpDown numericUpDownLevels;
        private System.Windows.Forms.NumericUpDown numericUpDownCountOfNodes;
        private System.Windows.Forms.Label labelParentAlign;
        private System.Windows.Forms.ComboBox comboBoxParentAlign;
        private System.Windows.Forms.Label labelParentOrigin;
        private System.Windows.Forms.ComboBox comboBoxParentOrigin;
        /// <summary>
        /// Its Location of (-1,-25) puts the strip where the flat tab buttons are drawn above the
        /// page's top edge, so the pages are switched from code in UpdateControls.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageVariable;
        private System.Windows.Forms.TabPage tabPageWithParent;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPageHorizontal;
        private System.Windows.Forms.TabPage tabPageVertical;
        private System.Windows.Forms.ComboBox comboBoxLinkOrigin;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds an empty Horizontal page and a Vertical page that carries comboBoxLinkOrigin, so
        /// the link side can only be picked while the vertical page is shown.
        /// </summary>
        private System.Windows.Forms.TabControl tabControlLinkOrigin;
        private System.Windows.Forms.Label labelTotalShapes;
        //--------------------------------------------------------------------------------
        public NPageOrganizationChartOptions(ZenlaRenWizardForm form) : base(form)
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // InitializeDataTable must run before InitialOrgChart, which adds rows to the table it
            // creates.
            m_CurrentLevelsCount = 0;
            InitializeDataTable();
            InitialOrgChart();
            // The combo's selected position is later cast straight to ParentAlign in
            // UpdateSettings, so this fill decides what each position means.
            ZenlaRen.Utility.NSystem.FillComboFromEnum(comboBoxParentAlign,ParentAlign.Center,typeof(ParentAlign),true);
            ZenlaRen.Utility.NSystem.FillComboFromEnum(comboBoxParentOrigin,ParentOrigin.Center,typeof(ParentOrigin),true);
            // Moving from no selection to item 0 ("Left") raises SelectedIndexChanged, so
            // UpdateDiagram already runs once during construction.
            comboBoxLinkOrigin.SelectedIndex = 0;
        }
        //--------------------------------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is released here. The controls themselves are children
            // of the page and are handled by the base Dispose.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        //--------------------------------------------------------------------------------
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGrid = new System.Windows.Forms.DataGrid();
            this.label4 = new System.Windows.Forms.Label();
            this.numericUpDownLevels = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownCountOfNodes = new System.Windows.Forms.NumericUpDown();
            this.labelParentAlign = new System.Windows.Forms.Label();
            this.comboBoxParentAlign = new System.Windows.Forms.ComboBox();
            this.labelParentOrigin = new System.Windows.Forms.Label();
            this.comboBoxParentOrigin = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageVariable = new System.Windows.Forms.TabPage();
            this.tabPageWithParent = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.labelTotalShapes = new System.Windows.Forms.Label();
            this.tabPageHorizontal = new System.Windows.Forms.TabPage();
            this.tabPageVertical = new System.Windows.Forms.TabPage();
            this.comboBoxLinkOrigin = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabControlLinkOrigin = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(DataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCountOfNodes)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageVariable.SuspendLayout();
            this.tabPageWithParent.SuspendLayout();
            this.tabPageVertical.SuspendLayout();
            this.tabControlLinkOrigin.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataGrid
            // 
            DataGrid.BackgroundColor = System.Drawing.Color.DarkGray;
            DataGrid.CaptionVisible = false;
            DataGrid.DataMember = "";
            DataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            DataGrid.Location = new System.Drawing.Point(8, 45);
            DataGrid.Name = "DataGrid";
            DataGrid.PreferredColumnWidth = 100;
            DataGrid.RowHeadersVisible = false;
            DataGrid.Size = new System.Drawing.Size(331, 225);
            DataGrid.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "Levels:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numericUpDownLevels
            // 
            this.numericUpDownLevels.Location = new System.Drawing.Point(56, 16);
            this.numericUpDownLevels.Maximum = new System.Decimal(new int[] {
                                                                                50,
                                                                                0,
                                                                                0,
                                                                                0});
            this.numericUpDownLevels.Name = "numericUpDownLevels";
            this.numericUpDownLevels.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownLevels.TabIndex = 1;
            this.numericUpDownLevels.Value = new System.Decimal(new int[] {
                                                                              4,
                                                                              0,
                                                                              0,
                                                                              0});
            this.numericUpDownLevels.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Children Nodes:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownCountOfNodes
            // 
            this.numericUpDownCountOfNodes.Location = new System.Drawing.Point(120, 26);
            this.numericUpDownCountOfNodes.Maximum = new System.Decimal(new int[] {
                                                                                      20,
                                                                                      0,
                                                                                      0,
                                                                                      0});
            this.numericUpDownCountOfNodes.Minimum = new System.Decimal(new int[] {
                                                                                      1,
                                                                                      0,
                                                                                      0,
                                                                                      0});
            this.numericUpDownCountOfNodes.Name = "numericUpDownCountOfNodes";
            this.numericUpDownCountOfNodes.Size = new System.Drawing.Size(56, 20);
            this.numericUpDownCountOfNodes.TabIndex = 1;
            this.numericUpDownCountOfNodes.Value = new System.Decimal(new int[] {
                                                                                    4,
                                                                                    0,
                                                                                    0,
                                                                                    0});
            this.numericUpDownCountOfNodes.ValueChanged += new System.EventHandler(this.numericUpDownCountOfNodes_ValueChanged);
            // 
            // labelParentAlign
            // 
            this.labelParentAlign.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labelParentAlign.Location = new System.Drawing.Point(24, 88);
            this.labelParentAlign.Name = "labelParentAlign";
            this.labelParentAlign.Size = new System.Drawing.Size(96, 18);
            this.labelParentAlign.TabIndex = 4;
            this.labelParentAlign.Text = "Parent Align:";
            this.labelParentAlign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxParentAlign
            // 
            this.comboBoxParentAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParentAlign.Location = new System.Drawing.Point(120, 87);
            this.comboBoxParentAlign.Name = "comboBoxParentAlign";
            this.comboBoxParentAlign.Size = new System.Drawing.Size(72, 21);
            this.comboBoxParentAlign.TabIndex = 5;
            this.comboBoxParentAlign.SelectedIndexChanged += new System.EventHandler(this.comboBoxParentAlign_SelectedIndexChanged);
            // 
            // labelParentOrigin
            // 
            this.labelParentOrigin.Location = new System.Drawing.Point(24, 57);
            this.labelParentOrigin.Name = "labelParentOrigin";
            this.labelParentOrigin.Size = new System.Drawing.Size(96, 18);
            this.labelParentOrigin.TabIndex = 2;
            this.labelParentOrigin.Text = "Parent Origin:";
            this.labelParentOrigin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBoxParentOrigin
            // 
            this.comboBoxParentOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxParentOrigin.Location = new System.Drawing.Point(120, 56);
            this.comboBoxParentOrigin.Name = "comboBoxParentOrigin";
            this.comboBoxParentOrigin.Size = new System.Drawing.Size(72, 21);
            this.comboBoxParentOrigin.TabIndex = 3;
            this.comboBoxParentOrigin.SelectedIndexChanged += new System.EventHandler(this.comboBoxParentOrigin_SelectedIndexChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tabPageVariable);
            this.tabControl1.Controls.Add(this.tabPageWithParent);
            this.tabControl1.Location = new System.Drawing.Point(-1, -25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(364, 304);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageVariable
            // 
            this.tabPageVariable.Controls.Add(this.label4);
            this.tabPageVariable.Controls.Add(DataGrid);
            this.tabPageVariable.Controls.Add(this.numericUpDownLevels);
            this.tabPageVariable.DockPadding.Bottom = 5;
            this.tabPageVariable.DockPadding.Left = 8;
            this.tabPageVariable.DockPadding.Right = 5;
            this.tabPageVariable.DockPadding.Top = 5;
            this.tabPageVariable.Location = new System.Drawing.Point(4, 25);
            this.tabPageVariable.Name = "tabPageVariable";
            this.tabPageVariable.Size = new System.Drawing.Size(356, 275);
            this.tabPageVariable.TabIndex = 0;
            this.tabPageVariable.Text = "Variable";
            // 
            // tabPageWithParent
            // 
            this.tabPageWithParent.Controls.Add(this.comboBoxParentAlign);
            this.tabPageWithParent.Controls.Add(this.labelParentOrigin);
            this.tabPageWithParent.Controls.Add(this.comboBoxParentOrigin);
            this.tabPageWithParent.Controls.Add(this.tabControlLinkOrigin);
            this.tabPageWithParent.Controls.Add(this.label1);
            this.tabPageWithParent.Controls.Add(this.numericUpDownCountOfNodes);
            this.tabPageWithParent.Controls.Add(this.labelParentAlign);
            this.tabPageWithParent.Location = new System.Drawing.Point(4, 25);
            this.tabPageWithParent.Name = "tabPageWithParent";
            this.tabPageWithParent.Size = new System.Drawing.Size(356, 275);
            this.tabPageWithParent.TabIndex = 1;
            this.tabPageWithParent.Text = "WithParent";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 288);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Total Nodes Count:";
            // 
            // labelTotalShapes
            // 
            this.labelTotalShapes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTotalShapes.Location = new System.Drawing.Point(112, 288);
            this.labelTotalShapes.Name = "labelTotalShapes";
            this.labelTotalShapes.Size = new System.Drawing.Size(88, 16);
            this.labelTotalShapes.TabIndex = 2;
            this.labelTotalShapes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageHorizontal
            // 
            this.tabPageHorizontal.Location = new System.Drawing.Point(4, 4);
            this.tabPageHorizontal.Name = "tabPageHorizontal";
            this.tabPageHorizontal.Size = new System.Drawing.Size(268, 128);
            this.tabPageHorizontal.TabIndex = 0;
            this.tabPageHorizontal.Text = "Horizontal";
            // 
            // tabPageVertical
            // 
            this.tabPageVertical.Controls.Add(this.comboBoxLinkOrigin);
            this.tabPageVertical.Controls.Add(this.label3);
            this.tabPageVertical.Location = new System.Drawing.Point(4, 4);
            this.tabPageVertical.Name = "tabPageVertical";
            this.tabPageVertical.Size = new System.Drawing.Size(292, 128);
            this.tabPageVertical.TabIndex = 1;
            this.tabPageVertical.Text = "Vertical";
            // 
            // comboBoxLinkOrigin
            // 
            this.comboBoxLinkOrigin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLinkOrigin.Items.AddRange(new object[] {
                                                                    "Left",
                                                                    "Right"});
            this.comboBoxLinkOrigin.Location = new System.Drawing.Point(107, 8);
            this.comboBoxLinkOrigin.Name = "comboBoxLinkOrigin";
            this.comboBoxLinkOrigin.Size = new System.Drawing.Size(72, 21);
            this.comboBoxLinkOrigin.TabIndex = 1;
            this.comboBoxLinkOrigin.SelectedIndexChanged += new System.EventHandler(this.comboBoxLinkOrigin_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.Location = new System.Drawing.Point(22, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "Links Location:";
            // 
            // tabControlLinkOrigin
            // 
            this.tabControlLinkOrigin.Alignment = System.Windows.Forms.TabAlignment.Right;
            this.tabControlLinkOrigin.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControlLinkOrigin.Controls.Add(this.tabPageHorizontal);
            this.tabControlLinkOrigin.Controls.Add(this.tabPageVertical);
            this.tabControlLinkOrigin.ItemSize = new System.Drawing.Size(22, 63);
            this.tabControlLinkOrigin.Location = new System.Drawing.Point(8, 112);
            this.tabControlLinkOrigin.Multiline = true;
            this.tabControlLinkOrigin.Name = "tabControlLinkOrigin";
            this.tabControlLinkOrigin.SelectedIndex = 0;
            this.tabControlLinkOrigin.Size = new System.Drawing.Size(416, 136);
            this.tabControlLinkOrigin.TabIndex = 6;
            // 
            // NPageOrganizationChartOptions
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelTotalShapes);
            this.Controls.Add(this.label2);
            this.Name = "NPageOrganizationChartOptions";
            this.Load += new System.EventHandler(this.NPageOrganizationChartOptions_Load);
            ((System.ComponentModel.ISupportInitialize)(DataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCountOfNodes)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageVariable.ResumeLayout(false);
            this.tabPageWithParent.ResumeLayout(false);
            this.tabPageVertical.ResumeLayout(false);
            this.tabControlLinkOrigin.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        //--------------------------------------------------------------------------------
        void InitialOrgChart() 
        {
            // Level numbers 1 to 4 are written explicitly, and column 3 is left at its default
            // empty text. RowChanged is not yet subscribed, so these adds run no range check.
            DataRow row = m_DataTable.NewRow();
            row[0] = 1;
            row[1] = 2;
            row[2] = ShapeStyle.RoundedRectangle;
            m_DataTable.Rows.Add(row);

            row = m_DataTable.NewRow();
            row[0] = 2; 
            row[1] = 1;
            row[2] = ShapeStyle.Ellipse;
            m_DataTable.Rows.Add(row);
            
            row = m_DataTable.NewRow();
            row[0] = 3; 
            row[1] = 2;
            row[2] = ShapeStyle.Rectangle;
            m_DataTable.Rows.Add(row);
            
            row = m_DataTable.NewRow();
            row[0] = 4; 
            row[1] = 3;
            row[2] = ShapeStyle.RoundedRectangle;
            m_DataTable.Rows.Add(row);

            // Four rows match the spinner's starting value of 4, so later spinner changes add or
            // remove rows from this point.
            m_CurrentLevelsCount = 4;
        }
        //--------------------------------------------------------------------------------
        void InitializeDataTable() 
        { 
            m_DataTable = new DataTable("DataTable");

            // The order of these Add calls fixes the column positions used everywhere else, e.g.
            // row[1] for the shapes count, so inserting a column here shifts every index.
            DataColumn col1 = new DataColumn("Level",typeof(int));
            // Level numbers are assigned explicitly when rows are created. Marking the column
            // ReadOnly keeps users from editing them in the grid.
            col1.AutoIncrementSeed = 1;
            col1.ReadOnly = true;
            DataColumn col2 = new DataColumn("Shapes Count", typeof(int));
            // Rows added by the levels spinner leave column 1 unset, so they start with 3 shapes.
            col2.DefaultValue = 3;
            DataColumn col3 = new DataColumn("Shapes Style", typeof(ShapeStyle));
            col3.DefaultValue = ShapeStyle.Rectangle;
            DataColumn col4 = new DataColumn("Shapes Text", typeof(string));
            col4.DefaultValue = "";

            m_DataTable.Columns.Add(col1);
            m_DataTable.Columns.Add(col2);
            m_DataTable.Columns.Add(col3);
            m_DataTable.Columns.Add(col4);
            
            // A custom table style replaces the grid's automatic columns, which lets the style
            // column show a combo instead of a text box.
            DataGridTableStyle gridStyle = new DataGridTableStyle();
            gridStyle.RowHeadersVisible = false;
            gridStyle.PreferredColumnWidth = 100;

            DataGridColumnStyle textColStyle = null;
            for (int i = 0; i < m_DataTable.Columns.Count; i++) 
            {
                // Each column index gets its own column style. A column added to the table needs
                // its own case here to be bound.
                switch (i) 
                {
                    case 0:
                        {
                            textColStyle = new DataGridTextBoxColumn();
                            textColStyle.HeaderText = "Level";
                            break;
                        }
                    case 1:
                        {
                            textColStyle = new DataGridTextBoxColumn();
                            textColStyle.HeaderText = "Shapes Count";
                            break;
                        }
                    case 2:
                        {    
                            Type t = typeof(ShapeStyle);
                            ArrayList list = new ArrayList();
                            // Public static fields of an enum are its members in declaration
                            // order, so the combo lists every ShapeStyle name.
                            FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Static);
                            foreach (FieldInfo field in fields) 
                                list.Add(field.Name);
                            // The combo is filled with the enum member names collected above, in
                            // declaration order.
                            textColStyle = new NDataGridComboBoxColumnStyle(list, true);
                            textColStyle.HeaderText = "Shapes Style";
                            break;
                        }
                    case 3:
                        {
                            textColStyle = new DataGridTextBoxColumn();
                            textColStyle.HeaderText = "Shapes Text";
                            break;
                        }
                    default :
                        break;
                }
                
                // MappingName is taken from the header text, so each header must spell its
                // DataTable column name exactly ("Level", "Shapes Count", ...); renaming either
                // side unbinds that column.
                textColStyle.MappingName = textColStyle.HeaderText;
                gridStyle.GridColumnStyles.Add(textColStyle);
            }
            
            // The grid binds to this view rather than to the table, so the AllowNew and
            // AllowDelete limits apply only to grid editing. Code still adds and removes rows on
            // m_DataTable directly.
            DataView dataView = new DataView(m_DataTable);
            this.DataGrid.DataSource = dataView;
            // New and deleted rows are blocked in the grid because the level count is changed only
            // through numericUpDownLevels.
            dataView.AllowNew = false;
            dataView.AllowDelete = false;

            gridStyle.DataGrid = DataGrid;
            // Must equal the table name given in InitializeDataTable ("DataTable"), or the grid
            // ignores this style.
            gridStyle.MappingName = "DataTable";
            // Set other properties.
            gridStyle.GridLineColor = DataGrid.GridLineColor;
            // Copies the grid's colors and fonts onto the style so that, once the style is
            // attached, the grid looks the same as it did with its own settings.
            gridStyle.BackColor = DataGrid.BackColor;
            gridStyle.ForeColor = DataGrid.ForeColor;
            gridStyle.HeaderBackColor = DataGrid.HeaderBackColor;
            gridStyle.HeaderFont = DataGrid.HeaderFont;
            gridStyle.HeaderForeColor = DataGrid.HeaderForeColor;
            gridStyle.LinkColor = DataGrid.LinkColor;
            gridStyle.SelectionBackColor = DataGrid.SelectionBackColor;
            gridStyle.SelectionForeColor = DataGrid.SelectionForeColor;
            DataGrid.TableStyles.Add(gridStyle);

            // Subscribed last, so the rows added by InitialOrgChart during construction do not
            // trigger validation or a diagram refresh.
            m_DataTable.RowChanged += new DataRowChangeEventHandler(m_DataTable_RowChanged);
        }

        //--------------------------------------------------------------------------------
        public int CalculateTotalShapes() 
        {
            int total = 0;
            // Sub-index 0 is the grid mode, where the total is the sum of shape counts over all
            // levels. With the starting rows that is 2+1+2+3 = 8. Any other mode uses one parent
            // plus its children, so the default of 4 children gives 5.
            if ( ((NPageDiagramSelect)m_WizardForm.SelectTemplatePage.Controls[0]).m_iSubIndex == (int)OrganizationChartSubTemplates.VariablePersonsAtLevel) 
            {		
                // Column 1 always holds an int here, from InitialOrgChart, the column default of
                // 3, or the clamp in RowChanged.
                foreach (DataRow row in m_DataTable.Rows)
                    total += (int)row[1];
            } 
            else 		
                total = (int)numericUpDownCountOfNodes.Value + 1;// 1 -Parent
            return total;
        }

        //--------------------------------------------------------------------------------
        internal  override void UpdateSettings(ZenlaRenTemplateBase template)
        {
            // For any other template type the method returns early, leaving both the template and
            // labelTotalShapes unchanged.
            if (!(template is NOrganizationChartTemplate))
                return;
            NOrganizationChartTemplate orgTemplate = (NOrganizationChartTemplate)template;

            // This takes the counter rather than Rows.Count. The two agree after the spinner
            // handler, which resets the counter to the spinner value.
            orgTemplate.m_nLevels = m_CurrentLevelsCount;
            // The template receives this same table instance, not a copy, so later grid edits are
            // visible to it.
            orgTemplate.m_DataTable = m_DataTable;
            // Sent in every mode, even when the grid mode ignores a single parent's child count.
            orgTemplate.m_nCountOfNodes = (int)numericUpDownCountOfNodes.Value;
            // Casts the selected position straight to the enum, so the combo items must stay in
            // enum declaration order with no extra entries.
            orgTemplate.m_ParentAlign = (ParentAlign)comboBoxParentAlign.SelectedIndex;
            // Same rule as the align combo: the position is taken as the ParentOrigin value.
            orgTemplate.m_ParentOrigin = (ParentOrigin)comboBoxParentOrigin.SelectedIndex;
            // Item 0 of comboBoxLinkOrigin is "Left", so true means links start on the left side.
            orgTemplate.m_bLeftLinkOrigin = (comboBoxLinkOrigin.SelectedIndex == 0);
            // The total label is only refreshed here, after the template has been given the
            // settings.
            labelTotalShapes.Text = CalculateTotalShapes().ToString();
        }
        //--------------------------------------------------------------------------------
        internal override void UpdateControls(int index)
        {
            // Index 0 shows the grid page. Index 1 shows the parent page with horizontal links,
            // and any other index shows it with vertical links.
            if (index == (int)OrganizationChartSubTemplates.VariablePersonsAtLevel) 
            {
                tabControl1.SelectedIndex = 0;	
            } 
            else 
            {			
                tabControl1.SelectedIndex = 1;
                // Only the vertical page shows the link-side combo, but UpdateSettings sends
                // m_bLeftLinkOrigin from its selection in every mode.
                if (index == (int)OrganizationChartSubTemplates.SingleParentHorizontal) 
                    tabControlLinkOrigin.SelectedIndex = 0;
                else
                    tabControlLinkOrigin.SelectedIndex = 1;
            }
        }

        //--------------------------------------------------------------------------------
        private void NPageOrganizationChartOptions_Load(object sender, System.EventArgs e)
        {
        }
        //--------------------------------------------------------------------------------
        private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
        {
            // Appends levels up to the spinner value. Each new row takes the next level number and
            // the column default of 3 shapes.
            while (m_CurrentLevelsCount < numericUpDownLevels.Value) 
            {		
                // Each Rows.Add raises RowChanged, which runs the range check and UpdateDiagram.
                // Going from 4 to 7 levels therefore refreshes the diagram three times inside this
                // loop and once more at the end.
                DataRow row = m_DataTable.NewRow();
                row[0] = m_CurrentLevelsCount + 1;
                // Column 1 is left unset so it takes the default of 3, and column 3 takes the
                // empty default text.
                row[2] = ShapeStyle.Rectangle;
                m_DataTable.Rows.Add(row);
                m_CurrentLevelsCount++;
            }
            // Removes levels from the end only, so the remaining rows keep consecutive level
            // numbers starting at 1. The row-count check stops the loop on an empty table.
            while (m_CurrentLevelsCount > numericUpDownLevels.Value && m_DataTable.Rows.Count > 0) 
            {
                // Removed rows are discarded together with any edits made to them. Going 4 → 2 → 4
                // brings back levels 3 and 4 with 3 shapes and Rectangle, not their earlier
                // values.
                m_DataTable.Rows.RemoveAt(m_DataTable.Rows.Count - 1);
                m_CurrentLevelsCount--;
            }
            // Syncs the counter to the spinner even if the removal loop stopped early on an empty
            // table.
            m_CurrentLevelsCount = (int)numericUpDownLevels.Value;
            UpdateDiagram();
        }
        //--------------------------------------------------------------------------------
        private void m_DataTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // Column 1 is typed int and defaults to 3, so the cast holds for rows added here. The
            // allowed range 1..20 matches the Maximum of numericUpDownCountOfNodes.
            int val = (int)e.Row[1];
            if( val < 1 || val > 20 )
            {
                MessageBox.Show("Value must be between 1 and 20.","Value out of range",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                // Writing the clamped value back raises RowChanged again. The value is then in
                // range, so the second pass shows no warning and only refreshes the diagram.
                e.Row[1] = val > 20 ? 20 : 1;
            }
            UpdateDiagram();
        }
        //--------------------------------------------------------------------------------
        private void numericUpDownCountOfNodes_ValueChanged(object sender, System.EventArgs e)
        {
            // The preview is rebuilt from the current control values. The child count is read by
            // UpdateSettings and CalculateTotalShapes only when they run.
            UpdateDiagram();
        }
        //--------------------------------------------------------------------------------
        private void comboBoxParentAlign_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Any change of selection refreshes the preview. Because the position is cast to the
            // enum, the item order set in the constructor must stay as it is.
            UpdateDiagram();
        }
        //--------------------------------------------------------------------------------
        private void comboBoxParentOrigin_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateDiagram();
        }
        //--------------------------------------------------------------------------------
        private void comboBoxLinkOrigin_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Position 0 means links start on the left and any other position means right, as read
            // in UpdateSettings.
            UpdateDiagram();
        }
	}
}
