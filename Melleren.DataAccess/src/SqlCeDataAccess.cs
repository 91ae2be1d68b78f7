/*
 * Implements the data access layer over one SQL Server Compact database file named by the
 * connection string. Most methods open a connection of their own for each call and dispose it at
 * the end. Several statements that must succeed together run in one transaction, which is
 * committed on success and rolled back and rethrown on any exception. Each writing method first
 * asks DataAccessUtil.IsReadOnly and returns with no effect when it is set. Value writes and
 * deletes also read the plant's locked date from SysVars and leave values on or before that day
 * untouched, and date ranges always cover whole days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using Melleren.Common;
using Melleren.DataAccess.SqlServerCe;
using Melleren.DataAccess.SqlServerCe.Adapters;
using Melleren.Framework;

namespace Melleren.DataAccess
{
    /// <summary>
    /// Datenbankschnittstelle für Datenbanken vom Typ "SQL Server Compact" (eine .sdf-Datei)
    /// PERSONAL/Expert-EDITION
    /// </summary>
    public class SqlCeDataAccess : DataAccessBase
    {
        /// <summary>
        /// Die Tabellen des Anlagendokuments in der Reihenfolge der Adapter (PlantSchemaAccess).
        /// </summary>
        private static readonly string[] DocumentTables = new string[] {
            "Layer", "Period", "Plant", "Component", "Property", "Shape", "Flow", "Diagram", "Figure", "FigureValue",
            "ParamGroup", "Param", "ImportDefinition", "ImportRef", "Report", "Chart", "ExportDefinition", "UiParamGroup", "UiParam" };

        /// <summary>
        /// SQL Server Compact legt ohne Angabe von "Max Database Size" 256 MB fest.
        /// </summary>
        private const double DefaultMaxDatabaseSizeMB = 256d;

        /// <summary>
        /// No connection is opened here; the string is kept in the base class property and used by
        /// each later call.
        /// </summary>
        public SqlCeDataAccess(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #region Version, Metainformationen

        public override DbVersionInfo QueryDbVesion()
        {
            // The connection is disposed as soon as the version info has been read.
            using (SqlCeConnection cnn = OpenConnection())
            {
                return DbUtil.QueryDbVessionInfo(cnn, null);
            }
        }

        public override DbMetaInfo QueryDbMetaInfo()
        {
            // The builder parses the connection string, so DataSource yields the path of the .sdf
            // file whose size is reported.
            SqlCeConnectionStringBuilder csb = new SqlCeConnectionStringBuilder(ConnectionString);
            // The size is that of the database file; the limit is the connection's "Max Database Size".
            FileInfo file = new FileInfo(csb.DataSource);
            // Bytes are turned into megabytes, e.g. 52,428,800 bytes give 50.0; a missing file
            // reports 0 instead of throwing.
            double sizeMB = file.Exists ? file.Length / (1024d * 1024d) : 0d;
            double maxSizeMB = DefaultMaxDatabaseSizeMB;
            object value;
            // Only a limit written in the connection string overrides the 256 MB default; it is
            // parsed with the invariant culture, so "512" gives 512.0.
            if (csb.TryGetValue("Max Database Size", out value))
            {
                maxSizeMB = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
            }
            // Only the file name, not the full path, goes into the description.
            return new DbMetaInfo("SQL Server Compact - " + file.Name, sizeMB, maxSizeMB);
        }

        #endregion

        #region LoadPlantSchema, SavePlantSchema

        public override void LoadPlantSchema(PlantDocumentData data, Guid plantGuid)
        {
            // Reading needs no read-only check; PlantSchemaAccess opens its own connection from
            // the string.
            PlantSchemaAccess.LoadSchema(ConnectionString, data, plantGuid);
        }

        public override void SavePlantSchema(PlantDocumentData data)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    // All schema tables are written in one transaction, so a failure in any
                    // adapter leaves the database as it was; OverwriteChanges from the base class
                    // is passed through.
                    PlantSchemaAccess.UpdateSchema(this, data, cnn, trans, OverwriteChanges);
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region LoadRecordedValues

        public override void LoadRecordedValues(PlantDocumentData data, int periodId)
        {
            PlantDocumentData.PeriodRow period = data.Period.FindByPeriodId(periodId);
            // An unknown period id throws instead of loading nothing, so the caller learns of the
            // wrong id.
            if (period == null)
            {
                throw new ArgumentException(String.Format("Der Zeitraum {0} ist im Dokument nicht vorhanden.", periodId), "periodId");
            }
            // The period's first and last day become a whole-day range in the overload below.
            LoadRecordedValues(data, period.FirstDay, period.LastDay);
        }

        public override void LoadRecordedValues(PlantDocumentData data, DateTime firstDay, DateTime lastDay)
        {
            // A document with zero or several plants loads nothing; HasSinglePlant has already
            // traced a warning.
            if (!DataAccessUtil.HasSinglePlant(data))
            {
                return;
            }
            FireProgress("Betriebsdaten werden geladen...", 0f);
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeDataAdapter adapter = CreateRecValueSelect(cnn, data.Plant[0].PlantGuid, firstDay, lastDay, null);
                // The rows are filled into the document's own RecValue table, limited to its
                // single plant and the given days.
                adapter.Fill(data.RecValue);
            }
            FireProgress("Betriebsdaten geladen.", 1f);
        }

        public override PlantDocumentData.RecValueDataTable LoadRecordedValues(Guid plantGuid, DateTime firstDay, DateTime lastDay, ValueBase vBase)
        {
            return LoadRecordedValuesByParamKey(plantGuid, firstDay, lastDay, vBase, null);
        }

        public override PlantDocumentData.RecValueDataTable LoadRecordedValuesByParamKey(Guid plantGuid, DateTime firstDay, DateTime lastDay, ValueBase vBase, string paramKey)
        {
            // A fresh table is filled here, so the document is not touched.
            PlantDocumentData.RecValueDataTable table = new PlantDocumentData.RecValueDataTable();
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeDataAdapter adapter = CreateRecValueSelect(cnn, plantGuid, firstDay, lastDay, paramKey);
                adapter.Fill(table);
            }
            // The rows are condensed to the requested base, e.g. for Month the values 2.0 and 4.0
            // of two days of one month become one row dated on the 1st with 3.0.
            return DataAccessUtil.ToValueBase(table, vBase);
        }

        /// <summary>
        /// Ein RecValue-Adapter, dessen Abfrage auf die Tage firstDay bis lastDay (und einen Parameter) beschränkt ist.
        /// </summary>
        private static SqlCeDataAdapter CreateRecValueSelect(SqlCeConnection cnn, Guid plantGuid, DateTime firstDay, DateTime lastDay, string paramKey)
        {
            // The generated adapter's select already filters on @PlantGuid; the date and parameter
            // conditions are appended with AND to that text.
            SqlCeDataAdapter adapter = new RecValueTableAdapter(cnn).Adapter;
            SqlCeCommand select = adapter.SelectCommand;
            // The end is exclusive: firstDay is cut to midnight, and a lastDay at 15:30 gives an
            // EndDay at the following midnight, so every value of the last day is included.
            select.CommandText += " AND RecDate >= @FirstDay AND RecDate < @EndDay";
            SqlCeHelper.SetParameterValue(select.Parameters["@PlantGuid"], plantGuid);
            select.Parameters.Add(new SqlCeParameter("@FirstDay", firstDay.Date));
            select.Parameters.Add(new SqlCeParameter("@EndDay", DataAccessUtil.EndOfDays(lastDay)));
            // A null key selects all parameters; an empty string filters on the empty key.
            if (paramKey != null)
            {
                select.CommandText += " AND ParamKey = @ParamKey";
                select.Parameters.Add(new SqlCeParameter("@ParamKey", paramKey));
            }
            return adapter;
        }

        public override void UpdateOperationStateParams(Guid plantGuid)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            using (SqlCeConnection cnn = OpenConnection())
            {
                // Delegates the work to OperationStateParams on this connection, with no
                // transaction of its own.
                OperationStateParams.Update(cnn, plantGuid);
            }
        }

        #endregion

        #region SaveRecordedValues, DeleteRecValues, ImportRecValues

        public override void SaveRecordedValues(PlantDocumentData data)
        {
            if (!DataAccessUtil.HasSinglePlant(data))
            {
                return;
            }
            // The values are written for the document's only plant.
            SaveRecordedValues(data.Plant[0].PlantGuid, data.RecValue);
        }

        public override void SaveRecordedValues(Guid plantGuid, PlantDocumentData.RecValueDataTable table)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            // The lock is read over a separate connection before the write transaction starts.
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            // Changes in the locked period are not written; their rows keep the change and get the row error.
            List<DataRow> rows = new List<DataRow>();
            // Only added, modified and deleted rows are written; unchanged rows are not sent to
            // the database.
            foreach (DataRow row in table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
            {
                // A deleted row has no current version, so its date must be read from the original
                // version.
                DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                if (DataAccessUtil.IsLocked((DateTime)row["RecDate", version], lockedDate))
                {
                    // Locked rows keep their RowState and get the row error, so the caller can see
                    // which changes were not saved.
                    row.RowError = RowErrorSkipedLockedRecord;
                    continue;
                }
                rows.Add(row);
            }
            // With nothing to write no connection is opened and no progress is reported.
            if (rows.Count == 0)
            {
                return;
            }

            FireProgress("Betriebsdaten werden gespeichert...", 0f);
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    SqlCeDataAdapter adapter = CreateRecValueWriter(cnn, trans, plantGuid);
                    // Only the rows collected above are passed, so the locked ones stay out of the
                    // update.
                    adapter.Update(rows.ToArray());
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
            FireProgress("Betriebsdaten gespeichert.", 1f);
        }

        /// <summary>
        /// Ein RecValue-Adapter, dessen Schreibkommandos in der Transaktion laufen und die Anlage festlegen.
        /// </summary>
        private static SqlCeDataAdapter CreateRecValueWriter(SqlCeConnection cnn, SqlCeTransaction trans, Guid plantGuid)
        {
            SqlCeDataAdapter adapter = new RecValueTableAdapter(cnn).Adapter;
            // All three commands of the adapter are bound to the transaction, so inserts, updates
            // and deletes are rolled back together.
            foreach (SqlCeCommand cmd in new SqlCeCommand[] { adapter.InsertCommand, adapter.UpdateCommand, adapter.DeleteCommand })
            {
                cmd.Transaction = trans;
                // The plant comes from the argument for each written row.
                SqlCeHelper.SetParameterValue(cmd.Parameters["@PlantGuid"], plantGuid);
            }
            return adapter;
        }

        public override void DeleteRecValues(Guid plantGuid)
        {
            // EndOfDays returns DateTime.MaxValue for the last day, so every value of the plant is
            // in the range except any stored at exactly MaxValue.
            DeleteRecValues(plantGuid, DateTime.MinValue, DateTime.MaxValue);
        }

        public override void DeleteRecValues(Guid plantGuid, DateTime firstDay, DateTime lastDay)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            // Values in the locked period stay.
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            // Example: with a locked date D and a firstDay before it, first becomes midnight after
            // D, so locked values stay; with no lock FirstUnlocked is MinValue and first is
            // unchanged.
            DateTime first = firstDay.Date;
            if (first < DataAccessUtil.FirstUnlocked(lockedDate))
            {
                first = DataAccessUtil.FirstUnlocked(lockedDate);
            }
            // A single statement, so no explicit transaction; if lastDay lies before the first
            // unlocked day the range is empty and nothing is deleted.
            SqlCeHelper.ExecuteNonQuery(ConnectionString,
                "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND RecDate >= @FirstDay AND RecDate < @EndDay",
                new SqlCeParameter("@PlantGuid", plantGuid),
                new SqlCeParameter("@FirstDay", first),
                new SqlCeParameter("@EndDay", DataAccessUtil.EndOfDays(lastDay)));
        }

        public override DateTime GetRecValuesLockedDate(Guid plantGuid)
        {
            // No row gives null, which ParseLockedDate turns into MinValue, meaning no lock.
            object value = SqlCeHelper.ExecuteScalar(ConnectionString, "SELECT SValue FROM SysVars WHERE Name = @Name",
                new SqlCeParameter("@Name", DataAccessUtil.LockedDateVarName(plantGuid)));
            return DataAccessUtil.ParseLockedDate(value);
        }

        public override void SetRecValuesLockedDate(Guid plantGuid, DateTime dt)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            string name = DataAccessUtil.LockedDateVarName(plantGuid);
            // The old row is removed first, so at most one row per plant exists; the delete and
            // insert are two separate statements with no transaction.
            SqlCeHelper.ExecuteNonQuery(ConnectionString, "DELETE FROM SysVars WHERE Name = @Name", new SqlCeParameter("@Name", name));
            // DateTime.MinValue lifts the lock: no row is kept.
            if (dt > DateTime.MinValue)
            {
                // Only the day is stored as "yyyy-MM-dd" in the invariant culture; any time of dt
                // is dropped.
                SqlCeHelper.ExecuteNonQuery(ConnectionString, "INSERT INTO SysVars (Name, SValue) VALUES (@Name, @SValue)",
                    new SqlCeParameter("@Name", name), new SqlCeParameter("@SValue", DataAccessUtil.FormatLockedDate(dt)));
            }
        }

        public override void ImportRecValues(PlantDocumentData.RecValueDataTable dtRecValues, Guid plantGuid)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            // The lock is read before the transaction; ImportRows skips rows on or before it.
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    // Removes the earlier values of a re-imported batch, but only after the locked
                    // period; the 0 is a placeholder set per batch below.
                    SqlCeCommand deleteBatch = SqlCeHelper.CreateCommand(cnn, trans,
                        "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND ImportBatchId = @ImportBatchId AND RecDate >= @FirstDay",
                        new SqlCeParameter("@PlantGuid", plantGuid), new SqlCeParameter("@ImportBatchId", 0),
                        new SqlCeParameter("@FirstDay", DataAccessUtil.FirstUnlocked(lockedDate)));
                    // Deleting the value at the same parameter and instant before inserting makes
                    // the import replace rather than duplicate; the initial values are
                    // placeholders overwritten per row.
                    SqlCeCommand deleteValue = SqlCeHelper.CreateCommand(cnn, trans,
                        "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND ParamKey = @ParamKey AND RecDate = @RecDate",
                        new SqlCeParameter("@PlantGuid", plantGuid), new SqlCeParameter("@ParamKey", String.Empty),
                        new SqlCeParameter("@RecDate", DateTime.MinValue));
                    // The adapter's insert command is reused, bound to the transaction, with the
                    // plant fixed.
                    SqlCeCommand insert = new RecValueTableAdapter(cnn).Adapter.InsertCommand;
                    insert.Transaction = trans;
                    SqlCeHelper.SetParameterValue(insert.Parameters["@PlantGuid"], plantGuid);

                    // FireProgress serves as the progress callback; when it returns false
                    // ImportRows throws OperationCanceledException, which the catch below turns
                    // into a rollback of all deletes and inserts.
                    DataAccessUtil.ImportRows(dtRecValues, lockedDate, FireProgress,
                        batchId => { deleteBatch.Parameters["@ImportBatchId"].Value = batchId; deleteBatch.ExecuteNonQuery(); },
                        row => {
                            deleteValue.Parameters["@ParamKey"].Value = row.ParamKey;
                            deleteValue.Parameters["@RecDate"].Value = row.RecDate;
                            deleteValue.ExecuteNonQuery();
                            // Each parameter mapped to a column takes that column's value from the
                            // row; parameters with an empty SourceColumn keep the value set
                            // before.
                            foreach (SqlCeParameter p in insert.Parameters)
                            {
                                if (p.SourceColumn.Length > 0)
                                {
                                    p.Value = row[p.SourceColumn];
                                }
                            }
                            insert.ExecuteNonQuery();
                        });
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
            // Runs only after the commit, so a failed or cancelled import leaves the table's row
            // states as they were.
            DataAccessUtil.MarkImported(dtRecValues, lockedDate);
        }


        #endregion

        #region Protocols

        public override void LoadProtocols(PlantDocumentData data)
        {
            // Protocols are loaded only for a document with exactly one plant.
            if (DataAccessUtil.HasSinglePlant(data))
            {
                ProtocolAccess.LoadProtocols(ConnectionString, data, data.Plant[0].PlantGuid);
            }
        }

        public override void SaveProtocols(PlantDocumentData data)
        {
            // The read-only check comes first, so a read-only session never reaches the plant
            // check.
            if (!DataAccessUtil.IsReadOnly() && DataAccessUtil.HasSinglePlant(data))
            {
                ProtocolAccess.UpdateProtocols(ConnectionString, data, data.Plant[0].PlantGuid);
            }
        }

        public override void AddProtocol(Guid plantGuid, string pType, DateTime dt, DateTime first, DateTime last, int recCount, string sProtocol, string sUserInfo)
        {
            if (!DataAccessUtil.IsReadOnly())
            {
                // With read-only set, the protocol entry is dropped without error.
                ProtocolAccess.AddProtocol(ConnectionString, plantGuid, pType, dt, first, last, recCount, sProtocol, sUserInfo);
            }
        }

        #endregion

        #region LoadReportTemplateData

        public override void LoadReportTemplateData(PlantDocumentData.ReportRow reportRow, Guid plantGuid)
        {
            // The template is read on its own, by plant and report key, outside the schema load.
            object value = SqlCeHelper.ExecuteScalar(ConnectionString,
                "SELECT TemplateData FROM Report WHERE PlantGuid = @PlantGuid AND ReportKey = @ReportKey",
                new SqlCeParameter("@PlantGuid", plantGuid), new SqlCeParameter("@ReportKey", reportRow.ReportKey));
            // A missing row or NULL column gives no byte array, which SetTemplateData ignores;
            // otherwise an unchanged row stays unchanged.
            DataAccessUtil.SetTemplateData(reportRow, value);
        }


        #endregion

        #region RunDatabaseScript, GetPlantList, DeletePlant, CreateSchema

        public override string RunDatabaseScript(string script)
        {
            StringBuilder output = new StringBuilder();
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    // All batches of the script run in one transaction, so a failing batch undoes
                    // the earlier ones too.
                    RunBatches(cnn, trans, DataAccessUtil.SplitBatches(script), output);
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
            // The text holds one line per batch with its count of affected rows.
            return output.ToString();
        }

        private static void RunBatches(SqlCeConnection cnn, SqlCeTransaction trans, List<string> batches, StringBuilder output)
        {
            for (int i = 0; i < batches.Count; i++)
            {
                using (SqlCeCommand cmd = SqlCeHelper.CreateCommand(cnn, trans, batches[i]))
                {
                    // ExecuteNonQuery returns -1 for statements that affect no rows, such as DDL;
                    // Math.Max shows those as 0, e.g. "Anweisung 2: 0 Datensätze betroffen."
                    int count = cmd.ExecuteNonQuery();
                    // A null builder, as passed by CreateSchema, records nothing.
                    if (output != null)
                    {
                        output.AppendLine(String.Format("Anweisung {0}: {1} Datensätze betroffen.", i + 1, Math.Max(count, 0)));
                    }
                }
            }
        }

        public override PlantListDictionary GetPlantList()
        {
            PlantListDictionary list = new PlantListDictionary();
            using (SqlCeConnection cnn = OpenConnection())
            {
                // The plant list is read over this connection with no transaction.
                PlantListLoader.Load(list, cnn, null);
            }
            return list;
        }

        public override void DeletePlant(Guid plantGuid)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    // Children before parents, as the adapters delete; then the values, protocols and the lock.
                    List<string> tables = new List<string>(DocumentTables);
                    tables.Reverse();
                    // RecValue and Protocol come after the document tables in the deletion order.
                    tables.Add("RecValue");
                    tables.Add("Protocol");
                    foreach (string table in tables)
                    {
                        // The table name comes from the fixed list above and is written in
                        // brackets; only the plant is a parameter.
                        using (SqlCeCommand cmd = SqlCeHelper.CreateCommand(cnn, trans,
                            "DELETE FROM [" + table + "] WHERE PlantGuid = @PlantGuid", new SqlCeParameter("@PlantGuid", plantGuid)))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // The plant's locked-date row in SysVars goes with it, inside the same
                    // transaction.
                    using (SqlCeCommand cmd = SqlCeHelper.CreateCommand(cnn, trans, "DELETE FROM SysVars WHERE Name = @Name",
                        new SqlCeParameter("@Name", DataAccessUtil.LockedDateVarName(plantGuid))))
                    {
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        public override void CreateSchema()
        {
            string script;
            // The script is an embedded resource of this assembly; if the name is not found the
            // stream is null and the StreamReader constructor throws.
            using (Stream stream = typeof(SqlCeDataAccess).Assembly.GetManifestResourceStream("Melleren.DataAccess.SqlServerCe.CreateSchema.sql"))
            using (StreamReader reader = new StreamReader(stream))
            {
                script = reader.ReadToEnd();
            }
            using (SqlCeConnection cnn = OpenConnection())
            {
                SqlCeTransaction trans = cnn.BeginTransaction();
                try
                {
                    // No output is collected; a failing batch rolls back the whole schema
                    // creation.
                    RunBatches(cnn, trans, DataAccessUtil.SplitBatches(script), null);
                    trans.Commit();
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region Helper

        private SqlCeConnection OpenConnection()
        {
            // The caller owns the returned open connection and must dispose it; each caller here
            // does so with using.
            SqlCeConnection cnn = new SqlCeConnection(ConnectionString);
            cnn.Open();
            return cnn;
        }

        #endregion
    }
}
