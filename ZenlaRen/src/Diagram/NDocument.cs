using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Runtime.Serialization;

using ZenlaRen.Utility;
using ZenlaRen.Geometry;
using ZenlaRen.Diagram.Format;
using ZenlaRen.Graphics2D;
using ZenlaRen.History;
using ZenlaRen.Standard;
using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Rulers;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Diagram
{
	/// <summary>
	/// Summary description for NDocument.
	/// Each instance of this class defines an N-Diagram Document.
	/// </summary>
	[ Serializable()
	, Editor(typeof(NDocumentEditor), typeof(UITypeEditor))
	]
	public class NDocument : ICloneable, IDisposable, ISerializable, INRebindable, INRebindableParent, INHistoryGUIDPool, INHistoryTarget
	{
		#region Fields

		internal NNodeCollection m_arrNodes;
		internal NLinkCollection m_arrLinks;
		internal NConnectorCollection m_arrConnectors;
		internal bool m_bAllowOutsideNodes;
		internal bool m_bAllowOutsideLinks;
		internal MeasurementUnit m_MeasurementUnit;
		internal DocumentBoundsMode m_BoundsMode;
		internal RectangleF m_Bounds;
		internal SizeF m_MinSize;
		internal NPage m_Page;
		internal NView m_View;
		internal NGrid m_Grid;
		internal Guid m_UID;
		internal bool m_bPaintClippedDocBorder;
		internal NBackground m_Background;
		internal NSelection m_Selection;
		internal NInteractivity m_Interactivity;
		internal NDefaultTreeLayoutProperties m_DefaultTreeLayoutProperties;
		internal NDefaultForceDirectedLayoutProperties m_DefaultForceDirectedLayoutProperties;
		internal string m_sVersion;

		[NonSerialized]
		[NChildField]
		internal bool m_bCanPaint;

		[NonSerialized]
		[NChildField]
		internal NMVRectangle m_mvRect;

		[NonSerialized]
		[NChildField]
		internal ZenlaRenGraphicsDeviceGDI m_Device;

		[NonSerialized]
		[NChildField]
		internal Graphics m_MeasurementGraphics;

		[NonSerialized]
		[NChildField]
		internal Graphics m_TempGraphics;

		[NonSerialized]
		[NChildField]
		internal Bitmap m_MeasurementBitmap;

		[NonSerialized]
		[NChildField]
		internal NMVMapper m_Mapper;

		[NonSerialized]
		[NChildField]
		internal NZOrderController m_ZOrder;

		[NonSerialized]
		[NChildField]
		internal NDocumentHistory m_History;

		[NonSerialized]
		[NChildField]
		internal NDocumentState m_State;

		[NonSerialized]
		internal INRebindableParent m_Parent;

		[NonSerialized]
		internal NDocumentManager m_Manager;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool m_bCreateDemoLabel;

		[NonSerialized]
		internal NText m_DemoTextProps;

		[NonSerialized]
		internal string m_sDemoText;

		[NonSerialized]
		internal int m_nDemoPosition;

		#endregion


		#region Public interface

		/// <summary>
		/// Occurs when the zoom factor changes.
		/// </summary>
		public event EventHandler TransformationChanged;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler UpdateViewComponents; 

		/// <summary>
		/// Occurs before a request for bounds change is serviced.
		/// This event provides a change to cancel the operation.
		/// Other changes asociated with the bounds change can be effected within this event.
		/// </summary>
		public event BeforeBoundsChangeEventHandler BeforeBoundsChange;

		/// <summary>
		/// Occurs after the bounds change.
		/// In this event, effects on external view components and displays may be effected.
		/// </summary>
		public event AfterBoundsChangeEventHandler AfterBoundsChange;
        
		/// <summary>
		/// Occurs after an object has been added to the document
		/// </summary>
		public event VisualObjectEventHandler AfterAddObject;
 
		/// <summary>
		/// Occurs after an object has been deleted from the document
		/// </summary>
		public event VisualObjectEventHandler AfterDeleteObject;

		/// <summary>
		/// Occurs when a node is selected, a connector is being attached to it
		/// </summary>
		public event BeforeAttachConnectorEventHandler BeforeAttachConnector;
		/// <summary>
		/// Occurs when the mouse is released and the connector is attached to a node
		/// </summary>
		public event AfterAttachConnectorEventHandler AfterAttachConnector;
		/// <summary>
		/// Occurs when the translation of a node starts.
		/// </summary>
		public event NodeChangeEventHandler StartTranslateNode;
		/// <summary>
		/// Occurs after node translation has taken place
		/// </summary>
		public event NodeChangeEventHandler DragTranslateNode;
		/// <summary>
		/// Occurs when the translation of a node ends.
		/// </summary>
		public event NodeChangeEventHandler EndTranslateNode;
		/// <summary>
		/// Occurs when the resizing of a node starts.
		/// </summary>
		public event NodeChangeEventHandler StartResizeNode;
		/// <summary>
		/// Occurs while a node is being resized.
		/// </summary>
		public event NodeChangeEventHandler DragResizeNode;
		/// <summary>
		/// Occurs when the resizing of a node ends.
		/// </summary>
		public event NodeChangeEventHandler EndResizeNode;
		/// <summary>
		/// Occurs when a node is selected, a connector is being detached from it
		/// </summary>
		public event BeforeAttachConnectorEventHandler BeforeDetachConnector;
		/// <summary>
		/// Occurs after a connector has been detached from a node.
		/// </summary>
		public event AfterAttachConnectorEventHandler AfterDetachConnector;
		/// <summary>
		/// Occurs when the tracking of a connector starts.
		/// </summary>
		public event ConnectorChangeEventHandler StartTrackingConnector;
		/// <summary>
		/// Occurs while a connector is being tracked.
		/// </summary>
		public event ConnectorChangeEventHandler TrackingConnector;
		/// <summary>
		/// Occurs when the tracking of a connector ends.
		/// </summary>
		public event ConnectorChangeEventHandler EndTrackingConnector;
		/// <summary>
		/// Occurs after end tracking connector if the line link was actually updates
		/// </summary>
		public event LineLinkChangeEventHandler LineLinkUpdated;

		/// <summary>
		/// Contructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDocument()
		{
			// Each time a document is created it is given 
			// a new uniqueID with which we may identify it.
			m_UID = Guid.NewGuid();

			m_bPaintClippedDocBorder = true;

			// Start in millimeters.
			//
			m_MeasurementUnit = MeasurementUnit.Millimeter;

			// Create default properties objects.
			//
			m_DefaultTreeLayoutProperties = new NDefaultTreeLayoutProperties();
			m_DefaultForceDirectedLayoutProperties = new NDefaultForceDirectedLayoutProperties();

			// Start with a simple selection logic.
			//
			m_Selection = new NSelection();
			
			// Set document Page.
			//
			m_Page = new NPage();
			
			// Set document View.
			//
			m_View = new NView();

			// Create the document history module
			m_History = new NDocumentHistory();
			m_History.SetGUIDPool(this);

			// Create the document dimensions.
			//
			m_Grid = new NGrid();
			m_bAllowOutsideNodes = false;	
			m_bAllowOutsideLinks = true;
			m_BoundsMode = DocumentBoundsMode.Custom;
			m_Bounds = new RectangleF(0, 0, 210, 297);
			m_MinSize = new SizeF(10, 10);
			
			// The document framing and background.
			//
			m_Background = new NBackground();
			m_Background.ImageFrame.BackgroundColor = Color.White;
			
			// Create implementing device
			//
			m_Device = new ZenlaRenGraphicsDeviceGDI();
			m_Device.InitPrimitives();

			m_MeasurementBitmap = new Bitmap(1,1);
			m_MeasurementGraphics = Graphics.FromImage(m_MeasurementBitmap);

			// Create the mapping utility
			//
			m_Mapper = new NMVMapper();

			// Rectangle for keeping track of document so that only minimal invalidation is done at anytime.
			//
			m_mvRect = new NMVRectangle();

			// Create the device for z-order priority.
			//
			m_ZOrder = new NZOrderController();
			
			// If the demo text label is to be created then
			// generate one.
			if( m_bCreateDemoLabel )
			{
				CreateDemoLabel();
			}
			
			m_sVersion = String.Empty;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public object Clone()
		{
			NDocument doc = (NDocument)new NReflectorReplicator().Replicate(this);
			doc.UpdateBackpointers(m_Parent);

			return doc;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public NDocument(SerializationInfo info, StreamingContext context)
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			m_State.SaveToStream(ms);
			info.AddValue("size", ms.Length);

			// Store the byte array output
			info.AddValue("stream", ms);
		}


		/// <summary>
		/// Release Graphics and bitmap resources.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void Dispose()
		{
			// Release Graphics and bitmap resources.
			m_MeasurementBitmap.Dispose();
			m_MeasurementGraphics.Dispose();
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			if( parentType.IsInstanceOfType(this) )
			{
				return  true;
			}

			if( GetParent().CanConvertTo(parentType) )
			{
				return  true;
			}

			if( parentType == typeof(NHistory) )
			{
				return  true;
			}

			return  false;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			if( parentType.IsInstanceOfType(this)) 
			{
				return  this;
			}

			if( GetParent().CanConvertTo(parentType) )
			{
				return  GetParent().ConvertTo(parentType);
			}

			if( parentType == typeof(NHistory) )
			{
				return  m_History;
			}

			// Cannot convert.
			return  null;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			// Set the parent.
			m_Parent = parent;
			m_Manager = (NDocumentManager)m_Parent.ConvertTo(typeof(NDocumentManager));
        		
			// Replicated fields and children.
			new NReflectorReplicator().UpdateBackpointers(this, this);
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			// Unset the parent.
			m_Parent = null;
			m_Manager = null;

			// Replicate fields and children.
			new NReflectorReplicator().ClearBackpointers(this);
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			// Recreate all non-serialized members.
			// We should reconstruct our non-serialized fields first.
			// Other replicated objects may need it!
			//

			// Create the device for drawing minimal paint
			//
			m_Device = new ZenlaRenGraphicsDeviceGDI();
			m_Device.InitPrimitives();
			
			// Create the mapping utility
			m_Mapper = new NMVMapper();
			
			// Create the device for z-order priority.
			m_ZOrder = new NZOrderController();

			// Rectangle for keeping track of document so that only minimal invalidation is done at anytime.
			m_mvRect = new NMVRectangle();
			
			// Create the device for undo/redo functionality
			m_History = new NDocumentHistory();
			m_History.SetGUIDPool(this);


			new NReflectorReplicator().CreateNonSerializedObjects(this);
		}

		#region INRebindableParent Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{
			return m_Parent;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			// Set the manager.
			m_Parent = parent;
		}

		#endregion


		#region INHistoryGUIDPool members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public INHistoryTarget ResolveTarget(Type type, Guid id)
		{
			if( type == typeof(NShapeNode) )
			{
				return GetNodeFromID(id);
			}
			else if( type == typeof(NLineLink) )
			{
				return GetLinkFromID(id);
			}
			else if( type == typeof(NConnector) )
			{
				return GetConnectorFromID(id);
			}
			else if( type == typeof(NZOrderController) )
			{
				return m_ZOrder;
			}
			else if( type.IsInstanceOfType(this) )
			{
				return this;
			}

			// The objects does not correspond to type.
			return null;
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public INHistoryTargetCollection ResolveCollection(Type type, Guid id)
		{
			if( id == m_arrNodes.m_UID )
			{
				return m_arrNodes;
			}
			else if( id == m_arrLinks.m_UID )
			{
				return m_arrLinks;
			}
			else if( id == m_arrConnectors.m_UID )
			{
				return m_arrConnectors;
			}
				
			// The objects does not correspond to type.
			return null;
		}

		#endregion


		#region INHistoryTarget members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnFieldChange(string fieldName, FieldCategoryMask change)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnNestedFieldChange(string fieldName, string[] nestedObjectPath)
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnStateChange()
		{
			m_ZOrder.RebuildZOrder();
                    
			// We need a way to propogate all visual objects!
			ArrayList all = GetObjects(VisualObjectMask.All);
			System.Collections.IEnumerator enumerator = all.GetEnumerator();
			while( enumerator.MoveNext() )
			{
			    	NVisualObject obj = (NVisualObject)enumerator.Current;
				obj.CreateNonSerializedObjects();
			}
			


			// Must call regenerate paths. this is
			// not guranteed to happen during a translation (dragging!)
			//
			foreach( NNode node in m_arrNodes )
			{
			        node.RegeneratePaths();
			}

			// need to update links if at all!
			foreach( NLink link in m_arrLinks )
			{
				link.StartCascadeUpdate();
			}
			
			// Update all bridges
			m_arrLinks.m_BridgeController.UpdateTotal(); 
		}

			
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnNestedStateChange(string[] nestedObjectPath)
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Guid GetGUID()
		{
			return m_UID;
		}

        
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnAfterAdd()
		{
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OnBeforeDelete()
		{
		}

		#endregion

	
		#region Public properties

		/// <summary>
		/// Gives you access to the document background.
		/// </summary>
		[Category("Appearance")]
		[Description("Controls the frame of the document background")]
		public NBackground Background
		{
			get
			{
				return  m_Background;
			}
			set
			{
				m_Background = value;
			}
		}


		/// <summary>
		/// Controls the mode in which document bounds are determined: custom, inflate or exact.
		///  </summary>
		[Category("Model Space")]
		[Description("Controls the mode in which document bounds are determined")]
		[DefaultValue(DocumentBoundsMode.Custom)]
		public DocumentBoundsMode BoundsMode
		{
			get
			{
				return  m_BoundsMode;
			}
			set
			{
				if( value == m_BoundsMode )
				{
					return;
				}

				m_BoundsMode = value;
				EnforceBoundsMode();
			}
		}


		/// <summary>
		/// Gives you access to the document bounds.
		/// The bounds represent the document in model space coordinates of the drawn visual objects.
		/// </summary>
		[Category("Model Space")]
		[Description("Gives you access to the document bounds")]
		[Editor(typeof(NRectangleEditor), typeof(UITypeEditor))]
		public RectangleF Bounds
		{
			get
			{
				return  m_Bounds;
			}
			set
			{
				if( m_Bounds.Equals(value) )
				{
					return;
				}

				// enforce minimal size
				//
				if( value.Width < m_MinSize.Width )
				{
					value.Width = m_MinSize.Width;
				}
				if( value.Height < m_MinSize.Height )
				{
					value.Height = m_MinSize.Height;
				}
					
				// Notify for bounds change
				// to respect exiting user's handlers
				// 
				if( !FireBeforeBoundsChange(value) )
				{
					return;
				}
				
				// Actually set bounds
				m_Bounds = value;
				m_View.UpdateTransformations();
				
				// Notify user via event.
				FireAfterBoundsChange(value);
			}
		}


		/// <summary>
		/// Defines the minimal document bounds size.
		/// </summary>
		[Category("Model Space")]
		[Description("Defines the minimal document bounds size")]
		[Editor(typeof(NSizeEditor), typeof(UITypeEditor))]
		public SizeF MinSize
		{
			get
			{
				return  m_MinSize;
			}
			set
			{
				if( m_MinSize.Equals(value) )
				{
					return;
				}

				RectangleF newBounds = new RectangleF(m_Bounds.Location, m_Bounds.Size);
				bool bChanged = false;

				if( value.Width > m_Bounds.Width )
				{
					newBounds.X = m_Bounds.X - (value.Width - m_Bounds.Width)/2;
					newBounds.Width = value.Width;

					bChanged = true;
				}

				if( value.Height > m_Bounds.Height )
				{
					newBounds.Y = m_Bounds.Y - (value.Height - m_Bounds.Height)/2;
					newBounds.Height = value.Height;

					bChanged = true;
				}

				if( bChanged )
				{
					Bounds = newBounds;
				}

				m_MinSize = value;
			}
		}


		private bool ShouldSerializeMinSize()
		{
			return m_MinSize.Width != 10 || m_MinSize.Height != 10;
		}

		/// <summary>
		/// Gives you access to the measurement unit associated with document.
		/// This unit has an effect on serialization and is generaly set once in the application.
		/// It is therefore necessary to save and load documents from the same app.
		/// </summary>
		[Category("Model Space")]
		[Description("Specifies the measurement unit associated with the document")]
		public MeasurementUnit MeasurementUnit
		{
			get
			{
				return  m_MeasurementUnit;
			}
		}


		/// <summary>
		/// Gives you access to the allow outside document nodes.
		/// </summary>
		[Category("Permissions")]
		[Description("Specifies whether the user can place nodes outside the document bounds")]
		[DefaultValue(false)]
		public bool AllowOutsideNodes
		{
			get
			{
				return  m_bAllowOutsideNodes;
			}
			set
			{
				m_bAllowOutsideNodes = value;
			}
		}


		/// <summary>
		/// Gives you access to the allow outside document links.
		/// </summary>
		[Category("Permissions")]
		[Description("Specifies whether the user can place link points outside the document bounds")]
		[DefaultValue(true)]
		public bool AllowOutsideLinks
		{
			get
			{
				return  m_bAllowOutsideLinks;
			}
			set
			{
				m_bAllowOutsideLinks = value;
			}
		}


		/// <summary>
		/// Gives you access to the default properties of the document tree layout.
		/// </summary>
		[Category("Layout")]
		[Description("Gives you access to the default settings of the predefined tree layout")]
		public NDefaultTreeLayoutProperties DefaultTreeLayoutProperties
		{
			get
			{
				return  m_DefaultTreeLayoutProperties;
			}
			set
			{
				m_DefaultTreeLayoutProperties = value;
				m_DefaultTreeLayoutProperties.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the default settings of the predefined force-directed layout.
		/// </summary>
		[Category("Layout")]
		[Description("Gives you access to the default settings of the force-directed layout")]
		public NDefaultForceDirectedLayoutProperties DefaultForceDirectedLayoutProperties
		{
			get
			{
				return  m_DefaultForceDirectedLayoutProperties;
			}
			set
			{
				m_DefaultForceDirectedLayoutProperties = value;
				m_DefaultForceDirectedLayoutProperties.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the collection of nodes.
		/// </summary>
		[Category("Entity Objects")]
		[Description("Gives you access to the collection of nodes")]
		public NNodeCollection Nodes
		{
			get
			{
				return  m_arrNodes;
			}
			set
			{
				m_arrNodes = value;
				m_arrNodes.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the collection of links.
		/// </summary>
		[Category("Entity Objects")]
		[Description("Gives you access to the collection of links")]
		public NLinkCollection Links
		{
			get
			{
				return  m_arrLinks;
			}
			set
			{
				m_arrLinks = value;
				m_arrLinks.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the collection of connectors.
		/// </summary>
		[Browsable(false)]
		[Category("Entity Objects")]
		[Description("Gives you access to the collection of connectors")]
		public NConnectorCollection Connectors
		{
			get
			{
				return  m_arrConnectors;
			}
			set
			{
				m_arrConnectors = value;
				m_arrConnectors.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the document history.
		/// The history keeps track of changes made to the document state.
		/// </summary>
		[Browsable(false)]
		[Category("Attribuites")]
		[Description("Gives you access to the document history")]
		public NDocumentHistory History
		{
			get
			{
				return  m_History;
			}
		}


		/// <summary>
		/// Gives you access to the document view.
		/// The document view controls how the document is rendered and manipulated.
		/// </summary>
		[Category("Attribuites")]
		[Description("Gives you access to the document view")]
		public NView View
		{
			get
			{
				return  m_View;
			}
			set
			{
				m_View = value;
				m_View.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the document page where the document is supposed
		/// to be printed.
		/// </summary>
		[Category("Attribuites")]
		[Description("Controls the page on which the document is printed")]
		public NPage Page
		{
			get
			{
				return  m_Page;
			}
			set
			{
				m_Page = value;
				m_Page.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the document grid.
		/// The grid controls various features users have in the document.
		/// </summary>
		[Category("Attribuites")]
		[Description("Gives you access to the document grid")]
		public NGrid Grid
		{
			get
			{
				return  m_Grid;
			}
			set
			{
				m_Grid = value;
				m_Grid.UpdateBackpointers(this);
			}
		}


		/// <summary>
		/// Gives you access to the basic selection features available in all document types.
		/// </summary>
		[Category("Attribuites")]
		[Description("Gives you access to the basic selection features available in all document types")]
		public NSelection Selection
		{
			get
			{
				return  m_Selection;
			}
			set
			{
				m_Selection = value;
				m_Selection.UpdateBackpointers(this);
			}
		}


		[Browsable(false)]
		public NDocumentState State
		{
			get
			{
				return  m_State;
			}
		}


		[Browsable(false)]
		public NMVMapper Mapper
		{
			get
			{
				return  m_Mapper;
			}
		}


		[Browsable(false)]
		public int ZOrderDepth
		{
			get
			{
				return  m_ZOrder.Count;
			}
		}


		[Browsable(false)]
		public string Version
		{
			get
			{
				return  m_sVersion;
			}
			set
			{
				m_sVersion = value;
			}
		}
		#endregion


		#region Public API
	
		/// <summary>
		/// Clamps the give point to the document rectange if it is contained outside the document.
		/// </summary>
		/// <param name="pt">Point to be clamped to the document.</param>
		/// <param name="offset">Optional offset from the document</param>
		public PointF ClampPoint(PointF pt, SizeF offset)
		{
				//
				// Verify the offset is within appropriate limits
				//
				if( offset.Width > m_Bounds.Width/2 )
				{
					throw new ArgumentException("Offset width larger than semi document width", "offset");
				}

				if( offset.Height > m_Bounds.Height/2 )
				{
					throw new ArgumentException("Offset height larger than semi document height", "offset");
				}

				RectangleF rcDoc = m_Bounds; 
				rcDoc.Inflate(-offset.Width, -offset.Height);

				if( rcDoc.Contains(pt) )
				{
					return pt;
				}
				else
				{
					// Adjust to contain the point
					//
					if( pt.X < rcDoc.Left )
					{
						pt.X =  rcDoc.Left;
					}
					else if( pt.X > rcDoc.Right )
					{
						pt.X =  rcDoc.Right;
					}

					if( pt.Y < rcDoc.Top )
					{
						pt.Y =  rcDoc.Top;
					}
					else if( pt.Y > rcDoc.Bottom )
					{
						pt.Y =  rcDoc.Bottom;
					}

					return pt;
				}
		}		

		/// <summary>
		/// Clamps the give rect to the document rectange if it is contained outside the document.
		/// </summary>
		/// <param name="rect">Rect to be clamped to the document.</param>
		/// <param name="offset">Optional offset from the document</param>
		public RectangleF ClampRect(RectangleF rect, SizeF offset)
		{					
			//
			// Verify the offset is within appropriate limits
			//
			if( offset.Width > m_Bounds.Width/2 )
			{
				throw new ArgumentException("Offset width larger than semi document width", "offset");
			}
			if( offset.Height > m_Bounds.Height/2 )
			{
				throw new ArgumentException("Offset height larger than semi document height", "offset");
			}
					
					
			RectangleF rcClamp = new RectangleF(rect.Location, rect.Size);
			RectangleF rcDoc = new RectangleF(m_Bounds.Location, m_Bounds.Size);
			rcDoc.Inflate(-offset.Width, -offset.Height);
					
			if( rcClamp.Left < rcDoc.Left )
			{
				rcClamp.Width = rect.Right - rcDoc.Left;
				rcClamp.Location = new PointF(rcDoc.Left, rect.Top);
			}
				
			if( rcClamp.Top < rcDoc.Top )
			{
				rcClamp.Height = rect.Bottom - rcDoc.Top;
				rcClamp.Location = new PointF(rcClamp.Left, rcDoc.Top);
			}
				
			if( rcClamp.Right > rcDoc.Right )
			{
				rcClamp.Width = rcDoc.Right - rcClamp.Left;
			}
				
			if( rcClamp.Bottom > rcDoc.Bottom )
			{
				rcClamp.Height = rcDoc.Bottom - rcClamp.Top;
			}
					
			return  rcClamp;
		}

		/// <summary>
		/// Acquires the client rectangle of the document.
		/// </summary>
		public RectangleF GetClientRect()
		{
			return m_mvRect.m_View.RectF;
		}


		/// <summary>
		/// Inflates the document bounds to fit all objects including the
		/// grid origin.
		/// This call as well as the Fit Objects offers you the same behavior
		/// as adjusting by using the BoundsMode.
		/// </summary>
		/// <param name="mask">The VisualObjectMask to apply in the call</param>
		/// <param name="includeGridOrigin">Whether to include or exlude the grid origin in consideration.</param>
		/// <returns>
		///  	True if the effect is applied.
		///  	False for any other reason.
		/// </returns>
		public bool InflateFitObjects(VisualObjectMask mask, bool includeGridOrigin)
		{
			// Acquire rectangle
			RectangleF rcBounds = GetObjectsBounds(mask);
			if( rcBounds.IsEmpty )
			{
				return false;
			}
			
			// Unite and set
			RectangleF r = RectangleF.Union(m_Bounds, rcBounds);
			if( includeGridOrigin )
			{
				r = RectangleF.Union(r, new RectangleF(m_Grid.m_Origin.m_Model, new SizeF(0, 0)) );
			}
			Bounds = r;

			return true;
		}	


		/// <summary>
		/// Adjust the document bounds to the exact bounds of the objects.
		/// This call as well as the Fit Objects offers you the same behavior
		/// as adjusting by using the BoundsMode.
		/// </summary>
		/// <param name="mask">The VisualObjectMask to apply in the call</param>
		/// <param name="includeGridOrigin">Whether to include or exlude the grid origin in consideration.</param>
		/// <returns>
		///  	True if the effect is applied.
		///  	False for any other reason.
		/// </returns>
		public bool ExactFitObjects(VisualObjectMask mask, bool includeGridOrigin)
		{
			// Acquire rectangle
			RectangleF rcBounds = GetObjectsBounds(mask);
			if( rcBounds.IsEmpty )
			{
				return false;
			}
			
			// Set everything
			if( rcBounds.Width < m_MinSize.Width )
			{
				rcBounds.Width = m_MinSize.Width;
			}
			if( rcBounds.Height < m_MinSize.Height )
			{
				rcBounds.Height = m_MinSize.Height;
			}
			if( includeGridOrigin )
			{
				rcBounds = RectangleF.Union(rcBounds, new RectangleF(m_Grid.m_Origin.m_Model, new SizeF(0, 0)) );
			}
			Bounds = rcBounds;

			return true;
		}	


		/// <summary>
		/// Defines the behavior required by the bounds
		/// mode property.
		/// </summary>
		public virtual void EnforceBoundsMode()
		{
			// No enforcement in the case of custom mode!
			//
			if( m_BoundsMode == DocumentBoundsMode.Custom )
			{
				return;
			}

			// Save old bounds
			RectangleF oldBounds = m_Bounds;

			switch( m_BoundsMode )
			{
				case DocumentBoundsMode.Inflate:
					InflateFitObjects(VisualObjectMask.All, true);
					break;

				case DocumentBoundsMode.Exact:
					ExactFitObjects(VisualObjectMask.All, true);
					break;
			}

			// Adjust the bounds
			if( oldBounds.Equals(m_Bounds) )
			{
				return;
			}

			// Adjust the bounds for the view by applying bounds
			// mode defines by the document view.
			m_Manager.Refresh();
		}
			

		/// <summary>
		/// Clears the document and restores the document properties to defaults
		/// </summary>
		public virtual void Reset()
		{
			// Clean
			Clear();

			// Restore basic
			m_bPaintClippedDocBorder = true;
			m_MeasurementUnit = m_Manager.m_Settings.m_MeasurementUnit;

			// Restore peripheral components
			m_Grid.Reset();
			m_View.Reset();
			m_Page.Reset();
			m_History.Reset();
			m_Selection.Reset();
			m_Interactivity.Reset();
			
			// Restore entities
			m_arrNodes.Reset();
			m_arrLinks.Reset();
			m_arrConnectors.Reset();
				
			// Restore default properties
			m_DefaultForceDirectedLayoutProperties.Reset();
			m_DefaultTreeLayoutProperties.Reset();

			// Restore extents
			NMeasureUnitConverter conv = m_Manager.m_UnitConverter;
			m_MinSize = new SizeF(conv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 0.5f), conv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 0.5f) );
			m_Bounds = new RectangleF(0, 0, conv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 7), conv.ConvertX(MeasurementUnit.Inch, m_MeasurementUnit, 9));

			// Others
			m_bAllowOutsideNodes = false;	
			m_bAllowOutsideLinks = true;
			m_BoundsMode = DocumentBoundsMode.Custom;
			m_Background = new NBackground();
			
			m_View.UpdateTransformations();
		}


		/// <summary>
		/// Clears the document of all objects
		/// </summary>
		public virtual void Clear()
		{
			m_Selection.DeselectAll(VisualObjectMask.All);
			
			m_arrLinks.Clear();
			m_arrNodes.Clear();
			m_arrConnectors.Clear();
			
			m_ZOrder.Clear();
			
			m_History.Clear();
		}


		/// <summary>
		/// Returns the ArrayList of entities satisfying the provided visual object mask.
		/// </summary>
		public ArrayList GetObjects(VisualObjectMask mask)
		{
			if( mask == VisualObjectMask.None )
			{
				return  null;
			}

			if( mask == VisualObjectMask.Node )
			{
				return  m_arrNodes.m_Collection;
			}

			if( mask == VisualObjectMask.Link )
			{
				return  m_arrLinks.m_Collection;
			}

			if( mask == VisualObjectMask.Connector )
			{
				return  m_arrConnectors.m_Collection;
			}

			ArrayList arrResult = new ArrayList();

			if( NVisualObject.MaskIncludesConnectors(mask) )
			{
				arrResult.AddRange( m_arrConnectors.m_Collection );
			}
					
			if( NVisualObject.MaskIncludesLinks(mask) )
			{
				arrResult.AddRange( m_arrLinks.m_Collection );
			}

			if( NVisualObject.MaskIncludesNodes(mask) )
			{
				arrResult.AddRange( m_arrNodes.m_Collection );
			}


			return  arrResult;
		}


		/// <summary>
		/// Gets the bounds of all entities that fit within the provided
		/// mask.
		/// </summary>
		/// <param name="mask">Identifies the entities subject to retrieval</param>
		/// <returns>The rect that contains all objects</returns>
		public RectangleF GetObjectsBounds(VisualObjectMask mask)
		{
			if( mask == VisualObjectMask.None )
			{
				return  RectangleF.Empty;
			}
			ArrayList arrObjects = GetObjects(mask);
			if( arrObjects == null )
			{
				return  RectangleF.Empty;
			}

			RectangleF rcBound;
			RectangleF rcResult = RectangleF.Empty;
			foreach( object obj in arrObjects )
			{
				NVisualObject visObject = (NVisualObject)obj;
				rcBound = visObject.Bounds;
				if( !rcBound.IsEmpty )
				{
					if( rcResult.IsEmpty )
					{
						rcResult = rcBound;
					}
					else
					{
						rcResult = RectangleF.Union(rcResult, rcBound);
					}
				}
			}
			
			return  rcResult;
		}


		public ArrayList GetFromRect(RectangleF rect, VisualObjectMask mask)
		{ 
			return m_ZOrder.GetFromRect(rect, mask);
		}


		public NVisualObject GetFirstFromPoint(PointF pt, VisualObjectMask mask, bool skipNonSelectable)
		{ 
			return m_ZOrder.GetFirstFromPoint(pt, mask, skipNonSelectable);
		}


		public NLink GetLinkFromID(Guid id)
		{ 
			NVisualObject visObj = m_arrLinks.GetFromID(id);				
			if( visObj == null )
			{
				return  null;
			}
			return (NLink)visObj;
		}


		public NNode GetNodeFromID(Guid id)
		{ 
			NVisualObject visObj = m_arrNodes.GetFromID(id);				
			if( visObj == null )
			{
				return  null;
			}
			return (NNode)visObj;
		}


		public NConnector GetConnectorFromID(Guid id)
		{ 
			NVisualObject visObj = m_arrConnectors.GetFromID(id);

			if( visObj == null )
			{
				return  null;
			}
			return (NConnector)visObj;
		}


		/// <summary>
		/// returns all the links conencting these two nodes!
		/// </summary>
		public ArrayList GetLinksBetweenNodes(NNode node1, NNode node2)
		{
			bool bIsSameNode = (node1==node2); // Used for selfloops
			ArrayList arrLinks = new ArrayList();
		
			ArrayList alConn1 = node1.GetConnectors();
			ArrayList alConn2;
			if (bIsSameNode)
			{
				for(int i=0; i < alConn1.Count; i++)
				{
					NConnector c1 = (NConnector)alConn1[i];
					for(int j=i+1; j < alConn1.Count; j++)
					{
						NConnector c2 = (NConnector)alConn1[j];
						if (c1.m_LinkId == c2.m_LinkId)
						{
							NLink link = GetLinkFromID(c2.m_LinkId);
							arrLinks.Add( link );
						} 
					}
				}
				return arrLinks; // No need to execute any of the following code
			}
			alConn2 = node2.GetConnectors();

			foreach(NConnector c1 in alConn1)
			{
				foreach(NConnector c2 in alConn2)
				{
					if( c1.m_LinkId == c2.m_LinkId)
					{
						NLink link = GetLinkFromID(c2.m_LinkId);
						arrLinks.Add( link );
					}
				}
			}
            return arrLinks;
		}


		/// <summary>
		/// Applies one of the predefined tree layout types on the selected objects or the entire
		/// document objects.
		/// </summary>
		/// <param name="treeType">A predefined tree type to apply.</param>
		public void ApplyTreeLayout(PredefinedTreeLayoutType treeType)
		{
			// Create tree layout object
			NTreeLayout tl = new NTreeLayout();
			// Fill initial properties
			tl.m_InitialPosition = m_DefaultTreeLayoutProperties.m_InitialPosition;
			tl.m_Spacing = m_DefaultTreeLayoutProperties.m_Spacing;
			tl.m_LinkModifyMode = m_DefaultTreeLayoutProperties.m_LinkModifyMode;
			tl.m_CustomLineStyle = m_DefaultTreeLayoutProperties.m_CustomLineStyle;
			
			switch( treeType )
			{
				case PredefinedTreeLayoutType.TBMinCoverage:
					tl.TreeType = TreeLayoutType.MinCoverage;
					tl.Orientation = LayoutOrientation.TopToBottom;
					break;

				case PredefinedTreeLayoutType.BTMinCoverage:
					tl.TreeType = TreeLayoutType.MinCoverage;
					tl.Orientation = LayoutOrientation.BottomToTop;
					break;

				case PredefinedTreeLayoutType.LRMinCoverage:
					tl.TreeType = TreeLayoutType.MinCoverage;
					tl.Orientation = LayoutOrientation.LeftToRight;
					break;

				case PredefinedTreeLayoutType.RLMinCoverage:
					tl.TreeType = TreeLayoutType.MinCoverage;
					tl.Orientation = LayoutOrientation.RightToLeft;
					break;

				case PredefinedTreeLayoutType.TBContainment:
					tl.TreeType = TreeLayoutType.Containment;
					tl.Orientation = LayoutOrientation.TopToBottom;
					break;

				case PredefinedTreeLayoutType.LRExplorer:
					tl.TreeType = TreeLayoutType.Explorer;
					tl.Orientation = LayoutOrientation.LeftToRight;
					break;

				default:
					throw new Exception("New predefined tree type.");
			}

			// Determine target
			//
			LayoutTarget layoutTarget;
			if( m_Selection.GetLastSelected(VisualObjectMask.Node) == null )
			{
				layoutTarget = LayoutTarget.Document;
			}
			else
			{
				layoutTarget = LayoutTarget.Selection;
			}

			// Apply layout
			tl.Apply(this, layoutTarget);
		}
		

		public void ApplyForceDirectedLayout(ForceDirectedLayoutRealization realization)
		{
			//
			// Create layout object according to the user's required realization.
			//
			NForceDirectedBase fdl = null;
			switch( realization )
			{
				case ForceDirectedLayoutRealization.Logarithmic:
					fdl = new NLogarithmicForceDirectedLayout();
					break;
												
				case ForceDirectedLayoutRealization.FR:
					fdl = new NFRForceDirectedLayout();
					break;
												
				case ForceDirectedLayoutRealization.GEM:
					fdl = new NGEMForceDirectedLayout();
					break;
												
				case ForceDirectedLayoutRealization.KamadaKawai:
					fdl = new NKamadaKawaiForceDirectedLayout();
					break;
												
				default:
					fdl = new NForceDirectedBase();
					break;
			}

			// Fill initial properties
			fdl.m_InitialPosition = m_DefaultForceDirectedLayoutProperties.m_InitialPosition;
			fdl.m_Spacing = m_DefaultForceDirectedLayoutProperties.m_Spacing;
			fdl.SpringLength = m_DefaultForceDirectedLayoutProperties.m_fSpringLength;


			// Determine target
			//
			LayoutTarget layoutTarget;
			if( m_Selection.GetLastSelected(VisualObjectMask.Node) == null )
			{
				layoutTarget = LayoutTarget.Document;
			}
			else
			{
				layoutTarget = LayoutTarget.Selection;
			}

			// Apply layout
			fdl.Apply(this, layoutTarget);
		}
		#endregion


		#region NDocument overridable handler

		/// <summary>
		/// This method is absolutely internal and should only be overriden
		/// when new objects are factored in.
		/// </summary>
		internal virtual void BeforePaint()
		{
			// Update all bridge paths.
			// No way to tell if someone has been translated when openned!
			m_arrLinks.m_BridgeController.RecreateBridges();
		}
			

		internal virtual void Paint(Graphics g, bool bSmartPaint)
		{
		}


		internal virtual void AfterPaint()
		{
			// Foreground
			Rectangle rcView = Rectangle.Round(m_mvRect.View);
			rcView.Width++;
			rcView.Height++;
			switch( m_Background.m_FrameType )
			{
				case FrameType.Standard:
				{
					m_Device.BackgroundRenderer.RenderFrameForegroundRect(m_Background.m_StandardFrame, rcView);
					break;
				}
				case FrameType.Image:
				{
					m_Device.BackgroundRenderer.RenderFrameForegroundRect(m_Background.m_ImageFrame, rcView);
					break;
				}
			}


			if( m_DemoTextProps != null )
			{
				PointF ptAlignReference;

				switch( m_nDemoPosition )
				{
					case 0:
						ptAlignReference = new PointF(rcView.Left + rcView.Width/2, rcView.Top + rcView.Height/2);
						break;

					case 1:
						ptAlignReference = new PointF(rcView.Left + 10, rcView.Top + 10);
						break;

					case 2:
						ptAlignReference = new PointF(rcView.Right - 10, rcView.Top + 10);
						break;

					case 3:
						ptAlignReference = new PointF(rcView.Left + 10, rcView.Bottom - 10 );
						break;

					case 4:
						ptAlignReference = new PointF(rcView.Right - 10, rcView.Bottom - 10);
						break;

					default:
						ptAlignReference = new PointF(rcView.Left + rcView.Width/2, rcView.Top + rcView.Height/2);
						break;
				}

				m_Device.TextRenderer.Render(m_DemoTextProps, ptAlignReference, 0, m_sDemoText);
			}
		}


		internal virtual void PaintBackground(Graphics g)
		{
			// Assurance of proper graphics
			m_Device.SetGraphics(g);

			// Draw page if needed and paint permitted for the page.
			// We do this before recognizing the document properties for paint permission because  
			// pages are still allowed to be drawn even if the document does not exist.
			//
			if( m_View.m_ViewStyle == ViewStyle.Page && m_Page.m_bCanPaint )
			{
				m_Page.PaintBackground(g);
			}

			// Generic doc properties for erasing background.
			if( m_bCanPaint )
			{
				// Clip to within document
				ClipWithMargins(g, m_bPaintClippedDocBorder);

				// Draw document background in clipped zone!
				Rectangle rcBackground = Rectangle.Round(m_mvRect.View);
				rcBackground.Width++;
				rcBackground.Height++;

				// Identify the correct frame
				NFrame frame = null;
				switch( m_Background.m_FrameType )
				{
					case FrameType.Standard:
					{
						frame = m_Background.m_StandardFrame;						
						break;
					}
					case FrameType.Image:
					{
						frame = m_Background.m_ImageFrame;
						break;
					}
				}

				m_Device.BackgroundRenderer.RenderBackgroundRect(m_Background.m_FillEffect, frame, rcBackground);
				
				// Paint grid
				m_Grid.PaintBackground(g);
			}
		}


		internal virtual void Translate(NMVTranslateInfo info)
		{
			foreach( NNode node in m_arrNodes )
			{
				node.Translate(info);
			}

			foreach( NLink link in m_arrLinks )
			{
				link.Translate(info);
			}

			foreach( NConnector con in m_arrConnectors )
			{
				con.Translate(info);
			}
		}


		internal virtual void MakeDirtyByRect(NGRectangle rect)
		{
		}


		/// <summary>
		/// Tests if the given view point has the imepact on the document.
		/// </summary>
		/// <param name="ptView">Hit point in view coordintes.</param>
		/// <returns>True if possible hit.</returns>
		internal virtual bool HitTest(PointF ptView)
		{
			PointF ptModel;
			ptModel = m_Mapper.View2Model(ptView);
	
			// We check with the bounds
			return  m_Bounds.Contains(ptModel);
		}

		
		internal virtual void OnTransformationChanged()
		{	
			SetMeasurementDevice();
			m_Device.Scale2DObjects = m_Mapper.GetMaxScaleFactor(m_Manager.m_UnitConverter, m_MeasurementUnit);
			RestoreDevice();

			m_Grid.OnTransformationChanged();
					
			foreach( NNode node in m_arrNodes )
			{
				node.OnTransformationChanged();
			}

			foreach( NLink link in m_arrLinks )
			{
				link.OnTransformationChanged();
			}
            foreach( NConnector connector in m_arrConnectors )
			{
				connector.OnTransformationChanged();
			}

			// Now update all paths for correctnes!
			foreach( NNode node in m_arrNodes )
			{
				node.RegeneratePaths();
			}
            foreach( NConnector connector in m_arrConnectors )
			{
				connector.RegeneratePaths();
			}

			foreach( NLink link in m_arrLinks )
			{
				link.StartCascadeUpdate();
			}
		}


		internal virtual void UpdateMeasurementUnit(NMeasureUnitConverter conv)
		{
			// Back-up the old converted
			conv.StoreConvertion();

			// Convert to base
			conv.SetConvertion(m_MeasurementUnit, m_Manager.m_Settings.m_MeasurementUnit);
			m_MeasurementUnit = m_Manager.m_Settings.m_MeasurementUnit;
			
			//
			// Convert stored values
			//
			conv.ConvertSize(ref m_MinSize);
			conv.ConvertRect(ref m_Bounds);
		
			// Default properties
			m_arrLinks.m_DefaultLineProps.OnMeasurementUnitChanged(conv);
			m_arrNodes.m_DefaultShapeProps.OnMeasurementUnitChanged(conv);
			m_DefaultForceDirectedLayoutProperties.OnMeasurementUnitChanged(conv);
			m_DefaultTreeLayoutProperties.OnMeasurementUnitChanged(conv);
		
			// Peripheral
			m_Grid.OnMeasurementUnitChanged(conv);
			m_Page.OnMeasurementUnitChanged(conv);
		
			// Entities conversion
			foreach( NNode node in m_arrNodes )
			{
				node.OnMeasurementUnitChanged(conv);
			}
			foreach( NLink link in m_arrLinks )
			{
				link.OnMeasurementUnitChanged(conv);
			}
			foreach( NConnector connector in m_arrConnectors )
			{
				connector.OnMeasurementUnitChanged(conv);
			}

			// Apply to view
			m_View.UpdateTransformations();

			// Restore the old conversion
			conv.RestoreConvertion();
		}


		internal virtual void UpdateFromRulers(RulerEventArgs e)
		{
			RectangleF rcBounds;

			// Retrieve the client rectangle first
			// since coordinates are matched to client view
			RectangleF rcClient = this.GetClientRect();

			switch( e.RulerChange )
			{
				case RulerChange.ClientRight:
				{
					rcBounds = new RectangleF(rcClient.X, rcClient.Y, e.CurrentPosition, rcClient.Height);
					break;
				}
				case RulerChange.ClientBottom:
				{
					rcBounds = new RectangleF(rcClient.X, rcClient.Y, rcClient.Width, e.CurrentPosition);
					break;
				}
				default:
				{
					return;
				}  
			}
					
			// First convert to model
			rcBounds = m_Mapper.View2Model(rcBounds);
			
			//
			// Make sure the new bounds enclose
			//
			RectangleF rcObjectBounds = GetObjectsBounds(VisualObjectMask.Node | VisualObjectMask.Link);
			if( !rcObjectBounds.IsEmpty )
	  		{				
				PointF pt =  new PointF(Math.Max(Math.Max(rcBounds.Right, rcObjectBounds.Right), 0), 
										Math.Max(Math.Max(rcBounds.Bottom, rcObjectBounds.Bottom), 0)); 
				rcBounds = new RectangleF(rcBounds.X, rcBounds.Y, pt.X-rcBounds.X, pt.Y-rcBounds.Y);
	  		}
					
			Bounds = rcBounds;
		}


		/// <summary>
		/// Internal method to determine internal document policies
		/// based on the object catching methods.
		/// </summary>
		internal virtual VisualObjectMask GetInsideObjectsMask()
		{
			if( !m_bAllowOutsideNodes && !m_bAllowOutsideLinks )
			{
				return (VisualObjectMask.Node|VisualObjectMask.Link);
			}

			if( !m_bAllowOutsideNodes )
			{
				return VisualObjectMask.Node;
			}

			if( !m_bAllowOutsideLinks )
			{
				return VisualObjectMask.Link;
			}

			return VisualObjectMask.None;
		}


		/// <summary>
		/// Clip graphics accoriding to doc/page region.
		/// </summary>
		internal virtual void ClipWithMargins(Graphics g, bool bPaintDocBorder)
		{
			// If we are not in page view then no point doing this!
			if( m_View.m_ViewStyle != ViewStyle.Page || m_Page.m_FitStrategy != FitStrategy.Exact )
			{
				return;
			}

			RectangleF rcPage = m_Page.m_mvMarginsRect.m_View.RectF;
		
			// Acquire the document window
			RectangleF rcDoc = m_mvRect.m_View.RectF;
			rcDoc.Width--;
			rcDoc.Height--;
				
			if( rcPage.Contains(rcDoc) )
			{
				return;
			}

			// Optional
			if( bPaintDocBorder )
			{
				Pen pen = new Pen(Color.Red, 1);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				g.DrawRectangle(pen, Rectangle.Round(rcDoc) );
				pen.Dispose();
			}

			// Clip the doc within margines!
			g.SetClip(rcPage);
		}
		#endregion
		

		#region NDocument internal helpers
		
		internal bool HasDisconnectedLink()
		{
			foreach( NConnector connector in m_arrConnectors)
			{
				if (connector.m_Mode == ConnectorMode.Disconnected)
				{
					return  true;
				}
			}
			return  false;
		}
		

		/// <summary>
		/// For measuring purposes only.
		/// This routine SHOULD NEVER be used to manipulate back-based measuring devices.
		/// This is extremely controversial teachnique. Be cautious.
		/// </summary>
		internal void SetMeasurementDevice()
		{
			// Temporarily rekeep graphics for later restoration
			m_TempGraphics = m_Device.m_Graphics;

			// First agument the mrasurement bitmap and measurement image correspondingly
			NRenderSurfaceDescriptor rsd = m_Manager.m_RenderSurfaceDescriptor;
			bool bRecreateMeasurementBitmap = false;
			if( m_MeasurementGraphics != null )
			{
				bRecreateMeasurementBitmap = m_MeasurementGraphics.DpiX != rsd.DpiX || m_MeasurementGraphics.DpiY != rsd.DpiY;
			}
			else
			{
				bRecreateMeasurementBitmap = true;
			}

			if( bRecreateMeasurementBitmap )
			{
				if( m_MeasurementGraphics != null )
				{
					m_MeasurementGraphics.Dispose();
				}

				if( m_MeasurementBitmap == null )
				{
					m_MeasurementBitmap = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				}

				m_MeasurementBitmap.SetResolution(rsd.DpiX, rsd.DpiY);
				m_MeasurementGraphics = Graphics.FromImage(m_MeasurementBitmap);
			}

			m_Device.m_Graphics = m_MeasurementGraphics;
		}


		/// <summary>
		/// For measuring purposes only.
		/// This routine SHOULD NEVER be used to manipulate back-ground based measurement.
		/// </summary>
		internal void RestoreDevice()
		{
			m_Device.m_Graphics = m_TempGraphics;
		}


		/// <summary>
		/// Create demo document.
		/// </summary>
		internal void CreateDemoLabel()
		{
			m_DemoTextProps = new NText();
			Random  rnd = new Random();
			
			m_nDemoPosition = rnd.Next(5);
			switch( m_nDemoPosition )
			{
				case 0: 
					m_DemoTextProps.HorzAlign = HorzAlign.Center;
					m_DemoTextProps.VertAlign = VertAlign.Middle;
					break;
				case 1: 
					m_DemoTextProps.HorzAlign = HorzAlign.Near;
					m_DemoTextProps.VertAlign = VertAlign.Near;
					break;
				case 2: 
					m_DemoTextProps.HorzAlign = HorzAlign.Far;
					m_DemoTextProps.VertAlign = VertAlign.Near;
					break;
				case 3: 
					m_DemoTextProps.HorzAlign = HorzAlign.Near;
					m_DemoTextProps.VertAlign = VertAlign.Far;
					break;
				case 4: 
					m_DemoTextProps.HorzAlign = HorzAlign.Far;
					m_DemoTextProps.VertAlign = VertAlign.Far;
					break;
				default: 
					m_DemoTextProps.HorzAlign = HorzAlign.Center;
					m_DemoTextProps.VertAlign = VertAlign.Middle;
					break;
			}
					
			m_DemoTextProps.FillEffect.SetSolidColor( Color.FromArgb(128, 0, 0, 0) );
			m_DemoTextProps.Font = new Font("Arial", 9, FontStyle.Bold);
			m_DemoTextProps.Backplane.Visible = false;

			m_sDemoText = NScrambleManager.UnScramble("???");
		}
		#endregion


		#region NDocument protected event triggering

		internal void FireTransformationChange()
		{
			// First notify itself for the change
			//
			OnTransformationChanged();

			// Fire for external handlers.
			//
			if( TransformationChanged != null )
			{
				TransformationChanged(this, null);
			}
		}


		internal void FireUpdateViewComponents()
		{
			// Fire for external handlers.
			//
			if( UpdateViewComponents != null )
			{
				UpdateViewComponents(this, null);
			}
		}


		internal void FireAfterAddObject(NVisualObject obj)
		{
			if( AfterAddObject != null )
			{
				// Fire for external handlers.
				NVisualObjectEventArgs args = new NVisualObjectEventArgs();
				args.VisualObject = obj;

				AfterAddObject(this, args);
			}
		}


		internal void FireAfterDeleteObject(NVisualObject obj)
		{
			if( AfterDeleteObject != null )
			{
				// Fire for external handlers.
				NVisualObjectEventArgs args = new NVisualObjectEventArgs();
				args.VisualObject = obj;

				AfterDeleteObject(this, args);
			}
		}


		internal bool FireBeforeBoundsChange(RectangleF rc)
		{
			// Just do internal job here!
			if( BeforeBoundsChange == null )
			{
				return  true;
			}
			
			NBeforeBoundsChangeEventArgs args = new NBeforeBoundsChangeEventArgs();
			args.Bounds = rc;

			BeforeBoundsChange(this, args);

			return  !args.Cancel;
		}


		internal void FireAfterBoundsChange(RectangleF rc)
		{
			if( AfterBoundsChange == null )
			{
				return;
			}

			NAfterBoundsChangeEventArgs args = new NAfterBoundsChangeEventArgs();
			args.Bounds = rc;

			AfterBoundsChange(this, args);
		}

					
		internal bool FireBeforeAttachConnector(NConnector con, NNode node)
		{
			// Just do internal job here!
			if( BeforeAttachConnector == null )
			{
				return  true;
			}
			
			NBeforeAttachConnectorEventArgs args = new NBeforeAttachConnectorEventArgs();
			args.Connector = con;
			args.Node = node;

			BeforeAttachConnector(this, args);

			return  !args.Cancel;
		}
		

		internal void FireAfterAttachConnector(NConnector con, NNode node)
		{
			if( AfterAttachConnector == null )
			{
				return;
			}
			NAfterAttachConnectorEventArgs args = new NAfterAttachConnectorEventArgs();
			args.Connector = con;
			args.Node = node;
			AfterAttachConnector(this, args);
		}


		internal void FireStartTranslateNode(NNode node)
		{
			if( StartTranslateNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			StartTranslateNode(this, args);
		}


		internal void FireDragTranslateNode(NNode node)
		{
			if( DragTranslateNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			DragTranslateNode(this, args);
		}
		

		internal void FireEndTranslateNode(NNode node)
		{
			if( EndTranslateNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			EndTranslateNode(this, args);
		}


		internal void FireStartResizeNode(NNode node)
		{
			if( StartResizeNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			StartResizeNode(this, args);
		}


		internal void FireDragResizeNode(NNode node)
		{
			if( DragResizeNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			DragResizeNode(this, args);
		}
		

		internal void FireEndResizeNode(NNode node)
		{
			if( EndResizeNode == null )
			{
				return;
			}
			NNodeChangeEventArgs args = new NNodeChangeEventArgs();
			args.Node = node;
			EndResizeNode(this, args);
		}


		internal bool FireBeforeDetachConnector(NConnector con, NNode node)
		{
			// Just do internal job here!
			if( BeforeDetachConnector == null )
			{
				return  true;
			}
			
			NBeforeAttachConnectorEventArgs args = new NBeforeAttachConnectorEventArgs();
			args.Connector = con;
			args.Node = node;

			BeforeDetachConnector(this, args);

			return  !args.Cancel;
		}
		

		internal void FireAfterDetachConnector(NConnector con, NNode node)
		{
			if( AfterDetachConnector == null )
			{
				return;
			}
			NAfterAttachConnectorEventArgs args = new NAfterAttachConnectorEventArgs();
			args.Connector = con;
			args.Node = node;
			AfterDetachConnector(this, args);
		}


		internal void FireStartTrackingConnector(NConnector con)
		{
			if( StartTrackingConnector == null )
			{
				return;
			}

			NConnectorChangeEventArgs args = new NConnectorChangeEventArgs();
			args.Connector = con;
			
			StartTrackingConnector(this, args);
		}


		internal void FireTrackingConnector(NConnector con)
		{
			if( TrackingConnector == null )
			{
				return;
			}

			NConnectorChangeEventArgs args = new NConnectorChangeEventArgs();
			args.Connector = con;
			
			TrackingConnector(this, args);
		}
		

		internal void FireEndTrackingConnector(NConnector con)
		{
			if( EndTrackingConnector == null )
			{
				return;
			}

			NConnectorChangeEventArgs args = new NConnectorChangeEventArgs();
			args.Connector = con;
			
			EndTrackingConnector(this, args);
		}


		internal void FireLineLinkUpdated(NLineLink link)
		{
			if( LineLinkUpdated == null )
			{
				return;
			}

			NLineLinkChangeEventArgs args = new NLineLinkChangeEventArgs();
			args.Link = link;
			
			LineLinkUpdated(this, args);
		}
		#endregion


		#region NDocuemnt internal miscs

		internal virtual void UpdateDocumentContext()
		{
			// Apply update unit conversion.
			UpdateMeasurementUnit(m_Manager.m_UnitConverter);

			// Notify user of the need to update view components!
			// This is required in order to update transformations
			// of the neseted child views.
			FireUpdateViewComponents();

			// Update z-order!
			m_ZOrder.RebuildZOrder();

			// Update all bridging links.
			m_arrLinks.m_BridgeController.UpdateTotal();

			// Refresh 
			m_Manager.Refresh();
		}


		internal void UpdateMappersAndDevices()
		{
			m_bCanPaint = m_mvRect.m_View.RectF.Width > 0 && m_mvRect.m_View.RectF.Height > 0;

			if( m_bCanPaint )
			{
				m_Mapper.UpdateMapper(m_mvRect.m_Model.RectF, m_mvRect.m_View.RectF);
			}
		}
		#endregion

		#endregion
	}


}
