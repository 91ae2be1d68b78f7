using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Panels;
using Melleren.Properties;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The main window's commands that go through a file dialog (Mono's own managed forms, driven
	/// by typing the file name): calc schema and diagram export/import, save as, open, new from
	/// template and print, behind a logon on permission data the test builds, on a plant in a
	/// database file the test creates (SQL Server Compact stand-in) opened in the main window.
	/// </summary>
	public class FileExchangeTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private UiPlantDocument doc;

		public FileExchangeTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-file-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			// The simple view's defaults beside the program (the test runner starts elsewhere).
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));

			Permissions perms = BuildPermissions("adminPlantDocs", "editSchema", "editFigures");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			// The application object as Main builds it: panels, documents and the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			// The resource check warns that the demo template with the standard reports is not there.
			Assert.StartsWith("Quelldokument wurde nicht gefunden!", Assert.Single(Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant))));
			Assert.NotNull(doc);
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

		/// <summary>
		/// "Kläranlage Nord": the year 2020, layer L1, parameter P1, figure F1 = twice the sum of P1.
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
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "F1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F1"; r.SourceCode = "return Sum(\"P1\") * 2;"; }));
			d.Save(false);
		}







		private List<string> Run(string key, params Step[] steps)
		{
			return Drive(() => CmdBase.ExecuteFromKey(key, null), steps);
		}

		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps, one after the
		/// other; message boxes are agreed to (Yes/OK), error windows closed. Returns the messages
		/// and errors shown.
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
						Step step = steps.FirstOrDefault(s => !s.Done);
						if (step != null && !(step.Type.IsInstanceOfType(f) && (step.Type != typeof(Form) || f.GetType().Assembly == typeof(Form).Assembly)))
							step = null;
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
				throw new Exception("Driving a window failed", failure);
			foreach (Step s in steps)
				Assert.True(s.Done, s.Type.Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}


		[Fact]
		public void TheCalcSchemaIsExportedToAFileAndImportedAgain()
		{
			string file = Path.Combine(dir, "schema.csf");
			Assert.Equal(new[] { StringResources.MsgCalcSchemaExportOK }, Run("AdminCalcSchemaExport", On<Form>(d => ChooseFile(d, file))));
			Assert.True(File.Exists(file));

			doc.Figure.FindByFigureKey("F1").SourceCode = "return 0;";
			// The replacement is confirmed; the figures are replaced by those of the file.
			List<string> shown = Run("AdminCalcSchemaImport", On<Form>(d => ChooseFile(d, file)));
			Assert.Equal(StringResources.MsgConfirmCalcSchemaImport, shown[0]);
			Assert.StartsWith("Es wurde eine Systemvariable importiert!", shown[1]);
			Assert.Equal("return Sum(\"P1\") * 2;", doc.Figure.FindByFigureKey("F1").SourceCode);
		}

		[Fact]
		public void ACalcSchemaFigureOfAMissingLayerIsRefusedWithAWarning()
		{
			PlantDocument other = new PlantDocument();
			other.EnforceConstraints = false;
			other.EnableValidation = false;
			other.Figure.AddFigureRow(Set(other.Figure.NewFigureRow(), r => { r.FigureKey = "F9"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F9"; r.SourceCode = "return 9;"; r.LayerKey = "L9"; }));
			string file = Path.Combine(dir, "other.csf");
			new CalcSchemaImportExport(other).Export(file);

			// The plant's figures are deleted (told as info), the refused one is told as warning.
			string result = Run("AdminCalcSchemaImport", On<Form>(d => ChooseFile(d, file)))[1];
			Assert.StartsWith("Es wurden keine Systemvariablen importiert!", result);
			Assert.Contains("Warnungen (1):", result);
			Assert.Contains("Bilanzgröße mit dem Kennzeichen 'L9'", result);
			Assert.Contains("Infos (1):", result);
			Assert.Null(doc.Figure.FindByFigureKey("F9"));
		}

		[Fact]
		public void AFileThatIsNoCalcSchemaEndsInTheImportErrorMessage()
		{
			string file = Path.Combine(dir, "kein.csf");
			File.WriteAllText(file, "kein Rechenschema");
			List<string> shown = Run("AdminCalcSchemaImport", On<Form>(d => ChooseFile(d, file)));
			Assert.Equal(2, shown.Count);
			Assert.StartsWith("Error while importing the calculation schema. Error message '", shown[1]);
		}

		[Fact]
		public void AnExportedDiagramIsImportedAgain()
		{
			// The file as the export dialog writes it.
			string file = Path.Combine(dir, "schema.mdg");
			new DiagramExport(doc, Application.ProductName, Application.ProductVersion, Environment.MachineName).Export(file, DiagramType.Schema, "");

			PlantDocumentData.DiagramRow schema = doc.Diagram.Cast<PlantDocumentData.DiagramRow>().Single(r => r.DiagramType == DiagramType.Schema.ToString());
			string name = schema.Name;
			schema.Name = "Geändert";
			List<string> shown = Run("AdmizenlaRenImport", On<Form>(d => ChooseFile(d, file)), On<ImportDiagramForm>(f => Click(f, "btnRestore_Click")));
			Assert.Contains(shown, m => m.Contains("Plant schema importieren!"));
			Assert.Contains(shown, m => m.EndsWith("wurde importiert!"));
			Assert.Equal(name, schema.Name);
		}


		[Fact]
		public void ThePlantIsSavedAsTemplateOpenedAgainAndANewPlantMadeFromTheStandardTemplate()
		{
			string file = Path.Combine(dir, "nord.mpt");
			Assert.Empty(Run("FileSaveAs", On<Form>(d => ChooseFile(d, file))));
			Assert.Contains("Kläranlage Nord", File.ReadAllText(file));

			// A template picked in the open dialog makes a new plant from it.
			Assert.Empty(Run("FileOpen", On<Form>(d => ChooseFile(d, file))));
			Assert.Equal(2, app.Documents.DocumentCount);
			UiPlantDocument copy = (UiPlantDocument)app.Documents.ActiveDocument;
			Assert.NotEqual(plant, copy.Key);
			Assert.Equal("return Sum(\"P1\") * 2;", copy.Figure.FindByFigureKey("F1").SourceCode);

			string standard = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "Standard.mpt");
			Assert.Empty(Run("FileNewFromTemplate", On<Form>(d => ChooseFile(d, standard))));
			Assert.Equal(3, app.Documents.DocumentCount);
			Assert.Equal(1, ((UiPlantDocument)app.Documents.ActiveDocument).Layer.Count);
		}


		[Fact]
		public void PrintingTheSchemaWritesItsPdfAndTellsThatNoViewerOpensIt()
		{
			doc.ShowPlantSchemaView(true);
			string pattern = "Kläranlage Nord (" + StringResources.PlantSchema + ")*.pdf";
			string[] before = Directory.GetFiles(Path.GetTempPath(), pattern);
			// The program reads its print templates beside itself.
			List<string> shown = null;
			StartedFromBin(() => shown = Run("FilePrint"));
			string pdf = Directory.GetFiles(Path.GetTempPath(), pattern).Except(before).Single();
			Assert.Contains("<Info Title=\"Schaubild - Kläranlage Nord\"", File.ReadAllText(pdf));
			File.Delete(pdf);
			// There is no PDF viewer here: Mono runs the file itself, which is refused.
			Assert.StartsWith("Fehler: System.ComponentModel.Win32Exception", Assert.Single(shown));
		}
	}
}
