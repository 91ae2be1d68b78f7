/*
 * Routes drawing state (fill, pen, shadow, clip, transform, smoothing and event sinks) to one of
 * three back ends chosen by m_nRenderMode: a GDI+ Graphics for on-screen or bitmap output, a set
 * of SVG style objects that build SVG text, or an image map that records hit regions. The public
 * render entry points (RenderToBitmap, RenderSVGContent, UpdateImageMap) follow one pattern:
 * switch mode or surface if needed, build primitives on first use, call Render (OnRender then a
 * cache trim), then restore the previous mode and surface. Shared brush, bitmap and font caches
 * live as long as the device. SVG members exist only between InitSVGRenderingMembers and
 * ClearSVGRenderingMembers inside RenderSVGContent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Text; 

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.Graphics2D.Shapes;

namespace ZenlaRen.Graphics2D
{
	/// <summary>
	/// Summary description for NGraphicsDeviceGDI.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGraphicsDeviceGDI : NGraphicsDeviceBase
	{
		/// <summary>
		/// Active GDI objects for fill, pen, shadow fill and shadow pen; all four are built in the
		/// constructor and disposed in Dispose, and the Activate* methods update them only in
		/// OnScreenGDI mode.
		/// </summary>
		public NActiveBrush			m_ActiveBrush;
		public NActivePen			m_ActivePen;
		public NActiveShadowBrush	m_ActiveShadowBrush;
		public NActiveShadowPen		m_ActiveShadowPen;
		public NFilterContext		m_FilterContext;
		
		// Members for rendering as SVG
		public NActiveStyleCollectionSVG	m_ActiveStyleCollection; // SVG
		/// <summary>
		/// These SVG style objects are null outside RenderSVGContent, so GraphicsSVG-mode calls
		/// such as ActivateFillEffect or RotateTransform work only while an SVG render is running.
		/// </summary>
		public NActiveEntityStyleSVG		m_ActiveEntityStyleSVG;	
		public NSVGRenderSettings			m_SVGRenderSetting;
		
		public NActiveStrokeStyleSVG		m_ActiveStrokeStyleSVG;
		public NActiveFillStyleSVG			m_ActiveFillStyleSVG;
		public NActiveFontStyleSVG			m_ActiveFontStyleSVG;
		public NActiveRenderStyleSVG		m_ActiveRenderStyleSVG;
		public NActiveTransformStyleSVG		m_ActiveTransformStyleSVG;
		/// <summary>
		/// Created only when the SVG settings enable interactivity; SetEventSink checks the same
		/// flag before using them, because otherwise they are null.
		/// </summary>
		public NActiveInteractivityStyleSVG	m_ActiveInteractivityStyleSVG;
		public NActiveAnchorStyleSVG		m_ActiveAnchorStyleSVG;

		public NGraphicsSVG					m_GraphicsSVG;
		public System.Drawing.Drawing2D.Matrix	m_ClipRegionRotationMatrix; // used to handle rotated clip regions on NGraphicsSVG 

		public NCamera							Camera;	
		public NTextLineDrawer					TextLineDrawer;
		public NTextDrawer						TextDrawer;
		public NFrameTextDrawer					FrameTextDrawer;
		/// <summary>
		/// Caches that outlive single renders: each Render call trims unused entries,
		/// ClearCachedObjects empties them and Dispose releases them.
		/// </summary>
		public	NSharedObjectCollection			m_SharedBrushes;
		public	NSlowKeySharedObjectCollection	m_SharedBitmaps;
		public	NSharedFontCollection			m_SharedFonts;
		public  NSharedStylesSVG				m_SharedStylesSVG;// SVG
		public  NSharedFiltersSVG				m_SharedFiltersSVG;// SVG new			
		public ArrayList						m_DerivedStylesSVG;// SVG
		/// <summary>
		/// Null until CreateImageMap runs; the ImageMap branches below dereference it, so that mode
		/// needs CreateImageMap first.
		/// </summary>
		public NImageMap						m_ImageMapGDI;

		// primitives
		public NLine			Line;
		/// <summary>
		/// The primitives are created together by InitPrimitives, which runs the first time a
		/// render path finds no render surface; each is bound to this device.
		/// </summary>
		public NPolygon			Polygon;
		public NPie				Pie;
		public NRingSegment		RingSegment;
		public NSmoothEdgeRect	SmoothEdgeRect;
		public NSmoothEdgeBar	SmoothEdgeBar;
		public NCutEdgeRect		CutEdgeRect;
		public NCutEdgeBar		CutEdgeBar;
		public NPentagram		Pentagram;
		public NRectangle		Rectangle;
		public NEllipse			Ellipse;
		public NDiamond			Diamond;
		public NTriangle		Triangle;
		public NInvertedTriangle	InvertedTriangle;
		public NIntersectedTriangle	IntersectedTriangle;
		public NCross			Cross;
		public NDiagonalCross	DiagonalCross;
		public NPathLine		PathLine;
		public NTubeElbow		TubeElbow;
		public NFrameRectangle	FrameRectangle;
		public NImageFrameRectangle	ImageFrameRectangle;
		public NShapeBase		ShapeBase;

		// used for client area scrolling
		protected Point			m_ptViewportOrigin;

		// used to implement shadow projection
		protected GraphicsState	m_ShadowGraphicsState;
		/// <summary>
		/// SVG counterpart of m_ShadowGraphicsState: true while a matrix pushed for a shadow is
		/// still on the SVG transform stack, so the next projection call can pop it.
		/// </summary>
		protected bool			m_bShadowActivated;
		
		internal const int		c_nPenCount  = 3; // max supported pen levels 
		
		/// <summary>
		/// Builds the GDI active objects, shared caches and renderers at once; primitives wait for
		/// the first Init or render call, and SVG members wait for an SVG render.
		/// </summary>
		public NGraphicsDeviceGDI()
		{
			m_ClipRegionRotationMatrix= new System.Drawing.Drawing2D.Matrix();
			m_ptViewportOrigin = new Point(0,0);
			m_FilterContext = new NFilterContext();

			m_SharedBrushes=  new NSharedObjectCollection(this);
			m_SharedBitmaps = new NSlowKeySharedObjectCollection(this);
			m_SharedFonts	= new NSharedFontCollection(this);
			m_ActiveBrush = new NActiveBrush(this);
			m_ActivePen		= new NActivePen(this);
			m_ActiveShadowBrush = new NActiveShadowBrush(this);
			m_ActiveShadowPen = new NActiveShadowPen(this);			

			BackplaneRenderer = new NBackplaneRendererGDI(this);
			SelectionRenderer = new NSelectionRectRendererGDI(this);
			TextRenderer = new NTextRendererGDI(this);

			Camera = new NCamera(this);

			BackgroundRenderer = new NBackgroundRendererGDI(this);

		}

		/// <summary>
		/// Scroll offset of the client area; it takes effect only when ResetTransform next runs in
		/// OnScreenGDI mode.
		/// </summary>
		public Point ViewportOrigin
		{
			get
			{
				return m_ptViewportOrigin;
			}
			set
			{
				m_ptViewportOrigin = value;
			}
		}

		/// <summary>
		/// Replaces the Graphics used by the GDI branches; this method neither disposes the
		/// previous one nor takes ownership of the new one.
		/// </summary>
		public void SetGraphics(Graphics graphics)
		{
			m_Graphics = graphics;
		}

		/// <summary>
		/// Sends the fill to the back end for the current mode; in GraphicsSVG mode the SVG fill
		/// style must already exist.
		/// </summary>
		public void ActivateFillEffect(NFillEffectBase fe)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					m_ActiveBrush.SetFillEffect(fe);
					break;

				case DeviceRenderMode.GraphicsSVG:
					m_ActiveFillStyleSVG.SetFillEffect(fe);
					break;

				case DeviceRenderMode.ImageMap:
					// The image map draws no pixels, so only whether a fill is present matters: a
					// null effect marks the brush invalid.
					m_ActiveBrush.m_bValid=(fe!=null);
					break;
			}
		}

		public void ActivateLineProperties(System.Drawing.Color color, int nWidth, int nPattern, int nFactor, int nLevel)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					// A zero width or zero pattern turns off the pen at this level instead of
					// building a pen; GraphicsSVG and ImageMap modes ignore this overload.
					if((nWidth==0)||(nPattern == 0))
					{
						m_ActivePen.SetValid(nLevel,false);
						return;
					}
					m_ActivePen.SetLineProperties(color , nWidth ,nPattern, nFactor ,nLevel);
					break;

				case DeviceRenderMode.GraphicsSVG:
				case DeviceRenderMode.ImageMap:
					break;

			}
		}

		public void ActivateLineProperties(NLinePropertiesBase lp,int nLevel)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					// A null property set is treated like a zero width or pattern and turns off
					// the pen at this level.
					if((lp == null)||(lp.m_nWidth==0)||(lp.m_nPattern == 0))
					{
						m_ActivePen.SetValid(nLevel,false);
						return;
					}
					m_ActivePen.SetLineProperties(lp.m_Color , lp.m_nWidth ,lp.m_nPattern, lp.m_nFactor ,nLevel);
					break;

				case DeviceRenderMode.GraphicsSVG:
					// Passing null clears the SVG stroke at this level, so shapes drawn next get
					// no outline.
					if((lp == null)||(lp.m_nWidth==0)||(lp.m_nPattern == 0))
					{
						m_ActiveStrokeStyleSVG.SetLineProperties(null,nLevel);
						break;
					}
					
					m_ActiveStrokeStyleSVG.SetLineProperties(lp, nLevel);
					break;

				case DeviceRenderMode.ImageMap:
					break;
			}

		}
		/// <summary>
		/// Sets the shadow fill and then moves the drawing transform to the shadow's position;
		/// calling it again with null undoes that transform, so the caller must do so before
		/// drawing the real shape.
		/// </summary>
		public void ActivateShadow (NShadowBase shadow)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					m_ActiveShadowBrush.SetShadow(shadow);
					ActivateShadowProjection(shadow);	// to allow for clicking				
					break;

				case DeviceRenderMode.GraphicsSVG:
					m_ActiveFillStyleSVG.SetShadow(shadow);
					// Clearing stroke level 0 makes SVG shadow shapes fill-only.
					m_ActiveStrokeStyleSVG.SetLineProperties(null,0);
					ActivateShadowProjection(shadow);	// to allow for clicking				
					break;

				case DeviceRenderMode.ImageMap:
					break;

			}

		}

		/// <summary>
		/// The SVG branch builds a width-1 stroke in the shadow colour and reads shadow.m_Color, so
		/// it needs a non-null shadow; unlike the GDI branch it does not apply the shadow
		/// projection.
		/// </summary>
		public void ActivateShadowPen (NShadowBase shadow)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					m_ActiveShadowPen.m_Shadow = shadow;
					m_ActiveShadowPen.CreatePen();
					ActivateShadowProjection(shadow);	// to allow for clicking
					break;
				
				case DeviceRenderMode.GraphicsSVG:
				
					// create a line properties with only the color, width of pen
					NLinePropertiesBase lp = new NLinePropertiesBase (1,shadow.m_Color);

					m_ActiveStrokeStyleSVG.SetLineProperties(lp,0);
					break;
				
				default:
					break;
			}
		}

		/// <summary>
		/// Undoes any shadow transform left from the previous call before applying a new one, so
		/// shadow offsets never stack; with a null shadow it only undoes.
		/// </summary>
		internal void ActivateShadowProjection(NShadowBase shadow)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI:
					// The saved state from the last shadow is restored first; without this each
					// call would compound scale and offset.
					if(m_ShadowGraphicsState != null)
					{
						m_Graphics.Restore(m_ShadowGraphicsState);
						m_ShadowGraphicsState=null;
					}
					if(shadow==null)
						return;
					m_ShadowGraphicsState = m_Graphics.Save();
					// Append places scale and then translation after the existing transform, in
					// device space: with offset (3,4) and m_fScale2DObjects 2, the shape is scaled
					// and then moved by (6,8) pixels.
					m_Graphics.ScaleTransform (shadow.m_Scale.Width,shadow.m_Scale.Height  
						, System.Drawing.Drawing2D.MatrixOrder.Append);
					m_Graphics.TranslateTransform(shadow.m_Offset.X*m_fScale2DObjects,shadow.m_Offset.Y*m_fScale2DObjects
						, System.Drawing.Drawing2D.MatrixOrder.Append);
					break;

				case DeviceRenderMode.GraphicsSVG:
					// Pops the matrix pushed for the previous shadow, mirroring the GDI Restore
					// above.
					if(m_bShadowActivated)
					{
						m_ActiveTransformStyleSVG.PopMatrix ();
						m_bShadowActivated = false;
					}
					if(shadow != null)
					{
						m_ActiveTransformStyleSVG.PushMatrix();
						m_bShadowActivated = true;					
						m_ActiveTransformStyleSVG.TranslateTransform(shadow.m_Offset.X*m_fScale2DObjects, shadow.m_Offset.Y*m_fScale2DObjects);
						m_ActiveTransformStyleSVG.ScaleTransform (shadow.m_Scale.Width,shadow.m_Scale.Height);
					}
					break;
			}
		}

		/// <summary>
		/// Maps view x,y back to model space through the view and copies z unchanged; on failure it
		/// returns false and leaves vecModelPoint as it was.
		/// </summary>
		public override bool UnProject(NViewBase view,ref NVector vecViewPoint, ref NVector vecModelPoint)
		{
			System.Drawing.PointF ptModel = new PointF ();
			if(!view.Unproject (vecViewPoint.x,vecViewPoint.y,ref ptModel) == true)
				return false;
			vecModelPoint.x=ptModel.X;
			vecModelPoint.y=ptModel.Y;
			vecModelPoint.z=vecViewPoint.z;
			return true;
		}
	
		/// <summary>
		/// Only x and y are written; vecViewPoint.z keeps its previous value.
		/// </summary>
		public override void Project(NViewBase view, ref NVector vecModelPoint, ref NVector vecViewPoint)
		{
			PointF ptview;

			ptview = view.Project(vecModelPoint.x,vecModelPoint.y);

			vecViewPoint.x =ptview.X ;
			vecViewPoint.y = ptview.Y;
		}
		
		/// <summary>
		/// Same as Project, then subtracts the camera viewport margin: a point projected to
		/// (120,80) with a left margin of 20 and a top margin of 10 becomes (100,70).
		/// </summary>
		public override void ProjectIntRelativeToViewport(NViewBase view, ref NVector vecModelPoint, ref NVector vecViewPoint)
		{
			PointF ptview;

			ptview = view.Project(vecModelPoint.x,vecModelPoint.y);

			vecViewPoint.x =ptview.X - m_CameraViewportMargin.Left;
			vecViewPoint.y =ptview.Y - m_CameraViewportMargin.Top ;
		}


		/// <summary>
		/// OnScreenGDI mode has no branch here; the image map stores the sink and ID as its current
		/// ones, and SVG forwards them only when interactivity is on.
		/// </summary>
		public override void SetEventSink(INObjectEventSink objectEventSink, int nID)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.GraphicsSVG:
					if(m_SVGRenderSetting.EnableInteractivity)
					{
						m_ActiveInteractivityStyleSVG.SetEventSink(objectEventSink,nID);
						m_ActiveAnchorStyleSVG.SetEventSink(objectEventSink,nID);
					}
					break;

				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.m_CurrentEventSink = objectEventSink;
					m_ImageMapGDI.m_nCurrentSinkID = nID;
					break;
			}	
	
		}

		/// <summary>
		/// The background uses int.MaxValue as its ID to keep it apart from object IDs; the
		/// ImageMap case reuses SetEventSink with that ID.
		/// </summary>
		public override void SetEventSinkBackground(INObjectEventSink objectEventSink)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.GraphicsSVG:
					if(m_SVGRenderSetting.EnableInteractivity)
					{
						m_ActiveInteractivityStyleSVG.SetEventSink(objectEventSink,int.MaxValue);
						m_ActiveAnchorStyleSVG.SetEventSink(objectEventSink,int.MaxValue);
					}
					break;

				case DeviceRenderMode.ImageMap:
					SetEventSink(objectEventSink,int.MaxValue);
					break;
			}	
	
		}
		public SmoothingMode SmoothingMode
		{
			get
			{
				switch(m_nRenderMode)
				{
					// Any mode without its own case reports no smoothing.
					default:	return SmoothingMode.None;
					case DeviceRenderMode.OnScreenGDI:
						return m_Graphics.SmoothingMode;
					case DeviceRenderMode.GraphicsSVG:
						return m_ActiveRenderStyleSVG.SmoothingMode;
					case DeviceRenderMode.ImageMap:
						return SmoothingMode.None;
				}
			}
			set
			{
				switch(m_nRenderMode)
				{
					case DeviceRenderMode.OnScreenGDI:
						m_Graphics.SmoothingMode = value;
						break;
					case DeviceRenderMode.GraphicsSVG:
						m_ActiveRenderStyleSVG.SmoothingMode = value;
						break;
					case DeviceRenderMode.ImageMap:
						break;
				}
			}

		}

		/// <summary>
		/// Unlike most members this ignores the render mode and always uses m_Graphics, so it needs
		/// a Graphics to be set.
		/// </summary>
		public System.Drawing.Text.TextRenderingHint TextRenderingHint
		{
			get
			{
				return m_Graphics.TextRenderingHint;
			}
			set
			{
				m_Graphics.TextRenderingHint = value;
			}
		}

		/// <summary>
		/// SVG output has no clipping here; the image map keeps its own clip rectangle.
		/// </summary>
		public void SetClipRect(RectangleF clipRect)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.SetClip(clipRect);
					break;

				case DeviceRenderMode.GraphicsSVG:
					break;

				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.SetClipRect (clipRect);
					break;
			}
		}

		public void ResetClipRect()
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.ResetClip();
					break;

				case DeviceRenderMode.GraphicsSVG:
					break;

				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.ResetClipRect();
					break;
			}
		}

		/// <summary>
		/// Must be paired with EndTransform in the same mode: GDI returns a saved state to restore,
		/// while SVG and ImageMap return null and push onto their own stacks, which EndTransform
		/// pops whatever state it is given.
		/// </summary>
		public GraphicsState BeginTransform()
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					return m_Graphics.Save();
				
				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.PushMatrix();
					return null;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.PushMatrix();
					return null;

				default:
					return null;
			}
		}

		public void EndTransform(GraphicsState state)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.Restore(state);
					break;
			
				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.PopMatrix();
					break;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.PopMatrix();
					break;
			}
		}

		/// <summary>
		/// In GDI mode "identity" still includes the scroll offset: with a viewport origin of
		/// (50,30) the device translates by (-50,-30), so model point (50,30) lands at device
		/// (0,0).
		/// </summary>
		public void ResetTransform()
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.ResetTransform();
					if((m_ptViewportOrigin.X != 0)||(m_ptViewportOrigin.Y != 0))
						m_Graphics.TranslateTransform( - m_ptViewportOrigin.X , - m_ptViewportOrigin.Y);
					break;

				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.ResetTransform();
					break;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.ResetTransform();
					break;

			}
		}	

		/// <summary>
		/// Prepend applies the rotation in the current local coordinates, before the existing
		/// transform; the image map changes its matrix and must call ApplyTransform for the change
		/// to take effect.
		/// </summary>
		public void RotateTransform(float fAngle)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.RotateTransform(fAngle, System.Drawing.Drawing2D.MatrixOrder.Prepend);
					break;
				
				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.RotateTransform(fAngle);
					break;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.m_CurrentMatrix.Rotate(fAngle,System.Drawing.Drawing2D.MatrixOrder.Prepend);
					m_ImageMapGDI.ApplyTransform();
					break;

			}
		}	
		
		public void TranslateTransform(float dx, float dy)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.TranslateTransform(dx,dy,MatrixOrder.Prepend);
					break;
				
				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.TranslateTransform(dx,dy);
					break;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.m_CurrentMatrix.Translate(dx,dy,System.Drawing.Drawing2D.MatrixOrder.Prepend);
					m_ImageMapGDI.ApplyTransform();
					break;

			}

		}	

		public void ScaleTransform(float sx, float sy)
		{
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
					m_Graphics.ScaleTransform(sx,sy,MatrixOrder.Prepend);
					break;
				
				case DeviceRenderMode.GraphicsSVG:
					m_ActiveTransformStyleSVG.ScaleTransform(sx,sy);
					break;
				
				case DeviceRenderMode.ImageMap:
					m_ImageMapGDI.m_CurrentMatrix.Scale(sx,sy,MatrixOrder.Prepend);
					m_ImageMapGDI.ApplyTransform();
					break;

			}
		}

		/// <summary>
		/// Rounds the left, top, right and bottom edges, not the size: x=1.4, width=2.4 gives left
		/// 1 and right Math.Round(3.8)=4, so width 3 where rounding the width would give 2.
		/// Math.Round rounds .5 to the nearest even value.
		/// </summary>
		public static System.Drawing.RectangleF RoundRectangle(RectangleF rc)
		{
			System.Drawing.RectangleF rect = new RectangleF (0,0,0,0);
			rect.Location = RoundPoint(rc.Location);
			rect.Width =(float)Math.Round(rc.Right) - rect.Location.X ;
			rect.Height = (float)Math.Round(rc.Bottom) - rect.Location.Y ;
			return rect;
		}

		public static System.Drawing.PointF RoundPoint(PointF pt)
		{
			return new PointF ((float)Math.Round(pt.X),(float)Math.Round(pt.Y));
		}



		/// <summary>
		/// Releases the base first, then the current surface, then the shared caches and the active
		/// GDI objects; SVG members are not disposed here.
		/// </summary>
		public override void Dispose()
		{	
			base.Dispose ();
			
			// if window surface clear it
			if(m_RenderSurface != null)
			{
				m_RenderSurface.Dispose ();
				m_RenderSurface=null;
			}

			m_SharedBrushes.Dispose();
			m_SharedBitmaps.Dispose();
			m_SharedFonts.Dispose();
			m_ActiveBrush.Dispose ();
			m_ActivePen.Dispose();
			m_ActiveShadowBrush.Dispose();
			m_ActiveShadowPen.Dispose ();
		}


		/// <summary>
		/// The first call builds the primitives; later calls dispose the old surface and reuse the
		/// primitives. Either way a new bitmap or window surface replaces it and any image map is
		/// cleared.
		/// </summary>
		public override void Init(bool bRenderToBitmap, System.Windows.Forms.Control outerControl, System.Drawing.Size szDimensions , int nColorDepth, bool bTransparentBackground)
		{
			m_bTransparentBackground = bTransparentBackground;

			// initialize drawing primitives if needed
			if(m_RenderSurface == null)
				InitPrimitives ();
			else
				m_RenderSurface.Dispose ();

			if(bRenderToBitmap)
				m_RenderSurface = new NBitmapRenderSurface(this);
			else
				m_RenderSurface = new NWindowRenderSurface(this);

			m_RenderSurface.Init(outerControl,szDimensions ,nColorDepth );	
		
			// clear image map
			if(m_ImageMap != null)
				m_ImageMap.Clear ();
		}

		/// <summary>
		/// Swaps in a temporary surface wrapping the caller's bitmap; the old surface is only
		/// detached, not disposed, and is attached again once rendering ends.
		/// </summary>
		public override void RenderToBitmap(Bitmap bitmap)
		{
			NRenderSurface RenderSurfaceOld = (NRenderSurface)m_RenderSurface;
			NBitmapRenderSurface RenderSurfaceNew = new NBitmapRenderSurface (this);
			
            // initialize drawing primitives if needed
			if(RenderSurfaceOld == null)
				InitPrimitives ();
			else
				RenderSurfaceOld.DetachFromDevice (); 
			
			RenderSurfaceNew.InitFromBitmap(null,bitmap);

			RenderSurfaceNew.AttachToDevice (this);
			
			Render();

			RenderSurfaceNew.Clear ();
			RenderSurfaceNew.DetachFromDevice ();

			// if none existing , return to last surface if any
			if(RenderSurfaceOld != null)
				RenderSurfaceOld.AttachToDevice (this);
		}

		/// <summary>
		/// Renders in colour first, then wraps the same bitmap to turn its pixels to grey in place
		/// and detaches the wrapper afterwards.
		/// </summary>
		public override void RenderToGrayBitmap(Bitmap bitmap)
		{
			RenderToBitmap(bitmap);
			NBitmap bmp = new NBitmap (bitmap);
			bmp.ConvertToGrayScale ();
			bmp.Detach ();
		}


		/// <summary>
		/// Unlike RenderToBitmap, the bitmap surface stays attached and the previous surface is
		/// disposed, so later renders go to this bitmap.
		/// </summary>
		public override void RenderToBitmapAndLeaveSurface(Bitmap bitmap)
		{
			NRenderSurface RenderSurfaceOld = (NRenderSurface)m_RenderSurface;
			NBitmapRenderSurface RenderSurfaceNew = new NBitmapRenderSurface (this);
			
			if(RenderSurfaceOld == null)
				InitPrimitives();
			else
				RenderSurfaceOld.DetachFromDevice ();

			RenderSurfaceNew.InitFromBitmap(null,bitmap);

			RenderSurfaceNew.AttachToDevice (this);
			
			Render();
			
			if(RenderSurfaceOld != null)
				RenderSurfaceOld.Dispose ();
		}

		/// <summary>
		/// Fonts depend on the 2D scale, so the font cache is rebuilt at the new value.
		/// </summary>
		public override void OnScale2DObjectsChanged ()
		{
			m_SharedFonts.Recreate2DFonts(m_fScale2DObjects);;
		}

		public override void DisposeUnusedObjects()
		{
			m_SharedBitmaps.DisposeUnusedObjects ();
			m_SharedFonts.DisposeUnusedObjects ();
			m_SharedBrushes.DisposeUnusedObjects ();
		}

		public override void ClearCachedObjects()
		{
			m_SharedBitmaps.Clear ();
			m_SharedFonts.Clear ();
			m_SharedBrushes.Clear ();		
		}

		/// <summary>
		/// GDI and ImageMap read the size from the cached shared brush, which may create that cache
		/// entry; SVG builds a temporary fill type just to ask its best size, then disposes it.
		/// </summary>
		public override Size GetImageBestSize(NFillEffectBase fillEffect)
		{
			Size sz = new Size(0,0);
			switch(m_nRenderMode)
			{
				case DeviceRenderMode.OnScreenGDI: 
				case DeviceRenderMode.ImageMap:
					sz=m_ActiveBrush.GetSharedBrushFromFillEffect (fillEffect).Size;
					break;
				
				case DeviceRenderMode.GraphicsSVG:
					NFillType fillType = fillEffect.GetFillType ();
					sz = fillType.GetBestSize ();
					fillType.Dispose ();
					break;
			}
			return sz;
		}

		/// <summary>
		/// Order matters: switch to SVG mode, put in a surface, create the SVG members, render,
		/// close open tags, restore the mode, write defs, script and body into sSVG, swap the old
		/// surface back, and only then drop the SVG members that the output steps still read.
		/// </summary>
		public void RenderSVGContent(Size szDimensions, NSVGRenderSettings svgRenderSettings, ref StringBuilder sSVG)
		{
		
			DeviceRenderMode RenderModeOld = m_nRenderMode;	
			m_nRenderMode = DeviceRenderMode.GraphicsSVG;			// set our render mode to SVG			

			// Start Preparation
			IncreaseDeviceCounter();
			NRenderSurface RenderSurfaceOld = (NRenderSurface)m_RenderSurface;
			// A 1x1 bitmap is only a pixel backing; SurfaceDimensions below gives layout the
			// requested size.
			Bitmap bitmap = new Bitmap (1,1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			NBitmapRenderSurface RenderSurfaceNew = new NBitmapRenderSurface(this);
			
            // initialize drawing primitives if needed
			if(RenderSurfaceOld == null)
				InitPrimitives();
			else
				RenderSurfaceOld.DetachFromDevice ();

			RenderSurfaceNew.InitFromBitmap(null,bitmap);  
			RenderSurfaceNew.SurfaceDimensions = szDimensions;
			
			RenderSurfaceNew.AttachToDevice (this);

			// In the end RenderSurfaceOld will have to be attached again in ( m_RenderSurface.AttachToDevice (this) at the end
			
			// End Preparation 
			
			// Start Rendering
			
	
			InitSVGRenderingMembers(svgRenderSettings);
			
			Render ();

			// Closes elements still open in the style collection so the generated body is well
			// formed before it is appended.
			m_ActiveStyleCollection.CloseTags ();

			// End Rendering

			// Start Cleanup

			m_nRenderMode = RenderModeOld;							// revert back to old render mode

			// Add shared styles 
			if(((m_SharedStylesSVG.Count!= 0)||(m_SharedFiltersSVG.Count!= 0)||(m_DerivedStylesSVG.Count != 0))) 
			{
				// The defs block is written only when shared styles, shared filters or derived
				// styles were collected during the render; derived styles are stored as ready-made
				// strings.
				sSVG.Append("<defs>\r\n");
				m_SharedStylesSVG.GetStylesDefinition (ref sSVG);
				m_SharedFiltersSVG.GetFiltersDefinition (ref sSVG);
                
				for(int i =0;i<m_DerivedStylesSVG.Count;i++)
					sSVG.Append((string)m_DerivedStylesSVG[i]);
				sSVG.Append("</defs>\r\n");
			}
			// A non-empty script is wrapped in CDATA so its text is not parsed as SVG markup.
			if(svgRenderSettings.EmbeddedScript != null && svgRenderSettings.EmbeddedScript.Length >0)
			{
				sSVG.Append ("<script>\r\n<![CDATA[\r\n");
				sSVG.Append (svgRenderSettings.EmbeddedScript);
				sSVG.Append ("]]>\r\n</script>\r\n");				
			}
			// add the generated content to the final output 
			sSVG.Append (m_GraphicsSVG.m_sSVG.ToString());
			
			// clear render surface
			RenderSurfaceNew.Clear ();
			RenderSurfaceNew.DetachFromDevice ();

			// if none existing , return to last surface if any
			if(RenderSurfaceOld != null)
				RenderSurfaceOld.AttachToDevice (this);
			
			// Dropping these references means each SVG render starts with new style state; the
			// device counter is raised again afterwards.
			ClearSVGRenderingMembers();
			// increase device counter used only to keep colors and pattern distinct
			IncreaseDeviceCounter ();
			// End Cleanup
		
		}

		/// <summary>
		/// Builds the root element around RenderSVGContent; a 400x300 size gives viewBox '0 0 400
		/// 300'. When the caller supplies attributes without a viewBox, one is added into the
		/// caller's own collection.
		/// </summary>
		public override string RenderSVGDocument(Size szDimensions, NSVGRenderSettings svgRenderSettings)
		{
			// prepare output
			StringBuilder sSVG = new StringBuilder();
			if(svgRenderSettings.AddSVGHeader)
			{
				sSVG.Append ("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n" +
					"<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 20001102//EN\"\r\n" +
					"\"http://www.w3.org/TR/2000/CR-SVG-20001102/DTD/svg-20001102.dtd\">\r\n");
			}
			// initialize svg viewbox and add user attributes
			if(svgRenderSettings.Attributes == null)
			{
				sSVG.Append ("<svg viewBox='0 0 "+szDimensions.Width.ToString() + " " + szDimensions.Height.ToString() + "' >\r\n");
			}
			else
			{
				sSVG.Append ("<svg ");
				// add a viewbox if a user didn't specify one
				if(svgRenderSettings.Attributes["viewBox"] == null)
					svgRenderSettings.Attributes["viewBox"] = "0 0 "+szDimensions.Width.ToString() + " " + szDimensions.Height.ToString();
				// iterate over user attributes
				foreach(string key in svgRenderSettings.Attributes.Keys)
					sSVG.Append ( key + " = '" + svgRenderSettings.Attributes[key]?.ToString() + "' ");
				sSVG.Append (">\r\n");
			}
			// ok ! render !!
			RenderSVGContent(szDimensions, svgRenderSettings, ref sSVG);
			// finalize
			sSVG.Append("</svg>");
			return sSVG.ToString ();
		}
		

		/// <summary>
		/// The same object is stored both in the base image map field and in the typed field used
		/// by the ImageMap branches.
		/// </summary>
		public override void CreateImageMap()
		{
			m_ImageMapGDI = new NImageMap ();
			m_ImageMap = m_ImageMapGDI;
		}

		/// <summary>
		/// Rendering in ImageMap mode is how hit regions are collected, so one full render pass
		/// runs against a Graphics made by the surface for this purpose and disposed right after.
		/// </summary>
		public override void UpdateImageMap (Size szControlDimensions)
		{
			
			m_ImageMapGDI.Reset ();

			// remember if we are creating a hit mark render surface
			bool bRenderTempSurface = false;
			DeviceRenderMode RenderModeOld = m_nRenderMode;	

			// as the only way to find the bounding rectangle is by rendering
			// it is suggested to render the first pass onto a small bitmap size(1,1)

			m_nRenderMode=DeviceRenderMode.ImageMap;	

			// create a temporary 1-pixel-size bitmap surface, if there is no current surface
			
			if(m_RenderSurface == null)
			{
				// With no surface, a temporary 1x1 bitmap surface sized to the control is used and
				// the primitives are built; afterwards the field is set back to null rather than
				// disposed.
				NBitmapRenderSurface RenderSurface= new NBitmapRenderSurface(this);
				RenderSurface.InitFromBitmap(null,new Bitmap (1,1, System.Drawing.Imaging.PixelFormat.Format32bppArgb));
				RenderSurface.SurfaceDimensions = szControlDimensions;
				InitPrimitives();
				m_RenderSurface = RenderSurface;
				bRenderTempSurface = true;
			}
			
            // render onto surface
			m_Graphics = ((NRenderSurface)m_RenderSurface).CreateGraphicsForImageMap ();
			Render();
			((NRenderSurface)m_RenderSurface).DisposeGraphicsForImageMap (m_Graphics);
			 
			// decalre we are done
			m_nRenderMode = RenderModeOld;

			// Clean up the temporary surface
			if(bRenderTempSurface)
				m_RenderSurface = null;
			
			// Marked valid only after a complete pass; Reset at the start clears the previous
			// regions.
			m_ImageMapGDI.m_bValid = true;
		}

		public override RenderDevice GetDeviceType ()
		{
			return RenderDevice.GDI ;
		}

		/// <summary>
		/// Hook for subclasses to draw; this base version draws nothing, so Render alone only trims
		/// caches.
		/// </summary>
		public virtual void OnRender()
		{
		}

		/// <summary>
		/// Each call replaces every primitive; the text and frame-text drawers share one HTML
		/// parser and one parser context.
		/// </summary>
		public virtual void InitPrimitives()
		{
			Line = new NLine (this);
			Polygon  = new NPolygon(this);
			Pie = new NPie(this);		
			RingSegment = new NRingSegment (this);
			SmoothEdgeRect = new NSmoothEdgeRect (this);
			
			SmoothEdgeBar = new NSmoothEdgeBar (this);
			
			CutEdgeRect = new NCutEdgeRect(this);
			
			CutEdgeBar = new NCutEdgeBar (this);
			
			Diamond = new NDiamond(this);
			
			Ellipse = new NEllipse(this);
			
			Pentagram = new NPentagram (this);
			
			Rectangle = new NRectangle(this);
			
			Triangle = new NTriangle(this);
			
			InvertedTriangle = new NInvertedTriangle (this);
			
			IntersectedTriangle = new NIntersectedTriangle (this);
			
			Cross = new NCross(this);
			
			DiagonalCross = new NDiagonalCross (this);
			
			PathLine = new NPathLine (this);
			
			TubeElbow = new NTubeElbow (this);
			
			FrameRectangle = new NFrameRectangle (this);
			
			ImageFrameRectangle = new NImageFrameRectangle(this);
			
			ShapeBase = new NShapeBase(this);
			
			TextLineDrawer = new NTextLineDrawer(this);
			
			TextDrawer = new NTextDrawer(this);
			TextDrawer.m_HTMLParser = new NHTMLParser ();
			TextDrawer.m_HTMLParserContext = new NHTMLParserContext ();
			
			FrameTextDrawer = new NFrameTextDrawer (this);
			FrameTextDrawer.m_HTMLParser=TextDrawer.m_HTMLParser;
			FrameTextDrawer.m_HTMLParserContext=TextDrawer.m_HTMLParserContext;
			

		}

		/// <summary>
		/// Caches are trimmed after every render, so objects not used during this pass can be
		/// released.
		/// </summary>
		public override void Render ()
		{
			
			OnRender();
			DisposeUnusedObjects ();
		}

		// --------------------- Filter rendering functions

		internal void PrepareFilters(ref ZenlaRen.GraphicsCore.NImageFiltersCollection filtersCollection,
									 NFilterContext filterContext, ref NShapeRenderInfo info, NShapeBase shape)
		{
			// Sizes the filter buffers to the shape's width and height plus the largest extra
			// margin any filter in the collection needs.
			filterContext.Adapt(new System.Drawing.Size((int)info.w,(int)info.h),filtersCollection.GetMaxRequiredExtraBitmapSize ());
			
		}

		/// <summary>
		/// Initalize members used in SVG mode rendering
		/// </summary>
		protected void InitSVGRenderingMembers(NSVGRenderSettings svgRenderSettings)
		{
			// The same render, fill and stroke style instances go into both the entity style and
			// the style collection; the collection order is transform, optional interactivity and
			// anchor, render, font, fill, then stroke.
			m_GraphicsSVG = new NGraphicsSVG(this);
			
			m_SVGRenderSetting = svgRenderSettings;
			
			m_ActiveStrokeStyleSVG = new NActiveStrokeStyleSVG(this);
			m_ActiveFillStyleSVG = new NActiveFillStyleSVG (this);
			m_ActiveFontStyleSVG = new NActiveFontStyleSVG(this);
			m_ActiveRenderStyleSVG = new NActiveRenderStyleSVG(this);
			m_ActiveTransformStyleSVG = new NActiveTransformStyleSVG(this);
			if(m_SVGRenderSetting.EnableInteractivity)
			{
				m_ActiveInteractivityStyleSVG = new NActiveInteractivityStyleSVG (this);
				m_ActiveAnchorStyleSVG = new NActiveAnchorStyleSVG(this);
			}
			m_SharedStylesSVG = new NSharedStylesSVG (this);
			m_SharedFiltersSVG = new NSharedFiltersSVG(this);
			m_DerivedStylesSVG = new ArrayList ();
			
			m_ActiveEntityStyleSVG = new NActiveEntityStyleSVG(this);

			m_ActiveEntityStyleSVG.m_Styles.Add (m_ActiveRenderStyleSVG);
			m_ActiveEntityStyleSVG.m_Styles.Add (m_ActiveFillStyleSVG);
			m_ActiveEntityStyleSVG.m_Styles.Add (m_ActiveStrokeStyleSVG);


			m_ActiveStyleCollection= new NActiveStyleCollectionSVG(this);
			m_ActiveStyleCollection.m_Styles.Add (m_ActiveTransformStyleSVG);
			if(m_SVGRenderSetting.EnableInteractivity)
			{
				m_ActiveStyleCollection.m_Styles.Add (m_ActiveInteractivityStyleSVG);
				m_ActiveStyleCollection.m_Styles.Add (m_ActiveAnchorStyleSVG);
			}
			m_ActiveStyleCollection.m_Styles.Add (m_ActiveRenderStyleSVG);
			m_ActiveStyleCollection.m_Styles.Add (m_ActiveFontStyleSVG);
			m_ActiveStyleCollection.m_Styles.Add (m_ActiveFillStyleSVG);
			m_ActiveStyleCollection.m_Styles.Add (m_ActiveStrokeStyleSVG);

		
		}

		/// <summary>
		/// After this, SVG-mode calls need InitSVGRenderingMembers again before they can run.
		/// </summary>
		protected void ClearSVGRenderingMembers()
		{
			m_GraphicsSVG = null;
			
			m_SVGRenderSetting= null;

			m_ActiveStrokeStyleSVG = null;
			m_ActiveFillStyleSVG =null;
			m_ActiveFontStyleSVG = null;
			m_ActiveRenderStyleSVG = null;
			m_ActiveTransformStyleSVG = null;	
			m_ActiveInteractivityStyleSVG = null;
			m_ActiveAnchorStyleSVG = null;

			m_ActiveEntityStyleSVG = null;
			m_ActiveStyleCollection = null;

			m_SharedStylesSVG = null;	
			m_SharedFiltersSVG = null;			
			m_DerivedStylesSVG = null;		
		}

		/// <summary>
		/// The new Graphics copies the device's smoothing mode; the caller owns it and must dispose
		/// it.
		/// </summary>
		internal Graphics CreateGraphicsFromImage(Bitmap bitmap)
		{
			Graphics g;
			
			g = Graphics.FromImage (bitmap);
			g.SmoothingMode = m_Graphics.SmoothingMode;
			
			return g;
		}

		/// <summary>
		/// Copies the bitmap into the filter context's source buffer at the output-rect offset,
		/// leaving room for filters that spread past the edges, runs the filters between LockBits
		/// and UnlockBits, then copies the same area back over the cleared original.
		/// </summary>
		internal void ApplyImageFiltersToBitmap(ZenlaRen.GraphicsCore.NImageFiltersCollection filtersCollection,ZenlaRen.GraphicsCore.NBitmap bitmap)
		{
			ZenlaRen.GraphicsCore.NFilterContext context;
			context = m_FilterContext;
			
			// the source and destination rect
			RectangleF srcRect = new RectangleF(0,0,bitmap.Width,bitmap.Height);
			// One pixel larger in each direction: a 100x50 bitmap sizes the context for 101x51
			// plus the filters' extra margin.
			RectangleF desRect = new RectangleF(0,0,bitmap.Width+1,bitmap.Height+1);
			
			// the shape envolving rect
			NShapeRenderInfo info = new NShapeRenderInfo (desRect);
			context.Adapt(new System.Drawing.Size((int)info.w,(int)info.h),filtersCollection.GetMaxRequiredExtraBitmapSize ());
			
			// the virtual rect that will be used
			RectangleF virtualRect = new RectangleF(context.OutputRect.Left,context.OutputRect.Top,bitmap.Width,bitmap.Height);
			
			//  draw to the temporary bitmap the shape
			Graphics g2 = Graphics.FromImage (context.SrcBitmap.Bitmap);
			// Draws at the context's output offset so the shape sits inside the filter margin.
			g2.DrawImage(bitmap.Bitmap,virtualRect, srcRect,GraphicsUnit.Pixel);
			g2.Dispose ();

			// convert input color to processing mode
			context.LockBits ();
			// bitmap filters 
			filtersCollection.ApplyFilters(context);
			// convert back from processing mode
			context.UnlockBits ();

			// clear the original bitmap from contents
			Graphics g =Graphics.FromImage (bitmap.Bitmap);
			g.Clear (Color.FromArgb(0,0,0,0));
		
			// Project back to device space
			g.InterpolationMode = InterpolationMode.NearestNeighbor;
			// SourceCopy writes the filtered alpha as-is instead of blending it over the cleared
			// pixels, and nearest-neighbour sampling keeps the 1:1 copy from being resampled.
			g.CompositingMode=CompositingMode.SourceCopy;
			g.CompositingQuality=CompositingQuality.AssumeLinear;
			g.DrawImage(context.SrcBitmap.Bitmap,srcRect, virtualRect,GraphicsUnit.Pixel);
			g.Dispose ();

		}
	}
}
