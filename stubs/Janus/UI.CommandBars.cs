// Stand-in for the Janus WinForms suite: Janus.Windows.UI.CommandBars (UICommandManager, UICommand,
// UICommandBar, UIRebar, UIContextMenu), built on Windows Forms ToolStrips. The manager holds the
// command definitions; bars, menus and context menus hold placements that name a definition by
// Key. Placements become MenuStrip/ToolStrip/ContextMenuStrip items; a click raises CommandClick
// with the definition, and Checked/Enabled/Visible/Text/Image of a definition reach all its items.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.UI;

namespace Janus.Windows.UI.CommandBars
{
	/// <summary>
	/// Turns command placements into Windows Forms strip items and keeps them in step with their
	/// definitions. Bars are only placed in rows on a rebar, and only their row, left edge and
	/// visibility are saved. FloatingLocation, FloatingSize, LockCommandBar, AllowCustomize,
	/// AllowClose, ShowCustomizeButton and ShowAddRemoveButton are only stored and nothing reads
	/// them, so in this stub bars can't be floated, dragged, closed or customized by the user,
	/// unlike Janus, whose command bars can be.
	/// </summary>
	public enum CommandBarType { ToolBar, Menu }
	public enum CommandStyle { Default, Image, Text, TextImage, ImageAndText = TextImage }
	public enum CommandType { Command, Separator, ToggleButton, ComboBoxCommand, ControlContainer, Control }
	public enum ContentAlignment { MiddleLeft, MiddleCenter }
	public enum BarsDockStyle { Top, Bottom, Left, Right }

	public class CommandEventArgs : EventArgs
	{
		public CommandEventArgs(UICommand command) { this.Command = command; }
		public UICommand Command { get; private set; }
	}
	public delegate void CommandEventHandler(object sender, CommandEventArgs e);

	public class UICommandCollection : KeyedList<UICommand>
	{
		protected override string KeyOf(UICommand item) { return item.Key; }

		/// <summary>The commands filed under this category.</summary>
		public UICommand[] GetCommandsByCategory(UICommandCategory category)
		{
			return this.List.Cast<UICommand>().Where(c => category != null && c.CategoryName == category.CategoryName).ToArray();
		}
	}

	public class UICommandCategory : Component
	{
		public string CategoryName { get; set; }
	}

	public class UICommandCategoryCollection : KeyedList<UICommandCategory>
	{
		protected override string KeyOf(UICommandCategory item) { return item.CategoryName; }
	}

	/// <summary>A command: in the manager's Commands its definition, in a bar or menu a placement of the definition with the same Key.</summary>
	public class UICommand : Component
	{
		private readonly UICommandCollection commands = new UICommandCollection();
		private string text, toolTipText;
		private InheritableBoolean isChecked, enabled, visible;
		private Image image;
		private int imageIndex = -1;
		private Control control;
		private UIComboBoxHolder combo;
		internal UICommandManager Manager;

		public UICommand() { }

		public UICommand(string key) { this.Key = key; }

		public string Key { get; set; }
		public string Name { get; set; }
		public string CategoryName { get; set; }
		public InheritableBoolean IsEditableControl { get; set; }
		public InheritableBoolean ShowTextInContainers { get; set; }
		public CommandStyle CommandStyle { get; set; }
		public CommandType CommandType { get; set; }
		public int ControlWidth { get; set; }
		public Shortcut Shortcut { get; set; }
		public object Tag { get; set; }
		public ContentAlignment TextAlignment { get; set; }
		public UICommandCollection Commands { get { return this.commands; } }

