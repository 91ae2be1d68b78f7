/*
 * Accumulates SVG path data by tracking a current point: MoveTo starts a subpath, and AddLine
 * emits a move only when its start differs from the current point, then the shortest of V, H or L
 * commands.
 */
namespace ZenlaRen.GraphicsCore.SVG
{
	using System.Drawing;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class SVGPath : SVGStyledTransformedElement
	{
        #region Fields

        protected PointF    m_CurrentPoint;
		
		#endregion
		#region Properties

		#endregion
		#region Methods

        public SVGPath()
        {
            // The far-off point makes the first AddLine emit an M command unless it starts exactly
            // at (-100000, -100000).
            m_CurrentPoint = new PointF(-100000, -100000);    
        }

        public override string GetName()
        {
            return "path";
        }

        public void MoveTo(float fX, float fY)
        {
            // No separator goes between commands, so MoveTo(1, 2) then AddLine(1, 2, 3, 4) gives M
            // 1 2L 3 4.
            m_Attributes["data"] = m_Attributes["data"] + "M " + fX.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + fY.ToString(System.Globalization.CultureInfo.InvariantCulture);

            m_CurrentPoint = new PointF(fX, fY);
        }

        public void AddLine(float fX1, float fY1, float fX2, float fY2)
        {
            if(m_CurrentPoint.X != fX1 || m_CurrentPoint.Y != fY1)
            {
                m_Attributes["data"] = m_Attributes["data"] + "M " + fX1.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + fY1.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
    
            m_CurrentPoint = new PointF(fX2, fY2);

            // Equal x gives V with the new y and equal y gives H with the new x; (5, 0) to (5, 8)
            // appends V 8. When both match, V is taken.
            if(fX1 == fX2)
            {
                m_Attributes["data"] = m_Attributes["data"] + "V " + fY2.ToString(System.Globalization.CultureInfo.InvariantCulture);

                return;
            }

            if(fY1 == fY2)
            {
                m_Attributes["data"] = m_Attributes["data"] + "H " + fX2.ToString(System.Globalization.CultureInfo.InvariantCulture);

                return;
            }

            m_Attributes["data"] = m_Attributes["data"] + "L " + fX2.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + fY2.ToString(System.Globalization.CultureInfo.InvariantCulture);

            m_CurrentPoint = new PointF(fX2, fY2);

        }	
		
		#endregion

	}
}
