/*
 * Dialog whose Load handler shows the state's mapping and material objects in two property grids
 * and its two default flags in check boxes, so m_FETypeDependentState must be assigned before the
 * form is shown. The grids change those objects in place, and OK writes back only the two flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Edits the texture mapping and the material of a fill effect. Each either follows the fill
	/// effect ("default") or is set here. The owner assigns m_FETypeDependentState before showing
	/// the form and reads it back after OK.
	/// </summary>
	internal class NAdvancedFillEffectPropsForm : Form
	{
		public NFillEffectTypeDependentState m_FETypeDependentState;

		private CheckBox DefaultMappingCheckBox;
		private CheckBox DefaultMaterialCheckBox;
		private PropertyGrid MappingPropertyGrid;
		private PropertyGrid MaterialPropertyGrid;
		private Button ButtonOK;
		private Button ButtonCancel;

		public NAdvancedFillEffectPropsForm()
		{
			m_FETypeDependentState = new NFillEffectTypeDependentState();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.DefaultMappingCheckBox = new CheckBox();
			this.DefaultMaterialCheckBox = new CheckBox();
			this.MappingPropertyGrid = new PropertyGrid();
			this.MaterialPropertyGrid = new PropertyGrid();
			this.ButtonOK = new Button();
			this.ButtonCancel = new Button();
			this.SuspendLayout();
			// 
			// DefaultMappingCheckBox
			// 
			this.DefaultMappingCheckBox.Location = new Point(8, 8);
			this.DefaultMappingCheckBox.Name = "DefaultMappingCheckBox";
			this.DefaultMappingCheckBox.Size = new Size(200, 20);
			this.DefaultMappingCheckBox.TabIndex = 0;
			this.DefaultMappingCheckBox.Text = "Use default texture mapping";
			this.DefaultMappingCheckBox.CheckedChanged += new EventHandler(this.DefaultCheckBox_CheckedChanged);
			// 
			// MappingPropertyGrid
			// 
			this.MappingPropertyGrid.HelpVisible = false;
			this.MappingPropertyGrid.ToolbarVisible = false;
			this.MappingPropertyGrid.Location = new Point(8, 30);
			this.MappingPropertyGrid.Name = "MappingPropertyGrid";
			this.MappingPropertyGrid.Size = new Size(200, 200);
			this.MappingPropertyGrid.TabIndex = 1;
			// 
			// DefaultMaterialCheckBox
			// 
			this.DefaultMaterialCheckBox.Location = new Point(216, 8);
			this.DefaultMaterialCheckBox.Name = "DefaultMaterialCheckBox";
			this.DefaultMaterialCheckBox.Size = new Size(200, 20);
			this.DefaultMaterialCheckBox.TabIndex = 2;
			this.DefaultMaterialCheckBox.Text = "Use default material";
			this.DefaultMaterialCheckBox.CheckedChanged += new EventHandler(this.DefaultCheckBox_CheckedChanged);
			// 
			// MaterialPropertyGrid
			// 
			this.MaterialPropertyGrid.HelpVisible = false;
			this.MaterialPropertyGrid.ToolbarVisible = false;
			this.MaterialPropertyGrid.Location = new Point(216, 30);
			this.MaterialPropertyGrid.Name = "MaterialPropertyGrid";
			this.MaterialPropertyGrid.Size = new Size(200, 200);
			this.MaterialPropertyGrid.TabIndex = 3;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new Point(260, 240);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 4;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Location = new Point(341, 240);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 5;
			this.ButtonCancel.Text = "Cancel";
			// 
			// NAdvancedFillEffectPropsForm
			// 
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new Size(424, 272);
			this.Controls.Add(this.DefaultMappingCheckBox);
			this.Controls.Add(this.MappingPropertyGrid);
			this.Controls.Add(this.DefaultMaterialCheckBox);
			this.Controls.Add(this.MaterialPropertyGrid);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NAdvancedFillEffectPropsForm";
			this.ShowInTaskbar = false;
			this.Text = "Advanced Fill Effect Properties";
			this.Load += new EventHandler(this.NAdvancedFillEffectPropsForm_Load);
			this.ResumeLayout(false);
		}

		private void NAdvancedFillEffectPropsForm_Load(object sender, EventArgs e)
		{
			MappingPropertyGrid.SelectedObject = m_FETypeDependentState.m_Mapping;
			MaterialPropertyGrid.SelectedObject = m_FETypeDependentState.m_Material;
			DefaultMappingCheckBox.Checked = m_FETypeDependentState.m_bUseDefaultTextureMapper;
			DefaultMaterialCheckBox.Checked = m_FETypeDependentState.m_bUseDefaultMaterial;
			// Called directly because setting Checked raises CheckedChanged only when the value
			// changes, so an unchanged false would leave the grids' state unset.
			DefaultCheckBox_CheckedChanged(null, null);
		}

		/// <summary>
		/// A value marked as default cannot be edited here.
		/// </summary>
		private void DefaultCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// One handler serves both check boxes, so it recomputes both grids each time.
			MappingPropertyGrid.Enabled = !DefaultMappingCheckBox.Checked;
			MaterialPropertyGrid.Enabled = !DefaultMaterialCheckBox.Checked;
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Only the flags are copied here; the mapping and material edits are already in their
			// objects.
			m_FETypeDependentState.m_bUseDefaultTextureMapper = DefaultMappingCheckBox.Checked;
			m_FETypeDependentState.m_bUseDefaultMaterial = DefaultMaterialCheckBox.Checked;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
