// Part of the stand-in for System.Data.SqlServerCe (Microsoft SQL Server Compact), which no package serves:
// the value and SQL conversions between the program's SQL CE calls and the SQLite file behind them.
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
	internal static class SqlCeValues
	{
		/// <summary>
		/// One text form for every date written, so that a value written can be found again by key: bound
		/// parameters and the literals of CONVERT(DATETIME, 'yyyy-MM-dd HH:mm:ss', 120) give the same text.
		/// </summary>
		internal const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

		private static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d{1,7})?$");
		private static readonly Regex ConvertDate = new Regex(@"\bCONVERT\s*\(\s*(?:DATETIME|SMALLDATETIME|DATE)\s*,\s*('[^']*')\s*(?:,\s*\d+\s*)?\)", RegexOptions.IgnoreCase);
		private static readonly Regex GetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
		private static readonly Regex UnicodeLiteral = new Regex(@"(?<![\w'])N'", RegexOptions.IgnoreCase);
		private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
		private static readonly Regex CreateTable = new Regex(@"\b(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase);
		private static readonly Regex TextType = new Regex(@"\b(nvarchar|nchar|ntext|uniqueidentifier)\b(\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);
		private static readonly Regex RowVersion = new Regex(@"\b(rowversion|timestamp)\b(?!\s+DEFAULT)", RegexOptions.IgnoreCase);
		private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);

		/// <summary>
		/// Rewrites the T-SQL forms SQLite lacks; everything else (including [brackets]) SQLite reads as
		/// SQL Server Compact does. Text columns of a new table compare without regard to case. LEN is a function registered with SQLite (SqlCeLenFunction).
		/// </summary>
		internal static string Translate(string sql)
		{
			if (String.IsNullOrEmpty(sql))
				return sql;
			// SQL Server Compact compares text without regard to case; SQLite does so for columns
			// declared with COLLATE NOCASE.
			// A rowversion column gets its value from the engine, here a random one on insert.
			if (CreateTable.IsMatch(sql))
				return RowVersion.Replace(TextType.Replace(sql, m => m.Value + " COLLATE NOCASE"), m => m.Value + " DEFAULT (randomblob(8))");
			sql = UnicodeLiteral.Replace(sql, "'");
			sql = ConvertDate.Replace(sql, m => NormalizeDateLiteral(m.Groups[1].Value));
			sql = GetDate.Replace(sql, "strftime('%Y-%m-%d %H:%M:%S','now','localtime')");
			sql = IsNull.Replace(sql, "IFNULL(");
			Match top = Top.Match(sql);
			if (top.Success)
				sql = top.Groups[1].Value + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
			return sql;
		}

		private static string NormalizeDateLiteral(string literal)
		{
			DateTime dt;
			string text = literal.Substring(1, literal.Length - 2);
			if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return "'" + dt.ToString(DateTimeFormat, CultureInfo.InvariantCulture) + "'";
			return literal;
		}

		/// <summary>
		/// The value bound to SQLite for a parameter: Guids and dates as text in one form, bools as 0/1.
		/// </summary>
		internal static object ToSqlite(SqlCeParameter p)
		{
			object value = p.Value;
			if (value == null || value is DBNull)
				return DBNull.Value;
			if (value is Guid)
				return ((Guid)value).ToString("D");
			if (value is DateTime)
				return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
			if (value is bool)
				return (bool)value ? 1L : 0L;
			if (value is Enum)
				return Convert.ToInt64(value, CultureInfo.InvariantCulture);
			if (value is string) {
				string s = (string)value;
				if (p.SqlDbType == SqlDbType.UniqueIdentifier) {
					Guid g;
					if (Guid.TryParse(s, out g))
						return g.ToString("D");
				}
			}
			return value;
		}

		/// <summary>
		/// A value read back. Columns of a table carry their declared type and come back typed from
		/// Mono.Data.Sqlite; a computed column (MAX(RecDate), COUNT(*)) has none, so its integers come back
		/// as int and its date texts as DateTime, as SQL Server Compact gives them.
		/// </summary>
		internal static object FromSqlite(object value, string declaredType)
		{
			if (!String.IsNullOrEmpty(declaredType) || value == null || value is DBNull)
				return value;
			if (value is long) {
				long l = (long)value;
				if (l >= Int32.MinValue && l <= Int32.MaxValue)
					return (int)l;
				return l;
			}
			string s = value as string;
			if (s != null && DateText.IsMatch(s))
				return DateTime.Parse(s, CultureInfo.InvariantCulture);
			return value;
		}

		/// <summary>
		/// The CLR type of a declared SQL Server Compact column type, or null if unknown.
		/// </summary>
		internal static Type TypeOfDeclared(string declaredType)
		{
			string name = (declaredType ?? String.Empty).ToLowerInvariant();
			int paren = name.IndexOf('(');
			if (paren >= 0)
				name = name.Substring(0, paren);
			switch (name.Trim()) {
				case "uniqueidentifier": return typeof(Guid);
				case "datetime": return typeof(DateTime);
				case "bit": return typeof(bool);
				case "tinyint": return typeof(byte);
				case "smallint": return typeof(short);
				case "int": return typeof(int);
				case "bigint": return typeof(long);
				case "real": return typeof(float);
				case "float": return typeof(double);
				case "money":
				case "numeric":
				case "decimal": return typeof(decimal);
				case "image":
				case "binary":
				case "varbinary":
				case "rowversion":
				case "timestamp": return typeof(byte[]);
				case "nchar":
				case "nvarchar":
				case "ntext": return typeof(string);
				default: return null;
			}
		}

		internal static SqlDbType InferSqlDbType(object value)
		{
			if (value == null || value is DBNull || value is string)
				return SqlDbType.NVarChar;
			if (value is Guid)
				return SqlDbType.UniqueIdentifier;
			if (value is DateTime)
				return SqlDbType.DateTime;
			if (value is bool)
				return SqlDbType.Bit;
			if (value is byte[])
				return SqlDbType.VarBinary;
			if (value is byte)
				return SqlDbType.TinyInt;
			if (value is short)
				return SqlDbType.SmallInt;
			if (value is int || value is Enum)
				return SqlDbType.Int;
			if (value is long)
				return SqlDbType.BigInt;
			if (value is float)
				return SqlDbType.Real;
			if (value is double)
				return SqlDbType.Float;
			if (value is decimal)
				return SqlDbType.Decimal;
			return SqlDbType.NVarChar;
		}

		internal static DbType ToDbType(SqlDbType type)
		{
			switch (type) {
				case SqlDbType.UniqueIdentifier: return DbType.Guid;
				case SqlDbType.DateTime:
				case SqlDbType.SmallDateTime: return DbType.DateTime;
				case SqlDbType.Bit: return DbType.Boolean;
				case SqlDbType.Binary:
				case SqlDbType.VarBinary:
				case SqlDbType.Image:
				case SqlDbType.Timestamp: return DbType.Binary;
				case SqlDbType.TinyInt: return DbType.Byte;
				case SqlDbType.SmallInt: return DbType.Int16;
				case SqlDbType.Int: return DbType.Int32;
				case SqlDbType.BigInt: return DbType.Int64;
				case SqlDbType.Real: return DbType.Single;
				case SqlDbType.Float: return DbType.Double;
				case SqlDbType.Decimal:
				case SqlDbType.Money: return DbType.Decimal;
				default: return DbType.String;
			}
		}

		internal static SqlDbType ToSqlDbType(DbType type)
		{
			switch (type) {
				case DbType.Guid: return SqlDbType.UniqueIdentifier;
				case DbType.Date:
				case DbType.DateTime:
				case DbType.DateTime2: return SqlDbType.DateTime;
				case DbType.Boolean: return SqlDbType.Bit;
				case DbType.Binary: return SqlDbType.VarBinary;
				case DbType.Byte: return SqlDbType.TinyInt;
				case DbType.Int16: return SqlDbType.SmallInt;
				case DbType.Int32: return SqlDbType.Int;
				case DbType.Int64: return SqlDbType.BigInt;
				case DbType.Single: return SqlDbType.Real;
				case DbType.Double: return SqlDbType.Float;
				case DbType.Decimal:
				case DbType.Currency: return SqlDbType.Decimal;
				default: return SqlDbType.NVarChar;
			}
		}
	}
}
