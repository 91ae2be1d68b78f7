using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.History;
using ZenlaRen.Standard;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Holds default connector properties that are automatically applied
	/// while added on the document.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NDefaultConnectorProperties : NDefaultVisualObjectProperties
	{		
		/// <summary>
		/// Stored default values for new connectors. Each one is copied by Apply only when its
		/// matching m_bApply flag below is set.
		/// </summary>
		internal ConnectorStyle		m_Style;
		internal NFillEffect		m_FillEffect;
		internal NLineProperties	m_Border;
		internal SizeF				m_Size;
		internal bool				m_bXMoveable;
		internal bool				m_bYMoveable;
		
		/// <summary>
		/// Apply flags, one for each stored value. They are all false after the document
		/// constructor, so nothing is copied until a caller turns them on.
		/// </summary>
		internal bool				m_bApplyStyle;
		internal bool				m_bApplyFillEffect;
		internal bool				m_bApplyBorder;
		internal bool				m_bApplySize;
		internal bool				m_bApplyXMoveable;
		internal bool				m_bApplyYMoveable;

		/// <summary>
		/// Not to be used directly -> Deserialization Only!!!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultConnectorProperties() : base()
		{		
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NDefaultConnectorProperties"/> class that 
		/// is bound to the specified document. 
		/// </summary>
		/// <param name="doc">The document to which the class should belong.</param>
		public NDefaultConnectorProperties(NDocument doc) : base(doc)
		{			
			// Reset runs first so the values are filled in, and then ApplyNone clears the flags.
			// Reset reads m_Document.m_Manager, so it can only run once base(doc) has bound the
			// document.
			Reset();
			ApplyNone();
		}

		/// <summary>
		/// Model property controlling the connector style.
		/// </summary>        
		[Category("Properties")]
		[Description("Controls the default connector style")]
		[DefaultValue(ConnectorStyle.Arrow)]
		public ConnectorStyle Style
		{
			get {return m_Style;}
			set {m_Style = value;}
		}

		/// <summary>
		/// Model property controlling the fill effect used to paint objects.
		/// </summary>        
		[Category("Properties")]
		[Description("Controls the default connector fill effect")]
		public NFillEffect FillEffect
		{
			get {return m_FillEffect;}
			set {m_FillEffect = value;}			
		}

		/// <summary>
		/// Model property controlling the line properties used to paint borders around objects.
		/// </summary>        
		[Category("Properties")]
		[Description("Controls the default connector border")]
		public NLineProperties Border
		{
			get{return m_Border;}
			set{m_Border = value;}
		}
		
		/// <summary>
		/// Specifies the default connector size in model units.
		/// </summary>       
		[Editor(typeof(NSizeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Properties")]
		[Description("The size of the connector in model units")]
		public SizeF Size
		{
			get {return m_Size;}
			set {m_Size = value;}
		}

		/// <summary>
		/// Specifies the default connector horizontal moveability.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the default connector horizontal moveability")]
		[DefaultValue(true)]
		public bool XMoveable
		{
			get {return m_bXMoveable;}
			set {m_bXMoveable = value;}
		}

		/// <summary>
		/// Specifies the default connector vertical moveability.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the default connector vertical moveability")]
		[DefaultValue(true)]
		public bool YMoveable
		{
			get {return m_bYMoveable;}
			set {m_bYMoveable = value;}
		}

		/// <summary>
		/// Specifies whether the Style property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the Style property should be applied")]
		[DefaultValue(true)]
		public bool ApplyStyle
		{
			get {return m_bApplyStyle;}
			set {m_bApplyStyle = value;}
		}

		/// <summary>
		/// Specifies whether the FillEffect property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the FillEffect property should be applied")]
		[DefaultValue(true)]
		public bool ApplyFillEffect
		{
			get {return m_bApplyFillEffect;}
			set {m_bApplyFillEffect = value;}
		}
		
		/// <summary>
		/// Specifies whether the Border property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the Border property should be applied")]
		[DefaultValue(true)]
		public bool ApplyBorder
		{
			get {return m_bApplyBorder;}
			set {m_bApplyBorder = value;}
		}

		/// <summary>
		/// Specifies whether the Size property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies Size the Width property should be applied")]
		[DefaultValue(true)]
		public bool ApplySize
		{
			get {return m_bApplySize;}
			set {m_bApplySize = value;}
		}

		/// <summary>
		/// Specifies whether the XMoveable property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the XMoveable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyXMoveable
		{
			get {return m_bApplyXMoveable;}
			set {m_bApplyXMoveable = value;}
		}

		/// <summary>
		/// Specifies whether the YMoveable property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the YMoveable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyYMoveable
		{
			get {return m_bApplyYMoveable;}
			set {m_bApplyYMoveable = value;}
		}

		/// <summary>
		/// Creates a deep copy of the current NDefaultConnectorProperties instance.
		/// </summary>
		/// <returns>Clone.</returns>
		public new object Clone()
		{
			// The replicator builds the copy, so the clone keeps the same fields and flags as this
			// instance.
			return (NDefaultConnectorProperties) new NReflectorReplicator().Replicate(this);			
		}

		/// <summary>
		/// Applies the default properties to the NConnector class.
		/// </summary>
		/// <param name="visualObject">An instance of the NConnector class. If any other class instance
		/// is passed an exception is thrown.</param>
		/// <exception cref="ArgumentException">The visualObject is invalid.</exception>		
		public override void Apply(NVisualObject visualObject)
		{
			// The type is checked before anything is changed, so a wrong argument leaves the
			// object and the history untouched.
			if(!(visualObject is NConnector))
			{
				throw new ArgumentException("The specified visual object must be a NConnector instance");
			}

			// Documents are compared by UID. The history batch and the unit converter used below
			// both belong to this document, so a connector from another document is rejected.
			if(visualObject.m_Document.m_UID != m_Document.m_UID)
			{
				throw new ArgumentException("The specified connector must reside in the document passed in the class constructor");
			}

			NConnector pConnector = visualObject as NConnector;
			// All property changes below go into one history batch that is named for connector
			// properties, so they form a single step for that target until EndBatch.
			m_Document.m_History.StartSingleTargetBatch((INHistoryTarget) visualObject, NDocumentHistory.s_sConnectorProperties);

			// Base class
			base.Apply(visualObject);
			
			// Style
			if(m_bApplyStyle)
			{
				pConnector.Style = m_Style;
			}
	
			// Fill effect
			if(m_bApplyFillEffect)
			{
				// A clone is assigned instead of the stored fill, so later edits to the defaults
				// do not change connectors that were already placed.
				pConnector.FillEffect = (NFillEffect) ((NFillEffectBase) m_FillEffect).Clone();
			}

			// Border
			if(m_bApplyBorder)
			{								
				// The border is cloned for the same reason as the fill: the connector must not
				// share the default object.
				pConnector.Border = (NLineProperties) ((NLinePropertiesBase) m_Border).Clone(); 
			}

			// Size
			NMeasureUnitConverter myConv = m_Document.m_Manager.m_UnitConverter;

			if(m_bApplySize)
			{																
				SizeF size = new SizeF(m_Size.Width, m_Size.Height);

				size.Width	= myConv.ConvertX(m_MeasurementUnit, m_Document.m_MeasurementUnit, size.Width);
				size.Height = myConv.ConvertY(m_MeasurementUnit, m_Document.m_MeasurementUnit, size.Height);
				
				pConnector.Size = size;										
			}

			// X and Y moveability
			if(m_bApplyXMoveable)
			{
				pConnector.XMoveable = m_bXMoveable;			
			}

			if(m_bApplyYMoveable)
			{
				pConnector.YMoveable = m_bYMoveable;
			}
			
			// The batch is closed before the cascade update starts, so only the property changes
			// above belong to it.
			m_Document.m_History.EndBatch();
			pConnector.StartCascadeUpdate();
		}

		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		public override void Reset()
		{
			// Base values are reset first, and then the connector-specific values are filled in.
			base.Reset();				
			//--------------
			m_Style			= ConnectorStyle.Arrow;
			m_FillEffect	= new NFillEffect(Color.White);
			m_Border		= new NLineProperties(1, Color.Black);
			m_bXMoveable	= true;
			m_bYMoveable	= true;
			
			// Interactive
			m_InteractiveAppearance.HoverAppearanceChange = ObjectAppearanceChange.Appearance;
			m_InteractiveAppearance.SelectedAppearanceChange = ObjectAppearanceChange.Border;

			NMeasureUnitConverter myConv = m_Document.m_Manager.m_UnitConverter;
			// The default size is 2 x 2 inches, converted into the document unit. For a document
			// measured in inches this gives 2 x 2.
			m_Size = new SizeF(myConv.ConvertX(MeasurementUnit.Inch, m_Document.m_MeasurementUnit, 2), 
				myConv.ConvertY(MeasurementUnit.Inch, m_Document.m_MeasurementUnit, 2));
		}

		/// <summary>
		/// Sets all apply flags to true.
		/// </summary>
		public override void ApplyAll()
		{
			// The base flags are set too, so ApplyAll covers every inherited value as well.
			base.ApplyAll();

			m_bApplyStyle		= true;
			m_bApplyFillEffect	= true;
			m_bApplyBorder		= true;
			m_bApplySize		= true;
			m_bApplyXMoveable	= true;
			m_bApplyYMoveable	= true;
		}

		/// <summary>
		/// Sets all apply flags to false.
		/// </summary>
		public override void ApplyNone()
		{
			// The base flags are cleared as well. After this call, Apply changes only what the
			// base class and the batch itself do.
			base.ApplyNone();

			m_bApplyStyle		= false;
			m_bApplyFillEffect	= false;
			m_bApplyBorder		= false;
			m_bApplySize		= false;
			m_bApplyXMoveable	= false;
			m_bApplyYMoveable	= false;
		}

		/// <summary>
		/// Scales the sizes according to the conversion rates.
		/// </summary>
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{			
			// When a document is bound, the scale is taken from this instance's unit to the
			// document unit. For example, a ratio of 2.54 turns a width of 2 into 5.08.
			if(m_Document != null)
			{				
				m_Size.Width	*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_Size.Height	*= conv.GetScaleY(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
			}
			else
			{
				// When no document is bound, for example right after deserialization, the
				// converter's own current scale is used instead.
				m_Size.Width	*= conv.GetScaleX();
				m_Size.Height	*= conv.GetScaleY();
			}
		
			// The base class is called after the size has been scaled with the old unit.
			base.OnMeasurementUnitChanged (conv);
		}

	}
}
