using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Panels;
using Melleren.Properties;
using Melleren.Simple;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The start behind the licence check and the file, edit, view, trace, help and option
	/// commands of the main window through CmdBase.ExecuteFromKey, on permission data the test
	/// builds and a plant in a database file the test creates (SQL Server Compact stand-in).
	/// </summary>
	public class StartAndFileTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly Permissions perms;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		/// <summary>The answer Run gives message boxes; None closes them.</summary>
		private DialogResult answer = DialogResult.None;
		private readonly ApplicationMode savedMode;

		public StartAndFileTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-start-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			savedMode = Settings.Default.AppMode;
			Settings.Default.AppMode = ApplicationMode.Advanced;
			// The program reads its templates and the simple view's defaults (SimpleView.cfg) below its own folder; the test runner's folder is another.
			Settings.Default.DefaultPlantTemplate = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "Standard.mpt");
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));
			typeof(SimpleMainForm).GetField("_config", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

			perms = new Permissions();
			PermissionData d = perms.Data;
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.AddUserRow(Guid.NewGuid(), "meier", "Meier", "geheim");
			PermissionData.GroupRow group = d.Group.NewGroupRow();
			group.GroupId = Permissions.AdminGroupId;
			group.Name = "Administratoren";
			d.Group.AddGroupRow(group);
			d.GroupMember.AddGroupMemberRow(user, group);
			// The demo setup's own logon, as a demo licence holds it.
			d.GroupMember.AddGroupMemberRow(d.User.AddUserRow(Guid.NewGuid(), "edabadmin", "Demo", "demo"), group);
			foreach (string task in new[] { "adminPlantDocs", "editSchema" })
			{
				PermissionData.PermissionRow perm = d.Permission.NewPermissionRow();
				perm.GroupId = group.GroupId;
				perm.Task = task;
				perm.Granted = true;
				d.Permission.AddPermissionRow(perm);
			}
			Permissions.Current = perms;

			// A plant "Kläranlage Süd" in the database, saved while logged on.
			Assert.True(perms.Logon("meier", "geheim"));
			PlantDocument doc = new PlantDocument();
			doc.SourcePath = path.Clone();
			doc.SourcePath.PlantGuid = plant;
			doc.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			PlantDocumentData.LayerRow layer = doc.Layer.NewLayerRow();
			layer.LayerKey = "L1"; layer.Name = "Wasser"; layer.LayerColor = 255;
			doc.Layer.AddLayerRow(layer);
			PlantDocumentData.PlantRow p = doc.Plant.NewPlantRow();
			p.PlantGuid = plant; p.SelectedPeriod = doc.Period[0].PeriodId; p.SelectedLayer = "L1";
			doc.Plant.AddPlantRow(p);
			PlantDocumentData.ComponentRow comp = doc.Component.NewComponentRow();
			comp.ComponentId = 0;
			doc.Component.AddComponentRow(comp);
			PlantDocumentData.PropertyRow name = doc.Property.NewPropertyRow();
			name.PropertyId = 1; name.PropertyKey = "Name"; name.PropPlantGuid = plant; name.Pos = 0; name.Name = "Name"; name.PropValue = "Kläranlage Süd"; name.PropType = "System.String";
			doc.Property.AddPropertyRow(name);
			doc.Save(false);
			perms.Logoff();

			// The application object as Start builds it behind the licence check: panels,
			// documents, symbols and the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new[] { "/nosplash" } }, null);
			SetField(null, "current", app);
			SetField(app, "panels", new PanelManager());
			SetField(app, "documents", new DocumentManager());
			SetField(app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			if (app.simpleMainFormIntern != null)
				app.simpleMainFormIntern.Dispose();
			mainForm.Dispose();
			// The view mode decides the message boxes' parent window for the tests after this one.
			Settings.Default.AppMode = savedMode;
			SetField(null, "current", null);
			Permissions.Current = null;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}




		private static void Click(Form form, string handler)
		{
			form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		/// <summary>
		/// Runs the command by its key. Each window it opens is handed to drive (when given) and
		/// then closed; message boxes are answered with their default button. Returns the type
		/// names of the windows opened (message boxes with their text).
		/// </summary>
		private List<string> Run(string key)
		{
			return Run<Form>(key, null);
		}

		private List<string> Run<T>(string key, Action<T> drive) where T : Form
		{
			List<string> shown = new List<string>();
			Exception failure = null;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if (f == mainForm || f == app.simpleMainFormIntern || !f.Visible || !f.Modal)
							continue;
						MellerenMessageBox box = f as MellerenMessageBox;
						Melleren.Framework.ExceptionInfoForm error = f as Melleren.Framework.ExceptionInfoForm;
						shown.Add(box != null ? "Message: " + box.Message : error != null ? "ExceptionInfoForm: " + error.ExceptionInfo : f.GetType().Name);
						if (f is T && drive != null)
						{
							try { drive((T)f); }
							catch (Exception e) { failure = e; }
						}
						if (box != null && answer != DialogResult.None)
							box.DialogResult = answer;
						else if (f.Visible)
							f.Close();
					}
				};
				timer.Start();
				CmdBase.ExecuteFromKey(key, null);
				Application.DoEvents();
			}
			if (failure != null)
				throw new Exception("Driving a window of " + key + " failed", failure);
			Assert.False(shown.Any(s => s.StartsWith("ExceptionInfoForm")), string.Join(Environment.NewLine, shown));
			return shown;
		}

		private void LogOn()
		{
			List<string> shown = Run<LogonForm>("FileLogon", f =>
			{
				Field<Control>(f, "txtUser").Text = "meier";
				Field<Control>(f, "txtPassword").Text = "geheim";
				Field<CheckBox>(f, "chkSaveCredentials").Checked = false;
				f.GetType().GetMethod("Logon", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
			});
			Assert.Equal(new[] { "LogonForm" }, shown);
			Assert.True(perms.IsLoggedOn);
		}

		[Fact]
		public void WithoutLicenceFileTheStartReportsTheFailureAndEnds()
		{
			Permissions.Current = null;
			List<string> shown = new List<string>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (MellerenMessageBox box in Application.OpenForms.OfType<MellerenMessageBox>().Where(b => b.Visible).ToList())
					{
						shown.Add(box.Message);
						box.Close();
					}
				};
				timer.Start();
				// Start as Main calls it (/nosplash; F8 counts as not pressed without user32): the
				// licence manager finds no licence file, and the start ends before the windows.
				typeof(MellerenApplication).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app, null);
			}
			Assert.Same(mainForm, app.MainForm);
			Assert.Null(app.simpleMainFormIntern);
			Assert.Single(shown);
			Assert.Contains("Lizenz", shown[0]);
		}

		[Fact]
		public void BehindTheLicenceCheckBothViewsOpenAndAUserLogsOnAndOff()
		{
			Assert.False(perms.IsLoggedOn);
			Assert.NotNull(mainForm.propertyPanel);
			LogOn();

			Settings.Default.AddSuppressedMessage(SuppresedMessageKey.ToggleMainView);
			Run("ViewSimpleMode");
			Assert.Equal(ApplicationMode.Simple, app.AppMode);
			Assert.True(app.SimpleMainForm.Visible);
			Assert.False(mainForm.Visible);
			Run("ViewAdvancedMode");
			Assert.True(mainForm.Visible);
			Assert.False(app.SimpleMainForm.Visible);

			Run("FileLogoff");
			Assert.False(perms.IsLoggedOn);
		}

		[Fact]
		public void FileCommandsCreateOpenSaveAndCloseDocuments()
		{
			LogOn();
			Run("FileNew");
			Assert.Equal(1, app.Documents.DocumentCount);
			// Printing the schema page writes a PDF from bin\Reports and opens the PDF viewer.
			Assert.True(CmdBase.CanExecuteFromKey("FilePrint", null));

			// The database plant is picked in the open dialog; the standard reports it lacks would
			// be copied from Templates\demo.edf (the check warns when that file is missing).
			Assert.Equal("OpenDbDocumentForm", Run<OpenDbDocumentForm>("FileOpenDbDoc", f =>
			{
				ListControl list = Field<ListControl>(f, "lbPlant");
				list.SelectedValue = plant;
				Click(f, "btnOK_Click");
			})[0]);
			UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;
			Assert.Equal(plant, doc.SourcePath.PlantGuid);

			doc.Period.AddPeriodRow(new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), null);
			Assert.True(doc.IsModified);
			Run("FileSave");
			Assert.False(doc.IsModified);

			Run("FileClose");
			Assert.Equal(1, app.Documents.DocumentCount);
			// The new plant's diagram is not saved on closing.
			answer = DialogResult.No;
			Assert.Contains("Save?", Run("FileClose").Single());
			Assert.Equal(0, app.Documents.DocumentCount);
			// Exit closes the main window (closing it here would end the dialogs of later tests in
			// this process); it can always run.
			Assert.True(CmdBase.CanExecuteFromKey("FileExit", null));
		}

		[Fact]
		public void APlantOpenedIsUpdatedFromTheDemoDatabaseOnceAndItsWordReportsBuild()
		{
			LogOn();
			answer = DialogResult.OK;
			Action<OpenDbDocumentForm> pick = f =>
			{
				Field<ListControl>(f, "lbPlant").SelectedValue = plant;
				Click(f, "btnOK_Click");
			};
			List<string> shown = null;
			StartedFromBin(() => shown = Run("FileOpenDbDoc", pick));
			Assert.Equal(3, shown.Count);
			Assert.StartsWith("Message: Anlagendokument aktualisieren?", shown[1]);
			Assert.Equal("Message: Das Anlagendokument wurde aktualisiert!" + Environment.NewLine + "Es wurden alle 1 Diagramme angelegt!"
				+ Environment.NewLine + "Es wurden alle 2 Berichte angelegt!" + Environment.NewLine, shown[2]);
			Run("FileSave");
			Run("FileClose");

			// Saved with the chart and the reports, the plant is not asked again.
			StartedFromBin(() => shown = Run("FileOpenDbDoc", pick));
			Assert.Equal(new[] { "OpenDbDocumentForm" }, shown);
			UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;
			Assert.Equal("Rohschlamm und Faulgas", doc.Chart.FindByChartKey("SYSCHART0012a").Name);

			// Each Word report is built from the template saved in its definition.
			Settings.Default.OpenReport = false;
			Settings.Default.LastReportOutputDirectory = dir;
			foreach (string[] report in new[] { new[] { "SYS-WORD-SHORT", "Kurzbericht" }, new[] { "SYS-WORD-PLAUSIBILITY", "Plausibilitätsbericht" } })
			{
				Settings.Default.LastSelectedReportKey = report[0];
				string file = null;
				Assert.Equal(new[] { "ReportForm" }, Run<ReportForm>("BuildReports", f =>
				{
					file = Field<Control>(f, "txtPath").Text;
					typeof(PlantDocumentFormBase).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
				}));
				using (FileStream stream = File.OpenRead(file))
					Assert.Equal(report[1] + " Kläranlage Süd", Novacode.DocX.Load(stream).Paragraphs[0].Text);
			}
		}

		[Fact]
		public void CtrlOOnADatabaseFileOpensThePlantItHolds()
		{
			LogOn();
			string file = Path.Combine(dir, "demo.edf");
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "demo.edf"), file);
			// A new user's database is SQL Server (the setting's default).
			Settings.Default.DefDataSourceType = DataSourceType.SqlServer;
			Run<Form>("FileOpen", f => { if (f.GetType().Name == "DialogForm") ChooseFile(f, file); });
			Assert.Equal("Musteranlage", ((UiPlantDocument)app.Documents.ActiveDocument).PlantName);
		}

		[Fact]
		public void CtrlOOnADatabaseFileWithTwoPlantsOffersBothAndOpensTheChosenOne()
		{
			LogOn();
			string file = Path.Combine(dir, "demo.edf");
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "demo.edf"), file);
			// A second plant is saved into the file by File/New with the file as the database.
			Settings.Default.ConnectionString = String.Format(Settings.Default.SqlCeConnectionStringTemplate, file);
			Run("FileNew");
			Guid second = app.Documents.ActiveDocument.Key;
			Run("FileClose");
			Settings.Default.DefDataSourceType = DataSourceType.SqlServer;
			int offered = 0;
			Run<Form>("FileOpen", f =>
			{
				if (f.GetType().Name == "DialogForm")
					ChooseFile(f, file);
				else if (f is OpenDbDocumentForm)
				{
					ListControl list = Field<ListControl>(f, "lbPlant");
					offered = ((ListBox)list).Items.Count;
					list.SelectedValue = second;
					Click(f, "btnOK_Click");
				}
			});
			Assert.Equal(2, offered);
			Assert.Equal(second, ((UiPlantDocument)app.Documents.ActiveDocument).SourcePath.PlantGuid);
		}

		[Fact]
		public void TheGridSnapToggleShowsTheSchemaSnappingAndOneClickTurnsItOff()
		{
			LogOn();
			Run("FileNew");
			Func<PlantSchemaControl> schema = () => ((PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema;
			CmdBase snap = CmdBase.GetFromKey("DiagramGridSnap");
			Assert.True(schema().GridSnap && snap.IsChecked());
			Run("DiagramGridSnap");
			Assert.False(schema().GridSnap || snap.IsChecked());
			// The next plant's schema follows the setting.
			Run("FileNew");
			Assert.False(schema().GridSnap);
			Run("DiagramGridSnap");
		}

		[Fact]
		public void EditViewTraceHelpAndOptionCommandsReachTheirResults()
		{
			LogOn();
			Run("FileNew");
			UiPlantDocument doc = (UiPlantDocument)app.Documents.ActiveDocument;

			// The edit commands act on the plant schema page of the new document: a shape moved in
			// the diagram is moved back and again; cut, copy and paste are off on that page.
			PlantSchemaControl schema = Descendants(mainForm).OfType<PlantSchemaControl>().First();
			ZenlaRen.Diagram.NShapeNode shape = schema.Document.Nodes.AddShape(ZenlaRen.Diagram.ShapeStyle.Rectangle, new System.Drawing.RectangleF(10, 10, 20, 10));
			shape.Translate(new System.Drawing.SizeF(15, 5));
			Run("EditUndo");
			Assert.Equal(new System.Drawing.PointF(10, 10), shape.Bounds.Location);
			Run("EditRedo");
			Assert.Equal(new System.Drawing.PointF(25, 15), shape.Bounds.Location);
			foreach (string key in new[] { "EditCopy", "EditCut", "EditPaste" })
				Assert.False(CmdBase.CanExecuteFromKey(key, null), key);

			bool statusBar = Settings.Default.StatusBarVisible;
			Run("ViewStatusBar");
			Assert.NotEqual(statusBar, Settings.Default.StatusBarVisible);
			foreach (string panel in new[] { "Property", "Symbol", "Trace" })
			{
				Janus.Windows.UI.Dock.UIPanel p = Field<Janus.Windows.UI.Dock.UIPanel>(mainForm, panel.ToLower() + "Panel");
				bool closed = p.Closed;
				Run("View" + panel + "Panel");
				Assert.NotEqual(closed, p.Closed);
			}
			Run("ViewToolBars");
			Settings.Default.PanelLayout = "x";
			Run("ViewResetUI");
			Assert.Equal(string.Empty, Settings.Default.PanelLayout);
			Assert.True(Settings.Default.StatusBarVisible);

			foreach (TraceLevel level in new[] { TraceLevel.Off, TraceLevel.Error, TraceLevel.Warning, TraceLevel.Info, TraceLevel.Verbose })
			{
				Run("TraceLevel" + level);
				Assert.Equal(level, Settings.Default.FwTraceLevel);
			}
			Run("TracePanelClear");
			Assert.Contains(Run("DebugShowMemory"), s => s.Contains("Bytes"));

			Assert.Equal(new[] { "InfoForm" }, Run("HelpInfo"));
			// Manual (PDF viewer) and remote support (TeamViewer) need programs this host lacks.
			Assert.Empty(Run("HelpContext"));
			Assert.Empty(Run("HelpIndex"));
			Assert.False(CmdBase.CanExecuteFromKey("HelpSupport", null));
			Assert.Empty(Run("HelpSupport"));

			Assert.Equal(new[] { "OptionForm" }, Run<OptionForm>("ExtrasOptions", f => Click(f, "m_OKButton_Click")));
			Settings.Default.AutoLogonUser = "meier";
			Run("ResetOptions");
			Assert.Equal(string.Empty, Settings.Default.AutoLogonUser);

		}

		[Fact]
		public void ResetUIShowsTheDefaultBarsAndPanelsAgainAlsoAtTheNextStart()
		{
			Run("ViewTracePanel");
			Assert.True(mainForm.tracePanel.Closed);
			Run("ViewResetUI");
			AssertDefaultBarsAndPanelsShown(mainForm);

			// Closing saves the layout that the next start (with its own panel manager) loads; the window
			// leaves the application context first, whose end would reach the later tests' windows.
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, null);
			mainForm.Close();
			SetField(app, "panels", new PanelManager());
			using (MainForm next = new MainForm(false))
			{
				next.Show();
				Application.DoEvents();
				AssertDefaultBarsAndPanelsShown(next);
			}
		}

		/// <summary>The designer's layout: every bar but the debug bar and every panel shown.</summary>
		private static void AssertDefaultBarsAndPanelsShown(MainForm form)
		{
			foreach (Janus.Windows.UI.CommandBars.UICommandBar bar in Descendants(form).OfType<Janus.Windows.UI.CommandBars.UICommandBar>())
				Assert.True(bar.Visible == (bar.Key != "cmdBarDebug"), bar.Key);
			Assert.Equal(5, Descendants(form).OfType<Janus.Windows.UI.Dock.UIPanelBase>().Count(p => p.Visible));
		}

		/// <summary>The status bar is the window's bottom strip, below the docked panels, and shows the status text,
		/// covered by no control of the progress panel: hidden without progress, beside the text with it.</summary>
		[Fact]
		public void TheStatusBarShowsItsTextBelowTheDockedPanels()
		{
			app.ShowStatus("Berechne...");
			Assert.Equal(mainForm.ClientSize.Height, mainForm.uiStatusBar.Bottom);
			foreach (Janus.Windows.UI.Dock.UIPanelBase p in mainForm.Controls.OfType<Janus.Windows.UI.Dock.UIPanelBase>().Where(p => p.Visible))
				Assert.False(p.Bounds.IntersectsWith(mainForm.uiStatusBar.Bounds), p.Name);
			StatusStrip strip = Descendants(mainForm.uiStatusBar).OfType<StatusStrip>().Single();
			ToolStripItem status = strip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Berechne..." && i.Visible);
			Assert.DoesNotContain(Descendants(strip), c => c.Visible && c.Bounds.IntersectsWith(status.Bounds));

			app.ShowStatus("Berechne...", 0.5);
			ToolStripProgressBar bar = strip.Items.OfType<ToolStripProgressBar>().Single();
			Assert.True(bar.ProgressBar.Visible);
			Assert.Equal(50, bar.Value);
			Assert.False(bar.ProgressBar.Bounds.IntersectsWith(status.Bounds));
		}

		[Fact]
		public void TheDemoDatabaseIsCopiedFromItsTemplateAndItsPlantPreselected()
		{
			MellerenApplication demo = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new[] { "/nosplash", "/demodb" } }, null);
			try
			{
				Assert.True(demo.UseDemoDB);
				Assert.True(PlantSystem.ReadOnlyAccess);
			}
			finally
			{
				PlantSystem.ReadOnlyAccess = false;
			}

			// Templates\demo.edf of the program folder is copied to the user's database folder
			// (here a folder of the test).
			DemoSetup setup = new DemoSetup();
			string dest = Path.Combine(dir, "demo.edf");
			typeof(DemoSetup).GetField("_templateDbFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(setup,
				Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "demo.edf"));
			typeof(DemoSetup).GetField("_destDbFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(setup, dest);
			string importFile = Path.Combine(dir, "Daten_Musteranlage_Faulung_2024_2025.xlsx");
			typeof(DemoSetup).GetField("_spsImportFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(setup, importFile);
			Settings.Default.PlantGuid = Guid.Empty;
			List<string> shown = new List<string>();
			bool ok = false;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						Melleren.Framework.ExceptionInfoForm error = f as Melleren.Framework.ExceptionInfoForm;
						shown.Add(error != null ? error.ExceptionInfo.ToString() : f.Text);
						f.Close();
					}
				};
				timer.Start();
				ok = setup.CheckRequirements();
			}
			Assert.True(ok, string.Join(Environment.NewLine, shown));
			Assert.True(File.Exists(dest));
			Assert.NotEqual(Guid.Empty, Settings.Default.PlantGuid);
			Assert.Equal(ApplicationMode.Easy, Settings.Default.AppMode);
			Assert.True(Settings.Default.IsAutoImportEnabled);
			Assert.Contains(dest, Settings.Default.AppConnectionString);
		}
	}
}
