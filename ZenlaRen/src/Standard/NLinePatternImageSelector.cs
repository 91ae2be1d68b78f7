/*
 * Edits a 16-bit line pattern as a row of sixteen toggle panels, one per bit, with panel i
 * standing for bit i.
 */
using System.Drawing;

using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Summary description for NLinePatternImageSelector.
	/// </summary>
	class NLinePatternImageSelector:NImageSelector
	{
		private void InitializeComponent()
		{
			// 
			// NLinePatternImageSelector
			// 
			this.Name = "NLinePatternImageSelector";
			this.Size = new System.Drawing.Size(295, 142);
		}

		public NLinePatternImageSelector():base(new Size(11,11), new Size(1,1),LayoutStrategy.lsHorizontalOverflow)
		{
			m_arrPanels.Clear();
			{
				NColorPanel panel;
				for (int i=0; i<16; i++)
				{
					panel = new NStateColorPanel(this, Color.Red, Color.Blue, 2);
					m_arrPanels.Add(panel);
				}
			}
			RearrangePanels();

		}
		public ushort LinePattern
		{
			get
			{
				NColorPanel panel;
				int bit = 1;
				ushort nPattern = 0;
				for (int i=0; i<m_arrPanels.Count; i++)
				{
					panel = (NColorPanel) m_arrPanels[i];
					if (panel.PanelState ==  PanelState.psSelected || panel.PanelState == PanelState.psTrackSelected)
					{
						nPattern += (ushort)bit;
					}
					bit *= 2;
				}
				return nPattern;
			}
			set
			{
				// Clearing every selection first makes the new value replace the old one rather
				// than add to it.
				ResetSelectedState(null);
				NColorPanel panel;
				int bit = 1;
				for (int i=0; i<m_arrPanels.Count; i++)
				{
					panel = (NColorPanel) m_arrPanels[i];
					if ((value & bit) != 0)
					{
						panel.PanelState = PanelState.psSelected;
					}
					bit *= 2;
				}
				SmartInvalidate();
			}
		}
	}
}
