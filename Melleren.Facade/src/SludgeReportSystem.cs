/*
 * Keeps the sludge reports of one plant in a recorded-value table and exposes them as a dictionary
 * of SludgeReport objects keyed by day. Each report day is stored as up to four rows, one per
 * parameter key. Each row holds the percentage in NumValue and a RecValueInfo text in OrgValue.
 * LoadReports fills the table from a data source and builds the dictionary from it. Edits to the
 * report objects reach the table only when UpdateTable runs, which SaveReports, AddNewReport and
 * DeleteReport do before saving or rebuilding. The Get...CalcValue methods average stored values
 * over a period and fall back to neighbouring years when the period has none.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.DataAccess;
using Obrotro.Math;

using RecValueDataTable = Melleren.Common.PlantDocumentData.RecValueDataTable;
using RecValueRow = Melleren.Common.PlantDocumentData.RecValueRow;

namespace Melleren.Facade
{
    public class SludgeReportSystem
    {
        #region constants
        public const string SludgeParamGroup = "RB130023";
        public const string SludgeParamGroupName = "Klärschlammgutachten";
        public const string KSG_TS = "KSG_TS";
        public const string KSG_oTS = "KSG_GV";
        public const string KSG_Nges = "KSG_GesN";
        public const string KSG_Pges = "KSG_GesP";
        public const string KSG_TS_Name = "Trockensubstanz in % Feuchtsubstanz";
        public const string KSG_oTS_Name = "Organische Trockensubstanz in % Trockensubstanz";
        public const string KSG_Nges_Name = "Gesamtstickstoff in % Trockensubstanz";
        public const string KSG_Pges_Name = "Gesamtphosphor in % Trockensubstanz";
        #endregion constants

        #region static fields
        /// <summary>
        /// The keys loaded by LoadReports; each report day maps to one row per key.
        /// </summary>
        public static string[] SludgeParams = new string[]{KSG_TS, KSG_oTS, KSG_Nges, KSG_Pges};
        #endregion static fields

        #region fields
        private Permissions _perms;

        /// <summary>
        /// Keyed by calendar day and rebuilt from _table by BuildReportList. Each rebuild creates
        /// new SludgeReport objects, so references taken earlier no longer reach the table.
        /// </summary>
        private Dictionary<DateTime, SludgeReport> _reports;
        /// <summary>
        /// Local copy of the recorded values; the report list, the averages and saving all read
        /// from it.
        /// </summary>
        private RecValueDataTable _table;
        #endregion fields

        #region constructors
        public SludgeReportSystem(Permissions perms)
        {
            _perms = perms;
            _reports = new Dictionary<DateTime,SludgeReport>();
            _table = new RecValueDataTable();
        }
        #endregion constructors

        #region properties
        public Dictionary<DateTime, SludgeReport> Reports
        {
            get { return _reports; }
        }
        #endregion properties

        #region private fields
        /// <summary>
        /// Bounds wide enough that loading returns every recorded value for the parameters.
        /// </summary>
        private DateTime MinDate = new DateTime(1900, 1, 1);
        private DateTime MaxDate = new DateTime(2999, 12, 31);
        #endregion private fields

        #region methods

        /// <summary>
        /// Clears the table, then copies each row loaded for each sludge parameter into it, column
        /// by column by name. Auto-increment columns are skipped, so the table generates those
        /// values for the new rows.
        /// </summary>
        public void LoadReports(DataSourcePath path, Guid plantGuid)
        {
            _table.Clear();
            RecValueRow r;
            DataAccessBase da = DataAccessBase.GetDataAccessLayer(path);

            da.LoadRecordedValuesByParamKey(plantGuid, MinDate, MaxDate, ValueBase.Undefined, KSG_TS);

            foreach (string p in SludgeParams)
            {
                RecValueRow[] rvrArr = (RecValueRow[])da.LoadRecordedValuesByParamKey(plantGuid, MinDate, MaxDate, ValueBase.Undefined, p).Select();

                foreach(RecValueRow rvr in rvrArr)
                {
                    r = _table.NewRecValueRow();
                    foreach(DataColumn c in _table.Columns)
                    {
                        if (!c.AutoIncrement)
                            r[c] = rvr[c.ColumnName];
                    }
                    _table.AddRecValueRow(r);
                }
            }

            // The report list is built first, then AcceptChanges marks all copied rows as
            // Unchanged. Only later edits then show as added, modified or deleted rows.
            BuildReportList();
            _table.AcceptChanges();
        }

        public void SaveReports(DataSourcePath path, Guid plantGuid)
        {
            // A read-only session gets a PermissionException before any report value is written to
            // the table.
            if (Permissions.Current.ReadOnly)
            {
                throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Speichern von Betriebsdaten.");
            }

            DataAccessBase da = DataAccessBase.GetDataAccessLayer(path);
            // Pushes the values held in the SludgeReport objects into the table first, because
            // only the table is saved.
            UpdateTable();
            da.SaveRecordedValues(plantGuid, _table);
        }

        /// <summary>
        /// Does nothing when a report for the day already exists. Otherwise it adds only a
        /// dry-matter row with an empty NumValue, which is enough for BuildReportList to create the
        /// day. The other rows are created by the next UpdateTable.
        /// </summary>
        public void AddNewReport(DateTime dt)
        {
            dt = dt.Date;
            if (_reports.ContainsKey(dt)) return;

            RecValueInfo info = new RecValueInfo(null, RecValueSource.Manual, false, null);

            RecValueRow r = _table.NewRecValueRow();
            r.ParamKey = KSG_TS;
            r.RecDate = dt;
            r.OrgValue = info.ToString();
            _table.AddRecValueRow(r);

            // UpdateTable runs before the rebuild so pending edits in the existing report objects
            // are written to the table instead of being lost when the dictionary is recreated.
            UpdateTable();
            BuildReportList();
        }

        public void DeleteReport(DateTime dt)
        {
            dt = dt.Date;
            if (!_reports.ContainsKey(dt)) return;

            // The report leaves the dictionary before UpdateTable runs. Otherwise
            // CreateIfNotExists would add fresh rows for the day, because Select no longer returns
            // the deleted ones.
            _reports.Remove(dt);

            string expr = "RecDate = " + StringUtil.AdoDateExpression(dt);

            // Delete removes a row added since the last AcceptChanges outright and marks a loaded
            // row as Deleted, so the deletion can be saved.
            foreach (DataRow r in _table.Select(expr))
            {
                ((RecValueRow)r).Delete();
            }
            UpdateTable();
            BuildReportList();
        }

        public double GetTsCalcValue(DateTime dtFirst, DateTime dtLast)
        {
            return GetCalcValue(dtFirst, dtLast, KSG_TS);
        }

        public double GetOtsCalcValue(DateTime dtFirst, DateTime dtLast)
        {
            return GetCalcValue(dtFirst, dtLast, KSG_oTS);
        }

        public double GetNgesCalcValue(DateTime dtFirst, DateTime dtLast)
        {
            return GetCalcValue(dtFirst, dtLast, KSG_Nges);
        }

        public double GetPgesCalcValue(DateTime dtFirst, DateTime dtLast)
        {
            return GetCalcValue(dtFirst, dtLast, KSG_Pges);
        }

        public double GetP2O5CalcValue(DateTime dtFirst, DateTime dtLast)
        {
            // P2O5 is not stored; it is derived from the averaged total phosphorus and is NaN when
            // that average is NaN.
            return GetPgesCalcValue(dtFirst, dtLast) * SludgeReport.P2O5PerPges;
        }

        /// <summary>
        /// Works in two passes. First, the rows sorted by RecDate give one report per distinct
        /// calendar day. Then each report takes the first row per parameter key for its day. A
        /// missing row or empty NumValue leaves the report's -1 default in place. More than one row
        /// for a key and day is traced as an error, and only the first is used.
        /// </summary>
        private void BuildReportList()
        {
            _reports.Clear();

            string expr = "";

            DateTime lastDate = DateTime.MinValue.Date;

            // The empty filter selects all current rows, and Select leaves out deleted rows, so
            // deleted days do not come back. Sorting puts rows of one day next to each other, so
            // comparing with the previous date adds each day once.
            foreach (RecValueRow r in _table.Select(expr, "RecDate"))
            {
                if (lastDate != r.RecDate.Date)
                {
                    lastDate = r.RecDate.Date;
                    SludgeReport rep = new SludgeReport(r.RecDate);
                    _reports.Add(rep.Date, rep);
                }
            }

            foreach (SludgeReport rep in _reports.Values)
            {
                foreach (string p in new string[] { KSG_TS, KSG_oTS, KSG_Nges, KSG_Pges })
                {
                    expr = string.Format("ParamKey='{0}' AND RecDate = {1}", p, StringUtil.AdoDateExpression(rep.Date));
                    RecValueRow[] arr = (RecValueRow[]) _table.Select(expr);

                    if (arr.Length > 1)
                    {
                        FWTrace.TraceError(string.Format("Es gibt mehr als einen Wert für '{0}'", expr));
                    }

                    if (arr.Length >= 1 && !arr[0].IsNumValueNull())
                    {
                        if (p == KSG_TS)
                        {
                            rep.TsPercentFs = arr[0].NumValue;
                        }
                        else if (p == KSG_oTS)
                        {
                            rep.OtsPercentTs = arr[0].NumValue;
                        }
                        else if (p == KSG_Nges)
                        {
                            rep.NgesPercentTs = arr[0].NumValue;
                        }
                        else if (p == KSG_Pges)
                        {
                            rep.PgesPercentTs = arr[0].NumValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes each report back as four rows, creating any that are missing. A value that fails
        /// its validity check is passed as NaN, and NaN empties NumValue; the -1 not-entered marker
        /// has the same effect.
        /// </summary>
        private void UpdateTable()
        {
            RecValueRow row;
            foreach (SludgeReport rep in _reports.Values)
            {
                row= CreateIfNotExists(rep.Date, KSG_TS);
                UpdateRowIfChanged(row, rep.IsTsValid() ? rep.TsPercentFs : double.NaN);
                
                row= CreateIfNotExists(rep.Date, KSG_oTS);
                UpdateRowIfChanged(row, rep.IsOtsValid() ? rep.OtsPercentTs : double.NaN);


                row = CreateIfNotExists(rep.Date, KSG_Nges);
                UpdateRowIfChanged(row, rep.IsNgesValid() ? rep.NgesPercentTs : double.NaN);

                row = CreateIfNotExists(rep.Date, KSG_Pges);
                UpdateRowIfChanged(row, rep.IsPgesValid() ? rep.PgesPercentTs : double.NaN);
               
            }
        }

        /// <summary>
        /// Changes the row only when the value differs, so unchanged rows keep their Unchanged
        /// state. NaN or a negative value clears NumValue, and any other value is written. Whenever
        /// the row changes, its OrgValue info is rewritten with Modified set to true.
        /// </summary>
        private void UpdateRowIfChanged(RecValueRow row, double numVal)
        {
            RecValueInfo info = RecValueInfo.Parse(row["OrgValue"]);

            // Example: a new row with empty info and numVal 3.5 first gets the text of 3.5 as
            // original value with manual source. The branch below then sets NumValue to 3.5 and
            // Modified to true.
            if (string.IsNullOrEmpty(info.OrgValue) && !double.IsNaN(numVal) ) {
                info.OrgSource = RecValueSource.Manual;
                info.OrgValue = numVal.ToString();
                info.Modified = false;
            }

            if (double.IsNaN(numVal) || numVal < 0.0)
            {
                if (!row.IsNumValueNull()) {
                    info.Modified = true;
                    row.OrgValue = info.ToString();
                    row.SetNumValueNull();
                }
            }
            else
            {
                if (row.IsNumValueNull() || (row.NumValue != numVal))
                {
                    info.Modified = true;
                    row.OrgValue = info.ToString();
                    row.NumValue = numVal;
                }
            }
        }

        /// <summary>
        /// Returns the row for a key and day, or adds one with an empty NumValue and a manual
        /// RecValueInfo when none exists. Duplicates are traced and the first is returned.
        /// </summary>
        private RecValueRow CreateIfNotExists(DateTime dt, string key)
        {
            string expr = string.Format("ParamKey='{0}' AND RecDate = {1}", key, StringUtil.AdoDateExpression(dt));
            RecValueRow[] arr = (RecValueRow[])_table.Select(expr);

            if (arr.Length > 1)
            {
                FWTrace.TraceError(string.Format("Es gibt mehr als einen Wert für '{0}'", expr));
            }

            if (arr.Length >= 1)
            {
                return arr[0];
            }
            else
            {
                RecValueInfo info = new RecValueInfo(null, RecValueSource.Manual, false, null);

                RecValueRow r = _table.NewRecValueRow();
                r.RecDate = dt;
                r.ParamKey = key;
                r.OrgValue = info.ToString();
                _table.AddRecValueRow(r);

                return r;
            }
        }

        

        /// <summary>
        /// Tries the period itself, then the two years after it, then the two years before it, and
        /// returns the first average found. Example: for a period with no reports and one report in
        /// the following year, that report's value is returned. Returns NaN when all three windows
        /// are empty.
        /// </summary>
        private double GetCalcValue(DateTime dtFirst, DateTime dtLast, string paramKey)
        {
            double d = GetAvgValue(dtFirst, dtLast, paramKey);
            if (!double.IsNaN(d)) return d;
            
            // Starts the day after dtLast so the period itself is not counted again.
            d = GetAvgValue(dtLast.AddDays(1.0), dtLast.AddYears(2), paramKey);
            if (!double.IsNaN(d)) return d;

            d = GetAvgValue(dtFirst.AddYears(-2), dtFirst.AddDays(-1.0), paramKey);
            if (!double.IsNaN(d)) return d;

            return double.NaN;
        }

        /// <summary>
        /// Averages the non-empty NumValues whose RecDate lies between the two bounds, both
        /// included; returns NaN when there are none.
        /// </summary>
        private double GetAvgValue(DateTime dtFirst, DateTime dtLast, string paramKey)
        {
            string expr = string.Format("ParamKey = '{0}' AND RecDate >= {1} AND RecDate <= {2}", paramKey, StringUtil.AdoDateExpression(dtFirst), StringUtil.AdoDateExpression(dtLast));

            List<double> list = new List<double>();

            foreach (RecValueRow r in _table.Select(expr))
            {
                if (!r.IsNumValueNull())
                    list.Add(r.NumValue);
            }

            if (list.Count > 0)
            {
                return Statistics.Avg(list.ToArray());
            }

            return double.NaN;
        }
        
        #endregion methods
    }
}