		public string Text { get { return this.text; } set { this.text = value; this.Changed(); } }
		public string ToolTipText { get { return this.toolTipText; } set { this.toolTipText = value; this.Changed(); } }
		// A state set again to its value changes nothing (the main window sets them all on every idle).
		public InheritableBoolean Checked { get { return this.isChecked; } set { if (this.isChecked != value) { this.isChecked = value; this.Changed(); } } }
		public InheritableBoolean Enabled { get { return this.enabled; } set { if (this.enabled != value) { this.enabled = value; this.Changed(); } } }
		public InheritableBoolean Visible { get { return this.visible; } set { if (this.visible != value) { this.visible = value; this.Changed(); } } }
		public Image Image { get { return this.image; } set { this.image = value; this.Changed(); } }
		public int ImageIndex { get { return this.imageIndex; } set { this.imageIndex = value; this.Changed(); } }

		/// <summary>The control a ControlContainer shows; for a ComboBoxCommand its combo box.</summary>
		public Control Control
		{
			get { return this.CommandType == CommandType.ComboBoxCommand && this.control == null ? this.GetUIComboBox() : this.control; }
			set { this.control = value; this.Changed(); }
		}

		public Janus.Windows.EditControls.UIComboBox GetUIComboBox()
		{
			if (this.combo == null) this.combo = new UIComboBoxHolder(this);
			return this.combo.Box;
		}

		private void Changed()
		{
			if (this.Manager != null) this.Manager.Refresh(this);
		}

		// The combo box of a ComboBoxCommand: a change of its value raises CommandControlValueChanged.
		private sealed class UIComboBoxHolder
		{
			public readonly Janus.Windows.EditControls.UIComboBox Box = new Janus.Windows.EditControls.UIComboBox();

			public UIComboBoxHolder(UICommand command)
			{
				this.Box.ComboStyle = command.IsEditableControl == InheritableBoolean.True
					? Janus.Windows.EditControls.ComboStyle.Combo : Janus.Windows.EditControls.ComboStyle.DropDownList;
				this.Box.Width = command.ControlWidth > 0 ? command.ControlWidth : 120;
				this.Box.SelectionChangeCommitted += delegate { if (command.Manager != null) command.Manager.OnControlValueChanged(command); };
				this.Box.KeyDown += (s, e) =>
				{
					if (e.KeyCode == Keys.Enter && command.Manager != null) command.Manager.OnControlValueChanged(command);
				};
			}
		}
	}

	public class UICommandBarCollection : KeyedList<UICommandBar>
	{
		protected override string KeyOf(UICommandBar item) { return item.Key; }
	}

	/// <summary>A menu bar or toolbar; shows its commands in a MenuStrip or ToolStrip.</summary>
	public class UICommandBar : Control, ISupportInitialize
	{
		private readonly UICommandCollection commands = new UICommandCollection();
		internal ToolStrip Strip;

		public UICommandBar() { }

		public UICommandManager CommandManager { get; set; }
		public UICommandCollection Commands { get { return this.commands; } }
		public string Key { get; set; }
		public int RowIndex { get; set; }
		public bool FullRow { get; set; }
		public CommandBarType CommandBarType { get; set; }
		public CommandStyle CommandsStyle { get; set; }
		public InheritableBoolean AllowClose { get; set; }
		public InheritableBoolean AllowCustomize { get; set; }
		public InheritableBoolean LockCommandBar { get; set; }
		public InheritableBoolean ShowAddRemoveButton { get; set; }
		public InheritableBoolean ShowCustomizeButton { get; set; }
		public InheritableBoolean ShowToolTips { get; set; }
		public Point FloatingLocation { get; set; }
		public Size FloatingSize { get; set; }
		/// <summary>The visibility the program gave the bar, also while the form is not shown yet.</summary>
		internal bool Shown = true;

		protected override void SetVisibleCore(bool value)
		{
			this.Shown = value;
			base.SetVisibleCore(value);
		}

		public BarsDockStyle DockStyle
		{
			get
			{
				UIRebar rebar = this.Parent as UIRebar;
				if (rebar == null) return BarsDockStyle.Top;
				switch (rebar.Dock)
				{
					case System.Windows.Forms.DockStyle.Bottom: return BarsDockStyle.Bottom;
					case System.Windows.Forms.DockStyle.Left: return BarsDockStyle.Left;
					case System.Windows.Forms.DockStyle.Right: return BarsDockStyle.Right;
					default: return BarsDockStyle.Top;
				}
			}
		}

