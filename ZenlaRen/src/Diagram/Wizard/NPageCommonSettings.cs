/*
 * Builds the wizard page for settings that every diagram template shares: connector end styles,
 * spacing between nodes, node size, style and text, and whether to clear the current diagram. The
 * constructor fills the three style combos from enums and converts default millimetre sizes into
 * the wizard's current unit. Every control's change handler calls UpdateDiagram, which writes the
 * page's values into the template held by the select page's first control. In preview mode it goes
 * through UpdateDiagramFromPage instead, which also asks the template settings page to apply its
 * own values afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.Templates;

namespace ZenlaRen.Diagram.Wizard
{
	internal class NPageCommonSettings : NPageOptionsBase
	{
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private ZenlaRen.UIControls.NGroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxToConnectorStyle;
		private System.Windows.Forms.ComboBox comboBoxFromConnectorStyle;
		private System.Windows.Forms.Label label7;
		private ZenlaRen.UIControls.NGroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxShapesText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox comboBoxShapesStyle;
		/// <summary>
		/// These are internal so other wizard code can reach them; their values are in the wizard's
		/// current measurement unit, as set by InitNumericUpDownControls.
		/// </summary>
		internal ZenlaRen.UIControls.NMeasurementNumericUpDown numericUpDownWidth;
		internal ZenlaRen.UIControls.NMeasurementNumericUpDown numericUpDownHeight;
		internal ZenlaRen.UIControls.NMeasurementNumericUpDown numericUpDownHorizontal;
		internal ZenlaRen.UIControls.NMeasurementNumericUpDown numericUpDownVertical;
		private ZenlaRen.UIControls.NGroupBox shapesSizeGroupBox;
		private System.Windows.Forms.CheckBox checkBoxClear;
		private System.Windows.Forms.Label label8;

		/// <summary>
		/// Nothing in this class assigns it, so Dispose only disposes it if other code sets it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NPageCommonSettings(ZenlaRenWizardForm form) : base(form)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The defaults are a rounded rectangle for shapes, a circle on the start connector and
			// an arrow on the end connector. UpdateSettings later casts the selected index back to
			// these enums.
			Utility.NSystem.FillComboFromEnum(comboBoxShapesStyle,ShapeStyle.RoundedRectangle,typeof(ShapeStyle),true);
			Utility.NSystem.FillComboFromEnum(comboBoxFromConnectorStyle,ConnectorStyle.Circle,typeof(ConnectorStyle),true);
			Utility.NSystem.FillComboFromEnum(comboBoxToConnectorStyle,ConnectorStyle.Arrow,typeof(ConnectorStyle),true);
			// This runs after InitializeComponent, so the designer's fixed values are replaced by
			// unit-converted ones.
			InitNumericUpDownControls();
		}

		#region General

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.numericUpDownHorizontal = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
			this.numericUpDownVertical = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
			this.groupBox1 = new ZenlaRen.UIControls.NGroupBox();
			this.groupBox2 = new ZenlaRen.UIControls.NGroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.comboBoxToConnectorStyle = new System.Windows.Forms.ComboBox();
			this.comboBoxFromConnectorStyle = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxShapesText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxShapesStyle = new System.Windows.Forms.ComboBox();
			this.numericUpDownWidth = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
			this.numericUpDownHeight = new ZenlaRen.UIControls.NMeasurementNumericUpDown();
			this.shapesSizeGroupBox = new ZenlaRen.UIControls.NGroupBox();
			this.checkBoxClear = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownHorizontal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownVertical)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth))
				.BeginInit();
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownHeight)).BeginInit();
			this.shapesSizeGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 26);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 17);
			this.label6.TabIndex = 0;
			this.label6.Text = "Horizontal:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(160, 26);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(48, 17);
			this.label5.TabIndex = 2;
			this.label5.Text = "Vertical:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownHorizontal
			// 
			this.numericUpDownHorizontal.Location = new System.Drawing.Point(
				67, 24);
			this.numericUpDownHorizontal.Maximum = new System.Decimal(
				new int[] {10000, 0, 0, 0});
			this.numericUpDownHorizontal.Name = "numericUpDownHorizontal";
			this.numericUpDownHorizontal.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownHorizontal.TabIndex = 1;
			this.numericUpDownHorizontal.Value = new System.Decimal(
				new int[] {10, 0, 0, 0});
			this.numericUpDownHorizontal.ValueChanged += new System.EventHandler(
				this.numericUpDownHorizontal_ValueChanged_1);
			// 
			// numericUpDownVertical
			// 
			this.numericUpDownVertical.Location = new System.Drawing.Point(
				211, 24);
			this.numericUpDownVertical.Maximum = new System.Decimal(
				new int[] {10000, 0, 0, 0});
			this.numericUpDownVertical.Name = "numericUpDownVertical";
			this.numericUpDownVertical.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownVertical.TabIndex = 3;
			this.numericUpDownVertical.Value = new System.Decimal(
				new int[] {10, 0, 0, 0});
			this.numericUpDownVertical.ValueChanged += new System.EventHandler(
				this.numericUpDownVertical_ValueChanged_1);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.numericUpDownHorizontal);
			this.groupBox1.Controls.Add(this.numericUpDownVertical);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(2, 57);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 55);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Distance between nodes";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.comboBoxToConnectorStyle);
			this.groupBox2.Controls.Add(this.comboBoxFromConnectorStyle);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(2, 2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(360, 55);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Connectors styles";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(182, 26);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(24, 17);
			this.label8.TabIndex = 2;
			this.label8.Text = "To:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxToConnectorStyle
			// 
			this.comboBoxToConnectorStyle.DropDownStyle = System.Windows.Forms
				.ComboBoxStyle.DropDownList;
			this.comboBoxToConnectorStyle.ItemHeight = 13;
			this.comboBoxToConnectorStyle.Location = new System.Drawing.Point(
				211, 24);
			this.comboBoxToConnectorStyle.Name = "comboBoxToConnectorStyle";
			this.comboBoxToConnectorStyle.Size = new System.Drawing.Size(104, 21);
			this.comboBoxToConnectorStyle.TabIndex = 3;
			this.comboBoxToConnectorStyle.SelectedIndexChanged += new System
				.EventHandler(this.comboBoxToConnectorStyle_SelectedIndexChanged);
			// 
			// comboBoxFromConnectorStyle
			// 
			this.comboBoxFromConnectorStyle.DropDownStyle = System.Windows.Forms
				.ComboBoxStyle.DropDownList;
			this.comboBoxFromConnectorStyle.ItemHeight = 13;
			this.comboBoxFromConnectorStyle.Location = new System.Drawing.Point(
				67, 24);
			this.comboBoxFromConnectorStyle.Name = "comboBoxFromConnectorStyle";
			this.comboBoxFromConnectorStyle.Size = new System.Drawing.Size(104, 21);
			this.comboBoxFromConnectorStyle.TabIndex = 1;
			this.comboBoxFromConnectorStyle.SelectedIndexChanged += new System
				.EventHandler(this.comboBoxFromConnectorStyle_SelectedIndexChanged);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(30, 26);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(34, 17);
			this.label7.TabIndex = 0;
			this.label7.Text = "From:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(168, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 20);
			this.label3.TabIndex = 2;
			this.label3.Text = "Height:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 26);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 17);
			this.label4.TabIndex = 0;
			this.label4.Text = "Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 79);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 17);
			this.label1.TabIndex = 6;
			this.label1.Text = "Text:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxShapesText
			// 
			this.textBoxShapesText.Location = new System.Drawing.Point(67, 79);
			this.textBoxShapesText.Multiline = true;
			this.textBoxShapesText.Name = "textBoxShapesText";
			this.textBoxShapesText.Size = new System.Drawing.Size(245, 86);
			this.textBoxShapesText.TabIndex = 7;
			this.textBoxShapesText.Text = "";
			this.textBoxShapesText.TextChanged += new System.EventHandler(
				this.textBoxShapesText_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(40, 17);
			this.label2.TabIndex = 4;
			this.label2.Text = "Style:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxShapesStyle
			// 
			this.comboBoxShapesStyle.DropDownStyle = System.Windows.Forms
				.ComboBoxStyle.DropDownList;
			this.comboBoxShapesStyle.ItemHeight = 13;
			this.comboBoxShapesStyle.Location = new System.Drawing.Point(67, 51);
			this.comboBoxShapesStyle.Name = "comboBoxShapesStyle";
			this.comboBoxShapesStyle.Size = new System.Drawing.Size(224, 21);
			this.comboBoxShapesStyle.TabIndex = 5;
			this.comboBoxShapesStyle.SelectedIndexChanged += new System
				.EventHandler(this.comboBoxShapesStyle_SelectedIndexChanged);
			// 
			// numericUpDownWidth
			// 
			this.numericUpDownWidth.Location = new System.Drawing.Point(67, 24);
			this.numericUpDownWidth.Maximum = new System.Decimal(
				new int[] {10000, 0, 0, 0});
			this.numericUpDownWidth.Minimum = new System.Decimal(
				new int[] {1, 0, 0, 65536});
			this.numericUpDownWidth.Name = "numericUpDownWidth";
			this.numericUpDownWidth.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownWidth.TabIndex = 1;
			this.numericUpDownWidth.Value = new System.Decimal(
				new int[] {20, 0, 0, 0});
			this.numericUpDownWidth.ValueChanged += new System.EventHandler(
				this.numericUpDownWidth_ValueChanged_1);
			// 
			// numericUpDownHeight
			// 
			this.numericUpDownHeight.Location = new System.Drawing.Point(
				211, 24);
			this.numericUpDownHeight.Maximum = new System.Decimal(
				new int[] {10000, 0, 0, 0});
			this.numericUpDownHeight.Minimum = new System.Decimal(
				new int[] {1, 0, 0, 65536});
			this.numericUpDownHeight.Name = "numericUpDownHeight";
			this.numericUpDownHeight.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownHeight.TabIndex = 3;
			this.numericUpDownHeight.Value = new System.Decimal(
				new int[] {18, 0, 0, 0});
			this.numericUpDownHeight.ValueChanged += new System.EventHandler(
				this.numericUpDownHeight_ValueChanged_1);
			// 
			// shapesSizeGroupBox
			// 
			this.shapesSizeGroupBox.Controls.Add(this.label3);
			this.shapesSizeGroupBox.Controls.Add(this.label4);
			this.shapesSizeGroupBox.Controls.Add(this.label1);
			this.shapesSizeGroupBox.Controls.Add(this.textBoxShapesText);
			this.shapesSizeGroupBox.Controls.Add(this.label2);
			this.shapesSizeGroupBox.Controls.Add(this.comboBoxShapesStyle);
			this.shapesSizeGroupBox.Controls.Add(this.numericUpDownWidth);
			this.shapesSizeGroupBox.Controls.Add(this.numericUpDownHeight);
			this.shapesSizeGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.shapesSizeGroupBox.Location = new System.Drawing.Point(
				2, 112);
			this.shapesSizeGroupBox.Name = "shapesSizeGroupBox";
			this.shapesSizeGroupBox.Size = new System.Drawing.Size(360, 171);
			this.shapesSizeGroupBox.TabIndex = 2;
			this.shapesSizeGroupBox.TabStop = false;
			this.shapesSizeGroupBox.Text = "Nodes";
			// 
			// checkBoxClear
			// 
			this.checkBoxClear.Location = new System.Drawing.Point(7, 288);
			this.checkBoxClear.Name = "checkBoxClear";
			this.checkBoxClear.Size = new System.Drawing.Size(152, 16);
			this.checkBoxClear.TabIndex = 3;
			this.checkBoxClear.Text = "Clear current diagram";
			// 
			// NPageCommonSettings
			// 
			this.Controls.Add(this.shapesSizeGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.checkBoxClear);
			this.DockPadding.All = 2;
			this.Name = "NPageCommonSettings";
			this.Size = new System.Drawing.Size(364, 309);
			this.Load += new System.EventHandler(this.NPageCommonSettings_Load);
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownHorizontal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownVertical)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth))
				.EndInit();
			((System.ComponentModel.ISupportInitialize)(
				this.numericUpDownHeight)).EndInit();
			this.shapesSizeGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		/// <summary>
		/// Gives all four up-downs the wizard's current unit, then sets defaults given in mmHigh:
		/// 20 for width, 18 for height and 10 for each spacing. Widths and horizontal spacing use
		/// ConvertX, and heights and vertical spacing use ConvertY. Each assignment can raise the
		/// ValueChanged handlers wired in InitializeComponent.
		/// </summary>
		public void InitNumericUpDownControls()
		{
			numericUpDownHeight.MeasurementUnit = m_WizardForm.m_curMeasurementUnit;
			numericUpDownWidth.MeasurementUnit = m_WizardForm.m_curMeasurementUnit;
			numericUpDownHorizontal.MeasurementUnit = m_WizardForm.m_curMeasurementUnit;
			numericUpDownVertical.MeasurementUnit = m_WizardForm.m_curMeasurementUnit;
			Utility.NMeasureUnitConverter converter = m_WizardForm.m_RealControl.m_Manager.m_UnitConverter;
			numericUpDownWidth.Value = (decimal) converter.ConvertX(
				Utility.MeasurementUnit.mmHigh,
				m_WizardForm.m_curMeasurementUnit, 20.0f);
			numericUpDownHeight.Value = (decimal) converter.ConvertY(
				Utility.MeasurementUnit.mmHigh,
				m_WizardForm.m_curMeasurementUnit, 18.0f);
			numericUpDownHorizontal.Value = (decimal)converter.ConvertX(
				Utility.MeasurementUnit.mmHigh,
				m_WizardForm.m_curMeasurementUnit, 10.0f);
			numericUpDownVertical.Value = (decimal)converter.ConvertY(
				Utility.MeasurementUnit.mmHigh,
				m_WizardForm.m_curMeasurementUnit, 10.0f);
		}

		/// <summary>
		/// Does nothing until the select page exists and a control is attached. After that it
		/// copies this page's values into the selected template, then has the template settings
		/// page's first control update the diagram from its own page.
		/// </summary>
		internal override void UpdateDiagramFromPage()
		{
			if (m_WizardForm.SelectTemplatePage == null) return; 
			if (m_Control == null) 
				return;

			ZenlaRenTemplateBase template = ((NPageDiagramSelect)m_WizardForm.SelectTemplatePage.Controls[0]).m_DiagramTemplate;
			UpdateSettings(template);
			((NPageBase)m_WizardForm.TemplateSettingsPage.Controls[0]).UpdateDiagramFromPage();
		}

		internal override void UpdateSettings(ZenlaRenTemplateBase template)
		{
			NDocument doc = m_Control.m_Manager.m_Document;
			doc.Nodes.DefaultShapeProps.Text = textBoxShapesText.Text;
			// These casts treat the combo position as the enum value, so the items must stay in
			// enum order.
			doc.Nodes.DefaultShapeProps.Style = (ShapeStyle)comboBoxShapesStyle.SelectedIndex;
			doc.Links.DefaultLineProps.FromConnector.Style = (ConnectorStyle)comboBoxFromConnectorStyle.SelectedIndex;
			doc.Links.DefaultLineProps.ToConnector.Style = (ConnectorStyle)comboBoxToConnectorStyle.SelectedIndex;
			// Sizes go into the template in the current measurement unit and are not converted
			// back to millimetres.
			template.m_NodeSize.Width = (float)numericUpDownWidth.Value;
			template.m_NodeSize.Height = (float)numericUpDownHeight.Value;
			template.m_Spacing.Width = (float)numericUpDownHorizontal.Value;
			template.m_Spacing.Height = (float)numericUpDownVertical.Value;
			template.m_bClearCurruntDiagram = checkBoxClear.Checked;
		}

		/// <summary>
		/// Outside preview this only writes settings into the template; in preview it takes the
		/// longer path that also refreshes the template settings page.
		/// </summary>
		internal override void UpdateDiagram()
		{
			if(!m_bPreview)
			{
				ZenlaRenTemplateBase template = ((NPageDiagramSelect)m_WizardForm.SelectTemplatePage.Controls[0]).m_DiagramTemplate;
				UpdateSettings(template);
			}
			else
			{
				UpdateDiagramFromPage();
			}
		}
		#region Event methods

		private void NPageCommonSettings_Load(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Each change handler below does the same thing: it pushes the page's state through
		/// UpdateDiagram.
		/// </summary>
		private void comboBoxShapesStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void comboBoxFromConnectorStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void comboBoxToConnectorStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownHorizontal_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownVertical_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownWidth_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownHeight_ValueChanged_1(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void textBoxShapesText_TextChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		#endregion
	}
}
