/*
 * Shows one color as a filled swatch with a black border, and sets its text to the color's hex
 * form.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaRen.UIControls.PanelBar
{
	/// <exclude/>
	internal class NColorBandItem : NBandItem
	{
		internal Color m_Color;

		internal NColorBandItem( NBandItemSelector selector, int nDistanceFromBorder, Color col ) : base ( selector, nDistanceFromBorder )
		{
			m_Color = col;
			// Alpha is dropped first, so ColorTranslator.ToHtml gives a #RRGGBB string.
			Text = ColorTranslator.ToHtml( Color.FromArgb( col.R, col.G, col.B ) );
		}

		public override void OnPanelPaintContents(Graphics g)
		{
			Rectangle rect = this.GetPaintRectangle();
			SolidBrush sbr;
			sbr = new SolidBrush(m_Color);
			//draw the background	
			g.FillRectangle(sbr, rect);
			//Draw the border
			g.DrawRectangle(Pens.Black,rect);
			
			sbr.Dispose();
		}
	}
}
