/*
 * Abstract base for the geometry shapes: it declares Contains for point hit tests and supplies
 * static helpers for PointF arrays and pairs. RotatePointsAt and TranslatePoints change the
 * caller's array in place; the other helpers only read their inputs.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
    /// <summary>
    /// Abstract class that serves as a parent class for all geometry classes.
    /// </summary>
    [Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NGeometryObject
	{
		public abstract bool Contains(PointF pt);

		/// <summary>
		/// Angle is in radians, because Math.Sin and Math.Cos take radians; for example, (1,0)
		/// turned about (0,0) by pi/2 becomes (0,1).
		/// </summary>
		public static void RotatePointsAt(PointF[] arrPoints, float angle, PointF origin)
		{
			float sinangle = (float)System.Math.Sin(angle);
			float cosangle = (float)System.Math.Cos(angle);
			float ox, oy;

			for(int i=0;i<arrPoints.Length;i++)
			{
				ox = arrPoints[i].X - origin.X;
				oy = arrPoints[i].Y - origin.Y;
				arrPoints[i].X = origin.X + ox * cosangle - oy * sinangle;
				arrPoints[i].Y = origin.Y + ox * sinangle + oy * cosangle;
			}
		}

		public static void TranslatePoints(PointF[] arrPoints, float dx, float dy)
		{
			for(int i=0;i<arrPoints.Length;i++)
			{
				arrPoints[i].X += dx;
				arrPoints[i].Y += dy;
			}
		}

		/// <summary>
		/// Reads the points in pairs and orders each pair first, so each axis needs one min and one
		/// max comparison per pair. An odd count starts at index 1 because point 0 already set the
		/// extremes: 5 points pair as (1,2),(3,4) and 4 points as (0,1),(2,3). An empty array
		/// throws at arrPoints[0].
		/// </summary>
		public static NGRectangle GetBoundsFromPoints(PointF[] arrPoints)
		{
			int nstart = arrPoints.Length % 2;
			int nfinish = arrPoints.Length - 1;
			PointF pt = arrPoints[0];
			PointF pt1;
			float minxodd, maxxodd;
			minxodd = maxxodd = pt.X;
			float minyodd, maxyodd;
			minyodd = maxyodd = pt.Y;
			for(int j=nstart;j<nfinish;j+=2)
			{
				pt = arrPoints[j];
				pt1 = arrPoints[j+1];
				if(pt.X < pt1.X)
				{
					minxodd = Math.Min(minxodd, pt.X);
					maxxodd = Math.Max(maxxodd, pt1.X);
				}
				else
				{
					minxodd = Math.Min(minxodd, pt1.X);
					maxxodd = Math.Max(maxxodd, pt.X);
				}
				if(pt.Y < pt1.Y)
				{
					minyodd = Math.Min(minyodd, pt.Y);
					maxyodd = Math.Max(maxyodd, pt1.Y);
				}
				else
				{
					minyodd = Math.Min(minyodd, pt1.Y);
					maxyodd = Math.Max(maxyodd, pt.Y);
				}
			}
			pt = new PointF(minxodd, minyodd);
			pt1 = new PointF(maxxodd, maxyodd);
			return new NGRectangle(pt, pt1);
		}

		public static float DotProduct(PointF pt1, PointF pt2)
		{
			return pt1.X * pt2.X + pt1.Y * pt2.Y;
		}

		public static PointF NearestPoint(PointF pt, PointF pt1, PointF pt2)
		{
			float dx = pt1.X - pt.X;
			float dy = pt1.Y - pt.Y;
			float len1 = dx * dx + dy * dy;
			dx = pt2.X - pt.X;
			dy = pt2.Y - pt.Y;
			float len2 = dx * dx + dy * dy;
			// On a tie it returns pt2.
			if(len1 < len2)
				return pt1;
			else
				return pt2;
		}

		public static float DistanceBetweenPoints(PointF pt1, PointF pt2)
		{
			float dx = pt1.X - pt2.X;
			float dy = pt1.Y - pt2.Y;
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}
}
