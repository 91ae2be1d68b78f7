/*
 * Converts lengths among pixels, millimeters, centimeters and inches, with separate X and Y
 * factors because horizontal and vertical DPI can differ. InitFromGraphics or
 * InitFromRenderSurfaceDescriptor captures the DPI and fills two factor tables indexed [from, to].
 * SetConvertion then caches one pair of factors, which ConvertRect, ConvertPoint and ConvertSize
 * apply. StoreConvertion and RestoreConvertion save and restore that cached pair with its units on
 * a stack. ConvertX, ConvertY and the two-argument GetScale methods read the tables directly and
 * leave the cached pair alone.
 */
using System;
using System.Drawing;
using System.Drawing.Design;

namespace ZenlaRen.Utility
{
    /// <summary>
    /// This is helper class to convert values between different measurement unites
    /// </summary>
    public class NMeasureUnitConverter
	{


        #region Members

        /// <summary>
        /// Factors cached by SetConvertion or RecalcConvertion and applied by the Convert* methods;
        /// they are 0 until one of those runs.
        /// </summary>
        protected float m_fXScale;
        protected float m_fYScale;

        protected bool m_bInitialized;

        protected MeasurementUnit m_MeasureFrom;
        protected MeasurementUnit m_MeasureTo;

        // arrays for scaling between different units
        private float[,] m_ScaleMatrixX;
        private float[,] m_ScaleMatrixY;

        /// <summary>
        /// Captured by the Init methods and 0 until then; a DPI of 0 makes the Pixels-to-other
        /// entries infinite.
        /// </summary>
        float m_fDpiX;
        float m_fDpiY;

        #endregion

        #region Internal Fields

        /// <summary>
        /// Stack of NMeasureUnitConverterInfo snapshots, pushed by StoreConvertion and popped by
        /// RestoreConvertion.
        /// </summary>
        private System.Collections.ArrayList m_arrMeasureUnitInfo;

        #endregion

        #region Construction


