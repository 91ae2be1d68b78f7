using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Melleren.Command;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Panels;
using Melleren.Properties;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The report, import and export definitions of a plant, made, edited and deleted in their
	/// admin dialogs (through CmdBase.ExecuteFromKey and the dialogs' own handlers), behind a logon
	/// on permission data the test builds, on a plant in a database file the test creates, opened
	/// in the main window.
	/// </summary>
	public class AdminDefinitionTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly DataSourcePath path;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly UiPlantDocument doc;

		private const string TextImport = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.TextImport";
		private const string CsvExport = "Melleren.DataExchange.CsvExport.dll:Melleren.DataExchange.CsvExport.RecValueExport";
		private const string ExcelImport = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.ExcelImport";
		private const string ExcelExport = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool";

		public AdminDefinitionTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-defs-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));

			Permissions perms = BuildPermissions("adminPlantDocs", "adminUiParam");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;

			PlantDocument p = new PlantDocument();
			p.SourcePath = path.Clone();
			p.SourcePath.PlantGuid = plant;
			p.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			p.Layer.AddLayerRow(Set(p.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			p.Plant.AddPlantRow(Set(p.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = p.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			p.Component.AddComponentRow(Set(p.Component.NewComponentRow(), r => r.ComponentId = 0));
			p.Property.AddPropertyRow(Set(p.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			// The system report, which only a schema editor may delete.
			p.Report.AddReportRow(Set(p.Report.NewReportRow(), r => { r.ReportKey = "SYSTEM"; r.Name = "Systembericht"; r.IsSystem = true; r.Category = "ReportCategory.Common"; r.ReportClass = "Melleren.Reports.DefaultReport, Melleren.Reports"; r.TemplateSource = "F"; }));
			// Two parameters, an import definition with one mapping, and an export definition.
			p.ParamGroup.AddParamGroupRow(Set(p.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			p.Param.AddParamRow(Set(p.Param.NewParamRow(), r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			p.Param.AddParamRow(Set(p.Param.NewParamRow(), r => { r.ParamKey = "P2"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 2; r.Name = "Abfluss"; r.ParamType = "System.Double"; }));
			PlantDocumentData.ImportDefinitionRow import = Set(p.ImportDefinition.NewImportDefinitionRow(), r => { r.Name = "Alt"; r.ImportDefType = TextImport; });
			p.ImportDefinition.AddImportDefinitionRow(import);
			p.ImportRef.AddImportRefRow(Set(p.ImportRef.NewImportRefRow(), r => { r.ImportDefId = import.ImportDefId; r.ParamKey = "P1"; r.Path = "Blatt$A"; }));
			p.ExportDefinition.AddExportDefinitionRow(Set(p.ExportDefinition.NewExportDefinitionRow(), r => { r.Name = "Alt"; r.ExportDefType = CsvExport; }));
			p.Save(false);

			// The application object as Main builds it, and the plant opened in the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Tag = "main";
			mainForm.Show();
			UiPlantDocument opened = null;
			Run<Form>(() => opened = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant), null);
			doc = opened;
			Assert.NotNull(doc);
			Application.DoEvents();
		}

		public void Dispose()
		{
			Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), mainForm, "Application_Idle");
			Settings.Default.PropertyChanged -= (System.ComponentModel.PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(System.ComponentModel.PropertyChangedEventHandler), mainForm, "SettingPropertyChanged");
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}




		private static void Click(object form, string handler)
		{
			Invoke(form, handler, null, EventArgs.Empty);
		}

		/// <summary>Calls the non-public method, which may stand in a base class (the OK button of the plant document forms).</summary>
		private static object Invoke(object target, string name, params object[] args)
		{
			Type t = target.GetType();
			while (t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) == null)
				t = t.BaseType;
			return t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(target, args);
		}

		/// <summary>
		/// Runs the action; each window of type T it opens is handed to drive (a modal one is
		/// closed after), each message box is answered with answer. Returns the messages shown.
		/// </summary>
		private static List<string> Run<T>(Action action, Action<T> drive, DialogResult answer = DialogResult.OK) where T : Form
		{
			List<string> messages = new List<string>();
			int driven = 0;
			Exception failure = null;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						MellerenMessageBox box = f as MellerenMessageBox;
						Melleren.Framework.ExceptionInfoForm error = f as Melleren.Framework.ExceptionInfoForm;
						if (box != null && box.Visible)
						{
							messages.Add(box.Message);
							box.DialogResult = answer;
							box.Close();
						}
						else if (error != null && error.Visible)
						{
							messages.Add(error.ExceptionInfo.Exception.ToString());
							error.Close();
						}
						else if (f.Visible && f.GetType().Name == "MessageBoxForm")
						{
							// The grid's own error box (Mono's message box).
							messages.Add(Field<string>(f, "msgbox_text"));
							f.Close();
						}
						else if (drive != null && f is T && f.Visible && f.Tag == null)
						{
							f.Tag = "driven";
							driven++;
							try { drive((T)f); }
							catch (Exception e) { failure = failure ?? e; }
							if (f.Modal && f.Visible)
								f.Close();
						}
					}
				};
				timer.Start();
				action();
				Application.DoEvents();
			}
			if (failure != null)
				throw new Exception("Driving " + typeof(T).Name + " failed", failure);
			Assert.True(driven > 0 || typeof(T) == typeof(Form), typeof(T).Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}


		/// <summary>The plant as saved in the database.</summary>
		private PlantDocument LoadSaved()
		{
			PlantDocument saved = new PlantDocument();
			saved.Load(doc.SourcePath.Clone());
			return saved;
		}

		/// <summary>Fills the report dialog as a user does and presses OK.</summary>
		private static void EditReport(EditReportForm e, string name, string templateFile)
		{
			Field<Control>(e, "txtName").Text = name;
			Field<Control>(e, "txtTemplateFile").Text = templateFile;
			Field<Janus.Windows.EditControls.UIComboBox>(e, "cboTemplateSource").SelectedValue = "F";
			Click(e, "btnOK_Click");
		}

		private static GridEX Grid(Form f)
		{
			return Field<GridEX>(f, "grid");
		}

		[Fact]
		public void ReportDefinitionsAreMadeEditedAndDeleted()
		{
			None(Run<AdminReportDefForm>(() => CmdBase.ExecuteFromKey("AdminReportDef", null), f =>
			{
				// Two new reports; the first renamed in the edit dialog, the second deleted.
				None(Run<EditReportForm>(() => Click(f, "btnAdd_Click"), e => EditReport(e, "Monatsbericht", "Monat.xrtp")));
				None(Run<EditReportForm>(() => Click(f, "btnAdd_Click"), e => EditReport(e, "Jahresbericht", "Jahr.xrtp")));
				Assert.Equal(new[] { "REPORT_0001", "REPORT_0002" }, doc.Report.Cast<PlantDocumentData.ReportRow>().Skip(1).Select(r => r.ReportKey));
				Grid(f).Row = 1;
				None(Run<EditReportForm>(() => Click(f, "btnEdit_Click"), e => EditReport(e, "Monatsbericht Zulauf", "Monat.xrtp")));
				Grid(f).Row = 2;
				Click(f, "btnDelete_Click");
				// OK asks before the plant is saved.
				Assert.Single(Run<Form>(() => Click(f, "btnOK_Click"), null));
			}));
			PlantDocumentData.ReportRow saved = LoadSaved().Report.Cast<PlantDocumentData.ReportRow>().Single(r => !r.IsSystem);
			Assert.Equal("REPORT_0001", saved.ReportKey);
			Assert.Equal("Monatsbericht Zulauf", saved.Name);
			Assert.Equal("Monat.xrtp", saved.TemplateFile);
			Assert.Equal("F", saved.TemplateSource);
			Assert.Equal("Melleren.Reports.DefaultReport, Melleren.Reports", saved.ReportClass);
		}

		[Fact]
		public void WordReportsAndTheSystemReportNeedTheirPermission()
		{
			None(Run<AdminReportDefForm>(() => CmdBase.ExecuteFromKey("AdminReportDef", null), f =>
			{
				// A Word template without the Word report permission is refused, the dialog left open.
				None(Run<EditReportForm>(() => Click(f, "btnAdd_Click"), e =>
				{
					List<string> messages = Run<Form>(() => EditReport(e, "Jahresbericht", "Jahr.docx"), null);
					Assert.StartsWith("Die Berichtsdefinition kann nicht gespeichert werden!", Assert.Single(messages));
					Assert.True(e.Visible);
				}));
				// The system report stays without the schema permission.
				Grid(f).Row = 0;
				Assert.StartsWith("Keine ausreichende Berechtigung!", Assert.Single(Run<Form>(() => Click(f, "btnDelete_Click"), null)));
				Assert.Equal(1, doc.Report.Count);
			}));
		}


		/// <summary>
		/// A click into the grid's cell; then, unless value is null, its editor opened and the text
		/// typed or the item of that value picked from its drop-down.
		/// </summary>
		private static void Type(DataGridView view, int row, string column, object value)
		{
			Rectangle r = view.GetCellDisplayRectangle(view.Columns[column].Index, row, false);
			view.Focus();
			Invoke(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, r.X + 5, r.Y + 5, 0));
			if (value == null)
				return;
			Assert.True(view.IsCurrentCellInEditMode || view.BeginEdit(true));
			ComboBox combo = view.EditingControl as ComboBox;
			if (combo == null)
			{
				view.EditingControl.Text = (string)value;
				return;
			}
			combo.SelectedIndex = combo.Items.Cast<GridEXValueListItem>().ToList().FindIndex(i => Equals(i.Value, value));
			Invoke(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
			Invoke(combo, "OnDropDownClosed", EventArgs.Empty);
		}

		/// <summary>
		/// In the definition grid of the dialog: picks the plug-in type in the new row's drop-down,
		/// takes the row (Übernehmen) and opens the plug-in's configuration through the Config
		/// column's button, driven by configure; then deletes the first row with the Delete key.
		/// </summary>
		private static void AddConfigureAndDelete(Form f, string typeColumn, string type, Action<Form> configure)
		{
			GridEX grid = Grid(f);
			DataGridView view = View(grid);
			Type(view, view.NewRowIndex, typeColumn, type);
			None(Run<Form>(() => Click(f, "btnApply_Click"), null));
			Assert.Equal(2, grid.RowCount);

			// The configuration button sits at the right end of the cell.
			view.CurrentCell = view.Rows[1].Cells["Config"];
			Rectangle r = view.GetCellDisplayRectangle(view.CurrentCell.ColumnIndex, 1, false);
			None(Run<Form>(() => Invoke(grid, "View_CellMouseClick", view, new DataGridViewCellMouseEventArgs(view.CurrentCell.ColumnIndex, 1, r.Width - 5, 5,
				new MouseEventArgs(MouseButtons.Left, 1, r.Right - 5, r.Top + 5, 0))), configure));

			view.CurrentCell = view.Rows[0].Cells["Name"];
			Invoke(view, "ProcessDataGridViewKey", new KeyEventArgs(Keys.Delete));
			Assert.Equal(1, grid.RowCount);
			Click(f, "btnOK_Click");
		}

		[Fact]
		public void ImportDefinitionsAreMadeConfiguredAndDeleted()
		{
			None(Run<AdminImportDefForm>(() => CmdBase.ExecuteFromKey("AdminImportDef", null), f =>
				AddConfigureAndDelete(f, "ImportDefType", TextImport, c =>
				{
					Assert.Equal("Melleren.DataExchange.Default.ImportConfigForm", c.GetType().FullName);
					Field<Control>(c, "m_txtConnString").Text = "Kennung=1";
					Invoke(c, "m_btnOK_Click", null, EventArgs.Empty);
				})));
			// The new definition with the plug-in's name and its settings; the old one deleted
			// with its mapping.
			PlantDocumentData.ImportDefinitionRow made = doc.ImportDefinition.Cast<PlantDocumentData.ImportDefinitionRow>().Single(r => r.RowState != DataRowState.Deleted);
			Assert.Equal("CSV-Import (Direkt)", made.Name);
			Assert.Equal(TextImport, made.ImportDefType);
			Assert.Contains("Kennung=1", System.Text.Encoding.UTF8.GetString(made.Config));
			Assert.All(doc.ImportRef.Cast<DataRow>(), r => Assert.Equal(DataRowState.Deleted, r.RowState));
		}

		[Fact]
		public void AnImportDefinitionRenamedAndLeftIsRevertedOnCancel()
		{
			None(Run<AdminImportDefForm>(() => CmdBase.ExecuteFromKey("AdminImportDef", null), f =>
			{
				// The name typed into the first row, the new row clicked, then Abbrechen.
				DataGridView view = View(Grid(f));
				Type(view, 0, "Name", "Neu");
				Type(view, view.NewRowIndex, "Name", null);
				Click(f, "btnCancel_Click");
			}));
			Assert.Equal("Alt", doc.ImportDefinition.Cast<PlantDocumentData.ImportDefinitionRow>().Single().Name);
		}

		[Fact]
		public void ExportDefinitionsAreMadeConfiguredAndDeleted()
		{
			None(Run<AdminExportDefForm>(() => CmdBase.ExecuteFromKey("AdminExportDef", null), f =>
				AddConfigureAndDelete(f, "ExportDefType", CsvExport, c =>
				{
					Assert.Equal("Melleren.DataExchange.CsvExport.ConfigForm", c.GetType().FullName);
					Field<Control>(c, "m_txtDelimiter").Text = "|";
					Invoke(c, "btnOK_Click", null, EventArgs.Empty);
				})));
			PlantDocumentData.ExportDefinitionRow made = doc.ExportDefinition.Cast<PlantDocumentData.ExportDefinitionRow>().Single(r => r.RowState != DataRowState.Deleted);
			Assert.Equal("Export als CSV-Datei (*.csv)", made.Name);
			Assert.Equal(CsvExport, made.ExportDefType);
			Assert.Contains("|", System.Text.Encoding.UTF8.GetString(made.Config));
		}

		[Fact]
		public void SheetsAndMappingsTypedIntoTheExcelImportsNewRowsAreStored()
		{
			None(Run<AdminImportDefForm>(() => CmdBase.ExecuteFromKey("AdminImportDef", null), f =>
				AddConfigureAndDelete(f, "ImportDefType", ExcelImport, c =>
				{
					// Two sheets, each typed into the new row.
					DataGridView sheets = View(Field<GridEX>(c, "m_WorkSheetGrid"));
					foreach (string sheet in new[] { "Zulauf", "Ablauf" })
						Type(sheets, sheets.NewRowIndex, "Name", sheet);
					// Two column mappings: the first clicked into the new row's path first, each key
					// picked and its path typed, the next new row clicked after each.
					Field<Janus.Windows.UI.Tab.UITab>(c, "m_TabStrip").SelectedTab = Field<Janus.Windows.UI.Tab.UITabPage>(c, "m_tabImportRef");
					DataGridView refs = View(Field<GridEX>(c, "m_RefGrid"));
					Type(refs, refs.NewRowIndex, "Path", null);
					foreach (string[] map in new[] { new[] { "P1", "Zulauf$B" }, new[] { "P2", "Ablauf$B" } })
					{
						Type(refs, refs.CurrentCell.RowIndex, "ParamKey", map[0]);
						Type(refs, refs.CurrentCell.RowIndex, "Path", map[1]);
						Type(refs, refs.NewRowIndex, "ParamKey", null);
					}
					Field<Button>(c, "btnOK").Focus();
					Field<Button>(c, "btnOK").PerformClick();
				})));
			PlantDocumentData.ImportDefinitionRow made = doc.ImportDefinition.Cast<PlantDocumentData.ImportDefinitionRow>().Single(r => r.RowState != DataRowState.Deleted);
			Assert.Equal(new[] { "Zulauf", "Ablauf" }, System.Xml.Linq.XDocument.Parse(System.Text.Encoding.UTF8.GetString(made.Config)).Descendants("WorkSheets").Select(e => e.Element("Name").Value));
			Assert.Equal(new[] { "P1=Zulauf$B", "P2=Ablauf$B" }, made.GetImportRefRows().Select(r => r.ParamKey + "=" + r.Path));
		}

		[Fact]
		public void MappingsTypedIntoTheExcelExportsNewRowAreStored()
		{
			None(Run<AdminExportDefForm>(() => CmdBase.ExecuteFromKey("AdminExportDef", null), f =>
				AddConfigureAndDelete(f, "ExportDefType", ExcelExport, c =>
				{
					// The second row is still being added when OK is clicked.
					DataGridView refs = View(Field<GridEX>(c, "m_Grid"));
					foreach (string[] map in new[] { new[] { "teDAB_Export$I", "P1" }, new[] { "teDAB_Export$J", "P2 * 2" } })
					{
						Type(refs, refs.NewRowIndex, "ColumnRef", map[0]);
						Type(refs, refs.CurrentCell.RowIndex, "Expression", map[1]);
					}
					Field<Button>(c, "m_btnOK").Focus();
					Field<Button>(c, "m_btnOK").PerformClick();
				})));
			PlantDocumentData.ExportDefinitionRow made = doc.ExportDefinition.Cast<PlantDocumentData.ExportDefinitionRow>().Single(r => r.RowState != DataRowState.Deleted);
			Assert.Equal(new[] { "teDAB_Export$I=P1", "teDAB_Export$J=P2 * 2" }, System.Xml.Linq.XDocument.Parse(System.Text.Encoding.UTF8.GetString(made.Config)).Descendants("ExportRef").Select(e => e.Element("ColumnRef").Value + "=" + e.Element("Expression").Value));
		}

		[Fact]
		public void ARefusedCellThenAClickIntoTheNewRowKeepsTheDialogAndItsRows()
		{
			None(Run<AdminImportDefForm>(() => CmdBase.ExecuteFromKey("AdminImportDef", null), f =>
				AddConfigureAndDelete(f, "ImportDefType", ExcelImport, c =>
				{
					// A sheet typed into the new row; 'zwei' typed into its first row is refused,
					// corrected to 2, then the new row clicked.
					DataGridView sheets = View(Field<GridEX>(c, "m_WorkSheetGrid"));
					Type(sheets, sheets.NewRowIndex, "Name", "Zulauf");
					Type(sheets, 0, "FirstRow", "zwei");
					Assert.StartsWith("zwei is not a valid value for Int32", Assert.Single(Run<Form>(() => Invoke(sheets, "ProcessDialogKey", Keys.Enter), null)));
					sheets.EditingControl.Text = "2";
					Type(sheets, sheets.NewRowIndex, "Name", null);
					Assert.Equal(new[] { "Zulauf", "" }, sheets.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Name"].Value as string));
					Field<Button>(c, "btnOK").Focus();
					Field<Button>(c, "btnOK").PerformClick();
				})));
			PlantDocumentData.ImportDefinitionRow made = doc.ImportDefinition.Cast<PlantDocumentData.ImportDefinitionRow>().Single(r => r.RowState != DataRowState.Deleted);
			Assert.Equal(new[] { "Zulauf=2" }, System.Xml.Linq.XDocument.Parse(System.Text.Encoding.UTF8.GetString(made.Config)).Descendants("WorkSheets").Select(e => e.Element("Name").Value + "=" + e.Element("FirstRow").Value));
		}
	}
}
