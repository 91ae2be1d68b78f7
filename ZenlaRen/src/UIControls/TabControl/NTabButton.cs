/*
 * A small strip button that draws a glyph for closing or scrolling. Scroll buttons own a 30 ms
 * timer that starts on mouse down and stops on mouse up, and each tick raises Click, so holding
 * the button repeats the action; the close button has no timer. DrawButton takes its pens and
 * layout from the NTabControl three parents up and swaps the scroll glyphs for Left and Right
 * layouts. It draws a raised or sunken border only while the mouse is over an enabled button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaRen.UIControls.TabControl
{
	internal class NTabButton : NButton
	{
		/// <summary>
		/// Set once in the constructor and never changed.
		/// </summary>
		internal TabButtonStyle m_TabStyle;
		/// <summary>
		/// Null for the Close style, which is why the mouse handlers check it.
		/// </summary>
		internal System.Windows.Forms.Timer m_Timer;

		internal NTabButton( TabButtonStyle style )
		{
			m_TabStyle = style;
			switch( m_TabStyle )
			{
			case TabButtonStyle.Close:
				// Initial glyph text per style; DrawButton may replace it depending on layout.
				Text = "r";
				break;
			case TabButtonStyle.LeftScroll:
				Text = "3";
				break;
			case TabButtonStyle.RightScroll:
				Text = "4";
				break;
			}
			if ( m_TabStyle != TabButtonStyle.Close )
			{
				m_Timer = new Timer();
				m_Timer.Interval = 30;
				m_Timer.Tick+=new EventHandler(Timer_Tick);
			}
			// The button cannot take focus and has no tab stop, so clicking it leaves focus where
			// it was.
			SetStyle( ControlStyles.Selectable, false );
			base.TabStop = false;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);
			if ( m_Timer != null )
			{
				m_Timer.Start();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if ( m_Timer != null )
			{
				m_Timer.Stop();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
		}

		protected override void DrawButton( Graphics g )
		{
			Color clrText;
			if ( Enabled )
			{
				clrText = SystemColors.ControlText;
			}
			else
			{
				clrText = SystemColors.GrayText;
			}

			Pen LighPen, DarkPen;
			// The button is three parents below the tab control. Any other host falls back to
			// system pens and keeps the glyphs set in the constructor, as does a button just taken
			// off its panel, which Mono may still paint.
			Control Parent = base.Parent != null && base.Parent.Parent != null ? base.Parent.Parent.Parent : null;

			if ( ! ( Parent is NTabControl ) )
			{
				LighPen = SystemPens.ControlLightLight;
				DarkPen = SystemPens.ControlDark;
			}
			else
			{
				LighPen = ((NTabControl)Parent).m_LightPen;
				DarkPen = ((NTabControl)Parent).m_DarkPen;
				TabAlign Layout = ((NTabControl)Parent).m_Layout;

				switch( m_TabStyle )
				{
				case TabButtonStyle.Close:
					Text = "r";
					break;
				case TabButtonStyle.LeftScroll:
					if ( ( Layout == TabAlign.Left ) || ( Layout == TabAlign.Right ) )
					{
						Text = "5";
					}
					else
					{
						Text = "3";
					}
					break;
				case TabButtonStyle.RightScroll:
					if ( ( Layout == TabAlign.Left ) || ( Layout == TabAlign.Right ) )
					{
						Text = "6";
					}
					else
					{
						Text = "4";
					}
					break;
				}
			}

			Rectangle rcBtn, rcGlyph;
			// The border rectangle is 1 px smaller so its right and bottom lines stay inside the
			// client area; the glyph rectangle starts 1 px lower.
			rcBtn = new Rectangle( 0, 0, Width - 1, Height - 1 );
			rcGlyph = new Rectangle( 0, 1, Width, Height );

			if ( m_bMouseOver && Enabled )
			{
				if ( m_bMouseDown )
				{
					NDrawHelper.DrawBorder( g, rcBtn, Border.Sunken, LighPen, DarkPen );
					// A pressed button shifts the glyph 1 px right and down for a pushed look.
					rcGlyph.Offset( 1, 1 );
				}
				else
				{
					NDrawHelper.DrawBorder( g, rcBtn, Border.Raised, LighPen, DarkPen );
				}
			}

			// The close glyph is always grey, whatever Enabled is.
			if ( m_TabStyle == TabButtonStyle.Close )
			{
				clrText = SystemColors.GrayText;
			}
			NDrawHelper.DrawGlyph( g, Text, rcGlyph, clrText, 9 );
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			// Stops repeating once the button is disabled, even if the mouse is still held.
			if ( ! Enabled )
			{
				m_Timer.Stop();
				return;
			}
			// Each tick raises Click; at 30 ms that is about 33 clicks a second while held.
			OnClick( new EventArgs() );
		}
	}
}
