// Stand-in for SQL Server Management Objects (Microsoft.SqlServer.Management.Smo/.Common), only
// the members the program uses. The served SMO package takes another SqlConnection type than the
// program passes, so this stand-in runs BACKUP/RESTORE DATABASE as T-SQL over the given
// System.Data.SqlClient connection; values go in as parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
	/// <summary>An open (or openable) connection to a server.</summary>
	public class ServerConnection
	{
		private readonly SqlConnection sqlConnection;

		public ServerConnection(SqlConnection sqlConnection)
		{
			if (sqlConnection == null) throw new ArgumentNullException("sqlConnection");
			this.sqlConnection = sqlConnection;
		}

		public ServerConnection(string serverInstance)
			: this(new SqlConnection(new SqlConnectionStringBuilder { DataSource = serverInstance, IntegratedSecurity = true }.ConnectionString))
		{
		}

		public SqlConnection SqlConnectionObject { get { return this.sqlConnection; } }

		/// <summary>Seconds a statement may run; 0 waits without limit (backups take long).</summary>
		public int StatementTimeout { get; set; }

		internal SqlCommand CreateCommand(string sql)
		{
			if (this.sqlConnection.State != ConnectionState.Open) this.sqlConnection.Open();
			SqlCommand cmd = this.sqlConnection.CreateCommand();
			cmd.CommandText = sql;
			cmd.CommandTimeout = this.StatementTimeout;
			return cmd;
		}
	}
}

namespace Microsoft.SqlServer.Management.Smo
{
	using Microsoft.SqlServer.Management.Common;

	public enum DeviceType { LogicalDevice, Tape, File, Pipe, VirtualDevice, Url }
	public enum BackupActionType { Database, Files, Log }
	public enum BackupTruncateLogType { TruncateOnly, NoTruncate, Truncate }

	public class PercentCompleteEventArgs : EventArgs
	{
		public PercentCompleteEventArgs(int percent, string message)
		{
			this.Percent = percent;
			this.Message = message;
		}

		public int Percent { get; private set; }
		public string Message { get; private set; }
	}

	public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

	public class Server
	{
		private readonly ServerConnection connection;

		public Server(ServerConnection serverConnection)
		{
			if (serverConnection == null) throw new ArgumentNullException("serverConnection");
			this.connection = serverConnection;
		}

		public ServerConnection ConnectionContext { get { return this.connection; } }

