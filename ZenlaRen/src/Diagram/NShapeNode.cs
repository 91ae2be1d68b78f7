using System;
using System.CodeDom;
using System.CodeDom.Compiler;
 using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenlaRen.Diagram;
using ZenlaRen.Geometry;
using ZenlaRen.History;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Standard;

namespace ZenlaRen.Diagram 
{
  //! The base class of all objects which represent a shape of a certain style.
  [Serializable, ClassInterface( ClassInterfaceType.AutoDual )]
	[TypeConverter(typeof(NShapeNodeConverter))]
  public class NShapeNode : NNode, INUserControlSupport 
	{//class beg 
    //###############################Private collaborators
    internal  ShapeStyle m_Style;
    internal  ShapeRotation m_Rotation;
    internal NFillEffect m_FillEffect;
    internal NLineProperties m_Border;
    internal NShadow m_Shadow;
    internal NText m_TextProps;


    internal string m_sText;
    // Text margins in percents
    internal float m_fLeftTextMarginPercent;
    internal float m_fRightTextMarginPercent;
    internal float m_fTopTextMarginPercent;
    internal float m_fBottomTextMarginPercent;

    [NonSerialized] NMVRectangle m_TextRectangle;

    [NonSerialized] internal NRotatableShape m_ShapeImpl;
    [NonSerialized] internal NPathArray m_arrPaths;

    const float s_fFlatness = 5.0f;

    //###############################Public Members
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NShapeNode() 
		{//ctor beg
      m_sText = "";
      m_TextRectangle = new NMVRectangle();
      m_fLeftTextMarginPercent = 0;
      m_fRightTextMarginPercent = 0;
      m_fTopTextMarginPercent = 0;
      m_fBottomTextMarginPercent = 0;
			m_arrPaths = new NPathArray();

			m_Rotation = ShapeRotation.Deg0;

      string[] sPath = new string[] { "m_TextProps" };
			m_TextProps = new NText();
			m_TextProps.InitHistoryStub(sPath);

			m_FillEffect = new NFillEffect( Color.White );
			sPath[0] = "m_FillEffect";
			m_FillEffect.InitHistoryStub( sPath );

			m_Border = new NLineProperties( 1, Color.Black );
			sPath[0] = "m_Border";
			m_Border.InitHistoryStub( sPath );

			m_Shadow = new NShadow();
			sPath[0] = "m_Shadow";
			m_Shadow.InitHistoryStub( sPath );

			m_Style = ShapeStyle.Rectangle;
    
		}//ctor end    
		
		[EditorBrowsable(EditorBrowsableState.Never)]
    public override void OnStateChange() 
		{//OnStateChange beg
			// Clearing the fast key comes before rebinding the fill effect to this node, so a
			// stale cached key is not reused after a state change.
			m_FillEffect.m_nFastKey = 0;
			m_FillEffect.UpdateBackpointers(this);
			base.OnStateChange();
		}//OnStateChange end
  
		[EditorBrowsable(EditorBrowsableState.Never)]
    public override void OnNestedStateChange(string[] nestedObjectPath)
		{//OnNestedStateChange beg
      // Only a nested change to the fill effect needs the key reset and rebinding. Every other
      // nested change still rebuilds the dirty rect, since border, text or shadow may have changed
      // its size.
      if (nestedObjectPath[0] == "m_FillEffect")
			{//if nested object is effect beg
        m_FillEffect.m_nFastKey = 0;
				m_FillEffect.UpdateBackpointers(this);
			}//if nested object is effect end
			RecreateDirtyRect();
			base.OnNestedStateChange(nestedObjectPath);
		}//OnNestedStateChange end
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void CreateNonSerializedObjects() 
		{//CreateNonSerializedObjects beg
			base.CreateNonSerializedObjects();
			// The path array is not serialized, so after loading it starts empty until
			// RegeneratePaths fills it again. HitTest and GetIntersectPoint index element 0 and
			// need those paths to exist.
			m_arrPaths = new NPathArray();
      if (m_TextRectangle == null)
        m_TextRectangle = new NMVRectangle();
		}//CreateNonSerializedObjects end
    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void UpdateBackpointers(INRebindableParent parent) 
		{//UpdateBackpointers beg
			base.UpdateBackpointers( parent );

      if (m_TextRectangle == null)
        m_TextRectangle = new NMVRectangle();
      // The text rectangle takes its model-to-view mapping from the owning document, so this must
      // run after base.UpdateBackpointers has set m_Document.
      m_TextRectangle.m_Mapper = m_Document.m_Mapper;
      m_TextRectangle.UpdateViewFromModel();
		}//UpdateBackpointers end

