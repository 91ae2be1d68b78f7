/*
 * Scrolls the Panel that hosts a ZenlaRenPanel in two ways: continuously while a screen point sits
 * near or beyond the visible edges, or once to bring a given rectangle into view. The continuous
 * path starts in AutoScroll(Point). It recomputes the visible rectangle, builds eight
 * screen-coordinate zones around it, records which zone holds the point and starts a 100 ms timer.
 * Each tick asks ContinueScroll whether to go on and, if so, moves the scroll position by
 * m_iAutoScrollStep in the stored direction, until the point is back inside or Reset stops the
 * timer. The one-shot path, AutoScroll(dir, rect, offset), shifts by an offset and then calls
 * EnsureVisible.
 */
using System.Drawing;
using System.Windows.Forms;
using ZenlaRen.Diagram;

namespace ZenlaRen.Diagram.WinForm
{
	/// <summary>
	/// Holds no document logic of its own; every scroll change is written through the parent
	/// Panel's AutoScrollPosition, which the getter reports as negative offsets and the setter
	/// takes as positive ones.
	/// </summary>
	internal class NAutoScroller
	{
        /// <summary>
        /// The scrolled control; its RectangleToScreen maps the view area into the same screen
        /// coordinates as the pointer.
        /// </summary>
        [System.NonSerialized]
		internal ZenlaRenPanel          m_Control;
        /// <summary>
        /// The panel that rolls the ZenlaRenPanel control.
        /// </summary>
        [System.NonSerialized]
        internal Panel					m_Panel;
        /// <summary>
        /// Taken from the control's manager at construction.
        /// </summary>
        [System.NonSerialized]
        internal NDocument  			m_Document  = null;
        /// <summary>
        /// The area around the view rectangle where the control starts scrolling.
        /// </summary>
        internal int					m_iAutoScrollOffset;
        /// <summary>
        /// The step of the autoscrolling.
        /// </summary>
        internal int					m_iAutoScrollStep;

        //
        // View area for the autoscrolling.
        //
        [System.NonSerialized]
        internal Rectangle				m_TopArea;
        [System.NonSerialized]
        internal Rectangle				m_LeftArea;
        [System.NonSerialized]
        internal Rectangle				m_RightArea;
        [System.NonSerialized]
        internal Rectangle				m_BottomArea;
        /// <summary>
        /// Last point passed to AutoScroll(Point), in screen coordinates, because the zones it is
        /// tested against are built with RectangleToScreen; the timer reuses it until AutoScroll is
        /// called again or Reset clears it.
        /// </summary>
        [System.NonSerialized]
        internal Point					m_CurrentPoint;
        [System.NonSerialized]
        internal Rectangle				m_TopLeftArea;
        [System.NonSerialized]
        internal Rectangle				m_TopRightArea;
        [System.NonSerialized]
        internal Rectangle				m_BottomLeftArea;
        [System.NonSerialized]
        internal Rectangle				m_BottomRightArea;
        /// <summary>
        /// Visible part of the control in control coordinates: the positive scroll offset as
        /// location and the panel's client size as size.
        /// </summary>
        [System.NonSerialized]
        internal Rectangle				m_ViewArea;

        /// <summary>
        /// Timer for the autoscroll.
        /// </summary>
        [System.NonSerialized]
        internal Timer					m_Timer;

        /// <summary>
        /// Direction each timer tick scrolls in; None makes ContinueScroll return false, so the
        /// next tick stops the timer.
        /// </summary>
        [System.NonSerialized]
        internal MoveDirection		    m_Direction;
        //--------------------------------------------------

        internal NAutoScroller(ZenlaRenPanel control)
        {
            m_Control               = control;
            // Stays null if the parent is not a Panel yet; UpdateViewArea retries the lookup
            // before each use.
            m_Panel                 = control.Parent as Panel;
            m_Document              = control.m_Manager.m_Document;
            //---------------------------------
            m_iAutoScrollOffset     = 10;   //pels
            // Distance moved per timer tick, so with a 100 ms interval continuous scrolling covers
            // about 400 pixels per second.
            m_iAutoScrollStep       = 40;   //pels
            m_CurrentPoint          = Point.Empty;
            m_Direction             = MoveDirection.None;
            //---------------------------------
            m_Timer                 = new Timer();
            m_Timer.Tick            += new System.EventHandler(Timer_Tick);
            m_Timer.Interval        = 100; //ms
            // The timer is only started by AutoScroll(Point) and stops itself in Timer_Tick or
            // through Reset.
            m_Timer.Enabled         = false;
        }

