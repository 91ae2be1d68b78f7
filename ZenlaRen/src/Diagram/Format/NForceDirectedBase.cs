using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Format
{
	/// <summary>
	/// Implements two of most popular force layout - FR and KK.
	/// </summary>
	public class NForceDirectedBase : NLayoutBase
	{
		/// <summary>
		/// Unit of the document being laid out; positions are converted from it to pixels before
		/// the simulation and back afterwards.
		/// </summary>
		private MeasurementUnit m_MeasurementUnit;
		/// <summary>
		/// Shared converter taken from the document manager; its state is saved and restored around
		/// each layout, so other users see no change.
		/// </summary>
		private NMeasureUnitConverter m_Convertor; 
		/// <summary>
		/// Spring length set by the user in document units; LocalSpringLength holds it scaled to
		/// pixels for the simulation.
		/// </summary>
		private float m_fGlobalSpringLength;

		/// <summary>
		/// Number of nodes in connected region.
		/// </summary>
		internal int m_nNodesCount;

		/// <summary>
		/// Max number of iterations to finish
		/// </summary>
		internal float m_nMaxIteration;

		/// <summary>
		/// When true, existing node locations are ignored and each region starts from random points
		/// near its origin.
		/// </summary>
		internal bool m_bUseRandomLocations;

		internal Random m_Random;

		/// <summary>
		/// Spring length in pixels used by the force computation; reset from the global value at
		/// the start of every layout.
		/// </summary>
		internal float m_fSpringLength;

		/// <summary>
		/// Range in which random initial locations are generated.
		/// </summary>
		internal static readonly float s_fRange;

		#region Constructors
		/// <summary>
		/// Defaults: 500 iterations, spring length 50, random start locations, centimeters until
		/// Apply reads the document unit.
		/// </summary>
		public NForceDirectedBase()
		{
			m_nMaxIteration = 500;
			m_fGlobalSpringLength = 50;
			m_fSpringLength = 50;
			
			m_Random = new Random();
			
			m_bUseRandomLocations = true;
			m_MeasurementUnit = MeasurementUnit.Centimeter;
		}

		/// <summary>
		/// Static constructor
		/// </summary>
		static NForceDirectedBase()
		{
			s_fRange = 100;
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Value used to control the spring lenghts. Value = 50 is normal for all graphs. 
		/// High value (e.g. 100) allows for better representation for large graphs.
		/// </summary>
		public float SpringLength
		{
			get{return m_fGlobalSpringLength;}
			set
			{
				m_fGlobalSpringLength = value;
				LocalSpringLength= value;
			}
		}

		/// <summary>
		/// Flag which denotes if layout method should use random positions when there was no
		/// initial positions. Default value is true.
		/// </summary>
		public bool UseRandomLocations
		{
			get{return m_bUseRandomLocations; }
			set
			{
				m_bUseRandomLocations = value;
			}
		}
		#endregion

		#region Internal properties
		internal virtual float LocalSpringLength
		{
			get{return m_fSpringLength;}
			set{m_fSpringLength = value;}
		}	
		#endregion

		#region Gets/sets points from nodes
		/// <summary>
		/// For every node in connected region gets random loaction.
		/// </summary>
		/// <param name="count">Number of locations to get.</param>
		/// <param name="origin">Point from we start to count.</param>
		/// <param name="range">Range in wich algorithm gets next random points.</param>
		private ArrayList GetRandomPosition(int count, PointF origin, float range)
		{
			ArrayList points = new ArrayList();
			for(int i = 0; i < count; i++)
			{
				// Random.Next excludes the upper bound, so with range 100 and origin (10, 20) x
				// falls in 10..109 and y in 20..119, always whole numbers.
				float x = (float)m_Random.Next((int)origin.X, (int)origin.X + (int)range);
				float y = (float)m_Random.Next((int)origin.Y, (int)origin.Y + (int)range);;
				points.Add(new PointF(x, y));
			}
			return points;
		}

		private ArrayList GetPositions(ArrayList nodes)
		{
			ArrayList points = new ArrayList();
			foreach(NNode node in nodes)
			{
				PointF p = node.m_Bounds.Model.Location;
				points.Add(p);
			}
			return points;
		}

		private void SetNewLocations(ArrayList nodes, ArrayList points)
		{
			// Nodes and points are matched by index, so both lists must keep the same order and
			// length.
			for(int i=0;i<nodes.Count;i++)
			{
				NNode node = (NNode)nodes[i];
				PointF p = (PointF) points[i];
                node.SetLocation(p);
			}
		}

		private void ConvertPosition(ArrayList points, NMeasureUnitConverter convertor)
		{
			float ratioX = convertor.GetScaleX();
			float ratioY = convertor.GetScaleY();  

			for(int i=0;i<points.Count;i++)
			{
				PointF p = (PointF) points[i];
				// Scales each coordinate separately; with a ratio of 2 on X, point (3, 4) becomes
				// (6, 4 * ratioY).
				p = new PointF(p.X * ratioX, p.Y * ratioY);
				points[i] = p;
			}
		}

		#endregion

		#region Apply layout
		/// <summary>
		/// Layouts all nodes in diagram.
		/// </summary>
		/// <param name="document">NDiagType whose elements we wants to layout.</param>
		private void LayoutToDocument(NDocument document)
		{
			ArrayList nodes = document.Nodes.m_Collection;
			if(nodes.Count == 0)
				return;

			// The whole layout goes into one history batch, so a single undo reverts every moved
			// node and restyled link.
			document.m_History.StartBatch(NDocumentHistory.s_sSymmetricalLayout);

            /// Compute relative force layout algorithm if there are more nodes in the diagram.
            Apply(nodes, m_InitialPosition);
			
			document.m_History.EndBatch();
		}

		private void LayoutToSelection(NDocument document)
		{
			ArrayList selected = document.m_Selection.GetSelected(VisualObjectMask.Node);
			if(selected.Count == 0)
			{
				// Nothing is changed and no batch is opened when no node is selected.
				MessageBox.Show("You have to select some nodes first.", "No selected node", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			NGraphLogic logic = new NGraphLogic(); 
			ArrayList connectedRegions = logic.GetConnectedRegions(selected);
			/// 
			/// The start point from we start drawing next connected node.
			/// 
			PointF point = PointF.Empty;

			/// Resolve before execute
			document.m_History.StartBatch(NDocumentHistory.s_sSymmetricalLayout);
			foreach(ArrayList connectedRegion in connectedRegions)
			{
				// Each region is laid out starting from the top-left corner of its own current
				// bounds, so selected groups stay roughly where they were.
				point = GetNodesBounds(connectedRegion).RectF.Location;
				// Removes the document size limit for selection layouts, so placement is not
				// clipped to the current document bounds.
				m_DocumentSize = new SizeF(float.MaxValue, float.MaxValue);

				/// Compute relative force layout algorithm if there are more nodes in the diagram.
				LayoutToConnectedRegion(connectedRegion, point);
			}

			// Links are taken from the connected nodes of the selection, not only the selected
			// nodes themselves.
			ArrayList nodes = GetConnectedNodes(selected);
			ArrayList links = logic.GetLinksFromNodes(nodes);
			/// Change links style to poyline.
			NBatchLinkFormatter formatter = new NBatchLinkFormatter();
			formatter.ChangeLinksStyles(links, LineLinkStyle.Polyline, true);
		
			document.m_History.EndBatch();
		}

		private void LayoutToConnectedRegions(ArrayList regions, PointF origin)
		{
			/// The beginning point
			PointF point = origin;
			float maxHeight = 0;

			// The converter is shared, so its conversion is saved here and restored at the end.
			m_Convertor.StoreConvertion();
			m_Convertor.SetConvertion(m_MeasurementUnit, MeasurementUnit.Pixel);
			float ratioX = m_Convertor.GetScaleX();
			float ratioY = m_Convertor.GetScaleY();   
			// The root mean square of both axis ratios gives one scale for the spring length;
			// ratios 2 and 1 give sqrt(2.5), about 1.58.
			float axisScale = (float) Math.Sqrt(((ratioX * ratioX + ratioY * ratioY)/2));

			// The simulation runs in pixels, so the spring length is converted from document
			// units.
			LocalSpringLength = m_fGlobalSpringLength * axisScale;

			foreach(ArrayList region in regions)
			{
				ArrayList positions ;    
				if(m_bUseRandomLocations)  
					positions = GetRandomPosition(region.Count, point, s_fRange);
				else
				{
                    positions = GetPositions(region);
					m_Convertor.SetConvertion(m_MeasurementUnit, MeasurementUnit.Pixel);
					ConvertPosition(positions, m_Convertor);
				}

				SymmetricalLayout(region, positions);
				// Switches the converter to pixels-to-document for the way back; the same
				// converter is used again for the next region.
				m_Convertor.SetConvertion(MeasurementUnit.Pixel, m_MeasurementUnit);
				ConvertPosition(positions, m_Convertor);
				SetNewLocations(region, positions);

				// Moves the placed region next to the previous ones and returns the start point
				// for the next region; maxHeight carries the row height between calls.
				point = ArrangeRegion(region, point, ref maxHeight);
			}

			m_Convertor.RestoreConvertion();
		}

		private void LayoutToConnectedRegion(System.Collections.ArrayList connectedRegion, System.Drawing.PointF origin)
		{
			/// The beginning point
			PointF point = origin;
			// Row height starts at the origin's Y instead of 0, unlike the multi-region version.
			float maxHeight = origin.Y;

			m_Convertor.StoreConvertion();
			m_Convertor.SetConvertion(m_MeasurementUnit, MeasurementUnit.Pixel);
			float ratioX = m_Convertor.GetScaleX();
			float ratioY = m_Convertor.GetScaleY();   
			float axisScale = (float) Math.Sqrt(((ratioX * ratioX + ratioY * ratioY)/2));

			LocalSpringLength = m_fGlobalSpringLength * axisScale;
			
			ArrayList positions ;    
			if(m_bUseRandomLocations)  
				positions = GetRandomPosition(connectedRegion.Count, point, s_fRange);
			else
			{
                positions = GetPositions(connectedRegion);
				ConvertPosition(positions, m_Convertor);
			}

			SymmetricalLayout(connectedRegion, positions);
			m_Convertor.SetConvertion(MeasurementUnit.Pixel, m_MeasurementUnit);
			ConvertPosition(positions, m_Convertor);
			SetNewLocations(connectedRegion, positions);

			point = ArrangeRegion(connectedRegion, point, ref maxHeight);

			m_Convertor.RestoreConvertion();
		}
		#endregion

		#region Static functions
		internal static float VectorLen(PointF v)
		{
			return (float)Math.Sqrt(v.X*v.X+v.Y*v.Y);
		}
		internal static float VectorLen(float x, float y)
		{
			return (float)Math.Sqrt(x*x+y*y);
		}
		#endregion

		#region Implementation of virtual methods
		/// <summary>
		/// Execute algorithm to custom region
		/// </summary>
		/// <param name="connectedRegion"></param>
		/// <param name="positions"></param>
		internal virtual void SymmetricalLayout(ArrayList connectedRegion, ArrayList positions)
		{
		}
		#endregion

		#region Overriden methods from base class
		internal override void Apply(ArrayList nodes, PointF origin)
		{
			if(nodes.Count == 0)
				return;
			  
			NGraphLogic logic = new NGraphLogic(); 
			/// compute connected regions
			ArrayList connectedRegions = logic.GetConnectedRegions(nodes);
			/// compute layout for connected regions
			LayoutToConnectedRegions(connectedRegions, origin); 
			/// After resolving connected regions all connected links should be polyline.
			ArrayList links = logic.GetLinksFromNodes(nodes);
			/// Change links style to poyline.
			NBatchLinkFormatter formatter = new NBatchLinkFormatter();
			formatter.ChangeLinksStyles(links, LineLinkStyle.Polyline, true);		
		}

		/// <summary>
		/// Shows a wait cursor and locks panel refresh during the layout; both are undone in
		/// finally even if the layout throws.
		/// </summary>
		public override void Apply(NDocument document, LayoutTarget target)
		{
			Cursor oldCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;

			// Unit and converter are read on every call, because the same layout object can be
			// applied to different documents.
			m_MeasurementUnit = document.MeasurementUnit;
			m_Convertor = document.m_Manager.m_UnitConverter;

			try
			{
				document.m_Manager.m_DiagramPanel.LockRefresh = true;
				m_DocumentSize = document.Bounds.Size;
				
				switch (target)
				{
					case LayoutTarget.Document:
						LayoutToDocument(document);
						break;
					case LayoutTarget.Selection:
						LayoutToSelection(document);
						break;
				}
		
				// Runs after the move, so the document bounds take in the new node positions.
				document.EnforceBoundsMode();
			}
			catch (Exception exc)
			{
				// clear command history of any command appended during the error
				document.m_History.Clear();
				
				MessageBox.Show(exc.Message);
			}
			finally
			{
				document.m_Manager.m_DiagramPanel.LockRefresh = false;
				Cursor.Current = oldCursor;
			}
		}
		#endregion

	}
}
