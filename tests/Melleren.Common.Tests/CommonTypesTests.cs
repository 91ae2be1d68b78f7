/*
 * Checks small shared types in xUnit tests. They cover version parsing and equality, limiting and
 * splitting strings, and a date expression for DataTable.Select that doesn't depend on culture.
 * They also cover enum aliases whose names are stored, and the save/load round trips of chart
 * binding XML and an import settings file. The two tests that touch global state, the thread
 * culture and a temp file, restore the culture or delete the file in a finally block.
 */
using System;
using System.Data;
using System.IO;
using Melleren.Common;
using Melleren.Common.Data;
using Xunit;

namespace Melleren.Common.Tests
{
    public class CommonTypesTests
    {
        [Fact]
        public void DbVersionInfo_ParsesDbTextAndComparesByValue()
        {
            // DbUtil builds "3..14" when a SysVars value is empty; PlantSystem.ConvertDb compares with ==.
            DbVersionInfo fromDb = new DbVersionInfo("3..14");
            // An empty middle part reads as 0, so the text and the three numbers give equal
            // versions.
            Assert.Equal("3.0.14", fromDb.Version);
            Assert.True(fromDb == new DbVersionInfo(3, 0, 14));
            // Versions compare on all three parts; these two differ only in the last.
            Assert.True(new DbVersionInfo("1.4.1") != new DbVersionInfo(1, 4, 0));
            // The test expects == to accept null on either side: a version against null is false,
            // and null against null is true.
            Assert.False(fromDb == null);
            Assert.True((DbVersionInfo)null == null);
        }

        [Fact]
        public void StringUtil_LimitLength_KeepsSuffixWithinLimit()
        {
            // A string already within the limit comes back unchanged, without the suffix.
            Assert.Equal("Klär", StringUtil.LimitLength("Klär", 4, "~~~"));
            // The suffix counts toward the limit: 8 characters leave 5 for the text, so "Klära"
            // plus "~~~".
            Assert.Equal("Klära~~~", StringUtil.LimitLength("Kläranlage Nord", 8, "~~~"));
            // When the limit is shorter than the suffix, the text is only cut to the limit (2
            // gives "Kl"). LimitLength also works as an extension method.
            Assert.Equal("Kl", "Kläranlage".LimitLength(2, "~~~"));
            Assert.Null(StringUtil.LimitLength(null, 5, "~~~"));
        }

        [Fact]
        public void StringUtil_AdoDateExpression_SelectsRowsWhateverTheCulture()
        {
            DataTable table = new DataTable();
            table.Columns.Add("RecDate", typeof(DateTime));
            table.Rows.Add(new DateTime(2008, 5, 31));
            table.Rows.Add(new DateTime(2008, 6, 1, 12, 0, 0));
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // The culture is switched to de-DE, whose date format differs from the invariant
                // one, to check that the expression doesn't depend on it. Only the 31 May row lies
                // before 1 June 00:00; the row at noon on 1 June must not match.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.Single(table.Select("RecDate < " + StringUtil.AdoDateExpression(new DateTime(2008, 6, 1))));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StringUtil_SplitArguments_SplitsOnlyOutsideParentheses()
        {
            // The comma inside the parentheses doesn't split, and the space after the outer comma
            // stays in the second part.
            Assert.Equal(new[] { "A", " (0,00)" }, StringUtil.SplitArguments("A, (0,00)"));
            // An empty string gives no parts, not one empty part.
            Assert.Empty(StringUtil.SplitArguments(""));
            // "-1.5e3" is expected to count as numeric when the second argument is true, and "-1"
            // not to count as an unsigned int.
            Assert.True(StringUtil.IsNumeric("-1.5e3", true));
            Assert.False(StringUtil.IsUnsignedInt("-1"));
        }

        [Fact]
        public void Enums_AliasesShareValuesAndStoredNamesComeOut()
        {
            // The names are stored (Diagram.DiagramType, chart bindings), so ToString must give them.
            Assert.Equal("PlantSchema", DiagramType.Schema.ToString());
            Assert.Equal("PlantBalance", DiagramType.BalanceView.ToString());
            Assert.Equal("EnergyBalance", DiagramType.EnergyFlow.ToString());
            // The misspelled name still parses, to the same value as Schema.
            Assert.Equal(DiagramType.Schema, (DiagramType)Enum.Parse(typeof(DiagramType), "PlantShema"));
            Assert.Equal("Day", ValueBase.Avg.ToString());
            Assert.Equal("Month", ValueBase.Month.ToString());
            Assert.Equal("Year", ValueBase.Year.ToString());
            // SqlCeSingleFile is an alias with the same value as SqlServerCe.
            Assert.Equal(DataSourceType.SqlServerCe, DataSourceType.SqlCeSingleFile);
            Assert.Equal("SqlServer", DataSourceType.SqlServerDb.ToString());
            // Extensions match without regard to case, and an unknown extension gives Unknown.
            Assert.Equal(DocumentType.Plant, AlyFiles.GetDocumentType(".SDF"));
            Assert.Equal(DocumentType.Unknown, AlyFiles.GetDocumentType(".foo"));
        }

        [Fact]
        public void ChartBindingData_XmlRoundTrip()
        {
            // Period is left unset, so the read-back checks its default value, "SelectedPeriod".
            ChartBindingData data = new ChartBindingData { ValueBase = "Month" };
            data.Series.Add(new ChartBindingData.SeriesItem(2, "Param.Q", "Date") { SkipNullValues = true });
            data.Axes.Stripes.Add(new ChartBindingData.AxisStripe(1, 0, "0", "10"));

            ChartBindingData back = ChartBindingData.Create(data.SaveAsXmlString());

            Assert.Equal("Month", back.ValueBase);
            Assert.Equal("SelectedPeriod", back.Period);
            Assert.Equal("Param.Q", back.Series[0].ExpYValue);
            Assert.True(back.Series[0].SkipNullValues);
            Assert.Equal("10", back.Axes.Stripes[0].ExpTo);
        }

        [Fact]
        public void DraleRioData_FileRoundTrip()
        {
            // GetTempFileName creates an empty file, which Save then writes over; the finally
            // block deletes it.
            string file = Path.GetTempFileName();
            try
            {
                Guid plant = Guid.NewGuid();
                DraleRioData data = new DraleRioData();
                data.AutoImportItems = new[] { new DraleRioData.AutoImportItem { PlantGuid = plant, ImportDefId = 4, LastDayImported = new DateTime(2009, 3, 1) } };
                data.Save(file);

                DraleRioData.AutoImportItem item = DraleRioData.Load(file).AutoImportItems[0];
                Assert.Equal(plant, item.PlantGuid);
                Assert.Equal(4, item.ImportDefId);
                Assert.Equal(new DateTime(2009, 3, 1), item.LastDayImported);
                // LastRun was never set and is expected back as DateTime.MinValue.
                Assert.Equal(DateTime.MinValue, item.LastRun);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SymbolLibrary_SymbolWithoutImage_ShowsEmbeddedPlaceholder()
        {
            // A symbol with no image of its own is expected to give a placeholder 64 pixels wide.
            Assert.Equal(64, new SymbolLibrary.Symbol().Image64x64.Width);
        }
    }
}
