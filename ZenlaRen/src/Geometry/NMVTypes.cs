/*
 * Pairs geometric values in two coordinate spaces, model and view, and keeps each pair consistent
 * through a shared NMVMapper. Setting either side recomputes the other through the mapper, unless
 * updates are suspended or no mapper is attached. Translation instead shifts both sides by
 * separately supplied deltas. The abstract base holds the mapper, the suspend flag and the
 * measurement unit, and it drives unit changes by preparing the converter and letting each
 * subclass convert its model values. The point, point-list, rectangle and size classes differ in
 * what they store and how they convert it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Microsoft.Win32;


using ZenlaRen.Utility;


namespace ZenlaRen.Geometry
{
	//===============================================
	[Serializable()]
	internal class  NMVPoint: NMVBase
	{
		/// <summary>
		/// These hold the same point in model and view coordinates. They agree only after a setter
		/// or one of the update methods has run.
		/// </summary>
		internal		PointF						m_Model;
		internal		PointF						m_View;

        //---------------------
        public NMVPoint(NMVMapper mapper, MeasurementUnit unit)
            : base(mapper, unit)
        {
        }

        public NMVPoint() { }

		//---------------------
		public PointF Model
		{
			get
			{
				return m_Model;
			}
			set
			{
				// Assigning an equal value returns early, so the view is not recomputed.
				if(m_Model == value) return;
				m_Model	= value;	
				UpdateViewFromModel();
			}
		}

		public PointF View
		{
			get
			{
				return m_View;
			}
			set
			{
				if(m_View == value) return;
				m_View	= value;
				UpdateModelFromView();
			}
		}

		//-----------------------
		public void Translate(NMVTranslateInfo info)
		{
			// Both sides are shifted without the mapper, so the caller must supply view deltas
			// that match the model deltas or the pair no longer corresponds.
			m_Model.X += info.m_dx;
			m_Model.Y += info.m_dy;

			m_View.X += info.m_dxView;
			m_View.Y += info.m_dyView;
		}

		//-------------------------
		public override void UpdateModelFromView()
		{
			// This is skipped while updates are suspended or no mapper is attached, for example
			// after deserialization, and the model then keeps its old value.
			if(m_bSuspendUpdate || m_Mapper == null) return;
            
            m_Model	= m_Mapper.View2Model(m_View);
		}

		//-------------------------
		public override void UpdateViewFromModel()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;
			m_View = m_Mapper.Model2View(m_Model);
		}

		//-------------------------
		public override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
            // Only the model point is converted, in place through the ref. The view point is
            // unchanged, and the base call then records the new unit.
            conv.ConvertPoint(ref m_Model);

			base.OnMeasurementUnitChanged(conv);
		}
	} // end of class NMVPoint



	//===============================================
	[Serializable()]
	internal class NMVPointCollection : NMVBase
	{
		/// <summary>
		/// These are parallel lists of PointF: index i in both lists holds the same point in model
		/// and view space. Every mutator changes both lists, so their lengths stay equal.
		/// </summary>
		internal		NArrayList					m_ModelPoints;
		internal		NArrayList					m_ViewPoints;

        //---------------------
        public NMVPointCollection(NMVMapper mapper, MeasurementUnit unit)
            : base(mapper, unit)
        {
            m_Mapper = mapper;
            m_ModelPoints = new NArrayList(typeof(PointF));
            m_ViewPoints = new NArrayList(typeof(PointF));
        }

        public NMVPointCollection()
        {
            m_ModelPoints = new NArrayList(typeof(PointF));
            m_ViewPoints = new NArrayList(typeof(PointF));
        }

		//------------------------
		public int Count
		{
            get
            {
                return m_ModelPoints.Count;
            }
		}

		//--------------------------
		public void AddModel(PointF pt) 
		{
			// Requires an attached mapper, because the view point is computed from the new model
			// point here.
			m_ModelPoints.Add(pt);
			m_ViewPoints.Add(m_Mapper.Model2View(pt));
		}

		//--------------------------
		public void AddView(PointF pt)
		{
			m_ViewPoints.Add (pt);
			m_ModelPoints.Add(m_Mapper.View2Model(pt));
		}

		//-------------------------
		public void InsertModel(int index, PointF pt)
		{
			m_ModelPoints.Insert(index, pt);
			m_ViewPoints.Insert (index, m_Mapper.Model2View(pt));
		}
		//-------------------------
		public void InsertView(int index, PointF pt)
		{
			m_ViewPoints.Insert(index, pt);
			m_ModelPoints.Insert(index, m_Mapper.View2Model(pt));
		}
		//-------------------------
		public void SetModel(int index, PointF pt)
		{
			m_ModelPoints[index]	= pt;
			m_ViewPoints[index]		= m_Mapper.Model2View(pt);
		}
		//-------------------------
		public void SetView(int index, PointF pt)
		{
			m_ViewPoints[index]		= pt;
			m_ModelPoints[index]	= m_Mapper.View2Model(pt);
		}

		//--------------------------------------
		public PointF GetView(int index)
		{
			return (PointF) m_ViewPoints[index];
		}

		//--------------------------------------
		public PointF GetModel(int index)
		{
			return (PointF) m_ModelPoints[index];
		}

		//--------------------
		public void RemoveAt(int index)
		{
			m_ModelPoints.RemoveAt (index);
			m_ViewPoints.RemoveAt(index);
		}

		//--------------------
		public void Clear()
		{
			m_ModelPoints.Clear();
			m_ViewPoints.Clear();
		}

		//--------------------
		public void Reverse()
		{
			// Swaps points from both ends toward the middle. Because i starts at 1 and j at
			// Count-2, the first and last points keep their places. Example: with 5 points only
			// indices 1 and 3 swap, and the loop stops when i and j both reach 2.
			for(int i=1, j=Count-2; i <j; i++, j--)
			{
				PointF ptModel = (PointF) m_ModelPoints[i];
				PointF ptView  = (PointF) m_ViewPoints[i];

				m_ModelPoints[i] = m_ModelPoints[j];
				m_ViewPoints[i] = m_ViewPoints[j];

				m_ModelPoints[j] = ptModel;
				m_ViewPoints[j]  = ptView;
			}
		}

		//--------------------
		public void MirrorViewHV()
		{
			// Needs at least one point. The mirror line runs from the first view point to the
			// last.
			int iCount	= m_ViewPoints.Count;
			PointF pt1	= (PointF) m_ViewPoints[0];
			PointF pt2	= (PointF) m_ViewPoints[iCount-1];

			float dMajorAngle = (float) Math.Atan2 (pt2.Y - pt1.Y, pt2.X - pt1.X);

			// Only even indices from 2 up to Count-2 are mirrored, and only in the view list. The
			// model list keeps its old values until UpdateModelFromView runs.
			for(int i = 2; i < iCount-1; i+=2)
			{
				PointF ptView	= (PointF) m_ViewPoints[i];

				// distance from pt1 to ptView
				float fDistPt1PtView = (float)Math.Sqrt((ptView.X - pt1.X)*(ptView.X - pt1.X) + (ptView.Y - pt1.Y)*(ptView.Y - pt1.Y));

				// angle betw  [pt1, ptView] and X axis
				float fAngle = (float) (Math.Atan2(ptView.Y-pt1.Y, ptView.X-pt1.X));

				// angle betw  [pt1, ptView] and major line
				float fAngleWithMajor =  dMajorAngle - fAngle;					

				// ptView is mirrored across the major line
				ptView.X =  (float) Math.Cos (dMajorAngle+fAngleWithMajor) *fDistPt1PtView + pt1.X;
				// The new angle is major + (major - fAngle), which equals 2*major - fAngle, the
				// reflection of the point's direction across the line. Example: pt1 (0,0) and pt2
				// (10,0) give a major angle of 0, so (3,4) becomes (3,-4).
				ptView.Y =  (float) Math.Sin (dMajorAngle+fAngleWithMajor) *fDistPt1PtView + pt1.Y;

				m_ViewPoints[i] = ptView;
			}
		}

		//-------------------------------
		public void Translate(NMVTranslateInfo info)
		{
			// translate all points
			for(int i = 0; i < m_ModelPoints.Count; i++)
			{
				// Each list gets its own pair of deltas, and the mapper is not involved.
				m_ModelPoints[i] = new PointF (((PointF)m_ModelPoints[i]).X+info.m_dx, ((PointF)m_ModelPoints[i]).Y+info.m_dy);
				m_ViewPoints[i]  = new PointF (((PointF)m_ViewPoints[i]).X + info.m_dxView, ((PointF)m_ViewPoints[i]).Y + info.m_dyView);
			}
		}

		//----------------------
		public override void UpdateModelFromView()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

			// Recomputes every model point from its view point, which relies on both lists having
			// the same length.
			for(int i = 0; i < m_ViewPoints.Count; i++)
				m_ModelPoints[i] = m_Mapper.View2Model((PointF)m_ViewPoints[i]);
		}

		//----------------------
		public override void UpdateViewFromModel()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

			for(int i = 0; i < m_ModelPoints.Count; i++)
				m_ViewPoints[i] = m_Mapper.Model2View((PointF) m_ModelPoints[i]);
		}

		//-------------------------
		public override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// change all model points
			for(int i = 0; i < m_ModelPoints.Count; i++)
			{
				// PointF is a struct, so it is copied out, converted by ref and then written back
				// into the list.
				PointF pf = (PointF) m_ModelPoints[i];

				conv.ConvertPoint(ref pf);

				m_ModelPoints[i] = pf;
			}

			base.OnMeasurementUnitChanged(conv);
		}

	} //end of class NMVPointCollection



	//===============================================
	[Serializable()]
	internal class NMVRectangle: NMVBase
	{
		/// <summary>
		/// Model and view rectangles are held in NGRectangle wrappers and read and written through
		/// RectF.
		/// </summary>
		internal		NGRectangle					m_Model;
		internal		NGRectangle					m_View;


        //---------------------
        public NMVRectangle(NMVMapper mapper, MeasurementUnit unit)
            : base(mapper, unit)
        {
            m_Model = new NGRectangle();
            m_View = new NGRectangle();
        }

        public NMVRectangle()
        {
            m_Model = new NGRectangle();
            m_View = new NGRectangle();
        }

		//--------------------
		public RectangleF Model
		{
			get
			{
                return m_Model.RectF;
			}
			set
			{
                // An equal value returns early; otherwise the view rectangle is recomputed from
                // the new model rectangle.
                if (m_Model.RectF == value) return;
                m_Model.RectF = value;
				UpdateViewFromModel();
			}
		}

		//--------------------
		public RectangleF View
		{
			get
			{
				return m_View.RectF;
			}
			set
			{
				if(m_View.RectF == value) return;
				m_View.RectF = value;
				UpdateModelFromView();
			}
		}

		//-----------------------
		public void Translate(NMVTranslateInfo info)
		{
			m_Model.Translate(info.m_dx, info.m_dy);

			m_View.Translate(info.m_dxView, info.m_dyView);
		}

		//-----------------------
		public void InflateView(float x, float y)
		{
			// The view is inflated first and the model is then derived from it. With updates
			// suspended or no mapper, the model stays unchanged.
			m_View.Inflate(x, y);
			UpdateModelFromView();
		}

		//-----------------------
		public void InflateModel(float x, float y)
		{
			m_Model.Inflate(x, y);
			UpdateViewFromModel();
		}

		//-----------------------
		public override void UpdateModelFromView()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

            // The location is mapped through the inverse matrix, and the size is divided by the
            // scale.
            m_Model.RectF = m_Mapper.View2Model(m_View.RectF);
		}

		//-----------------------
		public override void UpdateViewFromModel()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

			m_View.RectF = m_Mapper.Model2View(m_Model.RectF);
		}

		//-------------------------
		public override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
            // RectF is passed by ref, so it is converted in place inside the NGRectangle.
            conv.ConvertRect(ref m_Model.RectF);

			base.OnMeasurementUnitChanged(conv);
		}

	} // end of class NMVRectangle



	//===============================================
	[Serializable()]
	internal class NMVSize: NMVBase
	{
		internal		SizeF						m_Model;
		internal		SizeF						m_View;


        //---------------------
        public NMVSize(NMVMapper mapper, MeasurementUnit unit)
            : base(mapper, unit)
        {
        }

        public NMVSize() { }

		//--------------------
		public SizeF Model
		{
			get
			{
				return m_Model;
			}
			set
			{
				if(m_Model == value) return;
				m_Model = value;
				UpdateViewFromModel();
			}
		}

		//--------------------
		public SizeF View
		{
			get
			{
				return m_View;
			}
			set
			{
				if(m_View == value) return;
				m_View = value;
				UpdateModelFromView();
			}
		}

		//-----------------------
		public override void UpdateModelFromView()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

			// Sizes are converted by scale alone, so the mapper's origins have no effect here.
			m_Model = m_Mapper.View2Model(m_View);
		}

		//-----------------------
		public override void UpdateViewFromModel()
		{
			if(m_bSuspendUpdate || m_Mapper == null) return;

			m_View = m_Mapper.Model2View(m_Model);
		}

		//-------------------------
		public override void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			conv.ConvertSize(ref m_Model);

			base.OnMeasurementUnitChanged(conv);
		}

	} // end of class NMVSize	


	//===============================================
	[Serializable()]
	internal abstract class NMVBase: ICloneable
	{
        /// <summary>
        /// When this is true the update methods return at once, so setters change only one side. A
        /// later update call is needed to bring the pair back in line.
        /// </summary>
        internal bool m_bSuspendUpdate;
        internal MeasurementUnit m_MeasurementUnit;
        /// <summary>
        /// The mapper is excluded from serialization, so a deserialized object starts without one
        /// and does not sync until m_Mapper is assigned.
        /// </summary>
        [NonSerialized]
        internal NMVMapper m_Mapper;

        public abstract void UpdateModelFromView();
        public abstract void UpdateViewFromModel();

        //---------------------
        public NMVBase()
        {
            m_Mapper = null;
            m_bSuspendUpdate = false;
            // Without a mapper the object starts in pixel units, and no mapping happens until
            // m_Mapper is set.
            m_MeasurementUnit = MeasurementUnit.Pixel;
        }

		//---------------------
		public NMVBase(NMVMapper mapper, MeasurementUnit unit)
        {
            m_Mapper            = mapper;
            m_bSuspendUpdate    = false;
            m_MeasurementUnit   = unit;
        }

		//----------------
		public object Clone()
		{
			NMVBase clone		= (NMVBase) new NReflectorReplicator().Replicate(this);
			
            // the mapper is shared among several objects,
            // so the clone keeps the same instance
			clone.m_Mapper		= m_Mapper; 
			
			return clone;
		}

		//----------------------------------
        public bool SuspendUpdate
		{
			get
			{
				return m_bSuspendUpdate;
			}
			set
			{
				m_bSuspendUpdate = value;
			}
		}

		//----------------------------------
		public void UpdateMeasurementUnit(MeasurementUnit newMU, NMeasureUnitConverter conv)
		{
			// The same unit returns early and leaves the converter's state untouched.
			if(newMU == m_MeasurementUnit) return;
			
			// The converter's current conversion is saved here and restored after the subclass has
			// run, so callers see it unchanged afterward.
			conv.StoreConvertion();
			
			// The conversion goes from the unit stored here to the new one, and subclasses convert
			// their model values in OnMeasurementUnitChanged while this setting holds.
			conv.SetConvertion(m_MeasurementUnit, newMU);  // this modifies global state of conv. object
			OnMeasurementUnitChanged(conv);

			conv.RestoreConvertion();
		}

		//-------------------------
		public virtual void OnMeasurementUnitChanged(NMeasureUnitConverter conv)
		{
			// Takes the target unit from the converter, so overrides must call this while the
			// conversion set by UpdateMeasurementUnit is still active. Each override here calls it
			// after converting.
			m_MeasurementUnit = conv.MeasureTo;
		}

	} // end of class NMVBase


	//===============================================
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    public class NMVTranslateInfo
	{
		// Model values
		public		float							m_dx;
		public		float							m_dy;
		public	Matrix							m_matrix;


		// View (Control ) values
		public		float							m_dxView;
		public		float							m_dyView;
		public	Matrix							m_matrixView;

		/// <summary>
		/// Starts with zero deltas and identity matrices, so an instance left unchanged translates
		/// nothing.
		/// </summary>
		public NMVTranslateInfo()
		{
			m_dx		= m_dy		= 0.0f;
			m_dxView	= m_dyView	= 0.0f;

			m_matrix		= new Matrix();
			m_matrixView	= new Matrix();
		}
	} // endof class NMVTranslateInfo


}
