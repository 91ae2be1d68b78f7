using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.Rulers
{
	/// <summary>
	/// Common part of NHorizontalRuler and NVerticalRuler: a strip with a tick at every step from
	/// the origin, the client area (between the indents) drawn as a white band, and draggable
	/// markers for the margins and indents that are enabled. All positions are view coordinates,
	/// which are the ruler's own pixel coordinates along its axis.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class NRulerBase : System.Windows.Forms.Control
	{
		internal PointF m_Origin;
		internal float m_fStep;
		internal bool m_bSnapToStep;
		internal bool m_bSuspendRefresh;

		internal float m_fNearMargin;
		internal float m_fFarMargin;
		internal float m_fNearIndent;
		internal float m_fFarIndent;

		/// <summary>
		/// The RulerChange bits of the markers the user may drag.
		/// </summary>
		internal RulerChange m_Enabled;

		// the marker being dragged (RulerChange.None when no drag is in progress)
		internal RulerChange m_DragMarker;
		internal float m_fDragPosition;

		internal static readonly int s_nMarkerSize = 4;
		internal static readonly int s_nMajorTickEvery = 5;

		public event RulerEventHandler RulerDrag;

		protected NRulerBase()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			m_fStep = 10;
			m_Enabled = 0;
			m_DragMarker = RulerChange.None;
			BackColor = SystemColors.Control;
			Font = new Font("Tahoma", 6.5f);
		}

		#region Properties

		public PointF Origin
		{
			get { return m_Origin; }
			set { m_Origin = value; RefreshRuler(); }
		}

		/// <summary>
		/// Distance between two ticks, in view coordinates.
		/// </summary>
		public float Step
		{
			get { return m_fStep; }
			set { m_fStep = value; RefreshRuler(); }
		}

		/// <summary>
		/// When true, a dragged marker jumps from tick to tick.
		/// </summary>
		public bool SnapToStep
		{
			get { return m_bSnapToStep; }
			set { m_bSnapToStep = value; }
		}

		/// <summary>
		/// While true, changing a property does not repaint the ruler; setting it back to false
		/// repaints it once.
		/// </summary>
		public bool SuspendRefresh
		{
			get { return m_bSuspendRefresh; }
			set { m_bSuspendRefresh = value; RefreshRuler(); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Enables or disables dragging of the markers named by change (one or more RulerChange
		/// bits).
		/// </summary>
		public void EnableRuler(RulerChange change, bool enable)
		{
			if (enable)
				m_Enabled |= change;
			else
				m_Enabled &= ~change;

			RefreshRuler();
		}

		internal void RefreshRuler()
		{
			if (!m_bSuspendRefresh)
				Invalidate();
		}

		#endregion

		#region Orientation

		// The RulerChange bits of this ruler's near/far margin and indent markers.
		internal abstract RulerChange NearMarginChange { get; }
		internal abstract RulerChange FarMarginChange { get; }
		internal abstract RulerChange NearIndentChange { get; }
		internal abstract RulerChange FarIndentChange { get; }

		internal abstract bool IsHorizontal { get; }

		internal float AxisOrigin
		{
			get { return IsHorizontal ? m_Origin.X : m_Origin.Y; }
		}

		internal float AxisLength
		{
			get { return IsHorizontal ? ClientSize.Width : ClientSize.Height; }
		}

		internal float AxisThickness
		{
			get { return IsHorizontal ? ClientSize.Height : ClientSize.Width; }
		}

		internal float AxisPos(Point pt)
		{
			return IsHorizontal ? pt.X : pt.Y;
		}

		// A rectangle given along the axis (from, to) and across it (from, to).
		internal RectangleF AxisRect(float a0, float a1, float c0, float c1)
		{
			if (IsHorizontal)
				return RectangleF.FromLTRB(a0, c0, a1, c1);
			return RectangleF.FromLTRB(c0, a0, c1, a1);
		}

		internal PointF AxisPoint(float a, float c)
		{
			return IsHorizontal ? new PointF(a, c) : new PointF(c, a);
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			float fLength = AxisLength;
			float fThick = AxisThickness;

			g.Clear(BackColor);

			// the client band
			float fNear = m_fNearIndent;
			float fFar = m_fFarIndent;
			if (m_DragMarker == NearIndentChange) fNear = m_fDragPosition;
			if (m_DragMarker == FarIndentChange) fFar = m_fDragPosition;
			if (fFar > fNear)
				g.FillRectangle(SystemBrushes.Window, AxisRect(fNear, fFar, 2, fThick - 2));

			PaintTicks(g, fLength, fThick);

			// border towards the edit area
			g.DrawRectangle(SystemPens.ControlDark, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

			PaintMarker(g, NearMarginChange, m_fNearMargin);
			PaintMarker(g, FarMarginChange, m_fFarMargin);
			PaintMarker(g, NearIndentChange, m_fNearIndent);
			PaintMarker(g, FarIndentChange, m_fFarIndent);
		}

		internal void PaintTicks(Graphics g, float fLength, float fThick)
		{
			float fStep = m_fStep;
			if (fStep <= 0 || float.IsNaN(fStep) || float.IsInfinity(fStep))
				return;

			// thin out ticks that would come closer than 4 pixels
			int nEvery = 1;
			while (fStep * nEvery < 4)
				nEvery *= s_nMajorTickEvery;
			float fTick = fStep * nEvery;

			float fOrigin = AxisOrigin;
			int nFirst = (int)Math.Floor(-fOrigin / fTick);
			int nLast = (int)Math.Ceiling((fLength - fOrigin) / fTick);

			for (int i = nFirst; i <= nLast; i++)
			{
				float fPos = fOrigin + i * fTick;
				bool bMajor = (i % s_nMajorTickEvery) == 0;
				float fSize = bMajor ? fThick / 2 : fThick / 5;

				if (IsHorizontal)
					g.DrawLine(SystemPens.ControlText, fPos, fThick - 1 - fSize, fPos, fThick - 1);
				else
					g.DrawLine(SystemPens.ControlText, fThick - 1 - fSize, fPos, fThick - 1, fPos);

				if (bMajor)
				{
					string sLabel = (i * nEvery).ToString();
					g.DrawString(sLabel, Font, SystemBrushes.ControlText, AxisPoint(fPos + 1, 0));
				}
			}
		}

		internal void PaintMarker(Graphics g, RulerChange marker, float fPos)
		{
			if ((m_Enabled & marker) == 0)
				return;

			if (m_DragMarker == marker)
				fPos = m_fDragPosition;

			float fThick = AxisThickness;
			int n = s_nMarkerSize;
			PointF[] arrPoints = new PointF[]
				{
					AxisPoint(fPos - n, fThick - 1),
					AxisPoint(fPos + n, fThick - 1),
					AxisPoint(fPos, fThick - 1 - n)
				};

			g.FillPolygon(SystemBrushes.ControlDarkDark, arrPoints);
		}

		#endregion

		#region Mouse

		internal RulerChange HitTestMarker(float fPos)
		{
			RulerChange[] arrMarkers = new RulerChange[] { NearIndentChange, FarIndentChange, NearMarginChange, FarMarginChange };
			float[] arrPositions = new float[] { m_fNearIndent, m_fFarIndent, m_fNearMargin, m_fFarMargin };

			for (int i = 0; i < arrMarkers.Length; i++)
			{
				if ((m_Enabled & arrMarkers[i]) != 0 && Math.Abs(arrPositions[i] - fPos) <= s_nMarkerSize)
					return arrMarkers[i];
			}

			return RulerChange.None;
		}

		internal float SnapPosition(float fPos)
		{
			if (!m_bSnapToStep || m_fStep <= 0)
				return fPos;

			float fOrigin = AxisOrigin;
			return fOrigin + (float)Math.Round((fPos - fOrigin) / m_fStep) * m_fStep;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			if (e.Button != MouseButtons.Left)
				return;

			m_DragMarker = HitTestMarker(AxisPos(new Point(e.X, e.Y)));
			if (m_DragMarker == RulerChange.None)
				return;

			m_fDragPosition = SnapPosition(AxisPos(new Point(e.X, e.Y)));
			Capture = true;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			float fPos = AxisPos(new Point(e.X, e.Y));

			if (m_DragMarker == RulerChange.None)
			{
				Cursor = HitTestMarker(fPos) != RulerChange.None ? (IsHorizontal ? Cursors.SizeWE : Cursors.SizeNS) : Cursors.Default;
				return;
			}

			m_fDragPosition = SnapPosition(fPos);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (m_DragMarker == RulerChange.None)
				return;

			RulerChange marker = m_DragMarker;
			float fPos = m_fDragPosition;

			m_DragMarker = RulerChange.None;
			Capture = false;

			if (marker == NearMarginChange) m_fNearMargin = fPos;
			else if (marker == FarMarginChange) m_fFarMargin = fPos;
			else if (marker == NearIndentChange) m_fNearIndent = fPos;
			else if (marker == FarIndentChange)
			{
				m_fFarIndent = fPos;
				// the far client marker reports the new client size
				fPos -= m_fNearIndent;
			}

			Invalidate();
			OnRulerDrag(new RulerEventArgs(marker, fPos));
		}

		protected virtual void OnRulerDrag(RulerEventArgs e)
		{
			if (RulerDrag != null)
				RulerDrag(this, e);
		}

		#endregion
	}
}
