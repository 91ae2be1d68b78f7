/*
 * Draws a row of tab headers along one edge of a tab control and hosts it in a panel that scrolls
 * the row and holds scroll and close buttons. NTabStrip measures each tab's text, stacks the tab
 * bounds end to end in its own coordinates, and paints them. It also handles selection by mouse
 * click and arrow keys, hover tooltips and drag reordering. NTabStripContainer scrolls the strip
 * by moving its Location negative, keeps the button panel at the far end, and enables the buttons
 * from the strip's position. The strip must sit inside the container, and the container inside an
 * NTabControl, because both cast their parents to read the layout and pens. ArrangeTabs sets tab
 * bounds and resizes the strip, SetSelected then scrolls the chosen tab into view, and
 * UpdateButtonsState refreshes the buttons after each move.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace ZenlaRen.UIControls.TabControl
{
    #region Strip Tab
    /// <summary>
    /// Holds the tab list and the selected tab. Its size is the total length of all tabs, so it can
    /// be larger than its container, which clips it and scrolls it by moving its Location.
    /// </summary>
    internal class NTabStrip : Control
    {
        internal Size m_TabSize;
        internal Color m_TabColor;
        internal ImageList m_ImageList;
        internal NTabCollection m_arrTabs;
        internal StringFormat m_Format;
        internal ToolTip m_ToolTip;
        /// <summary>
        /// Added to a tab's length in ArrangeTabs, plus a 4 pixel gap, when that tab has an image.
        /// </summary>
        internal Size m_ImageSize;
        internal bool m_bSelectable;
        /// <summary>
        /// Set by SetSelected and consumed by OnMouseUp, so selection made by mouse raises
        /// SelectedTabChanged once, on release.
        /// </summary>
        internal bool m_bFireSelectedTabChange;
        internal bool m_bAllowTabReorder;
        internal bool m_bShowToolTips;
        /// <summary>
        /// SetSelected keeps this tab as the only one with m_bSelected set and keeps its page as
        /// the only visible one.
        /// </summary>
        internal NTab m_SelectedTab;
        internal event EventHandler SelectedTabChanged;

        internal NTabStrip()
        {
            // UserPaint, double buffering and AllPaintingInWmPaint together keep the tabs from
            // flickering during the repaints that drag reordering and scrolling cause.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Lets the strip take focus, which ProcessDialogKey requires before the arrow keys
            // change tabs.
            SetStyle(ControlStyles.Selectable, true);

            TabStop = true;
            m_bSelectable = true;
            m_bAllowTabReorder = false;
            m_bShowToolTips = true;

            m_arrTabs = new NTabCollection(this);
            m_TabSize = new Size(50, 20);
            m_TabColor = SystemColors.Control;

            m_Format = new StringFormat();
            m_Format.Alignment = StringAlignment.Center;
            m_Format.LineAlignment = StringAlignment.Center;
            // Single-line measuring keeps each tab's text width, and so its length in ArrangeTabs,
            // independent of the strip's size.
            m_Format.FormatFlags = StringFormatFlags.NoWrap;
            m_Format.Trimming = StringTrimming.None;

            m_ToolTip = new ToolTip();
            m_ToolTip.AutomaticDelay = 500;
            m_ToolTip.ShowAlways = true;
            m_ImageSize = new Size(16, 16);
        }

        /// <summary>
        /// Left and Right wrap around the ends: with 3 tabs, Left on index 0 selects index 2 and
        /// Right on index 2 selects index 0. Other keys, an unfocused strip or an empty list go to
        /// the base handler.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (!Focused || m_arrTabs.Count == 0)
                return base.ProcessDialogKey(keyData);

            NTab tab = m_SelectedTab;
            int index = m_arrTabs.IndexOf(tab);

            switch (keyData)
            {
                case Keys.Left:
                    {
                        if (index == 0)
                            index = m_arrTabs.Count - 1;
                        else
                            index--;

                        SetSelected(m_arrTabs[index]);
                        // The change is raised at once below, so the flag is cleared first;
                        // otherwise the next left mouse up would raise the same change again.
                        m_bFireSelectedTabChange = false;
                        OnSelectedTabChanged();
                        return true;
                    }
                case Keys.Right:
                    {
                        if (index == (m_arrTabs.Count - 1))
                            index = 0;
                        else
                            index++;

                        SetSelected(m_arrTabs[index]);
                        m_bFireSelectedTabChange = false;
                        OnSelectedTabChanged();
                        return true;
                    }
                default:
                    return base.ProcessDialogKey(keyData);
            }
        }

        /// <summary>
        /// Repaints only the selected tab's area so that it is redrawn for the new focus state.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            NTab selected = m_SelectedTab;

            if (selected != null)
                this.Invalidate(selected.m_Bounds);

            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            NTab selected = m_SelectedTab;

            if (selected != null)
                this.Invalidate(selected.m_Bounds);

            base.OnLostFocus(e);
        }

        /// <summary>
        /// ArrangeTabs needs both the container and the NTabControl above it, so layout waits until
        /// a parent is set.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (Parent != null)
                this.ArrangeTabs();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            Point clicked = new Point(e.X, e.Y);
            NTab tab = TabFromPoint(clicked);

            // Clicking the tab that is already selected skips SetSelected, so there is no redraw
            // and no pending change event.
            if (tab != null && !tab.m_bSelected)
                SetSelected(tab);

            // A strip made non-selectable through Selectable still changes tabs on click but does
            // not take focus.
            if (m_bSelectable && !this.Focused)
                this.Focus();

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Restores the cursor that OnMouseMove switches to SizeAll while a tab is dragged.
            Cursor = Cursors.Default;

            if (e.Button != MouseButtons.Left)
                return;

            // SetSelected only raises a flag, so selection changes are reported once on mouse up
            // rather than on every drag swap. Keyboard selection reports its change at once.
            if (m_bFireSelectedTabChange)
                OnSelectedTabChanged();

            m_bFireSelectedTabChange = false;
        }

        /// <summary>
        /// Paints only the tabs whose bounds, grown by 1 pixel, meet the clip area. It then draws
        /// the edge line facing the pages with a gap under the selected tab, so that tab looks
        /// joined to its page.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            TabAlign style = ((NTabControl)Parent.Parent).m_Layout;
            Pen dkpen = ((NTabControl)Parent.Parent).m_DarkPen;
            Pen ltpen = ((NTabControl)Parent.Parent).m_LightPen;

            SolidBrush strfocus = new SolidBrush(SystemColors.Control);

            Rectangle rect;
            Rectangle sel = Rectangle.Empty;
            NTab tab = m_SelectedTab;

            if (tab != null)
                sel = tab.m_Bounds;

            foreach (NTab t in m_arrTabs)
            {
                rect = t.m_Bounds;
                // The 1 pixel inflation matches the area SetSelected invalidates, so tab borders
                // on the bounds' edge are repainted too.
                rect.Inflate(1, 1);

                if (rect.IntersectsWith(e.ClipRectangle))
                    t.Paint(e.Graphics, strfocus);
            }

            switch (style)
            {
                case TabAlign.Top:
                    // With the selected tab spanning 52 to 110 and Width 300, the bottom row is
                    // drawn from 0 to 52 and from 111 to 300. With no selection, sel is empty and
                    // the line runs almost unbroken.
                    e.Graphics.DrawLine(ltpen, 0, Height - 1, sel.Left, Height - 1);
                    e.Graphics.DrawLine(ltpen, sel.Right + 1, Height - 1, Width, Height - 1);
                    break;
                case TabAlign.Bottom:
                    e.Graphics.DrawLine(dkpen, 0, 0, sel.Left, 0);
                    e.Graphics.DrawLine(dkpen, sel.Right + 1, 0, Width, 0);
                    break;
                case TabAlign.Left:
                    e.Graphics.DrawLine(ltpen, Width - 1, Height - 1, Width - 1, sel.Bottom);
                    e.Graphics.DrawLine(ltpen, Width - 1, sel.Top, Width - 1, 0);
                    break;
                case TabAlign.Right:
                    e.Graphics.DrawLine(dkpen, 0, 0, 0, sel.Top);
                    e.Graphics.DrawLine(dkpen, 0, sel.Bottom, 0, Height);
                    break;
            }
        }

        /// <summary>
        /// Without the left button held, or with nothing selected, the move only updates the hover
        /// tooltip. With the left button held and reordering allowed, dragging the selected tab
        /// over another tab swaps their places.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point clicked = new Point(e.X, e.Y);
            NTab tab = TabFromPoint(clicked);

            if (e.Button != MouseButtons.Left || m_SelectedTab == null)
            {
                if (e.Button == MouseButtons.None && m_bShowToolTips)
                    SetToolTip(tab);

                base.OnMouseMove(e);
                return;
            }

            // When reordering is off, a left-button drag returns without calling the base handler.
            if (!m_bAllowTabReorder)
                return;

            Cursor = Cursors.SizeAll;

            // Hovering over empty strip area or over the dragged tab itself changes nothing.
            if (tab == null || (object)tab == (object)m_SelectedTab)
                return;

            Rectangle strip = GetVisibleStrip();

            // Swaps happen only over the part of the strip the container shows, not under the
            // buttons panel or over scrolled-off tabs.
            if (!strip.Contains(clicked))
            {
                base.OnMouseMove(e);
                return;
            }

            int indexT = m_arrTabs.IndexOf(tab);
            int indexSelT = m_arrTabs.IndexOf(m_SelectedTab);

            // Each tab is given the other's index, so the dragged tab takes the hovered tab's
            // position in the list.
            m_arrTabs.SetIndex(tab, indexSelT);
            m_arrTabs.SetIndex(m_SelectedTab, indexT);

            // Recomputes all bounds, because swapped tabs can differ in length and shift the tabs
            // between them.
            ArrangeTabs();

            // Moves the pointer to the centre of the dragged tab's new bounds. The pointer then
            // stays over that tab, and the check above ignores further moves until it reaches
            // another tab.
            Rectangle sel = RectangleToScreen(m_SelectedTab.m_Bounds);
            Cursor.Position = new Point(sel.Left + (sel.Width / 2), sel.Top + (sel.Height / 2));

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Returns, in strip coordinates, the part of the strip the container shows, leaving out
        /// the buttons panel. For example, with the strip's Left at -40, a 300 wide container and a
        /// 48 wide panel, the result has x 42 and width 252.
        /// </summary>
        internal Rectangle GetVisibleStrip()
        {
            NTabStripContainer parent = this.Parent as NTabStripContainer;

            int x = 2;
            int y = 0;
            // A negative Left means the strip is scrolled, so its hidden length is added to reach
            // the first visible strip pixel.
            if (this.Left < 0)
                x += Math.Abs(this.Left);

            // The visible width is the container width minus the buttons panel. Side layouts use
            // the same math along the vertical axis, and the container is assumed to be an
            // NTabStripContainer.
            int w = parent.Width - parent.m_ButtonsPanel.Width;
            int h = this.Height;

            switch (((NTabControl)Parent.Parent).m_Layout)
            {
                case TabAlign.Left:
                case TabAlign.Right:
                    x = 0;
                    y = 2;
                    if (this.Top < 0)
                        y += Math.Abs(this.Top);
                    w = this.Width;
                    h = parent.Height - parent.m_ButtonsPanel.Height;
                    break;
            }

            return new Rectangle(x, y, w, h);
        }

        /// <summary>
        /// Raises SelectedTabChanged with empty arguments, only when a handler is attached.
        /// </summary>
        internal void OnSelectedTabChanged()
        {
            if (SelectedTabChanged != null)
                SelectedTabChanged(this, new EventArgs());
        }

        internal Pen GetPen()
        {
            return ((NTabControl)Parent.Parent).m_DarkPen;
        }

        /// <summary>
        /// Places each tab right after the previous one, starting 2 pixels in. A tab's length is
        /// its text width plus 10, plus the image width and 4 when it has an image. For example,
        /// text 40 wide with a 16 pixel image gives 70, so tab 0 spans 2 to 72 and tab 1 starts at
        /// 72. Afterwards the strip is resized, the first tab is selected if none is, and the
        /// buttons are refreshed.
        /// </summary>
        internal virtual void ArrangeTabs()
        {
            // With no tabs only a repaint is done; the strip keeps its size and the buttons are
            // not refreshed here.
            if (m_arrTabs.Count == 0)
            {
                Refresh();
                return;
            }

            // A Graphics object is needed for text measuring and is disposed once sizes are
            // computed.
            Graphics g = CreateGraphics();
            TabAlign style = ((NTabControl)Parent.Parent).m_Layout;
            NTab tab;
            NTab previous = null;
            Size text;
            int x = 0, y = 0, w = 0, h = 0;

            for (int i = 0; i < m_arrTabs.Count; i++)
            {
                tab = m_arrTabs[i];
                bool hasImage = (tab.GetImage() != null);

                // previous stays null on the first pass, which places tab 0 at the 2 pixel start
                // offset.
                if (i > 0)
                    previous = m_arrTabs[i - 1];

                text = NDrawHelper.MeasureText(g, tab.m_TabPage.m_sText, Font, m_Format);
                tab.m_TextSize = text;

                switch (style)
                {
                    case TabAlign.Top:
                        if (previous == null)
                            x = 2;
                        else
                            x = previous.m_Bounds.Right;

                        y = 2;
                        w = text.Width + 10;

                        if (hasImage)
                            w += m_ImageSize.Width + 4;

                        // Top tabs start at y 2 and reach the bottom edge next to the pages.
                        // Bottom tabs start at 0 and leave 2 pixels at the far edge.
                        h = Height - 2;
                        break;
                    case TabAlign.Bottom:
                        if (previous == null)
                            x = 2;
                        else
                            x = previous.m_Bounds.Right;

                        y = 0;
                        w = text.Width + 10;

                        if (hasImage)
                            w += m_ImageSize.Width + 4;

                        h = Height - 2;
                        break;
                    case TabAlign.Left:
                        if (previous == null)
                            y = 2;
                        else
                            y = previous.m_Bounds.Bottom;

                        x = 2;
                        w = Width - 2;
                        // Side layouts use the measured text width as the tab's height, so text
                        // length sets the tab's extent along the vertical strip.
                        h = text.Width + 10;

                        if (hasImage)
                            h += m_ImageSize.Height + 4;
                        break;
                    case TabAlign.Right:
                        if (previous == null)
                            y = 2;
                        else
                            y = previous.m_Bounds.Bottom;

                        x = 0;
                        w = Width - 2;
                        h = text.Width + 10;

                        if (hasImage)
                            h += m_ImageSize.Height + 4;
                        break;
                }
                tab.m_Bounds = new Rectangle(x, y, w, h);
            }

            CalcSize();
            g.Dispose();

            // The first arrangement selects tab 0, and through SetSelected shows its page.
            if (m_SelectedTab == null)
                SetSelected(m_arrTabs[0]);

            // The strip's size changed, so the scroll buttons' enabled state is recomputed before
            // repainting.
            if (Parent != null)
            {
                NTabStripContainer containerX = (NTabStripContainer)Parent;
                containerX.UpdateButtonsState();
                this.Refresh();
            }
        }

        /// <summary>
        /// Sets the strip's length along its axis to the total tab length plus 3 and makes it fill
        /// the container across. For example, Top tabs 70 and 60 wide give a width of 2 + 130 + 3 =
        /// 135.
        /// </summary>
        internal virtual void CalcSize()
        {
            if (Parent == null)
                return;

            Size szN = GetStripSize();

            switch (((NTabControl)Parent.Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    Width = szN.Width + 3;
                    Height = (Parent.Height);
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    Width = Parent.Width;
                    Height = szN.Height + 3;
                    break;
            }
        }

        /// <summary>
        /// Sums both widths and heights of every tab, starting from 2 each; callers use only the
        /// sum along the layout's axis.
        /// </summary>
        internal Size GetStripSize()
        {
            Size sz = new Size(2, 2);

            foreach (NTab t in m_arrTabs)
            {
                sz.Width += t.m_Bounds.Width;
                sz.Height += t.m_Bounds.Height;
            }

            return sz;
        }

        /// <summary>
        /// Moves selection to tab, which must not be null. The old tab is cleared and its page
        /// hidden, the new page is shown, and only the union of both inflated bounds is redrawn.
        /// Layout of the NTabControl is suspended around the visibility changes. The change event
        /// is not raised here; the pending flag is set instead.
        /// </summary>
        internal virtual void SetSelected(NTab tab)
        {

            Parent.Parent.SuspendLayout();
            Rectangle redraw = tab.m_Bounds;
            redraw.Inflate(1, 1);

            if (m_SelectedTab != null)
            {
                m_SelectedTab.m_bSelected = false;
                m_SelectedTab.m_TabPage.Visible = false;
                Rectangle tmpR = m_SelectedTab.m_Bounds;
                tmpR.Inflate(1, 1);
                redraw = Rectangle.Union(redraw, tmpR);
            }

            tab.m_bSelected = true;
            m_SelectedTab = tab;
            tab.m_TabPage.Visible = true;
            m_bFireSelectedTabChange = true;

            this.Invalidate(redraw);

            NTabStripContainer strip = (NTabStripContainer)Parent;
            // Scrolls the strip if the new tab lies outside the visible part, for example one
            // reached by the arrow keys.
            strip.EnsureVisible(tab);

            Parent.Parent.ResumeLayout();
        }

        /// <summary>
        /// Returns the first tab whose bounds contain pt, which must be in strip coordinates like
        /// the mouse events' points, or null over empty area.
        /// </summary>
        internal NTab TabFromPoint(Point pt)
        {
            foreach (NTab t in m_arrTabs)
            {
                if (t.m_Bounds.Contains(pt))
                    return t;
            }
            return null;
        }

        /// <summary>
        /// Over empty area all tips are removed while the tooltip is active. Over a tab with
        /// non-empty text that differs from the current tip, the tooltip is turned off and on
        /// around the change so the new text applies. A tab with empty text leaves the previous tip
        /// in place.
        /// </summary>
        internal virtual void SetToolTip(NTab tab)
        {
            if (tab == null)
            {
                if (m_ToolTip.Active)
                    m_ToolTip.RemoveAll();
            }
            else
            {
                string tipdefined = tab.m_TabPage.m_sToolTip;
                if (tipdefined != "" && m_ToolTip.GetToolTip(this) != tipdefined)
                {
                    m_ToolTip.Active = false;
                    m_ToolTip.SetToolTip(this, tipdefined);
                    m_ToolTip.Active = true;
                }
            }
        }

        /// <summary>
        /// Each set changes the Selectable style and TabStop and recreates the handle, even when
        /// the value is unchanged.
        /// </summary>
        internal bool Selectable
        {
            get
            {
                return m_bSelectable;
            }
            set
            {
                m_bSelectable = value;
                if (value == true)
                {
                    this.SetStyle(ControlStyles.Selectable, true);
                    this.TabStop = true;
                    RecreateHandle();
                }
                else
                {
                    this.SetStyle(ControlStyles.Selectable, false);
                    this.TabStop = false;
                    RecreateHandle();
                }
            }
        }
    }
    #endregion

    #region Container Strip Tab
    /// <summary>
    /// Clips and scrolls the tab strip and hosts the buttons panel. Most members cast Parent to
    /// NTabControl, so it must be placed directly inside one.
    /// </summary>
    [ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class NTabStripContainer : Panel
    {
        internal NTabStrip m_Strip;
        internal NTabButton m_ButtonClose;
        internal NTabButton m_ButtonScrollLeft;
        internal NTabButton m_ButtonScrollRight;
        internal NContainerPanel m_ButtonsPanel;
        internal bool m_bHasClose;
        internal bool m_bHasArrows;
        internal Size m_ButtonSize;
        /// <summary>
        /// Pixels moved per scroll button click.
        /// </summary>
        internal int m_iScrollAmount;

        #region Initialization

        public NTabStripContainer()
        {
            this.SetStyle(ControlStyles.Selectable, false);
            this.TabStop = false;

            m_ButtonSize = new Size(14, 14);
            m_iScrollAmount = 40;
            m_bHasArrows = true;
            m_bHasClose = false;

            // The strip is created before the buttons, so the buttons panel, brought to front,
            // lies over the strip where they overlap.
            CreateStripCore();
            CreateButtons();
        }

        #endregion

        #region Control Virtuals

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

            if (Parent != null)
                UpdateBackColor();
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            base.OnParentBackColorChanged(e);
            UpdateBackColor();
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            UpdateBackColor();
        }

        /// <summary>
        /// Continues the strip's edge line from the strip's end across the rest of the container,
        /// so the line still spans the full edge when the tabs are shorter than the container.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            TabAlign style = ((NTabControl)Parent).m_Layout;
            Pen ltpen = ((NTabControl)Parent).m_LightPen;
            Pen dkpen = ((NTabControl)Parent).m_DarkPen;

            switch (style)
            {
                case TabAlign.Top:
                    e.Graphics.DrawLine(ltpen, m_Strip.Right, this.Height - 1, this.Width, this.Height - 1);
                    break;
                case TabAlign.Bottom:
                    e.Graphics.DrawLine(dkpen, m_Strip.Right, 0, this.Width, 0);
                    break;
                case TabAlign.Left:
                    e.Graphics.DrawLine(ltpen, this.Width - 1, m_Strip.Bottom, this.Width - 1, this.Height);
                    break;
                case TabAlign.Right:
                    e.Graphics.DrawLine(dkpen, 0, m_Strip.Bottom, 0, this.Height);
                    break;
            }
        }

        /// <summary>
        /// When the container grows while the strip is scrolled back, the strip moves forward by
        /// the growth, but not past 0. For example, Left -50 and width 300 growing to 330 gives
        /// Left -20, while growing to 380 gives Left 0. Shrinking never moves the strip.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Parent == null || !(Parent is NTabControl))
            {
                base.SetBoundsCore(x, y, width, height, specified);
                return;
            }

            switch (((NTabControl)Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    if (width > this.Width && m_Strip.Left < 0)
                    {
                        int diff = width - this.Width;

                        if ((m_Strip.Left + diff) > 0)
                            m_Strip.Left = 0;
                        else
                            m_Strip.Left += diff;
                    }
                    break;

                case TabAlign.Left:
                case TabAlign.Right:
                    if (height > this.Height && m_Strip.Top < 0)
                    {
                        int diff = height - this.Height;

                        if ((m_Strip.Top + diff) > 0)
                            m_Strip.Top = 0;
                        else
                            m_Strip.Top += diff;
                    }
                    break;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion

        #region Private Functions

        internal virtual void CreateStripCore()
        {
            m_Strip = new NTabStrip();
            m_Strip.Parent = this;
            m_Strip.Location = new Point(0, 0);
        }

        internal void UpdateBackColor()
        {
            // Lightens the parent's back color three times in a row, so the strip area is a few
            // steps lighter than the parent.
            this.BackColor = ControlPaint.Light(Parent.BackColor);
            this.BackColor = ControlPaint.Light(this.BackColor);
            this.BackColor = ControlPaint.Light(this.BackColor);
        }

        #endregion

        #region Button Panel & Buttons

        /// <summary>
        /// The buttons are placed from the panel's size and the panel from the container's size, so
        /// these three steps must run in this order.
        /// </summary>
        internal void UpdateTabStripContainer()
        {
            this.UpdateTabStrip();
            this.UpdateButtonsPanel();
            this.UpdateButtons();
        }

        internal void CreateButtons()
        {
            // The panel is not docked; UpdateButtonsPanel places it and sizes it by hand.
            m_ButtonsPanel = new NContainerPanel();
            m_ButtonsPanel.AutoScroll = false;
            m_ButtonsPanel.Parent = this;
            m_ButtonsPanel.Dock = DockStyle.None;
            m_ButtonsPanel.BringToFront();

            // The close button gets a parent only in UpdateButtonsPanel, once m_bHasClose is set,
            // while the arrows are attached at once.
            m_ButtonClose = new NTabButton(TabButtonStyle.Close);
            m_ButtonClose.Click += new EventHandler(this.ButtonClose_Click);

            m_ButtonScrollLeft = new NTabButton(TabButtonStyle.LeftScroll);
            m_ButtonScrollLeft.Parent = m_ButtonsPanel;
            m_ButtonScrollLeft.Click += new EventHandler(this.ButtonScrollLeft_Click);

            m_ButtonScrollRight = new NTabButton(TabButtonStyle.RightScroll);
            m_ButtonScrollRight.Parent = m_ButtonsPanel;
            m_ButtonScrollRight.Click += new EventHandler(this.ButtonScrollRight_Click);
        }

        /// <summary>
        /// Sizes the panel to 14 pixels per button plus 6 and puts it at the far end of the
        /// container. For example, with arrows only, a Top layout gets a panel 34 wide at the right
        /// edge. With no buttons the panel's length is set to 0.
        /// </summary>
        internal virtual void UpdateButtonsPanel()
        {
            TabAlign style = ((NTabControl)Parent).m_Layout;
            int numbuttons = 0;

            if (m_bHasClose)
            {
                if (m_ButtonClose.Parent == null)
                    m_ButtonClose.Parent = m_ButtonsPanel;

                numbuttons += 1;
            }
            if (m_bHasArrows)
            {
                if (m_ButtonScrollLeft.Parent == null)
                    m_ButtonScrollLeft.Parent = m_ButtonsPanel;
                if (m_ButtonScrollRight.Parent == null)
                    m_ButtonScrollRight.Parent = m_ButtonsPanel;

                numbuttons += 2;
            }

            switch (style)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    if (numbuttons > 0)
                    {
                        m_ButtonsPanel.Width = (numbuttons * m_ButtonSize.Width) + 6;
                        m_ButtonsPanel.Height = this.Height;
                        m_ButtonsPanel.Location = new Point(this.Width - m_ButtonsPanel.Width, 0);
                    }
                    else
                        m_ButtonsPanel.Width = 0;
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    if (numbuttons > 0)
                    {
                        // Side layouts size by button width too, which equals the height for the
                        // default 14 by 14 buttons.
                        m_ButtonsPanel.Height = (numbuttons * m_ButtonSize.Width) + 6;
                        m_ButtonsPanel.Width = this.Width;
                        m_ButtonsPanel.Location = new Point(0, this.Height - m_ButtonsPanel.Height);
                    }
                    else
                        m_ButtonsPanel.Height = 0;
                    break;
            }
        }

        /// <summary>
        /// Lays the buttons out from offset 1 with 1 pixel gaps, centred across the panel. For
        /// example, a panel 24 high and 14 pixel buttons give y 5, with left at x 1, right at 16
        /// and close at 31. Without arrows the close button starts at 1.
        /// </summary>
        internal virtual void UpdateButtons()
        {
            TabAlign style = ((NTabControl)Parent).m_Layout;
            Point start;
            int y, x;

            switch (style)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    y = (m_ButtonsPanel.Height - m_ButtonSize.Height) / 2;
                    start = new Point(1, y);

                    if (m_bHasArrows)
                    {
                        m_ButtonScrollLeft.Bounds = new Rectangle(start, m_ButtonSize);
                        start.X += (m_ButtonSize.Width + 1);

                        m_ButtonScrollRight.Bounds = new Rectangle(start, m_ButtonSize);
                        start.X += (m_ButtonSize.Width + 1);
                    }

                    m_ButtonClose.Bounds = new Rectangle(start, m_ButtonSize);
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    x = (m_ButtonsPanel.Width - m_ButtonSize.Width) / 2;
                    start = new Point(x, 1);

                    if (m_bHasArrows)
                    {
                        m_ButtonScrollLeft.Bounds = new Rectangle(start, m_ButtonSize);
                        start.Y += (m_ButtonSize.Height + 1);

                        m_ButtonScrollRight.Bounds = new Rectangle(start, m_ButtonSize);
                        start.Y += (m_ButtonSize.Height + 1);
                    }

                    m_ButtonClose.Bounds = new Rectangle(start, m_ButtonSize);
                    break;
            }
            UpdateButtonsState();
        }

        /// <summary>
        /// The back arrow is enabled while the strip is scrolled back, and the forward arrow while
        /// the strip's end reaches past the panel's near edge. Close is enabled only while tabs
        /// exist.
        /// </summary>
        internal virtual void UpdateButtonsState()
        {
            switch (((NTabControl)Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    m_ButtonScrollLeft.Enabled = (m_Strip.Location.X < 0);
                    m_ButtonScrollRight.Enabled = (m_Strip.Right > this.m_ButtonsPanel.Left);
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    m_ButtonScrollLeft.Enabled = (m_Strip.Top < 0);
                    m_ButtonScrollRight.Enabled = (m_Strip.Bottom > this.m_ButtonsPanel.Top);
                    break;
            }

            m_ButtonClose.Enabled = (m_Strip.m_arrTabs.Count > 0);
        }

        /// <summary>
        /// Sets only the strip's cross size; its length comes from CalcSize.
        /// </summary>
        internal virtual void UpdateTabStrip()
        {
            switch (((NTabControl)Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    m_Strip.Height = this.Height;
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    m_Strip.Width = this.Width;
                    break;
            }
        }

        #endregion

        #region Horizontal/Vertical Strip Scrolling

        /// <summary>
        /// A positive offset moves the strip right, showing earlier tabs; these four methods do not
        /// clamp.
        /// </summary>
        internal void ScrollStripLeft(int offset)
        {
            m_Strip.Location = new Point(m_Strip.Location.X + offset, m_Strip.Location.Y);
        }

        internal void ScrollStripRight(int offset)
        {
            m_Strip.Location = new Point(m_Strip.Location.X - offset, m_Strip.Location.Y);
        }

        internal void ScrollStripTop(int offset)
        {
            m_Strip.Location = new Point(m_Strip.Location.X, m_Strip.Location.Y + offset);
        }

        internal void ScrollStripBottom(int offset)
        {
            m_Strip.Location = new Point(m_Strip.Location.X, m_Strip.Location.Y - offset);
        }

        #endregion

        /// <summary>
        /// Side layouts scroll along Y, the other layouts along X. The extra
        /// 6 pixels leaves a margin before the buttons.
        /// </summary>
        internal void EnsureVisible(NTab tab)
        {
            // Both rectangles are in strip coordinates, so a tab already fully inside needs no
            // scroll. For example, with the strip unscrolled, visible Right at 254 and tab Right
            // at 320, the strip moves back 72 pixels.
            Rectangle tabR = tab.m_Bounds;
            Rectangle stripR = m_Strip.GetVisibleStrip();

            if (stripR.Contains(tabR))
                return;

            TabAlign style = ((NTabControl)Parent).m_Layout;

            if (style == TabAlign.Left || style == TabAlign.Right)
            {
                if (tabR.Top < stripR.Top)
                    this.ScrollStripTop(stripR.Top - tabR.Top);
                else if (tabR.Bottom > stripR.Bottom)
                    this.ScrollStripBottom(tabR.Bottom - stripR.Bottom + 6);
            }
            else if (tabR.Left < stripR.Left)
                this.ScrollStripLeft(stripR.Left - tabR.Left);
            else if (tabR.Right > stripR.Right)
                this.ScrollStripRight(tabR.Right - stripR.Right + 6);

            UpdateButtonsState();

        }

        #region Control Events

        /// <summary>
        /// Removes the selected tab and its page from the strip, the NTabControl's controls and its
        /// page list, then disposes the page. A selected tab is required, since its page is
        /// dereferenced.
        /// </summary>
        protected virtual void ButtonClose_Click(object sender, EventArgs e)
        {
            NTab tab = m_Strip.m_SelectedTab;
            m_Strip.m_arrTabs.Remove(tab);
            Parent.Controls.Remove(tab.m_TabPage);
            ((NTabControl)Parent).m_arrTabPages.Remove(tab.m_TabPage);
            tab.m_TabPage.Dispose();
            // Cleared before ArrangeTabs so that SetSelected does not touch the disposed page and
            // selects the first remaining tab.
            m_Strip.m_SelectedTab = null;

            // With no tabs left, ArrangeTabs would also only refresh, so a plain repaint is done.
            if (m_Strip.m_arrTabs.Count == 0)
                m_Strip.Refresh();
            else
                m_Strip.ArrangeTabs();

            UpdateButtonsState();
        }

        /// <summary>
        /// Moves the strip forward by up to the scroll amount but never past 0. For example, a Left
        /// of -25 gives an offset of 25 and Left ends at 0.
        /// </summary>
        protected virtual void ButtonScrollLeft_Click(object sender, EventArgs e)
        {
            int offset = m_iScrollAmount;

            switch (((NTabControl)Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    if (m_Strip.Left + offset > 0)
                        offset = -m_Strip.Left;
                    ScrollStripLeft(offset);
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    if (m_Strip.Top + offset > 0)
                        offset = -m_Strip.Top;
                    ScrollStripTop(offset);
                    break;
            }
            UpdateButtonsState();
        }

        /// <summary>
        /// Moves the strip back by up to the scroll amount but stops its end at the panel's near
        /// edge. For example, Right at 320 with the panel at 300 gives an offset of 20, leaving
        /// Right at 300.
        /// </summary>
        protected virtual void ButtonScrollRight_Click(object sender, EventArgs e)
        {
            int offset = m_iScrollAmount;

            switch (((NTabControl)Parent).m_Layout)
            {
                case TabAlign.Top:
                case TabAlign.Bottom:
                    if (m_Strip.Right - offset < m_ButtonsPanel.Left)
                        offset = m_Strip.Right - m_ButtonsPanel.Left;
                    ScrollStripRight(offset);
                    break;
                case TabAlign.Left:
                case TabAlign.Right:
                    if (m_Strip.Bottom - offset < m_ButtonsPanel.Top)
                        offset = m_Strip.Bottom - m_ButtonsPanel.Top;
                    ScrollStripBottom(offset);
                    break;
            }
            UpdateButtonsState();
        }
        #endregion
    }
    #endregion

}
