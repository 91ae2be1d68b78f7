using System;
using System.Data;
using System.IO;

namespace Melleren.DataExchange.Gallero
{
	/// <summary>
	/// Konfiguration des Excel-Exports: die Zuordnung der Zielspalten ('Arbeitsblatt$Spalte') zu
	/// den Ausdrücken der Werte (Tabelle ExportRef) und die Einstellungen (Vorlage, Zieldatei,
	/// Zeitraum, Datumsspalte, erste Datenzeile) in der einzeiligen Tabelle Settings, damit
	/// WriteXml/ReadXml sie mit speichern.
	/// </summary>
	public class ExportExcelConfigData : DataSet
	{
		private ExportRefDataTable m_ExportRef;
		private DataTable m_Settings;

		public ExportExcelConfigData()
		{
			DataSetName = "ExportExcelConfigData";
			m_ExportRef = new ExportRefDataTable();
			m_Settings = new DataTable("Settings");
			m_Settings.Columns.Add("DefDataDest", typeof(string));
			m_Settings.Columns.Add("TemplatePath", typeof(string));
			m_Settings.Columns.Add("UseCurrentPeriod", typeof(bool));
			m_Settings.Columns.Add("DefPeriod", typeof(int));
			m_Settings.Columns.Add("DateColumn", typeof(string));
			m_Settings.Columns.Add("FirstDataRow", typeof(int));
			Tables.Add(m_ExportRef);
			Tables.Add(m_Settings);
			ApplyConfigDefaults();
		}

		public ExportRefDataTable ExportRef
		{
			get { return m_ExportRef; }
		}

		/// <summary>
		/// Die Ausgabedatei (gleiches Format wie die Vorlage).
		/// </summary>
		public string DefDataDest
		{
			get { return GetText("DefDataDest"); }
			set { SettingsRow["DefDataDest"] = value; }
		}

		/// <summary>
		/// Die Excel-Vorlage; '%TemplatePath%' steht für den Ordner Templates des Programms.
		/// </summary>
		public string TemplatePath
		{
			get { return GetText("TemplatePath"); }
			set { SettingsRow["TemplatePath"] = value; }
		}

		/// <summary>
		/// Ob der im Anlagendokument gewählte Zeitraum exportiert wird (sonst die letzten DefPeriod
		/// Tage bis heute).
		/// </summary>
		public bool UseCurrentPeriod
		{
			get { return !SettingsRow.IsNull("UseCurrentPeriod") && (bool)SettingsRow["UseCurrentPeriod"]; }
			set { SettingsRow["UseCurrentPeriod"] = value; }
		}

		/// <summary>
		/// Die Anzahl der Tage des Exportzeitraums bis heute.
		/// </summary>
		public int DefPeriod
		{
			get { return SettingsRow.IsNull("DefPeriod") ? 1 : (int)SettingsRow["DefPeriod"]; }
			set { SettingsRow["DefPeriod"] = value; }
		}

		/// <summary>
		/// Die Spalte (Buchstabe), in die auf jedem Arbeitsblatt das Datum geschrieben wird.
		/// </summary>
		public string DateColumn
		{
			get { return GetText("DateColumn"); }
			set { SettingsRow["DateColumn"] = value; }
		}

		/// <summary>
		/// Die erste Zeile (1-basiert), in die Werte geschrieben werden.
		/// </summary>
		public int FirstDataRow
		{
			get { return SettingsRow.IsNull("FirstDataRow") ? 1 : (int)SettingsRow["FirstDataRow"]; }
			set { SettingsRow["FirstDataRow"] = value; }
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
		/// Standardkonfiguration: keine Zuordnungen, keine Vorlage, Zieldatei 'Export.xls' im
		/// Dokumentenordner, die letzten 31 Tage, Datum in Spalte A ab Zeile 2.
		/// </summary>
		public void ApplyConfigDefaults()
		{
			Clear();
			TemplatePath = string.Empty;
			DefDataDest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Export.xls");
			UseCurrentPeriod = false;
			DefPeriod = 31;
			DateColumn = "A";
			FirstDataRow = 2;
		}

		public class ExportRefDataTable : TypedTableBase<ExportRefRow>
		{
			internal ExportRefDataTable()
			{
				TableName = "ExportRef";
				Columns.Add("ColumnRef", typeof(string)).AllowDBNull = false;
				Columns.Add("Expression", typeof(string)).AllowDBNull = false;
			}

			public DataColumn ColumnRefColumn { get { return Columns["ColumnRef"]; } }
			public DataColumn ExpressionColumn { get { return Columns["Expression"]; } }

			public ExportRefRow this[int index]
			{
				get { return (ExportRefRow)Rows[index]; }
			}

			/// <summary>
			/// Legt die Zuordnung der Zielspalte ('Arbeitsblatt$Spalte') zum Ausdruck an.
			/// </summary>
			public ExportRefRow AddExportRefRow(string columnRef, string expression)
			{
				ExportRefRow row = (ExportRefRow)NewRow();
				row.ColumnRef = columnRef;
				row.Expression = expression;
				Rows.Add(row);
				return row;
			}

			protected override DataTable CreateInstance()
			{
				return new ExportRefDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ExportRefRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(ExportRefRow);
			}
		}

		public class ExportRefRow : DataRow
		{
			internal ExportRefRow(DataRowBuilder rb)
				: base(rb)
			{
			}

			public string ColumnRef
			{
				get { return (string)this["ColumnRef"]; }
				set { this["ColumnRef"] = value; }
			}

			public string Expression
			{
				get { return (string)this["Expression"]; }
				set { this["Expression"] = value; }
			}
		}
	}
}
