/*
 * Draws a rectangular image frame made of four corner components and four edge components, through
 * GDI+ and through the device's SVG graphics. The caller sets m_ImageFrameProperties and m_Device,
 * then calls CreateImageFrameComponents to build the corners and edges, then ConfigureDrawer to
 * link them, set their edge percents and fill the component collection. Each draw method
 * repositions that collection to a rectangle before it builds paths from it. Shadows and light
 * effects are rendered into bitmaps, kept in the device's shared bitmap store under keys built
 * from the frame properties, and then drawn piece by piece by the collection.
 */
namespace ZenlaRen.Graphics2D.Shapes.ImageBorders {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using ZenlaRen.GraphicsCore;
	using ZenlaRen.Graphics2D;
	using ZenlaRen.Utility;

	/// <summary>
	/// Base class for drawing image frames.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NImageFrameDrawerBase {
		/// <summary>Image frame properties.</summary>
		public NImageFrameBase m_ImageFrameProperties;

		/// <summary>Graphics device.</summary>
		public NGraphicsDeviceGDI m_Device;

		/// <summary>Frame rectangle.</summary>
		public RectangleF m_Rect;

		/// <summary>Whether drawing should exclude inner path.</summary>
		public bool m_bExcludeInnerPath;

		/// <summary>Whether frame background should be drawn.</summary>
		public bool m_bDrawFrameBackground;

		/// <summary>Frame background rectangle.</summary>
		public RectangleF m_BackgroundRect;

		/// <summary>Whether shadow should be drawn.</summary>
		public bool m_bDrawShadow;

		/// <summary>Whether filling should be drawn.</summary>
		public bool m_bDrawFilling;

		/// <summary>Whether light effect should be drawn.</summary>
		public bool m_bDrawLightEffect;

		/// <summary>Whether to invert light effect.</summary>
		public bool m_bInvertLightEffect;

		/// <summary>Components of image frame.</summary>
		protected NImageFrameComponentCollection m_ImageFrameComponents;

		/// <summary>Left top corner.</summary>
		protected NImageFrameCorner m_LeftTopCorner;

		/// <summary>Right top corner.</summary>
		protected NImageFrameCorner m_RightTopCorner;

		/// <summary>Left bottom corner.</summary>
		protected NImageFrameCorner m_LeftBottomCorner;

		/// <summary>Right bottom corner.</summary>
		protected NImageFrameCorner m_RightBottomCorner;

		/// <summary>Top edge.</summary>
		protected NImageFrameEdge m_TopEdge;

		/// <summary>Right edge.</summary>
		protected NImageFrameEdge m_RightEdge;

		/// <summary>Bottom edge.</summary>
		protected NImageFrameEdge m_BottomEdge;

		/// <summary>Left edge.</summary>
		protected NImageFrameEdge m_LeftEdge;

		/// <summary>
		/// Constructs image frame drawer base.
		/// </summary>
		public NImageFrameDrawerBase() {
			// The collection exists from construction, but it stays empty and the corner and edge
			// fields stay null until CreateImageFrameComponents and ConfigureDrawer have run.
			m_ImageFrameComponents = new NImageFrameComponentCollection();
		}

		/// <summary>
		/// Draws the image frame in SVG.
		/// </summary>
		public void DrawSVG() {
			// Drawing happens only when the active SVG fill style is valid or the first stroke
			// style slot is valid. The style collection is applied before any path is emitted so
			// that the paths carry the active style.
			if(m_Device.m_ActiveFillStyleSVG.m_bStyleValid || m_Device.m_ActiveStrokeStyleSVG.m_arrStrokeStyleValid[0]) { 
				m_Device.m_ActiveStyleCollection.ApplyStyle();
				// DrawFillingInternalSVG does not reposition the components itself, so they are
				// moved to m_Rect here first.
				m_ImageFrameComponents.Reposition(ref m_Rect);
				DrawFillingInternalSVG();
			}
		}

		/// <summary>
		/// Draws the image frame.
		/// </summary>
		public void Draw() {
			// The fill is drawn before the light effect so that the light effect lands on top of
			// it. Each step checks its own flags. The shadow is not part of this sequence and has
			// to be drawn separately through DrawShadow.
			DrawFilling();
			DrawLightEffect();
		}

		/// <summary>
		/// Draws the image frame outlines.
		/// </summary>
		public void DrawLines() {
			// Without a valid pen in slot 0 the method returns before any path is built.
			if (!m_Device.m_ActivePen.IsValid(0)) {
				return;
			}

			Pen pen = m_Device.m_ActivePen.PrimaryPen;
			Graphics graphics = m_Device.m_Graphics;

			NPathArray outerPaths = null;
			NPathArray innerPaths = null;

			// This repositions the components to m_Rect and builds the outer outline. Inner
			// outlines are built only when m_bExcludeInnerPath is set; otherwise innerPaths stays
			// null, which is why it is checked below.
			this.CreatePathsInternal(ref m_Rect, ref outerPaths, ref innerPaths);

			foreach (GraphicsPath outerPath in outerPaths) {
				graphics.DrawPath(pen, outerPath);
			}
			outerPaths.Dispose();

			if (innerPaths != null) {
				foreach (GraphicsPath innerPath in innerPaths) {
					graphics.DrawPath(pen, innerPath);
				}
				innerPaths.Dispose();
			}
		}

