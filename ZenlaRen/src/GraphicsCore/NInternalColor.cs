namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.ComponentModel;
	using System.Drawing;

	/// <summary>
	/// Colour with float channels. Materials and light sources keep 0 to 1 channels, which the
	/// Color property converts; the bitmap pixel functions take 0 to 255 channels.
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct NInternalColor
	{
		public float R;
		public float G;
		public float B;
		public float A;

		/// <summary>
		/// Channels in the 0 to 1 range, as the Color property gives them.
		/// </summary>
		public NInternalColor(Color color)
		{
			R = color.R / 255.0f;
			G = color.G / 255.0f;
			B = color.B / 255.0f;
			A = color.A / 255.0f;
		}

		/// <summary>
		/// Sets all four channels to zero, ready to accumulate.
		/// </summary>
		public void Init()
		{
			R = 0;
			G = 0;
			B = 0;
			A = 0;
		}

		/// <summary>
		/// Limits every channel to the 0 to 255 range of a pixel byte.
		/// </summary>
		public void Clamp255()
		{
			R = Clamp(R, 255);
			G = Clamp(G, 255);
			B = Clamp(B, 255);
			A = Clamp(A, 255);
		}

		/// <summary>
		/// The colour of 0 to 1 channels; reading clamps each channel to that range.
		/// </summary>
		public Color Color
		{
			get
			{
				return Color.FromArgb(ToByte(A), ToByte(R), ToByte(G), ToByte(B));
			}
			set
			{
				R = value.R / 255.0f;
				G = value.G / 255.0f;
				B = value.B / 255.0f;
				A = value.A / 255.0f;
			}
		}

		private static float Clamp(float fValue, float fMax)
		{
			if (fValue < 0)
				return 0;
			if (fValue > fMax)
				return fMax;
			return fValue;
		}

		private static int ToByte(float fValue)
		{
			return (int)Math.Round(Clamp(fValue, 1) * 255);
		}
	}
}