    public virtual NUserControlBase GetUserControl()
    { return new NShapeNodeUserControl(); }


    [EditorBrowsable(EditorBrowsableState.Never),Browsable(false)]
    public override string BoxText
    { get		{  return m_sText;	}
      set		{  Text = value;   }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]    
    public override void ApplyTextBoxProps(TextBox textBox)
    {//ApplyTextBoxProps beg
      RectangleF r = GetTextBounds(m_sText);
      textBox.Bounds = Rectangle.Round(r);

      // The font size is scaled by the document's largest view scale factor, so the edit box text
      // matches the size shown on screen.
      float fNewSize = m_TextProps.Font.Size * m_Document.m_Mapper.GetMaxScaleFactor(
        m_Document.m_Manager.m_UnitConverter, m_Document.m_MeasurementUnit);
      textBox.Font = new Font(m_TextProps.Font.Name, fNewSize, m_TextProps.Font.Style);

      switch (m_TextProps.HorzAlign)
      {//switch horizontal text alignment beg
        case HorzAlign.Center: textBox.TextAlign = HorizontalAlignment.Center; break;
        case HorzAlign.Left: textBox.TextAlign = HorizontalAlignment.Left; break;
        case HorzAlign.Right: textBox.TextAlign = HorizontalAlignment.Right; break;
        // Vertical alignment not implemented due to .NET limitations
      }//switch horizontal text alignment end

    }//ApplyTextBoxProps end

    [EditorBrowsable(EditorBrowsableState.Never)]
    public override RectangleF GetTextBounds(string text)
    {//GetTextBounds beg
      RectangleF r = m_TextRectangle.View;
      r.Offset(m_TextProps.Offset);

			return r;
    }//GetTextBounds end

    private void RecreateTextProperties()
    {//RecreateTextProperties beg
      RectangleF r = m_Bounds.View;
      // Worked example: bounds 200x100 at (0,0) with left 10, right 20, top 5, bottom 15 gives a
      // text rect at (20,5) sized 140x80. Each margin setter keeps its pair summing to at most
      // 100, so width and height never go negative.
      r = new RectangleF(r.Left + r.Width * m_fLeftTextMarginPercent / 100.0F,
        r.Top + r.Height * m_fTopTextMarginPercent / 100.0F,
        r.Width * (100.0F - (m_fLeftTextMarginPercent + m_fRightTextMarginPercent)) / 100.0F,
        r.Height * (100.0F - (m_fTopTextMarginPercent + m_fBottomTextMarginPercent)) / 100.0F);
      m_TextRectangle.View = r;
    }//RecreateTextProperties end


    //! Recalculates the rectangles produced.
    private void RecreateDirtyRect ()
    {//RecreateDirtyRect beg

      // Outer bounds is the originals bounds rect
      m_DirtyRect = m_Bounds.m_View.RectF;

      // Then we should add the linewith 
      float fInfl = m_Border.Width/2.0F;
      // Half the border width is added on each side, because a stroked outline extends that far
      // beyond the geometric bounds. A 4-unit border adds 2 on every side.
      m_DirtyRect.Inflate( fInfl, fInfl);

      // Additional area for image effects
      if( m_FillEffect.HasImageFilters() )
      {//if extra space required beg
        SizeF extraSpaceSize = m_FillEffect.m_ImageFiltersCollection.GetMaxRequiredExtraBitmapSize();
        // Image filters need half their extra bitmap size on each side plus a 2-unit pad.
        int nExtra = 2;
        m_DirtyRect.Inflate( extraSpaceSize.Width/2 + nExtra, extraSpaceSize.Height/2 + nExtra );
      }//if extra space required end

      // Next we shuld add the text rect if it is present

      if ( m_sText.Length > 0 )
      {//if need calculate invalid text rect beg
        RectangleF rText = m_TextRectangle.m_View.RectF;

        // The text rect is widened by at least one scaled font size in any direction where it is
        // smaller than that. This keeps glyphs that overflow a narrow or short text area inside
        // the repainted region.
        float fLargestLogSize = m_TextProps.Font.SizeInPoints;
        float fScaleFactor = m_Document.m_Mapper.GetMaxScaleFactor( 
          m_Document.m_Manager.m_UnitConverter, m_Document.m_MeasurementUnit);
        fLargestLogSize *= fScaleFactor;

        if( rText.Width < fLargestLogSize )
        {
          rText.Inflate(fLargestLogSize, 0);
        }
        if( rText.Height < fLargestLogSize )
        {
          rText.Inflate(0, fLargestLogSize);
        }

        rText.Offset( m_TextProps.Offset );
			
        rText = m_TextProps.GetInvalidRect( rText, m_Document.m_Device );

        m_DirtyRect = RectangleF.Union( m_DirtyRect, rText );
      }//if need calculate invalid text rect end

      // Finally, calculate shadow affection
      if( m_Shadow.Type != ShadowType.None  )
        m_DirtyRect = RectangleF.Union( m_DirtyRect, 
          m_Shadow.GetInvalidRect( m_Bounds.m_View.RectF, m_Document.m_Device ) );

    }//RecreateDirtyRect end


