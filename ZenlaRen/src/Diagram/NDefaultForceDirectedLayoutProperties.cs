using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Specifies default force layout properties.
	/// </summary>
	[Serializable]
	[Editor(typeof(NDefaultForceDirectedLayoutPropertiesEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class NDefaultForceDirectedLayoutProperties : ICloneable, INRebindable
	{
		/// <summary>
		/// These values are stored in m_MeasurementUnit units and are rescaled by
		/// OnMeasurementUnitChanged.
		/// </summary>
		internal float				m_fSpringLength;
		internal PointF				m_InitialPosition;
		internal SizeF				m_Spacing;

		/// <summary>
		/// The document, parent and unit are not serialized. UpdateBackpointers restores them after
		/// loading.
		/// </summary>
		[NonSerialized]
		internal NDocument			m_Document;					
		[NonSerialized]
		internal INRebindableParent m_Parent;
		[NonSerialized]
		internal MeasurementUnit	m_MeasurementUnit;


		/// <summary>
		/// Not to be used directly -> Deserialization Only!!!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultForceDirectedLayoutProperties() : base()
		{
			// This instance has no document, so Reset cannot run until UpdateBackpointers binds
			// one, because Reset reads m_Document.
			m_Document = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NDefaultForceDirectedLayoutProperties"/> class that 
		/// is bound to the specified document. 
		/// </summary>
		/// <param name="doc">The document to which the class should belong.</param>
		public NDefaultForceDirectedLayoutProperties(NDocument doc)
		{	
			m_Document = doc;
			// The unit is captured before Reset, because Reset converts every default into it.
			m_MeasurementUnit = m_Document.MeasurementUnit;

			Reset();		
		}




		/// <summary>
		/// Specifies the graph initial position.
		/// </summary>
		[Editor(typeof(NPointEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("General")]
		[Description("Specifies the graph initial position.")]
		public PointF InitialPosition
		{
			get {return m_InitialPosition;}
			set {m_InitialPosition = value;}
		}

		/// <summary>
		/// Specifies the spacing between the connected regions.
		/// </summary>
		[Editor(typeof(NSizeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("General")]
		[Description("Specifies the spacing between the connected regions.")]
		public SizeF Spacing
		{
			get {return m_Spacing;}
			set {m_Spacing = value;}
		}
		
		/// <summary>
		/// Specifies the desired spring length.
		/// </summary>
		[Category("General")]
		[Description("Specifies the desired spring length.")]
		public float SpringLength
		{
			get {return m_fSpringLength;}
			set {m_fSpringLength = value;}
		}
		
			
		/// <summary>
		/// Resets all members to their default values.
		/// </summary>
		public void Reset()
		{
			// The defaults are spacing of 10 x 10 inches, an initial position of 5, 5 inches and a
			// spring length of 20 inches, all in the document unit.
			NMeasureUnitConverter myConv = this.m_Document.m_Manager.m_UnitConverter;
			m_Spacing = new SizeF(myConv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 10), 
								  myConv.ConvertY(MeasurementUnit.Inch, m_MeasurementUnit, 10));

			m_InitialPosition = new PointF(myConv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 5), 
										   myConv.ConvertY(MeasurementUnit.Inch, m_MeasurementUnit, 5)); 

			// The spring length is a single scalar, so it is converted along X only.
			m_fSpringLength = myConv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 20);
		}

		/// <summary>
		/// Creates a deep copy of the current NDefaultForceDirectedLayoutProperties instance.
		/// </summary>
		/// <returns>Clone.</returns>
		public object Clone()
		{
			return (NDefaultForceDirectedLayoutProperties) new NReflectorReplicator().Replicate(this);			
		}
 
		#region INRebindable members
	
		/// <summary>
		/// Do not use -> Needed for components.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// The document is resolved from the parent, and its unit is taken as the unit of the
			// stored values.
			m_Document = (NDocument) m_Parent.ConvertTo(typeof(NDocument));
			m_MeasurementUnit = m_Document.m_MeasurementUnit;

			// The replicator walks the members only after this object's own back pointers are set.
			new NReflectorReplicator().UpdateBackpointers(this, m_Parent);
		}

		/// <summary>
		/// Do not use -> Needed for components.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ClearBackpointers()
		{
			m_Parent = null;
			m_Document = null;
									
			// Only the parent and document are cleared here. m_MeasurementUnit keeps its last
			// value.
			new NReflectorReplicator().ClearBackpointers(this);
		}

		/// <summary>
		/// Do not use -> Needed for components.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CreateNonSerializedObjects()
		{			
			new NReflectorReplicator().CreateNonSerializedObjects(this);
		}
			
		/// <summary>
		/// Do not use -> Needed for components.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public INRebindableParent GetParent() 
		{
			return m_Parent;
		}

		/// <summary>
		/// Do not use -> Needed for components.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetParent(INRebindableParent parent) 
		{
			m_Parent = parent;
		}
	
		#endregion

		#region Internal methods	
	

		/// <summary>
		/// Scales the sizes according to the conversion rates.
		/// </summary>
		internal void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// Every length is multiplied by the ratio from the stored unit to the document unit.
			// The spring length uses the X scale, so with a ratio of 2.54 a spring length of 20
			// becomes 50.8.
			if(m_Document != null)
			{				
				m_Spacing.Width			*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_Spacing.Height		*= conv.GetScaleY(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_InitialPosition.X		*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_InitialPosition.Y		*= conv.GetScaleY(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_fSpringLength			*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_MeasurementUnit		= m_Document.m_MeasurementUnit;
			}
			else
			{
				// When no document is bound, the converter's own scale is used for all values.
				m_Spacing.Width			*= conv.GetScaleX();
				m_Spacing.Height		*= conv.GetScaleY();
				m_InitialPosition.X		*= conv.GetScaleX();
				m_InitialPosition.Y		*= conv.GetScaleY();
				m_fSpringLength			*= conv.GetScaleX();
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Defines NDefaultForceDirectedLayoutProperties editor.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NDefaultForceDirectedLayoutPropertiesEditor : UITypeEditor
	{     
		/// <summary>
		/// Initializes a new instance of the editor.
		/// </summary> 
		public NDefaultForceDirectedLayoutPropertiesEditor():base()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{
			// The values are edited in a modal form. Cancel returns the original object, so the
			// grid keeps its value.
			NObjectForm form = new NObjectForm(true);	
		
			form.Text = "Default Force Directed Layout Editor";;			
			form.m_ObjectIn = inObj;
	
			if(form.ShowDialog() == DialogResult.Cancel)
			{								
				return inObj;
			}

			// On any result other than Cancel, the object the form produced is returned, not the
			// input object.
			return form.m_ObjectOut;		
		}
	}
}
