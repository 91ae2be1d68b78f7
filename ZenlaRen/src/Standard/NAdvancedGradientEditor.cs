/*
 * Dialog that edits a gradient fill in a property grid and redraws a preview bitmap after each
 * property change. The alias and gallery flag are kept in the text box and check box. Setting
 * AdvancedGradientDescription binds the grid and draws the first preview. OK sets the dialog
 * result and closes; Cancel returns through the form's CancelButton.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Edits one advanced gradient (background colour and gradient points) with a live preview,
	/// together with its gallery alias and whether it is kept in the gallery. The owner sets the
	/// three properties before showing the form and reads them back after OK.
	/// </summary>
	internal class NAdvancedGradientEditor : Form
	{
		/// <summary>
		/// The grid edits this same object in place, so changes land on the instance the owner
		/// passed in.
		/// </summary>
		protected NAdvancedGradientFill m_AdvancedGradient;

		private PropertyGrid GradientPropertyGrid;
		private PictureBox PreviewPictureBox;
		private Label AliasLabel;
		private TextBox AliasTextBox;
		private CheckBox StoreInGalleryCheckBox;
		private Button ButtonOK;
		private Button ButtonCancel;

		public NAdvancedGradientEditor()
		{
			m_AdvancedGradient = new NAdvancedGradientFill();
			InitializeComponent();
		}

		public NAdvancedGradientFill AdvancedGradientDescription
		{
			get { return m_AdvancedGradient; }
			set
			{
				m_AdvancedGradient = value;
				GradientPropertyGrid.SelectedObject = m_AdvancedGradient;
				UpdatePreview();
			}
		}

		public string Alias
		{
			get { return AliasTextBox.Text; }
			set { AliasTextBox.Text = value; }
		}

		public bool StoreInGallery
		{
			get { return StoreInGalleryCheckBox.Checked; }
			set { StoreInGalleryCheckBox.Checked = value; }
		}

		private void InitializeComponent()
		{
			this.GradientPropertyGrid = new PropertyGrid();
			this.PreviewPictureBox = new PictureBox();
			this.AliasLabel = new Label();
			this.AliasTextBox = new TextBox();
			this.StoreInGalleryCheckBox = new CheckBox();
			this.ButtonOK = new Button();
			this.ButtonCancel = new Button();
			this.SuspendLayout();
			// 
			// GradientPropertyGrid
			// 
			this.GradientPropertyGrid.Location = new Point(8, 8);
			this.GradientPropertyGrid.Name = "GradientPropertyGrid";
			this.GradientPropertyGrid.Size = new Size(240, 250);
			this.GradientPropertyGrid.TabIndex = 0;
			this.GradientPropertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.GradientPropertyGrid_PropertyValueChanged);
			// 
			// PreviewPictureBox
			// 
			this.PreviewPictureBox.BorderStyle = BorderStyle.FixedSingle;
			this.PreviewPictureBox.Location = new Point(256, 8);
			this.PreviewPictureBox.Name = "PreviewPictureBox";
			this.PreviewPictureBox.Size = new Size(160, 160);
			// 
			// AliasLabel
			// 
			this.AliasLabel.Location = new Point(256, 178);
			this.AliasLabel.Name = "AliasLabel";
			this.AliasLabel.Size = new Size(40, 16);
			this.AliasLabel.Text = "Alias:";
			// 
			// AliasTextBox
			// 
			this.AliasTextBox.Location = new Point(296, 176);
			this.AliasTextBox.Name = "AliasTextBox";
			this.AliasTextBox.Size = new Size(120, 20);
			this.AliasTextBox.TabIndex = 1;
			// 
			// StoreInGalleryCheckBox
			// 
			this.StoreInGalleryCheckBox.Location = new Point(256, 204);
			this.StoreInGalleryCheckBox.Name = "StoreInGalleryCheckBox";
			this.StoreInGalleryCheckBox.Size = new Size(160, 20);
			this.StoreInGalleryCheckBox.TabIndex = 2;
			this.StoreInGalleryCheckBox.Text = "Store in gallery";
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new Point(260, 266);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 3;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Location = new Point(341, 266);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 4;
			this.ButtonCancel.Text = "Cancel";
			// 
			// NAdvancedGradientEditor
			// 
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new Size(424, 298);
			this.Controls.Add(this.GradientPropertyGrid);
			this.Controls.Add(this.PreviewPictureBox);
			this.Controls.Add(this.AliasLabel);
			this.Controls.Add(this.AliasTextBox);
			this.Controls.Add(this.StoreInGalleryCheckBox);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NAdvancedGradientEditor";
			this.ShowInTaskbar = false;
			this.Text = "Advanced Gradient Editor";
			this.ResumeLayout(false);
		}

		private void UpdatePreview()
		{
			// The old image is disposed only after the new one is assigned, so the picture box
			// never shows a disposed image; a null gradient empties it.
			Image old = PreviewPictureBox.Image;
			PreviewPictureBox.Image = (m_AdvancedGradient == null) ? null :
				m_AdvancedGradient.CreatePreviewBitmap(PreviewPictureBox.ClientSize, false);
			if (old != null)
				old.Dispose();
		}

		private void GradientPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			UpdatePreview();
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before Close makes ShowDialog return OK to the owner.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
