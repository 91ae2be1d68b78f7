/*
 * Tests that the command-line utility's commands run through Program.RunCommand and Program.Main
 * against a new SQL Server Compact file created for each test instance. The constructor creates
 * the schema, installs permission data with one user and points the process-wide Program.AppConfig
 * at the file. It also sends Console output and error into two StringWriters, and Dispose undoes
 * all of this and deletes the folder. NewPlant saves a plant document with its definitions and
 * three recorded values, and Run puts a command on the shared configuration before running it. The
 * writers keep everything written so far in a test, so later assertions search text that earlier
 * commands also wrote.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Melleren.Cmd.Util;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.DataExchange.Benchmarking;
using Melleren.Facade;
using Xunit;

// Program.AppConfig, Permissions.Current and the console are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MellerenCmdUtil.Tests
{
	/// <summary>
	/// The utility's commands as Main runs them behind the licence check (Program.RunCommand: logon
	/// with the configured user, then the command), on a SQL Server Compact stand-in database the
	/// test fills, with the permission data held in memory as after a licence load.
	/// </summary>
	public class CmdUtilTests : IDisposable
	{
		/// <summary>
		/// An export definition type names an assembly file and, after the colon, the export class
		/// inside it; NewPlant stores these two so the export command can run the CSV and
		/// benchmarking exporters.
		/// </summary>
		private const string CsvExportType = "Melleren.DataExchange.CsvExport.dll:Melleren.DataExchange.CsvExport.RecValueExport";
		private const string BenchmarkingType = "Melleren.DataExchange.Benchmarking.dll:Melleren.DataExchange.Benchmarking.ExportCsv";

		/// <summary>
		/// Each test instance gets its own temporary folder and therefore its own database file.
		/// </summary>
		private readonly string dir;
		private readonly DataSourcePath path;
		private readonly Guid plant = Guid.NewGuid();
		private readonly StringWriter output = new StringWriter();
		private readonly StringWriter errors = new StringWriter();
		/// <summary>
		/// Field initializers run before the constructor body, so these three hold the console
		/// writers and culture from before the redirect and culture change; Dispose puts them back.
		/// </summary>
		private readonly TextWriter stdout = Console.Out;
		private readonly TextWriter stderr = Console.Error;
		private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

		public CmdUtilTests()
		{
			// With the invariant culture, numbers are written with a decimal point (the
			// benchmarking line expects "6.00") whatever the machine's settings are.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			dir = Path.Combine(Path.GetTempPath(), "melleren-cmdutil-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "plants.sdf");
			path = new DataSourcePath(DataSourceType.SqlCe, "Data Source=" + file);
			// The tables must exist before NewPlant saves anything into the new file.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();

			// The licence state after a successful load: permission data with one user.
			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			// With the expiration date null, LicenseInfo prints "Ablaufdatum: (keines)".
			d.Plant.AddPlantRow(Guid.NewGuid(), "Testbetrieb", "Expertenversion", DateTime.Today, DateTime.MaxValue).SetExpirationDateNull();
			PermissionData.UserRow user = d.User.NewUserRow();
			user.UserGuid = Guid.NewGuid();
			user.LoginName = "edabadmin";
			user.Name = "Admin";
			// The logon compares this password with AppConfig.MellerenPwd; the test that sets
			// "falsch" there gets LogonFailed.
			user.Password = "geheim";
			d.User.AddUserRow(user);
			// Permissions.Current is static, which is why parallel tests are turned off and
			// Dispose resets it to null.
			Permissions.Current = perms;

			Program.AppConfig = new Config();
			Program.AppConfig.MellerenPwd = "geheim";
			Program.AppConfig.DatabaseConnection.SourceType = DataSourceType.SqlCe;
			Program.AppConfig.DatabaseConnection.DatabaseFile = file;
			// Commands pick the plant whose Name property matches this value, and NewPlant writes
			// that property.
			Program.AppConfig.DatabaseConnection.PlantName = "Kläranlage Nord";
			Console.SetOut(output);
			Console.SetError(errors);
		}

		public void Dispose()
		{
			Console.SetOut(stdout);
			Console.SetError(stderr);
			Thread.CurrentThread.CurrentCulture = culture;
			Permissions.Current = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A plant with the year 2020, parameter P1 with the values 1, 2, 3 on 1-3 January, a CSV
		/// and a benchmarking export definition and one import definition, saved to the database.
		/// </summary>
		private void NewPlant(Guid guid, string name)
		{
			PlantDocument doc = new PlantDocument();
			// The clone gets the plant's own GUID, so two plants can share one database file
			// (PlantAndPeriodErrors relies on this).
			doc.SourcePath = path.Clone();
			doc.SourcePath.PlantGuid = guid;
			doc.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			doc.Layer.AddLayerRow(doc.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			// SelectedPeriod takes the id the period row received when it was added, so the period
			// must be added first.
			doc.Plant.AddPlantRow(doc.Plant.NewPlantRow().Set(r => { r.PlantGuid = guid; r.SelectedPeriod = doc.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			doc.Component.AddComponentRow(doc.Component.NewComponentRow().Set(r => r.ComponentId = 0));
			doc.Property.AddPropertyRow(doc.Property.NewPropertyRow().Set(r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = guid; r.Pos = 0; r.Name = "Name"; r.PropValue = name; r.PropType = "System.String"; }));
			doc.ParamGroup.AddParamGroupRow(doc.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			doc.Param.AddParamRow(doc.Param.NewParamRow().Set(r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ColCaption = "Zufluss"; r.ParamUnit = "m3/d"; r.ParamType = "System.Double"; }));
			doc.ExportDefinition.AddExportDefinitionRow(doc.ExportDefinition.NewExportDefinitionRow().Set(r => { r.ExportDefType = CsvExportType; r.Name = "CSV-Export"; }));

			// The benchmarking settings are stored as XML bytes in the definition's Config column.
			// The expected file shows Sum(P1) over month 1 giving 1+2+3 = 6, and the blank
			// expression of LEER giving an empty value.
			ExportCsvConfigData bench = new ExportCsvConfigData();
			bench.BenchPlantId = 4711;
			bench.Mapping.AddMappingRow(bench.Mapping.NewMappingRow().Set(r => { r.BenchKey = "ZU_SUM"; r.ParamExpression = "Sum(P1)"; r.Month = 1; }));
			bench.Mapping.AddMappingRow(bench.Mapping.NewMappingRow().Set(r => { r.BenchKey = "ZU_1"; r.ParamExpression = "P1 * 2"; r.Month = 0; }));
			bench.Mapping.AddMappingRow(bench.Mapping.NewMappingRow().Set(r => { r.BenchKey = "LEER"; r.ParamExpression = " "; r.Month = 2; }));
			MemoryStream config = new MemoryStream();
			bench.WriteXml(config);
			doc.ExportDefinition.AddExportDefinitionRow(doc.ExportDefinition.NewExportDefinitionRow().Set(r => { r.ExportDefType = BenchmarkingType; r.Name = "Benchmarking"; r.Config = config.ToArray(); }));
			doc.ImportDefinition.AddImportDefinitionRow(doc.ImportDefinition.NewImportDefinitionRow().Set(r => { r.ImportDefType = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.TextImport"; r.Name = "Labordaten"; }));
			// The document is saved before the recorded values, which are written by their own
			// call.
			doc.Save(false);

			for (int day = 1; day <= 3; day++)
			{
				// The value of each day equals its day number: 1, 2 and 3 for 1 to 3 January 2020.
				doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			doc.SaveRecordedValues();
		}

		private ExitCodes Run(Command command)
		{
			// The command is set on the shared configuration, because RunCommand reads it from
			// there.
			Program.AppConfig.Command = command;
			return Program.RunCommand();
		}

		[Fact]
		public void ListCommandsAndLicenseInfo()
		{
			NewPlant(plant, "Kläranlage Nord");

			Assert.Equal(ExitCodes.OK, Run(Command.ListPlants));
			// ListPlants prints the plant GUID and its name, separated by a tab.
			Assert.Contains(plant + "\tKläranlage Nord", output.ToString());
			Assert.Equal(ExitCodes.OK, Run(Command.ListExportDefs));
			// Definition ids come from the database, so only their digits are matched.
			Assert.Matches(@"\d+\tCSV-Export", output.ToString());
			Assert.Matches(@"\d+\tBenchmarking", output.ToString());
			Assert.Equal(ExitCodes.OK, Run(Command.ListImportDefs));
			Assert.Contains("Labordaten", output.ToString());
			Assert.Equal(ExitCodes.OK, Run(Command.LicenseInfo));
			Assert.Contains("Lizenz:      Testbetrieb", output.ToString());
			Assert.Contains("Ablaufdatum: (keines)", output.ToString());
			Assert.Equal("", errors.ToString());

			// A wrong password in the configuration: no logon, no command.
			Program.AppConfig.MellerenPwd = "falsch";
			// Output from the earlier commands is still in the writer, so only the exit code is
			// checked here.
			Assert.Equal(ExitCodes.LogonFailed, Run(Command.ListPlants));
		}

		[Fact]
		public void ExportWritesTheCsvAndTheBenchmarkingFile()
		{
			NewPlant(plant, "Kläranlage Nord");
			Config.ExportCommandOptions opts = Program.AppConfig.ExportCommand;
			opts.Name = "CSV-Export";
			opts.PeriodMode = ExportPeriodMode.DateRange;
			opts.DateRangeFirst = new DateTime(2020, 1, 1);
			opts.DateRangeLast = new DateTime(2020, 1, 31);
			// The tokens take their values from the date range: first 2020-01-01 and last
			// 2020-01-31, which gives "werte_2020-01_31.csv".
			opts.Destination = Path.Combine(dir, "werte_%first_year%-%first_month%_%last_day%.csv");

			Assert.Equal(ExitCodes.OK, Run(Command.Export));
			string[] lines = File.ReadAllLines(Path.Combine(dir, "werte_2020-01_31.csv"));
			// Four header lines (caption, unit, key, id) come first, then one line per day; a day
			// with no value ends with an empty field.
			Assert.Equal(new[] { "Bezeichnung;Zufluss", "Einheit;m3/d", "Kennzeichen;P1", "ID;1", "01.01.2020;1", "02.01.2020;2", "03.01.2020;3", "04.01.2020;" }, lines.Take(8));
			// 4 header lines plus the 31 days of January give 35 lines.
			Assert.Equal(4 + 31, lines.Length);
			Assert.Contains("Die Daten wurden erfolgreich exportiert.", output.ToString());

			// The benchmarking export covers twelve months from the period's first month.
			opts.Name = "Benchmarking";
			// With last 2020-01-31 the name becomes "bench_202001.csv".
			opts.Destination = Path.Combine(dir, "bench_%last_year%%last_month%.csv");
			Assert.Equal(ExitCodes.OK, Run(Command.Export));
			// Each line holds the bench key, the value, BenchPlantId 4711 and the year.
			Assert.Equal(new[] { "ZU_SUM;6.00;4711;2020", "ZU_1;2.00;4711;2020", "LEER;;4711;2020" }, File.ReadAllLines(Path.Combine(dir, "bench_202001.csv")));
			Assert.Contains("LEER: Es wurde kein Ausdruck", output.ToString());

			// A destination folder that does not exist: the export fails, and so does the command.
			opts.Name = "CSV-Export";
			// The folder "fehlt" does not exist, so writing the file fails.
			opts.Destination = Path.Combine(dir, "fehlt", "werte.csv");
			Assert.Equal(ExitCodes.Error, Run(Command.Export));
			Assert.Contains("schwerwiegender Fehler", output.ToString());
		}

		[Fact]
		public void PlantAndPeriodErrors()
		{
			NewPlant(plant, "Kläranlage Nord");
			// The export has a name but no PeriodMode, so it is refused before any plant is looked
			// up.
			Program.AppConfig.ExportCommand.Name = "CSV-Export";

			// No period mode: the export is refused.
			Assert.Equal(ExitCodes.InvalidExportPeriod, Run(Command.Export));
			Assert.Contains("PeriodMode", errors.ToString());

			// Neither a plant GUID nor a plant name.
			Program.AppConfig.ExportCommand.PeriodMode = ExportPeriodMode.CurrentYear;
			// A name made only of whitespace counts as no name.
			Program.AppConfig.DatabaseConnection.PlantName = " ";
			Assert.Equal(ExitCodes.Error, Run(Command.Export));
			Assert.Contains("(PlantName) angegeben werden", errors.ToString());

			// Two plants with the same name.
			NewPlant(Guid.NewGuid(), "Kläranlage Nord");
			Program.AppConfig.DatabaseConnection.PlantName = "Kläranlage Nord";
			Assert.Equal(ExitCodes.Error, Run(Command.ListExportDefs));
			Assert.Contains("nicht eindeutig! Es gibt 2 Anlagendokumente", errors.ToString());
		}

		/// <summary>
		/// Exposes the protected ReplaceFileNameTokens; Execute exists only to satisfy the abstract
		/// base.
		/// </summary>
		private class TokenCommand : CommandBase
		{
			public override ExitCodes Execute()
			{
				return ExitCodes.OK;
			}

			public string Tokens(string input, Period period)
			{
				return ReplaceFileNameTokens(input, period);
			}
		}

		[Fact]
		public void FileNameTokensAroundTheYearEnd()
		{
			// 30 Dec 2019 is the Monday of ISO week 1 of 2020; 3 Jan 2021 the Sunday of week 53 of 2020.
			Period period = new Period(new DateTime(2019, 12, 30), new DateTime(2021, 1, 3));
			// Token names match in any case (%LAST_YEAR%), unknown tokens such as %other% stay as
			// they are, and the CW tokens give the ISO week-year: 2020 for both 2019-12-30 and
			// 2021-01-03.
			Assert.Equal("2019-12-30_2020_2021-01-03_2020_%other%.csv",
				new TokenCommand().Tokens("%first_year%-%first_month%-%first_day%_%first_yearCW%_%LAST_YEAR%-%last_month%-%last_day%_%last_yearCW%_%other%.csv", period));
			// Tokens without a first_ or last_ prefix use today's date, not the period.
			Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), new TokenCommand().Tokens("%year%%month%%day%", period));
			Assert.Equal(new DateTime(2019, 12, 30), CalendarHelper.GetFirstDayOfIsoYear(new DateTime(2021, 1, 3)));
			Assert.Equal(new DateTime(2021, 1, 4), CalendarHelper.GetFirstDayOfIsoYear(new DateTime(2021, 1, 4)));
		}

		[Fact]
		public void MainReportsAMissingConfigurationAndAMissingLicence()
		{
			try
			{
				// Main reports its result through Environment.ExitCode; the configuration file
				// named here does not exist.
				Program.Main(new[] { "ListPlants", "/config:" + Path.Combine(dir, "fehlt.xml") });
				Assert.Equal((int)ExitCodes.ConfigFileNotFound, Environment.ExitCode);

				// A readable configuration, but no licence: the run ends at the licence check.
				string file = Path.Combine(dir, "cmdutil.xml");
				// The current configuration is written out so Main has a readable file to load.
				Program.AppConfig.Save(file);
				// The /PlantName argument overrides the name from the file, as the assertion after
				// it shows.
				Program.Main(new[] { "ListPlants", "/config:" + file, "/PlantName:Kläranlage Süd" });
				Assert.Equal((int)ExitCodes.LicenseError, Environment.ExitCode);
				Assert.Contains("Lizenz", errors.ToString());
				Assert.Equal(DataSourceType.SqlCe, Program.AppConfig.DatabaseConnection.SourceType);
				Assert.Equal("Kläranlage Süd", Program.AppConfig.DatabaseConnection.PlantName);

				// An unknown command word is rejected as invalid arguments.
				Program.Main(new[] { "Drucken", "/config:" + file });
				Assert.Equal((int)ExitCodes.InvalidArguments, Environment.ExitCode);
			}
			finally
			{
				// Environment.ExitCode becomes the exit code of the test process, so it is reset.
				Environment.ExitCode = 0;
			}
		}
	}

	/// <summary>
	/// Set runs the action on the object and returns the same object, so a new row can be filled
	/// and added in a single expression.
	/// </summary>
	internal static class RowExtensions
	{
		public static T Set<T>(this T row, Action<T> set)
		{
			set(row);
			return row;
		}
	}
}
