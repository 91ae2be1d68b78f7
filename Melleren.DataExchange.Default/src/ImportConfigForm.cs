/*
 * A dialog that edits an import's settings in place through the Import object it is given. The
 * first tab holds a grid bound to the config's WorkSheets, a config string box and a debug-info
 * check box. The second tab shows the ParamKey-to-Path mappings from the plant document's
 * ImportRef table, filtered to the current import definition. Edits go straight into the shared
 * config and table rows. ApplyChanges writes back the text box and calls SaveConfig, either from
 * OK or when the form closes another way. Mappings can also be copied or pasted as tab-separated
 * key and path lines.
 */
using Melleren.Common;
using Melleren.Facade;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Melleren.DataExchange.Default
{
	public class ImportConfigForm : Form
	{
		/// <summary>
		/// Shared with the caller: the grids and handlers write into its config and plant document
		/// directly, so changes are visible to it before any save.
		/// </summary>
		private Import m_Import;

		private IContainer components;

		private UITab m_TabStrip;

		private UITabPage m_tabCommon;

		private UITabPage m_tabImportRef;

		private UIButton btnOK;

		private GridEX m_WorkSheetGrid;

		private Label m_lblWorkSheet;

		private CheckBox m_chkInfo;

		private UIButton m_btnDefaults;

		private GridEX m_RefGrid;

		private UIButton btnPasteExcel;

		private UIButton btnCopyClip;

		private Janus.Windows.GridEX.EditControls.EditBox m_txtConnString;

		private Label m_lblConfigString;

		internal ImportConfigForm(Import import)
		{
			this.m_Import = import;
			// This must run before AddBindings, which uses the grids and the named columns of
			// their layouts built here.
			this.InitializeComponent();
			this.AddBindings();
		}

		private void AddBindings()
		{
			this.m_WorkSheetGrid.SetDataBinding(this.m_Import.m_Config, "WorkSheets");
			DataView dataView = new DataView();
			dataView.Table = this.m_Import.m_PlantDoc.ImportRef;
			// The grid shows only mappings of this import definition; the default id keeps rows
			// added in the grid inside that filter.
			dataView.RowFilter = "ImportDefId=" + this.m_Import.m_ImportDefRow.ImportDefId.ToString();
			this.m_RefGrid.RootTable.Columns["ImportDefId"].DefaultValue = this.m_Import.m_ImportDefRow.ImportDefId;
			this.m_RefGrid.SetDataBinding(dataView, null);
			// The ParamKey column offers every key of the Param table's default view, the same
			// table PasteExcelRow checks pasted keys against.
			this.m_RefGrid.RootTable.Columns["ParamKey"].ValueList.PopulateValueList(this.m_Import.m_PlantDoc.Param.DefaultView, "ParamKey", "ParamKey");
			// The check box and text box are not data-bound, so they are filled from the config
			// here and again after Defaults.
			this.SetInfoChecked();
			this.SetConfigString();
		}

		private void SetInfoChecked()
		{
			this.m_chkInfo.Checked = this.m_Import.m_Config.AddDebugInfo;
		}

		private void SetConfigString()
		{
			this.m_txtConnString.Text = this.m_Import.m_Config.ConfigString;
			// The box is only disabled, not cleared, so its text is still written back by
			// ApplyChanges.
			this.m_txtConnString.Enabled = this.m_Import.HasConfigString;
		}

		private bool ApplyChanges()
		{
			// Commits a pending cell edit in the sheet grid, so it is saved too.
			this.m_WorkSheetGrid.UpdateData();
			this.m_Import.m_Config.ConfigString = this.m_txtConnString.Text;
			// The result matters only to m_btnOK_Click; the closing handler ignores it.
			return this.m_Import.SaveConfig();
		}

		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// If SaveConfig returns false the form stays open and DialogResult stays unset, so a
			// later close runs ApplyChanges again.
			if (this.ApplyChanges())
			{
				this.DialogResult = DialogResult.OK;
				base.Close();
			}
		}

		private void m_btnDefaults_Click(object sender, EventArgs e)
		{
			// This changes the config object itself; the two calls after it re-read the values
			// into the unbound controls.
			this.m_Import.ApplyConfigDefaults();
			this.SetInfoChecked();
			this.SetConfigString();
		}

		/// <summary>
		/// This is wired to Click, not CheckedChanged, so setting Checked from code in
		/// SetInfoChecked does not write back into the config.
		/// </summary>
		private void m_chkInfo_CheckedChanged(object sender, EventArgs e)
		{
			if (this.m_Import.m_Config.AddDebugInfo != this.m_chkInfo.Checked)
			{
				this.m_Import.m_Config.AddDebugInfo = this.m_chkInfo.Checked;
			}
		}

		/// <summary>
		/// The OK path has already saved before Close, so only other ways of closing save here;
		/// closing the window any other way still applies the edits.
		/// </summary>
		private void ImportConfigForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult != DialogResult.OK)
			{
				// A false save result does not cancel the close, so the form closes even when
				// saving fails.
				this.ApplyChanges();
			}
		}

		private void PasteExcel()
		{
			try
			{
				IDataObject dataObject = Clipboard.GetDataObject();
				// Clipboard content without Unicode text is ignored without any message.
				if (dataObject.GetDataPresent(DataFormats.UnicodeText))
				{
					// Any half-finished grid edit is dropped before rows are written into the
					// table beneath the grid.
					this.m_RefGrid.CancelCurrentEdit();
					this.m_RefGrid.EditMode = EditMode.EditOn;
					string clipText = (string)dataObject.GetData(DataFormats.UnicodeText);
					// Excel ends each row with CRLF and adds one after the last row; dropping that
					// one keeps the split from yielding a trailing empty line.
					clipText = clipText.Replace(Environment.NewLine, "\n");
					if (clipText.EndsWith("\n"))
					{
						clipText = clipText.Substring(0, clipText.Length - 1);
					}
					string[] lines = clipText.Split(new char[]
					{
						'\n'
					});
					foreach (string line in lines)
					{
						// A false result means the user chose Cancel; rows pasted before it stay.
						if (!this.PasteExcelRow(line))
						{
							break;
						}
					}
					// Reloads the filtered view so rows added to the table appear.
					this.m_RefGrid.Refetch();
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one raised while adding a row, is shown in full; rows
				// added before it stay in the table.
				string caption = "Fehler beim Kopieren aus Zwischenablage!";
				string text = ex.ToString();
				MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Takes the first two tab-separated cells as ParamKey and Path, e.g. "T1\tB:3" gives key
		/// "T1", path "B:3". Further cells are ignored, and lines with fewer than two cells or an
		/// empty cell are skipped. Returns false only on Cancel.
		/// </summary>
		private bool PasteExcelRow(string line)
		{
			string[] cells = line.Split(new char[]
			{
				'\t'
			});
			if (cells.Length < 2)
			{
				return true;
			}
			string paramKey = cells[0];
			string path = cells[1];
			if (string.IsNullOrEmpty(paramKey) || string.IsNullOrEmpty(path))
			{
				return true;
			}
			paramKey = paramKey.Trim();
			path = path.Trim();
			if (this.m_Import.m_PlantDoc.Param.FindByParamKey(paramKey) == null)
			{
				string caption = "Ungültiges Parameterkennzeichen!";
				string message = string.Format("Es existiert kein Parameter mit dem Kennzeichen '{0}'.\r\nDie Spaltenzuordnung kann daher nicht angelegt werden.\r\nWählen Sie 'Abbrechen' um das Kopieren aus der\r\nZwischenablage zu beenden, oder OK um fortzusetzten.", paramKey);
				DialogResult dialogResult = MessageBox.Show(this, message, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				// OK returns true and pasting goes on with the next line; Cancel stops the loop in
				// PasteExcel.
				return dialogResult == DialogResult.OK;
			}
			// Single quotes are doubled for the filter expression. A key already mapped for this
			// definition is updated, not added twice.
			string filterExpression = string.Format("ImportDefId={0} AND ParamKey='{1}'", this.m_Import.m_ImportDefRow.ImportDefId, paramKey.Replace("'", "''"));
			DataRow[] existingRows = this.m_Import.m_PlantDoc.ImportRef.Select(filterExpression);
			Melleren.Common.PlantDocumentData.ImportRefRow importRefRow;
			if (existingRows.Length != 0)
			{
				importRefRow = (Melleren.Common.PlantDocumentData.ImportRefRow)existingRows[0];
			}
			else
			{
				importRefRow = this.m_Import.m_PlantDoc.ImportRef.NewImportRefRow();
			}
			// For an existing row this leaves one row with the new path. For example, pasting
			// "T1\tC:4" over a mapping T1 to "B:3" leaves a single T1 row with path "C:4".
			importRefRow.ImportDefId = this.m_Import.m_ImportDefRow.ImportDefId;
			importRefRow.ParamKey = paramKey;
			importRefRow.Path = path;
			if (existingRows.Length == 0)
			{
				// A new row joins the table only after all three fields are set.
				this.m_Import.m_PlantDoc.ImportRef.AddImportRefRow(importRefRow);
			}
			return true;
		}

		/// <summary>
		/// Writes the same tab-separated key/path lines that paste reads. With no mappings the
		/// clipboard is left unchanged.
		/// </summary>
		private void CopyToClipBoard()
		{
			try
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				// This uses the same filter as the grid's view, so exactly the shown definition's
				// mappings are copied, in Select order rather than the grid's sort order.
				string filterExpression = string.Format("ImportDefId={0}", this.m_Import.m_ImportDefRow.ImportDefId);
				DataRow[] array = this.m_Import.m_PlantDoc.ImportRef.Select(filterExpression);
				for (int i = 0; i < array.Length; i++)
				{
					DataRow row = array[i];
					Melleren.Common.PlantDocumentData.ImportRefRow importRefRow = (Melleren.Common.PlantDocumentData.ImportRefRow)row;
					stringBuilder.Append(importRefRow.ParamKey).Append('\t');
					// AppendLine ends each line with Environment.NewLine, which PasteExcel turns
					// into "\n" and trims at the end, so a copied list pastes back as the same
					// rows.
					stringBuilder.AppendLine(importRefRow.Path);
				}
				if (stringBuilder.Length > 0)
				{
					Clipboard.SetText(stringBuilder.ToString(), TextDataFormat.UnicodeText);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void ImportConfigForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Clipboard shortcuts apply only to the column mapping tab.
			if (this.m_TabStrip.SelectedTab != this.m_tabImportRef)
			{
				return;
			}
			// Ctrl+C and Ctrl+Insert both copy, mirroring Ctrl+V and Shift+Insert for paste below.
			if ((e.KeyCode == Keys.C && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Control))
			{
				this.CopyToClipBoard();
				e.Handled = true;
				return;
			}
			// KeyPreview is set, so the form sees these keys before the focused grid; marking them
			// handled keeps the grid from acting on them too.
			if ((e.KeyCode == Keys.V && e.Modifiers == Keys.Control) || (e.KeyCode == Keys.Insert && e.Modifiers == Keys.Shift))
			{
				this.PasteExcel();
				e.Handled = true;
			}
		}

		private void btnPasteExcel_Click(object sender, EventArgs e)
		{
			this.PasteExcel();
		}

		private void btnCopyClip_Click(object sender, EventArgs e)
		{
			this.CopyToClipBoard();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires the handlers. The grid columns that AddBindings looks up
		/// by name, ImportDefId and ParamKey, must exist in the layouts loaded from the resource
		/// strings here.
		/// </summary>
		private void InitializeComponent()
		{
			GridEXLayout workSheetLayout = new GridEXLayout();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportConfigForm));
			GridEXLayout refLayout = new GridEXLayout();
			this.btnOK = new UIButton();
			this.m_TabStrip = new UITab();
			this.m_tabCommon = new UITabPage();
			this.m_lblConfigString = new Label();
			this.m_txtConnString = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_chkInfo = new CheckBox();
			this.m_btnDefaults = new UIButton();
			this.m_lblWorkSheet = new Label();
			this.m_WorkSheetGrid = new GridEX();
			this.m_tabImportRef = new UITabPage();
			this.btnCopyClip = new UIButton();
			this.btnPasteExcel = new UIButton();
			this.m_RefGrid = new GridEX();
			((ISupportInitialize)this.m_TabStrip).BeginInit();
			this.m_TabStrip.SuspendLayout();
			this.m_tabCommon.SuspendLayout();
			((ISupportInitialize)this.m_WorkSheetGrid).BeginInit();
			this.m_tabImportRef.SuspendLayout();
			((ISupportInitialize)this.m_RefGrid).BeginInit();
			base.SuspendLayout();
			this.btnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnOK.Location = new Point(424, 304);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new EventHandler(this.m_btnOK_Click);
			this.m_TabStrip.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_TabStrip.Location = new Point(7, 7);
			this.m_TabStrip.Name = "m_TabStrip";
			this.m_TabStrip.Size = new Size(492, 290);
			this.m_TabStrip.TabIndex = 0;
			this.m_TabStrip.TabPages.AddRange(new UITabPage[]
			{
				this.m_tabCommon,
				this.m_tabImportRef
			});
			this.m_tabCommon.Controls.Add(this.m_lblConfigString);
			this.m_tabCommon.Controls.Add(this.m_txtConnString);
			this.m_tabCommon.Controls.Add(this.m_chkInfo);
			this.m_tabCommon.Controls.Add(this.m_btnDefaults);
			this.m_tabCommon.Controls.Add(this.m_lblWorkSheet);
			this.m_tabCommon.Controls.Add(this.m_WorkSheetGrid);
			this.m_tabCommon.Location = new Point(1, 21);
			this.m_tabCommon.Name = "m_tabCommon";
			this.m_tabCommon.Size = new Size(488, 266);
			this.m_tabCommon.TabStop = true;
			this.m_tabCommon.Text = "Allgemein";
			this.m_lblConfigString.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_lblConfigString.AutoSize = true;
			this.m_lblConfigString.BackColor = Color.Transparent;
			this.m_lblConfigString.Location = new Point(11, 195);
			this.m_lblConfigString.Name = "m_lblConfigString";
			this.m_lblConfigString.Size = new Size(72, 13);
			this.m_lblConfigString.TabIndex = 2;
			this.m_lblConfigString.Text = "Konfiguration:";
			this.m_txtConnString.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_txtConnString.Location = new Point(11, 211);
			this.m_txtConnString.Name = "m_txtConnString";
			this.m_txtConnString.Size = new Size(466, 20);
			this.m_txtConnString.TabIndex = 3;
			this.m_chkInfo.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.m_chkInfo.AutoSize = true;
			this.m_chkInfo.BackColor = Color.Transparent;
			this.m_chkInfo.Location = new Point(329, 242);
			this.m_chkInfo.Name = "m_chkInfo";
			this.m_chkInfo.Size = new Size(148, 17);
			this.m_chkInfo.TabIndex = 5;
			this.m_chkInfo.Text = "Detaillierte Protokollierung";
			this.m_chkInfo.UseVisualStyleBackColor = false;
			this.m_chkInfo.Click += new EventHandler(this.m_chkInfo_CheckedChanged);
			this.m_btnDefaults.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.m_btnDefaults.Location = new Point(11, 238);
			this.m_btnDefaults.Name = "m_btnDefaults";
			this.m_btnDefaults.Size = new Size(132, 23);
			this.m_btnDefaults.TabIndex = 4;
			this.m_btnDefaults.Text = "Standardeinstellungen";
			this.m_btnDefaults.Click += new EventHandler(this.m_btnDefaults_Click);
			this.m_lblWorkSheet.AutoSize = true;
			this.m_lblWorkSheet.BackColor = Color.Transparent;
			this.m_lblWorkSheet.Location = new Point(12, 16);
			this.m_lblWorkSheet.Name = "m_lblWorkSheet";
			this.m_lblWorkSheet.Size = new Size(216, 13);
			this.m_lblWorkSheet.TabIndex = 0;
			this.m_lblWorkSheet.Text = "Tabellen bzw. Arrbeitblätter der Datenquelle:";
			this.m_WorkSheetGrid.AllowAddNew = InheritableBoolean.True;
			this.m_WorkSheetGrid.AllowColumnDrag = false;
			this.m_WorkSheetGrid.AllowDelete = InheritableBoolean.True;
			this.m_WorkSheetGrid.AlternatingColors = true;
			this.m_WorkSheetGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_WorkSheetGrid.ColumnAutoResize = true;
			workSheetLayout.LayoutString = resources.GetString("m_WorkSheetGrid_DesignTimeLayout.LayoutString");
			this.m_WorkSheetGrid.DesignTimeLayout = workSheetLayout;
			this.m_WorkSheetGrid.GroupByBoxVisible = false;
			this.m_WorkSheetGrid.Location = new Point(11, 35);
			this.m_WorkSheetGrid.Name = "m_WorkSheetGrid";
			this.m_WorkSheetGrid.RowHeaders = InheritableBoolean.True;
			this.m_WorkSheetGrid.Size = new Size(466, 147);
			this.m_WorkSheetGrid.TabIndex = 1;
			this.m_tabImportRef.Controls.Add(this.btnCopyClip);
			this.m_tabImportRef.Controls.Add(this.btnPasteExcel);
			this.m_tabImportRef.Controls.Add(this.m_RefGrid);
			this.m_tabImportRef.Location = new Point(1, 21);
			this.m_tabImportRef.Name = "m_tabImportRef";
			this.m_tabImportRef.Size = new Size(488, 266);
			this.m_tabImportRef.TabStop = true;
			this.m_tabImportRef.Text = "Spaltenzuordnung";
			this.btnCopyClip.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnCopyClip.Image = Melleren.DataExchange.Default.Properties.Resources.page_copy;
			this.btnCopyClip.Location = new Point(456, 37);
			this.btnCopyClip.Name = "btnCopyClip";
			this.btnCopyClip.Size = new Size(29, 28);
			this.btnCopyClip.TabIndex = 3;
			this.btnCopyClip.ToolTipText = "Spaltenzuordnung in die Zwischenablage kopieren (Strg+C)";
			this.btnCopyClip.Click += new EventHandler(this.btnCopyClip_Click);
			this.btnPasteExcel.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnPasteExcel.Image = Melleren.DataExchange.Default.Properties.Resources.paste_excel;
			this.btnPasteExcel.Location = new Point(455, 3);
			this.btnPasteExcel.Name = "btnPasteExcel";
			this.btnPasteExcel.Size = new Size(29, 28);
			this.btnPasteExcel.TabIndex = 2;
			this.btnPasteExcel.TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
			this.btnPasteExcel.ToolTipText = "Spaltenzuordnung aus Zwischenablage einfügen (Strg+V)";
			this.btnPasteExcel.Click += new EventHandler(this.btnPasteExcel_Click);
			this.m_RefGrid.AllowAddNew = InheritableBoolean.True;
			this.m_RefGrid.AllowColumnDrag = false;
			this.m_RefGrid.AllowDelete = InheritableBoolean.True;
			this.m_RefGrid.AlternatingColors = true;
			this.m_RefGrid.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_RefGrid.ColumnAutoResize = true;
			refLayout.LayoutString = resources.GetString("m_RefGrid_DesignTimeLayout.LayoutString");
			this.m_RefGrid.DesignTimeLayout = refLayout;
			this.m_RefGrid.GroupByBoxVisible = false;
			this.m_RefGrid.Location = new Point(0, 0);
			this.m_RefGrid.Name = "m_RefGrid";
			this.m_RefGrid.RowHeaders = InheritableBoolean.True;
			this.m_RefGrid.Size = new Size(450, 268);
			this.m_RefGrid.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(506, 334);
			base.Controls.Add(this.btnOK);
			base.Controls.Add(this.m_TabStrip);
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.MinimumSize = new Size(424, 294);
			base.Name = "ImportConfigForm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Show;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Importkonfiguration";
			base.FormClosing += new FormClosingEventHandler(this.ImportConfigForm_FormClosing);
			base.KeyDown += new KeyEventHandler(this.ImportConfigForm_KeyDown);
			((ISupportInitialize)this.m_TabStrip).EndInit();
			this.m_TabStrip.ResumeLayout(false);
			this.m_tabCommon.ResumeLayout(false);
			this.m_tabCommon.PerformLayout();
			((ISupportInitialize)this.m_WorkSheetGrid).EndInit();
			this.m_tabImportRef.ResumeLayout(false);
			((ISupportInitialize)this.m_RefGrid).EndInit();
			base.ResumeLayout(false);
		}
	}
}
