using System.Drawing;

namespace ZenlaRen.Geometry
{
	//CLASS that represents a single edge over an Othogonal polygon, which can be only Horizontal or Vertical
	internal struct NGOrthogonalEdge
	{
		/// <summary>
		/// Edges are value types. A copy taken out of an ArrayList changes only itself, for example
		/// on Reverse, unless it is stored back.
		/// </summary>
		private Point m_ptStart;
		private Point m_ptEnd;

		//CONSTRUCTOR that instatiates a new OrthogonalEdge based on the two input points
		internal NGOrthogonalEdge(Point ptStart, Point ptEnd)
		{
			m_ptStart = ptStart;
			m_ptEnd = ptEnd;
		}

		//FUNCTION that returns True if an edge is Horizontal or False otherwise
		internal bool IsHorizontal()
		{
			return m_ptStart.Y == m_ptEnd.Y;
		}

		//FUNCTION that returns True if an edge is Vertical or False otherwise
		internal bool IsVertical()
		{
			return m_ptStart.X == m_ptEnd.X;
		}

		//PROCEDURE that invert the Start and End points of an edge
		internal void Reverse()
		{
			Point tmp;
			tmp = new Point();
			tmp = m_ptStart;
			m_ptStart = m_ptEnd;
			m_ptEnd = tmp;
		}

		//PROCEDURE that makes sure that the Start position is lest than the End position:UP-DOWN and/or LEFT-RIGHT
		internal void Normalize()
		{
			// Reverses when start lies right of or below end. For an axis-aligned edge only one
			// coordinate differs, so afterwards start <= end.
			if(m_ptStart.X > m_ptEnd.X || m_ptStart.Y > m_ptEnd.Y)
				Reverse();
		}

		//PROPERTY that sets/gets the Start position of an edge
		internal Point Start
		{
			get
			{
				return m_ptStart;
			}
			set
			{
				m_ptStart = value;
			}
		}


		//PROPERTY that sets/gets the End position of an edge
		internal Point End
		{
			get
			{
				return m_ptEnd;
			}
			set
			{
				m_ptEnd = value;
			}
		}
	}
}
