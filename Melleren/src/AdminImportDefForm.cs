/*
 * Lets the user edit the import definition table of a plant document in a Janus grid. On
 * construction the grid's ImportDefType value list is filled from the installed import processors,
 * and the same ProcessorInfo objects are kept in m_Procs under the same "AssemblyName:ClassName"
 * key so later handlers can look them up. Grid events mark the form as changed and copy name and
 * description into new rows from the chosen processor. They also delete a definition's ImportRef
 * rows before the definition row goes, and open the description editor or the processor's own
 * config dialog. ApplyChanges commits grid edits, and RejectChanges rolls back both tables.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Facade.ImportExport;
using Melleren.Common;
using System.Collections.Generic;

namespace Melleren
{
	/// <summary>
	/// Dialogfenster zum Administrieren von Importdefinitionen und -parametern
	/// </summary>
	internal class AdminImportDefForm : Melleren.Documents.PlantDocumentFormBase
	{
		private System.ComponentModel.IContainer components;
		private MellerenApplication m_App = MellerenApplication.Current;
		private Janus.Windows.GridEX.GridEX grid;
		/// <summary>
		/// Maps each value-list key to its ProcessorInfo; rebuilt on every PopulateImportProcCombo
		/// call and read by the CellValueChanged and DropDownHide handlers.
		/// </summary>
		private Dictionary<string, ProcessorInfo> m_Procs;

		internal AdminImportDefForm(UiPlantDocument doc) : base()
		{
			// The finally block clears the status text even when initialization or binding throws.
			try
			{
				this._app.ShowStatus("Formular wird geöffnet...", 0);
				InitializeComponent();
				Util.LocalizeGrid(this.grid);
				this.Document = doc;
				this.InitControls();
			}
			finally
			{
				this._app.ClearStatus();
			}
		}

		private void InitControls()
		{
			// Liste der importierbaren Datenerfassungsklassen
			PopulateImportProcCombo();
		}

		private void PopulateImportProcCombo()
		{
			ModuleManager mm = new ModuleManager();
			GridEXValueListItemCollection imports = this.grid.RootTable.Columns["ImportDefType"].ValueList;
			m_Procs = new Dictionary<string, ProcessorInfo>();
			// Clearing first keeps repeated calls from stacking duplicate entries in the value
			// list.
			imports.Clear();
			foreach (ProcessorInfo pi in mm.ListInstalledImportProcessors())
			{								
				// Key example: assembly "A" and class "N.Imp" give "A:N.Imp"; a second processor
				// with the same key makes Dictionary.Add throw.
				string id = pi.AssemblyName + ":" + pi.ClassName;
				imports.Add(id, pi.Name);
				m_Procs.Add(id, pi);
			}
		}

		protected override void AddBindings(UiPlantDocument doc)
		{
			this.grid.SetDataBinding(this.Document, this.Document.ImportDefinition.TableName);
		}

		public override bool ApplyChanges()
		{
			// UpdateData commits the pending row edit; on failure focus goes back to the grid and
			// false reports that the changes were not applied.
			if (this.grid.UpdateData())
			{
				this.HasChanges = false;
				return true;
			}
			else
			{
				this.grid.Focus();
				return false;
			}
		}

		// Verwirft die vorgenommenen Änderungen
		public override void RejectChanges()
		{
			if (this.HasChanges)
			{
				try
				{
					// muss temporär deaktiviert werden
					this.Document.EnforceConstraints = false;
					// ImportRef rows deleted together with their definition come back before the
					// definition row does, so the relation would be violated in between;
					// constraint checking is off for exactly that span.
					this.Document.ImportRef.RejectChanges();
					this.Document.ImportDefinition.RejectChanges();
				}
				finally
				{
					// Runs even if a RejectChanges call throws, so the data set never stays with
					// constraints disabled.
					this.Document.EnforceConstraints = true;
				}
				this.HasChanges = false;
			}
		}

		private void grid_RecordsDeleted(object sender, System.EventArgs e)
		{
			this.HasChanges = true;
		}

		private void grid_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
		{
			// Zugehörige Zuordnungen löschen
			PlantDocumentData.ImportDefinitionRow idrow = this.GetImportDefRow(e.Row);
			try
			{
				// Null for anything that is not a bound ImportDefinition record, such as the
				// new-row line, in which case there are no refs to delete.
				if (idrow != null)
				{
					foreach(PlantDocumentData.ImportRefRow irow in idrow.GetImportRefRows())
					{
						irow.Delete();
					}
				}
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Fehler beim Löschen der Parameterzuordnungen!", ex, this);
				// Cancelling keeps the definition row when its parameter refs could not be
				// removed.
				e.Cancel = true;
			}			
		}

		private void grid_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			// Beschreibung setzen
			GridEXRow row = this.grid.GetRow();
			// Only the new-row line gets its description filled automatically; existing records
			// keep their text.
			if (row==null || row.RowType != RowType.NewRecord) return;

			if (e.Column.Key=="ImportDefType")
			{				
				string value = row.Cells[e.Column].Text;
				if (m_Procs.ContainsKey(value))
				{
					this.grid.SetValue("Description", m_Procs[value].Description);
				}
			}			
		}

		private void grid_EditModeChanged(object sender, EventArgs e)
		{
			if (this.grid.EditMode == Janus.Windows.GridEX.EditMode.Edit)
			{
				this.HasChanges = true;
			}
		}

		private void grid_DropDownHide(object sender, Janus.Windows.GridEX.DropDownHideEventArgs e)
		{
			GridEXRow row = this.grid.GetRow();
			// Name and Description are copied only when a value was actually picked from the
			// drop-down on the new row.
			if (row==null || row.RowType != RowType.NewRecord) return;

			if (e.ValueSelected && e.Column.Key=="ImportDefType")
			{
				object value = this.grid.GetValue(e.Column);
				if (value is string)
				{
					string key = value.ToString();
					if (m_Procs.ContainsKey(key))
					{
						// OK: gültig!
						this.grid.SetValue("Name", m_Procs[key].Name);
						this.grid.SetValue("Description", m_Procs[key].Description);
					}
				}
			}			
		}

		private void grid_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
		{
			GridEXRow row = this.grid.GetRow();
			// Description and Config buttons act only on saved records, not on the new-row line.
			if (row==null || row.RowType != RowType.Record) return;

			if (e.Column.Key=="Description")
			{
				this.EditDescription();
			}
			else if (e.Column.Key=="Config")
			{
				this.EditConfig();
			}
		}

		private void grid_UpdatingRecord(object sender, CancelEventArgs e)
		{
			this.HasChanges = true;
		}

		private void EditDescription()
		{
			object value = this.grid.GetValue("Description");

			using(EditMultiLineForm dlg = new EditMultiLineForm())
			{
				// A non-string value such as DBNull leaves the edit box empty.
				if (value is string) dlg.textBox.Text = value.ToString();
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					this.grid.SetValue("Description", dlg.textBox.Text);
				}
			}
		}

		private void EditConfig()
		{
			PlantDocumentData.ImportDefinitionRow row = this.GetImportDefRow();
			if (row == null) return;

			try
			{
				// ImportHandler ermitteln und starten
				IImport proc = this.GetImportProcessor(row);
				// Returns silently when no processor instance exists or it offers no config
				// dialog.
				if (proc == null || !proc.HasConfigDialog) return;

				// Konfigurationsdialog starten
				proc.ShowConfigDialog(this.Document, this);
				// Marked as changed after any config dialog, whatever the user did in it.
				this.HasChanges = true;
			}
			catch (Exception ex)
			{
				MellerenApplication.ShowException("Beim Konfigurieren der Importschnittstelle ist ein Fehler aufgetreten!", ex);
			}
		}

		// Versucht die Instanz des Importobjekts der Zeile zu ermitteln
		private IImport GetImportProcessor(PlantDocumentData.ImportDefinitionRow row)
		{
			IImport proc = null;

			try
			{
				ModuleManager mm = new ModuleManager();
				// An exception here or in Init is only traced; the method returns whatever proc
				// holds at that point.
				proc = mm.CreateImportProcessor(row.ImportDefType);
				if (proc != null)
				{
					proc.Init(this.Document, row);
				}
			}
			catch (System.Exception ex)
			{
				// Sicherheitsnetz
				string msg = string.Format("Fehler beim Erstellen einer Instanz des Importobjekts '{0}'!", row.ImportDefType);
				FWTrace.TraceException(ex, msg);
			}
			return proc;
		}

		private PlantDocumentData.ImportDefinitionRow GetImportDefRow(GridEXRow row)
		{
			// Accepts only data records backed by a DataRowView whose Row is an
			// ImportDefinitionRow; every other case yields null.
			if (row==null || row.RowType != RowType.Record || !(row.DataRow is DataRowView)) return null;
			DataRowView drView = (DataRowView)row.DataRow;
			if (!(drView.Row is PlantDocumentData.ImportDefinitionRow)) return null;
			return (PlantDocumentData.ImportDefinitionRow)drView.Row;
		}

		private PlantDocumentData.ImportDefinitionRow GetImportDefRow()
		{
			return this.GetImportDefRow(this.grid.GetRow());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout grid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminImportDefForm));
			grid = new Janus.Windows.GridEX.GridEX();
			((System.ComponentModel.ISupportInitialize)(backFrame)).BeginInit();
			backFrame.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
			SuspendLayout();
			// 
			// backFrame
			// 
			this.backFrame.Controls.Add(this.grid);
			this.backFrame.Size = new System.Drawing.Size(524, 249);
			// 
			// grid
			// 
			grid.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
			grid.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
			grid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			grid.ColumnAutoResize = true;
			grid_DesignTimeLayout.LayoutString = resources.GetString("grid_DesignTimeLayout.LayoutString");
			grid.DesignTimeLayout = grid_DesignTimeLayout;
			grid.GroupByBoxVisible = false;
			grid.Location = new System.Drawing.Point(7, 7);
			grid.Name = "grid";
			grid.Size = new System.Drawing.Size(510, 242);
			grid.TabIndex = 11;
			grid.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.grid_DeletingRecord);
			grid.EditModeChanged += new EventHandler(this.grid_EditModeChanged);
			grid.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_CellValueChanged);
			grid.RecordsDeleted += new EventHandler(this.grid_RecordsDeleted);
			grid.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grid_UpdatingRecord);
			grid.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grid_ColumnButtonClick);
			grid.DropDownHide += new Janus.Windows.GridEX.DropDownHideEventHandler(this.grid_DropDownHide);
			// 
			// AdminImportDefForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(524, 285);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AdminImportDefForm";
			this.OKButtonVisible = true;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Importdefinitionen";
			((System.ComponentModel.ISupportInitialize)(backFrame)).EndInit();
			backFrame.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
			ResumeLayout(false);

		}
		#endregion
	}
}
