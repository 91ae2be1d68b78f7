// Stand-in for System.Data.SqlServerCe.SqlCeConnectionStringBuilder (Microsoft SQL Server Compact), which no
// package serves: the SQL CE connection string keys, of which the SQLite stand-in uses "Data Source".
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnectionStringBuilder : DbConnectionStringBuilder
	{
		public SqlCeConnectionStringBuilder()
		{
		}

		public SqlCeConnectionStringBuilder(string connectionString)
		{
			ConnectionString = connectionString;
		}

		public string DataSource
		{
			get { return Get("Data Source"); }
			set { this["Data Source"] = value; }
		}

		public string Password
		{
			get { return Get("Password"); }
			set { this["Password"] = value; }
		}

		private string Get(string key)
		{
			object value;
			if (TryGetValue(key, out value) && value != null)
				return Convert.ToString(value);
			return String.Empty;
		}
	}
}
