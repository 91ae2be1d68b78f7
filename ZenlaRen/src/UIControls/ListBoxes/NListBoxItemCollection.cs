/*
 * Keeps every item of an NListBox as an NListBoxItem. Add, AddRange and Insert pass each object
 * through ConvertObject, which reuses an NListBoxItem or wraps any other object in a new one
 * holding its ToString text and the object as Param; both paths reset the back colour to the
 * window colour.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaRen.UIControls.ListBoxes
{
	/// <summary>
	/// Summary description for NListBoxItemCollection.
	/// This class is internal and subject to change.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NListBoxItemCollection :   ListBox.ObjectCollection
	{
		internal NListBox m_ListBox;

		public NListBoxItemCollection(NListBox list) 
			: base(list)
		{
			m_ListBox = list;
		}
		
		// Add, inserts, indexof

		public new int Add(object o)
		{
			return base.Add(ConvertObject(o));
		}

		public new void AddRange(object[] objects)
		{
			foreach(object o in objects)
			{
				Add(o);
			}
		}


		public new void Insert(int index, object o)
		{
			
			base.Insert(index, ConvertObject (o));

		}
		

		public new NListBoxItem this[int index]
		{
			get
			{
				// Yields null for anything not an NListBoxItem; the list box's drawing code skips
				// such rows.
				return base[index] as NListBoxItem;
			}
		}


		public new void Clear()
		{
			
			base.Clear();
		}

		public new int Count
		{
			get
			{
				return base.Count;
			}
		}

		public new int IndexOf(NListBoxItem item)
		{
			return base.IndexOf(item);
		}

		/// <summary>
		/// The type test is exact, so a subclass of NListBoxItem gets wrapped, not reused.
		/// </summary>
		internal NListBoxItem ConvertObject(object o)
		{
			// handle NListBoxItem
			if(o.GetType ()== typeof(NListBoxItem))
			{
				((NListBoxItem)o).m_BackColor = SystemColors.Window;
				return o as NListBoxItem;
			}

			// otherwise create a new one
			return new NListBoxItem(o.ToString ()){m_Param = o, m_BackColor = SystemColors.Window};
		}
	}
}
