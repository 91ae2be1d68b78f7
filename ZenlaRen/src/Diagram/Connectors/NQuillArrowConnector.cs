/*
 * Rebuilds one reused GraphicsPath as a closed six-point quill arrow outline inside
 * m_ModelViewRect, with its tip at the left-edge midpoint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Connectors
{
	/// <summary> Summary description for CLQuillArrowConnector.</summary>
	internal class NQuillArrowConnector : NConnectorBase
	{
		/// <summary> Constructor for TheClass.</summary>
		public NQuillArrowConnector() : base()
		{
			m_ptModelViewLinkConnection = new PointF(0.5F, 0.0F);
			m_Path = new GraphicsPath();
		}

		// --------------------------------------------------------------
		/// <summary> 
		/// Create the pats.
		/// </summary>
		public override void CreatePathsInModelView()
		{
			PointF[] arrLinePoints = new PointF[6];
			arrLinePoints[0] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Top);

			// Quarter-width inset; for Left 0 and Width 40 this is x 10, and the midline notch
			// below lands at x 30.
			arrLinePoints[1] = new PointF(
				m_ModelViewRect.Left + m_ModelViewRect.Width/4.0F, 
				m_ModelViewRect.Top);

			arrLinePoints[2] = new PointF(
				m_ModelViewRect.Left,
				m_ModelViewRect.Top+m_ModelViewRect.Height/2.0F);

			arrLinePoints[3] = new PointF(
				m_ModelViewRect.Left + m_ModelViewRect.Width/4.0F, 
				m_ModelViewRect.Bottom);

			arrLinePoints[4] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Bottom);

			arrLinePoints[5] = new PointF(
				m_ModelViewRect.Right- m_ModelViewRect.Width/4.0F,
				m_ModelViewRect.Top+m_ModelViewRect.Height/2.0F);

			// Reset clears the figure from the previous call; without it each rebuild would add
			// another outline to the same path.
			m_Path.Reset();
			m_Path.AddLines(arrLinePoints);
			// Joins the notch back to the top-right corner, so the outline encloses an area.
			m_Path.CloseAllFigures();
		}
	}
}
