/*
 * Tab that stands for one MDI child Form and paints that form's caption. NMdiTabStrip.ArrangeTabs
 * sets m_Bounds and m_TextSize before Paint reads them.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ZenlaRen.UIControls.TabControl
{
	internal class NMdiTab : NTab
	{
		#region Tab fields
		
		internal Form m_Form;

		#endregion Tab fields

		#region Tab constructors
		
		internal NMdiTab( NTabStrip parent, Form f) : base( parent )
		{			
			m_Form = f;
		}

		#endregion Tab constructors

		#region Tab overriden methods
		
		internal override void Paint(Graphics g, SolidBrush br ) 
		{		
			Rectangle r = m_Bounds;

			// Centres the measured text: bounds 80 wide with text 60 wide give an indent of 10.
			int iImageIndent = (r.Width - m_TextSize.Width)/2;

			Rectangle rText = new Rectangle(r.Left+iImageIndent, r.Top, r.Width-iImageIndent, r.Height);

			// The selected tab is filled, with light left and top edges, a dark right edge and no
			// bottom line; other tabs get grey text and a short divider on the right.
			if(m_bSelected)
			{
				br.Color = SystemColors.Control;
				g.FillRectangle( br , r );

				g.DrawLine( SystemPens.ControlLightLight, r.Left,r.Bottom,r.Left,r.Top);
				g.DrawLine( SystemPens.ControlLightLight, r.Left,r.Top,r.Right,r.Top);
				g.DrawLine( SystemPens.ControlDarkDark, r.Right,r.Top,r.Right,r.Bottom);
				br.Color = SystemColors.ControlText;
			}
			else
			{				
				br.Color = SystemColors.GrayText;
				g.DrawLine(SystemPens.GrayText, r.Right, r.Top+2, r.Right, r.Bottom-4 );
			}

			// The brush colour set in the branch above is used here, and the caption is read from
			// the form on every paint.
			g.DrawString(m_Form.Text, m_Parent.Font, br, rText, m_Parent.m_Format);
		}
		#endregion Tab overriden methods
	}
}
