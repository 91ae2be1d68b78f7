/*
 * Tests for the chart page of the property panel. The constructor creates a database file in a
 * fresh temp folder, saves a plant into it with two params and two user charts, and logs on. It
 * then builds the application object through reflection, shows the main window, opens the plant
 * and the chart view, and selects USR-C1. Each test calls the page's private handlers by
 * reflection inside Drive, whose timer answers message boxes and runs the given steps on the
 * dialogs that open. The static current application and Permissions.Current are set here and
 * cleared again in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Panels;
using Melleren.Properties;
using Nevron.NChart;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The chart page of the property panel (ChartPropertyPage): its New/Edit/Delete buttons with
	/// their dialogs and the chart tree's keys and right click, on the chart page opened by
	/// "ShowChartView", behind a logon on permission data the test builds (setup as in
	/// DataCommandTests).
	/// </summary>
	public class ChartPanelTests : IDisposable
	{
		/// <summary>
		/// Temp folder that holds this instance's database file and exported files; Dispose deletes
		/// it.
		/// </summary>
		private readonly string dir;
		/// <summary>
		/// Key of the plant that SavePlant stores and the constructor opens again; each test
		/// instance gets a new one.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly UiPlantDocument doc;
		private readonly ChartPropertyPage page;
		private readonly TreeView tree;

		public ChartPanelTests()
		{
			// The "N" format gives 32 hex digits without dashes, so every instance gets its own
			// folder and database.
			dir = Path.Combine(Path.GetTempPath(), "melleren-chart-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema has to exist before SavePlant writes rows and before the application
			// opens the plant.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			// These settings point the application's default data source at the file just created.
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			Permissions perms = BuildPermissions("adminChartTemplate", "adminUserChart", "adminPlantDocs");
			// The logon has to succeed on the built permission data before it becomes the current
			// permission set.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			// Runs after Permissions.Current is set, so saving happens under the logged-on
			// permissions.
			SavePlant(path);

			// The constructor is non-public, so it is called through Activator with
			// BindingFlags.NonPublic and an empty argument array.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			// Sets the static field "current" so that code asking for the current application gets
			// this instance.
			SetField(typeof(MellerenApplication), null, "current", app);
			// Fills the managers into the private fields, before the main window that uses the
			// application is built.
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			// ApplicationContext.MainForm is set through reflection on the application object.
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			// The window is shown so that pages and menus get real handles; one test checks it is
			// still visible at the end.
			mainForm.Show();
			UiPlantDocument opened = null;
			// Opening runs inside Drive in case windows pop up. The result is caught in a local
			// because a lambda cannot assign a readonly field.
			Drive(() => opened = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			doc = opened;
			// An empty list means that no message box and no error window came up while the chart
			// view opened.
			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("ShowChartView", null)));
			page = app.Panels.PropertyPanel.ChartPropertyPage;
			tree = Field<TreeView>(page, "chartTree");
			// USR-C1 is selected so that Edit, Delete and copy act on a chart that has a bound
			// line series.
			tree.SelectedNode = Node("USR-C1");
		}

		public void Dispose()
		{
			// Disposing the main window first closes the pages before the static application and
			// permissions are cleared for the next test.
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			// Deletion is best effort: an IOException, such as a file still held open, is ignored.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}


		/// <summary>
		/// Params P1 "Zufluss" and P2 "Ablauf"; the user charts USR-C1 "Zufluss" (a line series
		/// bound to P1) and USR-C2 "Ablauf" under "Eigene Diagramme".
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			// The plant is built in memory with the 2020 period and layer L1 selected, then
			// written to the database by the Save at the end.
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			// Set (from TestUtil) fills the new row and hands it back for the Add call.
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "P2"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 2; r.Name = "Ablauf"; r.ParamType = "System.Double"; }));
			byte[] state;
			// A chart control with one line series is saved to bytes, which become USR-C1's
			// Settings; USR-C2 is stored without Settings.
			using (NChartControl control = new NChartControl())
			{
				control.Charts[0].Series.Add(new NLineSeries());
				MemoryStream ms = new MemoryStream();
				control.State.SaveToStream(ms);
				state = ms.ToArray();
			}
			ChartBindingData binding = new ChartBindingData();
			// Binds series index 0 (the line series above) to param P1.
			binding.Series.Add(new ChartBindingData.SeriesItem(0, "P1", null) { Name = "Zufluss" });
			d.Chart.AddChartRow(Set(d.Chart.NewChartRow(), r => { r.ChartKey = "USR-C1"; r.Name = "Zufluss"; r.IsSystem = false; r.Category1 = "Eigene Diagramme"; r.Bindings = binding.SaveAsXmlString(); r.Settings = state; }));
			d.Chart.AddChartRow(Set(d.Chart.NewChartRow(), r => { r.ChartKey = "USR-C2"; r.Name = "Ablauf"; r.IsSystem = false; r.Category1 = "Eigene Diagramme"; r.Bindings = new ChartBindingData().SaveAsXmlString(); }));
			d.Save(false);
		}



		/// <summary>
		/// The search walks up the base types because DeclaredOnly with NonPublic finds no private
		/// fields of base classes. It throws MissingFieldException when no type in the chain has
		/// the field.
		/// </summary>
		private static T Field<T>(object target, string name)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(target);
			}
			throw new MissingFieldException(name);
		}

		/// <summary>Calls the click handler (declared on the form's type or a base type).</summary>
		private static void Click(object target, string handler)
		{
			// Walks the base types just like Field. It calls the handler with a null sender and
			// EventArgs.Empty, and throws MissingMethodException when no type in the chain has it.
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					m.Invoke(target, new object[] { null, EventArgs.Empty });
					return;
				}
			}
			throw new MissingMethodException(handler);
		}

		private TreeNode Node(string key)
		{
			Func<TreeNodeCollection, TreeNode> find = null;
			// Depth-first search that matches on the node's Tag. Select is lazy, so FirstOrDefault
			// stops at the first match in tree order. A null or non-string Tag never equals the
			// key. The result is null when no node matches.
			find = nodes => nodes.Cast<TreeNode>().Select(n => key.Equals(n.Tag) ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
			return find(tree.Nodes);
		}

		private ChartControl ChartControl
		{
			// Read through reflection on each access.
			get { return Field<ChartControl>(page, "chartControl"); }
		}



		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps; message boxes are
		/// agreed to (Yes/OK), error windows closed. Returns the messages and errors shown.
		/// </summary>
		private List<string> Drive(Action run, params Step[] steps)
		{
			List<string> messages = new List<string>();
			Exception failure = null;
			// The timer ticks on the UI thread and keeps firing while a modal dialog opened by run
			// pumps messages, so it can answer that dialog.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// The open forms are copied to a list first, because closing a form during the
					// loop changes Application.OpenForms.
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
							// Setting DialogResult closes the modal box: Yes for yes/no questions,
							// OK for everything else.
							box.DialogResult = box.Buttons == MessageBoxButtons.YesNo || box.Buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
						}
						else if (error != null)
						{
							messages.Add("Fehler: " + error.ExceptionInfo);
							error.Close();
						}
						else if (step != null)
						{
							// Marked done before the action is posted, so the next tick does not
							// pick the same step again.
							step.Done = true;
							// The step runs through BeginInvoke after the tick has returned. Only
							// the first exception is kept, and a modal form still open afterwards
							// is closed so that run can go on.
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
				// After run returns, steps not yet done get up to 60 × 50 ms, which is about 3
				// seconds.
				for (int i = 0; i < 60 && steps.Any(s => !s.Done); i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				Application.DoEvents();
			}
			// Failures from step actions are rethrown here, after the timer is disposed, rather
			// than inside the tick.
			if (failure != null)
				throw new Exception("Driving a window failed", failure);
			foreach (Step s in steps)
				Assert.True(s.Done, s.Type.Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}

		[Fact]
		public void ANewChartIsAddedToThePlantAndShownOnTheChartPage()
		{
			int charts = doc.Chart.Count;
			// ValidateChildren runs the form's validating handlers before OK, as leaving the field
			// would.
			Assert.Empty(Drive(() => Click(page, "btnNewChart_Click"), On<AddChartForm>(f =>
			{
				Field<Control>(f, "txtName").Text = "Zufluss Monat";
				f.ValidateChildren();
				Click(f, "btnOK_Click");
			})));
			Assert.Equal(charts + 1, doc.Chart.Count);
			// The test expects the new chart under the generated key USER0001 while USR-C1 stays
			// unchanged.
			PlantDocumentData.ChartRow row = doc.Chart.FindByChartKey("USER0001");
			Assert.Equal("Zufluss Monat", row.Name);
			Assert.True(row.IsUserChart());
			Assert.Equal("USR-C1", doc.Chart.FindByChartKey("USR-C1").ChartKey);
			Assert.Equal("USER0001", tree.SelectedNode.Tag);
			Assert.Equal("USER0001", ChartControl.ChartKey);
		}

		[Fact]
		public void AnEditedChartKeepsItsNameSeriesParamAndColour()
		{
			Assert.Empty(Drive(() => Click(page, "btnEditChart_Click"), On<EditChartForm>(f =>
			{
				Field<Control>(f, "txtName").Text = "Zu- und Ablauf";
				TextBox exp = Field<TextBox>(f, "txtExpYValue");
				// The selection makes the param picked in SelectParamForm replace the whole text;
				// the search "Abl" matches P2 "Ablauf".
				exp.SelectAll();
				Drive(() => Click(f, "btnSelectParamKey_Click"), On<SelectParamForm>(s =>
				{
					Field<Control>(s, "txtSearch").Text = "Abl";
					Field<Janus.Windows.EditControls.UIButton>(s, "btnOK").PerformClick();
				}));
				Assert.Equal("P2", exp.Text);
				Field<Janus.Windows.EditControls.UIColorButton>(f, "clrSeriesColor").SelectedColor = Color.Red;
				Click(f, "btnOK_Click");
			})));
			PlantDocumentData.ChartRow row = doc.Chart.FindByChartKey("USR-C1");
			Assert.Equal("Zu- und Ablauf", row.Name);
			Assert.Equal("P2", ChartBindingData.Create(row.Bindings).Series[0].ExpYValue);
			using (NChartControl control = new NChartControl())
			{
				control.State.LoadFromStream(new MemoryStream(row.Settings));
				// The colour is checked by loading the saved Settings into a fresh control. ToArgb
				// compares only the colour value, because Color equality also compares whether the
				// colour is named.
				Assert.Equal(Color.Red.ToArgb(), ((NLineSeries)control.Charts[0].Series[0]).LineBorder.Color.ToArgb());
			}
		}

		[Fact]
		public void TheShownChartKeepsItsValuesWhenThePlantIsSaved()
		{
			// The values are added only to the open document, then the shown chart reloads them;
			// the series object is kept to check it after saving.
			for (int day = 1; day <= 3; day++)
				doc.RecValue.AddRecValueRow(Set(doc.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			ChartControl.ReloadSeriesData();
			NLineSeries series = (NLineSeries)ChartControl.m_ChartControl.Charts[0].Series[0];
			int values = series.Values.Count;
			Assert.NotEqual(0, values);
			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("FileSave", null)));
			// The same series object must still hold as many values after FileSave.
			Assert.Equal(values, series.Values.Count);
		}

		[Fact]
		public void AnEditedChartWithoutNameIsRefusedWithAWarning()
		{
			bool open = false;
			List<string> shown = Drive(() => Click(page, "btnEditChart_Click"), On<EditChartForm>(f =>
			{
				Field<Control>(f, "txtName").Text = "";
				Click(f, "btnOK_Click");
				// Read inside the step, before Drive closes the modal dialog.
				open = f.Visible;
			}));
			Assert.True(open);
			// Exactly one warning box came up, and the stored name is unchanged.
			Assert.Single(shown);
			Assert.StartsWith("Fehler in Eingaben!", shown[0]);
			Assert.Contains("Die Bezeichnung muss zwischen 1 und", shown[0]);
			Assert.Equal("Zufluss", doc.Chart.FindByChartKey("USR-C1").Name);
		}

		[Fact]
		public void ADeletedChartIsGoneAndItsNeighbourSelected()
		{
			Assert.True(Field<Control>(page, "btnDeleteChart").Enabled);
			// An empty list means no question box came up before the chart was deleted.
			Assert.Empty(Drive(() => Click(page, "btnDeleteChart_Click")));
			Assert.Null(doc.Chart.FindByChartKey("USR-C1"));
			Assert.Null(Node("USR-C1"));
			Assert.Equal("USR-C2", tree.SelectedNode.Tag);
		}

		[Fact]
		public void CtrlCAndCtrlVInTheTreeCopyAChartAndPasteItBackAfterTheQuestion()
		{
			KeyEventArgs copy = new KeyEventArgs(Keys.Control | Keys.C);
			Assert.Empty(Drive(() => typeof(ChartPropertyPage).GetMethod("chartTree_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { tree, copy })));
			// The handler marks the key as handled; the clipboard holds a text reference to USR-C1
			// with size 160 × 80.
			Assert.True(copy.SuppressKeyPress);
			Assert.Equal("{melleRen Image(Chart.USR-C1, 160, 80)}", Clipboard.GetText());

			// Renamed in the document only, so the paste can be seen bringing the copied chart
			// back.
			doc.Chart.FindByChartKey("USR-C1").Name = "Geändert";
			List<string> shown = Drive(() => typeof(ChartPropertyPage).GetMethod("chartTree_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { tree, new KeyEventArgs(Keys.Control | Keys.V) }));
			// The one message is the question, which Drive agrees to; the copied name "Zufluss"
			// then replaces "Geändert".
			Assert.Single(shown);
			Assert.Equal("Zufluss", doc.Chart.FindByChartKey("USR-C1").Name);
		}

		[Fact]
		public void ARightClickSelectsTheNodeAndOpensTheChartMenu()
		{
			TreeNode node = Node("USR-C2");
			Drive(() => typeof(ChartPropertyPage).GetMethod("chartTree_NodeMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(page, new object[] { tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0) }));
			Assert.Same(node, tree.SelectedNode);
			Assert.Equal("USR-C2", ChartControl.ChartKey);
			// The context menu's strip is read through the non-public Strip property, and closed
			// afterwards so it does not stay open.
			ContextMenuStrip strip = (ContextMenuStrip)typeof(Janus.Windows.UI.CommandBars.UIContextMenu).GetProperty("Strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm.CtxChartNode);
			Assert.True(strip.Visible);
			strip.Close();
		}

		[Fact]
		public void AChartAddedWithoutTemplateOpensInTheEditDialogAndTakesAFirstSeries()
		{
			// As on a new machine: the chart editor's gallery keys are not there yet.
			foreach (string gallery in new[] { "AdvancedGradientGallery", "ImageGallery" })
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Nevron\ChartNet\" + gallery, false);
			// With throwOnMissingSubKey set to false, a missing key is not an error.
			Assert.Empty(Drive(() => Click(page, "btnNewChart_Click"), On<AddChartForm>(f =>
			{
				// An empty template value makes the new chart start without bindings, as the next
				// assertion shows.
				Field<Janus.Windows.EditControls.UIComboBox>(f, "cbTemplate").SelectedValue = string.Empty;
				Click(f, "btnOK_Click");
			})));
			PlantDocumentData.ChartRow row = doc.Chart.FindByChartKey("USER0001");
			Assert.True(row.IsBindingsNull());
			string name = null;
			Assert.Empty(Drive(() => Click(page, "btnEditChart_Click"), On<EditChartForm>(f =>
			{
				name = Field<Control>(f, "txtName").Text;
				// The chart editor gives the chart a line series, the expert tab binds it to P1.
				Field<Janus.Windows.UI.Tab.UITab>(f, "TabStrip").SelectedTab = Field<Janus.Windows.UI.Tab.UITabPage>(f, "tabExpert");
				// The editor window is looked up by type name in the chart library's assembly, and
				// its "+ Linie" button adds the line series.
				Drive(() => Click(f, "btnChartEditor_Click"), new Step { Type = typeof(NChartControl).Assembly.GetType("Nevron.NChart.NChartEditorForm"),
					Act = e => Descendants(e).OfType<Button>().First(b => b.Text == "+ Linie").PerformClick() });
				Control bindings = Field<Control>(f, "txtBindings");
				// Replaces the empty Series element with one item that binds series 0 to P1; this
				// only works if the text contains "<Series />" exactly.
				bindings.Text = bindings.Text.Replace("<Series />", "<Series><SeriesItem><SeriesIndex>0</SeriesIndex><ExpYValue>P1</ExpYValue><Name>Zufluss</Name></SeriesItem></Series>");
				Click(f, "btnOK_Click");
			})));
			Assert.Equal(row.Name, name);
			Assert.Equal("P1", ChartBindingData.Create(row.Bindings).Series.Single().ExpYValue);
			using (NChartControl control = new NChartControl())
			{
				control.State.LoadFromStream(new MemoryStream(row.Settings));
				// Exactly one series, of the line type, is expected in the saved Settings.
				Assert.IsType<NLineSeries>(control.Charts[0].Series.Cast<object>().Single());
			}
		}

		[Fact]
		public void AChartImportedIntoAPlantWithoutChartsIsThereAndSelected()
		{
			string file = Path.Combine(dir, "zufluss.chart");
			// A step for Form matches the file dialog, where ChooseFile enters the path.
			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("ChartExport", null), On<Form>(d => ChooseFile(d, file))));
			// FileNew builds the plant from Standard.mpt in the program's folder, which has no
			// charts.
			Settings.Default.DefaultPlantTemplate = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Templates", "Standard.mpt");
			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("FileNew", null)));
			UiPlantDocument plain = (UiPlantDocument)app.Documents.ActiveDocument;
			Assert.Equal(0, plain.Chart.Count);
			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("ShowChartView", null)));
			Assert.Null(ChartControl.ChartKey);
			// An endless rewrite of the chart is stopped here, so that it fails the test instead of
			// ending the test process with a stack overflow.
			int writes = 0;
			// More than 100 column changes on the new plant's Chart table throw inside the import.
			plain.Chart.ColumnChanging += (s, e) => { if (++writes > 100) throw new InvalidOperationException("Diagramm endlos geschrieben"); };

			Assert.Empty(Drive(() => CmdBase.ExecuteFromKey("ChartImport", null), On<Form>(d => ChooseFile(d, file))));
			Assert.Equal("Zufluss", plain.Chart.FindByChartKey("USR-C1").Name);
			Assert.Equal("USR-C1", tree.SelectedNode.Tag);
			Assert.Equal("USR-C1", ChartControl.ChartKey);
			// xUnit's Assert.Equal compares the byte arrays element by element, so the imported
			// Settings must match the exported chart's bytes.
			Assert.Equal(doc.Chart.FindByChartKey("USR-C1").Settings, plain.Chart.FindByChartKey("USR-C1").Settings);
			Assert.True(mainForm.Visible);
		}

		[Fact]
		public void ANewChartIsAppendedWhenTheCurrentChartIsNotBeingEdited()
		{
			// The form is used directly without being shown. EndCurrentEdit ends any edit on the
			// current row of the form's binding to doc.Chart.
			using (AddChartForm f = new AddChartForm())
			{
				((CurrencyManager)f.BindingContext[doc.Chart]).EndCurrentEdit();
				f.AddNewChart(null);
				Assert.True(f.ApplyChanges());
			}
			// Three rows means the new chart was added next to USR-C1 and USR-C2, and USR-C1's
			// name shows it was not overwritten.
			Assert.Equal(3, doc.Chart.Count);
			Assert.Equal("Zufluss", doc.Chart.FindByChartKey("USR-C1").Name);
		}
	}
}
