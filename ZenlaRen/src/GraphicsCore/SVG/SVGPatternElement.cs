/*
 * Describes an SVG pattern in two ways: as an object whose write-only properties store x, y,
 * width, height, viewBox, unit and transform values in the inherited attribute table, or through
 * static helpers that append pattern markup piece by piece to a caller string, from OpenTag
 * through the attribute helpers to CloseTag.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGPatternElement : SVGStyledTransformedElement
	{
		#region Fiedls

		#endregion
		#region Properties

		public SVGLength Width
		{
			set { m_Attributes["width"] = value; }
		}

		public SVGLength Height
		{
			set { m_Attributes["height"] = value; }
		}

		public SVGLength X
		{
			set { m_Attributes["x"] = value; }
		}

		public SVGLength Y
		{
			set { m_Attributes["y"] = value; }
		}

		public SVGNumList ViewBox
		{
			set { m_Attributes["viewBox"] = value; }
		}

		public string PreserveAspectRatio
		{
			set { m_Attributes["preserveAspectRatio"] = value; }
		}

		public string PatternUnits
		{
			set { m_Attributes["patternUnits"] = value; }
		}

		public string PatternContentUnits
		{
			set { m_Attributes["patternContentUnits"] = value; }
		}

		public SVGTransformList PatternTransform
		{
			set { m_Attributes["patternTransform"] = value; }
		}
		
		#endregion
		#region Methods

		public SVGPatternElement()
		{

		}

		/// <summary>
		/// Float positions and sizes get SVGLengthType.Unknown, so they are written without a unit
		/// suffix.
		/// </summary>
		public SVGPatternElement(float x, float y, float width, float height, SVGNumList vport)
		{
			this.X = new SVGLength(x);
			this.Y = new SVGLength(y);
			this.Width = new SVGLength(width);
			this.Height = new SVGLength(height);
			this.ViewBox = vport;
		}

		/// <summary>
		/// Leaves x and y out of the attribute table.
		/// </summary>
		public SVGPatternElement(SVGLength width, SVGLength height, SVGNumList vport)
		{
			this.Width = width;
			this.Height = height;
			this.ViewBox = vport;
		}

		public SVGPatternElement(SVGLength x, SVGLength y, SVGLength width, SVGLength height, SVGNumList vport)
		{
			this.X = x;
			this.Y = y;
			this.Width = width;
			this.Height = height;
			this.ViewBox = vport;
		}

        public override string GetName()
        {
            return "pattern";
        }

		public static void OpenTag(ref string sSVG)
		{
			sSVG += "<pattern ";
		}
		
		public static void AddViewBoxAttribute(ref string sSVG, string sViewBox)
		{
			// sViewBox is inserted as given, such as 0 0 10 10, so it must already be
			// space-separated numbers.
			sSVG += "viewBox = '" + sViewBox + "' ";
		}

		public static void AddPatternUnitsAttribute(ref string sSVG, SVGPatternUnits patternUnits)
		{
			// Any value other than objectBoundingBox writes userSpaceOnUse.
			if(patternUnits == SVGPatternUnits.objectBoundingBox)
			{
				sSVG += "patternUnits = 'objectBoundingBox' ";
				return;
			}

			sSVG += "patternUnits = 'userSpaceOnUse' ";
		}

		public static void AddPatternContentUnitsAttribute(ref string sSVG, SVGPatternContentUnits patternContentUnits)
		{
			// Same rule for content units: anything but objectBoundingBox becomes userSpaceOnUse.
			if(patternContentUnits == SVGPatternContentUnits.objectBoundingBox)
			{
				sSVG += "patternContentUnits = 'objectBoundingBox' ";
				return;
			}

			sSVG += "patternContentUnits = 'userSpaceOnUse' ";
		}
		
		public static void CloseTag(ref string sSVG)
		{
			sSVG += "</pattern>\r\n";
		}	
		#endregion

	}
}
