/*
 * Models a line segment between two PointF endpoints and keeps the matching line equation A*x -
 * B*y + C = 0 up to date, so hit tests, distances and intersections can be worked out from the
 * coefficients. The constructor, the Point1 and Point2 setters, RecalcParams and Translate all
 * recompute A, B, C and their norm; writing the public fields directly does not. The segment tests
 * (HitTest, Intersect, Contains) add endpoint checks on top of the infinite-line tests
 * (StraightLinesIntersect, StraightLineContains). All tests compare against fixed tolerances
 * rather than exact zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGLine : NGeometryObject
	{
		/// <summary>
		/// A, B and C describe the infinite line A*x - B*y + C = 0; once computed, one of A or B is
		/// 1 or -1 and the other has magnitude at most 1.
		/// </summary>
		public float m_fCoefA;
		public float m_fCoefB;
		public float m_fCoefC;
		public PointF m_ptPoint1;
		public PointF m_ptPoint2;
		/// <summary>
		/// sqrt(A*A + B*B); dividing A*x - B*y + C by it gives the signed perpendicular distance of
		/// (x, y) from the line.
		/// </summary>
		public float m_fNrDistance;
		/// <summary>
		/// Tolerances: 0.00001 for on-the-line and determinant checks, 0.001 for near-parallel and
		/// ratio checks, and 1.3 coordinate units for near-vertical or near-horizontal endpoint
		/// differences in ParallelTo.
		/// </summary>
		private const float c_fSmallArea = 0.00001f;
		private const float c_fMediumArea = 0.001f;
		private const float c_fLargeArea = 1.3f;

		/// <summary>
		/// Leaves the coefficients and m_fNrDistance at zero, so RecalcParams must run before any
		/// distance or intersection test.
		/// </summary>
		public NGLine()
		{
			m_ptPoint1 = new PointF();
			m_ptPoint2 = new PointF();
		}

		public NGLine(PointF pt1, PointF pt2)
		{
			m_ptPoint1 = pt1;
			m_ptPoint2 = pt2;
			CalculateCoefficients();
		}

		public PointF Point1
		{
			get	{return m_ptPoint1;} 
			set	{m_ptPoint1 = value; CalculateCoefficients();} 
		}

		public PointF Point2
		{
			get	{return m_ptPoint2;} 
			set	{m_ptPoint2 = value; CalculateCoefficients();} 
		}

		public float CoefA
		{
			get {return m_fCoefA;}
		}

		public float CoefB
		{
			get {return m_fCoefB;}
		}

		public float CoefC
		{
			get {return m_fCoefC;}
		}

		/// <summary>
		/// Same computation as CalculateCoefficients, but it also stores the endpoints, so one
		/// instance can be reused for many segments, as HitTest(NGRectangle) does.
		/// </summary>
		public void RecalcParams(PointF pt1, PointF pt2)
		{
			m_ptPoint1 = pt1;
			m_ptPoint2 = pt2;
			float dx = m_ptPoint2.X - m_ptPoint1.X;
			float dy = m_ptPoint2.Y - m_ptPoint1.Y;

			if(dx == 0)
			{
				m_fCoefA = 1;
				m_fCoefB = 0;
				m_fCoefC = -m_ptPoint1.X;
			}
			else if(dy == 0)
			{
				m_fCoefA = 0;
				m_fCoefB = -1;
				m_fCoefC = -m_ptPoint1.Y;
			}
			else if(Math.Abs(dx) < Math.Abs(dy))
			{
				// Steep line: dividing by dy makes A equal 1 and |B| equal |dx/dy|, which is below
				// 1; C is set so that point1 satisfies the equation.
				m_fCoefA = 1;
				m_fCoefB = dx/dy;
				m_fCoefC = -(m_ptPoint1.X*m_ptPoint2.Y - m_ptPoint1.Y*m_ptPoint2.X)/dy;
			}
			else
			{
				// Example: (0,0)-(4,2) gives dx 4 and dy 2, so A is -0.5, B is -1 and C is 0,
				// which is y = x/2 with a norm of about 1.118.
				m_fCoefA = -dy/dx;
				m_fCoefB = -1;
				m_fCoefC = -(m_ptPoint1.Y*m_ptPoint2.X - m_ptPoint1.X*m_ptPoint2.Y)/dx;
			}
			m_fNrDistance = (float)Math.Sqrt(m_fCoefA*m_fCoefA + m_fCoefB*m_fCoefB);
		}

		/// <summary>
		/// HitTest first rejects segments that don't straddle each other, and a determinant below
		/// 0.001 rejects near-parallel ones; PointF.Empty, which is (0,0), is the no-result value.
		/// </summary>
		public PointF Intersect(NGLine line)
		{
			if(!HitTest(line))
				return PointF.Empty;
			float fCoefFraction = m_fCoefA*line.m_fCoefB - line.m_fCoefA*m_fCoefB;
			if(Math.Abs(fCoefFraction) < c_fMediumArea)
				return PointF.Empty;
			// Cramer's rule on A*x - B*y = -C. Example: y = x/2 (A -0.5, B -1, C 0) against x = 2
			// (A 1, B 0, C -2) gives a determinant of 1, x = 2 and y = 1.
			return new PointF((m_fCoefB*line.m_fCoefC - line.m_fCoefB*m_fCoefC)/fCoefFraction,
				(m_fCoefA*line.m_fCoefC - line.m_fCoefA*m_fCoefC)/fCoefFraction);
		}

		/// <summary>
		/// Skips the segment check and uses the tighter 0.00001 threshold, so nearly parallel lines
		/// can give points far outside both segments.
		/// </summary>
		public PointF StraightLinesIntersect(NGLine line)
		{
			float fCoefFraction = m_fCoefA*line.m_fCoefB - line.m_fCoefA*m_fCoefB;
			if(Math.Abs(fCoefFraction) < c_fSmallArea)
				return PointF.Empty;
			return new PointF((m_fCoefB*line.m_fCoefC - line.m_fCoefB*m_fCoefC)/fCoefFraction,
						  (m_fCoefA*line.m_fCoefC - line.m_fCoefA*m_fCoefC)/fCoefFraction);
		}

		/// <summary>
		/// Returns false only when both endpoints of one segment lie more than 0.00001 from the
		/// other's line and on the same side, checked both ways; touching, collinear and borderline
		/// cases count as hits.
		/// </summary>
		public bool HitTest(NGLine line)
		{
			// Ensure that the segment ends are on opposite sides of the line.
			float fNormDeviation1_1 = (m_fCoefA*line.m_ptPoint1.X - m_fCoefB*line.m_ptPoint1.Y + m_fCoefC)/m_fNrDistance;
			float fNormDeviation1_2 = (m_fCoefA*line.m_ptPoint2.X - m_fCoefB*line.m_ptPoint2.Y + m_fCoefC)/m_fNrDistance;
			if(Math.Abs(fNormDeviation1_1) > c_fSmallArea && 
				Math.Abs(fNormDeviation1_2) > c_fSmallArea &&
				IsSameSignAndNonZero(fNormDeviation1_1, fNormDeviation1_2))
				return false;
			// Repeat the test, but using a different line Ln2; for precision reasons
			float fNormDeviation2_1 = (line.m_fCoefA*m_ptPoint1.X - line.m_fCoefB*m_ptPoint1.Y + line.m_fCoefC)/line.m_fNrDistance;
			float fNormDeviation2_2 = (line.m_fCoefA*m_ptPoint2.X - line.m_fCoefB*m_ptPoint2.Y + line.m_fCoefC)/line.m_fNrDistance;
			if(Math.Abs(fNormDeviation2_1) > c_fSmallArea && Math.Abs(fNormDeviation2_2) > c_fSmallArea && IsSameSignAndNonZero(fNormDeviation2_1, fNormDeviation2_2))
				return false;
			// Test was not entirely clear; Return a positive result
			return true;
		}

		public bool HitTest(NGRectangle rect)
		{
			if(rect.Contains(m_ptPoint1) || rect.Contains(m_ptPoint2))
				return true;
			
			// Edge 0 joins index 3 back to index 0, so the array must hold at least four points;
			// one NGLine is rebuilt for each edge.
			PointF[] arrPoints = rect.AsPointArray();
			NGLine line = new NGLine();

			for(int i=0;i<arrPoints.Length;i++)
			{
				if(i == 0)
				{
					line.RecalcParams(arrPoints[0], arrPoints[3]);
				}
				else
				{
					line.RecalcParams(arrPoints[i-1], arrPoints[i]);
				}
				if(HitTest(line))
					return true;
			}
			return false;
		}

		public NGLine GetTranslatedLine(float dx, float dy)
		{
			PointF pt1 = new PointF();
			PointF pt2 = new PointF();
			pt1.X = m_ptPoint1.X + dx;
			pt1.Y = m_ptPoint1.Y + dy;
			pt2.X = m_ptPoint2.X + dx;
			pt2.Y = m_ptPoint2.Y + dy;
			return new NGLine(pt1,pt2);
		}

		/// <summary>
		/// The direct field writes bypass the setters, so RecalcParams is what keeps the
		/// coefficients in step.
		/// </summary>
		public void Translate(float dx, float dy)
		{
			m_ptPoint1.X += dx;
			m_ptPoint1.Y += dy;
			m_ptPoint2.X += dx;
			m_ptPoint2.Y += dy;
			RecalcParams(m_ptPoint1, m_ptPoint2);
		}

		/// <summary>
		/// NGRectangle.Contains on the two endpoints rejects points outside the segment's extent;
		/// then the perpendicular distance must be below area.
		/// </summary>
		public bool Contains(PointF pt, float area)
		{
			if(!NGRectangle.Contains(m_ptPoint1, m_ptPoint2, pt))
				return false;
			if(Math.Abs((m_fCoefA*pt.X - m_fCoefB*pt.Y + m_fCoefC)/m_fNrDistance)<area)
				return true;
			else
				return false;
		}

		public bool StraightLineContains(PointF pt, float area)
		{
			if(Math.Abs((m_fCoefA*pt.X - m_fCoefB*pt.Y + m_fCoefC)/m_fNrDistance)<area)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Near-vertical and near-horizontal cases are settled first by endpoint differences of at
		/// most 1.3 units, so (0,0)-(1,10) counts as vertical. This also keeps the later divisions
		/// away from zero coefficients.
		/// </summary>
		public bool ParallelTo(NGLine line)
		{
			if(Math.Abs(line.m_ptPoint1.X - line.m_ptPoint2.X) <= c_fLargeArea)
				if(Math.Abs(m_ptPoint1.X - m_ptPoint2.X) > c_fLargeArea)
					return false;
				else
					return true;

			if(Math.Abs(line.m_ptPoint1.Y - line.m_ptPoint2.Y) <= c_fLargeArea)
				if(Math.Abs(m_ptPoint1.Y - m_ptPoint2.Y) > c_fLargeArea)
					return false;
				else
					return true;

			float fCoefs = m_fCoefA/line.m_fCoefA;
			float fCoefd = m_fCoefB/line.m_fCoefB;

			if(Math.Abs(fCoefs - fCoefd) < c_fMediumArea)
				return true;
			else
				return false;
		}

		public float GetLength()
		{
			return DistanceBetweenPoints(m_ptPoint1, m_ptPoint2);
		}

		/// <summary>
		/// Compares squared distances; on a tie it returns Point2.
		/// </summary>
		public PointF GetNearestEndPoint(PointF pt)
		{
			float dx = m_ptPoint1.X - pt.X;
			float dy = m_ptPoint1.Y - pt.Y;
			float len1 = dx*dx + dy*dy;
			float len2;
			dx = m_ptPoint2.X - pt.X;
			dy = m_ptPoint2.Y - pt.Y;
			len2 = dx*dx+dy*dy;
			if(len1 < len2)
			{
				return m_ptPoint1;
			}
			else
			{
				return m_ptPoint2;
			}
		}

		public PointF GetCenterPoint()
		{
			return new PointF((m_ptPoint1.X + m_ptPoint2.X)/2f, (m_ptPoint1.Y + m_ptPoint2.Y)/2f);
		}

		public override bool Contains(PointF pt)
		{
			// Uses a 3-unit tolerance around the segment.
			return Contains(pt, 3f);
		}

		/// <summary>
		/// A zero on either side returns false, so a point exactly on the line never proves
		/// separation.
		/// </summary>
		private bool IsSameSignAndNonZero(double fItem1, double fItem2)
		{
			return (fItem1 < 0 && fItem2 < 0) || (fItem1 > 0 && fItem2 > 0);
		}

		/// <summary>
		/// Divides by the larger of |dx| and |dy|, which keeps the coefficients bounded; exact
		/// vertical and horizontal lines get axis forms.
		/// </summary>
		private void CalculateCoefficients()
		{
			float dx = m_ptPoint2.X - m_ptPoint1.X;
			float dy = m_ptPoint2.Y - m_ptPoint1.Y;

			if(dx == 0)
			{
				m_fCoefA = 1;
				m_fCoefB = 0;
				m_fCoefC = -m_ptPoint1.X;
			}
			else if(dy == 0)
			{
				m_fCoefA = 0;
				m_fCoefB = -1;
				m_fCoefC = -m_ptPoint1.Y;
			}
			else if(Math.Abs(dx) < Math.Abs(dy))
			{
				m_fCoefA = 1;
				m_fCoefB = dx/dy;
				m_fCoefC = -(m_ptPoint1.X*m_ptPoint2.Y - m_ptPoint1.Y*m_ptPoint2.X)/dy;
			}
			else
			{
				m_fCoefA = -dy/dx;
				m_fCoefB = -1;
				m_fCoefC = -(m_ptPoint1.Y*m_ptPoint2.X - m_ptPoint1.X*m_ptPoint2.Y)/dx;
			}
			m_fNrDistance = (float)Math.Sqrt(m_fCoefA*m_fCoefA + m_fCoefB*m_fCoefB);
		}

		private float GetNormalDistance(PointF pt)
		{
			return (m_fCoefA*pt.X - m_fCoefB*pt.Y + m_fCoefC)/m_fNrDistance;
		}

		/// <summary>
		/// Axis-aligned lines match when their C values differ by less than 1; other lines need the
		/// ratios A/A', B/B' and C/C' to agree within 1.3.
		/// </summary>
		private bool Coincide(NGLine line)
		{
			float fHalfArea = 1.0f;
			if(Math.Abs(line.m_fCoefA) < c_fMediumArea)
			{
				if(Math.Abs(m_fCoefA) > c_fMediumArea)
					return false;
				if(Math.Abs(m_fCoefC - line.m_fCoefC) < fHalfArea)
					return true;
				return false;
			}
			if(Math.Abs(line.m_fCoefB) < c_fMediumArea)
			{
				if(Math.Abs(m_fCoefB) > c_fMediumArea)
					return false;
				if(Math.Abs(m_fCoefC - line.m_fCoefC) < fHalfArea)
					return true;
				return false;
			}
			float fRatioCoefA = m_fCoefA/line.m_fCoefA;
			float fRatioCoefB = m_fCoefB/line.m_fCoefB;
			if(Math.Abs(line.m_fCoefC) < c_fMediumArea)
			{
				if(Math.Abs(m_fCoefC) > c_fMediumArea)
					return false;
				if(Math.Abs(fRatioCoefA - fRatioCoefB) < c_fLargeArea)
					return true;
				return false;
			}
			float fRatioCoefC = m_fCoefC/line.m_fCoefC;
			if(Math.Abs(fRatioCoefA - fRatioCoefB) < c_fLargeArea && Math.Abs(fRatioCoefB - fRatioCoefC) < c_fLargeArea)
				return true;
			return false;
		}
	}
}
