/*
 * Pairs a recorded image-map shape with the event sink and index reported when the shape is hit.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Geometry;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public class NShapeToSink
	{
		public NGeometryObject			m_Shape;
		public INObjectEventSink		m_EventSink;
		public int						m_nIndex;
	}
}