		/// <summary>
		/// Draws image frame shadow.
		/// </summary>
		public void DrawShadow() {
			NShadowBase shadow = m_ImageFrameProperties.m_Shadow;

			if (shadow.m_nType == ShadowType.None) {
				return;
			}

			// The components are placed at m_Rect before the shading context is prepared from
			// their corners.
			m_ImageFrameComponents.Reposition(ref m_Rect);

			NShadingDrawContext drawContext = new NShadingDrawContext();
			// The shadow's scale and shadow area feed the context. The light effect instead uses a
			// scale of 1 and no inflation.
			drawContext.m_Scale = shadow.m_Scale;
			drawContext.m_Inflate = shadow.m_ShadowArea;

			PrepareShadingDrawContext(ref drawContext);

			// A zero-width or zero-height bitmap means there is nothing to shade, so no bitmap is
			// created or cached.
			if (drawContext.m_szBitmapSize.Width == 0 || drawContext.m_szBitmapSize.Height == 0) {
				return;
			}

			// The key combines the frame type, the sizes, the light effect size, the shadow's own
			// key and the bitmap size, so a change in any of these gives a separate cache entry.
			string key = CreateShadowBitmapKey(ref drawContext);  

			Bitmap bitmap = GetBitmapFromCache(key);

			// On a cache miss the bitmap is built as a shadow bitmap and stored under this same
			// key, so later calls with equal settings reuse it.
			if (bitmap == null) {
				bitmap = CreateShadingBitmap(ref drawContext, true, true, key);
			}

			// The offset is applied after the key and bitmap are made, so shadows that differ only
			// in offset share one cached bitmap.
			drawContext.Offset(ref shadow.m_Offset);
			m_ImageFrameComponents.DrawShading(m_Device, bitmap, ref drawContext);  

			// When the inner area is not excluded, the context's inner paint rectangle is filled
			// with the active shadow brush so the shadow also spans the frame's interior.
			if (m_bExcludeInnerPath) {
				return;
			}

			RectangleF innerRectangle = drawContext.GetInnerPaintRectangle();

			// An empty or inverted inner rectangle is skipped.
			if ((innerRectangle.Width > 0) && (innerRectangle.Height > 0)) {
				m_Device.m_Graphics.FillRectangle(m_Device.m_ActiveShadowBrush.m_Brush, innerRectangle.Left, innerRectangle.Top, innerRectangle.Width, innerRectangle.Height);
			}
		}  

		/// <summary>
		/// Draws background.
		/// </summary>
		public void DrawBackgroundSVG() {
			// The path holds the background rectangle plus the frame's outer outline; see
			// CreateBackgroundPath.
			GraphicsPath path = CreateBackgroundPath();

			m_Device.m_ActiveFillStyleSVG.SetFillColorStyle(m_ImageFrameProperties.m_BackgroundColor);
			// A null line with width 0 keeps the background from being stroked in SVG.
			m_Device.m_ActiveStrokeStyleSVG.SetLineProperties(null, 0);

			m_Device.m_ActiveStyleCollection.ApplyStyle();

			m_Device.m_GraphicsSVG.DrawPath(path);

			path.Dispose();
		}


		/// <summary>
		/// Draws background.
		/// </summary>
		public void DrawBackground() {
			// This is the GDI+ counterpart of DrawBackgroundSVG. Both the brush and the path are
			// disposed here.
			GraphicsPath path = CreateBackgroundPath();
			SolidBrush brush = new SolidBrush(m_ImageFrameProperties.m_BackgroundColor);

			m_Device.m_Graphics.FillPath(brush, path);
			brush.Dispose();

			path.Dispose();
		}  



