// Stand-in for System.Data.SqlServerCe.SqlCeCommand (Microsoft SQL Server Compact), which no package serves:
// runs its text on the SQLite file of its connection, with the few T-SQL forms SQLite lacks rewritten and
// Guid/DateTime/bool parameters bound in one consistent form (see SqlCeValues).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeCommand : DbCommand
	{
		private string commandText = String.Empty;
		private SqlCeConnection connection;
		private SqlCeTransaction transaction;
		private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

		public SqlCeCommand()
		{
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.None;
			DesignTimeVisible = true;
		}

		public SqlCeCommand(string commandText)
			: this()
		{
			CommandText = commandText;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection)
			: this(commandText)
		{
			Connection = connection;
		}

		public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
			: this(commandText, connection)
		{
			Transaction = transaction;
		}

		public override string CommandText
		{
			get { return commandText; }
			set { commandText = value ?? String.Empty; }
		}

		public override int CommandTimeout { get; set; }

		public override CommandType CommandType { get; set; }

		public new SqlCeConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
			set { connection = (SqlCeConnection)value; }
		}

		public new SqlCeParameterCollection Parameters
		{
			get { return parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return parameters; }
		}

		public new SqlCeTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return transaction; }
			set { transaction = (SqlCeTransaction)value; }
		}

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new SqlCeParameter CreateParameter()
		{
			return new SqlCeParameter();
		}

		protected override DbParameter CreateDbParameter()
		{
			return CreateParameter();
		}

		public override void Cancel()
		{
		}

		/// <summary>
		/// Prepare does nothing in this stub and checks no connection, unlike SQL Server Compact,
		/// which compiles the command on the data source; here each run translates and binds the
		/// text anew in CreateInner.
		/// </summary>
		public override void Prepare()
		{
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = CreateInner()) {
				try {
					return cmd.ExecuteNonQuery();
				} catch (SqliteException ex) {
					throw new SqlCeException(ex.Message, ex);
				}
			}
		}

		public override object ExecuteScalar()
		{
			using (SqlCeDataReader reader = ExecuteReader()) {
				if (reader.Read() && reader.FieldCount > 0)
					return reader.GetValue(0);
				return null;
			}
		}

		public new SqlCeDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new SqlCeDataReader ExecuteReader(CommandBehavior behavior)
		{
			SqliteCommand cmd = CreateInner();
			try {
				return new SqlCeDataReader(cmd, cmd.ExecuteReader(behavior & ~CommandBehavior.SequentialAccess));
			} catch (SqliteException ex) {
				cmd.Dispose();
				throw new SqlCeException(ex.Message, ex);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		/// <summary>
		/// The SQLite command for one run: the translated text, the open transaction of the connection,
		/// and each parameter's value in its SQLite form.
		/// </summary>
		private SqliteCommand CreateInner()
		{
			if (connection == null)
				throw new InvalidOperationException("The Connection property has not been initialized.");
			if (connection.State != ConnectionState.Open)
				throw new InvalidOperationException("The connection is not open.");
			if (CommandType == CommandType.StoredProcedure)
				throw new ArgumentException("SQL Server Compact does not support stored procedures.");
			// A transaction already committed or rolled back is dropped, as SqlCommand does.
			if (transaction != null && transaction.Connection == null)
				transaction = null;

			SqliteCommand cmd = connection.Inner.CreateCommand();
			cmd.CommandText = CommandType == CommandType.TableDirect
				? "SELECT * FROM [" + commandText + "]"
				: SqlCeValues.Translate(commandText);
			SqlCeTransaction tx = transaction ?? connection.CurrentTransaction;
			if (tx != null && tx.Connection == connection)
				cmd.Transaction = tx.Inner;
			foreach (SqlCeParameter p in parameters) {
				cmd.Parameters.Add(new SqliteParameter(p.ParameterName, SqlCeValues.ToSqlite(p)));
			}
			return cmd;
		}
	}
}
