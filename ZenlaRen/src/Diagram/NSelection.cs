using System;
using System.Runtime.Serialization;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// The class which selects and holds all selected visual 
	/// objects on a diagram document.
	/// </summary>
	[ Serializable() ]
	public class NSelection : ICloneable, ISerializable, INRebindable
	{
#region Constructors

		/// <summary>
		/// Serialized selection options; restored by the deserialization constructor under the keys
		/// "e", "ems" and "asc".
		/// </summary>
		internal bool m_bEnable;
		internal bool m_bEnableMultipleSelection;
		internal bool m_bAutoSelectConnectors;

		/// <summary>
		/// Nesting depth for FireBatchStart/FireBatchEnd, so the batch events fire only at the
		/// outermost level. It is reset to zero on construction and in CreateNonSerializedObjects.
		/// </summary>
		internal int m_nBatchNestedCount;

		[NonSerialized()] internal bool m_bUpdateSlaveObjects;

		/// <summary>
		/// Selection order per object kind. The last element is the most recently selected object.
		/// Entries are added by RecordLastSelected and removed by RemoveLastSelected. They are not
		/// serialized, so a deserialized or cloned selection starts with an empty history.
		/// </summary>
		[NonSerialized()] internal ArrayList	m_arrLastShape;
		[NonSerialized()] internal ArrayList	m_arrLastLink;
		[NonSerialized()] internal ArrayList	m_arrLastConnector;


		[NonSerialized()] internal NDocumentManager	m_Manager;
		[NonSerialized()] internal NDocument		m_Document;
		[NonSerialized()] internal INRebindableParent				m_Parent;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NSelection()
		{
			m_bEnable					= true;
			m_bEnableMultipleSelection	= true;
			m_bAutoSelectConnectors		= true;
			m_bUpdateSlaveObjects		= true;

			m_arrLastShape 				= new ArrayList();
			m_arrLastLink				= new ArrayList();
			m_arrLastConnector			= new ArrayList();
			m_nBatchNestedCount			= 0;
		}

#endregion // Constructors

#region Public Events
		/// <summary>
		/// Occurs after a visual object has been selected.
		/// </summary>
		public event VisualObjectEventHandler ObjectSelected;

		/// <summary>
		/// Occurs after a visual object has been deselected.
		/// </summary>
		public event VisualObjectEventHandler ObjectDeselected;

		/// <summary>
		/// Occurs before a series of sequenced selections (multiple items are about to be selected).
		/// </summary>
		public event System.EventHandler	BatchSelectionStart;

		/// <summary>
		/// Occurs after a series of sequenced selections (multiple items were selected).
		/// </summary>
		public event System.EventHandler	BatchSelectionEnd;

#endregion // Public Events

#region Public Methods

		public object Clone()
		{
			// The replicated copy has no back-pointers because they are non-serialized. Rebinding
			// to the same parent makes GetSelected and the other document queries usable on the
			// clone.
			NSelection clone = (NSelection)(new NReflectorReplicator()).Replicate(this);
			clone.UpdateBackpointers(m_Parent);
			return clone;
		}

		/// <summary>
		/// Retrieves a specific type of all selected objects in the diagram document.
		/// </summary>
		/// <param name="mask">Specifies which visual objects to return preserving the Z-order.</param>
		/// <returns>An array list of selected visual objects, synchornized with the Z-order of the diagram document.</returns>
		public ArrayList GetSelected( VisualObjectMask mask )
		{
			// A None mask returns null rather than an empty list. Callers that enumerate the
			// result, such as GetSelectedRect, throw for None.
			if ( mask == VisualObjectMask.None )
			{
				return null;
			}

			ArrayList	selected = new ArrayList();

			// The document's object order is the Z-order, so the result keeps that order and not
			// the order in which objects were selected.
			foreach ( NVisualObject visobj in m_Document.GetObjects(mask) )
			{
				if ( visobj.m_bSelected )
				{
					selected.Add(visobj);
				}
			}

			return selected;
		}

		/// <summary>
		/// Computes the resulting rectangle from the bounding rectangles of the selected objects.
		/// </summary>
		/// <param name="mask">Specifies which objects to be taken into consideration.</param>
		/// <returns>The resulting rectangle from the union of the bounding boxes of the objects.</returns>
		public RectangleF	GetSelectedRect( VisualObjectMask mask )
		{
			ArrayList	arrSel = GetSelected(mask);
			
			RectangleF	selectedRect = RectangleF.Empty;
			foreach ( NVisualObject visobj in arrSel )
			{
				// RectangleF.Empty is the "nothing yet" marker. A first object whose bounds are
				// exactly Empty is overwritten by the next one. With no selection the result is
				// Empty.
				if ( selectedRect == RectangleF.Empty )
				{
					selectedRect = visobj.m_Bounds.Model;
				}
				else
				{
					// Example: (0,0,10,10) united with (20,5,10,10) gives (0,0,30,15).
					selectedRect = RectangleF.Union(selectedRect, visobj.m_Bounds.Model);
				}
			}
			return selectedRect;
		}
		
		/// <summary>
		/// Computes the resulting rectangle from the bounding rectangles of the selected objects.
		/// </summary>
		/// <param name="mask">Specifies which objects to be taken into consideration.</param>
		/// <returns>The resulting rectangle from the union of the bounding boxes of the objects.</returns>
		public RectangleF	GetViewSelectedRect( VisualObjectMask mask )
		{
			ArrayList	arrSel = GetSelected(mask);
			
			RectangleF	selectedRect = RectangleF.Empty;
			foreach ( NVisualObject visobj in arrSel )
			{
				// Same as GetSelectedRect, but in view coordinates instead of model coordinates.
				if ( selectedRect == RectangleF.Empty )
				{
					selectedRect = visobj.m_Bounds.View;
				}
				else
				{
					selectedRect = RectangleF.Union(selectedRect, visobj.m_Bounds.View);
				}
			}
			return selectedRect;
		}

		/// <summary>
		/// Retrieves the last selected object.
		/// </summary>
		/// <param name="mask">Specifies a non-composite mask (as Node, Link or Connector) to specify the type to return.</param>
		/// <returns>If any objects in the specified type have been selected, returns the last selected. Otherwise, returns null.</returns>
		public NVisualObject GetLastSelected( VisualObjectMask mask )
		{
			// Composite masks are rejected because each kind has its own history list. Any other
			// non-composite mask leaves arrObjs null, and the Count check then throws
			// NullReferenceException.
			if ( NVisualObject.IsMaskComposite(mask) )
			{
				throw new ArgumentException("Only a non composite mask can be accepted", "mask");
			}

			ArrayList arrObjs = null;
			switch ( mask )
			{
				case VisualObjectMask.Node:
				{
					arrObjs = m_arrLastShape;
					break;
				}
				case VisualObjectMask.Link:
				{
					arrObjs = m_arrLastLink;
					break;
				}
				case VisualObjectMask.Connector:
				{
					arrObjs = m_arrLastConnector;
					break;
				}
			}
			
			if ( arrObjs.Count == 0 )
			{
				return null;
			}

			// The most recently recorded object of this kind. Deselected objects are already
			// removed, so this is the latest one still selected.
			return (NVisualObject) arrObjs[arrObjs.Count - 1];
		}

		/// <summary>
		/// Selects all objects, that intersect a specified rectangle.
		/// </summary>
		/// <param name="rect">The rectangle to be tested for intersection.</param>
		/// <param name="mask">Specifies which types of the objects to be taken into consideration.</param>
		/// <param name="multiSelect">Specifies whether the current selection should be kept (multiple selection)
		/// or cleared before new objects be selected.</param>
		public void SelectByRect( RectangleF rect, VisualObjectMask mask, bool multiSelect )
		{
			if ( !m_bEnable )
			{
				return;
			}

			// fire the event - begin batch selection
			if ( BatchSelectionStart != null )
			{
				BatchSelectionStart(this, null);
			}

			// This is done before DeselectAll so the node-related state is invalidated before any
			// selection changes.
			if ( NVisualObject.MaskIncludesNodes(mask) )
			{
				InvalidateLastShape();
			}

			if ( !multiSelect )
			{
				DeselectAll(mask);
			}
	
			ArrayList	arrSelected = m_Document.m_ZOrder.GetFromRect(rect, mask);

			// This walks the hit list from the end. The last object selected is recorded last, so
			// it becomes the GetLastSelected result for its kind.
			for ( int n = arrSelected.Count - 1; n >= 0; n-- )
			{
				((NVisualObject) arrSelected[n]).Selected = true;
			}

			// Slave updates are re-enabled and applied once after the per-object selections.
			m_bUpdateSlaveObjects = true;
			UpdateSlaveObjects();

			// fire the event - end batch selection
			if ( BatchSelectionEnd != null )
			{
				BatchSelectionEnd(this, null);
			}
		}

		/// <summary>
		/// Resets the selection - deselects all objects and sets the 
		/// selection properties to their defaults.
		/// </summary>
		public void Reset()
		{
			DeselectAll( VisualObjectMask.All );
			
			m_bEnable					= true;
			m_bEnableMultipleSelection	= true;
			m_bAutoSelectConnectors		= true;
			m_bUpdateSlaveObjects		= true;
		}


		/// <summary>
		/// Selects a visual object on the diagram.
		/// </summary>
		/// <param name="obj">The object to be selected.</param>
		/// <param name="multiSelect">Specifies whether to keep the current selection (multiple the selection) or clear it before selecting the object.</param>
		public void Select( NVisualObject obj, bool multiSelect )
		{
			if ( !m_bEnable || obj == null )
			{
				return;
			}

			if ( !multiSelect )
			{
				// Single selection clears every kind, not only the kind of obj, before selecting
				// it.
				DeselectAll( VisualObjectMask.All );
			}

			// Setting Selected is expected to call back into OnObjectSelected. That callback
			// records the history, enforces single selection and raises ObjectSelected.
			obj.Selected = true;

		}

		/// <summary>
		/// Selects all visual objects.
		/// </summary>
		/// <param name="mask">Specifies which types of visual objects to be selected.</param>
		public void SelectAll( VisualObjectMask mask )
		{
			// Select-all is skipped when multiple selection is off, since only one object could
			// stay selected.
			if ( !m_bEnable || !m_bEnableMultipleSelection || mask == VisualObjectMask.None )
			{
				return;
			}
			
			// fire the event - begin batch selection
			if ( BatchSelectionStart != null )
			{
				BatchSelectionStart(this, null);
			}

			// Slave updates are suppressed while looping, then done once at the end.
			m_bUpdateSlaveObjects = false;

			ArrayList	arrObjects = m_Document.GetObjects(mask);
			foreach ( NVisualObject visobj in arrObjects )
			{
				// Objects that are already selected are skipped, so they are not recorded twice in
				// the last-selected history.
				if ( !visobj.Selected )
				{
					Select(visobj, true);
				}
			}

			m_bUpdateSlaveObjects = true;
			UpdateSlaveObjects();

			// fire the event - end batch selection
			if ( BatchSelectionEnd != null )
			{
				BatchSelectionEnd(this, null);
			}
		}

		/// <summary>
		/// Deselects a visual object on the diagram.
		/// </summary>
		/// <param name="obj">The object to be deselected.</param>
		public void Deselect( NVisualObject obj )
		{
			if ( !m_bEnable || obj == null )
			{
				return;
			}

			obj.Selected = false;
			// Only nodes invalidate the last-shape state. Links and connectors do not.
			if ( obj is NNode )
			{
				InvalidateLastShape();
			}

		}

		/// <summary>
		/// Deselects all visual objects.
		/// </summary>
		/// <param name="mask">Specifies which types of visual objects to be selected.</param>
		public void DeselectAll( VisualObjectMask mask )
		{
			if ( !m_bEnable || mask == VisualObjectMask.None )
			{
				return;
			}
			
			// fire the event - begin batch selection
			if ( BatchSelectionStart != null )
			{
				// This raises BatchSelectionStart with this as sender. FireBatchStart below may
				// raise it a second time with the document as sender. FireBatchStart is paired
				// with FireBatchEnd below, so m_nBatchNestedCount is restored after each call.
				BatchSelectionStart(this, null);
			}
			
			m_bUpdateSlaveObjects = false;
			FireBatchStart();

			// Only objects of the masked kinds are touched. Selection of other kinds is kept.
			ArrayList arrObjects = m_Document.GetObjects(mask);
			foreach ( NVisualObject visobj in arrObjects )
			{
				if ( visobj.Selected )
				{
					visobj.Selected = false;
				}
			}

			m_bUpdateSlaveObjects = true;
			UpdateSlaveObjects();
			FireBatchEnd();

			// fire the event - end batch selection
			if ( BatchSelectionEnd != null )
			{
				BatchSelectionEnd(this, null);
			}
		}

		/// <summary>
		/// Selects a range of visual objects.
		/// </summary>
		/// <param name="visualObjects">The objects to be selected.</param>
		public void SelectVisualObjects( ArrayList visualObjects )
		{
			// fire the event - begin batch selection
			if ( BatchSelectionStart != null )
			{
				BatchSelectionStart(this, null);
			}

			// Select checks Enable for each object. When selection is disabled, the batch events
			// still fire but nothing is selected.
			foreach ( NVisualObject visobj in visualObjects )
			{
				Select(visobj, true);
			}

			// fire the event - end batch selection
			if ( BatchSelectionEnd != null )
			{
				BatchSelectionEnd(this, null);
			}
		}

		/// <summary>
		/// Deletes the selected objects.
		/// </summary>
		public void DeleteObjects()
		{
			// All deletions are grouped into one history batch, so they can be undone as a single
			// step.
			m_Document.History.StartBatch(NDocumentHistory.s_sDeleteSelectedObjects);

			// Connectors are not deleted directly. Only nodes and links go, and nodes are handled
			// first.
			VisualObjectMask[] arrToDelete = new VisualObjectMask[]{VisualObjectMask.Node, VisualObjectMask.Link};

			foreach ( VisualObjectMask mask in arrToDelete )
			{
				// GetSelected returns a fresh list, so deleting objects does not modify the
				// collection being enumerated.
				foreach ( NVisualObject visobj in GetSelected(mask) )
				{
					visobj.Delete();
				}
			}

			m_Document.History.EndBatch();
		}

#endregion // Public Methods

#region Public Method - ISerializable Members
		
		/// <summary>
		/// This constructor is called during the deserialization process
		/// </summary>
		/// <param name="info">Points to the serialization information for the deserializer</param>
		/// <param name="context">The source and destination for this serialization process</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NSelection( SerializationInfo info, StreamingContext context )
		{
			// History lists and slave updating are not serialized, so they are rebuilt here.
			// Back-pointers stay null until UpdateBackpointers is called.
			m_arrLastShape 				= new ArrayList();
			m_arrLastLink				= new ArrayList();
			m_arrLastConnector			= new ArrayList();
			m_bUpdateSlaveObjects		= true;

			m_bEnable					= info.GetBoolean("e");
			m_bEnableMultipleSelection	= info.GetBoolean("ems");
			m_bAutoSelectConnectors		= info.GetBoolean("asc");
		}

		/// <summary>
		/// The ISerializable implementation. The entity serializes itself to the serialization info
		/// </summary>
		/// <param name="info">Stores the data from the serialization process</param>
		/// <param name="context">The source and destination for the serialization process</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue("e", m_bEnable);
			info.AddValue("ems", m_bEnableMultipleSelection);
			info.AddValue("asc", m_bAutoSelectConnectors);
		}

