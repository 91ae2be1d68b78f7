/*
 * Checks helpers of the framework: period codes for date ranges, clamping of dates to the SQL
 * Server datetime range, DataSet XML encrypted for a user and serial number, trace output filtered
 * by level, token replacement in strings, and building file names. The tests share no state. Only
 * the trace test changes process-wide settings, the listener collection and the default level, and
 * it restores both in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using Melleren.Framework;
using Xunit;

namespace Melleren.Framework.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void GetPeriodCode_NamesWholeYearsMonthsAndRanges()
        {
            // A range covering a calendar year exactly is named by its year alone.
            Assert.Equal("2008", FWUtil.GetPeriodCode(new DateTime(2008, 1, 1), new DateTime(2008, 12, 31)));
            // A full month is named year-month; this one is February of a leap year, so the 29th
            // is its last day.
            Assert.Equal("2008-02", FWUtil.GetPeriodCode(new DateTime(2008, 2, 1), new DateTime(2008, 2, 29)));
            // One day short of the full month gives the explicit form of both days joined by " -
            // ".
            Assert.Equal("2008-02-01 - 2008-02-28", FWUtil.GetPeriodCode(new DateTime(2008, 2, 1), new DateTime(2008, 2, 28)));
            // A range of more than one year also falls back to the explicit from-to form.
            Assert.Equal("2007-01-01 - 2008-12-31", FWUtil.GetPeriodCode(new DateTime(2007, 1, 1), new DateTime(2008, 12, 31)));
            // A range that starts and ends on the same day is named by that single date; the hour
            // on the end value is ignored.
            Assert.Equal("2008-05-03", FWUtil.GetPeriodCode(new DateTime(2008, 5, 3), new DateTime(2008, 5, 3, 23, 0, 0)));
            // The three trailing arguments replace the year, month and day formats; the quoted
            // slash keeps a literal '/' in the month code.
            Assert.Equal("05/2008", FWUtil.GetPeriodCode(new DateTime(2008, 5, 1), new DateTime(2008, 5, 31), "yyyy", "MM'/'yyyy", "d"));
        }

        [Fact]
        public void SqlAdjustDate_ClampsToTheSqlServerRange()
        {
            // DateTime.MinValue and MaxValue lie outside the SQL Server datetime range and are
            // clamped to SqlDateMin and SqlDateMax.
            Assert.Equal(FWUtil.SqlDateMin, FWUtil.SqlAdjustDate(DateTime.MinValue));
            Assert.Equal(FWUtil.SqlDateMax, FWUtil.SqlAdjustDate(DateTime.MaxValue));
            // The first day of the SQL range passes unchanged, and one second before it is
            // clamped, so the bound is inclusive.
            Assert.Equal(new DateTime(1753, 1, 1), FWUtil.SqlAdjustDate(new DateTime(1753, 1, 1)));
            Assert.Equal(FWUtil.SqlDateMin, FWUtil.SqlAdjustDate(new DateTime(1752, 12, 31, 23, 59, 59)));
            // The last day at midnight is inside the range; only later instants such as MaxValue
            // are clamped.
            Assert.Equal(new DateTime(9999, 12, 31), FWUtil.SqlAdjustDate(new DateTime(9999, 12, 31)));
        }

        [Fact]
        public void XmlEncryptor_RoundTripsOnlyWithTheSameUserAndSerial()
        {
            DataSet data = new DataSet("Sample");
            DataTable table = data.Tables.Add("Item");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Pumpe 1");
            string file = Path.GetTempFileName();
            try
            {
                new XmlEncryptor("Aly", "SERIAL-1").WriteEncryptedXml(data, file);
                // The encrypted file must not contain the clear-text value.
                Assert.DoesNotContain("Pumpe", File.ReadAllText(file));

                // DataSet.Clone copies only the schema, so the row read back can only come from
                // the file.
                DataSet back = data.Clone();
                new XmlEncryptor("Aly", "SERIAL-1").ReadEncryptedXml(back, file);
                Assert.Equal("Pumpe 1", back.Tables["Item"].Rows[0]["Name"]);

                // A different serial number or a different user name makes reading fail with a
                // CryptographicException.
                Assert.Throws<CryptographicException>(() => new XmlEncryptor("Aly", "SERIAL-2").ReadEncryptedXml(data.Clone(), file));
                Assert.Throws<CryptographicException>(() => new XmlEncryptor("Bob", "SERIAL-1").ReadEncryptedXml(data.Clone(), file));
                byte[] bytes = File.ReadAllBytes(file);
                // Flipping one bit in the middle of the encrypted bytes also makes the byte-array
                // overload throw.
                bytes[bytes.Length / 2] ^= 1;
                Assert.Throws<CryptographicException>(() => new XmlEncryptor("Aly", "SERIAL-1").ReadEncryptedXml(data.Clone(), bytes));
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Collects every message the trace writes, so the test can check how many lines arrived
        /// and in which order.
        /// </summary>
        private class ListListener : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { Lines.Add(message); }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        [Fact]
        public void FWTrace_WritesThroughTraceListenersUpToTheLevel()
        {
            ListListener listener = new ListListener();
            // The default level is process-wide and is restored in the finally block.
            TraceLevel old = FWTrace.DefaultTraceLevel;
            Trace.Listeners.Add(listener);
            try
            {
                // With Warning, the warning is written and the info line is dropped.
                FWTrace.DefaultTraceLevel = TraceLevel.Warning;
                FWTrace.TraceWarning("w1");
                FWTrace.TraceInfo("i1");
                // The exception trace counts as one message that holds the context text and the
                // inner exception's type and message.
                FWTrace.TraceException(new InvalidOperationException("outer", new IOException("inner")), "beim Laden");
                // With Off, even the error is dropped, while WriteLine writes regardless of the
                // level, which gives three lines in all.
                FWTrace.DefaultTraceLevel = TraceLevel.Off;
                FWTrace.TraceError("e1");
                FWTrace.WriteLine("always");

                Assert.Equal(3, listener.Lines.Count);
                Assert.Contains("w1", listener.Lines[0]);
                Assert.Contains("beim Laden", listener.Lines[1]);
                Assert.Contains("System.IO.IOException: inner", listener.Lines[1]);
                Assert.Equal("always", listener.Lines[2]);
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                FWTrace.DefaultTraceLevel = old;
            }
        }

        [Fact]
        public void Replacers_ReplaceTokenPairsAndLeaveTheRest()
        {
            // Only text between a pair of '#' goes to the function; the unpaired "#c" at the end
            // stays as it is.
            TextReplacer calc = new TextReplacer('#', s => "[" + s + "]");
            Assert.Equal("a [1+1] b #c", calc.Replace("a #1+1# b #c"));

            var values = new Dictionary<string, string> { { "PlantName", "Nord" } };
            // Tokens with a value in the dictionary are replaced; "@Other@" has none and is left
            // in place.
            Assert.Equal("Anlage Nord, @Other@", new StringReplace('@').Substitute("Anlage @PlantName@, @Other@", values));
        }

        [Fact]
        public void FileSystem_BuildsValidAndUniqueFileNames()
        {
            // Each of ':', '/' and '?' becomes '_'.
            Assert.Equal("a_b_c_d", FileSystem.BuildValidFileName("a:b/c?d"));
            string file = Path.GetTempFileName();
            try
            {
                // The temp file exists, so the unique name puts " (1)" before the extension; a
                // name that does not exist yet is returned as given.
                string unique = FileSystem.GetUniqueFileName(file);
                Assert.Equal(Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + " (1)" + Path.GetExtension(file)), unique);
                Assert.Equal(unique, FileSystem.GetUniqueFileName(unique));
                // Read access is reported true for the existing file and false for a path that
                // does not exist.
                Assert.True(FileSystem.CheckReadAccess(file));
                Assert.False(FileSystem.CheckReadAccess(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
