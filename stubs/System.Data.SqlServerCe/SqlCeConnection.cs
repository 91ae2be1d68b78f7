// Stand-in for System.Data.SqlServerCe.SqlCeConnection (Microsoft SQL Server Compact), which no package
// serves: the database file named in "Data Source" is opened as a SQLite file through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : DbConnection
	{
		private string connectionString = String.Empty;
		private SqliteConnection inner;
		internal SqlCeTransaction CurrentTransaction;

		static SqlCeConnection()
		{
			// T-SQL functions SQLite lacks, made known to every connection opened from now on.
			SqliteFunction.RegisterFunction(typeof(SqlCeLenFunction));
		}

		public SqlCeConnection()
		{
		}

		public SqlCeConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		internal SqliteConnection Inner
		{
			get { return inner; }
		}

		public override string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value ?? String.Empty; }
		}

		public override string Database
		{
			get { return String.Empty; }
		}

		public override string DataSource
		{
			get { return new SqlCeConnectionStringBuilder(connectionString).DataSource; }
		}

		public override string ServerVersion
		{
			get { return "3.5.0.0"; }
		}

		public override ConnectionState State
		{
			get { return inner == null ? ConnectionState.Closed : inner.State; }
		}

		public override void Open()
		{
			if (State == ConnectionState.Open)
				throw new InvalidOperationException("The connection is already open.");
			string file = DataSource;
			if (String.IsNullOrEmpty(file))
				throw new ArgumentException("The connection string names no Data Source.");
			try {
				// Only the file is handed on; SQL CE keys such as "Max Database Size" or "Password" mean
				// nothing to SQLite. Guids and dates are bound as text by SqlCeCommand itself.
				SqliteConnectionStringBuilder csb = new SqliteConnectionStringBuilder();
				csb.DataSource = file;
				csb.Version = 3;
				inner = new SqliteConnection(csb.ConnectionString + ";BinaryGUID=False");
				inner.Open();
			} catch (SqliteException ex) {
				inner = null;
				throw new SqlCeException(ex.Message, ex);
			}
		}

		public override void Close()
		{
			if (inner != null) {
				inner.Dispose();
				inner = null;
			}
			CurrentTransaction = null;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}

		public new SqlCeTransaction BeginTransaction()
		{
			return (SqlCeTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
		}

		public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel)
		{
			return (SqlCeTransaction)BeginDbTransaction(isolationLevel);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			if (State != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
			CurrentTransaction = new SqlCeTransaction(this, inner.BeginTransaction(), isolationLevel);
			return CurrentTransaction;
		}

		public new SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand() { Connection = this };
		}

		protected override DbCommand CreateDbCommand()
		{
			return CreateCommand();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// T-SQL LEN: the length of a string without its trailing blanks.
	/// </summary>
	[SqliteFunction(Name = "LEN", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class SqlCeLenFunction : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (args[0] == null || args[0] is DBNull)
				return DBNull.Value;
			return (long)Convert.ToString(args[0], Globalization.CultureInfo.InvariantCulture).TrimEnd(' ').Length;
		}
	}
}
