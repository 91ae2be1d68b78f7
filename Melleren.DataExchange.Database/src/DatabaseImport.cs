/*
 * Imports operating data through ODBC from a table with one value per row. QueryData builds a
 * single SQL statement from the configured template and runs it once for each column assignment of
 * the current import definition, on either one shared connection or a new connection each time.
 * ApplyData turns result rows into RecValue rows: column 0 is the date (moved by DateOffset),
 * column 1 the number and column 2 the text. Bad dates, bad values and rows that fail to add are
 * logged and skipped.
 */
#region Using-Direktiven
using System;
using System.Data;
using System.Data.Odbc;
using System.Globalization;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Facade;
#endregion

namespace Melleren.DataExchange.Database
{
	/// <summary>
	/// Import von Betriebsdaten aus einer Datenbanktabelle über ODBC, in der jede Zeile einen Wert
	/// trägt (Datum, Parameterkennzeichen, numerischer Wert, Textwert). Jede Spaltenzuordnung der
	/// Importdefinition (Kennzeichen im Anlagendokument ↔ Kennzeichen in der Quelle) wird mit der
	/// SQL-Vorlage für den Zeitraum abgefragt.
	/// </summary>
	internal class DatabaseImport : Import
	{
		internal override string SupportedFileExtensions
		{
			get { return string.Empty; }
		}

		internal override bool HasConfigString
		{
			get { return true; }
		}

		internal override string Name
		{
			get { return "Datenbank-Import (ODBC)"; }
		}

		internal override string Description
		{
			get { return "Implementiert den Import von Betriebsdaten aus einer Datenbanktabelle (je Zeile Datum, Kennzeichen und Wert) über ODBC."; }
		}

		internal override void QueryData(Period period, RecValueDataTable data)
		{
			// Only assignments of this import definition are used; if there are none, the import
			// ends with a warning.
			DataRow[] refs = m_PlantDoc.ImportRef.Select(string.Format("ImportDefId={0}", m_ImportDefRow.ImportDefId));
			if (refs.Length < 1)
			{
				AddLog(MessageLevel.Warning, "Es gibt keine Spaltenzuordnungen.");
				return;
			}

			// Das Datum der Quelle plus DateOffset ergibt den Tag; abgefragt wird daher der um den
			// Versatz zurückverschobene Zeitraum.
			DateTime first = period.First.AddDays(-m_Config.DateOffset);
			// For example, period days 10 to 20 with DateOffset 2 query source days 8 to 18, which
			// ApplyData moves back to 10 to 20.
			DateTime last = period.Last.AddDays(-m_Config.DateOffset);
			string sql = BuildSql();
			if (m_Config.AddDebugInfo)
			{
				AddLog(MessageLevel.Information, "SQL-Abfrage: {0}", sql);
			}

			OdbcConnection sharedConn = null;
			try
			{
				for (int i = 0; i < refs.Length; i++)
				{
					ImportRefRow refRow = (ImportRefRow)refs[i];
					// A non-blank Path names the key in the source; otherwise the ParamKey is
					// used.
					string sourceKey = refRow.Path.Trim().Length > 0 ? refRow.Path.Trim() : refRow.ParamKey;
					// Progress is the share of assignments done, for example 0.5 at the third of
					// four. If FireProgress returns false the import stops, and values already
					// added to data stay there.
					if (!FireProgress(string.Format("Kennzeichen '{0}' wird abgefragt...", refRow.ParamKey), (float)i / refs.Length))
					{
						AddLog(MessageLevel.Warning, "Der Import wurde abgebrochen!");
						return;
					}

					ParamRow paramRow = m_PlantDoc.Param.FindByParamKey(refRow.ParamKey);
					// Assignments whose ParamKey is not in the plant document are skipped without
					// a log entry.
					if (paramRow == null) continue;

					OdbcConnection conn;
					// With UseNewConn, each assignment opens its own connection and the inner
					// finally disposes it. Otherwise the first assignment opens one connection,
					// which the outer finally disposes, also on abort or exception.
					if (m_Config.UseNewConn)
					{
						conn = OpenConnection();
					}
					else
					{
						if (sharedConn == null) sharedConn = OpenConnection();
						conn = sharedConn;
					}
					try
					{
						DataTable table = new DataTable();
						using (OdbcCommand cmd = new OdbcCommand(sql, conn))
						{
							// ODBC binds parameters by position to the ? markers, so the order
							// key, first date, last date must match the template, as
							// DefaultTemplate does.
							cmd.Parameters.AddWithValue("@key", sourceKey);
							cmd.Parameters.AddWithValue("@first", DateParameter(first));
							cmd.Parameters.AddWithValue("@last", DateParameter(last));
							using (OdbcDataAdapter da = new OdbcDataAdapter(cmd))
							{
								da.Fill(table);
							}
						}
						ApplyData(period, paramRow, sourceKey, table, data);
					}
					finally
					{
						if (m_Config.UseNewConn) conn.Dispose();
					}
				}
			}
			finally
			{
				if (sharedConn != null) sharedConn.Dispose();
			}
		}

