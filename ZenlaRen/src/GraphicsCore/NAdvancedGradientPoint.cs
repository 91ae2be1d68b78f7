using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;
using Math=System.Math;

namespace ZenlaRen.GraphicsCore
{
    /// <summary>Represents advanced gradient point.</summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
	public class  NAdvancedGradientPoint : ICloneable
	{
		/// <summary>Creates instance of NAdvancedGradientPoint class with default setting.</summary>
		public NAdvancedGradientPoint() 
		{
			m_Color = Color.White;
			m_fX = 50;
			m_fY = 50;
			m_fAngle = 0;
			m_fIntensity = 100;
			m_nShape = AGPointShape.Circle;
		}

		/// <summary>Creates instance of NAdvancedGradientPoint class.</summary>
		/// <param name="color">Specigies color of the point.</param>
		/// <param name="x">Specigies X position of the point.</param>
		/// <param name="y">Specigies Y position of the point.</param>
		/// <param name="angle">Specigies angle of the point.</param>
		/// <param name="intensity">Specigies intensity of the point.</param>
		/// <param name="shape">Specigies shape of the point, see AGPointShape.</param>
		public NAdvancedGradientPoint(Color color, float x, float y, float angle, float intensity, AGPointShape shape) 
		{
			m_Color = color;
			m_fX = x;
			m_fY = y;
			// The angle is stored in radians, and the Angle property converts it to and from
			// degrees.
			m_fAngle = NSystem.Degree2Rad(angle);
			m_fIntensity = intensity;
			m_nShape = shape;
		}

		/// <summary>Makes a copy of the advanced gradient point.</summary>
		/// <returns>The copy of the advanced gradient point.</returns>
		public object Clone()
		{
			// MemberwiseClone is enough because every field is a value type.
			return MemberwiseClone();
		}

		/// <summary>Color of the point.</summary>
		public Color Color 
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
			}
		}

		/// <summary>X position of the point.</summary>
		public float X 
		{
			get
			{
				return m_fX;
			}
			set
			{
				m_fX = value;
			}
		}

		/// <summary>Y position of the point.</summary>
		public float Y
		{
			get
			{
				return m_fY;
			}
			set
			{
				m_fY = value;
			}
		}

		/// <summary>Angle of the point.</summary>
		public float Angle
		{
			get
			{
				return NSystem.Rad2Degree(m_fAngle);
			}
			set
			{
				m_fAngle = NSystem.Degree2Rad(value);
			}
		}

		/// <summary>Intensity of the point.</summary>
		public float Intensity
		{
			get
			{
				return m_fIntensity;
			}
			set
			{
				m_fIntensity = value;
			}
		}

		/// <summary>Shape of the point.</summary>
		public AGPointShape Shape
		{
			get
			{
				return m_nShape;
			}
			set
			{
				m_nShape = value;
			}
		}

		/// <summary>Makes comparision of two NAdvancedGradientPoint instances.</summary>
		/// <param name="agPoint">Instance of NAdvancedGradientPoint class.</param>
		/// <returns>True if both NAdvancedGradientPoint instances are equal, false otherwise.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public bool Equals(NAdvancedGradientPoint agPoint) 
		{
			return (m_Color == agPoint.m_Color 
				&& m_fX == agPoint.m_fX 
				&& m_fY == agPoint.m_fY 
				&& m_fAngle == agPoint.m_fAngle 	
				&& m_fIntensity == agPoint.m_fIntensity 
				&& m_nShape == agPoint.m_nShape);
		}
        
		/// <summary>Returns the key of the advanced gradient point.</summary>
		/// <returns>A string with key.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string GetKey() 
		{
			NKeyCreator keyCreator = new NKeyCreator(0);
			keyCreator.AddInt((int)m_nShape);
			keyCreator.AddColor(m_Color);
			keyCreator.AddFloat(m_fX);
			keyCreator.AddFloat(m_fY);
			keyCreator.AddFloat(m_fAngle);
			keyCreator.AddFloat(m_fIntensity);
			return keyCreator.GetKeyString();
		}
        
        /// <summary>Returns intensity for x,y pixel.</summary>
		internal float GetIntensityForPixel(int nX, int nY)
		{
			// Zero reach means the point has no influence, which also avoids dividing by zero
			// below.
			if (m_fIntensity == 0) return 0f;
			float fDepth = 0f;
			// The position is truncated to whole pixels, so for Circle an X of 10.7 is measured
			// from column 10.
			int ax = Math.Abs((int)m_fX - nX);
			int ay = Math.Abs((int)m_fY - nY);
			switch (m_nShape)
			{
				case AGPointShape.Circle:
					fDepth = (float) Math.Sqrt(ax*ax + ay*ay);
					break;
				case AGPointShape.Rectangle:
				{
					float sin = (float) Math.Sin(m_fAngle);
					float cos = (float) Math.Cos(m_fAngle);
					// Rectangle depth is the larger of the distances along the two rotated axes,
					// which gives square contours of constant intensity around the point.
					float a1 = -(m_fX*sin - m_fY*cos);
					float a2 = -(m_fX*cos + m_fY*sin);
					float fx = Math.Abs(nX*sin - nY*cos + a1);
					float fy = Math.Abs(nX*cos + nY*sin + a2);

					fDepth = fx>fy?fx:fy;
					break;
				}
				case AGPointShape.Line:
				{
					float sin = (float) Math.Sin(m_fAngle);
					float cos = (float) Math.Cos(m_fAngle);
					float a1 = -(m_fX*sin - m_fY*cos);
					// Line depth is the perpendicular distance from the line through the point at
					// m_fAngle. At angle 0 this is the vertical offset.
					fDepth =  Math.Abs(nX*sin - nY*cos + a1);
					break;
				}
			}
			// Intensity falls off linearly from 1 at the point to 0 at a distance equal to the
			// reach. With a reach of 100, a depth of 25 gives 0.75.
			float fIntensity = 1 - fDepth/m_fIntensity;
			if (fIntensity>1)
				return 1;
			if (fIntensity<0)
				return 0;
			return fIntensity;
		}

		protected internal Color m_Color; 
		protected internal float m_fX;	
		protected internal float m_fY;
		protected internal float m_fAngle;
		protected internal float m_fIntensity;
		protected internal AGPointShape m_nShape;
	}
}
