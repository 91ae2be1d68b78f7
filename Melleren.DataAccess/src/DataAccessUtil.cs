using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Melleren.Common;
using Melleren.Framework;

namespace Melleren.DataAccess
{
    /// <summary>
    /// Rules shared by both data access layers: the time base of loaded values, the locked period,
    /// the whole days of a date range, the import of values, the read-only switch.
    /// </summary>
    internal static class DataAccessUtil
    {
        /// <summary>
        /// Name of the SysVars row that keeps the locked date of a plant (fits the 50 characters of Name).
        /// </summary>
        internal static string LockedDateVarName(Guid plantGuid)
        {
            return "RecValuesLocked_" + plantGuid.ToString("N");
        }

        internal static string FormatLockedDate(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        internal static DateTime ParseLockedDate(object value)
        {
            DateTime dt;
            if (value is string && DateTime.TryParseExact((string)value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
            {
                return dt;
            }
            // No row (or an unreadable one) means no lock.
            return DateTime.MinValue;
        }

        /// <summary>
        /// A value lies in the locked period when its day is on or before the locked date;
        /// DateTime.MinValue locks nothing.
        /// </summary>
        internal static bool IsLocked(DateTime recDate, DateTime lockedDate)
        {
            return lockedDate > DateTime.MinValue && recDate.Date <= lockedDate.Date;
        }

        /// <summary>
        /// The first instant that is not locked.
        /// </summary>
        internal static DateTime FirstUnlocked(DateTime lockedDate)
        {
            return lockedDate > DateTime.MinValue ? EndOfDays(lockedDate) : DateTime.MinValue;
        }

        /// <summary>
        /// The first instant after the last day of a range, so that values at any time of that day belong to it.
        /// </summary>
        internal static DateTime EndOfDays(DateTime lastDay)
        {
            return lastDay.Date >= DateTime.MaxValue.Date ? DateTime.MaxValue : lastDay.Date.AddDays(1);
        }

        /// <summary>
        /// Condenses stored values to the time base: Raw keeps them as stored; Day, Month and Year give one
        /// row per parameter and day/month/year, dated on its first day, with the mean of the numeric values
        /// and the last text. A single value already stored at that date is returned as stored, so that it
        /// can be changed or deleted through the returned table. The rows come back unchanged.
        /// </summary>
        internal static PlantDocumentData.RecValueDataTable ToValueBase(PlantDocumentData.RecValueDataTable raw, ValueBase vBase)
        {
            if (vBase == ValueBase.Raw)
            {
                raw.AcceptChanges();
                return raw;
            }

            PlantDocumentData.RecValueDataTable result = new PlantDocumentData.RecValueDataTable();
            Dictionary<string, List<PlantDocumentData.RecValueRow>> groups = new Dictionary<string, List<PlantDocumentData.RecValueRow>>(StringComparer.OrdinalIgnoreCase);
            List<string> order = new List<string>();
            foreach (PlantDocumentData.RecValueRow row in raw.Select(null, "ParamKey, RecDate"))
            {
                string key = row.ParamKey + "|" + PeriodStart(row.RecDate, vBase).Ticks;
                List<PlantDocumentData.RecValueRow> group;
                if (!groups.TryGetValue(key, out group))
                {
                    group = new List<PlantDocumentData.RecValueRow>();
                    groups.Add(key, group);
                    order.Add(key);
                }
                group.Add(row);
            }

            foreach (string key in order)
            {
                List<PlantDocumentData.RecValueRow> group = groups[key];
                PlantDocumentData.RecValueRow first = group[0];
                DateTime start = PeriodStart(first.RecDate, vBase);
                if (group.Count == 1 && first.RecDate == start)
                {
                    result.ImportRow(first);
                    continue;
                }

                PlantDocumentData.RecValueRow newRow = result.NewRecValueRow();
                newRow.ParamKey = first.ParamKey;
                newRow.RecDate = start;
                double sum = 0d;
                int count = 0;
                foreach (PlantDocumentData.RecValueRow row in group)
                {
                    if (!row.IsNumValueNull())
                    {
                        sum += row.NumValue;
                        count++;
                    }
                    if (!row.IsOrgValueNull() && row.OrgValue.Length > 0)
                    {
                        newRow.OrgValue = row.OrgValue;
                    }
                }
                if (count > 0)
                {
                    newRow.NumValue = sum / count;
                }
                result.AddRecValueRow(newRow);
            }
            result.AcceptChanges();
            return result;
        }

        private static DateTime PeriodStart(DateTime dt, ValueBase vBase)
        {
            switch (vBase)
            {
                case ValueBase.Month:
                    return new DateTime(dt.Year, dt.Month, 1);
                case ValueBase.Year:
                    return new DateTime(dt.Year, 1, 1);
                default:
                    return dt.Date;
            }
        }

        /// <summary>
        /// Splits a database script into its batches at the lines that hold only GO.
        /// </summary>
        internal static List<string> SplitBatches(string script)
        {
            List<string> batches = new List<string>();
            foreach (string batch in Regex.Split(script ?? String.Empty, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0)
                {
                    batches.Add(batch.Trim());
                }
            }
            return batches;
        }

        /// <summary>
        /// Der Import ersetzt: die Werte eines erneut eingelesenen Importlaufs (ImportBatchId) werden zuerst entfernt,
        /// dann jeder Wert unter seinem Schlüssel (Parameter, Zeitpunkt) neu geschrieben. Werte im gesperrten Zeitraum
        /// werden übersprungen.
        /// </summary>
        internal static void ImportRows(PlantDocumentData.RecValueDataTable table, DateTime lockedDate, Func<string, float, bool> progress, Action<int> deleteBatch, Action<PlantDocumentData.RecValueRow> write)
        {
            List<PlantDocumentData.RecValueRow> rows = new List<PlantDocumentData.RecValueRow>();
            HashSet<int> batches = new HashSet<int>();
            foreach (PlantDocumentData.RecValueRow row in table.Select(null, null, DataViewRowState.CurrentRows))
            {
                if (IsLocked(row.RecDate, lockedDate))
                {
                    continue;
                }
                rows.Add(row);
                if (!row.IsImportBatchIdNull())
                {
                    batches.Add(row.ImportBatchId);
                }
            }
            foreach (int batchId in batches)
            {
                deleteBatch(batchId);
            }
            for (int i = 0; i < rows.Count; i++)
            {
                write(rows[i]);
                if (i % 500 == 0 && !progress("Betriebsdaten werden importiert...", (float)i / rows.Count))
                {
                    throw new OperationCanceledException("Der Import wurde abgebrochen.");
                }
            }
            progress("Betriebsdaten importiert.", 1f);
        }

        /// <summary>
        /// Nach dem Import sind alle Zeilen unverändert; die übersprungenen tragen DataAccessBase.RowErrorSkipedLockedRecord.
        /// </summary>
        internal static void MarkImported(PlantDocumentData.RecValueDataTable table, DateTime lockedDate)
        {
            table.AcceptChanges();
            foreach (PlantDocumentData.RecValueRow row in table)
            {
                if (IsLocked(row.RecDate, lockedDate))
                {
                    row.RowError = DataAccessBase.RowErrorSkipedLockedRecord;
                }
            }
        }

        /// <summary>
        /// Übernimmt die Vorlagendaten, ohne eine unveränderte Zeile als geändert zu markieren.
        /// </summary>
        internal static void SetTemplateData(PlantDocumentData.ReportRow reportRow, object value)
        {
            if (!(value is byte[]))
            {
                return;
            }
            bool unchanged = reportRow.RowState == DataRowState.Unchanged;
            reportRow.TemplateData = (byte[])value;
            if (unchanged)
            {
                reportRow.AcceptChanges();
            }
        }

        /// <summary>
        /// Mit DataAccessBase.ReadOnly werden keine Änderungen geschrieben.
        /// </summary>
        internal static bool IsReadOnly()
        {
            if (DataAccessBase.ReadOnly)
            {
                FWTrace.TraceWarning("Schreibgeschützter Datenzugriff: die Änderung wird nicht gespeichert.");
            }
            return DataAccessBase.ReadOnly;
        }

        internal static bool HasSinglePlant(PlantDocumentData data)
        {
            if (data.Plant.Rows.Count != 1)
            {
                FWTrace.TraceWarning("Das Dokument muss genau einen [PlantRow] Datensatz haben!");
                return false;
            }
            return true;
        }
    }
}
