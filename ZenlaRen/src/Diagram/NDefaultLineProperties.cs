using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.History;
using ZenlaRen.Standard;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Holds default line properties that are automatically applied
	/// while added on the document.
	/// </summary>
	[Serializable]
	[Editor(typeof(NDefaultLinePropertiesEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class NDefaultLineProperties : NDefaultLinkProperties
	{
		/// <summary>
		/// Stored default values for new line links. Each one is copied by Apply only when its
		/// m_bApply flag is set.
		/// </summary>
		internal LineLinkStyle		    m_Style;
		internal LineLinkStyle          m_ReflexiveStyle;
		internal NLineProperties	    m_LineProps;
		internal NShadow				m_Shadow;
		internal string				    m_sText;
		internal NText					m_TextProps;
		internal LineTextPosition	    m_TextPosition;
		internal bool				    m_bSynchronizeTextOrientation;
		internal bool				    m_bAllowTextFlip;
		internal BridgeStyle	        m_BridgeStyle;
		internal SizeF					m_BridgeSize;
			
		/// <summary>
		/// Apply flags that gate each value. They are all false after the document constructor.
		/// </summary>
		internal bool				    m_bApplyStyle;
		internal bool				    m_bApplyReflexiveStyle;
		internal bool				    m_bApplyLineProps;
		internal bool				    m_bApplyShadow;
		internal bool				    m_bApplyText;
		internal bool				    m_bApplyTextProps;
		internal bool                   m_bApplyTextPosition;
		internal bool				    m_bApplySynchronizeTextOrientation;
		internal bool				    m_bApplyAllowTextFlip;
		internal bool					m_bApplyBridgeStyle;
		internal bool					m_bApplyBridgeSize;


		#region Constructors

		/// <summary>
		/// Not to be used directly -> Deserialization Only!!!
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultLineProperties() : base()
		{		
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NDefaultLineProperties"/> class that 
		/// is bound to the specified document. 
		/// </summary>
		/// <param name="doc">The document to which the class should belong.</param>
		public NDefaultLineProperties(NDocument doc) : base(doc)
		{						
			// Reset fills in the values and then ApplyNone clears the flags, so a new instance
			// applies nothing by default. Reset needs the document bound by base(doc).
			Reset();
			ApplyNone();
		}

		#endregion
		#region Object Model

		/// <summary>
		/// The ZenlaRen predefined link style of normal lines.
		/// </summary>        
		[Category("Properties")]
		[Description("The default style of ordinary links")]
		[DefaultValue(LineLinkStyle.Line)]        
		public LineLinkStyle Style
		{
			get {return m_Style;}
			set {m_Style = value;}
		}

		/// <summary>
		/// The ZenlaRen predefined reflexive link style applied on reflexive line links.
		/// </summary>        
		[Category("Properties")]
		[Description("The default style of reflexive links")]
		[DefaultValue(LineLinkStyle.Polyline)]        
		public LineLinkStyle ReflexiveStyle
		{
			get {return m_ReflexiveStyle;}
			set 
			{
				// Only styles that NLineLink accepts as reflexive may be stored. Any other value
				// throws a plain Exception, and the old value is kept.
				if(!NLineLink.IsReflexiveStyle(value))
				{
					throw new Exception("The specified style is not a valid rexflexive link style");
				}

				m_ReflexiveStyle = value;
			}		
		}

		/// <summary>
		/// Properties applied over the lines when they are painted on the screen.
		/// </summary>        
		[Category("Properties")]
		[Description("The default line properties")]
		public NLineProperties LineProps
		{
			get{return m_LineProps;}
			set{m_LineProps = value;}
		}
		
		/// <summary>
		/// Properties applied over the shadow cast by the link.
		/// </summary>
		[Category("Properties")]
		[Description("Determines the style of the link")]
		public NShadow Shadow
		{
			get {return m_Shadow;}
			set {m_Shadow = value;}
		}

		/// <summary>
		/// The default text displayed by the link.
		/// </summary>        
		[Category("Properties")]
		[Description("Controls the text displayed by the link")]
		[DefaultValue(null)]
		public string Text
		{
			get {return m_sText;}
			set {m_sText = value;}
		}

		/// <summary>
		/// The side at which the link text is displayed.
		/// </summary>
		[Category("Properties")]
		[Description("The position of the text relative to the link")]
		[DefaultValue(LineTextPosition.MiddleSegment)]
		public LineTextPosition TextPosition
		{
			get {return m_TextPosition;}
			set {m_TextPosition = value;}
		}

		/// <summary>
		/// Properties applied on the link text.
		/// </summary>
		[Category("Properties")]
		[Description("Text properties applied on the link text")]
		public NText TextProperties
		{
			get {return m_TextProps;}
			set {m_TextProps = value;}
		}

		/// <summary>
		/// Specifies whether the orientation of the text should follow the
		/// orientation of the line segment it is currently attached to.      
		/// </summary>		
		[Category("Properties")]
		[Description("Specifies whether the orientation of the text should follow the orientation of the line segment it is currently attached to")]
		[DefaultValue(false)]
		public bool SynchronizeTextOrientation
		{
			get{return m_bSynchronizeTextOrientation;}
			set{m_bSynchronizeTextOrientation = value;}
		}

		
		/// <summary>
		/// Specifies whether the text orientation should flip when the
		/// current orientation would make the text point downwards.      
		/// </summary>		
		[Category("Properties")]
		[Description("Specify whether the text orientation should flip if the current text orientation generates text, which is oriented downwards")]
		[DefaultValue(false)]
		public bool AllowTextFlip
		{
			get{return m_bAllowTextFlip;}
			set{m_bAllowTextFlip = value;}
		}

		/// <summary>
		/// The size of the bridge's parabol measured in MeasurementUnit units.
		/// </summary>
		[Editor(typeof(NSizeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Properties")]
		[Description("Controls the size of the bridge")]        
		public SizeF BridgeSize
		{
			get					{return m_BridgeSize;}
			set					{m_BridgeSize = value;}
		}

		/// <summary>		
		/// Needed for the serialization.
		/// </summary>
		private bool ShouldSerializeBridgeSize()
		{	 
			// BridgeSize is written out only when one of its dimensions differs from 3.
			return ( m_BridgeSize.Width != 3 || m_BridgeSize.Height != 3);
		}

		/// <summary>
		/// The iconic symbols used to represent bridges.
		/// </summary>
		[Category("Properties")]
		[Description("Controls the style of the bridges")]        
		[DefaultValue(BridgeStyle.Arc)] 
		public BridgeStyle BridgeStyle
		{
			get					{return m_BridgeStyle;}
			set					{m_BridgeStyle = value;}
		}

		#endregion
		#region Apply flags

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
		/// Specifies whether the ReflexiveStyle property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the ReflexiveStyle property should be applied")]
		[DefaultValue(true)]
		public bool ApplyReflexiveStyle
		{
			get {return m_bApplyReflexiveStyle;}
			set {m_bApplyReflexiveStyle = value;}
		}
		/// <summary>
		/// Specifies whether the LineProps property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the LineProps property should be applied")]
		[DefaultValue(true)]
		public bool ApplyLineProps
		{
			get {return m_bApplyLineProps;}
			set {m_bApplyLineProps = value;}
		}

		/// <summary>
		/// Specifies whether the Shadow property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the Shadow property should be applied")]
		[DefaultValue(true)]
		public bool ApplyShadow
		{
			get {return m_bApplyShadow;}
			set {m_bApplyShadow = value;}
		}

		/// <summary>
		/// Specifies whether the Text property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the Text property should be applied")]
		[DefaultValue(true)]
		public bool ApplyText
		{
			get {return m_bApplyText;}
			set {m_bApplyText = value;}
		}

		/// <summary>
		/// Specifies whether the TextPosition property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the TextPosition property should be applied")]
		[DefaultValue(true)]
		public bool ApplyTextPosition
		{
			get {return m_bApplyTextPosition;}
			set {m_bApplyTextPosition = value;}
		}


		/// <summary>
		/// Specifies whether the TextProperties property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the TextProperties property should be applied")]
		[DefaultValue(true)]
		public bool ApplyTextProperties
		{
			get {return m_bApplyTextProps;}
			set {m_bApplyTextProps = value;}
		}

		/// <summary>
		/// Specifies whether the SynchronizeTextOrientation property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the SynchronizeTextOrientation property should be applied")]
		[DefaultValue(true)]
		public bool ApplySynchronizeTextOrientation
		{
			get {return m_bApplySynchronizeTextOrientation;}
			set {m_bApplySynchronizeTextOrientation = value;}
		}


		/// <summary>
		/// Specifies whether the AllowTextFlip property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the AllowTextFlip property should be applied")]
		[DefaultValue(true)]
		public bool ApplyAllowTextFlip
		{
			get {return m_bApplyAllowTextFlip;}
			set {m_bApplyAllowTextFlip = value;}
		}

		/// <summary>
		/// Specifies whether the BridgeStyle property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the BridgeStyle property should be applied")]
		[DefaultValue(true)]
		public bool ApplyBridgeStyle
		{
			get {return m_bApplyBridgeStyle;}
			set {m_bApplyBridgeStyle = value;}
		}

		/// <summary>
		/// Specifies whether the BridgeSize property should be applied.
		/// </summary>		
		[Category("Apply flags")]
		[Description("Specifies whether the BridgeSize property should be applied")]
		[DefaultValue(true)]
		public bool ApplyBridgeSize
		{
			get {return m_bApplyBridgeSize;}
			set {m_bApplyBridgeSize = value;}
		}
		#endregion

		/// <summary>
		/// Creates a deep copy of the current NDefaultLineProperties instance.
		/// </summary>
		/// <returns>Clone.</returns>
		public new object Clone()
		{			
			return (NDefaultLineProperties) new NReflectorReplicator().Replicate(this);			
		}


		/// <summary>
		/// Resets all members to their default values.
		/// </summary>
		public override void Reset()
		{
			// Base values are reset before the line-specific values.
			base.Reset();

			// Properties
			m_Style							= LineLinkStyle.Polyline;
			m_ReflexiveStyle				= LineLinkStyle.Polyline;
			m_LineProps						= new NLineProperties(1, Color.Black);
			m_Shadow						= new NShadow();
			m_sText							= "";
			m_TextPosition					= LineTextPosition.MiddleSegment;
			m_TextProps						= new NText();
			m_bSynchronizeTextOrientation	= false;
			m_bAllowTextFlip				= false;
			
			// Interactive
			m_InteractiveAppearance.HoverAppearanceChange = ObjectAppearanceChange.Border;
			m_InteractiveAppearance.SelectedAppearanceChange = ObjectAppearanceChange.Border;

			// Bridge
			m_BridgeStyle				= BridgeStyle.Arc;
			
			NMeasureUnitConverter myConv = m_Document.m_Manager.m_UnitConverter;
			// The default bridge is 3 inches wide and 1.5 inches high, converted into the document
			// unit.
			m_BridgeSize = new SizeF(myConv.ConvertX(MeasurementUnit.Inch, m_Document.m_MeasurementUnit, 3), 
									 myConv.ConvertY(MeasurementUnit.Inch, m_Document.m_MeasurementUnit, 1.5F));
		}

		/// <summary>
		/// Applies the default properties to the NLineLink class.
		/// </summary>
		/// <param name="visualObject">An instance of the NLineLink class. If any other class instance
		/// is passed an exception is thrown.</param>
		/// <exception cref="ArgumentException">The visualObject is invalid.</exception>		
		public override void Apply(NVisualObject visualObject)
		{			
			// The type and the document are both checked before the history batch opens, so a
			// rejected argument leaves no batch behind.
			if(!(visualObject is NLineLink))
			{
				throw new ArgumentException("The specified visual object must be a NLineLink instance");
			}

			if(visualObject.m_Document.m_UID != m_Document.m_UID)
			{
				throw new ArgumentException("The specified line link must reside in the document passed in the class constructor");
			}

			// All changes below are grouped into one history batch that is named for line
			// properties.
			m_Document.m_History.StartSingleTargetBatch((INHistoryTarget) visualObject,  NDocumentHistory.s_sLineProperties);

			// Base class
			base.Apply(visualObject);

			// Convert specified object			
			NLineLink pLink = visualObject as NLineLink; 
						
			// Style			
		    if(m_bApplyStyle || m_bApplyReflexiveStyle)
			{							
				// Reflexive links take m_ReflexiveStyle, gated by m_bApplyReflexiveStyle, and all
				// other links take m_Style, gated by m_bApplyStyle.
				if(pLink.IsReflexive())
				{
					if(m_bApplyReflexiveStyle) pLink.Style = m_ReflexiveStyle;
				}
				else if(m_bApplyStyle)
				{
					pLink.Style = m_Style;
				}
			}

			
			// Line properties
			if(m_bApplyLineProps)
			{								
				// The values are copied into the link's existing line object rather than replacing
				// it, so the link never shares the default instance.
				pLink.m_LineProps.InitFromLineProperties(m_LineProps);															
			}

			// Shadow
			if(m_bApplyShadow)
			{
				// The shadow is copied into the link's own shadow object in the same way.
				pLink.m_Shadow.InitFromShadow(m_Shadow);
			}
		
			// Text
			if(m_bApplyText)
			{				
				// The link receives the result of cloning the stored string, or an empty text when
				// m_sText is null, since the link reads its text's Length when painting.
				pLink.Text = m_sText == null ? "" : (string) m_sText.Clone();
			}

			// TextPostion
			if(m_bApplyTextPosition)
			{
				pLink.TextPosition = m_TextPosition;
			}

			// Text properties
			if(m_bApplyTextProps)
			{												
				// The text properties are copied into the link's existing NText object rather than
				// assigned.
				pLink.TextProperties.InitFromText(m_TextProps);
			}

			// Synchronize flip orientation
			if(m_bApplySynchronizeTextOrientation)
			{
				pLink.SynchronizeTextOrientation = m_bSynchronizeTextOrientation;
			}
			   
			// Text orientation flip
			if(m_bApplyAllowTextFlip)
			{
				pLink.AllowTextFlip = m_bAllowTextFlip;
			}

			// Bridges
			if(m_bApplyBridgeStyle)
			{
				pLink.BridgeStyle = m_BridgeStyle;
			}
			
			if(m_bApplyBridgeSize)
			{
				// SizeF is a value type, so the link gets its own copy of the bridge size.
				pLink.BridgeSize = m_BridgeSize;
			}
	
			// The batch is closed before the cascade update begins.
			m_Document.m_History.EndBatch();
			pLink.StartCascadeUpdate();
		}

		/// <summary>
		/// Sets all apply flags to true.
		/// </summary>
		public override void ApplyAll()
		{
			// The base flags are included, so every inherited value is applied as well.
			base.ApplyAll();

			m_bApplyStyle						= true;
			m_bApplyReflexiveStyle				= true;
			m_bApplyLineProps					= true;
			m_bApplyShadow						= true;
			m_bApplyText						= true;
			m_bApplyTextPosition				= true;
			m_bApplyTextProps					= true;
			m_bApplySynchronizeTextOrientation	= true;
			m_bApplyAllowTextFlip				= true;
			m_bApplyBridgeStyle					= true;
			m_bApplyBridgeSize					= true;
		}

		/// <summary>
		/// Sets all apply flags to false.
		/// </summary>
		public override void ApplyNone()
		{
			// The base flags are cleared too.
			base.ApplyNone();

			m_bApplyStyle						= false;
			m_bApplyReflexiveStyle				= false;
			m_bApplyLineProps					= false;
			m_bApplyShadow						= false;
			m_bApplyText						= false;
			m_bApplyTextPosition				= false;
			m_bApplyTextProps					= false;
			m_bApplySynchronizeTextOrientation	= false;
			m_bApplyAllowTextFlip				= false;
			m_bApplyBridgeStyle					= false;
			m_bApplyBridgeSize					= false;
		}

		/// <summary>
		/// Scales the sizes according to the conversion rates.
		/// </summary>
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// The bridge size is rescaled from the stored unit to the document unit. Both
			// dimensions use the X scale here.
			if(m_Document != null)
			{				 
				m_BridgeSize.Width		*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_BridgeSize.Height		*= conv.GetScaleX(this.m_MeasurementUnit, m_Document.m_MeasurementUnit);
			}
			else
			{
				// When no document is bound, the converter's own X scale is used.
				m_BridgeSize.Width		*= conv.GetScaleX();
				m_BridgeSize.Height		*= conv.GetScaleX();
			}
		
			base.OnMeasurementUnitChanged (conv);
		}
	}
	
	/// <summary>
	/// Defines NDefaultLineProperties editor.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NDefaultLinePropertiesEditor : UITypeEditor
	{     
		/// <summary>
		/// Initializes a new instance of the editor.
		/// </summary> 
		public NDefaultLinePropertiesEditor():base()
		{
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{
			// The values are edited in a modal form. Cancel keeps the original object.
			NObjectForm form = new NObjectForm(true);	
		
			form.Text = "Default Line Properties Editor";;			
			form.m_ObjectIn = inObj;
	
			if(form.ShowDialog() == DialogResult.Cancel)
			{								
				return inObj;
			}

			return form.m_ObjectOut;		
		}
	}
}
