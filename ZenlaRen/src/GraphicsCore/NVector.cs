namespace ZenlaRen.GraphicsCore
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;

	/// <summary>
	/// Serializable three component vector of model and view coordinates, light positions and
	/// directions. All components default to zero.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(NVectorTypeConverter))]
	[Editor(typeof(NVectorEditor), typeof(UITypeEditor))]
	public struct NVector
	{
		public float x;
		public float y;
		public float z;

		public NVector(float fX, float fY, float fZ)
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		/// <summary>
		/// Scales the vector to unit length; a zero vector stays zero.
		/// </summary>
		public void Normalize()
		{
			float fLength = (float)Math.Sqrt(x * x + y * y + z * z);

			if (fLength == 0)
				return;

			x /= fLength;
			y /= fLength;
			z /= fLength;
		}
	}
}
