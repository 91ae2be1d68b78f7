using System;
using System.Collections.Generic;
using System.ComponentModel;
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
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The standard operations log of the main window's DefaultExport form: the Excel export
	/// plug-in's definition made in the plant and the shipped template filled for the chosen
	/// year, behind a logon on permission data the test builds, on a plant in a database file the
	/// test creates (SQL Server Compact stand-in) opened in the main window.
	/// </summary>
	public class OperationsLogTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private UiPlantDocument doc;
		private string status;

		public OperationsLogTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-oplog-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;

			Permissions perms = BuildPermissions();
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
		/// "Kläranlage Nord": the years 2019 and 2020, 2020 selected; the inflow Q_Zu (a param of
		/// the operations log, column I) recorded on 1-3 January 2020 (1, 2, 3) and on 1 January 2019 (9).
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			d.Period.AddPeriodRow(new DateTime(2019, 1, 1), new DateTime(2019, 12, 31), null);
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[1].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "Q_Zu"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			d.Save(false);
			foreach (DateTime day in new[] { new DateTime(2019, 1, 1), new DateTime(2020, 1, 1), new DateTime(2020, 1, 2), new DateTime(2020, 1, 3) })
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "Q_Zu"; r.RecDate = day; r.NumValue = day.Year == 2019 ? 9 : day.Day; }));
			d.SaveRecordedValues();
		}






		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps; message boxes are
		/// agreed to, error windows closed. Returns the messages and errors shown.
		/// </summary>
		private static List<string> Drive(Action run, params Step[] steps)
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
						// A step for Form stands for a window of Windows Forms itself (a file dialog).
						Step step = steps.FirstOrDefault(s => !s.Done && s.Type.IsInstanceOfType(f) && (s.Type != typeof(Form) || f.GetType().Assembly == typeof(Form).Assembly));
						if (box != null)
						{
							messages.Add(box.Message);
							box.DialogResult = DialogResult.OK;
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



		/// <summary>
		/// Opens the form, chooses the year, presses the operations log button with the file
		/// typed into the save dialog and waits for the export. Returns what was shown and
		/// whether the form closed.
		/// </summary>
		private List<string> ExportLog(int year, string file, out bool closed)
		{
			List<string> shown = new List<string>();
			bool done = false;
			// The plug-in reads its template beside the program.
			StartedFromBin(() =>
			{
				// What the export shows after the file dialog is closed comes to the form's driver.
				shown.AddRange(Drive(() => CmdBase.ExecuteFromKey("DefaultExport", null), On<DefaultExportForm>(f =>
				{
					Field<Janus.Windows.GridEX.EditControls.IntegerUpDown>(f, "iudYear").Value = year;
					// Opening the file in Excel needs a host program (README).
					Field<Janus.Windows.EditControls.UICheckBox>(f, "chkOpenFile").Checked = false;
					shown.AddRange(Drive(() => typeof(DefaultExportForm).GetMethod("btnProtocol_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty }),
						On<Form>(d => ChooseFile(d, file))));
					for (int i = 0; i < 100 && Field<BackgroundWorker>(f, "bgWorker").IsBusy; i++)
					{
						Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					done = f.IsDisposed || !f.Visible;
					status = Field<Control>(f, "lblMessage").Text;
				})));
			});
			closed = done;
			return shown;
		}

		private static ISheet ReadLog(string file)
		{
			using (FileStream fs = File.OpenRead(file)) return new HSSFWorkbook(fs).GetSheet("teDAB_Export");
		}

		[Fact]
		public void TheOperationsLogIsWrittenForTheChosenYearAndTheFormCloses()
		{
			bool closed;
			string file = Path.Combine(dir, "Standardbetriebsprotokoll_2020.xls");
			// The plant lacks most params of the log: an export with warnings, taken for success.
			Assert.Empty(ExportLog(2020, file, out closed));
			Assert.True(closed);
			Assert.Matches(@"^Es wurden \d+ Datensätze exportiert\.$", status);
			ISheet sheet = ReadLog(file);
			Assert.Equal(new DateTime(2020, 1, 1), DateTime.FromOADate(sheet.GetRow(10).GetCell(1).NumericCellValue));
			Assert.Equal(new DateTime(2020, 12, 31), DateTime.FromOADate(sheet.GetRow(375).GetCell(1).NumericCellValue));
			Assert.Equal(new[] { 1d, 2d, 3d }, Enumerable.Range(10, 3).Select(r => sheet.GetRow(r).GetCell(8).NumericCellValue));

			// The definition the first export made in the plant is found again, not made twice.
			file = Path.Combine(dir, "Standardbetriebsprotokoll_2019.xls");
			Assert.Empty(ExportLog(2019, file, out closed));
			Assert.Equal(9d, ReadLog(file).GetRow(10).GetCell(8).NumericCellValue);
			Assert.Equal("Standard-Betriebsprotokoll", doc.ExportDefinition.Cast<PlantDocumentData.ExportDefinitionRow>().Single().Name);
		}

		[Fact]
		public void AnOutputFileOfAnotherFormatThanTheTemplateIsRefusedAndTheFormStaysOpen()
		{
			bool closed;
			string file = Path.Combine(dir, "Standardbetriebsprotokoll_2020.xlsx");
			List<string> shown = ExportLog(2020, file, out closed);
			Assert.Contains("müssen das gleiche Dateiformat", Assert.Single(shown));
			Assert.False(closed);
			Assert.False(File.Exists(file));
		}
	}
}
