/*
 * Tests the SQL Server Compact data access layer against a new database file for each test
 * instance. The constructor creates the schema through one layer and then takes the layer that
 * every test uses. Dispose deletes the file. NewDocument builds a plant document tied to the
 * instance's plant Guid, and Load reads that plant back into an empty document, so each test
 * saves, reloads and compares. Values builds recorded-value tables to save or import, and Set
 * fills a row inline inside its Add call.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Melleren.Common;
using Melleren.DataAccess;
using Xunit;

namespace Melleren.DataAccess.Tests
{
	/// <summary>
	/// SqlCeDataAccess on a database file each test creates (SQL Server Compact stand-in).
	/// </summary>
	public class SqlCeDataAccessTests : IDisposable
	{
		/// <summary>
		/// Unique per instance through the Guid, so tests never share a database.
		/// </summary>
		private readonly string file;
		private readonly DataSourcePath path;
		private readonly DataAccessBase da;
		/// <summary>
		/// xUnit makes one instance per test, so each test has its own plant. NewDocument, Load and
		/// every recorded-value call use this Guid.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();

		public SqlCeDataAccessTests()
		{
			file = Path.Combine(Path.GetTempPath(), "melleren-" + Guid.NewGuid().ToString("N") + ".sdf");
			// DatabaseOfAnotherVersionIsRejected checks that the meta info of this path reports a
			// size limit.
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + file + ";Max Database Size=4091");
			// The schema is created through a layer fetched with false. The call on the next line
			// is the one that throws on a database of another version, as the last test shows, so
			// the schema must exist before it runs.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			da = DataAccessBase.GetDataAccessLayer(path);
		}

		public void Dispose()
		{
			File.Delete(file);
		}

		private PlantDocumentData NewDocument()
		{
			PlantDocumentData d = new PlantDocumentData();
			// Period 1 spans all of 2020. The plant selects it, and LoadRecordedValues(doc, 1)
			// loads by this id.
			d.Period.AddPeriodRow(d.Period.NewPeriodRow().Set(r => { r.PeriodId = 1; r.FirstDay = new DateTime(2020, 1, 1); r.LastDay = new DateTime(2020, 12, 31); }));
			d.Layer.AddLayerRow(d.Layer.NewLayerRow().Set(r => { r.LayerKey = "L1"; r.Name = "Ebene"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(d.Plant.NewPlantRow().Set(r => { r.PlantGuid = plant; r.SelectedPeriod = 1; r.SelectedLayer = "L1"; r.Settings = new byte[] { 1, 2, 3 }; }));
			d.Component.AddComponentRow(d.Component.NewComponentRow().Set(r => r.ComponentId = 7));
			// This property hangs on the plant through PropPlantGuid. Its value is the name
			// GetPlantList returns for the plant.
			d.Property.AddPropertyRow(d.Property.NewPropertyRow().Set(r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.Property.AddPropertyRow(d.Property.NewPropertyRow().Set(r => { r.PropertyId = 2; r.PropertyKey = "Power"; r.ComponentId = 7; r.Pos = 1; r.Name = "Leistung"; r.PropValue = "12.5"; r.PropType = "System.Double"; }));
			d.Shape.AddShapeRow(d.Shape.NewShapeRow().Set(r => { r.ShapeGuid = Guid.NewGuid(); r.ComponentId = 7; r.ShapeType = "Pump"; }));
			d.Flow.AddFlowRow(d.Flow.NewFlowRow().Set(r => { r.FlowGuid = Guid.NewGuid(); r.ComponentId = 7; r.FlowType = "Water"; }));
			d.Diagram.AddDiagramRow(d.Diagram.NewDiagramRow().Set(r => { r.DiagramId = 1; r.DiagramType = "PlantSchema"; r.Name = "Schema"; r.DocumentGuid = Guid.NewGuid(); r.Document = new byte[] { 9, 8, 7 }; }));
			d.Figure.AddFigureRow(d.Figure.NewFigureRow().Set(r => { r.FigureKey = "F1"; r.ComponentId = 7; r.LayerKey = "L1"; r.Name = "Kennzahl"; r.FigureType = 1; r.SourceCode = "return P1 * 2;"; }));
			d.FigureValue.AddFigureValueRow(d.FigureValue.NewFigureValueRow().Set(r => { r.FigureKey = "F1"; r.PeriodId = 1; r.CalcValue = 4.5; }));
			d.ParamGroup.AddParamGroupRow(d.ParamGroup.NewParamGroupRow().Set(r => { r.ParamGroupKey = "G1"; r.Name = "Gruppe"; r.IsActive = true; }));
			// Set runs its lambda at once, so each row reads the key of its own iteration.
			foreach (string key in new[] { "P1", "P2" })
				d.Param.AddParamRow(d.Param.NewParamRow().Set(r => { r.ParamKey = key; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = key; r.ParamType = "System.Double"; }));
			d.UiParamGroup.AddUiParamGroupRow(d.UiParamGroup.NewUiParamGroupRow().Set(r => { r.UiParamGroupKey = "U1"; r.Position = 1; r.Name = "Eingabe"; r.IsActive = true; }));
			d.UiParam.AddUiParamRow(d.UiParam.NewUiParamRow().Set(r => { r.UiParamId = 1; r.ParamKey = "P1"; r.UiParamGroupKey = "U1"; r.Position = 1; r.IsActive = true; }));
			d.Chart.AddChartRow(d.Chart.NewChartRow().Set(r => { r.ChartId = 1; r.ChartKey = "C1"; r.Name = "Verlauf"; r.Bindings = "P1"; }));
			// The template bytes are stored on save but left out of LoadPlantSchema.
			// LoadReportTemplateData fetches them.
			d.Report.AddReportRow(d.Report.NewReportRow().Set(r => { r.ReportKey = "R1"; r.Name = "Bericht"; r.Category = "A"; r.ReportClass = "X"; r.TemplateSource = "D"; r.TemplateData = new byte[] { 5, 5 }; }));
			return d;
		}

		private PlantDocumentData Load()
		{
			PlantDocumentData d = new PlantDocumentData();
			// A fresh document each time, so no rows from earlier loads carry over.
			da.LoadPlantSchema(d, plant);
			return d;
		}

		[Fact]
		public void PlantDocumentIsSavedLoadedChangedListedAndDeleted()
		{
			PlantDocumentData saved = NewDocument();
			da.SavePlantSchema(saved);
			// The save accepts the rows, so they are no longer Added.
			Assert.Equal(DataRowState.Unchanged, saved.Flow[0].RowState);

			PlantDocumentData d = Load();
			Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { d.Flow.Count, d.Shape.Count, d.Diagram.Count, d.FigureValue.Count });
			Assert.Equal(plant, d.Plant[0].PlantGuid);
			Assert.Equal(new byte[] { 1, 2, 3 }, d.Plant[0].Settings);
			Assert.Equal(saved.Flow[0].FlowGuid, d.Flow[0].FlowGuid);
			Assert.Equal(saved.Shape[0].ShapeGuid, d.Shape[0].ShapeGuid);
			Assert.Equal(new byte[] { 9, 8, 7 }, d.Diagram[0].Document);
			Assert.Equal(new DateTime(2020, 12, 31), d.Period.FindByPeriodId(1).LastDay);
			Assert.Equal(4.5, d.FigureValue[0].CalcValue);
			Assert.Equal(2, d.Param.Count);
			// Property is 2 because both the plant's property and component 7's property load.
			Assert.Equal(new[] { 1, 1, 1, 2, 1, 1 }, new[] { d.UiParam.Count, d.UiParamGroup.Count, d.Chart.Count, d.Property.Count, d.Component.Count, d.Figure.Count });
			// The report template is not part of the document load; it is fetched on its own.
			Assert.True(d.Report[0].IsTemplateDataNull());
			da.LoadReportTemplateData(d);
			Assert.Equal(new byte[] { 5, 5 }, d.Report[0].TemplateData);
			// Loading the template leaves the row Unchanged, so the next save does not treat it as
			// an edit.
			Assert.Equal(DataRowState.Unchanged, d.Report[0].RowState);

			// Changed, deleted and added rows are written on the next save.
			d.Param.FindByParamKey("P2").Name = "Zulauf";
			d.UiParam[0].Delete();
			d.Chart.AddChartRow(d.Chart.NewChartRow().Set(r => { r.ChartId = 2; r.ChartKey = "C2"; r.Name = "Zweiter"; }));
			da.SavePlantSchema(d);
			d = Load();
			Assert.Equal("Zulauf", d.Param.FindByParamKey("P2").Name);
			Assert.Empty(d.UiParam.Rows);
			Assert.Equal(2, d.Chart.Count);

			PlantListDictionary list = da.GetPlantList();
			Assert.Equal("Kläranlage Nord", list[plant].Name);

			// A value is stored first, so the last assertion shows that DeletePlant removes
			// recorded values too.
			da.SaveRecordedValues(plant, Values(("P1", new DateTime(2020, 1, 1), 1.0)));
			da.DeletePlant(plant);
			Assert.Empty(da.GetPlantList());
			Assert.Empty(Load().Plant.Rows);
			Assert.Empty(da.LoadRecordedValues(plant, DateTime.MinValue, DateTime.MaxValue, ValueBase.Raw).Rows);
		}

		/// <summary>
		/// Builds one Added row per tuple. OrgValue is the number as invariant text, for example
		/// 12.5 gives "12.5".
		/// </summary>
		private static PlantDocumentData.RecValueDataTable Values(params (string key, DateTime date, double value)[] values)
		{
			PlantDocumentData.RecValueDataTable t = new PlantDocumentData.RecValueDataTable();
			foreach (var v in values)
				t.AddRecValueRow(t.NewRecValueRow().Set(r => { r.ParamKey = v.key; r.RecDate = v.date; r.NumValue = v.value; r.OrgValue = v.value.ToString(System.Globalization.CultureInfo.InvariantCulture); }));
			return t;
		}

		[Fact]
		public void RecordedValuesLoadByPeriodAndValueBaseDeleteAndRespectTheLockedDate()
		{
			da.SavePlantSchema(NewDocument());
			// Six values: P1 on 1 Jan (2), 2 Jan 06:00 (4), 2 Jan 18:00 (8) and 1 Feb (10); P2 on
			// 1 Jan (100); P1 on 1 Jan 2021 (50).
			da.SaveRecordedValues(plant, Values(
				("P1", new DateTime(2020, 1, 1), 2), ("P1", new DateTime(2020, 1, 2, 6, 0, 0), 4), ("P1", new DateTime(2020, 1, 2, 18, 0, 0), 8),
				("P1", new DateTime(2020, 2, 1), 10), ("P2", new DateTime(2020, 1, 1), 100), ("P1", new DateTime(2021, 1, 1), 50)));

			// A period gives every value of its days, the last day included whatever the time.
			PlantDocumentData doc = Load();
			// 1 to 2 Jan gives the three P1 values, including 18:00 on the last day, plus P2, so
			// 4.
			da.LoadRecordedValues(doc, new DateTime(2020, 1, 1), new DateTime(2020, 1, 2));
			Assert.Equal(4, doc.RecValue.Count);
			da.LoadRecordedValues(doc, 1);
			// Period 1 adds only P1 on 1 Feb, because 2021 lies outside it. The count is 5 and not
			// 4 + 5, so rows loaded earlier are not duplicated.
			Assert.Equal(5, doc.RecValue.Count);

			var day = da.LoadRecordedValuesByParamKey(plant, new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), ValueBase.Day, "P1");
			// Day values average within a day: 2, (4 + 8) / 2 = 6, and 10.
			Assert.Equal(new[] { 2d, 6d, 10d }, day.Rows.Cast<PlantDocumentData.RecValueRow>().Select(r => r.NumValue));
			Assert.Equal(new DateTime(2020, 1, 2), day[1].RecDate);
			var month = da.LoadRecordedValues(plant, new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), ValueBase.Month);
			// The month value averages the raw values, (2 + 4 + 8) / 3 = 14/3, not the day values,
			// which would give 4. It is compared to 10 digits.
			Assert.Equal(14d / 3, month.FindByPrimaryKey("P1", new DateTime(2020, 1, 1)).NumValue, 10);
			Assert.Equal(100d, month.FindByPrimaryKey("P2", new DateTime(2020, 1, 1)).NumValue);
			// P1 January, P1 February and P2 January; the 2021 value is outside the range.
			Assert.Equal(3, month.Count);

			// A single stored day value comes back as stored and can be changed through the table.
			var one = da.LoadRecordedValuesByParamKey(plant, new DateTime(2020, 2, 1), new DateTime(2020, 2, 1), ValueBase.Unchecked, "P1");
			// Changing a loaded, Unchanged row marks it Modified, so the save writes it.
			one[0].NumValue = 11;
			da.SaveRecordedValues(plant, one);
			Assert.Equal(11d, da.LoadRecordedValuesByParamKey(plant, new DateTime(2020, 2, 1), new DateTime(2020, 2, 1), ValueBase.Raw, "P1")[0].NumValue);

			// Locked up to 2 Jan: changes and deletes in the locked days are skipped.
			da.SetRecValuesLockedDate(plant, new DateTime(2020, 1, 2));
			Assert.Equal(new DateTime(2020, 1, 2), da.GetRecValuesLockedDate(plant));
			// The 2 Jan 12:00 value is a new key but falls on a locked day, so it is not written.
			// The P2 value on 1 Mar lies after the lock and is saved.
			var locked = Values(("P1", new DateTime(2020, 1, 2, 12, 0, 0), 99), ("P2", new DateTime(2020, 3, 1), 7));
			da.SaveRecordedValues(plant, locked);
			Assert.Equal(DataAccessBase.RowErrorSkipedLockedRecord, locked[0].RowError);
			// Only P1 on 1 Feb is removed. The values of 1 and 2 Jan are locked and stay.
			da.DeleteRecValues(plant, new DateTime(2020, 1, 1), new DateTime(2020, 2, 28));
			var left = da.LoadRecordedValues(plant, DateTime.MinValue, DateTime.MaxValue, ValueBase.Raw);
			// 6 = six stored values + P2 on 1 Mar − P1 on 1 Feb.
			Assert.Equal(6, left.Count);
			Assert.Null(left.FindByPrimaryKey("P1", new DateTime(2020, 2, 1)));
			Assert.NotNull(left.FindByPrimaryKey("P2", new DateTime(2020, 3, 1)));

			// An import replaces the values of its keys and skips the locked ones.
			var import = Values(("P2", new DateTime(2020, 3, 1), 70), ("P2", new DateTime(2020, 1, 1), 1));
			// P2 on 1 Mar is unlocked and is replaced by 70. P2 on 1 Jan is locked and keeps 100.
			da.ImportRecValues(import, plant);
			Assert.Equal(DataAccessBase.RowErrorSkipedLockedRecord, import.FindByPrimaryKey("P2", new DateTime(2020, 1, 1)).RowError);
			// Both rows end Unchanged, the skipped one included, while it keeps its row error.
			Assert.Equal(2, import.Select(null, null, DataViewRowState.Unchanged).Length);
			left = da.LoadRecordedValues(plant, DateTime.MinValue, DateTime.MaxValue, ValueBase.Raw);
			Assert.Equal(70d, left.FindByPrimaryKey("P2", new DateTime(2020, 3, 1)).NumValue);
			Assert.Equal(100d, left.FindByPrimaryKey("P2", new DateTime(2020, 1, 1)).NumValue);

			// MinValue clears the lock, so the delete on the next line reaches 1 Jan.
			da.SetRecValuesLockedDate(plant, DateTime.MinValue);
			da.DeleteRecValues(plant, new DateTime(2020, 1, 1), new DateTime(2020, 1, 1));
			// Deleting 1 Jan removes P1 (2) and P2 (100): 6 − 2 = 4.
			Assert.Equal(4, da.LoadRecordedValues(plant, DateTime.MinValue, DateTime.MaxValue, ValueBase.Raw).Count);
		}

		[Fact]
		public void OperationStateParamsAreFilledUpToToday()
		{
			PlantDocumentData d = NewDocument();
			d.Param.FindByParamKey("P1").IsOpState = true;
			da.SavePlantSchema(d);
			// One value three days ago. The update fills every day up to today with it: 4 days,
			// each 1234.5.
			DateTime start = DateTime.Today.AddDays(-3);
			da.SaveRecordedValues(plant, Values(("P1", start, 1234.5)));
			da.UpdateOperationStateParams(plant);
			// The second run must still leave 4 rows.
			da.UpdateOperationStateParams(plant);
			var values = da.LoadRecordedValuesByParamKey(plant, start, DateTime.Today, ValueBase.Raw, "P1");
			Assert.Equal(4, values.Count);
			Assert.All(values.Rows.Cast<PlantDocumentData.RecValueRow>(), r => Assert.Equal(1234.5, r.NumValue));
		}

		[Fact]
		public void AReportChangedWithoutLoadingItsTemplateKeepsTheStoredTemplate()
		{
			da.SavePlantSchema(NewDocument());
			PlantDocumentData d = Load();
			// The template was not loaded, so the row holds null there. The save keeps the stored
			// template instead of clearing it.
			d.Report[0].Name = "Monatsbericht";
			da.SavePlantSchema(d);
			d = Load();
			da.LoadReportTemplateData(d);
			Assert.Equal("Monatsbericht", d.Report[0].Name);
			Assert.Equal(new byte[] { 5, 5 }, d.Report[0].TemplateData);

			// A template removed from the loaded row is still removed from the database.
			d.Report[0].SetTemplateDataNull();
			da.SavePlantSchema(d);
			d = Load();
			da.LoadReportTemplateData(d);
			Assert.True(d.Report[0].IsTemplateDataNull());
		}

		[Fact]
		public void ProtocolsAreNumberedPerPlantAndSaved()
		{
			PlantDocumentData d = NewDocument();
			da.SavePlantSchema(d);
			da.AddProtocol(plant, "PROTOCOL_USERDEF", new DateTime(2020, 5, 1, 10, 0, 0), DateTime.MinValue, DateTime.MinValue, 0, "Erster", "admin");
			da.AddProtocol(plant, "PROTOCOL_RECCALC", new DateTime(2020, 5, 2), new DateTime(2020, 1, 1), new DateTime(2020, 1, 31), 31, "Zweiter", "admin");
			// Belongs to another plant, so LoadProtocols(d) leaves it out. This plant's ids run 1
			// and 2 on their own.
			da.AddProtocol(Guid.NewGuid(), "PROTOCOL_USERDEF", DateTime.Now, DateTime.MinValue, DateTime.MinValue, 0, "Andere Anlage", "admin");
			da.LoadProtocols(d);
			Assert.Equal(new[] { 1, 2 }, d.Protocol.Rows.Cast<PlantDocumentData.ProtocolRow>().Select(r => r.ProtocolId).OrderBy(i => i));
			Assert.Equal(31, d.Protocol.FindByProtocolId(2).RecordCount);

			d.Protocol.FindByProtocolId(1).Delete();
			d.Protocol.FindByProtocolId(2).ProtocolText = "Geändert";
			// Writes both the delete and the text change.
			da.SaveProtocols(d);
			// Cleared first, so the count shows only what the database holds.
			d.Protocol.Clear();
			da.LoadProtocols(d);
			Assert.Equal(1, d.Protocol.Count);
			Assert.Equal("Geändert", d.Protocol[0].ProtocolText);
		}

		[Fact]
		public void DatabaseOfAnotherVersionIsRejected()
		{
			// A new schema carries the version the document requires.
			Assert.Equal(PlantDocumentData.RequiredDbVersion.ToString(), DataAccessBase.GetDbVersion(path).ToString());
			// GO splits the script into two batches. The output reports the affected row count.
			string output = da.RunDatabaseScript("UPDATE SysVars SET SValue = '3' WHERE Name = 'DBVerMinor'\nGO\nSELECT 1");
			Assert.Contains("1 Datensätze", output);
			// After the minor version changes, the checked layer refuses the database.
			Assert.Throws<ApplicationException>(() => DataAccessBase.GetDataAccessLayer(path));
			Assert.Equal("1.3.1", DataAccessBase.GetDbVersion(path).ToString());
			Assert.True(DataAccessBase.GetDbMetaInfo(path).HasSizeLimit);
		}
	}

	internal static class RowExtensions
	{
		/// <summary>
		/// Runs the action on the row and returns the same row, so a row can be filled inside its
		/// Add call.
		/// </summary>
		internal static T Set<T>(this T row, Action<T> set) where T : DataRow
		{
			set(row);
			return row;
		}
	}
}
