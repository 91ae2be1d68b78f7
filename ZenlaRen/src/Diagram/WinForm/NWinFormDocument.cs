using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing;
using System.IO;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Diagram.Trackers;
using ZenlaRen.Geometry;
using ZenlaRen.Utility;
using ZenlaRen.Graphics2D;

namespace ZenlaRen.Diagram.WinForm {
	/// <summary>
	/// NWinFormDocument represent the windows forms implementation of NDocument.
	/// It represent the model in Microsoft .NET Windows Forms 1.1+.
	/// </summary>
	[Serializable()]
	public class NWinFormDocument : NDocument {
		internal NClipboard m_Clipboard;

		[NonSerialized]
		[NChildField]
		internal NNodeTrackerCollection		m_arrNodeTrackers;

		[NonSerialized]
		[NChildField]
		internal NLinkTrackerCollection		m_arrLinkTrackers;

		[NonSerialized]
		[NChildField]
		internal NConnectorTrackerCollection	m_arrConnectorTrackers;

		/// <summary>
		/// Initializes a new instance of the NWinFormDocument class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NWinFormDocument() {
			// Set up the trackers
			m_arrNodeTrackers		= new NNodeTrackerCollection();
			m_arrLinkTrackers		= new NLinkTrackerCollection();
			m_arrConnectorTrackers	= new NConnectorTrackerCollection();

			// Set up collections
			m_arrNodes				= new NNodeCollection(m_arrNodeTrackers);
			m_arrLinks				= new NLinkCollection(m_arrLinkTrackers);
			m_arrConnectors			= new NConnectorCollection(m_arrConnectorTrackers);

			// Set up managers
			m_Clipboard				= new NClipboard();
			m_Selection				= new NWinFormSelection();
			m_Interactivity			= new NWinFormInteractivity();
			m_State					= new NDocumentState(WindowsFormsType.WinForms);
		}

