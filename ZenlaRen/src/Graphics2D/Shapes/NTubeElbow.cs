/*
 * Builds the outline of an L-shaped tube bend that fits a rectangle, as a GDI+ path for filling,
 * stroking or the shape's path array. GetPath first traces the outer wall, then continues in the
 * same figure along the inner wall back to the open ends, and finally closes the figure. The outer
 * and inner corners are either sharp or rounded; the radii come from the edge percentages. The
 * enum value chooses which two rectangle edges hold the arms. For example, TopToLeft puts one arm
 * along the right edge, open at the top, and one along the bottom edge, open at the left, with the
 * bend in the bottom-right corner.
 */
using System;
using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;


namespace ZenlaRen.Graphics2D.Shapes
{
    /// <remarks>
    /// Each shape that inherits from NRotatableShape could be rotated.
    /// </remarks>
	[EditorBrowsable(EditorBrowsableState.Never)] 
	public class NTubeElbow : NRotatableShape
    {       
        /// <summary>
        /// Horizontal (X) size.
        /// </summary>
        public float m_fTubeXSize;
        /// <summary>
        /// Vertical (Y) size.
        /// </summary>
        public float m_fTubeYSize;
        /// <summary>
        /// Size of the bottom edge in percent.
        /// </summary>
		public float m_fBottomEdgePercent;
        /// <summary>
        /// Size of the top edge in percent.
        /// </summary>
		public float m_fTopEdgePercent;
        /// <summary>
        /// Direction of the elbow.
        /// </summary>
		public TubeElbowType m_nTubeElbowType;

		public NTubeElbow(NGraphicsDeviceGDI device) : base(device) {}
		
		/// <summary>
		/// Tube sizes larger than the shape's own rectangle are cut down to its width or height
		/// before the path is built, so the inner wall never crosses the outer wall.
		/// </summary>
		protected internal override void RenderFilling(ref NPaintInfo pi) 
		{
			float xSize = m_fTubeXSize > m_Rect.Width ? m_Rect.Width : m_fTubeXSize;
			float ySize = m_fTubeYSize > m_Rect.Height ? m_Rect.Height : m_fTubeYSize;

			GraphicsPath path = new GraphicsPath();
			GetPath(path, ref m_Rect, xSize, ySize);
			m_pDevice.m_Graphics.FillPath(pi.PaintBrush, path);
		}

		protected internal override void RenderLines() 
		{
			float xSize = m_fTubeXSize > m_Rect.Width ? m_Rect.Width : m_fTubeXSize;
			float ySize = m_fTubeYSize > m_Rect.Height ? m_Rect.Height : m_fTubeYSize;

			GraphicsPath path = new GraphicsPath();
			GetPath(path, ref m_Rect, xSize, ySize);
			m_pDevice.m_Graphics.DrawPath(m_pDevice.m_ActivePen.PrimaryPen, path);
		}

        #region Path Creation

        /// <summary>
        /// After the array is prepared, a rectangle with zero width or zero height adds nothing to
        /// the path. Otherwise the tube sizes are clamped to the passed rectangle, not to m_Rect,
        /// and the single path is written into arrPaths[0].
        /// </summary>
        public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
        {
            // Prepare
            arrPaths.Prepare(1);
			if (rect.Width == 0 || rect.Height == 0)
			{
				return;
			}

            // Create
			float xSize = m_fTubeXSize > rect.Width ? rect.Width : m_fTubeXSize;
			float ySize = m_fTubeYSize > rect.Height ? rect.Height : m_fTubeYSize;
			GetPath(arrPaths[0], ref rect, xSize, ySize);
		}

        /// <summary>
        /// Traces only the outer wall and leaves the figure open. The corner radius is the smaller
        /// rectangle side times the top percent, with the percent capped at 50. For a 200x100
        /// rectangle at 30 percent, the radius is 30 and the arc box is 60x60. At 80 percent, the
        /// cap gives a radius of 50, so the arc spans the full height.
        /// </summary>
        internal void GetOuterPath(GraphicsPath path, ref RectangleF rect)
		{
			float minDimension = Math.Min(rect.Width,rect.Height);
			float topEdgeSize = minDimension * Math.Min(m_fTopEdgePercent,50) / 100.0f;
			float topEdgeSizeX2 = 2.0f * topEdgeSize;

			// A radius under one unit draws a sharp corner instead of an arc.
			if (topEdgeSize < 1)
			{
				GetOuterPathRectClockWise(path, ref rect);
			}
			else
			{
                GetOuterPathRoundedClockWise(path, ref rect, topEdgeSize, topEdgeSizeX2);
			}
		}

