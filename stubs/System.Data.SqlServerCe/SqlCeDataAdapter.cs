// Stand-in for System.Data.SqlServerCe.SqlCeDataAdapter (Microsoft SQL Server Compact), which no package
// serves: the ADO.NET data adapter (Fill, Update, TableMappings from DbDataAdapter) over SqlCeCommands.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// Unlike the library's SqlCeDataAdapter, this stub has no RowUpdating or RowUpdated events
	/// around each row in Update.
	/// </summary>
	public sealed class SqlCeDataAdapter : DbDataAdapter
	{
		public SqlCeDataAdapter()
		{
		}

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
		{
			SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
		}

		public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
		{
			SelectCommand = new SqlCeCommand(selectCommandText, new SqlCeConnection(selectConnectionString));
		}

		public new SqlCeCommand SelectCommand
		{
			get { return (SqlCeCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		public new SqlCeCommand InsertCommand
		{
			get { return (SqlCeCommand)base.InsertCommand; }
			set { base.InsertCommand = value; }
		}

		public new SqlCeCommand UpdateCommand
		{
			get { return (SqlCeCommand)base.UpdateCommand; }
			set { base.UpdateCommand = value; }
		}

		public new SqlCeCommand DeleteCommand
		{
			get { return (SqlCeCommand)base.DeleteCommand; }
			set { base.DeleteCommand = value; }
		}
	}
}
