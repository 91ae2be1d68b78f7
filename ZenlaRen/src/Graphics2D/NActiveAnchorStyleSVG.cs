using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Makes an SVG element an anchor tag.
    /// <p class="description">Instances of this class are returned by methods like
    /// NGraphicsDevice.OpenAnchorTag().</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveAnchorStyleSVG : NActiveStyleBaseSVG {
        /// <summary>
        /// Initializes a new instance of the <see cref="NActiveAnchorStyleSVG">NActiveAnchorStyleSVG</see> class.
        /// </summary>
        /// <param name='device'>An <see cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</see> object that this style belongs to. The device is required because it
        /// contains a collection of shared filter styles that may be altered. If the effect
        /// is removed this collection decrements the usage counter.</param>
        public NActiveAnchorStyleSVG (NGraphicsDeviceGDI device) : base (device) {
        }

        /// <summary>
        /// Activate the object event handler settings.
        /// </summary>
        /// <param name='objectEventSink'></param>
        /// <param name='nIndex'></param>
        public void SetEventSink (INObjectEventSink objectEventSink, int nIndex) {
            // A null sink never matches, so switching from one sink to another with the same URL
            // and window mode keeps the old attributes and skips the rebuild.
            if (m_ObjectEventSink != null && IsEqual (objectEventSink, nIndex)) {
                return;
            }
            m_ObjectEventSink = objectEventSink;
            m_nIndex = nIndex;

            // Attributes are rebuilt from scratch, so a sink with an empty URL leaves the anchor
            // with no href at all.
            m_Attributes.Clear ();
            if (m_ObjectEventSink != null) {
                string sURL = m_ObjectEventSink.GetURL(m_nIndex);

                if (sURL.Length != 0) {
                    m_Attributes.Add ("xlink:href", sURL);
                    // Opening in a new window writes both the SVG xlink:show value and an
                    // HTML-style target, since viewers read one or the other.
                    if (m_ObjectEventSink.GetOpenInNewWindow(m_nIndex)) {
                        m_Attributes.Add ("xlink:show", "new");
                        m_Attributes.Add ("target", "_blank");
                    } else {
                        m_Attributes.Add ("xlink:show", "replace");
                    }
                }
            }
            // Cleared so the changed link is written out again before the next element.
            m_bStyleApplied = false;
        }

        public override string GetElementName () {
            return "a";
        }

        /// <summary>
        /// </summary>
        /// <param name='objectEventSink'></param>
        /// <param name='nIndex'></param>
        protected static string GetID (INObjectEventSink objectEventSink, int nIndex) {
            // The id is the chart element name followed by each object index joined with
            // underscores, for example indices 2 and 5 give the element name plus "_2_5".
            ChartElement element = objectEventSink.GetChartElement ();
            NObjectDescription desc = new NObjectDescription ();
            string sID = NSystem.EnumValueToString (typeof (ChartElement), (int) element);
            objectEventSink.GetObjectDescription (nIndex, ref desc);
            if (desc.m_arrIndices != null) {
                for (int i = 0; i < desc.m_arrIndices.Length; i++) {
                    sID += ("_" + desc.m_arrIndices[i].ToString ());
                }
            }

            return sID;
        }

        /// <summary>
        /// </summary>
        /// <param name='objectEventSink'></param>
        /// <param name='nIndex'></param>
        protected bool IsEqual (INObjectEventSink objectEventSink, int nIndex) {
            if (objectEventSink == null) return false;

            // Two sinks count as equal when URL and new-window flag match for their indices; the
            // sink identity itself is not compared.
            return ((objectEventSink.GetOpenInNewWindow (nIndex) == m_ObjectEventSink.GetOpenInNewWindow (m_nIndex)) &&
                objectEventSink.GetURL (nIndex) == m_ObjectEventSink.GetURL (m_nIndex));
        }

        protected int m_nIndex;
        protected INObjectEventSink m_ObjectEventSink;
    }
}
