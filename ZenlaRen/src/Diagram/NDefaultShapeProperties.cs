namespace ZenlaRen.Diagram
{
	using System;
	using System.ComponentModel;
	using ZenlaRen.GraphicsCore;
	using ZenlaRen.History;
	using ZenlaRen.Standard;
	using ZenlaRen.Utility;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Drawing.Design;

	/// <summary>
	/// Gives you access to the default visual properties of shape nodes and the
	/// flags for applying specific properties.
	/// </summary>
	[Serializable]
	[Editor(typeof(NDefaultShapePropertiesEditor), typeof(UITypeEditor))]
	public class NDefaultShapeProperties : NDefaultNodeProperties
	{
		#region Member variables

		/// <summary>
		/// Specifies the shape style.
		/// </summary>
		/// Default value:
		/// ShapeStyle: Rectangle
		/// <seealso cref="ShapeStyle"/>
		internal ShapeStyle m_ShapeStyle;

		/// <summary>
		/// Controls the rotation of the shape.
		/// </summary>
		/// <seealso cref="ShapeRotation"/>
		/// Default value:
		/// ShapeRotation: Deg0
		internal ShapeRotation m_Rotation;
		
		/// <seealso cref="NFillEffect"/>
		/// Default value:
		/// Solid: White
		internal NFillEffect m_FillEffect;
		
		/// <seealso cref="NLineProperties"/>
		/// Default value:
		/// LineWidth - 1
		/// Color - Black
		internal NLineProperties m_Border; 

		/// <seealso cref="NShadow"/>
		internal NShadow m_Shadow;
		
		/// <seealso cref="NShapeNode.Text"/>
		/// Default value: 
		/// Empty string
		internal string m_sText;
		
		/// <seealso cref="NText"/>
		internal NText m_TextProps;

		/// <SUMMARY>
		/// The margin of the shape that does not allow text to be entered in percents.
		/// </SUMMARY>
		internal float m_fLeftTextMarginPercent;
		/// <summary>
		/// Left and right are percentages of the shape width, and top and bottom are percentages of
		/// the shape height. The setters keep each opposite pair at 100 or less in total.
		/// </summary>
		internal float m_fRightTextMarginPercent;
		internal float m_fTopTextMarginPercent;
		internal float m_fBottomTextMarginPercent;

		// Flags for applying properties

		internal bool m_bApplyShapeStyle;
		/// <summary>
		/// Each flag gates one setting in Apply. The document constructor clears all of them, so
		/// nothing is applied until they are set.
		/// </summary>
		internal bool m_bApplyRotation;
		internal bool m_bApplyFillEffect;
		internal bool m_bApplyBorder;
		internal bool m_bApplyShadow;
		internal bool m_bApplyText;
		internal bool m_bApplyTextProps;
		internal bool m_bApplyLeftTextMarginPercent;
		internal bool m_bApplyRightTextMarginPercent;
		internal bool m_bApplyTopTextMarginPercent;
		internal bool m_bApplyBottomTextMarginPercent;
		#endregion

		#region Public methods
		/// <SUMMARY>
		/// Creates a NDefaultShapeProperties instance
		/// </SUMMARY>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultShapeProperties()
		{
			// Both objects are created even here, because the FillEffect setter copies into
			// m_FillEffect and would fail if it were null. m_Shadow and m_TextProps are created
			// only by Reset.
			m_FillEffect = new NFillEffect();
			m_Border = new NLineProperties();
		}

		/// <SUMMARY>
		/// Creates a NDefaultShapeProperties instance
		/// </SUMMARY>
		/// <PARAM name="doc">The NDocument instance which is the owner of this NDefaultShapeProperties object.</PARAM>
		public NDefaultShapeProperties(NDocument doc) : base(doc)
		{
			m_FillEffect = new NFillEffect();
			m_Border = new NLineProperties();
			// Reset fills every default, including m_Shadow and m_TextProps, which the constructor
			// does not create. ApplyNone then clears all flags, so a new instance applies nothing
			// until it is chosen.
			Reset();
			ApplyNone();
		}

		/// <summary>
		/// Specifies the default ShapeStyle.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the default shape style")]
		[DefaultValue(ShapeStyle.Rectangle)]
		public ShapeStyle Style
		{
			get{return m_ShapeStyle;}
			set{m_ShapeStyle = value;}
		}

		/// <summary>
		/// Specifies the default ShapeRotation.
		/// </summary>
		[Category("Properties")]
		[Description("Controls the rotation of the shape")]
		[DefaultValue(ShapeRotation.Deg0)]
		public ShapeRotation Rotation
		{
			get{return m_Rotation;}
			set{m_Rotation = value;}
		}

		/// <summary>
		/// Specifies the default fill effect.
		/// </summary>
		[Category("Properties")]
		[Description("Default fill effect applied to shape nodes")]
		public NFillEffect FillEffect
		{
			get{return m_FillEffect;}
			// The value is copied into the existing fill object rather than stored by reference.
			// Later edits to the passed object do not change these defaults.
			set{m_FillEffect.InitFromFillEffect(value);}
		}

		/// <summary>
		/// Specifies the border properties.
		/// </summary>
		[Category("Properties")]
		[Description("The default shape border properties")]
		public NLineProperties Border
		{
			get{return m_Border;}
			set{m_Border = value;}
		}

		/// <summary>
		/// Specifies the shadow properties.
		/// </summary>
		[Category("Properties")]
		[Description("Controls the shape shadow")]
		public NShadow Shadow
		{
			get{return m_Shadow;}
			set{m_Shadow = value;}
		}

		/// <summary>
		/// Specifies the default shape text.
		/// </summary>
		[Category("Properties")]
		[Description("Default text applied to shape nodes")]
		[DefaultValue("")]
		public string Text
		{
			get{return m_sText;}
			set{m_sText = value;}
		}

		/// <summary>
		/// Specifies the default shape text properties.
		/// </summary>
		[Category("Properties")]
		[Description("Controls the text properties applied on the shape node text")]
		public NText TextProperties
		{
			get{return m_TextProps;}
			set{m_TextProps = value;}
		}

		/// <summary>
		/// Specifies the default left text margin percent (percent of the shape's width)
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the left margin of the text in percents of the shape width.")]
		[DefaultValue(0f)]
		public float LeftTextMarginPercent
		{
			get{return m_fLeftTextMarginPercent;}
			set
			{
				// Setting the current value again returns early, skipping the range checks. A
				// negative value throws. A value larger than 100 minus the right margin also
				// throws. For example, with the right margin at 30, a left margin of 71 throws and
				// 70 is accepted.
				if (value == m_fLeftTextMarginPercent) return;
				if (value < 0) throw new Exception("Margin percent must be positive");
				if(value > 100 - m_fRightTextMarginPercent) throw new Exception("Left margin percent is too large");
				m_fLeftTextMarginPercent = value;
			}
		}

		/// <summary>
		/// Specifies the default right text margin percent (percent of the shape's width)
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the Right margin of the text in percents of the shape width")]
		[DefaultValue(0f)]
		public float RightTextMarginPercent
		{
			get{return m_fRightTextMarginPercent;}
			set
			{
				// This mirrors the left margin. With the left margin at 40, values above 60 throw.
				if (value == m_fRightTextMarginPercent) return;
				if (value < 0) throw new Exception("Margin percent must be positive");
				if(value > 100 - m_fLeftTextMarginPercent) throw new Exception("Right margin percent is too large");
				m_fRightTextMarginPercent = value;
			}
		}

		/// <summary>
		/// Specifies the default top text margin percent (percent of the shape's height)
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the Top margin of the text in percents of the shape height.")]
		[DefaultValue(0f)]
		public float TopTextMarginPercent
		{
			get{return m_fTopTextMarginPercent;}
			set
			{
				// The range check uses the bottom margin. With the bottom margin at 25, values
				// above 75 throw.
				if (value == m_fTopTextMarginPercent) return;
				if (value < 0) throw new Exception("Margin percent must be positive");
				if(value > 100 - m_fBottomTextMarginPercent) throw new Exception("Top margin percent is too large");
				m_fTopTextMarginPercent = value;
			}
		}

		/// <summary>
		/// Specifies the default bottom text margin percent (percent of the shape's height)
		/// </summary>
		[Category("Properties")]
		[Description("Specifies the Bottom margin of the text in percents of the shape height.")]
		[DefaultValue(0f)]
		public float BottomTextMarginPercent
		{
			get{return m_fBottomTextMarginPercent;}
			set
			{
				// The range check uses the top margin. With the top margin at 100, only 0 is
				// accepted.
				if (value == m_fBottomTextMarginPercent)return;
				if (value < 0) throw new Exception("Margin percent must be positive");
				if(value > 100 - m_fTopTextMarginPercent) throw new Exception("Bottom margin percent is too large");
				m_fBottomTextMarginPercent = value;
			}
		}

		/// <summary>
		/// Specifies whether the Style property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the Style property should be applied")]
		[DefaultValue(true)]
		public bool ApplyStyle
		{
			get{return m_bApplyShapeStyle;}
			set{m_bApplyShapeStyle = value;}
		}

		/// <summary>
		/// Specifies whether the Rotation property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the Rotation property should be applied")]
		[DefaultValue(true)]
		public bool ApplyRotation
		{
			get{return m_bApplyRotation;}
			set{m_bApplyRotation = value;}
		}

		/// <summary>
		/// Specifies whether the FillEffect property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the FillEffect property should be applied")]
		[DefaultValue(true)]
		public bool ApplyFillEffect
		{
			get{return m_bApplyFillEffect;}
			set{m_bApplyFillEffect = value;}
		}

		/// <summary>
		/// Specifies whether the Border property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the Border property should be applied")]
		[DefaultValue(true)]
		public bool ApplyBorder
		{
			get{return m_bApplyBorder;}
			set{m_bApplyBorder = value;}
		}

		/// <summary>
		/// Specifies whether the Shadow property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the Shadow property should be applied")]
		[DefaultValue(true)]
		public bool ApplyShadow
		{
			get{return m_bApplyShadow;}
			set{m_bApplyShadow = value;}
		}

		/// <summary>
		/// Specifies whether the Text property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the Text property should be applied")]
		[DefaultValue(true)]
		public bool ApplyText
		{
			get{return m_bApplyText;}
			set{m_bApplyText = value;}
		}

		/// <summary>
		/// Specifies whether the TextProps property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the TextProps property should be applied")]
		[DefaultValue(true)]
		public bool ApplyTextProps
		{
			get{return m_bApplyTextProps;}
			set{m_bApplyTextProps = value;}
		}

		/// <summary>
		/// Specifies whether the LeftTextMarginPercent property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the LeftTextMarginPercent property should be applied")]
		[DefaultValue(true)]
		public bool ApplyLeftTextMarginPercent
		{
			get{return m_bApplyLeftTextMarginPercent;}
			set{m_bApplyLeftTextMarginPercent = value;}
		}

		/// <summary>
		/// Specifies whether the RightTextMarginPercent property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the RightTextMarginPercent property should be applied")]
		[DefaultValue(true)]
		public bool ApplyRightTextMarginPercent
		{
			get{return m_bApplyRightTextMarginPercent;}
			set{m_bApplyRightTextMarginPercent = value;}
		}

		/// <summary>
		/// Specifies whether the TopTextMarginPercent property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the TopTextMarginPercent property should be applied")]
		[DefaultValue(true)]
		public bool ApplyTopTextMarginPercent
		{
			get{return m_bApplyTopTextMarginPercent;}
			set{m_bApplyTopTextMarginPercent = value;}
		}

		/// <summary>
		/// Specifies whether the BottomTextMarginPercent property should be applied.
		/// </summary>
		[Category("Apply flags")]
		[Description("Specifies whether the BottomTextMarginPercent property should be applied")]
		[DefaultValue(true)]
		public bool ApplyBottomTextMarginPercent
		{
			get{return m_bApplyBottomTextMarginPercent;}
			set{m_bApplyBottomTextMarginPercent = value;}
		}
		
		/// <SUMMARY>
		/// Creates a new object with the same properties.
		/// </SUMMARY>
		/// <RETURNS>
		/// The NDefaultShapeProperties object created
		/// </RETURNS>
		public object Clone()
		{
                	// The replicator makes a reflection copy of the whole graph, so fill, border,
                	// shadow and text objects are copied rather than shared.
                	object obj = new NReflectorReplicator().Replicate(this);
                	return (NDefaultShapeProperties)obj;
		}

		/// <SUMMARY>
		/// Resets all properties to their initial value.
		/// </SUMMARY>
		public override void Reset()
		{
			base.Reset ();
			m_ShapeStyle = ShapeStyle.Rectangle;
			m_Rotation = ShapeRotation.Deg0;
			// Reset replaces the fill and border objects rather than editing them, so any outside
			// references to the old objects stop tracking these defaults.
			m_FillEffect = new NFillEffect(Color.White);
			m_Border = new NLineProperties(1, Color.Black);
			m_Shadow = new NShadow();
			m_sText = "";
			m_TextProps = new NText();
			m_fLeftTextMarginPercent = 0;
			m_fRightTextMarginPercent = 0;
			m_fTopTextMarginPercent = 0;
			// All four margins are assigned directly, bypassing the setters, so the checks between
			// paired margins cannot reject an intermediate state.
			m_fBottomTextMarginPercent = 0;
		}

		/// <SUMMARY>
		/// Applies this property over the visual object passed as a parameter.
		/// </SUMMARY>
		public override void Apply(NVisualObject visualObject)
		{
			// Unlike the link and node overrides, a wrong type throws here. So does a shape from
			// another document, because the undo batch is recorded in this object's document
			// history.
			if (!(visualObject is NShapeNode))
			{
				throw new ArgumentException("The specified visual object must be a NShapeNode instance");
			}
			else if (visualObject.m_Document.m_UID != m_Document.m_UID)
			{
				throw new ArgumentException("The specified shape must reside in the document passed in the class constructor");
			}

			// Everything up to EndBatch becomes one undo step. If a margin setter on the shape
			// throws, EndBatch is not reached.
			m_Document.m_History.StartSingleTargetBatch(visualObject, NDocumentHistory.s_sShapeProperties); // store undo information
			base.Apply (visualObject);

			NShapeNode shape = visualObject as NShapeNode;

			if (m_bApplyShapeStyle == true)
			{
				shape.Style = m_ShapeStyle;
			}

			if (m_bApplyRotation == true)
			{
				shape.Rotation = m_Rotation;
			}

			if (m_bApplyFillEffect == true)
			{
				// The fill object is assigned by reference, not copied. Whether the shape copies
				// it depends on its FillEffect setter.
				shape.FillEffect = m_FillEffect;
			}

			if (m_bApplyBorder == true)
			{
				// The border and shadow are copied into the shape's existing objects, so the shape
				// does not share them with these defaults.
				shape.m_Border.InitFromLineProperties(m_Border);
			}

			if (m_bApplyShadow == true)
			{
				shape.Shadow.InitFromShadow(m_Shadow);
			}

			if (m_bApplyText == true)
			{
				// Text and text properties are cloned, so later edits to these defaults do not
				// reach shapes that were already applied.
				shape.Text = (string)m_sText.Clone();
			}

			if (m_bApplyTextProps == true)
			{
				shape.TextProperties = (NText)((NTextBase)m_TextProps).Clone();
			}

			if (m_bApplyLeftTextMarginPercent == true)
			{
				// The margins are written one by one. The shape's setters may check each value
				// against the opposite margin the shape holds at that moment, so the order can
				// matter.
				shape.LeftTextMarginPercent = m_fLeftTextMarginPercent;
			}

			if (m_bApplyRightTextMarginPercent == true)
			{
				shape.RightTextMarginPercent = m_fRightTextMarginPercent;
			}

			if (m_bApplyTopTextMarginPercent == true)
			{
				shape.TopTextMarginPercent = m_fTopTextMarginPercent;
			}

			if (m_bApplyBottomTextMarginPercent == true)
			{
				shape.BottomTextMarginPercent = m_fBottomTextMarginPercent;
			}

			m_Document.m_History.EndBatch(); // store undo information

			// The cascade update is started after the undo batch is closed, so it is not recorded
			// in that step.
			shape.StartCascadeUpdate();
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to true.
		/// </SUMMARY>
		public override void ApplyAll()
		{
			base.ApplyAll ();

			m_bApplyShapeStyle = true;
			m_bApplyRotation = true;
			m_bApplyFillEffect = true;
			m_bApplyBorder = true;
			m_bApplyShadow = true;
			m_bApplyText = true;
			m_bApplyTextProps = true;
			m_bApplyLeftTextMarginPercent = true;
			m_bApplyRightTextMarginPercent = true;
			m_bApplyTopTextMarginPercent = true;
			m_bApplyBottomTextMarginPercent = true;
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to false.
		/// </SUMMARY>
		public override void ApplyNone()
		{
			base.ApplyNone ();

			m_bApplyShapeStyle = false;
			m_bApplyRotation = false;
			m_bApplyFillEffect = false;
			m_bApplyBorder = false;
			m_bApplyShadow = false;
			m_bApplyText = false;
			m_bApplyTextProps = false;
			m_bApplyLeftTextMarginPercent = false;
			m_bApplyRightTextMarginPercent = false;
			m_bApplyTopTextMarginPercent = false;
			m_bApplyBottomTextMarginPercent = false;
		}

		#endregion
	}

	/// <summary>
	/// This modal editor shows the defaults in a dialog.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NDefaultShapePropertiesEditor : UITypeEditor
	{
		public NDefaultShapePropertiesEditor()
                {
                }

                public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
                {
                        return UITypeEditorEditStyle.Modal;
                }

                public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, 
			object inObj)
                {
                        NObjectForm form = new NObjectForm(true);
                        form.Text = "Default Shape Properties Editor";
                        form.m_ObjectIn = inObj;
                        // Cancel returns the incoming object unchanged. Otherwise the dialog's
                        // output object replaces the edited value.
                        if (form.ShowDialog() == DialogResult.Cancel)
                                return inObj;
                        return form.m_ObjectOut;
                }
                  
	}

}
