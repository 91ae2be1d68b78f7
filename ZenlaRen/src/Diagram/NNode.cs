namespace ZenlaRen.Diagram
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;

	using ZenlaRen.Utility;
	using ZenlaRen.GraphicsCore;
	using ZenlaRen.History;
	using ZenlaRen.Geometry;
	using ZenlaRen.Diagram.Trackers;
	using ZenlaRen.Diagram.Format;

	[ Serializable ]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public abstract class NNode: NZOrderVisualObject, INRectTrackerTarget
	{
		internal bool		m_bXMoveable;
		internal bool		m_bYMoveable;
		internal bool		m_bXSizeable;
		internal bool		m_bYSizeable;
		internal bool		m_bConnectable;

		internal RectangleF	m_MinBounds;
		internal SizeF		m_MinSize;
		internal bool		m_bTranslateChildNodes;

		[NContextField]
		internal ArrayList	m_ConnectorIds;

		internal static int	s_nMinWidth;
		internal static int	s_nMinHeight;

	
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public NNode()
		{
			m_Document = null;

			m_ConnectorIds = new ArrayList();

			m_bXMoveable = m_bYMoveable = m_bXSizeable = m_bYSizeable = m_bConnectable = true;

			m_MinBounds = RectangleF.Empty;
			m_MinSize = SizeF.Empty;
			m_bTranslateChildNodes = false;
		}


		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		static NNode()
		{
			s_nMinWidth	 = 6;
			s_nMinHeight = 6;
		}


		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual void SetBounds( RectangleF rcView, RectTrackerGrippers gripper )
		{
			// History recording is suspended for the whole clamp/snap/fit sequence, so only the
			// final Bounds assignment matters; OnTracking records the starting bounds as one undo
			// step when a drag begins. If anything below throws, the suspension is never lifted.
			m_Document.m_History.InternalSuspend = true;

			RectangleF rcModel = m_Document.m_Mapper.View2Model( rcView );

			if ( !m_Document.m_bAllowOutsideNodes )
			{
				rcModel = m_Document.ClampRect( rcModel, new SizeF( 0, 0 ) );
			}

			// Order matters: snapping first, then the minimum size, then the minimum bounds, so
			// the size and bounds limits win over the grid and the result may end up off-grid.
			SnapBounds( ref rcModel );
			FitMinSize( ref rcModel, gripper );
			FitMinBounds( ref rcModel );

			Bounds = rcModel;

			m_Document.m_History.InternalSuspend = false;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual RectangleF GetBounds()
		{
			return m_Bounds.View;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool MustPaintInverted()
		{
			// The last selected node is painted inverted only when more than one node is selected,
			// so it stands out as the reference of a multiple selection.
			if( m_Document.m_Selection.GetSelected( VisualObjectMask.Node ).Count <= 1 )
			{
				return false;
			}

			return ( m_Document.m_Selection.GetLastSelected( VisualObjectMask.Node ) == this );
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool IsXSizeable()
		{
			return m_bXSizeable;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool IsYSizeable()
		{
			return m_bYSizeable;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool IsXMoveable()
		{
			return m_bXMoveable;
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool IsYMoveable()
		{
			return m_bYMoveable;
		}

		/// <summary>
		/// Virtual function called when an object is moved, this overriden implementation explicitly 
		/// records the position change in the history stack.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override void OnTracking( bool bFirst, int index, PointF pt )
		{
			// The old bounds are recorded once, at the start of a drag, so the whole drag undoes
			// as a single step.
			if ( bFirst )
			{
				m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sResizeShape );
				m_Document.m_History.RecordFieldChange( this, "m_Bounds" );
				m_Document.m_History.EndBatch();
			}
		}



		/// <summary>
		/// Passes the cascade update on to the node's connectors and tracker
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override void CascadeUpdate( NCascadeUpdateInfo updateInfo )
		{
			if ( m_bSuspendCascadeUpdate )
			{
				return;
			}

			updateInfo.m_LastObject = this;

			// Connector ids can outlive their connectors, so missing ones are skipped here. The
			// link-query methods below skip them as well.
			for( int i = 0; i<m_ConnectorIds.Count; i++ )
			{
				NConnector conn = m_Document.GetConnectorFromID( (System.Guid)m_ConnectorIds[i] );

				if ( conn != null )	// can be null, when somebody deleted the connector, but not the Id list
				{
					conn.OnCascadeUpdate( updateInfo );
				}
			}

			if (GetTracker() != null)
			{
				GetTracker().UpdateFromTarget();
			}
		}

		// GRAPH PROCESSING FUNCTIONS:

		public int GetIncomingLinksCount()
		{
			int count = 0;

			// A link counts as incoming when its To connector is one of this node's connectors. A
			// self-loop counts once as incoming and once as outgoing.
			foreach (Guid connId in m_ConnectorIds)
			{
				NConnector conn = m_Document.GetConnectorFromID( connId );

				if ( conn == null ) { continue; }

				if ( m_Document.GetLinkFromID( conn.m_LinkId ).m_ConnectorToId == connId )
				{
					count++;
				}
			}

			return count;
		}
		
		public int GetOutgoingLinksCount()
		{
			int count = 0;

			foreach (Guid connId in m_ConnectorIds)
			{
				NConnector conn = m_Document.GetConnectorFromID( connId );

				if ( conn == null ) { continue; }

				if ( m_Document.GetLinkFromID( conn.m_LinkId ).m_ConnectorFromId == connId )
				{
					count++;
				}
			}

			return count;
		}

		public ArrayList GetIncomingLinks()
		{
			ArrayList links = new ArrayList();

			foreach (Guid connId in m_ConnectorIds)
			{
				NConnector conn = m_Document.GetConnectorFromID( connId );
				if ( conn == null ) { continue; }
				NLink link = m_Document.GetLinkFromID( conn.m_LinkId );

				if ( link.m_ConnectorToId == connId )
				{
					links.Add( link );
				}
			}

			return links;
		}

		public ArrayList GetOutgoingLinks()
		{
			ArrayList links = new ArrayList();

			foreach (Guid connId in m_ConnectorIds)
			{
				NConnector conn = m_Document.GetConnectorFromID( connId );
				if ( conn == null ) { continue; }
				NLink link = m_Document.GetLinkFromID( conn.m_LinkId );

				if ( link.m_ConnectorFromId == connId )
				{
					links.Add( link );
				}
			}

			return links;
		}

		public ArrayList GetLinks()
		{
			ArrayList links = new ArrayList();

			foreach (Guid connId in m_ConnectorIds)
			{
				NConnector conn = m_Document.GetConnectorFromID( connId );
				if ( conn == null ) { continue; }
				NLink link = m_Document.GetLinkFromID( conn.m_LinkId );

				links.Add( link );
			}

			return links;
		}

		public ArrayList GetChildNodes()
		{
			ArrayList links = GetOutgoingLinks();

			NGraphLogic gl = new NGraphLogic();

			return gl.GetLinksDestinationNodes( links );
		}

		public ArrayList GetParentNodes()
		{
			ArrayList links = GetIncomingLinks();

			NGraphLogic gl = new NGraphLogic();

			return gl.GetLinksOriginNodes( links );
		}

		public ArrayList GetSuccessors()
		{
			ArrayList list = new ArrayList();

			// The start node is added by the walk and removed afterwards, so it still appears in
			// the result when a cycle returns to it only if Remove deletes its one entry. It never
			// appears, since the list holds no duplicates.
			InSuccessorsAppend( list );

			list.Remove( this );

			return list;
		}

		public ArrayList GetPredecessors()
		{
			ArrayList list = new ArrayList();

			InPredecessorsAppend( list );

			list.Remove( this );

			return list;
		}

		public ArrayList GetAdjacentNodes()
		{
			ArrayList links = GetLinks();

			ArrayList nodes = new ArrayList();

			foreach( NLink link in links )
			{
				// Take the end of the link that is not this node. For a self-loop both ends are
				// this node, so the node lists itself as adjacent. Links with a detached end (null
				// node) are left out.
				NNode node1 = link.GetToConnector().GetNode();

				if ( node1 == this )
				{
					node1 = link.GetFromConnector().GetNode();
				}

				if ( node1 != null )
				{
					nodes.Add( node1 );
				}
			}

			return nodes;
		}

		public ArrayList GetNonAdjacentNodes()
		{
			// The list holds every reachable node except this one, with its direct neighbours
			// removed, so only nodes two or more steps away remain.
			ArrayList all = GetAccessibleNodes();
			ArrayList adjacent = GetAdjacentNodes();

			ArrayList nonAdjacent = new ArrayList();

			foreach( NNode node in all )
			{
				if ( adjacent.Contains( node ) == false )
				{
					nonAdjacent.Add( node );
				}
			}

			return nonAdjacent;
		}

		public ArrayList GetAccessibleNodes()
		{
			ArrayList nodes = new ArrayList();

			InRegionAppend( nodes );

			nodes.Remove( this );

			return nodes;
		}

		public ArrayList GetConnectedRegion()
		{
			ArrayList nodes = new ArrayList();

			InRegionAppend( nodes );

			return nodes;
		}

		// RECURSIVE FUNCTIONS:

		internal void InRegionAppend( ArrayList nodes )
		{
			if ( nodes.Contains( this ) )
			{
				return;
			}

			nodes.Add( this );

			foreach( NNode node in GetAdjacentNodes() )
			{
				node.InRegionAppend( nodes );
			}
		}

		internal void InSuccessorsAppend( ArrayList nodes )
		{
			if ( nodes.Contains( this ) )
			{
				return;
			}

			nodes.Add( this );

			foreach( NNode node in GetChildNodes() )
			{
				node.InSuccessorsAppend( nodes );
			}
		}

		internal void InPredecessorsAppend( ArrayList nodes )
		{
			if ( nodes.Contains( this ) )
			{
				return;
			}

			nodes.Add( this );

			foreach( NNode node in GetParentNodes() )
			{
				node.InPredecessorsAppend( nodes );
			}
		}


		public ArrayList GetConnectors()
		{
			ArrayList conns = new ArrayList();
			
			for( int i = 0; i<m_ConnectorIds.Count; i++ )
			{
				NConnector conn = m_Document.GetConnectorFromID( (Guid)(m_ConnectorIds[ i ]) );
				if ( conn == null ) { continue; }
				conns.Add( conn );
			}

			return conns;
		}

		public void SetLocation( PointF location )
		{
			Bounds = new RectangleF( location, Bounds.Size );
		}

		public void SetSize( SizeF size )
		{
			Bounds = new RectangleF( Bounds.Location, size );
		}

		public void Translate( SizeF size )
		{
			// The offset is applied in model coordinates and goes through Bounds, so every
			// translated node is recorded for undo.
			PointF location = m_Bounds.Model.Location;
			location.X += size.Width;
			location.Y += size.Height;

			SetLocation( location );
		}

		public void TranslateWithSuccessors( SizeF size )
		{
			ArrayList successors = new ArrayList();
			
			// The list includes this node, so the node moves along with all of its successors, and
			// each node moves exactly once even in cyclic graphs.
			InSuccessorsAppend( successors );

			foreach( NNode node in successors )
			{
				node.Translate( size );
			}
		}

		public void TranslateWithPredecessors( SizeF size )
		{
			ArrayList predecessors = new ArrayList();
			
			InPredecessorsAppend( predecessors );

			foreach( NNode node in predecessors )
			{
				node.Translate( size );
			}
		}

		public void TranslateWithConnectedRegion( SizeF size )
		{
			ArrayList region = new ArrayList();
			
			InRegionAppend( region );

			foreach( NNode node in region )
			{
				node.Translate( size );
			}
		}

		// SPECIFICATION OF VISUAL PERMISSIONS:
		//

		// Node .NET properties

		/// <summary>
		///   Get or set the x-axis movable attribute of the node. 
		/// Determines whether user can modify the horizontal position of a node 
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies whether the user can move the node horizontally") ]
		[ DefaultValue(true) ]
		public bool XMoveable
		{
			get { return m_bXMoveable; }
			set
			{
				m_HistoryStub.UpdateField( m_bXMoveable, value, "m_bXMoveable", FieldCategoryMask.Security );
			}
		}

		/// <summary>
		/// Get or set the y-axis movable attribute of the node
		/// Determines whether user can move the vertical position of a node
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies whether the user can move the node vertically") ]
		[ DefaultValue(true) ]
		public bool YMoveable
		{
			get { return m_bYMoveable; }
			set
			{
				m_HistoryStub.UpdateField( m_bYMoveable, value, "m_bYMoveable", FieldCategoryMask.Security );
			}
		}

		/// <summary>
		/// Determines whether user can modify the width of a node
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies whether the user can change the width of the node") ]
		[ DefaultValue(true) ]
		public bool XSizeable
		{
			get { return m_bXSizeable; }
			set
			{
				m_HistoryStub.UpdateField( m_bXSizeable, value, "m_bXSizeable", FieldCategoryMask.Security );
			}
		}

		/// <summary>
		/// Determines whether user can modify the height of a node
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies whether the user can change the height of the node") ]
		[ DefaultValue(true) ]
		public bool YSizeable
		{
			get { return m_bYSizeable; }
			set
			{
				m_HistoryStub.UpdateField( m_bYSizeable, value, "m_bYSizeable", FieldCategoryMask.Security );
			}
		}

		/// <summary>
		/// Determines whether user can connect a link to the node
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies whether the user can connect a link to this node") ]
		[ DefaultValue(true) ]
		public bool Connectable
		{
			get { return m_bConnectable; }
			set
			{
				m_HistoryStub.UpdateField( m_bConnectable, value, "m_bConnectable", FieldCategoryMask.Security );
			}
		}

		/// <summary>
		/// Set and get the minimum boundaries that the node allows
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies the minimum bounds of the node") ]
		public RectangleF  MinBounds
		{
			get { return m_MinBounds; }
			set
			{
				m_HistoryStub.UpdateField( m_MinBounds, value, "m_MinBounds", FieldCategoryMask.UserInput );
			}
		}

		/// <summary>
		/// Set and get the minimum size values for the node.
		/// </summary>
		[ Category("Permissions") ]
		[ Description("Specifies the minimum size of the node") ]
		public SizeF  MinSize
		{
			get { return m_MinSize; }
			set
			{
				m_HistoryStub.UpdateField( m_MinSize, value, "m_MinSize", FieldCategoryMask.UserInput );
			}
		}

		/// <summary>
		/// When true, child nodes are translated together with the parent node when parent node is moved through Visual interface
		/// </summary>
		[ Category("Behaviour") ]
		[ Description("Specifies whether child nodes should be translated when this node is translated through visual interface") ]
		[ DefaultValue(false) ]
		public bool TranslateChildNodes
		{
			get { return m_bTranslateChildNodes; }
			set
			{
				m_HistoryStub.UpdateField( m_bTranslateChildNodes, value, "m_bTranslateChildNodes", FieldCategoryMask.Security );
			}
		}

		// ATTRIBUTES AND BEHAVIOUR:
		//

		/// <summary>
		/// Checks wether the node can be choosen as source for a new connection
		/// </summary>
		/// <returns>true if the node is connectable, false otherwise</returns>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public virtual bool IsConnectable()
		{
			return m_bConnectable;
		}

		/// <summary>
		/// Gets the center point of the Rectangle (in the coordinate space of document's Model window)
		/// </summary>
		internal virtual PointF GetCenterPoint()
		{
			return m_Bounds.m_Model.GetCenterPoint();
		}

		/// <summary>
		/// Gets the intersection point of the line between the node's center point and the given
		/// parameter point (in the coordinate space of document's Model window)
		/// </summary>
		/// <param name="pt">The End point of the line</param>
		internal virtual PointF GetIntersectPoint( PointF pt )
		{
			return new PointF( 0, 0 );
		}

		/// <summary>
		/// Method used after the clone entity function
		/// </summary>
		internal override void OnAfterEntityClone()
		{
			// A clone must not share connector ids with its source, so it starts with none.
			m_ConnectorIds.Clear();
		}

		// GENERIC OBJECT PROPERTIES:
		//

#pragma warning disable 0109

		/// <summary>
		/// Gets or sets whether the object is selected
		/// </summary>
		[ Category("Selection") ]
		[ Description("Specifies whether the object is selected") ]
		[ Browsable(false)]
		public override bool Selected
		{
			set
			{
				if ( !m_bSelectable )
				{
					return;
				}

				if ( m_bSelected == value )
				{
					return;
				}

				// Invalidate the previously highlighted last shape before the selection list
				// changes, because MustPaintInverted depends on that list.
				m_Document.m_Selection.InvalidateLastShape();

				m_bSelected = value;

				// Keep the selection list up to date:
				//
				if ( m_bSelected )
				{
					m_Document.m_Selection.OnObjectSelected( this, null );
				}
				else
				{
					m_Document.m_Selection.OnObjectDeselected( this, null );
				}

				// Selection changed the visual state, so invalidate:
				m_Document.m_Manager.AccumulateInvalidRect( m_DirtyRect );
			}
			get
			{
				return m_bSelected;
			}
		}

		/// <summary>
		/// Gets or sets the bounds of the object <see cref="Bounds"/>
		/// </summary>
		[ Editor( typeof(ZenlaRen.GraphicsCore.NRectangleEditor), typeof(System.Drawing.Design.UITypeEditor) ) ]
		[ Category("Location and Size") ]
		[ Description("Gives you access to the bounds of the object in model coordinates") ]
		public override RectangleF Bounds
		{
			get
			{
				return m_Bounds.Model;
			}
			set
			{
				// Assigning equal bounds makes no history entry.
				if ( m_Bounds.Model.Equals( value ) )
				{
					return;
				}

				NMVRectangle bounds = new NMVRectangle( m_Document.m_Mapper, m_Document.m_MeasurementUnit );
				bounds.Model = value;

				m_HistoryStub.UpdateField( m_Bounds, bounds, "m_Bounds", FieldCategoryMask.ModelCoordinates );
			}
		}

#pragma warning restore 0109

		// GENERIC VO MENTHODS:
		//

		/// <summary>
		/// Removes the node from the document
		/// </summary>
		public override void Delete()
		{
			m_Document.m_arrNodes.Remove( this );
		}

		// INTERNAL METHODS (write member variables):
		//
		internal void ConnectConnector( Guid conId )
		{
			// The list is recorded before it changes so undo can restore the earlier list.
			m_Document.m_History.RecordFieldChange( this, "m_ConnectorIds" );

			m_ConnectorIds.Add( conId );
		}

		internal void DisconnectConnector( Guid conId )
		{
			m_Document.m_History.RecordFieldChange( this, "m_ConnectorIds" );

			int index = m_ConnectorIds.IndexOf( conId );
			// The id must be present. IndexOf returns -1 for an unknown id and RemoveAt throws on
			// it.
			m_ConnectorIds.RemoveAt( index );
		}

		// Min/Max Snapping protected functions:
		//

		internal void FitMinBounds( ref RectangleF rcModel )
		{
			// Snap to min bounds:
			//
			if ( m_MinBounds != RectangleF.Empty )
			{
				// A MinBounds edge at zero or below is not enforced on the top and left sides, but
				// the bottom and right edges are always extended to cover MinBounds. Example:
				// rcModel (10,10,20,20) with MinBounds (5,5,40,40) becomes (5,5,40,40).
				if ( m_MinBounds.Y > 0 )
				{
					if ( m_MinBounds.Y < rcModel.Y )
					{
						// Grow the height by the same amount the top moves up, so the bottom edge
						// stays where it was.
						rcModel.Height += rcModel.Y - m_MinBounds.Y;
						rcModel.Y = m_MinBounds.Y;
					}
				}

				{
					float bottom1	= rcModel.Y + rcModel.Height;
					float bottom2	= m_MinBounds.Y + m_MinBounds.Height;

					if ( bottom1 < bottom2 )
					{
						rcModel.Height = bottom2 - rcModel.Y;
					}
				}

				if ( m_MinBounds.X > 0 )
				{
					if ( m_MinBounds.X < rcModel.X )
					{
						rcModel.Width += rcModel.X - m_MinBounds.X;
						rcModel.X = m_MinBounds.X;
					}
				}

				{
					float right1	= rcModel.X + rcModel.Width;
					float right2	= m_MinBounds.X + m_MinBounds.Width;

					if ( right1 < right2 )
					{
						rcModel.Width = right2 - rcModel.X;
					}
				}
			}
		}

		/// <summary>
		/// The minimum is one grid cell when snapping is on, otherwise s_nMinWidth by s_nMinHeight
		/// view units converted to the document unit. A nonempty MinSize can only raise this floor.
		/// Both axes are converted with ConvertX.
		/// </summary>
		internal void FitMinSize( ref RectangleF rcModel, RectTrackerGrippers gripper )
		{
			float width, height;

			// If the document specifies snap, then use its value, else use our own minimum
			//
			if ( m_Document.m_Grid.m_bSnap )
			{
				width	= m_Document.m_Grid.m_CellSize.Model.Width;
				height	= m_Document.m_Grid.m_CellSize.Model.Height;
			}
			else
			{
				NMeasureUnitConverter converter = m_Document.m_Manager.m_UnitConverter;

				width	= converter.ConvertX( MeasurementUnit.ViewCoords, m_Document.m_MeasurementUnit, (float)s_nMinWidth );
				height	= converter.ConvertX( MeasurementUnit.ViewCoords, m_Document.m_MeasurementUnit, (float)s_nMinHeight );
			}

			// Override with property setting:
			//
			if ( m_MinSize != SizeF.Empty )
			{
				width	= Math.Max( width, m_MinSize.Width );
				height	= Math.Max( height, m_MinSize.Height );
			}

			//
			// Apply:
			//
			bool xFit = ( rcModel.Width < width );
			bool yFit = ( rcModel.Height < height );
			bool xUpdate = false;
			bool yUpdate = false;

			// Grippers on the left or top edge keep the opposite edge fixed, so the location is
			// moved when the rectangle is widened. For any other gripper the rectangle grows right
			// or down from its current location. Example: with width 6, a TopLeft drag to
			// (50,10,2,20) gives X = 52 - 6 = 46.
			switch ( gripper )
			{
					// Left x Top:
				case RectTrackerGrippers.TopLeft:
					xUpdate = true;
					yUpdate = true;
					break;

					// Center x Top:
				case RectTrackerGrippers.TopCenter:
					yUpdate = true;
					break;

					// Right x Top:
				case RectTrackerGrippers.TopRight:
					yUpdate = true;
					break;

					// Left x Bottom:
				case RectTrackerGrippers.BottomLeft:
					xUpdate = true;
					break;

					// Left x Center:
				case RectTrackerGrippers.LeftCenter:
					xUpdate = true;
					break;

			}

			if ( xFit )
			{
				if ( xUpdate )
				{
					// rcModel.Right is read before Width is changed, so this anchors the right
					// edge at its old position.
					rcModel.Location = new PointF( rcModel.Right - width, rcModel.Top );
				}

				rcModel.Width = width;
			}

			if ( yFit )
			{
				if ( yUpdate )
				{
					rcModel.Location = new PointF( rcModel.Left, rcModel.Bottom - height );
				}

				rcModel.Height = height;
			}
		}

		/// <summary>
		/// Snapping both corners, instead of the location and the size, keeps each edge on a grid
		/// line. A rectangle smaller than one cell can collapse to zero width or height; FitMinSize
		/// runs next and restores a minimum.
		/// </summary>
		internal void SnapBounds( ref RectangleF rcModel )
		{
			NGrid grid = m_Document.m_Grid;

			if ( !grid.m_bSnap )
			{
				return;
			}

			PointF ptLeftTop	= new PointF( rcModel.Left,  rcModel.Top );
			PointF ptRightBottom= new PointF( rcModel.Right, rcModel.Bottom );

			ptLeftTop		= grid.SnapModelPoint( ptLeftTop );
			ptRightBottom	= grid.SnapModelPoint( ptRightBottom );

			rcModel.Location= ptLeftTop;
			rcModel.Width	= ptRightBottom.X - ptLeftTop.X;
			rcModel.Height	= ptRightBottom.Y - ptLeftTop.Y;
		}

		/// <summary>
		/// The list collects the nodes that move along with a dragged node. With
		/// TranslateChildNodes set, all children follow recursively. Otherwise only the targets of
		/// rigid outgoing links follow. The Contains check stops cycles. The starting node is not
		/// added unless a cycle leads back to it.
		/// </summary>
		internal void AppendTranslatedNodes( ArrayList arrNodes )
		{
			if (m_bTranslateChildNodes)
			{
				foreach( NNode node in GetChildNodes() )
				{
					if ( arrNodes.Contains( node ) == false )
					{
						arrNodes.Add( node );
						node.AppendTranslatedNodes( arrNodes );
					}
				}
			}
			else
			{
				foreach( NLink link in GetOutgoingLinks() )
				{
					if ( link.Rigid )
					{
						NNode node = link.GetToNode();

						if ( node != null && arrNodes.Contains( node ) == false )
						{
							arrNodes.Add( node );
							node.AppendTranslatedNodes( arrNodes );
						}
					}
				}
			}
		}
	}
}
