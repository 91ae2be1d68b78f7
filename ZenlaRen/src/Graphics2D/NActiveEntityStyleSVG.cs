using System;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// <see cref="NActiveStyleCollectionSVG">NActiveStyleCollectionSVG</see> that is applied to entity elements in a rendering.
    /// <p class="description">Instances of this class are returned by the method NGraphicsDevice.OpenEntityTag().</p>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveEntityStyleSVG : NActiveStyleCollectionSVG {
        /// <summary>
        /// Initializes a new instance of the <see cref="NActiveEntityStyleSVG">NActiveEntityStyleSVG</see> class.
        /// </summary>
        /// <param name='device'>An <see cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</see> object that this style belongs to. The device is required because it
        /// contains a collection of shared filter styles that may be altered. If the effect
        /// is removed this collection decrements the usage counter.</param>
        public NActiveEntityStyleSVG (NGraphicsDeviceGDI device) : base (device) {
        }

        /// <summary>
        /// Updates the attributes by iterating over all contained styles and retrieving
        /// their attribute list. Should two or more styles code the same attribute name,
        /// the value of the style that comes later in the collection is used.
        /// </summary>
        public override void UpdateAttributes() {
            // Rebuilt on every call, so attributes from styles removed since the last call do not
            // linger.
            m_Attributes.Clear ();
            System.Collections.Hashtable attributes;

            for (int i = 0; i < m_Styles.Count; i++) {
                NActiveStyleBaseSVG style = (NActiveStyleBaseSVG) m_Styles[i];
                // Each contained style refreshes its own attributes before they are merged.
                style.UpdateAttributes();
                attributes = style.m_Attributes;
                string sName;
                foreach (string key in attributes.Keys) {
                    sName = key;
                    // Assigning through the indexer lets a later style overwrite an earlier one
                    // with the same attribute name instead of throwing on a duplicate key.
                    m_Attributes[sName] = attributes[sName];
                }
            }
        }

        /// <summary>
        /// The class wide Boolean flag indicating if the style is applied.
        /// </summary>
        /// <value><seealso langword="true"></seealso> if style applied; otherwise, <seealso langword="false"></seealso>.</value>
        public override bool StyleApplied {
            get {
                for (int i = 0; i < m_Styles.Count; i++) {
                    // The collection counts as applied only when every contained style is applied;
                    // an empty collection reports true.
                    if (!((NActiveStyleBaseSVG) m_Styles[i]).StyleApplied) {
                        return false;
                    }
                }
                return true;
            }
            set {
                // Setting the flag pushes the value down to every contained style, since the
                // collection keeps no flag of its own.
                for (int i = 0; i < m_Styles.Count; i++) {
                    ((NActiveStyleBaseSVG) m_Styles[i]).StyleApplied = value;
                }
            }
        }
    }
}
