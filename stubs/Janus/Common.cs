// Stand-in for the Janus WinForms suite (Janus.Windows.UI shared enums and helpers), built on
// Windows Forms. Only the members the program uses; appearance settings are kept, not drawn.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI
{
	public enum InheritableBoolean { Default, True, False }
	public enum VisualStyle { Standard, Office2003, Office2007, Office2010, VS2005 }
	public enum BorderStyle { None, Flat }
	public enum Appearance { Normal, Flat }
}

namespace Janus.Windows.UI.Docking
{
	// The older name of the docking namespace; the program only imports it.
	internal static class NamespaceMarker { }
}

namespace Janus.Windows
{
	// Keyed collections shared by the stand-in: an item list whose string indexer finds by key.
	public abstract class KeyedList<T> : CollectionBase where T : class
	{
		protected abstract string KeyOf(T item);

		public T this[int index] { get { return (T)this.List[index]; } }

		public T this[string key]
		{
			get
			{
				foreach (T item in this.List)
				{
					if (string.Equals(this.KeyOf(item), key, StringComparison.OrdinalIgnoreCase)) return item;
				}
				return null;
			}
		}

		public virtual void Add(T item) { this.List.Add(item); }

		public void AddRange(T[] items) { foreach (T item in items) this.Add(item); }

		public void Remove(T item) { this.List.Remove(item); }

		public bool Contains(T item) { return this.List.Contains(item); }

		public bool Contains(string key) { return this[key] != null; }

		public int IndexOf(T item) { return this.List.IndexOf(item); }

		protected override void OnInsertComplete(int index, object value) { this.Changed(); }

		protected override void OnRemoveComplete(int index, object value) { this.Changed(); }

		protected override void OnClearComplete() { this.Changed(); }

		protected virtual void Changed() { }
	}

	internal static class Ih
	{
		public static bool IsTrue(UI.InheritableBoolean value, bool byDefault)
		{
			return value == UI.InheritableBoolean.Default ? byDefault : value == UI.InheritableBoolean.True;
		}
	}
}
