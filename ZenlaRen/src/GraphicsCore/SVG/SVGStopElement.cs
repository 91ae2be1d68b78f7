/*
 * Represents an SVG gradient stop: constructors set its offset attribute and put the color,
 * without alpha, into the style as stop-color; AddStopElement writes a like tag directly to a
 * string.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	using System.Drawing;
	using ZenlaRen.Utility;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGStopElement : SVGStyledTransformedElement
	{
		#region Fiedls

		#endregion
		#region Properties

		public SVGStopElement()
		{

		}

		public SVGStopElement(float fNum, Color col)
		{
			// The float offset gets Unknown, so it is written as a bare number, while
			// AddStopElement appends a percent sign.
			this.Offset = new SVGLength(fNum);
			this.Style.Set("stop-color", NSystem.SVGFormatColorNoAlpha(col));
		}

		public SVGStopElement(SVGLength num, Color col)
		{
			this.Offset = num;
			this.Style.Set("stop-color", NSystem.SVGFormatColorNoAlpha(col));
		}

		public static void AddStopElement(ref string sSVG, Color stopColor, float fOffset)
		{
			sSVG += "<stop stop-color = '" + NSystem.SVGFormatColorNoAlpha(stopColor) + "' offset = '" + fOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%' />\r\n";
		}

		public SVGLength Offset
		{
			set { m_Attributes["offset"] = value; }
		}

        public override string GetName()
        {
            return "stop";
        }
		
		#endregion
		#region Methods

		#endregion

	}
}