		/// <summary>Sets the drawing style.</summary>
		public void ConfigureDrawer() {
			// The flags are reset on every call so that settings from a previous frame type do not
			// carry over. With these defaults, ImageFrameType.None and any type not listed in the
			// switch keep shadow, light effect and filling on, with the inner path excluded.
			m_bDrawShadow = true;
			m_bDrawLightEffect = true;
			m_bDrawFilling = true;
			m_bInvertLightEffect = false;
			m_bExcludeInnerPath = true;

			//Configures corners
			m_LeftTopCorner.m_HorzCorner = m_RightTopCorner;
			// Each corner is linked to its horizontal neighbour in the same row and its vertical
			// neighbour in the same column; for example, left-top pairs with right-top
			// horizontally and with left-bottom vertically.
			m_LeftTopCorner.m_VertCorner = m_LeftBottomCorner;
			m_RightTopCorner.m_HorzCorner = m_LeftTopCorner;
			m_RightTopCorner.m_VertCorner = m_RightBottomCorner;
			m_RightBottomCorner.m_HorzCorner = m_LeftBottomCorner;
			m_RightBottomCorner.m_VertCorner = m_RightTopCorner;
			m_LeftBottomCorner.m_HorzCorner = m_RightBottomCorner;
			m_LeftBottomCorner.m_VertCorner = m_LeftTopCorner;

			// All four corners first get the outer edge percent as their top percent and the inner
			// edge percent as their bottom percent. Some frame types in the switch below then zero
			// selected values.
			m_LeftTopCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
			m_LeftTopCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

			m_RightTopCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
			m_RightTopCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

			m_LeftBottomCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
			m_LeftBottomCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;

			m_RightBottomCorner.m_fTopEdgePercent = m_ImageFrameProperties.m_fOuterEdgePercent;
			m_RightBottomCorner.m_fBottomEdgePercent = m_ImageFrameProperties.m_fInnerEdgePercent;  

			//Adds corners and edges to list
			m_ImageFrameComponents.Clear();
			// Components are added clockwise from the left-top corner, alternating corner and
			// edge. The preceding Clear keeps repeated calls from adding duplicates.
			m_ImageFrameComponents.Add(m_LeftTopCorner);
			m_ImageFrameComponents.Add(m_TopEdge);
			m_ImageFrameComponents.Add(m_RightTopCorner);
			m_ImageFrameComponents.Add(m_RightEdge);
			m_ImageFrameComponents.Add(m_RightBottomCorner);
			m_ImageFrameComponents.Add(m_BottomEdge);
			m_ImageFrameComponents.Add(m_LeftBottomCorner);
			m_ImageFrameComponents.Add(m_LeftEdge);

			switch (m_ImageFrameProperties.m_nType) {
				case ImageFrameType.None:
					return;
				// Bubble masks draw no filling and keep the inner path. The inverted bubble mask
				// also inverts the light effect.
				case ImageFrameType.BubbleMask:
					m_bDrawFilling = false;
					m_bExcludeInnerPath = false;
					return;  
				case ImageFrameType.BubbleMaskInverted:
					m_bDrawFilling = false;
					m_bInvertLightEffect = true;
					m_bExcludeInnerPath = false;
					return;
				// Simple borders keep the default filling but no longer exclude the inner path.
				case ImageFrameType.SimpleBorder:
					m_bExcludeInnerPath = false;
					break;  
				case ImageFrameType.SimpleBorderInverted:
					m_bInvertLightEffect = true;
					m_bExcludeInnerPath = false;
					break;
				// Soap zeroes both percents on the bottom corners, and SoapInverted zeroes them on
				// the top corners.
				case ImageFrameType.Soap:
					m_LeftBottomCorner.m_fTopEdgePercent = 0;
					m_RightBottomCorner.m_fTopEdgePercent = 0;
					m_LeftBottomCorner.m_fBottomEdgePercent = 0;
					m_RightBottomCorner.m_fBottomEdgePercent = 0;
					break;
				case ImageFrameType.SoapInverted:
					m_LeftTopCorner.m_fTopEdgePercent = 0;
					m_RightTopCorner.m_fTopEdgePercent = 0;
					m_LeftTopCorner.m_fBottomEdgePercent = 0;
					m_RightTopCorner.m_fBottomEdgePercent = 0;
					break;
				// Tube types flatten the tube width and the bottom percent on one side's two
				// corners and switch off the light effect on that side's edge.
				case ImageFrameType.TubeRight:
					m_RightTopCorner.m_TubeSize.Width = 0;
					m_RightBottomCorner.m_TubeSize.Width = 0;
					m_RightTopCorner.m_fBottomEdgePercent = 0;
					m_RightBottomCorner.m_fBottomEdgePercent = 0;
					m_RightEdge.m_bDrawLightEffect = false;
					break;
				case ImageFrameType.TubeLeft:
					m_LeftTopCorner.m_TubeSize.Width = 0;
					m_LeftBottomCorner.m_TubeSize.Width = 0;
					m_LeftTopCorner.m_fBottomEdgePercent = 0;
					m_LeftBottomCorner.m_fBottomEdgePercent = 0;
					m_LeftEdge.m_bDrawLightEffect = false;
					break;
				// Both colonial variants apply the tube settings to all four corners together.
				case ImageFrameType.ColonialCorner:
				case ImageFrameType.ColonialCornerInverted:
					ConfigureColonialCornerStyle();
					break;    
				// TriangleSoap zeroes all eight corner percents; RhombusSoap zeroes only the top
				// percents, and RhombusTube zeroes only the bottom percents.
				case ImageFrameType.TriangleSoap:
					m_LeftTopCorner.m_fBottomEdgePercent = 0;
					m_RightTopCorner.m_fBottomEdgePercent = 0;
					m_LeftBottomCorner.m_fBottomEdgePercent = 0;
					m_RightBottomCorner.m_fBottomEdgePercent = 0;
					m_LeftTopCorner.m_fTopEdgePercent = 0;
					m_RightTopCorner.m_fTopEdgePercent = 0;
					m_LeftBottomCorner.m_fTopEdgePercent = 0;
					m_RightBottomCorner.m_fTopEdgePercent = 0;
					break;
				case ImageFrameType.RhombusSoap:
				  	m_LeftTopCorner.m_fTopEdgePercent = 0;
					m_RightTopCorner.m_fTopEdgePercent = 0;
					m_LeftBottomCorner.m_fTopEdgePercent = 0;
					m_RightBottomCorner.m_fTopEdgePercent = 0;
					break;
				case ImageFrameType.RhombusTube:
					m_LeftTopCorner.m_fBottomEdgePercent = 0;
					m_RightTopCorner.m_fBottomEdgePercent = 0;
					m_LeftBottomCorner.m_fBottomEdgePercent = 0;
					m_RightBottomCorner.m_fBottomEdgePercent = 0;
					break;
			}   
		}  

