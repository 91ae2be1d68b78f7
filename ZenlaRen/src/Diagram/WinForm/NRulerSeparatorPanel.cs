using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// The square where the horizontal and vertical rulers meet. It paints as the rulers' corner
	/// and belongs to the diagram panel whose rulers it separates.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class NRulerSeparatorPanel : Panel
	{
		internal ZenlaRenPanel m_DiagramPanel;

		internal NRulerSeparatorPanel(ZenlaRenPanel diagramPanel)
		{
			m_DiagramPanel = diagramPanel;
			this.BackColor = SystemColors.Control;
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = this.ClientRectangle;
			r.Inflate(-2, -2);
			ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.SunkenOuter);
		}
	}
}
