/*
 * Adds undo history and a dialog editor to the line settings kept in NLinePropertiesBase. Each
 * property setter reports its field name to the history stub before writing.
 * InitFromLineProperties records the whole state once around a bulk copy. Neither records anything
 * until InitHistoryStub has set a holder and that holder reports a valid stub. The stub is rebuilt
 * through UpdateBackpointers whenever a non-null parent is bound, and m_Parent is not serialized,
 * so a deserialized object has no parent until UpdateBackpointers or SetParent runs.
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
	/// NLineProperties extends NLinePropertiesBase (colour, width, 16-bit pattern and pattern
	/// factor) with the history mechanism, as NFillEffect does for fills, and with ShowEditor,
	/// which opens the line properties dialog.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Editor(typeof(NLinePropertiesTypeEditor), typeof(UITypeEditor))]
	public class NLineProperties : NLinePropertiesBase, INRebindable
	{
		/// <summary>
		/// Null until InitHistoryStub runs; while it is null no change is recorded.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NNestedObjectHistoryStubHolder m_HistoryStubHolder = null;
		[NonSerialized][EditorBrowsable(EditorBrowsableState.Never)]
		protected INRebindableParent m_Parent = null;

		/// <summary>
		/// A solid black line of width 1.
		/// </summary>
		public NLineProperties() : base()
		{
		}

		public NLineProperties(int nWidth, Color color) : base(nWidth, color)
		{
		}

		public NLineProperties(int nWidth, Color color, int nPattern, int nFactor) : base(nWidth, color, nPattern, nFactor)
		{
		}

		[Description("The color of the line.")]
		public Color Color
		{
			get { return m_Color; }
			set
			{
				// RecordField runs before the assignment, so the stub is told about the field
				// while it still holds the old value; the string is the name of the base-class
				// field that the next line writes.
				RecordField("m_Color");
				m_Color = value;
			}
		}

		[Description("The width of the line in pixels; 0 draws no line.")]
		public int Width
		{
			get { return m_nWidth; }
			set
			{
				RecordField("m_nWidth");
				m_nWidth = value;
			}
		}

		[Description("The 16-bit pattern of the line; each set bit draws one step of the pattern.")]
		public LinePattern Pattern
		{
			// The base class stores the pattern as a plain int, so both accessors cast between it
			// and LinePattern.
			get { return (LinePattern)m_nPattern; }
			set
			{
				RecordField("m_nPattern");
				m_nPattern = (int)value;
			}
		}

		[Description("How many pixels each bit of the pattern covers.")]
		public int Factor
		{
			get { return m_nFactor; }
			set
			{
				RecordField("m_nFactor");
				m_nFactor = value;
			}
		}

		/// <summary>
		/// Copies all four values from another line, recorded as one state change.
		/// </summary>
		public void InitFromLineProperties(NLineProperties lineProperties)
		{
			// A null source returns before anything is recorded or changed.
			if (lineProperties == null)
				return;

			// The state is captured before base.InitFromLineProperties changes any field, and the
			// target is notified both before and after the copy.
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.RecordState();
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
			base.InitFromLineProperties(lineProperties);
			if (m_HistoryStubHolder != null && m_HistoryStubHolder.IsStubValid)
			{
				m_HistoryStubHolder.m_Stub.NotifyTarget();
			}
		}

		public bool ShowEditor()
		{
			// With WindowsDefaultLocation the system chooses the position, so the point passed
			// here does not place the dialog.
			return ShowEditor(FormStartPosition.WindowsDefaultLocation, new Point(0, 0));
		}

		/// <summary>
		/// Opens the line properties dialog on a copy; only OK copies the result back.
		/// </summary>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			NLinePropertiesDialog dialog = new NLinePropertiesDialog();
			dialog.LineProperties = this;
			dialog.StartPosition = startPosition;
			dialog.Location = location;
			dialog.ShowDialog();
			// Any result other than OK leaves this object unchanged and returns false.
			bool bOK = (dialog.DialogResult == DialogResult.OK);
			if (bOK)
			{
				InitFromLineProperties(dialog.LineProperties);
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its result has been read.
			dialog.Dispose();
			return bOK;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitHistoryStub(string[] pathFromHistoryTarget)
		{
			m_HistoryStubHolder = new NNestedObjectHistoryStubHolder();
			// The path array is cloned so later changes to the caller's array do not alter the
			// stored path; the stub itself is built later by RecreateStub in UpdateBackpointers.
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
			// A null parent only clears m_Parent and keeps the current stub.
			if (m_HistoryStubHolder != null && parent != null)
			{
				m_HistoryStubHolder.RecreateStub(m_Parent);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			// Only the parent link is dropped; the history holder and its path stay for the next
			// UpdateBackpointers.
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