		/// <summary>Creates image frame components.</summary> 
		public virtual void CreateImageFrameComponents() {
			// All sizes come from m_ImageFrameProperties through GetCornerSizes, so the properties
			// must be set before this call.
			SizeF leftTopTubeSize = new SizeF();
			SizeF rightTopTubeSize = new SizeF();
			SizeF leftBottomTubeSize = new SizeF();
			SizeF rightBottomTubeSize = new SizeF();
			SizeF leftTopCornerSize = new SizeF();
			SizeF rightTopCornerSize = new SizeF();
			SizeF leftBottomCornerSize = new SizeF();
			SizeF rightBottomCornerSize = new SizeF();

			GetCornerSizes(ref leftTopTubeSize, ref rightTopTubeSize, ref leftBottomTubeSize, ref rightBottomTubeSize,
				ref leftTopCornerSize, ref rightTopCornerSize, ref leftBottomCornerSize, ref rightBottomCornerSize);
   
			// Calling this again replaces every corner and edge. ConfigureDrawer must then run
			// again, because the collection and the corner links still refer to the old objects.
			m_LeftTopCorner = new NImageFrameCorner(ImageFrameCornerType.LeftTop, leftTopCornerSize, leftTopTubeSize);
			m_RightTopCorner = new NImageFrameCorner(ImageFrameCornerType.RightTop, rightTopCornerSize, rightTopTubeSize);
			m_LeftBottomCorner = new NImageFrameCorner(ImageFrameCornerType.LeftBottom, leftBottomCornerSize, leftBottomTubeSize);
			m_RightBottomCorner = new NImageFrameCorner(ImageFrameCornerType.RightBottom, rightBottomCornerSize, rightBottomTubeSize);
  
			// Each edge spans from a start corner to an end corner in clockwise order: top runs
			// left-top to right-top, right runs right-top to right-bottom, bottom runs
			// right-bottom to left-bottom, and left runs left-bottom to left-top.
			m_TopEdge = new NImageFrameEdge(ImageFrameEdgeType.Top, m_LeftTopCorner, m_RightTopCorner);
			m_RightEdge = new NImageFrameEdge(ImageFrameEdgeType.Right, m_RightTopCorner, m_RightBottomCorner);
			m_BottomEdge = new NImageFrameEdge(ImageFrameEdgeType.Bottom, m_RightBottomCorner, m_LeftBottomCorner);
			m_LeftEdge = new NImageFrameEdge(ImageFrameEdgeType.Left, m_LeftBottomCorner, m_LeftTopCorner);
		}


		/// <summary>Constructs key for light effect.</summary>
		/// <param name="shadingDrawContext">Context for drawing shading.</param>
		/// <returns>Constructed key for light effect.</returns>
		public string CreateLightEffectBitmapKey(ref NShadingDrawContext shadingDrawContext) {
			NKeyCreator keyCreator = new NKeyCreator(0);

			// The "IBL" prefix keeps light effect keys apart from the "IBS" shadow keys held in
			// the same shared bitmap store.
			keyCreator.AddString("IBL");
			keyCreator.AddInt((int)m_ImageFrameProperties.m_nType);
			m_ImageFrameProperties.AddSizesToKey(keyCreator);
			keyCreator.AddColor(m_ImageFrameProperties.m_LightColor);
			keyCreator.AddColor(m_ImageFrameProperties.m_ShadowColor);
			keyCreator.AddInt(m_ImageFrameProperties.m_nLightEffectSize);
			keyCreator.AddSize(shadingDrawContext.m_szBitmapSize);
			return keyCreator.GetKeyString();
		}




		/// <summary>Draws light effect.</summary>
		protected void DrawLightEffect() {
			if (!m_bDrawLightEffect) {
				return;
			}

			// A light effect size of 0 turns the effect off, even when m_bDrawLightEffect is set.
			if (m_ImageFrameProperties.m_nLightEffectSize == 0) {
				return;
			}

			// The components are placed at m_Rect before the context is prepared from them.
			m_ImageFrameComponents.Reposition(ref m_Rect);

			NShadingDrawContext drawContext = new NShadingDrawContext();

			drawContext.m_Scale = new SizeF(1, 1);
			drawContext.m_Inflate = new Size(0, 0);

			PrepareShadingDrawContext(ref drawContext);

			if (drawContext.m_szBitmapSize.Width == 0 || drawContext.m_szBitmapSize.Height == 0) {
				return;
			}

			string key = CreateLightEffectBitmapKey(ref drawContext);  

			Bitmap bitmap = GetBitmapFromCache(key);

			// Nearest-neighbour interpolation is set on the device graphics before the bitmap is
			// drawn, and it stays set after this method returns.
			m_Device.m_Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;

			if (bitmap == null) {
				// A light effect bitmap is the frame drawn in black and then passed through the
				// frame properties' image filters.
				bitmap = CreateShadingBitmap(ref drawContext, true, false, key);
			}

			m_ImageFrameComponents.DrawShading(m_Device, bitmap, ref drawContext);
		}  

		/// <summary>
		/// Returns filter for the shadow.
		/// </summary>
		/// <returns>Filters that blur the shadow.</returns>
		protected NImageFiltersCollection GetShadowFilter() {
			// The blur size equals the shadow area, the same value DrawShadow uses to inflate the
			// context.
			NShadowBase shadow = m_ImageFrameProperties.m_Shadow;

			NImageFiltersCollection collection = new NImageFiltersCollection();

			SizeF blurSize = shadow.m_ShadowArea;
			BlurType type;

			// Round and Soft map to their own blur types. Every other shadow type, Default
			// included, falls back to the default blur.
			switch (shadow.m_nType) { 
				case ShadowType.Default:
					type = BlurType.Default;
					break;
				case ShadowType.Round:
					type = BlurType.Round;
					break;
				case ShadowType.Soft:
					type = BlurType.Soft;
					break;
				default:
					type = BlurType.Default;
					break;
			}   
			collection.Add(new NBlurFilter(type, blurSize, true, true, true, true, true));
			return collection;
		} 

