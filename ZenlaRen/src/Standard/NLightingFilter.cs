using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Image filter that lights the image with a directional light, taking the alpha channel as a
	/// height map: each pixel's colour is scaled by ambient plus diffuse light on the surface
	/// normal found from the alpha slope, and tinted by the light colour.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class NLightingFilter : NFilter
	{
		protected float m_fAngle;
		protected float m_fElevation;
		protected int m_nDepth;
		protected int m_nAmbientPercent;
		protected Color m_LightColor;

		public NLightingFilter()
		{
			m_fAngle = 135;
			m_fElevation = 45;
			m_nDepth = 5;
			m_nAmbientPercent = 50;
			m_LightColor = Color.White;
		}

		[Category("Light"), Description("The direction the light comes from, in degrees (0 is from the right, 90 from the top).")]
		public float Angle
		{
			get { return m_fAngle; }
			set { m_fAngle = value; }
		}

		[Category("Light"), Description("The height of the light above the image plane, in degrees (90 is straight above).")]
		public float Elevation
		{
			get { return m_fElevation; }
			set { m_fElevation = value; }
		}

		[Category("Surface"), Description("How strongly the alpha slope bends the surface.")]
		public int Depth
		{
			get { return m_nDepth; }
			set { m_nDepth = value; }
		}

		[Category("Light"), Description("The part of the light, in percent, that reaches every pixel whatever its slope.")]
		public int AmbientPercent
		{
			get { return m_nAmbientPercent; }
			set { m_nAmbientPercent = Math.Max(0, Math.Min(100, value)); }
		}

		[Category("Light"), Description("The color of the light.")]
		public Color LightColor
		{
			get { return m_LightColor; }
			set { m_LightColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override ImageFilterType GetFilterType()
		{
			return ImageFilterType.Lighting;
		}

		/// <summary>
		/// Lights the operational rectangle of the source into the destination and swaps them,
		/// as the other filters do. Both bitmaps are locked by the caller.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ApplyFilter(NFilterContext fc)
		{
			Rectangle rect = fc.OperationalRect;
			NBitmap src = fc.SrcBitmap;
			NBitmap dst = fc.DstBitmap;

			double dAngle = m_fAngle * Math.PI / 180.0;
			double dElevation = m_fElevation * Math.PI / 180.0;
			// Screen y grows downwards, so a light from the top has a negative y component.
			float lx = (float)(Math.Cos(dAngle) * Math.Cos(dElevation));
			float ly = (float)(-Math.Sin(dAngle) * Math.Cos(dElevation));
			float lz = (float)Math.Sin(dElevation);
			float fAmbient = m_nAmbientPercent / 100.0f;
			float fDepth = m_nDepth / 255.0f;

			for (int y = rect.Top; y < rect.Bottom; y++)
			{
				for (int x = rect.Left; x < rect.Right; x++)
				{
					Color c = src.GetPixel(x, y);
					if (c.A == 0)
					{
						dst.SetPixel(x, y, c);
						continue;
					}
					float dx = (src.GetPixel(Math.Min(x + 1, rect.Right - 1), y).A - src.GetPixel(Math.Max(x - 1, rect.Left), y).A) * fDepth;
					float dy = (src.GetPixel(x, Math.Min(y + 1, rect.Bottom - 1)).A - src.GetPixel(x, Math.Max(y - 1, rect.Top)).A) * fDepth;
					// The surface normal is (-dx, -dy, 1), normalised.
					float fLength = (float)Math.Sqrt(dx * dx + dy * dy + 1);
					float fDiffuse = (-dx * lx - dy * ly + lz) / fLength;
					if (fDiffuse < 0)
						fDiffuse = 0;
					float fLight = fAmbient + (1 - fAmbient) * fDiffuse;

					dst.SetPixel(x, y, Color.FromArgb(c.A,
						Clamp(c.R * fLight * m_LightColor.R / 255),
						Clamp(c.G * fLight * m_LightColor.G / 255),
						Clamp(c.B * fLight * m_LightColor.B / 255)));
				}
			}
			fc.Swap();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Equals(NFilter filter)
		{
			NLightingFilter lf = filter as NLightingFilter;
			if (lf == null || filter.GetType() != typeof(NLightingFilter))
				return false;
			return m_fAngle == lf.m_fAngle &&
				m_fElevation == lf.m_fElevation &&
				m_nDepth == lf.m_nDepth &&
				m_nAmbientPercent == lf.m_nAmbientPercent &&
				m_LightColor == lf.m_LightColor;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string GetKey()
		{
			ZenlaRen.Utility.NKeyCreator creator = new ZenlaRen.Utility.NKeyCreator(0);
			creator.AddString("LF");
			creator.AddFloat(m_fAngle);
			creator.AddFloat(m_fElevation);
			creator.AddInt(m_nDepth);
			creator.AddInt(m_nAmbientPercent);
			creator.AddColor(m_LightColor);
			return creator.GetKeyString();
		}

		private static int Clamp(float fValue)
		{
			if (fValue < 0)
				return 0;
			if (fValue > 255)
				return 255;
			return (int)fValue;
		}
	}
}
