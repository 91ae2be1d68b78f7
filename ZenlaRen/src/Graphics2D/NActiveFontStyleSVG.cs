using System.Drawing;
using System.Globalization;
using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.GraphicsCore.SVG;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Specifies font and color of text.
    /// <p class="description">Instances of this class are returned by the NGraphicsDevice method OpenFontStyle().<p/>
    /// The font controls font and color used by the all subsequent text drawing operations.</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveFontStyleSVG : NActiveStyleBaseSVG {
        /// <summary>
        /// Initializes a new instance of the see <see cref="NActiveFontStyleSVG">NActiveFontStyleSVG</see> class. The specification of
        /// font configures properties of text.
        /// </summary>
        /// <param name='device'>An instance of <seealso cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</seealso>. The device is required
        /// to get access to a shared collection of Fonts that may be changed. If the font
        /// is changed this collection should be updated (the usage counter of previously selected
        /// fonts is decremented and that of the new font incremented).</param>
        public NActiveFontStyleSVG (NGraphicsDeviceGDI device) : base (device){
        }

        /// <summary>
        /// Selects a font. It is analyzed and provides data for the content of the OpenTag()
        /// method.
        /// </summary>
        /// <param name='sharedFont'>An instance of see <see cref="NSharedFont">NSharedFont</see>.</param>
        public void SetSharedFont (NSharedFont sharedFont) {
            // The check is by reference, so a different but equal shared font still rebuilds the
            // attributes.
            if (m_SharedFont == sharedFont) {
                return;
            }

            m_SharedFont = sharedFont;
            m_Attributes.Clear ();

            if (m_SharedFont != null) {
                Font font = m_SharedFont.Font;
                m_Attributes.Clear ();

                m_Attributes["font-family"] = font.FontFamily.Name;
                // The size is written in points, so text scales with the point size and not with
                // device pixels.
                m_Attributes["font-size"] = font.SizeInPoints.ToString (CultureInfo.InvariantCulture) + "pt";
                // A zero stroke width keeps any active stroke from outlining the glyphs.
                m_Attributes["stroke-width"] = "0px";

                if (font.Bold) {
                    m_Attributes["font-weight"] = "bolder";
                }

                if (font.Italic) {
                    m_Attributes["font-style"] = "italic";
                }

                // Both decorations are written together when both flags are set, so neither is
                // lost.
                if (font.Underline && font.Strikeout) {
                    m_Attributes["text-decoration"] = "underline line-through";
                } else if (font.Strikeout) {
                    m_Attributes["text-decoration"] = "line-through";
                } else if (font.Underline) {
                    m_Attributes["text-decoration"] = "underline";
                }
            }
            // A null font leaves no font attributes but is still marked for output.
            m_bStyleApplied = false;
        }

        internal NSharedFont m_SharedFont;
    }
}
