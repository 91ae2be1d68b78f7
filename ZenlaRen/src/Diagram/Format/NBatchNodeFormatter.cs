/*
 * Applies one size or shape style to many nodes as a single history batch, with refresh locked
 * around it. The document comes from the first item, and an empty list returns before anything is
 * locked.
 */
using System.Collections;
using System.Drawing;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// This module executes number of commands trying not to overdo the refresh work.
	/// </summary>
	internal class NBatchNodeFormatter
	{
		public NBatchNodeFormatter()
		{
		}

		public void ChangeNodesSize( ArrayList nodes, SizeF newSize )
		{
			if ( nodes.Count == 0 )
			{
				return;
			}

			NDocument m_Document = ((NNode) (nodes[0])).m_Document;

			m_Document.m_Manager.LockRefresh = true;

			m_Document.m_History.StartBatch( NDocumentHistory.s_sNodesSize );

			foreach ( NNode node in nodes )
			{
				node.SetSize( newSize );
			}

			m_Document.m_History.EndBatch();

			m_Document.m_Manager.LockRefresh = false;
		}

		public void ChangeShapeStyle( ArrayList shapes, ShapeStyle newStyle )
		{
			if ( shapes.Count == 0 )
			{
				return;
			}

			NDocument m_Document = ((NNode) (shapes[0])).m_Document;

			m_Document.m_Manager.LockRefresh = true;

			m_Document.m_History.StartBatch( NDocumentHistory.s_sShapesStyle );

			// Items are cast to NShapeNode here, while the document was read through NNode.
			foreach ( NShapeNode shape in shapes )
			{
				shape.Style = newStyle;
			}

			m_Document.m_History.EndBatch();

			m_Document.m_Manager.LockRefresh = false;
		}
	}
}
