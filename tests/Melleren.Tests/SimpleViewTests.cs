/*
 * Runs the simple view's tab panels against a real plant in a SQL Server Compact file. The
 * constructor creates the database and saves the plant while logged on, stores a simple view
 * configuration, and builds the application object and main window by reflection. It then opens
 * the plant and switches to the simple view, so every test starts on a visible simple form. Drive
 * runs an action while a 50 ms timer answers or closes each modal window it raises, and returns
 * what was shown. Settings.Default, Permissions.Current and the form's static configuration cache
 * are process-wide; Dispose puts them back for the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
using Melleren.Simple;
using Nevron.NChart;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The tabs of the simple view (operating data, charts, reports, Quick-Check, extras) with a
	/// simple view configuration naming two charts, a report and a Quick-Check figure, on a plant
	/// in a database file the test creates (SQL Server Compact stand-in), behind a logon on
	/// permission data the test builds; the view is opened as the program switches to it.
	/// </summary>
	public class SimpleViewTests : IDisposable
	{
		/// <summary>
		/// Fresh temporary folder holding the database file, the report template and the PDFs a
		/// report writes; Dispose deletes it.
		/// </summary>
		private readonly string dir;
		/// <summary>
		/// New for each test instance; the plant rows, the open call and the period selections all
		/// use this key.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly SimpleMainForm form;
		/// <summary>
		/// AppMode and SimpleFormConfig are kept here because Settings.Default is shared by all
		/// tests in the process; Dispose writes both back.
		/// </summary>
		private readonly ApplicationMode savedMode;
		private readonly string savedConfig;
		/// <summary>
		/// Not readonly because it is assigned inside the lambda handed to Drive, not directly in
		/// the constructor.
		/// </summary>
		private UiPlantDocument doc;

		public SimpleViewTests()
		{
			// The "N" format gives 32 hex digits without hyphens, so each instance gets its own
			// folder name.
			dir = Path.Combine(Path.GetTempPath(), "melleren-simple-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema must exist before SavePlant writes the plant's tables into the file.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			savedMode = Settings.Default.AppMode;
			// Starting in advanced mode means the ViewSimpleMode command below performs a real
			// switch to the simple form.
			Settings.Default.AppMode = ApplicationMode.Advanced;
			savedConfig = Settings.Default.SimpleFormConfig;

			// The logon must succeed before SavePlant, because the plant is saved under this
			// logged-on user.
			Permissions perms = BuildPermissions("adminUiParam", "editFigures", "editSchema");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			new SimpleViewConfig
			{
				// Chart order matters: USR-C1 is shown first and the next and previous buttons
				// step to USR-C2. The PDF report writes into the test folder where the report test
				// looks for it. The second report uses the standard export key with a padded title
				// that the tile shows trimmed.
				ChartsView = new SimpleViewConfig.ChartsViewConfig { Charts = new[] { new SimpleViewConfig.ChartConfig { ChartKey = "USR-C1" }, new SimpleViewConfig.ChartConfig { ChartKey = "USR-C2" } } },
				ReportsView = new SimpleViewConfig.ReportsViewConfig { Reports = new[] { new SimpleViewConfig.ReportConfig { ReportKey = "USR-R1", OutputFormat = "pdf", OutputDir = dir }, new SimpleViewConfig.ReportConfig { ReportKey = SimpleViewConfig.ReportConfig.DefaultExportKey, Title = " Betriebsprotokoll " } } },
				InspectionsView = new SimpleViewConfig.InspectionsViewConfig
				{
					RequiredFigureKeys = new string[0],
					Inspections = new[] { new SimpleViewConfig.InspectionConfig { Key = "I1", Title = "Zulauf", Figures = new[] { new SimpleViewConfig.InspectionConfig.Figure
					{
						// Q1 returns 0 or 1. Code 0 maps to an error text and code 1 to the OK
						// text. For 2020 the values of P1 sum to 1+2+3 = 6, which is above 5, so
						// the Quick-Check test expects the OK result.
						FigureKey = "Q1", FigureText = "Zulaufmenge", Results = new[]
						{
							new SimpleViewConfig.InspectionConfig.Figure.Result { Code = 0, Level = SimpleViewConfig.InspectionConfig.ResultLevel.Error, Text = "Zu wenig Zulauf" },
							new SimpleViewConfig.InspectionConfig.Figure.Result { Code = 1, Level = SimpleViewConfig.InspectionConfig.ResultLevel.OK, Text = "Zulauf in Ordnung" },
						}
					} } } }
				}
			}.Save();
			// Clears the form's static configuration cache so the simple form reads the
			// configuration just saved, not one cached by an earlier test.
			typeof(SimpleMainForm).GetField("_config", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

			// The application object as Main builds it: panels, documents and the main window;
			// the plant is opened and the view switched to the simple one.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			// The static current field and the managers are set before the main window is built,
			// which happens next.
			SetField(null, "current", app);
			SetField(app, "panels", new PanelManager());
			SetField(app, "documents", new DocumentManager());
			SetField(app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			// MellerenApplication is used as its ApplicationContext base; its MainForm property is
			// set by reflection.
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			// Opening runs inside Drive so any message box it raises gets Yes or OK and does not
			// block the test.
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			// Suppressed before the switch so the toggle message does not appear while the view
			// changes.
			Settings.Default.AddSuppressedMessage(SuppresedMessageKey.ToggleMainView);
			Drive(() => CmdBase.ExecuteFromKey("ViewSimpleMode", null));
			form = app.SimpleMainForm;
			Assert.True(form.Visible);
		}

		public void Dispose()
		{
			// The simple form exists only if the view was created, so it is disposed only when
			// present.
			if (app.simpleMainFormIntern != null)
				app.simpleMainFormIntern.Dispose();
			mainForm.Dispose();
			Settings.Default.AppMode = savedMode;
			Settings.Default.SimpleFormConfig = savedConfig;
			// The cache is cleared again so later tests do not inherit this test's configuration.
			typeof(SimpleMainForm).GetField("_config", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			SetField(null, "current", null);
			Permissions.Current = null;
			// Only IOException is ignored, so a folder that cannot be removed does not fail the
			// test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// "Kläranlage West": the years 2020 (selected) and 2021, P1 (input page "Zulauf") recorded
		/// on 1-3 January 2020 (1, 2, 3) and 5 January 2021 (7), the Quick-Check figure Q1 (1 when P1 sums above 5), the charts C1
		/// and C2 (a line over P1) and the report R1 with its template installed.
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			// Period index 0 is 2020 and is selected on the plant; the charts test picks index 1
			// (2021) through the period box.
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Period.AddPeriodRow(new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), null);
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage West"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "Q1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Zulaufprüfung"; r.SourceCode = "return Sum(\"P1\") > 5 ? 1 : 0;"; }));
			// Places P1 on input page "Zulauf", which the operating data test expects as its first
			// tab.
			PlantDocumentData.UiParamGroupRow ui = d.UiParamGroup.AddUiParamGroupRow("U1", 1, "Zulauf", true, null, null);
			d.UiParam.AddUiParamRow(d.Param.FindByParamKey("P1"), ui, 1, true, null, null);
			byte[] state;
			// Saves the state of a chart control holding one line series as bytes; each chart row
			// stores them, and the tests read Series[0] back as an NLineSeries.
			using (NChartControl control = new NChartControl())
			{
				control.Charts[0].Series.Add(new NLineSeries());
				MemoryStream ms = new MemoryStream();
				control.State.SaveToStream(ms);
				state = ms.ToArray();
			}
			ChartBindingData binding = new ChartBindingData();
			// Binds series 0 to P1. Null values are skipped, so for 2020 the line holds just 1, 2
			// and 3.
			binding.Series.Add(new ChartBindingData.SeriesItem(0, "P1", null) { SkipNullValues = true });
			// The lambda is run by Set during each iteration, so every chart row gets its own key.
			foreach (string key in new[] { "USR-C1", "USR-C2" })
				d.Chart.AddChartRow(Set(d.Chart.NewChartRow(), r => { r.ChartKey = key; r.Name = "Zufluss " + key; r.IsSystem = false; r.Bindings = binding.SaveAsXmlString(); r.Settings = state; }));
			PlantDocumentData.ReportRow report = Set(d.Report.NewReportRow(), r => { r.ReportKey = "USR-R1"; r.Name = "Monatsbericht"; r.IsSystem = false; r.Category = "Berichte"; r.ReportClass = "Melleren.Reports.DefaultReport, Melleren.Reports"; r.TemplateSource = "F"; r.TemplateFile = "Bericht.xrtp"; });
			d.Report.AddReportRow(report);
			string template = Path.Combine(dir, "Bericht.xrtp");
			// The template combines the plant name and the sum of P1. For 2020 the report test
			// expects "Kläranlage West: 6".
			File.WriteAllText(template, "<Report><Page><Text><Injector Name='Plant.Name'/>: <Injector Name='#SUM(P1);0'/></Text></Page></Report>");
			// Installs the template into the "Vorlagen" subfolder of the test folder.
			new Melleren.Reports.ReportSystem(d, report, Path.Combine(dir, "Vorlagen"), dir).InstallReport(template);
			// The plant is saved first; the recorded values are then added and written by their
			// own save.
			d.Save(false);
			foreach (DateTime day in new[] { new DateTime(2020, 1, 1), new DateTime(2020, 1, 2), new DateTime(2020, 1, 3), new DateTime(2021, 1, 5) })
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = day; r.NumValue = day.Year == 2021 ? 7 : day.Day; }));
			d.SaveRecordedValues();
		}





		/// <summary>Selects the tab through its big button and returns the tab's panel.</summary>
		private T Panel<T>(string button, string tab) where T : Control
		{
			// The big button must select the tab with the given key; the tab page must contain
			// exactly one control of type T.
			Press(form, button);
			Janus.Windows.UI.Tab.UITab tabs = Field<Janus.Windows.UI.Tab.UITab>(form, "tabMain");
			Assert.Equal(tab, tabs.SelectedTab.Key);
			return tabs.TabPages[tab].Controls.OfType<T>().Single();
		}

		/// <summary>Clicks the tool bar button or the button with the text below the control.</summary>
		private static void Press(Control parent, string text)
		{
			// Tool strip items are searched first. Otherwise exactly one Button must carry the
			// text, or Single throws.
			ToolStripItem item = Descendants(parent).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).FirstOrDefault(i => i.Text == text);
			if (item != null)
				item.PerformClick();
			else
				Descendants(parent).OfType<Button>().Single(b => b.Text == text).PerformClick();
		}

		/// <summary>
		/// Runs the action while the windows it opens are closed: message boxes are agreed to
		/// (Yes/OK); the types of other windows and the messages and errors shown are returned.
		/// </summary>
		private List<string> Drive(Action run)
		{
			List<string> shown = new List<string>();
			// The timer ticks on the UI thread during the modal message loops that run() enters,
			// so it can reach windows that would otherwise block.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// The calculation's worker window closes itself.
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !(f is BackgroundWorkerForm)).ToList())
					{
						MellerenMessageBox box = f as MellerenMessageBox;
						ExceptionInfoForm error = f as ExceptionInfoForm;
						// The recorded entry is the box's message, "Fehler: " plus the exception
						// info, or the window's type name; the tests compare these strings.
						shown.Add(box != null ? box.Message : error != null ? "Fehler: " + error.ExceptionInfo : f.GetType().Name);
						if (box != null)
							box.DialogResult = box.Buttons == MessageBoxButtons.YesNo || box.Buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
						else
							f.Close();
					}
				};
				timer.Start();
				run();
				// Lets pending messages run after the action before the timer is disposed.
				Application.DoEvents();
			}
			return shown;
		}

		[Fact]
		public void TheChartsTabShowsTheConfiguredChartsOfThePeriod()
		{
			ChartsPanel charts = Panel<ChartsPanel>("Grafiken", "Charts");
			ChartControl chart = Descendants(charts).OfType<ChartControl>().Single();
			Assert.Equal("USR-C1", chart.ChartKey);
			NLineSeries line = (NLineSeries)Field<NChartControl>(chart, "m_ChartControl").Charts[0].Series[0];
			// Period 2020 is selected at start, so the line shows the three January values.
			Assert.Equal(new object[] { 1d, 2d, 3d }, line.Values.Cast<object>());

			// An empty list means the button opened no window.
			Assert.Empty(Drive(() => Press(charts, "Nächstes Diagramm")));
			Assert.Equal("USR-C2", chart.ChartKey);
			Assert.Empty(Drive(() => Press(charts, "Vorheriges Diagramm")));
			Assert.Equal("USR-C1", chart.ChartKey);
			Janus.Windows.EditControls.UIComboBox period = Field<Janus.Windows.EditControls.UIComboBox>(charts, "cboPeriod");
			// Choosing period 2021 reloads the chart, whose line then holds only the value 7.
			period.SelectedValue = doc.Period[1].PeriodId;
			line = (NLineSeries)Field<NChartControl>(chart, "m_ChartControl").Charts[0].Series[0];
			Assert.Equal(new object[] { 7d }, line.Values.Cast<object>());
			Assert.Equal(new[] { StringResources.MsgCalcSeletedPeriod }, Drive(() => Press(charts, "Kennzahlen berechnen...")));
		}

		[Fact]
		public void TheReportsTabBuildsTheConfiguredReportOfThePeriod()
		{
			ReportsPanel reports = Panel<ReportsPanel>("Berichte", "Reports");
			ReportPanelItem[] tiles = Descendants(reports).OfType<ReportPanelItem>().ToArray();
			// A tile without title shows the report's name; the given title is trimmed.
			Assert.Equal(new[] { "Monatsbericht", "Betriebsprotokoll" }, tiles.Select(t => Field<Label>(t, "lblTitle").Text));
			ReportPanelItem tile = tiles[0];

			List<string> shown = Drive(() => Press(tile, "Erstellen"));
			// The PDF is found by extension in the folder set as OutputDir in the configuration.
			string file = Directory.GetFiles(dir, "*.PDF").SingleOrDefault();
			Assert.True(file != null, string.Join(" | ", shown));
			// The report opens in the program the system gives its file type; this host has none.
			Assert.Contains("OpenFileWithDefaultProgram", shown.Single());
			// 6 is the sum of 1, 2 and 3 recorded in the selected period 2020.
			Assert.Contains("Kläranlage West: 6", File.ReadAllText(file));
			Assert.Equal("USR-R1", Settings.Default.LastSelectedReportKey);

			// Without a period no report is built.
			Field<Janus.Windows.EditControls.UIComboBox>(reports, "cboPeriod").SelectedValue = -1;
			Assert.Equal(new[] { StringResources.MsgNoReportPeriod }, Drive(() => Press(tile, "Erstellen")));
			// The refused build wrote nothing, so the folder still holds one PDF.
			Assert.Single(Directory.GetFiles(dir, "*.PDF"));
			// The operations log tile opens the standard export.
			Assert.Equal(new[] { "DefaultExportForm" }, Drive(() => Press(tiles[1], "Erstellen")));
			Assert.Equal(new[] { StringResources.MsgCalcSeletedPeriod }, Drive(() => Press(reports, "Kennzahlen berechnen...")));
		}

		[Fact]
		public void TheQuickCheckTabShowsTheResultOfItsFiguresAfterTheCalculation()
		{
			InspectionsPanel inspections = Panel<InspectionsPanel>("Quick-Check", "Inspections");
			ListView results = Field<ListView>(inspections, "lvResults");
			// Before any calculation, the list holds an info row whose third column carries the
			// hint text.
			Assert.Equal(StringResources.MsgQuickCheckInfo, results.Items[0].SubItems[2].Text);

			Assert.Equal(new[] { StringResources.MsgCalcSeletedPeriod }, Drive(() => Press(inspections, "Berechnen")));
			ListViewItem item = results.Items.Cast<ListViewItem>().Single();
			// Q1 returned 1 for a sum of 6, so the row shows the inspection title, the figure text
			// and the OK text, in green.
			Assert.Equal(new[] { "Zulauf", "Zulaufmenge", "Zulauf in Ordnung" }, item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
			Assert.Equal(System.Drawing.Color.Green, item.ForeColor);
		}

		[Fact]
		public void TheExtrasTabRunsItsCommands()
		{
			// In WinForms text, "&&" stands for a literal ampersand, so the button's Text property
			// holds it doubled.
			ExtrasPanel extras = Panel<ExtrasPanel>("Extras && Optionen", "Extras");
			// Remote support needs TeamViewer, which this host lacks.
			Assert.False(Descendants(extras).Single(c => c.Text == "Fernwartung").Enabled);
			Assert.Equal(new[] { "InfoForm" }, Drive(() => Press(extras, "Info...")));
			Assert.Equal(new[] { "OptionForm" }, Drive(() => Press(extras, "Optionen...")));
			// Switching back shows the main window and hides the simple form.
			Drive(() => Press(extras, "Erweiterte Ansicht"));
			Assert.True(mainForm.Visible);
			Assert.False(form.Visible);
		}

		[Fact]
		public void TheOperatingDataTabShowsTheRecordedValuesOfTheChosenMonth()
		{
			Melleren.UserInput.UserInputPanel input = Panel<Melleren.UserInput.UserInputPanel>("Betriebsdaten", "OpData");
			Janus.Windows.UI.Tab.UITab pages = Field<Janus.Windows.UI.Tab.UITab>(input, "tabStrip");
			Assert.Equal("Zulauf", pages.TabPages[0].Text);
			// The simple view offers the table only.
			Assert.Equal(Janus.Windows.UI.InheritableBoolean.False, Field<Janus.Windows.UI.CommandBars.UICommandManager>(input, "uiCmdManager").Commands["ViewCardView"].Visible);

			// Choosing a day in January 2020 must raise no window.
			Assert.Empty(Drive(() => Field<Janus.Windows.CalendarCombo.CalendarCombo>(input, "cboCalendar").Value = new DateTime(2020, 1, 2)));
			// The first page's first control holds the table of values in m_Tbl.
			DataTable values = Field<DataTable>(pages.TabPages[0].Controls[0], "m_Tbl");
			// The 31 days of January, then the calculated rows.
			Assert.Equal(new object[] { 1d, 2d, 3d }, values.Rows.Cast<DataRow>().Take(31).Select(r => r["P1"]).Where(v => v != DBNull.Value));
		}
	}
}
