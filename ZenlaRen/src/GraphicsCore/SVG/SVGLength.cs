/*
 * Holds a number plus a unit kind and turns it into SVG attribute text: Format writes the number
 * with invariant culture and appends the unit suffix. Element classes call Format directly or
 * store SVGLength values in their attribute tables.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public struct SVGLength
	{
		#region Fields

		private float m_fValue;
		private SVGLengthType m_nLengthType;
		
		#endregion
		#region Properties

		#endregion
		#region Methods

		public SVGLength(float f)
		{
			m_fValue = f;
			// Unknown has no case in Format, so the length is written as a bare number.
			m_nLengthType = SVGLengthType.Unknown;
		}

		public SVGLength(float f, SVGLengthType type)
		{
			m_fValue = f;
			m_nLengthType = type;
		}

		public override string ToString()
		{
			return SVGLength.Format(m_nLengthType, m_fValue);
		}

		public static string Format(SVGLengthType lengthType, float fNumber)
		{
			// Invariant culture keeps a dot as decimal separator, so Format(Percentage, 2.5) gives
			// 2.5%.
			string sValue = fNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);

			switch(lengthType)
			{
				case SVGLengthType.Percentage:
					sValue += "%";
					break;
				case SVGLengthType.Ems:
					sValue += "em";
					break;
				case SVGLengthType.Exs:
					sValue += "ex";
					break;
				case SVGLengthType.Px:
					sValue += "px";
					break;
				case SVGLengthType.Cm:
					sValue += "cm";
					break;
				case SVGLengthType.Mm:
					sValue += "mm";
					break;
				case SVGLengthType.In:
					sValue += "in";
					break;
				case SVGLengthType.Pt:
					sValue += "pt";
					break;
				case SVGLengthType.Pc:
					sValue += "pc";
					break;
			}

			return sValue;
		}
		
		#endregion

	}
}
