/*
 * Backplane settings object that exposes the base class's fields as categorized properties for the
 * property grid and object editor. It also carries the hooks that bind it to a parent. A new
 * backplane starts hidden. The parent link is not serialized: UpdateBackpointers or SetParent
 * restores it, and CreateNonSerializedObjects rebuilds the fill's transient objects. Of the child
 * objects, only the fill effect receives these calls; the shadow and the frames do not.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;

using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// The plate drawn behind a text: its shape, how far it extends past the text, its fill,
	/// shadow and frame. Extends NBackplaneBase with properties for the editors and the program.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	[TypeConverter(typeof(NBrowseablePropertyConverter))]
	public class NBackplane : NBackplaneBase
	{
		/// <summary>
		/// Null after deserialization until UpdateBackpointers or SetParent sets it again; it is
		/// hidden from the editors.
		/// </summary>
		[NonSerialized][EditorBrowsable(EditorBrowsableState.Never)]
		protected INRebindableParent m_Parent = null;

		/// <summary>
		/// An invisible white rectangle with a standard frame, 4 pixels larger than the text in
		/// each direction.
		/// </summary>
		public NBackplane()
		{
			m_bVisible = false;
			m_nStyle = BackplaneStyle.Rectangle;
			// Edge size of 20 percent of the smaller side, as the EdgePercent description gives
			// it.
			m_nEdgePercent = 20;
			m_Inflate = new SizeF(4, 4);
			m_FillEffect = new NFillEffect(Color.White);
			m_Shadow = new NShadow();
			m_StandardFrame = new NStandardFrame();
			m_ImageFrame = new NImageFrame();
			m_FrameType = FrameType.Standard;
		}

		[Category("Appearance"), Description("Shows or hides the backplane.")]
		public bool Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		[Category("Appearance"), Description("The shape of the backplane.")]
		public BackplaneStyle Style
		{
			get { return m_nStyle; }
			set { m_nStyle = value; }
		}

		[Category("Appearance"), Description("The size of the cut or smoothed edges, in percent of the smaller side.")]
		public int EdgePercent
		{
			get { return m_nEdgePercent; }
			set { m_nEdgePercent = value; }
		}

		[Category("Size"), Description("How much wider and higher than the text the backplane is.")]
		public SizeF Inflate
		{
			get { return m_Inflate; }
			set { m_Inflate = value; }
		}

		[Category("Appearance"), Description("The fill of the backplane.")]
		public NFillEffect FillEffect
		{
			// The getter casts the base-class field to NFillEffect; the setter stores any
			// NFillEffect.
			get { return (NFillEffect)m_FillEffect; }
			set { m_FillEffect = value; }
		}

		[Category("Appearance"), Description("The shadow of the backplane.")]
		public NShadow Shadow
		{
			get { return (NShadow)m_Shadow; }
			set { m_Shadow = value; }
		}

		[Category("Frame"), Description("Selects the standard frame, the image frame or no frame.")]
		public FrameType FrameType
		{
			get { return m_FrameType; }
			set { m_FrameType = value; }
		}

		[Category("Frame"), Description("The frame used when FrameType is Standard.")]
		public NStandardFrame StandardFrame
		{
			get { return (NStandardFrame)m_StandardFrame; }
			set { m_StandardFrame = value; }
		}

		[Category("Frame"), Description("The frame used when FrameType is Image.")]
		public NImageFrame ImageFrame
		{
			get { return (NImageFrame)m_ImageFrame; }
			set { m_ImageFrame = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UpdateBackpointers(INRebindableParent parent)
		{
			// Stores the parent and passes it down to the fill effect; a null fill is skipped.
			m_Parent = parent;
			if (m_FillEffect != null)
				m_FillEffect.UpdateBackpointers(parent);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ClearBackpointers()
		{
			// Undoes UpdateBackpointers in the same way, for this object and its fill.
			m_Parent = null;
			if (m_FillEffect != null)
				m_FillEffect.ClearBackpointers();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void CreateNonSerializedObjects()
		{
			// Only the fill effect has objects to rebuild here.
			if (m_FillEffect != null)
				m_FillEffect.CreateNonSerializedObjects();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override INRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetParent(INRebindableParent parent)
		{
			// Unlike UpdateBackpointers, this sets only this object's link; the fill effect keeps
			// whatever parent it had.
			m_Parent = parent;
		}
	}
}
