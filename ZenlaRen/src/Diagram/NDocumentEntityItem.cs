using System;
using System.Collections;
using ZenlaRen.Geometry;

namespace ZenlaRen.Diagram 
{
/// <summary>
/// <c>NDocumentEntityItem</c> is an internal ZenlaRen class.
/// </summary>
/// <remarks>
/// Not for external use.
/// </remarks>
	[Serializable]
	internal class NDocumentEntityItem 
	{

        /// <summary>
        /// Constructor.
        /// </summary>
        public NDocumentEntityItem() 
		{

            m_Object = null;
			m_OldId = Guid.Empty;
			m_NewId = Guid.Empty;
		}
		
		/// <summary>
		/// Store an NVisualObject object.
		/// </summary>
		/// <param name="obj">A NVisualObject.</param>
		/// <param name="map">Item map.</param>
		public virtual void StoreObject(NVisualObject obj, NDocumentEntityItemMap map) 
		{
			// Every store makes a fresh GUID, so an inserted copy never shares a UID with its
			// source.
			m_NewId = Guid.NewGuid();
			m_OldId = obj.UID;
											
			// The clone carries the new UID; the old UID survives only as a key in m_GuidMap.
			m_Object  = (NVisualObject) obj.Clone();
			m_Object.m_UID = m_NewId;
			// SortedList.Add throws on a duplicate key, so storing the same source object twice
			// into one map fails.
			map.m_GuidMap.Add(m_OldId, m_NewId); 
		}

		/// <summary>
		/// Restore the stored NVisualObject object.
		/// </summary>
		/// <param name="col">VisualObject collection, which contains the objects.</param>
		public virtual void RestoreObject(NVisualObjectCollection col) 
		{
			// Start and End bracket the add for history. Non-serialized parts are rebuilt before
			// paths are regenerated.
			col.StartAddObject(m_Object, NDocumentHistory.s_sAddItem);
			m_Object.CreateNonSerializedObjects();
			col.m_Document.m_History.RecordStateChange(m_Object);
			m_Object.RegeneratePaths();
			col.EndAddObject(m_Object);
		}

		/// <summary>
		/// Update the entity's GUIDS.
		/// </summary>
		/// <param name="map">Entity item map.</param>
		public virtual void UpdateEntityGuids(NDocumentEntityItemMap map) 
		{
			// The map is not used here; the link item override needs it to resolve endpoint nodes.
			m_Object.OnAfterEntityClone();		
		}
		
		/// <summary>
		/// Translate the matrix info.
		/// </summary>
		/// <param name="info">Translation matrix info.</param>
		public virtual void Translate(NMVTranslateInfo info) 
		{
			m_Object.Translate(info);
		}
		
		/// <summary>
		/// Appent the object to an ArrayList.
		/// </summary>
		/// <param name="col">Object which is appended to.</param>
		public virtual void AppendObjects(ArrayList col) 
		{
			col.Add(m_Object);
		}

		/// <summary>
		/// The visual object.
		/// </summary>
		public NVisualObject m_Object; 
		
		/// <summary>
		/// The old UID.
		/// </summary>
		public Guid m_OldId;
		
		/// <summary>
		/// The new UID.
		/// </summary>
		public Guid m_NewId;
	}
}
