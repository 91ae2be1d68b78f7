/*
 * Modal dialog that lists the plants of one data source and returns the chosen plant's Guid. The
 * constructor stores the source type and connection, then QueryData loads the list through
 * PlantSystem with the application's permissions. It binds the list to the list box, showing Name
 * and using PlantGuid as the value. OK or a double-click copies the selection and the checkbox
 * state into PlantGuid and OpenAsDefault and closes with OK. The checkbox mirrors whether the
 * selected plant equals Settings.Default.PlantGuid, and a user toggle writes or clears that
 * setting directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melleren.Facade;
using Melleren.Common;

namespace Melleren
{
	internal class OpenDbDocumentForm : Form
	{
		PlantListDictionary _list = null;
		MellerenApplication _app = MellerenApplication.Current;
		DataSourceType _sourceType;
		string _connection = null;
		Guid _plantGuid = Guid.Empty;
		bool _openAsDefault = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox lbPlant;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private Janus.Windows.EditControls.UIButton btnOK;
		private Janus.Windows.EditControls.UICheckBox chkLoadAsDefault;
		private System.Windows.Forms.ToolTip toolTip1;

		public OpenDbDocumentForm(DataSourceType sourceType, string connection)
		{
			// Must run before QueryData, which uses lbPlant and btnOK.
			InitializeComponent();

			_sourceType = sourceType;
			_connection = connection;

			QueryData();
		}

		private void QueryData()
		{
			DataSourcePath dsp = new DataSourcePath();
			dsp.SourceType = _sourceType;
			dsp.Connection = _connection;

			PlantSystem ps = new PlantSystem(_app.Perms);
			// Lokale Darstellung
			_list = ps.GetPlantList(dsp);

			// With an empty result nothing is bound, so the list stays empty and OK is disabled.
			if (_list.Count > 0)
			{
				BindingSource bindingSource = new BindingSource();
				bindingSource.DataSource = _list.Values;
				lbPlant.DataSource = bindingSource;
				lbPlant.DisplayMember = "Name";
				lbPlant.ValueMember = "PlantGuid";
			}

			// Falls die Verbindung akzeptiert wird, aber keine Datensätze vorhanden sind
			btnOK.Enabled = _list.Count > 0;
		}

		public Guid PlantGuid
		{
			get { return _plantGuid; }			
		}

		public bool OpenAsDefault
		{
			get { return _openAsDefault; }
		}

		private void ReturnSelectedGuid()
		{
			// SelectedValue is a Guid only while a bound item is selected. Otherwise nothing
			// happens and the dialog stays open.
			if (lbPlant.SelectedValue is Guid)
			{
				// Default bzw. Vorschlag für Anwendung übernehmen
				_openAsDefault = chkLoadAsDefault.Checked;

				// Selektierten Eintrag benutzen!
				_plantGuid = (Guid)lbPlant.SelectedValue;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void CopyGuidToClipboard()
		{
			if (lbPlant.SelectedValue is Guid)
				Clipboard.SetText(((Guid)lbPlant.SelectedValue).ToString());
		}

		private void lbPlant_DoubleClick(object sender, EventArgs e)
		{
			ReturnSelectedGuid();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ReturnSelectedGuid();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void lbPlant_Format(object sender, ListControlConvertEventArgs e)
		{
			if (e.ListItem is PlantListItem)
			{
				PlantListItem pli = (PlantListItem)e.ListItem;
				// A blank name falls back to the Guid text, and a non-blank description is
				// appended. For example, Name "Pump" and Description "North" give "Pump, North".
				string s = string.IsNullOrEmpty(pli.Name.Trim()) ? pli.PlantGuid.ToString() : pli.Name;
				if (!string.IsNullOrEmpty(pli.Description.Trim()))
					s += ", " + pli.Description;
				e.Value = s;
			}
		}

		/// <summary>
		/// Set while the selection handler updates the checkbox, so chkLoadAsDefault_CheckedChanged
		/// does not treat that update as a user choice and overwrite the saved default.
		/// </summary>
		private bool inSettingChaecked = false;

		private void lbPlant_SelectedValueChanged(object sender, EventArgs e)
		{
			try 
			{				
				inSettingChaecked = true;
				if (lbPlant.SelectedValue is Guid)
				{
					chkLoadAsDefault.Enabled = true;
					// Ticked only when the selected plant is the stored default plant.
					chkLoadAsDefault.Checked = ((Guid)lbPlant.SelectedValue) == Melleren.Properties.Settings.Default.PlantGuid;
				}
				else
				{
					chkLoadAsDefault.Enabled = false;
					chkLoadAsDefault.Checked = false;
				}
			}
			finally
			{
				// Reset in finally so that a thrown exception cannot leave later user clicks
				// ignored.
				inSettingChaecked = false;
			}
		}

		private void lbPlant_MouseMove(object sender, MouseEventArgs e)
		{
			ListBox lb = (ListBox)sender;

			int index = lb.IndexFromPoint(e.Location);
			// IndexFromPoint returns -1 when the pointer is not over an item, which hides the
			// tooltip.
			if (index >= 0 && index < lb.Items.Count)
			{
				string text = "?";
				PlantListItem pi = lb.Items[index] as PlantListItem;
				if (pi != null)
					text = String.Format("Kennzeichen: {0}", pi.PlantGuid.ToString());
				
				// SetToolTip is only called when the text differs, rather than on every mouse move
				// over the same item.
				if (toolTip1.GetToolTip(lb) != text)
				{
					toolTip1.SetToolTip(lb, text);
				}
			}
			else
			{
				toolTip1.Hide(lb);
			}
		}

		private void lbPlant_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				// Copy Id.
				CopyGuidToClipboard();
				// Stops the Ctrl+C key press from also being handled by the list box.
				e.SuppressKeyPress = true;
			}
		}

		private void chkLoadAsDefault_CheckedChanged(object sender, EventArgs e)
		{
			// Update nur wenn nicht durch Selektion hervorgerufen!
			if (inSettingChaecked == true)
				return;

			// Without a selected plant there is no Guid to store, so the toggle changes nothing.
			if (!(lbPlant.SelectedValue is Guid))
				return;

			if (chkLoadAsDefault.Checked)
			{
				// Aktuelle Selektion
				Melleren.Properties.Settings.Default.PlantGuid = (Guid)lbPlant.SelectedValue;
			}
			else
			{
				// Guid.Empty stands for "no plant loaded at start", and the selection handler
				// compares against it.
				Melleren.Properties.Settings.Default.PlantGuid = Guid.Empty;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbPlant = new System.Windows.Forms.ListBox();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.chkLoadAsDefault = new Janus.Windows.EditControls.UICheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// lbPlant
			// 
			this.lbPlant.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lbPlant.FormattingEnabled = true;
			this.lbPlant.IntegralHeight = false;
			this.lbPlant.Location = new System.Drawing.Point(7, 7);
			this.lbPlant.Name = "lbPlant";
			this.lbPlant.Size = new System.Drawing.Size(350, 151);
			this.lbPlant.TabIndex = 0;
			this.lbPlant.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbPlant_Format);
			this.lbPlant.SelectedValueChanged += new System.EventHandler(this.lbPlant_SelectedValueChanged);
			this.lbPlant.DoubleClick += new System.EventHandler(this.lbPlant_DoubleClick);
			this.lbPlant.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbPlant_KeyDown);
			this.lbPlant.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbPlant_MouseMove);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(282, 164);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Abbrechen";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(201, 164);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// chkLoadAsDefault
			// 
			this.chkLoadAsDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkLoadAsDefault.Location = new System.Drawing.Point(9, 163);
			this.chkLoadAsDefault.Name = "chkLoadAsDefault";
			this.chkLoadAsDefault.Size = new System.Drawing.Size(186, 23);
			this.chkLoadAsDefault.TabIndex = 3;
			this.chkLoadAsDefault.Text = "Dokument beim Start laden";
			this.chkLoadAsDefault.CheckedChanged += new System.EventHandler(this.chkLoadAsDefault_CheckedChanged);
			// 
			// OpenDbDocumentForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 194);
			this.Controls.Add(this.chkLoadAsDefault);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lbPlant);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(380, 230);
			this.Name = "OpenDbDocumentForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Anlagendokument auswählen";
			this.ResumeLayout(false);
		}
	}
}
