// Stand-in for System.Data.SqlServerCe.SqlCeParameterCollection (Microsoft SQL Server Compact), which no
// package serves: the parameters of a SqlCeCommand, found by index or by name.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeParameterCollection : DbParameterCollection
	{
		private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

		internal SqlCeParameterCollection()
		{
		}

		public new SqlCeParameter this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public new SqlCeParameter this[string parameterName]
		{
			get
			{
				int index = IndexOf(parameterName);
				if (index < 0)
					throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
				return items[index];
			}
			set { SetParameter(parameterName, value); }
		}

		public SqlCeParameter Add(SqlCeParameter value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			items.Add(value);
			return value;
		}

		public SqlCeParameter Add(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type)
		{
			return Add(new SqlCeParameter() { ParameterName = parameterName, SqlDbType = type });
		}

		public SqlCeParameter Add(string parameterName, SqlDbType type, int size)
		{
			return Add(new SqlCeParameter() { ParameterName = parameterName, SqlDbType = type, Size = size });
		}

		public SqlCeParameter AddWithValue(string parameterName, object value)
		{
			return Add(new SqlCeParameter(parameterName, value));
		}

		public override int Add(object value)
		{
			Add((SqlCeParameter)value);
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear()
		{
			items.Clear();
		}

		public override bool Contains(object value)
		{
			return items.Contains(value as SqlCeParameter);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return this[parameterName];
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value as SqlCeParameter);
		}

		public override int IndexOf(string parameterName)
		{
			for (int i = 0; i < items.Count; i++) {
				if (NameEquals(items[i].ParameterName, parameterName))
					return i;
			}
			return -1;
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, (SqlCeParameter)value);
		}

		public override bool IsFixedSize
		{
			get { return false; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		public override void Remove(object value)
		{
			items.Remove(value as SqlCeParameter);
		}

		public override void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index] = (SqlCeParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			int index = IndexOf(parameterName);
			if (index < 0)
				throw new IndexOutOfRangeException("No parameter named " + parameterName + ".");
			items[index] = (SqlCeParameter)value;
		}

		public override object SyncRoot
		{
			get { return ((ICollection)items).SyncRoot; }
		}

		/// <summary>
		/// Names match without regard to case and with or without the leading '@'.
		/// </summary>
		private static bool NameEquals(string a, string b)
		{
			return String.Equals((a ?? String.Empty).TrimStart('@'), (b ?? String.Empty).TrimStart('@'), StringComparison.OrdinalIgnoreCase);
		}
	}
}
