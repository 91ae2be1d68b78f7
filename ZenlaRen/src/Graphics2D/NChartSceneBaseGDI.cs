/*
 * A graphics device that adds helpers to map model coordinates to device coordinates using two
 * scale factors. Every point and position mapping multiplies by the scale factors and negates Y,
 * so model Y grows upward while device Y grows downward; size helpers do not negate. Methods
 * without the NR suffix round each value through NSystem.Round so edges land on whole pixels,
 * while the NR variants keep fractions. AlignSegment nudges a coordinate by one unit toward a
 * range.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using ZenlaRen.Utility;
using ZenlaRen.GraphicsCore;
namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class  NChartSceneBaseGDI : NGraphicsDeviceGDI
	{
		/// <summary>
		/// Both factors start at 1, which maps model units one to one apart from the Y flip.
		/// </summary>
		public float m_fModelScaleX;   // used internaly to map x, y
		public float m_fModelScaleY;
		public NChartSceneBaseGDI()
		{
			m_fModelScaleX = 1;
			m_fModelScaleY = 1;
		}
		// *********** MapRectNR - Transforms rect object that does not touch pixel raster exactly ***********
		public RectangleF MapRectNR(float x, float y, float w, float h)
		{
			float fX = m_fModelScaleX*x;
			// The model rectangle's top edge is y + h, and negating it gives the device top.
			// Example: scale 2 and (1, 3, 4, 5) map to (2, -16, 8, 10).
			float fY = m_fModelScaleY*-(y + h);
			float fW = m_fModelScaleX*w;
			float fH = m_fModelScaleY*h;
			return new RectangleF(fX, fY, fW, fH);
		}
		// *********** MapRect - Transforms rect object with integer coords to fit aprop. of pixel raster ***********
		public RectangleF MapRect(float x, float y, float w, float h)
		{
			// Each part is rounded on its own, so fX + fW can differ by one pixel from the rounded
			// right edge.
			float fX = NSystem.Round(m_fModelScaleX*x);
			float fY = NSystem.Round(m_fModelScaleY*-(y + h));
			float fW = NSystem.Round(m_fModelScaleX*w);
			float fH = NSystem.Round(m_fModelScaleY*h);
			return new RectangleF(fX, fY, fW, fH);
		}
		// *********** MapRectPoints ***********
		public RectangleF MapRectPoints(float x1, float y1, float x2, float y2)
		{
			float fX1 = NSystem.Round(x1*m_fModelScaleX);
			float fY1 = -NSystem.Round(y1*m_fModelScaleY);
			float fX2 = NSystem.Round(x2*m_fModelScaleX);
			float fY2 = -NSystem.Round(y2*m_fModelScaleY);
			// Width or height turns negative when x2 < x1 or y2 < y1; MapNormRectPoints is the
			// variant that orders the corners. Example at scale 1: (0, 0, 10, 5) gives (0, -5, 10,
			// 5).
			float fW = fX2-fX1;
			float fH = fY1-fY2;
			return new RectangleF(fX1, fY2, fW, fH);
		}

		// **********************************************************************************
		public RectangleF MapNormRectPoints(float x1, float y1, float x2, float y2)
		{
			RectangleF rcNorm = new RectangleF();

			x1 = NSystem.Round(m_fModelScaleX*x1); 
			y1 = -NSystem.Round(m_fModelScaleY*y1);
			x2 = NSystem.Round(m_fModelScaleX*x2);
			y2 = -NSystem.Round(m_fModelScaleY*y2);

			// Makes width and height non-negative whatever order the corners come in. Example: x1
			// = 10 and x2 = 0 give X 0 and Width 10.
			if(x1 <= x2)    
			{
				rcNorm.X = x1;
				rcNorm.Width = x2 - x1;
			}
			else 
			{
				rcNorm.X = x2;
				rcNorm.Width = x1 - x2;
			}
			if(y1 <= y2)  
			{
				rcNorm.Y = y1;
				rcNorm.Height = y2 - y1;
			}
			else 
			{
				rcNorm.Y = y2;
				rcNorm.Height = y1 - y2;
			}
			return rcNorm;
		}
		
		// ***********************************************************************************************
		public  float  ModelScaleX(float fModelX)
		{
			return NSystem.Round(m_fModelScaleX*fModelX);
		}
		// ***********************************************************************************************
		public  float  ModelScaleY(float fModelY)
		{
			return -NSystem.Round(m_fModelScaleY*fModelY);
		}
		// ***********************************************************************************************
		public  float  ModelScaleXNR(float fModelX)
		{
			return m_fModelScaleX*fModelX;
		}
		// ***********************************************************************************************
		public  float  ModelScaleYNR(float fModelY)
		{
			return -(m_fModelScaleY*fModelY);
		}
		// ***********************************************************************************************
		public float ModelMinScaleNR(float fCoord)
		{
			// Scales a length by the smaller factor, with no rounding or sign flip, so it stays
			// within both axes.
			return fCoord*Math.Min(m_fModelScaleX, m_fModelScaleY);
		}
		// ***********************************************************************************************
		public  SizeF  ModelScaleSize(float fSizeX, float fSizeY)
		{
			// Sizes keep their sign because only positions need the Y flip.
			return new SizeF(NSystem.Round(m_fModelScaleX*fSizeX), NSystem.Round(m_fModelScaleY*fSizeY));
		}
		// ***********************************************************************************************
		public  SizeF  ModelScaleSizeNR(float fSizeX, float fSizeY)
		{
			return new SizeF(m_fModelScaleX*fSizeX, m_fModelScaleY*fSizeY);
		}
		// ***********************************************************************************************
		public PointF ModelScale(float fX, float fY)
		{
			return new PointF(NSystem.Round(m_fModelScaleX*fX), -NSystem.Round(m_fModelScaleY*fY));
		}
		// ***********************************************************************************************
		public PointF ModelScaleNR(float fX, float fY)
		{
			return new PointF(m_fModelScaleX*fX, -(m_fModelScaleY*fY));
		}
		// ***********************************************************************************************
		public PointF ModelScale(NVector vec)
		{
			return new PointF(NSystem.Round(m_fModelScaleX*vec.x), -NSystem.Round(m_fModelScaleY*vec.y));
		}
		/// <summary>
		/// The range ends may be given in either order. The coordinate moves by only one unit: up
		/// if it starts below the range, otherwise down if the segment ends past the maximum.
		/// Example: range 0..100 with coord 99 and size 2 ends at 101, so coord becomes 98.
		/// </summary>
		public static void AlignSegment(ref float fCoord, float fSize, float fRangeBegin, float fRangeEnd)
		{
			float fRangeMin;
			float fRangeMax;
			if(fRangeBegin <= fRangeEnd)
			{
				fRangeMin = fRangeBegin;
				fRangeMax = fRangeEnd;
			}
			else
			{
				fRangeMin = fRangeEnd;
				fRangeMax = fRangeBegin;
			}
			if(fCoord < fRangeMin)
			{
				fCoord += 1;
			}
			else if((fCoord + fSize) > fRangeMax)
			{
				fCoord -= 1;
			}
		}
	}
}