		internal override void Paint( RenderPass pass, bool bSmartPaint)
    {//Paint beg
      if( !m_bVisible )
        return;

      // If we're doing a smart paint and not dirty, then don't do anything
			if( bSmartPaint && !m_bDirty )
				return;

			switch(pass)
      {
				case RenderPass.Appearance:
				{//Render Appereance pass

					// m_ShapeImpl is null until RegeneratePaths runs with a device, so the shape
					// body is skipped until then. Text can still be drawn.
					if( m_ShapeImpl != null )
					{
            ActivateInteractiveAppearance(m_FillEffect, m_Border);

						m_ShapeImpl.m_Rect = m_Bounds.m_View.RectF;
            // ShapeOrientation is assumed to follow ShapeRotation's order offset by one, so Deg0
            // maps to the enum value one above it. Reordering either enum breaks this cast.
            m_ShapeImpl.m_Orientation = (ShapeOrientation)((int)m_Rotation + 1);
						m_ShapeImpl.Render( m_arrPaths );
					}

					// Render Text
					int i = m_sText.IndexOf( '\0' );
					string str;
					if( i >= 0 ) str = m_sText.Substring( 0, i );
					else str = m_sText;

					if( m_TextRectangle.View.Width > 0 && m_TextRectangle.View.Height > 0 && str != "" )
					{
            m_TextProps.Render2D( m_Document.m_Device, m_TextRectangle.View, str );
					}
					break;
				}//Render Appereance pass

				case RenderPass.Shadow:
				{//Render shadow pass beg
          if( m_ShapeImpl != null && m_Shadow.Type != ShadowType.None )
					{
            m_Document.m_Device.ActivateShadow( m_Shadow );

						m_ShapeImpl.m_Rect = m_Bounds.m_View.RectF;
            m_ShapeImpl.m_Orientation = (ShapeOrientation)((int)m_Rotation + 1);
						m_ShapeImpl.RenderShadow( m_arrPaths );
					}
					break;
				}//Render shadow pass end
			}

		}//Paint end

    internal override void RegeneratePaths()
    {//RegeneratePaths beg
      // Without a device no shape can be created. The paths, text rect and dirty rect keep their
      // previous values.
      if (m_Document.m_Device == null)
        return;
			
      m_ShapeImpl = m_Document.m_Device.GetShapeFromStyle( m_Style );
    
			m_ShapeImpl.m_Rect = m_Bounds.m_View.RectF;
      // This uses the same rotation-to-orientation mapping as Paint. The paths built here must
      // match what Paint renders, or hit testing and drawing disagree.
      m_ShapeImpl.m_Orientation = (ShapeOrientation)((int)m_Rotation + 1);
			m_ShapeImpl.GetTransformedPaths( m_arrPaths );

			// Path points are rounded before the text and dirty rects are rebuilt, which both
			// depend on the current bounds. The dirty rect must come last because it reads the
			// text rectangle set just above.
			m_arrPaths.RoundPathPoints();
			RecreateTextProperties();
			RecreateDirtyRect();
    }//RegeneratePaths end
    
		internal override void Translate(NMVTranslateInfo info)
		{//Translate beg
      base.Translate( info );
			
      // Paths are moved in view space by the same matrix rather than rebuilt. m_bDirty makes sure
      // the next smart paint redraws this node.
      foreach (GraphicsPath oPath in m_arrPaths)
        oPath.Transform(info.m_matrixView);

			m_TextRectangle.Translate(info);

			m_bDirty = true;
		}//Translate end

		internal override PointF GetIntersectPoint(PointF pt )
    {//GetIntersectPoint beg
      // This needs paths already generated and m_ShapeImpl already set, which only happens after
      // RegeneratePaths.
      return m_ShapeImpl.GetIntersectPoint(pt, m_arrPaths[0], m_Bounds.m_View);
    }//GetIntersectPoint end    

