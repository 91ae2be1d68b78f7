/*
 * Graph template options page with three layouts: circle (node count and radius), triangle (levels
 * and connect) and rectangle (rows, columns and connect). Each control change calls the inherited
 * UpdateDiagram, which reaches UpdateSettings. UpdateSettings copies every value into
 * NGraphTemplate, whatever the layout. It then sets the total label through CalculateTotalShapes,
 * which reads the chosen sub-template from the selection page. UpdateControls picks the visible
 * tab from that same sub-template index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.Diagram.Templates;
using ZenlaRen.UIControls;

namespace ZenlaRen.Diagram.Wizard
{
	[System.ComponentModel.ToolboxItem(false)]
	internal class NPageGraphOptions : NPageOptionsBase
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label labelNodesCount;
		private System.Windows.Forms.NumericUpDown numericUpDownNodesCount;
		private System.Windows.Forms.Label labelApproximate;
		private System.Windows.Forms.NumericUpDown numericUpDownColumns;
		private System.Windows.Forms.Label labelColumns;
		private System.Windows.Forms.Label labelTotalShapes;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// The tab shown is chosen by UpdateControls from the sub-template index; the control sits
		/// 24 pixels above the page's top edge.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageCircle;
		private System.Windows.Forms.TabPage tabPageRectangle;
		private System.Windows.Forms.TabPage tabPageTriangle;
		private System.Windows.Forms.Label labelLevels;
		private System.Windows.Forms.NumericUpDown numericUpDownLevels;
		private System.Windows.Forms.NumericUpDown numericUpDownRows;
		private System.Windows.Forms.Label labelRows;
		private System.Windows.Forms.CheckBox checkBoxRectConnected;
		private System.Windows.Forms.CheckBox checkBoxTriangleConnected;
		/// <summary>
		/// Holds the circle radius in the wizard's current measurement unit.
		/// </summary>
		private NMeasurementNumericUpDown numericUpDownApproximate;


		public NPageGraphOptions( ZenlaRenWizardForm form)
			: base(form)
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it replaces the designer's value of 50 with
			// one scaled to the current unit.
			InitNumericUpDownControls();
		}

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

		private void InitializeComponent()
		{
			this.labelNodesCount = new System.Windows.Forms.Label();
			this.numericUpDownNodesCount = new System.Windows.Forms.NumericUpDown();
			this.labelApproximate = new System.Windows.Forms.Label();
			this.numericUpDownColumns = new System.Windows.Forms.NumericUpDown();
			this.labelColumns = new System.Windows.Forms.Label();
			this.labelTotalShapes = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageCircle = new System.Windows.Forms.TabPage();
			this.numericUpDownApproximate = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
			this.tabPageTriangle = new System.Windows.Forms.TabPage();
			this.checkBoxTriangleConnected = new System.Windows.Forms.CheckBox();
			this.labelLevels = new System.Windows.Forms.Label();
			this.numericUpDownLevels = new System.Windows.Forms.NumericUpDown();
			this.tabPageRectangle = new System.Windows.Forms.TabPage();
			this.checkBoxRectConnected = new System.Windows.Forms.CheckBox();
			this.numericUpDownRows = new System.Windows.Forms.NumericUpDown();
			this.labelRows = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodesCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumns)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageCircle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownApproximate)).BeginInit();
			this.tabPageTriangle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).BeginInit();
			this.tabPageRectangle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRows)).BeginInit();
			this.SuspendLayout();
			// 
			// labelNodesCount
			// 
			this.labelNodesCount.Location = new System.Drawing.Point(8, 18);
			this.labelNodesCount.Name = "labelNodesCount";
			this.labelNodesCount.Size = new System.Drawing.Size(152, 16);
			this.labelNodesCount.TabIndex = 0;
			this.labelNodesCount.Text = "Nodes on the Circumference:";
			this.labelNodesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownNodesCount
			// 
			this.numericUpDownNodesCount.Location = new System.Drawing.Point(160, 16);
			this.numericUpDownNodesCount.Maximum = new decimal(new int[] {
																							 20,
																							 0,
																							 0,
																							 0});
			this.numericUpDownNodesCount.Minimum = new decimal(new int[] {
																							 3,
																							 0,
																							 0,
																							 0});
			this.numericUpDownNodesCount.Name = "numericUpDownNodesCount";
			this.numericUpDownNodesCount.Size = new System.Drawing.Size(72, 20);
			this.numericUpDownNodesCount.TabIndex = 1;
			this.numericUpDownNodesCount.Value = new decimal(new int[] {
																						  6,
																						  0,
																						  0,
																						  0});
			this.numericUpDownNodesCount.ValueChanged += new System.EventHandler(this.numericUpDownNodesCount_ValueChanged);
			// 
			// labelApproximate
			// 
			this.labelApproximate.Location = new System.Drawing.Point(96, 45);
			this.labelApproximate.Name = "labelApproximate";
			this.labelApproximate.Size = new System.Drawing.Size(56, 16);
			this.labelApproximate.TabIndex = 2;
			this.labelApproximate.Text = "Radius:";
			this.labelApproximate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownColumns
			// 
			this.numericUpDownColumns.Location = new System.Drawing.Point(72, 16);
			this.numericUpDownColumns.Maximum = new decimal(new int[] {
																						 20,
																						 0,
																						 0,
																						 0});
			this.numericUpDownColumns.Minimum = new decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 0});
			this.numericUpDownColumns.Name = "numericUpDownColumns";
			this.numericUpDownColumns.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownColumns.TabIndex = 1;
			this.numericUpDownColumns.Value = new decimal(new int[] {
																					   5,
																					   0,
																					   0,
																					   0});
			this.numericUpDownColumns.ValueChanged += new System.EventHandler(this.numericUpDownColumns_ValueChanged);
			// 
			// labelColumns
			// 
			this.labelColumns.Location = new System.Drawing.Point(8, 16);
			this.labelColumns.Name = "labelColumns";
			this.labelColumns.Size = new System.Drawing.Size(56, 20);
			this.labelColumns.TabIndex = 0;
			this.labelColumns.Text = "&Columns:";
			this.labelColumns.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelTotalShapes
			// 
			this.labelTotalShapes.Location = new System.Drawing.Point(112, 288);
			this.labelTotalShapes.Name = "labelTotalShapes";
			this.labelTotalShapes.Size = new System.Drawing.Size(88, 16);
			this.labelTotalShapes.TabIndex = 25;
			this.labelTotalShapes.Tag = "";
			this.labelTotalShapes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 288);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 16);
			this.label7.TabIndex = 24;
			this.label7.Text = "Total Nodes Count:";
			// 
			// tabControl1
			// 
			this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tabControl1.Controls.Add(this.tabPageCircle);
			this.tabControl1.Controls.Add(this.tabPageTriangle);
			this.tabControl1.Controls.Add(this.tabPageRectangle);
			this.tabControl1.Location = new System.Drawing.Point(0, -24);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(368, 304);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPageCircle
			// 
			this.tabPageCircle.Controls.Add(this.numericUpDownApproximate);
			this.tabPageCircle.Controls.Add(this.numericUpDownNodesCount);
			this.tabPageCircle.Controls.Add(this.labelNodesCount);
			this.tabPageCircle.Controls.Add(this.labelApproximate);
			this.tabPageCircle.Location = new System.Drawing.Point(4, 25);
			this.tabPageCircle.Name = "tabPageCircle";
			this.tabPageCircle.Size = new System.Drawing.Size(360, 275);
			this.tabPageCircle.TabIndex = 0;
			this.tabPageCircle.Text = "Circle";
			// 
			// numericUpDownApproximate
			// 
			this.numericUpDownApproximate.Location = new System.Drawing.Point(160, 43);
			this.numericUpDownApproximate.Maximum = new decimal(new int[] {
																								 10000,
																								 0,
																								 0,
																								 0});
			this.numericUpDownApproximate.Name = "numericUpDownApproximate";
			this.numericUpDownApproximate.Size = new System.Drawing.Size(72, 20);
			this.numericUpDownApproximate.TabIndex = 4;
			this.numericUpDownApproximate.Value = new decimal(new int[] {
																								50,
																								0,
																								0,
																								0});
			this.numericUpDownApproximate.ValueChanged += new System.EventHandler(this.numericUpDownApproximate_ValueChanged);
			// 
			// tabPageTriangle
			// 
			this.tabPageTriangle.Controls.Add(this.checkBoxTriangleConnected);
			this.tabPageTriangle.Controls.Add(this.labelLevels);
			this.tabPageTriangle.Controls.Add(this.numericUpDownLevels);
			this.tabPageTriangle.Location = new System.Drawing.Point(4, 25);
			this.tabPageTriangle.Name = "tabPageTriangle";
			this.tabPageTriangle.Size = new System.Drawing.Size(360, 275);
			this.tabPageTriangle.TabIndex = 2;
			this.tabPageTriangle.Text = "Triangle";
			// 
			// checkBoxTriangleConnected
			// 
			this.checkBoxTriangleConnected.Checked = true;
			this.checkBoxTriangleConnected.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxTriangleConnected.Location = new System.Drawing.Point(8, 72);
			this.checkBoxTriangleConnected.Name = "checkBoxTriangleConnected";
			this.checkBoxTriangleConnected.Size = new System.Drawing.Size(112, 20);
			this.checkBoxTriangleConnected.TabIndex = 30;
			this.checkBoxTriangleConnected.Text = "&Connect Nodes";
			this.checkBoxTriangleConnected.CheckedChanged += new System.EventHandler(this.checkBoxTriangleConnected_CheckedChanged);
			// 
			// labelLevels
			// 
			this.labelLevels.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelLevels.Location = new System.Drawing.Point(8, 16);
			this.labelLevels.Name = "labelLevels";
			this.labelLevels.Size = new System.Drawing.Size(40, 20);
			this.labelLevels.TabIndex = 28;
			this.labelLevels.Text = "&Levels:";
			this.labelLevels.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownLevels
			// 
			this.numericUpDownLevels.Location = new System.Drawing.Point(56, 16);
			this.numericUpDownLevels.Maximum = new decimal(new int[] {
																						 20,
																						 0,
																						 0,
																						 0});
			this.numericUpDownLevels.Minimum = new decimal(new int[] {
																						 1,
																						 0,
																						 0,
																						 0});
			this.numericUpDownLevels.Name = "numericUpDownLevels";
			this.numericUpDownLevels.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownLevels.TabIndex = 29;
			this.numericUpDownLevels.Value = new decimal(new int[] {
																					   5,
																					   0,
																					   0,
																					   0});
			this.numericUpDownLevels.ValueChanged += new System.EventHandler(this.numericUpDownLevels_ValueChanged_1);
			// 
			// tabPageRectangle
			// 
			this.tabPageRectangle.Controls.Add(this.checkBoxRectConnected);
			this.tabPageRectangle.Controls.Add(this.numericUpDownRows);
			this.tabPageRectangle.Controls.Add(this.labelRows);
			this.tabPageRectangle.Controls.Add(this.numericUpDownColumns);
			this.tabPageRectangle.Controls.Add(this.labelColumns);
			this.tabPageRectangle.Location = new System.Drawing.Point(4, 25);
			this.tabPageRectangle.Name = "tabPageRectangle";
			this.tabPageRectangle.Size = new System.Drawing.Size(360, 275);
			this.tabPageRectangle.TabIndex = 1;
			this.tabPageRectangle.Text = "Rectangle";
			// 
			// checkBoxRectConnected
			// 
			this.checkBoxRectConnected.Checked = true;
			this.checkBoxRectConnected.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxRectConnected.Location = new System.Drawing.Point(16, 96);
			this.checkBoxRectConnected.Name = "checkBoxRectConnected";
			this.checkBoxRectConnected.Size = new System.Drawing.Size(112, 20);
			this.checkBoxRectConnected.TabIndex = 4;
			this.checkBoxRectConnected.Text = "C&onnect Nodes";
			this.checkBoxRectConnected.CheckedChanged += new System.EventHandler(this.checkBoxRectConnected_CheckedChanged);
			// 
			// numericUpDownRows
			// 
			this.numericUpDownRows.Location = new System.Drawing.Point(72, 48);
			this.numericUpDownRows.Maximum = new decimal(new int[] {
																					  20,
																					  0,
																					  0,
																					  0});
			this.numericUpDownRows.Minimum = new decimal(new int[] {
																					  1,
																					  0,
																					  0,
																					  0});
			this.numericUpDownRows.Name = "numericUpDownRows";
			this.numericUpDownRows.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownRows.TabIndex = 3;
			this.numericUpDownRows.Value = new decimal(new int[] {
																				   4,
																				   0,
																				   0,
																				   0});
			this.numericUpDownRows.ValueChanged += new System.EventHandler(this.numericUpDownRows_ValueChanged_1);
			// 
			// labelRows
			// 
			this.labelRows.Location = new System.Drawing.Point(24, 48);
			this.labelRows.Name = "labelRows";
			this.labelRows.Size = new System.Drawing.Size(40, 20);
			this.labelRows.TabIndex = 2;
			this.labelRows.Text = "&Rows:";
			this.labelRows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// NPageGraphOptions
			// 
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.labelTotalShapes);
			this.Controls.Add(this.label7);
			this.Name = "NPageGraphOptions";
			this.Load += new System.EventHandler(this.NPageGraphOptions_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownNodesCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownColumns)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageCircle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownApproximate)).EndInit();
			this.tabPageTriangle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).EndInit();
			this.tabPageRectangle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRows)).EndInit();
			this.ResumeLayout(false);
		}

		public void InitNumericUpDownControls()
		{
			// approximate
			numericUpDownApproximate.MeasurementUnit = m_WizardForm.m_curMeasurementUnit;

			ZenlaRen.Utility.NMeasureUnitConverter measureConverter = 
				m_WizardForm.m_RealControl.m_Manager.m_UnitConverter;

			// Saves the shared converter's current setting so RestoreConvertion can put it back
			// after the temporary inch conversion.
			measureConverter.StoreConvertion();
			measureConverter.SetConvertion(ZenlaRen.Utility.MeasurementUnit.Inch,
				m_WizardForm.m_curMeasurementUnit);
			float scaleX = measureConverter.GetScaleX();
			float scaleY = measureConverter.GetScaleY();
			// Root mean square of the two axis scales; with both at 2 the scale is 2, so the
			// default radius becomes 100.
			float scale = (float)System.Math.Sqrt((scaleX * scaleX + scaleY * scaleY ) /2);

			numericUpDownApproximate.Value = (decimal)(50 * scale);

			measureConverter.RestoreConvertion();
		}

		private int CalculateTotalShapes()
		{
			int total = 0;
			// The sub-template index comes from the first control of the selection page; if that
			// control is not NPageDiagramSelect, the cast throws InvalidCastException.
			int tmpType = ((NPageDiagramSelect)m_WizardForm.SelectTemplatePage.Controls[0]).m_iSubIndex;

			if (tmpType == (int)GraphSubTemplates.RectangularGrid)		// rectangle graph
			{
				// Rectangular grid: columns times rows, so the defaults of 5 and 4 give 20.
				total = (int)numericUpDownColumns.Value * 
					(int)numericUpDownRows.Value;
			}
			else if (tmpType == (int)GraphSubTemplates.CircleWithCenter)
			{
				// The circumference count plus one, so the default 6 gives 7.
				total = (int)numericUpDownNodesCount.Value + 1;
			}
			else if (tmpType == (int)GraphSubTemplates.TriangularGrid)	// triangle graph
			{
				int levels = (int)numericUpDownLevels.Value;
				// Triangular number of the levels: 5 levels give 6 × 5 / 2 = 15.
				total = (1 + levels) * levels / 2;
			}
			else
			{
				// Any other sub-template uses the circumference count alone.
				total = (int)numericUpDownNodesCount.Value;
			}

			return total;
		}

		internal override void UpdateSettings( ZenlaRenTemplateBase template )
		{
			if ( !(template is NGraphTemplate ) )
				return;
			NGraphTemplate template1 = (NGraphTemplate)template;
			// Every field is copied whichever layout is active, so the template always holds the
			// values of all three tabs.
			template1.m_nNodeCount = (int)numericUpDownNodesCount.Value;
			template1.m_fRadius = (float)numericUpDownApproximate.Value;
			template1.m_nRows = (int)numericUpDownRows.Value;
			template1.m_nColumns = (int)numericUpDownColumns.Value;
			template1.m_nLevels = (int)numericUpDownLevels.Value;
			template1.m_bRectConnected = checkBoxRectConnected.Checked;
			template1.m_bTriangleConnected = checkBoxTriangleConnected.Checked;
			
			// set total count
			labelTotalShapes.Text = CalculateTotalShapes().ToString();
		}

		/// <summary>
		/// The tab indexes follow the order the pages were added (Circle, Triangle, Rectangle):
		/// rectangular maps to 2, triangular to 1, and every other index to the circle page.
		/// </summary>
		internal override void UpdateControls( int index)
		{
			int tmpType = index;

			if (tmpType == (int)GraphSubTemplates.RectangularGrid)		// rectangle graph
			{
				tabControl1.SelectedIndex = 2;
			}
			else if (tmpType == (int)GraphSubTemplates.TriangularGrid)
			{
				tabControl1.SelectedIndex = 1;
			}
			else
			{
				tabControl1.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Like the other change handlers, this rebuilds the preview or, when preview is off, only
		/// updates the template settings.
		/// </summary>
		private void numericUpDownNodesCount_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownColumns_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownLevels_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownRows_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void NPageGraphOptions_Load(object sender, System.EventArgs e)
		{
		}

		private void checkBoxRectConnected_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void checkBoxTriangleConnected_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownApproximate_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();		
		}
	}
}
