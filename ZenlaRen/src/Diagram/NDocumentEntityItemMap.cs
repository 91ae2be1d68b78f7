using System;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram 
{
	/// <summary>
	/// <c>NDocumentEntityItemMap</c> is internal ZenlaRen class. 
	/// </summary>
	/// <remarks>
	/// Not for external use.
	/// </remarks>
	[Serializable]
	internal class NDocumentEntityItemMap 
	{
		/// <summary>
		/// Maps source UIDs to the new UIDs given to clones, for nodes, links and link connectors
		/// alike.
		/// </summary>
		internal SortedList m_GuidMap ;
		/// <summary>
		/// Kept in insertion order; RestoreEntity restores items in this order.
		/// </summary>
		internal ArrayList m_Items;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NDocumentEntityItemMap() 
		{
			m_Items = new ArrayList();
			m_GuidMap  = new SortedList();
		}

		/// <summary>
		/// Appent a node.
		/// </summary>
		/// <param name="node">An instance of NNode.</param>
		public void AddNode(NNode node) 
		{
			NNodeDocumentEntityItem entity =  new NNodeDocumentEntityItem();
			entity.StoreObject(node, this);
			m_Items.Add(entity);
		}

		/// <summary>
		/// Appent a link.
		/// </summary>
		/// <param name="link">An instance of NLink.</param>
		public void AddLink(NLink link) 
		{
			NLinkDocumentEntityItem entity =  new NLinkDocumentEntityItem();
			entity.StoreObject(link, this);
			m_Items.Add(entity);
		}
		
		/// <summary>
		/// Reset the object.
		/// </summary>
		public void Clear() 
		{
			// Both are cleared together so m_GuidMap never holds entries for dropped items.
			m_Items.Clear();
			m_GuidMap.Clear();
		}
  
		/// <summary>
		/// Return true when it has no item.
		/// </summary>
		/// <returns>A bool value.</returns>
		public bool IsEmpty() 
		{
			return m_Items.Count == 0;
		}

		/// <summary>
		/// Update it's item's GUIDs.
		/// </summary>
		public void UpdateEntityGuids () 
		{
			// Call only after all items are added, because link items look up node IDs in
			// m_GuidMap.
			foreach (NDocumentEntityItem obj in m_Items)
				obj.UpdateEntityGuids(this);
		}
		
		/// <summary>
		/// Return an array list of all of its items.
		/// </summary>
		/// <returns>An ArrayList which contains the object's items.</returns>
		public ArrayList GetEntityObjects () 
		{
			ArrayList col =  new ArrayList();
			foreach (NDocumentEntityItem obj in m_Items)
				obj.AppendObjects(col);
			return col;
		}

		/// <summary>
		/// Return the ZOrder list.
		/// </summary>
		/// <returns>A SortedList value.</returns>
		public SortedList GetZOrderList  () 
		{
			// Keyed by stored z-order. SortedList.Add throws if two objects share a value. Only
			// top-level items are listed, so link connectors are left out.
			SortedList zOrderList =  new SortedList();
			foreach (NDocumentEntityItem item in m_Items) 
			{
				if (item.m_Object  is NZOrderVisualObject) 
				{
					NZOrderVisualObject obj = item.m_Object  as NZOrderVisualObject;
					zOrderList.Add(obj.m_nZOrder, item.m_Object);
				}
			}
			return zOrderList;
		}
	}
}
