/*
 * Hosts an image selector inside a panel and zooms it by growing or shrinking the panel size in
 * steps of 20 pixels. Whenever the selector reports a layout change, the selector's height is set
 * to the height of its laid-out content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaRen.UIControls;


namespace ZenlaRen.Standard
{
	internal class NScollableImageSelector : Panel
	{
		protected NImageSelector m_ImageSelector;

		public NScollableImageSelector()
		{
			;
		}

		public NImageSelector ImageSelector
		{
			get
			{
				return m_ImageSelector;
			}
			// Unhooks the old selector before hooking the new one, so a replaced selector's layout
			// events no longer resize anything; the new one sits at the top left, 20 pixels
			// narrower than this panel.
			set
			{
				if( m_ImageSelector != null )
					m_ImageSelector.LayoutChanged -= new EventHandler( this.OnLaoyoutChanged );
				m_ImageSelector = value;
				if( m_ImageSelector != null )
				{
					m_ImageSelector.LayoutChanged += new EventHandler( this.OnLaoyoutChanged );
					m_ImageSelector.Parent = this;
					m_ImageSelector.Location = new Point( 0, 0 );
					m_ImageSelector.Width = Width - 20;
					m_ImageSelector.Height = Height;
					m_ImageSelector.Invalidate();
				}
			}
		}

		public bool CanZoomIn()
		{
			return m_ImageSelector.PanelSize.Width < ClientRectangle.Width-20;
		}

		/// <summary>
		/// A panel width of 60 can shrink to 40, after which zooming out stops.
		/// </summary>
		public bool CanZoomOut()
		{
			return m_ImageSelector.PanelSize.Width > 40;
		}

		public void ZoomOut()
		{
			Size size;

			size = m_ImageSelector.PanelSize;
			if( CanZoomOut() )
			{
				m_ImageSelector.PanelSize = new Size( size.Width-20, size.Height-20 );
				m_ImageSelector.RearrangePanels();
				m_ImageSelector.Invalidate();
			}
		}

		public void ZoomIn()
		{
			Size size;

			size = m_ImageSelector.PanelSize;
			if( CanZoomIn() )
			{
				m_ImageSelector.PanelSize = new Size( size.Width+20, size.Height+20 );
				m_ImageSelector.RearrangePanels();
				m_ImageSelector.Invalidate();
			}
		}


		private void OnLaoyoutChanged( object sender, EventArgs e )
		{
			m_ImageSelector.Height = m_ImageSelector.GetSize().Height;
		}
	}
}