		/// <summary>
		/// Traces only the inner wall, with no closing. It clamps the tube sizes from the fields on
		/// its own, because no sizes are passed in.
		/// </summary>
		internal void GetInnerPath(GraphicsPath path, ref RectangleF rect)
		{
			float xSize = m_fTubeXSize > rect.Width ? rect.Width : m_fTubeXSize;
			float ySize = m_fTubeYSize > rect.Height ? rect.Height : m_fTubeYSize;

			float minDimension = Math.Min(rect.Width,rect.Height);

			float bottomEdgeSize = minDimension * Math.Min(m_fBottomEdgePercent,50) / 100.0f;

			// The inner arc must fit in the space left beside the arm. For a width of 100, an
			// xSize of 80 and a computed radius of 30, the radius drops to 20. When a tube size
			// equals the rectangle side, the radius becomes 0 and the sharp-corner branch is
			// taken.
			if (bottomEdgeSize + xSize > rect.Width)
			{
				bottomEdgeSize = rect.Width - xSize;
			}
			if (bottomEdgeSize + ySize > rect.Height)
			{
				bottomEdgeSize = rect.Height - ySize;
			}
			
			float bottomEdgeSizeX2 = 2.0f * bottomEdgeSize;

			if (bottomEdgeSize < 1)
			{
				GetInnerPathRectCounterClockWise(path, ref rect, xSize, ySize);
			}
			else
			{
				GetInnerPathRoundedCounterClockWise(path, ref rect, bottomEdgeSize, bottomEdgeSizeX2, xSize, ySize);
			}
		}

		/// <summary>
		/// The caller passes tube sizes that are already clamped. The outer wall is added first and
		/// the inner wall second. Each inner variant starts at the open end next to where the outer
		/// wall stopped, so the two halves join into one figure. CloseAllFigures then adds the
		/// straight cut across the other open end.
		/// </summary>
		internal void GetPath(GraphicsPath path, ref RectangleF rect, float fTubeXSize, float fTubeYSize)
		{
			float minDimension = Math.Min(rect.Width,rect.Height);

			float topEdgeSize = minDimension * Math.Min(m_fTopEdgePercent,50) / 100.0f;
			float bottomEdgeSize = minDimension * Math.Min(m_fBottomEdgePercent,50) / 100.0f;

			// Only the inner radius is limited by the arm thickness here. The outer radius depends
			// only on the rectangle and the capped percent.
			if (bottomEdgeSize + fTubeXSize > rect.Width)
			{
				bottomEdgeSize = rect.Width - fTubeXSize;
			}
			if (bottomEdgeSize + fTubeYSize > rect.Height)
			{
				bottomEdgeSize = rect.Height - fTubeYSize;
			}

			float topEdgeSizeX2 = 2.0f * topEdgeSize;
			float bottomEdgeSizeX2 = 2.0f * bottomEdgeSize;

			if (topEdgeSize < 1)
			{
				GetOuterPathRectClockWise(path, ref rect);
			}
			else
			{
                GetOuterPathRoundedClockWise(path, ref rect, topEdgeSize, topEdgeSizeX2);
			}

			if (bottomEdgeSize < 1)
			{
				GetInnerPathRectCounterClockWise(path, ref rect, fTubeXSize, fTubeYSize);
			}
			else
			{
				GetInnerPathRoundedCounterClockWise(path, ref rect, bottomEdgeSize, bottomEdgeSizeX2, fTubeXSize, fTubeYSize);
			}

			path.CloseAllFigures();
		}

