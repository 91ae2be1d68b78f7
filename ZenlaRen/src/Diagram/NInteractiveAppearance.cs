/*
 * Holds how an object looks when it is selected and when it is hovered: for each of the two
 * states, an appearance-change mode, a fill effect and a border. The internal constructor gives
 * each nested fill and border a history path made of the parent's field name plus the nested field
 * name. The public constructor builds the same objects without any history holder. The mode
 * setters record the old field in the history stub before assigning, while the fill and border
 * setters copy into the existing instances. A modal property-grid editor edits a copy in a form
 * and returns it, or returns the original on cancel.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Permissions;
using ZenlaRen.Utility;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Standard;
using ZenlaRen.History;

namespace ZenlaRen.Diagram
{
    /// <summary>
    /// Defines how object appearance changes when it is selected or hovered
    /// </summary>
    [Serializable]
    [Editor(typeof(NInteractiveAppearanceEditor), typeof(UITypeEditor))]
    public class NInteractiveAppearance : ICloneable, INRebindable
    {
        /// <summary>
        /// Selected-state mode; Reset sets it to Border, matching the DefaultValue attribute on
        /// SelectedAppearanceChange.
        /// </summary>
        internal ObjectAppearanceChange m_SelectedAppearanceChange;
        internal NFillEffect m_SelectedFillEffect;
        internal NLineProperties m_SelectedBorder;
        internal ObjectAppearanceChange m_HoverAppearanceChange;
        internal NFillEffect m_HoverFillEffect;
        internal NLineProperties m_HoverBorder;

        /// <summary>
        /// Only the internal constructor creates this holder, so it is null after the public
        /// constructor and every history step first checks for null.
        /// </summary>
        internal NNestedObjectHistoryStubHolder m_HistoryStubHolder;
        /// <summary>
        /// The parent is not serialized; UpdateBackpointers sets it again after deserialization or
        /// replication.
        /// </summary>
        [NonSerialized]
        internal INRebindableParent m_Parent;

        internal NInteractiveAppearance(string sFieldInParent)
        {
            // One array serves all four nested objects: element 0 stays the parent's field name,
            // and element 1 is overwritten with the nested field name before each InitHistoryStub
            // call, e.g. {sFieldInParent, "m_HoverBorder"} for the hover border.
            string[] sPath = new string[2];
            sPath[0] = sFieldInParent;

            m_HistoryStubHolder = new NNestedObjectHistoryStubHolder();
            // The holder's own path has only the parent field, one level above the paths given to
            // the nested fill and border objects.
            m_HistoryStubHolder.m_NestedObjectPath = new string[] { sFieldInParent };

            m_SelectedFillEffect = new NFillEffect();
            sPath[1] = "m_SelectedFillEffect";
            m_SelectedFillEffect.InitHistoryStub(sPath);

            m_SelectedBorder = new NLineProperties();
            sPath[1] = "m_SelectedBorder";
            m_SelectedBorder.InitHistoryStub(sPath);

            m_HoverFillEffect = new NFillEffect();
            sPath[1] = "m_HoverFillEffect";
            m_HoverFillEffect.InitHistoryStub(sPath);

            m_HoverBorder = new NLineProperties();
            sPath[1] = "m_HoverBorder";
            m_HoverBorder.InitHistoryStub(sPath);

            // Reset runs last because it writes into the nested objects created above, and it
            // assigns the mode fields directly rather than through the recording setters.
            Reset();
        }
        /// <summary>
        /// Initializes a new instance of the NInteractiveAppearance class.
        /// </summary>
        public NInteractiveAppearance()
        {
            // Same nested objects but no history stub holder, so later property changes are not
            // recorded.
            m_SelectedFillEffect = new NFillEffect();
            m_SelectedBorder = new NLineProperties();

            m_HoverFillEffect = new NFillEffect();
            m_HoverBorder = new NLineProperties();

            Reset();
        }
        #region INRebindable Members
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object Clone()
        {
            return (NInteractiveAppearance)new NReflectorReplicator().Replicate(this);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void UpdateBackpointers(INRebindableParent parent)
        {
            // The parent is stored before RecreateStub, which is passed m_Parent; the replicator
            // then updates the backpointers of the nested members.
            m_Parent = parent;

            if (m_HistoryStubHolder != null)
            {
                m_HistoryStubHolder.RecreateStub(m_Parent);
            }
            new NReflectorReplicator().UpdateBackpointers(this, parent);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void ClearBackpointers()
        {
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
        #region Public Properties
        /// <summary>
        /// Appearance change when the object is selected.
        /// </summary>
        [Category("Selected Appearance"), Description("Controls the appearance change of the object when it is selected"), DefaultValue(ObjectAppearanceChange.Border)]
        public virtual ObjectAppearanceChange SelectedAppearanceChange
        {
            get
            {
                return m_SelectedAppearanceChange;
            }
            set
            {
                // The field is recorded before the new value is written, so the stub sees the old
                // value; recording is skipped when there is no holder or the stub is not valid.
                if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
                {
                    m_HistoryStubHolder.m_Stub.RecordField("m_SelectedAppearanceChange");
                }
                m_SelectedAppearanceChange = value;
            }
        }
        /// <summary>
        /// Controls the fill effect of the object when it is selected.
        /// </summary>
        [Category("Selected Appearance"), Description("Controls the fill effect of the object when it is selected")]
        public virtual NFillEffect SelectedFillEffect
        {
            get
            {
                return m_SelectedFillEffect;
            }
            set
            {
                // The value is copied into the existing fill effect instead of replacing the
                // reference, so the nested object keeps the history stub given to it by the
                // internal constructor.
                m_SelectedFillEffect.InitFromFillEffect(value);
            }
        }
        /// <summary>
        /// Controls the line properties of the object when it is selected.
        /// </summary>
        [Category("Selected Appearance"), Description("Controls the line properties of the object when it is selected")]
        public virtual NLineProperties SelectedBorder
        {
            get
            {
                return m_SelectedBorder;
            }
            set
            {
                // Copies into the existing border for the same reason as the fill effect setter.
                m_SelectedBorder.InitFromLineProperties(value);
            }
        }
        /// <summary>
        /// Appearance change when the object is hovered.
        /// </summary>
        [Category("Hover Appearance"), Description("Controls the appearance change of the object when it is hovered"), DefaultValue(ObjectAppearanceChange.FillEffect)]
        public virtual ObjectAppearanceChange HoverAppearanceChange
        {
            get
            {
                return m_HoverAppearanceChange;
            }
            set
            {
                // Same recording rule as SelectedAppearanceChange: record the old field first,
                // only when the stub is valid.
                if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
                {
                    m_HistoryStubHolder.m_Stub.RecordField("m_HoverAppearanceChange");
                }
                m_HoverAppearanceChange = value;
            }
        }
        /// <summary>
        /// Controls the fill effect of the object when it is hovered.
        /// </summary>
        [Category("Hover Appearance"), Description("Controls the fill effect of the object when it is hovered")]
        public virtual NFillEffect HoverFillEffect
        {
            get
            {
                return m_HoverFillEffect;
            }
            set
            {
                m_HoverFillEffect.InitFromFillEffect(value);
            }
        }
        /// <summary>
        /// Controls the line properties of the object when it is hovered.
        /// </summary>
        [Category("Hover Appearance"), Description("Controls the line properties of the object when it is hovered")]
        public virtual NLineProperties HoverBorder
        {
            get
            {
                return m_HoverBorder;
            }
            set
            {
                m_HoverBorder.InitFromLineProperties(value);
            }
        }

        #endregion Public Properties
        /// <summary>
        /// Restores the default selected and hover appearance.
        /// </summary>
        public virtual void Reset()
        {
            // Defaults: a selected object gets a red, 1-wide, solid border, and a hovered object
            // gets an Info-colored solid fill; the unused fill or border of each state is still
            // given a value.
            m_SelectedAppearanceChange = ObjectAppearanceChange.Border;
            m_SelectedFillEffect.SetSolidColor(SystemColors.ActiveCaption);
            m_SelectedBorder.Color = Color.Red;
            m_SelectedBorder.Width = 1;
            m_SelectedBorder.Pattern = LinePattern.Solid;

            m_HoverAppearanceChange = ObjectAppearanceChange.FillEffect;
            m_HoverFillEffect.SetSolidColor(SystemColors.Info);
            m_HoverBorder.Color = SystemColors.HotTrack;
            m_HoverBorder.Width = 1;
            m_HoverBorder.Pattern = LinePattern.Solid;
        }
        internal virtual void InitFromInteractiveAppearance(NInteractiveAppearance source)
        {
            // Opening a batch lets the copies below be grouped under one history entry; the end of
            // the batch is guarded by the same check.
            if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
            {
                m_HistoryStubHolder.m_Stub.m_History.StartBatch(NDocumentHistory.s_sInteractiveAppearance);
            }

            // The modes are set through the properties so they are recorded, while the fills and
            // borders are copied through their own Init methods.
            SelectedAppearanceChange = source.m_SelectedAppearanceChange;
            m_SelectedFillEffect.InitFromFillEffect(source.m_SelectedFillEffect);
            m_SelectedBorder.InitFromLineProperties(source.m_SelectedBorder);

            HoverAppearanceChange = source.m_HoverAppearanceChange;
            m_HoverFillEffect.InitFromFillEffect(source.m_HoverFillEffect);
            m_HoverBorder.InitFromLineProperties(source.m_HoverBorder);

            if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
            {
                m_HistoryStubHolder.m_Stub.m_History.EndBatch();
            }
        }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class NInteractiveAppearanceEditor : UITypeEditor
    {
        public NInteractiveAppearanceEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the property grid show a button that opens the dialog below.
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object inObj)
        {
            // The form is given the current object; on Cancel the incoming object is returned
            // unchanged, otherwise the edited m_ObjectOut replaces it.
            NObjectForm form = new NObjectForm(true);
            form.Text = "Interactive Appearance Editor";

            form.m_ObjectIn = inObj;

            if (form.ShowDialog() == DialogResult.Cancel)
            {
                return inObj;
            }

            return form.m_ObjectOut;
        }
    }
}
