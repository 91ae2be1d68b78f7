/*
 * Shows a fixed palette as a grid of NColorPanel swatches, one for each entry of s_Colors, built
 * in table order by Init. The selected color is read from the state of the panels. A color that no
 * panel matches is stored in m_DefaultColor, so the SelectedColor getter still returns it while no
 * swatch is highlighted.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Standard
{
	internal class NColorImageSelector : NImageSelector
	{
		private				Color		m_DefaultColor;

		private static readonly Color[]	s_Colors	=
        {
            Color.FromArgb(255,128,128),
            Color.FromArgb(255,255,128),
            Color.FromArgb(128,255,128),
            Color.FromArgb(0,255,128),
            Color.FromArgb(128,255,255),
            Color.FromArgb(0,128,255),
            Color.FromArgb(255,128,192),
            Color.FromArgb(255,128,255),
            Color.FromArgb(255,0,0),
            Color.FromArgb(255,255,0),
            Color.FromArgb(128,255,0),
            Color.FromArgb(0,255,64),
            Color.FromArgb(0,255,255),
            Color.FromArgb(0,128,192),
            Color.FromArgb(128,128,192),
            Color.FromArgb(255,0,255),
            Color.FromArgb(128,64,64),
            Color.FromArgb(255,128,64),
            Color.FromArgb(0,255,0),
            Color.FromArgb(0,128,128),
            Color.FromArgb(0,64,128),
            Color.FromArgb(128,128,255),
            Color.FromArgb(128,0,64),
            Color.FromArgb(255,0,128),
            Color.FromArgb(128,0,0),
            Color.FromArgb(255,128,0),
            Color.FromArgb(0,128,0),
            Color.FromArgb(0,128,64),
            Color.FromArgb(0,0,255),
            Color.FromArgb(0,0,160),
            Color.FromArgb(128,0,128),
            Color.FromArgb(128,0,255),
            Color.FromArgb(64,0,0),
            Color.FromArgb(128,64,0),
            Color.FromArgb(0,64,0),
            Color.FromArgb(0,64,64),
            Color.FromArgb(0,0,128),
            Color.FromArgb(0,0,64),
            Color.FromArgb(64,0,64),
            Color.FromArgb(64,0,128),
            Color.FromArgb(0,0,0),
            Color.FromArgb(128,128,0),
            Color.FromArgb(128,128,64),
            Color.FromArgb(128,128,128),
            Color.FromArgb(64,128,128),
            Color.FromArgb(192,192,192),
            Color.FromArgb(64,0,64),
            Color.FromArgb(255,255,255),
        };

		public NColorImageSelector(System.Drawing.Size panelSize, System.Drawing.Size panelDistance, LayoutStrategy layoutStrategy) : base(panelSize, panelDistance, layoutStrategy)
		{
			Init();
		}

		/// <summary>
		/// Default layout: 22 by 22 pixel swatches, 2 pixels apart, arranged by the
		/// horizontal-overflow strategy.
		/// </summary>
		public NColorImageSelector() : base(new Size(22, 22), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow)
		{
			Init();
		}

		public System.Drawing.Color SelectedColor
		{
			get 
			{ 
				NColorPanel color;

				for(int i=0; i < m_arrPanels.Count; i++)
				{
					color=(NColorPanel)m_arrPanels[i];

					// Both the selected and the track-selected states count as selected; the first
					// such panel in table order wins.
					if((color.PanelState == PanelState.psSelected) || (color.PanelState == PanelState.psTrackSelected))
					{
						return color.Color;
					}
				}

				return m_DefaultColor; 
			}
			set
			{
				// Clears all panel selections first, so at most one panel is marked selected
				// afterwards.
				ResetSelectedState(null);

				NColorPanel color;

				for(int i=0; i < m_arrPanels.Count; i++)
				{
					color=(NColorPanel)m_arrPanels[i];

					// Color equality also compares how a color was made, so a named color does not
					// match a FromArgb entry even if the channels are the same. The loop stops at
					// the first matching panel.
					if(color.Color == value)
					{
						color.PanelState=PanelState.psSelected;
						return;
					}
				}

				// Example: setting a color that no panel matches leaves every panel unselected and
				// stores the value here, so the getter returns that same color.
				m_DefaultColor=value;
			}
		}

		//___ helper methods _____________________________________________________

		protected void Init()
		{
			// Clearing first lets Init run again without adding duplicate panels; m_DefaultColor
			// is reset to Black.
			m_arrPanels.Clear();
			m_DefaultColor=Color.Black;

			{
				NColorPanel		panel;
				int				c;

				for(c=0; c < s_Colors.Length; c++)
				{
					// Each swatch is inset 4 pixels from its panel border; RearrangePanels then
					// positions all panels at once.
					panel=new NColorPanel(this, s_Colors[c], 4);
					m_arrPanels.Add(panel);
				}

				RearrangePanels();
			}
		}
	}
}
