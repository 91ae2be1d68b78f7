/*
 * Holds the benchmarking CSV export configuration as a DataSet, so both tables are saved and
 * reloaded together. Mapping has one row per benchmarking key, with its expression and month.
 * Settings holds one row with the target file and plant id, reached only through SettingsRow,
 * which recreates that row when it is missing. The constructor builds both tables and then calls
 * ApplyConfigDefaults, which empties them and sets the defaults again.
 */
using System;
using System.Data;
using System.IO;

namespace Melleren.DataExchange.Benchmarking
{
	/// <summary>
	/// Konfiguration des CSV-Exports für die Benchmarking-Plattform: die Zuordnung der
	/// Benchmarking-Schlüssel zu Ausdrücken (Tabelle Mapping) und die Einstellungen (Zieldatei,
	/// Anlagen ID) in der einzeiligen Tabelle Settings, damit WriteXml/ReadXml sie mit speichern.
	/// </summary>
	public class ExportCsvConfigData : DataSet
	{
		private MappingDataTable m_Mapping;
		private SettingsDataTable m_Settings;

		public ExportCsvConfigData()
		{
			DataSetName = "ExportCsvConfigData";
			m_Mapping = new MappingDataTable();
			m_Settings = new SettingsDataTable();
			Tables.Add(m_Mapping);
			Tables.Add(m_Settings);
			ApplyConfigDefaults();
		}

		public MappingDataTable Mapping
		{
			get { return m_Mapping; }
		}

		/// <summary>
		/// Pfad der Exportdatei.
		/// </summary>
		public string DefDataDest
		{
			// A null value reads as an empty string, so a freshly recreated row does not make the
			// cast throw.
			get { return SettingsRow.IsNull(m_Settings.DefDataDestColumn) ? string.Empty : (string)SettingsRow[m_Settings.DefDataDestColumn]; }
			set { SettingsRow[m_Settings.DefDataDestColumn] = value; }
		}

		/// <summary>
		/// Nummer der Anlage auf der Benchmarking-Plattform.
		/// </summary>
		public int BenchPlantId
		{
			get { return SettingsRow.IsNull(m_Settings.BenchPlantIdColumn) ? 0 : (int)SettingsRow[m_Settings.BenchPlantIdColumn]; }
			set { SettingsRow[m_Settings.BenchPlantIdColumn] = value; }
		}

		/// <summary>
		/// Die Einstellungszeile; nach Clear() wird sie neu angelegt.
		/// </summary>
		private DataRow SettingsRow
		{
			get
			{
				// Creating the row on demand keeps getters and setters working after Clear() or
				// after loading data that has no Settings row. Only Rows[0] is ever used.
				if (m_Settings.Rows.Count == 0)
					m_Settings.Rows.Add(m_Settings.NewRow());
				return m_Settings.Rows[0];
			}
		}

		/// <summary>
		/// Standardkonfiguration: keine Zuordnungen, Anlagen ID 0, Datei "Benchmarking.csv" im
		/// Dokumentenordner des Benutzers.
		/// </summary>
		public void ApplyConfigDefaults()
		{
			// DataSet.Clear empties both tables, so all mappings are dropped too; the next setter
			// then recreates the settings row.
			Clear();
			// SpecialFolder.Personal is the user's documents folder.
			DefDataDest = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Benchmarking.csv");
			BenchPlantId = 0;
		}

		public class SettingsDataTable : DataTable
		{
			internal SettingsDataTable()
				: base("Settings")
			{
				Columns.Add("DefDataDest", typeof(string));
				Columns.Add("BenchPlantId", typeof(int));
			}

			internal DataColumn DefDataDestColumn { get { return Columns["DefDataDest"]; } }
			internal DataColumn BenchPlantIdColumn { get { return Columns["BenchPlantId"]; } }
		}

		public class MappingDataTable : TypedTableBase<MappingRow>
		{
			internal MappingDataTable()
			{
				TableName = "Mapping";
				DataColumn key = Columns.Add("BenchKey", typeof(string));
				key.AllowDBNull = false;
				Columns.Add("ParamExpression", typeof(string));
				DataColumn month = Columns.Add("Month", typeof(int));
				month.AllowDBNull = false;
				month.DefaultValue = 0;
				// BenchKey is a non-null primary key, so adding a duplicate key throws, and
				// FindByBenchKey can look a row up by its key.
				PrimaryKey = new DataColumn[] { key };
			}

			public DataColumn BenchKeyColumn { get { return Columns["BenchKey"]; } }
			public DataColumn ParamExpressionColumn { get { return Columns["ParamExpression"]; } }
			public DataColumn MonthColumn { get { return Columns["Month"]; } }

			public MappingRow this[int index]
			{
				get { return (MappingRow)Rows[index]; }
			}

			public MappingRow NewMappingRow()
			{
				return (MappingRow)NewRow();
			}

			public void AddMappingRow(MappingRow row)
			{
				Rows.Add(row);
			}

			public MappingRow FindByBenchKey(string benchKey)
			{
				// Rows.Find searches the primary key and returns null when no row has that key.
				return (MappingRow)Rows.Find(benchKey);
			}

			protected override DataTable CreateInstance()
			{
				return new MappingDataTable();
			}

			/// <summary>
			/// NewRow goes through this factory, which is why the cast in NewMappingRow holds.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new MappingRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(MappingRow);
			}
		}

		public class MappingRow : DataRow
		{
			private MappingDataTable m_Table;

			internal MappingRow(DataRowBuilder rb)
				: base(rb)
			{
				m_Table = (MappingDataTable)Table;
			}

			public string BenchKey
			{
				get { return (string)this[m_Table.BenchKeyColumn]; }
				set { this[m_Table.BenchKeyColumn] = value; }
			}

			public string ParamExpression
			{
				get
				{
					// ParamExpression is the only nullable column, so callers check
					// IsParamExpressionNull before reading it.
					if (IsParamExpressionNull())
						throw new StrongTypingException("Der Wert für Spalte 'ParamExpression' in Tabelle 'Mapping' ist DBNull.", null);
					return (string)this[m_Table.ParamExpressionColumn];
				}
				set { this[m_Table.ParamExpressionColumn] = value; }
			}

			/// <summary>
			/// 0 = ganzes Jahr, 1 bis 12 = Monat, 13 = Makrotext.
			/// </summary>
			public int Month
			{
				get { return (int)this[m_Table.MonthColumn]; }
				set { this[m_Table.MonthColumn] = value; }
			}

			public bool IsParamExpressionNull()
			{
				return IsNull(m_Table.ParamExpressionColumn);
			}

			public void SetParamExpressionNull()
			{
				this[m_Table.ParamExpressionColumn] = Convert.DBNull;
			}
		}
	}
}
