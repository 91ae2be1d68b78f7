/*
 * Holds a diagram document's view settings (view style, zoom percent, ruler and status bar
 * visibility) and turns changes to them into recomputed coordinate transformations. Each setter
 * that changes a value runs UpdateTransformations. That method computes the zoom factor, then the
 * model-to-view mapping rectangles, then the mappers and devices, and finally fires the document's
 * transformation-change event. In Page style the page object does the zoom and mapping work. A
 * nesting counter suppresses inner transformation updates, so a ruler edit produces a single
 * update. Document, page and manager references are not serialized and must be restored through
 * UpdateBackpointers before any setter or Reset runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using ZenlaRen.UIControls.Rulers;
using ZenlaRen.Utility;
using ZenlaRen.Geometry;
using System.Drawing.Design;

namespace ZenlaRen.Diagram
{
	[Serializable,
	Editor(typeof(NViewEditor), typeof(UITypeEditor))]	
	public class NView : ICloneable, ISerializable, INRebindable					
	{				
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NView() 
		{ 			
			// Defaults are Normal style, 100 percent zoom (factor 1.0), rulers and status bar
			// shown, margin painting off, and no suppression of transformation updates.
			m_ViewStyle = ViewStyle.Normal;
			m_fZoomFactor = 1.0f; 
			m_fZoomPercent = 100.0f; 
			m_bRulers = true;
			m_bPaintMargin = false;		
			m_bUpdateRulers = true;		
			m_nStopUpdateTransformations = 0;
			m_bStatusBar = true;			
		} 
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object Clone()
		{		
			// Copies the view by reflection, then rebinds the copy to the same parent, so it
			// refers to the same document, page and manager.
			NView v = (NView)(new NReflectorReplicator().Replicate(this));		
			v.UpdateBackpointers(m_Parent);		
			return v;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public NView(SerializationInfo info, StreamingContext context)
		{						
			// Only style, zoom percent, rulers and status bar are read back. The parameterless
			// constructor is not run, so m_fZoomFactor stays 0 and m_bUpdateRulers stays false
			// until they are set later; UpdateZoomFactor rebuilds the factor from the restored
			// percent.
			m_ViewStyle = (ViewStyle)(info.GetInt32("vs"));	
			m_fZoomPercent = info.GetSingle("zp");				
			m_bRulers = (bool)(info.GetBoolean("sr"));
			m_bStatusBar = (bool)(info.GetBoolean("ss"));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{			
			// These keys must match the ones read in the deserialization constructor; the style is
			// stored as its int value.
			info.AddValue("vs", (int)m_ViewStyle);			
			info.AddValue("zp", m_fZoomPercent);		
			info.AddValue("sr", m_bRulers);
			info.AddValue("ss", m_bStatusBar);			
		}	
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;		
			// Page and manager are taken from the document, so the parent chain must lead to an
			// NDocument.
			m_Document = (NDocument)(m_Parent.ConvertTo(typeof(NDocument)));		
			m_Page = m_Document.m_Page;
			m_Manager = m_Document.m_Manager;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{		
			m_Parent = null;
			m_Document = null;
		}	
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			NReflectorReplicator repl = new NReflectorReplicator();
			repl.CreateNonSerializedObjects(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual INRebindableParent GetParent()
		{		
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(INRebindableParent parent)
		{
			m_Parent = parent;
		}						
	
		// Lits of accessors/mutators

		[Category("View Components"),
		Description("Controls the visibility of the rulers when the document is displayed")]
		public bool ShowRulers 
		{ 
			get { return m_bRulers; } 			
			set { 
				if(m_bRulers == value)   //Important because when initializing this causes a redraw!
					return;

				m_bRulers = value; 				
				// m_Document must already be bound here; on a freshly deserialized view it is null
				// until UpdateBackpointers runs.
				m_Document.FireUpdateViewComponents();										
				UpdateTransformations(); 
				
			} 
		}			

		[Category("View Components"),
		Description("Controls the visibility of the status bar when the document is displayed")]
		public bool ShowStatusBar
		{ 
			get { return m_bStatusBar; } 			
			set { 				
				if(value == m_bStatusBar)
					return;

				m_bStatusBar = value;
				
				m_Document.FireUpdateViewComponents();
				UpdateTransformations(); 
			} 
		}							

		[Category("General"),
		Description("Determines the view style")]		
		public ViewStyle ViewStyle { 
			get { return m_ViewStyle; } 
			set { 
				if(m_ViewStyle == value)
					return;

				m_ViewStyle = value; 			
				UpdateTransformations();			
			} 
		}
					
		[Category("General"),
		Description("Controls the zoom percent")]						
		public float Zoom { 
			get 
			{
				return m_fZoomPercent;
			}
			set 
			{
				// There is no equality check, so assigning the same zoom still recomputes and
				// fires the transformation change.
				m_fZoomPercent = value; 			
				UpdateTransformations();			
			}
		}
		
		// End of accessors/mutators

		public void Reset()
		{
			// Restores the constructor defaults and fires both events even when nothing changed.
			m_ViewStyle = ViewStyle.Normal;
			m_bRulers = true;
			m_bStatusBar = true;
			m_fZoomFactor = 1.0f;
			m_fZoomPercent = 100.0f;

			m_Document.FireUpdateViewComponents();
			UpdateTransformations();
		}																
														
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void Paint(Graphics g)	
		{			
			// Returns at once unless called between StartPaintMargin and EndPaintMargin.
			if(!m_bPaintMargin)
				return;

			Rectangle rDest = Rectangle.Ceiling(g.VisibleClipBounds);

			Pen pen = new Pen(SystemColors.WindowText);
			pen.DashStyle = DashStyle.DashDotDot;			
			pen.Dispose();			
		}		

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void StartPaintMargin(Graphics g, RulerEventArgs e)
		{
			m_bPaintMargin = true;
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void EndPaintMargin()
		{
			m_bPaintMargin = false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateTransformations()					
		{
			// A non-zero counter means an update is already running or UpdateFromRulers is
			// applying ruler edits, so nested calls are skipped.
			if(m_nStopUpdateTransformations != 0)				
				return;

			m_nStopUpdateTransformations++;
				
			// Order matters: UpdateMappingRectangles reads m_fZoomFactor, so the factor is
			// computed first, and mappers and devices are refreshed last.
			UpdateZoomFactor();
			UpdateMappingRectangles();
			UpdateMappersAndDevices();

			m_nStopUpdateTransformations--;

			// Fired after the counter drops back to 0, so handlers that call UpdateTransformations
			// run it normally.
			m_Document.FireTransformationChange();						
		}				

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void UpdateFromRulers(RulerEventArgs e)
		{					
			// Suppresses transformation updates while the document or page applies the ruler
			// change. The counter goes from 0 to 1, any inner UpdateTransformations returns early,
			// then it goes back to 0 and one full update runs below.
			m_nStopUpdateTransformations++;

			switch(m_ViewStyle)
			{
				case ViewStyle.Normal:					
					m_Document.UpdateFromRulers(e);
					break;
				
				case ViewStyle.Page:					
					m_Document.m_Page.UpdateFromRulers(e);
					break;
			}

			m_nStopUpdateTransformations--;
			UpdateTransformations();
			// Repaints through the document manager once the new transformations are in place.
			m_Document.m_Manager.Refresh();
		}

		internal void UpdateZoomFactor()						
		{			
			switch(m_ViewStyle)
			{
				case ViewStyle.Normal:
					// Converts percent to factor, e.g. 150 becomes 1.5. Page style leaves the
					// factor to the page.
					m_fZoomFactor = (m_fZoomPercent / 100.0f);
					break;

				case ViewStyle.Page:
					m_Page.UpdateZoomFactor();										
					break;
			}
		}

		internal void UpdateMappingRectangles()
		{
			// The model rectangle always mirrors the document bounds, whatever the style.
			m_Document.m_mvRect.m_Model = new NGRectangle(m_Document.m_Bounds.Location, m_Document.m_Bounds.Size);

			switch(m_ViewStyle)
			{
				case ViewStyle.Normal:
				{										
					float fXScaleFactor = 0.0f, fYScaleFactor = 0.0f;
					// Gets the pixels per document measurement unit in x and y from the manager's
					// unit converter.
					m_Document.m_Manager.m_UnitConverter.GetScalingToPixels(m_Document.m_MeasurementUnit, ref fXScaleFactor, ref fYScaleFactor);									
					
					// Gives the view size in pixels with the origin fixed at 0,0. For example, a
					// document 10 units wide at zoom factor 1.5 with 20 pixels per unit gives a
					// view 300 pixels wide.
					m_Document.m_mvRect.m_View = new NGRectangle(
						0.0f, 
						0.0f, 
						m_Document.m_Bounds.Width * m_fZoomFactor * fXScaleFactor, 
						m_Document.m_Bounds.Height * m_fZoomFactor * fYScaleFactor);															
					break;												
				}
				case ViewStyle.Page:									
					m_Page.UpdateMappingRectangles();
					break;												
			}			
		}
		
		internal void UpdateMappersAndDevices()
		{						
			// Both can-paint flags are cleared before rebuilding. The document's mappers are
			// always updated; the page's are updated only in Page style.
			m_Page.m_bCanPaint = false;
			m_Document.m_bCanPaint = false;
			m_Document.UpdateMappersAndDevices();

			if(m_ViewStyle == ViewStyle.Page)
				m_Page.UpdateMappersAndDevices();					
		}

		// Private members

		internal ViewStyle m_ViewStyle;		

		/// <summary>
		/// This is the persisted zoom setting; m_fZoomFactor is derived from it and not serialized.
		/// </summary>
		internal float m_fZoomPercent;
		[NonSerialized][NChildField]
		internal float m_fZoomFactor;

		internal bool m_bRulers;		
		internal bool m_bStatusBar;
		
		[NonSerialized][NChildField]
		internal bool m_bPaintMargin;

		[NonSerialized][NChildField]
		internal bool m_bUpdateRulers;
		/// <summary>
		/// A nesting counter, not a flag: UpdateTransformations does its work only when it is 0.
		/// </summary>
		[NonSerialized][NChildField]
		internal int  m_nStopUpdateTransformations;

		/// <summary>
		/// Back references are not serialized; UpdateBackpointers restores them after loading or
		/// cloning.
		/// </summary>
		[NonSerialized]
		internal NDocument m_Document;
		[NonSerialized]
		internal NPage m_Page;
		[NonSerialized]
		internal NDocumentManager m_Manager;
		[NonSerialized]
		internal INRebindableParent m_Parent;
	}					
}
