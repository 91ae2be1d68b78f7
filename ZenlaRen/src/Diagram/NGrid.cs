using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections; 
using ZenlaRen.Geometry; 
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Standard; 
using ZenlaRen.Utility; 

namespace ZenlaRen.Diagram
{
	/// <summary>Controls the appearance of the background grid. Windows forms only.
	/// </summary>  
	[Serializable]
	[Editor(typeof(NGridEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class NGrid : System.ICloneable,INRebindable
	{
		#region Data members

		internal bool m_bSnap; // snap user input to grid cells
		internal bool m_bVisible; // is grid visible? 

		internal GridStyle m_GridStyle; // drawing style 

		/// <summary>Size of a grid cell in model coordinates. This is used several times 
		/// in many computations so it is best to cache it in here.
		/// </summary> 
		internal NMVSize m_CellSize; 

		// origin 
		internal bool m_bShowOrigin; 
		internal NMVPoint m_Origin;

		internal NFillEffect m_HorzStripesFillEffect;
		internal NFillEffect m_VertStripesFillEffect;

		internal NLineProperties m_MajorLine;
		internal NLineProperties m_MinorLine;

		// temp variable for grid painting, saves creation time 
		[NonSerialized][NChildField]
		internal Rectangle  m_rcPaint; 
		[NonSerialized][NChildField]
		internal PointF m_MajorOrigin;
		[NonSerialized][NChildField]
		internal PointF m_MinorOrigin; 

		// indices of cells intersecting the view rect 
		[NonSerialized][NChildField]
		internal int		m_startRowMajor,m_startColMajor; 

		// list containing horizon doc-view X coordinates of grid lines and verticals 
		// sorted in ascending order 
		[NonSerialized][NChildField]	
		internal ArrayList	m_arrGridXCoords,m_arrGridYCoords;

		// NReflectorReplicatable interface implementation
		[NonSerialized]
		internal INRebindableParent m_Parent;
	
		[NonSerialized]
		internal NDocument m_Document;
		#endregion 

		#region Constructors 
		/// <summary>This constructor is only for deserialization support, NEVER use it
		/// in client code
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)] 
		public NGrid()
		{
			// creates classes that are not being serialized and haven't had a non default ctor 
			m_arrGridXCoords	= new ArrayList();
			m_arrGridYCoords	= new ArrayList(); 
			m_CellSize			= new NMVSize();
			m_MajorOrigin		= new PointF(0,0);
			m_MinorOrigin		= new PointF(0,0);
			m_Origin			= new NMVPoint(); 
		}
		#endregion 

		#region ICloneable implementation 
		/// <summary> Clones this grid object.</summary> 
		public object Clone()
		{
			// The replica is rebound to this grid's parent, so it shares the same document and
			// mapper.
			NGrid result = (NGrid)new NReflectorReplicator().Replicate(this);  
			result.UpdateBackpointers(m_Parent);
			return result;   
		}
		#endregion  

		#region INReflectorReplicatable implementation 
		/// <summary>This method is only for replication support, NEVER use it in client code
		/// </summary>  
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{ 
			// The parent must convert to an NDocument; its mapper is attached before the view
			// values are derived from the model.
			m_Parent		= parent;
			m_Document		= (NDocument)parent.ConvertTo(typeof(NDocument));  
			// update view values from the model 
			m_CellSize.m_Mapper		= m_Document.m_Mapper;
			m_CellSize.UpdateViewFromModel();
			m_Origin.m_Mapper		= m_Document.m_Mapper;
			m_Origin.UpdateViewFromModel(); 

			new NReflectorReplicator().UpdateBackpointers(this,m_Parent); 
		}

		/// <summary>This method is only for replication support, NEVER use it in client code
		/// </summary> 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{ 
			m_Parent		= null;
			m_Document		= null; 
			new NReflectorReplicator().ClearBackpointers(this); 
		}

		/// <summary>This method is only for replication support, NEVER use it in client code
		/// </summary>  
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects() 
		{ 
			// The replicator does not produce the non-serialized lists and points the painting
			// code relies on, so they are recreated here.
			new NReflectorReplicator().CreateNonSerializedObjects(this);      
			m_arrGridXCoords = new ArrayList(); 
			m_arrGridYCoords = new ArrayList();  
			m_MajorOrigin    = new PointF(0,0); 
			m_MinorOrigin    = new PointF(0,0); 
		}

		/// <summary>This method is only for replication support, NEVER use it in client code
		/// </summary> 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent() 
		{ 
			return m_Parent;
		}

		/// <summary>This method is only for replication support, NEVER use it in client code
		/// </summary> 
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{ 
			m_Parent=parent;
		}
		#endregion 

		#region Public Methods
		/// <summary>Snaps a point to the nearest grid coordinates. If
		/// grid snapping (m_bSnap) is false this function returns the original
		/// point. This method uses view coordinates.
		/// </summary>
		public PointF SnapViewPoint(PointF pt)
		{
			if(!m_bSnap) return pt; 
			// The int cast truncates and the remainder below picks the nearer line: with origin 0
			// and cell width 10, X = 17 gives ix = 1 and px = 7, and 7 > 5 moves ix to 2, so X
			// snaps to 20.
			int ix  = (int)((pt.X - m_Origin.m_View.X)/m_CellSize.m_View.Width);
			int iy  = (int)((pt.Y - m_Origin.m_View.Y)/m_CellSize.m_View.Height);			
			float px = (pt.X - m_Origin.m_View.X) % m_CellSize.m_View.Width;
			float py = (pt.Y - m_Origin.m_View.Y) % m_CellSize.m_View.Height;
			// An offset exactly half a cell rounds down, toward the lower grid line.
			if(px > m_CellSize.View.Width/2)
				ix++;
			else if(px <= -m_CellSize.View.Width/2)
				ix--;
			if(py > m_CellSize.View.Height/2)
				iy++;
			else if(py <= -m_CellSize.View.Height/2)
				iy--;
			return new PointF(m_Origin.m_View.X + ix * m_CellSize.m_View.Width, m_Origin.m_View.Y+iy*m_CellSize.m_View.Height);
		}

		/// <summary>Same as above but snaps model points.</summary> 
		public PointF SnapModelPoint(PointF pt)
		{
			if(!m_bSnap) return pt; 
			// This is the same rounding as SnapViewPoint, in model units, so model and view
			// snapping agree while the mapper keeps cell and origin in step.
			int ix  = (int)((pt.X - m_Origin.m_Model.X)/m_CellSize.m_Model.Width);
			int iy  = (int)((pt.Y - m_Origin.m_Model.Y)/m_CellSize.m_Model.Height);
			float px = (pt.X - m_Origin.m_Model.X) % m_CellSize.m_Model.Width;
			float py = (pt.Y - m_Origin.m_Model.Y) % m_CellSize.m_Model.Height;
			if(px > m_CellSize.Model.Width/2)
				ix++;
			else if(px <= -m_CellSize.Model.Width/2)
				ix--;
			if(py > m_CellSize.Model.Height/2)
				iy++;
			else if(py <= -m_CellSize.Model.Height/2)
				iy--;
			return new PointF(m_Origin.m_Model.X + ix * m_CellSize.m_Model.Width, m_Origin.m_Model.Y+iy*m_CellSize.m_Model.Height);
		}

		/// <summary>Resets this grid to default values.</summary> 
		public void Reset()
		{
			// set default values 
			m_bSnap			= false;
			m_bVisible		= false;
			m_GridStyle		= GridStyle.MajorMinorLines; 
			// Needs m_Document to be set. The default cell is 5 inches square, given in the
			// document's unit.
			NMeasureUnitConverter uc = m_Document.m_Manager.m_UnitConverter; 
			m_CellSize.Model= new SizeF(uc.ConvertX(MeasurementUnit.Inch,
				m_Document.m_MeasurementUnit,5),
				uc.ConvertX(MeasurementUnit.Inch,m_Document.m_MeasurementUnit,5)); 
			m_bShowOrigin	= false;  
			m_Origin.Model	= new PointF(0,0);  

			m_VertStripesFillEffect = new NFillEffect();
			m_VertStripesFillEffect.SetSolidColor(Color.LightGreen);
			m_VertStripesFillEffect.SetTransparencyPercent(50f);

			m_HorzStripesFillEffect = new NFillEffect();
			m_HorzStripesFillEffect.SetSolidColor(Color.LightBlue);
			m_HorzStripesFillEffect.SetTransparencyPercent(50f);

			m_MajorLine = new NLineProperties();
			m_MajorLine.Color = Color.Silver;
			m_MinorLine = new NLineProperties();
			m_MinorLine.Color = Color.Silver; 
			m_MinorLine.Pattern = LinePattern.Dot;

			// collections
			m_arrGridXCoords.Clear(); 
			m_arrGridYCoords.Clear();
		}
		#endregion 

		#region Public Properties
		/// <summary>Specifies whether user input should be snapped to grid lines</summary>
		[Category("General"),
		Description("Specifies whether user input should be snapped to grid lines")]
		public bool Snap
		{
			get
			{ 
				return m_bSnap;
			}
			set
			{ 
				m_bSnap			= value; 
			}
		}
			
		/// <summary>Determines whether the grid is visible or not</summary> 
		[Category("General"),
		Description("Determines whether the grid is visible or not")]
		public bool Visible
		{ 
			get
			{ 
				return m_bVisible;
			}
			set
			{
				m_bVisible		= value;
			}
		}



		/// <summary>Defines the style of the grid</summary>
		[Category("Appearance"),
		Description("Defines the style of the grid")]
		public GridStyle Style
		{ 
			get
			{ 
				return m_GridStyle;
			}
			set
			{ 
				m_GridStyle		= value; 
			}
		}
			
					
		/// <summary>Controls the cell size in model coordinates</summary>
		[Editor(typeof(NSizeEditor),typeof(System.Drawing.Design.UITypeEditor)),
		Category("Appearance"),
		Description("Controls the cell size in model coordinates")]
		public SizeF CellSize
		{ 
			get
			{
				return m_CellSize.Model;
			}
			set
			{ 
				// Returning on an equal value avoids recalculating the view transformations.
				if(m_CellSize.Model.Equals(value)) return; // no change
				if(value.Width<=0)
					throw new Exception("Cell width must be positive and non zero"); 
				if(value.Height<=0)
					throw new Exception("Cell height must be positive and non zero"); 
				m_CellSize.Model	= value;  
				// The view cell size and grid line positions come from the transformation update,
				// so the model value is set first.
				m_Document.m_View.UpdateTransformations(); 
			}
		}



		/// <summary>Controls the appearance of the major grid lines</summary> 
		[Category("Appearance"),
		Description("Controls the appearance of the major grid lines")]
		public NLineProperties MajorLines
		{
			get
			{ 
				return m_MajorLine;
			}
			set
			{
				m_MajorLine		= value; 
			}
		}

		/// <summary>Controls the appearance of the minor grid lines</summary> 
		[Category("Appearance"),
		Description("Controls the appearance of the minor grid lines")]
		public NLineProperties MinorLines
		{
			get
			{ 
				return m_MinorLine;
			}
			set
			{
				m_MinorLine		= value; 
			}
		}



		/// <summary>Controls the filling of the horizontal stripes</summary>
		[Category("Appearance"),
		Description("Controls the filling of the horizontal stripes")]
		public NFillEffect HorizontalStripes
		{
			get
			{ 
				return m_HorzStripesFillEffect;
			}
			set
			{ 
				m_HorzStripesFillEffect=value; 
			}
		}

		/// <summary>Controls the filling of the vertical stripes</summary>
		[Category("Appearance"),
		Description("Controls the filling of the vertical stripes")]
		public NFillEffect VerticalStripes
		{
			get
			{ 
				return m_VertStripesFillEffect;
			}
			set
			{ 
				m_VertStripesFillEffect=value; 
			}
		}



		/// <summary>
		/// Determines the visibility of the grid origin
		/// </summary>
		[Category("Origin"),
		Description("Determines the visibility of the grid origin")]
		public bool ShowOrigin
		{
			get
			{
				return m_bShowOrigin;
			}
			set
			{ 
				if(m_bShowOrigin==value) return;
				m_bShowOrigin	= value;
			}
		}
			
		/// <summary>Controls the position of the grid origin</summary> 
		[Editor(typeof(NPointEditor),typeof(System.Drawing.Design.UITypeEditor)),
		Category("Origin"),
		Description("Controls the position of the grid origin")]
		public PointF Origin
		{ 
			get
			{
				return m_Origin.Model;
			}
			set
			{ 
				if(value==m_Origin.Model) return;
				m_Origin.Model	= value;  
				// update grid rendering coordinates 
				CalculateGridViewCoords(); 
				m_Document.FireTransformationChange();
			}
		}
		#endregion 

		#region Internal Methods
		internal void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{ 
			// Only model values are converted; the view values are brought up to date by the next
			// OnTransformationChanged.
			conv.ConvertSize(ref m_CellSize.m_Model);
			conv.ConvertPoint(ref m_Origin.m_Model); 
		}

		/// <summary>
		/// The mapper must already hold the new transformation. Cell size and origin view values
		/// are refreshed before the grid coordinates, which use them.
		/// </summary>
		internal void OnTransformationChanged() 
		{
			m_CellSize.UpdateViewFromModel();
			m_Origin.UpdateViewFromModel(); 
			CalculateGridViewCoords(); 
		}

		// draw grid lines if view is greater than viewport zoom 
		internal void PaintBackground(Graphics g)
		{
			if(!m_bVisible) return; 
			CalculateGridPaint(g); 
			// Stripes come before major lines so the lines stay on top of the fill.
			switch(m_GridStyle)
			{
				case GridStyle.MajorLines:
					DrawMajorLines(g);
					break;
				case GridStyle.MajorDots:
					DrawMajorDots(g);
					break;
				case GridStyle.MajorMinorLines:
					DrawMajorLines(g);
					DrawMinorLines(g); 
					break;
				case GridStyle.Interlaced:
					DrawHorzStripes(g);
					DrawVertStripes(g);
					DrawMajorLines(g);
				break;
				case GridStyle.InterlacedHorizontally:
					DrawHorzStripes(g);
					DrawMajorLines(g);
				break;
				case GridStyle.InterlacedVertically:
					DrawVertStripes(g);
					DrawMajorLines(g); 
				break;
			}
			if(!m_bShowOrigin) return;
			// then draw the origin
			Pen p					= new Pen(Color.Blue,3);
			p.StartCap				= LineCap.ArrowAnchor;
			p.LineJoin				= LineJoin.Miter;
			p.EndCap				= LineCap.ArrowAnchor;
			// The axis arrows are three quarters of a cell long and point toward +x and +y.
			PointF x				= new PointF(m_Origin.m_View.X  + m_CellSize.m_View.Width*0.75f, m_Origin.m_View.Y);
			PointF y				= new PointF(m_Origin.m_View.X ,m_Origin.m_View.Y + m_CellSize.m_View.Height*0.75f);
			// An exception from DrawLines is swallowed, so the text labels below are still drawn.
			try 
			{ 
				g.DrawLines(p,new PointF[]{x,m_Origin.m_View,y});
			} 
			catch(Exception)
			{} 
			Font ft					= new Font("Arial",8);
			Brush br				= new SolidBrush(Color.Blue);
			g.DrawString("x+",ft,br,x);
			g.DrawString("y+",ft,br,y);
			g.DrawString("Origin ("+m_Origin.m_Model.X.ToString() +","+m_Origin.m_Model.Y.ToString() +")", 
				ft,br,new PointF(m_Origin.m_View.X +10,m_Origin.m_View.Y+10));
			g.DrawString("CellSize ("+m_CellSize.m_Model.Width.ToString() +","+m_CellSize.m_Model.Height.ToString() +")", 
				ft,br,new PointF(m_Origin.m_View.X +10,m_Origin.m_View.Y+23));
			g.DrawString("Units: "+ m_Document.m_MeasurementUnit.ToString(), 
				ft,br,new PointF(m_Origin.m_View.X +10,m_Origin.m_View.Y+36));
			br.Dispose();
			p.Dispose(); 
		}

		internal void DrawMajorDots(Graphics g) 
		{
			if(m_startColMajor==-1 || m_startRowMajor==-1) return;  
			Brush br				= new SolidBrush(m_MajorLine.Color);
			// Each dot is a square of the line width, centred on the intersection.
			float conThickness		= m_MajorLine.Width/2;  
			for(int col=m_startColMajor;col<m_arrGridXCoords.Count;col++)
			{
				for(int row=m_startRowMajor;row<m_arrGridYCoords.Count;row++)
				{
					float x			= (float)m_arrGridXCoords[col];
					float y			= (float)m_arrGridYCoords[row]; 
					// The row loop runs inside the column loop, so this skips only the current
					// point instead of breaking.
					if(x > m_rcPaint.Right) continue; // skip invisible stuff 
					if(y > m_rcPaint.Bottom) continue; // skip invisible stuff 
					g.FillRectangle(br,x-conThickness,y-conThickness, (float)m_MajorLine.Width, (float)m_MajorLine.Width);
				}
			}
			br.Dispose(); 
		}

		internal void DrawMajorLines(Graphics g)
		{
			if(m_startColMajor==-1 || m_startRowMajor==-1) return;  
			m_Document.m_Device.ActivateLineProperties(m_MajorLine,0); 
			float ax; 
			float by; 
			for(int col=m_startColMajor;col<m_arrGridXCoords.Count;col++)
			{
				ax				= (float)m_arrGridXCoords[col]; 
				// The coordinates are sorted, so the first line past the right edge ends the loop.
				if(ax > m_rcPaint.Right) break;
				m_Document.m_Device.Line.Render(ax,m_MajorOrigin.Y,ax,m_rcPaint.Bottom); 
			}
			for(int row=m_startRowMajor;row<m_arrGridYCoords.Count;row++)
			{
				by				= (float)m_arrGridYCoords[row];
				if(by > m_rcPaint.Bottom) break;
				m_Document.m_Device.Line.Render(m_MajorOrigin.X,by,m_rcPaint.Right,by);
			}
		}

		internal void DrawMinorLines(Graphics g)
		{		
			if(m_startColMajor==-1 || m_startRowMajor==-1) return;  
			m_Document.m_Device.ActivateLineProperties(m_MinorLine,0); 

			// Minor lines sit halfway between major lines, half a cell before each one.
			float wsz		= m_CellSize.View.Width/2;
			float hsz		= m_CellSize.View.Height/2; 
			float ax,by;
			for(int col=m_startColMajor;col<m_arrGridXCoords.Count;col++)
			{
				// Index 0 has no major line before it, so it has no minor line in front.
				if(col==0) continue; // no minor lines if within 
				ax				= (float)m_arrGridXCoords[col] -wsz; 
				// Half a cell back can fall left of the paint area even when the major line is
				// inside it.
				if(ax < m_rcPaint.Left) continue; // minor lines could be outside vp 
				if(ax > m_rcPaint.Right) continue; 
				m_Document.m_Device.Line.Render(ax,m_MinorOrigin.Y,ax,m_rcPaint.Bottom);
			}
			for(int row=m_startRowMajor;row<m_arrGridYCoords.Count;row++)
			{
				if(row==0) continue; // no minor lines if within 
				by				= (float)m_arrGridYCoords[row] - hsz;
				if(by < m_rcPaint.Top) continue; // minor lines could be outside vp 
				if(by > m_rcPaint.Bottom) continue; 
				m_Document.m_Device.Line.Render(m_MinorOrigin.X,by,m_rcPaint.Right,by);
			}
		}

		internal void DrawHorzStripes(Graphics g)
		{
			// restriping algorithm: select odd or even strip as per pattern then 
			// decrement till topleft of doc occurs and draw stripe things
			// change result -> continue iteration in reverse direction , increment

			//  6	2	6	2	6
			//  5	1	5	1	5
			//  4	0	4	0	4
			//  3	1	3	1	3
			//  2	2	2	2	2
			//  1	1	1	1	1  
			//  0	0	0	0	0
			// -1	1	-1	1	-1 ...
			// -2	2	-2	2 
	
			float currentOrig;
			float height				= m_CellSize.View.Height; 
			m_Document.m_Device.ActivateFillEffect(m_HorzStripesFillEffect); 
			// Both line slots are cleared so the stripe rectangles are filled without an outline.
			m_Document.m_Device.ActivateLineProperties(null,0);
			m_Document.m_Device.ActivateLineProperties(null,1);
			bool result					= true;  

			// go backwards horizontally from origin till top left boundary of doc 
			currentOrig					= m_Origin.m_View.Y;  
			// Stripes alternate from the origin outward. The stripe that starts at the origin is
			// filled, and every second one backwards. The loop runs one cell past the paint edge
			// so a stripe cut by the edge is still drawn.
			for(;currentOrig >= m_rcPaint.Y - height;currentOrig -= height)
			{
			 	if(result==true)
					DrawHorzStripe(g,currentOrig,currentOrig+height); 
				result = !result; // next 
			}
	  
			// now go forwards till bottom right bnd of doc 
			result						= false; 
			currentOrig					= m_Origin.m_View.Y + height;  
			for(;currentOrig <= m_rcPaint.Bottom + height;currentOrig += height)
			{
				if(result==true)
					DrawHorzStripe(g,currentOrig,currentOrig+height);
				result = !result; // next 
			}
		}

		internal void DrawVertStripes(Graphics g)
		{
			float currentOrig;
			float width					= m_CellSize.View.Width; 
			m_Document.m_Device.ActivateFillEffect(m_VertStripesFillEffect); 
			m_Document.m_Device.ActivateLineProperties(null,0);
			m_Document.m_Device.ActivateLineProperties(null,1);
			// go backwards horizontally from origin till top left boundary of doc 
			bool result					= true;  
			currentOrig					= m_Origin.m_View.X;  
			for(;currentOrig >= m_rcPaint.X - width; currentOrig -= width)
			{ 
				if(result==true)
					DrawVertStripe(g,currentOrig,currentOrig+width); 
				result = !result; // next 
			}
	  
			// now go forwards till bottom right bnd of doc 
			result						= false; 
			currentOrig					= m_Origin.m_View.X + width;  
			for(;currentOrig <= m_rcPaint.Right + width;currentOrig += width)
			{ 
				if(result==true)
					DrawVertStripe(g,currentOrig,currentOrig+width);
				result = !result; // next 
			}
		}

		internal void DrawHorzStripe(Graphics g,float fFrom,float fTo)
		{
			// The calibration rectangle spans the full document width, so the brush pattern stays
			// fixed to the stripe's true extent while the drawn rectangle is cut to the paint
			// area.
			RectangleF rcCalibrator		= 
				new RectangleF(m_Document.m_mvRect.View.X,fFrom,m_Document.m_mvRect.View.Width,fTo-fFrom); 
			if(fFrom < m_rcPaint.Top) fFrom = m_rcPaint.Top; 
			if(fTo > m_rcPaint.Bottom) fTo = m_rcPaint.Bottom; 

			NRectangle rc				= m_Document.m_Device.Rectangle; 
			rc.m_Rect.X					= m_MajorOrigin.X;
			rc.m_Rect.Y					= fFrom;
			rc.m_Rect.Width				= m_rcPaint.Right - m_MajorOrigin.X;
			rc.m_Rect.Height			= fTo-fFrom; 
			// fiddling with stripe rect was necessary because the stripe length must
			// be constant and stripe must be aligned with grid coordinates origin
			m_Document.m_Device.m_ActiveBrush.m_bUseCalibrationRectangle = true;
			m_Document.m_Device.m_ActiveBrush.m_rcCalibrationRectangle = rcCalibrator;
			rc.Render();
			// The flag is cleared after rendering so later fills using the shared brush aren't
			// calibrated to this stripe.
			m_Document.m_Device.m_ActiveBrush.m_bUseCalibrationRectangle = false;
		}

		internal void DrawVertStripe(Graphics g,float fFrom,float fTo)
		{		
			// The same as DrawHorzStripe, with the brush calibrated over the full document height.
			RectangleF rcCalibrator		= 
				new RectangleF(fFrom,m_Document.m_mvRect.View.Y,fTo-fFrom,m_Document.m_mvRect.View.Height); 
			if(fFrom < m_rcPaint.Left) fFrom = m_rcPaint.Left; 
			if(fTo > m_rcPaint.Right) fTo = m_rcPaint.Right;

			NRectangle rc				= m_Document.m_Device.Rectangle;
			rc.m_Rect.X					= fFrom;
			rc.m_Rect.Y					= m_MajorOrigin.Y; 
			rc.m_Rect.Width				= fTo-fFrom;
			rc.m_Rect.Height			= m_rcPaint.Bottom - m_MajorOrigin.Y;
			m_Document.m_Device.m_ActiveBrush.m_bUseCalibrationRectangle = true;
			m_Document.m_Device.m_ActiveBrush.m_rcCalibrationRectangle = rcCalibrator;
			rc.Render();
			m_Document.m_Device.m_ActiveBrush.m_bUseCalibrationRectangle = false;
		}

		// the following function calculates the grid coordinate structures 
		// given a drawing surface 
		internal void CalculateGridPaint(Graphics g)
		{	
			Rectangle  vrc			= Rectangle.Round(m_Document.GetClientRect()); 
			// calculate grid paint rect by getting the lvisible vp area and clipping it to vp rect 
			// when we clip, we need to calc the cell intersecting the new rectangle!
			RectangleF rcClip		= g.ClipBounds;
			float conThickness		= Math.Max(m_MajorLine.Width, m_MinorLine.Width); 
			// The clip is grown by the widest line plus one pixel, so a line whose centre sits
			// just outside the clip still paints its visible edge.
			conThickness++; // anti-aliasing isn't perfect, this avoid artifacts 
			rcClip.Inflate(conThickness,conThickness);
			Rectangle rcVisible		= Rectangle.Round(rcClip);

			// this fixes a bug with vp bigger than whole thing (when doing full refresh) where 
			// unconstrained paint rectangle could span beyond doc area which would produce endless
			// indexing of grid arrays & screwing up of calculations later 
			m_rcPaint				= Rectangle.Intersect(vrc,rcVisible); 

			// calculate starting indices in grid coordinates 
			// in case of body scroll top left of doc is not the same as scrolled top
			// left of view, indices change!
			m_startRowMajor			= -1; 
			m_startColMajor			= -1;  
			if(m_arrGridXCoords.Count!=0 && m_arrGridYCoords.Count!=0)
			{
				// Example: first Y coordinate 100, paint top 135, cell height 20 gives floor(1.75)
				// = 1, so drawing starts at the second row. A paint top above the first line gives
				// a negative value, which is clamped to 0.
				m_startRowMajor			= (int)Math.Floor((m_rcPaint.Y - (float)m_arrGridYCoords[0])/m_CellSize.View.Height); 
				m_startColMajor			= (int)Math.Floor((m_rcPaint.X - (float)m_arrGridXCoords[0])/m_CellSize.View.Width); 
				if(m_startRowMajor<0) m_startRowMajor =0; 
				if(m_startColMajor<0) m_startColMajor =0; 
			} 

			// horiz, vertical grid cell origin
			RectangleF rcDoc		= vrc;  
			CalculatePenOrigin(ref this.m_MajorOrigin, rcDoc, m_MajorLine);
			CalculatePenOrigin(ref this.m_MinorOrigin, rcDoc, m_MinorLine); 
		}

		/// <summary>
		/// Aligns the dash pattern's start to the document edge rather than the paint rectangle, so
		/// dotted lines don't shift as different regions are repainted. Example: paint X 37,
		/// document X 0 and pattern length 8 give 37 - 37 % 8 = 32.
		/// </summary>
		internal void CalculatePenOrigin(ref PointF ptOrigin, RectangleF rcDoc, NLineProperties lp) 
		{
			// horiz , vert grid origins
			float fPattern			= lp.GetPatternLength();
			ptOrigin.X				= m_rcPaint.X;
			ptOrigin.Y				= m_rcPaint.Y;
			// Solid lines have no pattern length, and the modulo would divide by zero.
			if(fPattern!=0)
			{
				ptOrigin.X			= ptOrigin.X - (ptOrigin.X-rcDoc.X) % fPattern; 
				ptOrigin.Y			= ptOrigin.Y - (ptOrigin.Y -rcDoc.Y) % fPattern;
			}		
		}

		/// <summary>
		/// Rebuilds the sorted view positions of every grid line inside the document bounds. It
		/// walks from the origin backwards and then forwards, so one line always passes through the
		/// origin even when the origin lies outside the bounds.
		/// </summary>
		internal void CalculateGridViewCoords()
		{	
			// clear collections 
			m_arrGridXCoords.Clear(); 
			m_arrGridYCoords.Clear();
			// A zero cell size would never move modeldim1, so both while loops would spin forever.
			if(m_CellSize.Model.Width==0 || m_CellSize.Model.Height==0)
				return; // avoid endless loops, yuk
			RectangleF modelbounds	= m_Document.Bounds;
			float modeldim1			= m_Origin.m_Model.X; 
			float viewdim1;  
			// loop till modeldim < doc bound and add indices to an array
			// then sort array to get coordinates in ascending order 
			while(modeldim1 >= modelbounds.Left)
			{ 
				// The origin may lie to the right of the document, so the backward walk counts
				// down without adding anything until it enters the bounds.
				if(!(modeldim1 > modelbounds.Right))
				{
					viewdim1		= m_Document.m_Mapper.Model2ViewX(modeldim1);
					// Positions are rounded to whole pixels so lines land on pixel boundaries and
					// equal cells keep equal spacing on screen.
					viewdim1		= (float)NSystem.Round(viewdim1); 
					m_arrGridXCoords.Add(viewdim1); 
				}
				modeldim1		-= m_CellSize.Model.Width; 
			}
			// The forward walk starts one cell past the origin, so the origin line is added only
			// once.
			modeldim1				= m_Origin.m_Model.X  + m_CellSize.Model.Width ; 
			// loop till modeldim < doc bound and add indices to an array
			// then sort array to get coordinates in ascending order 
			while(modeldim1 <= modelbounds.Right)
			{ 
				if(!(modeldim1 < modelbounds.Left))
				{
					viewdim1		= m_Document.m_Mapper.Model2ViewX(modeldim1); 
					viewdim1		= (float)NSystem.Round(viewdim1); 
					m_arrGridXCoords.Add(viewdim1); 
				}
				modeldim1		+= m_CellSize.Model.Width; 
			}

			// The Y passes reuse modeldim1 for the model values; viewdim2 holds the view values.
			modeldim1				= m_Origin.m_Model.Y;
			float viewdim2; 
			while(modeldim1 >= modelbounds.Top)
			{ 
				if(!(modeldim1 > modelbounds.Bottom))
				{
					viewdim2		= m_Document.m_Mapper.Model2ViewY(modeldim1); 
					viewdim2		= (float)NSystem.Round(viewdim2); 
					m_arrGridYCoords.Add(viewdim2); 
				}
				modeldim1		-= m_CellSize.Model.Height; 
			}

			modeldim1				= m_Origin.m_Model.Y + m_CellSize.Model.Height; 
			while(modeldim1 <= modelbounds.Bottom)
			{ 
				if(!(modeldim1 < modelbounds.Top))
				{
					viewdim2		= m_Document.m_Mapper.Model2ViewY(modeldim1);
					viewdim2		= (float)NSystem.Round(viewdim2); 
					m_arrGridYCoords.Add(viewdim2); 
				}
				modeldim1		+= m_CellSize.Model.Height; 
			}
			// The backward walk adds positions in descending order. Painting needs ascending
			// order, because it indexes from a start cell and stops at the first line past the
			// paint rectangle.
			m_arrGridXCoords.Sort();
			m_arrGridYCoords.Sort(); 
		}
		#endregion 
	} 
	
