// Stand-in for System.Data.SqlServerCe.SqlCeDataReader (Microsoft SQL Server Compact), which no package
// serves: reads the rows of a SQLite query, giving values the types SQL Server Compact gives them.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	/// <summary>
	/// This stub only reads forward; it has none of the Seek, ReadFirst, ReadLast or ReadPrevious
	/// members that the library's SqlCeDataReader offers for TableDirect commands over an index.
	/// </summary>
	public sealed class SqlCeDataReader : DbDataReader
	{
		private readonly SqliteCommand command;
		private readonly SqliteDataReader inner;

		internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
		{
			this.command = command;
			this.inner = inner;
		}

		public override object this[int ordinal]
		{
			get { return GetValue(ordinal); }
		}

		public override object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public override int Depth
		{
			get { return 0; }
		}

		public override int FieldCount
		{
			get { return inner.FieldCount; }
		}

		public override bool HasRows
		{
			get { return inner.HasRows; }
		}

		public override bool IsClosed
		{
			get { return inner.IsClosed; }
		}

		public override int RecordsAffected
		{
			get { return inner.RecordsAffected; }
		}

		public override bool Read()
		{
			try {
				return inner.Read();
			} catch (SqliteException ex) {
				throw new SqlCeException(ex.Message, ex);
			}
		}

		public override bool NextResult()
		{
			return inner.NextResult();
		}

		public override void Close()
		{
			if (!inner.IsClosed)
				inner.Close();
			command.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override DataTable GetSchemaTable()
		{
			return inner.GetSchemaTable();
		}

		public override string GetName(int ordinal)
		{
			return inner.GetName(ordinal);
		}

		public override int GetOrdinal(string name)
		{
			return inner.GetOrdinal(name);
		}

		public override string GetDataTypeName(int ordinal)
		{
			return inner.GetDataTypeName(ordinal);
		}

		public override Type GetFieldType(int ordinal)
		{
			// For a NULL value Mono.Data.Sqlite answers Object; the declared column type tells more.
			Type type = inner.GetFieldType(ordinal);
			return type == typeof(object) ? SqlCeValues.TypeOfDeclared(inner.GetDataTypeName(ordinal)) ?? type : type;
		}

		public override object GetValue(int ordinal)
		{
			return SqlCeValues.FromSqlite(inner.GetValue(ordinal), inner.GetDataTypeName(ordinal));
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		public override bool IsDBNull(int ordinal)
		{
			return inner.IsDBNull(ordinal);
		}

		/// <summary>
		/// These typed getters put the converted value through Convert, so a column of another type
		/// gives a converted value (text "1" gives 1 from GetInt32, for example), whereas the
		/// library's typed getters do no conversion and throw InvalidCastException.
		/// </summary>
		public override bool GetBoolean(int ordinal)
		{
			return Convert.ToBoolean(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override byte GetByte(int ordinal)
		{
			return Convert.ToByte(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			byte[] data = (byte[])GetValue(ordinal);
			if (buffer == null)
				return data.Length;
			int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			Array.Copy(data, dataOffset, buffer, bufferOffset, count);
			return count;
		}

		public override char GetChar(int ordinal)
		{
			return GetString(ordinal)[0];
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			string data = GetString(ordinal);
			if (buffer == null)
				return data.Length;
			int count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
			data.CopyTo((int)dataOffset, buffer, bufferOffset, count);
			return count;
		}

		public override DateTime GetDateTime(int ordinal)
		{
			return Convert.ToDateTime(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override decimal GetDecimal(int ordinal)
		{
			return Convert.ToDecimal(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override double GetDouble(int ordinal)
		{
			return Convert.ToDouble(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override float GetFloat(int ordinal)
		{
			return Convert.ToSingle(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override Guid GetGuid(int ordinal)
		{
			object value = GetValue(ordinal);
			return value is Guid ? (Guid)value : new Guid(Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public override short GetInt16(int ordinal)
		{
			return Convert.ToInt16(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override int GetInt32(int ordinal)
		{
			return Convert.ToInt32(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override long GetInt64(int ordinal)
		{
			return Convert.ToInt64(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override string GetString(int ordinal)
		{
			return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture);
		}

		public override IEnumerator GetEnumerator()
		{
			return new DbEnumerator(this);
		}
	}
}
