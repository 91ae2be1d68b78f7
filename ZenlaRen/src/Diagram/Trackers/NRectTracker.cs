/*
 * Shows a selection rectangle with eight resize grippers around a target that implements
 * INRectTrackerTarget, and turns mouse drags into new bounds for that target. Start snapshots the
 * target's bounds and picks Resize mode if the press hit a gripper, otherwise Translate mode.
 * Resize then rebuilds the rectangle from that snapshot plus the drag delta on every move, and End
 * notifies the target and clears the active gripper. UpdateFromTarget reloads the bounds,
 * repositions the grippers and enables them from the target's sizeable flags. Paint and GetCursor
 * read the mode, the active gripper and the controller's tracker style.
 */
namespace ZenlaRen.Diagram.Trackers
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections;

    using ZenlaRen.Utility;
    using ZenlaRen.Graphics2D;
    using ZenlaRen.Geometry;

    /// <summary>
    /// Holds four per-edge snap flags, which are all false after construction.
    /// </summary>
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public class NRectTracker : NTrackerBase
    {
        /// <summary>
        /// Starts Disabled with every axis allowed and no active gripper (-1); the grippers get
        /// their real positions only when UpdateFromTarget or ResetGripperPositions runs.
        /// </summary>
        public NRectTracker( INTrackerController controller ) 
            : base( controller )
        {
            m_Bounds = new NGRectangle();
            m_MoveCursor = Cursors.NoMove2D;
            m_ResizeCursor = Cursors.SizeAll;
            m_Mode = TrackerMode.Disabled;  
            m_nActiveGripper = -1;
            m_bXSizeable = true;
            m_bYSizeable = true;
            m_bXMoveable = true;
            m_bYMoveable = true;

            m_arrGrippers = new ArrayList();

            // Gripper positions in this list are reached by casting a RectTrackerGrippers value to
            // int, so the list needs one entry for every enum value used as an index.
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );
            m_arrGrippers.Add( new NGripper() );

            GetGripper( RectTrackerGrippers.TopRight     ).m_DirectionBothCursor = Cursors.SizeNESW ;
            GetGripper( RectTrackerGrippers.BottomLeft   ).m_DirectionBothCursor = Cursors.SizeNESW ;
            GetGripper( RectTrackerGrippers.TopLeft      ).m_DirectionBothCursor = Cursors.SizeNWSE ;
            GetGripper( RectTrackerGrippers.RightBottom  ).m_DirectionBothCursor = Cursors.SizeNWSE ;

            // Center grippers get a fixed direction here, while UpdateState recomputes the corner
            // grippers' direction from the target.
            GetGripper( RectTrackerGrippers.TopCenter    ).SetDirection( GripperDirection.Vertical   ) ;
            GetGripper( RectTrackerGrippers.BottomCenter ).SetDirection( GripperDirection.Vertical   ) ;
            GetGripper( RectTrackerGrippers.LeftCenter   ).SetDirection( GripperDirection.Horizontal ) ;
            GetGripper( RectTrackerGrippers.RightCenter  ).SetDirection( GripperDirection.Horizontal ) ;
        }

        /// <summary>
        /// Reads the target's sizeable and moveable flags, so m_RCTarget must be set first.
        /// Edge-center grippers follow one axis each, and corners are enabled when at least one
        /// axis is sizeable.
        /// </summary>
        internal void UpdateState()
        {
            m_bXSizeable = m_RCTarget.IsXSizeable() ;
            m_bYSizeable = m_RCTarget.IsYSizeable() ;
            m_bXMoveable = m_RCTarget.IsXMoveable() ;
            m_bYMoveable = m_RCTarget.IsYMoveable() ;

            GetGripper( RectTrackerGrippers.TopCenter    ).m_bEnabled = m_bYSizeable ;
            GetGripper( RectTrackerGrippers.BottomCenter ).m_bEnabled = m_bYSizeable ;
            GetGripper( RectTrackerGrippers.LeftCenter   ).m_bEnabled = m_bXSizeable ;
            GetGripper( RectTrackerGrippers.RightCenter  ).m_bEnabled = m_bXSizeable ;

            bool bBothSizeable = m_bYSizeable || m_bXSizeable ;

            GetGripper( RectTrackerGrippers.TopLeft      ).m_bEnabled = bBothSizeable ;
            GetGripper( RectTrackerGrippers.TopRight     ).m_bEnabled = bBothSizeable ;
            GetGripper( RectTrackerGrippers.BottomLeft   ).m_bEnabled = bBothSizeable ;
            GetGripper( RectTrackerGrippers.RightBottom  ).m_bEnabled = bBothSizeable ;

            // With neither axis sizeable the corners are disabled, so their direction is left as
            // it was.
            if( bBothSizeable == false )
                return ;

            // Corners drag in both directions when both axes are sizeable, otherwise only along
            // the one sizeable axis.
            GripperDirection dir = GripperDirection.Both ;

            if( m_bXSizeable && m_bYSizeable )
                dir = GripperDirection.Both ;
            else if( m_bXSizeable )
                dir = GripperDirection.Horizontal ;
            else if( m_bYSizeable )
                dir = GripperDirection.Vertical ;

            GetGripper( RectTrackerGrippers.TopLeft      ).SetDirection( dir ) ;
            GetGripper( RectTrackerGrippers.TopRight     ).SetDirection( dir ) ;
            GetGripper( RectTrackerGrippers.BottomLeft   ).SetDirection( dir ) ;
            GetGripper( RectTrackerGrippers.RightBottom  ).SetDirection( dir ) ;
        }
        
        
        /// <summary>
        /// Inflates the bounds by half a gripper plus half a pixel on each side; with a gripper
        /// size of 7, delta is (7 + 1) / 2 = 4.
        /// </summary>
        internal RectangleF GetBandCenterRect()
        {
            RectangleF rect = new RectangleF( this.m_Bounds.RectF.Location, this.m_Bounds.RectF.Size );

            float delta = (NGripper.s_fSize + 1 ) / 2 ;

            rect.Inflate( delta, delta );

            return rect ;
        }

        /// <summary>
        /// Unlike GetBandCenterRect, this passes the bounds through RoundRectangle and inflates by
        /// a whole gripper plus one, truncated to int. With a size of 7, a 100x50 rectangle grows
        /// by 8 per side to 116x66.
        /// </summary>
        internal RectangleF GetBandOuterRect()
        {
            RectangleF rect = ZenlaRen.Graphics2D.NGraphicsDeviceGDI.RoundRectangle( this.m_Bounds.RectF );

            int nDelta = (int) ( NGripper.s_fSize + 1 ) ;

            rect.Inflate( nDelta, nDelta );

            return rect ;
        }

        /// <summary>
        /// Returns the first gripper in list order whose HitTest accepts the point, or null when
        /// none does.
        /// </summary>
        internal NGripper HitTestGrippers( PointF point )
        {
            foreach( NGripper  gripper in m_arrGrippers )
            {
                if( gripper.HitTest( point ) )
                    return gripper ;
            }
            return null ;
        }

        internal NGripper GetGripper( RectTrackerGrippers gripper )
        {
            return ( NGripper ) m_arrGrippers[ (int) gripper ] ;
        }

        /// <summary>
        /// Only valid while a gripper is active; with m_nActiveGripper at -1 the ArrayList indexer
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal NGripper GetActiveGripper()
        {
            return ( NGripper ) m_arrGrippers[ m_nActiveGripper ] ;
        }

        /// <summary>
        /// Same scan as HitTestGrippers, but it returns the list index so the index can be stored
        /// and handed to the target callbacks.
        /// </summary>
        internal int GetGripperIndex( PointF pt )
        {
            for( int i = 0 ; i < m_arrGrippers.Count ; i ++ )
            {
                if( ( (NGripper) m_arrGrippers[ i ] ).HitTest( pt ) )
                    return i ;
            }
            return -1 ;
        }

        /// <summary>
        /// Corner and edge grippers sit on the outer band rectangle. Right and bottom grippers are
        /// shifted back by one gripper size so they stay inside the band, and center grippers are
        /// centered on the bounds' midpoint, rounded to whole units.
        /// </summary>
        internal void ResetGripperPositions()
        {
            RectangleF rect = this.GetBandOuterRect(); 

            PointF ptCenter = m_Bounds.GetCenterPoint() ;
            float centerX = (float)NSystem.Round( ptCenter.X - NGripper.s_fSize/2 );
            float centerY = (float)NSystem.Round( ptCenter.Y - NGripper.s_fSize/2 );

            this.GetGripper( RectTrackerGrippers.TopLeft      ).m_ptLocation = new PointF( rect.Left , rect.Top );
            this.GetGripper( RectTrackerGrippers.TopCenter    ).m_ptLocation = new PointF( centerX   , rect.Top );
            this.GetGripper( RectTrackerGrippers.TopRight     ).m_ptLocation = new PointF( rect.Right    - NGripper.s_fSize, rect.Top );      			

            this.GetGripper( RectTrackerGrippers.RightCenter  ).m_ptLocation = new PointF( rect.Right - NGripper.s_fSize, centerY );
            this.GetGripper( RectTrackerGrippers.RightBottom  ).m_ptLocation = new PointF( rect.Right - NGripper.s_fSize,  rect.Bottom - NGripper.s_fSize );

            this.GetGripper( RectTrackerGrippers.BottomCenter ).m_ptLocation = new PointF( centerX, rect.Bottom  - NGripper.s_fSize );
            this.GetGripper( RectTrackerGrippers.BottomLeft   ).m_ptLocation = new PointF( rect.Left , rect.Bottom - NGripper.s_fSize );

            this.GetGripper( RectTrackerGrippers.LeftCenter   ).m_ptLocation = new PointF( rect.Left , centerY );

            // ConstructRect runs only after all locations are assigned.
            foreach( NGripper gripper in m_arrGrippers )
            {
                gripper.ConstructRect();
            }
        }

        #region properties

        /// <summary>
        /// The same object is stored under both interfaces; a value that does not implement one of
        /// them leaves that field null, and the other methods call m_RCTarget without a null check.
        /// </summary>
        public override object Target
        {
            get{ return m_Target ; }
            set
            {
                m_Target     = value as INTrackerTarget ;
                m_RCTarget   = value as INRectTrackerTarget ;
            }
        }
        #endregion

        #region override methods

        public override void Paint( Graphics g, bool bSmartPaint )
        {
            // In smart-paint mode a tracker that is not dirty is skipped entirely.
            if( bSmartPaint && m_bDirty == false )
                return ;

            RectangleF rect = GetBandOuterRect();
            // The outer rectangle is widened by one unit in each dimension before drawing.
            rect.Width  ++ ;
            rect.Height ++ ;

            TrackersStyle style = m_Controller.GetTrackerStyle();

            switch( style )
            {
                case TrackersStyle.SlimGreen :
                    Pen pen = new Pen( Color.LightGreen, 1 );
                    pen.DashStyle = DashStyle.Dash;
                    // Draws a dashed line pulled in 3 units from the top-left and shrunk by 7 in
                    // width and height.
                    g.DrawRectangle( pen, rect.X + 3, rect.Y + 3, rect.Width-7, rect.Height-7 );
                    pen.Dispose();
                break ;
                case TrackersStyle.HatchedWhite :
                     
                    HatchBrush brush = new HatchBrush( HatchStyle.Percent50, Color.Gray, SystemColors.Window );
                    // The pen is one unit wider than a gripper, and Inset alignment keeps the
                    // hatched stroke inside rect, so it fills the band area.
                    Pen p = new Pen( brush, NGripper.s_fSize + 1 );
                    p.Alignment = PenAlignment.Inset ;
                    g.DrawRectangle( p, rect.X, rect.Y, rect.Width, rect.Height );
                    brush.Dispose();
                    p.Dispose() ;
                    break;
            }
           
            // Grippers are drawn after the band so they appear on top of it, using the same style
            // and the target's inverted flag.
            bool bInverted = m_RCTarget.MustPaintInverted();

            foreach( NGripper gripper in m_arrGrippers )
            {
                gripper.Paint( g, style, bInverted );
            }
        }

        public override bool GetCursor( ref Cursor cursor, PointF point )
        {
            // For visual objects the move cursor comes from the document's custom cursor list:
            // entry 2 while tracking, entry 3 otherwise. The cast throws if the document is not an
            // NWinFormDocument.
            if( m_Target is NVisualObject )
            {
                ZenlaRen.Diagram.WinForm.NWinFormDocument doc = (ZenlaRen.Diagram.WinForm.NWinFormDocument) ((m_Target as NVisualObject).m_Document) ;
                m_MoveCursor = (Cursor) doc.Interactivity.m_arrCustomCursors[ m_bTracking ? 2 : 3 ] ;
            }

            // Before a drag the mode decides first, then a gripper under the point, then anything
            // inside the tracker bounds. Returning false leaves the caller's cursor unchanged.
            if( m_bTracking == false )
            {
                switch( m_Mode )
                {
                    case TrackerMode.Translate :
                        cursor = m_MoveCursor ;
                        return true ;

                    case TrackerMode.Resize :
                        cursor = m_ResizeCursor ;
                        return true ;

                    default :
                        NGripper gripper = HitTestGrippers( point );

                        if( gripper != null )
                        {
                            cursor = gripper.m_Cursor ;
                            return true ;
                        }
                        else if( HitTest( point , TrackerPart.Bound ) )
                        {
                            cursor =  m_MoveCursor ;
                            return true ;
                        }
                        break ;
                }
            }
            else
            {
                // During a drag the active gripper's cursor takes precedence over the mode cursor.
                if( m_nActiveGripper != -1 )
                {
                    cursor = GetActiveGripper().m_Cursor ;
                    return true ;
                }

                switch( m_Mode )
                {
                    case TrackerMode.Translate :
                        cursor = m_MoveCursor ;
                        return true ;

                    case TrackerMode.Resize :
                        cursor = m_ResizeCursor ;
                        return true ;

                    default :
                        break ;
                }
            }
            return false ;
        }

        /// <summary>
        /// Shifts the bounds and each gripper rectangle by the same view delta instead of
        /// recomputing positions with ResetGripperPositions.
        /// </summary>
        public override void Translate(NMVTranslateInfo info )
        {
            m_Bounds.Translate( info.m_dxView, info.m_dyView ) ;

            foreach( NGripper gripper in m_arrGrippers )
            {
                gripper.m_Rect.Location = new PointF( gripper.m_Rect.Location.X + info.m_dxView, gripper.m_Rect.Location.Y + info.m_dyView ) ;
            }   
        }

        /// <summary>
        /// Band means inside the inflated tracker bounds but outside the target bounds. Bound means
        /// anywhere inside the inflated bounds, including the interior.
        /// </summary>
        public override bool HitTest( PointF point, TrackerPart trackPart )
        {
            switch( trackPart )
            {
                case TrackerPart.Gripper :
                    return ( HitTestGrippers( point ) != null ) ;

                case TrackerPart.Band :

                    RectangleF outeRect = this.GetTrackerBounds() ;

                    return ( outeRect.Contains( point ) && !m_Bounds.RectF.Contains( point ) );
                    
                case TrackerPart.Bound :

                    return GetTrackerBounds().Contains( point ) ;
            }

            return  false ; 
        }

        /// <summary>
        /// Inflates by a full gripper plus one without the rounding done in GetBandOuterRect;
        /// UpdateFromTarget invalidates this area.
        /// </summary>
        public override RectangleF GetTrackerBounds()
        {
            RectangleF rfd = new RectangleF( m_Bounds.RectF.Location, m_Bounds.RectF.Size ) ;
            rfd.Inflate( NGripper.s_fSize + 1, NGripper.s_fSize + 1 );
            return rfd ;
        }

        /// <summary>
        /// Takes a fresh copy of the target's bounds and stores both corners, because every Resize
        /// call measures from this snapshot and not from the previous move.
        /// </summary>
        public override void Start(PointF start)
        {
            base.Start (start);

            m_Bounds = new NGRectangle( m_RCTarget.GetBounds() );
            m_ptOriginalTopLeft = m_Bounds.RectF.Location ;
            m_ptOriginalRightBottom = new PointF( m_Bounds.RectF.Right, m_Bounds.RectF.Bottom ) ;

            m_nActiveGripper = GetGripperIndex( start ) ;

            // Only gripper drags notify the target with OnStartTracking; a press anywhere else
            // becomes a translation without that call.
            if( m_nActiveGripper != -1 )
            {
                m_Mode = TrackerMode.Resize ;
                m_Target.OnStartTracking( m_nActiveGripper, start ) ;
            }
            else
                m_Mode = TrackerMode.Translate ;
        }

        /// <summary>
        /// The target is told which gripper ended before the index is reset to -1, and base.End
        /// runs last.
        /// </summary>
        public override void End(PointF ptEnd)
        {
            if( m_nActiveGripper != -1 )
            {
                m_Target.OnEndTracking( m_nActiveGripper , ptEnd ) ;
                m_nActiveGripper = -1 ;
            }

            base.End (ptEnd);
        }
 
        /// <summary>
        /// Depends on Start having selected a gripper; in Translate mode m_nActiveGripper is -1 and
        /// GetActiveGripper throws.
        /// </summary>
        public override void Resize(PointF pointTo)
        {
            // The target is notified before the new bounds are computed, and m_bFirstTrack is
            // cleared so only the first move reports true.
            m_Target.OnTracking( m_bFirstTrack, m_nActiveGripper, pointTo ) ;
            m_bFirstTrack = false ;

            // The delta is the total since the drag began (m_ptStart), applied to the original
            // corners, so rounding errors do not build up across moves.
            float dx = pointTo.X - m_ptStart.X ;
            float dy = pointTo.Y - m_ptStart.Y ;

            // The active gripper may rewrite dx and dy here; the cases below apply whatever deltas
            // come back.
            GetActiveGripper().TransformCoordinateChange( ref dx, ref dy ) ;

            float  fLeft = 0, fTop = 0, fRight = 0, fBottom = 0 ;

            switch( ( RectTrackerGrippers) m_nActiveGripper )
            {
                // TopCenter and LeftCenter share the top-left rule, moving both left and top;
                // which of the two actually changes depends on the deltas left after
                // TransformCoordinateChange.
                case RectTrackerGrippers.TopLeft :
                case RectTrackerGrippers.TopCenter :
                case RectTrackerGrippers.LeftCenter :
                    fLeft   = m_ptOriginalTopLeft.X + dx ;
                    fTop    = m_ptOriginalTopLeft.Y + dy ;
                    fRight  = m_ptOriginalRightBottom.X ;
                    fBottom = m_ptOriginalRightBottom.Y ;

                    // Clamps keep at least one unit of width and height. With left 10 and right
                    // 50, dragging by dx = 60 gives fLeft 70, which is clamped to 49.
                    if( fLeft >= fRight  )
                        fLeft = fRight - 1 ;
                    if( fTop >= fBottom )
                        fTop = fBottom - 1 ;
                    break ;

                // Bottom-left moves the left edge with dx and the bottom edge with dy, keeping the
                // top and right fixed.
                case RectTrackerGrippers.BottomLeft :
                    fLeft   = m_ptOriginalTopLeft.X + dx ;
                    fTop    = m_ptOriginalTopLeft.Y ;
                    fRight  = m_ptOriginalRightBottom.X ;
                    fBottom = m_ptOriginalRightBottom.Y + dy ;

                    if( fLeft >= fRight  )
                        fLeft = fRight - 1 ;
                    if( fBottom <= fTop )
                        fBottom = fTop + 1 ;
                    break ;

                // Top-right moves the right edge with dx and the top edge with dy, keeping the
                // left and bottom fixed.
                case RectTrackerGrippers.TopRight :
                    fLeft   = m_ptOriginalTopLeft.X ;
                    fTop    = m_ptOriginalTopLeft.Y + dy ;
                    fRight  = m_ptOriginalRightBottom.X + dx ;
                    fBottom = m_ptOriginalRightBottom.Y ;

                    if( fRight <= fLeft  )
                        fRight = fLeft + 1 ;
                    if( fTop >= fBottom )
                        fTop = fBottom - 1 ;
                    break ;

                // RightCenter and BottomCenter share the bottom-right rule, so both the right and
                // bottom edges take the deltas.
                case RectTrackerGrippers.RightCenter :
                case RectTrackerGrippers.RightBottom :
                case RectTrackerGrippers.BottomCenter :
                     fLeft   = m_ptOriginalTopLeft.X;
                     fTop    = m_ptOriginalTopLeft.Y ;
                     fRight  = m_ptOriginalRightBottom.X + dx ;
                     fBottom = m_ptOriginalRightBottom.Y + dy ;

                     if( fRight <= fLeft  )
                       fRight = fLeft + 1 ;
                     if( fBottom <= fTop )
                        fBottom = fTop + 1 ;
                   break ;
            }

            // The tracker does not change m_Bounds here; the target receives the rectangle and the
            // gripper, and the tracker learns the result through UpdateFromTarget.
            RectangleF newRect = new RectangleF( fLeft, fTop, fRight - fLeft, fBottom - fTop ) ;
            m_RCTarget.SetBounds( newRect, (RectTrackerGrippers) m_nActiveGripper ) ;
        }
 
        /// <summary>
        /// Invalidating the tracker area both before and after the reload repaints the old and new
        /// positions. This only happens once the tracker is initialized.
        /// </summary>
        public override void UpdateFromTarget()
        {
            if( m_bInitialized )
                m_Controller.AccumulateInvalidRect( this.GetTrackerBounds() );

            // Bounds must be replaced before ResetGripperPositions, which reads them, and
            // UpdateState runs afterwards to set gripper enablement.
            this.m_Bounds = new NGRectangle( m_RCTarget.GetBounds() ) ;
            this.ResetGripperPositions();

            this.UpdateState();

            if( m_bInitialized )  
                m_Controller.AccumulateInvalidRect( this.GetTrackerBounds() );
        }
        #endregion

        #region members variables

        internal Cursor                 m_MoveCursor ;
        internal Cursor                 m_ResizeCursor;
        internal NGRectangle             m_Bounds ;
        internal ArrayList              m_arrGrippers ;
        /// <summary>
        /// Index of the gripper being dragged, or -1 when none; set in Start and cleared in End.
        /// </summary>
        internal int                    m_nActiveGripper ;
        internal bool                   m_bXSizeable ;
        internal bool                   m_bYSizeable ;
        internal bool                   m_bXMoveable ;
        internal bool                   m_bYMoveable ;

        /// <summary>
        /// Corners of the target's bounds captured in Start; Resize measures every drag from them.
        /// </summary>
        internal PointF                 m_ptOriginalTopLeft ;
        internal PointF                 m_ptOriginalRightBottom ;

        /// <summary>
        /// Same object as m_Target viewed through the rectangle interface; it is excluded from
        /// serialization.
        /// </summary>
        [NonSerialized]
        internal INRectTrackerTarget    m_RCTarget ;
        #endregion
	}

    class NNodeSnapInfo
    {
        public bool m_bSnapLeft ;
        public bool m_bSnapRight ;
        public bool m_bSnapTop ;
        public bool m_bSnapBottom ;

        public NNodeSnapInfo()
        {
            m_bSnapLeft = false ;
            m_bSnapRight = false ;
            m_bSnapTop = false ;
            m_bSnapBottom = false ;
        }
    }
}
