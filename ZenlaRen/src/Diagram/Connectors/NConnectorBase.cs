/*
 * Shapes connector ends. Each shape is drawn in a fixed model rectangle by an override of
 * CreatePathsInModelView, as a GraphicsPath, as paired line points, or both. RecreatePath maps
 * that geometry onto the diagram with one matrix built from location, angle and size. It also maps
 * the model link point to m_ptLinkConnection. GeneratePreviewPaths does the same mapping without
 * rotation. GetBounds then measures the mapped geometry.
 */
namespace ZenlaRen.Diagram.Connectors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
	
    //
    // NConnectorBase class
    // --------------------------------------------------------------------------
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NConnectorBase
    {
        #region Construction

        [EditorBrowsable(EditorBrowsableState.Never)]
        public NConnectorBase()
        {
            m_ptLinkConnection = new PointF(0.0F, 0.0F);
            // The link point (1,0) is the middle of the right edge and the rotation point (-1,0)
            // the middle of the left edge of the rectangle set below.
            m_ptModelViewLinkConnection = new PointF(1.0F, 0.0F);
            m_ptModelViewRotationPoint = new PointF(-1.0F, 0.0F);
            m_ModelViewRect = new RectangleF(-1.0F, -1.0F, 2.0F, 2.0F);
        }

        #endregion

        #region Public fields

        /// <summary>
        /// Angle in radians; RecreatePath converts it to degrees, so pi/2 becomes 90.
        /// </summary>
        public float m_fAngle;
        /// <summary>
        /// Target size; it is divided by the model rectangle size to give the scale factors.
        /// </summary>
        public float m_fWidth;
        public float m_fHeight;

        public PointF m_ptLocation;
        public GraphicsPath m_Path;
        /// <summary>
        /// Endpoints of separate segments, read two at a time; null for shapes made only of a path.
        /// </summary>
        public PointF[] m_arrLinePoints;

        #endregion
		
        #region Internal methods

        /// <summary>
        /// Matrix calls prepend, so a point is first shifted by the negated rotation point, then
        /// scaled, rotated and moved to m_ptLocation. With width 10, angle 0 and location (50,20),
        /// the link point (1,0) becomes (2,0), then (10,0), then (60,20).
        /// </summary>
        public virtual void RecreatePath()
        {
            Matrix matrix = new Matrix();

            // create local model view path
            CreatePathsInModelView();

            // translate to location
            matrix.Translate(m_ptLocation.X, m_ptLocation.Y);

            // rotate
            float fAngle = (float)(m_fAngle * 180.0F / (System.Math.PI)); // from radians to degrees
            matrix.Rotate(fAngle);

            // scale
            float fScallex = m_fWidth / m_ModelViewRect.Width;
            float fScaley = m_fHeight / m_ModelViewRect.Height;
            matrix.Scale(fScallex, fScaley);

            // translate to offset rotate-translation of model space
            matrix.Translate(-m_ptModelViewRotationPoint.X, -m_ptModelViewRotationPoint.Y);

            // transform path
            if (m_Path != null)
            {
                // Transform changes the path in place, so each override must rebuild its geometry
                // in CreatePathsInModelView before this runs.
                m_Path.Transform(matrix);
            }
            if (m_arrLinePoints != null)
            {
                matrix.TransformPoints(m_arrLinePoints);
            }
            PointF[] ptConnection = {new PointF(m_ptModelViewLinkConnection.X, m_ptModelViewLinkConnection.Y)};
            matrix.TransformPoints(ptConnection);
            // This is where a link attaches; only this method updates it.
            m_ptLinkConnection = ptConnection[0];
            matrix.Dispose();
        }

        public virtual void CreatePathsInModelView()
        {
        }

        internal RectangleF GetBounds()
        {
            RectangleF boundsRect;
            boundsRect = new RectangleF();

            if (m_Path != null)
            {
                boundsRect = m_Path.GetBounds();
            }
            if (m_arrLinePoints != null)
            {
                // Each pair of points forms one segment; an odd last point is left out.
                int i, nPoints = m_arrLinePoints.GetLength(0) / 2;
                int j;

                for (i = 0, j = 0; i < nPoints; i++, j += 2)
                {
                    PointF p1 = m_arrLinePoints[j];
                    PointF p2 = m_arrLinePoints[j+1];

                    RectangleF lineRect = new RectangleF(
                        System.Math.Min(p1.X, p2.X),
                        System.Math.Min(p1.Y, p2.Y),
                        System.Math.Abs(p1.X-p2.X),
                        System.Math.Abs(p1.Y-p2.Y));

                    // With no path, the first segment seeds the bounds so the empty rectangle at
                    // (0,0) is not merged in.
                    if (i == 0 && m_Path == null)
                    {
                        boundsRect = lineRect;
                    }
                    else
                    {
                        boundsRect = RectangleF.Union(boundsRect, lineRect);
                    }
                }
            }

            return boundsRect;
        }

        /// <summary>
        /// Applies an extra matrix to the current geometry but leaves m_ptLinkConnection unchanged.
        /// </summary>
        internal void Transform(Matrix matrix)
        {
            if (m_Path != null)
            {
                m_Path.Transform(matrix);
            }
            if (m_arrLinePoints != null)
            {
                matrix.TransformPoints(m_arrLinePoints);
            }
        }

        /// <summary>
        /// Skips rotation and the rotation-point shift, so the model rectangle is centred on
        /// m_ptLocation. Width 20 and height 10 at (30,30) span (20,25) to (40,35).
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void GeneratePreviewPaths()
        {
            // create local model view path
            CreatePathsInModelView();

            // create matrix for previewing
            Matrix matrix = new Matrix();

            // translate to location
            matrix.Translate(m_ptLocation.X, m_ptLocation.Y);

            // scale
            float fScallex = m_fWidth / m_ModelViewRect.Width;
            float fScaley = m_fHeight / m_ModelViewRect.Height;
            matrix.Scale(fScallex, fScaley);

            // transform path
            Transform(matrix);
            matrix.Dispose();
        }
        
        #endregion

        #region Protected fields

        internal RectangleF m_ModelViewRect;
        internal PointF m_ptModelViewLinkConnection;
        internal PointF m_ptModelViewRotationPoint;
        internal PointF m_ptLinkConnection;

        #endregion

        #region Static methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static NConnectorBase GetConnector(ConnectorStyle style)
        {
            // Each call returns a new instance; a style not listed yields null.
            switch (style)
            {
                case ConnectorStyle.Arrow:          return new NArrowConnector();
                case ConnectorStyle.Circle:         return new NCircleConnector();
                case ConnectorStyle.ClosedFork:     return new NClosedForkConnector();
                case ConnectorStyle.DoubleArrow:    return new NDoubleArrowConnector();
                case ConnectorStyle.Fork:           return new NForkConnector();
                case ConnectorStyle.Losangle:       return new NLosangeConnector();
                case ConnectorStyle.Many:           return new NManyConnector();
                case ConnectorStyle.ManyOptional:   return new NManyOptionalConnector();
                case ConnectorStyle.One:            return new NOneConnector();
                case ConnectorStyle.OneOptional:    return new NOneOptionalConnector();
                case ConnectorStyle.OneOrMany:      return new NOneOrManyConnector();
                case ConnectorStyle.OpenedArrow:    return new NOpenedArrowConnector();
                case ConnectorStyle.QuillArrow:     return new NQuillArrowConnector();
                case ConnectorStyle.SunkenArrow:    return new NSunkenArrowConnector();
            }

            return null;
        }

        #endregion
    }
}
