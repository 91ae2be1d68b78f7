using System;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

using ZenlaRen.GraphicsCore;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Governs the rendering attributes of a line.
    /// <p class="description">Instances of this class are returned by the NGraphicsDevice methods OpenStroke().<p/>
    /// Calling OpenStroke() leads to an active instance of NActiveStrokeStyleSVG that governs all furcoming
    /// drawing operations.</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveStrokeStyleSVG : NActiveStyleBaseSVG {
        public NActiveStrokeStyleSVG (NGraphicsDeviceGDI device) : base (device) {
            // Three stroke levels are kept; level 0 shares its table with m_Attributes, so only
            // level 0 reaches the output attributes directly.
            m_arrLineProperties = new NLinePropertiesBase [3];
            m_arrStrokeStyle = new Hashtable [3];
            m_arrStrokeStyleValid = new bool [3];

            for (int i = 1; i < 3; i++) {
                m_arrStrokeStyle [i] = new Hashtable ();
            }
            m_arrStrokeStyle [0] = m_Attributes;
        }

        /// <summary>
        /// Activate the line properties settings.
        /// </summary>
        /// <param name='lp'></param>
        /// <param name='nLevel'></param>
        public void SetLineProperties (NLinePropertiesBase lp, int nLevel) {
            // nLevel must be 0 to 2 or the arrays throw an IndexOutOfRangeException; a null lp
            // always passes this check.
            if (m_arrLineProperties [nLevel] != null && m_arrLineProperties [nLevel].Equals (lp)) {
                return;
            }

            m_arrLineProperties [nLevel] = lp;
            // The level's table is cleared in place, and for level 0 this also clears
            // m_Attributes.
            m_arrStrokeStyle [nLevel].Clear ();

            if (lp == null) {
                m_arrStrokeStyleValid [nLevel] = false;
            } else {
                m_arrStrokeStyleValid [nLevel] = true;
                Hashtable dic = m_arrStrokeStyle [nLevel];
                dic ["stroke"] = "#" + NSystem.FormatColorNoAlpha (lp.m_Color);
                if (lp.m_Color.A != 0xFF) {
                    // Opacity is written only for partial alpha, for example alpha 64 gives about
                    // 0.251.
                    dic ["stroke-opacity"] = ((float) (lp.m_Color.A / 255f)).ToString (CultureInfo.InvariantCulture);
                }
                // The width is written in pixels, for example a width of 2 gives "2px".
                dic ["stroke-width"] = lp.m_nWidth.ToString () + "px";
            }
            m_bStyleApplied = false;
        }

        internal NLinePropertiesBase [] m_arrLineProperties;
        internal bool[] m_arrStrokeStyleValid;
        internal Hashtable [] m_arrStrokeStyle;
    }
}
