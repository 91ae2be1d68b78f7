/*
 * Adds undo history and an editor to the shadow settings kept in NShadowBase, in the same way as
 * the line properties. Setters report the field name to the history stub before writing, and
 * InitFromShadow brackets a full copy with one recorded state. Nothing is recorded until
 * InitHistoryStub has set a holder with a valid stub. ShowEditor edits a clone in NObjectForm and
 * copies the result back through InitFromShadow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ZenlaRen.GraphicsCore;
using ZenlaRen.History;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// NShadow extends NShadowBase (type, colour, offset, scale and blur area) with the history
	/// mechanism and ShowEditor, which edits a copy in the object editor.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NObjectEditor), typeof(UITypeEditor))]
	[TypeConverter(typeof(NBrowseablePropertyConverter))]
	public class NShadow : NShadowBase, INRebindable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NNestedObjectHistoryStubHolder m_HistoryStubHolder = null;
		/// <summary>
		/// Not serialized, so it is null after deserialization until UpdateBackpointers or
		/// SetParent sets it.
		/// </summary>
		[NonSerialized][EditorBrowsable(EditorBrowsableState.Never)]
		protected INRebindableParent m_Parent = null;

		/// <summary>
		/// No shadow, half transparent black, offset (2,2), scale 1, blur area (3,3).
		/// </summary>
		public NShadow() : base()
		{
		}

		[Category("Appearance"), Description("The type of the shadow.")]
		public ShadowType Type
		{
			get { return m_nType; }
			set
			{
				// Recording comes before the assignment, so the stub still sees the old value; the
				// string is the NShadowBase field written on the next line.
				RecordField("m_nType");
				m_nType = value;
			}
		}

		[Category("Appearance"), Description("The color of the shadow.")]
		public Color Color
		{
			get { return m_Color; }
			set
			{
				RecordField("m_Color");
				m_Color = value;
			}
		}

		[Category("Position"), Description("The offset of the shadow from the object, in pixels.")]
		public PointF Offset
		{
			get { return m_Offset; }
			set
			{
				RecordField("m_Offset");
				// Because PointF is a struct, the offset can only be changed by assigning a whole
				// new value, which passes through this setter and is recorded.
				m_Offset = value;
			}
		}

		[Category("Position"), Description("The size of the shadow relative to the object.")]
		public SizeF Scale
		{
			get { return m_Scale; }
			set
			{
				RecordField("m_Scale");
				m_Scale = value;
			}
		}

		[Category("Appearance"), Description("The width and height of the blurred shadow border.")]
		public SizeF ShadowArea
		{
			get { return m_ShadowArea; }
			set
			{
				RecordField("m_ShadowArea");
				m_ShadowArea = value;
			}
		}

		/// <summary>
		/// Copies all values from another shadow, recorded as one state change.
		/// </summary>
		public void InitFromShadow(NShadow shadow)
		{
			if (shadow == null)
				return;

			// The state is captured before base.InitFromShadow writes any field, and the target is
			// notified before and after the copy.
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.RecordState();
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
			base.InitFromShadow(shadow);
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
		}

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
		}

		/// <summary>
		/// Edits a copy in the object editor; only OK copies the result back.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			NObjectForm of = new NObjectForm(true);
			// The form edits a clone, so cancelling leaves this shadow untouched.
			of.m_ObjectIn = Clone();
			of.StartPosition = startPosition;
			of.Location = location;
			// Only Cancel returns false; any other result copies m_ObjectOut back, and a null
			// m_ObjectOut leaves the shadow unchanged while still returning true.
			if (of.ShowDialog() == DialogResult.Cancel)
				return false;
			InitFromShadow((NShadow)of.m_ObjectOut);
			return true;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitHistoryStub(string[] pathFromHistoryTarget)
		{
			m_HistoryStubHolder = new NNestedObjectHistoryStubHolder();
			// The path is cloned so later changes to the caller's array do not alter it; the stub
			// is built later by RecreateStub in UpdateBackpointers.
			m_HistoryStubHolder.m_NestedObjectPath = (string[])pathFromHistoryTarget.Clone();
		}

		private void RecordField(string sFieldName)
		{
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.RecordField(sFieldName);
			}
		}

		#region INRebindable
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(INRebindableParent parent)
		{
			m_Parent = parent;
			// A null parent clears m_Parent but keeps the existing stub.
			if (m_HistoryStubHolder != null && parent != null)
			{
				m_HistoryStubHolder.RecreateStub(m_Parent);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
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
		#endregion
	}
}
