/*
 * Edits the export configuration held by an ExportPool in a modal dialog. The constructor builds
 * the controls, then AddBindings copies the settings into them and binds the grid directly to the
 * live ExportRef table. OK validates the date column, writes the fields back and calls SaveConfig,
 * and the dialog closes only when that returns true. Any other way of closing reloads the stored
 * configuration in FormClosed, which also drops the edits the grid made to the live table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Melleren.DataExchange.Gallero
{
	/// <summary>
	/// Dialog für die Konfiguration des Excel-Exports: Vorlage, Ausgabedatei, Zeitraum,
	/// Datumsspalte, erste Datenzeile und die Zuordnung der Zielspalten zu den Ausdrücken. OK
	/// speichert die Konfiguration in der Exportdefinition, Abbrechen lädt die gespeicherte wieder.
	/// </summary>
	internal class ExportConfigForm : Form
	{
		private ExportPool m_Export;

		private TextBox m_txtTemplate;
		private TextBox m_txtDest;
		private CheckBox m_chkCurrentPeriod;
		private NumericUpDown m_udPeriod;
		private TextBox m_txtDateColumn;
		private NumericUpDown m_udFirstRow;
		private GridEX m_Grid;
		private Button m_btnOK;
		private Button m_btnCancel;

		internal ExportConfigForm(ExportPool export)
		{
			m_Export = export;
			InitializeComponent();
			AddBindings();
		}

		private void AddBindings()
		{
			ExportExcelConfigData conf = m_Export.m_Config;
			m_txtTemplate.Text = conf.TemplatePath;
			m_txtDest.Text = conf.DefDataDest;
			m_chkCurrentPeriod.Checked = conf.UseCurrentPeriod;
			// A NumericUpDown throws when Value is set outside Minimum..Maximum, so stored values
			// are clamped first; for example, a DefPeriod of 0 is shown as 1 and a DefPeriod of
			// 5000 as 3660.
			m_udPeriod.Value = Math.Max(m_udPeriod.Minimum, Math.Min(m_udPeriod.Maximum, conf.DefPeriod));
			m_udPeriod.Enabled = !conf.UseCurrentPeriod;
			m_txtDateColumn.Text = conf.DateColumn;
			m_udFirstRow.Value = Math.Max(m_udFirstRow.Minimum, Math.Min(m_udFirstRow.Maximum, conf.FirstDataRow));
			// Grid edits go straight into the configuration's ExportRef table, not into a copy, so
			// cancelling depends on the reload in FormClosed.
			m_Grid.DataSource = conf.ExportRef;
			m_Grid.RootTable.Columns["ColumnRef"].Caption = "Zielspalte (Arbeitsblatt$Spalte)";
			m_Grid.RootTable.Columns["Expression"].Caption = "Ausdruck";
		}

		private bool ApplyChanges()
		{
			// The column is trimmed and upper-cased before it is checked, so " b " passes and is
			// stored as "B".
			string dateColumn = m_txtDateColumn.Text.Trim().ToUpper();
			if (!ExcelUtil.IsValidColumnName(dateColumn))
			{
				MessageBox.Show(this, string.Format("'{0}' ist keine gültige Spaltenbezeichnung!", m_txtDateColumn.Text), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Moves the grid's pending edit into the bound table so that the row being edited is
			// part of the saved configuration.
			m_Grid.UpdateData();
			ExportExcelConfigData conf = m_Export.m_Config;
			conf.TemplatePath = m_txtTemplate.Text.Trim();
			conf.DefDataDest = m_txtDest.Text.Trim();
			conf.UseCurrentPeriod = m_chkCurrentPeriod.Checked;
			conf.DefPeriod = (int)m_udPeriod.Value;
			conf.DateColumn = dateColumn;
			conf.FirstDataRow = (int)m_udFirstRow.Value;
			// When SaveConfig returns false, the dialog stays open with the user's input.
			return m_Export.SaveConfig();
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (ApplyChanges())
				{
					// Setting OK before Close makes the FormClosed handler skip the reload.
					DialogResult = DialogResult.OK;
					Close();
				}
			}
			catch (Exception ex)
			{
				// Errors from applying or saving are shown in full, and the dialog stays open.
				MessageBox.Show(this, ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void ExportConfigForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Ohne OK gelten die gespeicherten Einstellungen (auch für die im Raster bearbeiteten
			// Zuordnungen).
			if (DialogResult != DialogResult.OK)
			{
				// Detaches the grid from the table before the configuration is reloaded from the
				// definition row's stored Config, or from null when the row has none.
				m_Grid.DataSource = null;
				m_Export.DeSerializeConfig(m_Export.m_ExportDefRow.IsConfigNull() ? null : m_Export.m_ExportDefRow.Config);
			}
		}

		private void m_chkCurrentPeriod_CheckedChanged(object sender, EventArgs e)
		{
			m_udPeriod.Enabled = !m_chkCurrentPeriod.Checked;
		}

		private void m_btnTemplate_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Excel-Arbeitsmappen (*.xlsx;*.xls)|*.xlsx;*.xls";
				// The stored path may contain a placeholder, so it is resolved before it seeds the
				// dialog; the chosen file is stored as the full path.
				dlg.FileName = ExportPool.SubstitutePathPlaceholder(m_txtTemplate.Text);
				if (dlg.ShowDialog(this) == DialogResult.OK) m_txtTemplate.Text = dlg.FileName;
			}
		}

		private void m_btnDest_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Excel-Arbeitsmappen (*.xlsx;*.xls)|*.xlsx;*.xls";
				dlg.FileName = m_txtDest.Text;
				// The file is only chosen here, not written, so picking an existing workbook does
				// not ask whether to overwrite it.
				dlg.OverwritePrompt = false;
				if (dlg.ShowDialog(this) == DialogResult.OK) m_txtDest.Text = dlg.FileName;
			}
		}

		private Label AddLabel(string text, int y)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(12, y + 3);
			label.Text = text;
			Controls.Add(label);
			return label;
		}

		private Button AddBrowseButton(int y, EventHandler click)
		{
			Button button = new Button();
			button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			// X = 468 puts the button 6 pixels to the right of the text boxes, which end at 150 +
			// 312 = 462.
			button.Location = new Point(468, y - 1);
			button.Size = new Size(28, 22);
			button.Text = "...";
			button.Click += click;
			Controls.Add(button);
			return button;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AddLabel("Excel-Vorlage:", 12);
			m_txtTemplate = new TextBox();
			m_txtTemplate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_txtTemplate.Location = new Point(150, 12);
			m_txtTemplate.Size = new Size(312, 20);
			Controls.Add(m_txtTemplate);
			AddBrowseButton(12, new EventHandler(m_btnTemplate_Click));

			AddLabel("Ausgabedatei:", 40);
			m_txtDest = new TextBox();
			m_txtDest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			m_txtDest.Location = new Point(150, 40);
			m_txtDest.Size = new Size(312, 20);
			Controls.Add(m_txtDest);
			AddBrowseButton(40, new EventHandler(m_btnDest_Click));

			m_chkCurrentPeriod = new CheckBox();
			m_chkCurrentPeriod.AutoSize = true;
			m_chkCurrentPeriod.Location = new Point(15, 70);
			m_chkCurrentPeriod.Text = "Den gewählten Zeitraum des Anlagendokuments exportieren";
			m_chkCurrentPeriod.CheckedChanged += new EventHandler(m_chkCurrentPeriod_CheckedChanged);
			Controls.Add(m_chkCurrentPeriod);

			AddLabel("Sonst die letzten Tage:", 96);
			m_udPeriod = new NumericUpDown();
			m_udPeriod.Location = new Point(150, 96);
			m_udPeriod.Size = new Size(70, 20);
			m_udPeriod.Minimum = 1;
			m_udPeriod.Maximum = 3660;
			Controls.Add(m_udPeriod);

			AddLabel("Datumsspalte:", 124);
			m_txtDateColumn = new TextBox();
			m_txtDateColumn.Location = new Point(150, 124);
			m_txtDateColumn.Size = new Size(50, 20);
			Controls.Add(m_txtDateColumn);

			AddLabel("Erste Datenzeile:", 152);
			m_udFirstRow = new NumericUpDown();
			m_udFirstRow.Location = new Point(150, 152);
			m_udFirstRow.Size = new Size(70, 20);
			m_udFirstRow.Minimum = 1;
			m_udFirstRow.Maximum = ExcelUtil.MaxExcelRows;
			Controls.Add(m_udFirstRow);

			AddLabel("Spaltenzuordnung:", 180);
			m_Grid = new GridEX();
			m_Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_Grid.Location = new Point(12, 200);
			m_Grid.Size = new Size(484, 190);
			m_Grid.ColumnAutoResize = true;
			m_Grid.AllowAddNew = InheritableBoolean.True;
			m_Grid.AllowDelete = InheritableBoolean.True;
			Controls.Add(m_Grid);

			m_btnOK = new Button();
			m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnOK.Location = new Point(340, 400);
			m_btnOK.Size = new Size(75, 23);
			m_btnOK.Text = "&OK";
			m_btnOK.Click += new EventHandler(m_btnOK_Click);
			Controls.Add(m_btnOK);

			m_btnCancel = new Button();
			m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.Location = new Point(421, 400);
			m_btnCancel.Size = new Size(75, 23);
			m_btnCancel.Text = "Abbrechen";
			Controls.Add(m_btnCancel);

			AcceptButton = m_btnOK;
			CancelButton = m_btnCancel;
			ClientSize = new Size(508, 435);
			MinimumSize = new Size(460, 400);
			MaximizeBox = false;
			MinimizeBox = false;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Exportkonfiguration";
			FormClosed += new FormClosedEventHandler(ExportConfigForm_FormClosed);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
