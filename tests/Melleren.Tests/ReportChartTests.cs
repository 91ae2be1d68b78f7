/*
 * Builds a SQL Server Compact database file in a unique temp folder, logs a user on to permission
 * data built in memory, saves a plant with recorded values, a chart and a report, and opens that
 * plant in a main window assembled by reflection. Each test runs commands by key through Run,
 * which hands them to Drive: a timer there answers message boxes, closes error windows and gives
 * each Step's window to its action. Settings.Default, the static application field current and
 * Permissions.Current are set in the constructor and cleared in Dispose, so they are shared state
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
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
	/// Report building and chart copy/paste of the main window through CmdBase.ExecuteFromKey,
	/// behind a logon on permission data the test builds, on a plant with a report definition
	/// in a database file the test creates (setup as in DataCommandTests).
	/// </summary>
	public class ReportChartTests : IDisposable
	{
		/// <summary>
		/// Unique per test instance; it holds the database file and, through
		/// LastReportOutputDirectory, the built reports, and it is deleted in Dispose.
		/// </summary>
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		/// <summary>
		/// The plant opened in the constructor; the chart test edits its chart row directly and
		/// reads it back after the paste.
		/// </summary>
		private UiPlantDocument doc;

		public ReportChartTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-rep-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema must exist in the new file before anything reads it; the settings below
			// point the application's commands at the same file.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Settings.Default.LastReportOutputDirectory = dir;

			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.AddUserRow(Guid.NewGuid(), "meier", "Meier", "geheim");
			// The user's one group gets Permissions.AdminGroupId, and the only explicit permission
			// row grants adminChartTemplate.
			PermissionData.GroupRow group = Set(d.Group.NewGroupRow(), g => { g.GroupId = Permissions.AdminGroupId; g.Name = "Administratoren"; });
			d.Group.AddGroupRow(group);
			d.GroupMember.AddGroupMemberRow(user, group);
			d.Permission.AddPermissionRow(Set(d.Permission.NewPermissionRow(), p => { p.GroupId = group.GroupId; p.Task = "adminChartTemplate"; p.Granted = true; }));
			// The logon must succeed before these permissions become current, and SavePlant runs
			// with them already current.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			// The application is made through its non-public constructor with an empty argument
			// array; the static current field and the three managers are then set by reflection so
			// that code reaching the application through current finds this instance.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			// Opening runs inside Drive with no steps, so any message box it shows is answered
			// instead of blocking the constructor.
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			Assert.NotNull(doc);
		}

		public void Dispose()
		{
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			// An IOException while deleting the folder is swallowed, so a file still held open
			// does not fail the test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// "Kläranlage Nord", 2020, P1 recorded on 1-3 January (1, 2, 3), chart USR-C1 "Zufluss" and
		/// the report "Monatsbericht" whose template is installed in its definition (source "D").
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
			d.Chart.AddChartRow(Set(d.Chart.NewChartRow(), c => { c.ChartKey = "USR-C1"; c.Name = "Zufluss"; c.IsSystem = false; c.Bindings = new Melleren.Common.Data.ChartBindingData().SaveAsXmlString(); }));
			d.Report.AddReportRow(Set(d.Report.NewReportRow(), r =>
			{
				r.ReportKey = "R1";
				r.Name = "Monatsbericht";
				r.IsSystem = false;
				r.Category = "Berichte";
				r.ReportClass = "Melleren.Reports.DefaultReport, Melleren.Reports";
				r.TemplateSource = "D";
				r.TemplateFile = "Bericht.xrtp";
				// The template's injectors are the plant name and the sum of P1; with the values
				// 1, 2 and 3 saved below, the built report's text is "Kläranlage Nord: 6". The
				// Image group is expected to yield one Image element.
				r.TemplateData = Encoding.UTF8.GetBytes("<Report><Page><Text><Injector Name='Plant.Name'/>: <Injector Name='#SUM(P1);0'/></Text>"
					+ "<Group Injector='Image(PlantBalance, 100)'/></Page></Report>");
			}));
			// The plant is saved first; the recorded values are added afterwards and saved by
			// their own call.
			d.Save(false);
			for (int day = 1; day <= 3; day++)
			{
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			d.SaveRecordedValues();
		}






		private List<string> Run(string key, params Step[] steps)
		{
			// The command is executed by its key with a null argument.
			return Drive(() => CmdBase.ExecuteFromKey(key, null), steps);
		}

		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps (as in
		/// DataCommandTests); message boxes are agreed to, error windows closed. Returns the
		/// messages and errors shown.
		/// </summary>
		private List<string> Drive(Action run, params Step[] steps)
		{
			List<string> messages = new List<string>();
			Exception failure = null;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// The open forms are copied to a list first, because closing a form inside the
					// loop changes Application.OpenForms.
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!f.Visible || f.IsDisposed)
							continue;
						MellerenMessageBox box = f as MellerenMessageBox;
						ExceptionInfoForm error = f as ExceptionInfoForm;
						// A step fires at most once: Done is set before its action is posted, so
						// later ticks skip it.
						Step step = steps.FirstOrDefault(s => !s.Done && s.Type.IsInstanceOfType(f));
						if (box != null)
						{
							messages.Add(box.Message);
							// Yes for YesNo and YesNoCancel boxes, OK for all others; setting
							// DialogResult on a modal form also closes it.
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
							// BeginInvoke runs the action after the tick returns, inside the
							// message loop of the window being driven; only the first exception is
							// kept.
							f.BeginInvoke((MethodInvoker)delegate
							{
								try { step.Act(f); }
								catch (Exception e) { failure = failure ?? e; }
								// A modal window still open after its action is closed, so the
								// ShowDialog call waiting on it returns.
								if (f.Modal && f.Visible)
									f.Close();
							});
						}
					}
				};
				timer.Start();
				run();
				// Waits at most 60 × 50 ms = 3 seconds for steps that are still undone.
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
		public void TheReportIsBuiltFromItsInstalledTemplate()
		{
			Settings.Default.OpenReport = false;
			string file = null;
			List<string> shown = Run("BuildReports", On<ReportForm>(f =>
			{
				file = Field<Control>(f, "txtPath").Text;
				// The handler is looked up on PlantDocumentFormBase because GetMethod on the
				// derived type does not return a private method declared on a base class.
				typeof(PlantDocumentFormBase).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
			}));
			Assert.Empty(shown);
			// The name is report name, plant name and year; the file is then read back as XML.
			Assert.EndsWith("Monatsbericht - Kläranlage Nord (2020).PDF", file);
			XElement generated = XDocument.Load(file).Root;
			// 6 is the sum of the recorded values 1 + 2 + 3.
			Assert.Equal("Kläranlage Nord: 6", generated.Descendants("Text").Single().Value);
			Assert.Single(generated.Descendants("Image"));
		}

		[Fact]
		public void AChartIsCopiedAndPastedBackOverItsChangedSettings()
		{
			Run("ShowChartView");
			TreeView tree = Field<TreeView>(app.Panels.PropertyPanel.ChartPropertyPage, "chartTree");
			Func<TreeNodeCollection, TreeNode> find = null;
			// A depth-first search that returns the first node whose Tag equals "USR-C1", or null
			// if none does.
			find = nodes => nodes.Cast<TreeNode>().Select(n => "USR-C1".Equals(n.Tag) ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
			tree.SelectedNode = find(tree.Nodes);

			Assert.Empty(Run("ChartCopy"));
			Assert.Equal("{melleRen Image(Chart.USR-C1, 160, 80)}", Clipboard.GetText());

			// The rename changes only the open document; the paste is expected to restore
			// "Zufluss" and to show one message.
			doc.Chart.FindByChartKey("USR-C1").Name = "Geändert";
			List<string> shown = Run("ChartPaste");
			Assert.Single(shown);
			Assert.Equal("Zufluss", doc.Chart.FindByChartKey("USR-C1").Name);
		}
	}
}
