/*
 * Horizontal ruler: the left/right margin and indent properties read and write the base's near/far
 * fields and repaint through RefreshRuler. The overrides tell NRulerBase which RulerChange bits
 * its markers carry and that it measures along X.
 */
using System;
using System.ComponentModel;

namespace ZenlaRen.UIControls.Rulers
{
	/// <summary>
	/// The ruler above the diagram view, with the left/right margins and indents.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NHorizontalRuler : NRulerBase
	{
		public NHorizontalRuler()
		{
		}

		public float LeftMargin
		{
			get { return m_fNearMargin; }
			// Setting in code repaints but raises no RulerDrag; only a mouse drag does.
			set { m_fNearMargin = value; RefreshRuler(); }
		}

		public float RightMargin
		{
			get { return m_fFarMargin; }
			set { m_fFarMargin = value; RefreshRuler(); }
		}

		public float LeftIndent
		{
			get { return m_fNearIndent; }
			set { m_fNearIndent = value; RefreshRuler(); }
		}

		public float RightIndent
		{
			get { return m_fFarIndent; }
			set { m_fFarIndent = value; RefreshRuler(); }
		}

		internal override RulerChange NearMarginChange { get { return RulerChange.LeftMargin; } }
		internal override RulerChange FarMarginChange { get { return RulerChange.RightMargin; } }
		internal override RulerChange NearIndentChange { get { return RulerChange.LeftIndent; } }
		/// <summary>
		/// A drag of this marker reports the new width (position minus LeftIndent), not the
		/// position.
		/// </summary>
		internal override RulerChange FarIndentChange { get { return RulerChange.RightIndent; } }
		internal override bool IsHorizontal { get { return true; } }
	}
}