		private OdbcConnection OpenConnection()
		{
			OdbcConnection conn = new OdbcConnection(m_Config.ConfigString);
			conn.Open();
			return conn;
		}

		private string BuildSql()
		{
			// A blank text column becomes the SQL literal NULL, so the result still has a third
			// column.
			string template = m_Config.Template.Trim().Length > 0 ? m_Config.Template : ImportConfigData.DefaultTemplate;
			string textCol = m_Config.TextCol.Trim().Length > 0 ? m_Config.TextCol.Trim() : "NULL";
			return string.Format(template, m_Config.TableName.Trim(), m_Config.ParamKeyCol.Trim(), m_Config.DateCol.Trim(), m_Config.NumCol.Trim(), textCol);
		}

		/// <summary>
		/// Mit Datumsformat als Text in diesem Format, sonst als Datumswert.
		/// </summary>
		private object DateParameter(DateTime day)
		{
			// With a date format the date is sent as text in the invariant culture; without one it
			// is sent as a DateTime with the time removed.
			if (m_Config.DateFormat.Length > 0)
				return day.ToString(m_Config.DateFormat, CultureInfo.InvariantCulture);
			return day.Date;
		}

		/// <summary>
		/// Übernimmt die Zeilen eines Parameters (Datum, numerischer Wert, Textwert) als Messwerte;
		/// Zeilen mit ungültigem Datum oder Wert werden protokolliert und übergangen.
		/// </summary>
		private void ApplyData(Period period, ParamRow paramRow, string sourceKey, DataTable table, RecValueDataTable data)
		{
			bool isText = IsTextCol(paramRow);
			foreach (DataRow row in table.Rows)
			{
				DateTime day = ReadDay(row[0]);
				if (day == DateTime.MinValue)
				{
					AddLog(MessageLevel.Error, "Kennzeichen '{0}': Ungültiges Datum '{1}'.", sourceKey, row[0]);
					continue;
				}
				day = AdjustImportDate(day.AddDays(m_Config.DateOffset));
				// Rows outside the period after the offset and AdjustImportDate are dropped
				// silently.
				if (!period.Comprises(day)) continue;

				string text = table.Columns.Count > 2 ? ConvertToString(row[2]) : null;
				object num = table.Columns.Count > 1 ? row[1] : null;
				double value = Double.NaN;
				if (isText)
				{
					// A text parameter without a text value takes the numeric column's value as
					// its text.
					if (text == null) text = ConvertToString(num);
				}
				else if (!IsNullValue(num))
				{
					value = ConvertToDouble(num);
					if (Double.IsNaN(value))
					{
						AddLog(MessageLevel.Error, "Kennzeichen '{0}', Datum '{1}': Ungültiger Wert '{2}'.", sourceKey, day.ToShortDateString(), num);
						continue;
					}
				}

				RecValueRow newRow = data.NewRecValueRow();
				newRow.ParamKey = paramRow.ParamKey;
				newRow.RecDate = day;
				if (!Double.IsNaN(value)) newRow.NumValue = value;
				if (!string.IsNullOrEmpty(text)) newRow.OrgValue = text;
				try
				{
					data.AddRecValueRow(newRow);
				}
				catch (DataException ex)
				{
					AddLog(MessageLevel.Error, "Datum '{0}', Kennzeichen '{1}': Fehler beim Anlegen des Datensatzes!{2}", day.ToShortDateString(), paramRow.ParamKey, Environment.NewLine + ex.Message);
					continue;
				}
				// Only rows that were actually added widen the imported range.
				if (m_Result.FirstDayImported > day) m_Result.FirstDayImported = day;
				if (m_Result.LastDayImported < day) m_Result.LastDayImported = day;
			}
		}

		/// <summary>
		/// Text wird mit dem Datumsformat gelesen, wenn eines angegeben ist.
		/// </summary>
		private DateTime ReadDay(object o)
		{
			DateTime day;
			// A string is first parsed exactly in the date format after trimming; if there is no
			// format or the parse fails, ConvertToDay handles it, as it does every non-string
			// value.
			if (o is string && m_Config.DateFormat.Length > 0
				&& DateTime.TryParseExact(((string)o).Trim(), m_Config.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
			{
				return day.Date;
			}
			return ConvertToDay(o);
		}
	}
}