        public NMeasureUnitConverter()
        {
            // Both tables are indexed [(int)from, (int)to], so a unit whose integer value falls
            // outside 0..3 throws IndexOutOfRangeException; every entry is 0 until InitMatrixX and
            // InitMatrixY run.
            m_ScaleMatrixX = new System.Single[4, 4];
            m_ScaleMatrixY = new System.Single[4, 4];

            m_MeasureFrom = MeasurementUnit.Pixels;
            m_MeasureTo = MeasurementUnit.Pixels;

            m_arrMeasureUnitInfo = new System.Collections.ArrayList();

            m_bInitialized = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting MeasureFrom or MeasureTo here does not refresh the cached factors; call
        /// RecalcConvertion afterwards.
        /// </summary>
        public MeasurementUnit MeasureFrom
        {
            get { return m_MeasureFrom; }
            set { m_MeasureFrom = value; }
        }

        public MeasurementUnit MeasureTo
        {
            get { return m_MeasureTo; }
            set { m_MeasureTo = value; }
        }

        public float DpiX
        {
            get { return m_fDpiX; }
        }

        public float DpiY
        {
            get { return m_fDpiY; }
        }

        public bool Initialized
        {
            get { return m_bInitialized; }
        }
        #endregion


        #region Methods

        /// <summary>
        /// Rebuilds both tables from the Graphics DPI; factors already cached keep their old values
        /// until SetConvertion or RecalcConvertion runs.
        /// </summary>
        public void InitFromGraphics(System.Drawing.Graphics g)
        {
            m_fDpiX = g.DpiX;
            m_fDpiY = g.DpiY;

            InitMatrixX();
            InitMatrixY();
        }


        /// <summary>
        /// Same rebuild as InitFromGraphics, with the DPI taken from the descriptor; its Size is
        /// not used.
        /// </summary>
        public void InitFromRenderSurfaceDescriptor(NRenderSurfaceDescriptor desc)
        {
            m_fDpiX = desc.DpiX;
            m_fDpiY = desc.DpiY;

            InitMatrixX();
            InitMatrixY();
        }

        /// <summary>
        /// Example at 96 DPI on X: SetConvertion(Millimeter, Pixels) caches 96 / 25.4 ≈ 3.78, so
        /// ConvertPoint then turns X = 10 into about 37.8.
        /// </summary>
        public void SetConvertion(MeasurementUnit from, MeasurementUnit to)
        {
            m_MeasureFrom = from;
            m_MeasureTo = to;

            m_fXScale = m_ScaleMatrixX[(int)m_MeasureFrom, (int)m_MeasureTo];
            m_fYScale = m_ScaleMatrixY[(int)m_MeasureFrom, (int)m_MeasureTo];
        }

        /// <summary>
        /// Re-reads the factors for the current units; needed after the tables are rebuilt or after
        /// the units are set through the properties.
        /// </summary>
        public void RecalcConvertion()
        {
            m_fXScale = m_ScaleMatrixX[(int)m_MeasureFrom, (int)m_MeasureTo];
            m_fYScale = m_ScaleMatrixY[(int)m_MeasureFrom, (int)m_MeasureTo];
        }


        /// <summary>
        /// Pushes the current factors and units; each call pairs with a later RestoreConvertion,
        /// and restores come back in reverse order.
        /// </summary>
        public void StoreConvertion()
        {
            NMeasureUnitConverterInfo info = new NMeasureUnitConverterInfo(m_fXScale, m_fYScale, m_MeasureFrom, m_MeasureTo);

            m_arrMeasureUnitInfo.Add(info);

        }
        public void RestoreConvertion()
        {
            // With nothing stored, Count - 1 is -1 and the ArrayList indexer throws
            // ArgumentOutOfRangeException.
            NMeasureUnitConverterInfo prev = (NMeasureUnitConverterInfo)m_arrMeasureUnitInfo[m_arrMeasureUnitInfo.Count - 1];

            m_arrMeasureUnitInfo.RemoveAt(m_arrMeasureUnitInfo.Count - 1);

            // Factors come from the snapshot, not from the tables, so a restore after a DPI change
            // brings back the factors of the old DPI.
            m_fXScale = prev.m_fXScale;
            m_fYScale = prev.m_fYScale;

            m_MeasureFrom = prev.m_MeasureFrom;
            m_MeasureTo = prev.m_MeasureTo;

        }
        
        /// <summary>
        /// Returns the cached factor; the overload taking two units reads the table for any pair.
        /// </summary>
        public float GetScaleX()
        {
            return m_fXScale;
        }

        public float GetScaleY()
        {
            return m_fYScale;
        }

        // Convert a single RectangleF (for text and border rectangles)
        public void ConvertRect(ref RectangleF value)
        {
            // Position and size are both multiplied, so the rectangle scales about the origin:
            // with both factors 2, (5, 5, 10, 10) becomes (10, 10, 20, 20).
            value.X *= m_fXScale;
            value.Y *= m_fYScale;

            value.Width *= m_fXScale;
            value.Height *= m_fYScale;
        }

        //convert a single point value
        public void ConvertPoint(ref PointF value)
        {
            value.X *= m_fXScale;
            value.Y *= m_fYScale;
        }

        //convert a single size value
        public void ConvertSize(ref SizeF value)
        {
            value.Width *= m_fXScale;
            value.Height *= m_fYScale;
        }

        /// <summary>
        /// Reads the table directly, so the cached pair and the stack are untouched; at 96 DPI,
        /// ConvertX(Inch, Pixels, 0.5f) returns 48.
        /// </summary>
        public float ConvertX(MeasurementUnit from, MeasurementUnit to, float fCoord)
        {
            return fCoord * m_ScaleMatrixX[(int)from, (int)to];
        }

        public float ConvertY(MeasurementUnit from, MeasurementUnit to, float fCoord)
        {
            return fCoord * m_ScaleMatrixY[(int)from, (int)to];
        }

        public float GetScaleX(MeasurementUnit from, MeasurementUnit to)
        {
            return m_ScaleMatrixX[(int)from, (int)to];
        }

        public float GetScaleY(MeasurementUnit from, MeasurementUnit to)
        {
            return m_ScaleMatrixY[(int)from, (int)to];
        }

        /// <summary>
        /// At 96 DPI on both axes, Centimeter gives 96 / 2.54 ≈ 37.8 for each factor.
        /// </summary>
        public void GetScalingToPixels(MeasurementUnit mu, ref float fScaleX, ref float fScaleY)
        {
            fScaleX = GetScaleX(mu, MeasurementUnit.Pixels);
            fScaleY = GetScaleY(mu, MeasurementUnit.Pixels);

        }
        #endregion

        #region Helpers

        /// <summary>
        /// The diagonal is 1, so converting a unit to itself is a no-op. Only the entries that
        /// involve Pixels depend on DPI. For example, at 96 DPI, [Inch, Pixels] = 96 and [Pixels,
        /// Inch] = 1/96. The mm/cm/inch entries are fixed constants.
        /// </summary>
        internal void InitMatrixX()
        {
            m_ScaleMatrixX[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Pixels] = 1.0f;
            m_ScaleMatrixX[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Millimeter] = 1.0f;
            m_ScaleMatrixX[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Centimeter] = 1.0f;
            m_ScaleMatrixX[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Inch] = 1.0f;

            m_ScaleMatrixX[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Millimeter] = 25.4f / m_fDpiX;
            m_ScaleMatrixX[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Centimeter] = 2.54f / m_fDpiX;
            m_ScaleMatrixX[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Inch] = 1.0f / m_fDpiX;

            m_ScaleMatrixX[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Pixels] = m_fDpiX / 25.4f;
            // These unit-to-unit factors follow from 1 inch = 25.4 mm: 0.03937008 is 1 / 25.4 and
            // 0.39370078 is 1 / 2.54.
            m_ScaleMatrixX[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Centimeter] = 0.1f;
            m_ScaleMatrixX[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Inch] = 0.03937008f;

            m_ScaleMatrixX[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Pixels] = m_fDpiX / 2.54f;
            m_ScaleMatrixX[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Millimeter] = 10.0f;
            m_ScaleMatrixX[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Inch] = 0.39370078f;

            m_ScaleMatrixX[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Pixels] = m_fDpiX;
            m_ScaleMatrixX[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Millimeter] = 25.4f;
            m_ScaleMatrixX[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Centimeter] = 2.54f;
        }

        /// <summary>
        /// Mirrors InitMatrixX but uses DpiY, so only the Pixels row and column differ between the
        /// two tables.
        /// </summary>
        internal void InitMatrixY()
        {
            m_ScaleMatrixY[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Pixels] = 1.0f;
            m_ScaleMatrixY[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Millimeter] = 1.0f;
            m_ScaleMatrixY[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Centimeter] = 1.0f;
            m_ScaleMatrixY[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Inch] = 1.0f;

            m_ScaleMatrixY[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Millimeter] = 25.4f / m_fDpiY;
            m_ScaleMatrixY[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Centimeter] = 2.54f / m_fDpiY;
            m_ScaleMatrixY[(int)MeasurementUnit.Pixels, (int)MeasurementUnit.Inch] = 1.0f / m_fDpiY;

            m_ScaleMatrixY[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Pixels] = m_fDpiY / 25.4f;
            m_ScaleMatrixY[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Centimeter] = 0.1f;
            m_ScaleMatrixY[(int)MeasurementUnit.Millimeter, (int)MeasurementUnit.Inch] = 0.03937008f;

            m_ScaleMatrixY[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Pixels] = m_fDpiY / 2.54f;
            m_ScaleMatrixY[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Millimeter] = 10.0f;
            m_ScaleMatrixY[(int)MeasurementUnit.Centimeter, (int)MeasurementUnit.Inch] = 0.39370078f;

            m_ScaleMatrixY[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Pixels] = m_fDpiY;
            m_ScaleMatrixY[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Millimeter] = 25.4f;
            m_ScaleMatrixY[(int)MeasurementUnit.Inch, (int)MeasurementUnit.Centimeter] = 2.54f;
        }
        #endregion

    }

    /// <summary>
    /// Snapshot of one conversion state on the converter's stack; as a struct, it is boxed by value
    /// when added to the ArrayList.
    /// </summary>
    internal struct NMeasureUnitConverterInfo
    {
        public float m_fXScale;
        public float m_fYScale;

        public MeasurementUnit m_MeasureFrom;
        public MeasurementUnit m_MeasureTo;

        public NMeasureUnitConverterInfo(float fXScale, float fYScale, MeasurementUnit measureFrom, MeasurementUnit measureTo)
        {
            m_fXScale = fXScale;
            m_fYScale = fYScale;
            m_MeasureFrom = measureFrom;
            m_MeasureTo = measureTo;
        }
    }

}
