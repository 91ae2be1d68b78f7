using System.Collections;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.UIControls.ListBoxes
{
	/// <summary>
	/// This class is internal and subject to change.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSubItemCollection : ArrayList
	{
		/// <summary>
		/// Only Add converts; Insert, AddRange and the indexer store objects unchanged.
		/// </summary>
		public NSubItemCollection()
		{
		}

		// Add, inserts, indexof

		public override int Add(object o)
		{
			return base.Add(ConvertObject(o));
		}

		/// <summary>
		/// Same conversion as NListBoxItemCollection.ConvertObject; null throws and subclasses are
		/// wrapped.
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
