using System;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing;

using ZenlaRen.Utility;
using ZenlaRen.Standard;
using ZenlaRen.History;

namespace ZenlaRen.Diagram {
    #region NDocumentHistory

    /// <summary>
    /// Keeps history of changes for the document.
    /// </summary>
    public class NDocumentHistory : NHistory, INRebindable {

        #region Constructor(s)

        /// <summary>
        /// Constructor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NDocumentHistory()
            : base() {
        }

        #endregion

        #region INRebindable Members

        /// <summary>
        /// Recursively call UpdateBackpointers on nested rebindable objects.
        /// </summary>
        /// <param name="parent">parent of this rebindable object</param>
        /// Internal ZenlaRen method.
        /// Not an API call.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void UpdateBackpointers(INRebindableParent parent)
        {
            // Undo and Redo call m_Manager, so they depend on this having run; m_Manager is always
            // taken from the new parent.
            m_Parent = parent;
            m_Manager = (NDocumentManager) m_Parent.ConvertTo(typeof(NDocumentManager));
        }

        /// <summary>
        /// Recursively clear pointer to parent object.
        /// </summary>
        /// Internal ZenlaRen method.
        /// Not an API call.
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ClearBackpointers()
        {
            // Until the next UpdateBackpointers, Undo and Redo fail on the null m_Manager.
            m_Parent = null;
            m_Manager = null;
        }

        /// <summary>
        /// For internal use.
        /// Not an API call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void CreateNonSerializedObjects()
        {
        }

        /// <summary>
        /// For internal use.
        /// Not an API call.
        /// </summary>
        /// <returns>An instance of NRebindableParent.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual ZenlaRen.Utility.INRebindableParent GetParent()
        {
            return m_Parent;
        }

        /// <summary>
        /// For internal use.
        /// Not an API call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void SetParent(ZenlaRen.Utility.INRebindableParent parent)
        {
            // Sets only the parent. m_Manager keeps its old value until UpdateBackpointers runs.
            m_Parent = parent;
        }

        #endregion
        #region Undo/redo API

        /// <summary>
        /// Undo item.
        /// </summary>
        public override void Undo()
        {
            // The base undo runs first so the refresh shows the restored state.
            base.Undo ();
            m_Manager.Refresh();
        }
        /// <summary>
        /// Redo item.
        /// </summary>
        public override void Redo()
        {
            // The base redo runs first so the refresh shows the reapplied state.
            base.Redo ();
            m_Manager.Refresh();
        }

        #endregion
        #region Public static fields

        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sEditLink = "Edit Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sLinkStyle = "Link Style change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAttachLink = "Attach Link To Connectors";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sLinksStyle = "Links Styles change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sConnsStyle = "Connectors Styles change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRerouteLinks = "Reroute Links";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sNodesSize = "Nodes Size change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sShapesStyle = "Shapes Style change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sCreateTemplate = "Create Template";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sInsertEntity = "Insert Entity";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sInteractiveAppearance = "Interactive Appearance change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sSymmetricalLayout = "Symmetrical Layout";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sTreeLayout = "Tree Layout";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignToGrid = "Align to Grid";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignLefts = "Align Lefts";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignRights = "Align Rights";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignTops = "Align Tops";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignBottoms = "Align Bottoms";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignCenters = "Align Centers";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAlignMiddles = "Align Middles";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sSizeToGrid = "Size to Grid";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sMakeSameWidth = "Make Same Width";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sMakeSameHeight = "Make Same Height";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sMakeSameSize = "Make Same Size";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sHorizontalSpacingEqual = "Make Horizontal Spacing Equal";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sIncreaseHorizontalSpacing = "Increase Horizontal Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sDecreaseHorizontalSpacing = "Decrease Horizontal Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRemoveHorizontalSpacing = "Remove Horizontal Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sVerticalSpacingEqual = "Make Vertical Spacing Equal";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sIncreaseVerticalSpacing = "Increase Vertical Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sDecreaseVerticalSpacing = "Decrease Vertical Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRemoveVerticalSpacing = "Remove Vertical Spacing";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sCenterHorizontally = "Center Horizontally";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sCenterVertically = "Center Vertically";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sDeleteSelectedObjects = "Delete Selected Objects";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sTranslateNodes = "Translate Nodes";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sEditNode = "Edit Node";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sMoveConnector = "Move Connector";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sLinkPoint = "Link Point change";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAttachConnector = "Attach Connector To Node";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sDetachConnector = "Detach Connector from Node";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sVisualObjectProperties = "Apply Visual Object properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sConnectorProperties = "Apply Connector properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sLinkProperties = "Apply Link properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sLineProperties = "Apply Line properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sNodeProperties = "Apply Node properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sShapeProperties = "Apply Shape properties";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRerouteLink = "Reroute Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sReverseLink = "Reverse Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sResizeShape = "Resize Shape";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sSendToBack = "Send To Back";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sBringToFront = "Bring To Front";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sInsertObjectAtFront = "Insert Object at Front";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRemoveObjectFromZOrder = "Remove Object from ZOrder";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sSetObjectZOrder = "Set Object ZOrder";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddItem = "Add Item";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddConnector = "Add Connector";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddNode = "Add Node";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddShape = "Add Shape";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddLink = "Add Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddConnectedLink = "Add Connected Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddRecurrentLink = "Add Recurrent Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddDisconnectedLink = "Add Disconnected Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sAddFlowLink = "Add Flow Link";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRemoveNode = "Remove Node";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sRemoveConnector = "Remove Connector";
        /// <summary>
        /// String used in undo/redo list.
        /// </summary>
        public static string s_sDeleteLink = "Delete Link";

        #endregion
        #region Internal members

        /// <summary>
        /// Parent of current object. To support INRebinable editing.
        /// </summary>
        [NonSerialized]
        internal INRebindableParent m_Parent;
        /// <summary>
		/// Reference to document manager. To be updated using parent during backpointers update call.
		/// </summary>
		[NonSerialized]
		internal NDocumentManager m_Manager;

        #endregion
    }

    #endregion
}
