/*
 * Edits a copy of a light model in a property grid beside a live preview, and hands a fresh copy
 * back on request. UpdateFromObject clones the incoming model into m_Preview.m_LightModel and
 * shows it in the grid. Preset picks and grid edits act on that working copy and redraw the
 * preview, mode changes are passed to the preview, and UpdateObject clones the working copy out
 * again. The preview's device is initialized only in the Load handler or in UpdatePreviewDevice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLightModelUserControl.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NLightModelEditorUC : NUserControlBase
	{
		public NPreview m_Preview;
		private System.Windows.Forms.PropertyGrid PropertyGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox PredefinedLightModelCombo;
		private System.Windows.Forms.ComboBox IModeComboBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only stores the device on the preview; InitDevice is not called until Load runs.
		/// </summary>
		public NLightModelEditorUC(NGraphicsDeviceBase device)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Preview.SetDevice(device);
		}

		public void	UpdatePreviewDevice(NGraphicsDeviceBase device)
		{
			m_Preview.SetDevice(device);
			m_Preview.InitDevice();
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
				m_Preview.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			PropertyGrid = new System.Windows.Forms.PropertyGrid();
			panel1 = new System.Windows.Forms.Panel();
			label1 = new System.Windows.Forms.Label();
			m_Preview = new NPreview();
			PredefinedLightModelCombo = new System.Windows.Forms.ComboBox();
			groupBox1 = new System.Windows.Forms.GroupBox();
			IModeComboBox = new System.Windows.Forms.ComboBox();
			label2 = new System.Windows.Forms.Label();
			panel1.SuspendLayout();
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// PropertyGrid
			// 
			PropertyGrid.CommandsVisibleIfAvailable = true;
			PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			PropertyGrid.LargeButtons = false;
			PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			PropertyGrid.Location = new System.Drawing.Point(0, 0);
			PropertyGrid.Name = "PropertyGrid";
			PropertyGrid.Size = new System.Drawing.Size(271, 376);
			PropertyGrid.TabIndex = 11;
			PropertyGrid.Text = "PropertyGrid";
			PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			PropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
			// 
			// panel1
			// 
			panel1.Controls.Add(label1);
			panel1.Controls.Add(m_Preview);
			panel1.Controls.Add(PredefinedLightModelCombo);
			panel1.Controls.Add(groupBox1);
			panel1.Dock = System.Windows.Forms.DockStyle.Right;
			panel1.Location = new System.Drawing.Point(271, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(202, 376);
			panel1.TabIndex = 12;
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(17, 251);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(169, 15);
			label1.TabIndex = 10;
			label1.Text = "Set Predefined Light Model:";
			// 
			// m_Preview
			// 
			m_Preview.Location = new System.Drawing.Point(17, 27);
			m_Preview.Name = "m_Preview";
			m_Preview.Size = new System.Drawing.Size(165, 153);
			m_Preview.TabIndex = 8;
			m_Preview.TabStop = false;
			// 
			// PredefinedLightModelCombo
			// 
			PredefinedLightModelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			PredefinedLightModelCombo.DropDownWidth = 167;
			PredefinedLightModelCombo.ItemHeight = 13;
			PredefinedLightModelCombo.Items.AddRange(new object[] {
							"None",
							"Soft Top Left",
							"Soft Frontal",
							"Soft Top Right",
							"Shiny Top Left",
							"Shiny Frontal",
							"Shiny Top Right",
							"Metallic Lustre",
							"Northern Lights"});
			PredefinedLightModelCombo.Location = new System.Drawing.Point(17, 272);
			PredefinedLightModelCombo.MaxDropDownItems = 9;
			PredefinedLightModelCombo.Name = "PredefinedLightModelCombo";
			PredefinedLightModelCombo.Size = new System.Drawing.Size(167, 21);
			PredefinedLightModelCombo.TabIndex = 0;
			PredefinedLightModelCombo.SelectedIndexChanged += new System.EventHandler(this.PredefinedLightModelCombo_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(IModeComboBox);
			groupBox1.Controls.Add(label2);
			groupBox1.Location = new System.Drawing.Point(8, 8);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(184, 235);
			groupBox1.TabIndex = 9;
			groupBox1.TabStop = false;
			groupBox1.Text = "Preview";
			// 
			// IModeComboBox
			// 
			IModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			IModeComboBox.Items.AddRange(new object[] {
							"Trackball",
							"Zoom",
							"Offset"});
			IModeComboBox.Location = new System.Drawing.Point(8, 200);
			IModeComboBox.Name = "IModeComboBox";
			IModeComboBox.Size = new System.Drawing.Size(167, 21);
			IModeComboBox.TabIndex = 1;
			IModeComboBox.SelectedIndexChanged += new System.EventHandler(this.IModeComboBox_SelectedIndexChanged);
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(7, 179);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(96, 15);
			label2.TabIndex = 0;
			label2.Text = "Interactivity Mode:";
			// 
			// NLightModelUserControl
			// 
			this.Controls.Add(PropertyGrid);
			this.Controls.Add(panel1);
			this.Name = "NLightModelUserControl";
			this.Size = new System.Drawing.Size(473, 376);
			this.Load += new System.EventHandler(this.NLightModelUserControl_Load);
			panel1.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public override void UpdateObject(ref object obj)
		{
			obj = ((NLightModel)m_Preview.m_LightModel).Clone();
		}

		public override void UpdateFromObject(object obj)
		{
			m_Preview.m_LightModel = (NLightModel)((ICloneable)obj).Clone();
			PropertyGrid.SelectedObject = m_Preview.m_LightModel;
			// Clearing the preset choice fires SelectedIndexChanged, which then only redraws the
			// preview because of the -1 guard, and lets the same preset be picked again later.
			PredefinedLightModelCombo.SelectedIndex = -1;
		}
		private void PredefinedLightModelCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(PredefinedLightModelCombo.SelectedIndex != -1)
			{
				// The combo index is cast straight to LightScheme, so the item order must match
				// that enum's values.
				m_Preview.m_LightModel.SetPredefinedScheme((LightScheme)PredefinedLightModelCombo.SelectedIndex);
				PropertyGrid.Refresh();
			}
			m_Preview.RefreshPreview();
		}

		private void NLightModelUserControl_Load(object sender, EventArgs e)
		{
			m_Preview.InitDevice();
			// Selecting index 0 raises SelectedIndexChanged, which puts the preview in Trackball
			// mode.
			IModeComboBox.SelectedIndex = 0;
			PropertyGrid.SelectedObject = m_Preview.m_LightModel;
		}

		private void IModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			m_Preview.SetInteractivityMode(IModeComboBox.SelectedIndex);

		}
		private void PropertyGrid_PropertyValueChanged(Object s, PropertyValueChangedEventArgs e)
		{   
			m_Preview.RefreshPreview();
		}
	}
}
