/*
 * Builds a selector that shows one panel per hatch pattern, each drawn with a begin and an end
 * color. Both constructors and both color setters end in Init, which disposes and rebuilds every
 * panel, keeps the selected index when it still fits, and lays the panels out again; the setters
 * then repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen;
using ZenlaRen.Graphics2D;
using ZenlaRen.GraphicsCore;


namespace ZenlaRen.Standard
{
	internal class NPatternImageSelector : NImageSelector
	{
		protected Color m_BeginColor;
		protected Color m_EndColor;

		public NPatternImageSelector( Size panelSize, Size panelDistance, LayoutStrategy layoutStrategy, Color startColor, Color endColor ) :
			base( panelSize, panelDistance, layoutStrategy )
		{
			m_BeginColor = startColor;
			m_EndColor = endColor;
			Init();
		}

		public NPatternImageSelector() :
			base( new Size(40, 40), new Size(2, 2), LayoutStrategy.lsHorizontalOverflow )
		{
			m_BeginColor = Color.White;
			m_EndColor = Color.Black;
			Init();
		}

		public Color BeginColor
		{
			get
			{
				return m_BeginColor;
			}
			set
			{
				m_BeginColor = value;
				Init();
				SmartInvalidate();
			}
		}

		public Color EndColor
		{
			get
			{
				return m_EndColor;
			}
			set
			{
				m_EndColor = value;
				Init();
				SmartInvalidate();
			}
		}


		/// <summary>
		/// Panels are made for each integer from 0 up to the largest HatchStyle value, so enum
		/// names that share a number, such as the Min and Max aliases, add no extra panel.
		/// </summary>
		protected void Init()
		{
			int nCount;
			NPatternPanel panel;
			Array	arrHatchStyles;
			int		nMax;
            
			for(int i = 0; i < m_arrPanels.Count; i++)
			{
				panel = (NPatternPanel)m_arrPanels[i];
				panel.Dispose();
			}
			nCount = SelectedPanelIndex;
			m_arrPanels.Clear();

			arrHatchStyles = Enum.GetValues( typeof(HatchStyle) );
			nMax = 0;
			for( int i = 0; i < arrHatchStyles.Length; i++ )
				if( nMax < (int)arrHatchStyles.GetValue(i) )
					nMax = (int)arrHatchStyles.GetValue(i);

			for( int i = 0; i <= nMax; i++ )
			{
				panel = new NPatternPanel( this, 2, (HatchStyle)i, m_BeginColor, m_EndColor );
				m_arrPanels.Add( panel );
			}
			if( nCount >= 0 && nCount < m_arrPanels.Count )
				SelectedPanelIndex = nCount;

			RearrangePanels();
		}
	}
}