		/// <summary>
		/// The inner wall sits xSize in from the side edge and ySize in from the top or bottom
		/// edge. So xSize is the thickness of the vertical arm and ySize is the thickness of the
		/// horizontal arm. An enum value outside the four cases adds no segments.
		/// </summary>
		internal void GetInnerPathRectCounterClockWise(GraphicsPath path, ref RectangleF rect, float fTubeXSize, float fTubeYSize)
		{
			switch (m_nTubeElbowType)
			{
				case TubeElbowType.TopToLeft :
					path.AddLine(rect.Left                         , rect.Bottom - fTubeYSize, rect.Right - fTubeXSize, rect.Bottom - fTubeYSize);
					path.AddLine(rect.Right - fTubeXSize           , rect.Bottom - fTubeYSize, rect.Right - fTubeXSize, rect.Top                 );
					break;	
				case TubeElbowType.BottomToRight :
					path.AddLine(rect.Right                        , rect.Top + fTubeYSize   , rect.Left  + fTubeXSize , rect.Top + fTubeYSize   );					
					path.AddLine(rect.Left + fTubeXSize            , rect.Top + fTubeYSize   , rect.Left  + fTubeXSize , rect.Bottom             );
					break;					
				case TubeElbowType.LeftToBottom : 
					path.AddLine(rect.Right - fTubeXSize           , rect.Bottom             , rect.Right - fTubeXSize, rect.Top + fTubeYSize    );
					path.AddLine(rect.Right - fTubeXSize           , rect.Top + fTubeYSize   , rect.Left             , rect.Top + fTubeYSize    );
					break;					
				case TubeElbowType.RightToTop : 
					path.AddLine(rect.Left + fTubeXSize            , rect.Top                , rect.Left + fTubeXSize , rect.Bottom - fTubeYSize );
					path.AddLine(rect.Left + fTubeXSize            , rect.Bottom - fTubeYSize, rect.Right            , rect.Bottom - fTubeYSize );
					break;
			}
		}

		/// <summary>
		/// Each arc's bounding box is a square with a side of twice the radius, placed against the
		/// inner corner point. For TopToLeft, the center is at (Right-x-r, Bottom-y-r). The start
		/// angle of 90 lies at (Right-x-r, Bottom-y), where the first line ends. The sweep of -90
		/// ends at angle 0, at (Right-x, Bottom-y-r), where the next line begins.
		/// </summary>
		internal void GetInnerPathRoundedCounterClockWise(GraphicsPath path, ref RectangleF rect, float fBottomEdgeSize, float fBottomEdgeSizeX2, 
			float fTubeXSize, float fTubeYSize)
		{
			switch (m_nTubeElbowType)
			{
				case TubeElbowType.TopToLeft : 
					path.AddLine(rect.Left                                             , rect.Bottom - fTubeYSize               , rect.Right - fTubeXSize - fBottomEdgeSize, rect.Bottom - fTubeYSize);					
					path.AddArc (rect.Right - fTubeXSize - fBottomEdgeSizeX2, rect.Bottom - fTubeYSize - fBottomEdgeSizeX2, fBottomEdgeSizeX2, fBottomEdgeSizeX2, 90, -90);
					path.AddLine(rect.Right - fTubeXSize                               , rect.Bottom - fTubeYSize - fBottomEdgeSize, rect.Right - fTubeXSize                     , rect.Top);
					break;
				case TubeElbowType.BottomToRight :
					path.AddLine(rect.Right                                            , rect.Top + fTubeYSize                  , rect.Left + fTubeXSize + fBottomEdgeSize , rect.Top + fTubeYSize);					
					path.AddArc (rect.Left + fTubeXSize            , rect.Top + fTubeYSize                  , fBottomEdgeSizeX2                         , fBottomEdgeSizeX2, 270, -90);
					path.AddLine(rect.Left + fTubeXSize                                , rect.Top + fTubeYSize + fBottomEdgeSize, rect.Left + fTubeXSize                            , rect.Bottom);
					break;
				case TubeElbowType.LeftToBottom :
					path.AddLine(rect.Right - fTubeXSize                               , rect.Bottom                            , rect.Right - fTubeXSize                    , rect.Top + fTubeYSize + fBottomEdgeSize);					
					path.AddArc (rect.Right - fTubeXSize - fBottomEdgeSizeX2, rect.Top + fTubeYSize                  , fBottomEdgeSizeX2                          , fBottomEdgeSizeX2, 0, -90);
					path.AddLine(rect.Right - fTubeXSize - fBottomEdgeSize             , rect.Top + fTubeYSize                  , rect.Left                                  , rect.Top + fTubeYSize);
					break;
				case TubeElbowType.RightToTop : 
					path.AddLine(rect.Left + fTubeXSize                                , rect.Top                               , rect.Left + fTubeXSize                     , rect.Bottom - fTubeYSize - fBottomEdgeSize);
					path.AddArc (rect.Left + fTubeXSize                    , rect.Bottom - fTubeYSize - fBottomEdgeSizeX2 , fBottomEdgeSizeX2                          , fBottomEdgeSizeX2, 180, -90);
					path.AddLine(rect.Left + fTubeXSize + fBottomEdgeSize              , rect.Bottom - fTubeYSize               , rect.Right                                 , rect.Bottom - fTubeYSize);
					break;
			}
		}

