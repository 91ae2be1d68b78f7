/*
 * Abstract base for defaults that can be applied to an NVisualObject. Each value, Selectable and
 * InteractiveAppearance, is paired with an Apply flag, and Apply copies only the flagged values
 * inside one history batch. ApplyAll and ApplyNone set every flag, and Reset restores the values
 * without touching the flags. Virtual INRebindable members rebind the NonSerialized document,
 * parent and unit after deserialization or copying, so derived classes can extend them.
 */
using System;
using System.ComponentModel;
using ZenlaRen.Geometry;
using ZenlaRen.History;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Standard;

namespace ZenlaRen.Diagram
{
	#region NDefaultVisualObjectProperties

	///////////////////////////////////////////////////////////////////////
	// Class:		NDefaultVisualObjectProperties
	// 
	// Purpose:		Encapsulates the edit-time default properties for the NVisualObject.
	///////////////////////////////////////////////////////////////////////
	[Serializable]
	public abstract class NDefaultVisualObjectProperties :
		ICloneable,
		INRebindable
	{
		#region Fields
		internal bool m_bSelectable;
		/// <summary>
		/// Apply flags decide which values Apply copies; the values themselves are kept either way.
		/// </summary>
		internal bool m_bApplySelectable;
		internal	NInteractiveAppearance m_InteractiveAppearance;
		internal bool m_bApplyInteractiveAppearance;
		[NonSerialized]
		internal NDocument m_Document;
		[NonSerialized]
		internal INRebindableParent m_Parent;
		[NonSerialized]
		internal MeasurementUnit m_MeasurementUnit;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the appearance and turns every apply flag on, but leaves Selectable false
		/// because Reset is not called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultVisualObjectProperties()
		{
			m_Document = null;
			m_InteractiveAppearance = new NInteractiveAppearance();
			ApplyAll();
		}

		/// <summary>
		/// Unlike the parameterless constructor, this calls neither ApplyAll nor Reset, so both
		/// apply flags and Selectable start false.
		/// </summary>
		public NDefaultVisualObjectProperties(NDocument doc)
		{
			m_Document = doc;
			m_InteractiveAppearance = new NInteractiveAppearance();
			m_MeasurementUnit = doc.m_MeasurementUnit;
		}

		#endregion

		#region Properties
		[Category("Properties")]
		[Description("Determines whether this object can be selected or not")]
		[DefaultValue(true)]
		public bool Selectable
		{
			get
			{
				return m_bSelectable;
			}
			set
			{
				m_bSelectable = value;
			}
		}
		[Category("Properties")]
		[Description("Controls the appearance of the object when it is selected or hovered")]
		public NInteractiveAppearance InteractiveAppearance
		{
			get
			{
				return m_InteractiveAppearance;
			}
			set
			{
				m_InteractiveAppearance = value;
			}
		}
		[Category("Apply flags")]
		[Description("Specifies whether the Selectable property should be applied")]
		[DefaultValue(true)]
		public bool ApplySelectable
		{
			get
			{
				return m_bApplySelectable;
			}
			set
			{
				m_bApplySelectable = value;
			}
		}
		[Category("Apply flags")]
		[Description("Specifies whether the InteractiveAppearance property should be applied")]
		[DefaultValue(true)]
		public bool ApplyInteractiveAppearance
		{
			get
			{
				return m_bApplyInteractiveAppearance;
			}
			set
			{
				m_bApplyInteractiveAppearance = value;
			}
		}
		#endregion
		#region ICloneable Members
		public object Clone()
		{
			NReflectorReplicator rr = new NReflectorReplicator();
			return (NDefaultVisualObjectProperties)rr.Replicate(this);
		}

		#endregion
	
		#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// The parent must convert to an NDocument, since the next line reads its unit.
			m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));
			m_MeasurementUnit = m_Document.m_MeasurementUnit;
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.UpdateBackpointers(this, m_Parent);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.CreateNonSerializedObjects(this);	
	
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

		#region Methods

		public virtual void Apply(NVisualObject visualObject)
		{
			// The batch groups both assignments into one undoable history step for the target
			// object; m_Document must be bound.
			m_Document.m_History.StartSingleTargetBatch(visualObject, NDocumentHistory.s_sVisualObjectProperties);

			if (m_bApplySelectable)
			{
				visualObject.Selectable = m_bSelectable;
			}
			if (m_bApplyInteractiveAppearance)
			{
				// Values are copied into the object's own appearance instance, so it does not
				// share this defaults' instance.
				visualObject.m_InteractiveAppearance.InitFromInteractiveAppearance(m_InteractiveAppearance);
			}

			m_Document.m_History.EndBatch();
		}

		public virtual void Reset()
		{
			m_bSelectable = true;
			// Apply flags are left as they are.
			m_InteractiveAppearance.Reset();
		}

		public virtual void ApplyAll()
		{
			m_bApplyInteractiveAppearance = true;
			m_bApplySelectable = true;
		}

		public virtual void ApplyNone()
		{
			m_bApplyInteractiveAppearance = false;
			m_bApplySelectable = false;
		}

		#endregion

		#region Measure Unit Overrides

		internal virtual void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// Only the unit is recorded here, since this class stores no lengths; a derived class
			// that stores lengths can override this to rescale them.
			if (m_Document != null)
			{
				m_MeasurementUnit		= m_Document.m_MeasurementUnit;
			}
		}

		#endregion
	}
	#endregion
}