		public void BeginInit() { }
		public void EndInit() { }

		internal void Build(UICommandManager manager)
		{
			if (this.Strip != null)
			{
				this.Controls.Remove(this.Strip);
				this.Strip.Dispose();
			}
			this.Strip = this.CommandBarType == CommandBarType.Menu ? new MenuStrip() : new ToolStrip();
			this.Strip.GripStyle = ToolStripGripStyle.Hidden;
			this.Strip.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Strip.ShowItemToolTips = this.ShowToolTips != InheritableBoolean.False;
			foreach (UICommand cmd in this.commands)
			{
				this.Strip.Items.Add(manager.CreateItem(cmd, this.CommandBarType == CommandBarType.Menu, this.CommandsStyle));
			}
			this.Controls.Add(this.Strip);
			this.Height = this.Strip.PreferredSize.Height;
		}

		internal Size PreferredBarSize
		{
			get { return this.Strip == null ? this.Size : this.Strip.PreferredSize; }
		}
	}

	/// <summary>The strip along a form side holding command bars, in rows by RowIndex.</summary>
	public class UIRebar : Control, ISupportInitialize
	{
		private readonly UICommandBarCollection commandBars = new UICommandBarCollection();

		public UICommandManager CommandManager { get; set; }
		public UICommandBarCollection CommandBars { get { return this.commandBars; } }

		public void BeginInit() { }
		public void EndInit() { }

		internal void Build(UICommandManager manager)
		{
			foreach (UICommandBar bar in this.commandBars)
			{
				bar.Build(manager);
				if (bar.Parent != this) this.Controls.Add(bar);
			}
			this.PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			bool vertical = this.Dock == System.Windows.Forms.DockStyle.Left || this.Dock == System.Windows.Forms.DockStyle.Right;
			List<UICommandBar> bars = this.Controls.OfType<UICommandBar>().Where(b => b.Visible).ToList();
			int offset = 0;
			foreach (IGrouping<int, UICommandBar> row in bars.GroupBy(b => b.RowIndex).OrderBy(g => g.Key))
			{
				int thickness = row.Max(b => vertical ? b.PreferredBarSize.Width : b.PreferredBarSize.Height);
				int pos = 0;
				foreach (UICommandBar bar in row.OrderBy(b => vertical ? b.Top : b.Left).ThenBy(b => bars.IndexOf(b)).ToList())
				{
					bool full = bar.FullRow || bar.CommandBarType == CommandBarType.Menu;
					int length = full ? (vertical ? this.Height : this.Width) - pos : (vertical ? bar.PreferredBarSize.Height : bar.PreferredBarSize.Width);
					bar.Bounds = vertical ? new Rectangle(offset, pos, thickness, length) : new Rectangle(pos, offset, length, thickness);
					pos += length;
				}
				offset += thickness;
			}
			if (vertical && this.Width != offset) this.Width = offset;
			if (!vertical && this.Height != offset) this.Height = offset;
		}
	}

	public class UIContextMenuCollection : KeyedList<UIContextMenu>
	{
		protected override string KeyOf(UIContextMenu item) { return item.Key; }
	}

	/// <summary>A pop-up menu of commands, shown as a ContextMenuStrip.</summary>
	public class UIContextMenu : Component, ISupportInitialize
	{
		private readonly UICommandCollection commands = new UICommandCollection();
		private ContextMenuStrip strip;

		public UIContextMenu() { }

		public UIContextMenu(IContainer container) { container.Add(this); }

		public UICommandManager CommandManager { get; set; }
		public UICommandCollection Commands { get { return this.commands; } }
		public string Key { get; set; }

		public void BeginInit() { }
		public void EndInit() { }

