/*
 * Builds SVG linearGradient elements. The object form stores attributes through write-only setters
 * into the inherited table and can own stop children; the static form appends the opening tag,
 * percent coordinates and closing tag to a caller string, with the caller writing stops in
 * between.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	using System.Drawing;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGLinearGradient : SVGStyledTransformedElement
	{
	
		#region Fiedls

		#endregion
		#region Properties

		/// <summary>
		/// Setters only: each value goes into the attribute table under its SVG attribute name.
		/// </summary>
		public SVGLength X1
		{
			set { m_Attributes["x1"] = value; }
		}

		public SVGLength Y1
		{
			set { m_Attributes["y1"] = value; }
		}

		public SVGLength X2
		{
			set { m_Attributes["x2"] = value; }
		}

		public SVGLength Y2
		{
			set { m_Attributes["y2"] = value; }
		}

		public string GradientUnits
		{
			set { m_Attributes["gradientUnits"] = value; }
		}
		
		public SVGTransformList GradientTransform
		{
			set { m_Attributes["gradientTransform"] = value; }
		}
		
		public string SpreadMethod
		{
			set { m_Attributes["spreadMethod"] = value; }
		}	
		#endregion
		#region Methods

		public SVGLinearGradient()
		{

		}

		public SVGLinearGradient(SVGLength x1, SVGLength y1, SVGLength x2, SVGLength y2)
		{
			X1 = x1;
			Y1 = y1;
			X2 = x2;
			Y2 = y2;
		}

		/// <summary>
		/// Floats are taken as percentages, so (0, 0, 100, 0) gives x1 0% through x2 100%, a
		/// left-to-right gradient.
		/// </summary>
		public SVGLinearGradient(float fX1, float fY1, float fX2, float fY2)
		{
			X1 = new SVGLength(fX1, SVGLengthType.Percentage);
			Y1 = new SVGLength(fY1, SVGLengthType.Percentage);
			X2 = new SVGLength(fX2, SVGLengthType.Percentage);
			Y2 = new SVGLength(fY2, SVGLengthType.Percentage);
		}
		
		public SVGLinearGradient(string sId, float fX1, float fY1, float fX2, float fY2, 
			Color startColor, Color endColor, float fStartPercent, float fEndPercent)
		{
			Id = sId;
			
			X1 = new SVGLength(fX1, SVGLengthType.Percentage);
			Y1 = new SVGLength(fY1, SVGLengthType.Percentage);
			X2 = new SVGLength(fX2, SVGLengthType.Percentage);
			Y2 = new SVGLength(fY2, SVGLengthType.Percentage);
			
			// The start stop is added before the end stop, since SVG expects stop offsets in
			// ascending document order.
			SVGStopElement stopStart = new SVGStopElement(new SVGLength(fStartPercent, SVGLengthType.Percentage), startColor); 
			AddChild(stopStart);
			
			SVGStopElement stopEnd = new SVGStopElement(new SVGLength(fEndPercent, SVGLengthType.Percentage), endColor);
			AddChild(stopEnd);
		}

        public override string GetName()
        {
            return "linearGradient";
        }

		/// <summary>
		/// OpenTag leaves the start tag open; AddPercentDimensions and other attributes follow,
		/// then the stops, then CloseTag.
		/// </summary>
		public static void OpenTag(ref string sSVG)
		{
			sSVG += "<linearGradient ";
		}
		
		public static void CloseTag(ref string sSVG)
		{
			sSVG += "</linearGradient>\r\n";
		}

		public static void AddPercentDimensions(ref string sSVG, float fX1, float fY1, float fX2, float fY2)
		{
			// Each value gets a percent sign and a trailing space, so (0, 0, 100, 0) yields x1 =
			// '0%' y1 = '0%' x2 = '100%' y2 = '0%'.
			sSVG += "x1 = '" + fX1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' y1 = '" + fY1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' x2 = '" + 
				fX2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' y2 = '" + fY2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' ";
		}

		#endregion

	}
}