		/// <summary>
		/// The sharp outer wall is two sides of the rectangle meeting at the bend corner. It starts
		/// at the corner that the inner wall later reaches last, so closing the figure crosses one
		/// open end.
		/// </summary>
		internal void GetOuterPathRectClockWise(GraphicsPath path, ref RectangleF rect)
		{
			switch (m_nTubeElbowType)
			{
				case TubeElbowType.TopToLeft :
					path.AddLine(rect.Right , rect.Top, rect.Right, rect.Bottom);
					path.AddLine(rect.Right , rect.Bottom, rect.Left, rect.Bottom);
					break;	
				case TubeElbowType.BottomToRight :
					path.AddLine(rect.Left  , rect.Bottom, rect.Left, rect.Top  );					
					path.AddLine(rect.Left  , rect.Top   , rect.Right, rect.Top);
					break;					
				case TubeElbowType.LeftToBottom : 
					path.AddLine(rect.Left  , rect.Top   , rect.Right, rect.Top  );
					path.AddLine(rect.Right , rect.Top   , rect.Right, rect.Bottom);
					break;					
				case TubeElbowType.RightToTop : 
					path.AddLine(rect.Right , rect.Bottom, rect.Left, rect.Bottom  );
					path.AddLine(rect.Left  , rect.Bottom, rect.Left, rect.Top     );
					break;
			}
		}

		/// <summary>
		/// Each arc starts where the first line stops and sweeps +90 degrees, which is clockwise
		/// with y pointing down. For TopToLeft, the line ends at (Right, Bottom-r). Angle 0 of the
		/// box centered at (Right-r, Bottom-r) is that same point, and angle 90 is (Right-r,
		/// Bottom), where the last line starts. Changing an offset on one line without changing the
		/// arc box leaves a gap or a stray joining segment.
		/// </summary>
		internal void GetOuterPathRoundedClockWise(GraphicsPath path, ref RectangleF rect, float fTopEdgeSize, float fTopEdgeSizeX2)
		{
			switch (m_nTubeElbowType)
			{
				case TubeElbowType.TopToLeft : 
					path.AddLine(rect.Right             , rect.Top                 , rect.Right                , rect.Bottom - fTopEdgeSize);					
					path.AddArc (rect.Right - fTopEdgeSizeX2, rect.Bottom - fTopEdgeSizeX2, fTopEdgeSizeX2, fTopEdgeSizeX2, 0, 90);
					path.AddLine(rect.Right - fTopEdgeSize    , rect.Bottom               , rect.Left                 , rect.Bottom);
					break;
				case TubeElbowType.BottomToRight :
					path.AddLine(rect.Left              , rect.Bottom              , rect.Left                , rect.Top + fTopEdgeSize);					
					path.AddArc (rect.Left              , rect.Top                 , fTopEdgeSizeX2           , fTopEdgeSizeX2, 180, 90);
					path.AddLine(rect.Left + fTopEdgeSize     , rect.Top                 , rect.Right               , rect.Top               );
					break;
				case TubeElbowType.LeftToBottom :
					path.AddLine(rect.Left              , rect.Top                 , rect.Right - fTopEdgeSize , rect.Top               );					
					path.AddArc (rect.Right - fTopEdgeSizeX2, rect.Top                 , fTopEdgeSizeX2           , fTopEdgeSizeX2, 270, 90);
					path.AddLine(rect.Right             , rect.Top + fTopEdgeSize       , rect.Right              , rect.Bottom              );
					break;
				case TubeElbowType.RightToTop : 
					path.AddLine(rect.Right             , rect.Bottom              , rect.Left + fTopEdgeSize , rect.Bottom              );
					path.AddArc (rect.Left              , rect.Bottom - fTopEdgeSizeX2   , fTopEdgeSizeX2           , fTopEdgeSizeX2, 90, 90   );
					path.AddLine(rect.Left              , rect.Bottom - fTopEdgeSize     , rect.Left               , rect.Top                 );
					break;
			}
		}

		#endregion
    }
}
