using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.CommandBars
{
	/// <summary>
	/// One colour swatch of the NColorPopupWindow menu. The colour is kept opaque and unnamed, so
	/// it compares equal to the colour InitColor checks it against.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NColorPopupItem : NPopupItem
	{
		internal Color m_Color;

		public NColorPopupItem(Color color)
		{
			m_Color = Color.FromArgb(255, color);
			m_Text = color.Name;
		}

		public Color Color
		{
			get
			{
				return m_Color;
			}
		}

		/// <summary>
		/// A square swatch of one menu line's height.
		/// </summary>
		protected override void MeasureItem(Graphics g)
		{
			int nSize = SystemInformation.MenuHeight + 2;
			m_Bounds.Size = new Size(nSize, nSize);
		}

		protected override void DrawItem(Graphics g)
		{
			Rectangle border = m_Bounds;
			border.Width--;
			border.Height--;

			SolidBrush brBack = new SolidBrush(m_Parent.BackColor);
			g.FillRectangle(brBack, m_Bounds);
			brBack.Dispose();

			// selected (hot) or checked items get a highlight frame
			if (this == m_Parent.m_SelectedItem || m_bChecked)
			{
				SolidBrush brHot = new SolidBrush(NDrawHelper.CalculateColor(SystemColors.Highlight, SystemColors.ControlLightLight, 70));
				g.FillRectangle(brHot, m_Bounds);
				brHot.Dispose();
				g.DrawRectangle(SystemPens.Highlight, border);
			}

			Rectangle swatch = border;
			swatch.Inflate(-3, -3);

			SolidBrush brColor = new SolidBrush(m_Color);
			g.FillRectangle(brColor, swatch);
			brColor.Dispose();
			g.DrawRectangle(SystemPens.ControlDark, swatch);
		}
	}
}
