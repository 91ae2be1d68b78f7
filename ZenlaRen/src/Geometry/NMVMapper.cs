/*
 * Keeps an affine mapping between a model rectangle and a view rectangle, and converts points,
 * sizes and rectangles in both directions. UpdateMapper must run first. It stores both rectangles,
 * derives a scale for each axis, and builds the forward matrix and its inverse. Before that call
 * both matrices are identity and the scales are zero. Points go through the matrices, while sizes
 * use only the scale factors and so ignore the origins. All point conversions share one static
 * one-element buffer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Design;


using ZenlaRen.Utility;


namespace ZenlaRen.Geometry
{
	//======================================================
	public class NMVMapper
	{
		// model -> view mapping: view coords = m_M2V(model coords)
		// view -> model mapping: model coords = m_V2M(view coords)
        internal	RectangleF		m_rcModel;
        internal	RectangleF		m_rcView;	

        internal	Matrix		m_M2V;
        internal	Matrix		m_V2M;

        internal	float			m_fScaleX;
        internal	float			m_fScaleY;

        private		static PointF[]						s_Point	= { new PointF(0, 0) };

		// -----------------------
		public NMVMapper()
		{
			m_M2V		= new Matrix();
			m_V2M		= new Matrix();

			m_rcModel	= new RectangleF(0,0,0,0);
			m_rcView	= new RectangleF(0,0,0,0);
			
		}

        //-----------------------
        static NMVMapper()
        {
            s_Point = new PointF[1];
        }

        //-----------------------
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateMapper(RectangleF rcModel, RectangleF rcView)
		{
			m_rcModel	= new RectangleF(rcModel.Location, rcModel.Size);
			m_rcView	= new RectangleF(rcView.Location, rcView.Size);

            m_M2V.Reset();
            m_V2M.Reset();

            // These are view units per model unit on each axis. A model rectangle of zero width or
            // height makes them infinite or NaN.
            m_fScaleX	= m_rcView.Width / m_rcModel.Width;
            m_fScaleY	= m_rcView.Height / m_rcModel.Height;

            // Translate and Scale prepend by default, so a point is first shifted by the negative
            // model origin, then scaled, then moved to the view origin. Example: model
            // (10,20,100,50) and view (0,0,200,100) give scale 2, and model point (60,45) becomes
            // (50,25) and then (100,50).
            m_M2V.Translate(m_rcView.X, m_rcView.Y);
            m_M2V.Scale(m_fScaleX, m_fScaleY);
            m_M2V.Translate(-m_rcModel.X, -m_rcModel.Y);


            // The inverse is built from a copy, so m_M2V itself is never inverted.
            m_V2M = m_M2V.Clone();
            m_V2M.Invert();
		}

        //----------------------
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        public float GetMaxScaleFactor(NMeasureUnitConverter conv, MeasurementUnit curMU)
        {
            float zoomX = conv.GetScaleX(curMU, MeasurementUnit.Inch);
            float zoomY = conv.GetScaleY(curMU, MeasurementUnit.Inch);

            // Scale expressed in pixels per inch and normalized against 96 DPI, so 100 % zoom on a
            // 96 DPI surface returns 1 in any unit, 200 % returns 2 and a 300 DPI export 3.125.
            float x = (m_fScaleX / zoomX) / 96.0f;
            float y = (m_fScaleY / zoomY) / 96.0f;

            // The larger axis wins, so a non-uniform mapping reports its stronger zoom.
            return Math.Max(x, y);
        }

        //----------------------
        public PointF Model2View(PointF ptModel)
		{
			s_Point[0] = ptModel;
			m_M2V.TransformPoints(s_Point);
			return s_Point[0];
		}

		//------------------------------------------
		public SizeF Model2View(SizeF sizeModel)
		{
			// Sizes are scaled without the origin offset, since a width or height is a difference
			// between two points.
			return new SizeF(sizeModel.Width * m_fScaleX, sizeModel.Height * m_fScaleY);
		}

		//------------------------------------------
		public RectangleF Model2View(RectangleF rcModel)
		{
            return new RectangleF(Model2View(rcModel.Location), Model2View(rcModel.Size));
		}

		//-------------------------
		public float Model2ViewX(float x)
		{
			// Only X is written, so the Y passed to the transform is whatever the shared buffer
			// last held. The X result does not depend on it, because the matrix has no rotation or
			// shear.
			s_Point[0].X = x;
			return Model2View(s_Point[0]).X;
		}

		//-------------------------
		public float Model2ViewY(float y)
		{
			s_Point[0].Y = y;
			return Model2View(s_Point[0]).Y;
		}
 
		//---------------------
		public PointF View2Model(PointF ptView)
		{
			s_Point[0] = ptView;
			m_V2M.TransformPoints(s_Point);
			return s_Point[0];
		}

		//------------------------------------------
		public SizeF View2Model(SizeF sizeView)
		{
			// Divides by the forward scale. Before UpdateMapper has run the scale is zero, so the
			// results are infinite or NaN.
			return new SizeF(sizeView.Width / m_fScaleX, sizeView.Height / m_fScaleY);
		}

		//------------------------------------------
		public RectangleF View2Model(RectangleF rcView)
		{
			return new RectangleF(View2Model(rcView.Location), View2Model(rcView.Size));
		}

		//-------------------------
		public float View2ModelX(float x)
		{
			s_Point[0].X = x;
			return View2Model(s_Point[0]).X;
		}

		//-------------------------
		public float View2Model(float y)
		{
			// Only Y is written and only Y is returned. The leftover X in the shared buffer does
			// not affect the Y result.
			s_Point[0].Y = y;
			return View2Model(s_Point[0]).Y;
		}

	} // endof class NMVMapper

}
