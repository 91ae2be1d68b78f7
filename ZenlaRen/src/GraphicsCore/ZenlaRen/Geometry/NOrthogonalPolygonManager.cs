using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
	//CLASS that represents an manager over a number of polygons
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NOrthogonalPolygonManager : NGeometryObject
	{
		public ArrayList m_arrPolygons;

		public NOrthogonalPolygonManager()
		{
			m_arrPolygons = new ArrayList();
		}

		//PROCEDURE that draws all orthogonal polygons
		public void Draw(Graphics g)
		{
			for(int i = 0; i<m_arrPolygons.Count; i++)
			{
				((NGOrthogonalPolygon)m_arrPolygons[i]).Draw(g);
			}
		}

		//FUNCTION that returns if the input point is situated inside of the rectangle or not
		public override bool Contains(PointF pt)
		{
			// The manager never reports containment.
			return false;
		}

		//PROCEDURE that merges all intersected polygons with the polygon at the given index
		public void MergeOverlappingPolygons(int nIndex)
		{
			//Repeates the cycle until no merging operation occur
			bool bIsMerged = true;
			// Keeps a reference to the polygon, so removals that shift indexes do not change which
			// polygon absorbs the others.
			NGOrthogonalPolygon newPolygon = (NGOrthogonalPolygon)m_arrPolygons[nIndex];

			// Repeats because each merge enlarges the bound and can make polygons rejected earlier
			// overlap.
			while(bIsMerged == true)
			{
				bIsMerged = false;
				// Iterates backward so RemoveAt(i) skips no unvisited entry. nIndex shifts down
				// when an entry before it is removed.
				for(int i=m_arrPolygons.Count-1; i>=0; i--)
				{
					if(nIndex == i)
						continue;
					//Merge the intersected polygons with current one
					if(newPolygon.MergeWithPolygon((NGOrthogonalPolygon)m_arrPolygons[i]))
					{
						bIsMerged = true;
						m_arrPolygons.RemoveAt(i);
						
						if(nIndex > i)
							nIndex--;
					}
				}
			}
		}

		//PROCEDURE that adds a rectangle, merging it with the first overlapping polygon if there is one
		public void AddRectangle(Rectangle rcNewRect)
		{
			NGOrthogonalPolygon newPolygon = new NGOrthogonalPolygon(rcNewRect);
			// Stops at the first polygon that absorbs the rectangle, then folds any other
			// overlapping polygons into that one.
			for(int i=0; i<m_arrPolygons.Count; i++)
			{
				//Try to merge newPolygon with old polygons. On a successful merging,
				//checks if other old polygons are intersected with merge polygon
				if(((NGOrthogonalPolygon)m_arrPolygons[i]).MergeWithPolygon(newPolygon))
				{
					MergeOverlappingPolygons(i);
					return;
				}
			}
			//Collect a new polygon to polygons array
			m_arrPolygons.Add(newPolygon);
		}
	}
}
