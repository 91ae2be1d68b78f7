/*
 * Dialog that lists four image filters; OK or a double-click maps the selected row to a filter
 * type and closes with OK, while Cancel leaves m_nSelectedFilter at Blur or its last value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Asks which image filter to add; after OK, m_nSelectedFilter holds the chosen type.
	/// </summary>
	internal class NAddFilterForm : Form
	{
		public ImageFilterType m_nSelectedFilter;

		/// <summary>
		/// The order must match the list box items, since the selected index indexes this array.
		/// </summary>
		private static readonly ImageFilterType[] s_FilterTypes =
		{
			ImageFilterType.Blur,
			ImageFilterType.Glow,
			ImageFilterType.Lighting,
			ImageFilterType.BevelEmboss
		};

		private ListBox FiltersListBox;
		private Button ButtonOK;
		private Button ButtonCancel;

		public NAddFilterForm()
		{
			m_nSelectedFilter = ImageFilterType.Blur;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.FiltersListBox = new ListBox();
			this.ButtonOK = new Button();
			this.ButtonCancel = new Button();
			this.SuspendLayout();
			// 
			// FiltersListBox
			// 
			this.FiltersListBox.Location = new Point(8, 8);
			this.FiltersListBox.Name = "FiltersListBox";
			this.FiltersListBox.Size = new Size(176, 82);
			this.FiltersListBox.TabIndex = 0;
			this.FiltersListBox.Items.AddRange(new object[] { "Blur", "Glow", "Lighting", "Bevel and Emboss" });
			this.FiltersListBox.SelectedIndex = 0;
			this.FiltersListBox.DoubleClick += new EventHandler(this.ButtonOK_Click);
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new Point(28, 98);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 1;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Location = new Point(109, 98);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 2;
			this.ButtonCancel.Text = "Cancel";
			// 
			// NAddFilterForm
			// 
			this.AcceptButton = this.ButtonOK;
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new Size(192, 128);
			this.Controls.Add(this.FiltersListBox);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.ButtonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NAddFilterForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add Filter";
			this.ResumeLayout(false);
		}

		private void ButtonOK_Click(object sender, EventArgs e)
		{
			if (FiltersListBox.SelectedIndex < 0)
				return;
			m_nSelectedFilter = s_FilterTypes[FiltersListBox.SelectedIndex];
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
