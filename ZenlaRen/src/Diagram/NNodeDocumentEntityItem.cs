using System;

namespace ZenlaRen.Diagram 
{
/// <summary>
/// <c>NNodeDocumentEntityItem</c> is internal ZenlaRen class. 
/// </summary>
/// <remarks>
/// Not for external use.
/// </remarks>
	[Serializable]
	internal class NNodeDocumentEntityItem : NDocumentEntityItem
	{

        /// <summary>
        /// Constructor.
        /// </summary>
        public NNodeDocumentEntityItem() 
            : base()
        {

        }

		/// <summary>
		/// Restore the stored NVisualObject object.
		/// </summary>
		/// <param name="col">VisualObject collection, which contains the objects.</param>
		public override void RestoreObject(NVisualObjectCollection col) 
		{
			// Same add bracket as the base class, but labelled as a node and ending with
			// OnStateChange instead of RegeneratePaths.
			col.StartAddObject(m_Object, NDocumentHistory.s_sAddNode);
			m_Object.CreateNonSerializedObjects();
			col.m_Document.m_History.RecordStateChange(m_Object);
			m_Object.OnStateChange();
			col.EndAddObject(m_Object);		
		}
	}
}
