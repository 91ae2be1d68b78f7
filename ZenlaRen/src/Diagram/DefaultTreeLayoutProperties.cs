/*
 * Holds the default spacing, initial position, link style and link modify mode for a tree layout.
 * It also defines a property-grid editor that edits the whole object in a modal form. The two
 * lengths are stored in m_MeasurementUnit, which follows the owning document's unit. Reset seeds
 * them from pixel values, and OnMeasurementUnitChanged rescales them when the document unit
 * changes. The document, parent and unit are NonSerialized, so after deserialization or copying
 * UpdateBackpointers must rebind them before Reset or a unit change reads the document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using ZenlaRen.Geometry;
using ZenlaRen.Standard;
using ZenlaRen.Diagram.Format;

namespace ZenlaRen.Diagram
{
	#region NDefaultTreeLayoutProperties
	///////////////////////////////////////////////////////////////////////
	// Class:		NDefaultTreeLayoutProperties
	// 
	// Purpose:		Encapsulate the edit-time default properties for the tree
	//				layout. 
	///////////////////////////////////////////////////////////////////////
	[Serializable]
	[Editor(typeof(NDefaultTreeLayoutPropertiesEditor), typeof(UITypeEditor))]
	public class NDefaultTreeLayoutProperties :
		ICloneable,
		INRebindable
	{
		#region Fields
		/// <summary>
		/// Initial position and spacing (next field) are lengths in m_MeasurementUnit, not
		/// necessarily in pixels.
		/// </summary>
		internal PointF m_InitialPosition;
		internal SizeF m_Spacing;	
		internal	LineLinkStyle m_CustomLineStyle;
		internal	LinkModifyMode m_LinkModifyMode;
		
		/// <summary>
		/// Source of the unit converter and the current unit; null after the parameterless
		/// constructor until UpdateBackpointers runs.
		/// </summary>
		[NonSerialized]
		internal NDocument m_Document;
		[NonSerialized]
		internal INRebindableParent m_Parent;
		/// <summary>
		/// Unit the stored lengths are currently in; it is compared with the document's unit to get
		/// rescaling factors.
		/// </summary>
		[NonSerialized]
		internal MeasurementUnit m_MeasurementUnit;
		#endregion
		#region Constructors
		/// <summary>
		/// Leaves every value at its type default and the document null, so Reset cannot run until
		/// a document is bound.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultTreeLayoutProperties()
		{
			m_Document = null;
		}
		
		public NDefaultTreeLayoutProperties(NDocument doc)
		{
			m_Document = doc;
			// The unit must be set before Reset, because Reset converts the pixel defaults into
			// this unit.
			m_MeasurementUnit = m_Document.MeasurementUnit;			
			Reset();
		}
		#endregion

		#region Properties
		[Editor(typeof(NPointEditor), typeof(UITypeEditor))]
		[Category("General")]
		[Description("Specifies the graph initial position.")]
		public PointF InitialPosition
		{
			get
			{
				return m_InitialPosition;
			}
			set
			{
				m_InitialPosition = value;
			}
		}

		[Editor(typeof(NSizeEditor), typeof(UITypeEditor))]
		[Category("General")]
		[Description("Specifies the spacing between the nodes and the connected regions.")]
		public SizeF Spacing
		{
			get
			{
				return m_Spacing;
			}
			set
			{
				m_Spacing = value;
			}
		}

		[Category("General")]
		[Description("Specifies the link modify mode.")]
		[DefaultValue(LinkModifyMode.Auto)]
		public LinkModifyMode LinkModifyMode
		{
			get
			{
				return m_LinkModifyMode;
			}
			set
			{
				m_LinkModifyMode = value;
			}
		}

		[Category("General")]
		[Description("Specifies the custom link style.")]
		[DefaultValue(LineLinkStyle.Polyline)]
		public LineLinkStyle CustomLinkStyle
		{
			get
			{ 
				return m_CustomLineStyle; 
			}
			set
			{
				m_CustomLineStyle = value;
			}
		}
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Returns a copy built by NReflectorReplicator; its NonSerialized references are restored
		/// through the INRebindable methods below.
		/// </summary>
		public object Clone()
		{
			NReflectorReplicator rr = new NReflectorReplicator();
			return (NDefaultTreeLayoutProperties)rr.Replicate(this);
		}
		#endregion
	
		#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// The parent must convert to an NDocument, since the next line reads the unit from the
			// result.
			m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));
			m_MeasurementUnit = m_Document.m_MeasurementUnit;
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.UpdateBackpointers(this, m_Parent);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CreateNonSerializedObjects()
		{
			NReflectorReplicator rr = new NReflectorReplicator();
			rr.CreateNonSerializedObjects(this);		
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public INRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}

		#endregion

		#region Measure Unit Overrides
		internal void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// With a document, each length is multiplied by the factor from the stored unit to the
			// document's unit. Without one, the converter's own factors are applied and the stored
			// unit stays as it is.
			if (m_Document != null)
			{
				// m_MeasurementUnit is updated afterwards, so a later call scales from the
				// current unit.
				m_Spacing.Width		*= conv.GetScaleX(m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_Spacing.Height	*= conv.GetScaleY(m_MeasurementUnit, m_Document.m_MeasurementUnit);

				m_InitialPosition.X *= conv.GetScaleX(m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_InitialPosition.Y *= conv.GetScaleY(m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_MeasurementUnit = m_Document.m_MeasurementUnit;
			}
			else
			{
				m_Spacing.Width		*= conv.GetScaleX();
				m_Spacing.Height	*= conv.GetScaleY();

				m_InitialPosition.X *= conv.GetScaleX();
				m_InitialPosition.Y *= conv.GetScaleY();
			}
		}


		#endregion
		#region Methods

		public void Reset()
		{
			m_LinkModifyMode = LinkModifyMode.Auto;
			m_CustomLineStyle = LineLinkStyle.Polyline;

			// Reads the converter through m_Document, so a bound document with a manager is
			// required.
			NMeasureUnitConverter conv  = m_Document.m_Manager.m_UnitConverter;
			// Defaults are 10 pixels of spacing and a 5 pixel initial offset on each axis,
			// expressed in m_MeasurementUnit.
			m_Spacing = new SizeF(conv.ConvertX(MeasurementUnit.Pixel, m_MeasurementUnit, 10),
						  conv.ConvertY(MeasurementUnit.Pixel, m_MeasurementUnit, 10));
			m_InitialPosition = new PointF(conv.ConvertX(MeasurementUnit.Pixel, m_MeasurementUnit, 5),
						  conv.ConvertY(MeasurementUnit.Pixel, m_MeasurementUnit, 5));
		}

		#endregion
	}
	#endregion

	#region NDefaultTreeLayoutPropertiesEditor
	[EditorBrowsable(EditorBrowsableState.Never)]	
	internal class NDefaultTreeLayoutPropertiesEditor : UITypeEditor
	{
		public NDefaultTreeLayoutPropertiesEditor()
		{
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		public override  object EditValue(ITypeDescriptorContext context,
			IServiceProvider provider, object inObj)
		{
			// Editing works on the form's m_ObjectOut; Cancel returns the incoming object, so the
			// property keeps its old value.
			NObjectForm objectForm = new NObjectForm(true);
			objectForm.Text = "Default Force Directed Layout Editor";
			objectForm.m_ObjectIn = inObj;
			if (objectForm.ShowDialog() == DialogResult.Cancel)
			{
				return inObj;
			}
			else
				return objectForm.m_ObjectOut;
		}
	}
	#endregion
}
