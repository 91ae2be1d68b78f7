/*
 * Fills eight model-view points for a one-or-many connector from the current m_ModelViewRect, so
 * they go stale if that rectangle changes until CreatePathsInModelView runs again.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Diagram.Connectors
{
	/// <summary> Summary description for NOneOrManyConnector.</summary>
	internal class NOneOrManyConnector : NConnectorBase
	{
	/// <summary> Constructor for TheClass.</summary>
	public NOneOrManyConnector() : base()
	{
		m_arrLinePoints = new PointF[8];
	}

	// --------------------------------------------------------------
	/// <summary> 
	/// Create the pats.
	/// </summary>
	public override void CreatePathsInModelView()
	{		
		// Vertical midpoint of the rectangle; for Top 10 and Height 20 it is 20.
		float cY = m_ModelViewRect.Top + m_ModelViewRect.Height / 2f;
		
		// Read as consecutive pairs, 0–1, 2–3 and 4–5 run from the left edge's top, middle and
		// bottom to the right-edge midpoint, and 6–7 is the right edge.
		m_arrLinePoints[0] = new PointF(
			m_ModelViewRect.Left,
			m_ModelViewRect.Top);

		m_arrLinePoints[1] = new PointF(
			m_ModelViewRect.Right,
			cY);

		m_arrLinePoints[2] = new PointF(
			m_ModelViewRect.Left, 
			cY);

		m_arrLinePoints[3] = m_arrLinePoints[1];

		m_arrLinePoints[4] = new PointF(
			m_ModelViewRect.Left,
			m_ModelViewRect.Bottom);

		m_arrLinePoints[5] = m_arrLinePoints[1];

		m_arrLinePoints[6] = new PointF(
			m_ModelViewRect.Right,
			m_ModelViewRect.Top);

		m_arrLinePoints[7] = new PointF(
			m_ModelViewRect.Right,
			m_ModelViewRect.Bottom);
	}

	}

}
