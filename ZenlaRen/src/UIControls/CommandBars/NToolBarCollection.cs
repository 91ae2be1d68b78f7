using System;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	/// Internal use only
	/// </summary>
	internal class NToolBarCollection : NCollectionWithEvents
	{
		internal NCommandBar m_Bar;

		/// <summary>
		/// Constructs a ToolBarCollection and associates it with the specified NCommandBar
		/// </summary>
		public NToolBarCollection( NCommandBar bar )
		{
			m_Bar = bar;
		}

		/// <summary>
		/// Adds a NToolBar to the collection
		/// </summary>
		public int Add(NToolBar tb)
		{
			if( tb.Parent == null || (tb.Parent.GetType() != typeof(NCommandBarRow))) 
			{
				NCommandBarRow row = new NCommandBarRow();
				tb.Parent = row;
				m_Bar.Controls.Add( row );
			}
			return List.Add(tb);
		}

		/// <summary>
		/// Adds a range of NToolBar to the collection
		/// </summary>
		public void AddRange(NToolBar[] toolbars)
		{
			foreach(NToolBar tb in toolbars)
				Add(tb);
		}

		/// <summary>
		/// Inserts a NToolBar at the specified position
		/// </summary>
		public void Insert(int index, NToolBar item)
		{
			// Like Add, Insert wraps the toolbar in a row when it has none.
			if( item.Parent == null || (item.Parent.GetType() != typeof(NCommandBarRow))) 
			{
				NCommandBarRow row = new NCommandBarRow();
				item.Parent = row;
				m_Bar.Controls.Add( row );
			}
			List.Insert(index, item);
		}
		
		/// <summary>
		/// Gets the NToolBar at the specified index
		/// </summary>
		public NToolBar this[int index]
		{
			get
			{
				return List[index] as NToolBar;
			}
		}

		/// <summary>
		/// Gets the index position of the specified NToolBar
		/// </summary>
		public int IndexOf( NToolBar tb)
		{
			return List.IndexOf(tb);
		}
		/// <summary>
		/// Removes the specified NToolBar
		/// </summary>
		public void Remove( NToolBar tb)
		{
			List.Remove(tb);
		}
		
		/// <summary>
		/// Returns True if the specified NToolBar exists in the collection
		/// </summary>
		public bool Contains( NToolBar tb)
		{
			return List.Contains(tb);
		}

		/// <summary>
		/// Called after the NToolBar is removed
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);
			NToolBar tb = value as NToolBar;
			// Detaches the toolbar from its row; the row itself stays in the bar. The toolbar must
			// still have a parent here.
			tb.Parent.Controls.Remove(tb);
		}
	}
}