		/// <summary>Constructs key for shadow.</summary>
		/// <param name="shadowDrawContext">Context for drawing shading.</param>
		/// <returns>Constructed key for shadow.</returns>
		protected string CreateShadowBitmapKey(ref NShadingDrawContext shadowDrawContext) {
			NKeyCreator keyCreator = new NKeyCreator(0);

			NShadowBase shadow = m_ImageFrameProperties.m_Shadow;

			keyCreator.AddString("IBS");
			keyCreator.AddInt((int)m_ImageFrameProperties.m_nType);
			m_ImageFrameProperties.AddSizesToKey(keyCreator);
			keyCreator.AddInt(m_ImageFrameProperties.m_nLightEffectSize);
			keyCreator.AddKey(shadow.GetKey());
			keyCreator.AddSize(shadowDrawContext.m_szBitmapSize);
			return keyCreator.GetKeyString();
		}  

		/// <summary>Returns cached bitmap.</summary>
		/// <param name="sKey">Cache key.</param>
		/// <returns>Bitmap from Cache.</returns>
		protected Bitmap GetBitmapFromCache(string sKey) {
			// A missing key gives null. An entry that is not an NSharedBitmap would make the cast
			// throw.
			NSharedBitmap sharedBitmap = (NSharedBitmap) m_Device.m_SharedBitmaps.GetObjectFromSlowKey(sKey);

			if (sharedBitmap == null) {
				return null;
			}

			return sharedBitmap.Bitmap;
		}  

