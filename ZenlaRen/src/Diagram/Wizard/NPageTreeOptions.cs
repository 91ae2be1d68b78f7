/*
 * Wizard options page for a tree diagram: spinners for levels and branch items, an orientation
 * list and a multiline link-text box. Every edit handler calls the base class's UpdateDiagram so
 * the preview is redrawn. The two spinner handlers share m_TotalShapeCount and m_bReturn to keep
 * the tree at 130 nodes or fewer. They do this by stepping the edited spinner back. UpdateSettings
 * later copies the control values into an NTreeTemplate's fields.
 */
namespace ZenlaRen.Diagram.Wizard
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using ZenlaRen.Diagram.Templates;
	using ZenlaRen.Diagram.Format;

	[ToolboxItem(false)]
	class NPageTreeOptions : NPageOptionsBase
	{
		/// <summary>
		/// Set just before a handler steps a spinner back, so the ValueChanged that step raises is
		/// skipped once.
		/// </summary>
		private bool m_bReturn;
		/// <summary>
		/// Node count from NTreeTemplate.CalculateTotalShapesCount for the current spinner values;
		/// the handlers compare it with the 130 limit.
		/// </summary>
		private int m_TotalShapeCount;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown numericUpDownLevels;
		private System.Windows.Forms.NumericUpDown numericUpDownBranchItems;
		private System.Windows.Forms.TextBox textBoxTextProps;
		private System.Windows.Forms.Label labelTotalShapes;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBoxOrientation;

		public NPageTreeOptions(ZenlaRenWizardForm form) : base(form)
		{
			m_bReturn = false;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize controls
			numericUpDownBranchItems.Value = 2;
			// The handlers are wired in InitializeComponent, so these two assignments (from 1 and
			// 2) already raise ValueChanged and redraw the preview before the next lines run.
			numericUpDownLevels.Value = 3;
			// The label is filled here directly so it shows the count for the starting values of 3
			// levels and 2 branch items.
			m_TotalShapeCount = NTreeTemplate.CalculateTotalShapesCount(
				(int)this.numericUpDownLevels.Value, (int)this.numericUpDownBranchItems.Value);
			labelTotalShapes.Text = m_TotalShapeCount.ToString();
			// Selects "Top To Bottom"; the list is DropDownList, so only the four listed items can
			// be chosen.
			comboBoxOrientation.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on an explicit Dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows.Forms Designer generated code

		/// <summary>
		/// Sets the spinner ranges, levels 2 to 20 and branch items 1 to 20, which bound the ints
		/// UpdateSettings reads.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.numericUpDownLevels = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownBranchItems = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxTextProps = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxOrientation = new System.Windows.Forms.ComboBox();
			this.labelTotalShapes = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBranchItems)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(29, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Levels:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(-3, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Branch Items:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownLevels
			// 
			this.numericUpDownLevels.Location = new System.Drawing.Point(80, 16);
			this.numericUpDownLevels.Maximum = new System.Decimal(new int[] {
																				20,
																				0,
																				0,
																				0});
			this.numericUpDownLevels.Minimum = new System.Decimal(new int[] {
																				2,
																				0,
																				0,
																				0});
			this.numericUpDownLevels.Name = "numericUpDownLevels";
			this.numericUpDownLevels.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownLevels.TabIndex = 1;
			this.numericUpDownLevels.Value = new System.Decimal(new int[] {
																			  2,
																			  0,
																			  0,
																			  0});
			this.numericUpDownLevels.ValueChanged += new System.EventHandler(this.numericUpDownLevels_ValueChanged);
			// 
			// numericUpDownBranchItems
			// 
			this.numericUpDownBranchItems.Location = new System.Drawing.Point(80, 45);
			this.numericUpDownBranchItems.Maximum = new System.Decimal(new int[] {
																					 20,
																					 0,
																					 0,
																					 0});
			this.numericUpDownBranchItems.Minimum = new System.Decimal(new int[] {
																					 1,
																					 0,
																					 0,
																					 0});
			this.numericUpDownBranchItems.Name = "numericUpDownBranchItems";
			this.numericUpDownBranchItems.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownBranchItems.TabIndex = 3;
			this.numericUpDownBranchItems.Value = new System.Decimal(new int[] {
																				   1,
																				   0,
																				   0,
																				   0});
			this.numericUpDownBranchItems.ValueChanged += new System.EventHandler(this.numericUpDownBranchItems_ValueChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(13, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 6;
			this.label6.Text = "Links Text:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTextProps
			// 
			this.textBoxTextProps.Location = new System.Drawing.Point(80, 104);
			this.textBoxTextProps.Multiline = true;
			this.textBoxTextProps.Name = "textBoxTextProps";
			this.textBoxTextProps.Size = new System.Drawing.Size(184, 80);
			this.textBoxTextProps.TabIndex = 7;
			this.textBoxTextProps.Text = "";
			this.textBoxTextProps.TextChanged += new System.EventHandler(this.textBoxTextProps_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(5, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Orientation:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxOrientation
			// 
			this.comboBoxOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOrientation.Items.AddRange(new object[] {
																	 "Top To Bottom",
																	 "Bottom To Top",
																	 "Left  To Right",
																	 "Right To Left"});
			this.comboBoxOrientation.Location = new System.Drawing.Point(80, 74);
			this.comboBoxOrientation.Name = "comboBoxOrientation";
			this.comboBoxOrientation.Size = new System.Drawing.Size(112, 21);
			this.comboBoxOrientation.TabIndex = 5;
			this.comboBoxOrientation.SelectedIndexChanged += new System.EventHandler(this.comboBoxOrientation_SelectedIndexChanged);
			// 
			// labelTotalShapes
			// 
			this.labelTotalShapes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelTotalShapes.Location = new System.Drawing.Point(112, 288);
			this.labelTotalShapes.Name = "labelTotalShapes";
			this.labelTotalShapes.Size = new System.Drawing.Size(88, 16);
			this.labelTotalShapes.TabIndex = 9;
			this.labelTotalShapes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 288);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Total Nodes Count:";
			// 
			// NPageTreeOptions
			// 
			this.Controls.Add(this.labelTotalShapes);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBoxOrientation);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxTextProps);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numericUpDownBranchItems);
			this.Controls.Add(this.numericUpDownLevels);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "NPageTreeOptions";
			this.Load += new System.EventHandler(this.NPageTreeOptions_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLevels)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBranchItems)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		internal override void UpdateSettings(ZenlaRenTemplateBase template)
		{
			// Any other template type is left unchanged.
			if (!(template is NTreeTemplate))
				return;

			NTreeTemplate treeTemplate = (NTreeTemplate)template;

			// The decimal spinner values are whole numbers within the designer ranges, so the int
			// casts lose nothing.
			treeTemplate.m_nLevels = (int)numericUpDownLevels.Value;
			treeTemplate.m_nBranchItems = (int)numericUpDownBranchItems.Value;
			// The combo index is cast straight to LayoutOrientation, so the item order in
			// InitializeComponent must match the enum order.
			treeTemplate.m_LayoutOrientation = (LayoutOrientation) comboBoxOrientation.SelectedIndex;
			// Copied as typed, line breaks included; an empty box gives an empty string.
			treeTemplate.m_sLinkText = textBoxTextProps.Text;
		}

		private void NPageTreeOptions_Load(object sender, System.EventArgs e)
		{
		}

		private void numericUpDownLevels_ValueChanged(object sender, System.EventArgs e)
		{
			// This is the nested event raised by the step-back below. Clear the flag and ignore it
			// so the rejected value never reaches the label or the preview.
			if (m_bReturn)
			{ 
				m_bReturn = false;
				return;
			}
			// Uses both spinners, because the limit depends on the pair and not on this value
			// alone.
			m_TotalShapeCount = NTreeTemplate.CalculateTotalShapesCount(
				(int) this.numericUpDownLevels.Value,
				(int) this.numericUpDownBranchItems.Value);
			// Above 130 nodes the change is refused by stepping the value back one at a time until
			// it fits. Each assignment raises ValueChanged again, so m_bReturn is set first to make
			// the nested call return at once, without recomputing or redrawing.
			if (m_TotalShapeCount > 130)
			{
				while (m_TotalShapeCount > 130)
				{
					m_bReturn = true;
					// Raises ValueChanged synchronously; the nested call sees m_bReturn, clears it
					// and returns, leaving this loop to recompute.
					this.numericUpDownLevels.Value--;
					m_TotalShapeCount = NTreeTemplate.CalculateTotalShapesCount(
						(int) this.numericUpDownLevels.Value,
						(int) this.numericUpDownBranchItems.Value);
				}
				// Shows the count for the value that was kept, not the one the user asked for.
				labelTotalShapes.Text = m_TotalShapeCount.ToString();
				UpdateDiagram();
			}
			else
			{
				labelTotalShapes.Text = m_TotalShapeCount.ToString();
				UpdateDiagram();
			}
		}

		private void numericUpDownBranchItems_ValueChanged(object sender, System.EventArgs e)
		{
			if (m_bReturn)
			{ 
				m_bReturn = false;
				return;
			}
			m_TotalShapeCount = NTreeTemplate.CalculateTotalShapesCount(
				(int) this.numericUpDownLevels.Value,
				(int) this.numericUpDownBranchItems.Value);
			// Same 130-node limit as for levels, enforced by stepping branch items back one at a
			// time until it fits. The flag is set first because each assignment re-enters this handler.
			if (m_TotalShapeCount > 130)
			{
				while (m_TotalShapeCount > 130)
				{
					m_bReturn = true;
					// As with levels, this re-enters the handler, which consumes the flag set just
					// above.
					this.numericUpDownBranchItems.Value--;
					m_TotalShapeCount = NTreeTemplate.CalculateTotalShapesCount(
						(int) this.numericUpDownLevels.Value,
						(int) this.numericUpDownBranchItems.Value);
				}
				labelTotalShapes.Text = m_TotalShapeCount.ToString();
				UpdateDiagram();
			}
			else
			{
				labelTotalShapes.Text = m_TotalShapeCount.ToString();
				UpdateDiagram();
			}
		}

		private void numericUpDownHorizontal_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void numericUpDownVertical_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		private void comboBoxLinkStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		/// <summary>
		/// The chosen index becomes the template's LayoutOrientation in UpdateSettings, so this
		/// redraw previews that orientation.
		/// </summary>
		private void comboBoxOrientation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}

		/// <summary>
		/// Runs on every keystroke, so the preview redraws once per edit to the link text.
		/// </summary>
		private void textBoxTextProps_TextChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}
	}
}
