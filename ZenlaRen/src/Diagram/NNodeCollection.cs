/*
 * A typed collection of diagram nodes that creates shape nodes, removes nodes and looks them up by
 * index. Each add and each remove is wrapped in the base class's Start and End calls together with
 * a history label. Plain AddShape calls apply the collection's default shape properties before
 * setting style and bounds. AddShapeFromTemplate instead clones a template, gives the clone a new
 * Guid, rebuilds its non-serialized objects and optionally translates it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// A typed collection of nodes
	/// </summary>
	[ Serializable() ]
	public class NNodeCollection : NVisualObjectCollection
	{
#region Constructors

		/// <summary>
		/// Applied to every node made by the AddShape overloads; AddShapeFromTemplate does not use
		/// it.
		/// </summary>
		internal NDefaultShapeProperties	m_DefaultShapeProps;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NNodeCollection()
			:base()
		{
			m_DefaultShapeProps = new NDefaultShapeProperties();
		}
		
		internal NNodeCollection(NTrackerCollection trackers)
			:base(trackers)
		{
			m_DefaultShapeProps = new NDefaultShapeProperties();
		}

#endregion

#region Public Properties

		[Category("Default Settings"),
		Description("Defines the default shape properties for all newly created shapes")]
		public NDefaultShapeProperties DefaultShapeProps
		{
			get
			{
				return m_DefaultShapeProps;
			}
			set
			{
				m_DefaultShapeProps = value;
				// The new object is rebound to this collection's parent; assigning null throws
				// here, because the method is called on the new value.
				m_DefaultShapeProps.UpdateBackpointers ( m_Parent );
			}
		}

#endregion

#region Public Methods

		public NShapeNode AddShape( ShapeStyle style, RectangleF bounds )
		{
			NShapeNode node = new NShapeNode();
			StartAddObject(node, NDocumentHistory.s_sAddShape);
			// Defaults are applied after StartAddObject and before Style and Bounds are set, so
			// the explicit arguments override any matching defaults.
			m_DefaultShapeProps.Apply(node);
			
			node.Style = style;
			node.Bounds = bounds;

			EndAddObject(node);

			return node;
		}

		public NShapeNode AddShape( System.Drawing.RectangleF bounds )
		{
			NShapeNode node = new NShapeNode();
			StartAddObject(node, NDocumentHistory.s_sAddShape);
			m_DefaultShapeProps.Apply(node);
			
			node.Bounds = bounds;

			EndAddObject(node);

			return node;
		}

		public NShapeNode AddShapeFromTemplate( NShapeNode template, NMVTranslateInfo tinfo )
		{
			NShapeNode node = (NShapeNode) template.Clone();
			// A fresh Guid gives the added node its own identity; the template itself is never
			// added to the collection.
			node.m_UID = Guid.NewGuid();
			node.OnAfterEntityClone();
			node.CreateNonSerializedObjects();
			
			// tinfo is optional; with null the clone is added without translation.
			if ( tinfo != null )
			{
				node.Translate ( tinfo );
			}

			StartAddObject(node, NDocumentHistory.s_sAddShape);

			EndAddObject(node);

			return node;
		}

		/// <summary>
		/// Removes a specified node.
		/// </summary>
		/// <param name="node">The node that will be removed.</param>
		/// <returns>True if the node was found and removed, false otherwise.</returns>
		public bool Remove( NNode node )
		{
			// Nodes not in the list, null included, return false with no side effects.
			if ( !((ArrayList)m_Collection).Contains(node) )
			{
				return false;
			}

			m_Document.m_Manager.HideTextBox();

			StartDeleteObject(node, NDocumentHistory.s_sRemoveNode);

			// Connectors are detached between StartDeleteObject and EndDeleteObject, so they are
			// let go before the removal is completed.
			foreach  ( NConnector conn in node.GetConnectors() )
			{
				conn.DetachFromNode();
			}

			EndDeleteObject(node);

			return true;
		}

		/// <summary>
		/// Returns the shape node object at a specified index.
		/// </summary>
		/// <param name="index">The index of the item to retrieve</param>
		/// <returns>The shape node object at the specified index</returns>
		public new NNode this[ int index ]
		{
			get 
			{
				return (NNode)(((ArrayList)m_Collection)[index]);
			}
			// This setter writes straight to the list and skips the Start/End add and delete calls
			// used everywhere else.
			set 
			{
				((ArrayList)m_Collection)[index] = value;
			}
		}

		public int IndexOf( NNode node )
		{
			return ((ArrayList)m_Collection).IndexOf(node);
		}

#endregion

#region Internal Methods
		internal override void Reset()
		{
			base.Reset();
			// Reset also restores the default shape properties along with the base collection
			// state.
			m_DefaultShapeProps.Reset();
		}

#endregion
	}
}