		/// <summary>The databases of the server (read when asked for).</summary>
		public DatabaseCollection Databases
		{
			get
			{
				List<Database> list = new List<Database>();
				using (SqlCommand cmd = this.connection.CreateCommand("SELECT name FROM sys.databases ORDER BY name"))
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read()) list.Add(new Database(this, reader.GetString(0)));
				}
				return new DatabaseCollection(list);
			}
		}

		/// <summary>Ends every other session that uses the database.</summary>
		public void KillAllProcesses(string databaseName)
		{
			const string sql =
				"DECLARE @kill nvarchar(max) = N''; " +
				"SELECT @kill = @kill + N'KILL ' + CAST(session_id AS nvarchar(10)) + N'; ' " +
				"FROM sys.dm_exec_sessions WHERE database_id = DB_ID(@db) AND session_id <> @@SPID; " +
				"EXEC (@kill);";
			using (SqlCommand cmd = this.connection.CreateCommand(sql))
			{
				cmd.Parameters.AddWithValue("@db", databaseName);
				cmd.ExecuteNonQuery();
			}
		}
	}

	public class Database
	{
		internal Database(Server parent, string name)
		{
			this.Parent = parent;
			this.Name = name;
		}

		public Server Parent { get; private set; }
		public string Name { get; private set; }
	}

	public class DatabaseCollection : IEnumerable
	{
		private readonly List<Database> items;

		internal DatabaseCollection(List<Database> items) { this.items = items; }

		public int Count { get { return this.items.Count; } }
		public Database this[int index] { get { return this.items[index]; } }

		public Database this[string name]
		{
			get { return this.items.Find(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}

		public bool Contains(string name) { return this[name] != null; }
		public IEnumerator GetEnumerator() { return this.items.GetEnumerator(); }
	}

	public class BackupDeviceItem
	{
		public BackupDeviceItem(string name, DeviceType deviceType)
		{
			this.Name = name;
			this.DeviceType = deviceType;
		}

		public string Name { get; set; }
		public DeviceType DeviceType { get; set; }
	}

	public class BackupDeviceList : List<BackupDeviceItem>
	{
		public void AddDevice(string name, DeviceType deviceType) { this.Add(new BackupDeviceItem(name, deviceType)); }
	}

	/// <summary>Common part of Backup and Restore: devices, progress, running the statement.</summary>
	public abstract class BackupRestoreBase
	{
		private static readonly Regex StatsMessage = new Regex(@"^\s*(\d+)\s+percent", RegexOptions.IgnoreCase);

		protected BackupRestoreBase()
		{
			this.Devices = new BackupDeviceList();
			this.PercentCompleteNotification = 10;
		}

		public string Database { get; set; }
		public BackupDeviceList Devices { get; private set; }
		/// <summary>Step in percent between progress reports (T-SQL STATS).</summary>
		public int PercentCompleteNotification { get; set; }

		public event PercentCompleteEventHandler PercentComplete;

		/// <summary>
		/// "DISK = @dev0, DISK = @dev1 …" for the devices (files only), parameters added to cmd.
		/// </summary>
		protected string DeviceClause(SqlCommand cmd)
		{
			if (this.Devices.Count == 0) throw new InvalidOperationException("Es wurde kein Sicherungsmedium angegeben.");
			List<string> parts = new List<string>();
			for (int i = 0; i < this.Devices.Count; i++)
			{
				BackupDeviceItem device = this.Devices[i];
				if (device.DeviceType != DeviceType.File)
					throw new NotSupportedException("Nur Sicherungsdateien werden unterstützt: " + device.DeviceType);
				string name = "@dev" + i.ToString(CultureInfo.InvariantCulture);
				cmd.Parameters.AddWithValue(name, device.Name);
				parts.Add("DISK = " + name);
			}
			return string.Join(", ", parts.ToArray());
		}

		/// <summary>
		/// Runs the statement; the server's "n percent processed" messages become PercentComplete
		/// events, and 100 is reported when it ends.
		/// </summary>
		protected void Run(Server server, SqlCommand cmd)
		{
			SqlConnection con = server.ConnectionContext.SqlConnectionObject;
			SqlInfoMessageEventHandler onInfo = delegate(object sender, SqlInfoMessageEventArgs e)
			{
				foreach (SqlError error in e.Errors)
				{
					Match m = StatsMessage.Match(error.Message);
					if (m.Success) this.OnPercentComplete(int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), error.Message);
				}
			};
			con.InfoMessage += onInfo;
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				con.InfoMessage -= onInfo;
			}
			this.OnPercentComplete(100, string.Empty);
		}

		protected virtual void OnPercentComplete(int percent, string message)
		{
			if (this.PercentComplete != null) this.PercentComplete(this, new PercentCompleteEventArgs(percent, message));
		}
	}

	public class Backup : BackupRestoreBase
	{
		public BackupActionType Action { get; set; }
		public string BackupSetDescription { get; set; }
		public string BackupSetName { get; set; }
		/// <summary>True overwrites the backup sets in the file (INIT), false appends (NOINIT).</summary>
		public bool Initialize { get; set; }
		public BackupTruncateLogType LogTruncation { get; set; }

		/// <summary>BACKUP DATABASE (or LOG) @db TO DISK = … WITH …</summary>
		public void SqlBackup(Server srv)
		{
			using (SqlCommand cmd = srv.ConnectionContext.CreateCommand(string.Empty))
			{
				cmd.Parameters.AddWithValue("@db", this.Database);
				cmd.Parameters.AddWithValue("@name", (object)this.BackupSetName ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@description", (object)this.BackupSetDescription ?? DBNull.Value);
				string devices = this.DeviceClause(cmd);
				string what = this.Action == BackupActionType.Log ? "LOG" : "DATABASE";
				string options = (this.Initialize ? "INIT" : "NOINIT") + ", NAME = @name, DESCRIPTION = @description, STATS = "
					+ Math.Max(1, Math.Min(100, this.PercentCompleteNotification)).ToString(CultureInfo.InvariantCulture);
				if (this.Action == BackupActionType.Log && this.LogTruncation == BackupTruncateLogType.NoTruncate)
					options += ", NO_TRUNCATE";
				cmd.CommandText = string.Format("BACKUP {0} @db TO {1} WITH {2}", what, devices, options);
				this.Run(srv, cmd);
			}
		}
	}

	public class Restore : BackupRestoreBase
	{
		/// <summary>True leaves the database restoring (NORECOVERY), false brings it online (RECOVERY).</summary>
		public bool NoRecovery { get; set; }
		/// <summary>True writes over an existing database of that name (REPLACE).</summary>
		public bool ReplaceDatabase { get; set; }

		/// <summary>RESTORE DATABASE @db FROM DISK = … WITH …</summary>
		public void SqlRestore(Server srv)
		{
			using (SqlCommand cmd = srv.ConnectionContext.CreateCommand(string.Empty))
			{
				cmd.Parameters.AddWithValue("@db", this.Database);
				string devices = this.DeviceClause(cmd);
				string options = (this.NoRecovery ? "NORECOVERY" : "RECOVERY") + (this.ReplaceDatabase ? ", REPLACE" : string.Empty)
					+ ", STATS = " + Math.Max(1, Math.Min(100, this.PercentCompleteNotification)).ToString(CultureInfo.InvariantCulture);
				cmd.CommandText = string.Format("RESTORE DATABASE @db FROM {0} WITH {1}", devices, options);
				this.Run(srv, cmd);
			}
		}
	}
}
