using System;
using System.Data;

namespace Melleren.DataExchange.Database
{
	/// <summary>
	/// Konfiguration des Datenbank-Imports: Quelltabelle und ihre Spalten (Datum, Kennzeichen,
	/// numerischer Wert, Textwert), Datumsformat und -versatz, Verbindungszeichenkette, SQL-Vorlage
	/// und der zulässige Datumsbereich; alles in der einzeiligen Tabelle Settings, damit
	/// WriteXml/ReadXml es speichern.
	/// </summary>
	internal class ImportConfigData : DataSet
	{
		/// <summary>
		/// Die Vorlage für die Abfrage je Parameter: {0} Tabelle, {1} Kennzeichenspalte,
		/// {2} Datumsspalte, {3} Spalte mit numerischen Werten, {4} Spalte mit Textwerten (NULL, wenn
		/// keine angegeben ist). Die Werte kommen als Parameter in der Reihenfolge Kennzeichen, erstes
		/// Datum, letztes Datum; das Ergebnis liefert Datum, numerischen Wert und Textwert.
		/// </summary>
		internal const string DefaultTemplate = "SELECT {2}, {3}, {4} FROM {0} WHERE {1} = ? AND {2} >= ? AND {2} <= ? ORDER BY {2}";

		private DataTable m_Settings;

		public ImportConfigData()
		{
			DataSetName = "ImportConfigData";
			m_Settings = new DataTable("Settings");
			m_Settings.Columns.Add("TableName", typeof(string));
			m_Settings.Columns.Add("ParamKeyCol", typeof(string));
			m_Settings.Columns.Add("DateCol", typeof(string));
			m_Settings.Columns.Add("NumCol", typeof(string));
			m_Settings.Columns.Add("TextCol", typeof(string));
			m_Settings.Columns.Add("DateFormat", typeof(string));
			m_Settings.Columns.Add("DateOffset", typeof(int));
			m_Settings.Columns.Add("ConfigString", typeof(string));
			m_Settings.Columns.Add("Template", typeof(string));
			m_Settings.Columns.Add("AddDebugInfo", typeof(bool));
			m_Settings.Columns.Add("UseNewConn", typeof(bool));
			m_Settings.Columns.Add("MinDate", typeof(DateTime));
			m_Settings.Columns.Add("MaxDate", typeof(DateTime));
			Tables.Add(m_Settings);
			ApplyConfigDefaults();
		}

		public string TableName { get { return GetText("TableName"); } set { SettingsRow["TableName"] = value; } }
		public string ParamKeyCol { get { return GetText("ParamKeyCol"); } set { SettingsRow["ParamKeyCol"] = value; } }
		public string DateCol { get { return GetText("DateCol"); } set { SettingsRow["DateCol"] = value; } }
		public string NumCol { get { return GetText("NumCol"); } set { SettingsRow["NumCol"] = value; } }
		public string TextCol { get { return GetText("TextCol"); } set { SettingsRow["TextCol"] = value; } }
		/// <summary>
		/// Format der Datumsangaben in der Datenbank (z.B. 'yyyy-MM-dd', wenn Daten als Text
		/// gespeichert sind); leer: Datumswerte.
		/// </summary>
		public string DateFormat { get { return GetText("DateFormat"); } set { SettingsRow["DateFormat"] = value; } }
		public string ConfigString { get { return GetText("ConfigString"); } set { SettingsRow["ConfigString"] = value; } }
		public string Template { get { return GetText("Template"); } set { SettingsRow["Template"] = value; } }

		/// <summary>
		/// Tage, die zum Datum der Quelle addiert werden.
		/// </summary>
		public int DateOffset
		{
			get { return SettingsRow.IsNull("DateOffset") ? 0 : (int)SettingsRow["DateOffset"]; }
			set { SettingsRow["DateOffset"] = value; }
		}

		public bool AddDebugInfo
		{
			get { return !SettingsRow.IsNull("AddDebugInfo") && (bool)SettingsRow["AddDebugInfo"]; }
			set { SettingsRow["AddDebugInfo"] = value; }
		}

		/// <summary>
		/// Ob jede Abfrage eine eigene Verbindung öffnet.
		/// </summary>
		public bool UseNewConn
		{
			get { return !SettingsRow.IsNull("UseNewConn") && (bool)SettingsRow["UseNewConn"]; }
			set { SettingsRow["UseNewConn"] = value; }
		}

		public DateTime MinDate
		{
			get { return SettingsRow.IsNull("MinDate") ? new DateTime(1900, 1, 1) : (DateTime)SettingsRow["MinDate"]; }
			set { SettingsRow["MinDate"] = value; }
		}

		public DateTime MaxDate
		{
			get { return SettingsRow.IsNull("MaxDate") ? new DateTime(3999, 12, 31) : (DateTime)SettingsRow["MaxDate"]; }
			set { SettingsRow["MaxDate"] = value; }
		}

		private string GetText(string col)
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
		/// Standardkonfiguration: Spalten Datum/Kennzeichen/Wert, Datumswerte ohne Versatz, die
		/// Standard-SQL-Vorlage, Datumsbereich 1.1.1900 bis 31.12.3999.
		/// </summary>
		public void ApplyConfigDefaults()
		{
			Clear();
			TableName = string.Empty;
			ParamKeyCol = "Kennzeichen";
			DateCol = "Datum";
			NumCol = "Wert";
			TextCol = string.Empty;
			DateFormat = string.Empty;
			DateOffset = 0;
			ConfigString = "DSN=";
			Template = DefaultTemplate;
			AddDebugInfo = false;
			UseNewConn = false;
			MinDate = new DateTime(1900, 1, 1);
			MaxDate = new DateTime(3999, 12, 31);
		}
	}
}
