/*
 * Reads and writes one plant's data in a SQL Server database. The plant schema goes through
 * PlantSchemaAccess, protocols go through ProtocolAccess, and recorded values use text SQL against
 * RecValue, with the lock date stored as a row in SysVars. Each public method opens its own
 * connection through SqlHelper.GetConnection and disposes it before returning. Multi-step writes
 * run in one transaction that is committed at the end, or rolled back with the exception rethrown.
 * The methods that write schema, values, locks, protocols or plant deletions first check
 * DataAccessUtil.IsReadOnly, and if it is set they return without effect or error. The value
 * methods also read the lock date first, so rows on locked days are skipped or left out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Melleren.Common;
using Melleren.DataAccess.SqlServer;
using Melleren.Framework;

namespace Melleren.DataAccess
{
    /// <summary>
    /// Datenbankschnittstelle für Datenbanken auf einem SQL Server. Das Anlagendokument wird über die
    /// gespeicherten Prozeduren der Datenbank gelesen und geschrieben (SqlServer.PlantSchemaAccess), die
    /// Betriebsdaten über Textkommandos.
    /// </summary>
    public class SqlDataAccess : DataAccessBase
    {
        /// <summary>
        /// Column list used by FillRecValues. Stamp is read into the table, but none of the write
        /// commands built in CreateRecValueWriter set it.
        /// </summary>
        private const string RecValueColumns = "ParamKey, RecDate, ImportBatchId, OrgValue, NumValue, Stamp";

        /// <summary>
        /// Only stores the string; no connection is opened until a method needs one.
        /// </summary>
        public SqlDataAccess(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #region Version, Metainformationen

        public override DbVersionInfo QueryDbVesion()
        {
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                return DbUtil.QueryDbVersionInfo(cnn, null);
            }
        }

        public override DbMetaInfo QueryDbMetaInfo()
        {
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                return DbUtil.QueryDbMetaInfo(cnn, null);
            }
        }

        #endregion

        #region LoadPlantSchema, SavePlantSchema

        /// <summary>
        /// Loading goes entirely through PlantSchemaAccess, which receives the connection string
        /// rather than an open connection.
        /// </summary>
        public override void LoadPlantSchema(PlantDocumentData data, Guid plantGuid)
        {
            PlantSchemaAccess.LoadSchema(ConnectionString, data, plantGuid);
        }

        public override void SavePlantSchema(PlantDocumentData data)
        {
            // In read-only mode the save returns silently, so callers cannot tell a skipped save
            // from a successful one.
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                // The schema update and the commit share one transaction. If UpdateSchema throws,
                // the rollback undoes every change it made before the exception is rethrown.
                SqlTransaction trans = cnn.BeginTransaction();
                try
                {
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
            // Resolves the period to its FirstDay and LastDay, so the loaded range is whatever
            // those two days span.
            PlantDocumentData.PeriodRow period = data.Period.FindByPeriodId(periodId);
            if (period == null)
            {
                throw new ArgumentException(String.Format("Der Zeitraum {0} ist im Dokument nicht vorhanden.", periodId), "periodId");
            }
            LoadRecordedValues(data, period.FirstDay, period.LastDay);
        }

        public override void LoadRecordedValues(PlantDocumentData data, DateTime firstDay, DateTime lastDay)
        {
            // Documents with other than a single plant are ignored without loading or raising
            // progress events.
            if (!DataAccessUtil.HasSinglePlant(data))
            {
                return;
            }
            FireProgress("Betriebsdaten werden geladen...", 0f);
            // Rows are filled into the document's own RecValue table for the plant in the
            // document's only Plant row.
            FillRecValues(data.RecValue, data.Plant[0].PlantGuid, firstDay, lastDay, null);
            FireProgress("Betriebsdaten geladen.", 1f);
        }

        public override PlantDocumentData.RecValueDataTable LoadRecordedValues(Guid plantGuid, DateTime firstDay, DateTime lastDay, ValueBase vBase)
        {
            // A null paramKey means FillRecValues applies no ParamKey filter, so all parameters in
            // the range are loaded.
            return LoadRecordedValuesByParamKey(plantGuid, firstDay, lastDay, vBase, null);
        }

        public override PlantDocumentData.RecValueDataTable LoadRecordedValuesByParamKey(Guid plantGuid, DateTime firstDay, DateTime lastDay, ValueBase vBase, string paramKey)
        {
            // Fills a new, detached table rather than a document table. The filled table is then
            // handed to DataAccessUtil.ToValueBase with vBase, and that method's result is
            // returned.
            PlantDocumentData.RecValueDataTable table = new PlantDocumentData.RecValueDataTable();
            FillRecValues(table, plantGuid, firstDay, lastDay, paramKey);
            return DataAccessUtil.ToValueBase(table, vBase);
        }

        private void FillRecValues(PlantDocumentData.RecValueDataTable table, Guid plantGuid, DateTime firstDay, DateTime lastDay, string paramKey)
        {
            // The range is half-open: RecDate must be at or after @FirstDay and strictly before
            // @EndDay. @FirstDay uses firstDay.Date, so a time of day passed in firstDay is
            // dropped. For example, 3 May 14:00 becomes 3 May 00:00.
            string sql = "SELECT " + RecValueColumns + " FROM RecValue WHERE PlantGuid = @PlantGuid AND RecDate >= @FirstDay AND RecDate < @EndDay";
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@PlantGuid", plantGuid));
            parameters.Add(new SqlParameter("@FirstDay", FWUtil.SqlAdjustDate(firstDay.Date)));
            parameters.Add(new SqlParameter("@EndDay", FWUtil.SqlAdjustDate(DataAccessUtil.EndOfDays(lastDay))));
            // The filter is added only for a non-null key; an empty string still filters, for
            // ParamKey = ''.
            if (paramKey != null)
            {
                sql += " AND ParamKey = @ParamKey";
                parameters.Add(new SqlParameter("@ParamKey", paramKey));
            }
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(SqlHelper.CreateCommand(cnn, null, CommandType.Text, sql, parameters.ToArray())))
            {
                // The connection is already open, so Fill leaves it open and the using block
                // closes it. Rows are added to whatever the table already holds.
                adapter.Fill(table);
            }
        }

        /// <summary>
        /// Auf dem SQL Server ergänzt ein Datenbankjob die Messwerte der Betriebsstundenparameter (siehe
        /// SqlServerCe.OperationStateParams); hier ist nichts zu tun.
        /// </summary>
        public override void UpdateOperationStateParams(Guid plantGuid)
        {
        }

        #endregion

        #region SaveRecordedValues, DeleteRecValues, ImportRecValues

        public override void SaveRecordedValues(PlantDocumentData data)
        {
            if (!DataAccessUtil.HasSinglePlant(data))
            {
                return;
            }
            SaveRecordedValues(data.Plant[0].PlantGuid, data.RecValue);
        }

        public override void SaveRecordedValues(Guid plantGuid, PlantDocumentData.RecValueDataTable table)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            // Read once per save; every pending row is compared against this one value.
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            List<DataRow> rows = new List<DataRow>();
            // Only added, modified and deleted rows are taken; unchanged rows never reach the
            // database.
            foreach (DataRow row in table.Select(null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted))
            {
                // The Current version of a deleted row cannot be read in ADO.NET, so its date is
                // taken from the Original version.
                DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                if (DataAccessUtil.IsLocked((DateTime)row["RecDate", version], lockedDate))
                {
                    // Locked rows are marked with a RowError and are not passed to the adapter, so
                    // they keep their pending state in the table.
                    row.RowError = RowErrorSkipedLockedRecord;
                    continue;
                }
                rows.Add(row);
            }
            // When every pending row is locked, or none is pending, no connection is opened and no
            // progress is reported.
            if (rows.Count == 0)
            {
                return;
            }

            FireProgress("Betriebsdaten werden gespeichert...", 0f);
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                SqlTransaction trans = cnn.BeginTransaction();
                try
                {
                    using (SqlDataAdapter adapter = CreateRecValueWriter(cnn, trans, plantGuid))
                    {
                        // Update dispatches each row by its RowState to the insert, update or
                        // delete command. The commands are bound to trans, so all rows commit
                        // together or none do.
                        adapter.Update(rows.ToArray());
                    }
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
        /// Schreibkommandos für RecValue, wie sie der SQL-CE-Adapter (RecValueTableAdapter) verwendet.
        /// </summary>
        private static SqlDataAdapter CreateRecValueWriter(SqlConnection cnn, SqlTransaction trans, Guid plantGuid)
        {
            // All three commands take PlantGuid from a fixed parameter, not from the row.
            // UpdateCommand and DeleteCommand find the stored row by plant plus the row's Original
            // ParamKey and RecDate. This lets an update change the key or the date.
            SqlDataAdapter adapter = new SqlDataAdapter();
            adapter.InsertCommand = SqlHelper.CreateCommand(cnn, trans, CommandType.Text,
                "INSERT INTO [RecValue] ([PlantGuid], [ParamKey], [RecDate], [ImportBatchId], [OrgValue], [NumValue]) VALUES (@PlantGuid, @ParamKey, @RecDate, @ImportBatchId, @OrgValue, @NumValue)",
                PlantParameter(plantGuid), ValueParameter("@ParamKey", SqlDbType.NVarChar, "ParamKey", DataRowVersion.Current),
                ValueParameter("@RecDate", SqlDbType.DateTime, "RecDate", DataRowVersion.Current),
                ValueParameter("@ImportBatchId", SqlDbType.Int, "ImportBatchId", DataRowVersion.Current),
                ValueParameter("@OrgValue", SqlDbType.NVarChar, "OrgValue", DataRowVersion.Current),
                ValueParameter("@NumValue", SqlDbType.Float, "NumValue", DataRowVersion.Current));
            adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, trans, CommandType.Text,
                "UPDATE [RecValue] SET [ParamKey] = @ParamKey, [RecDate] = @RecDate, [ImportBatchId] = @ImportBatchId, [OrgValue] = @OrgValue, [NumValue] = @NumValue WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey) AND ([RecDate] = @Original_RecDate))",
                PlantParameter(plantGuid), ValueParameter("@ParamKey", SqlDbType.NVarChar, "ParamKey", DataRowVersion.Current),
                ValueParameter("@RecDate", SqlDbType.DateTime, "RecDate", DataRowVersion.Current),
                ValueParameter("@ImportBatchId", SqlDbType.Int, "ImportBatchId", DataRowVersion.Current),
                ValueParameter("@OrgValue", SqlDbType.NVarChar, "OrgValue", DataRowVersion.Current),
                ValueParameter("@NumValue", SqlDbType.Float, "NumValue", DataRowVersion.Current),
                ValueParameter("@Original_ParamKey", SqlDbType.NVarChar, "ParamKey", DataRowVersion.Original),
                ValueParameter("@Original_RecDate", SqlDbType.DateTime, "RecDate", DataRowVersion.Original));
            adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, trans, CommandType.Text,
                "DELETE FROM [RecValue] WHERE (([PlantGuid] = @PlantGuid) AND ([ParamKey] = @Original_ParamKey) AND ([RecDate] = @Original_RecDate))",
                PlantParameter(plantGuid), ValueParameter("@Original_ParamKey", SqlDbType.NVarChar, "ParamKey", DataRowVersion.Original),
                ValueParameter("@Original_RecDate", SqlDbType.DateTime, "RecDate", DataRowVersion.Original));
            return adapter;
        }

        private static SqlParameter PlantParameter(Guid plantGuid)
        {
            // A new parameter is created on each call because a SqlParameter can belong to only
            // one command's parameter collection at a time. It has no SourceColumn, so the adapter
            // never overwrites its value from a row.
            return new SqlParameter("@PlantGuid", SqlDbType.UniqueIdentifier) { Value = plantGuid };
        }

        private static SqlParameter ValueParameter(string name, SqlDbType type, string sourceColumn, DataRowVersion version)
        {
            // SourceColumn and SourceVersion make the adapter read the value from that column of
            // each row, in the given row version.
            return new SqlParameter(name, type) { SourceColumn = sourceColumn, SourceVersion = version };
        }

        public override void DeleteRecValues(Guid plantGuid)
        {
            // Covers the whole time range; the three-argument overload raises the start to the
            // first unlocked day, so locked values survive.
            DeleteRecValues(plantGuid, DateTime.MinValue, DateTime.MaxValue);
        }

        public override void DeleteRecValues(Guid plantGuid, DateTime firstDay, DateTime lastDay)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            // Deletion starts no earlier than the first unlocked day. A requested start inside the
            // locked period is moved forward to FirstUnlocked(lockedDate).
            DateTime first = firstDay.Date;
            if (first < DataAccessUtil.FirstUnlocked(lockedDate))
            {
                first = DataAccessUtil.FirstUnlocked(lockedDate);
            }
            // Runs on its own connection without a transaction, using the same half-open range as
            // FillRecValues.
            SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text,
                "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND RecDate >= @FirstDay AND RecDate < @EndDay",
                new SqlParameter("@PlantGuid", plantGuid),
                new SqlParameter("@FirstDay", FWUtil.SqlAdjustDate(first)),
                new SqlParameter("@EndDay", FWUtil.SqlAdjustDate(DataAccessUtil.EndOfDays(lastDay))));
        }

        public override DateTime GetRecValuesLockedDate(Guid plantGuid)
        {
            // If no SysVars row exists, ExecuteScalar returns null, and that null is what
            // ParseLockedDate receives.
            object value = SqlHelper.ExecuteScalar(ConnectionString, CommandType.Text, "SELECT SValue FROM SysVars WHERE Name = @Name",
                new SqlParameter("@Name", DataAccessUtil.LockedDateVarName(plantGuid)));
            return DataAccessUtil.ParseLockedDate(value);
        }

        public override void SetRecValuesLockedDate(Guid plantGuid, DateTime dt)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            string name = DataAccessUtil.LockedDateVarName(plantGuid);
            // The old entry is deleted and a new one inserted, on separate connections without a
            // transaction. A dt of DateTime.MinValue therefore removes the lock entry and stores
            // nothing.
            SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, "DELETE FROM SysVars WHERE Name = @Name", new SqlParameter("@Name", name));
            if (dt > DateTime.MinValue)
            {
                SqlHelper.ExecuteNonQuery(ConnectionString, CommandType.Text, "INSERT INTO SysVars (Name, SValue) VALUES (@Name, @SValue)",
                    new SqlParameter("@Name", name), new SqlParameter("@SValue", DataAccessUtil.FormatLockedDate(dt)));
            }
        }

        public override void ImportRecValues(PlantDocumentData.RecValueDataTable dtRecValues, Guid plantGuid)
        {
            if (DataAccessUtil.IsReadOnly())
            {
                return;
            }
            // The lock date limits both the batch delete below and the rows ImportRows handles,
            // and it is passed on to MarkImported.
            DateTime lockedDate = GetRecValuesLockedDate(plantGuid);
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                SqlTransaction trans = cnn.BeginTransaction();
                try
                {
                    // Removes earlier values of the same import batch, but only from the first
                    // unlocked day onward, so locked values of that batch stay.
                    SqlCommand deleteBatch = SqlHelper.CreateCommand(cnn, trans, CommandType.Text,
                        "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND ImportBatchId = @ImportBatchId AND RecDate >= @FirstDay",
                        PlantParameter(plantGuid), new SqlParameter("@ImportBatchId", SqlDbType.Int),
                        new SqlParameter("@FirstDay", FWUtil.SqlAdjustDate(DataAccessUtil.FirstUnlocked(lockedDate))));
                    // Removes any stored value with the same plant, key and date before the
                    // insert, so a re-imported value replaces the old one instead of adding a
                    // duplicate.
                    SqlCommand deleteValue = SqlHelper.CreateCommand(cnn, trans, CommandType.Text,
                        "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid AND ParamKey = @ParamKey AND RecDate = @RecDate",
                        PlantParameter(plantGuid), new SqlParameter("@ParamKey", SqlDbType.NVarChar, 50), new SqlParameter("@RecDate", SqlDbType.DateTime));
                    // Only the insert command of the writer is used; its parameters keep the
                    // SourceColumn settings from ValueParameter.
                    SqlCommand insert = CreateRecValueWriter(cnn, trans, plantGuid).InsertCommand;

                    // ImportRows drives the import with the lock date and progress callback. It
                    // calls the first delegate with a batch id and the second with a row; every
                    // command runs on cnn inside trans.
                    DataAccessUtil.ImportRows(dtRecValues, lockedDate, FireProgress,
                        batchId => { deleteBatch.Parameters["@ImportBatchId"].Value = batchId; deleteBatch.ExecuteNonQuery(); },
                        row => {
                            deleteValue.Parameters["@ParamKey"].Value = row.ParamKey;
                            deleteValue.Parameters["@RecDate"].Value = row.RecDate;
                            deleteValue.ExecuteNonQuery();
                            // Copies each row column into the insert parameter named by its
                            // SourceColumn. @PlantGuid has no SourceColumn, so it keeps plantGuid.
                            foreach (SqlParameter p in insert.Parameters)
                            {
                                if (!String.IsNullOrEmpty(p.SourceColumn))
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
            // Reached only after a successful commit; if anything failed, the rethrown exception
            // skips this call.
            DataAccessUtil.MarkImported(dtRecValues, lockedDate);
        }

        #endregion

        #region Protocols

        public override void LoadProtocols(PlantDocumentData data)
        {
            if (DataAccessUtil.HasSinglePlant(data))
            {
                ProtocolAccess.LoadProtocols(ConnectionString, data, data.Plant[0].PlantGuid);
            }
        }

        public override void SaveProtocols(PlantDocumentData data)
        {
            // Protocols are written only when writing is allowed and the document holds a single
            // plant; otherwise nothing happens.
            if (!DataAccessUtil.IsReadOnly() && DataAccessUtil.HasSinglePlant(data))
            {
                ProtocolAccess.UpdateProtocols(ConnectionString, data, data.Plant[0].PlantGuid);
            }
        }

        public override void AddProtocol(Guid plantGuid, string pType, DateTime dt, DateTime first, DateTime last, int recCount, string sProtocol, string sUserInfo)
        {
            if (!DataAccessUtil.IsReadOnly())
            {
                ProtocolAccess.AddProtocol(ConnectionString, plantGuid, pType, dt, first, last, recCount, sProtocol, sUserInfo);
            }
        }

        #endregion

        #region LoadReportTemplateData

        public override void LoadReportTemplateData(PlantDocumentData.ReportRow reportRow, Guid plantGuid)
        {
            // If no report row matches, ExecuteScalar returns null, and that null is passed to
            // SetTemplateData.
            object value = SqlHelper.ExecuteScalar(ConnectionString, CommandType.Text,
                "SELECT TemplateData FROM Report WHERE PlantGuid = @PlantGuid AND ReportKey = @ReportKey",
                new SqlParameter("@PlantGuid", plantGuid), new SqlParameter("@ReportKey", reportRow.ReportKey));
            DataAccessUtil.SetTemplateData(reportRow, value);
        }

        #endregion

        #region RunDatabaseScript, GetPlantList, DeletePlant, CreateSchema

        /// <summary>
        /// Führt die Abschnitte eines Skripts (getrennt durch GO) aus; die Meldungen des Servers (PRINT) und
        /// die Anzahl betroffener Datensätze werden zurückgegeben.
        /// </summary>
        public override string RunDatabaseScript(string script)
        {
            StringBuilder output = new StringBuilder();
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                // The handler is attached before any batch runs, so PRINT messages from every
                // batch are collected. They are interleaved with the count lines in the order the
                // server delivers them.
                cnn.InfoMessage += (sender, e) => output.AppendLine(e.Message);
                List<string> batches = DataAccessUtil.SplitBatches(script);
                // Batches run one after another on the same connection without a transaction. If a
                // batch throws, the earlier batches stay applied and the output so far is lost.
                for (int i = 0; i < batches.Count; i++)
                {
                    using (SqlCommand cmd = SqlHelper.CreateCommand(cnn, null, CommandType.Text, batches[i]))
                    {
                        int count = cmd.ExecuteNonQuery();
                        // ExecuteNonQuery returns -1 for statements that report no row count, such
                        // as CREATE TABLE. Math.Max turns that into 0, so such a batch reads "0
                        // Datensätze". Batches are numbered from 1.
                        output.AppendLine(String.Format("Anweisung {0}: {1} Datensätze betroffen.", i + 1, Math.Max(count, 0)));
                    }
                }
            }
            return output.ToString();
        }

        public override PlantListDictionary GetPlantList()
        {
            PlantListDictionary list = new PlantListDictionary();
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                // The loader gets an open connection and no transaction.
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
            using (SqlConnection cnn = SqlHelper.GetConnection(ConnectionString))
            {
                SqlTransaction trans = cnn.BeginTransaction();
                try
                {
                    // The procedure removes the document tables; values, protocols and the lock follow.
                    SqlHelper.ExecuteNonQuery(trans, "SpDeletePlantDocument", plantGuid);
                    // Each statement gets a fresh PlantParameter, since a parameter cannot be
                    // added to two commands.
                    foreach (string sql in new string[] {
                        "DELETE FROM RecValue WHERE PlantGuid = @PlantGuid",
                        "DELETE FROM Protocol WHERE PlantGuid = @PlantGuid" })
                    {
                        using (SqlCommand cmd = SqlHelper.CreateCommand(cnn, trans, CommandType.Text, sql, PlantParameter(plantGuid)))
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // The plant's lock-date entry in SysVars is removed in the same transaction as
                    // its values and protocols.
                    using (SqlCommand cmd = SqlHelper.CreateCommand(cnn, trans, CommandType.Text, "DELETE FROM SysVars WHERE Name = @Name",
                        new SqlParameter("@Name", DataAccessUtil.LockedDateVarName(plantGuid))))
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

        /// <summary>
        /// Das Schema einer SQL-Server-Datenbank legt das Datenbank-Setup (MellerenServerUtil) an.
        /// </summary>
        public override void CreateSchema()
        {
            // Always throws; no schema is created through this class.
            throw new NotSupportedException("Das Datenbankschema eines SQL Servers wird mit dem Datenbank-Setup (MellerenServerUtil) angelegt.");
        }

        #endregion
    }
}