#endregion // Public Methods - ISerializable Members

#region Public Properties
		
		/// <summary>
		/// Defines a value whether the selection is enabled.
		/// Disabling selection does not unselect any items, that are currently selected.
		/// </summary>
		[Category("General"),
		 Description("Enables / disables selection"),
		 DefaultValue(true)]
		public bool	Enable
		{
			get
			{
				return m_bEnable;
			}
			set
			{
				if ( m_bEnable == value )
				{
					return;
				}

				// Deselection happens while m_bEnable is still true. DeselectAll does nothing once
				// selection is disabled.
				if ( value == false )
				{
					DeselectAll(VisualObjectMask.All);
				}

				m_bEnable = value;
			}
		}

		/// <summary>
		/// Defines whether multiple selection of objects is enabled.
		/// </summary>
		[Category("General"),
		 Description("Enables / disables the multiple selection"),
		 DefaultValue(true)]
		public bool	EnableMultipleSelection
		{
			get
			{
				return m_bEnableMultipleSelection;
			}
			set
			{
				m_bEnableMultipleSelection = value;
			}
		}

		/// <summary>
		/// Defines whether link connectors (source and target) should be automatically selected, when a link is selected.
		/// </summary>
		[Category("Auto Selection"),
		 Description("Enables - disables the automatic selection of link connectors"),
		 DefaultValue(true)]
		public bool	AutoSelectConnectors
		{
			get
			{
				return m_bAutoSelectConnectors;
			}
			set
			{
				m_bAutoSelectConnectors = value;
			}
		}

