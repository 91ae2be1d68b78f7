using System;
using System.ComponentModel;

namespace ZenlaRen.UIControls.CommandBars
{
	#region Collections

	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NMenuItemCollection : NCollectionWithEvents
	{
		internal NPopupWindow m_Parent;
		
		public NMenuItemCollection(NPopupWindow parent)
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Null is ignored and reports -1; position 0 marks the first item, which is laid out at
		/// the origin.
		/// </summary>
		public int Add(NPopupItem item)
		{
			if(item == null)
				return -1;
			
			int pos = List.Add(item);
			item.m_Parent = m_Parent;
			// Bounds depend on the previous item, so items must be added in display order.
			item.RecalcBounds(pos == 0);
			return pos;
		}

		public void AddRange(NPopupItem[] items)
		{
			foreach(NPopupItem item in items)
				Add(item);
		}

		public int IndexOf(NPopupItem item)
		{
			return List.IndexOf(item);
		}

		public void Insert(int index, NPopupItem item)
		{
			// Remove does not set the parent or recalculate bounds.
			List.Insert(index, item);
			item.m_Parent = m_Parent;
			// Bounds depend on the previous item, so the inserted item and those after it are laid out again.
			for(int i = index; i < List.Count; i++)
				this[i].RecalcBounds(i == 0);
		}

		public bool Contains(NPopupItem item)
		{
			return List.Contains(item);
		}

		public NPopupItem this[int index]
		{
			get
			{
				return List[index] as NPopupItem;
			}
		}

		public void Remove(NPopupItem item)
		{
			List.Remove(item);
		}
	}
	#endregion Collections
}
