/*
 * Checks the typed DataSets PermissionData and PlantDocumentData in xUnit tests. They cover login
 * lookup by name and password, and XML round trips of the whole set and of one table. They also
 * check keys, relations and id counters after loading, and what a delete does to child rows.
 * Further tests cover culture-invariant storage of property values and the hand-written rules of
 * the param, diagram, UI, report and chart tables. Each test builds its rows with the generated
 * Add...Row and New...Row methods in a new, empty set.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using Melleren.Common;
using Xunit;

namespace Melleren.Common.Tests
{
    public class DataSetTests
    {
        [Fact]
        public void FindByLoginNameNeedsTheRightPassword()
        {
            PermissionData data = new PermissionData();
            data.User.AddUserRow(Guid.NewGuid(), "admin", "Administrator", "geheim");
            PermissionData.UserRow open = data.User.AddUserRow(Guid.NewGuid(), "gast", "Gast", null);

            // The login name matches without regard to case ("Admin" finds "admin"); the password
            // must match exactly ("Geheim" fails).
            Assert.NotNull(data.User.FindByLoginName("Admin", "geheim"));
            Assert.Null(data.User.FindByLoginName("admin", "Geheim"));
            // A user who has a password is not found with a null one, nor is an unknown login name
            // found.
            Assert.Null(data.User.FindByLoginName("admin", null));
            Assert.Null(data.User.FindByLoginName("nobody", "geheim"));
            // A user with a null password is found with either a null or an empty password.
            Assert.Same(open, data.User.FindByLoginName("gast", null));
            Assert.Same(open, data.User.FindByLoginName("gast", ""));
        }

        [Fact]
        public void XmlRoundTripKeepsTablesKeysAndRelations()
        {
            PlantDocumentData data = new PlantDocumentData();
            // Layer and period are added first because AddPlantRow takes them as parent rows.
            data.Layer.AddLayerRow("L1", "Ebene", null, 0, null);
            PlantDocumentData.PeriodRow period = data.Period.AddPeriodRow(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31), null);
            PlantDocumentData.PlantRow plant = data.Plant.AddPlantRow(Guid.NewGuid(), period, data.Layer.FindByLayerKey("L1"), null, null);
            data.ParamGroup.AddParamGroupRow("G", "Gruppe", true, null);
            // NewParamRow lets the test set only the key and the group; group "G" was added just
            // above.
            PlantDocumentData.ParamRow param = data.Param.NewParamRow();
            param.ParamKey = "Q";
            param.ParamGroupKey = "G";
            data.Param.AddParamRow(param);
            // Recorded values may name keys no Param row holds (relation without constraint).
            PlantDocumentData.RecValueRow value = data.RecValue.NewRecValueRow();
            value.ParamKey = "UNKNOWN";
            value.RecDate = new DateTime(2008, 2, 1);
            value.NumValue = 4.5;
            data.RecValue.AddRecValueRow(value);

            StringWriter xml = new StringWriter();
            data.WriteXml(xml);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml.ToString());
            // The root element carries the set's name, with one element per row of each table.
            Assert.Equal("PlantDocumentData", doc.DocumentElement.LocalName);
            Assert.Equal(1, doc.GetElementsByTagName("Param").Count);
            Assert.Equal(1, doc.GetElementsByTagName("RecValue").Count);

            PlantDocumentData read = new PlantDocumentData();
            read.ReadXml(new StringReader(xml.ToString()));
            // After reading into a fresh set, the plant's layer and the group's param rows are
            // reached again through the relations. Assert.Same checks that the relation gives the
            // very row found by key.
            Assert.Equal(plant.PlantGuid, read.Plant[0].PlantGuid);
            Assert.Equal("L1", read.Plant[0].LayerRow.LayerKey);
            Assert.Same(read.Param.FindByParamKey("Q"), read.ParamGroup.FindByParamGroupKey("G").GetParamRows()[0]);
            // The recorded value with the unknown key survives the reload and is found by its
            // two-part key of param key and date.
            Assert.NotNull(read.RecValue.FindByPrimaryKey("UNKNOWN", new DateTime(2008, 2, 1)));
            // Export files hold a single table (report and calc schema export).
            StringWriter tableXml = new StringWriter();
            data.Param.WriteXml(tableXml);
            PlantDocumentData tableRead = new PlantDocumentData();
            // Constraints are turned off before reading a lone table, because its rows name parent
            // keys, group "G", that the empty set doesn't hold.
            tableRead.EnforceConstraints = false;
            tableRead.Param.ReadXml(new StringReader(tableXml.ToString()));
            Assert.Equal("G", tableRead.Param.FindByParamKey("Q").ParamGroupKey);
            // Ids made after loading continue above the loaded ones.
            Assert.True(read.Period.AddPeriodRow(DateTime.Today, DateTime.Today, null).PeriodId > period.PeriodId);

            // A deleted period is no longer selected, the plant row stays.
            read.Period.FindByPeriodId(period.PeriodId).Delete();
            // Deleting the parent period leaves the plant row in place and clears its reference
            // instead of cascading.
            Assert.Equal(1, read.Plant.Count);
            Assert.True(read.Plant[0].IsSelectedPeriodNull());
            // ClearRecordedValues is expected to remove every RecValue row, here the one loaded
            // from XML.
            read.ClearRecordedValues();
            Assert.Equal(0, read.RecValue.Count);
        }

        [Fact]
        public void PropertyValuesAreStoredInvariantAndReadTyped()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE writes 1234.5 with a decimal comma, yet the stored text must be "1234.5", so a
            // value reads back the same in any culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                PlantDocumentData data = new PlantDocumentData();
                Guid plantGuid = Guid.NewGuid();
                data.Plant.AddPlantRow(plantGuid, null, null, null, null);
                PlantDocumentData.PropertyRow row = data.Property.NewPropertyRow();
                row.PropertyKey = "Flow";
                row.PropPlantGuid = plantGuid;
                row.Name = "Durchfluss";
                row.PropType = "System.Double";
                row.PropValue = PlantDocumentData.ToPropertyString(1234.5);
                data.Property.AddPropertyRow(row);

                Assert.Equal("1234.5", row.PropValue);
                // The property key matches without regard to case ("flow" finds "Flow").
                Assert.Same(row, data.Property.GetByPlantKey(plantGuid, "flow"));
                // No component 0 holds this property, so the lookup by component gives null.
                Assert.Null(data.Property.GetByComponentKey(0, "Flow"));
                // GetTypedValue converts the stored text by the type named in PropType, here to a
                // double.
                Assert.Equal(1234.5, (double)row.GetTypedValue());

                row.PropType = "System.Int32";
                // The text stored for 7.000m is expected to read as Int32 7 and, after PropType
                // changes, as Single 7.0.
                row.PropValue = PlantDocumentData.ToPropertyString(7.000m);
                Assert.Equal(7, (int)row.GetTypedValue());
                row.PropType = "System.Single";
                Assert.Equal(7.0, (double)row.GetTypedValue());
                row.PropType = "System.Drawing.Color";
                // A Color is stored as its ARGB integer in text and read back as a Color with the
                // same ARGB value.
                row.PropValue = Color.Red.ToArgb().ToString();
                Assert.Equal(Color.Red.ToArgb(), ((Color)row.GetTypedValue()).ToArgb());
                row.SetPropValueNull();
                // A null PropValue gives a null typed value.
                Assert.Null(row.GetTypedValue());
                Assert.Equal(data.Property.PropValueColumn.MaxLength, row.GetMaxStringLength());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void HandWrittenTableRules()
        {
            // The schema version this set requires is 1.4.1.
            Assert.Equal(new DbVersionInfo(1, 4, 1), PlantDocumentData.RequiredDbVersion);

            PlantDocumentData data = new PlantDocumentData();
            data.ParamGroup.AddParamGroupRow("G", "Gruppe", true, null);
            // The keys come out of order and include ones that don't fit the pattern class,
            // underscore, number: "Q" alone, "Q_a" and "QX_1".
            foreach (string key in new[] { "Q_10", "Q", "Q_2", "Q_a", "QX_1", "Q_1" })
            {
                PlantDocumentData.ParamRow row = data.Param.NewParamRow();
                row.ParamKey = key;
                row.ParamGroupKey = "G";
                data.Param.AddParamRow(row);
            }
            // Only keys of the form Q_<number> come back, ordered by number, so Q_10 follows Q_2;
            // as text it would come first.
            Assert.Equal(new[] { "Q_1", "Q_2", "Q_10" }, data.Param.QueryParamsOfClass("Q"));
            // ParamIndex gives the number after the underscore, and -1 when that part is not a
            // number.
            Assert.Equal(10, PlantDocumentData.ParamDataTable.ParamIndex("Q_10"));
            Assert.Equal(-1, PlantDocumentData.ParamDataTable.ParamIndex("Q_a"));

            PlantDocumentData.ParamRow q = data.Param.FindByParamKey("Q");
            // A param without an expression is not calculated, and its type defaults to double.
            Assert.False(q.IsCalculatedValue());
            Assert.Equal(typeof(double), q.GetParamType());
            // The type name is matched without regard to case, and setting an expression makes the
            // param calculated.
            q.ParamType = "system.string";
            q.Expression = "SumDay(Q_1,Q_2)";
            Assert.True(q.IsCalculatedValue());
            Assert.Equal(typeof(string), q.GetParamType());
            // Duplicate appends "_Kopie" to the key. Once that key is taken, it appends a running
            // number as well.
            PlantDocumentData.ParamRow copy = data.Param.Duplicate(q);
            data.Param.AddParamRow(copy);
            Assert.Equal("Q_Kopie", copy.ParamKey);
            // The first copy was added to the table, so the next duplicate takes the next free
            // name.
            Assert.Equal("Q_Kopie2", data.Param.Duplicate(q).ParamKey);

            // The diagram type is stored as the enum member's name, and FindPlantBalanceRow is
            // expected to return this row.
            PlantDocumentData.DiagramRow diagram = data.Diagram.AddDiagramRow(DiagramType.PlantBalance.ToString(), "Bilanz", null, Guid.NewGuid(), null, null);
            Assert.Same(diagram, data.Diagram.FindPlantBalanceRow());
            // With no schema diagram, the row lookup gives null and the Guid lookup gives
            // Guid.Empty.
            Assert.Null(data.Diagram.FindPlantShemaRow());
            Assert.Equal(Guid.Empty, data.Diagram.FindPlantShemaGuid());

            data.UiParamGroup.AddUiParamGroupRow("HAND", 1, "Manuelle Eingaben", true, null, null);
            data.UiParam.AddUiParamRow(q, data.UiParamGroup.FindByUiParamGroupKey("HAND"), 1, true, null, null);
            Assert.NotNull(data.UiParam.FindByKeys("Q", "HAND"));
            Assert.Null(data.UiParam.FindByKeys("Q_1", "HAND"));
            // Deleting the UI group removes its UI param rows with it.
            data.UiParamGroup.FindByUiParamGroupKey("HAND").Delete();
            Assert.Equal(0, data.UiParam.Count);

            PlantDocumentData.ReportRow report = data.Report.AddReportRow("R", "Bericht", false, "ReportCategory.Common", "X", "N", null, null, null, null, DateTime.Now, null);
            // The report as added counts as disabled; once TemplateSource is "F", it does not.
            Assert.True(report.IsReportDisabled());
            report.TemplateSource = "F";
            Assert.False(report.IsReportDisabled());

            PlantDocumentData.ChartRow chart = data.Chart.NewChartRow();
            chart.ChartKey = "USER0001";
            chart.Name = "Diagramm";
            chart.Category1 = "Eigene Diagramme";
            // With Category1 set, the chart counts as a user chart and not a system one. Clearing
            // Category1 makes it a system chart.
            Assert.True(chart.IsUserChart());
            Assert.False(chart.IsSystemChart());
            chart.SetCategory1Null();
            Assert.True(chart.IsSystemChart());
        }
    }
}
