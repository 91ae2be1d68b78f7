/*
 * Node types that make up the image map tree built by NImageMap. Every node stores a 2D affine
 * transform as six floats. Transform nodes hold shape/sink pairs in object coordinates, and clip
 * nodes hold a clip rect plus a nested collection of nodes. Hit testing maps the screen point back
 * through a node's inverse transform, while HTML output and debug drawing push shape points
 * forward through TransformPoint. Collections walk their nodes last to first for hits, the sink
 * map and HTML, so later-drawn shapes take precedence; they draw first to last.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D
{
	//
	// NImageMapNodeBase
	//
	internal abstract class NImageMapNodeBase
	{

		/// <summary>
		/// Affine coefficients: x' = a00*x + a01*y + a02 and y' = a10*x + a11*y + a12. The
		/// parameterless constructor sets them to identity.
		/// </summary>
		internal float a00;
		internal float a01;
		internal float a02;
		internal float a10;
		internal float a11;
		internal float a12;

		internal abstract NShapeToSink FindHitObject( PointF pt );
		internal abstract void RenderGDI( Graphics g );
		internal abstract void GenerateHTMLMapContents( NHTMLMapContext mapContext , PointF[] clipPolygon );
		internal abstract void FillUNandIDToObjectSinkMap( NUNandIDToObject mapUNandIDToObject );
		internal NImageMapNodeBase()
		{
			a00 = 1.0f;
			a01 = 0.0f;
			a02 = 0.0f;
			a10 = 0.0f;
			a11 = 1.0f;
			a12 = 0.0f;
		}
		internal NImageMapNodeBase( Matrix m )
		{
			SetMatrix( m );
		}

		/// <summary>
		/// Copies the GDI+ elements with the two off-diagonal terms negated and swapped: a01 comes
		/// from elements[1] and a10 from elements[2]. Scales and offsets pass straight through. For
		/// a pure rotation, where elements[2] equals -elements[1], the result maps points the same
		/// way GDI+ does.
		/// </summary>
		internal void SetMatrix( Matrix m )
		{
			float[] elements = m.Elements;

			a00 = elements[0];
			a01 = -elements[1];
			a10 = -elements[2];
			a11 = elements[3];
			a02 = elements[4];
			a12 = elements[5];
		}

		/// <summary>
		/// Inverts the affine map in closed form. Example: a00 = a11 = 2 and a02 = 10 give fDet =
		/// 4, na00 = na11 = 0.5 and na02 = -5, so (30, 4) maps back to (10, 2), which
		/// TransformPoint sends forward to (30, 4) again.
		/// </summary>
		internal PointF InverseTransform( float fX, float fY )
		{
			float fDet = a00 * a11 - a10 * a01;
			// A singular transform returns the origin instead of dividing by zero, so hit tests
			// then probe object point (0, 0).
			if( fDet == 0.0 )
				return new PointF( 0, 0 );
			float na00 = a11 / fDet;
			float na01 = -( a01 / fDet );
			float na02 = ( a01 * a12 - a11 * a02 ) / fDet;
			float na10 = -( a10 / fDet );
			float na11 = a00 / fDet;
			float na12 = -( a00 * a12 - a10 * a02 ) / fDet;
			return new PointF( na00 * fX + na01 * fY + na02, na10 * fX + na11 * fY + na12 );
		}

		internal PointF TransformPoint( float fX, float fY )
		{
			return new PointF( a00 * fX + a01 * fY + a02,
				  a10 * fX + a11 * fY + a12 );
		}
	}

	//
	// NImageMapNodeClip
	//
	internal class NImageMapNodeClip : NImageMapNodeBase
	{
		internal RectangleF				m_clipRect;       // clip rect: in object coordinates
		internal NImageMapNodeCollection	m_arrSubNodes;    // sub-collection

		internal NImageMapNodeClip()
		{
			m_arrSubNodes = new NImageMapNodeCollection();
		}
		internal NImageMapNodeClip( Matrix m ) : base( m )
		{
			m_arrSubNodes = new NImageMapNodeCollection();
		}

		/// <summary>
		/// The inverse-mapped point is used only for the clip rect test; sub-nodes receive the
		/// original screen point and apply their own transforms.
		/// </summary>
		internal override NShapeToSink FindHitObject( PointF pt )
		{
			PointF ptClipTest = InverseTransform( pt.X, pt.Y );
			if( !m_clipRect.Contains( ptClipTest ) )
				return null;
			return m_arrSubNodes.FindHitObject( pt );
		}

		/// <summary>
		/// Only the contained shapes are drawn; the clip rect itself is not drawn.
		/// </summary>
		internal override void RenderGDI( Graphics g )
		{
			m_arrSubNodes.RenderImageMapGDI( g );
		}

		internal override void FillUNandIDToObjectSinkMap( NUNandIDToObject mapUNandIDToObject )
		{
			m_arrSubNodes.FillUNandIDToObjectSinkMap( mapUNandIDToObject );
		}

		/// <summary>
		/// The incoming clipPolygon is replaced by this node's rect corners mapped to screen space,
		/// and sub-nodes clip their areas against that quad.
		/// </summary>
		internal override void GenerateHTMLMapContents( NHTMLMapContext mapContext , PointF[] clipPolygon )
		{
			float	x1 = m_clipRect.X;
			float	x2 = m_clipRect.Right;
			float	y1 = m_clipRect.Y;
			float	y2 = m_clipRect.Bottom;

			clipPolygon = new PointF[4];
			clipPolygon[0] = TransformPoint( x1 , y1 );
			clipPolygon[1] = TransformPoint( x2 , y1 );
			clipPolygon[2] = TransformPoint( x2 , y2 );
			clipPolygon[3] = TransformPoint( x1 , y2 );
			m_arrSubNodes.GenerateHTMLMapContents( mapContext , clipPolygon );
		}
	}

	//
	// NImageMapNodeCollection
	//
	internal class NImageMapNodeCollection : ArrayList
	{
		internal NImageMapNodeCollection() : base()
		{
		}
		// core image map functions

		internal NShapeToSink FindHitObject( PointF pt )
		{
			// Reverse order lets the most recently added node answer first.
			for( int i = this.Count - 1; i >= 0; --i )
			{
				NShapeToSink hitShape = ( ( NImageMapNodeBase )this[i] ).FindHitObject( pt );
				if( hitShape != null )
					return hitShape;
			}
			return null;
		}

		// core renderer

		public void RenderImageMapGDI( Graphics g )
		{
			// Draws in insertion order, so later shapes paint over earlier ones.
			for( int j = Count, i = 0; i < j; i++ )
				( ( NImageMapNodeBase )this[i] ).RenderGDI( g );
		}

		// Unique Numbers to Object Sink Map

		public void FillUNandIDToObjectSinkMap( NUNandIDToObject mapUNandIDToObject )
		{
			// Reverse order, together with the first-entry-wins check in transform nodes, keeps
			// the latest-drawn shape for a repeated number and index.
			for( int i = this.Count - 1; i >= 0; i-- )
			{
				( ( NImageMapNodeBase )this[i] ).FillUNandIDToObjectSinkMap( mapUNandIDToObject );
			}
		}

		// core HTML Map functions

		public void GenerateHTMLMapContents( NHTMLMapContext mapContext , PointF[] clipPolygon )
		{
			// Reverse order writes later-drawn areas first; in an HTML image map the first
			// matching AREA takes precedence, which matches the hit-test order.
			for( int i = this.Count - 1; i >= 0; --i )
			{
				( ( NImageMapNodeBase )this[i] ).GenerateHTMLMapContents( mapContext , clipPolygon );
			}
		}
	}

	//
	// NImageMapNodeTransform
	//
	internal class NImageMapNodeTransform : NImageMapNodeBase
	{
		/// <summary>
		/// NShapeToSink entries in insertion order, with points in object coordinates.
		/// </summary>
		internal ArrayList				m_arrShapes;

		internal NImageMapNodeTransform() : base()
		{
			m_arrShapes = new ArrayList();
		}
		internal NImageMapNodeTransform( Matrix m ) : base( m )
		{
			m_arrShapes = new ArrayList();
		}

		internal override NShapeToSink FindHitObject( PointF pt )
		{
			// The point is brought into object space once, then tested against each shape from
			// last added to first.
			PointF ptHitTest = InverseTransform( pt.X, pt.Y );

			for( int i = m_arrShapes.Count - 1; i >= 0; --i )
			{
				NShapeToSink shapeToSink = ( NShapeToSink )m_arrShapes[i];

				if( shapeToSink.m_Shape.Contains( ptHitTest ) )
				{
					return shapeToSink;
				}
			}
			return null;
		}

		/// <summary>
		/// Debug view: each polygon is mapped to screen space, filled yellow-green and outlined
		/// dark green; each line is drawn blue. Any other shape type is skipped.
		/// </summary>
		internal override void RenderGDI( Graphics g )
		{
			for( int i = 0; i < m_arrShapes.Count; i++ )
			{
				NShapeToSink shapeToSink = ( NShapeToSink )m_arrShapes[i];
				if( shapeToSink.m_Shape is NGPolygon )
				{
					NGPolygon polygon = ( NGPolygon )shapeToSink.m_Shape;
					int nPointCount = polygon.Points.GetLength( 0 );
					PointF[] arrPoints = new PointF[nPointCount];

					for( int j = 0; j < nPointCount; j++ )
					{
						PointF pt = polygon.Points[j];
						arrPoints[j] = TransformPoint( pt.X, pt.Y );
					}

					g.FillPolygon( Brushes.YellowGreen, arrPoints );
					g.DrawPolygon( Pens.DarkGreen, arrPoints );
				}
				else if( shapeToSink.m_Shape is NGLine )
				{
					NGLine line = ( NGLine )shapeToSink.m_Shape;
					PointF pt1 = TransformPoint( line.m_ptPoint1.X, line.m_ptPoint1.Y );
					PointF pt2 = TransformPoint( line.m_ptPoint2.X, line.m_ptPoint2.Y );
					g.DrawLine( Pens.Blue, pt1, pt2 );
				}
			}
		}

		//
		// unique numbers to object sink map
		//

		internal override void FillUNandIDToObjectSinkMap( NUNandIDToObject mapUNandIDToObject )
		{
			for( int i = m_arrShapes.Count - 1; i >= 0; --i )
			{
				NShapeToSink shapeToSink = ( NShapeToSink )m_arrShapes[i];
				int nUN = shapeToSink.m_EventSink.GetUniqueNumber();

				// An entry is added only when the map has nothing yet for this unique number and
				// index, so duplicates keep the first one met.
				if( mapUNandIDToObject.GetByUnAndID( shapeToSink.m_EventSink.GetUniqueNumber(),
					shapeToSink.m_nIndex ) == null )
				{
					mapUNandIDToObject.AddObject( nUN,
						shapeToSink.m_nIndex, shapeToSink.m_EventSink );
				}
			}
		}

		//
		// HTML map
		//

		internal override void GenerateHTMLMapContents( NHTMLMapContext mapContext , PointF[] clipPolygon )
		{
			PointF[] shapePoints = null;
			for( int idxShape = m_arrShapes.Count - 1; idxShape >= 0; idxShape-- )
			{
				NShapeToSink	shapeToSink = ( NShapeToSink )m_arrShapes[idxShape];
				// Shapes whose sink and index have no map content are not written.
				if( !mapContext.IsEmpty( shapeToSink.m_EventSink , shapeToSink.m_nIndex ) )
				{
					if( shapeToSink.m_Shape is NGLine )
					{
						// A line has no area, so it is widened into a four-point band before
						// becoming a polygon.
						shapePoints = GetPolygonFromLine( ( NGLine )shapeToSink.m_Shape );
					}
					else if( shapeToSink.m_Shape is NGPolygon )
					{
						// A clone is taken because the points are transformed in place below and
						// must not change the stored shape.
						shapePoints = ( PointF[] )( ( NGPolygon )shapeToSink.m_Shape ).Points.Clone();
					}
					int	nShapePointCount = shapePoints.GetLength( 0 );
					if( nShapePointCount > 0 )
					{
						// Transform shape points into 2D
						for( int iShapePoint = 0; iShapePoint < nShapePointCount; ++iShapePoint )
						{
							PointF	pt = shapePoints[iShapePoint];
							shapePoints[iShapePoint] = TransformPoint( pt.X , pt.Y );
						}

						//Clip the polygon to the valid view region
						if( clipPolygon != null )
						{
							// The area is cut to the convex clip quad; a null result means nothing
							// usable remains, and no AREA is written for the shape.
							ArrayList	list = new NGPolygon( shapePoints ).ClipByConvexPolygon( clipPolygon );

							if( list == null ) //If Image Map Polygon is om the clipped region, or degenerated
								continue;

							shapePoints = ( PointF[] )list.ToArray( typeof( PointF ) );
						}

						GeneratePolygonHTML( mapContext , shapeToSink.m_EventSink , shapeToSink.m_nIndex , shapePoints );
					}
				}
			}
		}

		/// <summary>
		/// Writes one polygon AREA tag, with each coordinate truncated toward zero by the int cast.
		/// Points (10.7, 20.2) and (30, 40) give COORDS="10 20, 30 40", followed by the sink's
		/// attributes and '&gt;'.
		/// </summary>
		internal static void GeneratePolygonHTML( NHTMLMapContext mapContext , INObjectEventSink objectEventSink ,
			int nID , PointF[] arrPoints )
		{
			TextWriter writer = mapContext.HTMLMap;
			int i = 0;
			int n = arrPoints.GetLength( 0 ) - 1;
			writer.Write( "<AREA SHAPE=\"poly\" COORDS=\"" );
			for( ; i < n; ++i )
			{
				writer.Write( ( ( int )arrPoints[i].X ).ToString() );
				writer.Write( " " );
				writer.Write( ( ( int )arrPoints[i].Y ).ToString() );
				writer.Write( ", " );
			}
			writer.Write( ( ( int )arrPoints[i].X ).ToString() );
			writer.Write( " " );
			writer.Write( ( ( int )arrPoints[i].Y ).ToString() );
			writer.Write( '"' );
			// Generate Element Tags
			writer.WriteLine( mapContext.GetElementAttributes( objectEventSink , nID ) + ">" );
		}

		#region GetPolygonFromLine
		/// <summary>
		/// Builds a band two units to each side of the line. For (0,0)-(10,0): dx = 10, nx = -2
		/// after scaling, ny = 0, giving (0,-2), (10,-2), (10,2), (0,2). A zero-length line skips
		/// normalising, and all four points collapse onto the endpoint.
		/// </summary>
		internal static PointF[] GetPolygonFromLine( NGLine line )
		{
			float	dx = line.m_ptPoint2.X - line.m_ptPoint1.X;
			float	dy = line.m_ptPoint2.Y - line.m_ptPoint1.Y;

			// normal direction
			float	nx = -dx;
			float	ny = +dy;

			// normalize (dx, dy)
			float	fLengthSqr = ( float )Math.Sqrt( ny * ny + nx * nx );
			if( fLengthSqr > 0.0 )
			{
				ny /= fLengthSqr;
				nx /= fLengthSqr;
			}
			// multiply second by 2 ...
			ny *= 2.0f;
			nx *= 2.0f;

			PointF[]	arrPoints = new PointF[4];

			arrPoints[0].X = line.m_ptPoint1.X + ny;
			arrPoints[0].Y = line.m_ptPoint1.Y + nx;

			arrPoints[1].X = line.m_ptPoint2.X + ny;
			arrPoints[1].Y = line.m_ptPoint2.Y + nx;

			arrPoints[2].X = line.m_ptPoint2.X - ny;
			arrPoints[2].Y = line.m_ptPoint2.Y - nx;

			arrPoints[3].X = line.m_ptPoint1.X - ny;
			arrPoints[3].Y = line.m_ptPoint1.Y - nx;

			return arrPoints;
		}
		#endregion GetPolygonFromLine

	}

}
