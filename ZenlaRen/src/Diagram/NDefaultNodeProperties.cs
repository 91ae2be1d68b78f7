namespace ZenlaRen.Diagram
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using ZenlaRen.GraphicsCore;
	using ZenlaRen.History;
	using ZenlaRen.Utility;

	/// <summary>
	/// Gives you access to the default visual properties of nodes and the flags
	///  for applying specific properties
	/// </summary>
	/// 
	[Serializable]
	public abstract class NDefaultNodeProperties : NDefaultVisualObjectProperties
	{
		#region Internal member variables

		/// <summary>
		/// Controls horizontal movement for the document's nodes.
		/// </summary>
		/// Default value:
		/// true
		/// <seealso cref="NNode.XMoveable"/>
		internal bool m_bXMoveable;

		/// <summary>
		/// Controls vertical movement for the document's nodes.
		/// </summary>
		/// Default value:
		/// true
		/// <seealso cref="NNode.YMoveable"/>
		internal bool m_bYMoveable;

		/// <summary>
		/// Controls horizontal resizing for the document's nodes.
		/// </summary>
		/// Default value:
		/// true
		/// <seealso cref="NNode.XSizeable"/>
		internal bool m_bXSizeable;

		/// <summary>
		/// Controls vertical resizing for the document's nodes.
		/// </summary>
		/// Default value:
		/// true
		/// <seealso cref="NNode.YSizeable"/>
		internal bool m_bYSizeable;

		/// <summary>
		/// Specifies whether child nodes should be automatically translated
		/// when this node is translated through visual interface.
		/// </summary>
		/// <seealso cref="NNode.TranslateChildNodes"/>
		/// Default value:
		/// false
		internal bool m_bTranslateChildNodes;

		/// <seealso cref="NNode.Bounds"/>
		/// Default value:
		/// Size(x - 10 units, y - 10 units)
		internal SizeF m_Size;

		// Apply properties

		internal bool m_bApplyXMoveable;
		/// <summary>
		/// Each of these flags gates one setting in Apply. Settings whose flag is false are not
		/// written to the node.
		/// </summary>
		internal bool m_bApplyYMoveable;
		internal bool m_bApplyXSizeable;
		internal bool m_bApplyYSizeable;
		internal bool m_bApplyTranslateChildNodes;
		internal bool m_bApplySize;
		#endregion

		#region Public members

		/// <SUMMARY>
		/// Creates a NDefaultNodeProperties instance
		/// </SUMMARY>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDefaultNodeProperties()
		{

		}

		/// <SUMMARY>
		/// Creates a NDefaultNodeProperties instance
		/// </SUMMARY>
		/// <PARAM name="doc">The NDocument instance which is the owner of this NDefaultNodeProperties object.</PARAM>
		public NDefaultNodeProperties(NDocument doc) : base(doc)
		{
		}

		/// <summary>
		/// Specifies whether the user can move the node horizontally.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies whether the user can move the node horizontally")]
		[DefaultValue(true)]
		public bool XMoveable
		{
			get{return m_bXMoveable;}
			set{m_bXMoveable = value;}
		}

		/// <summary>
		/// Specifies whether the user can move the node vertically.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies whether the user can move the node vertically")]
		[DefaultValue(true)]
		public bool YMoveable
		{
			get{return m_bYMoveable;}
			set{m_bYMoveable = value;}
		}

		/// <summary>
		/// Specifies whether the user can change the width of the node
		/// </summary>
		[Category("Properties")]
		[Description("Specifies whether the user can change the width of the node")]
		[DefaultValue(true)]
		public bool XSizeable
		{
			get{return m_bXSizeable;}
			set{m_bXSizeable = value;}
		}

		/// <summary>
		/// Specifies whether the user can change the height of the node.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies whether the user can change the height of the node")]
		[DefaultValue(true)]
		public bool YSizeable
		{
			get{return m_bYSizeable;}
			set{m_bYSizeable = value;}
		}

		/// <summary>
		/// Specifies whether child nodes should be automatically translated
		/// when this node is translated through visual interface.
		/// </summary>
		[Category("Properties")]
		[Description("Specifies whether child nodes should be translated when this node is translated through visual interface")]
		[DefaultValue(false)]
		public bool TranslateChildNodes
		{
			get{return m_bTranslateChildNodes;}
			set{m_bTranslateChildNodes = value;}
		}

		/// <summary>
		/// Specifies the size of the shape.
		/// </summary>
		[Editor(typeof(NSizeEditor), typeof(UITypeEditor))]
		[Category("Properties")]
		[Description("Default node width")]
		public SizeF Size
		{
			get{return m_Size;}
			set{m_Size = value;}
		}
                
		/// <summary>
		/// The property grid and the designer treat a 10 x 10 size as the default and do not
		/// persist it. This check ignores the measurement unit, so a size that is 10 x 10 in any
		/// unit counts as the default.
		/// </summary>
		private bool ShouldSerializeSize()
                {
                        if ( (m_Size.Width == 10) && (m_Size.Height == 10) )
                                return false;
                        return true;
                }
		
		/// <SUMMARY>
		/// Specifies whether the XMoveable property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the XMoveable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyXMoveable
		{
			get{return m_bApplyXMoveable;}
			set{m_bApplyXMoveable = value;}
		}
	
		/// <SUMMARY>
		/// Specifies whether the YMoveable property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the YMoveable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyYMoveable
		{
			get{return m_bApplyYMoveable;}
			set{m_bApplyYMoveable = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the XSizeable property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the XSizeable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyXSizeable
		{
			get{return m_bApplyXSizeable;}
			set{m_bApplyXSizeable = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the YSizeable property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the YSizeable property should be applied")]
		[DefaultValue(true)]
		public bool ApplyYSizeable
		{
			get{return m_bApplyYSizeable;}
			set{m_bApplyYSizeable = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the Size property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the Size property should be applied")]
		[DefaultValue(true)]
		public bool ApplySize
		{
			get{return m_bApplySize;}
			set{m_bApplySize = value;}
		}

		/// <SUMMARY>
		/// Specifies whether the TranslateChildNodes property should be applied.
		/// </SUMMARY>
		[Category("Apply flags")]
		[Description("Specifies whether the TranslateChildNodes property should be applied")]
		[DefaultValue(true)]
		public bool ApplyTranslateChildNodes
		{
			get{return m_bApplyTranslateChildNodes;}
			set{m_bApplyTranslateChildNodes = value;}
		}

		/// <SUMMARY>
		/// Creates a new object with the same properties.
		/// </SUMMARY>
		/// <RETURNS>
		/// The NDefaultNodeProperties object created
		/// </RETURNS>
		public object Clone()
		{
                	object obj = new NReflectorReplicator().Replicate(this);
                	return (NDefaultNodeProperties)obj;
		}

		/// <summary>
		/// Resets all properties to their initial value.
		/// </summary>
		public override void Reset()
		{
			base.Reset ();
			// Default node properties
			m_bXMoveable = true;
			m_bYMoveable = true;
			m_bXSizeable = true;
			m_bYSizeable= true;
			m_bTranslateChildNodes = false;
			// The default size is 10 x 10 in MeasurementUnit.Unit, converted into this object's
			// own unit. For example, at a scale of 2 per Unit it is stored as 20 x 20. Reset reads
			// m_Document here, so it needs an owning document.
			NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;
			m_Size = new SizeF(conv.ConvertX(MeasurementUnit.Unit, m_MeasurementUnit, 10),
				conv.ConvertY(MeasurementUnit.Unit, m_MeasurementUnit, 10));
		}

		/// <summary>
		/// Applies this property over the NVisualObject passed as a param.
		/// </summary>
		/// <param name="visualObject">The visual object over which to apply this property.</param>
		public override void Apply(NVisualObject visualObject)
		{
			// Objects that are not nodes are skipped without an error, so a mixed selection can be
			// passed in.
			if (!(visualObject is NNode))
			{
				return;
			}
			// All setting changes below, including the base ones, are grouped into one undoable
			// step named for node properties.
			m_Document.m_History.StartSingleTargetBatch(visualObject, NDocumentHistory.s_sNodeProperties); // store undo information
			base.Apply (visualObject);

			NNode node = visualObject as NNode;

			if (m_bApplyXMoveable == true)
			{
				node.XMoveable = m_bXMoveable;
			}

			if (m_bApplyYMoveable == true)
			{
				node.YMoveable = m_bYMoveable;
			}

			if (m_bApplyXSizeable == true)
			{
				node.XSizeable = m_bXSizeable;
			}

			if (m_bApplyYSizeable == true)
			{
				node.YSizeable = m_bYSizeable;
			}

			if (m_bApplyTranslateChildNodes == true)
			{
				node.TranslateChildNodes = m_bTranslateChildNodes;
			}

			if (m_bApplySize == true)
			{
				// m_Size is held in this object's unit, so it is converted into the document's
				// unit before it is applied. For example, a 10 x 10 size at a scale of 2 becomes
				// 20 x 20 in the document.
				NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;
				SizeF size = new SizeF(conv.ConvertX(m_MeasurementUnit, m_Document.m_MeasurementUnit, m_Size.Width),
					conv.ConvertY(m_MeasurementUnit, m_Document.m_MeasurementUnit, m_Size.Height));

				// Only the size is replaced. The node keeps its current top-left location.
				node.Bounds = new RectangleF(node.Bounds.Location, size);
			}

			m_Document.m_History.EndBatch(); // store undo information
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to true.
		/// </SUMMARY>
		public override void ApplyAll()
		{
			base.ApplyAll ();

			m_bApplySize = true;
			m_bApplyXMoveable = true;
			m_bApplyYMoveable = true;
			m_bApplyXSizeable = true;
			m_bApplyYSizeable = true;
			m_bApplyTranslateChildNodes = true;
		}

		/// <SUMMARY>
		/// Sets all the Apply flags to false.
		/// </SUMMARY>
		public override void ApplyNone()
		{
			base.ApplyNone ();

			m_bApplySize = false;
			m_bApplyXMoveable = false;
			m_bApplyYMoveable = false;
			m_bApplyXSizeable = false;
			m_bApplyYSizeable= false;
			m_bApplyTranslateChildNodes = false;
		}

		#endregion

		/// <summary>
		/// When there is an owning document, the size is rescaled from this object's unit to the
		/// document's unit. Otherwise the converter's own current scale is used. The factor
		/// multiplies both dimensions, so a scale of 0.5 turns 20 x 30 into 10 x 15.
		/// </summary>
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			if (m_Document != null)
			{
				m_Size.Width *= conv.GetScaleX(m_MeasurementUnit, m_Document.m_MeasurementUnit);
				m_Size.Height *= conv.GetScaleY(m_MeasurementUnit, m_Document.m_MeasurementUnit);
			}
			else
			{
				m_Size.Width *= conv.GetScaleX();
				m_Size.Height *= conv.GetScaleY();
			}
			base.OnMeasurementUnitChanged(conv);
		}
	}
}
