/*
 * Creates SVG polygon markup either as an element holding a ready points string or through static
 * helpers that append a whole tag or a points attribute to a caller string.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
    using System.Drawing;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGPolygonElement : SVGStyledTransformedElement
	{
		#region Fiedls

		#endregion
		#region Properties

		#endregion
		#region Methods

        public SVGPolygonElement(string sPoints)
        {
            m_Attributes["points"] = sPoints;
        }

        public override string GetName()
        {
            return "polygon";
        }

		public static void OpenTag(ref string sSVG)
		{
			sSVG += "<polygon ";
		}
		
		public static void AddPolygonElement(ref string sSVG, string sPoints, ref string sAttributes)
		{
			sSVG += "<polygon points ='" + sPoints + "' " + sAttributes + " />\r\n";
		}

		public static void AddPointsAttribute(ref string sSVG, string sPoints)
		{
			sSVG += "points ='" + sPoints + "' ";
		}

		public static void AddPointsAttribute(ref string sSVG, PointF[] points)
		{
			string sPoints = "";

			// Coordinates are flattened as x then y, each followed by a space, so (1,2),(3,4)
			// gives points ='1 2 3 4 '; an empty array gives an empty attribute.
			for(int i=0;i<points.Length;i++)
			{
				sPoints += points[i].X.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
				sPoints += points[i].Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
			}

			sSVG += "points ='" + sPoints + "' ";
		}
	
		#endregion

	}
}
