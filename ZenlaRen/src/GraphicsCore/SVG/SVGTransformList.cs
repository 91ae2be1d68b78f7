/*
 * Collects SVG transform functions as text in call order and joins them in ToString; SVG applies
 * such a list so that the first added entry acts outermost. Static helpers instead write a whole
 * transform attribute to a caller string.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	using System.Collections;
    using System.Drawing.Drawing2D;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGTransformList
	{
		#region Fiedls

		#endregion
		#region Properties

		#endregion
		#region Methods

        /// <summary>
        /// Holds preformatted strings, one per transform function.
        /// </summary>
        private ArrayList m_Transfromations = new ArrayList();

        public SVGTransformList()
        {
            
        }

        public void AddTranslate(float fX, float fY)
        {
            m_Transfromations.Add("translate(" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
        }

        public void AddScale(float fScaleX, float fScaleY)
        {
            // Equal factors use the one-argument form, so (2, 2) gives scale(2) while (2, 3) gives
            // scale(2, 3).
            if(fScaleX == fScaleY)
                m_Transfromations.Add("scale(" + fScaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
            else
                m_Transfromations.Add("scale(" + fScaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + fScaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
        }

        public void AddRotate(float fAngle)
        {
            m_Transfromations.Add("rotate(" + fAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")");
        }

        public void Add(Matrix m)
        {
            // The matrix is formatted at once, so later changes to m leave the list as it is.
            m_Transfromations.Add(SVGTransform.Format(m));
        }

        public override string ToString()
        {
            string sFormat = "";

            // Every entry ends with a space, so translate then rotate gives translate(1, 2)
            // rotate(30) and a trailing space; an empty list gives an empty string.
            for(int i=0;i<m_Transfromations.Count;i++)
            {
                sFormat += m_Transfromations[i].ToString() + " ";
            }

            return sFormat;
        }

		public static void AddTranslateScaleAttributeTranslate(ref string sSVG, float fX, float fY, float fScaleX, float fScaleY)
		{
			// Scales about (fX, fY) by moving that point to the origin, scaling and moving back:
			// with fX 10 and scale 2, x 10 stays fixed while x 20 maps to 30.
			sSVG += "transform = 'translate(" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "), scale(" + fScaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", "
				+ fScaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "), translate(" + (-fX).ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + (-fY).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")' ";
		}

		public static void AddTranslateAttribute(ref string sSVG, float fX, float fY)
		{
			sSVG += "transform = 'translate(" + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + fY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")' ";
		}

		public static void AddScaleAttribute(ref string sSVG, float fScaleX, float fScaleY)
		{
			sSVG += "transform = 'scale(" + fScaleX.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", " + fScaleY.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")' ";
		}

		public static void AddRotateAttribute(ref string sSVG, float fAngle)
		{
			sSVG += "transform = 'rotate(" + fAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")' ";
		}	
		#endregion

	}
}