		/// <summary>
		/// Initializes a new instance of the NWinFormDocument class with the specified
		/// serialization information.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NWinFormDocument(SerializationInfo info, StreamingContext context) : base(info,context) {
			// The collections and managers must exist before the saved state is loaded into them.
			CreateNonSerializedObjects();
			// A fresh state object is wired to this document before loading.
			m_State = new NDocumentState(WindowsFormsType.WinForms);
			m_State.UpdateBackpointers(this);
			// The size value is read but not used.
			info.GetValue("size",typeof(int));		
			MemoryStream stream	  =(MemoryStream)info.GetValue("stream",typeof(MemoryStream));
			// The stream is rewound so loading starts at its first byte, whatever position it was
			// stored with.
			stream.Seek(0,SeekOrigin.Begin);
			IFormatter formatter  = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); 
			m_State.LoadDocument(stream,formatter);

            // Update non-serialized subobjects (if any)
			NReflectorReplicator replicator = new NReflectorReplicator(); 
			// Runs after loading so the non-serialized parts of the loaded subobjects are built
			// too.
			replicator.CreateNonSerializedObjects(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects() {
			// Init Tracker collection.
			m_arrNodeTrackers		= new NNodeTrackerCollection();
			m_arrLinkTrackers		= new NLinkTrackerCollection();
			m_arrConnectorTrackers	= new NConnectorTrackerCollection();

			// Set up collections
			m_arrNodes				= new NNodeCollection(m_arrNodeTrackers);
			m_arrLinks				= new NLinkCollection(m_arrLinkTrackers);
			m_arrConnectors			= new NConnectorCollection(m_arrConnectorTrackers);

			// Set up managers
			m_Selection				= new NWinFormSelection();
			m_Interactivity			= new NWinFormInteractivity();
			m_State					= new NDocumentState(WindowsFormsType.WinForms);
			base.CreateNonSerializedObjects();
		}

		/// <summary>
		/// Gets or sets the selection associated with the document
		/// </summary>
		[Category("Attribuites"),Description("Gives you access to the document selection")]
		public NWinFormSelection Selection {
			get		{ return (NWinFormSelection)m_Selection; }
			set		
			{ 
				// The new manager is pointed back at this document. A null value throws here.
				m_Selection = value; 
				m_Selection.UpdateBackpointers(this);
			}
		}

		/// <summary>
		/// Gets or sets the interactivity manager associated with the document
		/// </summary>
		[Category("Attribuites"),Description("Gives you access to the document interactivity")]
		public NWinFormInteractivity Interactivity {
			get		{ return (NWinFormInteractivity)m_Interactivity; }
			set
			{
				m_Interactivity = value;
				m_Interactivity.UpdateBackpointers(this);
			}
		}

		/// <summary>
		/// Gets or sets the clipboard manager associated with the document
		/// </summary>
		[Category("Attribuites"),Description("Gives you access to the document clipboard manager")]
		public NClipboard Clipboard {
			get		{ return m_Clipboard; }
			set		
			{ 
				m_Clipboard = value; 
				m_Clipboard.UpdateBackpointers(this);
			}
		}

		/// <summary>
		/// Clear the document model and its trackers.
		/// </summary>
		public override void Clear() {
			// Clear trackers
			m_arrNodeTrackers.Clear();
			m_arrLinkTrackers.Clear();
			m_arrConnectorTrackers.Clear();
			base.Clear();
		}

		/// <summary>
		/// Reset the document model as if no diagram has been created
		/// </summary>
		public override void Reset() {
			base.Reset();

			m_Clipboard.Reset();
		}

		/// <summary>
		/// Paints the document using the specified System.Drawing.Graphics
		/// </summary>
		internal override void Paint(Graphics g,bool bSmartPaint) {
			if (!m_bCanPaint)
				return;

			// Any painting exception drops the whole frame, and DisposeUnusedObjects is skipped
			// for that frame.
			try {
				// Clipping region defined as view clip rectangle
				ClipWithMargins(g,false);

				// Lets delegate Z-ORDER to emit painting request for each visual part
				m_ZOrder.PaintObjects(bSmartPaint);
				m_ZOrder.PaintTrackers(g,bSmartPaint);	
				m_View.Paint(g);

				// Paint the interactivity layer
				((NWinFormInteractivity)m_Interactivity).PaintOperations(g);

				((NGraphicsDeviceBase)m_Device).DisposeUnusedObjects();
			} catch (Exception) { 
				// No way to blow it away ... jump the frame
			}
		}

		internal override void MakeDirtyByRect(NGRectangle rect) {
			// Objects are marked dirty when their last dirty rectangle overlaps, and trackers when
			// the z-order finds them in the rectangle.
			foreach (NVisualObject obj in GetObjects(VisualObjectMask.All)) {	
				if (obj.m_DirtyRect.IntersectsWith(rect.RectF)) {
					obj.m_bDirty = true;
				}
			}

			foreach (NTrackerBase obj in m_ZOrder.GetTrackersFromRect(rect,VisualObjectMask.All)) {
				obj.m_bDirty = true;
			}
		}

		internal override void OnTransformationChanged() {
			base.OnTransformationChanged();

			// Transform modified trackers
			foreach (NRectTracker	nrt in m_arrNodeTrackers) 
				nrt.UpdateFromTarget();
			foreach (NMultiPointTracker nrt in m_arrLinkTrackers) 
				nrt.UpdateFromTarget();
			foreach (NPointTracker nrt in m_arrConnectorTrackers) 
				nrt.UpdateFromTarget();
		}

		internal override void UpdateMeasurementUnit(NMeasureUnitConverter conv) {
			// The conversion from the document unit to the settings unit applies only to the
			// clipboard. Restoring it first means the base call gets the converter exactly as it
			// was passed in.
			conv.StoreConvertion();
			conv.SetConvertion(m_MeasurementUnit,m_Manager.m_Settings.m_MeasurementUnit);
			// Update the clipboard
			m_Clipboard.OnMeasurementUnitChanged(conv);
			conv.RestoreConvertion();
			base.UpdateMeasurementUnit (conv);
		}

		//  Update some document controls related to visual dynamic properties.
		internal override void UpdateDocumentContext() {
			UpdateMeasurementUnit(m_Manager.m_UnitConverter);
			// W.r.t. scrolling ...
			FireUpdateViewComponents();
			m_ZOrder.RebuildZOrder();
			// Connection points depend on breadth of connection points bridges
			m_arrLinks.m_BridgeController.UpdateTotal();
			// Update transform info into the interactivity manager ...
			((NWinFormInteractivity)m_Interactivity).ActiveOperation = ((NWinFormInteractivity)m_Interactivity).m_ActiveOperation;
			// Refresh runs last, after every update above.
			m_Manager.Refresh();
		}
	}
}
