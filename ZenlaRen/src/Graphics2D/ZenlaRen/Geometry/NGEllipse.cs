/*
 * Axis-aligned ellipse stored as a bounding rectangle plus a center point. A and B are half the
 * width and half the height. Contains tests the ellipse inequality around the center.
 * IntersectWithRadianLine returns where the ray from the center toward a point leaves the ellipse,
 * or the center if the point is inside. Setting CenterPoint does not move the bounds: radii come
 * from the bounds, position from the center.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaRen.Geometry
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NGEllipse:NGeometryObject{
		
		PointF		m_ptCenter;
		NGRectangle	m_Bounds;

		public NGEllipse(RectangleF rc){
			m_Bounds	=	new NGRectangle(rc);
			m_ptCenter	=	new PointF((m_Bounds.RectF.Left+m_Bounds.RectF.Right)/2,
				(m_Bounds.RectF.Top+m_Bounds.RectF.Bottom)/2);

		}

		/// <summary>
		/// Example: center (10,10) with bases 6 and 4 gives bounds (7,8,6,4).
		/// </summary>
		public NGEllipse(PointF centerPoint,float horizontalBase,float verticalBase){
			PointF		ptLocation	=	new PointF(centerPoint.X-horizontalBase/2,centerPoint.Y-verticalBase/2);
			SizeF		ssElipseaSize	=	new SizeF(horizontalBase,verticalBase);
			RectangleF	rc			=	new RectangleF(ptLocation,ssElipseaSize);
			m_Bounds	=	new NGRectangle(rc);
			m_ptCenter	=	centerPoint;
		}

		public float A{
			get{
					return m_Bounds.RectF.Width/2;
				}
		}

		public float B{
			get{
					return m_Bounds.RectF.Height/2;
				}
		}
		public PointF CenterPoint{
			get{
				return m_ptCenter;
			}
			set{
				m_ptCenter=value;
			}
		}

		/// <summary>
		/// Example: a=4, b=2, center (0,0). The point (10,0) gives angle 0 and radius 4, so the
		/// result is (4,0). The point (0,10) takes the dx==0 branch and gives (0,2).
		/// </summary>
		public PointF IntersectWithRadianLine(PointF pt){
			if(Contains(pt)){
				return m_ptCenter;
			}
			float	a,b;
			a			= m_Bounds.RectF.Width/2;
			b			= m_Bounds.RectF.Height/2;

			PointF	ptResult = new PointF();

			float	x0		 = m_ptCenter.X;
			float	y0		 = m_ptCenter.Y;
			float	dx		 = pt.X-x0;
			float	dy		 = pt.Y-y0;
			if(dx!=0){
				// The absolute slope yields a first-quadrant direction; signs are restored by
				// comparing pt with the center afterwards.
				float	angl	= (float)Math.Atan(Math.Abs(dy/dx));
				dx		= (float) Math.Cos(angl);
				dy		= (float) Math.Sin(angl);
				// 1/sqrt(cos²/a²+sin²/b²) is the ellipse radius along that direction.
				float tmp		= (dx*dx)/(a*a)+(dy*dy)/(b*b);
				tmp				= (float)Math.Sqrt(1/tmp);
				dx				= tmp*dx;
				dy				= tmp*dy;// result point created
			}else{
				// A vertical ray reaches the ellipse at distance b, and dx stays 0.
				dy				= b;
			}		

			ptResult.X	=(x0<pt.X)?x0+dx:x0-dx;
			ptResult.Y	=(y0<pt.Y)?y0+dy:y0-dy;

			return ptResult;
		}

		public NGEllipse GetTranslatedEllipse(float dx,float dy){
			// The offset is added, so positive dx and dy move the ellipse right and down.
			PointF	ptLocation	= new PointF(m_Bounds.RectF.X+dx,m_Bounds.RectF.Y+dy);
			
			return new NGEllipse(new RectangleF(ptLocation,m_Bounds.RectF.Size));
		}

		public override  bool Contains(PointF pt){
			float	fx			= pt.X-m_ptCenter.X;
			float	fy			= pt.Y-m_ptCenter.Y;
			
			float	fpowA		= ((float)Math.Pow(m_Bounds.RectF.Width/2,2));
			float	fpowB		= ((float)Math.Pow(m_Bounds.RectF.Height/2,2));

			float	fResult		= fx*fx/fpowA;
			fResult				+= fy*fy/fpowB;

			// Points exactly on the boundary count as inside.
			return (fResult<=1);
		}
		
	}
}
