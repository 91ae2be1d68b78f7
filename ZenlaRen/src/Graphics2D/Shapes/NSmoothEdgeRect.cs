/*
 * Fills, outlines, exports to SVG, and builds outline paths and relief maps for a rectangle whose
 * four corners are rounded with quarter-circle arcs. The arc size comes from CalcEdgeRectSize.
 * When m_fEdgePercent is zero, each drawing method and GeneratePaths falls back to a plain
 * rectangle call. Otherwise they all share GetPath, which builds one closed four-arc outline.
 * GetBumpMap builds its relief map in steps: it shades one edge strip and mirrors it, fills the
 * flat interior, then shades one corner and mirrors it into the other three.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.Graphics2D.Text;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D.Shapes
{
	/// <summary>
	/// Represents a rectangle with smooth round corners
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NSmoothEdgeRect: NCutEdgeRect
	{
		/// <summary>
		/// Usual constructor
		/// </summary>
		/// <param name="device"></param>
		public NSmoothEdgeRect(NGraphicsDeviceGDI device):base(device)
		{}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			// No rounding is needed here, so the direct rectangle fill is used and no GraphicsPath
			// is created.
			if (m_fEdgePercent==0)
			{
				m_pDevice.m_Graphics.FillRectangle(pi.PaintBrush,m_Rect);
				return;
			}
			// The using block releases the path's GDI+ resources once the fill is done.
			using(GraphicsPath path=new GraphicsPath())
			{
				GetPath(path,m_Rect);
				m_pDevice.m_Graphics.FillPath(pi.PaintBrush,path);
			}
		}

		protected internal override void RenderLines()
		{
			if (m_fEdgePercent==0)
			{
				m_pDevice.m_Graphics.DrawRectangle(m_pDevice.m_ActivePen.PrimaryPen,m_Rect.X,m_Rect.Y,m_Rect.Width,m_Rect.Height);
				return;
			}
			using(GraphicsPath path=new GraphicsPath())
			{
				GetPath(path,m_Rect);
				m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen,path);
			}
		}
		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			if (m_fEdgePercent==0)
			{
				m_pDevice.m_GraphicsSVG.DrawRectangle(m_Rect);
				return;
			}
			using(GraphicsPath path=new GraphicsPath())
			{
				GetPath(path,m_Rect);
				m_pDevice.m_GraphicsSVG.DrawPath(path);
			}
		}

		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			// Prepare runs before the zero-size check, so even an empty rectangle gets its one
			// path slot, just with no figure added.
			arrPaths.Prepare(1);
			if (rect.Width==0 || rect.Height==0)return;
			if (m_fEdgePercent==0)
			{
				arrPaths[0].AddRectangle(rect);
				return;
			}
			NShapeRenderInfo info=new NShapeRenderInfo(rect);
			GetPath(arrPaths[0],rect);
		}
		
		internal override NBumpMap GetBumpMap(ref NShapeRenderInfo info)
		{
			// Adding 0.5 before truncating rounds to whole pixels. For example, 10.6 becomes 11
			// and 10.4 becomes 10.
			int w=(int)(info.w+0.5f);
			int h=(int)(info.h+0.5f);

			NBumpMap bmap=new NBumpMap(w,h);

			float D2=CalcEdgeRectSize(w,h);
			// The cast rounds the arc diameter, then integer division halves it into a corner
			// radius. For example, D2 = 9.7 gives 10/2 = 5, and D2 = 8.4 gives 8/2 = 4.
			int D2i=(int)(D2+0.5)/2;
			// This is the top strip between the corners. For example, with w = 40 and D2i = 5, it
			// starts at x = 5 and is 30 wide and 5 tall. Mirroring it vertically to y = h-D2i
			// gives the bottom strip.
			Rectangle rectDest=new Rectangle(D2i,0,w-2*D2i,D2i);
			bmap.FillBumMapRectTopToBottom(rectDest,m_fElevation,true);
			bmap.CopyFlipYRect(rectDest,new Point(D2i,h-D2i),true);
			// The left strip is shaded left to right and then mirrored horizontally to x = w-D2i
			// to form the right strip.
			rectDest=new Rectangle(0,D2i,D2i,h-2*D2i);
			bmap.FillBumMapRectLeftToRight(rectDest,m_fElevation,true);
			bmap.CopyFlipXRect(rectDest,new Point(w-D2i,D2i),true);
			// The interior gets one normal pointing straight out of the surface, with the
			// elevation in t, so it reads as flat.
			NVector4D normal;
			normal.x=0;
			normal.y=0;
			normal.z=1;
			normal.t=m_fElevation;
			bmap.FillRectWithVector(new Rectangle(D2i,D2i,w-2*D2i,h-2*D2i),ref normal);

			// Only the bottom-right corner is shaded directly. The copies that follow run in a
			// fixed order: bottom-right to bottom-left, then bottom-left to top-left, then
			// top-left to top-right. Each copy reads the corner written by the one before it.
			bmap.FillRectWithCircleArc(m_fElevation,new Point(w-D2i,h-D2i),D2i);
			rectDest=new Rectangle(w-D2i,h-D2i,D2i,D2i);
			bmap.CopyFlipXRect(rectDest,new Point(0,h-D2i),true);
			rectDest=new Rectangle(0,h-D2i,D2i,D2i);
			bmap.CopyFlipYRect(rectDest,new Point(0,0),true);
			rectDest=new Rectangle(0,0,D2i,D2i);
			bmap.CopyFlipXRect(rectDest,new Point(w-D2i,0),true);
			return bmap;
		}

		private void GetPath(GraphicsPath path, RectangleF rect)
		{
			// D is the width and height of each arc's bounding box, so each corner radius is D/2.
			// The arcs run clockwise on screen from the bottom-right corner, and AddArc joins
			// consecutive arcs with straight segments, which become the bottom, left and top
			// edges.
			float D=CalcEdgeRectSize(rect.Width,rect.Height);
			path.AddArc(rect.Right-D,rect.Bottom-D,D,D,0,90);
			path.AddArc(rect.Left,rect.Bottom-D,D,D,90,90);
			path.AddArc(rect.Left,rect.Top,D,D,180,90);
			path.AddArc(rect.Right-D,rect.Top,D,D,270,90);
			// Closing the figure adds the right edge, from the end of the top-right arc back to
			// the start of the bottom-right arc.
			path.CloseAllFigures();
		}
	}
}
