using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

// Permissions.Current is process-wide: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melleren.DataExchange.Tests
{
	/// <summary>
	/// The import and export plug-ins as the program runs them: created by ModuleManager from the
	/// definition's "file.dll:Class" string, initialised with the plant document and the definition
	/// row (whose Config holds the plug-in's settings as the config dialog saves them), then queried.
	/// </summary>
	public class DataExchangeTests : IDisposable
	{
		private const string ExcelImportType = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.ExcelImport";
		private const string TextImportType = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.TextImport";
		private const string OdbcImportType = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.OdbcDbmsImport";
		private const string DatabaseImportType = "Melleren.DataExchange.Database.dll:Melleren.DataExchange.Database.DatabaseImport";
		private const string ExcelExportType = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool";

		private static readonly DateTime Jan1 = new DateTime(2020, 1, 1);
		private readonly string dir;
		private readonly ModuleManager modules = new ModuleManager();

		public DataExchangeTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-dx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			Permissions.Current = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A plant with the numeric params P1, P2, P3 and the text param T1.
		/// </summary>
		private static PlantDocument NewDoc()
		{
			PlantDocument doc = new PlantDocument();
			doc.ParamGroup.AddParamGroupRow(doc.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			int pos = 0;
			foreach (string key in new[] { "P1", "P2", "P3", "T1" })
			{
				doc.Param.AddParamRow(doc.Param.NewParamRow().Set(r => { r.ParamKey = key; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = ++pos; r.Name = key; r.ParamType = key == "T1" ? "System.String" : "System.Double"; }));
			}
			return doc;
		}

		/// <summary>
		/// The import definition row with the given settings (the plug-in's config DataSet as XML:
		/// one element per table row) and its column mappings, and the plug-in created and
		/// initialised from it.
		/// </summary>
		private IImport NewImport(PlantDocument doc, string type, XElement config, params string[] refs)
		{
			PlantDocumentData.ImportDefinitionRow def = doc.ImportDefinition.NewImportDefinitionRow();
			def.ImportDefType = type;
			def.Name = "Import";
			def.Config = Encoding.UTF8.GetBytes(config.ToString());
			doc.ImportDefinition.AddImportDefinitionRow(def);
			for (int i = 0; i < refs.Length; i += 2)
			{
				doc.ImportRef.AddImportRefRow(doc.ImportRef.NewImportRefRow().Set(r => { r.ImportDefId = def.ImportDefId; r.ParamKey = refs[i]; r.Path = refs[i + 1]; }));
			}
			IImport import = modules.CreateImportProcessor(type);
			Assert.True(import.Init(doc, def));
			return import;
		}

		private static XElement Row(string table, object values)
		{
			return new XElement(table, values.GetType().GetProperties().Select(p => new XElement(p.Name, p.GetValue(values))));
		}

		private static XElement Sheet(string name, string lastColumn, int paramKeyRow, string dateColumn)
		{
			return Row("WorkSheets", new { Name = name, FirstColumn = "A", LastColumn = lastColumn, FirstRow = 2, MaxRows = -1, ParamKeyRow = paramKeyRow, DateColumnOrKey = dateColumn, DateOffset = 0 });
		}

		private static Dictionary<string, PlantDocumentData.RecValueRow> Query(IImport import, DateTime first, DateTime last, out ImportResult result)
		{
			PlantDocumentData.RecValueDataTable data = new PlantDocumentData().RecValue;
			result = import.QueryRecValues(new Period(first, last), data);
			return data.Rows.Cast<PlantDocumentData.RecValueRow>().ToDictionary(r => r.ParamKey + "@" + r.RecDate.Day);
		}

		private static string Messages(ImportResult result)
		{
			return string.Join("\n", result.Messages.Select(m => m.Level + ": " + m.Text));
		}

		/// <summary>
		/// Excel files (.xls and .xlsx) with the param keys in row 1 and dates in column A: every
		/// column whose head is a param key is read, numbers as values and text for a text param,
		/// only the days in the period; a head that is no param key is left out.
		/// </summary>
		[Fact]
		public void ExcelImport_ReadsKeyedColumnsOfXlsAndXlsx()
		{
			foreach (string ext in new[] { ".xls", ".xlsx" })
			{
				IWorkbook wb = ext == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
				ICellStyle dateStyle = wb.CreateCellStyle();
				dateStyle.DataFormat = wb.CreateDataFormat().GetFormat("dd.mm.yyyy");
				ISheet sheet = wb.CreateSheet("Daten");
				string[] heads = { "Datum", "P1", "Notiz", "T1" };
				IRow head = sheet.CreateRow(0);
				for (int c = 0; c < heads.Length; c++) head.CreateCell(c).SetCellValue(heads[c]);
				for (int d = 0; d < 3; d++)
				{
					IRow row = sheet.CreateRow(d + 1);
					ICell date = row.CreateCell(0);
					date.SetCellValue(Jan1.AddDays(d));
					date.CellStyle = dateStyle;
					row.CreateCell(1).SetCellValue(1.5 + d);
					row.CreateCell(2).SetCellValue("x");
					row.CreateCell(3).SetCellValue("Tag " + d);
				}
				string file = Path.Combine(dir, "werte" + ext);
				using (FileStream fs = File.Create(file)) wb.Write(fs);

				IImport import = NewImport(NewDoc(), ExcelImportType, new XElement("XLImportConfigData", Sheet("Daten", "D", 1, "A")));
				import.DataSource = file;
				ImportResult result;
				var values = Query(import, Jan1.AddDays(1), Jan1.AddDays(31), out result);

				Assert.True(result.ResultCode == ResultCode.Success, Messages(result));
				Assert.Equal(4, result.RecordsImported);
				Assert.Equal(new DateTime(2020, 1, 2), result.FirstDayImported);
				Assert.Equal(2.5, values["P1@2"].NumValue);
				Assert.Equal(3.5, values["P1@3"].NumValue);
				Assert.Equal("Tag 2", values["T1@3"].OrgValue);
				Assert.True(values["T1@3"].IsNumValueNull());
			}
		}

		/// <summary>
		/// A CSV file (German numbers, ';') mapped by the definition's column mappings, one a formula
		/// over two cells; a line with a missing field and a line with a stray quote are reported
		/// (the first as information, the second as warning) and skipped, the import goes on.
		/// </summary>
		[Fact]
		public void TextImport_MapsCellFormulaAndSkipsMalformedLines()
		{
			string file = Path.Combine(dir, "werte.csv");
			File.WriteAllText(file, "Datum;Zufluss;Faktor\n01.01.2020;1,5;2\n02.01.2020;2,5\n# Kommentar\n03.01.2020;\"3,5\"x;1\n04.01.2020;4;0,5\n");
			XElement config = new XElement("XLImportConfigData", Sheet("werte.csv", "C", 0, "A"),
				Row("Settings", new { ConfigString = "DELIMITER=\";\";CULTURE=de-DE;ENCODING=utf-8" }));
			IImport import = NewImport(NewDoc(), TextImportType, config, "P1", "werte.csv$B", "P3", "werte.csv$B * werte.csv$C + 1");
			import.DataSource = file;
			ImportResult result;
			var values = Query(import, Jan1, Jan1.AddDays(30), out result);

			Assert.True(result.ResultCode == ResultCode.Warning, Messages(result));
			Assert.Equal(new[] { "P1@1", "P1@4", "P3@1", "P3@4" }, values.Keys.OrderBy(k => k));
			Assert.Equal(1.5, values["P1@1"].NumValue);
			Assert.Equal(4.0, values["P3@1"].NumValue);
			Assert.Equal(3.0, values["P3@4"].NumValue);
			Assert.Contains(result.Messages, m => m.Level == MessageLevel.Info && m.Text.StartsWith("Die Zeile 3, enthält nur 2 Spalten"));
			Assert.Contains(result.Messages, m => m.Level == MessageLevel.Warning && m.Text.StartsWith("Beim Parsen der Zeile 4, Spalte 2"));
		}

		/// <summary>
		/// A SQLite database over unixODBC, filled here: the database import (one row per value,
		/// mapped by the source's key, dates as text with a day offset) and the ODBC sheet import
		/// (one column per param, the key row from the column names). The program lists the database
		/// import among the installed import plug-ins.
		/// </summary>
		[Fact]
		public void DatabaseImports_ReadFromOdbcDatabase()
		{
			string conn = "Driver=SQLite3;Database=" + Path.Combine(dir, "werte.db");
			using (OdbcConnection cn = new OdbcConnection(conn))
			{
				cn.Open();
				foreach (string sql in new[] {
					"CREATE TABLE Werte (Datum TEXT, Kennzeichen TEXT, Wert REAL, Bemerkung TEXT)",
					"INSERT INTO Werte VALUES ('2019-12-31', 'Q_ZU', 5, NULL), ('2020-01-01', 'Q_ZU', 6, NULL), ('2020-01-01', 'BEM', NULL, 'trocken'), ('2020-01-01', 'ANDERS', 9, NULL), ('2020-02-01', 'Q_ZU', 7, NULL)",
					"CREATE TABLE Betrieb (Datum DATE, P1 REAL, Sonst REAL, P2 REAL)",
					"INSERT INTO Betrieb VALUES ('2020-01-01', 1, 0, 2), ('2020-01-02', 3, 0, 4), ('2020-02-01', 5, 0, 6)" })
				{
					using (OdbcCommand cmd = new OdbcCommand(sql, cn)) cmd.ExecuteNonQuery();
				}
			}

			Assert.Contains(modules.ListInstalledImportProcessors(), p => p.AssemblyName == "Melleren.DataExchange.Database.dll" && p.ClassName == "Melleren.DataExchange.Database.DatabaseImport");

			XElement dbConfig = new XElement("ImportConfigData", Row("Settings", new { TableName = "Werte", ParamKeyCol = "Kennzeichen", DateCol = "Datum", NumCol = "Wert", TextCol = "Bemerkung", DateFormat = "yyyy-MM-dd", DateOffset = 1, ConfigString = conn }));
			IImport db = NewImport(NewDoc(), DatabaseImportType, dbConfig, "P1", "Q_ZU", "T1", "BEM");
			ImportResult result;
			var values = Query(db, Jan1, Jan1.AddDays(30), out result);
			Assert.True(result.ResultCode == ResultCode.Success, Messages(result));
			Assert.Equal(new[] { "P1@1", "P1@2", "T1@2" }, values.Keys.OrderBy(k => k));
			Assert.Equal(5.0, values["P1@1"].NumValue);
			Assert.Equal(6.0, values["P1@2"].NumValue);
			Assert.Equal("trocken", values["T1@2"].OrgValue);

			XElement odbcConfig = new XElement("XLImportConfigData", Sheet("Betrieb", "D", 1, "C:Datum"), Row("Settings", new { ConfigString = conn }));
			IImport odbc = NewImport(NewDoc(), OdbcImportType, odbcConfig);
			values = Query(odbc, Jan1, Jan1.AddDays(30), out result);
			Assert.True(result.ResultCode == ResultCode.Success, Messages(result));
			Assert.Equal(new[] { "P1@1", "P1@2", "P2@1", "P2@2" }, values.Keys.OrderBy(k => k));
			Assert.Equal(3.0, values["P1@2"].NumValue);
			Assert.Equal(2.0, values["P2@1"].NumValue);
		}
	}

	/// <summary>
	/// The Excel export on a plant saved in a database file (SQL Server Compact stand-in) behind a
	/// logon, and the plug-ins' config dialogs.
	/// </summary>
	public class DataExchangeExportTests : IDisposable
	{
		private readonly string dir;
		private readonly ModuleManager modules = new ModuleManager();

		public DataExchangeExportTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-dx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.NewUserRow().Set(r => { r.UserGuid = Guid.NewGuid(); r.LoginName = "meier"; r.Name = "Meier"; r.Password = "geheim"; });
			d.User.AddUserRow(user);
			d.Group.AddGroupRow(d.Group.NewGroupRow().Set(r => { r.GroupId = Permissions.AdminGroupId; r.Name = "Administratoren"; }));
			d.GroupMember.AddGroupMemberRow(d.GroupMember.NewGroupMemberRow().Set(r => { r.UserGuid = user.UserGuid; r.GroupId = Permissions.AdminGroupId; }));
			d.Permission.AddPermissionRow(d.Permission.NewPermissionRow().Set(r => { r.GroupId = Permissions.AdminGroupId; r.Task = "adminPlantDocs"; r.Granted = true; }));
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
		}

		public void Dispose()
		{
			Permissions.Current = null;
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// A plant with the year 2020 selected and parameter Q_Zu recorded on 1 and 3 January, saved.
		/// </summary>
		private PlantDocument NewPlant()
		{
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Guid plant = Guid.NewGuid();
			PlantDocument doc = new PlantDocument();
			doc.SourcePath = path.Clone();
			doc.SourcePath.PlantGuid = plant;
			doc.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			doc.Layer.AddLayerRow(doc.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			doc.Plant.AddPlantRow(doc.Plant.NewPlantRow().Set(r => { r.PlantGuid = plant; r.SelectedPeriod = doc.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			doc.Component.AddComponentRow(doc.Component.NewComponentRow().Set(r => r.ComponentId = 0));
			doc.ParamGroup.AddParamGroupRow(doc.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			doc.Param.AddParamRow(doc.Param.NewParamRow().Set(r => { r.ParamKey = "Q_Zu"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			doc.Save(false);
			doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "Q_Zu"; r.RecDate = new DateTime(2020, 1, 1); r.NumValue = 1500; }));
			doc.RecValue.AddRecValueRow(doc.RecValue.NewRecValueRow().Set(r => { r.ParamKey = "Q_Zu"; r.RecDate = new DateTime(2020, 1, 3); r.NumValue = 1700; }));
			doc.SaveRecordedValues();
			return doc;
		}

		/// <summary>
		/// The standard operations log export as the program sets it up (ExportPool cast by its Gallero name,
		/// defaults set and saved into the definition): a second instance made from the definition
		/// writes the selected year into a copy of the shipped template, dates in B and values from
		/// row 11; a mapping without a column is reported, the others are written.
		/// </summary>
		[Fact]
		public void ExcelExport_WritesIntoCopyOfTemplate()
		{
			PlantDocument doc = NewPlant();
			PlantDocumentData.ExportDefinitionRow def = doc.ExportDefinition.NewExportDefinitionRow();
			def.Name = "Standard-Betriebsprotokoll";
			def.ExportDefType = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool";
			doc.ExportDefinition.AddExportDefinitionRow(def);

			IExport export = modules.CreateExportProcessor(def.ExportDefType);
			Assert.True(export.Init(doc, def));
			Gallero.ExportPool pool = export as Gallero.ExportPool;
			Assert.NotNull(pool);
			pool.m_Config.TemplatePath = Path.Combine(modules.ModuleDirectory, "Templates", "Standardbetriebsprotokoll_Quelle_alle.xls");
			pool.m_Config.DateColumn = "B";
			pool.m_Config.FirstDataRow = 11;
			pool.m_Config.UseCurrentPeriod = true;
			pool.m_Config.DefDataDest = Path.Combine(dir, "Standardbetriebsprotokoll.xls");
			pool.m_Config.ExportRef.AddExportRefRow("teDAB_Export$I", "Q_Zu");
			pool.m_Config.ExportRef.AddExportRefRow("teDAB_Export$J", "Q_Zu * 2");
			pool.m_Config.ExportRef.AddExportRefRow("teDAB_Export", "Q_Zu");
			Assert.True(pool.SaveConfig());

			export = modules.CreateExportProcessor(def.ExportDefType);
			export.Init(doc, def);
			Assert.Equal(new DateTime(2020, 12, 31), export.ExportPeriod.Last);
			ExportResult result = export.ExportRecValues();

			Assert.Equal(ResultCode.OkWithErrors, result.ResultCode);
			DataExchangeMessage warning = Assert.Single(result.Messages);
			Assert.Contains("teDAB_Export", warning.Text);
			Assert.Equal(366 * 3, result.RecordsExported);
			ISheet sheet;
			using (FileStream fs = File.OpenRead(pool.m_Config.DefDataDest)) sheet = new HSSFWorkbook(fs).GetSheet("teDAB_Export");
			Assert.Equal("Datum", sheet.GetRow(9).GetCell(1).StringCellValue);
			Assert.Equal(new DateTime(2020, 1, 1), DateTime.FromOADate(sheet.GetRow(10).GetCell(1).NumericCellValue));
			Assert.Equal(new DateTime(2020, 12, 31), DateTime.FromOADate(sheet.GetRow(375).GetCell(1).NumericCellValue));
			Assert.Equal(1500, sheet.GetRow(10).GetCell(8).NumericCellValue);
			Assert.Equal(3000, sheet.GetRow(10).GetCell(9).NumericCellValue);
			Assert.Equal(CellType.Blank, sheet.GetRow(11).GetCell(8).CellType);
			Assert.Equal(3400, sheet.GetRow(12).GetCell(9).NumericCellValue);
		}

		/// <summary>
		/// A template whose sheet sums the exported column: ten exports in a row each write the
		/// values and the formula's result (the formula evaluation failed now and then under Mono).
		/// </summary>
		[Fact]
		public void ExcelExport_EvaluatesTheTemplatesFormulas()
		{
			PlantDocument doc = NewPlant();
			string template = Path.Combine(dir, "Summe.xls");
			HSSFWorkbook wb = new HSSFWorkbook();
			wb.CreateSheet("Werte").CreateRow(0).CreateCell(2).SetCellFormula("SUM(C2:C400)");
			using (FileStream fs = File.Create(template)) wb.Write(fs);
			PlantDocumentData.ExportDefinitionRow def = doc.ExportDefinition.NewExportDefinitionRow();
			def.Name = "Summe";
			def.ExportDefType = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool";
			doc.ExportDefinition.AddExportDefinitionRow(def);
			IExport export = modules.CreateExportProcessor(def.ExportDefType);
			Assert.True(export.Init(doc, def));
			Gallero.ExportPool pool = (Gallero.ExportPool)export;
			pool.m_Config.TemplatePath = template;
			pool.m_Config.DateColumn = "B";
			pool.m_Config.FirstDataRow = 2;
			pool.m_Config.UseCurrentPeriod = true;
			pool.m_Config.DefDataDest = Path.Combine(dir, "Summe_2020.xls");
			pool.m_Config.ExportRef.AddExportRefRow("Werte$C", "Q_Zu");
			Assert.True(pool.SaveConfig());

			for (int i = 0; i < 10; i++)
			{
				export = modules.CreateExportProcessor(def.ExportDefType);
				export.Init(doc, def);
				ExportResult result = export.ExportRecValues();
				Assert.True(result.ResultCode == ResultCode.Ok, string.Join("\n", result.Messages.Select(m => m.Text)));
				ISheet sheet;
				using (FileStream fs = File.OpenRead(pool.m_Config.DefDataDest)) sheet = new HSSFWorkbook(fs).GetSheet("Werte");
				Assert.Equal(1700, sheet.GetRow(3).GetCell(2).NumericCellValue);
				Assert.Equal(3200, sheet.GetRow(0).GetCell(2).NumericCellValue);
			}
		}

		/// <summary>
		/// Each plug-in's config dialog opens on its definition (grids bound, resources found) and
		/// closes again.
		/// </summary>
		[Fact]
		public void ConfigDialogsOpen()
		{
			PlantDocument doc = NewPlant();
			List<string> titles = new List<string>();
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += delegate
			{
				Form dlg = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dlg == null) return;
				titles.Add(dlg.Text + ":" + dlg.Controls.Count);
				dlg.Close();
			};
			timer.Start();
			foreach (string type in new[] { "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.ExcelImport", "Melleren.DataExchange.Database.dll:Melleren.DataExchange.Database.DatabaseImport" })
			{
				PlantDocumentData.ImportDefinitionRow def = doc.ImportDefinition.NewImportDefinitionRow().Set(r => { r.ImportDefType = type; r.Name = type; });
				doc.ImportDefinition.AddImportDefinitionRow(def);
				IImport import = modules.CreateImportProcessor(type);
				import.Init(doc, def);
				import.ShowConfigDialog(doc, null);
				Assert.False(def.IsConfigNull());
			}
			PlantDocumentData.ExportDefinitionRow exportDef = doc.ExportDefinition.NewExportDefinitionRow().Set(r => { r.ExportDefType = "Melleren.DataExchange.Gallero.dll:Melleren.DataExchange.Gallero.ExportPool"; r.Name = "Export"; });
			doc.ExportDefinition.AddExportDefinitionRow(exportDef);
			IExport export = modules.CreateExportProcessor(exportDef.ExportDefType);
			export.Init(doc, exportDef);
			export.ShowConfigDialog(doc, null);
			timer.Stop();
			Assert.Equal(new[] { "Importkonfiguration", "Importkonfiguration", "Exportkonfiguration" }, titles.Select(t => t.Split(':')[0]));
		}
	}

	internal static class RowExtensions
	{
		public static T Set<T>(this T row, Action<T> set) where T : DataRow
		{
			set(row);
			return row;
		}
	}
}
