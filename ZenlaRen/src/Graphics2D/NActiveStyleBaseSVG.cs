using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Graphics2D {
    /// <summary>
    /// Base class for all style classes.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NActiveStyleBaseSVG {
        /// <summary>
        /// Initializes a new instance of the <see cref="NActiveStyleBaseSVG">NActiveStyleBaseSVG</see> class.
        /// </summary>
        /// <param name='device'>An <see cref="NGraphicsDeviceGDI">NGraphicsDeviceGDI</see> object that this style class belongs to.</param>
        public NActiveStyleBaseSVG (NGraphicsDeviceGDI device) {
            // Every style starts with an empty attribute table and not yet applied, so its first
            // use writes its attributes.
            m_Attributes = new Hashtable ();
            m_bStyleApplied = false;
            m_Device = device;
        }

        /// <summary>
        /// Updates the attribute list of the style.
        /// </summary>
        public virtual void UpdateAttributes () {
        }

        /// <summary>
        /// Returns the name of the associated element.
        /// </summary>
        /// <returns>
        /// A string containing the name of the associated element.
        /// </returns>
        public virtual string GetElementName () {
            // By default a style wraps content in a group element; anchors override this with "a".
            return "g";
        }

        /// <summary>
        /// The flag indicating the fact that the style code is available on a string buffer.
        /// </summary>
        /// <value><seealso langword="true"></seealso> if style applied; otherwise, <seealso langword="false"></seealso>.</value>
        public virtual bool StyleApplied {
            get {
                return m_bStyleApplied;
            }

            set {
                m_bStyleApplied = value;
            }
        }
     
        /// <summary>
        /// The flag indicating the fact that the group element was already opened using OpenTag().
        /// </summary>
        /// <value><seealso langword="true"></seealso> if tag open; otherwise, <seealso langword="false"></seealso>.</value>
        /// <remarks>
        /// Generally, for all NActiveStyle classes, the styletype given by the name of the class
        /// will be closed immediately by calling OpenTag() followed by CloseTag(). However,
        /// NActiveStyleCollection holding a list of all active styles needs to open all underlying
        /// styletypes before the code of those subtypes will be concatenated. NActiveStyleCollection
        /// checks on TagOpen to see if a subtype has been opened yet.
        /// </remarks>
        public virtual bool TagOpen {
            get {
                return m_bTagOpen;
            }

            set {
                m_bTagOpen = value;
            }
        }

        /// <summary>
        /// Attribute names map to values; subclasses rebuild this table and clear m_bStyleApplied
        /// whenever it changes.
        /// </summary>
        public Hashtable m_Attributes;
        public string m_sCustomAttributes;
        protected bool m_bStyleApplied;     // the last calling of OpenStyle() generated this string
        protected bool m_bTagOpen;
        protected NGraphicsDeviceGDI m_Device;
    }
}
