using System;
using System.Data;

namespace Melleren.DataExchange.Default
{
	/// <summary>
	/// Konfiguration der Importe dieses Moduls: die Arbeitsblätter (bzw. Dateien oder Tabellen) der
	/// Datenquelle mit ihren Bereichen (Tabelle WorkSheets) und die Einstellungen (Datenquelle,
	/// Konfigurationszeichenkette, Protokollierung) in der einzeiligen Tabelle Settings, damit
	/// WriteXml/ReadXml sie mit speichern.
	/// </summary>
	internal class XLImportConfigData : DataSet
	{
		private WorkSheetsDataTable m_WorkSheets;
		private SettingsDataTable m_Settings;

		public XLImportConfigData()
		{
			DataSetName = "XLImportConfigData";
			m_WorkSheets = new WorkSheetsDataTable();
			m_Settings = new SettingsDataTable();
			Tables.Add(m_WorkSheets);
			Tables.Add(m_Settings);
			ApplyConfigDefaults();
		}

		public WorkSheetsDataTable WorkSheets
		{
			get { return m_WorkSheets; }
		}

		/// <summary>
		/// Datei (bzw. Dateien, durch ';' getrennt) der Datenquelle.
		/// </summary>
		public string DefDataSource
		{
			get { return GetText(m_Settings.DefDataSourceColumn); }
			set { SettingsRow[m_Settings.DefDataSourceColumn] = value; }
		}

		/// <summary>
		/// Konfigurationszeichenkette (Verbindungszeichenkette, CSV-Einstellungen).
		/// </summary>
		public string ConfigString
		{
			get { return GetText(m_Settings.ConfigStringColumn); }
			set { SettingsRow[m_Settings.ConfigStringColumn] = value; }
		}

		/// <summary>
		/// Ob der Import die Spaltenzuordnungen ins Protokoll schreibt.
		/// </summary>
		public bool AddDebugInfo
		{
			get { return !SettingsRow.IsNull(m_Settings.AddDebugInfoColumn) && (bool)SettingsRow[m_Settings.AddDebugInfoColumn]; }
			set { SettingsRow[m_Settings.AddDebugInfoColumn] = value; }
		}

		private string GetText(DataColumn col)
		{
			return SettingsRow.IsNull(col) ? string.Empty : (string)SettingsRow[col];
		}

		/// <summary>
		/// Die Einstellungszeile; nach Clear() wird sie neu angelegt.
		/// </summary>
		private DataRow SettingsRow
		{
			get
			{
				if (m_Settings.Rows.Count == 0)
					m_Settings.Rows.Add(m_Settings.NewRow());
				return m_Settings.Rows[0];
			}
		}

		/// <summary>
		/// Standardkonfiguration: keine Arbeitsblätter, keine Datenquelle, keine
		/// Konfigurationszeichenkette, keine detaillierte Protokollierung.
		/// </summary>
		public void ApplyConfigDefaults()
		{
			Clear();
			DefDataSource = string.Empty;
			ConfigString = string.Empty;
			AddDebugInfo = false;
		}

		public class SettingsDataTable : DataTable
		{
			internal SettingsDataTable()
				: base("Settings")
			{
				Columns.Add("DefDataSource", typeof(string));
				Columns.Add("ConfigString", typeof(string));
				Columns.Add("AddDebugInfo", typeof(bool));
			}

			internal DataColumn DefDataSourceColumn { get { return Columns["DefDataSource"]; } }
			internal DataColumn ConfigStringColumn { get { return Columns["ConfigString"]; } }
			internal DataColumn AddDebugInfoColumn { get { return Columns["AddDebugInfo"]; } }
		}

		/// <summary>
		/// Ein Arbeitsblatt (bei Textdateien die Datei, bei ODBC die Tabelle) mit dem Bereich der
		/// Spalten (FirstColumn..LastColumn) und Zeilen (ab FirstRow, höchstens MaxRows, &lt;0 = alle;
		/// 1-basiert), der Zeile mit den Parameterkennzeichen (ParamKeyRow, &lt;=0 = keine, die
		/// Zuordnung kommt dann aus den Importreferenzen), der Datumsspalte (Spaltenbuchstabe oder
		/// 'C:Spaltenname') und dem Tagesversatz des Datums.
		/// </summary>
		public class WorkSheetsDataTable : TypedTableBase<WorkSheetsRow>
		{
			internal WorkSheetsDataTable()
			{
				TableName = "WorkSheets";
				AddColumn("Name", typeof(string), string.Empty);
				AddColumn("FirstColumn", typeof(string), "A");
				AddColumn("LastColumn", typeof(string), "Z");
				AddColumn("FirstRow", typeof(int), 1);
				AddColumn("MaxRows", typeof(int), -1);
				AddColumn("ParamKeyRow", typeof(int), 0);
				AddColumn("DateColumnOrKey", typeof(string), "A");
				AddColumn("DateOffset", typeof(int), 0);
			}

			private void AddColumn(string name, Type type, object defaultValue)
			{
				DataColumn col = Columns.Add(name, type);
				col.AllowDBNull = false;
				col.DefaultValue = defaultValue;
			}

			public WorkSheetsRow this[int index]
			{
				get { return (WorkSheetsRow)Rows[index]; }
			}

			public WorkSheetsRow NewWorkSheetsRow()
			{
				return (WorkSheetsRow)NewRow();
			}

			public void AddWorkSheetsRow(WorkSheetsRow row)
			{
				Rows.Add(row);
			}

			protected override DataTable CreateInstance()
			{
				return new WorkSheetsDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new WorkSheetsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(WorkSheetsRow);
			}
		}

		public class WorkSheetsRow : DataRow
		{
			internal WorkSheetsRow(DataRowBuilder rb)
				: base(rb)
			{
			}

			public string Name
			{
				get { return (string)this["Name"]; }
				set { this["Name"] = value; }
			}

			public string FirstColumn
			{
				get { return (string)this["FirstColumn"]; }
				set { this["FirstColumn"] = value; }
			}

			public string LastColumn
			{
				get { return (string)this["LastColumn"]; }
				set { this["LastColumn"] = value; }
			}

			public int FirstRow
			{
				get { return (int)this["FirstRow"]; }
				set { this["FirstRow"] = value; }
			}

			public int MaxRows
			{
				get { return (int)this["MaxRows"]; }
				set { this["MaxRows"] = value; }
			}

			public int ParamKeyRow
			{
				get { return (int)this["ParamKeyRow"]; }
				set { this["ParamKeyRow"] = value; }
			}

			public string DateColumnOrKey
			{
				get { return (string)this["DateColumnOrKey"]; }
				set { this["DateColumnOrKey"] = value; }
			}

			public int DateOffset
			{
				get { return (int)this["DateOffset"]; }
				set { this["DateOffset"] = value; }
			}
		}
	}
}
