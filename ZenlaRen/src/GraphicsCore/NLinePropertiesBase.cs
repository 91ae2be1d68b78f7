/*
 * Describes how a line is drawn: its color, its width, a 16-bit on/off pattern (the default 0xFFFF
 * sets every bit), and a factor that stretches each pattern bit. The constructors, Equals, GetKey
 * and InitFromLineProperties all work on these same four fields and have to stay in step.
 * DashStyleFromPattern maps the named patterns to GDI+ dash styles. CreateCustomLinePattern turns
 * any other bit pattern into a dash array scaled for the pen width, and GetPatternLength gives the
 * matching cycle length.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using System.ComponentModel;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NLinePropertiesBase : ICloneable
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public Color m_Color;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int m_nWidth;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int m_nPattern;
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int m_nFactor;
        
        public NLinePropertiesBase()
        {
            m_nWidth = 1;
            m_Color = Color.Black;
            m_nPattern = 0xFFFF;
            m_nFactor = 1;
        }

        public NLinePropertiesBase(int nWidth, Color c)
        {
            m_nWidth = nWidth;
            m_Color = c;
            m_nPattern = 0xFFFF;
            m_nFactor = 1;
        }

        public NLinePropertiesBase(int nWidth, Color c, int nPattern, int nFactor)
        {
            m_nPattern = nPattern;
            m_nFactor = nFactor;
            m_nWidth = nWidth;
            m_Color = c;
        }

        public virtual object Clone()
        {
            NReflectorReplicator replicator = new NReflectorReplicator();

            return replicator.Replicate (this);
        }
        
        /// <summary>
        /// A null argument gives false. Otherwise all four fields must match.
        /// </summary>
        public Boolean Equals(NLinePropertiesBase lineProperties)
        // Returns True if both objects have the same data members, False otherwise.
        {
            if (lineProperties == null && this == null)
                return true;

            if (lineProperties == null)
                return false;
            
            return m_Color == lineProperties.m_Color &&
                m_nWidth == lineProperties.m_nWidth &&
                m_nPattern == lineProperties.m_nPattern &&
                m_nFactor == lineProperties.m_nFactor;
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static DashStyle DashStyleFromPattern(LinePattern nPattern)
        {
            // Any value other than these five named patterns yields Custom, which GetPatternLength
            // treats as a 16-bit custom pattern.
            switch (nPattern)
            {
                case LinePattern.Solid:
                    return DashStyle.Solid;
                case LinePattern.Dot:
                    return DashStyle.Dot;
                case LinePattern.Dash:
                    return DashStyle.Dash;
                case LinePattern.DashDot:
                    return DashStyle.DashDot;
                case LinePattern.DashDotDot:
                    return DashStyle.DashDotDot;
                default:
                    break;
            }
            return DashStyle.Custom;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public String GetKey()
        {
            // The key is built from color, width, pattern and factor in that order, the same
            // fields that Equals compares.
            NKeyCreator linePropKey = new NKeyCreator(0);
            linePropKey.AddColor(m_Color);
            linePropKey.AddInt(m_nWidth);
            linePropKey.AddInt(m_nPattern);
            linePropKey.AddInt(m_nFactor);
            return linePropKey.GetKeyString();
        }

        /// <summary>
        /// Bits are read from bit 0 upward and the array starts at the first set bit, so the
        /// entries alternate dash and gap. Leading clear bits wrap around to the end, either added
        /// to the final gap or given their own gap entry. Each bit counts as nFactor / nWidth,
        /// because GDI+ dash lengths are multiples of the pen width. For example, at width 1 and
        /// factor 1, both 0x00F0 and 0xF000 give {4, 12}.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        static public float[] CreateCustomLinePattern(int nWidth, int nFactor, int nPattern)
        {
            bool bLast;
            int nArrayCount = 0, nInitFiller, i;
            // nPattern needs a set bit among its low 16 bits. This loop stops at the first set
            // bit, and that bit's index is the number of leading gap bits.
            for (i = 0; (nPattern & (1 << i)) == 0; ++i);
            nInitFiller = i;
            bLast = false;
            for (; i < 16; ++i)
            {
                bool bCurr = (nPattern & (1 << i)) != 0;
                if (bCurr != bLast)
                    ++nArrayCount;
                bLast = bCurr;
            }
            // A pattern that ends in a dash needs one extra entry for the wrapped leading gap. One
            // that ends in a gap just gets that gap lengthened.
            if (bLast && nInitFiller > 0)
                ++nArrayCount;

            float[] pArray = new float[nArrayCount];
            float fCoef = (float)nFactor / (float)nWidth;

            int nCurr = 0, nSum = 0;
            // Starts as true because bit nInitFiller is set, so the first run counted is a dash.
            bLast = true;
            for (i = nInitFiller; i < 16; ++i)
            {
                bool bCurr = (nPattern & (1 << i)) != 0;
                if (bCurr == bLast)
                    ++nSum;
                else
                {
                    pArray[nCurr++] = nSum * fCoef;
                    nSum = 1;
                }
                bLast = bCurr;
            }
            pArray[nCurr++] = nSum * fCoef;
            if (nInitFiller > 0)
            {
                if (bLast)
                    pArray[nCurr] = nInitFiller * fCoef;
                else
                    pArray[nCurr - 1] += nInitFiller * fCoef;
            }
            return pArray;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public float GetPatternLength()
        {
            DashStyle ds = DashStyleFromPattern((LinePattern)m_nPattern);
            float length = 0.0f;
            // Standard styles at factor 1 use fixed lengths. Everything else counts as one full
            // 16-bit cycle scaled by the factor, so factor 3 gives 48.
            if (m_nFactor == 1 && ds != DashStyle.Custom)
                switch (ds)
                {
                case DashStyle.Dash:
                    length = 4;
                    break;
                case DashStyle.DashDot:
                    length = 6;
                    break;
                case DashStyle.DashDotDot:
                    length = 8;
                    break;
                case DashStyle.Dot:
                    length = 2;
                    break;
                case DashStyle.Solid:
                    length = 0;
                    break;
                }
            else
                length = 16 * m_nFactor;
                
            return length;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitFromLineProperties(NLinePropertiesBase lp)
        {
            m_Color = lp.m_Color;
            m_nWidth = lp.m_nWidth;
            m_nPattern = lp.m_nPattern;
            m_nFactor = lp.m_nFactor;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool CanRender()
        {
            // A zero or negative width, or an all-clear pattern, draws nothing.
            return m_nWidth > 0 && m_nPattern != 0;
        }
    }
}