#endregion // Public Properties

#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;

			// The parent must be able to convert to an NDocumentManager. A null parent throws
			// NullReferenceException.
			m_Manager = (NDocumentManager) m_Parent.ConvertTo(typeof(NDocumentManager));

			// This cast requires the manager's document to be an NWinFormDocument.
			m_Document = (ZenlaRen.Diagram.WinForm.NWinFormDocument) m_Manager.m_Document;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent	= null;

			m_Manager	= null;
			m_Document	= null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			m_nBatchNestedCount = 0;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}

#endregion


#region Private On xxx Methods

		internal virtual void OnObjectSelected(object sender, EventArgs e)
		{
			NVisualObject	visobj = sender as NVisualObject;
					
			// Single-selection mode: every other selected object is deselected, which fires
			// OnObjectDeselected for each one. Only the sender stays selected.
			if ( !m_bEnableMultipleSelection )
			{
				// select only the sent object -> deselect others !!!
				foreach ( NVisualObject visobjCur in m_Document.GetObjects(VisualObjectMask.All) )
				{
					if ( visobjCur.Selected && visobjCur != visobj )
					{
						visobjCur.Selected = false;
					}
				}
			} // if

			// The sender must be an NNode, NLink or NConnector. Any other type makes
			// LastArrayForObject return null and recording throws.
			RecordLastSelected(visobj);
			UpdateSlaveObjects();
			FireObjectSelected(visobj);
		}

		internal virtual void OnObjectDeselected(object sender, EventArgs e)
		{
			NVisualObject visobj = sender as NVisualObject;
			
			RemoveLastSelected(visobj);
			UpdateSlaveObjects();
			FireObjectDeselected(visobj);
		}

		internal virtual void UpdateSlaveObjects()
		{

		}
