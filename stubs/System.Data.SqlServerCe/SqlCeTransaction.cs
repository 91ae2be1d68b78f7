// Stand-in for System.Data.SqlServerCe.SqlCeTransaction (Microsoft SQL Server Compact), which no package
// serves: a transaction of the SQLite connection behind a SqlCeConnection.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeTransaction : DbTransaction
	{
		private SqlCeConnection connection;
		private readonly IsolationLevel isolationLevel;

		internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction inner, IsolationLevel isolationLevel)
		{
			this.connection = connection;
			Inner = inner;
			this.isolationLevel = isolationLevel;
		}

		internal SqliteTransaction Inner { get; private set; }

		/// <summary>
		/// The connection, or null once the transaction has been committed or rolled back.
		/// </summary>
		public new SqlCeConnection Connection
		{
			get { return connection; }
		}

		protected override DbConnection DbConnection
		{
			get { return connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return isolationLevel; }
		}

		public override void Commit()
		{
			if (connection == null)
				throw new InvalidOperationException("The transaction is no longer active.");
			Inner.Commit();
			End();
		}

		public override void Rollback()
		{
			if (connection == null)
				throw new InvalidOperationException("The transaction is no longer active.");
			Inner.Rollback();
			End();
		}

		private void End()
		{
			if (connection.CurrentTransaction == this)
				connection.CurrentTransaction = null;
			connection = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && connection != null && connection.State == ConnectionState.Open)
				Rollback();
			base.Dispose(disposing);
		}
	}
}
