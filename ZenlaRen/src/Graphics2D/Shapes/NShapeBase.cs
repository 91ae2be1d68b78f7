/*
 * Base class for 2D shapes drawn on an NGraphicsDeviceGDI. It sends rendering to GDI+, SVG or
 * image-map output according to the device's render mode. Subclasses supply geometry through
 * RenderFilling, RenderLines, RenderFillingSVG and GeneratePaths. The shared code adds brush
 * calibration, fills outside the paint region, image filters and shadows: solid, soft with a path
 * brush, or blurred through an offscreen bitmap. Every method reads m_Rect and the device's active
 * brush, pen and shadow state. The filter routines briefly replace m_pDevice.m_Graphics so that
 * subclass drawing lands in the filter bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public class NShapeBase : NBasePrimitive
	{
		public NShapeBase( NGraphicsDeviceGDI device ) : base( device )
		{
			m_fElevation = 1;
		}
		
		/// <summary>
		/// Delegates straight to the rectangle's own intersection and ignores any path.
		/// </summary>
		protected PointF RectangleIntersect( PointF pt, NGRectangle rect )
		{
			return rect.IntersectWithRadianLine( pt );
		}

		protected PointF ConvexIntersect( PointF pt, GraphicsPath path, NGRectangle rect, bool flatten )
		{
			// For an empty path, this method and the other intersection helpers return the origin
			// instead of building a polygon.
			if( path.PointCount == 0 )
				return new PointF( 0, 0 );

			NGPolygon polygon = new NGPolygon();

			// Flattening turns curves into line segments with tolerance C_fFlatness. It works on a
			// clone, so the caller's path keeps its curves.
			if( flatten )
			{
				GraphicsPath pathFlattened = (GraphicsPath)path.Clone();
				pathFlattened.Flatten( null, C_fFlatness );
				polygon.RecalcParams( pathFlattened.PathPoints );
				pathFlattened.Dispose();
			}
			else
				polygon.RecalcParams( path.PathPoints );

			// The polygon's centre is set to the centre of the rectangle, not the centre of the
			// path, before the radian-line intersection.
			polygon.CenterPoint = rect.GetCenterPoint();
			
			return polygon.IntersectConvexPolygonWithRadianLine( pt );
		}

		/// <summary>
		/// Same as ConvexIntersect, except that the polygon is built with its constructor and
		/// intersected with the concave-polygon routine.
		/// </summary>
		protected PointF ConcaveIntersect( PointF pt, GraphicsPath path, NGRectangle rect, bool flatten )
		{
			if( path.PointCount == 0 )
				return new PointF( 0, 0 );

			NGPolygon polygon;

			if( flatten )
			{		
				GraphicsPath pathFlattened = (GraphicsPath)path.Clone();
				pathFlattened.Flatten( null, C_fFlatness );
				polygon = new NGPolygon( pathFlattened.PathPoints );
				pathFlattened.Dispose();
			}
			else
				polygon = new NGPolygon( path.PathPoints );

			polygon.CenterPoint = rect.GetCenterPoint();
			
			return polygon.IntersectConcavePolygonWithRadianLine( pt );
		}

		/// <summary>
		/// The path is only checked for being empty. The intersection uses the ellipse inscribed in
		/// rect.
		/// </summary>
		protected PointF EllipseIntersect( PointF pt, GraphicsPath path, NGRectangle rect )
		{
			if( path.PointCount == 0 )
				return new PointF( 0, 0 );

			NGEllipse ellipse = new NGEllipse( rect.RectF );

			return ellipse.IntersectWithRadianLine( pt );
		}

		#region Virtual functions of NBasePrimitive

		public override void Render()
		{
			// A zero or negative width or height draws nothing in any mode.
			if( m_Rect.Width <= 0 || m_Rect.Height <= 0 )
				return;

			switch( m_pDevice.m_nRenderMode )
			{
				case DeviceRenderMode.Graphics:
				{
					// Fill and outline are checked separately, so in GDI+ mode the outline is
					// still drawn when the brush is not valid.
					if( m_pDevice.m_ActiveBrush.m_bValid )
					{
						NPaintInfo pi = new NPaintInfo();
						NShapeRenderInfo info = new NShapeRenderInfo();
						// PreTransform fills info with the size and centre of m_Rect. Brush
						// calibration and the filter path both read these values.
						PreTransform( ref info );

						if( m_pDevice.m_ActiveBrush.m_FillEffect.HasImageFilters() )
							RenderFillingWithFilters( ref pi, ref info );
						else
						{
							m_pDevice.m_ActiveBrush.Calibrate( m_Rect, ref pi, ref info );
							
							RenderFilling( ref pi );

							// When calibration sets the paint-outside bit, the part of m_Rect not
							// covered by pi.PaintRegion is filled with the outside brush. pi is
							// disposed only on this branch.
							if( ( pi.PaintPass & NPaintInfo.C_nPaintOutside ) != 0 )
							{					
								Region outsideRegion = new Region( m_Rect );														
								outsideRegion.Exclude( pi.PaintRegion );									
								m_pDevice.m_Graphics.FillRegion( pi.OutsideBrush, outsideRegion );
								outsideRegion.Dispose();
								pi.Dispose();
							}
						}
					}

					if( m_pDevice.m_ActivePen.IsValid( 0 ) )
						RenderLines();
					break;
				}
				
				case DeviceRenderMode.SVG:
				{
					NActiveFillStyleSVG activeFillStyle = m_pDevice.m_ActiveFillStyleSVG;					
					NActiveStrokeStyleSVG activeStrokeStyle = m_pDevice.m_ActiveStrokeStyleSVG;

					// SVG output is a single draw call: the applied style carries both fill and
					// stroke, so either a valid fill or a valid first stroke is enough.
					if( activeFillStyle.m_bStyleValid || activeStrokeStyle.m_arrStrokeStyleValid[0] )
					{
						NPaintInfo pi = new NPaintInfo();
						NShapeRenderInfo info = new NShapeRenderInfo();
						PreTransform( ref info );

						activeFillStyle.Calibrate( m_Rect, ref pi, ref info );
						m_pDevice.m_ActiveStyleCollection.ApplyStyle();
						RenderFillingSVG( ref pi );
					}
					break;
				}
				
				case DeviceRenderMode.ImageMap:
					// Image-map entries are added only for shapes whose brush is valid.
					if( m_pDevice.m_ActiveBrush.m_bValid )
						AddImageMapShape( m_pDevice.m_ImageMapGDI );
					break;
			}
		}

		public override void RenderShadow( NPathArray arrPaths )
		{
			// Only the first path casts a shadow. It uses orientation 0 and soft shadows are
			// inflated.
			RenderPathShadow( arrPaths[0], ShapeOrientation.Deg0, true );
		}

		public override void Render( NPathArray arrPaths )
		{
			// Only the first path is filled, but every path in the array is stroked.
			RenderPathFilling( arrPaths[0], ShapeOrientation.Deg0 );
			RenderPathsLines( arrPaths );
		}

		public override void GetTransformedPaths( NPathArray arrPaths )
		{
			GeneratePaths( arrPaths, m_Rect );
		}
		
		#endregion Virtual functions of NBasePrimitive
		
		public virtual void RenderShadow()
		{			
			if( m_pDevice.m_nRenderMode == DeviceRenderMode.ImageMap )
				return;
			if( m_pDevice.m_nRenderMode == DeviceRenderMode.Graphics )
			{
				// Image-map mode exits early above. Any mode other than Graphics falls through to
				// the SVG branch below.
				if( !m_pDevice.m_ActiveShadowBrush.IsValid() )
					return;

				NPaintInfo pi = new NPaintInfo();
				NShapeRenderInfo info = new NShapeRenderInfo();
				PreTransform( ref info );
				
				// PreTransform copies m_Rect, so this is a check on the shape's own width and
				// height.
				if( info.w == 0 || info.h == 0 )
					return;

				NShadowBase shadow = m_pDevice.m_ActiveShadowBrush.m_Shadow;

				if( shadow.IsSolid() )
				{
					// A solid shadow reuses the subclass's RenderFilling, with the shadow brush
					// substituted as the paint brush.
					pi.PaintBrush = m_pDevice.m_ActiveShadowBrush.m_Brush;
					RenderFilling( ref pi );
				}
				else if( shadow.m_nType == ShadowType.Soft )
				{
					NPathArray shadowPath = new NPathArray();
					RectangleF shadowRect = m_Rect;
					// RectangleF.Inflate grows each side by the shadow area, so the width grows by
					// twice m_ShadowArea.Width. The path is rebuilt at that size, and
					// RenderPathShadow is told not to inflate it again.
					shadowRect.Inflate( shadow.m_ShadowArea );
					GeneratePaths( shadowPath, shadowRect );
					RenderPathShadow( shadowPath[0], ShapeOrientation.Deg0, false );
					shadowPath.Dispose();
				}
				else
					RenderShadowWithFilters( ref pi, ref info );
			}
			else
			{
				if( m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid )
				{
					NPaintInfo pi = new NPaintInfo();
					NShapeRenderInfo info = new NShapeRenderInfo();
					PreTransform( ref info );
				
					if( info.w == 0 || info.h == 0 )
						return;

					m_pDevice.m_ActiveStyleCollection.ApplyStyle();
					RenderFillingSVG( ref pi );
				}
			}
		}

		/// <summary>
		/// Handles solid and blurred shadows only and never takes the soft path-brush branch. It
		/// does not check the render mode.
		/// </summary>
		public void RenderShadowNoLinearPath()
		{			
			if( !m_pDevice.m_ActiveShadowBrush.IsValid() )
				return;

			NPaintInfo pi = new NPaintInfo();
			NShapeRenderInfo info = new NShapeRenderInfo();
			PreTransform( ref info );

			if( info.w == 0 || info.h == 0 )
				return;

			if( m_pDevice.m_ActiveShadowBrush.m_Shadow.IsSolid() )
			{
				pi.PaintBrush = m_pDevice.m_ActiveShadowBrush.m_Brush;
				RenderFilling( ref pi );
			}
			else
				RenderShadowWithFilters( ref pi, ref info );
		}

		public void RenderPathShadowNoLinearPath( GraphicsPath path, ShapeOrientation nShapeOrientation )
		{
			if( !m_pDevice.m_ActiveShadowBrush.IsValid() )
				return;
			if( m_Rect.Width == 0 || m_Rect.Height == 0 )
				return;

			NPaintInfo pi = new NPaintInfo();
			NShapeRenderInfo info = new NShapeRenderInfo();
			NShadowBase shadow = m_pDevice.m_ActiveShadowBrush.m_Shadow;

			InitRenderInfo( ref pi, ref info, nShapeOrientation );

			if( shadow.IsSolid() )
				m_pDevice.m_Graphics.FillPath( m_pDevice.m_ActiveShadowBrush.m_Brush, path );
			else
				RenderPathShadowWithFilters( path, ref pi, ref info );
		}
		
		public virtual void RenderPathShadow( GraphicsPath path, ShapeOrientation nShapeOrientation, bool bInflatePath )
		{
			switch( m_pDevice.m_nRenderMode )
			{
				case DeviceRenderMode.Graphics:
				{
					if( !m_pDevice.m_ActiveShadowBrush.IsValid() )
						return;
				
					// Rectangles smaller than one unit cast no shadow here, which is stricter than
					// the zero-size checks elsewhere.
					if( m_Rect.Width < 1 || m_Rect.Height < 1 )
						return;

					NPaintInfo pi = new NPaintInfo();
					NShapeRenderInfo info = new NShapeRenderInfo();
					NShadowBase shadow = m_pDevice.m_ActiveShadowBrush.m_Shadow;

					InitRenderInfo( ref pi, ref info, nShapeOrientation );
					
					if( shadow.IsSolid() )
						m_pDevice.m_Graphics.FillPath( m_pDevice.m_ActiveShadowBrush.m_Brush, path );
					else if( shadow.m_nType == ShadowType.Soft )
					{
						// The path is scaled about the centre of its bounds. For example, bounds
						// 100 wide with a shadow area 20 wide give a factor of 120 / 100 = 1.2, so
						// the width becomes 120 and grows by 10 on each side.
						if( bInflatePath )
						{
							// apply scale on shadow path
							Matrix mxShadow = new Matrix();
						
							RectangleF rect = path.GetBounds();									
							float fCenterX = rect.X + rect.Width / 2;
							float fCenterY = rect.Y + rect.Height / 2;							

							// With Append, the transforms apply in order: move the centre to the
							// origin, scale, then move back. The shadow therefore stays centred on
							// the shape.
							mxShadow.Translate( -fCenterX, -fCenterY, MatrixOrder.Append );
							mxShadow.Scale(
								( rect.Width + shadow.m_ShadowArea.Width ) / rect.Width,
								( rect.Height + shadow.m_ShadowArea.Height ) / rect.Height,                                
								MatrixOrder.Append );
							mxShadow.Translate( fCenterX, fCenterY, MatrixOrder.Append );

							// The clone keeps the caller's path unchanged. It is disposed after
							// the fill under the same bInflatePath condition.
							path = (GraphicsPath)path.Clone();
							path.Transform( mxShadow );

							mxShadow.Dispose();
						}

						// Calibrate configures m_PathBrush for this path, so it must run before
						// the FillPath that uses that brush.
						m_pDevice.m_ActiveShadowBrush.Calibrate( path, info, ref pi );

						m_pDevice.m_Graphics.FillPath( m_pDevice.m_ActiveShadowBrush.m_PathBrush, path );
						if( bInflatePath )
							path.Dispose();
					}
					else
						RenderPathShadowWithFilters( path, ref pi, ref info );
					
					break;
				}
				
				case DeviceRenderMode.SVG:
				{
					// There is no image-map case, so in that mode this method draws nothing.
					RenderPathFillingSVG( path, nShapeOrientation );
					break;
				}
			}
		}

		/// <summary>
		/// The base produces no paths. Subclasses fill arrPaths, usually with path 0 as the shape
		/// outline.
		/// </summary>
		public virtual void GeneratePaths( NPathArray arrPaths, RectangleF rect )
		{
		}

		public virtual bool IsOuterPath( int nPathIndex )
		{
			// Index 0 counts as the main path and every later index as an outer path. This decides
			// which pen RenderPathsLines uses.
			return nPathIndex > 0;
		}

		public virtual PointF GetIntersectPoint( PointF pt, GraphicsPath path, NGRectangle rect )
		{
			if( path.PointCount == 0 )
				return new PointF( 0, 0 );

			// The default intersection always flattens a clone of the path and treats it as a
			// concave polygon.
			GraphicsPath pathFlattened = (GraphicsPath)path.Clone();
			pathFlattened.Flatten( null, C_fFlatness );
			NGPolygon polygon = new NGPolygon( pathFlattened.PathPoints );
			polygon.CenterPoint = rect.GetCenterPoint();
			pathFlattened.Dispose();
			
			return polygon.IntersectConcavePolygonWithRadianLine( pt );
		}

		protected internal virtual void RenderFilling( ref NPaintInfo pi )
		{
		}

		protected internal virtual void RenderFillingSVG( ref NPaintInfo pi )
		{
		}

		protected internal virtual void RenderLines()
		{
		}

		internal virtual NBumpMap GetBumpMap( ref NShapeRenderInfo info )
		{
			return null;
		}

		internal virtual void AddImageMapShape( NImageMap imageMap )
		{
			NPathArray paths = new NPathArray();
			GeneratePaths( paths, m_Rect );

			GraphicsPath path = paths[0];
			// The local first path is flattened in place with tolerance 1.5. Fewer than three
			// points cannot form an area, so no shape is added.
			path.Flatten( null, 1.5f );
			if( path.PointCount > 2 )
			{
				NGPolygon polygon = new NGPolygon( path.PathPoints );
				imageMap.AddShape( polygon );
			}
			 
			paths.Dispose();
		}

		public void RenderPathFillingSVG( GraphicsPath path, ShapeOrientation nShapeOrientation )
		{
			if( !m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid )
				return;

			NPaintInfo pi = new NPaintInfo();
			NShapeRenderInfo info = new NShapeRenderInfo();

			InitRenderInfo( ref pi, ref info, nShapeOrientation );
			m_pDevice.m_ActiveStyleCollection.ApplyStyle();
			m_pDevice.m_GraphicsSVG.DrawPath( path );
		}

		public void RenderPathFilling( GraphicsPath path, ShapeOrientation nShapeOrientation )
		{
			if( !m_pDevice.m_ActiveBrush.m_bValid )
				return;

			NPaintInfo pi = new NPaintInfo();
			NShapeRenderInfo info = new NShapeRenderInfo();

			InitRenderInfo( ref pi, ref info, nShapeOrientation );
			
			if( m_pDevice.m_ActiveBrush.m_FillEffect.HasImageFilters() )
				RenderPathFillingWithFilters( path, ref pi, ref info );
			else
			{
				// Calibration uses m_Rect, not the bounds of the path. Unlike Render, the outside
				// fill covers the path minus the paint region.
				m_pDevice.m_ActiveBrush.Calibrate( m_Rect, ref pi, ref info );
				m_pDevice.m_Graphics.FillPath( m_pDevice.m_ActiveBrush.m_Brush, path );

				if( ( pi.PaintPass & NPaintInfo.C_nPaintOutside ) != 0 )
				{					
					Region outsideRegion = new Region( path );														
					outsideRegion.Exclude( pi.PaintRegion );									
					m_pDevice.m_Graphics.FillRegion( pi.OutsideBrush, outsideRegion );
					outsideRegion.Dispose();
					pi.Dispose();
				}
			}
		}

		internal void PreTransform( ref NShapeRenderInfo info )
		{
			// For example, m_Rect (10, 20, 100, 50) gives wd2 50, hd2 25 and a centre of (60, 45).
			info.w = m_Rect.Width;
			info.h = m_Rect.Height;
			info.wd2 = info.w / 2;
			info.hd2 = info.h / 2;
			info.centerX = m_Rect.X + info.wd2;
			info.centerY = m_Rect.Y + info.hd2;
		}

		protected internal void InitRenderInfo( ref NPaintInfo paintInfo, ref NShapeRenderInfo info, ShapeOrientation nShapeOrientation )
		{
			PreTransform( ref info );

			paintInfo.Angle = GetAngleFromOrientation( nShapeOrientation );
			// At 90 and 270 degrees the width and height of the fill trade places, so the paint
			// scaling is inverted.
			if( nShapeOrientation == ShapeOrientation.Deg90 || nShapeOrientation == ShapeOrientation.Deg270 )
				paintInfo.InvertScaling = true;
		}

		protected internal void RenderPathShadowWithFilters( GraphicsPath path, ref NPaintInfo paintInfo, ref NShapeRenderInfo info )
		{
			NShadowBase shadow = m_pDevice.m_ActiveShadowBrush.m_Shadow;

			// Bitmap for shadow without blur
			SizeF shadowBitmapSize = new SizeF( info.w, info.h );
	
			// virtual Bitmap for shadow 
			NBlurFilter blurFilter = m_pDevice.m_ActiveShadowBrush.m_BlurFilter;
			// The bitmap is enlarged by the extra margin the blur needs, so blurred edges beyond
			// the shape are not cut off.
			Size sizeExtra = blurFilter.GetRequiredExtraBitmapSize();

			NFilterContext filterContext = m_pDevice.m_FilterContext;

			float fImageExtendWidth = shadowBitmapSize.Width + sizeExtra.Width;
			float fImageExtendHeight = shadowBitmapSize.Height + sizeExtra.Height;

			// The size is rounded to whole pixels. For example, a width of 100 plus an extra 20
			// gives 120, so the shape's centre maps to x 60 inside the output rectangle.
			filterContext.Adapt( new Size( (int)( fImageExtendWidth + 0.5f ), (int)( fImageExtendHeight + 0.5f ) ), sizeExtra );

			Graphics grFiltered = m_pDevice.CreateGraphicsFromImage( filterContext.SrcBitmap.Bitmap );
			
			// render path 
			grFiltered.TranslateTransform(
				-info.centerX + fImageExtendWidth / 2 + filterContext.OutputRect.Left,
				-info.centerY + fImageExtendHeight / 2 + filterContext.OutputRect.Top,
				MatrixOrder.Append );

			// The path is filled with the plain shadow brush. Blur and tint are added afterwards
			// on the bitmap pixels.
			grFiltered.FillPath( m_pDevice.m_ActiveShadowBrush.m_Brush, path );
			grFiltered.Dispose();
			
			// Apply filters	
			filterContext.LockBits();

			// When the shadow colour is not pure black, FastFillNoAlpha writes it over the
			// operational rectangle with alpha 0. A black shadow skips this step.
			if( shadow.m_Color.R != 0 || shadow.m_Color.G != 0 || shadow.m_Color.B != 0 )
				filterContext.SrcBitmap.FastFillNoAlpha( Color.FromArgb( 0,  shadow.m_Color ), ref filterContext.OperationalRect );
		
			// Filters work on locked bits. The bitmap is unlocked again before DrawImage reads it.
			blurFilter.ApplyFilter( filterContext );

			filterContext.UnlockBits();

			// Draw filtered image to device 
			RectangleF drawRect = new RectangleF( info.centerX - fImageExtendWidth / 2, info.centerY - fImageExtendHeight / 2, fImageExtendWidth, fImageExtendHeight );
			// The extended bitmap is drawn centred on the shape's centre, so the blur margin
			// spreads evenly around it.
			m_pDevice.m_Graphics.DrawImage( filterContext.SrcBitmap.Bitmap, drawRect, filterContext.OutputRect, GraphicsUnit.Pixel );
		}

		internal void RenderShadowWithFilters( ref NPaintInfo paintInfo, ref NShapeRenderInfo info )
		{
			NShadowBase shadow = m_pDevice.m_ActiveShadowBrush.m_Shadow;

			// Bitmap for shadow without blur
			SizeF shadowBitmapSize = new SizeF( info.w, info.h );
	
			// virtual Bitmap for shadow 
			NBlurFilter blurFilter = m_pDevice.m_ActiveShadowBrush.m_BlurFilter;
			Size sizeExtra = blurFilter.GetRequiredExtraBitmapSize();

			NFilterContext filterContext = m_pDevice.m_FilterContext;

			float fImageExtendWidth = shadowBitmapSize.Width + sizeExtra.Width;
			float fImageExtendHeight = shadowBitmapSize.Height + sizeExtra.Height;

			filterContext.Adapt( new Size( (int)( fImageExtendWidth + 0.5f ), (int)( fImageExtendHeight + 0.5f ) ), sizeExtra );

			Graphics grFiltered = m_pDevice.CreateGraphicsFromImage( filterContext.SrcBitmap.Bitmap );
			
			grFiltered.TranslateTransform(
				-info.centerX + fImageExtendWidth / 2 + filterContext.OutputRect.Left,
				-info.centerY + fImageExtendHeight / 2 + filterContext.OutputRect.Top,
				MatrixOrder.Append );

			// Same steps as RenderPathShadowWithFilters, except that the shape is drawn by the
			// subclass's RenderFilling instead of a given path.
			paintInfo.PaintBrush = m_pDevice.m_ActiveShadowBrush.m_Brush;

			// Switch graphics device temporarily
			Graphics grSave = m_pDevice.m_Graphics;
			// RenderFilling draws to m_pDevice.m_Graphics. Swapping in the bitmap graphics sends
			// it there, and the original is restored before the bitmap graphics is disposed.
			m_pDevice.m_Graphics = grFiltered;
			RenderFilling( ref paintInfo );
			m_pDevice.m_Graphics = grSave;

			grFiltered.Dispose();
			
			// Apply filters	
			filterContext.LockBits();

			if( shadow.m_Color.R != 0 || shadow.m_Color.G != 0 || shadow.m_Color.B != 0 )
				filterContext.SrcBitmap.FastFillNoAlpha( Color.FromArgb( 0,  shadow.m_Color ), ref filterContext.OperationalRect );
		
			blurFilter.ApplyFilter( filterContext );

			filterContext.UnlockBits();

			// Draw filtered image to device 
			RectangleF drawRect = new RectangleF( info.centerX - fImageExtendWidth / 2, info.centerY - fImageExtendHeight / 2, fImageExtendWidth, fImageExtendHeight );
			m_pDevice.m_Graphics.DrawImage( filterContext.SrcBitmap.Bitmap, drawRect, filterContext.OutputRect, GraphicsUnit.Pixel );
		}

		internal void RenderFillingWithFilters( ref NPaintInfo paintInfo, ref NShapeRenderInfo info )
		{
			NImageFiltersCollection imageFilters = m_pDevice.m_ActiveBrush.m_FillEffect.m_ImageFiltersCollection;
			NFilterContext filterContext = m_pDevice.m_FilterContext;

			// PrepareFilters sizes the shared filter context for this shape and the collection
			// before any drawing into SrcBitmap.
			m_pDevice.PrepareFilters( ref imageFilters, filterContext, ref info, this );

			Graphics grFiltered = m_pDevice.CreateGraphicsFromImage( filterContext.SrcBitmap.Bitmap );

			m_pDevice.m_ActiveBrush.Calibrate( m_Rect, ref paintInfo, ref info );
			// The top-left corner of m_Rect maps to the top-left corner of the output rectangle,
			// so the shape sits inside the filter margins.
			grFiltered.TranslateTransform(
				-m_Rect.Left + filterContext.OutputRect.Left,
				-m_Rect.Top + filterContext.OutputRect.Top );

			Graphics grSave = m_pDevice.m_Graphics;
			m_pDevice.m_Graphics = grFiltered;
			
			RenderFilling( ref paintInfo );

			// The device graphics is still swapped at this point, so the outside region is also
			// drawn into the filter bitmap.
			if( (paintInfo.PaintPass & NPaintInfo.C_nPaintOutside) != 0 )
			{
				// render region negation
				Region outsideRegion = new Region( m_Rect );
				outsideRegion.Exclude( paintInfo.PaintRegion );
				
				m_pDevice.m_Graphics.FillRegion( paintInfo.OutsideBrush, outsideRegion );

				outsideRegion.Dispose();
				paintInfo.Dispose();
			}

			grFiltered.Dispose();
			
			m_pDevice.m_Graphics = grSave;
			
			// Apply filters
			filterContext.LockBits();
			imageFilters.ApplyFilters( filterContext );
			filterContext.UnlockBits();

			// Draw filtered image to device 
			DrawFilteredImageToDevice( ref info, filterContext );
		}

		internal void RenderPathFillingWithFilters( GraphicsPath path, ref NPaintInfo paintInfo, ref NShapeRenderInfo info )
		{
			// A zero size returns before the shared filter context is adapted.
			if( info.w == 0 || info.h == 0 )
				return;

			NImageFiltersCollection imageFilters = m_pDevice.m_ActiveBrush.m_FillEffect.m_ImageFiltersCollection;
			NFilterContext filterContext = m_pDevice.m_FilterContext;

			m_pDevice.PrepareFilters( ref imageFilters, filterContext, ref info, this );

			Graphics grFiltered = m_pDevice.CreateGraphicsFromImage( filterContext.SrcBitmap.Bitmap );

			m_pDevice.m_ActiveBrush.Calibrate( m_Rect, ref paintInfo, ref info );

			grFiltered.TranslateTransform(
				-m_Rect.Left + filterContext.OutputRect.Left,
				-m_Rect.Top + filterContext.OutputRect.Top );

			// The path is filled directly on the bitmap graphics, so the device graphics does not
			// need to be swapped here.
			grFiltered.FillPath( m_pDevice.m_ActiveBrush.m_Brush, path );

			if( (paintInfo.PaintPass & NPaintInfo.C_nPaintOutside) != 0 )
			{
				Region outsideRegion = new Region( path );
				outsideRegion.Exclude( paintInfo.PaintRegion );
				
				grFiltered.FillRegion( paintInfo.OutsideBrush, outsideRegion );
				
				outsideRegion.Dispose();
				paintInfo.Dispose();
			}

			grFiltered.Dispose();
					
			// Apply filters
			filterContext.LockBits();
			imageFilters.ApplyFilters( filterContext );
			filterContext.UnlockBits();

			// Draw filtered image to device 
			DrawFilteredImageToDevice( ref info, filterContext );
		}

		internal void DrawFilteredImageToDevice( ref NShapeRenderInfo info, NFilterContext filterContext )
		{
			// The operational rectangle may be larger than the shape because of filter margins. It
			// is centred on the shape's centre and its origin is rounded to whole pixels. For
			// example, centre x 60 and width 121 give (int)(60 - 60.5 + 0.5) = 0.
			float fFilteredWidth = filterContext.OperationalRect.Width;
			float fFilteredHeight = filterContext.OperationalRect.Height;
			RectangleF rectDestination = new RectangleF( (int)( info.centerX - fFilteredWidth / 2 + 0.5f ), (int)( info.centerY - fFilteredHeight / 2 + 0.5f ), fFilteredWidth, fFilteredHeight );
			m_pDevice.m_Graphics.DrawImage( filterContext.SrcBitmap.Bitmap, rectDestination, filterContext.OperationalRect, GraphicsUnit.Pixel );
		}

		internal void RenderPathsLines( ArrayList arrPaths )
		{
			for( int i = 0; i < arrPaths.Count; i++ )
			{
				GraphicsPath path = (GraphicsPath)arrPaths[i];
				if( IsOuterPath( i ) )
				{
					// Pen validity is checked for each path: index 1 is the secondary pen for
					// outer paths and index 0 is the primary pen for the main path.
					if( m_pDevice.m_ActivePen.IsValid( 1 ) )
						m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.SecondaryPen, path );
				}
				else
				{
					if( m_pDevice.m_ActivePen.IsValid( 0 ) )
						m_pDevice.m_Graphics.DrawPath( m_pDevice.m_ActivePen.PrimaryPen, path );
				}
			}
		}

		internal static float GetAngleFromOrientation( ShapeOrientation nShapeOrientation )
		{
			// An orientation whose integer value is 1 gives 0 degrees, 2 gives 90, and each
			// further step adds 90.
			return ( (int)nShapeOrientation - 1 ) * 90;
		}

		#region Fields

		/// <summary>
		/// Bounds of the shape. Every render, shadow and filter method reads them, and callers set
		/// them directly.
		/// </summary>
		public RectangleF m_Rect;
		public float m_fElevation;
		
		/// <summary>
		/// Flattening tolerance used by the intersection helpers.
		/// </summary>
		private const float C_fFlatness = 2;

		#endregion
	}
}
