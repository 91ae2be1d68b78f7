/*
 * Rebuilds one reused GraphicsPath as a closed four-point arrowhead with its tip at the left-edge
 * midpoint and a notch cut into its right side.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Connectors
{
	/// <summary> Summary description for CLSunkenArrowConnector.</summary>
	internal class NSunkenArrowConnector : NConnectorBase
	{
		/// <summary> Constructor for TheClass.</summary>
		public NSunkenArrowConnector() : base()
		{
			m_ptModelViewLinkConnection = new PointF(0.33333334F, 0.0F);
			m_Path = new GraphicsPath();
		}

		// --------------------------------------------------------------
		/// <summary> 
		/// Create the pats.
		/// </summary>
		public override void CreatePathsInModelView()
		{
			PointF[] arrLinePoints = new PointF[4];
			arrLinePoints[0] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Top);

			arrLinePoints[1] = new PointF(
				m_ModelViewRect.Left, 
				m_ModelViewRect.Top+m_ModelViewRect.Height/2.0F);

			arrLinePoints[2] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Bottom);

			// Notch on the midline, a third of the width in from the right; for Left 0 and Width
			// 30 it lands at x 20.
			arrLinePoints[3] = new PointF(
				m_ModelViewRect.Right- m_ModelViewRect.Width/3.0F,
				m_ModelViewRect.Top+m_ModelViewRect.Height/2.0F);

			// Reset keeps repeated calls from stacking outlines, and CloseAllFigures joins the
			// notch back to the first point.
			m_Path.Reset();
			m_Path.AddLines(arrLinePoints);
			m_Path.CloseAllFigures();
		}
	}
}
