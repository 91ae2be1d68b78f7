using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using Melleren.Common;
using Melleren.DataAccess.SqlServerCe.Adapters;
using Melleren.Framework;

namespace Melleren.DataAccess.SqlServerCe {
    /// <summary>
    /// MELLEREN-Datenbank Suite: Hilfsmethoden bei der Arbeit mit Datenbank-Providern für Datenbanken vom Typ "SQL Server Mobile"
    /// PERSONAL/Expert-EDITION
    /// </summary>
    internal sealed class PlantSchemaAccess {
        #region Load

        /// <summary>
        /// Lädt alle Tabellen des Anlagendokuments einer Anlage aus der Datenbank.
        /// </summary>
        internal static void LoadSchema(string connectionString, PlantDocumentData data, Guid plantGuid) {
            // The connection is opened and closed here; the load runs without a transaction.
            using (SqlCeConnection cnn = new SqlCeConnection(connectionString)) {
                cnn.Open();

                List<SqlCeDataAdapter> adapters = CreateDataAdapters(cnn);
                // Every adapter's select is filtered by this plant, so only its rows are loaded
                // into data.
                ApplyAdapterSettings(adapters, null, plantGuid);

                foreach (SqlCeDataAdapter adapter in adapters) {
                    // Each adapter fills the table named in its first mapping; the order of the
                    // list decides the fill order.
                    string tableName = adapter.TableMappings[0].DataSetTable;
                    adapter.Fill(data, tableName);
                }
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Schreibt die Änderungen des Anlagendokuments (Löschen, Ändern, Einfügen) in die Datenbank.
        /// </summary>
        internal static void UpdateSchema(SqlCeDataAccess provider, PlantDocumentData data, SqlCeConnection cnn, SqlCeTransaction trans, bool overwrite) {
            // Die Datenbank hat nur einen [Plant]-Datensatz.
            {
                // Exactly one plant row is required, because its Guid scopes all writes; otherwise
                // the call returns without writing anything.
                if (data.Plant.Rows.Count != 1) {
                    FWTrace.TraceWarning("Das Dokument muss genau einen [PlantRow] Datensatz haben!");
                    return;
                }
            }

            // Plant bzw. dessen Datensatz im Dokument beschaffen...
            Guid plantGuid = data.Plant[0].PlantGuid;

            // Liste mit DataAdaptern erstellen (gemäß Erstellungsreihenfolge), um FKs zu berücksichtigen und  danach die ersten Einstellungen vornehmen.
            List<SqlCeDataAdapter> adapters = CreateDataAdapters(cnn);
            ApplyAdapterSettings(adapters, trans, plantGuid);


            // With overwrite set, the call always throws; only the incremental path writes.
            if (overwrite) {
                throw new NotImplementedException("overwrite is not implemented in this provider!");
            } else {
                FWTrace.TraceTodo("Verwendung von 'SpDisableForeignKeys' bei Aktualisierung vermeiden/optimieren!");

                // Prüfen, ob nur Änderungen (kein INSERT/DELETE) vorliegen.
                bool possibleBigLocking = HasOnlyUpdatedRows(data, adapters);

                // Folgender Weg der Aktualisierung ist ohne [SpDisableForeignKeys]
                provider.FireProgress("Gelöschte Dokumentdatensätze aktualisieren...", 0f);
                // Deletes go first and in reverse order, so child rows go before the rows they
                // refer to.
                DeleteRows(data, adapters);

                provider.FireProgress("Geänderte Dokumentdatensätze aktualisieren...", 0.333f);
                // Updates run after the deletes, so a changed key does not clash with a row that
                // is about to be deleted.
                UpdateRows(data, adapters);

                provider.FireProgress("Neue Dokumentdatensätze einfügen...", 0.666f);
                // Inserts go in list order, parents first, so foreign keys already exist when a
                // child row is written.
                InsertRows(data, adapters);

                provider.FireProgress("Dokumentänderungen werden bestätigt...", 0.90f);
                // Changes are accepted only after all three passes succeed; if a pass throws, the
                // row states stay pending so the save can be repeated.
                AcceptChanges(data, adapters);
            }
        }
        /// <summary>
        /// Prüft alle Datensätze je Adapter, ob nur Änderungen vorliegen.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool HasOnlyUpdatedRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                string tableName = adapter.TableMappings[0].DataSetTable;
                foreach (DataRow row in data.Tables[tableName].Rows) {
                    // A single added or deleted row in any mapped table makes the answer false.
                    if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Deleted)
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Führt für alle Adapter DataAdapter.Update(data) aus. Die Daten dürfen nur mit Update-Aktionen zu tun haben.
        /// </summary>
        /// <param name="data"></param>
        private static void UpdateAllRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                // Update over the whole DataSet mixes deletes and inserts per table, ignoring the
                // parent-child order that the separate passes keep.
                adapter.Update(data);
            }
        }

