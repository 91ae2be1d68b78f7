using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
	//CLASS that represents a list of ogrhogonal edges; used in creation of Orthogonal polygon manager
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGOrthogonalPolygon : ArrayList
	{
		/// <summary>
		/// Bounding rectangle of all merged rectangles. It only grows, through InflateBoundRect.
		/// </summary>
		protected Rectangle m_rcBound;

		//EMPTY CONSTRUCTOR
		public NGOrthogonalPolygon()
		{
			m_rcBound = new Rectangle(0,0,0,0);
		}

		//CONSTRUCTOR that generates Othogonal ploygon based on the input Rectangle
		public NGOrthogonalPolygon(Rectangle rcRect)
		{
			// Edges run top, right, bottom, left, each starting where the previous one ends, so
			// the chain is closed.
			Clear();
			Add(new NGOrthogonalEdge(new Point(rcRect.Left, rcRect.Top), 
									 new Point(rcRect.Right, rcRect.Top)));
			Add(new NGOrthogonalEdge(new Point(rcRect.Right, rcRect.Top), 
									 new Point(rcRect.Right, rcRect.Bottom)));
			Add(new NGOrthogonalEdge(new Point(rcRect.Right, rcRect.Bottom), 
									 new Point(rcRect.Left, rcRect.Bottom)));
			Add(new NGOrthogonalEdge(new Point(rcRect.Left, rcRect.Bottom), 
									 new Point(rcRect.Left, rcRect.Top)));
			m_rcBound = rcRect;
		}

		//PROCEDURE that draws and Orthogonal polygon from an Orthogonal edge list
		public void Draw(Graphics g)
		{
			NGOrthogonalEdge ortogonalEdge;
			Pen pen = new Pen(Color.Red, 1);
			for(int i=0; i<Count; i++)
			{
				ortogonalEdge = (NGOrthogonalEdge)this[i];
				g.DrawLine(pen, ortogonalEdge.Start, ortogonalEdge.End);
			}
			pen.Dispose();
		}

		//PROCEDURE that inserts a new edge to the edge list at specified index
		public void InsertEdge(int nEdgeIndex, Point startPoint, Point endPoint)
		{
			NGOrthogonalEdge newEdge = new NGOrthogonalEdge(startPoint, endPoint);
			Insert(nEdgeIndex, newEdge);
		}

		//PROCEDURE that injects a new leadding edge to the edge list
		public void SetLeadingEdge(int nIndex)
		{
			//First move a number of edges from the start to the end of edge list
			for(int n=0;n<nIndex;n++)
			{
				// Rotates the list left by nIndex, so edge nIndex becomes index 0 and cyclic order
				// is kept.
				Add(this[0]);
				RemoveAt(0);
			}
		}

		//PROCEDURE that inserts a new polygon to the current polygon
		public void InsertPolygon(int nStartEdge, NGOrthogonalPolygon newPolygon, 
									Point ptStartPoint, Point ptEndPoint)
		{
			NGOrthogonalEdge orthogonalEdge;
			Point tpPointer;

			//First check if the direction of new polygon is correct, if not then go in reverse direction
			int nReverse, nIndex = 0;
			// Walks newPolygon forward only if it starts at ptStartPoint and ends at ptEndPoint.
			// Otherwise it walks backward from the last edge.
			if(((NGOrthogonalEdge)newPolygon[0]).Start == ptStartPoint)
			{
				if(((NGOrthogonalEdge)newPolygon[newPolygon.Count - 1]).End == ptEndPoint)
				{
					nReverse = 1;
					nIndex = 0;
				}
				else
				{
					nReverse = -1;
					nIndex = newPolygon.Count - 1;
				}
			}
			else
			{
				nReverse = -1;
				nIndex = newPolygon.Count - 1;
			}
			//Then inserts new set of edges at input index
			tpPointer = ptStartPoint;
			for(int i=0; i<newPolygon.Count; i++)
			{
				orthogonalEdge = (NGOrthogonalEdge)newPolygon[nIndex + nReverse*i];
				// Flips an edge when needed so it starts where the previously inserted edge ended,
				// keeping the chain connected.
				if(orthogonalEdge.Start != tpPointer)
					orthogonalEdge.Reverse();
				// nStartEdge advances so the edges land in walk order.
				Insert(nStartEdge++, orthogonalEdge);
				tpPointer = orthogonalEdge.End;
			}
		}

		//FUNCTION that updates the bounding area of an Orthogonal polygon
		public void InflateBoundRect(Rectangle rcAddBound)
		{
			int nLeft, nTop, nRight, nBottom;
			bool bIsUpdated = false;
			nLeft = m_rcBound.Left;
			nTop = m_rcBound.Top;
			nRight = m_rcBound.Right;
			nBottom = m_rcBound.Bottom;
			// Takes the union of both bounds. The bound is rebuilt only if some side grew.
			if(m_rcBound.Left > rcAddBound.Left)
			{
				nLeft = rcAddBound.Left;
				bIsUpdated = true;
			}
			if(m_rcBound.Top > rcAddBound.Top)
			{
				nTop = rcAddBound.Top;
				bIsUpdated = true;
			}
			if(m_rcBound.Right < rcAddBound.Right)
			{
				nRight = rcAddBound.Right;
				bIsUpdated = true;
			}
			if(m_rcBound.Bottom < rcAddBound.Bottom)
			{
				nBottom = rcAddBound.Bottom;
				bIsUpdated = true;
			}
			if(bIsUpdated)
				m_rcBound = new Rectangle(nLeft, nTop, nRight - nLeft, nBottom - nTop);
		}

		//FUNCTION that returns True if two rectangles overlap
		public bool CheckBoundRect(NGOrthogonalPolygon newPolygon)
		{

			// The comparisons are strict, so bounds that only touch still count as overlapping.
			if(m_rcBound.Right < newPolygon.m_rcBound.Left)
				return false;
			if(m_rcBound.Left > newPolygon.m_rcBound.Right)
				return false;
			if(m_rcBound.Top > newPolygon.m_rcBound.Bottom)
				return false;
			if(m_rcBound.Bottom < newPolygon.m_rcBound.Top)
				return false;
			return true;
		}

		//FUNCTION that merges the input polygon with currect one and Returns True on success or False otherwise
		public bool MergeWithPolygon(NGOrthogonalPolygon newPolygon)
		{
			//First check of polygons are overlapped by using simple AABB check
			if(!CheckBoundRect(newPolygon))
				return false;


			bool bHorizontal, bIntersect;
			NGOrthogonalEdge orthogonalEdge1, orthogonalEdge2;
			NGOrthogonalPolygon tmp = new NGOrthogonalPolygon();
			// Looks for the first pair of collinear edges whose spans overlap by more than a
			// point. Only that pair is merged.
			for(int i=0; i<Count; i++)
			{
				orthogonalEdge1 = (NGOrthogonalEdge)this[i];
				bHorizontal = orthogonalEdge1.IsHorizontal();
				for(int j = 0; j<newPolygon.Count; j++)
				{
					orthogonalEdge2 = (NGOrthogonalEdge)newPolygon[j];
					if(bHorizontal == orthogonalEdge2.IsHorizontal())
					{
						if(bHorizontal)
						{
							if(orthogonalEdge1.Start.Y != orthogonalEdge2.Start.Y)
								continue;
							bIntersect = Intersect(orthogonalEdge1.Start.X, orthogonalEdge1.End.X, orthogonalEdge2.Start.X, orthogonalEdge2.End.X);
						}
						else
						{
							if(orthogonalEdge1.Start.X != orthogonalEdge2.Start.X)
								continue;
							bIntersect = Intersect(orthogonalEdge1.Start.Y, orthogonalEdge1.End.Y, orthogonalEdge2.Start.Y, orthogonalEdge2.End.Y);
						}
						if(bIntersect)
						{
							//Create two new points which represent the merging path
							orthogonalEdge1 = (NGOrthogonalEdge)this[i];
							orthogonalEdge2 = (NGOrthogonalEdge)newPolygon[j];
							//Injects a new leading edge to the current edge list
							newPolygon.SetLeadingEdge(j);
							//Since the leading edge will be coincided with a new insertion
							//then deletes the first edge in the new polygon
							newPolygon.RemoveAt(0);
							//Makes sure that the Start points belong to the start of the edge end End to the end
							orthogonalEdge2.Normalize();
							orthogonalEdge1.Normalize();
							//Now inserts the new polygon between newly created points
							tmp.InsertEdge(0, orthogonalEdge1.Start, orthogonalEdge2.Start);
							tmp.InsertPolygon(1, newPolygon, orthogonalEdge2.Start, orthogonalEdge2.End);
							tmp.InsertEdge(newPolygon.Count + 1, orthogonalEdge2.End, orthogonalEdge1.End);
							//And finally inserts the new polygon between merging edges
							orthogonalEdge1 = (NGOrthogonalEdge)this[i];
							RemoveAt(i);
							InsertPolygon(i, tmp, orthogonalEdge1.Start, orthogonalEdge1.End);
							//Since the merging of two polygons could result in overlapping edges
							//then the overlapping edges should be removed
							RemoveOverlappingEdges();
							InflateBoundRect(newPolygon.m_rcBound);
							return true;
						}
					}
				}
			}
			return false;
		}

		//FUNCTION that returns True if two edges are intersected in horizontal or vertical direction
		public bool Intersect(int nFirstEdgeStart, int nFirstEdgeEnd, 
								int nSecondEdgeStart, int nSecondEdgeEnd)
		{
			int nItem;
			//First, make sure that the start points belong to the start and the end to the end
			if(nFirstEdgeEnd < nFirstEdgeStart)
			{
				nItem = nFirstEdgeEnd;
				nFirstEdgeEnd = nFirstEdgeStart;
				nFirstEdgeStart = nItem;
			}
			if(nSecondEdgeEnd < nSecondEdgeStart)
			{
				nItem = nSecondEdgeEnd;
				nSecondEdgeEnd = nSecondEdgeStart;
				nSecondEdgeStart = nItem;
			}
			//when no intersection occur
			if(nFirstEdgeStart >= nSecondEdgeEnd)
				return false;
			if(nFirstEdgeEnd <= nSecondEdgeStart)
				return false;
			return true;
		}

		//PROCEDURE that cleans up an Orthogonal polygon from overlapped edges
		public void RemoveOverlappingEdges()
		{
			// Stops before the last edge, so the pair formed by the last and first edges is not
			// checked.
			for(int i=0; i<Count-1; i++)
			{
				//First check if an edge is empty
				if(((NGOrthogonalEdge)this[i]).Start == ((NGOrthogonalEdge)this[i]).End)
				{
					RemoveAt(i--);
				}
				else
				{
					//Then check if an edge overlaps aprevious edge
					if(((NGOrthogonalEdge)this[i]).IsHorizontal() != ((NGOrthogonalEdge)this[i + 1]).IsHorizontal())
						if(((NGOrthogonalEdge)this[i]).IsVertical() != ((NGOrthogonalEdge)this[i+1]).IsVertical())
							continue;
					this[i + 1] = new NGOrthogonalEdge(((NGOrthogonalEdge)this[i]).Start, ((NGOrthogonalEdge)this[i + 1]).End);
					RemoveAt(i--);
				}
			}
		}

		public string GetSVGDescription()
		{
			StringBuilder sSVG = new StringBuilder();
			if(Count == 0)
				return sSVG.ToString();
			//Start the decsription with a <path tag
			sSVG.Append("<path d=\"");
			// Each edge adds its start point, so the path lists Count points.
			sSVG.AppendFormat("M{0} {1}", ((NGOrthogonalEdge)this[0]).Start.X, ((NGOrthogonalEdge)this[0]).Start.Y);
			for(int i=1; i<Count; i++)
			{
				sSVG.AppendFormat("L{0} {1}", ((NGOrthogonalEdge)this[i]).Start.X, ((NGOrthogonalEdge)this[i]).Start.Y);
				if(i == Count - 1)
					sSVG.Append("\"");
				else
					sSVG.Append(", ");
			}
			return sSVG.ToString();
		}

		public string GetHTMLDescription()
		{
			StringBuilder sHTML = new StringBuilder();
			// Lists each edge's start point as "x y", with a comma between points.
			sHTML.Append("<AREA SHAPE=\"poly\" COORDS=\"");
			for(int i=0; i<Count; i++)
			{
				sHTML.Append(Convert.ToString(((NGOrthogonalEdge)this[i]).Start.X, 10));
				sHTML.Append(" ");
				sHTML.Append(Convert.ToString(((NGOrthogonalEdge)this[i]).Start.Y, 10));
				if(i == Count - 1)
					sHTML.AppendFormat("\"");
				else
					sHTML.AppendFormat(", ");
			}
			return sHTML.ToString();
		}
	}

}
