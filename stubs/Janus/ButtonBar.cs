// Stand-in for the Janus WinForms suite: Janus.Windows.ButtonBar (a bar of item groups; a click
// on an item raises ItemClick), built on a Windows Forms ToolStrip.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar
{
	public enum BorderStyle { None, Flat }
	public enum ButtonBarOrientation { Horizontal, Vertical }
	public enum GroupAppearance { Default, Flat }
	public enum ItemAppearance { Default, Flat }

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(ButtonBarItem item) { this.Item = item; }
		public ButtonBarItem Item { get; private set; }
	}
	public delegate void ItemEventHandler(object sender, ItemEventArgs e);

	public class ButtonBarItem
	{
		internal ToolStripButton Button;

		public ButtonBarItem() { }

		public ButtonBarItem(string key) { this.Key = key; }

		public string Key { get; set; }
		public string Text { get; set; }
		public string LargeImageKey { get; set; }
	}

	public class ButtonBarItemCollection : KeyedList<ButtonBarItem>
	{
		internal ButtonBar Owner;

		protected override string KeyOf(ButtonBarItem item) { return item.Key; }

		protected override void Changed()
		{
			if (this.Owner != null) this.Owner.Rebuild();
		}
	}

	public class ButtonBarGroup
	{
		private readonly ButtonBarItemCollection items = new ButtonBarItemCollection();

		public ButtonBarGroup() { }

		public ButtonBarGroup(string key) { this.Key = key; }

		public string Key { get; set; }
		public string Text { get; set; }
		public ButtonBarItemCollection Items { get { return this.items; } }
		internal ButtonBar Owner { set { this.items.Owner = value; } }
	}

	public class ButtonBarGroupCollection : KeyedList<ButtonBarGroup>
	{
		internal ButtonBar Owner;

		protected override string KeyOf(ButtonBarGroup item) { return item.Key; }

		protected override void Changed()
		{
			if (this.Owner != null) this.Owner.Rebuild();
		}
	}

	public class ButtonBar : Control, ISupportInitialize
	{
		private readonly ToolStrip strip = new ToolStrip();
		private readonly ButtonBarGroupCollection groups = new ButtonBarGroupCollection();
		private ButtonBarItem selectedItem;
		private ButtonBarOrientation orientation;
		private ImageList largeImageList;

		public ButtonBar()
		{
			this.groups.Owner = this;
			this.strip.Dock = DockStyle.Fill;
			this.strip.GripStyle = ToolStripGripStyle.Hidden;
			this.strip.ImageScalingSize = new Size(32, 32);
			this.Controls.Add(this.strip);
		}

		public ButtonBarGroupCollection Groups { get { return this.groups; } }
		public bool AllowDragGroups { get; set; }
		public bool HeaderGroupVisible { get; set; }
		public bool ShadowOnHover { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public GroupAppearance GroupAppearance { get; set; }
		public ItemAppearance ItemAppearance { get; set; }
		public Size LargeImageSize { get { return this.strip.ImageScalingSize; } set { this.strip.ImageScalingSize = value; } }

		public ImageList LargeImageList
		{
			get { return this.largeImageList; }
			set { this.largeImageList = value; this.strip.ImageList = value; this.Rebuild(); }
		}

		public ButtonBarOrientation Orientation
		{
			get { return this.orientation; }
			set
			{
				this.orientation = value;
				this.strip.LayoutStyle = value == ButtonBarOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			}
		}

		/// <summary>The item shown pressed.</summary>
		public ButtonBarItem SelectedItem
		{
			get { return this.selectedItem; }
			set
			{
				this.selectedItem = value;
				foreach (ToolStripButton b in this.strip.Items.OfType<ToolStripButton>()) b.Checked = value != null && b.Tag == value;
			}
		}

		public event ItemEventHandler ItemClick;

		public void BeginInit() { }
		public void EndInit() { this.Rebuild(); }

		internal void Rebuild()
		{
			this.strip.Items.Clear();
			foreach (ButtonBarGroup group in this.groups)
			{
				group.Owner = this;
				if (this.strip.Items.Count > 0) this.strip.Items.Add(new ToolStripSeparator());
				foreach (ButtonBarItem item in group.Items)
				{
					ButtonBarItem it = item;
					ToolStripButton b = new ToolStripButton(item.Text);
					b.Tag = item;
					b.ImageKey = item.LargeImageKey;
					b.TextImageRelation = TextImageRelation.ImageAboveText;
					b.Checked = item == this.selectedItem;
					b.Click += delegate { if (this.ItemClick != null) this.ItemClick(this, new ItemEventArgs(it)); };
					item.Button = b;
					this.strip.Items.Add(b);
				}
			}
		}
	}
}
