using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Melleren.AutoExport;
using Melleren.Command;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Panels;
using Melleren.Properties;
using Melleren.Framework;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The import and export commands of the main window (ImportRecValues, AutoExport,
	/// ExcelExport) through CmdBase.ExecuteFromKey, behind a logon on permission data the test
	/// builds, on a plant in a database file the test creates (SQL Server Compact stand-in) opened
	/// in the main window. Setup as in DataCommandTests.
	/// </summary>
	public class ImportExportTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private UiPlantDocument doc;

		public ImportExportTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-ie-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;

			Permissions perms = BuildPermissions("adminUiParam", "editFigures", "adminPlantDocs");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			Assert.NotNull(doc);
		}

		public void Dispose()
		{
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}


		/// <summary>
		/// "Kläranlage Nord": the year 2020, parameter P1 recorded on 1-3 January (1, 2, 3), figure
		/// F1 (layer L1) = twice the sum of P1; the CSV import of the file werte.csv (P1 keyed in row 1, dates
		/// in column A) and the CSV export.
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "F1"; r.ComponentId = 0; r.LayerKey = "L1"; r.IsCurrent = false; r.Name = "Kennzahl F1"; r.SourceCode = "return Sum(\"P1\") * 2;"; }));
			string config = "<XLImportConfigData><WorkSheets><Name>werte.csv</Name><FirstColumn>A</FirstColumn><LastColumn>B</LastColumn>"
				+ "<FirstRow>2</FirstRow><MaxRows>-1</MaxRows><ParamKeyRow>1</ParamKeyRow><DateColumnOrKey>A</DateColumnOrKey><DateOffset>0</DateOffset></WorkSheets>"
				+ "<Settings><DefDataSource>" + Path.Combine(dir, "werte.csv") + "</DefDataSource><ConfigString>DELIMITER=\";\";CULTURE=de-DE;ENCODING=utf-8</ConfigString></Settings></XLImportConfigData>";
			d.ImportDefinition.AddImportDefinitionRow("Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.TextImport", "CSV-Import", null, null, Encoding.UTF8.GetBytes(config), null);
			d.ExportDefinition.AddExportDefinitionRow("Melleren.DataExchange.CsvExport.dll:Melleren.DataExchange.CsvExport.RecValueExport", "CSV-Export", null, null, null, null);
			d.Save(false);
			for (int day = 1; day <= 3; day++)
			{
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			d.SaveRecordedValues();
		}







		private List<string> Run(string key, params Step[] steps)
		{
			return Drive(() => CmdBase.ExecuteFromKey(key, null), steps);
		}

		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps; message boxes are
		/// agreed to (Yes/OK), error windows closed. Returns the messages and errors shown.
		/// </summary>
		private List<string> Drive(Action run, params Step[] steps)
		{
			List<string> messages = new List<string>();
			Exception failure = null;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!f.Visible || f.IsDisposed)
							continue;
						MellerenMessageBox box = f as MellerenMessageBox;
						ExceptionInfoForm error = f as ExceptionInfoForm;
						Step step = steps.FirstOrDefault(s => !s.Done && s.Type.IsInstanceOfType(f));
						if (box != null)
						{
							messages.Add(box.Message);
							box.DialogResult = box.Buttons == MessageBoxButtons.YesNo || box.Buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
						}
						else if (error != null)
						{
							messages.Add("Fehler: " + error.ExceptionInfo);
							error.Close();
						}
						else if (step != null)
						{
							step.Done = true;
							f.BeginInvoke((MethodInvoker)delegate
							{
								try { step.Act(f); }
								catch (Exception e) { failure = failure ?? e; }
								if (f.Modal && f.Visible)
									f.Close();
							});
						}
					}
				};
				timer.Start();
				run();
				for (int i = 0; i < 60 && steps.Any(s => !s.Done); i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				Application.DoEvents();
			}
			if (failure != null)
				throw new Exception("Driving a window failed; messages: " + string.Join(" | ", messages), failure);
			foreach (Step s in steps)
				Assert.True(s.Done, s.Type.Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}

		/// <summary>
		/// The plant's CSV import reads werte.csv (German numbers), the values are written to the
		/// plant, the figures recalculated and the import protocol shows.
		/// </summary>
		[Fact]
		public void RecordedValuesAreImportedFromACsvFileAndTheProtocolShows()
		{
			File.WriteAllText(Path.Combine(dir, "werte.csv"), "Datum;P1\n04.01.2020;4\n05.01.2020;5,5\n");
			string protocol = null;
			List<string> shown = Run("ImportRecValues", On<ImportRecValuesForm>(f =>
			{
				Assert.True(f.ApplyChanges());
				// The protocol tab loads the protocols; a row opens its text.
				Field<Janus.Windows.UI.Tab.UITab>(f, "m_TabStrip").SelectedTab = Field<Janus.Windows.UI.Tab.UITabPage>(f, "m_tabProtocol");
				Janus.Windows.GridEX.GridEX grid = Field<Janus.Windows.GridEX.GridEX>(f, "m_ProtocolGrid");
				Drive(() => Call(f, "ShowProtocolText", grid.GetRow(0)), On<ViewProtocolForm>(p => protocol = p.ProtocolText));
			}));
			Assert.Contains(shown, m => m.StartsWith("Die Daten wurden erfolgreich eingelesen."));
			Assert.Contains("Die Daten wurden erfolgreich übernommen.", protocol);

			PlantDocument saved = new PlantDocument();
			saved.Load(doc.SourcePath.Clone());
			saved.LoadRecordedValues(saved.Period[0]);
			Assert.Equal(5.5, saved.RecValue.FindByParamKeyRecDate("P1", new DateTime(2020, 1, 5)).NumValue);
			// The import recalculates the figures of the periods it touched.
			Assert.Equal(31d, doc.GetFigureValue("F1", doc.SelectedPeriodRow.PeriodId));
		}
	
		/// <summary>
		/// With the recorded values locked up to 4 January, the import of all values starts on the
		/// 5th: a locked day in the file is left as it was, and the protocol says so.
		/// </summary>
		[Fact]
		public void TheImportSkipsLockedDays()
		{
			new PlantSystem(Permissions.Current).SetRecValuesLockedDate(doc.SourcePath, plant, new DateTime(2020, 1, 4));
			File.WriteAllText(Path.Combine(dir, "werte.csv"), "Datum;P1\n03.01.2020;30\n05.01.2020;5\n");
			string protocol = null;
			Run("ImportRecValues", On<ImportRecValuesForm>(f =>
			{
				Assert.True(f.ApplyChanges());
				protocol = Field<Control>(f, "m_txtImportProtocol").Text;
			}));
			Assert.Contains("Gesperrte Betriebsdatensätze vor dem " + new DateTime(2020, 1, 5).ToShortDateString() + " werden übersprungen!", protocol);
			PlantDocument saved = new PlantDocument();
			saved.Load(doc.SourcePath.Clone());
			saved.LoadRecordedValues(saved.Period[0]);
			Assert.Equal(3d, saved.RecValue.FindByParamKeyRecDate("P1", new DateTime(2020, 1, 3)).NumValue);
			Assert.Equal(5d, saved.RecValue.FindByParamKeyRecDate("P1", new DateTime(2020, 1, 5)).NumValue);
		}


		/// <summary>
		/// The import tab's "Einstellungen..." button lies inside the dialog, and the Datumsspalte of
		/// the sheet grid in the CSV import's configuration form it opens lies inside that form.
		/// </summary>
		[Fact]
		public void TheSettingsButtonAndTheConfigurationsDateColumnLieInsideTheirWindows()
		{
			Run("ImportRecValues", On<ImportRecValuesForm>(f =>
			{
				Control button = Field<Control>(f, "m_btnConfig");
				Assert.True(f.ClientRectangle.Contains(f.RectangleToClient(button.RectangleToScreen(button.ClientRectangle))));
				Drive(() => Click(f, "m_btnConfig_Click"), new Step
				{
					Type = Type.GetType("Melleren.DataExchange.Default.ImportConfigForm, Melleren.DataExchange.Default", true),
					Act = c =>
					{
						DataGridView view = View(Field<Janus.Windows.GridEX.GridEX>(c, "m_WorkSheetGrid"));
						Rectangle column = view.GetColumnDisplayRectangle(view.Columns["DateColumnOrKey"].Index, false);
						Assert.True(c.ClientRectangle.Contains(c.RectangleToClient(view.RectangleToScreen(column))), column.ToString());
					}
				});
			}));
		}

		private static void SelectExportTab(ImportRecValuesForm f)
		{
			Field<Janus.Windows.UI.Tab.UITab>(f, "m_TabStrip").SelectedTab = Field<Janus.Windows.UI.Tab.UITabPage>(f, "m_ExportTab");
		}

		/// <summary>
		/// The export tab runs the chosen CSV export over the chosen days into the file picked in
		/// the file dialog (an existing one after the overwrite question); the protocol shows and
		/// is stored as an export protocol.
		/// </summary>
		[Fact]
		public void TheExportTabWritesThePeriodToAFileAndTheProtocolShows()
		{
			string file = Path.Combine(dir, "export.csv");
			File.WriteAllText(file, "alt");
			string protocol = null;
			List<string> shown = Run("ImportRecValues", On<ImportRecValuesForm>(f =>
			{
				SelectExportTab(f);
				Drive(() => Click(f, "m_txtExportSource_ButtonClick"), new Step { Type = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), Act = d => ChooseFile(d, file) });
				Field<DateTimePicker>(f, "m_dtpExpFirst").Value = new DateTime(2020, 1, 2);
				Field<DateTimePicker>(f, "m_dtpExpLast").Value = new DateTime(2020, 1, 3);
				Assert.True(f.ApplyChanges());
				protocol = Field<Control>(f, "m_txtExportProtocol").Text;
			}));
			Assert.StartsWith("Exportdatei überschreiben?", shown[0]);
			Assert.StartsWith("Die Daten wurden erfolgreich exportiert.", shown[1]);
			Assert.Contains("Datensätze: 2", protocol);
			Assert.Equal(new[] { "Kennzeichen;P1", "02.01.2020;2", "03.01.2020;3" }, File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Contains("P1") || l.Contains("2020")));
			PlantDocument saved = new PlantDocument();
			saved.Load(doc.SourcePath.Clone());
			saved.LoadProtocols();
			Assert.Equal(protocol, saved.Protocol.Cast<PlantDocumentData.ProtocolRow>().Single(p => p.ProtocolType == "Export").ProtocolText);
		}

		/// <summary>
		/// Without a destination or without a chosen export definition nothing is exported and
		/// the user is told why.
		/// </summary>
		[Fact]
		public void TheExportNeedsADestinationAndADefinition()
		{
			List<string> shown = Run("ImportRecValues", On<ImportRecValuesForm>(f =>
			{
				SelectExportTab(f);
				Field<Control>(f, "m_txtExportSource").Text = string.Empty;
				Assert.False(f.ApplyChanges());
				Field<Janus.Windows.EditControls.UIComboBox>(f, "m_cboExportDef").SelectedIndex = -1;
				Assert.False(f.ApplyChanges());
			}));
			Assert.Equal(new[] { "Es muss ein Exportziel ausgewählt werden!", "Keine Exportdefinition ausgewählt!" }, shown);
		}


		/// <summary>
		/// The auto export (its menu entry shown by the setting) runs the plant's auto export
		/// definition over the chosen days into the configured file, then the post-export command
		/// with the file put in for &lt;Exportziel&gt;.
		/// </summary>
		[Fact]
		public void TheAutoExportWritesThePeriodAndRunsThePostExportCommand()
		{
			string file = Path.Combine(dir, "auto.csv");
			string copy = Path.Combine(dir, "kopie.csv");
			Settings.Default.ShowAutoExportCommand = true;
			Assert.True(CmdBase.GetFromKey("AutoExport").IsVisible());
			doc.DocumentSettings.AutoExportDefId = doc.ExportDefinition[0].ExportDefId;
			doc.DocumentSettings.AutoExportPath = file;
			doc.DocumentSettings.AutoExportPostCommand = "cp <Exportziel> \"" + copy + "\"";
			List<string> shown = Run("AutoExport", On<AutoExportForm>(f =>
			{
				Field<DateTimePicker>(f, "m_dtpExpFirst").Value = new DateTime(2020, 1, 2);
				Field<DateTimePicker>(f, "m_dtpExpLast").Value = new DateTime(2020, 1, 3);
				Click(f, "btnStart_Click");
			}));
			Assert.True(File.Exists(file), string.Join(" | ", shown));
			string text = File.ReadAllText(file);
			// Four header lines, then the days of the chosen period only.
			Assert.Equal(new[] { "Kennzeichen;P1", "02.01.2020;2", "03.01.2020;3" }, text.Split('\n').Select(l => l.Trim()).Where(l => l.Contains("P1") || l.Contains("2020")));
			for (int i = 0; i < 40 && !File.Exists(copy); i++)
				System.Threading.Thread.Sleep(50);
			Assert.Equal(text, File.ReadAllText(copy));
		}
	
		/// <summary>
		/// An export that fails (its folder is missing) tells its error and runs no post-export
		/// command.
		/// </summary>
		[Fact]
		public void AFailedAutoExportIsToldAndRunsNoCommand()
		{
			string copy = Path.Combine(dir, "kopie.csv");
			doc.DocumentSettings.AutoExportDefId = doc.ExportDefinition[0].ExportDefId;
			doc.DocumentSettings.AutoExportPath = Path.Combine(dir, "fehlt", "auto.csv");
			doc.DocumentSettings.AutoExportPostCommand = "touch \"" + copy + "\"";
			List<string> shown = Run("AutoExport", On<AutoExportForm>(f =>
			{
				Field<DateTimePicker>(f, "m_dtpExpFirst").Value = new DateTime(2020, 1, 2);
				Click(f, "btnStart_Click");
				Assert.Equal("Der Export wurde mit einem Fehler beendet!", Field<Label>(f, "lblMessage").Text);
			}));
			Assert.Contains(shown, m => m.StartsWith("Beim Export ist folgender Fehler aufgetreten!"));
			System.Threading.Thread.Sleep(500);
			Assert.False(File.Exists(copy));
		}

		/// <summary>
		/// The figure page (the figures of the selected layer with their calculated values) is
		/// written as an Excel sheet into the temp folder.
		/// </summary>
		[Fact]
		public void TheFigurePageIsExportedToExcel()
		{
			string file = Path.Combine(Path.GetTempPath(), "melleRenExport.xml");
			File.Delete(file);
			Run("CalculateFigures");
			Run("ShowFiguresView");
			// Excel is then started on the file; this host has neither Excel nor a desktop
			// opener, so that part fails and is told (after the file is written).
			List<string> shown = Run("ExcelExport");
			Assert.True(File.Exists(file), string.Join(" | ", shown));
			XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
			List<string[]> rows = XDocument.Load(file).Descendants(ss + "Row").Select(r => r.Elements(ss + "Cell").Select(c => c.Value).ToArray()).ToList();
			Assert.Equal(2, rows.Count);
			Assert.Equal("F1", rows[1][Array.IndexOf(rows[0], "Kennzahl")]);
			Assert.Equal("12", rows[1][Array.IndexOf(rows[0], "Wert")]);
		}
}
}