		/// <summary>The menu strip; its items are made when it first opens.</summary>
		internal ContextMenuStrip Strip
		{
			get
			{
				if (this.strip == null)
				{
					this.strip = new ContextMenuStrip();
					this.strip.Opening += (s, e) => { this.Fill(); e.Cancel = this.strip.Items.Count == 0; };
				}
				return this.strip;
			}
		}

		private void Fill()
		{
			if (this.Strip.Items.Count > 0) return;
			UICommandManager manager = this.CommandManager ?? new UICommandManager();
			foreach (UICommand cmd in this.commands) this.strip.Items.Add(manager.CreateItem(cmd, true, CommandStyle.Default));
		}

		/// <summary>Shows the menu at the mouse position.</summary>
		public void Show() { this.Show(null); }

		public void Show(Control control)
		{
			this.Fill();
			if (control == null) this.Strip.Show(Cursor.Position);
			else this.Strip.Show(control, control.PointToClient(Cursor.Position));
		}

		public void Show(Control control, Point location)
		{
			this.Fill();
			this.Strip.Show(control, location);
		}

		public void Close()
		{
			if (this.strip != null) this.strip.Close();
		}
	}

	/// <summary>Holds the command definitions and builds the bars and menus that place them.</summary>
	public class UICommandManager : Component, ISupportInitialize
	{
		private readonly UICommandCollection commands = new UICommandCollection();
		private readonly UICommandCategoryCollection categories = new UICommandCategoryCollection();
		private readonly UICommandBarCollection commandBars = new UICommandBarCollection();
		private readonly UIContextMenuCollection contextMenus = new UIContextMenuCollection();
		private readonly UIContextMenu editContextMenu = new UIContextMenu();
		private readonly List<KeyValuePair<UICommand, ToolStripItem>> items = new List<KeyValuePair<UICommand, ToolStripItem>>();
		private int initCount;

		public UICommandManager() { }

		public UICommandManager(IContainer container) { container.Add(this); }

		public UICommandCollection Commands { get { return this.commands; } }
		public UICommandCategoryCollection Categories { get { return this.categories; } }
		public UICommandBarCollection CommandBars { get { return this.commandBars; } }
		public UIContextMenuCollection ContextMenus { get { return this.contextMenus; } }
		public UIContextMenu EditContextMenu { get { return this.editContextMenu; } }
		public UIRebar TopRebar { get; set; }
		public UIRebar BottomRebar { get; set; }
		public UIRebar LeftRebar { get; set; }
		public UIRebar RightRebar { get; set; }
		public Control ContainerControl { get; set; }
		public Guid Id { get; set; }
		public ImageList ImageList { get; set; }
		public string BuiltInTextsData { get; set; }
		public InheritableBoolean AllowClose { get; set; }
		public InheritableBoolean AllowCustomize { get; set; }
		public InheritableBoolean ShowAddRemoveButton { get; set; }
		public InheritableBoolean ShowCustomizeButton { get; set; }

		public event CommandEventHandler CommandClick;
		public event CommandEventHandler CommandControlValueChanged;

		public void BeginInit() { this.initCount++; }

		public void EndInit()
		{
			if (this.initCount > 0) this.initCount--;
			if (this.initCount == 0) this.Build();
		}

		/// <summary>Builds the items of every bar (in its rebar) and of every context menu.</summary>
		private void Build()
		{
			foreach (UICommand cmd in this.commands) cmd.Manager = this;
			foreach (UIContextMenu menu in this.contextMenus)
			{
				if (menu.CommandManager == null) menu.CommandManager = this;
			}
			HashSet<UICommandBar> built = new HashSet<UICommandBar>();
			foreach (UIRebar rebar in new[] { this.TopRebar, this.BottomRebar, this.LeftRebar, this.RightRebar })
			{
				if (rebar == null) continue;
				rebar.Build(this);
				foreach (UICommandBar bar in rebar.CommandBars) built.Add(bar);
			}
			foreach (UICommandBar bar in this.commandBars)
			{
				if (built.Contains(bar)) continue;
				UIRebar rebar = this.TopRebar;
				if (rebar != null && bar.Parent == null)
				{
					rebar.CommandBars.Add(bar);
					rebar.Controls.Add(bar);
				}
				bar.Build(this);
				if (rebar != null) rebar.PerformLayout();
			}
		}

