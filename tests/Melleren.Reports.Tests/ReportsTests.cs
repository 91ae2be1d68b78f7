/*
 * Tests the reports of a plant document kept in a database file created in a temp folder for each
 * test. The constructor creates the schema, logs a user on, makes that the current permissions and
 * saves a plant with recorded values of one parameter, and Dispose logs off and deletes the
 * folder. The tests cover binding recorded values into chart series, publishing a chart and the
 * plant diagrams through the report engine, calculating and substituting period expressions, and
 * default reports published as a Word document or from an installed engine template. The engine
 * output is read back as XML. Set fills a data row inline and returns it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using DocumentFormat.OpenXml.Packaging;
using Nevron.NChart;
using Obrotro.Reporting;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

// Permissions.Current is process-wide: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melleren.Reports.Tests
{
	/// <summary>
	/// The reports on a plant document in a database file each test creates (SQL Server Compact
	/// stand-in), behind a logon on permission data the test builds.
	/// </summary>
	public class ReportsTests : IDisposable
	{
		/// <summary>
		/// A new folder per test instance, so each test has its own database file and output files.
		/// </summary>
		private readonly string dir;
		private readonly DataSourcePath path;
		private readonly Guid plant = Guid.NewGuid();
		private readonly PlantDocument doc;

		public ReportsTests()
		{
			// The "N" format gives the GUID without hyphens.
			dir = Path.Combine(Path.GetTempPath(), "melleren-reports-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema has to exist before the plant can be saved.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Permissions perms = BuildPermissions();
			// The constructor stops with a failed assertion if the logon fails, so every test
			// starts logged on.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			doc = NewPlant();
		}

		public void Dispose()
		{
			// Logging off here keeps the process-wide permissions from carrying over into the next
			// test.
			Permissions.Current = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// One user "meier" (password "geheim") in the administrators' group.
		/// </summary>
		private static Permissions BuildPermissions()
		{
			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			// The plant row's validity runs to DateTime.MaxValue.
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.NewUserRow();
			user.UserGuid = Guid.NewGuid();
			user.LoginName = "meier";
			user.Name = "Meier";
			user.Password = "geheim";
			d.User.AddUserRow(user);
			PermissionData.GroupRow group = d.Group.NewGroupRow();
			group.GroupId = Permissions.AdminGroupId;
			group.Name = "Administratoren";
			d.Group.AddGroupRow(group);
			PermissionData.GroupMemberRow member = d.GroupMember.NewGroupMemberRow();
			member.UserGuid = user.UserGuid;
			member.GroupId = group.GroupId;
			d.GroupMember.AddGroupMemberRow(member);
			// Grants these three tasks to the administrators' group the user belongs to.
			foreach (string task in new[] { "adminDatabase", "adminPlantDocs", "editSchema" })
			{
				PermissionData.PermissionRow perm = d.Permission.NewPermissionRow();
				perm.GroupId = group.GroupId;
				perm.Task = task;
				perm.Granted = true;
				d.Permission.AddPermissionRow(perm);
			}
			return perms;
		}

		/// <summary>
		/// A plant "Kläranlage Nord" with the selected year 2020 and parameter P1 recorded on
		/// 1-3 January (1, 2, 3) and 10 February (10), saved to the database.
		/// </summary>
		private PlantDocument NewPlant()
		{
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Layer.AddLayerRow(d.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(d.Plant.NewPlantRow().Set(r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			// The component row gets ComponentId 0.
			d.Component.AddComponentRow(d.Component.NewComponentRow().Set(r => r.ComponentId = 0));
			d.Property.AddPropertyRow(d.Property.NewPropertyRow().Set(r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(d.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(d.Param.NewParamRow().Set(r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			// The plant definition is saved first; the recorded values go in afterwards through
			// their own SaveRecordedValues call.
			d.Save(false);

			// The values add up to 16 and have a maximum of 10, which the expression and report
			// tests rely on.
			foreach (var v in new[] { Tuple.Create(new DateTime(2020, 1, 1), 1d), Tuple.Create(new DateTime(2020, 1, 2), 2d), Tuple.Create(new DateTime(2020, 1, 3), 3d), Tuple.Create(new DateTime(2020, 2, 10), 10d) })
			{
				d.RecValue.AddRecValueRow(d.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "P1"; r.RecDate = v.Item1; r.NumValue = v.Item2; }));
			}
			d.SaveRecordedValues();
			return d;
		}

		/// <summary>
		/// The bindings are stored as an XML string; settings are set only when given, so chart
		/// rows without a stored state are possible.
		/// </summary>
		private PlantDocumentData.ChartRow AddChart(string key, ChartBindingData binding, byte[] settings)
		{
			PlantDocumentData.ChartRow row = doc.Chart.NewChartRow();
			row.ChartKey = key;
			row.Name = "Zufluss";
			row.IsSystem = false;
			row.Bindings = binding.SaveAsXmlString();
			if (settings != null)
				row.Settings = settings;
			doc.Chart.AddChartRow(row);
			return row;
		}

		[Fact]
		public void ChartBinderBindsRecordedValuesIntoTheSeries()
		{
			ChartBindingData binding = new ChartBindingData();
			// Series 0 binds P1 value by value, with labels made from each recording date.
			binding.Series.Add(new ChartBindingData.SeriesItem(0, "P1", null) { SkipNullValues = true, LabelType = "RecDate", LabelFormat = "dd.MM." });
			// Series 1 sums P1 * 2 per month: January (1 + 2 + 3) * 2 = 12 and February 10 * 2 =
			// 20.
			binding.Series.Add(new ChartBindingData.SeriesItem(1, "P1 * 2", null) { SkipNullValues = true, Aggregate = "SUM(Month)" });
			// a binding for a series the chart does not have is passed over
			binding.Series.Add(new ChartBindingData.SeriesItem(5, "P1", null));
			AddChart("C1", binding, null);

			NChart chart = new NChart();
			NLineSeries line = new NLineSeries();
			// The value already in the line series is not among the asserted values, so binding
			// replaces the series content.
			line.Values.Add(99d);
			chart.Series.Add(line);
			NBarSeries bar = new NBarSeries();
			// The bar series is moved to the secondary Y axis, so the fixed maximum below does not
			// apply to it.
			bar.DisplayOnAxis((int)StandardAxis.PrimaryY, false);
			bar.DisplayOnAxis((int)StandardAxis.SecondaryY, true);
			chart.Series.Add(bar);
			// a fixed maximum of 0.05 on the primary Y axis lets values up to 0.05 + 100 * 0.05 through
			NAxis y = chart.Axis(StandardAxis.PrimaryY);
			y.NumericScale.AutoMax = false;
			// With the limit 0.05 + 100 * 0.05 = 5.05, the value 10 is shown as 5.05 while 1, 2
			// and 3 pass unchanged.
			y.NumericScale.Max = 0.05;

			ChartBinder binder = ChartBinder.Create("C1", chart, doc);
			binder.RefreshChartData("C1");

			Assert.Equal(new object[] { 1d, 2d, 3d, 5.05 }, line.Values.Cast<object>());
			Assert.Equal(new object[] { "01.01.", "02.01.", "03.01.", "10.02." }, line.Labels.Cast<object>());
			Assert.Equal(new DateTime(2020, 2, 10), line.XValues[3]);
			Assert.Equal("P1", line.Name);
			Assert.Equal(new object[] { 12d, 20d }, bar.Values.Cast<object>());
			Assert.Equal(new object[] { new DateTime(2020, 1, 1), new DateTime(2020, 2, 1) }, bar.XValues.Cast<object>());

			// periods and aggregates as the chart dialogs parse them
			string func, args, interval;
			int offset;
			// One overload returns the arguments as text, the other parses a single integer
			// offset.
			ChartBinder.ParsePeriodExpression("YearOffset(-1, 0)", out func, out args);
			Assert.Equal(new[] { "YearOffset", "-1, 0" }, new[] { func, args });
			ChartBinder.ParsePeriodExpression("YearCompare(-2)", out func, out offset);
			Assert.Equal("YearCompare", func);
			Assert.Equal(-2, offset);
			// An aggregate given only as an interval uses AVG as its function.
			ChartBinder.ParseAggregateExpression("Month", out func, out interval);
			Assert.Equal(new[] { "AVG", "Month" }, new[] { func, interval });
		}

		[Fact]
		public void ChartReportPublishesTheChartOfTheControlThroughTheReportEngine()
		{
			using (NChartControl control = new NChartControl("<NEVRON-LICENSE-GUID>"))
			{
				// The 800 x 400 size sets the 2:1 aspect ratio that the published image keeps.
				control.Size = new Size(800, 400);
				NLineSeries line = new NLineSeries();
				line.AddXY(1, 1);
				line.AddXY(3, 2);
				control.Charts[0].Series.Add(line);

				ChartReport report = new ChartReport(Permissions.Current, control, doc);
				Assert.Equal("Diagramm - Kläranlage Nord", report.ReportName);
				string file = Path.Combine(dir, "chart.pdf");
				// The report template is read from the Reports folder beside the test assembly.
				report.BuildReport(Path.Combine(Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location), "Reports", "Chart.xrtp"));
				report.Publish(file, ReportFormat.PDF);

				XElement generated = XDocument.Load(file).Root;
				Assert.Equal("PDF", (string)generated.Attribute("Format"));
				Assert.Equal("Meier", (string)generated.Element("Info").Attribute("Author"));
				string[] texts = generated.Descendants("Text").Select(t => t.Value).ToArray();
				Assert.Equal("Diagramm", texts[0]);
				Assert.StartsWith("Zeitraum: ", texts[1]);
				Assert.Contains("2020", texts[1]);
				// the chart image, 180 mm wide at 300 dpi and half as high, as the control's aspect ratio gives
				XElement image = generated.Descendants("Image").Single();
				// 180 mm in points is 180 * 72 / 25.4 ≈ 510.24; at 300 dpi it is 180 / 25.4 * 300
				// ≈ 2126 pixels wide, and half of that, 1063, high.
				Assert.Equal(180 * 72 / 25.4, (double)image.Attribute("Width"), 2);
				using (Image jpeg = Image.FromStream(new MemoryStream(Convert.FromBase64String(image.Value))))
					Assert.Equal(new Size(2126, 1063), jpeg.Size);
			}
		}

		[Fact]
		public void ExpressionsAreCalculatedOverThePeriodAndSubstitutedInTexts()
		{
			ExpressionCalculator calc = new ExpressionCalculator(doc);
			// Expression parts are separated by ';': the expression, the number or date format,
			// the text for a missing value, the period unit and the offset.
			Assert.Equal("16", calc.Calculate("SUM(P1);0"));
			// Max over the days is 10, formatted with one decimal in the current culture's
			// separator.
			Assert.Equal("10,0".Replace(",", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), calc.Calculate("Max(P1);0.0;-;Day"));
			// a single day counted from the first or the last day of the period; without a value it gives the NaN text
			Assert.Equal("3", calc.Calculate("P1;0;-;Day;First +2"));
			Assert.Equal("-", calc.Calculate("P1;0;-;Day;Last -1"));
			// a month counted from the first day: February
			Assert.Equal("10", calc.Calculate("SUM(P1);0;-;Month;First +1"));
			// DateOfMax and DateOfMin give the day of the value 10 and of the value 1, in the
			// format passed.
			Assert.Equal("10.02.2020", calc.Calculate("DateOfMax(P1);dd.MM.yyyy;-;Day"));
			Assert.Equal("01.01.2020", calc.Calculate("DateOfMin(P1);dd.MM.yyyy;-;Day"));
			// DateOffset needs no parameter; First -1 by Month is the first day of the month
			// before the period.
			Assert.Equal("2019-12-01", calc.Calculate("DateOffset;yyyy-MM-dd;;Month;First -1"));
			// a month without an offset, an offset without a sign and an unknown period are errors in the expression
			foreach (string bad in new[] { "SUM(P1);0;-;Month", "SUM(P1);0;-;Day;First 2", "SUM(P1);0;-;Week;First +1" })
				Assert.Equal(String.Format("Fehler im Ausdruck: '{0}'", bad), calc.Calculate(bad));

			TextProcessor text = new TextProcessor(doc);
			// "#...#" is calculated, "##" leaves a single '#', and an unknown '@' token is left as
			// it is.
			Assert.Equal("Summe 16 (#) von 2020 bis @Unbekannt@", text.Substitute("Summe #SUM(P1);0# (##) von #DateOffset;yyyy;;Year;First +0# bis @Unbekannt@"));
			// an expression without its closing '#' stays as text
			Assert.Equal("Rest SUM(P1)", text.Substitute("Rest #SUM(P1)"));
		}

		/// <summary>
		/// The chart C1 (a line series over P1) as the chart page stores it: the control's state and its bindings.
		/// </summary>
		private void AddChartC1()
		{
			using (NChartControl control = new NChartControl())
			{
				control.Charts[0].Series.Add(new NLineSeries());
				// The control's state goes into the chart row's settings, so the report can
				// rebuild the chart from it.
				MemoryStream state = new MemoryStream();
				control.State.SaveToStream(state);
				ChartBindingData binding = new ChartBindingData();
				binding.Series.Add(new ChartBindingData.SeriesItem(0, "P1", null));
				AddChart("C1", binding, state.ToArray());
			}
		}

		private PlantDocumentData.ReportRow AddReport(string key, string reportClass, string templateFile)
		{
			PlantDocumentData.ReportRow row = doc.Report.NewReportRow();
			row.ReportKey = key;
			row.Name = "Monatsbericht";
			row.IsSystem = false;
			row.Category = "Berichte";
			row.ReportClass = reportClass;
			// "F" marks a template taken from a file; the installed-template test checks that
			// installing switches it to "D".
			row.TemplateSource = "F";
			row.TemplateFile = templateFile;
			doc.Report.AddReportRow(row);
			return row;
		}

		private static W.Paragraph Para(string text)
		{
			// Preserve keeps the spaces at the edges of the text in the saved document.
			return new W.Paragraph(new W.Run(new W.Text(text) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }));
		}

		[Fact]
		public void DefaultReportIsPublishedAsWordDocument()
		{
			// The chart C1 is needed for the template's Image(Chart.C1, ...) field.
			AddChartC1();
			string templates = Path.Combine(dir, "Vorlagen");
			Directory.CreateDirectory(templates);
			using (WordprocessingDocument w = WordprocessingDocument.Create(Path.Combine(templates, "Bericht.docx"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
			{
				w.AddMainDocumentPart().Document = new W.Document(new W.Body(
					Para("Anlage {melleRen Plant.Name}, {melleRen Report.PeriodCode}"),
					Para("Summe {melleRen #SUM(P1);0}, ab {melleRen @Period.FirstDay@}"),
					Para("{melleRen Image(PlantSchema, 100)}"),
					Para("{melleRen Image(Chart.C1, 80, 40)}")));
				w.PackageProperties.Title = "Vorlage";
			}
			// The part after '|' names a Word XML processor, which is what makes IsWordXmlReport
			// true; the engine report below omits it and tests false.
			PlantDocumentData.ReportRow row = AddReport("R1", "Melleren.Reports.DefaultReport, Melleren.Reports|Obrotro.Reporting.WordXMLReportProcessor, Obrotro.Reporting", "Bericht.docx");
			Assert.True(ReportSystem.IsWordXmlReport(row));

			// Templates are read from the first folder, and output goes to the second.
			ReportSystem rs = new ReportSystem(doc, row, templates, dir);
			List<string> progress = new List<string>();
			rs.Progress += (s, e) => progress.Add(e.Message);
			string file = rs.Publish(ReportFormat.DOCX, Path.Combine(dir, "bericht.docx"));

			using (WordprocessingDocument w = WordprocessingDocument.Open(file, false))
			{
				List<string> paragraphs = w.MainDocumentPart.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText).ToList();
				// The period code of the whole-year period is just the year.
				Assert.Equal("Anlage Kläranlage Nord, 2020", paragraphs[0]);
				Assert.StartsWith("Summe 16, ab ", paragraphs[1]);
				Assert.Contains("2020", paragraphs[1]);
				// the plant schema and the chart as pictures
				Assert.Equal(2, w.MainDocumentPart.Document.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Count());
				Assert.Equal(2, w.MainDocumentPart.ImageParts.Count());
				// The title set in the template is replaced with report name, plant name and
				// period code.
				Assert.Equal("Monatsbericht - Kläranlage Nord (2020)", w.PackageProperties.Title);
			}
			Assert.Contains("Grafik (2) einfügen ...", progress);
		}

		[Fact]
		public void DefaultReportWithAnInstalledTemplateIsPublishedThroughTheReportEngine()
		{
			string source = Path.Combine(dir, "Bericht.xrtp");
			File.WriteAllText(source, @"<Report><Page>
				<Text><Injector Name='Plant.Name'/>, <Injector Name='Report.PeriodCode'/>: <Injector Name='#MAX(P1);0'/></Text>
				<Group Injector='Image(PlantBalance, 100)'/>
				<Group Injector='Image(PlantEnergy, 100)'/>
				<Group Injector='Image(PlantSchema.L9, 100)'/>
			</Page></Report>");
			PlantDocumentData.ReportRow row = AddReport("R2", "Melleren.Reports.DefaultReport, Melleren.Reports", source);
			Assert.False(ReportSystem.IsWordXmlReport(row));
			string templates = Path.Combine(dir, "Installiert");
			ReportSystem rs = new ReportSystem(doc, row, templates, dir);
			// InstallReport stores the template in the report definition, so deleting the source
			// file does not stop publishing.
			rs.InstallReport(source);
			File.Delete(source);
			Assert.Equal("D", row.TemplateSource);

			// built from the template stored in the report definition, in the engine's default format
			string file = rs.Publish();
			// Without arguments, Publish names the file after the report, the plant and the
			// period, in the engine's default format.
			Assert.Equal(Path.Combine(dir, "Monatsbericht - Kläranlage Nord (2020).PDF"), file);
			XElement generated = XDocument.Load(file).Root;
			Assert.Equal("PDF", (string)generated.Attribute("Format"));
			// The injector "#MAX(P1);0" gives 10.
			Assert.Equal("Kläranlage Nord, 2020: 10", generated.Descendants("Text").Single().Value);
			// the balance and energy diagrams; the unknown layer L9 gives no schema image
			Assert.Equal(2, generated.Descendants("Image").Count());

			rs.UnInstallReport();
			// Uninstalling clears the stored template, and publishing then fails because the
			// template file is gone too.
			Assert.True(row.IsTemplateDataNull());
			Assert.Throws<FileNotFoundException>(() => rs.Publish());
		}

		[Fact]
		public void PlantSchemaReportPrintsTheDiagramThroughItsTemplate()
		{
			// as the diagram pages print: the energy diagram through EnergySchema.xrtp, the others through PlantSchema.xrtp
			PlantDiagram[] diagrams = { new PlantEnergyDiagram(doc), new PlantBalanceDiagram(doc) };
			// The templates pair with the diagrams by index: the energy diagram with
			// EnergySchema.xrtp and the balance diagram with PlantSchema.xrtp.
			string[] templates = { "EnergySchema.xrtp", "PlantSchema.xrtp" };
			for (int i = 0; i < diagrams.Length; i++)
			{
				PlantSchemaReport report = new PlantSchemaReport(Permissions.Current, diagrams[i]);
				report.BuildReport(Path.Combine(Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location), "Reports", templates[i]));
				string file = Path.Combine(dir, "schema" + i + ".pdf");
				report.Publish(file, ReportFormat.PDF);
				XElement generated = XDocument.Load(file).Root;
				Assert.Equal("Schaubild - Kläranlage Nord", (string)generated.Element("Info").Attribute("Title"));
				// Each diagram prints as a single image.
				Assert.Single(generated.Descendants("Image"));
			}
		}
	}

	internal static class RowExtensions
	{
		/// <summary>
		/// Runs the action on the row and returns that same row, so a new typed row can be filled
		/// and handed to its Add...Row method in one expression.
		/// </summary>
		public static T Set<T>(this T row, Action<T> set) where T : DataRow
		{
			set(row);
			return row;
		}
	}
}
