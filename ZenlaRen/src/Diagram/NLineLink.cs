/*
 * Models a diagram link drawn as a line in one of several styles, with optional bridges, a shadow
 * and a text label placed along its points. The geometry work (building the path, rerouting,
 * dragging points, bridges) is handed to m_LinkImpl, an object made from m_Style by
 * ZenlaRenGraphicsDeviceGDI.CreateLinkImpl, and it is remade whenever the style changes or the
 * link is reversed. Property setters send changes through the history stub so they can be undone,
 * and drags, reroutes and reversals first record m_Points in a history batch. Whenever the
 * geometry changes, RecreatePath rebuilds the path, then the text placement, then m_Bounds and the
 * dirty rectangle, in that order. Changes to the points, z-order or bridge size are reported to
 * the document's bridge controller with this link's z-order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using ZenlaRen.Diagram.Links;
using ZenlaRen.Diagram.Bridges;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Diagram.VisualInterface;
using ZenlaRen.Geometry;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.History;
using ZenlaRen.Standard;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Keeps style, appearance, bridge and text settings in serialized fields; the path, text
	/// geometry, bridge collection and style implementation are runtime-only and are rebuilt by
	/// CreateNonSerializedObjects.
	/// </summary>
	[Serializable]
	[ClassInterface (ClassInterfaceType.AutoDual)]
	[DefaultProperty("Style")]
	[TypeConverter(typeof(NLineLinkConverter))]
	public class NLineLink : NLink, INMultiPointTrackerTarget, INUserControlSupport
	{
		// Members
		internal LineLinkStyle m_Style;
		internal HVLinkRouteStyle m_HVLinkRouteStyle;
		internal Color m_Color;
		internal NLineProperties m_LineProps;
		internal NShadow m_Shadow;
		/// <summary>
		/// Runtime drawing path: RecreatePath reads its bounds after m_LinkImpl.RecreatePath,
		/// Translate moves it in place, and both HitTest overloads test against it.
		/// </summary>
		[NonSerialized]
		internal GraphicsPath m_Path;
		internal BridgeStyle m_BridgeStyle;
		/// <summary>
		/// Model and view size pair; the larger view dimension inflates the dirty rectangle so that
		/// bridges drawn past the path are repainted.
		/// </summary>
		internal NMVSize m_BridgeSize;
		[NonSerialized]
		internal NBridgeCollection m_BridgeCollection;

		// Text Related
		internal string m_sText;
		/// <summary>
		/// Font, alignment, orientation and offset used to measure, outline and render m_sText.
		/// </summary>
		internal NText m_TextProps; 
		/// <summary>
		/// Chooses the placement method in SetTextOrigin: the two Offset values measure
		/// m_fTextOffset along the path, and every other value picks a segment midpoint.
		/// </summary>
		internal LineTextPosition m_TextPosition;
		internal bool m_bSynchronizeTextOrientation;
		internal bool m_bAllowTextFlip;
		/// <summary>
		/// Distance in model units, measured along the path from the start connector (OffsetStart)
		/// or from the end connector (OffsetEnd).
		/// </summary>
		internal float m_fTextOffset;
		[NonSerialized]
		private NMVPoint m_TextOrigin;
		[NonSerialized]
		private NMVRectangle m_TextRectangle;
		[NonSerialized]
		private PointF[] m_OutlineTextPoints;

		[NonSerialized]
		internal NLinkBase m_LinkImpl;

		/// <summary>
		/// Flatness passed to GraphicsPath.Flatten when the rectangle hit test turns curves into a
		/// polyline.
		/// </summary>
		static readonly float s_fFlatness = 5.0f;
		/// <summary>
		/// Smallest pen width used by the point hit test, so that thin lines still have a
		/// 5-unit-wide clickable band.
		/// </summary>
		static readonly float s_fOutlineArea = 5.0f;

		/// <summary>
		/// Smallest size of the in-place edit box returned by GetTextBounds; smaller bounds are
		/// widened or heightened around their centre.
		/// </summary>
		static readonly SizeF m_MinTextBoxSize = new SizeF(70, 40);

#region Constructor and Model Udpates

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NLineLink()
		{
			m_Style = LineLinkStyle.Line;
			m_Color = Color.Black;
			m_Path = new GraphicsPath();

			m_HVLinkRouteStyle = HVLinkRouteStyle.Default;
			
			m_BridgeCollection = new NBridgeCollection(this);
			m_BridgeStyle = BridgeStyle.Arc;
			m_BridgeSize = new NMVSize();	
			m_BridgeSize.Model = new SizeF(0, 0);

			m_sText = "";
			m_TextPosition = LineTextPosition.MiddleSegment;
			m_TextOrigin = new NMVPoint();
			m_bSynchronizeTextOrientation = false;
			m_bAllowTextFlip = false;
			m_fTextOffset = 0;
			m_TextRectangle = new NMVRectangle();
			m_OutlineTextPoints = new PointF[4];
			
			// Create child objects
			string[] initTextProps = {"m_TextProps"};
			m_TextProps = new NText();
			m_TextProps.InitHistoryStub(initTextProps);
			
			string[] initLineProps = { "m_LineProps" };
			m_LineProps = new NLineProperties();
			m_LineProps.InitHistoryStub(initLineProps);

			string[] initShadow = { "m_Shadow" };
			m_Shadow = new NShadow();
			m_Shadow.InitHistoryStub(initShadow);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// The base call runs first so that m_Document is available; the mapper is then
			// attached and the view values are recomputed from the model values. The text origin
			// and rectangle are not serialized, so they may be null after loading and are created
			// here if so.
			base.UpdateBackpointers(parent);

			m_BridgeSize.m_Mapper = m_Document.m_Mapper;
			m_BridgeSize.UpdateViewFromModel();

			if (m_TextOrigin == null)
				m_TextOrigin = new NMVPoint ();
			
			m_TextOrigin.m_Mapper = m_Document.m_Mapper;
			m_TextOrigin.UpdateViewFromModel();	
			
			if (m_TextRectangle == null)
				m_TextRectangle = new NMVRectangle();
			
			m_TextRectangle.m_Mapper = m_Document.m_Mapper;
			m_TextRectangle.UpdateViewFromModel();	
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects()
		{
			// Rebuilds every runtime-only object after deserialization; m_LinkImpl is made from
			// the stored style and pointed back at this link before the base call runs.
			m_Path = new GraphicsPath();
			if (m_TextOrigin == null)
				m_TextOrigin = new NMVPoint ();
			
			if (m_TextRectangle == null)
				m_TextRectangle = new NMVRectangle();

			m_OutlineTextPoints = new PointF[4];
			
			m_BridgeCollection = new NBridgeCollection(this);
			
			m_LinkImpl = ZenlaRenGraphicsDeviceGDI.CreateLinkImpl(m_Style);
			m_LinkImpl.m_Link = this;

			// Call base
			base.CreateNonSerializedObjects();
		}
#endregion

#region INMultiPointTrackerTarget Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnStartTracking(int index, PointF pt)
		{
			
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnTracking(bool bFirst, int index, PointF pt)
		{
			// Only the first tracking call records m_Points, in its own single-target batch, so a
			// whole drag undoes as one step. The old dirty rect is invalidated before the
			// implementation moves any points, so the area the link leaves is repainted.
			if( bFirst )
			{	
				m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sLinkPoint );
				m_Document.m_History.RecordFieldChange( this, "m_Points" );
				m_Document.m_History.EndBatch();

				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);

				m_LinkImpl.OnStartTracking(index, pt);

				OnAfterFieldChange(FieldCategoryMask.Appearance);
			}
		}
			
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnEndTracking(int index, PointF pt)
		{
			// The current area is invalidated before the implementation finishes the drag, so the
			// old position is cleared.
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);

			m_LinkImpl.OnEndTracking(index, pt);

			OnAfterFieldChange(FieldCategoryMask.Appearance);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsXMoveable(int index)
		{
			return m_LinkImpl.IsXMoveable(index);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsYMoveable(int index)
		{
			return m_LinkImpl.IsYMoveable(index);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual ArrayList GetPoints()
		{
			return m_LinkImpl.GetPoints();
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetLocation(int index, PointF pt)
		{
			// Clamp to document size if it is set to true
			if( !m_Document.m_bAllowOutsideLinks )
			{
				PointF ptModel = m_Document.m_Mapper.View2Model(pt);
				ptModel = m_Document.ClampPoint(ptModel, new SizeF(0,0));
				pt = m_Document.m_Mapper.Model2View(ptModel);
			}
			
			m_LinkImpl.SetLocation(index, pt);

			OnAfterFieldChange(FieldCategoryMask.Appearance);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsBasePoint(int index)
		{
			return m_LinkImpl.IsBasePoint(index);
		}

#endregion

#region INHistoryCascadeUpdateTarget Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnCascadeUpdate(NCascadeUpdateInfo updateInfo)
		{
			// Both entry points return at once while cascade updates are suspended.
			if (m_bSuspendCascadeUpdate)
				return;

			CascadeUpdate(updateInfo);
		}		
			
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CascadeUpdate(NCascadeUpdateInfo updateInfo)
		{
			if ( m_bSuspendCascadeUpdate )
				return;

			// StoreLastObject here and RestoreLastObject at the end wrap the whole update, and
			// m_LastObject is reset to this link before each connector is notified so that every
			// connector sees the link as the sender.
			updateInfo.StoreLastObject();

			// Get the connectors
			NConnector c1 = GetFromConnector();
			NConnector c2 = GetToConnector();

			// Without both connectors nothing is notified and the path is left as it is.
			if ( c1 == null || c2 == null )
				return;

			// Notify them
			m_LinkImpl.OnConnectorChange(c2);
			m_LinkImpl.OnConnectorChange(c1);
			
			// Restore this object
			updateInfo.m_LastObject = this;

			// Get shape that the link port is attached to and notify it
			c1.OnCascadeUpdate(updateInfo);
			
			// Restore this object
			updateInfo.m_LastObject = this;
			
			// Get shape that the link port is attached to and notify it
			c2.OnCascadeUpdate(updateInfo);	
			
			// Invalidated here for the old area and again after RecreatePath for the new one, so
			// both the vacated area and the new area are repainted.
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			
			// The first and last points are snapped to the connectors' current connector points
			// before the path is rebuilt; an empty point list is left alone.
			if (m_Points.Count != 0)
			{
				m_Points.SetView(0, GetFromConnector().GetConnectorPoint());
				m_Points.SetView(m_Points.Count-1, GetToConnector().GetConnectorPoint());
			}

			// Recalculate overlaps
			RecreatePath();
			m_bDirty = true;
			// The bridge controller is notified with this link's z-order after the path changes.
			m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
			
			// Invalidate dirty rect after recreating path
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			
			// Notify tracker of changes
			if (GetTracker() != null)
				GetTracker().UpdateFromTarget();
			
			updateInfo.RestoreLastObject();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnFieldChange( string fieldName, FieldCategoryMask change )
		{
			// A bridge size restored by history may carry a stale unit, so its unit and view value
			// are refreshed before the bridge controller is told; a change to m_Points also
			// notifies the bridge controller.
			if (fieldName == "m_BridgeSize")
			{
				m_BridgeSize.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter);
				m_BridgeSize.UpdateViewFromModel();
				
				m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
			}
			else if (fieldName == "m_Points")
			{
				m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
			}
			
			base.OnFieldChange(fieldName, change );
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnStateChange()
		{
			// After a state restore the bridge size is brought to the document's current unit and
			// view before the base handler and the bridge update run.
			NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;
			m_BridgeSize.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, conv);
			m_BridgeSize.UpdateViewFromModel();

			base.OnStateChange();
			
			m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);		
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnNestedStateChange(string[] nestedObjectPath)
		{
			// Rebuilds the dirty rect so that a change in a nested object, such as the text
			// properties, resizes the repaint area.
			RecreateDirtyRect();	// required for updating text size
			
			base.OnNestedStateChange(nestedObjectPath);
		}

#endregion


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual NUserControlBase GetUserControl()
		{
			return new NLineLinkUserControl();
		}


#region Overriden NObject Methods
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override string BoxText
		{
			// Setting goes through Text, so edits from the in-place box are recorded in history.
			get { return m_sText; }
			set { Text = value; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ApplyTextBoxProps(TextBox textBox)
		{
			// The box takes its bounds from GetTextBounds and its font size from the font size
			// times the mapper's largest scale factor, so the typed text matches the zoomed
			// display; alignments not listed leave TextAlign unchanged.
			textBox.AutoSize = true;
			
			RectangleF bounds = GetTextBounds(m_sText);
			
			textBox.Bounds = Rectangle.Round(bounds);
			
			// Create a scaling font
			float size = m_TextProps.Font.Size * m_Document.m_Mapper.GetMaxScaleFactor( m_Document.m_Manager.m_UnitConverter, 
				m_Document.m_MeasurementUnit );
			textBox.Font = new Font(m_TextProps.Font.Name,
				size, m_TextProps.Font.Style );

			// Set the proper alignment
			switch (m_TextProps.HorzAlign)
			{
				case HorzAlign.Center :
					textBox.TextAlign = HorizontalAlignment.Center;
					break;
				case HorzAlign.Left :
					textBox.TextAlign = HorizontalAlignment.Left;
					break;
				case HorzAlign.Right :
					textBox.TextAlign = HorizontalAlignment.Right;
					break;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool AutoResize
		{
			get { return true; }
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override RectangleF GetTextBounds(string text)
		{
			// The text is measured on the document's measurement device, and the previous device
			// is restored right after.
			m_Document.SetMeasurementDevice();
			RectangleF textBounds = m_TextProps.GetTextBounds(m_Document.m_Device, m_TextOrigin.m_View, text);
			m_Document.RestoreDevice();
			
			float size = m_TextProps.Font.SizeInPoints;
			
			float scale = m_Document.m_Mapper.GetMaxScaleFactor(
				m_Document.m_Manager.m_UnitConverter, 
				m_Document.m_MeasurementUnit );

			float sizescaled = size * scale;
			
			textBounds.Offset(m_TextProps.Offset);
			
			// The padding grows more slowly than the scaled font size: for 10 pt at scale 1, nat =
			// 10^1.3 ≈ 19.95; a 100 x 20 text gives dx ≈ 10 + 5.0 = 15.0 and dy ≈ 10 + 1.0 = 11.0,
			// so Inflate yields about 130 x 42.
			float nat = (float)Math.Pow(sizescaled, 1.3);
			
			float dx = sizescaled + textBounds.Width / nat;
			float dy = sizescaled + textBounds.Height / nat;
			
			textBounds.Inflate(dx, dy);
			
			// Widening keeps the centre in place: a width of 50 moves X left by 10 and becomes 70;
			// height is handled the same way up to 40.
			if (textBounds.Width < m_MinTextBoxSize.Width)
			{
				textBounds.X -= (m_MinTextBoxSize.Width - textBounds.Width) / 2;
				textBounds.Width = m_MinTextBoxSize.Width;
			}
			
			if (textBounds.Height < m_MinTextBoxSize.Height)
			{
				textBounds.Y -= (m_MinTextBoxSize.Height - textBounds.Height) / 2;
				textBounds.Height = m_MinTextBoxSize.Height;
			}

			return textBounds;
		}
#endregion

		[Category("Appearance")]
		[Description("Determines the style of the link")]
		[DefaultValue(LineLinkStyle.Polyline)]
		public LineLinkStyle Style
		{
			get { return m_Style; }
			
			set
			{
				// Check if value has changed
				if( m_Style == value )
					return;

				// The points are recorded in the same batch as the style change, so one undo
				// restores both.
				m_Document.m_History.StartBatch( NDocumentHistory.s_sLinkStyle );

				m_Document.m_History.RecordPropertyChange(
					this, "m_Points", FieldCategoryMask.Appearance );

				// Update style
				m_HistoryStub.UpdateField( m_Style, value, "m_Style",
					FieldCategoryMask.Appearance );
				
				m_Document.m_History.EndBatch();
			}
		}

		[Category("Appearance")]
		[Description("Determines the style of the link")]
		public NLineProperties LineProps
		{
			get { return m_LineProps; }
			set
			{
				// The history stub replaces the nested object and records the change under
				// "m_LineProps".
				m_HistoryStub.UpdateLineProps(
					m_LineProps,
					value,
					"m_LineProps");
			}
		}

		[Category("Appearance")]
		[Description("Determines the style of the link")]
		public NShadow Shadow
		{
			get { return m_Shadow; }
			set
			{
				m_HistoryStub.UpdateShadow(
					m_Shadow,
					value,
					"m_Shadow");
			}
		}

		[Editor(typeof(NSizeEditor), typeof(UITypeEditor))]
		[Category("Bridges")]
		[Description("Controls the size of the bridges")]
		public SizeF BridgeSize
		{
			// Returns the model-unit size; the view size is kept in step by OnFieldChange,
			// OnStateChange and OnTransformationChanged.
			get { return m_BridgeSize.m_Model; }

			set
			{
				// Return if the value has not changed
				if( m_BridgeSize.m_Model == value)
					return;
				
				// The current area is invalidated before the change, and the new value is wrapped
				// in an NMVSize bound to the document's mapper and unit so that the history stub
				// stores a complete object.
				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);

				NMVSize sizeMView = new NMVSize(m_Document.m_Mapper, m_Document.m_MeasurementUnit);
				sizeMView.Model = value;
				m_HistoryStub.UpdateField(
					m_BridgeSize, 
					sizeMView, 
					"m_BridgeSize",
					FieldCategoryMask.Appearance );	
			}
		}
		
		[Category("Bridges")]
		[Description("Controls the style of the bridges")]
		[DefaultValue(BridgeStyle.Arc)]
		public BridgeStyle BridgeStyle
		{
			get { return m_BridgeStyle; }
			
			set
			{
				// Return if it has not changed
				if( m_BridgeStyle == value )
					return;
				
				m_HistoryStub.UpdateField(
					m_BridgeStyle, 
					value, 
					"m_BridgeStyle",
					FieldCategoryMask.Appearance );
			}
		}

		[Category("Text")]
		[Description("Controls the text displayed by the link")]
		[Browsable(false)]
		public string Text
		{
			get { return m_sText; }
			set 
			{
				// Return if it has not changed
				if( value == m_sText )
					return;

				// An equal value returns earlier without recording a history entry; the text
				// setters below follow the same pattern.
				m_HistoryStub.UpdateField(
					m_sText, 
					value, 
					"m_sText",
					FieldCategoryMask.Appearance );
			}
		}
		
		[Category("Text")]
		[Description("The position of the text for the link.")]
		[DefaultValue(LineTextPosition.MiddleSegment)]
		public LineTextPosition TextPosition
		{
			get { return m_TextPosition; }
			set 
			{
				// Return if it has not changed
				if( value == m_TextPosition )
					return;

				m_HistoryStub.UpdateField(
					m_TextPosition, 
					value, 
					"m_TextPosition",
					FieldCategoryMask.Appearance );
			}
		}

		[Category("Text")]
		[Description("The offset of the text when using relative positioning from start or end of the link.")]
		[DefaultValue(0f)]
		public float TextOffset
		{
			get { return m_fTextOffset; }
			set 
			{
				// Return if it has not changed
				if( value == m_fTextOffset)
					return;

				m_HistoryStub.UpdateField(
					m_fTextOffset, 
					value, 
					"m_fTextOffset",
					FieldCategoryMask.Appearance );
			}
		}

		[Category("Text")]
		[Description("Controls the text properties of the text displayed by this link.")]
		public NText TextProperties
		{
			get { return m_TextProps; }
			set
			{
				m_HistoryStub.UpdateTextProps(
					m_TextProps,
					value,
					"m_TextProps");
			}
		}

		[Category("Text")]
		[Description("Specifies whether the orientation of the text should follow the orientation of the line segment it is currently attached to.")]
		[DefaultValue(false)]
		public bool SynchronizeTextOrientation
		{
			get { return m_bSynchronizeTextOrientation; }
			set 
			{
				// Return if it has not changed
				if( m_bSynchronizeTextOrientation == value )
					return;

				m_HistoryStub.UpdateField(
					m_bSynchronizeTextOrientation, 
					value, 
					"m_bSynchronizeTextOrientation",
					FieldCategoryMask.Appearance );
			}
		}

		[Category("Text")]
		[Description("Specify whether the text orientation should flip if the current text orientation generates text, which is oriented downwards.")]
		[DefaultValue(false)]
		public bool AllowTextFlip
		{
			get { return m_bAllowTextFlip; }
			set 
			{
				// Return if it has not changed
				if( m_bAllowTextFlip == value )
					return;

				m_HistoryStub.UpdateField(
					m_bAllowTextFlip, 
					value, 
					"m_bAllowTextFlip",
					FieldCategoryMask.Appearance );
			}
		}

		public PointF TextOrigin
		{
			// Returns the model-unit anchor from the last RecreatePath.
			get { return m_TextOrigin.Model; }
		}

		private void RecreateTextProperties()
		{
			// The origin is always updated and the document's line link event is always fired;
			// with empty text the method stops there, and the outline points and text rectangle
			// are not recomputed.
			float angle = SetTextOrigin();
			
			m_Document.FireLineLinkUpdated(this);
			
			if ( m_sText == "" )
				return;
			
			if (m_bSynchronizeTextOrientation)
			{
				// The angle arrives in radians from SetTextOrigin and is converted to degrees
				// here.
				angle = (float ) ( angle * 180 / Math.PI );
				
				if (m_bAllowTextFlip)
				{
					// With flipping on, only horizontal or vertical is used: |angle| < 45 or > 135
					// gives 0, and anything else gives 90; for example 170° gives 0 and 100° gives
					// 90. With flipping off the text takes the exact segment angle.
					float even = Math.Abs(angle);

					if ((even < 45) || (even > 180 - 45))
						angle = 0;
					
					else 
						angle = 90;
				}
					
				m_TextProps.m_fOrientation = angle;
			}

			// The outline is taken on the measurement device at the view-space origin, and its
			// bounding box becomes the text rectangle in view units.
			m_Document.SetMeasurementDevice();

			m_OutlineTextPoints = m_TextProps.GetOutlinePoints(
				m_Document.m_Device, m_TextOrigin.m_View, m_sText);
			
			m_TextRectangle.View = NGeometryObject.GetBoundsFromPoints(m_OutlineTextPoints).RectF;

			m_Document.RestoreDevice();
		}
		
		private float SetTextOrigin()
		{
			if (m_TextPosition == LineTextPosition.OffsetEnd)
				return SetTextOriginByOffsetEnd();
			
			else if (m_TextPosition == LineTextPosition.OffsetStart)
				return SetTextOriginByOffsetStart();

			return SetTextOriginBySegment();
		}

		private float SetTextOriginBySegment()
		{
			// Segment indexes start at 0 and there are Count - 1 segments: with 5 points
			// LastSegment picks 3 and MiddleSegment picks (5-2)/2 = 1; with 2 points both pick 0.
			int segment = 0;

			switch (m_TextPosition)
			{
				case LineTextPosition.LastSegment :
					segment = m_Points.Count - 2;
					break;
				case LineTextPosition.MiddleSegment :
					segment = (m_Points.Count - 2) / 2;
					break;
				case LineTextPosition.FirstSegment :
				default : 
					break;
			}
			
			// Get model points
			PointF from = (PointF) m_Points.m_ModelPoints[segment];
			PointF to = (PointF) m_Points.m_ModelPoints[segment + 1];
			
			// A segment touching an end uses that connector's direction point, converted to model
			// units, in place of the stored endpoint. The origin is the segment midpoint, and the
			// returned value is the segment angle in radians from Atan2.
			if (segment == 0)
				from = m_Document.m_Mapper.View2Model(GetFromConnector().GetDirectionPoint());
			
			if (segment + 2 == m_Points.Count)
				to = m_Document.m_Mapper.View2Model(GetToConnector().GetDirectionPoint());
			
			m_TextOrigin.Model = new PointF((from.X + to.X) / 2, 
				(from.Y + to.Y) / 2);
			
			return (float)(Math.Atan2(to.Y - from.Y, to.X - from.X));
		}
		
		private float SetTextOriginByOffsetStart()
		{
			PointF from = (PointF) Point.Empty;
			PointF to = (PointF) Point.Empty;

			float offset = m_fTextOffset;
			float totalDistance = 0;
			float distance = 0;
			float distanceResult = 0;
			float angle;

			// The path is walked from the start, with connector direction points replacing the end
			// points, until the running length passes the offset. For segments of 30 and 50 with
			// an offset of 40, the second segment gives distanceResult = 50 - (80 - 40) = 10, so
			// the text sits 10 units into that segment.
			for (int i = 0; i < m_Points.m_ModelPoints.Count - 1; i++)
			{
				if (i == 0)
					from = m_Document.m_Mapper.View2Model(
					GetFromConnector().GetDirectionPoint());
				
				else
					from = (PointF) m_Points.m_ModelPoints[i];
				
				if (i + 2 == m_Points.m_ModelPoints.Count)
					to = m_Document.m_Mapper.View2Model(
					GetToConnector().GetDirectionPoint());
				
				else to = (PointF) m_Points.m_ModelPoints[i + 1];
				
				distance = NGeometryObject.DistanceBetweenPoints(from, to);
				totalDistance += distance;
				
				if (offset < totalDistance)
				{
					distanceResult = distance - (totalDistance - offset);
					break;
				}
			}
			
			// An offset at or beyond the full length places the origin at the far end of the last
			// segment walked.
			if (offset >= totalDistance)
				distanceResult = distance;

			angle = (float)(Math.Atan2(to.Y - from.Y, to.X - from.X));
			
			m_TextOrigin.Model = new PointF(from.X + distanceResult * (float) (Math.Cos(angle)),
				from.Y + distanceResult * (float) (Math.Sin(angle)));
			
			return angle;
		}

		private float SetTextOriginByOffsetEnd()
		{
			PointF from = (PointF) Point.Empty;
			PointF to = (PointF) Point.Empty;

			float offset = m_fTextOffset;
			float totalDistance = 0;
			float distance = 0;
			float distanceResult = 0;
			float angle;
			
			// This mirrors the start version but walks from the end connector backward, so the
			// returned angle points toward the start of the link.
			for (int i = m_Points.m_ModelPoints.Count - 1; i > 0; i--)
			{
				if (i == m_Points.m_ModelPoints.Count - 1)
					from = m_Document.m_Mapper.View2Model(
					GetToConnector().GetDirectionPoint());
				
				else
					from = (PointF) m_Points.m_ModelPoints[i];
				
				if (i - 1 == 0)
					to = m_Document.m_Mapper.View2Model(
					GetFromConnector().GetDirectionPoint());
				
				else to = (PointF) m_Points.m_ModelPoints[i - 1];
				
				distance = NGeometryObject.DistanceBetweenPoints(from, to);
				totalDistance += distance;
				
				if (offset < totalDistance)
				{
					distanceResult = distance - (totalDistance - offset);
					break;
				}
			}
			
			if (offset >= totalDistance)
				distanceResult = distance;

			angle = (float)(Math.Atan2(to.Y - from.Y, to.X - from.X));
			
			m_TextOrigin.Model = new PointF(from.X + distanceResult * (float) (Math.Cos(angle)),
				from.Y + distanceResult * (float)(Math.Sin(angle)));

			return angle;
		}

		private bool ShouldSerializeBridgeSize()
		{
			// Follows the designer ShouldSerialize pattern: the size is written unless the model
			// is exactly 3 x 1.5.
			if ((m_BridgeSize.m_Model.Width != 3)
				|| (m_BridgeSize.m_Model.Height != 1.5))
				return true;
			
			else return false;
		}

		internal override PointF GetDirectionalPoint(Guid id)
		{
			return m_LinkImpl.GetDirectionalPoint(id);
		}
		
		internal override void Paint(RenderPass pass, bool bSmartPaint)
		{
			// Return if not visible
			if (!m_bVisible)
				return;
			
			// Paint child objects
			GetFromConnector().Paint(pass, bSmartPaint);
			GetToConnector().Paint(pass, bSmartPaint);

			// Perform smart redraw only if object needs repaint
			if (bSmartPaint && !m_bDirty)
				return;

			// Paint current object
			// Allow each rendering pass to paint itself only if it will paint something.
			switch (pass)
			{
				case RenderPass.Appearance:
				{
					if (m_LinkImpl != null)
					{
						ActivateInteractiveAppearance(null, m_LineProps);
						m_LinkImpl.Paint(pass, m_Document.m_Device);
					}
			
					// The text is drawn in the appearance pass only when the link has points and
					// the text is not empty.
					if ((m_Points.Count != 0) && (m_sText.Length != 0))
					{
						m_TextProps.Render2D(m_Document.m_Device, 
							m_TextOrigin.m_View, m_sText);
					}

					break;
				}

				case RenderPass.Shadow:
				{
					// The shadow pass draws the same path with the shadow pen, and only when a
					// shadow type is set.
					if ((m_LinkImpl != null) && (m_Shadow.Type != ShadowType.None))
					{
						m_Document.m_Device.ActivateShadowPen(m_Shadow);
						m_LinkImpl.Paint(pass, m_Document.m_Device);
					}
					break;
				}
			}
		}

		internal virtual void RecreatePath()
		{
			// The order matters: the implementation rebuilds the path and points first, the text
			// placement reads those points, and the dirty rect needs both the new bounds and the
			// new text rectangle.
			m_LinkImpl.RecreatePath();
			RecreateTextProperties();
			m_Bounds.View = m_Path.GetBounds();
			RecreateDirtyRect();
		}

		internal void RecreateDirtyRect()
		{
			// Builds the repaint area: bounds joined with the text area, grown by the larger
			// bridge dimension, joined with the shadow area, then grown by half the line width.
			// For bounds (0,0,100,50), bridge 6 x 3 and width 2 the result is (-7,-7,114,64) when
			// there is no text or shadow.
			m_DirtyRect = m_Bounds.m_View.RectF;
			
			// Check if text must be redraw
			if ((m_sText.Length != 0) && (!m_TextRectangle.m_View.RectF.IsEmpty))
			{
				RectangleF textRect = m_TextRectangle.m_View.RectF;
				textRect = m_TextProps.GetInvalidRect(textRect, m_Document.m_Device);
				m_DirtyRect = RectangleF.Union(m_DirtyRect, textRect);
			}
			
			float inflate = Math.Max(m_BridgeSize.m_View.Width, m_BridgeSize.m_View.Height);
			m_DirtyRect.Inflate(inflate, inflate);
			
			if (m_Shadow.Type != ShadowType.None)
			{
				m_DirtyRect = RectangleF.Union( m_DirtyRect, m_Shadow.GetInvalidRect(m_Bounds.m_View.RectF, m_Document.m_Device) );
			}

			// Inflat by line width
			float linew = m_LineProps.Width / 2;
			m_DirtyRect.Inflate(linew, linew);
		}

		internal override void RegeneratePaths()
		{
			// The old implementation decides whether the current points can carry over to the new
			// style; if they can, Reroute is skipped and the new implementation keeps working from
			// the existing points, and otherwise it reroutes them. With no old implementation it
			// always reroutes.
			bool transform = false;
			if (m_LinkImpl != null)
				transform = m_LinkImpl.CanConvertTo(m_Style);

			m_LinkImpl = ZenlaRenGraphicsDeviceGDI.CreateLinkImpl(m_Style);			
			m_LinkImpl.m_Link = this;
			
			if (!transform)
				m_LinkImpl.Reroute();
			
			RecreatePath();
		}

		internal override void OnTransformationChanged()
		{
			// Update model object for each member that is a NMetricSize
			base.OnTransformationChanged();

			m_BridgeSize.UpdateViewFromModel();
			
			m_TextOrigin.UpdateViewFromModel();
			m_TextRectangle.UpdateViewFromModel();
		}
		
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			base.OnMeasurementUnitChanged(conv);
			
			m_BridgeSize.OnMeasurementUnitChanged(conv);

			m_TextOrigin.OnMeasurementUnitChanged(conv);
			m_TextRectangle.OnMeasurementUnitChanged(conv);
		}

		internal override void Translate(NMVTranslateInfo info)
		{
			// The path and text outline are moved in place by the view matrix and offsets instead
			// of being rebuilt, and then the bridge controller and listeners are told.
			base.Translate (info);
			
			m_TextOrigin.Translate(info);

			// Update path
			m_Path.Transform(info.m_matrixView);
			
			m_TextRectangle.Translate(info);
			
			NGeometryObject.TranslatePoints(m_OutlineTextPoints, info.m_dxView, info.m_dyView);

			m_LinkImpl.Translate(info);
			m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
			m_bDirty = true;
			m_Document.FireLineLinkUpdated(this);
		}
		
		public void Reroute()
		{
			// The points are recorded before the implementation replaces them, and a cascade
			// update then refreshes the connectors and path.
			m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sRerouteLink );

			m_Document.m_History.RecordFieldChange( this, "m_Points" );

			m_Document.m_History.EndBatch();

			m_LinkImpl.Reroute();
			
			StartCascadeUpdate();
		}

		public float GetLineLength()
		{
			// Sums the segment lengths in model units, with connector direction points replacing
			// the end points, the same way the offset placement does; fewer than two points give
			// 0.
			float calculatedLineLength = 0;

			// Compute total line length
			for (int i = 0; i < m_Points.m_ModelPoints.Count - 1; i++)
			{
				PointF point1, point2;

				if (i == 0)
					point1 = m_Document.m_Mapper.View2Model(
						GetFromConnector().GetDirectionPoint());
				
				else
					point1 = (PointF) m_Points.m_ModelPoints[i];
				
				if (i + 2 == m_Points.m_ModelPoints.Count)
					point2 = m_Document.m_Mapper.View2Model(
						GetToConnector().GetDirectionPoint());
				
				else point2 = (PointF) m_Points.m_ModelPoints[i + 1];

				calculatedLineLength += NGeometryObject.DistanceBetweenPoints(point1, point2);
			}

			return calculatedLineLength;
		}
		
		public override bool HitTest(PointF pt)
		{
            // The pen width is the larger of 5 and the line width: a 2-unit line is tested at 5
            // and an 8-unit line at 8.
            float width = s_fOutlineArea > this.m_LineProps.Width
                              ? s_fOutlineArea
                              : this.m_LineProps.Width;
            Pen pen = new Pen(Color.Black, width);
			bool bResult = m_Path.IsOutlineVisible(pt, pen);
			pen.Dispose();

			if (bResult)
				return true;
			
			// Then check if there is text hit
			if (m_sText.Length == 0)
				return false;
			
			// A miss on the line can still hit the rotated text outline when there is text.
			NGPolygon polygon = new NGPolygon(m_OutlineTextPoints);

			return polygon.Contains(pt);
		}
		
		public override bool HitTest(RectangleF rect)
		{
			// The path is cloned before flattening so the drawing path keeps its curves; a link
			// without points never matches.
			if (this.m_Points.Count == 0)
				return false;

			// Clone the path and flatten it
			GraphicsPath newPath = (GraphicsPath)m_Path.Clone();
			newPath.Flatten(null, s_fFlatness);
			
			// Construct a geometry object
			NGPolyline polyline = new NGPolyline(newPath.PathPoints);
			
			if (polyline.HitTest(new NGRectangle(rect)))
				return true;

			return false;
		}

		public override bool ShowEditor()
		{	
			// The link and both connectors are recorded before the dialog opens; Cancel rolls the
			// batch back, and OK copies the edited copy's fields onto this link and its connectors
			// without context fields, then fires change notifications and refreshes.
			NObjectForm dlg = new NObjectForm(true);
			dlg.m_ObjectIn = this;
			
			m_Document.m_History.StartBatch(NDocumentHistory.s_sEditLink);

			// Record the changes that might take place
			m_Document.m_History.RecordStateChange(this);
			m_Document.m_History.RecordStateChange(GetFromConnector());
			m_Document.m_History.RecordStateChange(GetToConnector());

			// Show the dialog and check the return value
			if ( dlg.ShowDialog() == DialogResult.Cancel )
			{
				m_Document.m_History.RollbackBatch();
				return false; 
			}
			
			// Get the new line from the dialog
			m_Document.m_History.EndBatch();
			NLineLink newLine = (NLineLink) dlg.m_ObjectOut;
			
			NReflectorReplicator replicator = new NReflectorReplicator();
			replicator.CopyContextFields = false;
			
			// Copy data from the new object to the existing one
			replicator.CopyFields(newLine, this);
			
			// Apply same changes to embedded containers
			replicator.CopyFields(
				newLine.GetFromConnector(), GetFromConnector());
			
			replicator.CopyFields(
				newLine.GetToConnector(), GetToConnector());
			
			// Fire change notifications
			GetFromConnector().OnAfterFieldChange(FieldCategoryMask.Appearance);
			GetToConnector().OnAfterFieldChange(FieldCategoryMask.Appearance);

			OnAfterFieldChange(FieldCategoryMask.Appearance);
			
			m_Document.m_Manager.Refresh();
			return true;
		}

		public override void SendToBack()
		{
			// The bridge controller is told with the z-order before the base call changes it.
			m_Document.m_arrLinks.m_BridgeController.UpdateAfter(m_nZOrder);
			
			base.SendToBack();
		}
		
		public override void BringToFront()
		{
			m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
			
			base.BringToFront();
		}
		
		public override void Reverse()
		{
			// Only an HV-family implementation with an odd number of points is reversed here: the
			// connectors are swapped, the points are reversed and the style is mirrored;
			// everything else uses the base behaviour.
			if ( (m_LinkImpl is NLinkGenericHV) && (m_Points.Count % 2 != 0) )
			{
				m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sReverseLink );

				m_Document.m_History.RecordFieldChange( this, "m_Points" );
				m_Document.m_History.RecordFieldChange( this, "m_Style" );
				
				SwapConnectors();

				m_Points.Reverse();

				// Record state for undo/redo
				LineLinkStyle style = LineLinkStyle.HVH;
				switch( m_Style )
				{
					case LineLinkStyle.HV: style = LineLinkStyle.VH; break;
					case LineLinkStyle.VH: style = LineLinkStyle.HV; break;
					case LineLinkStyle.HVHV: style = LineLinkStyle.VHVH; break;
					case LineLinkStyle.VHVH: style = LineLinkStyle.HVHV; break;
					case LineLinkStyle.HVHVHV: style = LineLinkStyle.VHVHVH; break;
					case LineLinkStyle.VHVHVH: style = LineLinkStyle.HVHVHV; break;
					case LineLinkStyle.HVHVHVHV: style = LineLinkStyle.VHVHVHVH; break;
					case LineLinkStyle.VHVHVHVH: style = LineLinkStyle.HVHVHVHV; break;
				}
				// The field is set directly because the old style was already recorded in this
				// batch; a new implementation is then made for the mirrored style.
				m_Style = style;

				m_LinkImpl =
					ZenlaRenGraphicsDeviceGDI.CreateLinkImpl(style);
				m_LinkImpl.m_Link = this;

				m_Document.m_History.EndBatch();

				StartCascadeUpdate();

				m_Document.m_Manager.SmartRefresh();
			}
			else
			{
				base.Reverse();
			}
		}
		
		[Category("Z Order")]
		[Description("Controls the object Z index.")]
		public override int ZOrder
		{
			get
			{	
				return m_nZOrder;
			}
			
			set
			{
				// Clamped to the valid range: with 5 ordered objects, 9 becomes 4 and -2 becomes
				// 0. Moving lower calls UpdateBefore, moving higher calls UpdateAfter, and both
				// get the old z-order.
				if (value < 0 )
					value = 0;
			
				if (value >= m_Document.m_ZOrder.Count)
					value = m_Document.m_ZOrder.Count - 1;

				// Return if it has not changed
				if (value == m_nZOrder)
					return;
				
				if (value < m_nZOrder)
					m_Document.m_arrLinks.m_BridgeController.UpdateBefore(m_nZOrder);
				else
					m_Document.m_arrLinks.m_BridgeController.UpdateAfter(m_nZOrder);

				m_Document.m_ZOrder.SetObjectZOrder(this, value);
				
				OnAfterFieldChange(FieldCategoryMask.ZOrder);
			}
		}
		
		internal bool RecreateBridges()
		{
			return m_LinkImpl.RecreateBridges();
		}

		/// <summary>
		/// Returns true for Bezier, Spline, Polyline and the alternating HV styles with four or
		/// more turns, and false for every other style, such as Line, HV, VH and HVH.
		/// </summary>
		internal static bool IsReflexiveStyle ( LineLinkStyle style )
		{
			switch (style)
			{
				case LineLinkStyle.Bezier :
				case LineLinkStyle.Spline :
				case LineLinkStyle.Polyline :
				case LineLinkStyle.VHVH : 
				case LineLinkStyle.HVHV : 
				case LineLinkStyle.VHVHV :
				case LineLinkStyle.HVHVH :
				case LineLinkStyle.VHVHVH :
				case LineLinkStyle.HVHVHV :
					return true;
				default :
					return false;
			}
		}
	}
}