		/// <summary>The definition of a placement: the manager's command with its Key.</summary>
		internal UICommand Definition(UICommand cmd)
		{
			return this.commands.Contains(cmd) ? cmd : (this.commands[cmd.Key] ?? cmd);
		}

		internal ToolStripItem CreateItem(UICommand cmd, bool inMenu, CommandStyle barStyle)
		{
			cmd.Manager = this;
			UICommand def = this.Definition(cmd);
			def.Manager = this;
			ToolStripItem item;
			CommandType type = def.CommandType != CommandType.Command ? def.CommandType : cmd.CommandType;
			UICommandCollection subCommands = cmd.Commands.Count > 0 ? cmd.Commands : def.Commands;
			if (type == CommandType.Separator || cmd.CommandType == CommandType.Separator)
			{
				item = new ToolStripSeparator();
			}
			else if (type == CommandType.ComboBoxCommand || type == CommandType.ControlContainer || type == CommandType.Control)
			{
				item = new ToolStripControlHost(new Panel());
				item.AutoSize = false;
			}
			else if (subCommands.Count > 0)
			{
				ToolStripDropDownItem drop = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
				foreach (UICommand sub in subCommands) drop.DropDownItems.Add(this.CreateItem(sub, true, CommandStyle.Default));
				item = drop;
			}
			else
			{
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += delegate { this.OnCommandClick(cmd); };
			}
			item.Tag = barStyle;
			this.items.Add(new KeyValuePair<UICommand, ToolStripItem>(cmd, item));
			this.Apply(cmd, item);
			return item;
		}

		private static T Pick<T>(T own, T def, T none) where T : class { return own ?? def ?? none; }

		private static bool State(InheritableBoolean own, InheritableBoolean def, bool byDefault)
		{
			return Ih.IsTrue(own != InheritableBoolean.Default ? own : def, byDefault);
		}

		/// <summary>Shows a placement with its own settings, else those of its definition.</summary>
		private void Apply(UICommand cmd, ToolStripItem item)
		{
			UICommand def = this.Definition(cmd);
			string text = Pick(cmd.Text, def.Text, cmd.Key);
			Image image = Pick(cmd.Image, def.Image, null);
			int imageIndex = cmd.ImageIndex >= 0 ? cmd.ImageIndex : def.ImageIndex;
			if (image == null && imageIndex >= 0 && this.ImageList != null && imageIndex < this.ImageList.Images.Count) image = this.ImageList.Images[imageIndex];
			item.Available = State(cmd.Visible, def.Visible, true);
			item.Enabled = State(cmd.Enabled, def.Enabled, true);
			item.ToolTipText = Pick(cmd.ToolTipText, def.ToolTipText, null);
			ToolStripControlHost host = item as ToolStripControlHost;
			if (host != null)
			{
				Control inner = def.Control ?? cmd.Control;
				Panel panel = (Panel)host.Control;
				if (inner != null && inner.Parent != panel)
				{
					panel.Controls.Clear();
					inner.Location = Point.Empty;
					panel.Controls.Add(inner);
				}
				int width = cmd.ControlWidth > 0 ? cmd.ControlWidth : def.ControlWidth > 0 ? def.ControlWidth : inner == null ? 100 : inner.Width;
				if (inner != null)
				{
					inner.Width = width;
					panel.Size = inner.Size;
				}
				host.Size = panel.Size;
				return;
			}
			if (item is ToolStripSeparator) return;
			item.Text = text;
			item.Image = image;
			CommandStyle style = cmd.CommandStyle != CommandStyle.Default ? cmd.CommandStyle
				: def.CommandStyle != CommandStyle.Default ? def.CommandStyle : item.Tag is CommandStyle ? (CommandStyle)item.Tag : CommandStyle.Default;
			bool inToolBar = !(item is ToolStripMenuItem);
			if (style == CommandStyle.Image && image != null) item.DisplayStyle = ToolStripItemDisplayStyle.Image;
			else if (style == CommandStyle.Text) item.DisplayStyle = ToolStripItemDisplayStyle.Text;
			else if (style == CommandStyle.TextImage) item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			else item.DisplayStyle = inToolBar && image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
			bool isChecked = State(cmd.Checked, def.Checked, false);
			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null)
			{
				menuItem.Checked = isChecked;
				Shortcut shortcut = cmd.Shortcut != Shortcut.None ? cmd.Shortcut : def.Shortcut;
				try
				{
					menuItem.ShortcutKeys = (Keys)shortcut;
				}
				catch (InvalidEnumArgumentException)
				{
				}
			}
			ToolStripButton button = item as ToolStripButton;
			if (button != null) button.Checked = isChecked;
		}