		/// <summary>Creates bitmap for shading.</summary>
		/// <param name="shadingDrawContext">Drawing context of the shading.</param>
		/// <param name="bAddToCache">Whether bitmap should be cached.</param>
		/// <param name="bShadowBitmap">Whether bitmap is shadow bitmap.</param>
		/// <param name="sKey">Key.</param>
		/// <returns>Created bitmap for shading.</returns>
		protected Bitmap CreateShadingBitmap(ref NShadingDrawContext shadingDrawContext, bool bAddToCache, bool bShadowBitmap, string sKey) {
			// Each buffer size is the corner size as grown by the context. Half the growth becomes
			// the margin on that side; for example, a 20-wide corner with a 30-wide buffer gives
			// leftDiff 5.
			SizeF topLeftBufferSize = shadingDrawContext.GetBufferSizeNoOffset(new SizeF(m_LeftTopCorner.m_Rect.Width, m_LeftTopCorner.m_Rect.Height));
			SizeF bottomRightBufferSize = shadingDrawContext.GetBufferSizeNoOffset(new SizeF(m_RightBottomCorner.m_Rect.Width, m_RightBottomCorner.m_Rect.Height));

			NBitmap bitmap = new NBitmap(shadingDrawContext.m_szBitmapSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			float leftDiff = (topLeftBufferSize.Width - m_LeftTopCorner.m_Rect.Width) / 2;
			float topDiff = (topLeftBufferSize.Height - m_LeftTopCorner.m_Rect.Height) / 2;
			float rightDiff = (bottomRightBufferSize.Width - m_RightBottomCorner.m_Rect.Width) / 2;
			float bottomDiff = (bottomRightBufferSize.Height - m_RightBottomCorner.m_Rect.Height) / 2;
			// The frame is drawn inside the bitmap minus its margins. For example, a 100-wide
			// bitmap with leftDiff 5 and rightDiff 5 gives x = 5 and width 90.
			RectangleF rectangle = new RectangleF(
				leftDiff,
				topDiff,
				shadingDrawContext.m_szBitmapSize.Width - leftDiff - rightDiff,
				shadingDrawContext.m_szBitmapSize.Height - topDiff - bottomDiff);

			// If the margins use up the whole bitmap, nothing is drawn. The blank bitmap is still
			// returned, and cached when asked.
			if (rectangle.Width > 0 && rectangle.Height > 0) {
				if (bShadowBitmap) {
					NShadowBase shadow = m_ImageFrameProperties.m_Shadow;
					DrawFrameToBitmap(bitmap.Bitmap, ref rectangle, shadow.m_Color);

					// A solid shadow stays a sharp silhouette in the shadow colour. Every other
					// type is blurred.
					if (shadow.m_nType != ShadowType.Solid) {
						m_Device.ApplyImageFiltersToBitmap(GetShadowFilter(), bitmap);

						// For a non-black shadow colour, the blurred bitmap is refilled with that
						// colour through FastFillNoAlpha between LockBits and UnlockBits. A pure
						// black colour skips this step.
						if ((shadow.m_Color.R != 0) || (shadow.m_Color.G != 0) || (shadow.m_Color.B != 0)) {
							Rectangle imageRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

							bitmap.LockBits(System.Drawing.Imaging.PixelFormat.Format32bppArgb); 
							bitmap.FastFillNoAlpha(Color.FromArgb(0, shadow.m_Color), ref imageRect);
							bitmap.UnlockBits();   
						}
					}
				} else {
					DrawFrameToBitmap(bitmap.Bitmap, ref rectangle, Color.Black);
					m_Device.ApplyImageFiltersToBitmap(m_ImageFrameProperties.GetImageFiltersCollection(),bitmap);
				}
			}

			// Without caching, the bitmap is detached from the NBitmap wrapper and handed to the
			// caller. Both callers in this class ask for caching.
			if (!bAddToCache) {
				return bitmap.Detach();
			}

			// The bitmap is wrapped in a shared entry before the NBitmap lets go of it. The
			// returned bitmap is the one held by the cache entry under sKey.
			NSharedBitmap sharedBitmap = new NSharedBitmap(bitmap.Bitmap);
  
			bitmap.Detach(); 
  
			m_Device.m_SharedBitmaps.AddObject(sKey, sharedBitmap); 
			return sharedBitmap.Bitmap;

		}  

		/// <summary>Prepares draw context for the shading.</summary>
		/// <param name="shadowDrawContext">Draw context for the shading.</param>
		protected void PrepareShadingDrawContext(ref NShadingDrawContext shadowDrawContext) {
			// The order matters: all four draw rectangles must exist before the bitmap size is
			// calculated, and each source rectangle needs both its draw rectangle and that bitmap
			// size.
			m_LeftTopCorner.GetShadowDrawRect(shadowDrawContext, ref shadowDrawContext.m_rcLeftTopCornerDrawRect); 
			m_RightTopCorner.GetShadowDrawRect(shadowDrawContext, ref shadowDrawContext.m_rcRightTopCornerDrawRect);
			m_RightBottomCorner.GetShadowDrawRect(shadowDrawContext, ref shadowDrawContext.m_rcRightBottomCornerDrawRect);
			m_LeftBottomCorner.GetShadowDrawRect(shadowDrawContext, ref shadowDrawContext.m_rcLeftBottomCornerDrawRect);

			shadowDrawContext.CalculateShadowBitmapSize();

			m_LeftTopCorner.GetShadowSrcRect(ref shadowDrawContext.m_rcLeftTopCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcLeftTopCornerSrcRect);
			m_RightTopCorner.GetShadowSrcRect(ref shadowDrawContext.m_rcRightTopCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcRightTopCornerSrcRect);
			m_RightBottomCorner.GetShadowSrcRect(ref shadowDrawContext.m_rcRightBottomCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcRightBottomCornerSrcRect);
			m_LeftBottomCorner.GetShadowSrcRect(ref shadowDrawContext.m_rcLeftBottomCornerDrawRect, ref shadowDrawContext.m_szBitmapSize, ref shadowDrawContext.m_rcLeftBottomCornerSrcRect);
		} 

		/// <summary>
		/// Creates image frame paths.
		/// </summary>
		protected void CreatePathsInternal(
			ref RectangleF rcBounds,
			ref NPathArray arrOuterPaths,
			ref NPathArray arrInnerPaths)
		{
			// The components are repositioned to rcBounds, which can differ from m_Rect;
			// DrawFrameToBitmap passes a rectangle in bitmap space. They stay there until the next
			// Reposition, which is why every drawing method repositions first.
			m_ImageFrameComponents.Reposition(ref rcBounds);

			arrOuterPaths = new NPathArray();
			// Each array starts with one empty path, and the collection then builds into that
			// array.
			arrOuterPaths.Add(new GraphicsPath());
			m_ImageFrameComponents.CreateOuterPaths(arrOuterPaths, m_Device);
			// Closing every figure makes each stroked outline join back to its start.
			arrOuterPaths.CloseAllFigures();

			if (m_bExcludeInnerPath) {
				arrInnerPaths = new NPathArray();
				arrInnerPaths.Add(new GraphicsPath());
				m_ImageFrameComponents.CreateInnerPaths(arrInnerPaths, m_Device);
				arrInnerPaths.CloseAllFigures(); 
			}
		} 

		/// <summary>Draws filling.</summary>
		protected void DrawFilling() {
			// Filling needs both the m_bDrawFilling flag and a valid active brush; BubbleMask
			// types clear the flag.
			if (m_bDrawFilling && m_Device.m_ActiveBrush.m_bValid) {
				m_ImageFrameComponents.Reposition(ref m_Rect);
				DrawFillingInternal(m_Device.m_ActiveBrush.m_Brush);
			}
		}

		/// <summary>Draws filling.</summary>
		protected void DrawFillingInternalSVG() {
			NPathArray paths = new NPathArray();
			paths.Add(new GraphicsPath());
			// When m_bExcludeInnerPath is set, the fill paths leave out the inner area. The caller
			// must already have repositioned the components.
			m_ImageFrameComponents.CreateFillPaths(paths, m_Device, m_bExcludeInnerPath);


			foreach (GraphicsPath outerPath in paths) {
				m_Device.m_GraphicsSVG.DrawPath(outerPath);
			}

			paths.Dispose();
		}

		/// <summary>Draws filling with the specified brush.</summary>
		/// <param name="brush">Brush.</param>
		protected void DrawFillingInternal(Brush brush) {
			// This serves both on-screen drawing and bitmap drawing, because it always paints on
			// m_Device.m_Graphics, which DrawFrameToBitmap temporarily swaps.
			NPathArray paths = new NPathArray();
			paths.Add(new GraphicsPath());
			m_ImageFrameComponents.CreateFillPaths(paths, m_Device, m_bExcludeInnerPath);
			

			foreach (GraphicsPath outerPath in paths) {
				m_Device.m_Graphics.FillPath(brush, outerPath);
			}

			paths.Dispose();
		} 

		/// <summary>
		/// Draws frame to bitmap.
		/// </summary>
		/// <param name="bitmap">Bitmap to draw to.</param>
		/// <param name="rcBounds">Where the frame should be drawn.</param>
		/// <param name="color">Color to draw with.</param>
		protected void DrawFrameToBitmap(Bitmap bitmap, ref RectangleF rcBounds, Color color) {
			Graphics graphics = m_Device.CreateGraphicsFromImage(bitmap);

			NPathArray outerPaths = null;
			NPathArray innerPaths = null;

			// This call repositions the components to rcBounds, which places the fill inside the
			// bitmap's margins.
			CreatePathsInternal(ref rcBounds, ref outerPaths, ref innerPaths);

			// The device graphics is swapped so that DrawFillingInternal renders into the bitmap;
			// it and the brush wrap mode are restored afterwards.
			Graphics savedGraphics = m_Device.m_Graphics;
			m_Device.m_Graphics = graphics;

			WrapMode mode = m_Device.m_ActiveBrush.m_StretchWrapMode;

			// Antialiasing gives soft path edges in the bitmap before any filter runs.
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			graphics.PixelOffsetMode = PixelOffsetMode.Half;


			Brush brush = new SolidBrush(color);

			DrawFillingInternal(brush); 

			brush.Dispose();

			m_Device.m_Graphics = savedGraphics;
			m_Device.m_ActiveBrush.m_StretchWrapMode = mode;
			graphics.Dispose();
		}  

		/// <summary>
		/// Returns corner bitmap.
		/// </summary>
		/// <param name="nCornerType">Type of the corner.</param>
		/// <param name="rcBounds">Rectangle of the bitmap.</param>
		/// <returns>Corner bitmap.</returns>
		public Bitmap GetCornerBitmap(ImageFrameCornerType nCornerType, ref RectangleF rcBounds) {
			// The offset shifts the chosen corner's area to the bitmap origin. For example, with a
			// bounds width of 200 and a right-top corner 30 wide, x shifts by -170, so the
			// corner's span of 170..200 lands at 0..30.
			PointF pointOffset = new PointF(0, 0);

			int nWidth = 0;
			int nHeight = 0;

			switch (nCornerType) { 
				case ImageFrameCornerType.LeftTop:
					pointOffset = new PointF(0, 0);
					// Sizes are rounded to the nearest pixel by adding 0.5 and truncating; for
					// example, 29.6 becomes 30.
					nWidth = (int)(m_LeftTopCorner.m_Rect.Width + 0.5f);
					nHeight = (int)(m_LeftTopCorner.m_Rect.Height + 0.5f);
					break;
				case ImageFrameCornerType.RightTop:
					pointOffset = new PointF(-(rcBounds.Width - m_RightTopCorner.m_Rect.Width),0);
					nWidth = (int)(m_RightTopCorner.m_Rect.Width + 0.5f);
					nHeight = (int)(m_RightTopCorner.m_Rect.Height + 0.5f);
					break;
				case ImageFrameCornerType.RightBottom:
					pointOffset = new PointF(-(rcBounds.Width - m_RightBottomCorner.m_Rect.Width),  -(rcBounds.Height - m_RightBottomCorner.m_Rect.Height));
					nWidth = (int)(m_RightBottomCorner.m_Rect.Width + 0.5f);
					nHeight = (int)(m_RightBottomCorner.m_Rect.Height + 0.5f);
					break;
				case ImageFrameCornerType.LeftBottom:
					pointOffset = new PointF(0, -(rcBounds.Height - m_LeftBottomCorner.m_Rect.Height));
					nWidth = (int)(m_LeftBottomCorner.m_Rect.Width + 0.5f);
					nHeight = (int)(m_LeftBottomCorner.m_Rect.Height + 0.5f);
					break;
			}  

			// A corner with a zero size, or a corner type not listed above, yields null and no
			// bitmap.
			if (nWidth == 0 || nHeight == 0) {
				return null;
			}

			Bitmap cornerBitmap = new Bitmap(nWidth, nHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      
			Graphics graphics = Graphics.FromImage(cornerBitmap);
			graphics.SmoothingMode = SmoothingMode.None;
			graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			graphics.PixelOffsetMode = PixelOffsetMode.Half;

			// The translation also removes rcBounds' own position, so bounds-relative coordinates
			// map onto the small bitmap.
			graphics.TranslateTransform(pointOffset.X - rcBounds.Left, pointOffset.Y - rcBounds.Top);
    
			Graphics savedGraphics = m_Device.m_Graphics;
			m_Device.m_Graphics = graphics;
  
			// The frame's fill effect is activated with no line, so the corner image is filled
			// without an outline.
			m_Device.ActivateFillEffect(m_ImageFrameProperties.m_FillEffect);
			m_Device.ActivateLineProperties((NLinePropertiesBase)null, 0);

			WrapMode oldWrapMode = m_Device.m_ActiveBrush.m_StretchWrapMode;
			// Tile wrapping is used while rendering, and the previous mode is restored afterwards.
			m_Device.m_ActiveBrush.m_StretchWrapMode = WrapMode.Tile;
  
			m_Device.ImageFrameRectangle.m_bDrawFrameBackground = m_bDrawFrameBackground;
			// The device's frame renderer gets a clone of the properties with the light effect
			// size set to 0, so the corner image carries no light effect and this drawer's own
			// properties stay unchanged.
			m_Device.ImageFrameRectangle.m_ImageFrameProperties = (NImageFrameBase)m_ImageFrameProperties.Clone();

			m_Device.ImageFrameRectangle.m_ImageFrameProperties.m_nLightEffectSize = 0;
			// The frame is rendered at m_Rect, while the translation above is based on rcBounds.
			m_Device.ImageFrameRectangle.m_Rect = m_Rect;
			m_Device.ImageFrameRectangle.m_BackgroundRect = m_BackgroundRect;
			m_Device.ImageFrameRectangle.Render();
  
			m_Device.m_ActiveBrush.m_StretchWrapMode = oldWrapMode;
			m_Device.m_Graphics = savedGraphics;
  
			graphics.Dispose();
			// The caller receives a new bitmap and is responsible for it.
			return cornerBitmap;
		}  

		/// <summary>Sets the corner style of the Colonial border.</summary>
		protected void ConfigureColonialCornerStyle() {
			// This combines the TubeLeft and TubeRight settings for all four corners and both side
			// edges.
			m_LeftTopCorner.m_TubeSize.Width = 0;
			m_RightTopCorner.m_TubeSize.Width = 0;
			m_LeftBottomCorner.m_TubeSize.Width = 0;
			m_RightBottomCorner.m_TubeSize.Width = 0;
			m_LeftTopCorner.m_fBottomEdgePercent = 0;
			m_RightTopCorner.m_fBottomEdgePercent = 0;
			m_LeftBottomCorner.m_fBottomEdgePercent = 0;
			m_RightBottomCorner.m_fBottomEdgePercent = 0;
			m_RightEdge.m_bDrawLightEffect = false;
			m_LeftEdge.m_bDrawLightEffect = false;
  
		}   

		/// <summary>
		/// Returns corner sizes.
		/// </summary>
		protected void GetCornerSizes(
			ref SizeF leftTopTubeSize,
			ref SizeF rightTopTubeSize,
			ref SizeF leftBottomTubeSize,
			ref SizeF rightBottomTubeSize,
			ref SizeF leftTopCornerSize,
			ref SizeF rightTopCornerSize,
			ref SizeF leftBottomCornerSize,
			ref SizeF rightBottomCornerSize)
		{
			// Tube sizes pair one side's width with one row's height; for example, the left-top
			// tube is (left tube size, top tube size), and corner sizes pair the left or right
			// corner width with the top or bottom corner height in the same way.
			float nLeftTubeSize = m_ImageFrameProperties.GetLeftTubeSize();
			float nTopTubeSize = m_ImageFrameProperties.GetTopTubeSize();
			float nRightTubeSize = m_ImageFrameProperties.GetRightTubeSize();
			float nBottomTubeSize = m_ImageFrameProperties.GetBottomTubeSize();
			float nTopCornerSize = m_ImageFrameProperties.GetTopCornersHeight();
			float nLeftCornerSize = m_ImageFrameProperties.GetLeftCornersWidth();
			float nRightCornerSize = m_ImageFrameProperties.GetRightCornersWidth();
			float nBottomCornerSize = m_ImageFrameProperties.GetBottomCornersHeight();


			leftTopTubeSize = new SizeF(nLeftTubeSize, nTopTubeSize);
			rightTopTubeSize = new SizeF(nRightTubeSize, nTopTubeSize);
			leftBottomTubeSize = new SizeF(nLeftTubeSize, nBottomTubeSize);
			rightBottomTubeSize = new SizeF(nRightTubeSize, nBottomTubeSize);

			leftTopCornerSize = new SizeF(nLeftCornerSize, nTopCornerSize);
			rightTopCornerSize = new SizeF(nRightCornerSize, nTopCornerSize);
			leftBottomCornerSize = new SizeF(nLeftCornerSize, nBottomCornerSize);
			rightBottomCornerSize = new SizeF(nRightCornerSize, nBottomCornerSize);
		}  

		/// <summary>Creates background path.</summary>
		/// <returns>The constructed background path.</returns>
		protected GraphicsPath CreateBackgroundPath() {
			// The frame rectangle is one unit narrower and shorter than m_Rect; for example, 100
			// by 50 becomes 99 by 49.
			RectangleF frameRect = m_Rect;
			frameRect.Width--;
			frameRect.Height--;

			GraphicsPath path = new GraphicsPath();
			// The four lines trace the background rectangle: down the left side, across the
			// bottom, up the right side and back across the top.
			path.AddLine(
				m_BackgroundRect.Left, 
				m_BackgroundRect.Top, 
				m_BackgroundRect.Left, 
				m_BackgroundRect.Bottom);
			path.AddLine(
				m_BackgroundRect.Left, 
				m_BackgroundRect.Bottom, 
				m_BackgroundRect.Right, 
				m_BackgroundRect.Bottom);

			path.AddLine(
				m_BackgroundRect.Right, 
				m_BackgroundRect.Bottom, 
				m_BackgroundRect.Right, 
				m_BackgroundRect.Top);

			path.AddLine(
				m_BackgroundRect.Right, 
				m_BackgroundRect.Top, 
				m_BackgroundRect.Left, 
				m_BackgroundRect.Top);

			// The outer outline is added only when the reduced rectangle is still positive. Under
			// GraphicsPath's default alternate fill mode, the area inside both shapes is left
			// unfilled, so fills cover the region between the background rectangle and the frame
			// outline.
			if (frameRect.Width > 0 && frameRect.Height > 0) {
				// The components stay positioned at the reduced rectangle after this call.
				m_ImageFrameComponents.Reposition(ref frameRect);
				NPathArray outerPaths = new NPathArray(1);
				m_ImageFrameComponents.CreateOuterPaths(outerPaths, m_Device);
				// Adding with connect set to false keeps the outline as a separate figure rather
				// than joining it to the rectangle's last point.
				path.AddPath(outerPaths[0], false);   
			}

			return path;
		}
	}  
}