    internal override void OnTransformationChanged()
    {//OnTransformationChanged beg
      base.OnTransformationChanged();
      m_TextRectangle.UpdateViewFromModel();
    }//OnTransformationChanged end

		internal override void OnMeasurementUnitChanged( NMeasureUnitConverter conv )
    {//OnMeasurementUnitChanged beg
      base.OnMeasurementUnitChanged( conv );
      m_TextRectangle.OnMeasurementUnitChanged( conv );
    }//OnMeasurementUnitChanged end
    
    public override bool HitTest( PointF pt )
    {//HitTest beg
      // Only the first path, the shape outline, is used for hit testing.
      return m_arrPaths[0].IsVisible( pt );
    }//HitTest end
    
    public override bool HitTest( RectangleF rect )
    {//HitTest beg
      if (m_arrPaths[0].PointCount == 0)
        return false;

      // Assuming that the shape is convex
      GraphicsPath gp = (GraphicsPath)m_arrPaths[0].Clone();
      gp.Flatten(null, s_fFlatness);

      NGPolygon poly = new NGPolygon((PointF[])gp.PathPoints.Clone());
      return poly.HitTest(new NGRectangle(rect));
    }//HitTest end
   
    public override bool ShowEditor()
    {//ShowEditor beg

      NObjectForm dlg = new NObjectForm(true);
      dlg.m_ObjectIn = this;
      // The batch is opened and the current state recorded before the dialog, so Cancel can roll
      // it all back. On OK the edited copy's fields are copied over this node, except the context
      // fields, which would otherwise replace the node's document bindings.
      m_Document.m_History.StartBatch( NDocumentHistory.s_sEditNode );
      m_Document.m_History.RecordStateChange(this);
      if (dlg.ShowDialog() == DialogResult.Cancel)
      {//rollback if cancel pressed beg
        m_Document.m_History.RollbackBatch();
        return false;
      }//rollback if cancel pressed end

      m_Document.m_History.EndBatch();

      NShapeNode sn = (NShapeNode)dlg.m_ObjectOut;

      // Need to copy all except context fields
      NReflectorReplicator rep = new NReflectorReplicator();
      rep.CopyContextFields = false;
      rep.CopyFields(sn, this);

      // Changes in NShapeNode also
      OnAfterFieldChange(FieldCategoryMask.Appearance);
      m_Document.m_Manager.SmartRefresh();
      return true;
    }//ShowEditor end
	
   
         
    [Category("Appearance")]
    [Description("Controls the style of the shape")]
    [DefaultValue(ShapeStyle.Rectangle)]
    public ShapeStyle Style
    {//Style beg
      get { return m_Style; }
      set { m_HistoryStub.UpdateField(m_Style, value, "m_Style", FieldCategoryMask.Appearance); }
    }//Style end
    
    [Category("Appearance")]
    [Description("Controls the rotation of the shape")]
    [DefaultValue(ShapeRotation.Deg0)]
    public ShapeRotation Rotation
    {//Rotation beg
      get { return m_Rotation; }
      set { m_HistoryStub.UpdateField(m_Rotation, value, "m_Rotation", FieldCategoryMask.Appearance); }
    }//Rotation end

    [Category("Appearance")]
    [Description("Controls the shape filling")]
		public NFillEffect FillEffect
		{//FillEffect beg
			get { return m_FillEffect; }
      set { m_HistoryStub.UpdateFillEffect(m_FillEffect, value, "m_FillEffect"); }
		}//FillEffect end

    [Category("Appearance")]
    [Description("Controls the shape border")]
    public NLineProperties Border
		{//Border beg
			get { return m_Border; }
      set { m_HistoryStub.UpdateLineProps(m_Border, value, "m_Border"); }
		}//Border end

    [Category("Appearance")]
    [Description("Controls the shape shadow")]
    public NShadow Shadow
    {//Shadow beg
      get { return m_Shadow; }
      set { m_HistoryStub.UpdateShadow(m_Shadow, value, "m_Shadow"); }
    }//Shadow end

    [Category("Text")]
    [Description("Controls the text displayed by the shape.")]
    [Browsable(false)]
    public string Text
		{//Text beg
			get { return m_sText; }
      set
      {//set beg
        // Setting the same text records no history entry.
        if (m_sText == value) return;
        m_HistoryStub.UpdateField(m_sText, value, "m_sText", FieldCategoryMask.Appearance); 
      }//set end
		}   //Text end
    