		/// <summary>Shows a changed command again: a definition in all its placements.</summary>
		internal void Refresh(UICommand cmd)
		{
			bool definition = this.commands.Contains(cmd);
			foreach (KeyValuePair<UICommand, ToolStripItem> pair in this.items)
			{
				if (pair.Key == cmd || (definition && pair.Key.Key == cmd.Key)) this.Apply(pair.Key, pair.Value);
			}
		}

		private void OnCommandClick(UICommand cmd)
		{
			UICommand def = this.Definition(cmd);
			if (def.CommandType == CommandType.ToggleButton || cmd.CommandType == CommandType.ToggleButton)
			{
				def.Checked = State(cmd.Checked, def.Checked, false) ? InheritableBoolean.False : InheritableBoolean.True;
			}
			if (this.CommandClick != null) this.CommandClick(this, new CommandEventArgs(def));
		}

		internal void OnControlValueChanged(UICommand cmd)
		{
			if (this.CommandControlValueChanged != null) this.CommandControlValueChanged(this, new CommandEventArgs(this.Definition(cmd)));
		}

		/// <summary>Gives the control the pop-up menu (right click).</summary>
		public void SetContextMenu(Control control, UIContextMenu menu)
		{
			if (menu.CommandManager == null) menu.CommandManager = this;
			control.ContextMenuStrip = menu.Strip;
		}

		/// <summary>Restores the bars' rows, order and visibility saved by SaveLayoutFile.</summary>
		public void LoadLayoutFile(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
			{
				UICommandBar bar = this.commandBars[e.GetAttribute("Key")];
				if (bar == null) continue;
				bar.RowIndex = int.Parse(e.GetAttribute("RowIndex"));
				bar.Left = int.Parse(e.GetAttribute("Left"));
				bar.Visible = bool.Parse(e.GetAttribute("Visible"));
			}
			foreach (UIRebar rebar in new[] { this.TopRebar, this.BottomRebar, this.LeftRebar, this.RightRebar })
			{
				if (rebar != null) rebar.PerformLayout();
			}
		}

		public void SaveLayoutFile(Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.CloseOutput = false;
			using (XmlWriter w = XmlWriter.Create(stream, settings))
			{
				w.WriteStartElement("CommandBars");
				foreach (UICommandBar bar in this.commandBars)
				{
					w.WriteStartElement("CommandBar");
					w.WriteAttributeString("Key", bar.Key ?? "");
					w.WriteAttributeString("RowIndex", bar.RowIndex.ToString());
					w.WriteAttributeString("Left", bar.Left.ToString());
					w.WriteAttributeString("Visible", bar.Shown.ToString());
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
		}
	}
}
