using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using System.Drawing.Design;

using ZenlaRen.Utility;
using ZenlaRen.Standard;
using ZenlaRen.History;
using ZenlaRen.Diagram.Trackers;

//
// ZenlaRen.Diagram namespace
// 
// Diagram core
//
namespace ZenlaRen.Diagram
{
// NVisualObjectCollection
//======================
[Serializable, Editor(typeof(NVisualObjectCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
public class NVisualObjectCollection :  INRebindable, INHistoryTargetCollection, ICloneable, IEnumerable
{
	// storage
	internal System.Guid					m_UID;				// collection ID
	/// <summary>
	/// Insertion order here is the document order. It is separate from the stacking order, which is
	/// kept by m_nZOrder in NZOrderVisualObject.
	/// </summary>
	internal NVisualObjectArrayList			m_Collection;		// the array of objects

	// key accelerator for speeding up id lookups
	[NonSerialized] internal SortedList m_GuidIndex;

	// system
	[NonSerialized] internal NTrackerCollection	m_Trackers;		// ref collection of active trackers
	[NonSerialized] internal NDocument			m_Document;		// owning document
	[NonSerialized] internal INRebindableParent	m_Parent;		// reference to owning Document
	
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public NVisualObjectCollection()						
	{
		m_Trackers = null;
		m_Collection = new NVisualObjectArrayList( );	
		m_GuidIndex = new SortedList( );

		m_UID = System.Guid.NewGuid( );
	}
		
	internal NVisualObjectCollection( NTrackerCollection trackers) // ctor							
	{
		m_Trackers = trackers;
		m_Collection = new NVisualObjectArrayList( );
		m_GuidIndex = new SortedList( );

		m_UID = System.Guid.NewGuid( );
	}	  

	#region Clone and Bind
	//
	// various
	//
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public object Clone()
	{
		// The replica is rebound to this collection's parent, so the clone refers to the same
		// document as the source.
		NVisualObjectCollection clone = (NVisualObjectCollection)new NReflectorReplicator().Replicate(this);

		clone.UpdateBackpointers(this.m_Parent);
		
		return (object)clone;
	}
					
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual void	UpdateBackpointers(INRebindableParent parent)
	{
		m_Parent =	parent;
		m_Collection.UpdateBackpointers(parent);

		// The document is resolved through the parent. The history and z-order calls below need
		// m_Document to be set first.
		m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));

		new NReflectorReplicator().UpdateBackpointers(this, m_Parent);
	}
		
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual void	ClearBackpointers()
	{
		m_Parent = null;
		m_Document = null;

		new NReflectorReplicator().ClearBackpointers(this);
	}
					
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual void	CreateNonSerializedObjects()
	{
		new NReflectorReplicator().CreateNonSerializedObjects(this);

		// The GUID index is not serialized, so a deserialized collection has to recreate it from
		// m_Collection. Otherwise GetFromID returns null for every id.
		m_GuidIndex = new SortedList( );
		RebuildGuidIndex();
	}

	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual INRebindableParent GetParent() { return m_Parent; }
	
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual void	SetParent(INRebindableParent parent) { m_Parent = parent; }
	
	// access to the ICollection enumerador 
	public IEnumerator GetEnumerator()				{return m_Collection.GetEnumerator();}
	#endregion

	#region INHistoryTargetCollection Members
	
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual INHistoryTarget AddTarget(int index, Type type, Guid id)
	{
		// Undo and redo recreate the object through its parameterless constructor. A type without
		// one makes GetConstructor return null, and Invoke then throws.
		Type[] _params = {};			
		NVisualObject target = (NVisualObject)type.GetConstructor(_params).Invoke(null);
		// Restores the recorded id so history entries and GetFromID still find the recreated
		// object.
		target.m_UID = id;
		
		m_Collection.Insert(index, target);    
			
		target.UpdateBackpointers(m_Collection);

		// The whole index is rebuilt rather than given one entry, because Insert may have placed
		// the object at any position.
		RebuildGuidIndex();
		m_Document.FireAfterAddObject(target);

		return target;
	}

	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual void DeleteTarget(int index)
	{
		NVisualObject oTarget = (NVisualObject)m_Collection[index];
		m_Collection.RemoveAt(index);
		
		RebuildGuidIndex();
		
		// Only z-ordered objects take part in stacking, so only their removal needs the z-order
		// list rebuilt.
		if (oTarget is NZOrderVisualObject)
			m_Document.m_ZOrder.RebuildZOrder();
		
		m_Document.FireAfterDeleteObject(oTarget);
	}

	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual int GetTargetIndex(INHistoryTarget target)
	{
		return m_Collection.GetObjectIndex(target);
	}
	
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public virtual Guid	GetGUID()			
	{
		return m_UID;
	}
	#endregion

	// *** public
	// *** clear current composition
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public void		Clear()					
	{
		// Only the list and the id index are cleared. The document's z-order list is left
		// unchanged.
		m_Collection.Clear();
		m_GuidIndex.Clear();
	}

	// *** cound of the collection
	public int		Count	{get{return m_Collection.Count;}	}

	// *** return pointer to given object if exists
	public NVisualObject GetFromID(Guid id)
	{
		// ContainsKey is checked first because GetByIndex would throw for the -1 that IndexOfKey
		// returns for a missing id.
		if (m_GuidIndex.ContainsKey(id) == false)
			return null;

		int index = m_GuidIndex.IndexOfKey(id);
		return (NVisualObject)m_GuidIndex.GetByIndex(index);
	}

	// *** return copy of collection as System.Collections.ArrayList
	public ArrayList ToArrayList()
	{
		// A shallow copy: callers may change the list without affecting the collection, but the
		// items are shared.
		ArrayList copy = new ArrayList();

		foreach (object item in m_Collection)
			copy.Add(item);

		return copy;
	}

	// *** internal 
	[EditorBrowsable(EditorBrowsableState.Never)] 
	internal ArrayList GetCollection() { return m_Collection; }
	
	// *** Reset diagram collection prior to replacing with a new one (used by undo/redo)
	internal virtual void	Reset()
	{
		Clear();
	}
	
	
	// *** called when a new object is being inserted into the collection; 
	// *** this prepares the document for the insertion operation 
	internal void StartAddObject(NVisualObject obj, string sBatchName)
	{
		m_Collection.Add(obj);
		// SortedList.Add throws if an object with the same m_UID is already in the index.
		m_GuidIndex.Add(obj.m_UID, obj);
		
		// Opens a history batch that only EndAddObject closes, so every StartAddObject must be
		// paired with EndAddObject.
		m_Document.m_History.StartTargetAdded(obj, this, sBatchName);

		if (obj is NZOrderVisualObject)
			m_Document.m_ZOrder.InsertObjectAtFront((NZOrderVisualObject)obj);

		if (m_Document.m_Manager.m_DiagramPanel != null)
		{
			// Suspends dirty-rect accumulation while the object is set up. EndAddObject lowers the
			// counter again and adds the object's dirty rect in one step.
			++m_Document.m_Manager.m_DiagramPanel.m_SmartPaint.m_nSuspendAccumulation;
		}
	}
	
	// *** called when the insertion operation is complete
	internal void EndAddObject(NVisualObject obj)
	{

		if (m_Document.m_Manager.m_DiagramPanel != null)
		{
			--m_Document.m_Manager.m_DiagramPanel.m_SmartPaint.m_nSuspendAccumulation;
			m_Document.m_Manager.m_DiagramPanel.m_SmartPaint.
					DirectAccumulateRect(obj.m_DirtyRect);
		}

		m_Document.m_History.EndBatch();
		
		m_Document.FireAfterAddObject(obj);
	}

	// ***  called when an existing object is being deleted from the document;
	//		this prepares the document for the deletion operation 
	internal void StartDeleteObject(NVisualObject obj, string sBatchName)
	{
		// The view area is invalidated while the object is still present, so its old pixels are
		// repainted once it is gone.
		m_Document.m_Manager.AccumulateInvalidRect(obj.m_Bounds.m_View);

		m_Document.m_History.StartTargetDeleted(obj, this, sBatchName);
			
		// State is recorded before deselecting, so undo brings back the object as it was,
		// including its selection.
		m_Document.m_History.RecordStateChange(obj);
		obj.Selected = false;			// to call the Unselect() methods if necessary
	}

	// ***  called when the deletion operation is complete 
	internal void EndDeleteObject(NVisualObject obj)
	{
		// The object is only removed from the list, index and z-order here, after the history
		// batch has captured it.
		m_Collection.Remove(obj);
		m_GuidIndex.Remove(obj.m_UID);

		if (obj is NZOrderVisualObject)
			m_Document.m_ZOrder.RemoveObject((NZOrderVisualObject)obj);

		m_Document.m_History.EndBatch();
		
		m_Document.FireAfterDeleteObject(obj);
	}
			
	internal void RebuildGuidIndex()
	{
		m_GuidIndex.Clear();
		// A duplicate m_UID in the list makes Add throw here.
		foreach (NVisualObject item in m_Collection)
			m_GuidIndex.Add(item.m_UID, item);
	}


}
//////


// uitypeeditor to provide access to diagram link settings
[EditorBrowsable(EditorBrowsableState.Never)]
internal class NVisualObjectCollectionEditor : System.Drawing.Design.UITypeEditor
{
	public NVisualObjectCollectionEditor()
	{
	}
    
	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
	{
		// Modal: the settings are edited in a dialog rather than a drop-down.
		return UITypeEditorEditStyle.Modal;
	}
        
	public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object inObj)
	{
		// bring up the default node/link based editor
		NObjectForm linkForm = new NObjectForm(true);
		
		if (inObj is NNodeCollection)	
			linkForm.Text =  "Node Collection Settings";
		else if (inObj is NLinkCollection)
			linkForm.Text = "Link Collection Settings";

		linkForm.m_ObjectIn = inObj;
            
		// On cancel the incoming object is returned unchanged, so the property is left as it was.
		if (linkForm.ShowDialog() == DialogResult.Cancel)
			return inObj; //dialog cancels out...return the obj
                       
		return linkForm.m_ObjectOut;
    }

}
//////
}
