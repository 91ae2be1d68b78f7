using System;
using System.Collections.Specialized;

namespace Melleren
{
	/// <summary>
	/// Klasse zum Verwalten einer Mru-Liste
	/// </summary>
	public class MruList
	{
		/// <summary>
		/// Upper bound on entries. Add evicts from the end until the new item fits.
		/// </summary>
		private int _maxItems;
		private StringCollection _items;

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="maxItems">Max. Anzahl an Items in der Liste, die nachfolgenden entfernt</param>
		public MruList(int maxItems, StringCollection items)
		{
			this._maxItems = maxItems;
			this._items = new StringCollection();
			if (items!=null)
			{
				for(int i = items.Count - 1; i >= 0; i--)
				{
					// Adding goes through Add, so duplicates in the passed collection collapse and
					// the limit applies.
					this.Add(items[i]);
				}
			}
		}

		/// <summary>
		/// Fügt einen neuen Eintrag hinzu. Wenn bereits vorhanden, wird
		/// dieser an die 1. Position verschoben
		/// </summary>
		/// <param name="item">Hinzuzufügender Eintrag</param>
		public void Add(string item)
		{
			// Example with max 3 and the list [a,b,c]. Add("b") gives [b,a,c], and Add("d") gives
			// [d,a,b].
			if (this._items.Contains(item))
			{
				this._items.Remove(item);
			}
			// Max Anzahl einhalten
			while(this._items.Count >= this._maxItems)
			{
				this._items.RemoveAt(this._items.Count - 1);
			}
			this._items.Insert(0, item);
		}

		/// <summary>
		/// Alle Einträge
		/// </summary>
		public StringCollection AllItems
		{
			get
			{
				// This is the internal collection itself, so callers see every later Add.
				return this._items;
			}
		}
	}
}
