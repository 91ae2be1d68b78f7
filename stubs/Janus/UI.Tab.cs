// Stand-in for the Janus WinForms suite: Janus.Windows.UI.Tab (UITab, UITabPage), built on Windows
// Forms: a ToolStrip of tab buttons above (or below) the page area, where the selected page is shown.
// TabVisible hides a page's tab, ShowTabs the whole strip, ShowCloseButton adds a close button.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
	public enum PageBorder { None, All }
	public enum TabStripAlignment { Top, Bottom, Left, Right }
	public enum TabVisualStyle { Standard, Office2003, Office2010, VS2005 }

	public class TabEventArgs : EventArgs
	{
		public TabEventArgs(UITabPage page, UITabPage previousPage) { this.Page = page; this.PreviousPage = previousPage; }
		public UITabPage Page { get; private set; }
		public UITabPage PreviousPage { get; private set; }
	}
	public delegate void TabEventHandler(object sender, TabEventArgs e);

	public class TabCancelEventArgs : CancelEventArgs
	{
		public TabCancelEventArgs(UITabPage page) { this.Page = page; }
		public UITabPage Page { get; private set; }
	}
	public delegate void TabCancelEventHandler(object sender, TabCancelEventArgs e);

	public class UITabFormatStyle
	{
		public Color BackColor { get; set; }
	}

	public class UITabStateStyles
	{
		public UITabFormatStyle SelectedFormatStyle { get; } = new UITabFormatStyle();
	}

	public class UITabPage : Panel
	{
		private bool tabVisible = true;
		private Image image;
		internal UITab Owner;
		internal ToolStripButton Button;

		public UITabPage() { }

		public UITabPage(string text) { this.Text = text; }

		public string Key { get; set; }

		/// <summary>The UITab holding the page.</summary>
		public UITab TabControl { get { return this.Owner; } }

		public int Index { get { return this.Owner == null ? -1 : this.Owner.TabPages.IndexOf(this); } }

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; if (this.Owner != null) this.Owner.RefreshStrip(); }
		}

		public bool TabVisible
		{
			get { return this.tabVisible; }
			set { this.tabVisible = value; if (this.Owner != null) this.Owner.RefreshStrip(); }
		}

		public bool Selected
		{
			get { return this.Owner != null && this.Owner.SelectedTab == this; }
			set { if (value && this.Owner != null) this.Owner.SelectedTab = this; }
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.Owner != null) this.Owner.RefreshStrip();
		}
	}

	public class UITabPageCollection : IEnumerable
	{
		private readonly UITab owner;
		private readonly ArrayList list = new ArrayList();

		internal UITabPageCollection(UITab owner) { this.owner = owner; }

		public int Count { get { return this.list.Count; } }

		public UITabPage this[int index] { get { return (UITabPage)this.list[index]; } }

		public UITabPage this[string key] { get { return this.list.Cast<UITabPage>().FirstOrDefault(p => p.Key == key); } }

		public void Add(UITabPage page)
		{
			this.list.Add(page);
			this.owner.PageAdded(page);
		}

		public void AddRange(UITabPage[] pages) { foreach (UITabPage page in pages) this.Add(page); }

		public void Remove(UITabPage page)
		{
			if (!this.list.Contains(page)) return;
			this.list.Remove(page);
			this.owner.PageRemoved(page);
		}

		public void Clear() { foreach (UITabPage page in this.list.Cast<UITabPage>().ToList()) this.Remove(page); }

		public bool Contains(UITabPage page) { return this.list.Contains(page); }

		public bool Contains(string key) { return this[key] != null; }

		public int IndexOf(UITabPage page) { return this.list.IndexOf(page); }

		public IEnumerator GetEnumerator() { return this.list.ToArray().GetEnumerator(); }
	}

	public class UITab : Control, ISupportInitialize
	{
		private readonly ToolStrip strip = new ToolStrip();
		private readonly Panel area = new Panel();
		private readonly UITabPageCollection tabPages;
		private UITabPage selected;
		private bool showTabs = true, showCloseButton;
		private TabStripAlignment alignment;
		private ToolStripButton closeButton;

		public UITab()
		{
			this.tabPages = new UITabPageCollection(this);
			this.strip.GripStyle = ToolStripGripStyle.Hidden;
			this.strip.Dock = DockStyle.Top;
			this.strip.RenderMode = ToolStripRenderMode.System;
			this.area.Dock = DockStyle.Fill;
			this.Controls.Add(this.area);
			this.Controls.Add(this.strip);
			this.Size = new Size(200, 100);
		}

		public UITabPageCollection TabPages { get { return this.tabPages; } }
		/// <summary>
		/// UseCompatibleTextRendering, PageBorder, VisualStyle and TabsStateStyles are only stored
		/// in this stub. No border, style or selected back color is drawn from them, whereas Janus
		/// renders the tabs with them.
		/// </summary>
		public bool UseCompatibleTextRendering { get; set; }
		public PageBorder PageBorder { get; set; }
		public TabVisualStyle VisualStyle { get; set; }
		public UITabStateStyles TabsStateStyles { get; } = new UITabStateStyles();

		public event TabEventHandler SelectedTabChanged;
		public event TabCancelEventHandler ClosingTab;

		public bool ShowTabs
		{
			get { return this.showTabs; }
			set { this.showTabs = value; this.strip.Visible = value; }
		}

		public bool ShowCloseButton
		{
			get { return this.showCloseButton; }
			set { this.showCloseButton = value; this.RefreshStrip(); }
		}

		public TabStripAlignment TabStripAlignment
		{
			get { return this.alignment; }
			// Left and Right both put the strip at the top in this stub, unlike Janus, which lays
			// the tabs along that side.
			set { this.alignment = value; this.strip.Dock = value == TabStripAlignment.Bottom ? DockStyle.Bottom : DockStyle.Top; }
		}

		public UITabPage SelectedTab
		{
			get { return this.selected; }
			set
			{
				if (value == this.selected || (value != null && !this.tabPages.Contains(value))) return;
				UITabPage previous = this.selected;
				this.selected = value;
				foreach (UITabPage p in this.tabPages) p.Visible = p == value;
				this.RefreshStrip();
				if (this.SelectedTabChanged != null) this.SelectedTabChanged(this, new TabEventArgs(value, previous));
			}
		}

		public int SelectedIndex
		{
			get { return this.selected == null ? -1 : this.tabPages.IndexOf(this.selected); }
			set { this.SelectedTab = value >= 0 && value < this.tabPages.Count ? this.tabPages[value] : null; }
		}

		/// <summary>
		/// The page area lays out no page until EndInit: while InitializeComponent anchors a
		/// page's controls, the page keeps the size the designer gave it. Then each page fills
		/// the area again (the designer may have anchored a page).
		/// </summary>
		public void BeginInit() { this.area.SuspendLayout(); }

		public void EndInit()
		{
			foreach (UITabPage page in this.tabPages) page.Dock = DockStyle.Fill;
			this.area.ResumeLayout(false);
		}

		internal void PageAdded(UITabPage page)
		{
			page.Owner = this;
			page.Dock = DockStyle.Fill;
			page.Visible = false;
			this.area.Controls.Add(page);
			if (this.selected == null) this.SelectedTab = page;
			else this.RefreshStrip();
		}

		internal void PageRemoved(UITabPage page)
		{
			this.area.Controls.Remove(page);
			page.Owner = null;
			if (page == this.selected)
			{
				this.selected = null;
				UITabPage next = this.tabPages.Cast<UITabPage>().FirstOrDefault(p => p.TabVisible);
				if (next != null) this.SelectedTab = next;
				else if (this.SelectedTabChanged != null) this.SelectedTabChanged(this, new TabEventArgs(null, page));
			}
			this.RefreshStrip();
		}

		/// <summary>Makes the tab buttons again: one per page with a visible tab, the selected one checked.</summary>
		internal void RefreshStrip()
		{
			this.strip.SuspendLayout();
			this.strip.Items.Clear();
			foreach (UITabPage page in this.tabPages)
			{
				if (!page.TabVisible) continue;
				UITabPage p = page;
				ToolStripButton b = new ToolStripButton(page.Text, page.Image);
				b.Checked = page == this.selected;
				b.DisplayStyle = page.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
				b.Click += delegate { this.SelectedTab = p; };
				page.Button = b;
				this.strip.Items.Add(b);
			}
			if (this.showCloseButton && this.selected != null)
			{
				if (this.closeButton == null)
				{
					this.closeButton = new ToolStripButton("x");
					this.closeButton.Alignment = ToolStripItemAlignment.Right;
					this.closeButton.Click += delegate { this.CloseTab(this.selected); };
				}
				this.strip.Items.Add(this.closeButton);
			}
			this.strip.ResumeLayout();
		}

		private void CloseTab(UITabPage page)
		{
			if (page == null) return;
			TabCancelEventArgs e = new TabCancelEventArgs(page);
			if (this.ClosingTab != null) this.ClosingTab(this, e);
			if (!e.Cancel) this.tabPages.Remove(page);
		}
	}
}
