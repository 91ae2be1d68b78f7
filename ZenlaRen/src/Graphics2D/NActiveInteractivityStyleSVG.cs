using System.ComponentModel;

using ZenlaRen.GraphicsCore;
using ZenlaRen.GraphicsCore.SVG;
using ZenlaRen.Utility;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Provides an ID needed for ECMAScript handling.
    /// <p class="description">Instances of this class are returned by methods like NGraphicsDevice.OpenInteractivityLayer().</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveInteractivityStyleSVG : NActiveStyleBaseSVG {
        /// <summary>
        /// Initializes a new instance of the <see cref="NActiveInteractivityStyleSVG">NActiveInteractivityStyleSVG</see> class.
        /// </summary>
        /// <param name='device'>An <see cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</see> device that this style belongs to. The device is required because it
        /// contains a collection of shared filter styles that may be altered. If the effect
        /// is removed this collection decrements the usage counter.</param>
        public NActiveInteractivityStyleSVG (NGraphicsDeviceGDI device) : base (device) {
        }

        /// <summary>
        /// Activate the object event handler settings.
        /// </summary>
        /// <param name='objectEventSink'></param>
        /// <param name='nIndex'></param>
        public void SetEventSink (INObjectEventSink objectEventSink, int nIndex) {
            // A null new sink never matches, so passing null always clears the id and custom
            // attributes.
            if (m_ObjectEventSink != null && IsEqual (objectEventSink, nIndex)) {
                return;
            }
            m_ObjectEventSink = objectEventSink;
            m_nIndex = nIndex;

            m_Attributes.Clear ();
            // Custom attributes are reset together with the id so they never outlive the sink that
            // supplied them.
            m_sCustomAttributes = null;

            if (m_ObjectEventSink != null) {
                string sID = GetID (m_ObjectEventSink, m_nIndex);

                // An empty id is left out rather than written as an empty id attribute.
                if (sID.Length != 0) {
                    m_Attributes["id"] = sID;
                }

                string sCustom = m_ObjectEventSink.GetCustomMapAreaAttributes (m_nIndex);
                if (sCustom.Length != 0) {
                    m_sCustomAttributes = sCustom;
                }
            }
            m_bStyleApplied = false;
        }

        public override string GetElementName () {
            return "g";
        }

        /// <summary>
        /// </summary>
        /// <param name='objectEventSink'></param>
        /// <param name='nIndex'></param>
        protected static string GetID (INObjectEventSink objectEventSink, int nIndex) {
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

            // Two sinks are equal when they produce the same element id; URL and window settings
            // play no part here.
            return (GetID (objectEventSink, nIndex) == GetID (m_ObjectEventSink, m_nIndex));
        }

        protected int m_nIndex;
        protected INObjectEventSink m_ObjectEventSink;
    }
}
