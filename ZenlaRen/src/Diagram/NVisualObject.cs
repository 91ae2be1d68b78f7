/*
 * Abstract base for every item drawn in a diagram, supplying shared parent-chain rebinding, change
 * notification, invalidation, cascade updates and hover or selection styling. UpdateBackpointers
 * must run before the Visible or Selectable setters, because it binds the document, the bounds
 * mapper and the history stub they rely on. Field, nested-field and state change notifications all
 * end in OnAfterFieldChange. That method marks the object dirty and queues its dirty rectangle for
 * repaint; for geometry or appearance changes it also regenerates paths and starts a cascade
 * update. Hit testing, editing and deletion are abstract, and painting is an empty virtual for
 * subclasses to fill.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Utility;
using ZenlaRen.Geometry;
using ZenlaRen.Standard;
using ZenlaRen.History;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram
{
	[Serializable]
	public abstract class NVisualObject : INRebindable, INRebindableParent, INTrackerTarget, INHistoryTarget, INCascadeUpdateParticipant, INTextProvider, ICloneable
	{				
		public abstract bool HitTest(PointF pt);
		
		public abstract bool HitTest(RectangleF rect);

		public abstract bool ShowEditor();

		public abstract void Delete();

		/// <summary>
		/// These tracking callbacks are empty here; subclasses that react to tracker drags override
		/// them.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnStartTracking(int index, PointF pt)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnTracking(bool bFirst, int index, PointF pt)
		{
		}		

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnEndTracking(int index, PointF pt)
		{
		}		

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetTracker(NTrackerBase tracker)
		{
			m_Tracker = tracker;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual NTrackerBase GetTracker()
		{			
			return m_Tracker;
		}						
		
		/// <summary>
		/// Returns false and leaves the cursor unchanged unless overridden.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool GetCursor(int index, PointF point, ref Cursor cursor)
		{
			return false;			
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{			
			// The document is found by asking the parent chain for an NDocument. Its mapper is
			// attached to the bounds before the view rectangle is recomputed from the model.
			m_Parent = parent;
			m_Document = (NDocument)(m_Parent.ConvertTo(typeof(NDocument)));			
			m_Bounds.m_Mapper = m_Document.m_Mapper;
			m_Bounds.UpdateViewFromModel();
			// Rebinds this object's child fields to it, then builds a history stub tied to the
			// document's history. Visible and Selectable need this stub, which is null until this
			// point.
			NReflectorReplicator repl = new NReflectorReplicator();
			repl.UpdateBackpointers(this, this);	
			m_HistoryStub = new NDocumentHistoryTargetStub(m_Document.m_History, m_Document, this);
		}
				
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{					
			m_Parent = null;
			m_Document = null;
			// Lets the replicator clear the back references held by child fields as well.
			NReflectorReplicator repl = new NReflectorReplicator();
			repl.ClearBackpointers(this);			
		}
	
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			new NReflectorReplicator().CreateNonSerializedObjects(this);			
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
			
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			// Resolution walks upward: this object first, then its ancestors through m_Parent.
			if(parentType.IsInstanceOfType(this))
				return true;
            
			if(m_Parent != null && m_Parent.CanConvertTo(parentType))
				return true;
			
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			// For example, ConvertTo(typeof(NDocument)) on a shape returns this if it is one,
			// otherwise whatever the parent resolves. A parentless object of another type returns
			// null.
			if(parentType.IsInstanceOfType(this))
				return this;
            
			if(m_Parent != null)
				return m_Parent.ConvertTo(parentType);
			
			return null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnFieldChange(string fieldName, FieldCategoryMask change) 
		{	
			// Only a change to m_Bounds rescales the bounds to the document's unit and recomputes
			// their view rectangle; every field then reports the given category.
			if(fieldName == "m_Bounds")
			{
				m_Bounds.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter);
				m_Bounds.UpdateViewFromModel();
			}
						
			OnAfterFieldChange(change);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnNestedFieldChange(string fieldName, string[] nestedObjectPath)
		{
			OnNestedStateChange(nestedObjectPath);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnStateChange()
		{										
			// Full refresh: rescales and remaps the bounds, zeroes m_nFastKey on both interactive
			// fill effects and rebinds the appearance, then reports a Geometry change.
			m_Bounds.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter);
			m_Bounds.UpdateViewFromModel();

			m_InteractiveAppearance.m_SelectedFillEffect.m_nFastKey = 0;
			m_InteractiveAppearance.m_HoverFillEffect.m_nFastKey = 0;
			m_InteractiveAppearance.UpdateBackpointers(this);
			
			OnAfterFieldChange(FieldCategoryMask.Geometry);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnNestedStateChange(string[] nestedObjectPath)
		{						
			// nestedObjectPath must hold at least one entry, since an empty array throws. Whatever
			// the path, the change is reported as Appearance.
			if(nestedObjectPath[0] == "m_InteractiveAppearance")
			{		
				m_InteractiveAppearance.m_SelectedFillEffect.m_nFastKey = 0;
				m_InteractiveAppearance.m_HoverFillEffect.m_nFastKey = 0;
				m_InteractiveAppearance.UpdateBackpointers(this);
			}

			OnAfterFieldChange(FieldCategoryMask.Appearance);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual System.Guid GetGUID()
		{
			return m_UID;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnAfterAdd()
		{			
			// Non-serialized objects are created before OnStateChange refreshes the bounds and
			// appearance, and before the object is selected.
			CreateNonSerializedObjects();
			OnStateChange();			
			m_Document.m_Selection.Select(this, false);			
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnBeforeDelete()
		{
			// Goes through the Selected property so overrides of it can react before removal.
			Selected = false;			
		}

		[EditorBrowsable(EditorBrowsableState.Never)]		
		public virtual void OnCascadeUpdate(NCascadeUpdateInfo updateInfo)
		{		
		}

		[EditorBrowsable(EditorBrowsableState.Never)]		
		public virtual void CascadeUpdate(NCascadeUpdateInfo updateInfo)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void StartCascadeUpdate()
		{
			// While suspended, changes skip the cascade entirely; clearing the flag does not
			// replay skipped cascades.
			if(m_bSuspendCascadeUpdate == true)
				return;

			NCascadeUpdateInfo info = new NCascadeUpdateInfo(this);			
			CascadeUpdate(info);					
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SuspendCascadeUpdate(bool bSuspend)
		{
			m_bSuspendCascadeUpdate = bSuspend;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public virtual string BoxText
		{
			get
			{
				return "";
			}
			set
			{				
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ApplyTextBoxProps(TextBox textBox)
		{
		}
		
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public virtual bool AutoResize
		{
			get
			{
				return false;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual RectangleF GetTextBounds(string text)
		{
			return RectangleF.Empty;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object Clone()
		{		
			NVisualObject vo = (NVisualObject)(new NReflectorReplicator().Replicate(this));
			vo.UpdateBackpointers(m_Parent);
			return vo;
		}		
						
		// Lits of accessors/mutators				

		[Category("Location and Size"),
		Description("Gives you access to the bounds of the object in model coordinates")]
		public virtual System.Drawing.RectangleF Bounds
		{			
			get { return m_Bounds.Model; }
			set {}
		}

		[Category("Selection"),					
		Description("Specifies whether the object is selected"), Browsable(false)]		
		public virtual bool Selected
		{			
			get { return m_bSelected; }
			set { }
		}

		[Category("Appearance"),				
		Description("Controls the visibility of the object"), DefaultValue(true)]
		public bool Visible { 			
			get { return m_bVisible; } 						
			set { 				
				// There is no equality check here. The old value, new value, field name and
				// Appearance category go to the history stub, which must already exist.
				m_HistoryStub.UpdateField(m_bVisible, value, "m_bVisible", FieldCategoryMask.Appearance);
			} 
		}
		
		[Category("Permissions"),				
		Description("Determines whether this object can be selected or not"), DefaultValue(true)]
		public virtual bool Selectable
		{			
			get { return m_bSelectable; }
			set { 
				
				if(m_bSelectable == value)
					return;

				// Turning selection off deselects the object first.
				if(value == false)
					Selected = false;

				m_HistoryStub.UpdateField(m_bSelectable, value, "m_bSelectable", FieldCategoryMask.Appearance);
			}
		}
		
		[Category("Appearance"), 
		Description("Controls the appearance of the object when it is selected or hovered")]
		public NInteractiveAppearance InteractiveAppearance
		{
			get
			{
				return m_InteractiveAppearance;
			}
			set
			{
				// Copies the settings into the existing instance rather than replacing it, so
				// UpdateBackpointers and the change handlers keep working on the same object.
				m_InteractiveAppearance.InitFromInteractiveAppearance(value);
			}
		}		
		
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public ZenlaRenGraphicsDeviceGDI Device
		{
			get
			{
				return m_Document.m_Device;
			}
		}		
		
		[Browsable(false)]
		public System.Guid UID
		{
			get
			{
				return m_UID;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GenerateNewUID()
		{
			m_UID = System.Guid.NewGuid();
		}		

		// End of accessors/mutators

		internal virtual bool Hover
		{
			get
			{
				return m_bHover;
			}
			set
			{
				// Hover changes bypass the history stub. A real change repaints as an Appearance
				// change; a repeated value does nothing.
				if(m_bHover == value)
					return;

				m_bHover = value;				
				OnAfterFieldChange(FieldCategoryMask.Appearance);
			}
		}

		internal virtual void RegeneratePaths()
		{	
		}
		
		internal virtual void Paint(RenderPass pass, bool bSmartPaint)
		{
		}
		
		internal virtual void Translate(NMVTranslateInfo info)
		{
			// Bounds move in both model and view; the dirty rectangle and any tracker follow by
			// the same translation, the rectangle by the view delta.
			m_Bounds.Translate(info);
			m_DirtyRect.Offset(info.m_dxView, info.m_dyView);

			if(GetTracker() != null)
				GetTracker().Translate(info);
		}

		internal virtual void OnTransformationChanged()
		{			
			m_Bounds.UpdateViewFromModel();
		}

		internal virtual void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			m_Bounds.OnMeasurementUnitChanged(conv);
		}

		// Invoked when a field has been changed using the history stub
		internal virtual void OnAfterFieldChange(FieldCategoryMask change)
		{
			m_bDirty = true;

			// An unselectable object that is still selected gets deselected. m_bSelectable is
			// briefly set true so the Selected assignment runs while the object counts as
			// selectable, then restored.
			if(m_bSelectable == false)			
			{
				if(m_bSelected == true)
				{	
					m_bSelectable = true;
					Selected = false;
					m_bSelectable = false;
				}
			}			
			
			// Shape style, rotation, text margins and link style are recorded as Appearance
			// changes, and they change the paths too.
			bool bGeomChange = (change & (FieldCategoryMask.Geometry | FieldCategoryMask.Appearance)) != 0 ? true : false;

			// For example, an Appearance change such as a Hover toggle regenerates paths and
			// cascades, while a change with neither Geometry nor Appearance bits only invalidates.
			if(bGeomChange == true)
			{			
				// The dirty rectangle is queued before and after RegeneratePaths, so if an
				// override moves m_DirtyRect both the old and the new area are repainted.
				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
				RegeneratePaths();
			}			
			
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			
			// The cascade starts only after this object's own paths and invalidation are up to
			// date.
			if(bGeomChange == true)
				StartCascadeUpdate();			
		}

		internal virtual void ActivateInteractiveAppearance(NFillEffect fe, NLineProperties lp)
		{
			// lp is always activated at index 1 first; the branches below then set the fill and
			// the index 0 line properties.
			m_Document.m_Device.ActivateLineProperties(lp, 1);

			// Hover wins over selection, so a hovered and selected object uses the hover styles.
			// Border keeps the normal fill with the highlight border, FillEffect keeps the normal
			// border with the highlight fill, and Appearance swaps both.
			if(m_bHover == true && m_InteractiveAppearance.m_HoverAppearanceChange != ObjectAppearanceChange.None)
			{
				switch(m_InteractiveAppearance.m_HoverAppearanceChange)
				{
					case ObjectAppearanceChange.None:
					{						
						return;
					}

					case ObjectAppearanceChange.Appearance:
					{
						m_Document.m_Device.ActivateFillEffect(m_InteractiveAppearance.m_HoverFillEffect);			
						m_Document.m_Device.ActivateLineProperties(m_InteractiveAppearance.m_HoverBorder, 0);						
						break;
					}

					case ObjectAppearanceChange.Border:
					{
						m_Document.m_Device.ActivateFillEffect(fe);			
						m_Document.m_Device.ActivateLineProperties(m_InteractiveAppearance.m_HoverBorder, 0);							
						break;
					}

					case ObjectAppearanceChange.FillEffect:
					{
						m_Document.m_Device.ActivateFillEffect(m_InteractiveAppearance.m_HoverFillEffect);			
						m_Document.m_Device.ActivateLineProperties(lp, 0);							
						break;
					}					
				}
				return;
			}
			
			else if(m_bSelected == true && m_InteractiveAppearance.m_SelectedAppearanceChange != ObjectAppearanceChange.None)
			{
				switch(m_InteractiveAppearance.m_SelectedAppearanceChange)
				{
					case ObjectAppearanceChange.None:
					{						
						break;
					}

					case ObjectAppearanceChange.Appearance:
					{						
						m_Document.m_Device.ActivateFillEffect(m_InteractiveAppearance.m_SelectedFillEffect);			
						m_Document.m_Device.ActivateLineProperties(m_InteractiveAppearance.m_SelectedBorder, 0);						
						break;
					}

					case ObjectAppearanceChange.Border:
					{					
						m_Document.m_Device.ActivateFillEffect(fe);			
						m_Document.m_Device.ActivateLineProperties(m_InteractiveAppearance.m_SelectedBorder, 0);							
						break;
					}

					case ObjectAppearanceChange.FillEffect:
					{						
						m_Document.m_Device.ActivateFillEffect(m_InteractiveAppearance.m_SelectedFillEffect);			
						m_Document.m_Device.ActivateLineProperties(lp, 0);							
						break;
					}					
				}
				return;
			}			
			
			// When neither the hover nor the selection branch applies, the object's own fill and
			// line properties are used.
			m_Document.m_Device.ActivateFillEffect(fe);			
			m_Document.m_Device.ActivateLineProperties(lp, 0);			
		}
			
		internal virtual void OnAfterEntityClone()
		{
			
		}

		// Class methods
		internal static bool MaskIncludesNodes(VisualObjectMask mask)
		{
			// A mask includes nodes if it has the Node bit or shares any bit with All; the link
			// and connector checks work the same way.
			return (VisualObjectMask.Node & mask) != 0 || (VisualObjectMask.All & mask) != 0;
		}

		internal static bool MaskIncludesLinks(VisualObjectMask mask)
		{
			return (VisualObjectMask.Link & mask) != 0 || (VisualObjectMask.All & mask) != 0;
		}

		internal static bool MaskIncludesConnectors(VisualObjectMask mask)
		{
			return (VisualObjectMask.Connector & mask) != 0 || (VisualObjectMask.All & mask) != 0;
		}

		internal static bool IsMaskComposite(VisualObjectMask mask)
		{
			// Composite means anything other than exactly one of the three single kinds, e.g. Node
			// | Link, or All.
			return mask != VisualObjectMask.Connector && mask != VisualObjectMask.Link && mask != VisualObjectMask.Node;
		}
		// End of class methods						

		internal NVisualObject()
		{							
			// The internal constructor limits derivation to this assembly. Each new object gets a
			// fresh GUID, and the history stub stays null until UpdateBackpointers.
			m_bVisible = true;
			m_UID = System.Guid.NewGuid();
			m_Bounds = new NMVRectangle();			
			m_DirtyRect = RectangleF.Empty;			
			
			m_bDirty = true;
			m_bSuspendCascadeUpdate = false;

			m_bSelectable = true;
			m_bSelected = false;			
			m_bHover = false;

			m_HistoryStub = null;
			m_InteractiveAppearance = new NInteractiveAppearance("m_InteractiveAppearance");			
		}		
			
		/// <summary>
		/// Hover and selection are not serialized, so a loaded object starts neither hovered nor
		/// selected.
		/// </summary>
		[NonSerialized]
		internal bool m_bHover;
		[NonSerialized]
		internal bool m_bSelected;
		
		[NContextField]
		internal System.Drawing.RectangleF m_DirtyRect;		

		[NonSerialized]
		internal NDocument m_Document;		
		[NonSerialized]
		internal NTrackerBase m_Tracker;

		[NonSerialized]
		internal ZenlaRen.Utility.INRebindableParent m_Parent;
		[NContextField]
		internal NMVRectangle m_Bounds;		
		
		internal NInteractiveAppearance m_InteractiveAppearance;				
		internal bool m_bVisible;
		internal bool m_bSelectable;				
		/// <summary>
		/// Set on every OnAfterFieldChange and starts true for a new object.
		/// </summary>
		[NonSerialized][NContextField]
		internal bool m_bDirty;						
					
		[NonSerialized][NContextField]
		internal bool m_bSuspendCascadeUpdate;					

		[NContextField]
		internal System.Guid m_UID;				
		
		[NonSerialized][NContextField]
		internal NDocumentHistoryTargetStub m_HistoryStub;		
	}						
}
