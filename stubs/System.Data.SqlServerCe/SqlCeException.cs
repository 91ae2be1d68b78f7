// Stand-in for System.Data.SqlServerCe.SqlCeException (Microsoft SQL Server Compact), which no package
// serves: carries the error of the SQLite engine behind the stand-in.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	[Serializable]
	public class SqlCeException : DbException
	{
		public SqlCeException(string message)
			: base(message)
		{
		}

		public SqlCeException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
