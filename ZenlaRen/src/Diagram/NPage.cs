/*
 * Holds a diagram page's size, margins, background and document placement, and turns them into
 * device-pixel rectangles for display and painting. UpdateZoomFactor sets the view zoom from the
 * page mode, UpdateMappingRectangles reads that zoom to lay out the page, margin and document
 * rectangles, and UpdateMappersAndDevices then rebuilds the model-to-view mapper from the page
 * rectangle. That mapper is what UpdateFromRulers uses to turn dragged ruler positions back into
 * margin values. Most setters and every layout method reach through m_Document, so the page must
 * be bound with UpdateBackpointers first. A modal type editor lets the whole page be edited from a
 * property grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Printing;
using ZenlaRen.Geometry;
using ZenlaRen.Standard;
using ZenlaRen.Utility;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Rulers;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Contains the definition of the diagram page.
	/// Every diagram compose of a single page.
	/// </summary>
	[Serializable]
	[Editor(typeof(NPageEditor), typeof(UITypeEditor))]
	public class NPage : ICloneable, INRebindable
	{
		// page dimensions
		[NonSerialized]
		[NChildField]
		internal bool m_bCanPaint;
		/// <summary>
		/// Page size in the document's measurement unit; stays zero until Reset, LoadPaperSize or
		/// the setters assign it.
		/// </summary>
		internal float m_fWidth;
		internal float m_fHeight;
		// margins
		internal float m_fLeftMargin;
		/// <summary>
		/// Margins are kept in document units and are converted to pixels only when the view
		/// rectangles are computed.
		/// </summary>
		internal float m_fRightMargin;
		internal float m_fTopMargin;
		internal float m_fBottomMargin;

		internal PageMode m_PageMode = PageMode.Normal;
		internal FitStrategy m_FitStrategy = FitStrategy.Stretch;
		internal ContentAlignment m_DocumentAlignment = ContentAlignment.TopLeft;
		internal NFillEffect m_FillEffect = null;
		internal NLineProperties m_Border = null;
		/// <summary>
		/// The page rectangle, with a model side in page units and a view side in device pixels.
		/// </summary>
		[NonSerialized]
		[NChildField]
		internal NMVRectangle m_mvRect = null;
		/// <summary>
		/// The area inside the margins, with the same model and view sides as m_mvRect.
		/// </summary>
		[NonSerialized]
		[NChildField]
		internal NMVRectangle m_mvMarginsRect = null;
		/// <summary>
		/// Maps between the model and view sides of m_mvRect; it is rebuilt only when the page has
		/// a positive view size.
		/// </summary>
		[NonSerialized]
		[NChildField]
		internal NMVMapper m_Mapper = null;
		[NonSerialized]
		internal NDocument m_Document = null;
		[NonSerialized]
		internal INRebindableParent m_Parent = null;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NPage()
		{
			// The page starts with zero size and margins, a white fill and a one-unit black
			// border.
			m_PageMode = PageMode.Normal;
			m_fWidth = 0;
			m_fHeight = 0;
			m_fLeftMargin = 0;
			m_fRightMargin = 0;
			m_fTopMargin = 0;
			m_fBottomMargin = 0;
			m_FitStrategy = FitStrategy.Stretch;
			m_DocumentAlignment = ContentAlignment.TopLeft;
			m_FillEffect = new NFillEffect();
			m_FillEffect.SetSolidColor(Color.White);
			m_Border = new NLineProperties(1, Color.Black);
			m_Mapper = new NMVMapper();
			m_mvRect = new NMVRectangle();
			// Updates are suspended on both rectangles so that the layout code can assign their
			// model and view sides separately.
			m_mvRect.SuspendUpdate = true;
			m_mvMarginsRect = new NMVRectangle();
			m_mvMarginsRect.SuspendUpdate = true;
		}
		#region ICloneable Members

		public object Clone()
		{
			NReflectorReplicator replicator = new NReflectorReplicator();
			// The copy is re-bound to the original's parent, so the clone refers to the same
			// document as the source page.
			NPage page = (NPage)replicator.Replicate(this);
			page.UpdateBackpointers(this.m_Parent);
			return page;
		}
		#endregion
		#region INRebindable Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			this.m_Parent = parent;
			// m_Parent must be non-null here; the document is found through the parent's
			// conversion instead of a stored reference.
			this.m_Document = (NDocument)m_Parent.ConvertTo(typeof(NDocument));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			this.m_Parent = null;
			this.m_Document = null;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			// Rebuilds the non-serialized fields the same way the constructor does, since they are
			// absent after deserialization; the replicator then handles the remaining child
			// fields.
			m_Mapper = new NMVMapper();
			m_mvRect = new NMVRectangle();
			m_mvRect.SuspendUpdate = true;
			m_mvMarginsRect = new NMVRectangle();
			m_mvMarginsRect.SuspendUpdate = true;
			NReflectorReplicator replicator = new NReflectorReplicator();
			replicator.CreateNonSerializedObjects(this);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return this.m_Parent;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			this.m_Parent = parent;
		}

		#endregion

		#region properties 

		#region 8. Appearance

		[Category("Appearance")]
		[Description("Controls the fill effect of the page background")]
		public NFillEffect FillEffect
		{
			get { return m_FillEffect; }
			set { m_FillEffect = value; }
		}

		[Category("Appearance")]
		[Description("Controls the border of the page background")]
		public NLineProperties Border
		{
			get { return m_Border; }
			set { m_Border = value; }
		}

		#endregion

		#region 10. Document Placement
		
		[Category("Document Placement")]
		[Description("Defines the strategy used to fit the document inside the page margins")]
		public FitStrategy FitStrategy
		{
			get { return m_FitStrategy; }
			set 
			{ 
				// An unchanged value returns early so that no transformation update is triggered.
				if(m_FitStrategy == value) return;
				m_FitStrategy = value;
				m_Document.m_View.UpdateTransformations(); 
			}
		}

		[Category("Document Placement")]
		[Description("Defines the aligment of the document relative to the page margins")]
		public ContentAlignment DocumentAlignment
		{
			get { return m_DocumentAlignment; }
			set 
			{ 
				if(m_DocumentAlignment == value) return;
				m_DocumentAlignment = value;
				m_Document.m_View.UpdateTransformations(); 
			}
		}
		
		#endregion

		#region 9. Dimension

		[Category("Dimensions")]
		[Description("Height of the page")]
		public PageMode PageMode
		{
			get { return m_PageMode; }
			set 
			{ 
				if(m_PageMode == value) return;
				m_PageMode = value;
				m_Document.m_View.UpdateTransformations();
			}
		}
	
		[Category("Dimensions")]
		[Description("Width of the page")]
		public float Width
		{
			get { return m_fWidth; }
			set 
			{
				if(m_fWidth == value) return;
				// A zero or negative width is ignored silently and the old width is kept.
				if(value <= 0) return;
				m_fWidth = value; 
				m_Document.m_View.UpdateTransformations();
			}
		}
		[Category("Dimensions")]
		[Description("Height of the page")]
		public float Height
		{
			get { return m_fHeight; }
			set 
			{
				if(m_fHeight == value) return;
				if(value <= 0) return;
				m_fHeight = value; 
				m_Document.m_View.UpdateTransformations();
			}
		}

		#endregion

		#region 11. Margins

		[Category("Margins")]
		[Description("Left document margin")]
		public float LeftMargin
		{
			get { return m_fLeftMargin; }
			set 
			{
				if(m_fLeftMargin == value) return;
				// Margins can be changed only while the view is in page style; otherwise the
				// assignment is dropped.
				if(m_Document.m_View.m_ViewStyle != ViewStyle.Page) return;
				// The new margin is applied for a trial and rolled back if the margin area would
				// get a negative width; the transformations are updated in both cases.
				if(value < 0) value = 0;
				float fTemp = m_fLeftMargin;
				m_fLeftMargin = value;
				if(this.CalculateMarginsClientRect().Width < 0)
					m_fLeftMargin = fTemp;
				m_Document.m_View.UpdateTransformations();
			}
		}

		[Category("Margins")]
		[Description("Right document margin")]
		public float RightMargin
		{
			get { return m_fRightMargin; }
			set 
			{
				if(m_fRightMargin == value) return;
				if(m_Document.m_View.m_ViewStyle != ViewStyle.Page) return;
				if(value < 0) value = 0;
				float fTemp = m_fRightMargin;
				m_fRightMargin = value;
				if(this.CalculateMarginsClientRect().Width < 0)
					m_fRightMargin = fTemp;
				m_Document.m_View.UpdateTransformations();
			}
		}

		[Category("Margins")]
		[Description("Top document margin")]
		public float TopMargin
		{
			get { return m_fTopMargin; }
			set 
			{
				if(m_fTopMargin == value) return;
				if(m_Document.m_View.m_ViewStyle != ViewStyle.Page) return;
				if(value < 0) value = 0;
				float fTemp = m_fTopMargin;
				m_fTopMargin = value;
				// Vertical margins are checked against the height of the margin area instead of
				// its width.
				if(this.CalculateMarginsClientRect().Height < 0)
					m_fTopMargin = fTemp;
				m_Document.m_View.UpdateTransformations();
			}
		}

		[Category("Margins")]
		[Description("Bottom document margin")]
		public float BottomMargin
		{
			get { return m_fBottomMargin; }
			set 
			{
				if(m_fBottomMargin == value) return;
				if(m_Document.m_View.m_ViewStyle != ViewStyle.Page) return;
				if(value < 0) value = 0;
				float fTemp = m_fBottomMargin;
				m_fBottomMargin = value;
				if(this.CalculateMarginsClientRect().Height < 0)
					m_fBottomMargin = fTemp;
				m_Document.m_View.UpdateTransformations();
			}
		}

		#endregion

		[Browsable(false)]
		public NMVMapper Mapper
		{
			get { return m_Mapper; }
		}

		#endregion

		#region public

		public void Reset()
		{
			//sets default: a4 portrait

			NMeasureUnitConverter converter = m_Document.m_Manager.m_UnitConverter;
			// Defaults to A4 portrait, which is 210 by 297 millimetres with 10 millimetre margins,
			// converted into the document's unit.
			this.m_fLeftMargin = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 10);
			this.m_fRightMargin = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 10);
			this.m_fTopMargin = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 10);
			this.m_fBottomMargin = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 10);
			this.m_fWidth = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 210);
			this.m_fHeight = converter.ConvertX(MeasurementUnit.Millimeter, m_Document.m_MeasurementUnit, 297);
			this.m_FitStrategy = FitStrategy.Stretch;
			this.m_PageMode = PageMode.Normal;
			this.m_DocumentAlignment = ContentAlignment.TopLeft;
		}

		public void LoadPaperSize(PaperKind kind)
		{
			// Custom sizes are rejected because the printer's size list is searched by kind.
			if(kind == PaperKind.Custom)
				throw new ArgumentException("The specified paper kind cannot be custom");
			
			NPrintManager pm = new NPrintManager(this.m_Document);

			bool bFound = false;
			PaperSize size = null;
			// The search is linear, and the first size that matches the kind wins.
			for(int i = 0; i < pm.m_arrPaperSizes.Count;i++)
			{
				size = (PaperSize)pm.m_arrPaperSizes[i];
				if(size.Kind == kind)
				{
					bFound = true;
					break;
				}
			}
			if(bFound == false)
				throw new Exception("The specified paper kind is not supported by the default printer");

			// The paper is selected by name, and its size is read back from the print manager; the
			// dimension setters ignore non-positive values and trigger a transformation update.
			pm.PaperSize = size.PaperName;
			this.Width = pm.PaperWidth;
			this.Height = pm.PaperHeight;
		}

		public RectangleF GetClientRect()
		{
			return m_mvRect.m_View.RectF;
		}

		public RectangleF GetMarginsClientRect()
		{
			return m_mvMarginsRect.m_View.RectF;
		}

		/// <summary>
		/// Places the document inside the margin area according to FitStrategy and then aligns it
		/// with DocumentAlignment.
		/// </summary>
		internal RectangleF CalculateDocumentClientRect()
		{
			if(m_FitStrategy == FitStrategy.None) return m_mvMarginsRect.m_View.RectF;
			
			RectangleF margR = m_mvMarginsRect.m_View.RectF;
			RectangleF result = new RectangleF(0,0,0,0);

			switch(m_FitStrategy)
			{
				case FitStrategy.Stretch:
				result.Width = margR.Width;
				result.Height = margR.Height;
				break;
				// Keeps the document's aspect ratio; for a 760x1000 margin area and 200x100 bounds
				// the ratios are 3.8 and 10, so the result is 760x380.
				case FitStrategy.Fit:
				float widthRatio = margR.Width / m_Document.Bounds.Width;
				float heightRatio = margR.Height / m_Document.Bounds.Height;
				float ratio = Math.Min(widthRatio, heightRatio); 
				result.Width = ratio * m_Document.Bounds.Width;
				result.Height = ratio * m_Document.Bounds.Height;
				break;
				case FitStrategy.Exact:
				float fScalingX = 0;
				float fScalingY = 0;
				m_Document.m_Manager.m_UnitConverter.GetScalingToPixels(m_Document.m_MeasurementUnit, ref fScalingX, ref fScalingY);
				float fZoomFactor = m_Document.m_View.m_fZoomFactor;
				switch(m_PageMode)
				{
					// Normal and StretchToWindow both apply pixel scaling; FitInWindow leaves it
					// out, matching CalculateMarginsClientRect, where the zoom already converts to
					// pixels.
					case PageMode.Normal: 
					result.Width = m_Document.Bounds.Width * fZoomFactor * fScalingX;
					result.Height = m_Document.Bounds.Height * fZoomFactor * fScalingY;
					break;
					case PageMode.StretchToWindow: 
					result.Width = m_Document.Bounds.Width * fZoomFactor * fScalingX;
					result.Height = m_Document.Bounds.Height * fZoomFactor * fScalingY;
					break;
					case PageMode.FitInWindow:
					result.Width = m_Document.Bounds.Width * fZoomFactor;
					result.Height = m_Document.Bounds.Height * fZoomFactor;
					break;
				}
				break;
			}

			// fW1 and fH1 center the document and fW2 and fH2 align its far edges; with margin X
			// 30, width 760 and document width 400, fW1 is 210 and fW2 is 390.
			float fW1 = margR.X + margR.Width / 2 - result.Width / 2;
			float fH1 = margR.Y + margR.Height / 2 - result.Height / 2;
			float fW2 = margR.Right - result.Width;
			float fH2 = margR.Bottom - result.Height;

			// check the document alignment
			switch(m_DocumentAlignment)
			{
				case ContentAlignment.BottomCenter:
				result.Location = new PointF(fW1, fH2);
				break;
				case ContentAlignment.BottomLeft:
				result.Location = new PointF(margR.Left, fH2);
				break;
				case ContentAlignment.BottomRight:
				result.Location = new PointF(fW2, fH2);
				break;
				case ContentAlignment.MiddleCenter:
				result.Location = new PointF(fW1, fH1);
				break;
				case ContentAlignment.MiddleLeft:
				result.Location = new PointF(margR.Left, fH1);
				break;
				case ContentAlignment.MiddleRight:
				result.Location = new PointF(fW2, fH1);
				break;
				case ContentAlignment.TopCenter:
				result.Location = new PointF(fW1, margR.Y);
				break;
				case ContentAlignment.TopLeft:
				result.Location = new PointF(margR.Left, margR.Y);
				break;
				case ContentAlignment.TopRight:
				result.Location = new PointF(fW2, margR.Y);
				break;
			}

			return result;
		}
	
		/// <summary>
		/// The page's view rectangle is shrunk by the margins converted to pixels; with the page at
		/// X 10, width 800, left and right margins of 10, zoom 1 and scaling 2, this gives X 30 and
		/// width 760.
		/// </summary>
		internal RectangleF CalculateMarginsClientRect()
		{
			float fScalingX = 0;
			float fScalingY = 0;

			switch(m_PageMode)
			{
				case PageMode.Normal: 
				case PageMode.StretchToWindow: 
				m_Document.m_Manager.m_UnitConverter.GetScalingToPixels(m_Document.m_MeasurementUnit, ref fScalingX, ref fScalingY);
				break;
				case PageMode.FitInWindow:
				fScalingX = 1;
				fScalingY = 1;
				break;
			}

			float fZoomFactor = m_Document.m_View.m_fZoomFactor;
			RectangleF pageR = m_mvRect.m_View.RectF; 

			return new RectangleF(pageR.X + m_fLeftMargin * fZoomFactor * fScalingX, 
				pageR.Y + m_fTopMargin * fZoomFactor * fScalingY, 
				pageR.Width - (m_fLeftMargin + m_fRightMargin) * fZoomFactor * fScalingX, 
				pageR.Height - (m_fTopMargin + m_fBottomMargin) * fZoomFactor * fScalingY);
		}

		internal void PaintBackground(Graphics g)
		{
			// The page rectangle is rounded to whole pixels for painting.
			Rectangle rect = Rectangle.Round(this.m_mvRect.m_View.RectF);
			// The shadow, a gray copy offset by s_PageShadowOffet, is skipped in StretchToWindow,
			// where the page fills the whole surface.
			if(this.m_PageMode != PageMode.StretchToWindow)
			{
				Rectangle shadowRect = new Rectangle(rect.Location, rect.Size);
				shadowRect.Offset(s_PageShadowOffet, s_PageShadowOffet);
				SolidBrush shadowBrush = new SolidBrush(Color.Gray);
				g.FillRectangle(shadowBrush, shadowRect);
				shadowBrush.Dispose();
			}

			// The fill and border are drawn through the document's graphics device rather than
			// directly on g.
			ZenlaRenGraphicsDeviceGDI device = m_Document.m_Device;
			device.ActivateFillEffect(m_FillEffect);
			device.ActivateLineProperties(m_Border, 0);
			device.Rectangle.m_Rect = rect;
			device.Rectangle.Render();
		}

		internal void UpdateZoomFactor()
		{
			switch(m_PageMode)
			{
				case PageMode.Normal:
				// A zoom of 150 percent gives a factor of 1.5.
				m_Document.m_View.m_fZoomFactor = m_Document.m_View.m_fZoomPercent / 100f;
				break;
				case PageMode.StretchToWindow:
				m_Document.m_View.m_fZoomFactor = 1f;
				break;
				case PageMode.FitInWindow:
				SizeF size = m_Document.m_Manager.m_RenderSurfaceDescriptor.Size;
				// The factor is the smaller of the two surface-to-page ratios, so the whole page
				// fits in the window.
				m_Document.m_View.m_fZoomFactor = Math.Min(size.Width / m_fWidth, size.Height / m_fHeight);
				break;
			}
		}
		
		/// <summary>
		/// UpdateZoomFactor must run first, because the Normal branch and
		/// CalculateMarginsClientRect read the zoom factor it sets.
		/// </summary>
		internal void UpdateMappingRectangles()
		{
			// get scale factor
			SizeF size = m_Document.m_Manager.m_RenderSurfaceDescriptor.Size;
			float fSXPixels = 0, fSYPixels = 0;
			m_Document.m_Manager.m_UnitConverter.GetScalingToPixels(this.m_Document.m_MeasurementUnit, ref fSXPixels, ref fSYPixels);

			// check the page modes
			switch(m_PageMode)
			{
				case PageMode.Normal:
				float fZoomFactor = m_Document.m_View.m_fZoomFactor;
				// For a 1000x800 surface, a 210x297 page, zoom 1 and about 3.78 pixels per unit,
				// the page is 793.8x1122.7 pixels, so fX is 103.1 and fY is clamped to 0.
				SizeF sizeNew = new SizeF(m_fWidth * fZoomFactor * fSXPixels, m_fHeight * fZoomFactor * fSYPixels);

				//update the page point
				float fX = Math.Max(size.Width / 2f - sizeNew.Width / 2f, 0f);
				float fY = Math.Max(size.Height / 2f - sizeNew.Height / 2f, 0f);

				//set the rectangles
				m_mvRect.m_Model = new NGRectangle(0, 0, m_fWidth, m_fHeight);
				m_mvRect.m_View.RectF = new RectangleF(fX, fY, sizeNew.Width, sizeNew.Height);
				break;

				case PageMode.StretchToWindow:
				m_mvRect.m_Model = new NGRectangle(0, 0, size.Width / fSXPixels, size.Height / fSXPixels);
				m_mvRect.m_View.RectF = new RectangleF(0,0, size.Width, size.Height);
				break;

				// With a 1000x800 surface and a 210x297 page, fZoom is about 2.69, so the page is
				// 565.7x800; the shadow offset is reserved, which leaves a view size of 560.7x795.
				case PageMode.FitInWindow:
				//find the resize factor
				float fZoom = Math.Min(size.Width / m_fWidth, size.Height / m_fHeight);
				//update the page width/height
				float fWidth1 = m_fWidth * fZoom;
				float fHeight1 = m_fHeight * fZoom;
				//update the page point
				float fX1 = Math.Max(size.Width / 2 - (fWidth1 + s_PageShadowOffet) / 2, 0);
				float fY1 = Math.Max(size.Height / 2 - (fHeight1 + s_PageShadowOffet) / 2, 0);
				//set the rectangles
				m_mvRect.m_Model = new NGRectangle(0, 0, m_fWidth, m_fHeight);
				m_mvRect.m_View.RectF = new RectangleF(fX1, fY1, fWidth1 - s_PageShadowOffet, fHeight1 - s_PageShadowOffet);
				break;
			}

			//update inside the Model the margin rectangles
			m_mvMarginsRect.m_Model.RectF = new RectangleF(m_mvRect.m_Model.RectF.X + m_fLeftMargin, 
				m_mvRect.m_Model.RectF.Y + m_fTopMargin,
				m_mvRect.m_Model.RectF.Width - (m_fLeftMargin + m_fRightMargin), 
				m_mvRect.m_Model.RectF.Height - (m_fTopMargin + m_fBottomMargin));
			//update inside the View
			m_mvMarginsRect.m_View.RectF = CalculateMarginsClientRect();
			//update the document positions
			m_Document.m_mvRect.m_View.RectF = CalculateDocumentClientRect();
		}

		internal void UpdateMappersAndDevices()
		{
			//update if the page can be painted
			m_bCanPaint = m_mvRect.m_View.RectF.Width > 0 && m_mvRect.m_View.RectF.Height > 0;
			if(m_bCanPaint) m_Mapper.UpdateMapper(m_mvRect.m_Model.RectF, m_mvRect.m_View.RectF);
		}

		internal void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// calculate the scale
			float fSX = conv.GetScaleX();
			float fSY = conv.GetScaleX();

			// update values
			m_fWidth *= fSX;
			m_fHeight *= fSY;
			m_fLeftMargin *= fSX;
			m_fRightMargin *= fSX;
			m_fTopMargin *= fSY;
			m_fBottomMargin *= fSY;
		}

		internal static readonly int s_PageShadowOffet = 5;

		/// <summary>
		/// The counter is raised for the whole update and lowered at the end, so the four margin
		/// setters run between a paired increment and decrement.
		/// </summary>
		internal void UpdateFromRulers(RulerEventArgs e)
		{
			//prevent backup points, to be stored
			m_Document.m_View.m_nStopUpdateTransformations++;
			//in device coordinates
			RectangleF rectF = new RectangleF(this.m_mvMarginsRect.m_View.RectF.Location, this.m_mvMarginsRect.m_View.RectF.Size);
			float newPosition = e.CurrentPosition;
			//determine the change in rulers 
			switch(e.RulerChange)
			{
				// The margin rectangle is edited in pixels: moving the left or top edge keeps the
				// opposite edge fixed, while the right and bottom edges are set directly.
				case RulerChange.LeftRulerChange:
				rectF.Width = rectF.Right - newPosition;
				rectF.Location = new PointF(newPosition, rectF.Y);
				break;
				case RulerChange.RightRulerChange:
				rectF.Width = newPosition - rectF.Left;
				break;
				case RulerChange.TopRulerChange:
				rectF.Height = rectF.Bottom - newPosition;
				rectF.Location = new PointF(rectF.X, newPosition);
				break;
				case RulerChange.BottomRulerChange:
				rectF.Height = newPosition - rectF.Y;
				break;
			}
	
			RectangleF pModel = m_mvRect.m_Model.RectF;
			// The edited rectangle is mapped back to page units, and the margin becomes the
			// distance between the matching page and margin edges; for example, a mapped left of
			// 15 on a page starting at 0 gives a margin of 15.
			RectangleF pModel1 = m_Mapper.View2Model(rectF);
			//update the page metrics
			switch(e.RulerChange)
			{
				case RulerChange.LeftRulerChange:
				// Assigning through the properties applies the page-style check, clamps negative
				// values to zero and rolls back values that would invert the margin area.
				this.LeftMargin = pModel1.Left - pModel.Left;
				break;
				case RulerChange.RightRulerChange:
				this.RightMargin = pModel.Right - pModel1.Right;
				break;
				case RulerChange.TopRulerChange:
				this.TopMargin = pModel1.Top - pModel.Top;
				break;
				case RulerChange.BottomRulerChange:
				this.BottomMargin = pModel.Bottom - pModel1.Bottom;
				break;
			}
			//allow backup points, to be stored
			m_Document.m_View.m_nStopUpdateTransformations--;
		}
		#endregion

	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class NPageEditor : UITypeEditor
	{
		public NPageEditor()
		{
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal style opens a dialog from the property grid instead of a drop-down.
			return UITypeEditorEditStyle.Modal;
		}
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object inObj)
		{
			NObjectForm objectForm = new NObjectForm(true);
			objectForm.Text = "Page Editor";
			objectForm.m_ObjectIn = inObj;
			// Cancel returns the original object, so the property keeps its value.
			if(objectForm.ShowDialog() == DialogResult.Cancel) 
				return inObj;
			else return objectForm.m_ObjectOut;
		}
	}
}
