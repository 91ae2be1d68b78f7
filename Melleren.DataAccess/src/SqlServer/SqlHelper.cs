using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Melleren.Common;

namespace Melleren.DataAccess.SqlServer
{
	/// <summary>
	/// Hilfsmethoden für Kommandos und gespeicherte Prozeduren auf einem SQL Server. Die Parameter einer
	/// Prozedur werden beim Server erfragt und je Verbindungszeichenfolge und Prozedur gemerkt; die Werte
	/// werden in der Reihenfolge der Prozedurparameter übergeben.
	/// </summary>
	internal static class SqlHelper
	{
		private static readonly Dictionary<string, SqlParameter[]> parameterCache = new Dictionary<string, SqlParameter[]>();

		/// <summary>
		/// Öffnet eine Verbindung.
		/// </summary>
		internal static SqlConnection GetConnection(string connectionString)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Belegt einen Parameter mit einem festen Wert; ohne Quellspalte liest ihn kein DataAdapter aus der Zeile.
		/// </summary>
		internal static void SetParameterValue(SqlParameter parameter, object value)
		{
			parameter.SourceColumn = String.Empty;
			parameter.Value = value;
		}

		/// <summary>
		/// Füllt die Tabellen tableNames (in der Reihenfolge der Ergebnismengen) mit dem Ergebnis einer Prozedur.
		/// </summary>
		internal static void FillDataset(string connectionString, string spName, DataSet dataSet, string[] tableNames, params object[] parameterValues)
		{
			using (SqlConnection connection = GetConnection(connectionString))
			using (SqlCommand command = CreateProcedureCommand(connection, null, spName, parameterValues))
			using (SqlDataAdapter adapter = new SqlDataAdapter(command))
			{
				for (int i = 0; i < tableNames.Length; i++)
				{
					// The result sets are named "Table", "Table1", "Table2" ...
					adapter.TableMappings.Add(i == 0 ? "Table" : "Table" + i, tableNames[i]);
				}
				adapter.Fill(dataSet);
			}
		}

		/// <summary>
		/// Führt eine Prozedur in einer Transaktion aus.
		/// </summary>
		internal static int ExecuteNonQuery(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			if (transaction == null || transaction.Connection == null)
			{
				throw new ArgumentException(Properties.Resources.ExTransNotActive, "transaction");
			}
			using (SqlCommand command = CreateProcedureCommand(transaction.Connection, transaction, spName, parameterValues))
			{
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Führt ein Kommando auf einer eigenen Verbindung aus.
		/// </summary>
		internal static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			using (SqlConnection connection = GetConnection(connectionString))
			using (SqlCommand command = CreateCommand(connection, null, commandType, commandText, parameters))
			{
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Führt eine Abfrage auf einer eigenen Verbindung aus und liefert den ersten Wert der ersten Zeile.
		/// </summary>
		internal static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			using (SqlConnection connection = GetConnection(connectionString))
			using (SqlCommand command = CreateCommand(connection, null, commandType, commandText, parameters))
			{
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Ein Kommando mit Zeitlimit DataAccessSettings.DefaultSqlCommandTimeout.
		/// </summary>
		internal static SqlCommand CreateCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] parameters)
		{
			SqlCommand command = new SqlCommand(commandText, connection, transaction);
			command.CommandType = commandType;
			command.CommandTimeout = DataAccessSettings.DefaultSqlCommandTimeout;
			foreach (SqlParameter parameter in parameters)
			{
				command.Parameters.Add(parameter);
			}
			return command;
		}

		/// <summary>
		/// Ein Prozedurkommando für einen DataAdapter: die Parameter der Prozedur erhalten der Reihe nach die
		/// Quellspalten sourceColumns; weitere Parameter (etwa @OrgFigureKey) bleiben ohne Quellspalte.
		/// </summary>
		internal static SqlCommand CreateCommand(SqlConnection connection, string spName, params string[] sourceColumns)
		{
			SqlCommand command = new SqlCommand(spName, connection);
			command.CommandType = CommandType.StoredProcedure;
			command.CommandTimeout = DataAccessSettings.DefaultSqlCommandTimeout;
			SqlParameter[] parameters = GetSpParameters(connection, spName);
			for (int i = 0; i < parameters.Length; i++)
			{
				SqlParameter parameter = parameters[i];
				if (i < sourceColumns.Length)
				{
					parameter.SourceColumn = sourceColumns[i];
				}
				command.Parameters.Add(parameter);
			}
			return command;
		}

		private static SqlCommand CreateProcedureCommand(SqlConnection connection, SqlTransaction transaction, string spName, object[] parameterValues)
		{
			SqlCommand command = new SqlCommand(spName, connection, transaction);
			command.CommandType = CommandType.StoredProcedure;
			command.CommandTimeout = DataAccessSettings.DefaultSqlCommandTimeout;
			SqlParameter[] parameters = GetSpParameters(connection, spName);
			if (parameterValues != null && parameterValues.Length > parameters.Length)
			{
				throw new ArgumentException(String.Format("Die Prozedur {0} hat nur {1} Parameter.", spName, parameters.Length));
			}
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameterValues != null && i < parameterValues.Length)
				{
					parameters[i].Value = parameterValues[i] ?? DBNull.Value;
				}
				command.Parameters.Add(parameters[i]);
			}
			return command;
		}

		/// <summary>
		/// Kopien der Prozedurparameter ohne Rückgabewert. Sie werden über eine eigene (geklonte) Verbindung
		/// erfragt, da auf der gegebenen Verbindung eine Transaktion laufen kann.
		/// </summary>
		private static SqlParameter[] GetSpParameters(SqlConnection connection, string spName)
		{
			string key = connection.ConnectionString + ":" + spName;
			SqlParameter[] cached;
			lock (parameterCache)
			{
				if (!parameterCache.TryGetValue(key, out cached))
				{
					using (SqlConnection clone = (SqlConnection)((ICloneable)connection).Clone())
					using (SqlCommand command = new SqlCommand(spName, clone))
					{
						command.CommandType = CommandType.StoredProcedure;
						clone.Open();
						SqlCommandBuilder.DeriveParameters(command);
						List<SqlParameter> list = new List<SqlParameter>();
						foreach (SqlParameter parameter in command.Parameters)
						{
							if (parameter.Direction != ParameterDirection.ReturnValue)
							{
								list.Add(parameter);
							}
						}
						command.Parameters.Clear();
						cached = list.ToArray();
					}
					parameterCache.Add(key, cached);
				}
			}
			SqlParameter[] copies = new SqlParameter[cached.Length];
			for (int i = 0; i < cached.Length; i++)
			{
				copies[i] = (SqlParameter)((ICloneable)cached[i]).Clone();
			}
			return copies;
		}
	}
}
