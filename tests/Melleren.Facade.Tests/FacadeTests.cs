/*
 * Runs the Facade against a new SQL Server Compact database file in a temporary directory, as one
 * logged-on user whose permissions are built in memory. The constructor creates the schema, logs
 * on and sets Permissions.Current, and Dispose clears it and deletes the directory. Most tests
 * build and save a plant through NewPlant and reload it through Open, both keyed by the same plant
 * guid. The tests cover saving and reopening, figure calculation, validators, backup and restore,
 * input aggregation, macros, schema and report import, logon and licence loading.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Melleren.Calculation.Standard;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Facade;
using Melleren.Facade.Calculation;
using Melleren.Facade.ImportExport;
using Xunit;

// Permissions.Current is process-wide: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melleren.Facade.Tests
{
	/// <summary>
	/// The Facade as the program calls it, on a database file each test creates (SQL Server
	/// Compact stand-in), behind a logon on permission data the test builds.
	/// </summary>
	public partial class FacadeTests : IDisposable
	{
		/// <summary>
		/// A unique directory for each test instance, holding the database and any backup or export
		/// files a test writes; Dispose deletes it with everything in it.
		/// </summary>
		private readonly string dir;
		/// <summary>
		/// Points at plants.sdf without a plant guid; NewPlant and Open set PlantGuid on a clone,
		/// not on this field.
		/// </summary>
		private readonly DataSourcePath path;
		/// <summary>
		/// One guid per test instance, so every document NewPlant saves and Open loads is the same
		/// plant.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();

		/// <summary>
		/// xUnit creates a new instance for each test, so every test starts with its own empty
		/// database and a fresh logon.
		/// </summary>
		public FacadeTests()
		{
			// The "N" format gives 32 hex digits without hyphens, so parallel runs of the whole
			// suite do not share a directory.
			dir = Path.Combine(Path.GetTempPath(), "melleren-facade-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The tables must exist before NewPlant saves anything.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();

			// An expiry of DateTime.MaxValue keeps the licence check from ever failing here, and
			// these four tasks are what the tests below need.
			Permissions perms = BuildPermissions(DateTime.MaxValue, "adminDatabase", "adminPlantDocs", "editSchema", "editFigures");
			// Logon must succeed before the object becomes Current, because Open throws
			// PermissionException without a logged-on user.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
		}

		public void Dispose()
		{
			// Cleared so the next test, run after this one, starts without this test's logon.
			Permissions.Current = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// One user "meier" (password "geheim") in the administrators' group, which is granted the
		/// given tasks; the licence expires on the given day.
		/// </summary>
		private static Permissions BuildPermissions(DateTime expiration, params string[] tasks)
		{
			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			// The last argument is the licence expiry that Logon checks;
			// LogonChecksThePasswordAndTheLicenceExpiry shows a date two days ago makes Logon
			// return false.
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, expiration);
			PermissionData.UserRow user = d.User.NewUserRow();
			user.UserGuid = Guid.NewGuid();
			user.LoginName = "meier";
			user.Name = "Meier";
			user.Password = "geheim";
			d.User.AddUserRow(user);
			PermissionData.GroupRow group = d.Group.NewGroupRow();
			// Membership of the administrators' group is what carries the granted tasks to the
			// user.
			group.GroupId = Permissions.AdminGroupId;
			group.Name = "Administratoren";
			d.Group.AddGroupRow(group);
			PermissionData.GroupMemberRow member = d.GroupMember.NewGroupMemberRow();
			member.UserGuid = user.UserGuid;
			member.GroupId = group.GroupId;
			d.GroupMember.AddGroupMemberRow(member);
			// Each task becomes one granted permission row for the group; with no tasks the user
			// can log on but holds no permission.
			foreach (string task in tasks)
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
		/// A plant with the year 2020, one layer, parameter P1 with three recorded values in
		/// January and the figures F1 (twice the sum of P1) and F2 (F1 + 1), saved to the database.
		/// </summary>
		private PlantDocument NewPlant()
		{
			PlantDocument doc = new PlantDocument();
			doc.SourcePath = path.Clone();
			doc.SourcePath.PlantGuid = plant;
			// The period row comes first because the plant row takes its PeriodId as the selected
			// period.
			doc.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			doc.Layer.AddLayerRow(doc.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			doc.Plant.AddPlantRow(doc.Plant.NewPlantRow().Set(r => { r.PlantGuid = plant; r.SelectedPeriod = doc.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			doc.Component.AddComponentRow(doc.Component.NewComponentRow().Set(r => r.ComponentId = 0));
			doc.Property.AddPropertyRow(doc.Property.NewPropertyRow().Set(r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			doc.ParamGroup.AddParamGroupRow(doc.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			doc.Param.AddParamRow(doc.Param.NewParamRow().Set(r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			// With P1 at 1, 2 and 3, F1 is 2 × (1 + 2 + 3) = 12, and F2 is 12 + 1 = 13.
			AddFigure(doc, "F1", "return Sum(\"P1\") * 2;");
			AddFigure(doc, "F2", "return F1 + 1;");
			// The definitions are saved before the values; recorded values go through their own
			// SaveRecordedValues call.
			doc.Save(false);

			// Values 1, 2 and 3 on 1 to 3 January 2020, all inside the only period.
			for (int day = 1; day <= 3; day++)
			{
				doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			doc.SaveRecordedValues();
			return doc;
		}

		private static void AddFigure(PlantDocument doc, string key, string source)
		{
			doc.Figure.AddFigureRow(doc.Figure.NewFigureRow().Set(r => { r.FigureKey = key; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl " + key; r.SourceCode = source; }));
		}

		private PlantDocument Open()
		{
			// A new document each time, so the asserts see what the database holds and not what is
			// still in memory.
			PlantDocument doc = new PlantDocument();
			DataSourcePath p = path.Clone();
			p.PlantGuid = plant;
			doc.Load(p);
			return doc;
		}

		[Fact]
		public void PlantDocumentIsSavedOpenedAndGetsAPeriodAndALayer()
		{
			NewPlant();
			PlantListDictionary list = new PlantSystem(Permissions.Current).GetPlantList(path);
			Assert.Equal("Kläranlage Nord", list[plant].Name);

			PlantDocument doc = Open();
			// Sorted by FigureKey, because the row order after loading is not part of the check.
			Assert.Equal(new[] { "F1", "F2" }, doc.Figure.Select(null, "FigureKey").Cast<PlantDocumentData.FigureRow>().Select(r => r.FigureKey));
			doc.EnsureYearPeriodExists(2021);
			// The second call for the same year must add nothing; two periods after reloading
			// prove it.
			doc.EnsureYearPeriodExists(2021);
			doc.Layer.AddLayerRow(doc.Layer.NewLayerRow().Set(r => { r.LayerKey = "L2"; r.Name = "Schlamm"; r.LayerColor = 0; }));
			// The validators reject a key that does not start with a letter; the row is not added.
			Assert.Throws<ValidationException>(() => doc.Layer.AddLayerRow(doc.Layer.NewLayerRow().Set(r => { r.LayerKey = "2L"; r.Name = "Gas"; r.LayerColor = 0; })));
			Assert.True(doc.IsSchemaModified);
			doc.Save(false);

			doc = Open();
			Assert.Equal(2, doc.Period.Count);
			// DataTable.Select needs date literals between # signs.
			Assert.NotNull(doc.Period.Select("FirstDay = #01/01/2021#").SingleOrDefault());
			Assert.Equal(new[] { "L1", "L2" }, doc.Layer.Select(null, "LayerKey").Cast<PlantDocumentData.LayerRow>().Select(r => r.LayerKey));
			Assert.False(doc.IsSchemaModified);

			// Without a logged-on user no document opens.
			Permissions.Current.Logoff();
			Assert.Throws<PermissionException>(() => Open());
		}

		[Fact]
		public void FiguresAreComputedFromRecordedValuesAtRunTimeAndAFormulaThatDoesNotCompileFails()
		{
			PlantDocument doc = NewPlant();
			PlantDocumentData.PeriodRow year = doc.Period[0];

			FigureCalculator calc = new FigureCalculator(doc);
			// Without a method argument the calculator picks compiling the formulas.
			Assert.IsType<CompileMethod>(calc.Method);
			List<float> progress = new List<float>();
			calc.Progress += (s, e) => progress.Add(e.Progress);
			// F1 = 12 and F2 = 13, as traced in NewPlant.
			CalculationResult result = calc.CalcPeriods(new[] { year });
			Assert.Equal(ResultCode.Success, result.ResultCode);
			Assert.Empty(result.Messages);
			Assert.Equal(12d, doc.GetFigureValue("F1", year.PeriodId));
			Assert.Equal(13d, doc.GetFigureValue("F2", year.PeriodId));
			Assert.NotEmpty(progress);
			Assert.Contains("public double CalcFigure_F2()", calc.GetGeneratedSourceCode());

			// The trailing operator makes the formula fail to compile.
			doc.Figure.FindByFigureKey("F1").SourceCode = "return Sum(\"P1\") * ;";
			result = new FigureCalculator(doc, new CompileMethod()).CalcPeriods(new[] { year });
			Assert.NotEqual(ResultCode.Success, result.ResultCode);
			Assert.Contains("Fehler beim Überesetzen des Quellcodes", result.Messages.Single().Text);
			// The failed run leaves the value of the first run in place.
			Assert.Equal(12d, doc.GetFigureValue("F1", year.PeriodId));
		}

		[Fact]
		public void EachPeriodCalculatedInOneRunTakesItsOwnRecordedValues()
		{
			PlantDocument doc = NewPlant();
			PlantDocumentData.PeriodRow first = doc.Period[0];
			// A second year with no values yet; the 2021 value is added below after this period is
			// loaded.
			PlantDocumentData.PeriodRow later = doc.Period.AddPeriodRow(new DateTime(2021, 1, 1), new DateTime(2021, 12, 31), null);
			doc.Save(false);
			// 2021 selected with its one value in the document, as the program has it before a run.
			doc.ThePlant.SelectedPeriod = later.PeriodId;
			doc.LoadRecordedValues(later);
			doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2021, 3, 1); r.NumValue = 10; }));
			doc.SaveRecordedValues();

			// 2020 sums 1 + 2 + 3 and gives 12; 2021 has the one value 10 and gives 20.
			Assert.Equal(ResultCode.Success, new FigureCalculator(doc).CalcPeriods(new[] { first, later }).ResultCode);
			Assert.Equal(12d, doc.GetFigureValue("F1", first.PeriodId));
			Assert.Equal(20d, doc.GetFigureValue("F1", later.PeriodId));

			// The selected period calculated first takes the document's values, not yet saved ones too.
			doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2021, 3, 2); r.NumValue = 5; }));
			Assert.Equal(ResultCode.Success, new FigureCalculator(doc).CalcPeriods(new[] { later, first }).ResultCode);
			// 2021 is now (10 + 5) × 2 = 30, while 2020 still comes from the database at 12.
			Assert.Equal(30d, doc.GetFigureValue("F1", later.PeriodId));
			Assert.Equal(12d, doc.GetFigureValue("F1", first.PeriodId));
		}

		[Fact]
		public void ParamAndFigureValidatorsAcceptGoodAndRejectBadValues()
		{
			PlantDocument doc = NewPlant();
			ParamValidator param = new ParamValidator(doc);
			FigureValidator figure = new FigureValidator(doc);

			Assert.True(param.IsValidParamKey("P_2").IsValid);
			Assert.True(param.IsValidMinValue("1.5").IsValid);
			Assert.True(figure.IsValidFigureKey("F3").IsValid);
			Assert.True(figure.IsValidSourceCode("return 1;").IsValid);
			// A limit that is no number and an empty formula are only warnings: the row can still
			// be saved.
			foreach (ValidationResult warning in new[] { param.IsValidMinValue("viel"), figure.IsValidSourceCode(" ") })
			{
				Assert.True(warning.IsValid);
				Assert.Equal(ErrorLevel.Warning, warning.Level);
			}

			// In order: a key starting with a digit, keys already taken by P1 and F1, and
			// component 99 where only component 0 exists.
			ValidationResult[] bad =
			{
				param.IsValidParamKey("2P"),
				param.IsUniqueKey(doc.Param.NewParamRow(), "P1"),
				figure.IsValidFigureKey("1F"),
				figure.IsUniqueKey(doc.Figure.NewFigureRow(), "F1"),
				figure.IsValidComponentId(99),
			};
			foreach (ValidationResult r in bad)
			{
				Assert.True(r.IsInvalid, r.Code.ToString());
				Assert.Equal(ErrorLevel.Error, r.Level);
				Assert.False(r.Text.StartsWith("["), r.Text);
			}
		}

		[Fact]
		public void BackupToAZipIsRestored()
		{
			NewPlant();
			// Written into the test directory so Dispose removes it.
			string zip = Path.Combine(dir, "nord" + AlyFiles.DefaultPlantBackupExtension);
			new PlantBackup(path, "Test", "1.0", "PC").BackupPlant(plant, zip, "vor dem Umbau");
			// The plant is deleted before the restore, so the restore has to recreate it rather
			// than overwrite it.
			new PlantSystem(Permissions.Current).DeletePlant(path, plant);
			Assert.False(new PlantSystem(Permissions.Current).GetPlantList(path).ContainsKey(plant));

			PlantRestore restore = new PlantRestore(path);
			restore.LoadBackup(zip);
			Assert.Equal("Kläranlage Nord", restore.BackupInfo.PlantName);
			Assert.Equal("vor dem Umbau", restore.BackupInfo.Remarks);
			// The date range from MinValue to MaxValue takes every recorded value in the backup.
			restore.RestorePlant(plant, true, true, DateTime.MinValue, DateTime.MaxValue);

			PlantDocument doc = Open();
			// The restored plant keeps its old name with a suffix, so only the start is compared.
			Assert.StartsWith("Kläranlage Nord (Wiederhergestellt am", doc.PlantName);
			Assert.Equal(2, doc.Figure.Count);
			doc.LoadRecordedValues(doc.Period[0]);
			Assert.Equal(3, doc.RecValue.Count);
		}

		[Fact]
		public void RecordedValuesRestoredFromADayOnLeaveTheEarlierDaysAsTheyAre()
		{
			NewPlant();
			string zip = Path.Combine(dir, "nord" + AlyFiles.DefaultPlantBackupExtension);
			new PlantBackup(path, "Test", "1.0", "PC").BackupPlant(plant, zip, "vor dem Umbau");
			PlantDocument doc = Open();
			doc.LoadRecordedValues(doc.Period[0]);
			// Each value changed after the backup, so every restored value can be told apart from
			// a kept one.
			foreach (PlantDocumentData.RecValueRow r in doc.RecValue)
				r.NumValue = 10;
			doc.SaveRecordedValues();

			// Only a first day is given: 2 and 3 January come back from the backup, 1 January keeps its value.
			PlantRestore restore = new PlantRestore(path);
			restore.LoadBackup(zip);
			// The first flag is false here, unlike the full restore above; only the date range
			// limits which values come back.
			restore.RestorePlant(plant, false, true, new DateTime(2020, 1, 2), DateTime.MaxValue);

			doc = Open();
			doc.LoadRecordedValues(doc.Period[0]);
			// 1 January keeps 10, while 2 and 3 January are back to 2 and 3.
			Assert.Equal(new[] { 10d, 2d, 3d }, doc.RecValue.Select(null, "RecDate").Cast<PlantDocumentData.RecValueRow>().Select(r => r.NumValue));
		}

		[Fact]
		public void TheInputTableSumsADaysValuesDividedByTheDays()
		{
			PlantDocument doc = NewPlant();
			// "SUM/nTage" asks the input table for a sum divided by the number of days in the
			// loaded range.
			doc.Param.FindByParamKey("P1").Aggregates = "SUM/nTage";
			doc.UiParamGroup.AddUiParamGroupRow(doc.UiParamGroup.NewUiParamGroupRow().Set(r => { r.UiParamGroupKey = "U1"; r.Position = 1; r.Name = "Eingabe"; r.IsActive = true; }));
			doc.UiParam.AddUiParamRow(doc.UiParam.NewUiParamRow().Set(r => { r.UiParamId = 1; r.ParamKey = "P1"; r.UiParamGroupKey = "U1"; r.Position = 1; r.IsActive = true; }));

			UserInputManager input = new UserInputManager(doc);
			UserInputTable table = input.CreateTable(doc.UiParamGroup.FindByUiParamGroupKey("U1"));
			// 1 to 4 January is four days, one of them without a value.
			input.Load(table, new Period(new DateTime(2020, 1, 1), new DateTime(2020, 1, 4)));
			// 1 + 2 + 3 over four days, the empty 4 January counted.
			Assert.Equal(1.5d, table.FindByRecDate(UserInputTable.SumDivNDate)["P1"]);
		}

		[Fact]
		public void AMacroInAFormulaKeepsItsDecimals()
		{
			PlantDocument doc = NewPlant();
			// Faktor is 0.25, so the macro has to pass its decimals into the expression.
			doc.Property.AddPropertyRow(doc.Property.NewPropertyRow().Set(r => { r.PropertyId = 2; r.PropertyKey = "Faktor"; r.PropPlantGuid = plant; r.Pos = 1; r.Name = "Faktor"; r.PropValue = "0.25"; r.PropType = "System.Double"; }));
			RecordedValueTable table = new RecordedValueTable(doc);
			table.AddColumn("P1 * @Property.Value(Faktor)@");
			table.LoadRecordedValues(new DateTime(2020, 1, 1), new DateTime(2020, 1, 3), ValueBase.UserRelevantOnly);
			// On 3 January P1 is 3, and 3 × 0.25 = 0.75.
			Assert.Equal(0.75d, table.FindByRecDate(new DateTime(2020, 1, 3))["P1 * @Property.Value(Faktor)@"]);
		}

		[Fact]
		public void CalcSchemaIsExportedAndImportedIntoAnotherPlant()
		{
			PlantDocument source = NewPlant();
			string file = Path.Combine(dir, "schema" + AlyFiles.DefaultCalcSchemaExtension);
			// Only F1 goes into the file.
			new CalcSchemaImportExport(source).Export(file, new List<string> { "F1" });

			PlantDocument target = new PlantDocument();
			// The target starts as a copy of the source; F1 is deleted and F2 changed so the
			// effect of each import can be seen.
			target.Merge(source.Copy());
			target.Figure.FindByFigureKey("F1").Delete();
			target.Figure.FindByFigureKey("F2").SourceCode = "return 0;";
			// The file holds exactly the one exported figure.
			Assert.Single(new CalcSchemaImportExport(target).LoadFromFile(file).Figure);

			// Without replace the file's figures are added to the existing ones.
			ImportResult result = new CalcSchemaImportExport(target).Import(file, null, false);
			Assert.Equal(ResultCode.Success, result.ResultCode);
			Assert.Equal("return Sum(\"P1\") * 2;", target.Figure.FindByFigureKey("F1").SourceCode);
			Assert.Equal("return 0;", target.Figure.FindByFigureKey("F2").SourceCode);

			// With replace the file's figures take the place of all existing ones.
			result = new CalcSchemaImportExport(target).Import(file);
			Assert.Equal(1, result.RecordsImported);
			Assert.Equal(new[] { "F1" }, target.Figure.Select().Cast<PlantDocumentData.FigureRow>().Select(r => r.FigureKey));

			// A replace from a file that cannot be read keeps the existing figures.
			Assert.Throws<FileNotFoundException>(() => new CalcSchemaImportExport(target).Import(Path.Combine(dir, "fehlt.xml")));
			Assert.Equal(new[] { "F1" }, target.Figure.Select().Cast<PlantDocumentData.FigureRow>().Select(r => r.FigureKey));
		}

		[Fact]
		public void AReportReplaceFromAFileThatCannotBeReadKeepsTheReports()
		{
			PlantDocument doc = NewPlant();
			doc.Report.AddReportRow(doc.Report.NewReportRow().Set(r => { r.ReportKey = "R1"; r.Name = "Bericht"; r.Category = "A"; r.ReportClass = "X"; r.TemplateSource = "F"; }));
			// The same rule for reports: a missing file throws and the existing report R1 stays.
			Assert.Throws<FileNotFoundException>(() => new ReportImportExport(doc).Import(Path.Combine(dir, "fehlt.xml")));
			Assert.Equal(new[] { "R1" }, doc.Report.Select().Cast<PlantDocumentData.ReportRow>().Select(r => r.ReportKey));
		}

		[Fact]
		public void LogonChecksThePasswordAndTheLicenceExpiry()
		{
			// An expiry a year ahead, with only user administration granted.
			Permissions perms = BuildPermissions(DateTime.Today.AddYears(1), "adminUsers");
			Assert.False(perms.Logon("meier", "falsch"));
			Assert.False(perms.IsLoggedOn);
			Assert.False(perms.AdminUsers);
			// The login name matches whatever its case; the display name comes from the Name
			// column.
			Assert.True(perms.Logon("MEIER", "geheim"));
			Assert.Equal("Meier", perms.CurrentUserName);
			Assert.True(perms.AdminUsers);
			// AdminDatabase stays false because that task was not granted.
			Assert.False(perms.AdminDatabase);

			// An expiry two days back refuses a correct password.
			Assert.False(BuildPermissions(DateTime.Today.AddDays(-2)).Logon("meier", "geheim"));
		}

		[Fact]
		public void WithoutALicenceFileLoadPermissionsFails()
		{
			Permissions before = Permissions.Current;
			string message;
			// The two key modes report different failure codes for the same missing licence.
			Assert.Equal(ResultCode.Failure, new LicenseManager(LicenseKeyMode.Default).LoadPermissions(out message));
			Assert.Equal(ResultCode.Failed, new LicenseManager(LicenseKeyMode.License).LoadPermissions(out message));
			Assert.Contains("Lizenz", message);
			// A failed load leaves the Current object set by the constructor in place.
			Assert.Same(before, Permissions.Current);
		}
	}

	/// <summary>
	/// Set fills a row in place and returns it, so a row can be built inside the Add…Row call.
	/// </summary>
	internal static class RowExtensions
	{
		public static T Set<T>(this T row, Action<T> set) where T : DataRow
		{
			set(row);
			return row;
		}
	}
}