        /// <summary>
        /// Separate Löschoperationen in der nötigen umgekehrten Abfolge.
        /// </summary>
        /// <param name="data"></param>
        private static void DeleteRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            for (int i = adapters.Count - 1; i >= 0; i--) {
                SqlCeDataAdapter adapter = adapters[i];
                string tableName = adapter.TableMappings[0].DataSetTable;
                // Select with DataViewRowState.Deleted is needed, because deleted rows are not
                // returned by the default Select.
                adapter.Update(data.Tables[tableName].Select(null, null, DataViewRowState.Deleted));
            }
        }
        /// <summary>
        /// Separate Update-Operationen.
        /// </summary>
        /// <param name="data"></param>
        private static void UpdateRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                string tableName = adapter.TableMappings[0].DataSetTable;
                // ModifiedCurrent yields each changed row once, in its current version.
                adapter.Update(data.Tables[tableName].Select(null, null, DataViewRowState.ModifiedCurrent));
            }
        }

        /// <summary>
        /// Separate Insert-Operationen.
        /// </summary>
        /// <param name="data"></param>
        private static void InsertRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                string tableName = adapter.TableMappings[0].DataSetTable;
                adapter.Update(data.Tables[tableName].Select(null, null, DataViewRowState.Added));
            }
        }

        /// <summary>
        /// Manuelles Einfügen aller Datensätze eines Dokuments. Die Tabellendefinitionen dürfen keine Constraints haben!
        /// </summary>
        /// <param name="data"></param>
        /// <param name="adapters"></param>
        private static void InsertAllCurrentRows(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                string tableName = adapter.TableMappings[0].DataSetTable;
                // Plant hat kein Anlegen, sondern nur eine Aktualisierung...
                SqlCeCommand cmdInto = tableName == "Plant" ? adapter.UpdateCommand : adapter.InsertCommand;
                foreach (DataRow row in data.Tables[tableName].Rows) {
                    // Parameter der Adapters belegen:
                    foreach (SqlCeParameter param in cmdInto.Parameters) {
                        if (!String.IsNullOrEmpty(param.SourceColumn)) {
                            // A parameter without a source column keeps its preset value, e.g. the
                            // @PlantGuid set in ApplyAdapterSettings.
                            param.Value = row[param.SourceColumn];
                        }
                    }
                    // Executed straight away, without changing the row state; the rows stay Added
                    // or Modified.
                    cmdInto.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Bestätigt die Änderungen aller Tabellen, die von den Adaptern bedient werden.
        /// </summary>
        private static void AcceptChanges(PlantDocumentData data, List<SqlCeDataAdapter> adapters) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                string tableName = adapter.TableMappings[0].DataSetTable;
                data.Tables[tableName].AcceptChanges();
            }
        }


        /// <summary>
        /// Passt je Adaptersatz die Werte für Transaktion und Anlagenkennung an.
        /// </summary>
        private static void ApplyAdapterSettings(List<SqlCeDataAdapter> adapters, SqlCeTransaction trans, Guid plantGuid) {
            foreach (SqlCeDataAdapter adapter in adapters) {
                // All four commands need the same transaction, or SQL Server CE rejects the
                // command while a transaction is open on the connection.
                adapter.SelectCommand.Transaction = trans;
                adapter.InsertCommand.Transaction = trans;
                adapter.UpdateCommand.Transaction = trans;
                adapter.DeleteCommand.Transaction = trans;

                // Dabei denken wir an mehrere Anlagen: Verweise auf Anlage-Guid...
                SqlCeHelper.SetParameterValue(adapter.SelectCommand.Parameters["@PlantGuid"], plantGuid);
                SqlCeHelper.SetParameterValue(adapter.InsertCommand.Parameters["@PlantGuid"], plantGuid);
                SqlCeHelper.SetParameterValue(adapter.UpdateCommand.Parameters["@PlantGuid"], plantGuid);
                SqlCeHelper.SetParameterValue(adapter.DeleteCommand.Parameters["@PlantGuid"], plantGuid);
            }
        }


        /// <summary>
        /// Gibt eine Liste der konfigurierten DataAdapter für den Aufbau des Anlagendokuments zurück. Datenabschnitte sind wie folgt etabliert
        /// (dabei jene, die in anderen Tabellen als FK hinterlegt sind...):
        /// <list type="number">
        /// <item>
        /// <term>Layer</term>
        /// <description>Editable, TreeText, TreeImage, Mandatory, Description, Phase</description>
        /// </item>
        /// <item>
        /// <term>Period</term>
        /// <description>DateBeg, DateEnd, Description</description>
        /// </item>
        /// <item>
        /// <term>Plant</term>
        /// <description>PlantGuid, Name, Description, BmpFile, StartDate, DataInconsistency</description>
        /// </item>
        /// <item>
        /// <term>Component</term>
        /// <description>ComponentKey, Layer, TreeOrder, TreeText, TreeImage, Description, Param[Key], DateBeg, DateEnd, ApplicType</description>
        /// </item>
        /// <item>
        /// <term>Property</term>
        /// <description>ComponentKey, PropertyKey, TreeOrder, DateBeg, DateEnd, IsLifetime, Param[Key], Specific, Figure[Key], ConstProperty, 
        /// DyvalCase, ValueType, MCValueType, MCValue, MCChange, UseCtrl, IsSummator</description>
        /// </item>
        /// <item>
        /// <term>Shape</term>
        /// <description>ShapeKey, Fix, ShapeType, OrgLayer, Param[Key], DateBeg, DateEnd, Source, Preferred, IsRateParam, NoRateCalc, ParamSource, Specific,
        /// PropertyKey, Note, GraphId, CutoffSource, Normed, MCMaster, MCMasterRef, MCSlave, MCSlaveRef, IsXtendable, MaximumRange, NoteValueType, Prio, MinCapacity,
        /// MaxCapacity, DrivenOut, NoteY, NoteNorm, DateNorm, SumCapacity, Availability, Yearly, NoTimeCalc</description>
        /// </item>
        /// <item>
        /// <term>Flow</term>
        /// <description>ShapeKey, Param[Key], ProductCode, DateBeg, DateEnd, NullLevel</description>
        /// </item>
        /// <item>
        /// <term>Diagram</term>
        /// <description>ShapeKey, Kind, Position, ComponentKey, MaxFigures, LimitHighKey, LimitHighKnut, LimitLowKey, LimitLowKnut, AltPosition, AltDataBeg</description>
        /// </item>
        /// <item>
        /// <term>Figure</term>
        /// <description>FigureKey, Architecture, Editable, ValueType, IsLimitSlave, Description, IsAmount, Specific</description>
        /// </item>
        /// <item>
        /// <term>FigureValue</term>
        /// <description>FigureKey, Value</description>
        /// </item>
        /// <item>
        /// <term>ParamGroup</term>
        /// <description>ParamGroupKey, Description</description>
        /// </item>
        /// <item>
        /// <term>Param</term>
        /// <description>ParamKey, Param[GroupKey], Type, Extern, SourceKey, ImportNumber, Phase, Media, OfTechGrid, Specific, ParamNumber, Description, IntervalType,
        /// ElectMeter, IsOpState, TimeZone, TimeZoneSpecific, GridOperator, GridOperatorSpecific, StatSpecifier, OpTypeSpecifier, DataProviderSpecifier, LineType, 
        /// MeterPower, LoadAvgPower, Product, LegalMetrologyUnit, Stage, DataSeries, CalcDataBeg, CalcDataEnd, CalcPeriod, CalcSofix, CalcSofixDays, CalcSofix2ndFrequency,
        /// CalcSofix2ndDays, CalcCondition, ImportNumberFormat, OpState, IsUnleaded, FreezeDays, FlowNetIn, FlowNetRel, AtCapacity, NoLoadOut, IsFixedLimitOut,
        /// IsYearlyUseOut, SComponent, SProperty, SubNetwork, SubnetworkSpecific, UsePriority, EscoLoss, UseLicense, IsWasteHeat, IsShapeLimitOut, UAssFKey, UAssFKnut, 
        /// UHigAllFKey, UHigAllFKnut</description>
        /// </item>
        /// <item>
        /// <term>ImportDefinition</term>
        /// <description>ImportType, Ident, ValueSpec, DateSpec, TimeSpec, ValuesSpec, Options, TimeSync, ImportUnit, TargetUnit</description>
        /// </item>
        /// <item>
        /// <term>ImportRef</term>
        /// <description>ImportType, Ident, ParamKey[InternKey], ISpec, DataProvider, ProviderSpecific, ReadingSpec, PhysicalUnit</description>
        /// </item>
        /// <item>
        /// <term>Report</term>
        /// <description>ReportKey, PlantGuid, Description, Definition, BeginDate, EndDate, ScheduleGroup, LastRun, Message, Width, Height, ReportGroup</description>
        /// </item>
        /// <item>
        /// <term>Chart</term>
        /// <description>ChartKey, Description, Definition, ChartGroup</description>
        /// </item>
        /// <item>
        /// <term>ExportDefinition</term>
        /// <description>ExportType, ExportGroup, TargetHost, TargetDir, TargetFile, ImportType, TransferType, ExportStart, ExportLast, ExportInterval</description>
        /// </item>
        /// <item>
        /// <term>UiParamGroup</term>
        /// <description>UiGroupKey, Title, ParentKey, List</description>
        /// </item>
        /// <item>
        /// <term>UiParam</term>
        /// <description>ParamKey, Param[Group], Type, Restrict, Extern, Magic, ImportNumber, OpState, Phase, GridOperator, StatSpecifier, 
        /// DataProviderSpecifier, SourceKey, Media, Product, LegalMetrologyUnit, FreezeDays, Specific, ParamNumber, UsePriority, NoLoadOut, 
        /// IsFixedLimitOut,  IsYearlyUseOut, UseLicense, EscoLoss, TimeZone, TimeZoneSpecific, Stage, IntervalType, OpTypeSpecifier, Description</description>
        /// </item>
        /// </list>
        /// </summary>
        private static List<SqlCeDataAdapter> CreateDataAdapters(SqlCeConnection cnn) {
            // The order is the foreign-key order, parents before children: insert and update
            // follow it, delete runs it backwards. A new table must be added after the tables it
            // refers to.
            return
                new List<SqlCeDataAdapter>{
                    new LayerTableAdapter(cnn).Adapter,
                    new PeriodTableAdapter(cnn).Adapter,
                    new PlantTableAdapter(cnn).Adapter,
                    new ComponentTableAdapter(cnn).Adapter,
                    new PropertyTableAdapter(cnn).Adapter,
                    new ShapeTableAdapter(cnn).Adapter,
                    new FlowTableAdapter(cnn).Adapter,
                    new DiagramTableAdapter(cnn).Adapter,
                    new FigureTableAdapter(cnn).Adapter,
                    new FigureValueTableAdapter(cnn).Adapter,
                    new ParamGroupTableAdapter(cnn).Adapter,
                    new ParamTableAdapter(cnn).Adapter,
                    new ImportDefinitionTableAdapter(cnn).Adapter,
                    new ImportRefTableAdapter(cnn).Adapter,
                    new ReportTableAdapter(cnn).Adapter,
                    new ChartTableAdapter(cnn).Adapter,
                    new ExportDefinitionTableAdapter(cnn).Adapter,
                    new UiParamGroupTableAdapter(cnn).Adapter,
                    new UiParamTableAdapter(cnn).Adapter,
                };
        }
        #endregion
    }
}
