using System;
using System.Collections.Generic;
using System.Data;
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
using Melleren.Panels;
using Melleren.Properties;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The plant admin dialogs doing their jobs (plant backup and restore, deleting plant
	/// documents and recorded values, the SQL script of the database dialog), through
	/// CmdBase.ExecuteFromKey and the opened form's own handlers, behind a logon on permission
	/// data the test builds, on a plant in a database file the test creates (SQL Server Compact
	/// stand-in) opened in the main window.
	/// </summary>
	public class PlantAdminTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly DataSourcePath path;
		private readonly Permissions perms;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly string closing;

		public PlantAdminTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-padm-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));

			perms = BuildPermissions("adminPlantDocs", "adminDatabase", "editSchema", "editFigures");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant();

			// The application object as Main builds it: panels, documents and the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Tag = "main";
			mainForm.Show();
			// The resource check warns that the demo template with the standard reports is not there.
			Run<Form>(() => app.Documents.OpenDbDocument(DocumentType.UiPlant, plant), null);
			Assert.Equal(1, app.Documents.DocumentCount);
			// Opened, the plant gets the current year and its schema diagram: closing asks to save.
			closing = String.Format(StringResources.MsgSaveOnClosing, "Kläranlage Nord");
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
		/// "Kläranlage Nord": the year 2020, layer L1, parameter P1 recorded on 1 to 3 January.
		/// </summary>
		private void SavePlant()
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
			d.Save(false);
			for (int day = 1; day <= 3; day++)
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			d.SaveRecordedValues();
		}

		/// <summary>
		/// The plants in the database by name, and the number of recorded values of one of them.
		/// </summary>
		private Dictionary<string, Guid> Plants()
		{
			return new PlantSystem(perms).GetPlantList(path).Values.ToDictionary(p => p.Name, p => p.PlantGuid);
		}

		private int RecValues(Guid guid)
		{
			PlantDocument d = new PlantDocument();
			DataSourcePath p = path.Clone();
			p.PlantGuid = guid;
			d.Load(p);
			d.LoadRecordedValues(d.Period[0]);
			return d.RecValue.Count;
		}




		private static void Click(object form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		private static List<string> Run<T>(string key, Action<T> drive, string file = null) where T : Form
		{
			return Run(() => CmdBase.ExecuteFromKey(key, null), drive, file);
		}

		/// <summary>
		/// Runs the action; the window of type T it opens is handed to drive (after the timer's
		/// tick, so that the timer serves the windows drive opens; a modal one is closed after),
		/// each message box is answered Yes (OK), each (Mono) file dialog is given file (the
		/// folder first: without a start folder it refuses any file) or cancelled. Returns the
		/// messages shown.
		/// </summary>
		private static List<string> Run<T>(Action action, Action<T> drive, string file = null) where T : Form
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
						if (!f.Visible || f.IsDisposed || f.Tag != null)
							continue;
						if (box != null)
						{
							messages.Add(box.Message);
							box.DialogResult = DialogResult.Yes;
							box.Close();
						}
						else if (error != null)
						{
							messages.Add(error.ExceptionInfo.Exception.ToString());
							error.Close();
						}
						else if (f.GetType().Assembly == typeof(Form).Assembly)
						{
							f.Tag = "driven";
							if (file == null)
								f.Close();
							else
								f.BeginInvoke((MethodInvoker)delegate
								{
									try { OpenFile(f, file); }
									catch (Exception e) { failure = failure ?? e; f.Close(); }
								});
						}
						else if (drive != null && f is T)
						{
							f.Tag = "driven";
							driven++;
							f.BeginInvoke((MethodInvoker)delegate
							{
								try { drive((T)f); }
								catch (Exception e) { failure = failure ?? e; }
								if (f.Modal && f.Visible)
									f.Close();
							});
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

		private static void OpenFile(Form dialog, string file)
		{
			List<Control> all = new List<Control>();
			Action<Control> collect = null;
			collect = c => { all.Add(c); foreach (Control child in c.Controls) collect(child); };
			collect(dialog);
			foreach (string name in new[] { Path.GetDirectoryName(file), file })
			{
				all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
				all.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			}
		}

		[Fact]
		public void ABackupIsRestoredOverItsPlantWithTheRecordedValues()
		{
			// Backup and restore first close the open documents (asked).
			string file = Path.Combine(dir, "nord" + AlyFiles.DefaultPlantBackupExtension);
			Assert.Equal(new[] { StringResources.MsgCloseDocsToContinue, closing, "Die Anlagensicherung wurde erstellt!" }, Run<BackupPlantForm>("AdminBackupPlant", f =>
			{
				Field<Control>(f, "txtBackupFile").Text = file;
				Field<Button>(f, "btnBackup").PerformClick();
			}));
			Assert.True(File.Exists(file));

			new PlantSystem(perms).DeleteRecValues(path, plant);
			Assert.Equal(0, RecValues(plant));
			// The backup's plant is chosen when the file is picked and its information shown (Mono's
			// RTF reader takes a character past ASCII as '?'); restored over it with its values.
			List<string> shown = Run<RestorePlantForm>("AdminRestorePlant", f =>
			{
				Click(f, "txtBackupFile_ButtonClick");
				string info = Field<RichTextBox>(f, "rtfBackupInfo").Text;
				Assert.Matches("Backup of plant Kl.ranlage Nord", info);
				Assert.Contains("Recorded values: " + 3.ToString("0,0"), info);
				Assert.Equal(plant, Field<Janus.Windows.EditControls.UIComboBox>(f, "cboPlant").SelectedValue);
				Assert.True(Field<CheckBox>(f, "chkRecValues").Checked);
				Click(f, "btnRestore_Click");
			}, file);
			Assert.Equal("Die Daten wurden wiederhergestellt!", shown.Last());
			Assert.Contains("Das ausgewählte Anlagendokument wird überschrieben!", shown[shown.Count - 2]);
			Assert.Equal(3, RecValues(plant));
		}

		[Fact]
		public void ABackupOfADeletedPlantIsRestoredAsANewPlantWithoutRecordedValues()
		{
			string file = Path.Combine(dir, "nord" + AlyFiles.DefaultPlantBackupExtension);
			new PlantBackup(path, "Test", "1.0", "PC").BackupPlant(plant, file, "");
			Run<Form>(() => app.Documents.CloseAllDocuments(), null);
			new PlantSystem(perms).DeletePlant(path, plant);
			Assert.Empty(Plants());

			List<string> shown = Run<RestorePlantForm>("AdminRestorePlant", f =>
			{
				Click(f, "txtBackupFile_ButtonClick");
				Assert.Equal(Guid.Empty, Field<Janus.Windows.EditControls.UIComboBox>(f, "cboPlant").SelectedValue);
				Field<CheckBox>(f, "chkRecValues").Checked = false;
				Click(f, "btnRestore_Click");
			}, file);
			Assert.Contains("Es wird ein neues Anlagendokument in der Datenbank erstellt. Es werden KEINE Betriebsdaten wiederhergestellt.", shown[0]);
			Guid restored = Assert.Single(Plants()).Value;
			Assert.NotEqual(plant, restored);
			Assert.Equal(0, RecValues(restored));
		}

		[Fact]
		public void TheCheckedPlantsRecordedValuesAndThenThePlantAreDeleted()
		{
			Assert.Equal(3, RecValues(plant));
			List<string> shown = Run<AdminPlantDocsForm>("AdminPlantDocs", f =>
			{
				GridEX grid = Field<GridEX>(f, "docGrid");
				GridEXRow row = grid.GetRows().Single();
				row.CheckState = RowCheckState.Checked;
				f.GetType().GetMethod("docGrid_RowCheckStateChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { grid, new RowCheckStateChangeEventArgs(row) });
				Click(f, "btnDelRecValues_Click");
				Assert.Equal(0, RecValues(plant));
				// An open plant document is not deleted.
				Assert.False(Field<Control>(f, "btnDelDoc").Enabled);
				Click(f, "btnDelDoc_Click");
				Assert.Single(Plants());
				app.Documents.CloseAllDocuments();
				Click(f, "btnDelDoc_Click");
				Assert.Equal(0, Field<DataTable>(f, "m_PlantDocs").Rows.Count);
			});
			Assert.Equal(new[] { StringResources.MsgDelRecValues, StringResources.MsgDelSelPlantDocs, StringResources.MsgDelPlantDocClose, closing, StringResources.MsgDelSelPlantDocs }, shown);
			Assert.Empty(Plants());
		}

		[Fact]
		public void ASqlScriptLoadedFromAFileRunsOnTheDatabase()
		{
			string file = Path.Combine(dir, "rename.sql");
			File.WriteAllText(file, "UPDATE Property SET PropValue = 'Kläranlage Süd' WHERE PropertyKey = 'Name'");
			string output = null;
			List<string> shown = Run<AdminDatabaseForm>("AdminDatabase", f =>
			{
				Click(f, "btnLoad_Click");
				Click(f, "btnExec_Click");
				output = Field<Control>(f, "txtOutput").Text;
			}, file);
			Assert.Equal(new[] { StringResources.MsgPromptExecSqlSkript }, shown);
			Assert.Contains("Anweisung 1: 1 Datensätze betroffen.", output);
			Assert.Equal(plant, Plants()["Kläranlage Süd"]);
		}
	}
}
