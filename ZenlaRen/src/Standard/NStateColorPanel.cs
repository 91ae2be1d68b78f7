/*
 * Color panel that switches between a checked and an unchecked color each time it paints.
 */
using System.Drawing;

using ZenlaRen;
using ZenlaRen.Graphics2D;
using ZenlaRen.UIControls;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;

namespace ZenlaRen.Standard
{
	internal class NStateColorPanel : NColorPanel
	{
		Color		m_ColorChecked;
		Color		m_ColorUnchecked;

		public NStateColorPanel( NImageSelector imageSelector, 
			Color colorChecked, Color colorUnchecked, int nDistanceFromBorder ) :
			base( imageSelector, colorChecked, nDistanceFromBorder )
		{
			m_ColorChecked = colorChecked;
			m_ColorUnchecked = colorUnchecked;
		}

		public override void OnPanelPaintContents( Graphics graphics )
		{
			// Selected and track-selected both count as checked; the chosen color is written into
			// m_Color before the base class paints with it.
			if( this.PanelState == PanelState.psTrackSelected ||
				this.PanelState == PanelState.psSelected )
				m_Color = m_ColorChecked;
			else
				m_Color = m_ColorUnchecked;
			base.OnPanelPaintContents( graphics );
		}
	}
}
