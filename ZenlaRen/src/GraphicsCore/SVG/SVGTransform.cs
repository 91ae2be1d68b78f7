/*
 * Turns a GDI+ Matrix into SVG matrix() text.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
    using System.Drawing.Drawing2D;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGTransform
	{
		#region Fiedls

		#endregion
		#region Properties

		#endregion
		#region Methods

		static public string Format(Matrix m)
        {
            string sFormat = "matrix(";
            // Elements gives the six affine values in m11, m12, m21, m22, dx, dy order, matching
            // SVG's a b c d e f, so identity gives matrix(1 0 0 1 0 0 ).
            float[] elements = m.Elements;

            for(int i=0;i<elements.Length;i++)
            {
                sFormat += elements[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                sFormat += " ";  
            }

            sFormat += ")";

            return sFormat;
        }
		
		#endregion

	}
}
