using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Pop-up list of line widths or line patterns, opened below a line button. Picking an entry
	/// closes it with DialogResult.OK; LineColor, LinePattern and LineWidth then hold the result
	/// (the value not offered in the list stays as passed in).
	/// </summary>
	internal class NLineSelectForm : Form
	{
		private NLineImageSelector m_Selector;
		private Button m_CancelButton;

		protected Color m_LineColor;
		protected int m_nLinePattern;
		protected int m_nLineWidth;
		protected LineImageType m_nLineImageType;

		public NLineSelectForm(Point location, Size buttonSize, Color lineColor, int nLinePattern, int nLineWidth, LineImageType nLineImageType)
		{
			m_LineColor = lineColor;
			m_nLinePattern = nLinePattern;
			m_nLineWidth = nLineWidth;
			m_nLineImageType = nLineImageType;

			FormBorderStyle = FormBorderStyle.FixedSingle;
			ControlBox = false;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "";
			Location = location;

			// Hidden button registered as CancelButton so that Escape closes the pop-up.
			m_CancelButton = new Button();
			m_CancelButton.Size = new Size(5, 5);
			m_CancelButton.Location = new Point(-10, -10);
			m_CancelButton.TabStop = false;
			m_CancelButton.DialogResult = DialogResult.Cancel;
			Controls.Add(m_CancelButton);
			CancelButton = m_CancelButton;

			int nPanelWidth = Math.Max(40, buttonSize.Width - 4);
			m_Selector = new NLineImageSelector(new Size(nPanelWidth, 22), new Size(2, 2), LayoutStrategy.lsVertical, nLineImageType);
			m_Selector.AcceptEnterKey = true;
			m_Selector.Location = new Point(0, 0);
			foreach (NLinePanel panel in m_Selector.Panels)
			{
				panel.LineColor = lineColor;
				if (nLineImageType == LineImageType.litWidhts)
				{
					panel.LinePattern = (ushort)nLinePattern;
					if (panel.LineWidth == nLineWidth)
						panel.PanelState = PanelState.psSelected;
				}
				else if (panel.LinePattern == (ushort)nLinePattern)
				{
					panel.PanelState = PanelState.psSelected;
				}
			}
			m_Selector.RearrangePanels();
			m_Selector.Size = m_Selector.GetSize();
			m_Selector.SelectedItemChanged += new EventHandler(Selector_SelectedItemChanged);
			Controls.Add(m_Selector);

			ClientSize = m_Selector.Size;
			Deactivate += new EventHandler(NLineSelectForm_Deactivate);
		}

		public Color LineColor
		{
			get { return m_LineColor; }
		}

		public int LinePattern
		{
			get { return m_nLinePattern; }
		}

		public int LineWidth
		{
			get { return m_nLineWidth; }
		}

		private void Selector_SelectedItemChanged(object sender, EventArgs e)
		{
			NLinePanel panel = (NLinePanel)m_Selector.SelectedPanel;
			if (panel == null)
				return;

			if (m_nLineImageType == LineImageType.litWidhts)
				m_nLineWidth = panel.LineWidth;
			else
				m_nLinePattern = panel.LinePattern;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// A click elsewhere closes the pop-up without a result.
		/// </summary>
		private void NLineSelectForm_Deactivate(object sender, EventArgs e)
		{
			if (DialogResult == DialogResult.None)
				DialogResult = DialogResult.Cancel;
		}
	}
}
