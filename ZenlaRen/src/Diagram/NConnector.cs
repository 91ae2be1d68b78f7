/*
 * Models a connector, the end shape of a diagram link, which can sit free or be attached to a
 * node, and a collection that adds and removes such connectors under document history. A drag goes
 * through OnStartTracking, OnTracking and OnEndTracking, which open, fill and then commit or roll
 * back one history batch. Along the way SetLocation moves the connector and attaches it to, or
 * detaches it from, the node under the mouse. Cascade updates pass between the connector and its
 * link. When one arrives from the link, the connector recomputes its location, angle and shape
 * through RegeneratePaths, which rebuilds the shape object that Paint draws.
 */
using System.ComponentModel;
using System.Drawing.Design;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D;
using ZenlaRen.Standard;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Diagram.Connectors;
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using ZenlaRen.History;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{
  	/// <summary>
  	/// The connector stores its position and size as NMVPoint/NMVSize pairs of model and view
  	/// values, and refers to its node and link by Guid only. The link is looked up by id and
  	/// cached, while the node is looked up again on each GetNode call.
  	/// </summary>
  	[Serializable]
  [Editor(typeof(NConnectorEditor), typeof(UITypeEditor))]
  public class NConnector : NVisualObject, INPointTrackerTarget
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NConnector() 
		{
			// defaults, contextual members
			m_Style = ConnectorStyle.Arrow;
			// Placeholder shape object; RegeneratePaths replaces it with one made for the current
			// style, or sets it to null for ConnectorStyle.None.
			m_ConnectorImpl = new NConnectorBase();
			m_bXMoveable = true;
			m_bYMoveable = true;
			m_Location = new NMVPoint();
			m_Size = new NMVSize();
			m_LinkId = Guid.Empty;
			// A new connector is unattached: the mode is Disconnected and the node id is empty,
			// and AttachToNode and DetachFromNode always change these two fields together.
			m_Mode = ConnectorMode.Disconnected;
			m_NodeId = Guid.Empty;
			
			// defaults, in place
			string[] path = new string[1];
			m_FillEffect = new NFillEffect();
			m_FillEffect.SetGradient(GradientStyle.Linear, GradientVariant.A, Color.Red, Color.Blue);
			path[0] = "m_FillEffect";
			m_FillEffect.InitHistoryStub(path);
			m_Border = new NLineProperties(1, Color.Black);
			path[0] = "m_Border";
			m_Border.InitHistoryStub(path);
			
			// defaults, cached
			m_CashedLink = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnFieldChange(string fieldName, FieldCategoryMask change)
		{
			// After history restores m_Location or m_Size, the view value is rebuilt from the
			// model and the measurement unit is refreshed, all before the base handler runs.
			if(fieldName == "m_Location")
			{
				m_Location.UpdateViewFromModel();
				m_Location.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter);
			}
			else if(fieldName == "m_Size")
			{
				m_Size.UpdateViewFromModel();
				m_Size.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, m_Document.m_Manager.m_UnitConverter);
			}
			
			base.OnFieldChange(fieldName, change);
		}

		// responds to changes in 'this'
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnNestedStateChange(string[] nestedObjectPath)
		{
			// Only the first path element is checked; a fill effect change clears its cached key
			// and rebinds it to this connector.
			if(nestedObjectPath[0] == "m_FillEffect")
			{
				m_FillEffect.m_nFastKey = 0;
				m_FillEffect.UpdateBackpointers(this);
			}

			base.OnNestedStateChange(nestedObjectPath);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnStateChange()
		{
			// fillEffect
			m_FillEffect.m_nFastKey = 0;
			// A full state restore redoes every derived piece: the fill effect binding, the unit
			// and view of location and size, and the cached link, since the link id may have
			// changed.
			m_FillEffect.UpdateBackpointers(this);
			
			// measuring units - view
			NMeasureUnitConverter conv = m_Document.m_Manager.m_UnitConverter;
			m_Location.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, conv);
			m_Size.UpdateMeasurementUnit(m_Document.m_MeasurementUnit, conv);
			m_Location.UpdateViewFromModel();
			m_Size.UpdateViewFromModel();
			
			// non-serialized members, cached
			m_CashedLink = null;
			
			base.OnStateChange();
		}

		// overwritten
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// The base runs first, then location and size take the document's mapper and rebuild
			// their view values with it.
			base.UpdateBackpointers(parent);
			
			m_Location.m_Mapper = m_Document.m_Mapper;
			m_Location.UpdateViewFromModel();
			
			m_Size.m_Mapper = m_Document.m_Mapper;
			m_Size.UpdateViewFromModel();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects()
		{
			base.CreateNonSerializedObjects();
			
			// not serialized, we could have left as is, but we must be consistent
			m_CashedLink = null;
		}

		// overwritten
		public override void OnStartTracking(int index, PointF pt)
		{
		    // tracking
			m_Document.FireStartTrackingConnector(this);

		    // base impl
			base.OnStartTracking(index, pt);
		}

    /// <summary>
    /// Tracking events fire on every cycle, but history is opened only on the first cycle, so one
    /// drag gives one batch. The connector's own location, angle, mode and node id are recorded.
    /// The node's connector id list is recorded only when the drag starts on a node, and
    /// m_LastNodeId keeps that node for OnEndTracking to compare against.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override void OnTracking(bool bFirst, int index, PointF pt)
		{
			// tracking
			m_Document.FireTrackingConnector(this);
			
			// we only record history info on the first track cycle !!!
			if(!bFirst)
				return;
			
			// history support
			m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sMoveConnector);
			m_Document.m_History.RecordFieldChange(this, "m_Location");
			m_Document.m_History.RecordFieldChange(this, "m_fAngle");
			
			// record node change only if we were connected
			m_Document.m_History.RecordFieldChange(this, "m_Mode");
			m_Document.m_History.RecordFieldChange(this, "m_NodeId");

			if(m_Mode == ConnectorMode.Connected)
			{
				NNode node = GetNode();
				m_Document.m_History.RecordFieldChange(node, "m_ConnectorIds");
				m_LastNodeId = node.m_UID;
			}
			else
				m_LastNodeId = Guid.Empty;
		}

		// overwritten
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnEndTracking(int index, PointF pt)
		{
			// check if there any modifications at all
			if(GetTracker().FirstTrack)
				return;
				
			// handle the history thing
			if(m_Mode == ConnectorMode.Connected)
			{
				// A drag that ends on the same node it started on rolls the batch back, leaving no
				// undo entry and firing no end-tracking event.
				NNode node = GetNode();
				if(node.m_UID == m_LastNodeId)
				{
					// this is a minor change, ignore it !!!
					m_Document.m_History.RollbackBatch();
					return;
				}
				else
				{
					// record the actual node change
					int nIndex = node.m_ConnectorIds.IndexOf(m_UID);
					// The index is removed, the list is recorded, then the id is put back at the
					// same index. For [A, this, B] the recorded value is [A, B], and the live list
					// is [A, this, B] again.
					node.m_ConnectorIds.RemoveAt(nIndex);
					m_Document.m_History.RecordFieldChange(node, "m_ConnectorIds");
					node.m_ConnectorIds.Insert(nIndex, m_UID);
				}
			}
			
			// commit the changes to the document
			m_Document.m_History.EndBatch();

			// tracking
			m_Document.FireEndTrackingConnector(this);
		}

		// overwritten
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool GetCursor(int index, PointF point, ref Cursor cursor)
		{
			// The probe point is the panel's last mouse position, not the point argument. Any axis
			// that may not move is pinned to the current location: with XMoveable false, a
			// location x of 50 and the mouse at (80, 30), the probe is (50, 30).
			PointF pt = m_Document.m_Manager.m_DiagramPanel.m_MouseProcessor.m_HitInfo.m_ptMouse;
			if(!m_bXMoveable)
				pt.X = m_Location.View.X;
			if(!m_bYMoveable)
				pt.Y = m_Location.View.Y;
				
			NNode node = (NNode)m_Document.m_ZOrder.GetFirstFromPoint(pt, VisualObjectMask.Node, false);
			// The Hand cursor is returned only over a connectable node; otherwise false lets the
			// caller keep its own cursor.
			if((node == null) || (!node.m_bConnectable))
				return false;
			cursor = Cursors.Hand;
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetLocation(PointF ptView)
		{
			// History records nothing while the connector moves and relinks here; recording is
			// turned back on at the end of the method.
			m_Document.m_History.InternalSuspend = true;
			
			// update m_Location
			if(!m_Document.m_bAllowOutsideLinks)
			{
				// ensure the connector is inside the
				PointF ptModel = m_Document.m_Mapper.View2Model(ptView);
				// When links may not leave the document, the point goes to model space, is clamped
				// with a zero size, and comes back to view space.
				ptModel = m_Document.ClampPoint(ptModel, new SizeF(0,0));
				ptView = m_Document.m_Mapper.Model2View(ptModel);
			}
			m_Location.View = ptView;
			// m_DirtyRect still covers the old shape at this point, so the previous area is
			// repainted.
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);

			// update node and m_fAngle
			PointF pt = m_Document.m_Manager.m_DiagramPanel.m_MouseProcessor.m_HitInfo.m_ptMouse;
			if(!m_bXMoveable)
				pt.X = m_Location.View.X;
			if(!m_bYMoveable)
				pt.Y = m_Location.View.Y;
			NNode node = (NNode)m_Document.m_ZOrder.GetFirstFromPoint(pt, VisualObjectMask.Node, false);
			// Over no node the connector detaches. Over a node that is not connectable,
			// AttachToNode returns false and the connector keeps its current node.
			if(node == null)
				DetachFromNode();
			else
				AttachToNode(node);
			
			OnAfterFieldChange(FieldCategoryMask.LocSize);
			m_Document.m_History.InternalSuspend = false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsXMoveable()
		{
			return(m_bXMoveable);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool IsYMoveable()
		{
			return(m_bYMoveable);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual PointF GetPoint()
		{
			return(m_Location.View);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void OnCascadeUpdate(NCascadeUpdateInfo updateInfo)
		{
			// While cascade updates are suspended, this connector neither reacts nor passes the
			// update on.
			if(m_bSuspendCascadeUpdate)
				return;
				
			// handle link notification
			if(updateInfo.m_LastObject is NLink)
			{
				// Only an update that came from a link moves and reshapes the connector. Both the
				// old and the new dirty rectangles are invalidated, around the recomputation.
				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
				UpdateLocation();
				UpdateAngle();
				RegeneratePaths();
				m_bDirty = true;
				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			}
			
			// base impl
			CascadeUpdate(updateInfo);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CascadeUpdate(NCascadeUpdateInfo updateInfo)
		{
			if(m_bSuspendCascadeUpdate)
				return;
			
			// store the last traversed object
			updateInfo.StoreLastObject();
			
			// notify the link (but only if its not the caller link)
			if(m_LinkId != Guid.Empty)
			{
				// The link is skipped when it is the caller, which stops a link and its connector
				// from updating each other without end.
				NLink link = m_Document.GetLinkFromID(m_LinkId);
				if(link != updateInfo.m_StoredLastObject)
				{
					updateInfo.m_LastObject = this;
					link.OnCascadeUpdate(updateInfo);
				}
			}
			
			// update the tracker
			if(GetTracker() != null)
				GetTracker().UpdateFromTarget();

			// restore the last traversed object
			updateInfo.RestoreLastObject();
		}

		// end cascade update overwrites
		
		[
			Category("Appearance"),
			Description("The style of the connector"),
			DefaultValue(ConnectorStyle.Circle),
		]
		public ConnectorStyle Style 
		{
			get {return(m_Style);}
			set
			{
				// The style is recorded under LocSize because it changes the shape and therefore
				// the bounds.
				m_HistoryStub.UpdateField(m_Style, value, "m_Style", FieldCategoryMask.LocSize);
			}
		}

		[
			Category("Appearance"),
			Description("Controls the connector filling"),
		]
		public NFillEffect FillEffect 
		{
			get{return(m_FillEffect);}
			set
			{
				// Object.Field.Field.Field = Value : is FORBIDDEN
				m_HistoryStub.UpdateFillEffect(m_FillEffect, value, "m_FillEffect");
			}
		}
		
		[
			Category("Appearance"),
			Description("Controls the connector border"),
		]
		public NLineProperties Border 
		{
			get{return(m_Border);}
			set
			{
				// Object.Field.Field.Field = Value : is FORBIDDEN
				m_HistoryStub.UpdateLineProps(m_Border, value, "m_Border");
			}
		}
		
		[
			Category("Location and Size"),
			Description("The location of the connector in model coordinates"),
			Browsable(false),
		]
		public PointF Location
		{
		  // An attached connector's location is set by its node, so assigning it throws; an
		  // unchanged value returns without a history entry.
		  get {return(m_Location.Model);}
		  set	
		  {
		  	if(m_Mode == ConnectorMode.Connected)
		  		throw(new Exception("Connector is attached to node. You are not allowed to modify the location"));
		  		
		  	// validate
		  	if(m_Location.Model.Equals(value))
				return;
	
			m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			
			// data argument
			NMVPoint loc = new NMVPoint(m_Document.m_Mapper, m_Document.m_MeasurementUnit);
			// A new NMVPoint is built from the document's mapper and unit to carry the model
			// value; the existing comment below says why it is passed as a separate object.
			loc.Model = value;

			// passing loc as an object is VERY important, as in doing that we do not
			// bind m_Location to m_Document.m_MeasurementUnit (we lose this feature since we instantiate
			// loc and then assign from it), otherwise pressing undo/redo many times
			// fires an exception shortly after bulk load (since mu is setted twice per object !!!)
			// NVisualObject.OnMeasuringUnitChanged()
			m_HistoryStub.UpdateField(m_Location, loc, "m_Location", FieldCategoryMask.LocSize);
			}
		}
		
		[
			Category("Location and Size"),
			Description("The bounds of the connector in model coordinates"),
			Browsable(false),
		]
		public override RectangleF Bounds
		{
			// Reports model bounds; RegeneratePaths sets only the view bounds.
			get{return(m_Bounds.Model);}
		}
		
		[
			Category("Location and Size"),
			Description("The size of the connector in model units."),
			DefaultValue(2.0f),
			Editor(typeof(NSizeEditor), typeof(UITypeEditor))
		]
		public SizeF Size
		{
		  // The same pattern as Location, but without the attached check, since size is not driven
		  // by the node.
		  get{return(m_Size.m_Model);}
		  set	
		  {
		  	// validate
		  	if(m_Size.m_Model == value)
		  		return;
		  		
		  	m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
		  	
			// data argument
			NMVSize size = new NMVSize(m_Document.m_Mapper, m_Document.m_MeasurementUnit);
			size.Model = value;

			// passing size as an object is VERY important, as in doing that we do not
			// bind m_Size to m_Document.m_MeasurementUnit (we lose this feature since we instantiate
			// size and then assign from it), otherwise pressing undo/redo many times
			// fires an exception shortly after bulk load (since mu is setted twice per object !!!)
			// NVisualObject.OnMeasuringUnitChanged()
			m_HistoryStub.UpdateField(m_Size, size, "m_Size", FieldCategoryMask.LocSize);
			}
		}
		
		[
			Category("Permissions"),
			Description("Specifies whether the user can move the connector horizontally"),
			DefaultValue(true),
		]
		public bool XMoveable
		{
		  get{return(m_bXMoveable);}
		  set	
		  {
			// Recorded under the Permissions category, not LocSize.
			m_HistoryStub.UpdateField(m_bXMoveable, value, "m_bXMoveable", FieldCategoryMask.Permissions);
		  }
		}
		
		[
			Category("Permissions"),
			Description("Specifies whether the user can move the connector vertically"),
			DefaultValue(true),
		]
		public bool YMoveable
		{
		  get{return(m_bYMoveable);}
		  set	
		  {
			m_HistoryStub.UpdateField(m_bYMoveable, value, "m_bYMoveable", FieldCategoryMask.Permissions);
		  }
		}
		
		[
			Category("Selection"),
			Description("Specifies whether the object is selected")
		]
		public override bool Selected 
		{
			// A connector that cannot be selected ignores the setter, and an unchanged value fires
			// no selection event and causes no repaint.
			get{return(m_bSelected);}
			set
			{
				// validate
				if(!m_bSelectable)
					return;
				if(m_bSelected == value)
					return;
					
			  	// change selection
				m_bSelected = value;
				
				// fire selection change event
				if(m_bSelected == true)
					m_Document.m_Selection.OnObjectSelected(this, null);
				else
					m_Document.m_Selection.OnObjectDeselected(this, null);
					
				// invalidate area
				m_Document.m_Manager.AccumulateInvalidRect(m_DirtyRect);
			}
		}
		
		// overwritten
		public override bool HitTest(PointF pt)
		{
			// Hit tests use view bounds, so an empty rectangle from ConnectorStyle.None is not hit
			// by a point.
			return(m_Bounds.View.Contains(pt));
		}

		// overwritten
		public override bool HitTest(RectangleF rect)
		{
			return(m_Bounds.View.IntersectsWith(rect));
		}

		// overwritten
		public override bool ShowEditor() 
		{
			// The modal form edits this connector. On OK, fields of the returned connector are
			// copied into this one; on Cancel nothing changes and false is returned.
			NObjectForm frm = new NObjectForm(true);
			frm.m_ObjectIn = this;
			frm.Text = "Connector Editor";
			if(frm.ShowDialog() == DialogResult.Cancel)
				return(false);

			NConnector connectorOut = (NConnector)frm.m_ObjectOut;
			NReflectorReplicator repl = new NReflectorReplicator();
			repl.CopyFields(connectorOut, this);
			
			// last thing, fire the after event
			OnAfterFieldChange(FieldCategoryMask.LocSize);

			// paint new image
			m_Document.m_Manager.SmartRefresh();

			return(true);
		}

		// overwritten
		public override void Delete() 
		{
			// Direct deletion always throws; NConnectorCollection.Remove detaches the connector
			// and deletes it under history.
			throw(new Exception("Connectors cannot be deleted directly"));
		}
		
		public NNode GetNode()
		{
			// An unattached connector has an empty node id, and GetNode then returns null without
			// a document lookup.
			if(m_NodeId == Guid.Empty)
				return(null);
			return(m_Document.GetNodeFromID(m_NodeId));
		}

		public NLink GetLink()
		{
			// The lookup is cached, but a null result is not, so it is tried again on each call;
			// OnStateChange and CreateNonSerializedObjects clear the cache.
			if(m_CashedLink == null)
				m_CashedLink = m_Document.GetLinkFromID(m_LinkId);
			return(m_CashedLink);
		}
		
		public bool AttachToNode(NNode node)
		{
		  	// A null node throws. A node that is not connectable, the node already attached, or a
		  	// veto from the before-attach event each return false and change nothing.
		  	if(node == null)
		  		throw new ArgumentException("Node cannot be null", "node");
		  		
			// validate state
			if(!node.m_bConnectable)
				return(false);
			if((m_Mode == ConnectorMode.Connected) && (m_NodeId == node.m_UID))
				return(false);

			if(!m_Document.FireBeforeAttachConnector(this, node))
				return(false);
				
		  	// An attachment to a different node detaches from the old one first, then sets mode
		  	// and id, then adds this id to the new node, all inside one history batch.
		  	m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sAttachConnector);
			
			// remove OSC if attached
			if(m_Mode == ConnectorMode.Connected)
				DetachFromNode();
			
			// update mode and node id
			m_Document.m_History.RecordFieldChange(this, "m_Mode");
			m_Document.m_History.RecordFieldChange(this, "m_NodeId");
			m_Mode = ConnectorMode.Connected;
			m_NodeId = node.m_UID;
			// GetNode reads the m_NodeId just set, so the connector is added to the node passed
			// in.
			this.GetNode().ConnectConnector(m_UID);
			
			// commit changes
			m_Document.m_History.EndBatch();

			// update from node
			StartCascadeUpdate();

			// release event
			m_Document.FireAfterAttachConnector(this, node);
			return(true);
		}
		
		public void DetachFromNode()
		{
			// A connector that is not attached returns at once; the before-detach event can veto,
			// and the after-detach event still receives the former node.
			if(m_Mode == ConnectorMode.Disconnected)
				return;
			
			NNode node = GetNode();
			
			if(!m_Document.FireBeforeDetachConnector(this, node))
				return;
					
		  	m_Document.m_History.StartSingleTargetBatch(this, NDocumentHistory.s_sDetachConnector);
			
			// remove OSC if attached
			node.DisconnectConnector(m_UID);

			// update mode and node id
			m_Document.m_History.RecordFieldChange(this, "m_Mode");
			m_Document.m_History.RecordFieldChange(this, "m_NodeId");
			m_Mode = ConnectorMode.Disconnected;
			m_NodeId = Guid.Empty;
			
			// commit changes
			m_Document.m_History.EndBatch();

			// release event
			m_Document.FireAfterDetachConnector(this, node);
		}
		
		[Browsable(false)]
		public bool IsAttached
		{
			// Connected mode and a non-empty m_NodeId always change together in AttachToNode and
			// DetachFromNode.
			get{return(m_Mode == ConnectorMode.Connected);}
		}
		
		// overwritten
		internal override void Paint(RenderPass pass, bool bSmartPaint)
		{
		  	// check visual attributes
		  	if(!(m_bVisible ))
				return;
			// A smart paint skips connectors that are not marked dirty.
			if(bSmartPaint && !m_bDirty)
				return;

		  	// m_ConnectorImpl is null after RegeneratePaths runs with ConnectorStyle.None, so
		  	// nothing is drawn.
		  	if(m_ConnectorImpl == null)
		  		return;
		  		
		  	ZenlaRenGraphicsDeviceGDI device = m_Document.m_Device;
		  	// The line points are read in pairs, each pair being one segment.
		  	PointF[] apts = m_ConnectorImpl.m_arrLinePoints;
		  	switch(pass)
		  	{
		  		// appearance
		  		case RenderPass.Appearance:
					ActivateInteractiveAppearance(m_FillEffect, m_Border);
					
					// path data
					if(m_ConnectorImpl.m_Path != null)
					{
						device.ShapeBase.m_Rect = m_Bounds.View;
						device.ShapeBase.RenderPathFilling(m_ConnectorImpl.m_Path, ShapeOrientation.DesignTime);
						device.PathLine.Render(m_ConnectorImpl.m_Path);
					}
					
					// line data
					if(apts != null)
					{
						// An odd last point is ignored: 5 points give nHalf 2 and the segments
						// (0,1) and (2,3).
						int nHalf = apts.GetLength(0)/2;
						for(int k=0, j=0; k<nHalf; k=k+1, j=j+2)
							device.Line.Render(apts[j], apts[j+1]);
					}
		  			break;

		  		// shadow
		  		case RenderPass.Shadow:
					// Shadows come from the owning link, which is cast to NLineLink; a shadow type
					// of None draws nothing here.
					NLineLink link = (NLineLink)this.GetLink();
					if(link.m_Shadow.Type == ShadowType.None)
						break;
						
					// path shadow
					if(m_ConnectorImpl.m_Path != null)
					{
						device.ActivateShadow(link.m_Shadow);
						device.ShapeBase.m_Rect = m_Bounds.View;
						device.ShapeBase.RenderPathShadow(m_ConnectorImpl.m_Path, ShapeOrientation.DesignTime, true);
					}
		  			
		  			// line shadows
					if(apts != null)
					{
						device.ActivateShadowPen(link.m_Shadow);
						int nHalf = apts.GetLength(0)/2;
						// Line shadows use the same border that hover or selection picks for
						// drawing.
						NLineProperties propertiesCurr = this.GetInteractiveLineProperties(); 
						for(int k=0, j=0; k<nHalf; k=k+1, j=j+2)
						{
							device.Line.v1 = apts[j];
							device.Line.v2 = apts[j+1];
							device.Line.RenderShadow(propertiesCurr);
						}
					}
		  			break;
		  	}
		}

		/// <summary>
		/// Hover takes priority over selection, and the change kind decides whether the fill, the
		/// border or both are swapped for the interactive ones. For example, selected with Border
		/// uses m_SelectedBorder and keeps fe.
		/// </summary>
		internal override void ActivateInteractiveAppearance(NFillEffect fe, NLineProperties lp)
		{
			NFillEffect feCurr = fe;
			NLineProperties lpCurr = lp;
			
			// get the active style
			if(m_bHover == true)
			{
				switch(m_InteractiveAppearance.m_HoverAppearanceChange)
				{
					case ObjectAppearanceChange.Appearance:
						feCurr = m_InteractiveAppearance.m_HoverFillEffect;
						lpCurr = m_InteractiveAppearance.m_HoverBorder;
						break;
					case ObjectAppearanceChange.Border:
						lpCurr = m_InteractiveAppearance.m_HoverBorder;
						break;
					case ObjectAppearanceChange.FillEffect:
						feCurr = m_InteractiveAppearance.m_HoverFillEffect;
						break;
				}
			}
			else if(m_bSelected == true)
			{
				switch(m_InteractiveAppearance.m_SelectedAppearanceChange)
				{
					case ObjectAppearanceChange.Appearance:
						feCurr = m_InteractiveAppearance.m_SelectedFillEffect;
						lpCurr = m_InteractiveAppearance.m_SelectedBorder;
						break;
					case ObjectAppearanceChange.Border:
						lpCurr = m_InteractiveAppearance.m_SelectedBorder;
						break;
					case ObjectAppearanceChange.FillEffect:
						feCurr = m_InteractiveAppearance.m_SelectedFillEffect;
						break;
				}
			}
		  	
		  	// activate the current style
			m_Document.m_Device.ActivateLineProperties(lpCurr, 0);
			// The fill is activated only when there is a path to fill; lines use the pen alone.
			if(m_ConnectorImpl.m_Path != null)
				m_Document.m_Device.ActivateFillEffect(feCurr);		
		}
		
		/// <summary>
		/// Uses the same hover-then-selection order as ActivateInteractiveAppearance, but only for
		/// the border, and falls back to m_Border.
		/// </summary>
		internal NLineProperties GetInteractiveLineProperties()
		{
			if(m_bHover == true)
			{
				ObjectAppearanceChange change = m_InteractiveAppearance.m_HoverAppearanceChange;
				if((change == ObjectAppearanceChange.Border) || (change == ObjectAppearanceChange.Appearance))
					return(m_InteractiveAppearance.m_HoverBorder);
			}
			else if(m_bSelected == true)
			{
				ObjectAppearanceChange change = m_InteractiveAppearance.m_SelectedAppearanceChange;
				if((change == ObjectAppearanceChange.Border) || (change == ObjectAppearanceChange.Appearance))
					return(m_InteractiveAppearance.m_SelectedBorder);
			}
			return(m_Border);
		}

		// overwritten
		internal override void RegeneratePaths()
		{		
			// With no style the shape is removed and the bounds are emptied, and m_DirtyRect is
			// left as it was.
			if(m_Style == ConnectorStyle.None)
			{
				m_ConnectorImpl = null;
				m_Bounds.View = new RectangleF(0, 0, 0, 0);
				return;
			}
		
			// removed previuos regions		
			m_ConnectorImpl = ZenlaRenGraphicsDeviceGDI.CreateConnectorImpl(m_Style);
			m_ConnectorImpl.m_fAngle = m_fAngle;
			m_ConnectorImpl.m_fWidth = m_Size.m_View.Width;
			m_ConnectorImpl.m_fHeight = m_Size.m_View.Height;
			m_ConnectorImpl.m_ptLocation = m_Location.View;
			m_ConnectorImpl.RecreatePath();
			m_Bounds.View = m_ConnectorImpl.GetBounds();

			// calc invalidation rect
			m_DirtyRect = m_Bounds.m_View.RectF;
			NLineLink link = (NLineLink)GetLink();
			if(link == null)
				return;
			if(link.m_Shadow.Type != ShadowType.None)
			{
				NShadow s = link.m_Shadow;
				RectangleF view = m_Bounds.m_View.RectF;
				m_DirtyRect = RectangleF.Union(m_DirtyRect, s.GetInvalidRect(view, m_Document.m_Device));
			}
		}

		// overwritten from nvisualobject
		internal override void OnTransformationChanged()
		{
			// NVisualObject impl
			base.OnTransformationChanged();

			// A new transformation changes only the view side, so view values are rebuilt from the
			// unchanged model.
			m_Location.UpdateViewFromModel();
			m_Size.UpdateViewFromModel();
		}			

		// overwritten from nvisualobject
		internal override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// NVisualObject impl
			base.OnMeasurementUnitChanged(conv);
			
			// update the model
			m_Size.OnMeasurementUnitChanged(conv);			
			// Size and location each convert for the new unit after the base has handled it.
			m_Location.OnMeasurementUnitChanged(conv);			
		}

		// overwritten from nvisualobject
		internal override void Translate(NMVTranslateInfo info)
		{		  
			base.Translate(info);
		
			// The location is always moved; the shape and the link connection point are moved only
			// when a style exists, because m_ConnectorImpl is null otherwise.
			m_Location.Translate(info);
			
			if(m_Style != ConnectorStyle.None)
			{
				// translate path
				m_ConnectorImpl.Transform(info.m_matrixView);
				
				// translate link connection
				m_ConnectorImpl.m_ptLinkConnection.X += info.m_dxView;
				// The connection point is shifted by the view offsets, not by the matrix used for
				// the path.
				m_ConnectorImpl.m_ptLinkConnection.Y += info.m_dyView;
				
				m_bDirty = true;
			}
		}
		
		// overwritten
		internal override void OnAfterEntityClone() 
		{
			// A clone must not share the original's node or link, so it starts detached with no
			// link.
			m_NodeId = Guid.Empty;
			m_Mode = ConnectorMode.Disconnected;
			m_LinkId = Guid.Empty;
		}
		
		internal void UpdateLocation()
		{
			// The node's boundary point toward the link's direction point becomes the location; an
			// unattached connector keeps its location.
			if(!IsAttached)
				return;
				
			// view
			NNode node = GetNode();
			m_Location.View = node.GetIntersectPoint(GetLinkDirectionPoint());
		}
		
		internal void UpdateAngle()
		{
			PointF ptCurrent = GetDirectionPoint();
			PointF ptDirection = GetLinkDirectionPoint();
			// Atan2 gives radians from the current point toward the link's point: from (0,0) to
			// (10,10) the angle is π/4, about 0.785.
			m_fAngle = (float)Math.Atan2(ptDirection.Y - ptCurrent.Y, ptDirection.X - ptCurrent.X);
		}
		
		// end of update members

		internal PointF GetLinkDirectionPoint()
		{
			// The link is looked up by id each time, not through the GetLink cache.
			return(m_Document.GetLinkFromID(m_LinkId).GetDirectionalPoint(m_UID));
		}
		
		internal PointF GetConnectorPoint()
		{
			// With no style the link meets the connector at its location; otherwise it meets the
			// shape's own connection point.
			if(m_Style == ConnectorStyle.None)
				return(m_Location.View);
			return(m_ConnectorImpl.m_ptLinkConnection);
		}
		
		internal PointF GetDirectionPoint()
		{
			// follow the attached object if possible
			if(IsAttached)
				return(this.GetNode().m_Bounds.m_View.GetCenterPoint());
			return(m_Location.View);
		}
		
		/// <summary>
		/// Rebuilt by RegeneratePaths and never serialized.
		/// </summary>
		[NonSerialized()] internal NConnectorBase m_ConnectorImpl;
		
		/// <summary>
		/// Holds the node from the first tracking cycle until OnEndTracking compares against it.
		/// </summary>
		[NonSerialized()] internal Guid m_LastNodeId;

		// data
		internal ConnectorStyle m_Style;
		/// <summary>
		/// Angle in radians, set by UpdateAngle and passed to the shape object.
		/// </summary>
		internal float m_fAngle;
		internal NMVSize m_Size;
		internal bool m_bXMoveable, m_bYMoveable;
		internal NFillEffect m_FillEffect;
		internal NLineProperties m_Border;

		/// <summary>
		/// The constructor groups these four as contextual; OnAfterEntityClone clears the node id,
		/// mode and link id.
		/// </summary>
		[NContextField()] internal NMVPoint m_Location;
		[NContextField()] internal Guid m_NodeId;
		[NContextField()] internal ConnectorMode m_Mode;
		[NContextField()] internal Guid m_LinkId;
		[NonSerialized()] private NLink m_CashedLink;
	}

	/// <summary>
	/// Property grid editor that opens the same modal form as ShowEditor; Cancel returns the
	/// original object, and OK returns the form's output object.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	class NConnectorEditor : UITypeEditor 
	{
		public NConnectorEditor() {}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
		{
			NObjectForm frm = new NObjectForm(true);
			frm.Text = "Connector Editor";
			frm.m_ObjectIn = inObj;
			if(frm.ShowDialog() == DialogResult.Cancel)
				return(inObj);
			return frm.m_ObjectOut;
		}
	}

	/// <summary>
	/// Collection of connectors
	/// </summary>
  	[Serializable]
	public class NConnectorCollection : NVisualObjectCollection
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NConnectorCollection() {}
		
		// Constructor
		internal NConnectorCollection(NTrackerCollection trackers) : base(trackers) {}

		// Add and Remove
		internal NConnector Add()
		{
			// StartAddObject and EndAddObject enclose the addition so it forms one history step.
			NConnector connector = new NConnector();
			StartAddObject(connector, NDocumentHistory.s_sAddConnector);
			EndAddObject(connector);		
			return(connector);
		}

		internal NConnector Add(ConnectorStyle style)
		{
			NConnector connector = new NConnector();
			StartAddObject(connector, NDocumentHistory.s_sAddConnector);
			// The style is set between the start and end of the add, after history has been opened
			// for the new connector.
			connector.Style = style;
			EndAddObject(connector);		
			return(connector);
		}

		internal NConnector AddFromTemplate(NConnector template, NMVTranslateInfo tinfo)
		{
			// clone
			NConnector connector = (NConnector)template.Clone();
			// The clone gets a new id, has its node, link and mode cleared and its non-serialized
			// members reset, and is moved by tinfo when given, all before it is added.
			connector.m_UID = Guid.NewGuid();
			connector.OnAfterEntityClone();
			connector.CreateNonSerializedObjects();
			
			// translate
			if(tinfo != null)
				connector.Translate(tinfo);

			StartAddObject(connector, NDocumentHistory.s_sAddConnector);
			EndAddObject(connector);
			return(connector);
		}

		internal bool Remove(NConnector con)
		{
			// A connector not in this collection returns false; otherwise its area is invalidated
			// and it is detached from its node within the delete bracket.
			if(!m_Collection.Contains(con))
				return(false);
			m_Document.m_Manager.AccumulateInvalidRect(con.m_Bounds.m_View);
			StartDeleteObject(con, NDocumentHistory.s_sRemoveConnector);
			con.DetachFromNode();
			EndDeleteObject(con);
			return(true);
		}

		// cast properties
		public NConnector this[int index]	
		{
			// The setter stores any value without the add or history steps used by Add.
			get{return (NConnector)m_Collection[index];}
			set{m_Collection[index] = value;}
		}
		
		public int IndexOf(NConnector connector)					
		{
			return(m_Collection.IndexOf(connector));
		}
	}
}
