/*
 * Records hit-test regions as a tree of nodes while a chart is drawn, then answers queries against
 * that tree. Each shape is appended to the last transform node of the active collection and tagged
 * with the current event sink and sink ID. When the matrix changes, that last node is either
 * rewritten (if it has no shapes yet) or followed by a new one. SetClipRect opens a clip node
 * whose sub-collection stays active until ResetClipRect returns to the root. Hit lookups, the
 * unique-number map, HTML output and the debug GDI drawing all start from the root collection.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NImageMap : NImageMapBase
	{
		internal NImageMapNodeCollection		m_arrNodes;               // root collection
		internal NImageMapNodeCollection		m_ActiveCollection;          // actual collection
		internal Matrix						m_CurrentMatrix;             // current transformation matrix
		internal ArrayList					m_MatrixStack;               // matrix stack
		/// <summary>
		/// Stamped, with m_nCurrentSinkID, onto every shape AddShape records, so a later hit on
		/// that shape resolves to this sink and index.
		/// </summary>
		internal INObjectEventSink			m_CurrentEventSink;
		internal int						m_nCurrentSinkID;

		public NImageMap()
		{
			m_CurrentMatrix = new Matrix();
			m_MatrixStack = new ArrayList();
			m_arrNodes = new NImageMapNodeCollection();
			// The root starts with one identity transform node, so AddShape and ApplyTransform
			// have a last node to use on an empty map.
			m_arrNodes.Add( new NImageMapNodeTransform() );
			m_ActiveCollection = m_arrNodes;
		}

		/// <summary>
		/// Releases the current matrix and every clone saved on the matrix stack.
		/// </summary>
		public override void Dispose()
		{
			m_CurrentMatrix.Dispose();
			DisposeMatrixStack();
		}

		#region Hits
		public override NEventSinkDescription GetEventSinkDescriptionFromPoint( int nX, int nY )
		{
			// The point is in screen coordinates; nodes added later are tested first, so the
			// topmost recorded shape wins.
			NShapeToSink hitShape = m_arrNodes.FindHitObject( new PointF( nX, nY ) );
			if( hitShape != null )
			{
				return new NEventSinkDescription( hitShape.m_EventSink , hitShape.m_nIndex );
			}
			// A miss yields a description with a null sink and index 0.
			return new NEventSinkDescription( ( INObjectEventSink )null , 0 );
		}
		#endregion Hits

		#region Map Handling
		public override void Clear()
		{
			Reset();
		}
		public override void Reset()
		{
			m_bValid = false;
			m_ActiveCollection = m_arrNodes;
			m_CurrentMatrix.Reset();
			// Clearing and re-adding the identity node restores the same starting state the
			// constructor builds.
			m_arrNodes.Clear();
			m_arrNodes.Add( new NImageMapNodeTransform() );
			// Saved clones are disposed before Clear drops them from the list.
			DisposeMatrixStack();
			m_MatrixStack.Clear();
			m_bValid = false;
		}
		#endregion Map Handling

		#region Generate Low-Level ObjectEventSink Map
		public override NUNandIDToObject GetUNandIDToObjectSinkMap()
		{
			NUNandIDToObject mapUNandIDToObject = new NUNandIDToObject();
			m_arrNodes.FillUNandIDToObjectSinkMap( mapUNandIDToObject );
			return mapUNandIDToObject;
		}
		#endregion Generate Low-Level ObjectEventSink Map

		#region Generate HTML Map
		public override void GenerateHTMLMapContents( NHTMLMapContext mapContext )
		{
			m_arrNodes.GenerateHTMLMapContents( mapContext, null );
		}
		#endregion Generate HTML Map


		#region Image Map Handling
		public void RenderImageMapGDI( Graphics g )
		{
			m_arrNodes.RenderImageMapGDI( g );
		}
		#endregion Image Map Handling

		#region Path Methods

		#region AddRectangle
		/// <summary>
		/// Records the rectangle as a four-corner polygon under the current transform; for
		/// Rectangle(10, 20, 30, 40) the corners are (10,20), (40,20), (40,60), (10,60).
		/// </summary>
		public void AddRectangle( ref Rectangle rcRect )
		{
			PointF[] vecPoints = new PointF[4];
			vecPoints[0].X = rcRect.Left;
			vecPoints[0].Y = rcRect.Top;
			vecPoints[1].X = rcRect.Right;
			vecPoints[1].Y = rcRect.Top;
			vecPoints[2].X = rcRect.Right;
			vecPoints[2].Y = rcRect.Bottom;
			vecPoints[3].X = rcRect.Left;
			vecPoints[3].Y = rcRect.Bottom;
			NGPolygon polygon = new NGPolygon( vecPoints );
			AddShape( polygon );
		}

		/// <summary>
		/// Float variant with the same corner order as the integer overload.
		/// </summary>
		public void AddRectangle( ref RectangleF rcRect )
		{
			PointF[] vecPoints = new PointF[4];
			vecPoints[0].X = rcRect.Left;
			vecPoints[0].Y = rcRect.Top;
			vecPoints[1].X = rcRect.Right;
			vecPoints[1].Y = rcRect.Top;
			vecPoints[2].X = rcRect.Right;
			vecPoints[2].Y = rcRect.Bottom;
			vecPoints[3].X = rcRect.Left;
			vecPoints[3].Y = rcRect.Bottom;
			NGPolygon polygon = new NGPolygon( vecPoints );
			AddShape( polygon );
		}
		#endregion AddRectangle

		#endregion Path Methods

		#region GraphicsObject Methods
		private void DisposeMatrixStack()
		{
			for( int i = 0; i < m_MatrixStack.Count; i++ )
				( ( Matrix )m_MatrixStack[i] ).Dispose();
		}

		/// <summary>
		/// Does nothing when the matrix is already identity; otherwise it adds a fresh identity
		/// node, so shapes already recorded keep the matrix they were drawn with.
		/// </summary>
		internal void ResetTransform()
		{
			if( m_CurrentMatrix.IsIdentity )
				return;
			m_CurrentMatrix.Reset();
			m_ActiveCollection.Add( new NImageMapNodeTransform() );
		}

		/// <summary>
		/// A clone is saved, so later changes to m_CurrentMatrix do not alter the stacked copy.
		/// </summary>
		internal void PushMatrix()
		{
			m_MatrixStack.Add( m_CurrentMatrix.Clone() );
		}

		/// <summary>
		/// Must pair with an earlier PushMatrix: on an empty stack nTop is -1 and the indexer
		/// throws. The popped clone becomes the current matrix, and ApplyTransform records it.
		/// </summary>
		internal void PopMatrix()
		{
			int nTop = ( m_MatrixStack.Count - 1 );
			m_CurrentMatrix.Dispose();
			m_CurrentMatrix = ( Matrix )m_MatrixStack[nTop];
			m_MatrixStack.RemoveAt( nTop );
			ApplyTransform();
		}

		/// <summary>
		/// Records m_CurrentMatrix for the shapes that follow. If the last transform node holds no
		/// shapes yet, its matrix is overwritten in place. Otherwise a new node is appended, so
		/// each shape stays paired with the matrix in force when it was added.
		/// </summary>
		internal void ApplyTransform()
		{
			NImageMapNodeCollection nodeCollection = m_ActiveCollection;
			NImageMapNodeTransform node = nodeCollection[nodeCollection.Count - 1] as NImageMapNodeTransform;

			if( node.m_arrShapes.Count == 0 )
			{
				node.SetMatrix( m_CurrentMatrix );
			}
			else
			{
				m_ActiveCollection.Add( new NImageMapNodeTransform( m_CurrentMatrix ) );
			}
		}

		/// <summary>
		/// Shapes are stored untransformed in object coordinates; the owning node's matrix maps
		/// them to the screen later.
		/// </summary>
		internal void AddShape( NGeometryObject shape )
		{
			NImageMapNodeCollection nodeCollection = m_ActiveCollection;
			NImageMapNodeTransform node = nodeCollection[nodeCollection.Count - 1] as NImageMapNodeTransform;

			NShapeToSink shapeToSink = new NShapeToSink();
			shapeToSink.m_Shape = shape;
			shapeToSink.m_EventSink = m_CurrentEventSink;
			shapeToSink.m_nIndex = m_nCurrentSinkID;
			node.m_arrShapes.Add( shapeToSink );
		}

		/// <summary>
		/// The clip node goes into the root collection, not the active one, and its sub-collection
		/// is seeded with a transform node holding the current matrix. Shapes added until
		/// ResetClipRect land inside the clip.
		/// </summary>
		internal void SetClipRect( RectangleF clipRect )
		{
			NImageMapNodeClip node = new NImageMapNodeClip( m_CurrentMatrix );
			node.m_clipRect = clipRect;
			node.m_arrSubNodes.Add( new NImageMapNodeTransform( m_CurrentMatrix ) );
			m_arrNodes.Add( node );
			m_ActiveCollection = node.m_arrSubNodes;
		}

		internal void ResetClipRect()
		{
			// A new transform node after the clip node ensures that later shapes are added outside
			// the clip, under the same matrix.
			m_arrNodes.Add( new NImageMapNodeTransform( m_CurrentMatrix ) );
			m_ActiveCollection = m_arrNodes;
		}
		#endregion GraphicsObject Methods

	}

}