	#region Grid Editor
	/// <summary>This class is used when grid properties are edited. It is not meant 
	/// to be used as is by client code, so it is hidden from browsing. 
	/// </summary>	
	[EditorBrowsable(EditorBrowsableState.Never)] 
	internal class NGridEditor  : System.Drawing.Design.UITypeEditor 
	{ 

		/// <summary>Constructs an instance of the grid editor</summary>
		public NGridEditor	() : base()
		{
		}

		/// <summary>See base class. </summary>
		public override System.Drawing.Design.UITypeEditorEditStyle
			GetEditStyle(ITypeDescriptorContext context)
		{
			// indicates that we are displaying a form 
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}

		/// <summary>See base class.</summary>
		public override object EditValue(
			ITypeDescriptorContext context, 
			System.IServiceProvider provider, object inObj) 
		{
			// this editor handles a grid , use a NObjectForm to get result 
			NObjectForm form		= new NObjectForm(true);
			form.Text				= "Grid Editor";
			form.m_ObjectIn			= inObj; 
		
			// On cancel the original object is returned, so the grid is left unchanged.
			if(form.ShowDialog() == DialogResult.Cancel)
				return inObj;	// otherwise user has cancelled, return original
			return form.m_ObjectOut;  // and return object
		}
	} // end class NGridEditor 
	#endregion 
} // end namespace
