/*
 * Lets the user set the children count for the family tree template and shows the resulting node
 * total. Each spinner change calls the inherited UpdateDiagram. With preview off, that only copies
 * settings into the template; with preview on, it goes through UpdateDiagramFromPage, which also
 * redraws. Both paths reach UpdateSettings here, which stores the value and refreshes the total
 * label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaRen.UIControls;
using ZenlaRen.Diagram.Templates;

namespace ZenlaRen.Diagram.Wizard
{
	[System.ComponentModel.ToolboxItem(false)]
	internal class NPageFamilyTreeOptions : NPageOptionsBase
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numericUpDownChildrenCount;
		private System.Windows.Forms.Label labelTotalShapes;
		private System.Windows.Forms.Label label2;

		public NPageFamilyTreeOptions( ZenlaRenWizardForm form)
			: base(form)
		{
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.numericUpDownChildrenCount = new System.Windows.Forms.NumericUpDown();
			this.labelTotalShapes = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownChildrenCount)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Children Count:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownChildrenCount
			// 
			this.numericUpDownChildrenCount.Location = new System.Drawing.Point(96, 16);
			this.numericUpDownChildrenCount.Maximum = new decimal(new int[] {
																								20,
																								0,
																								0,
																								0});
			this.numericUpDownChildrenCount.Name = "numericUpDownChildrenCount";
			this.numericUpDownChildrenCount.Size = new System.Drawing.Size(56, 20);
			this.numericUpDownChildrenCount.TabIndex = 1;
			this.numericUpDownChildrenCount.Value = new decimal(new int[] {
																						2,
																						0,
																						0,
																						0});
			this.numericUpDownChildrenCount.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// labelTotalShapes
			// 
			this.labelTotalShapes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelTotalShapes.Location = new System.Drawing.Point(112, 288);
			this.labelTotalShapes.Name = "labelTotalShapes";
			this.labelTotalShapes.Size = new System.Drawing.Size(88, 16);
			this.labelTotalShapes.TabIndex = 4;
			this.labelTotalShapes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 288);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Total Nodes Count:";
			// 
			// NPageFamilyTreeOptions
			// 
			this.Controls.Add(this.labelTotalShapes);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numericUpDownChildrenCount);
			this.Controls.Add(this.label1);
			this.Name = "NPageFamilyTreeOptions";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownChildrenCount)).EndInit();
			this.ResumeLayout(false);
		}
		
		internal override void UpdateSettings( ZenlaRenTemplateBase template )
		{
			// Any other template type is ignored, so neither it nor the total label changes.
			if ( !(template is NFamilyTreeTemplate ) )
				return;
			NFamilyTreeTemplate template1 = (NFamilyTreeTemplate)template;
			template1.m_nChildrenCount = (int)numericUpDownChildrenCount.Value;

			// set total count
			int iCount = template1.m_nChildrenCount + 2;
			// The total is the children count plus two, so the default of 2 children shows 4, and
			// the maximum of 20 shows 22.
			labelTotalShapes.Text = iCount.ToString();
		}

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			UpdateDiagram();
		}
	}
}
