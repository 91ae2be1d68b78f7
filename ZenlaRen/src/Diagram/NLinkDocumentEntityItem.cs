using System;
using System.Collections;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram 
{
/// <summary>
/// <c>NLinkDocumentEntityItem</c> is internal ZenlaRen class. 
/// </summary>
/// <remarks>
/// Not for external use.
/// </remarks>
	[Serializable]
	internal class NLinkDocumentEntityItem : NDocumentEntityItem
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public NLinkDocumentEntityItem() 
            : base()
        {
			m_ConFromItem = null;
			m_ConToItem = null;
		}
		
		/// <summary>
		/// Store a visual object.
		/// </summary>
		/// <param name="obj">The visual object which will be stored.</param>
		/// <param name="map">The entity map.</param>
		public override void StoreObject(NVisualObject obj, NDocumentEntityItemMap map) 
		{
			NLink link = obj as NLink;
			// The base call runs first and records the link's own old-to-new UID pair; the
			// connector stores that follow add theirs to the same map.
			base.StoreObject(obj, map);
			m_ConFromItem = new NDocumentEntityItem();
			m_ConFromItem.StoreObject(link.GetFromConnector(), map);
			m_ConToItem = new NDocumentEntityItem();
			m_ConToItem.StoreObject(link.GetToConnector(), map);
		}
		
		/// <summary>
		/// Restore an stored visual object.
		/// </summary>
		/// <param name="col">VisualObject collection which contains the visual object to restore.</param>
		public override void RestoreObject(NVisualObjectCollection col) 
		{
			NLinkCollection linkCol  = col as NLinkCollection;
			// The link add is opened first, and its connectors are restored inside it.
			col.StartAddObject(m_Object, NDocumentHistory.s_sAddLink);
			m_Object.CreateNonSerializedObjects();
			// Connectors go into the document's connector collection, not the link collection.
			m_ConFromItem.RestoreObject(linkCol.m_Document.m_arrConnectors);
			m_ConToItem.RestoreObject(linkCol.m_Document.m_arrConnectors);
						
			NConnector fromCon = (NConnector) m_ConFromItem.m_Object;	
			NConnector toCon = (NConnector) m_ConToItem.m_Object;	

			// Guid.Empty means the endpoint node was not part of the stored entity, so that
			// connector stays free.
			if (m_NodeFrom != Guid.Empty)
				fromCon.AttachToNode(linkCol.m_Document.GetNodeFromID(m_NodeFrom));             				
			if (m_NodeTo != Guid.Empty)
				toCon.AttachToNode(linkCol.m_Document.GetNodeFromID(m_NodeTo));           
										
			((NLineLink) m_Object).AttachToConnectors(fromCon, toCon);
			col.m_Document.m_History.RecordStateChange(m_Object);
			m_Object.OnStateChange();			
			col.EndAddObject(m_Object);			
		}
		
		/// <summary>
		/// Update the GUIDs.
		/// </summary>
		/// <param name="map">The entity item map.</param>
		public override void UpdateEntityGuids(NDocumentEntityItemMap map) 
		{
			NConnector fromCon = (NConnector) m_ConFromItem.m_Object;	
			NConnector toCon = (NConnector) m_ConToItem.m_Object;	
			m_NodeFrom = Guid.Empty;
			// Only an attached connector whose node was also stored gets a node ID; the lookup
			// yields that node's new UID.
			if (fromCon.IsAttached && map.m_GuidMap.ContainsKey(fromCon.m_NodeId))
				m_NodeFrom = (Guid)  map.m_GuidMap.GetByIndex(map.m_GuidMap.IndexOfKey(fromCon.m_NodeId));
				
			m_NodeTo = Guid.Empty;
			if (toCon.IsAttached && map.m_GuidMap.ContainsKey(toCon.m_NodeId))
				m_NodeTo = (Guid)  map.m_GuidMap.GetByIndex(map.m_GuidMap.IndexOfKey(toCon.m_NodeId));
			
			base.UpdateEntityGuids(map);
			m_ConFromItem.UpdateEntityGuids(map);
			m_ConToItem.UpdateEntityGuids(map);
		}
		
		/// <summary>
		/// Translate the link and its connectors.
		/// </summary>
		/// <param name="info">Translation matrix info.</param>
		public override void  Translate(NMVTranslateInfo info) 
		{
			// Connectors are moved here because TranslateEntity only walks top-level items.
			m_ConFromItem.Translate(info);
			m_ConToItem.Translate(info);
			base.Translate(info);
		}
		
		/// <summary>
		/// Appent the object to an Array List.
		/// </summary>
		/// <param name="col">Objects are appented to.</param>
		public override void AppendObjects(ArrayList col) 
		{
			// Connectors are listed before their link, so selecting the list covers both.
			m_ConFromItem.AppendObjects(col);
			m_ConToItem.AppendObjects(col);
			base.AppendObjects(col);
		}

		/// <summary>
		/// Link's from connector.
		/// </summary>
		internal NDocumentEntityItem m_ConFromItem ;

		/// <summary>
		/// Link's to connector.
		/// </summary>
		internal NDocumentEntityItem m_ConToItem ;

		/// <summary>
		/// From node.
		/// </summary>
		internal Guid m_NodeFrom ;
 
		/// <summary>
		/// To node.
		/// </summary>
		internal Guid m_NodeTo ;
	}
}