        internal void AutoScroll(Point pt)
        {
            UpdateViewArea();

            // When the panel has auto-scrolling turned off, the point is not recorded and the
            // timer is not started.
            if(!m_Panel.AutoScroll)
                return;

            m_CurrentPoint = pt;
			// Zones are rebuilt on every call, since the view area moves as the panel scrolls.
			UpdateAutoScrollAreas();

            // The first zone containing the point wins, edges before corners; if the point is in
            // no zone (for example off the primary screen), m_Direction keeps its previous value.
            if(m_TopArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.Top;
            else if(m_LeftArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.Left;
            else if(m_RightArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.Right;
            else if(m_BottomArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.Bottom;
            else if(m_TopLeftArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.TopLeft;
            else if(m_TopRightArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.TopRight;
            else if(m_BottomRightArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.BottomRight;
            else if(m_BottomLeftArea.Contains(m_CurrentPoint))
                m_Direction = MoveDirection.BottomLeft;

            // Starting only when disabled keeps repeated calls during a drag from restarting the
            // timer's interval.
            if(!m_Timer.Enabled)
                m_Timer.Start();
        }
        /// <summary>
        /// Scrolls so that rect, given in control coordinates, moves toward view in the direction
        /// of a keyboard move or resize: an early exit when the leading edge is already visible,
        /// otherwise a fixed shift by offset followed by EnsureVisible to cover any remaining gap.
        /// </summary>
        internal void AutoScroll(MoveDirection dir, Rectangle rect, int offset)
        {
            UpdateViewArea();

            // For Left, Right and Bottom only the leading edge is checked; for Top the rectangle
            // must lie fully inside vertically. Diagonal or None directions never return early.
            // Example: view X 200..800, moving Left with rect.Left 150 fails the test, so the view
            // shifts left by offset.
            switch(dir)
            {
                case MoveDirection.Left:
                    if(rect.Left > m_ViewArea.Left && rect.Left < m_ViewArea.Right)
                        return;
                    break;
                case MoveDirection.Right:
                    if(rect.Right < m_ViewArea.Right && rect.Right > m_ViewArea.Left)
                        return;
                    break;
                case MoveDirection.Top:
                    if(rect.Top > m_ViewArea.Top && rect.Bottom < m_ViewArea.Bottom)
                        return;
                    break;
                case MoveDirection.Bottom:
                    if(rect.Bottom < m_ViewArea.Bottom && rect.Bottom > m_ViewArea.Top)
                        return;
                    break;
            }

            // The view area is recomputed inside EnsureVisible, so it sees the position this shift
            // produced.
            AdjustAutoScrollPos(dir, offset);
            EnsureVisible(dir, rect);
        }
        /// <summary>
        /// Converts the current position to positive offsets, subtracts offset for Top and Left and
        /// adds it for Bottom and Right (both axes for diagonals), then writes it back. Example:
        /// position (-120, -40) read as (120, 40); TopRight with offset 40 gives (160, 0). None
        /// leaves the position unchanged.
        /// </summary>
        internal void AdjustAutoScrollPos(MoveDirection dir, int offset)
        {
            Point point = m_Panel.AutoScrollPosition;
            point.X = System.Math.Abs(point.X);
            point.Y = System.Math.Abs(point.Y);

            switch(dir)
            {
                case MoveDirection.Top:
                    point.Y -= offset;
                    break;
                case MoveDirection.Bottom:
                    point.Y += offset;
                    break;
                case MoveDirection.Left:
                    point.X -= offset;
                    break;
                case MoveDirection.Right:
                    point.X += offset;
                    break;
                case MoveDirection.TopLeft:
                    point.X -= offset;
                    point.Y -= offset;
                    break;
                case MoveDirection.BottomLeft:
                    point.X -= offset;
                    point.Y += offset;
                    break;
                case MoveDirection.TopRight:
                    point.X += offset;
                    point.Y -= offset;
                    break;
                case MoveDirection.BottomRight:
                    point.X += offset;
                    point.Y += offset;
                    break;
            }
            m_Panel.AutoScrollPosition = point;
        }
        /// <summary>
        /// Shifts the scroll position by exactly the gap between the view and the rectangle's edge
        /// on the side named by dir; diagonal and None directions reassign the unchanged position.
        /// </summary>
        internal void EnsureVisible(MoveDirection dir, Rectangle rect)
        {
            UpdateViewArea();
            // A rectangle already fully visible needs no change.
            if(m_ViewArea.Contains(rect))
                return;
            Point ptAutoScrollPos = m_Panel.AutoScrollPosition;
            ptAutoScrollPos.X = System.Math.Abs(ptAutoScrollPos.X);
            ptAutoScrollPos.Y = System.Math.Abs(ptAutoScrollPos.Y);
	        int iOffset = 0;
	        switch(dir)
	        {
	            case MoveDirection.Left:
	            		if(rect.Left < m_ViewArea.Left)
	            		{
	            		    // Rectangle starts left of the view: scroll left by the gap so its
	            		    // left edge meets the view's left edge.
	            		    iOffset = System.Math.Abs(m_ViewArea.Left - rect.Left);
	            		    ptAutoScrollPos.X -= iOffset;
	            		}
						else if(rect.Left > m_ViewArea.Right)
	            		{
	            		    // Left edge lies past the right side of the view: scroll right until
	            		    // it reaches the view's right edge.
	            		    iOffset = System.Math.Abs(m_ViewArea.Right - rect.Left);
	            		    ptAutoScrollPos.X += iOffset;
	            		}
	            	    break;
                case MoveDirection.Right:
            		if(rect.Right > m_ViewArea.Right)
            		{
            		    // Example: view right 800, rect.Right 830, offset 30, so X grows by 30 and
            		    // the right edge becomes visible.
            		    iOffset = System.Math.Abs(rect.Right - m_ViewArea.Right);
            		    ptAutoScrollPos.X += iOffset;
            		}
        		    else if(rect.Right < m_ViewArea.Left)
	            	{
        		        iOffset = System.Math.Abs(rect.Right - m_ViewArea.Left);
        		        ptAutoScrollPos.X -= iOffset;
	           		}
	        	    break;
	            case MoveDirection.Top:
	            		if(rect.Top < m_ViewArea.Top)
	            		{
	            		    iOffset = System.Math.Abs(m_ViewArea.Top - rect.Top);
	            		    ptAutoScrollPos.Y -= iOffset;
	            		}
						else if(rect.Top > m_ViewArea.Bottom)
	            		{
	            		    iOffset = System.Math.Abs(m_ViewArea.Bottom - rect.Top);
	            		    ptAutoScrollPos.Y += iOffset;
	            		}
	            	    break;
	            case MoveDirection.Bottom:
            		// Uses >=, unlike the other cases, so a bottom edge exactly on the view's
            		// bottom still takes this branch, with a zero offset.
            		if(rect.Bottom >= m_ViewArea.Bottom)
            		{
            	        iOffset = System.Math.Abs(rect.Bottom - m_ViewArea.Bottom);
            	        ptAutoScrollPos.Y += iOffset;
            	    }
        		    else if(rect.Bottom < m_ViewArea.Top)
            		{
                	    iOffset = System.Math.Abs(rect.Bottom - m_ViewArea.Top);
                	    ptAutoScrollPos.Y -= iOffset;
                	}
            	    break;
	        }

	        m_Panel.AutoScrollPosition = ptAutoScrollPos;
        }

        /// <summary>
        /// Stops continuous scrolling and clears all zones and the recorded point; called when an
        /// arrow key is released.
        /// </summary>
        internal void Reset()
        {
            m_Direction = MoveDirection.None;
            m_Timer.Stop();
            m_ViewArea          = Rectangle.Empty;
            m_CurrentPoint      = Point.Empty;
            m_LeftArea          = Rectangle.Empty;
            m_RightArea         = Rectangle.Empty;
            m_TopArea           = Rectangle.Empty;
            m_BottomArea        = Rectangle.Empty;
            m_TopLeftArea       = Rectangle.Empty;
            m_TopRightArea      = Rectangle.Empty;
            m_BottomLeftArea    = Rectangle.Empty;
            m_BottomRightArea   = Rectangle.Empty;
        }
        /// <summary>
        /// Must run before any zone or visibility test, since it is the only place m_ViewArea is
        /// refreshed from the panel.
        /// </summary>
        internal void UpdateViewArea()
        {
            if(m_Panel == null)
                m_Panel = m_Control.Parent as Panel;

            Point scrollPoint = m_Panel.AutoScrollPosition;
            // AutoScrollPosition is negative, so its absolute value is the control coordinate
            // shown at the panel's top-left corner.
            m_ViewArea.X = System.Math.Abs(scrollPoint.X);
            m_ViewArea.Y = System.Math.Abs(scrollPoint.Y);
            m_ViewArea.Width = m_Panel.ClientSize.Width;
            m_ViewArea.Height = m_Panel.ClientSize.Height;
        }
        /// <summary>
        /// Builds eight screen rectangles around the view area shrunk by m_iAutoScrollOffset on
        /// every side. Example: shrunk view (100,100,400,300) on a 1920x1080 primary screen gives
        /// Top (100,0,400,100), Left (0,100,100,300), Right (500,100,1420,300) and Bottom
        /// (100,400,400,680), with the corners filling the rest.
        /// </summary>
        internal void UpdateAutoScrollAreas()
        {
            UpdateViewArea();

            Rectangle screenArea = m_Control.RectangleToScreen(m_ViewArea);
            // Negative inflation moves every edge inward by 10 pixels, so a point within 10 pixels
            // inside the visible edge already counts as outside.
            screenArea.Inflate(-m_iAutoScrollOffset, -m_iAutoScrollOffset);

            Rectangle scrBounds = Screen.PrimaryScreen.Bounds;

            m_TopArea.X = screenArea.Left;
            m_TopArea.Y = scrBounds.Top;
            m_TopArea.Width = screenArea.Width;
            m_TopArea.Height = screenArea.Top - scrBounds.Top;

            // Left-side and corner zones start at 0 rather than at scrBounds.Left.
            m_LeftArea.X = 0;
            m_LeftArea.Y = screenArea.Top;
            m_LeftArea.Width = screenArea.Left;
            m_LeftArea.Height = screenArea.Height;

            m_RightArea.X = screenArea.Right;
            m_RightArea.Y = screenArea.Top;
            m_RightArea.Width = scrBounds.Right - screenArea.Right;
            m_RightArea.Height = screenArea.Height;

            m_BottomArea.X = screenArea.Left;
            m_BottomArea.Y = screenArea.Bottom;
            m_BottomArea.Width = screenArea.Width;
            m_BottomArea.Height = scrBounds.Bottom - screenArea.Bottom;

            m_TopLeftArea.X = 0;
            m_TopLeftArea.Y = 0;
            m_TopLeftArea.Width = screenArea.Left;
            m_TopLeftArea.Height = screenArea.Top;

            m_BottomLeftArea.X = 0;
            m_BottomLeftArea.Y = screenArea.Bottom;
            m_BottomLeftArea.Width = screenArea.Left;
            m_BottomLeftArea.Height = scrBounds.Bottom - screenArea.Bottom;

            m_TopRightArea.X = screenArea.Right;
            m_TopRightArea.Y = 0;
            m_TopRightArea.Width = scrBounds.Right - screenArea.Right;
            m_TopRightArea.Height = screenArea.Top;

            m_BottomRightArea.X = screenArea.Right;
            m_BottomRightArea.Y = screenArea.Bottom;
            m_BottomRightArea.Width = scrBounds.Right - screenArea.Right;
            m_BottomRightArea.Height = scrBounds.Bottom - screenArea.Bottom;
        }

        /// <summary>
        /// Returns true while a direction is set and the recorded point lies outside the shrunk
        /// visible rectangle; the view area is recomputed because each tick changes the scroll
        /// position.
        /// </summary>
        internal bool ContinueScroll()
        {
        	if(m_Direction == MoveDirection.None)
        		return false;
    
            UpdateViewArea();
            Rectangle rcViewScreen = m_Control.RectangleToScreen(m_ViewArea);
            rcViewScreen.Inflate(-m_iAutoScrollOffset, -m_iAutoScrollOffset);
            if(rcViewScreen.Contains(m_CurrentPoint))
                return false;
            
            return true;
        }
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            if(!ContinueScroll())
            {
                m_Timer.Stop();
                return;
            }
            
            // Moves by the fixed step in the direction chosen when the point was last reported.
            AdjustAutoScrollPos(m_Direction, m_iAutoScrollStep);
        }
	}
}
