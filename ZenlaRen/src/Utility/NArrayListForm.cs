/*
 * Lets the user edit an NArrayList in a data grid. m_ArrayList must be set before the form loads.
 * Load copies its items into a one-column DataTable typed by m_Type and binds that table through
 * dataView1. The OK button's click empties the list and refills it from the table rows, while
 * Cancel leaves the list untouched.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Dialog for editing the values of an NArrayList.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NArrayListForm : System.Windows.Forms.Form
	{
		public NArrayList m_ArrayList;
		private System.Windows.Forms.DataGrid dataGrid1;

		// design components
		private System.Data.DataView dataView1;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Button ButtonCancel;
		private System.ComponentModel.Container components;

		public NArrayListForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NArrayListForm));
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.dataView1 = new System.Data.DataView();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.ButtonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.dataGrid1.DataMember = "";
			this.dataGrid1.DataSource = this.dataView1;
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(9, 9);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.Size = new System.Drawing.Size(237, 228);
			this.dataGrid1.TabIndex = 0;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(89, 245);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 1;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(171, 245);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "Cancel";
			// 
			// NArrayListForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(256, 280);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.ButtonCancel,
																		  this.ButtonOK,
																		  this.dataGrid1});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "NArrayListForm";
			this.Text = "NArrayListForm";
			this.Load += new System.EventHandler(this.NArrayListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataView1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		private void NArrayListForm_Load(object sender, System.EventArgs e)
		{
			this.Text = this.m_ArrayList.m_sName;
			DataTable dtable = new DataTable("Values");
			// The column type follows m_Type, so the grid edits values of that type.
			dtable.Columns.Add("Values",this.m_ArrayList.m_Type);
			foreach(object obj in this.m_ArrayList)
			{
				dtable.Rows.Add(new object[] {obj});
			}
			this.dataView1.Table = dtable;
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			this.m_ArrayList.Clear();
			// Reads from the table, not the view, in row order; each value goes through Add, so it
			// must match m_Type.
			for(int i=0;i<this.dataView1.Table.Rows.Count;i++)
			{
				object obj = this.dataView1.Table.Rows[i].ItemArray.GetValue(0);
				this.m_ArrayList.Add(obj);
			}
		}
	}//NArrayListForm
}
