/*
 * Draws a tick-mark ruler, horizontal or vertical, into an off-screen bitmap sized to Position and
 * copies it onto the target Graphics, with an optional line at the mouse offset. Callers set
 * Position, the value range and the orientation, pass the mouse offset through SetMouseTrack and
 * then call OnPaint.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen;
using ZenlaRen.Graphics2D;
using ZenlaRen.UIControls;

namespace ZenlaRen.Standard
{
	internal class NRuler
	{
		protected int m_nMinorTickSize;
		protected int m_nMajorTickSize;

		protected int m_nMaxValue;
		protected int m_nMinValue;

		protected int m_nMouseTrack;
		protected bool m_bDrawMouseTrack;
		protected bool m_bNeedRepaintMouseTrack;

		protected bool m_bHorz;
		protected Rectangle m_rcPosition;

		public NRuler()
		{
			m_nMouseTrack = 0;
			m_bNeedRepaintMouseTrack = false;
			m_nMinorTickSize = 3;
			m_nMajorTickSize = 7;
			m_bHorz = false;
			m_bDrawMouseTrack = true;
			m_nMaxValue = 0;
			m_nMinValue = 100;
			m_nMouseTrack = 0;
		}

		public Rectangle Position
		{
			get
			{
				return m_rcPosition;
			}
			set
			{
				m_rcPosition = value;
			}
		}

		public int MaxValue
		{
			get
			{
				return m_nMaxValue;
			}
			set
			{
				m_nMaxValue = value;
			}
		}

		public int MinValue
		{
			get
			{
				return m_nMinValue;
			}
			set
			{
				m_nMinValue = value;
			}
		}

		public bool Horz
		{
			get
			{
				return m_bHorz;
			}
			set
			{
				m_bHorz = value;
			}
		}

		public void OnPaint( Graphics graphics )
		{
			Rectangle rcDest;
			Bitmap bitmap;
			Graphics g;
			int nDivisionCount;
			int nDistance;

			rcDest = new Rectangle( 0, 0, m_rcPosition.Width, m_rcPosition.Height );
			bitmap = new Bitmap( m_rcPosition.Width, m_rcPosition.Height,
				System.Drawing.Imaging.PixelFormat.Format24bppRgb );
			g = Graphics.FromImage( bitmap );
			g.FillRectangle( Brushes.White, rcDest );

			// Picks the tick step: multiply by 10 until the range splits into at most one step,
			// take a tenth of that, then halve it, with 1 as the floor. For a range of 250 the
			// loop stops at 1000, giving 100 and a step of 50; for a range of 100 it stops at 100,
			// giving 10 and a step of 5.
			nDistance = 1;
			do
			{
				nDistance *= 10;
				nDivisionCount = (m_nMaxValue-m_nMinValue) / nDistance;
			}
			while( nDivisionCount > 1 );
			nDistance /= 10;
			nDistance /= 2;
			if( nDistance < 1 )
				nDistance = 1;

			if( m_bHorz )
			{
				float scale;
				int nPosition;
				int i;

				// Pixels per unit along the width; the tick for value i lands at i times this
				// scale, and every fifth tick, counting from the first one at 0, gets the major
				// length.
				scale = (float)rcDest.Width / (float)(m_nMaxValue-m_nMinValue);
				nDivisionCount = 0;
				for( i = 0; i < m_nMaxValue; i += nDistance )
				{
					nPosition = (int)(i * scale);
					if( (nDivisionCount % 5) != 0 )
						g.DrawLine( Pens.Black, nPosition, rcDest.Bottom, nPosition,
							rcDest.Bottom - m_nMinorTickSize );
					else
						g.DrawLine( Pens.Black, nPosition, rcDest.Bottom, nPosition,
							rcDest.Bottom - m_nMajorTickSize );
					nDivisionCount++;
				}
			}
			else
			{
				float scale;
				int nPosition;
				int i;

				// Same layout as the horizontal branch, using the height for the scale and drawing
				// ticks leftward from the right edge.
				scale = (float)rcDest.Height / (float)(m_nMaxValue-m_nMinValue);
				nDivisionCount = 0;
				for( i = 0; i < m_nMaxValue; i += nDistance )
				{
					nPosition = (int)(i * scale);
					if( (nDivisionCount % 5) != 0 )
						g.DrawLine( Pens.Black, rcDest.Right, nPosition, rcDest.Right - m_nMinorTickSize,
							nPosition );
					else
						g.DrawLine( Pens.Black, rcDest.Right, nPosition, rcDest.Right - m_nMajorTickSize,
							nPosition );
					nDivisionCount++;
				}
			}
			if( m_bDrawMouseTrack )
			{
				if( m_bHorz )
					g.DrawLine( Pens.Black, m_nMouseTrack, rcDest.Top, m_nMouseTrack, rcDest.Bottom+1 );
				else
					g.DrawLine( Pens.Black, rcDest.Left, m_nMouseTrack, rcDest.Right+1, m_nMouseTrack );
			}
			graphics.DrawImage( bitmap, m_rcPosition, 0, 0, m_rcPosition.Width,
				m_rcPosition.Height, GraphicsUnit.Pixel );
			bitmap.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Clamps the offset to the range from 0 to the width or height along the ruler's
		/// direction; 300 on a 200-pixel-wide horizontal ruler is stored as 200.
		/// </summary>
		public void SetMouseTrack( int nMouseTrack )
		{
			m_nMouseTrack = nMouseTrack;
			if( m_bHorz )
			{
				if( m_nMouseTrack > m_rcPosition.Width )
					m_nMouseTrack = m_rcPosition.Width;
			}
			else
				if( m_nMouseTrack > m_rcPosition.Height )
				m_nMouseTrack = m_rcPosition.Height;
			if( m_nMouseTrack < 0 )
				m_nMouseTrack = 0;
		}

		private void NRuler_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			OnPaint( e.Graphics );
		}
	}
}
