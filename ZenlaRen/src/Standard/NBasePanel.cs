using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace ZenlaRen.Standard
{
	/// <summary>
	/// Base class of a selectable panel inside the image selector.
	/// </summary>
    internal class NBasePanel
    {
        /// <summary>
        /// C'tor.
        /// </summary>
        /// <param name="imageSelector">A reference to the image selector that is last working on this panel.</param>
        /// <param name="nDistanceFromBorder">Distance in pixels between NBasePanel border and its contents.</param>
        public NBasePanel( NImageSelector imageSelector, int nDistanceFromBorder )
        {
            m_nDistanceFromBorder = nDistanceFromBorder;
            m_imageSelector = imageSelector;
            m_nPanelState = PanelState.psNormal;
            m_Position = new Rectangle( 0, 0, 0, 0 );
            m_bNeedsRedraw = true;
            m_bEnableAlphaChannel = false;
        }

        /// <summary>
        /// Returns the state a click would lead to without changing the panel; the caller assigns
        /// it. Selected and tracked-selected go to tracked, normal and tracked go to
        /// tracked-selected, so the result is always a tracked state.
        /// </summary>
        public PanelState TogglePanelState()
        {
            switch ( m_nPanelState )
            {
            case PanelState.psSelected:
               return PanelState.psTrack;
            case PanelState.psNormal:
                return PanelState.psTrackSelected;
            case PanelState.psTrack:
                return PanelState.psTrackSelected;
            case PanelState.psTrackSelected:
                return PanelState.psTrack;
            default://avoid compiler warning
                return m_nPanelState;
            }
        }

        /// <summary>
        /// Returns the hover variant of the current state: normal becomes tracked and selected
        /// becomes tracked-selected. States that are already tracked come back unchanged.
        /// </summary>
        public PanelState UpgradedTrackState()
        {
            switch ( m_nPanelState )
            {
            case PanelState.psNormal:
                return PanelState.psTrack;
            case PanelState.psSelected:
                return PanelState.psTrackSelected;
            default://avoid compiler warning
                return m_nPanelState;
            }
        }

        public bool IsPointInPanel( Point pt )
        {
            return m_Position.Contains( pt );
        }

        /// <summary>
        /// Virtual function overridden by derived classes to paint the contents of the panel. Normally derived classes
        /// should call the parents implementation at the beginning to paint the background.
        /// </summary>
        public virtual void OnPanelPaintContents( Graphics graphics )
        {
        }

        /// <summary>
        /// Method painting the panel.
        /// </summary>
        public virtual void PanelPaint( Graphics graphicsTarget )
        {
            // Clears the whole panel to the control colour first, so a normal panel, which
            // PaintBackground leaves untouched, still gets a background.
            SolidBrush brushFill = new SolidBrush( Color.FromKnownColor( KnownColor.Control ) );
            graphicsTarget.FillRectangle( brushFill, 0, 0, m_Position.Width, m_Position.Height );
            brushFill.Dispose();

            PaintBackground( graphicsTarget );
            OnPanelPaintContents( graphicsTarget );

            // Reset only after the contents are painted; a derived panel calling Invalidate while
            // painting is overwritten here.
            m_bNeedsRedraw = false;
        }

        #region Properties

        public bool EnableAlphaChannel
        {
            get
            {
                return m_bEnableAlphaChannel;
            }
            set
            {
                m_bEnableAlphaChannel = value;
            }
        }

        public int DistanceFromBorder
        {
            get
            {
                return m_nDistanceFromBorder;
            }
            set
            {
                m_nDistanceFromBorder = value;
            }
        }

        public bool NeedsRedraw
        {
            get
            {
                return m_bNeedsRedraw;
            }
        }

        /// <summary>
        /// Absolute position of the panel including borders.
        /// </summary>
        public Rectangle Position
        {
            get 
            { 
                return m_Position; 
            }
            set 
            { 
                m_Position = value; 
            }
        }

        /// <summary>
        /// Band with size bigger than size of specified position.
        /// </summary>
        public Rectangle InflatedPosition
        {
            get 
            { 
                // One pixel larger on every side, e.g. position (10,10,20,20) gives (9,9,22,22),
                // so the repainted area also covers pixels at the panel's edge.
                return new Rectangle( m_Position.Left - 1, m_Position.Top - 1, m_Position.Width + 2, m_Position.Height + 2 ); 
            }
        }

        /// <summary>
        /// Sets an global alpha channel for this panel. Derived panels may take effect
        /// to this global channel.
        /// </summary>
        /// <param name="nAlpha">The new alpha value, 0 means no visibility, 255 means full visibility.</param>
        public virtual void SetAlpha( int nAlpha )
        {
        }

        public PanelState PanelState
        {
            get
            {
                return m_nPanelState;
            }
            set 
            {
		        // Keep the old value so that assigning the same state does not mark the panel for
		        // redraw.
		        PanelState nOldValue = m_nPanelState;
                m_nPanelState = value; 
                if ( nOldValue != value )
                    Invalidate();
            }
        }
        #endregion

        #region Protected members
        protected void Draw3DFrame( Graphics graphics, Rectangle rect, Color colorLight, Color colorDark )
        {
            Pen penLight = new Pen( colorLight, 1 );
            Pen penDark = new Pen( colorDark, 1 );

            // Draw frame
            graphics.DrawLine( penLight, rect.Left, rect.Top, rect.Right - 1, rect.Top );
            // Light on top and left, dark on right and bottom gives a raised look; passing the
            // colours the other way round gives a sunken look.
            graphics.DrawLine( penLight, rect.Left, rect.Top, rect.Left, rect.Bottom - 1 );
            graphics.DrawLine( penDark, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1 );
            // This bottom line ends at rect.Right, one pixel past the right line.
            graphics.DrawLine( penDark, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1 );

            penLight.Dispose();
            penDark.Dispose();
        }

        protected TextureBrush InitSelectBackgroundBrush( Color color1, Color color2 )
        {
            // Builds an 8x8 checkerboard: in every row the two colours alternate, and odd rows
            // start with color2. Tiling this texture gives a dithered fill.
            Bitmap bmSelect = new Bitmap( 8, 8, PixelFormat.Format24bppRgb );
            TextureBrush brushSelect;

            for ( int nX = 0; nX < 8; nX++ )
            {
                for ( int nY = 0; nY < 8; nY += 2 )
                {
                    if ( nX % 2 == 0 )
                    {
                        // SetPixel takes x first, so nY is the column and nX is the row here.
                        bmSelect.SetPixel( nY, nX, color1 );
                        bmSelect.SetPixel( nY + 1, nX, color2 );
                    }
                    else
                    {
                        bmSelect.SetPixel( nY, nX, color2 );
                        bmSelect.SetPixel( nY + 1, nX, color1 );
                    }
                }
            }

            brushSelect = new TextureBrush( bmSelect );
            // The brush is used after the bitmap it was built from is disposed here; the returned
            // brush must be disposed by the caller.
            bmSelect.Dispose();
            return brushSelect;
        }

        /// <summary>
        /// Calculates the inter frame.
        /// </summary>
        protected Rectangle GetPaintRectangle()
        {
            // The rectangle is relative to the panel, not absolute. One pixel is taken off width
            // and height so that DrawRectangle, which draws one pixel past width and height, stays
            // inside. Example: width 40 with border 3 gives x 3 and width 33. Small panels can
            // give a zero or negative size.
            return new Rectangle( m_nDistanceFromBorder, m_nDistanceFromBorder,
                m_Position.Width - ( m_nDistanceFromBorder * 2 ) - 1, m_Position.Height - ( m_nDistanceFromBorder * 2 ) - 1 );
        }

        /// <summary>
        /// Draws the background of the panel depending on its state.
        /// </summary>
        protected void PaintBackground( Graphics graphics )
        {
            // Uses the panel's local coordinates, because the target graphics starts at the
            // panel's origin.
            Rectangle rect = new Rectangle( 0, 0, m_Position.Width, m_Position.Height );
            switch ( m_nPanelState )
            {
            case PanelState.psSelected:
                {
                    TextureBrush brushSelect = InitSelectBackgroundBrush( Color.FromKnownColor( KnownColor.Control ), 
                        Color.FromKnownColor( KnownColor.ControlLightLight ) );
                    graphics.FillRectangle( brushSelect, rect );
                    Draw3DFrame( graphics, rect, Color.FromKnownColor( KnownColor.ControlDark ), Color.FromKnownColor( KnownColor.ControlLightLight ) );
                    // A new texture brush is built and disposed on every paint of a selected
                    // panel.
                    brushSelect.Dispose();
                }
                break;
            case PanelState.psTrackSelected:
                {
                    SolidBrush brushControlColor = new SolidBrush( Color.FromKnownColor( KnownColor.Control ) );
                    graphics.FillRectangle( brushControlColor, rect );
                    Draw3DFrame( graphics, rect, Color.FromKnownColor( KnownColor.ControlDark ), Color.FromKnownColor( KnownColor.ControlLightLight ) ); 
                    brushControlColor.Dispose();
                }
                break;
            case PanelState.psTrack:
                Draw3DFrame( graphics, rect, Color.FromKnownColor( KnownColor.ControlLightLight ), Color.FromKnownColor( KnownColor.ControlDark ) );
                break;
            }
        }
        #endregion

        #region membervariables
		protected int m_nDistanceFromBorder;
        protected PanelState m_nPanelState;

        /// <summary>
        /// Reference to the imageselector that is last working on this panel.
        /// </summary>
        protected NImageSelector m_imageSelector;
        protected Rectangle m_Position;					// Includes border distance
        protected bool m_bNeedsRedraw;
        protected bool m_bEnableAlphaChannel;

        #endregion
 
        /// <summary>
        /// Starts to invalidate and redraw this control and its contents.
        /// </summary>
        public void Invalidate()
        {
            m_bNeedsRedraw = true;
        }

        /// <summary>
        /// Clears any outside allocated resource referenced by NBasePanel or derived classes.
        /// </summary>
        public virtual void Clear()
        {
        }
		

        /// <summary>
        /// Creates a completely copy of the panel object.
        /// </summary>
        public virtual object Clone()
        {
            // Shallow copy: the clone shares the image selector reference, and the Rectangle and
            // state are copied by value.
            return this.MemberwiseClone();
        }

    }
}
