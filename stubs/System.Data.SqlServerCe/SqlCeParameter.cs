// Stand-in for System.Data.SqlServerCe.SqlCeParameter (Microsoft SQL Server Compact), which no package
// serves: a named command parameter; SqlCeCommand converts its value for SQLite when it runs.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeParameter : DbParameter
	{
		private string parameterName = String.Empty;
		private string sourceColumn = String.Empty;
		private object value;
		private SqlDbType sqlDbType = SqlDbType.NVarChar;
		private bool typeSet;

		public SqlCeParameter()
		{
			SourceVersion = DataRowVersion.Current;
			Direction = ParameterDirection.Input;
		}

		public SqlCeParameter(string parameterName, object value)
			: this()
		{
			ParameterName = parameterName;
			Value = value;
		}

		public SqlCeParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
			: this()
		{
			ParameterName = parameterName;
			SqlDbType = dbType;
			Size = size;
			Direction = direction;
			IsNullable = isNullable;
			Precision = precision;
			Scale = scale;
			SourceColumn = sourceColumn;
			SourceVersion = sourceVersion;
			Value = value;
		}

		public SqlDbType SqlDbType
		{
			get { return typeSet ? sqlDbType : SqlCeValues.InferSqlDbType(value); }
			set { sqlDbType = value; typeSet = true; }
		}

		public override DbType DbType
		{
			get { return SqlCeValues.ToDbType(SqlDbType); }
			set { SqlDbType = SqlCeValues.ToSqlDbType(value); }
		}

		public override void ResetDbType()
		{
			typeSet = false;
		}

		public override ParameterDirection Direction { get; set; }

		public override bool IsNullable { get; set; }

		public new byte Precision { get; set; }

		public new byte Scale { get; set; }

		public override string ParameterName
		{
			get { return parameterName; }
			set { parameterName = value ?? String.Empty; }
		}

		public override int Size { get; set; }

		public override string SourceColumn
		{
			get { return sourceColumn; }
			set { sourceColumn = value ?? String.Empty; }
		}

		public override bool SourceColumnNullMapping { get; set; }

		public override DataRowVersion SourceVersion { get; set; }

		public override object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public override string ToString()
		{
			return parameterName;
		}
	}
}
