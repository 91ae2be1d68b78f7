using System.Drawing.Imaging;
using System.ComponentModel;

namespace ZenlaRen.GraphicsCore.SVG
{
	/// <summary> A helper class for dealing with SVG angle expressions.</summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public struct SVGAngle
	{
		/// <summary> Formats a NUMBER as an SVG angle expression using the specified type.</summary>
		/// <param name="angleType">The angle type.</param>
		/// <param name="fNumber">The fNumber.</param>
		/// <returns>The formatted angle expression.</returns>
		public static string Format( SVGAngleType angleType, float fNumber )
		{
			// The number is written with the invariant culture, so the decimal separator is
			// always a point.
			string str = fNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

			switch( angleType )
			{
				// An unspecified type is written as degrees. Any other value gets no unit suffix.
				case SVGAngleType.Unspecified:
				case SVGAngleType.Degree:
					str += "deg";
					break;
				case SVGAngleType.Grad:
					str += "grad";
					break;
				case SVGAngleType.Radian:
					str += "rad";
					break;
			}

			return str;
		}
	}
}
