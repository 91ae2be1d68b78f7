using System;
using Melleren.Common;
using Melleren.Framework;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Melleren.DataAccess.SqlServer
{
	// TOC: Lade-/Aktualisierungsmethoden
	//
	// public PlantSchemaAccess()
	// internal static void LoadSchema(string connectionString, PlantDocumentData data, Guid plantGuid)
	// internal static void UpdateSchema(SqlDataAccess provider, PlantDocumentData data, SqlConnection cnn, SqlTransaction trans, bool overwrite)
	// private static bool HasOnlyUpdatedRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void UpdateAllRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void DeleteRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void UpdateRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void InsertRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void InsertAllCurrentRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void AcceptChanges(PlantDocumentData data, List<SqlDataAdapter> adapters)
	// private static void ApplyAdapterSettings(List<SqlDataAdapter> adapters, SqlTransaction trans, Guid plantGuid)
	// private static List<SqlDataAdapter> CreateDataAdapters(SqlConnection cnn)
	// private static SqlDataAdapter GetPeriodAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetLayerAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetPlantAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetComponentAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetPropertyAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetShapeAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetFlowAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetDiagramAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetFigureAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetFigureValueAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetParamGroupAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetParamAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetImportDefinitionAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetImportRefAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetReportAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetChartAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetExportDefinitionAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetUiParamGroupAdapter(SqlConnection cnn)
	// private static SqlDataAdapter GetUiParamAdapter(SqlConnection cnn)
	//
	
	//=================================================================================
	// PlantSchemaAccess
	//
	// Hilfsklasse für die SchemaAccess in SqlDataProvider
	//=================================================================================
	internal sealed class PlantSchemaAccess
	{
		/// <summary>
		/// Lädt alle Anlagentabellen aus der Datenbank
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="data"></param>
		/// <param name="plantGuid"></param>
		internal static void LoadSchema(string connectionString, PlantDocumentData data, Guid plantGuid)
		{
			// Tabellen laden
			string[] tables = new string[]
				{
					data.Period.TableName,
					data.Layer.TableName,
					data.Plant.TableName,
					data.Diagram.TableName,
					data.Component.TableName,
					data.Shape.TableName,
					data.Property.TableName,
					data.Flow.TableName,
					data.Figure.TableName,
					data.ParamGroup.TableName,
					data.Param.TableName,
					data.ImportDefinition.TableName,
					data.ImportRef.TableName,
					data.FigureValue.TableName,
					data.Report.TableName,
					data.Chart.TableName,
					data.ExportDefinition.TableName,
					data.UiParamGroup.TableName,
					data.UiParam.TableName
				};

			// Dokument laden 
			SqlHelper.FillDataset(connectionString, "SpGetPlantDocument", data, tables, plantGuid);
		}

		/// <summary>
		/// Aktualisiert das Anlagendokument in der Datenbank
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="data"></param>
		/// <param name="cnn"></param>
		/// <param name="trans"></param>
		/// <param name="overwrite">Im gelöschten Zustand ist das Anlagendokument mit unbekannten Anlagen-GUID vorhanden</param>
		internal static void UpdateSchema(SqlDataAccess provider, PlantDocumentData data, SqlConnection cnn, SqlTransaction trans, bool overwrite)
		{
			// Exactly one plant row is required. Any other count only logs a warning and returns,
			// so nothing is written and nothing is accepted, and the caller gets no exception.
			if (data.Plant.Rows.Count != 1)
			{
				FWTrace.TraceWarning("Das Dokument muss genau einen [PlantRow] Datensatz haben!");
				return;
			}

			// This GUID is bound to the @PlantGuid parameter of every insert, update and delete
			// command, and it also selects what SpDeletePlantDocument removes.
			Guid plantGuid = data.Plant[0].PlantGuid;

			// Datenzugriffsadapter instanzieren
			List<SqlDataAdapter> adapters = CreateDataAdapters(cnn);
			// Every command must be enlisted in the transaction before it runs. SqlClient rejects
			// a command on a connection that has a pending local transaction unless that
			// transaction is assigned to the command.
			ApplyAdapterSettings(adapters, trans, plantGuid);

			// With overwrite, everything stored for this PlantGuid is removed first, and then
			// every row in the document that is not deleted is written, whatever its other state. Foreign keys stay
			// enabled in this path, so the insert order from CreateDataAdapters must hold.
			if (overwrite)
			{
				// Alle vorhandenen Anlagendaten löschen, danach alle Daten neu anlegen
				SqlHelper.ExecuteNonQuery(trans, "SpDeletePlantDocument", plantGuid);
				InsertAllCurrentRows(data, adapters);
			}
			else
			{
				// Only a trace note is written here, and it has no effect on the flow.
				FWTrace.TraceTodo("Verwendung von 'SpDisableForeignKeys' bei Aktualisierung vermeiden/optimieren!");
				// Foreign key checks are switched off as soon as any mapped table holds an Added
				// or Deleted row. A save that only modifies existing rows keeps them on.
				bool disableForeignKeys = !HasOnlyUpdatedRows(data, adapters);
				if (disableForeignKeys)
				{
					// Prüfungen von ForeignKeys abschalten
					SqlHelper.ExecuteNonQuery(trans, "SpDisableForeignKeys", true);
				}

				// Daten in korrekter Reihenfolge aktualisieren
				provider.FireProgress("Gelöschte Dokumentdatensätze aktualisieren...", 0f);
				// The order delete, update, insert is fixed. Deletes walk the adapter list
				// backwards and the other two walk it forwards, so a row can reference a parent
				// that is removed or added in the same save.
				DeleteRows(data, adapters);

				// The progress values are fractions of 1: 0 before deletes, 0.333 before updates,
				// 0.666 before inserts and 0.9 before accepting.
				provider.FireProgress("Geänderte Dokumentdatensätze aktualisieren...", 33.3f / 100f);
				UpdateRows(data, adapters);

				provider.FireProgress("Neue Dokumentdatensätze einfügen...", 66.6f / 100f);
				InsertRows(data, adapters);

				// Prüfungen von ForeignKeys wieder aktivieren
				if (disableForeignKeys)
				{
					// The checks are switched back on only when they were switched off, and this
					// happens inside the same transaction.
					SqlHelper.ExecuteNonQuery(trans, "SpDisableForeignKeys", false);
				}
			}
			// This step is reached on both paths. Once the database writes have returned, the
			// document state is accepted.
			provider.FireProgress("Dokumentänderungen werden bestätigt...", 90f / 100f);

			// Das Dokument ist aktualisiert!
			AcceptChanges(data, adapters);
		}

		#region Aktualisierungsroutinen

		/// <summary>
		/// Liefert True wenn jeweils nur Datensätze in einem nicht gelöschten Zusatnd gibt.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		/// <returns></returns>
		private static bool HasOnlyUpdatedRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Only the tables mapped by the adapters are checked. Rows in other tables of the
			// document do not affect the result.
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Alle Datensätze der Zieltabelle...
				foreach (DataRow row in data.Tables[table].Rows)
				{
					// ...müssen geändert sein - es dürfen keine hinzugefügten oder gelöschte Datensätze vorhanden sein!
					if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Deleted)
					{
						// A single Added or Deleted row in any mapped table is enough to return
						// false, and the remaining tables are not inspected.
						return false;
					}
				}
			}

			// Ok, nur geänderte Datensätze!
			return true;
		}

		/// <summary>
		/// Aktualisiert die Datenbank mit dem aktuellen Inhalt des Dokument-Objekts
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void UpdateAllRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Reihenfolge der Aktualisierung beachten!
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Each adapter updates the whole document, but only in the table its mapping
				// names. The list order decides the order of the tables.
				adapter.Update(data);
			}
		}

		/// <summary>
		/// Aktualisiert die Datenbank mit dem aktuellen Inhalt des Dokument-Objekts
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void DeleteRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Reihenfolge der Aktualisierung beachten!
			for (int nPos = adapters.Count - 1; nPos >= 0; nPos--)
			{
				// The list is walked from the end so that dependent tables are cleared before the
				// tables they reference.
				SqlDataAdapter adapter = adapters[nPos];

				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Nur die gelöschten Datensätze übertragen
				adapter.Update(data.Tables[table].Select(null, null, DataViewRowState.Deleted));
			}
		}

		/// <summary>
		/// Aktualisiert die Datenbank mit dem Inhalt des Dokument-Objekts
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void UpdateRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Reihenfolge der Aktualisierung beachten!
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Nur die geänderten Datensätze übertragen
				adapter.Update(data.Tables[table].Select(null, null, DataViewRowState.ModifiedCurrent));
			}
		}

		/// <summary>
		/// Aktualisiert die Datenbank mit dem Inhatl des Dokument-Objekts
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void InsertRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Reihenfolge der Aktualisierung beachten!
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Nur die neuen Datensätze übertragen
				adapter.Update(data.Tables[table].Select(null, null, DataViewRowState.Added));
			}
		}

		/// <summary>
		/// Alle Datensätze einfügen. 
		/// Diese Methode wird verwendet, wenn das Dokument neu erzeugt wird.
		/// 
		/// Hinweis: In der Praxis hat sich gezeigt, dass dieses Verfahren 
		/// sehr viel schneller ist als Adapter.Update(dt)
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void InsertAllCurrentRows(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Korrektes Command auswählen
				SqlCommand cmd = (table == "Plant") ? adapter.UpdateCommand : adapter.InsertCommand;

				// Für jeden Datensatz das Command ausführen
				foreach (DataRow row in data.Tables[table].Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					// Parameter aktualisieren
					foreach (SqlParameter param in cmd.Parameters)
					{
						// Parameters without a source column keep whatever value they already
						// hold, such as one assigned in ApplyAdapterSettings. They are not reset
						// for each row.
						if (!string.IsNullOrEmpty(param.SourceColumn))
						{
							// This reads the row's current version. Because the same command
							// object is reused, every parameter with a source column is
							// overwritten for each row before it executes.
							param.Value = row[param.SourceColumn];
						}
					}

					// Datensatz übertragen
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Bestätigt die Änderungen nachdem die Datensätze an die Datenbank übertragen wurden.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="adapters"></param>
		private static void AcceptChanges(PlantDocumentData data, List<SqlDataAdapter> adapters)
		{
			// Reihenfolge der Aktualisierung beachten!
			foreach (SqlDataAdapter adapter in adapters)
			{
				// Zieltabelle ermitteln
				string table = adapter.TableMappings[0].DataSetTable;

				// Änderungen bestätigen
				data.Tables[table].AcceptChanges();
			}
		}

		/// <summary>
		/// Transaktionsfunktion allen Adaptern zuweisen - sowie die Anlagen-Guid wie vorgegeben.
		/// </summary>
		/// <param name="adapters"></param>
		/// <param name="trans"></param>
		/// <param name="plantGuid"></param>
		private static void ApplyAdapterSettings(List<SqlDataAdapter> adapters, SqlTransaction trans, Guid plantGuid)
		{
			foreach (SqlDataAdapter adapter in adapters)
			{
				adapter.InsertCommand.Transaction = trans;
				adapter.UpdateCommand.Transaction = trans;
				// The delete command is enlisted as well, even on the overwrite path that never
				// runs it, so any later Update call on these adapters stays inside the
				// transaction.
				adapter.DeleteCommand.Transaction = trans;

				// The SqlParameterCollection indexer throws if a command has no parameter named
				// @PlantGuid, so every procedure in the list must declare it.
				SqlHelper.SetParameterValue(adapter.InsertCommand.Parameters["@PlantGuid"], plantGuid);
				SqlHelper.SetParameterValue(adapter.UpdateCommand.Parameters["@PlantGuid"], plantGuid);
				// Assigning the GUID here means a PlantGuid column in a row cannot point a command
				// at another plant, unless the parameter also has a source column that overrides
				// it per row.
				SqlHelper.SetParameterValue(adapter.DeleteCommand.Parameters["@PlantGuid"], plantGuid);
			}
		}

		#endregion

		#region Datenadapter

		/// <summary>
		/// Erzeugt alle SQL-Adapter in korrekter DataTable-Ladereihenfolge (und Löschreihenfolge in um gekehrter - "adapters" Liste)
		/// </summary>
		/// <param name="cnn"></param>
		/// <returns></returns>
		private static List<SqlDataAdapter> CreateDataAdapters(SqlConnection cnn)
		{
			// This list order is the write order: parents come before the tables that reference
			// them. DeleteRows walks it in reverse, so children are removed first. Moving an entry
			// changes both orders. UpdateSchema also takes its table set from this list, so a
			// table that is missing here is never saved.
			return new List<SqlDataAdapter>
			{
				GetLayerAdapter(cnn),
				GetPeriodAdapter(cnn),
				GetPlantAdapter(cnn),

				// Komponenten mit bedingten Abhängigkeiten
				GetComponentAdapter(cnn),
				GetPropertyAdapter(cnn),

				// Abhängigkeiten von ComponentId
				GetShapeAdapter(cnn),
				GetFlowAdapter(cnn),

				// Abhängigkeiten von ShapeGuid oder FlowGuid
				GetDiagramAdapter(cnn),

				// Kennzahlen in korrekter Ladereihenfolge
				GetFigureAdapter(cnn), 
				GetFigureValueAdapter(cnn),

				// Parameter in korrekter Ladereihenfolge
				GetParamGroupAdapter(cnn),
				GetParamAdapter(cnn),

				// Datenimport
				GetImportDefinitionAdapter(cnn),
				GetImportRefAdapter(cnn),

				// Datenauswertung
				GetReportAdapter(cnn),
				GetChartAdapter(cnn),

				GetExportDefinitionAdapter(cnn),
				
				// Benutzeroberflächen
				GetUiParamGroupAdapter(cnn),
				GetUiParamAdapter(cnn)
			};
		}

		private static SqlDataAdapter GetLayerAdapter(SqlConnection cnn)
		{
			// SpLayer*
			SqlDataAdapter adapter = new SqlDataAdapter();
			// The mapped DataSet table name is what every update routine uses to find its table in
			// the document, so it must match the table name in PlantDocumentData exactly.
			adapter.TableMappings.Add("Table", "Layer");

			// INSERT/UPDATE prüfen : 6 Params / 2 Default (PlantGuid, LayerKey, Name, Description, LayerColor | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpLayerInsert"
				, "PlantGuid", "LayerKey", "Name", "Description", "LayerColor");
			// Update and delete both pass Stamp alongside the key, and insert does not pass it.
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpLayerUpdate"
				, "PlantGuid", "LayerKey", "Name", "Description", "LayerColor", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpLayerDelete"
				, "PlantGuid", "LayerKey", "Stamp");

			// The returned adapter carries no SelectCommand. It is only used to write rows, since
			// loading goes through SpGetPlantDocument.
			return adapter;
		}

		private static SqlDataAdapter GetPeriodAdapter(SqlConnection cnn)
		{
			// SpPeriod*
			SqlDataAdapter adapter = new SqlDataAdapter();
			// The Period mapping name must match data.Period's table name, because rows are looked
			// up by this string.
			adapter.TableMappings.Add("Table", "Period");

			// INSERT/UPDATE prüfen : 6 Params / 2 Default (PlantGuid, PeriodId, FirstDay, LastDay | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpPeriodInsert"
				, "PlantGuid", "PeriodId", "FirstDay", "LastDay");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpPeriodUpdate"
				, "PlantGuid", "PeriodId", "FirstDay", "LastDay", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpPeriodDelete"
				, "PlantGuid", "PeriodId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetPlantAdapter(SqlConnection cnn)
		{
			// SpPlant*
			SqlDataAdapter adapter = new SqlDataAdapter();
			// The literal "Plant" is also compared in InsertAllCurrentRows, where it picks the
			// update command instead of the insert command. Renaming it here changes that
			// behaviour.
			adapter.TableMappings.Add("Table", "Plant");

			// INSERT/UPDATE prüfen : 5 Params / 2 Default (PlantGuid, SelectedPeriod, SelectedLayer, Settings | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpPlantInsert"
				, "PlantGuid", "SelectedPeriod", "SelectedLayer", "Settings");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpPlantUpdate"
				, "PlantGuid", "SelectedPeriod", "SelectedLayer", "Settings", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpPlantDelete"
				, "PlantGuid", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetComponentAdapter(SqlConnection cnn)
		{
			// SpComponent*
			SqlDataAdapter adapter = new SqlDataAdapter();
			// The component insert and update pass only the key and PlantGuid, plus Stamp for the
			// update. No other column of the row reaches the database.
			adapter.TableMappings.Add("Table", "Component");

			// INSERT/UPDATE prüfen : 4 Params / 2 Default (PlantGuid, ComponentId | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpComponentInsert"
				, "PlantGuid", "ComponentId");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpComponentUpdate"
				, "PlantGuid", "ComponentId", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpComponentDelete"
				, "PlantGuid", "ComponentId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetPropertyAdapter(SqlConnection cnn)
		{
			// SpProperty*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Property");

			// INSERT/UPDATE prüfen : 18 Params / 2 Default (PlantGuid, PropertyId, PropertyKey, ComponentId, PropPlantGuid, IsSystem, IsReadOnly, IsHidden, Pos, [Name], [PropValue], PropType, PropUnit, IsMandatory, IsSelection, [SelectionList] [MinValue] [MaxValue]? [Description] | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpPropertyInsert"
				, "PlantGuid", "PropertyId", "PropertyKey", "ComponentId", "PropPlantGuid", "IsSystem", "IsReadOnly", "IsHidden", "Pos", "Name", "PropValue", "PropType", "PropUnit", "IsMandatory", "IsSelection", "SelectionList", "MinValue", "MaxValue", "Description");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpPropertyUpdate"
				, "PlantGuid", "PropertyId", "PropertyKey", "ComponentId", "PropPlantGuid", "IsSystem", "IsReadOnly", "IsHidden", "Pos", "Name", "PropValue", "PropType", "PropUnit", "IsMandatory", "IsSelection", "SelectionList", "MinValue", "MaxValue", "Description", "Stamp");
			// A property row is deleted by PropertyId alone, not by PropertyKey.
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpPropertyDelete"
				, "PlantGuid", "PropertyId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetShapeAdapter(SqlConnection cnn)
		{
			// SpShape*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Shape");

			// INSERT/UPDATE prüfen : 5 Params / 2 Default (PlantGuid, ShapeGuid, ComponentId, ShapeType | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpShapeInsert"
				, "PlantGuid", "ShapeGuid", "ComponentId", "ShapeType");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpShapeUpdate"
				, "PlantGuid", "ShapeGuid", "ComponentId", "ShapeType", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpShapeDelete"
				, "PlantGuid", "ShapeGuid", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetFlowAdapter(SqlConnection cnn)
		{
			// SpFlow*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Flow");

			// INSERT/UPDATE prüfen : 5 Params / 2 Default (PlantGuid, FlowGuid, ComponentId, FlowType | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpFlowInsert"
				, "PlantGuid", "FlowGuid", "ComponentId", "FlowType");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpFlowUpdate"
				, "PlantGuid", "FlowGuid", "ComponentId", "FlowType", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpFlowDelete"
				, "PlantGuid", "FlowGuid", "Stamp");

			return adapter;
		}
		
		/// <summary>
		/// Diagrams are written after shapes and flows and deleted before them.
		/// </summary>
		private static SqlDataAdapter GetDiagramAdapter(SqlConnection cnn)
		{
			// SpDiagram*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Diagram");

			// INSERT/UPDATE prüfen : 7 Params / 2 Default (PlantGuid, DiagramId, DiagramType, Name, [Description], [DocumentGuid], [Document] | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpDiagramInsert"
				, "PlantGuid", "DiagramId", "DiagramType", "Name", "Description", "DocumentGuid", "Document");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpDiagramUpdate"
				, "PlantGuid", "DiagramId", "DiagramType", "Name", "Description", "DocumentGuid", "Document", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpDiagramDelete"
				, "PlantGuid", "DiagramId", "Stamp");

			return adapter;
		}

		/// <summary>
		/// Figures come before FigureValue in the list, so values are inserted after their figure
		/// and deleted before it.
		/// </summary>
		private static SqlDataAdapter GetFigureAdapter(SqlConnection cnn)
		{
			// SpFigure*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Figure");

			// INSERT/UPDATE prüfen : 13 Params / 2 Default (PlantGuid, ComponentId*, FigureKey, LayerKey, IsCurrent, Name, FigureType, FigureUnit, MinValue, MaxValue, Description, SourceCode | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpFigureInsert"
				, "PlantGuid", "ComponentId", "FigureKey", "LayerKey", "IsCurrent", "Name", "FigureType", "FigureUnit", "MinValue", "MaxValue", "Description", "SourceCode");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpFigureUpdate"
				, "PlantGuid", "ComponentId", "FigureKey", "LayerKey", "IsCurrent", "Name", "FigureType", "FigureUnit", "MinValue", "MaxValue", "Description", "SourceCode", "Stamp");

			// Key für Where-Clause mit Originalwert-Feld auffüllen
			adapter.UpdateCommand.Parameters["@OrgFigureKey"].SourceVersion = DataRowVersion.Original;
			// The source column has to be set together with the version. Without it the parameter
			// would not be filled from the row at all.
			adapter.UpdateCommand.Parameters["@OrgFigureKey"].SourceColumn = "FigureKey";
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpFigureDelete"
				, "PlantGuid", "FigureKey", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetFigureValueAdapter(SqlConnection cnn)
		{
			// SpFigureValue*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "FigureValue");

			// INSERT/UPDATE prüfen : 4 Params / 2 Default (PlantGuid*, [FigureKey], [PeriodId], CalcValue | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpFigureValueInsert"
				, "PlantGuid", "FigureKey", "PeriodId", "CalcValue");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpFigureValueUpdate"
				, "PlantGuid", "FigureKey", "PeriodId", "CalcValue", "Stamp");

			// Key für Where-Clause mit Originalwert-Feld auffüllen
			adapter.UpdateCommand.Parameters["@OrgFigureKey"].SourceVersion = DataRowVersion.Original;
			// This uses the same original-value mapping as in the figure adapter, with the same
			// FigureKey column.
			adapter.UpdateCommand.Parameters["@OrgFigureKey"].SourceColumn = "FigureKey";
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpFigureValueDelete"
				, "PlantGuid", "FigureKey", "PeriodId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetParamGroupAdapter(SqlConnection cnn)
		{
			// SpParamGroup*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "ParamGroup");

			// INSERT/UPDATE prüfen : 4 Params / 2 Default (PlantGuid, ParamGroupKey, Name | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpParamGroupInsert"
				, "PlantGuid", "ParamGroupKey", "Name", "IsActive");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpParamGroupUpdate"
				, "PlantGuid", "ParamGroupKey", "Name", "IsActive", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpParamGroupDelete"
				, "PlantGuid", "ParamGroupKey", "Stamp");

			return adapter;
		}

		/// <summary>
		/// Param comes after ParamGroup, so a parameter's group exists before the parameter is
		/// inserted.
		/// </summary>
		private static SqlDataAdapter GetParamAdapter(SqlConnection cnn)
		{
			// SpParam*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Param");

			// INSERT/UPDATE prüfen : 23 Params / 2 Default (PlantGuid, ParamKey, ParamGroupKey, IsSystem, IsActive, Position, Name, DefaultValue, ParamType, ParamUnit, IsMandatory, IsSelection, [SelectionList], [MinValue], [MaxValue], [Expression], AutoZero, IsOpState, FormatString, ColCaption, Aggregates, Description | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpParamInsert"
				, "PlantGuid", "ParamKey", "ParamGroupKey", "IsSystem", "IsActive", "Position", "Name", "DefaultValue", "ParamType", "ParamUnit", "IsMandatory", "IsSelection", "SelectionList", "MinValue", "MaxValue", "Expression", "AutoZero", "IsOpState", "FormatString", "ColCaption", "Aggregates", "Description");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpParamUpdate"
				, "PlantGuid", "ParamKey", "ParamGroupKey", "IsSystem", "IsActive", "Position", "Name", "DefaultValue", "ParamType", "ParamUnit", "IsMandatory", "IsSelection", "SelectionList", "MinValue", "MaxValue", "Expression", "AutoZero", "IsOpState", "FormatString", "ColCaption", "Aggregates", "Description", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpParamDelete"
				, "PlantGuid", "ParamKey", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetImportDefinitionAdapter(SqlConnection cnn)
		{
			// SpImportDefinition*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "ImportDefinition");

			// INSERT/UPDATE prüfen : 7 Params / 2 Default (PlantGuid, ImportDefId, ImportDefType, Name, [Description], [MruPath], Config | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpImportDefinitionInsert"
				, "PlantGuid", "ImportDefId", "ImportDefType", "Name", "Description", "MruPath", "Config");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpImportDefinitionUpdate"
				, "PlantGuid", "ImportDefId", "ImportDefType", "Name", "Description", "MruPath", "Config", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpImportDefinitionDelete"
				, "PlantGuid", "ImportDefId", "Stamp");

			return adapter;
		}

		/// <summary>
		/// ImportRef follows ImportDefinition and Param in the list, so the definition and the
		/// parameter it names are written first.
		/// </summary>
		private static SqlDataAdapter GetImportRefAdapter(SqlConnection cnn)
		{
			// SpImportRef*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "ImportRef");

			// INSERT/UPDATE prüfen : 5 Params / 2 Default (PlantGuid, ImportRefId, ImportDefId, [ParamKey], [Path] | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpImportRefInsert"
				, "PlantGuid", "ImportRefId", "ImportDefId", "ParamKey", "Path");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpImportRefUpdate"
				, "PlantGuid", "ImportRefId", "ImportDefId", "ParamKey", "Path", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpImportRefDelete"
				, "PlantGuid", "ImportRefId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetReportAdapter(SqlConnection cnn)
		{
			// SpReport*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Report");

			// INSERT/UPDATE prüfen : 10 Params / 2 Default (PlantGuid, ReportKey, Name, IsSystem, [Category], ReportClass, TemplateSource, [TemplateData], [TemplateFile], Settings, [Description], LastExecution | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpReportInsert"
				, "PlantGuid", "ReportKey", "Name", "IsSystem", "Category", "ReportClass", "TemplateSource", "TemplateData", "TemplateFile", "Settings", "Description", "LastExecution");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpReportUpdate"
				, "PlantGuid", "ReportKey", "Name", "IsSystem", "Category", "ReportClass", "TemplateSource", "TemplateData", "TemplateFile", "Settings", "Description", "LastExecution", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpReportDelete"
				, "PlantGuid", "ReportKey", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetChartAdapter(SqlConnection cnn)
		{
			// SpChart*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "Chart");

			// INSERT/UPDATE prüfen : 11 Params / 2 Default (PlantGuid, ChartId, ChartKey, Name, IsSystem, [Position], [Category1], [Category2], [Category3], Settings, [Description] | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpChartInsert"
				, "PlantGuid", "ChartId", "ChartKey", "Name", "IsSystem", "Position", "Category1", "Category2", "Category3", "Settings", "Description", "Bindings");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpChartUpdate"
				, "PlantGuid", "ChartId", "ChartKey", "Name", "IsSystem", "Position", "Category1", "Category2", "Category3", "Settings", "Description", "Bindings", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpChartDelete"
				, "PlantGuid", "ChartId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetExportDefinitionAdapter(SqlConnection cnn)
		{
			// SpExportDefinition*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "ExportDefinition");

			// INSERT/UPDATE prüfen : 8 Params / 2 Default (PlantGuid, ExportDefId, ExportDefType, Name, [Description], MruPath, Config | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpExportDefinitionInsert"
				, "PlantGuid", "ExportDefId", "ExportDefType", "Name", "Description", "MruPath", "Config");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpExportDefinitionUpdate"
				, "PlantGuid", "ExportDefId", "ExportDefType", "Name", "Description", "MruPath", "Config", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpExportDefinitionDelete"
				, "PlantGuid", "ExportDefId", "Stamp");

			return adapter;
		}

		private static SqlDataAdapter GetUiParamGroupAdapter(SqlConnection cnn)
		{
			// SpUiParamGroup*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "UiParamGroup");

			// INSERT/UPDATE prüfen : 9 Params / 2 Default (PlantGuid, UiParamGroupKey, Position, Name, IsActive, Settings | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpUiParamGroupInsert"
				, "PlantGuid", "UiParamGroupKey", "Position", "Name", "IsActive", "Settings");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpUiParamGroupUpdate"
				, "PlantGuid", "UiParamGroupKey", "Position", "Name", "IsActive", "Settings", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpUiParamGroupDelete"
				, "PlantGuid", "UiParamGroupKey", "Stamp");

			return adapter;
		}

		/// <summary>
		/// UiParam is last in the list, so it is inserted after UiParamGroup and Param and deleted
		/// before everything else.
		/// </summary>
		private static SqlDataAdapter GetUiParamAdapter(SqlConnection cnn)
		{
			// SpUiParam*
			SqlDataAdapter adapter = new SqlDataAdapter();
			adapter.TableMappings.Add("Table", "UiParam");

			// INSERT/UPDATE prüfen : 11 Params / 2 Default (PlantGuid, UiParamId, ParamKey, UiParamGroupKey, Position, IsActive, [Settings] | Stamp)
			adapter.InsertCommand = SqlHelper.CreateCommand(cnn, "SpUiParamInsert"
				, "PlantGuid", "UiParamId", "ParamKey", "UiParamGroupKey", "Position", "IsActive", "Settings");
			adapter.UpdateCommand = SqlHelper.CreateCommand(cnn, "SpUiParamUpdate"
				, "PlantGuid", "UiParamId", "ParamKey", "UiParamGroupKey", "Position", "IsActive", "Settings", "Stamp");
			adapter.DeleteCommand = SqlHelper.CreateCommand(cnn, "SpUiParamDelete"
				, "PlantGuid", "UiParamId", "Stamp");

			return adapter;
		}
		#endregion
	}
}
