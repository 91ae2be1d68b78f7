/*
 * Builds four model-view points for an open arrowhead whose tip sits at the left-edge midpoint of
 * m_ModelViewRect.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Diagram.Connectors
{
	/// <summary> Summary description for CLOpenedArrowConnector.</summary>
	internal class NOpenedArrowConnector : NConnectorBase
	{
		/// <summary> Constructor for TheClass.</summary>
		public NOpenedArrowConnector() : base()
		{
			m_ptModelViewLinkConnection = new PointF(-1.0F, 0.0F);
			m_arrLinePoints = new PointF[4];
		}

		// --------------------------------------------------------------
		/// <summary> 
		/// Create the pats.
		/// </summary>
		public override void CreatePathsInModelView()
		{
			// As pairs, 0–1 runs from the top-right corner to the tip and 2–3 from the tip to the
			// bottom-right corner, giving two strokes with no closing side.
			m_arrLinePoints[0] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Top);

			m_arrLinePoints[1] = new PointF(
				m_ModelViewRect.Left,
				m_ModelViewRect.Top+m_ModelViewRect.Height/2.0F);

			m_arrLinePoints[2] = m_arrLinePoints[1];

			m_arrLinePoints[3] = new PointF(
				m_ModelViewRect.Right,
				m_ModelViewRect.Bottom);
		}
	}
}
