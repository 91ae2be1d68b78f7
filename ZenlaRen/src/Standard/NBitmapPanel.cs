using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Panel showing a bitmap scaled into its paint rectangle.
	/// </summary>
	internal class NBitmapPanel : NBasePanel, IDisposable
	{
		#region members
		protected Bitmap m_Bitmap;
		#endregion

		#region internal methods
		public NBitmapPanel( NImageSelector imageSelector, int nDistanceFromBorder ) : base( imageSelector, nDistanceFromBorder )
		{
		}
        #endregion

        /// <summary>
        /// Clears outside allocated resources.
        /// </summary>
        public override void Clear()
        {
            if ( m_Bitmap != null )
            {
                m_Bitmap.Dispose();
                m_Bitmap = null;
            }
        }
        
        public virtual void Dispose()
        {
            Clear();
        }

        public override void OnPanelPaintContents( Graphics graphics )
        {
            Pen penOutline = new Pen( Color.Black, 1 );
            Rectangle panelRect = GetPaintRectangle();
            Rectangle rect = new Rectangle( panelRect.Left, panelRect.Top, panelRect.Width, panelRect.Height );
            Size size = new Size( rect.Width, rect.Height );

            // Asks for a new bitmap when none exists, or when the size differs and the derived
            // class says the size matters. Otherwise the existing bitmap is stretched into the
            // rectangle.
            if ( ( m_Bitmap == null ) || 
                  ( ( m_Bitmap.Size != size ) && IsBitmapSizeRelevant() ) )
            {
                OnRequestBitmap( size );
            }

            // OnRequestBitmap may leave the bitmap null; then only the outline is drawn.
            if ( m_Bitmap != null )
            {
                // set interpolation mode to nearest neighbor, usefull for editng icons
                InterpolationMode interpolationMode = graphics.InterpolationMode;
                // Nearest neighbor keeps the pixels of small images sharp and blocky when they are
                // scaled up, instead of blurring them.
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;

                // The whole source bitmap is mapped onto rect, so a bitmap of a different size is
                // scaled to fit.
                graphics.DrawImage( m_Bitmap, rect, 0, 0, m_Bitmap.Width, m_Bitmap.Height, GraphicsUnit.Pixel );

                // restore interpolation mode
                graphics.InterpolationMode = interpolationMode;
            }

            graphics.DrawRectangle( penOutline, panelRect );

            penOutline.Dispose();
        }

        /// <summary>
        /// Panel is constructing its bitmap to fit the size.
        /// </summary>
        /// <param name="szBitmapSize"></param>
		protected virtual void OnRequestBitmap( Size szBitmapSize )
		{
		}

        /// <summary>
        /// Hook that allowes to keep the old bitmap in the rectangle although panel size has changed.
        /// </summary>
        protected virtual bool IsBitmapSizeRelevant()
        {
            return true;
        }

        #region Cloning

        /// <summary>
        /// Creates a deep clone of this panel, don't change the clone any more because it creates own resources in draw method.
        /// </summary>
        public override object Clone()
        {
            NBitmapPanel clonePanel = (NBitmapPanel)this.MemberwiseClone();
            if ( m_Bitmap != null )
            {
                // Copies the bitmap so that Clear or Dispose on either panel does not dispose the
                // image the other one still uses.
                clonePanel.m_Bitmap = new Bitmap( m_Bitmap );
            }
            return clonePanel;
        }

        #endregion    
    }
}
