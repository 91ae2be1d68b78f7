#pragma warning disable 1591

namespace Melleren.DataExchange.Benchmarking
{
    partial class ExportCsvConfigForm
    {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
			Janus.Windows.GridEX.GridEXLayout m_Grid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof(ExportCsvConfigForm) );
            this.m_btnDefaults = new Janus.Windows.EditControls.UIButton();
            this.m_btnOK = new Janus.Windows.EditControls.UIButton();
            this.m_lblBenchPlantId = new System.Windows.Forms.Label();
            this.m_uidBenchPlantId = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.m_Grid = new Janus.Windows.GridEX.GridEX();
            this.m_TabStrip = new Janus.Windows.UI.Tab.UITab();
            this.m_TabMapping = new Janus.Windows.UI.Tab.UITabPage();
            this.btnCopyClip = new Janus.Windows.EditControls.UIButton();
            this.btnPasteExcel = new Janus.Windows.EditControls.UIButton();
            this.m_TabCommon = new Janus.Windows.UI.Tab.UITabPage();
            this.m_lbl1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_Grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).BeginInit();
            this.m_TabStrip.SuspendLayout();
            this.m_TabMapping.SuspendLayout();
            this.m_TabCommon.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnDefaults
            // 
            this.m_btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnDefaults.Location = new System.Drawing.Point( 7, 304 );
            this.m_btnDefaults.Name = "m_btnDefaults";
            this.m_btnDefaults.Size = new System.Drawing.Size( 132, 23 );
            this.m_btnDefaults.TabIndex = 1;
            this.m_btnDefaults.Text = "Standardeinstellungen";
            this.m_btnDefaults.Click += new System.EventHandler( this.m_btnDefaults_Click );
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_btnOK.Location = new System.Drawing.Point( 424, 304 );
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size( 75, 23 );
            this.m_btnOK.TabIndex = 2;
            this.m_btnOK.Text = "&OK";
            this.m_btnOK.Click += new System.EventHandler( this.m_btnOK_Click );
            // 
            // m_lblBenchPlantId
            // 
            this.m_lblBenchPlantId.AutoSize = true;
            this.m_lblBenchPlantId.BackColor = System.Drawing.Color.Transparent;
            this.m_lblBenchPlantId.Location = new System.Drawing.Point( 12, 21 );
            this.m_lblBenchPlantId.Name = "m_lblBenchPlantId";
            this.m_lblBenchPlantId.Size = new System.Drawing.Size( 63, 13 );
            this.m_lblBenchPlantId.TabIndex = 2;
            this.m_lblBenchPlantId.Text = "Anlagen ID:";
            // 
            // m_uidBenchPlantId
            // 
            this.m_uidBenchPlantId.Location = new System.Drawing.Point( 81, 18 );
            this.m_uidBenchPlantId.Maximum = 65535;
            this.m_uidBenchPlantId.Name = "m_uidBenchPlantId";
            this.m_uidBenchPlantId.Size = new System.Drawing.Size( 100, 20 );
            this.m_uidBenchPlantId.TabIndex = 3;
            // 
            // m_Grid
            // 
            this.m_Grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_Grid.AllowColumnDrag = false;
            this.m_Grid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_Grid.AlternatingColors = true;
            this.m_Grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_Grid.ColumnAutoResize = true;
            m_Grid_DesignTimeLayout.LayoutString = resources.GetString( "m_Grid_DesignTimeLayout.LayoutString" );
            this.m_Grid.DesignTimeLayout = m_Grid_DesignTimeLayout;
            this.m_Grid.GroupByBoxVisible = false;
            this.m_Grid.Location = new System.Drawing.Point( 0, 0 );
            this.m_Grid.Name = "m_Grid";
            this.m_Grid.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.m_Grid.Size = new System.Drawing.Size( 450, 268 );
            this.m_Grid.TabIndex = 0;
            // 
            // m_TabStrip
            // 
            this.m_TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TabStrip.Location = new System.Drawing.Point( 7, 7 );
            this.m_TabStrip.Name = "m_TabStrip";
            this.m_TabStrip.Size = new System.Drawing.Size( 492, 291 );
            this.m_TabStrip.TabIndex = 0;
            this.m_TabStrip.TabPages.AddRange( new Janus.Windows.UI.Tab.UITabPage[] {
            this.m_TabMapping,
            this.m_TabCommon} );
            // 
            // m_TabMapping
            // 
            this.m_TabMapping.Controls.Add( this.btnCopyClip );
            this.m_TabMapping.Controls.Add( this.m_Grid );
            this.m_TabMapping.Controls.Add( this.btnPasteExcel );
            this.m_TabMapping.Location = new System.Drawing.Point( 1, 21 );
            this.m_TabMapping.Name = "m_TabMapping";
            this.m_TabMapping.Size = new System.Drawing.Size( 488, 267 );
            this.m_TabMapping.TabStop = true;
            this.m_TabMapping.Text = "Zuordnung";
            // 
            // btnCopyClip
            // 
            this.btnCopyClip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyClip.Image = global::Melleren.DataExchange.Benchmarking.Properties.Resources.page_copy;
            this.btnCopyClip.Location = new System.Drawing.Point( 455, 37 );
            this.btnCopyClip.Name = "btnCopyClip";
            this.btnCopyClip.Size = new System.Drawing.Size( 29, 28 );
            this.btnCopyClip.TabIndex = 2;
            this.btnCopyClip.ToolTipText = "Spaltenzuordnung in die Zwischenablage kopieren (Strg+C)";
            this.btnCopyClip.Click += new System.EventHandler( this.btnCopyClip_Click );
            // 
            // btnPasteExcel
            // 
            this.btnPasteExcel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPasteExcel.Image = global::Melleren.DataExchange.Benchmarking.Properties.Resources.paste_excel;
            this.btnPasteExcel.Location = new System.Drawing.Point( 455, 3 );
            this.btnPasteExcel.Name = "btnPasteExcel";
            this.btnPasteExcel.Size = new System.Drawing.Size( 29, 28 );
            this.btnPasteExcel.TabIndex = 1;
            this.btnPasteExcel.ToolTipText = "Spaltenzuordnung aus Zwischenablage einfügen (Strg+V)";
            this.btnPasteExcel.UseCompatibleTextRendering = true;
            this.btnPasteExcel.Click += new System.EventHandler( this.btnPasteExcel_Click );
            // 
            // m_TabCommon
            // 
            this.m_TabCommon.Controls.Add( this.m_lbl1 );
            this.m_TabCommon.Controls.Add( this.m_lblBenchPlantId );
            this.m_TabCommon.Controls.Add( this.m_uidBenchPlantId );
            this.m_TabCommon.Location = new System.Drawing.Point( 1, 21 );
            this.m_TabCommon.Name = "m_TabCommon";
            this.m_TabCommon.Size = new System.Drawing.Size( 488, 267 );
            this.m_TabCommon.TabStop = true;
            this.m_TabCommon.Text = "Allgemein";
            // 
            // m_lbl1
            // 
            this.m_lbl1.AutoSize = true;
            this.m_lbl1.BackColor = System.Drawing.Color.Transparent;
            this.m_lbl1.Location = new System.Drawing.Point( 187, 21 );
            this.m_lbl1.Name = "m_lbl1";
            this.m_lbl1.Size = new System.Drawing.Size( 123, 13 );
            this.m_lbl1.TabIndex = 6;
            this.m_lbl1.Text = "(Benchmarking-Pattform)";
            // 
            // ExportCsvConfigForm
            // 
            this.AcceptButton = this.m_btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 506, 334 );
            this.Controls.Add( this.m_TabStrip );
            this.Controls.Add( this.m_btnDefaults );
            this.Controls.Add( this.m_btnOK );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 350, 230 );
            this.Name = "ExportCsvConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSV Export Konfiguration für Benchmarking-Plattform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.ExportCsvConfigForm_FormClosing );
            this.KeyDown += new System.Windows.Forms.KeyEventHandler( this.ExportCsvConfigForm_KeyDown );
            ((System.ComponentModel.ISupportInitialize)(this.m_Grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).EndInit();
            this.m_TabStrip.ResumeLayout( false );
            this.m_TabMapping.ResumeLayout( false );
            this.m_TabCommon.ResumeLayout( false );
            this.m_TabCommon.PerformLayout();
            this.ResumeLayout( false );
        }

		#endregion

        private Janus.Windows.EditControls.UIButton m_btnDefaults;
        private Janus.Windows.EditControls.UIButton m_btnOK;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown m_uidBenchPlantId;
        private System.Windows.Forms.Label m_lblBenchPlantId;
        private Janus.Windows.GridEX.GridEX m_Grid;
        private Janus.Windows.UI.Tab.UITab m_TabStrip;
        private Janus.Windows.UI.Tab.UITabPage m_TabCommon;
        private Janus.Windows.UI.Tab.UITabPage m_TabMapping;
        private System.Windows.Forms.Label m_lbl1;
        private Janus.Windows.EditControls.UIButton btnCopyClip;
        private Janus.Windows.EditControls.UIButton btnPasteExcel;
    }
}

#pragma warning restore 1591