#endregion // Private On xxx Methods

#region Private members

		/// <summary>
		/// Selecting here always keeps the existing selection (multiSelect = true).
		/// </summary>
		internal void ToggleObjectSelection( NVisualObject obj )
		{
			if ( obj.m_bSelected )
			{
				Deselect(obj);
			}
			else
			{
				Select(obj, true);
			}
		}

		internal ArrayList LastArrayForObject( object obj )
		{
			if ( obj is NNode )
			{
				return m_arrLastShape;
			}
			if ( obj is NLink )
			{
				return m_arrLastLink;
			}
			if ( obj is NConnector )
			{
				return m_arrLastConnector;
			}
			// Null for unknown types. Record and Remove dereference the result, so they throw for
			// such types.
			return null;
		}

		internal void RecordLastSelected( NVisualObject obj )
		{
			LastArrayForObject(obj).Add(obj);
		}

		internal void RemoveLastSelected( NVisualObject obj )
		{
			LastArrayForObject(obj).Remove(obj);
		}

		internal virtual void InvalidateLastShape()
		{
		}

		internal void FireBatchStart()
		{
			// The event is raised only when leaving depth zero. Nested calls just increase the
			// count.
			if ( m_nBatchNestedCount == 0 && BatchSelectionStart != null )
			{
				BatchSelectionStart(m_Document, null);
			}
				
			m_nBatchNestedCount ++;
		}

		internal void FireBatchEnd()
		{
			m_nBatchNestedCount --;

			// The end event is raised only when the outermost batch closes. Extra calls drive the
			// count negative and suppress later events.
			if ( m_nBatchNestedCount == 0  && BatchSelectionEnd != null )
			{
				BatchSelectionEnd(m_Document, null);
			}
		}

		internal void FireObjectSelected( NVisualObject obj )
		{
			if ( ObjectSelected == null )
			{
				return;
			}

			NVisualObjectEventArgs arg = new NVisualObjectEventArgs();
			arg.VisualObject = obj;

			// The sender is the document, not this selection.
			ObjectSelected(m_Document, arg);
		}

		internal void FireObjectDeselected( NVisualObject obj )
		{
			if ( ObjectDeselected == null )
			{
				return;
			}

			NVisualObjectEventArgs arg = new NVisualObjectEventArgs();
			arg.VisualObject = obj;

			ObjectDeselected(m_Document, arg);
		}
#endregion
	}
}
