// Stand-in for the Janus WinForms suite: Janus.Windows.UI.StatusBar (UIStatusBar with text and
// progress panels), built on a Windows Forms StatusStrip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.StatusBar
{
	public enum StatusBarPanelType { Text, ProgressBar }

	public class UIStatusBarPanel : Component
	{
		internal UIStatusBar Owner;
		internal ToolStripItem Item;
		private string text;
		private bool visible = true;
		private int width = 100;
		private int progressBarValue;
		private StatusBarPanelAutoSize autoSize;
		private StatusBarPanelType panelType;

		public string Key { get; set; }
		public Color BorderColor { get; set; }

		public string Text { get { return this.text; } set { this.text = value; this.Update(); } }
		public bool Visible { get { return this.visible; } set { this.visible = value; this.Update(); } }
		public int Width { get { return this.width; } set { this.width = value; this.Update(); } }
		public StatusBarPanelAutoSize AutoSize { get { return this.autoSize; } set { this.autoSize = value; this.Update(); } }

		public StatusBarPanelType PanelType
		{
			get { return this.panelType; }
			set { this.panelType = value; if (this.Owner != null) this.Owner.Rebuild(); }
		}

		/// <summary>Percent shown by a progress panel (0-100).</summary>
		public int ProgressBarValue
		{
			get { return this.progressBarValue; }
			set { this.progressBarValue = Math.Max(0, Math.Min(100, value)); this.Update(); }
		}

		internal ToolStripItem CreateItem()
		{
			this.Item = this.panelType == StatusBarPanelType.ProgressBar ? (ToolStripItem)new ToolStripProgressBar() : new ToolStripStatusLabel();
			this.Update();
			return this.Item;
		}

		private void Update()
		{
			if (this.Item == null) return;
			this.Item.Available = this.visible;
			ToolStripProgressBar bar = this.Item as ToolStripProgressBar;
			if (bar != null)
			{
				bar.Value = this.progressBarValue;
				bar.Control.Visible = this.visible; // Mono's Available leaves the hosted bar shown
				bar.Size = new Size(this.width, bar.Height);
				return;
			}
			ToolStripStatusLabel label = (ToolStripStatusLabel)this.Item;
			label.Text = this.text;
			label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			label.Spring = this.autoSize == StatusBarPanelAutoSize.Spring;
			label.AutoSize = this.autoSize != StatusBarPanelAutoSize.None;
			if (!label.AutoSize) label.Width = this.width;
		}
	}

	public class UIStatusBarPanelCollection : KeyedList<UIStatusBarPanel>
	{
		internal UIStatusBar Owner;

		protected override string KeyOf(UIStatusBarPanel item) { return item.Key; }

		protected override void Changed()
		{
			if (this.Owner != null) this.Owner.Rebuild();
		}
	}

	public class UIStatusBar : Control
	{
		private readonly StatusStrip strip = new StatusStrip();
		private readonly UIStatusBarPanelCollection panels = new UIStatusBarPanelCollection();

		public UIStatusBar()
		{
			this.panels.Owner = this;
			this.strip.Dock = DockStyle.Fill;
			this.strip.SizingGrip = false;
			this.Controls.Add(this.strip);
			// Docked at the bottom as the Janus status bar is: below the docked panels added before it.
			this.Dock = DockStyle.Bottom;
			this.Height = 23;
		}

		public UIStatusBarPanelCollection Panels { get { return this.panels; } }
		/// <summary>
		/// Stored only, like each panel's BorderColor. This stub draws no border with either,
		/// whereas Janus uses them to paint the panel borders.
		/// </summary>
		public Color PanelsBorderColor { get; set; }

		internal void Rebuild()
		{
			this.strip.Items.Clear();
			foreach (UIStatusBarPanel panel in this.panels)
			{
				panel.Owner = this;
				this.strip.Items.Add(panel.CreateItem());
			}
		}
	}
}
