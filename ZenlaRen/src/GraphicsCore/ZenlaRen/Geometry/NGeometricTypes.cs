/*
 * Provides 2D geometry for hit testing and clipping: a polygon, a polyline, an axis-aligned
 * rectangle and an enumerator over a point list. Polygons and polylines cache a bounding
 * NGRectangle, recomputed whenever their point array is replaced, and use it as a quick reject
 * before exact tests. Polygon clipping runs Sutherland–Hodgman passes through ClipByLine, one clip
 * edge at a time, swapping two lists between passes. The same IsVisible side test drives the line
 * intersection, and a Cyrus–Beck parametric clip finds where a ray from the center leaves a convex
 * polygon. Rectangles built from two corners, or from a size, are normalized so width and height
 * come out non-negative.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Geometry
{
    #region NGPolygon Class definition

    ///////////////////////////////////////////////////////////////////////
    // NGPolygon

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NGPolygon: NGeometryObject
    {
        // Member variables
        PointF[] m_arrPoints;	
        /// <summary>
        /// Origin of the rays used by the radial intersection methods and their fallback result;
        /// the points-only constructor leaves it at (0,0).
        /// </summary>
        PointF	 m_ptCenterPoint;	
        /// <summary>
        /// Bounds of m_arrPoints, recomputed by every member that replaces the array. Changing
        /// elements of the array in place leaves it stale.
        /// </summary>
        NGRectangle m_BoundingRect;

        /// <summary>
        /// Leaves the points and bounds null. A constructor with points, the Points setter or
        /// RecalcParams must supply them before the other members are used.
        /// </summary>
        public NGPolygon()
        {
        }
        
        public NGPolygon(PointF[] arrPoints)
        {
            m_ptCenterPoint	= new PointF();	
            m_arrPoints = arrPoints ;
            m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
        }

        public NGPolygon(PointF[] arrPoints, PointF centerPoint )
        {
            m_arrPoints = arrPoints ;
            m_ptCenterPoint	= centerPoint ;	
            m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
        }

        // Properties

        public PointF CenterPoint
        {
            get { return m_ptCenterPoint; }
            set { m_ptCenterPoint = value; }
        }

        public NGRectangle BoundingRect
        {
            get { return m_BoundingRect; }
        }

        public PointF[] Points
        {
            get { return m_arrPoints; }
            set 
            { 
                m_arrPoints = value;
                m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
            }
        }

        public void RecalcParams(PointF [] points)
        {
            m_arrPoints = points;
            m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
        }

        /// <summary>
        /// Returns where the ray from the center toward pt leaves the polygon, or the center when
        /// pt lies inside. The polygon must be convex, with a vertex order that makes the
        /// CyrusBeck2DClip normals point inward.
        /// </summary>
        public PointF IntersectConvexPolygonWithRadianLine(PointF pt)
        {
            if (this.Contains(pt))
                return m_ptCenterPoint;

            PointF outPoint1 = new PointF();
            PointF outPoint2 = new PointF();

            // Example: square (0,0),(10,0),(10,10),(0,10) with center (5,5) and pt (15,5) clips to
            // tin 0 and tout 0.5, so the exit point is (10,5).
            CyrusBeck2DClip(m_ptCenterPoint, pt, ref outPoint1, ref outPoint2);
            return outPoint2;
        }

        /// <summary>
        /// Handles concave shapes by collecting every edge that straddles the infinite line through
        /// the center and pt. It orders those crossings with a comparer picked for the direction
        /// toward pt and returns the last one. When no edge straddles the line, it returns the
        /// center.
        /// </summary>
        public PointF IntersectConcavePolygonWithRadianLine(PointF pt)
        {
            ArrayList arrInPoints = new ArrayList();
  
            if(! IntersectWithLine(ref arrInPoints, CenterPoint, pt))
                return CenterPoint ;

            // A vertical ray cannot be ordered by X, so Y decides; otherwise the sign of pt.X -
            // CenterPoint.X picks the X comparer.
            if(pt.X == CenterPoint.X)
            {
                if(pt.Y < CenterPoint.Y)
                {
                    NComparerDecreaseY comparer = new NComparerDecreaseY();
                    arrInPoints.Sort(comparer);
                }
                else
                {
                    NComparerIncreaseY comparer = new NComparerIncreaseY();
                    arrInPoints.Sort(comparer);
                }
            }
            else
            {
                if(pt.X < CenterPoint.X)
                {
                    NComparerDecreaseX comparer = new NComparerDecreaseX();
                    arrInPoints.Sort(comparer);
                }

                if(pt.X > CenterPoint.X)
                {
                    NComparerIncreaseX comparer = new NComparerIncreaseX();
                    arrInPoints.Sort(comparer);
                }
            }

            // The list also holds crossings behind the center, because the whole line is tested;
            // only the sort direction decides which end comes back.
            return (PointF)arrInPoints[arrInPoints.Count - 1] ;
        }

        /// <summary>
        /// Cheapest checks first: bounds inside rect, or disjoint bounds, settle the case at once.
        /// Next comes any vertex inside rect, then any rect corner inside the polygon, which
        /// catches rect lying wholly inside it, and finally each edge against rect.
        /// </summary>
        public bool HitTest(NGRectangle rect)
        {
            if(rect.RectF.Contains(m_BoundingRect.RectF))
                return true;
            if(!m_BoundingRect.RectF.IntersectsWith(rect.RectF))
                return false;
            
            foreach(PointF pt in m_arrPoints)
                if(rect.Contains(pt))
                    return true;

            PointF[] rectPoints = rect.AsPointArray();
            for(int i = 0; i < rectPoints.Length; i++)
                if(Contains(rectPoints[i]))
                    return true;

            // check polygon intersection
            NGLine line = new NGLine();
            int nNumber = m_arrPoints.Length;

            for(int i = 0; i < nNumber; i++)
            {
                // Index 0 takes the closing edge from the last vertex back to the first, so all
                // nNumber edges are tested.
                if(i == 0)
                    line.RecalcParams(m_arrPoints[0], m_arrPoints[nNumber - 1]);
                else
                    line.RecalcParams(m_arrPoints[i - 1], m_arrPoints[i]);

                if(line.HitTest(rect))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Even-odd ray casting: each edge that straddles the horizontal through pt and crosses it
        /// left of pt flips the result.
        /// </summary>
        public override bool Contains(PointF pt)
        {
            // RectangleF.Contains excludes the right and bottom edges, so points on those sides of
            // the bounds report false.
            if(!m_BoundingRect.RectF.Contains(pt))
                return false;

            bool oddTransitions = false;
           
            int nVertices = m_arrPoints.Length;
            PointF pt1, pt2;
            int j = 0;
            for(int i = 0; i < nVertices; i++) 
            {
                j++;
                if(j == nVertices)
                    j = 0;
                pt1 = m_arrPoints[i];
                pt2 = m_arrPoints[j];

                // The half-open test, one end strictly below pt.Y and the other at or above,
                // counts a vertex on the scanline once. It also never divides by zero, since the
                // two Y values then differ.
                if((pt1.Y < pt.Y && pt2.Y >= pt.Y) || (pt2.Y < pt.Y && pt1.Y >= pt.Y))
                {
                    // X where the edge meets y = pt.Y. Example: for square
                    // (0,0),(10,0),(10,10),(0,10) and pt (5,5), the edge at x 10 is not left of pt
                    // but the edge at x 0 is, so one flip and pt is inside.
                    if(pt1.X + (pt.Y - pt1.Y)/(pt2.Y - pt1.Y) * (pt2.X - pt1.X) < pt.X)
                        oddTransitions = !oddTransitions;
                }
            }
            
            return oddTransitions;
        }

        /// <summary>
        /// Keeps the part of the polygon in arrInPoints on the visible side of the directed line
        /// pt1 to pt2, appending it to arrOutPoints without clearing that list first. S starts as
        /// the last point so the closing edge is handled first. An empty input list gives index -1
        /// and the ArrayList indexer throws.
        /// </summary>
        public bool ClipByLine(ArrayList arrInPoints, ArrayList arrOutPoints, PointF pt1, PointF pt2)
        {
            float dx = pt2.X - pt1.X;
            float dy = pt2.Y - pt1.Y;
            
            int nCurPtIndex = arrInPoints.Count - 1;
            PointF ptS = (PointF)arrInPoints[nCurPtIndex];
            bool bSVisible = IsVisible(ptS, pt1, dx, dy);

            NGLine lineClip = new NGLine(pt1, pt2);
            NGLine lineS = new NGLine();
            
            PointF ptP, ptI ;
            for(int i = 0; i < arrInPoints.Count; i++)
            {
                ptS = (PointF)arrInPoints[nCurPtIndex];
                ptP = (PointF)arrInPoints[i];

                bool bPVisible = IsVisible(ptP, pt1, dx, dy);
                // Both ends visible keeps P, leaving adds only the crossing, and entering adds the
                // crossing then P. Example: pt1 (0,0) to pt2 (10,0) keeps Y >= 0, so triangle
                // (0,-5),(5,5),(10,-5) becomes (2.5,0),(5,5),(7.5,0).
                if(bSVisible && bPVisible)
                    arrOutPoints.Add(ptP);

                else if(bSVisible && !bPVisible)
                {
                    lineS.RecalcParams(ptS, ptP);
                    ptI = lineClip.StraightLinesIntersect(lineS);
                    arrOutPoints.Add(ptI);
                }

                else if(!bSVisible && bPVisible)
                {
                    lineS.RecalcParams(ptS, ptP);
                    ptI = lineClip.StraightLinesIntersect(lineS);
                    arrOutPoints.Add(ptI);
                    arrOutPoints.Add(ptP);
                }

                bSVisible = bPVisible;
                nCurPtIndex = i;
            }

            // False means nothing survived, which the callers treat as the polygon being clipped
            // away.
            return arrOutPoints.Count > 0;
        }

        /// <summary>
        /// Clips against the rectangle's top, right, bottom and left edges in turn, each directed
        /// so the interior is the visible side. The two lists swap roles between passes, leaving
        /// the result in arrInPoints. Returns null as soon as a pass leaves nothing.
        /// </summary>
        public ArrayList ClipByRectangle(NGRectangle clipRect)
        {
            PointF pt1 = new PointF();
            PointF pt2 = new PointF();
            // A copy, so the polygon's own array is not changed.
            ArrayList arrInPoints = new ArrayList(m_arrPoints);
            ArrayList arrOutPoints = new ArrayList();

            pt1 = clipRect.RectF.Location;
            pt2.X = clipRect.RightBottom.X ;
            pt2.Y = clipRect.RectF.Y ;
            if(! ClipByLine(arrInPoints, arrOutPoints, pt1, pt2))
                return null;

            pt1 = pt2;
            pt2 = clipRect.RightBottom;
            arrInPoints.Clear();
            if(! ClipByLine(arrOutPoints, arrInPoints, pt1, pt2))
                return null;

            pt1 = pt2;
            pt2.X = clipRect.RectF.X ;
            pt2.Y = clipRect.RectF.Bottom ;
            arrOutPoints.Clear();
            if(! ClipByLine(arrInPoints, arrOutPoints, pt1, pt2))
                return null;

            pt1 = pt2;
            pt2 = clipRect.RectF.Location ;
            arrInPoints.Clear();
            if(! ClipByLine(arrOutPoints, arrInPoints, pt1, pt2))
                return null;

            return arrInPoints;
        }

        /// <summary>
        /// Clips against each edge of points, with the closing edge last. The points must run in
        /// the same order as the corners in ClipByRectangle so that the interior is the visible
        /// side. An empty array runs no pass and returns the unclipped copy.
        /// </summary>
        public ArrayList ClipByConvexPolygon(PointF[] points)
        {
            ArrayList arrInPoints = new ArrayList(m_arrPoints);
            ArrayList arrOutPoints = new ArrayList();
     
            bool bInPointArray = true;
            PointF pt1, pt2;
            int nPointsLent = points.Length;
            int j = 0;
            for(int i = 0; i < nPointsLent; i++)
            {
                j++;
                if(j == nPointsLent)
                    j = 0;
                pt1 = points[i];
                pt2 = points[j];
                // Even passes read arrInPoints into arrOutPoints and odd passes the reverse; the
                // target is cleared first because ClipByLine only appends.
                if(i % 2 == 0)
                {
                    arrOutPoints.Clear();
                    if(! ClipByLine(arrInPoints, arrOutPoints, pt1, pt2))
                        return null;
                    bInPointArray = false;
                }
                else
                {
                    arrInPoints.Clear();
                    if(! ClipByLine(arrOutPoints, arrInPoints, pt1, pt2))
                        return null;
                    bInPointArray = true;
                }
                
            }

            // Tracks which list the last pass wrote: for a triangle the passes go in to out, out
            // to in, in to out, so arrOutPoints is returned.
            if(!bInPointArray)
                return arrOutPoints;

            return arrInPoints;
        }

        /// <summary>
        /// Collects the crossings of the infinite line through pt1 and pt2 with each edge whose
        /// ends IsVisible puts on opposite sides, closing edge first. Empty results from
        /// NGLine.Intersect are dropped.
        /// </summary>
        private bool IntersectWithLine(ref ArrayList arrOutPoints, PointF pt1, PointF pt2)
        {
            float dx = pt2.X - pt1.X;
            float dy = pt2.Y - pt1.Y;
            
            int nCurPtIndex = m_arrPoints.Length - 1;
            PointF ptS = m_arrPoints[nCurPtIndex];
            bool bSVisible = IsVisible(ptS, pt1, dx, dy);

            NGLine lineClip = new NGLine(pt1, pt2);
            NGLine lineS = new NGLine();
            
            PointF ptP, ptI ;
            for(int i = 0; i < m_arrPoints.Length; i++)
            {
                ptS = m_arrPoints[nCurPtIndex];
                ptP = m_arrPoints[i];

                bool bPVisible = IsVisible(ptP, pt1, dx, dy);
                if( (bSVisible && !bPVisible) || (!bSVisible && bPVisible))
                {
                    lineS.RecalcParams(ptS, ptP);
                    ptI = lineClip.Intersect(lineS);
                    if(!ptI.IsEmpty)
                        arrOutPoints.Add(ptI);
                }
                bSVisible = bPVisible;
                nCurPtIndex = i;
            }

            return arrOutPoints.Count > 0;
        }

        /// <summary>
        /// Side test by the sign of the cross product of (dx, dy) with pPoint - pt1; points on the
        /// line count as visible. Example: pt1 (0,0) with dx 10, dy 0 makes (5,3) visible and
        /// (5,-3) not.
        /// </summary>
        private bool IsVisible(PointF pPoint, PointF pt1, float dx, float dy)
        {
            return (pPoint.Y - pt1.Y) * dx >= (pPoint.X - pt1.X) * dy;
        }

        /// <summary>
        /// Cyrus–Beck clip of the segment pt1 to pt2, with t running from 0 at pt1 to 1 at pt2.
        /// Entering edges raise tin, leaving edges lower tout, and the outputs are the points at
        /// tin and tout. Returns false only when the segment is parallel to an edge and on its
        /// outer side.
        /// </summary>
        private bool CyrusBeck2DClip(PointF pt1, PointF pt2, ref PointF outpt1, 
                                                        ref PointF outpt2)
        {
            //the entering and leaving parameters
            float tin, tout;

            int N = m_arrPoints.Length;
            PointF P1, P2, De = new PointF(), w = new PointF(); 
            float tmpdistance;

            P1 = pt1;
            P2 = pt2;

            tin = 0;
            tout = 1.0F;

            //deltas
            De.X = P2.X - P1.X;
            De.Y = P2.Y - P1.Y;

            PointF Edge, P;
            PointF Normal = new PointF();

            for(int i = 0; i < N; i++) 
            {

                //Get the edge and a point on the edge
                Edge = m_arrPoints[i];
                P = m_arrPoints[(i + 1) % N];

                // Edge vector turned by 90 degrees. For the vertex order of the square in the
                // example above, it points into the polygon.
                Normal.X = Edge.Y - P.Y;
                Normal.Y = P.X - Edge.X;

                //Find if they intersect
                w.X = P1.X - Edge.X;
                w.Y = P1.Y - Edge.Y;

                //D  .dot. Normal
                float D_Dot_Normal = NGeometryObject.DotProduct(Normal, w);
                float Normal_Dot_De = NGeometryObject.DotProduct(Normal, De);

                //First case: D.n != 0
                if(Normal_Dot_De != 0) 
                {
                    // Positive means the segment heads toward the inner side of this edge, an
                    // entering crossing.
                    if(Normal_Dot_De > 0) 
                    {
                        //Get the distance from the edge
                        tmpdistance = -D_Dot_Normal / Normal_Dot_De;
                        tin = System.Math.Max(tin, tmpdistance);
                    } 
                    else 
                    {
                        //Get the distance from the edge
                        tmpdistance = -D_Dot_Normal / Normal_Dot_De;
                        tout = System.Math.Min(tout, tmpdistance);
                    }
                } 
                else 
                {
                    //If D.n == 0, then you're parallel to the plane,
                    //so test if you are in the neg. side of plane
                    if(D_Dot_Normal < 0) 
                        return false;//In this case you're on the negative side,
                //so the line doesn't intersect the polygon
                }   
            }
            
            // tin never drops below 0 and tout never exceeds 1, so both points lie within the
            // segment.
            outpt1.X = P1.X + tin * De.X;
            outpt1.Y = P1.Y + tin * De.Y;
            outpt2.X = P1.X + tout * De.X;
            outpt2.Y = P1.Y + tout * De.Y;

            return true;
        }

        /// <summary>
        /// Like IntersectConcavePolygonWithRadianLine, but intersects the line with every edge
        /// through NGLine.Intersect without first filtering by side. Returns PointF.Empty when the
        /// center is (0,0), and the center when no crossing is found.
        /// </summary>
        private PointF IntersectWithLine(PointF pt)
        {
            ArrayList intersectPoints = new ArrayList();

            if(CenterPoint.IsEmpty)
                return PointF.Empty;

            NGLine line = new NGLine(CenterPoint, pt);

            PointF tempPoint;
            NGLine tempLine = new NGLine();
            int nPointsLent = m_arrPoints.Length;
            int j = 0;
            for(int i = 0; i < nPointsLent; i++)
            {
                j++;
                if(j == nPointsLent)
                    j = 0;              
                tempLine.RecalcParams(m_arrPoints[i], m_arrPoints[j]);
                tempPoint = line.Intersect(tempLine);

                if(tempPoint != PointF.Empty)
                    intersectPoints.Add(tempPoint);
            }

            if(pt.X == CenterPoint.X)
            {
                if(pt.Y < CenterPoint.Y)
                {
                    NComparerDecreaseY comparer = new NComparerDecreaseY();
                    intersectPoints.Sort(comparer);
                }
                else
                {
                    NComparerIncreaseY comparer = new NComparerIncreaseY();
                    intersectPoints.Sort(comparer);
                }
            }

            if(pt.X < CenterPoint.X)
            {
                NComparerDecreaseX comparer = new NComparerDecreaseX();
                intersectPoints.Sort(comparer);
            }

            if(pt.X > CenterPoint.X)
            {
                NComparerIncreaseX comparer = new NComparerIncreaseX();
                intersectPoints.Sort(comparer);
            }

            if(intersectPoints.Count!= 0)
                return (PointF)intersectPoints[intersectPoints.Count - 1] ;
            
            return m_ptCenterPoint ;
        }
    }
    #endregion

    #region NGPolyline Class definition
    ///////////////////////////////////////////////////////////////////////
    // NGPolyline

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NGPolyline: NGeometryObject
    {
        /// <summary>
        /// Open chain of points: unlike NGPolygon, no edge joins the last point back to the first.
        /// </summary>
        private PointF[]	m_arrPoints;	
        NGRectangle         m_BoundingRect;
        

        // Construction
        public NGPolyline()
        {
        }

        public NGPolyline(PointF[] arrPoints)
        {
            m_arrPoints = arrPoints;
            m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
        }

        // Properties

        public NGRectangle BoundingRect
        {
            get { return m_BoundingRect; }
        }

        public PointF[] Points
        {
            get { return m_arrPoints; }
        }

        public void RecalcParams(PointF [] points)
        {
            m_arrPoints = points;
            m_BoundingRect = NGeometryObject.GetBoundsFromPoints(m_arrPoints);
        }

        /// <summary>
        /// Same quick checks as NGPolygon.HitTest, without the corner-in-shape test. It tests only
        /// the nNumber - 1 segments between consecutive points.
        /// </summary>
        public bool HitTest(NGRectangle rect)
        {
            // check polyline vertices
            if(rect.RectF.Contains(m_BoundingRect.RectF))
                return true;
            if(!m_BoundingRect.RectF.IntersectsWith(rect.RectF))
                return false;

            foreach(PointF pt in m_arrPoints)
                if(rect.Contains(pt))
                    return true;

            // check polyline intersection
            NGLine line = new NGLine();
            PointF pt1, pt2;
            int nNumber = m_arrPoints.Length;

            for(int i = 0; i < nNumber - 1; i++)
            {
                pt1 = m_arrPoints[i];
                pt2 = m_arrPoints[i + 1];
                line.RecalcParams(pt1, pt2);
                
                if(line.HitTest(rect))
                    return true;
            }

            return false;
        }

        public override bool Contains(PointF pt)
        {
            // A polyline encloses no area, so no point is inside; HitTest covers the segments
            // instead.
            return false;
        }
    }
    
    #endregion
}

namespace ZenlaRen.Geometry
{
    #region NGRectangle Class definition

    ///////////////////////////////////////////////////////////////////////
    // NGRectangle

    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NGRectangle: NGeometryObject, ICloneable
    {
        /// <summary>
        /// Tolerance below which the two corners in the static Contains count as lying on one
        /// vertical or horizontal line.
        /// </summary>
        const float c_fDistance = 0.5F;

        /// <summary>
        /// Public mutable field, so Inflate and Translate change it in place. It is not normalized
        /// when assigned directly or through the RectangleF and location/size constructors.
        /// </summary>
        public RectangleF	RectF;

        // Construction
        public NGRectangle()
        {
            RectF = new RectangleF();
        }
        
        public NGRectangle(RectangleF rect)
        {
            RectF = new RectangleF(rect.Location, rect.Size);
        }
        
        public NGRectangle(PointF p1, PointF p2)
        {
            this.InitFromTwoPoints(p1, p2);
        }

        public NGRectangle(PointF location, SizeF size)
        {
            RectF = new RectangleF(location, size);
        }

        /// <summary>
        /// Goes through InitFromTwoPoints, so a negative size is turned around: (10, 10, -4, 2)
        /// becomes X 6, Y 10, width 4, height 2.
        /// </summary>
        public NGRectangle(float x, float y, float width, float height)
        {
            PointF p1 = new PointF(x, y);
            PointF p2 = new PointF(x + width, y + height);
            this.InitFromTwoPoints(p1, p2);
        }

        /// <summary>
        /// RectF is a struct value, so the clone and the original change independently.
        /// </summary>
        public object Clone()
        {
            return new NGRectangle(RectF);
        }
        /// <summary>
        /// Gets/sets left-top corner point of the rectangle
        /// </summary>
        public PointF LeftTop
        {
            get { return RectF.Location; }
            set 
            {
                // Normalizing against the current bottom-right lets the new corner pass the old
                // one. For (0,0)-(10,10), setting LeftTop to (20,5) gives X 10, Y 5, width 10,
                // height 5.
                NGRectangle rect = GetNormalizedRect(this.RightBottom, value);
                this.InitFromTwoPoints(rect.LeftTop, rect.RightBottom); 
            }
        }

        /// <summary>
        /// Gets/sets right-bottom corner point of the rectangle
        /// </summary>
        public PointF RightBottom
        {
            get { return new PointF(RectF.Right, RectF.Bottom); }
            set 
            { 
                NGRectangle rect = GetNormalizedRect(this.LeftTop, value);
                this.InitFromTwoPoints(rect.LeftTop, rect.RightBottom); 
            }
        }

        public override string ToString()
        {
            return RectF.ToString();
        }

        public override bool Contains(PointF pt)
        {
            return RectF.Contains(pt);
        }

        /// <summary>
        /// Returns where the ray from the center toward pt leaves the rectangle. When pt is inside,
        /// or the width or height is zero, it returns the center. The two diagonals split the
        /// outside into four wedges, and the wedge containing pt picks the edge that is hit.
        /// </summary>
        public PointF IntersectWithRadianLine(PointF pt)
        {
            PointF pCenterPoint = this.GetCenterPoint();
            
            if(RectF.Contains(pt) || RectF.Width == 0 || RectF.Height == 0)
                return pCenterPoint;

            // Diagonal through the left-bottom and right-top corners as y = ky1 * x + by1; ky2 and
            // by2 describe the one through left-top and right-bottom.
            float ky1 = (RectF.Y - RectF.Bottom) / (RectF.Right - RectF.Left);
            float by1 = (RectF.Bottom * RectF.Right - RectF.Left * RectF.Top) 
                / (RectF.Right - RectF.Left);
            
            float ky2 = (RectF.Bottom - RectF.Top) / (RectF.Right - RectF.Left);
            float by2 = (RectF.Top * RectF.Right - RectF.Left * RectF.Bottom) 
                / (RectF.Right - RectF.Left);
            
            float k = 0;
            float b = 0;
            PointF outPoint = new PointF(0,0);

            // Line through the center and pt as y = k * x + b. For a vertical ray, k and b stay 0
            // and the top and bottom branches use the center X instead.
            if(pCenterPoint.X != pt.X)
            {
                k = (pCenterPoint.Y - pt.Y) / (pCenterPoint.X - pt.X);
                b = (pt.Y * pCenterPoint.X - pt.X * pCenterPoint.Y) 
                    / (pCenterPoint.X - pt.X);
            }

            // Example: for rect (0,0,10,10), center (5,5) and pt (5,20), both diagonals give 5 at
            // x 5 and pt is beyond the bottom, so the result is (5,10). For pt (20,5), k is 0 and
            // b is 5, the right wedge matches and the result is (10,5).
            if(pt.Y >= RectF.Bottom && pt.Y >= ky1 * pt.X + by1
                && pt.Y >= ky2 * pt.X + by2)
            {
                outPoint.Y = RectF.Bottom;

                if(pt.X == pCenterPoint.X)
                    outPoint.X = pCenterPoint.X;
                else
                    outPoint.X = (RectF.Bottom - b) / k;
            }

            if(pt.Y <= RectF.Top && pt.Y <= ky1 * pt.X + by1
                && pt.Y <= ky2 * pt.X + by2)
            {
                outPoint.Y = RectF.Top;

                if(pt.X == pCenterPoint.X)
                    outPoint.X = pCenterPoint.X;
                else
                    outPoint.X = (RectF.Top - b) / k;
            }

            if(pt.X <= RectF.Left && pt.Y <= ky1 * pt.X + by1
                && pt.Y >= ky2 * pt.X + by2)
            {
                outPoint.X = RectF.Left;
                outPoint.Y = k * RectF.Left + b;
            }

            if(pt.X >= RectF.Right && pt.Y >= ky1 * pt.X + by1
                && pt.Y <= ky2 * pt.X + by2)
            {
                outPoint.X = RectF.Right;
                outPoint.Y = k * RectF.Right + b;
            }

            // Stays (0,0) if pt falls in none of the wedges.
            return outPoint;
        }

        public PointF GetCenterPoint()
        {
            return new PointF((RectF.X + RectF.Right) / 2, 
                              (RectF.Y + RectF.Bottom) /2 );
        }

        public void InitFromTwoPoints(PointF p1, PointF p2)
        {
            NGRectangle rect = GetNormalizedRect(p1, p2);
            this.RectF = rect.RectF;
        }

        /// <summary>
        /// Moves each side out by the given amount, so the size grows by twice it: (0,0,10,10)
        /// inflated by 1 and 2 becomes (-1,-2,12,14).
        /// </summary>
        public void Inflate(float fXSize, float fYSize)
        {
            RectF.X -=  fXSize ;
            RectF.Y -=  fYSize;
            RectF.Width +=  fXSize * 2;
            RectF.Height +=  fYSize * 2;
        }

        /// <summary>
        /// Changes this rectangle and returns it rather than creating a new one.
        /// </summary>
        public NGRectangle Union(NGRectangle rect)
        {
            RectF = RectangleF.Union(RectF, rect.RectF);
            return this;
        }

        public void Translate(float dx, float dy)
        {
            RectF.Location = new PointF(RectF.Location.X + dx, RectF.Location.Y + dy); 
        }

        /// <summary>
        /// Corners in the order top-left, top-right, bottom-right, bottom-left.
        /// </summary>
        public PointF[] AsPointArray()
        {
            PointF [] points = {RectF.Location, 
                                new PointF(RectF.X + RectF.Width, RectF.Y ),
                                new PointF(RectF.X + RectF.Width, RectF.Y + RectF.Height ),
                                new PointF(RectF.X, RectF.Y + RectF.Height )};
            return points;
        }

        /// <summary>
        /// Tests whether pt lies, edges included, in the box spanned by two corners given in any
        /// order. When the corners are less than c_fDistance apart in X, only the Y range is
        /// checked, and likewise for Y. So for corners (3,0) and (3.2,10), the point (100,5) counts
        /// as inside.
        /// </summary>
        static public bool Contains(PointF rectCornter1, PointF rectCornter2, PointF pt)
        {
            if(Math.Abs(rectCornter1.X - rectCornter2.X) < c_fDistance)
            {
                if(rectCornter1.Y < rectCornter2.Y)
                {
                    if((pt.Y < rectCornter1.Y) || (pt.Y > rectCornter2.Y))
                        return false;
                }
                else
                {
                    if((pt.Y > rectCornter1.Y) || (pt.Y < rectCornter2.Y))
                        return false;
                }
                return true;
            }

            if(Math.Abs(rectCornter1.Y - rectCornter2.Y) < c_fDistance)
            {
                if(rectCornter1.X < rectCornter2.X)
                {
                    if((pt.X < rectCornter1.X) || (pt.X > rectCornter2.X))
                        return false;
                }
                else
                {
                    if((pt.X > rectCornter1.X) || (pt.X < rectCornter2.X))
                        return false;
                }
                return true;
            }

            if(rectCornter1.X < rectCornter2.X)
            {
                if((pt.X < rectCornter1.X) || (pt.X > rectCornter2.X))
                    return false;
            }
            else
            {
                if((pt.X > rectCornter1.X) || (pt.X < rectCornter2.X))
                    return false;
            }

            if(rectCornter1.Y < rectCornter2.Y)
            {
                if((pt.Y < rectCornter1.Y) || (pt.Y > rectCornter2.Y))
                    return false;
            }
            else
            {
                if((pt.Y > rectCornter1.Y) || (pt.Y < rectCornter2.Y))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A new instance on every call, so changing the result affects no other rectangle.
        /// </summary>
        static public NGRectangle Empty()
        {
            return new NGRectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// The smaller coordinate on each axis becomes the location and the distances become the
        /// size: (10,2) and (4,8) give X 4, Y 2, width 6, height 6.
        /// </summary>
        static private NGRectangle GetNormalizedRect(PointF p1, PointF p2)
        {
            NGRectangle rect = new NGRectangle();
            rect.RectF.X = p1.X <=  p2.X ?  p1.X :  p2.X;
            rect.RectF.Y = p1.Y <=  p2.Y ? p1.Y : p2.Y;
            rect.RectF.Width = Math.Abs(p1.X - p2.X);
            rect.RectF.Height = Math.Abs(p1.Y - p2.Y);
            return rect;
        }

        static public PointF GetCenterPoint(RectangleF rect)
        {
            return new PointF(rect.X + rect.Width / 2, 
                              rect.Y + rect.Height /2 );
        }
    }
    #endregion

    #region NPointEnumerator Class definition
    /// <summary>
    /// Steps over an ArrayList of points, starting before the first element.
    /// </summary>
    class NPointEnumerator : IEnumerator 
    {
        /// <summary>
        /// Internal, so other code in the assembly can read or move the position.
        /// </summary>
        internal int m_nCurPoint;

        /// <summary>
        /// Holds the caller's list rather than a copy, so later changes to that list show through.
        /// </summary>
        private ArrayList m_arrPoints;

        public NPointEnumerator(ArrayList points) 
        {
            m_arrPoints = points;
            m_nCurPoint = -1;
        }


        public void Reset() 
        {
            m_nCurPoint = -1;
        }


        /// <summary>
        /// Before the first MoveNext, or after the end, the index is out of range and the ArrayList
        /// indexer throws.
        /// </summary>
        public object Current 
        {
            get 
            {
                return m_arrPoints[m_nCurPoint];
            }
        }

        /// <summary>
        /// Keeps advancing past the end, so every call after the last element returns false.
        /// </summary>
        public bool MoveNext() 
        {
            m_nCurPoint++;
            if (m_nCurPoint >= m_arrPoints.Count) 
            {   
                return false;
            }
            else 
            {
                return true;
            }
        }
    }
    #endregion
}
