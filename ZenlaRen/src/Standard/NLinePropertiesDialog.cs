/*
 * A modal form that edits a copy of a line's settings: the LineProperties setter clones the given
 * value and gives that same copy to the embedded properties control, so the control's edits land
 * in the dialog's copy. Each UpdatePreview event from the control copies that copy into the
 * disabled preview button and repaints it. OK and Cancel set DialogResult and close, after which
 * the caller reads LineProperties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	internal class NLinePropertiesDialog : Form
	{	    
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Button ButtonCancel;
		private NLineButton LinePreviewButton;
		private System.Windows.Forms.Label label4;
		private NLinePropertiesUC nLinePropertiesUC1;
		private NLineProperties m_LineProperties ;
		private System.ComponentModel.Container components = null;


		public NLinePropertiesDialog()
		{
			InitializeComponent();
			// Until the setter runs, the getter returns this default instance, which the embedded
			// control has not been given.
			m_LineProperties = new NLineProperties();
		}


		public NLineProperties LineProperties
		{
			get
			{
				return m_LineProperties;
			}
			set
			{	
				m_LineProperties = (NLineProperties) value.Clone();
                
				// The control must hold this same instance, not the incoming value, or the preview
				// and the returned result would not see its edits.
				nLinePropertiesUC1.m_LineProperties = m_LineProperties;
			}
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


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NLinePropertiesDialog));
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.LinePreviewButton = new NLineButton();
            this.label4 = new System.Windows.Forms.Label();
            this.nLinePropertiesUC1 = new NLinePropertiesUC();
            this.SuspendLayout();
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(127, 215);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.TabIndex = 14;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(210, 215);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.TabIndex = 1;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // LinePreviewButton
            // 
            this.LinePreviewButton.ButtonImageType = ZenlaRen.Standard.ButtonImageType.None;
            this.LinePreviewButton.DrawImageBoundRect = true;
            this.LinePreviewButton.Enabled = false;
            this.LinePreviewButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LinePreviewButton.LineColor = System.Drawing.Color.Black;
            this.LinePreviewButton.LineFactor = ((ushort)(1));
            this.LinePreviewButton.LineImageType = ZenlaRen.Standard.LineImageType.litWidhts;
            this.LinePreviewButton.LinePattern = ((ushort)(65535));
            this.LinePreviewButton.LineWidth = ((ushort)(1));
            this.LinePreviewButton.Location = new System.Drawing.Point(7, 159);
            this.LinePreviewButton.Name = "LinePreviewButton";
            this.LinePreviewButton.Size = new System.Drawing.Size(277, 46);
            this.LinePreviewButton.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 141);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 15);
            this.label4.TabIndex = 11;
            this.label4.Text = "Preview:";
            // 
            // nLinePropertiesUC1
            // 
            this.nLinePropertiesUC1.Location = new System.Drawing.Point(4, 9);
            this.nLinePropertiesUC1.Name = "nLinePropertiesUC1";
            this.nLinePropertiesUC1.Size = new System.Drawing.Size(288, 126);
            this.nLinePropertiesUC1.TabIndex = 13;
            this.nLinePropertiesUC1.UpdatePreview += new System.EventHandler(this.nLinePropertiesUC1_UpdatePreview);
            // 
            // NLinePropertiesDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 244);
            this.Controls.Add(this.nLinePropertiesUC1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.LinePreviewButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NLinePropertiesDialog";
            this.ShowInTaskbar = false;
            this.Text = "Line Properties Editor";
            this.ResumeLayout(false);

		}

		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Pattern and Factor are cast to UInt16 because the button's properties are ushort;
		/// Invalidate makes it redraw with the new values.
		/// </summary>
		private void nLinePropertiesUC1_UpdatePreview(object sender, System.EventArgs e)
		{
			LinePreviewButton.LineColor = m_LineProperties.Color;
			LinePreviewButton.LineWidth =  m_LineProperties.Width;
			LinePreviewButton.LinePattern = (UInt16) m_LineProperties.Pattern;
			LinePreviewButton.LineFactor = (UInt16) m_LineProperties.Factor;
			LinePreviewButton.Invalidate();
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
