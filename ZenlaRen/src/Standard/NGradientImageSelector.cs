/*
 * An image selector that shows one panel per gradient variant of the current style and colors.
 * Every change to the style, begin color or end color rebuilds all panels through Init, which also
 * carries the selection over to the new panels.
 */
using System;
using System.Drawing;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	internal class NGradientImageSelector : NImageSelector
	{
		#region Fields
		protected GradientStyle m_nGradientStyle;
		protected Color m_beginColor;
		protected Color m_endColor;
		#endregion

		#region Constructor and destructor
		public NGradientImageSelector(Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy, 
			GradientStyle nGradientStyle, Color startColor, Color endColor) : base (panelSize, panelDistance, layoutStrategy)
		{
			m_nGradientStyle = nGradientStyle;
			m_beginColor = startColor;
			m_endColor = endColor;

			Init();
		}

		public NGradientImageSelector() : base(new Size(40, 40), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
			m_nGradientStyle = GradientStyle.gsHorizontal;
			m_beginColor = Color.White;
			m_endColor = Color.Black;

			Init();
		}
		#endregion

		#region Public methods
		public GradientStyle GradientStyle
		{
			get
			{
				return m_nGradientStyle;
			}
			set
			{
				m_nGradientStyle = value;
				Init();
			}
		}
		
		public Color BeginColor
		{
			get
			{
				return m_beginColor;
			}
			set
			{
				m_beginColor = value;
				Init();
			}
		}

		public Color EndColor
		{
			get
			{
				return m_endColor;
			}
			set
			{
				m_endColor = value;
				Init();
			}
		}
		#endregion

		#region Protected methods
		protected void Init()
		{
			int nIndex, nPanelCount;
			NGradientPanel panel;
			int nSelectedPanelIndex;

			// There are four variants by default and only two for gsBeam; the loop below casts
			// each index from 0 to n-1 to a GradientVariant.
			nPanelCount = 4;

			for (nIndex = 0; nIndex < m_arrPanels.Count; nIndex++)
			{
				panel = (NGradientPanel)m_arrPanels[nIndex];
				
				panel.Dispose();
			}

			// The selection is read before Clear so that it can be restored on the new panels.
			nSelectedPanelIndex = SelectedPanelIndex;
			m_arrPanels.Clear();

			if (m_nGradientStyle == GradientStyle.gsBeam)
			{
				nPanelCount = 2;
			}

			for (nIndex = 0; nIndex < nPanelCount; nIndex ++)
			{
				// 4 is passed as the panel's distance from its border.
				panel = new NGradientPanel(this, 4, m_nGradientStyle, (GradientVariant)nIndex,  
						m_beginColor, m_endColor);

				m_arrPanels.Add(panel);
			}

			if (nSelectedPanelIndex != -1)
			{
				// The index is clamped to the last new panel: with panel 3 selected, switching to
				// gsBeam leaves two panels and selects panel 1. An index of -1 skips the restore
				// entirely.
				if (nSelectedPanelIndex >= nPanelCount)
				{
					nSelectedPanelIndex = nPanelCount - 1;
				}
				if ((nSelectedPanelIndex >= 0) && (nSelectedPanelIndex < m_arrPanels.Count))
				{
					SelectedPanelIndex = nSelectedPanelIndex;
				}
			}

			// re arrange the panels
			RearrangePanels();
		}
		#endregion
	}
}
