/*
 * Models a link between two connectors in a diagram document, the collection that creates and
 * removes links, and an indexed view over one link's points. A link stores its two connectors by
 * ID and caches the resolved objects, dropping the cache when its state is replaced or its
 * non-serialized objects are rebuilt. The line-link add methods of NLinkCollection share one
 * order: a Start helper creates the link and its connectors, default properties are applied while
 * cascade updates are suspended, one cascade update starts, and EndAddLineLink records state and
 * updates bridges. NLinkPointCollection sends end-point edits to the connectors and inner-point
 * edits to the link's point list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;
using ZenlaRen.History;
using ZenlaRen.Diagram.Links;
using ZenlaRen.Diagram.Bridges;
using ZenlaRen.Diagram.Trackers;

namespace ZenlaRen.Diagram
{
    /// <summary>
    /// Lets a property grid expand a link: it offers only the browsable properties of the context's
    /// instance that carry at least one of the requested attributes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    class NLineLinkConverter : TypeConverter 
    {
        public NLineLinkConverter()
        {
        }

        /// <summary>
        /// Returning true tells the designer that GetProperties supplies nested properties.
        /// </summary>
        public override bool GetPropertiesSupported( ITypeDescriptorContext context )
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, 
                                                               Attribute[] attributes )
        {
            // Without a context there is no instance to read properties from, so null is returned.
            if( context == null )
            {
                return null;
            }

            // Properties are read from context.Instance rather than from value, and only those
            // marked browsable are considered.
            PropertyDescriptorCollection allProps = TypeDescriptor.GetProperties( context.Instance, 
                                                                        new Attribute[]{ new BrowsableAttribute( true) } );
 
            PropertyDescriptorCollection newProps = new PropertyDescriptorCollection( (PropertyDescriptor[])null );

            for( int i = 0; i < allProps.Count; ++i )
            {
                try
                {
                    PropertyDescriptor pd = allProps[i];
                    
                    bool isAllowed = false;
                    
                    // A property is kept as soon as any one requested attribute matches; an empty
                    // attribute array keeps none.
                    foreach( Attribute prop in attributes )
                    {
                        if( pd.Attributes.Contains( prop ) )
                        {
                            isAllowed = true;
                            break;
                        }
                    }
                    
                    if( isAllowed )
                    {
                        newProps.Add( pd );
                    }
                }
                catch( Exception e )
                {
                    MessageBox.Show( e.Message );
                }
            }

            return newProps;
        }
    }

    /// <summary>
    /// NLink is a data object representing the connection between 
    /// two connectors.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface( System.Runtime.InteropServices.ClassInterfaceType.AutoDual )]
    public abstract class NLink : NZOrderVisualObject
    {
        internal bool m_bRigid;

        /// <summary>
        /// Holds the link's points in model units together with a view copy; UpdateViewFromModel
        /// rebuilds the view side after the model, mapper or unit changes.
        /// </summary>
        [NContextField]
        internal NMVPointCollection m_Points;

        /// <summary>
        /// Link ends are stored as connector IDs; GetFromConnector and GetToConnector resolve them
        /// through the document.
        /// </summary>
        [NContextField]
        internal Guid m_ConnectorFromId;

        [NContextField]
        internal Guid m_ConnectorToId;

        /// <summary>
        /// Filled lazily by GetFromConnector; not serialized, and cleared whenever the IDs may have
        /// changed, so a stale connector is not reused.
        /// </summary>
        [NonSerialized]
        private NConnector m_CashedFromConnector;

        [NonSerialized]
        private NConnector m_CashedToConnector;

        /// <summary>
        /// m_Document starts null, so members that reach the document need it set before use.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public NLink()
        {
            m_Points			= new NMVPointCollection();
            m_bRigid			= false;
            m_Document			= null;
            m_CashedFromConnector = null;
            m_CashedToConnector = null;
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void UpdateBackpointers( INRebindableParent parent )
        {
            base.UpdateBackpointers( parent );

            // Runs after the base call, since it reads the document's mapper, and rebuilds the
            // view points from the model points.
            m_Points.m_Mapper = m_Document.m_Mapper;
            m_Points.UpdateViewFromModel();
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void CreateNonSerializedObjects()
        {
            base.CreateNonSerializedObjects();

            // The resolved connectors are not serialized, so after loading they are resolved again
            // from the stored IDs on next use.
            m_CashedFromConnector = null;
            m_CashedToConnector = null;
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void OnFieldChange( string fieldName, FieldCategoryMask change )
        {
            // Only a change to m_Points needs the points brought to the document's unit and the
            // view rebuilt; every change still reaches the base.
            if( fieldName == "m_Points" )
            {
                m_Points.UpdateMeasurementUnit( m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter );
                m_Points.UpdateViewFromModel();
            }

            base.OnFieldChange( fieldName, change );
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void OnStateChange()
        {
            NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;

            m_Points.UpdateMeasurementUnit( m_Document.m_MeasurementUnit, conv );
            m_Points.UpdateViewFromModel();

            // The connector IDs may differ after a state change, so the cache is cleared before
            // the connectors are resolved again.
            m_CashedFromConnector = null;
            m_CashedToConnector = null;

            // Both connectors are resolved and told of the change, so both IDs must name
            // connectors in the document at this point.
            GetFromConnector().OnStateChange();
            GetToConnector().OnStateChange();

            base.OnStateChange();
        }

        [Category( "Location and Size" ), Description("Determines the style of the link"), Browsable( false )]
        public NLinkPointCollection Points
        {
            get
            {
                // Each read builds a new view over this link that holds no copy, so reads and
                // writes go straight to m_Points and the connectors.
                return new NLinkPointCollection( this );
            }
        }

        [Category( "Behaviour" ), Description( "Specifies whether this link is rigid or not." ), DefaultValue( false) ]
        public bool Rigid
        {
            get
            {
                return m_bRigid;
            }
            set
            {
                // The value is handed to the history stub with the field name and the link-points
                // category instead of being written directly.
                m_HistoryStub.UpdateField( m_bRigid, value, "m_bRigid", FieldCategoryMask.LINK_POINTS );
            }
        }

        public virtual void Reverse()
        {
            // The point list is recorded before anything changes, and the swap and reversal share
            // one batch; the cascade update and refresh run after it closes.
            m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sReverseLink );
            
            m_Document.m_History.RecordFieldChange( this, "m_Points" );

            // Connectors swap before the points reverse; for points A, B, C the list becomes C, B,
            // A while each connector takes the other's node or place.
            SwapConnectors();
            m_Points.Reverse();
            
            m_Document.m_History.EndBatch();

            StartCascadeUpdate();
            m_Document.m_Manager.SmartRefresh();
        }

        /// <summary>
        /// Replaces all of this link's points with src's model points in order; src is only read.
        /// </summary>
        public void ApplyPoints( NLink src )
        {
            // The points are recorded before they are cleared so the copy can be undone.
            m_Document.m_History.StartSingleTargetBatch( this, NDocumentHistory.s_sReverseLink );
            
            m_Document.m_History.RecordFieldChange( this, "m_Points" );

            m_Points.Clear();

            for( int i = 0; i < src.m_Points.m_ModelPoints.Count; ++i )
            {
                m_Points.AddModel( (PointF)(src.m_Points.m_ModelPoints)[i] );
            }

            m_Document.m_History.EndBatch();
           
            StartCascadeUpdate();
            m_Document.m_Manager.SmartRefresh();
        }

        /// <summary>
        /// Family of methods obtaining references to related visual objects such 
        /// as nodes and connectors
        /// </summary>
        public NConnector GetFromConnector()
        {
            // A null lookup result is not cached, so the lookup repeats on each call until a
            // connector is found.
            if( m_CashedFromConnector == null )
            {
                m_CashedFromConnector = m_Document.GetConnectorFromID( m_ConnectorFromId );
            }

            return m_CashedFromConnector;
        }

        public NConnector GetToConnector()
        {
            if( m_CashedToConnector == null )
            {
                m_CashedToConnector = m_Document.GetConnectorFromID( m_ConnectorToId );
            }

            return m_CashedToConnector;
        }


        public NNode GetFromNode()
        {
            // GetNode can give null for a connector that is not on a node, which IsReflexive
            // checks for.
            return GetFromConnector().GetNode();
        }

        public NNode GetToNode()
        {
            return GetToConnector().GetNode();
        }
        
        /// <summary>
        /// True only when both ends sit on the same node; two loose ends give false even though
        /// both nodes would be null.
        /// </summary>
        public bool IsReflexive()
        {
            NNode fromNode, toNode;

            fromNode = GetFromNode();
            
            if( fromNode == null ) 
                return false;
            
            toNode = GetToNode();
            
            if( toNode == null ) 
                return false;

            return ( fromNode == toNode );
        }

        [Category("Selection"), Description("Specifies whether the link is selected"), Browsable(false)]
        public override bool Selected
        {
            set
            {
                // Setting the current value, or any value on an unselectable link, changes nothing
                // and raises no selection event.
                if( !m_bSelectable ) 
                    return;

                if( m_bSelected == value ) 
                    return;

                m_bSelected = value;
                
                if( m_bSelected )
                {
                    m_Document.m_Selection.OnObjectSelected( this, null );
                }
                else
                {
                    m_Document.m_Selection.OnObjectDeselected( this, null );
                }

                // With multiple selection and connector auto-selection both enabled, the two
                // connectors follow the link's new selection state.
                if ( m_Document.m_Selection.m_bEnableMultipleSelection && m_Document.m_Selection.m_bAutoSelectConnectors )
                {
                    GetFromConnector().Selected = m_bSelected;
                    GetToConnector().Selected = m_bSelected;
                }

                // The dirty rectangle is queued for repaint after both selecting and deselecting.
                m_Document.m_Manager.AccumulateInvalidRect( m_DirtyRect );
            }
            get
            { 
                return m_bSelected; 
            }
        }

        public override RectangleF Bounds
        {
            get
            {
                // Reports the model-space rectangle, not the view one.
                return m_Bounds.Model;
            }
        }

        public override void Delete()
        {
            // Only drops the link from the document's list; the connectors stay and no history is
            // recorded, unlike NLinkCollection.Remove.
            m_Document.m_arrLinks.Remove( this );
        }


        // This is a helper function used when rotating one of the connectors of link

        internal virtual PointF GetDirectionalPoint( Guid id )
        {
            Guid OtherConnectID;
        
            // Any ID other than the from connector's is treated as the to end, so the from
            // connector's direction point is returned for it.
            if( id == m_ConnectorFromId )
            {
                OtherConnectID = m_ConnectorToId;
            }
            else
            {
                OtherConnectID = m_ConnectorFromId;
            }

            return m_Document.GetConnectorFromID( OtherConnectID ).GetDirectionPoint();
        }

        internal override void OnAfterEntityClone()
        {
            // A clone must not share the source's connectors, so both IDs are cleared;
            // AddLineFromTemplate then attaches new connectors.
            m_ConnectorFromId = Guid.Empty;
            m_ConnectorToId   = Guid.Empty;
        }

        internal override void OnTransformationChanged()
        {
            base.OnTransformationChanged();
            // The view points are rebuilt after the base applies the new transformation.
            m_Points.UpdateViewFromModel();
        }

        internal override void OnMeasurementUnitChanged( NMeasureUnitConverter conv )
        {
            base.OnMeasurementUnitChanged( conv );
            // The points are converted to the new unit together with the base state.
            m_Points.OnMeasurementUnitChanged( conv );
        }

        internal override void Translate( NMVTranslateInfo info )
        {
            base.Translate( info );
            // The points move by the same translation as the base object.
            m_Points.Translate( info );
        }
		
        internal void AttachToConnectors( NConnector conFrom, NConnector conTo )
        {
            // All four fields are recorded in one batch before any of them is assigned, so the old
            // connector IDs and link IDs are captured.
            m_Document.m_History.StartBatch( NDocumentHistory.s_sAttachLink );
            
            m_Document.m_History.RecordFieldChange( this, "m_ConnectorFromId" );
            m_Document.m_History.RecordFieldChange( this, "m_ConnectorToId" );
            m_Document.m_History.RecordFieldChange( conFrom, "m_LinkId" );
            m_Document.m_History.RecordFieldChange( conTo, "m_LinkId" );
            
            m_Document.m_History.EndBatch();
            
            // Links both ways: the link keeps the connectors' UIDs and each connector keeps the
            // link's UID.
            m_ConnectorFromId = conFrom.UID;
            m_ConnectorToId = conTo.UID;

            conFrom.m_LinkId = m_UID;
            conTo.m_LinkId = m_UID;
        }

        internal void SwapConnectors()
        {
            // Nodes and locations are read before any detaching, since detaching changes them.
            NNode fromNode = GetFromConnector().GetNode(), toNode = GetToConnector().GetNode();
            PointF fromPoint = GetFromConnector().Location, toPoint = GetToConnector().Location;

            // Both ends are detached before either is attached, so neither connector still holds
            // its old node when the other takes it.
            if( fromNode != null )
            {
                GetFromConnector().DetachFromNode();
            }

            if( toNode != null )
            {
                GetToConnector().DetachFromNode();
            }

            // A loose end takes the other end's old location; e.g. from on node N and to loose at
            // (5,5) gives from at (5,5) and to on N.
            if( toNode != null )
            {
                GetFromConnector().AttachToNode( toNode );
            }
            else
            {
                GetFromConnector().Location = toPoint;
            }

            if( fromNode != null )
            {
                GetToConnector().AttachToNode( fromNode );
            }
            else
            {
                GetToConnector().Location = fromPoint;
            }
        }
    }

    /// <summary>
    /// Keeps the document's links, the default properties for new line links, and a bridge
    /// controller given the z-order of each line link added or removed.
    /// </summary>
    [Serializable]
    public class NLinkCollection : NVisualObjectCollection
    {
        internal NDefaultLineProperties  m_DefaultLineProps;
        
        [NonSerialized]
        [NChildField]
        internal NBridgeController       m_BridgeController;

        [EditorBrowsable( EditorBrowsableState.Never )]
        public NLinkCollection()
        {
            m_DefaultLineProps = new NDefaultLineProperties();
            m_BridgeController = new NBridgeController();
        }

        internal NLinkCollection( NTrackerCollection trackers ) : base( trackers )
        {
            m_DefaultLineProps = new NDefaultLineProperties();
            m_BridgeController = new NBridgeController();
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void CreateNonSerializedObjects()
        {
            // The bridge controller is not serialized, so it is created again before the base
            // restores its own objects.
            m_BridgeController = new NBridgeController();
            base.CreateNonSerializedObjects();
        }

        [EditorBrowsable( EditorBrowsableState.Never )]
        public override void DeleteTarget( int index )
        {
            // The bridge controller is told before the base removes the entry, while the item can
            // still be read at index; only line links take part.
            if( this.m_Collection[index] is NLineLink )
            {
                m_BridgeController.UpdateAfter( ( this.m_Collection[index] as NLineLink ).m_nZOrder );
            }
            
            base.DeleteTarget( index );
        }

        [Category( "Default Settings" ), Description( "Defines the default line link properties for all newly created line links" )]
        public NDefaultLineProperties DefaultLineProps 
        {
            get
            {
                return m_DefaultLineProps;
            }
            set
            {
                m_DefaultLineProps = value;
                // The new settings object takes this collection's parent as its backpointer.
                m_DefaultLineProps.UpdateBackpointers( m_Parent );
            }
        }
		
        public NLineLink AddLine( LineLinkStyle style, NNode nodeFrom, NNode nodeTo )
        {
            NLineLink link;

            link = StartAddConnectedLineLink( nodeFrom, nodeTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
                // Style is set after the defaults, so the given style remains even if the defaults
                // set one.
                link.Style = style;
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );

            return link;
        }

        public NLineLink AddLine( NNode nodeFrom, NNode nodeTo )
        {
            NLineLink link;

            link = StartAddConnectedLineLink( nodeFrom, nodeTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );
            
            return link;
        }
		
        public NLineLink AddLine( LineLinkStyle style, PointF ptFrom, PointF ptTo )
        {
            NLineLink link;
            
            // Both connectors are left loose at the given points; no node is involved.
            link = StartAddDisconnectedLineLink( ptFrom, ptTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
                link.Style = style;
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );

            return link;
        }
		
        public NLineLink AddLine( PointF ptFrom, PointF ptTo )
        {
            NLineLink link;

            link = StartAddDisconnectedLineLink( ptFrom, ptTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );
            
            return link;
        }
		
        public NLineLink AddLine( LineLinkStyle style, NNode nodeFrom, NNode nodeTo, PointF ptFrom, PointF ptTo )
        {
            NLineLink link;

            // An end with a node is attached to it, otherwise placed at its point; e.g. nodeFrom
            // null with nodeTo set runs from ptFrom to nodeTo.
            link = StartAddFlowLink( nodeFrom, nodeTo, ptFrom, ptTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
                link.Style = style;
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );

            return link;
        }
		
        public NLineLink AddLine( NNode nodeFrom, NNode nodeTo, PointF ptFrom, PointF ptTo )
        {
            NLineLink link;
			
            link = StartAddFlowLink( nodeFrom, nodeTo, ptFrom, ptTo );

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );
			
            return link;
        }

        public NLineLink AddLineFromTemplate( NLineLink template, NMVTranslateInfo tinfo )
        {
            // Default properties are not applied here, so the new link keeps the template's
            // settings; a null tinfo leaves the link itself unmoved.
            NLineLink link = (NLineLink)template.Clone();
            
            link.m_UID = Guid.NewGuid();
            link.OnAfterEntityClone();
            link.CreateNonSerializedObjects();
            
            if( tinfo != null )
            {
                link.Translate( tinfo );
            }

            // Connectors are built from the template's connectors with the same translation, then
            // attached before the link is added.
            NConnector connFrom = m_Document.m_arrConnectors.AddFromTemplate( template.GetFromConnector(), tinfo );
            NConnector connTo = m_Document.m_arrConnectors.AddFromTemplate( template.GetToConnector(), tinfo );

            link.AttachToConnectors( connFrom, connTo );

            StartAddObject( link, NDocumentHistory.s_sAddFlowLink );
            
            link.SuspendCascadeUpdate( true );
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );
            
            return link;
        }

        /// <summary>
        /// Adds a recurrent line from a Node.
		/// </summary>
        public NLineLink AddReflexiveLine( NNode node )
        {
            NLineLink link;

            // Both connectors sit on one node; defaults are applied the same way as for other line
            // links.
            link = StartAddReflexiveLineLink( node );	

            link.SuspendCascadeUpdate( true );
            {
                m_DefaultLineProps.Apply( link );
            }
            link.SuspendCascadeUpdate( false );

            link.StartCascadeUpdate();
            
            EndAddLineLink( link );

            return link;
        }

        public bool Remove( NLink link )
        {
            // A link not in this collection returns false with no history or connector change.
            if( !m_Collection.Contains( link ) )
            {
                return false;
            }

            m_Document.m_Manager.HideTextBox();

            StartDeleteObject( link, NDocumentHistory.s_sDeleteLink );
            
            // The connectors are removed between the start and end delete calls, within the link's
            // delete step.
            m_Document.m_arrConnectors.Remove( link.GetFromConnector() );
            m_Document.m_arrConnectors.Remove( link.GetToConnector() );

            EndDeleteObject( link );
            
            m_BridgeController.UpdateAfter( link.m_nZOrder );

            return true;
        }

        public NLink this[ int index ]
        {
            get { return (NLink)m_Collection[index]; }
            // Writes straight into the list with no history or connector change.
            set { m_Collection[index] = value; }
        }

        /// <summary>
        /// Returns the index of the link in the collection. The returned value is zero based
        /// index
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        public int IndexOf( NLink link )
        {
            return m_Collection.IndexOf( link );
        }
        
        internal override void Reset()
        {
            base.Reset();
            // Clears the default line properties along with the base state.
            m_DefaultLineProps.Reset();
        }

        internal NLineLink StartAddReflexiveLineLink( NNode node )
        {
            if( node == null )
            {
                throw new ArgumentException( "Target node cannot be null", "node" );
            }

            NLineLink link = new NLineLink();

            StartAddObject( link, NDocumentHistory.s_sAddRecurrentLink );

            NConnector connTo = m_Document.Connectors.Add();

            // AttachToNode reports failure with false; the connector then stays loose at the
            // center of the node's bounds.
            if( !connTo.AttachToNode( node ) )
            {
                connTo.Location = new NGRectangle( node.Bounds ).GetCenterPoint();
            }

            NConnector connFrom = m_Document.Connectors.Add();

            if( !connFrom.AttachToNode( node ) )
            {
                connFrom.Location = new NGRectangle( node.Bounds ).GetCenterPoint();
            }

            
            // The connector created first becomes the from end and the second the to end, the
            // reverse of the variable names.
            link.AttachToConnectors( connTo, connFrom );
            
            return link;
        }

		internal NLineLink StartAddConnectedLineLink( NNode nodeFrom, NNode nodeTo )
		{
            // Arguments are checked before anything is added, so a null node leaves no partly
            // added link.
            if( nodeFrom == null )
            {
                throw new ArgumentException( "From node cannot be null", "nodeFrom" );
            }

            if( nodeTo == null )
            {
                throw new ArgumentException( "To node cannot be null", "nodeTo" );
            }

			NLineLink link = new NLineLink();

            StartAddObject( link, NDocumentHistory.s_sAddConnectedLink );

            NConnector connFrom = m_Document.Connectors.Add();

            if( !connFrom.AttachToNode( nodeFrom ) )
            {
                connFrom.Location = new NGRectangle( nodeFrom.Bounds ).GetCenterPoint();
            }
			
            NConnector connTo = m_Document.Connectors.Add();

            if( !connTo.AttachToNode( nodeTo ) )
            {
                connTo.Location = new NGRectangle( nodeTo.Bounds ).GetCenterPoint();
            }


			link.AttachToConnectors( connFrom, connTo );
			
			return link;
        }

		internal NLineLink StartAddDisconnectedLineLink( PointF ptFrom, PointF ptTo )
		{
			NLineLink link = new NLineLink();

			StartAddObject( link, NDocumentHistory.s_sAddDisconnectedLink );

			NConnector connFrom = m_Document.Connectors.Add();
            connFrom.Location = ptFrom;
			
			NConnector connTo = m_Document.Connectors.Add();
            connTo.Location = ptTo;

			
			link.AttachToConnectors( connFrom, connTo );

			return link;
        }

        internal NLineLink StartAddFlowLink( NNode nodeFrom, NNode nodeTo, PointF ptFrom, PointF ptTo )
        {
            NLineLink link = new NLineLink();

            StartAddObject( link, NDocumentHistory.s_sAddFlowLink );

            // Both connectors are added before either is placed; a null node means that end sits
            // at its given point.
            NConnector connFrom = m_Document.Connectors.Add();
            NConnector connTo   = m_Document.Connectors.Add();
            
            if( nodeFrom != null )
            {
                if( !connFrom.AttachToNode( nodeFrom ) )
                {
                    connFrom.Location = new NGRectangle( nodeFrom.Bounds ).GetCenterPoint();
                }
            }
            else
            {
                connFrom.Location = ptFrom;
            }
            
            if( nodeTo != null )
            {
                if( !connTo.AttachToNode( nodeTo ) )
                {
                    connTo.Location = new NGRectangle( nodeTo.Bounds ).GetCenterPoint();
                }
            }
            else
            {
                connTo.Location = ptTo;
            }
            
            link.AttachToConnectors( connFrom, connTo );

            return link;
        }

        internal void EndAddLineLink( NLineLink link )
        {
            // Called after a Start helper and the cascade update, so the recorded state is the
            // finished link; bridges are updated last.
            m_Document.m_History.RecordStateChange( link );
            
            EndAddObject( link );
            
            m_BridgeController.UpdateAfter( link.m_nZOrder );
        }
    }

    /// <summary>
    /// A view over one link's points holding no copy: end-point edits move the connectors, inner
    /// edits change the point list, and each change starts a cascade update.
    /// </summary>
    public class NLinkPointCollection
    {
        internal NLink m_Link;

        internal NLinkPointCollection( NLink link )
        {
            m_Link = link;
        }

        public PointF this[int index]
        {
            get
            {
                // Returns the model point, not the view point.
                return (PointF)m_Link.m_Points.m_ModelPoints[index];
            }
            set
            {
                // The check comes first, so a refused index throws before any history or point
                // change.
                if( !CanModifyPoint( index ) )
                {
                    throw new ArgumentException( @"You are not allowed to modify this point directly", 
                                                    "index" );
                }

                // End points follow the connectors, so the connector is moved instead of writing
                // into m_Points.
                if( index == 0 )
                {
                    m_Link.GetFromConnector().Location = value;
                }
                else if( index == ( m_Link.m_Points.Count - 1 ) )
                {
                    m_Link.GetToConnector().Location = value;
                }
                else
                {
                    // The point list is recorded in its own batch before the inner point changes,
                    // so this edit can be undone alone.
                    m_Link.m_Document.m_History.StartSingleTargetBatch( m_Link, NDocumentHistory.s_sLinkPoint );
                    m_Link.m_Document.m_History.RecordFieldChange( m_Link, "m_Points" );
                    m_Link.m_Document.m_History.EndBatch();

                    m_Link.m_Points.SetModel( index, value );

                    // A line link whose implementation is NLinkGenericHV also has that
                    // implementation update the points next to index.
                    if( m_Link is NLineLink )
                    {
                        NLineLink lineLink = m_Link as NLineLink;
                        if( lineLink.m_LinkImpl is NLinkGenericHV )
                        {
                            ( lineLink.m_LinkImpl as NLinkGenericHV ).UpdateAdjacentPoints( index );
                        }
                    }
                }
                
                m_Link.StartCascadeUpdate();
            }
        }

        public void Insert( int index, PointF pt )
        {
            if( !CanInsertAt( index ) )
            {
                throw new Exception( @"You are not allowed to insert at this index" );
            }
            
            m_Link.m_Points.InsertModel( index, pt );
            
            m_Link.StartCascadeUpdate();
        }

        /// <summary>
        /// For a 4-point link only indexes 1 to 3 pass, each inserting before the point now there,
        /// so both ends stay first and last.
        /// </summary>
        public bool CanInsertAt( int index )
        {
            if( !CanModify ) 
                return false;
                
            // The start point stays fixed to the from connector, so nothing can be inserted before
            // it, and nothing can be inserted after the end point fixed to the to connector.
            if( index == 0 || index >= Count ) 
                return false;

            return true;
        }

        public void RemoveAt( int index )
        {
            if( !CanRemoveAt( index ) )
            {
                throw new Exception( @"You are not allowed to remove this point" );
            }

            m_Link.m_Points.RemoveAt( index );
            
            m_Link.StartCascadeUpdate();
        }

        public bool CanRemoveAt( int index )
        {
            // For a 4-point link only 1 and 2 can be removed; a 2-point link allows no removal.
            if( !CanModify ) 
                return false;
                
            if( index == 0 || index == Count - 1 ) 
                return false;

            return true;
        }

        public int Count
        {
            get
            {
                return m_Link.m_Points.Count;
            }
        }


        public bool CanModifyPoint( int index )
        {
            // An end point is editable only while its connector is disconnected.
            if( index == 0 )
            {
                return m_Link.GetFromConnector().m_Mode == ConnectorMode.Disconnected;
            }
            
            if( index == ( m_Link.m_Points.Count - 1 ) )
            {
                return m_Link.GetToConnector().m_Mode == ConnectorMode.Disconnected;
            }

            if( m_Link is NLineLink )
            {
                NLineLink link = m_Link as NLineLink;

                // The line link numbers inner points from zero, so point index 1 is its movable
                // index 0; other link kinds accept any inner index.
                return link.IsXMoveable( index - 1 ) || link.IsYMoveable( index - 1 );
            }

            return true;
        }
        
        public bool CanModify
        {
            get
            {
                // Only line links in Polyline or Spline style allow inserting or removing points;
                // every other style or link kind gives false.
                if( m_Link is NLineLink )
                {
                    NLineLink link = m_Link as NLineLink;

                    if( ( link.Style == LineLinkStyle.Polyline ) || ( link.Style == LineLinkStyle.Spline ) )
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
