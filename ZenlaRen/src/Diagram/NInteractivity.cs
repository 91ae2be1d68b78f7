/*
 * Base for interactivity settings on objects and on the document, holding non-serialized
 * backpointers to the parent, the document and the diagram panel. UpdateBackpointers sets the
 * parent, gets the document by asking the parent chain to convert to NWinFormDocument, and takes
 * the panel from that document's manager; ClearBackpointers drops all three. CanConvertTo and
 * ConvertTo answer with this object when its type matches, otherwise they delegate up the parent
 * chain. Clone replicates and rebinds the copy to the same parent, and Reset does nothing here.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Security.Permissions;
using ZenlaRen.Utility;
using ZenlaRen.Graphics2D;
using ZenlaRen.Diagram.WinForm;

namespace ZenlaRen.Diagram
{
    /// <summary>
    /// NInteractivity class implements interactivity properties for objects and document.
    /// </summary>
    [Serializable]
    public class NInteractivity : ICloneable, INRebindable, INRebindableParent
    {
        //back pointers
        [NonSerialized]
        protected NDocument m_Document;
        /// <summary>
        /// These backpointers are not serialized; UpdateBackpointers must run before code that uses
        /// m_Document or m_Control.
        /// </summary>
        [NonSerialized]
        protected ZenlaRenPanel m_Control;
        [NonSerialized]
        protected INRebindableParent m_Parent;
        #region INRebindable Members
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NInteractivity()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Clone()
        {
            NInteractivity rIterator = (NInteractivity)new NReflectorReplicator().Replicate(this);
            // The copy is bound to the original's parent, so its document and panel are resolved
            // through the same chain.
            rIterator.UpdateBackpointers(m_Parent);

             return rIterator;
        }
		[EditorBrowsable(EditorBrowsableState.Never)]
        public virtual bool CanConvertTo(Type parentType)
        {
            // When this type does not match, GetParent must return a non-null parent, since it is
            // called without a null check.
            if (parentType.IsInstanceOfType(this))
            {
                return true;
            }

            if (GetParent().CanConvertTo(parentType))
            {
                return true;
            }
            return false;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual object ConvertTo(Type parentType)
        {
            if (parentType.IsInstanceOfType(this))
            {
                return this;
            }

            // Each ancestor applies the same test in turn, so the first object up the chain of the
            // requested type is returned, or null if none is.
            if (GetParent().CanConvertTo(parentType))
            {
                return GetParent().ConvertTo(parentType);
            }

            return null;
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
        {
            m_Parent = parent;
            // The conversion result is cast to NWinFormDocument, so the parent chain must reach
            // one; its manager supplies the panel on the next line.
            m_Document = (NWinFormDocument)m_Parent.ConvertTo(typeof(NWinFormDocument));
            m_Control = m_Document.m_Manager.m_DiagramPanel;
            // Passes this object, not the outer parent, so nested rebindable members resolve their
            // own backpointers through this instance.
            new NReflectorReplicator().UpdateBackpointers(this, this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ClearBackpointers()
        {
            m_Parent = null;
            m_Document = null;
            m_Control = null;
            // The own backpointers are nulled first, then the replicator clears those of nested
            // members.
            new NReflectorReplicator().ClearBackpointers(this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void CreateNonSerializedObjects()
        {
            new NReflectorReplicator().CreateNonSerializedObjects(this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual INRebindableParent GetParent()
        {
            return m_Parent;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void SetParent(INRebindableParent parent)
        {
            m_Parent = parent;
        }
        #endregion INRebindable Members
        /// <summary>
        /// Resets the interactivity settings.
        /// </summary>
        public virtual void Reset()
        {
        }
    }
}
