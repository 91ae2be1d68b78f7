/*
 * Shows the base ruler's near and far margin and indent fields as top and bottom values. Each
 * setter stores the value and then calls RefreshRuler. The overrides give the base class the top
 * and bottom RulerChange values for its near and far markers, and report that the ruler is not
 * horizontal.
 */
using System;
using System.ComponentModel;

namespace ZenlaRen.UIControls.Rulers
{
	/// <summary>
	/// The ruler left of the diagram view, with the top/bottom margins and indents.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NVerticalRuler : NRulerBase
	{
		public NVerticalRuler()
		{
		}

		public float TopMargin
		{
			get { return m_fNearMargin; }
			// Near is top on this ruler: TopMargin reads and writes the base class's near-margin
			// field.
			set { m_fNearMargin = value; RefreshRuler(); }
		}

		public float BottomMargin
		{
			get { return m_fFarMargin; }
			set { m_fFarMargin = value; RefreshRuler(); }
		}

		public float TopIndent
		{
			get { return m_fNearIndent; }
			set { m_fNearIndent = value; RefreshRuler(); }
		}

		public float BottomIndent
		{
			get { return m_fFarIndent; }
			set { m_fFarIndent = value; RefreshRuler(); }
		}

		/// <summary>
		/// Each near or far marker kind maps to its top or bottom RulerChange value.
		/// </summary>
		internal override RulerChange NearMarginChange { get { return RulerChange.TopMargin; } }
		internal override RulerChange FarMarginChange { get { return RulerChange.BottomMargin; } }
		internal override RulerChange NearIndentChange { get { return RulerChange.TopIndent; } }
		internal override RulerChange FarIndentChange { get { return RulerChange.BottomIndent; } }
		internal override bool IsHorizontal { get { return false; } }
	}
}