    [Category("Text")]
		[Description("Controls the text properties of the text displayed by this shape.")]
		public NText TextProperties
    {//TextProperties beg
      get { return m_TextProps; }
      set { m_HistoryStub.UpdateTextProps(m_TextProps, value, "m_TextProps"); }
    }//TextProperties end

    [Category("Text Margins")]
		public float LeftTextMarginPercent
    {//LeftTextMarginPercent beg
      get { return m_fLeftTextMarginPercent; }
			set
      {//set beg
        // Each margin is clamped to the range from 0 up to 100 minus the opposite margin. Setting
        // it to its current value records nothing.
        if (value == m_fLeftTextMarginPercent)
          return;
        if (value < 0)
          value = 0;
        if (value > 100 - m_fRightTextMarginPercent)
          value = 100 - m_fRightTextMarginPercent;
        m_HistoryStub.UpdateField(m_fLeftTextMarginPercent, value, "m_fLeftTextMarginPercent", FieldCategoryMask.Appearance);
      }//set end
    }//LeftTextMarginPercent end

    [Category("Text Margins")]
    public float RightTextMarginPercent
    {//RightTextMarginPercent beg
      get { return m_fRightTextMarginPercent; }
			set
      {//set beg
        if (value == m_fRightTextMarginPercent)
          return;
        if (value < 0)
          value = 0;
        if (value > 100 - m_fLeftTextMarginPercent)
          value = 100 - m_fLeftTextMarginPercent;
        m_HistoryStub.UpdateField(m_fRightTextMarginPercent, value, "m_fRightTextMarginPercent", FieldCategoryMask.Appearance);
      }//set end
    }//RightTextMarginPercent end

    [Category("Text Margins")]
    public float TopTextMarginPercent
    {//TopTextMarginPercent beg
      get { return m_fTopTextMarginPercent; }
			set
      {//set beg
        if (value == m_fTopTextMarginPercent)
          return;
        if (value < 0)
          value = 0;
        if (value > 100 - m_fBottomTextMarginPercent)
          value = 100 - m_fBottomTextMarginPercent;
        m_HistoryStub.UpdateField(m_fTopTextMarginPercent, value, "m_fTopTextMarginPercent", FieldCategoryMask.Appearance);
      }//set end
    }//TopTextMarginPercent end

    [Category("Text Margins")]
    [Description("Specifies the Bottom margin of the text in percents of the shape height.")]
    public float BottomTextMarginPercent
    {//BottomTextMarginPercent beg
      get { return m_fBottomTextMarginPercent; }
			set
      {//set beg
        if (value == m_fBottomTextMarginPercent)
          return;
        if (value < 0)
          value = 0;
        if (value > 100 - m_fTopTextMarginPercent)
          value = 100 - m_fTopTextMarginPercent;
        m_HistoryStub.UpdateField(m_fBottomTextMarginPercent, value, "m_fBottomTextMarginPercent", FieldCategoryMask.Appearance);
      }//set end
    }//BottomTextMarginPercent end

  }//class end
	//##########################CNDShapeNodeConverter
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NShapeNodeConverter : TypeConverter
	{
    public NShapeNodeConverter() : base()
		{} 

 		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{	return true;	}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
					object value, Attribute[] attributes)
		{
			// Without a context there is no instance to list properties from, so null is returned.
			if (context == null)
				return null;
			
			PropertyDescriptorCollection AllProperties = TypeDescriptor.GetProperties( context.Instance, 
				new Attribute[] { new BrowsableAttribute( true) } );
			
			PropertyDescriptorCollection ResultProperties = new PropertyDescriptorCollection(null);
			for (int i = 0 ; i < AllProperties.Count; i++)
			{//for beg
        try
        {//try beg
				PropertyDescriptor Property = AllProperties[i];
				bool OK = false;
				// A property is kept if it carries any one of the requested attributes. With an
				// empty attribute array, no property is kept.
				foreach (Attribute attr in attributes)
				{//foreach attribute beg
					if (Property.Attributes.Contains(attr))
					{//if contains attr beg
						OK = true;
						break;
					}//if contains attr end
				}//foreach attribute end

				if  (OK)
					ResultProperties.Add (Property);
        }//try end
        catch( Exception e )
        {
          // A failing property is reported and skipped, and the loop continues with the rest.
          System.Windows.Forms.MessageBox.Show( e.Message );
        }
			}//for end
			return ResultProperties;
		}
	}//CNDShapeNodeConverter
}
