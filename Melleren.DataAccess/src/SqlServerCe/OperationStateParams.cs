using System;
using System.Data.SqlServerCe;
using Melleren.Common;
using Melleren.DataAccess.SqlServerCe.Adapters;
using System.Globalization;

namespace Melleren.DataAccess.SqlServerCe {
    internal class OperationStateParams {

        #region Update

        /// <summary>
        /// Ergänzt die Messwerte von Betriebsstundenparametern bis zum aktuellen Tag.
        /// <para>Da Messwerte von Betriebsstundenparametern nicht gemessen, sondern aus dem letzten verfügbaren Messwert abgeleitet
        /// werden, ist das datengetreue Vorhandensein dieser Parameter im Kern nicht gegeben. Aufgrund fehlender Masteninformationen 
        /// (Primärschlüssel und Fremdschlüssel) während der Arbeit mit einem <see cref="SqlCeConnection"/> ist somit eine Bereitstellung
        /// dieser fehlenden Messwerte in Form eines Datenbankjobs nicht möglich.</para>
        /// <para>Für Betriebsstundenparameter werden allerdings Messwerte ab dem Tage ihres Betriebsbeginns bis zum aktuellen Tage benötigt.
        /// Die Abarbeitung erfolgt datumsweise für alle Parameter, die als Messwerte nur Datum und Zeit ohne nachfolgende Werte enthalten.</para>
        /// </summary>
        internal static void Update(SqlCeConnection cnn, Guid plantGuid) {
            // Only parameters with IsOpState=1 are considered; the others get no filled-up days.
            PlantDocumentData.ParamDataTable paramDataTable = QueryOpStateParams(cnn, plantGuid);

            foreach (PlantDocumentData.ParamRow paramRow in paramDataTable) {
                if (!paramRow.IsParamTypeNull()) {
                    string paramType = paramRow.ParamType;
                    // The type is compared with the full CLR name, e.g. "System.Double"; any other
                    // type is skipped.
                    if (paramType == typeof(Double).FullName || paramType == typeof(String).FullName) {
                        // Betriebsstundenparameter gibt es nur als System.String oder System.Double
                        DateTime endDate = DateTime.Now.Date;
                        string paramKey = paramRow.ParamKey;
                        PlantDocumentData.RecValueRow recValueRow = QueryLastRecValue(cnn, plantGuid, paramKey, paramType, endDate);
                        if (recValueRow != null) {
                            // The last reading is copied forward. Example: last RecDate 2.3. and
                            // today 5.3. give rows for 3.3., 4.3. and 5.3.; a last reading dated
                            // today gives none.
                            DateTime lastDay = recValueRow.RecDate;
                            // Date drops the time of the last reading, so the copies land at
                            // midnight even when the source was at another hour.
                            DateTime currentDay = lastDay.AddDays(1).Date;
                            for (DateTime dt = currentDay; dt <= endDate; dt = dt.AddDays(1)) {
                                UpdateRecValueRow(cnn, plantGuid, paramKey, recValueRow, dt);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Helper

        /// <summary>
        /// Holt alle Parameter eines Betriebsstundendokuments mit <see cref="PlantDocumentData.ParamRow.IsOpState"/> gleich <c>true</c>.
        /// </summary>
        /// <param name="cnn">Datenbankverbindung (geöffnet)</param>
        /// <param name="plantGuid">Die Anlagenkennung</param>
        /// <returns>Die Liste der zugeordneten Parameter (Schema <see cref="PlantDocumentData.ParamDataTable"/>)</returns>
        private static PlantDocumentData.ParamDataTable QueryOpStateParams(SqlCeConnection cnn, Guid plantGuid) {
            PlantDocumentData.ParamDataTable result = new PlantDocumentData.ParamDataTable();

            ParamTableAdapter adapter = new ParamTableAdapter(cnn);
            adapter.Adapter.SelectCommand.CommandText = String.Format("SELECT * FROM Param WHERE PlantGuid='{0}' AND IsOpState=1", plantGuid);
            adapter.Adapter.Fill(result);

            return result;
        }

        /// <summary>
        /// Holt einen (den letzten) Messwert aus der Datenbank. Es kommen aber nur Messwerte für Geräte vom Typ System.String
        /// oder System.Double in Frage. Die Gerätemessanforderung ist, dass bei Geräten vom Betriebsstundentyp ein Messwert zur
        /// Vollstunde vorhanden ist. Es kann nicht unterschieden werden, ob nach einem Geräte- bzw. Anlagenstillstand die Messwertgenerierung
        /// wieder auflebt oder nicht.
        /// </summary>
        /// <param name="cnn">Datenbankverbindung (geöffnet)</param>
        /// <param name="plantGuid">Die Anlagenkennung</param>
        /// <param name="paramKey">Die Geräteindividualisierung</param>
        /// <param name="paramType">Geräte-/Messwerttyp</param>
        /// <param name="endDate">Der Zeitpunkt des letzten Datums des Datenbeschaffungsumfangs</param>
        /// <returns>null wenn nicht gefunden</returns>
        private static PlantDocumentData.RecValueRow QueryLastRecValue(SqlCeConnection cnn, Guid plantGuid, string paramKey, string paramType, DateTime endDate) {
            // MAX over all rows of the key, whether or not they hold a value; the result is DBNull
            // when the key has no rows.
            SqlCeCommand cmd = new SqlCeCommand() { Connection = cnn, CommandText = String.Format("SELECT MAX(RecDate) AS MaxDate FROM RecValue WHERE PlantGuid='{0}' AND ParamKey=@ParamKey", plantGuid) };
            cmd.Parameters.AddWithValue("@ParamKey", paramKey ?? String.Empty);
            object lastTime = cmd.ExecuteScalar();
            if (lastTime == Convert.DBNull) {
                return null;
            }
            PlantDocumentData.RecValueDataTable dataTable = new PlantDocumentData.RecValueDataTable();
            string sqlLastTime = DbUtil.ToSqlDateString((DateTime)lastTime);
            string sqlEndTime = DbUtil.ToSqlDateString(endDate);
            RecValueTableAdapter adapter = new RecValueTableAdapter(cnn);
            if (paramType == typeof(String).FullName) {
                // The row must lie exactly at the maximum date. If that newest row has no value
                // (empty OrgValue or null NumValue), nothing is returned and no days are filled,
                // even if older rows have values.
                adapter.Adapter.SelectCommand.CommandText =
                    String.Format("SELECT * FROM RecValue WHERE PlantGuid='{0}' ", plantGuid) +
                    "AND ParamKey=@ParamKey AND RecDate = " + sqlLastTime + " AND LEN(OrgValue) > 0 AND RecDate <= " + sqlEndTime;
            } else if (paramType == typeof(Double).FullName) {
                adapter.Adapter.SelectCommand.CommandText =
                    String.Format("SELECT * FROM RecValue WHERE PlantGuid='{0}' ", plantGuid) +
                    "AND ParamKey=@ParamKey AND RecDate = " + sqlLastTime + " AND (NumValue IS NOT NULL) AND RecDate <= " + sqlEndTime;
            } else {
                return null;
            }
            // The adapter's default parameters are replaced so that only @ParamKey is bound to the
            // new text.
            adapter.Adapter.SelectCommand.Parameters.Clear();
            adapter.Adapter.SelectCommand.Parameters.AddWithValue("@ParamKey", paramKey ?? String.Empty);
            adapter.Adapter.Fill(dataTable);
            if (dataTable.Rows.Count > 0) {
                // When several rows share the maximum date, the first one the table delivers is
                // used.
                return (PlantDocumentData.RecValueRow)dataTable[0];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Schreibt einen Messwert im Tagesrhythmus.
        /// </summary>
        /// <param name="cnn">Datenbankverbindung (geöffnet)</param>
        /// <param name="plantGuid">Die Anlagenkennung</param>
        /// <param name="paramKey">Die Geräteindividualisierung</param>
        /// <param name="recValueRow">Die Messwertqelle</param>
        /// <param name="dt">Der Zeitpunkt der zu ergänzenden Messwertanforderung</param>
        private static void UpdateRecValueRow(SqlCeConnection cnn, Guid plantGuid, string paramKey, PlantDocumentData.RecValueRow recValueRow, DateTime dt) {
            SqlCeCommand cmd = new SqlCeCommand() { Connection = cnn };
            cmd.Parameters.AddWithValue("@ParamKey", paramKey ?? String.Empty);

            // Ggf. vorhandene Messwerte für dt entfernen!
            string sqlDt = DbUtil.ToSqlDateString(dt);
            // Deleting first makes the call repeatable: running Update twice on one day leaves one
            // row per day, not two.
            cmd.CommandText = String.Format("DELETE FROM RecValue WHERE PlantGuid='{0}' AND ParamKey=@ParamKey AND RecDate={1}", plantGuid, sqlDt);
            cmd.ExecuteNonQuery();

            string sqlOrgValue = "null";
            if (!recValueRow.IsOrgValueNull()) {
                sqlOrgValue = "@OrgValue";
                cmd.Parameters.AddWithValue("@OrgValue", recValueRow.OrgValue);
            }
            string sqlNumValue = "null";
            if (!recValueRow.IsNumValueNull()) {
                // The invariant culture keeps the decimal point, e.g. 1234.5 stays "1234.5" and
                // not "1234,5", which would split the VALUES list.
                sqlNumValue = recValueRow.NumValue.ToString(CultureInfo.InvariantCulture) ?? "";
            }

            // Messwert für dt schreiben..., ImportBatchId=null, weil es wirklich nicht von einem Import kommt..., sonst Messwerte löschen beim Reimport! MELLEREN-40781! 
            cmd.CommandText = "INSERT INTO RecValue (PlantGuid,ParamKey,RecDate,ImportBatchId,OrgValue,NumValue) " +
                String.Format("VALUES('{0}', @ParamKey, {1}, null, {2}, {3})", plantGuid, sqlDt, sqlOrgValue, sqlNumValue);
            cmd.ExecuteNonQuery();
        }
        #endregion
    }
}
