// Stand-in for the Janus WinForms suite: Janus.Windows.UI.Dock (UIPanelManager, UIPanel,
// UIPanelGroup, UIPanelInnerContainer), built on docked Windows Forms controls. The panel
// information given between BeginPanelInfo and EndPanelInfo docks the panels on the form; a
// group tiles its panels; Closed hides a panel. Floating panels stay docked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.UI;

namespace Janus.Windows.UI.Dock
{
	public enum CaptionDoubleClickAction { None, Float }
	public enum PanelDockStyle { Left, Top, Right, Bottom, Fill }
	public enum PanelGroupStyle { Tab, HorizontalTiles, VerticalTiles }
	public enum PanelInnerAreaStyle { Default, Window }
	public enum PanelVisualStyle { Standard, Office2007, Office2010 }
	public enum PersistMode { PositionOnly, SizeAndPosition }

	public class PanelActionEventArgs : EventArgs
	{
		public PanelActionEventArgs(UIPanelBase panel) { this.Panel = panel; }
		public UIPanelBase Panel { get; private set; }
	}
	public delegate void PanelActionEventHandler(object sender, PanelActionEventArgs e);

	public class UIPanelCollection : KeyedList<UIPanelBase>
	{
		internal UIPanelGroup Owner;

		protected override string KeyOf(UIPanelBase item) { return item.Name; }

		public override void Add(UIPanelBase item)
		{
			base.Add(item);
			if (this.Owner != null) this.Owner.Take(item);
		}
	}

	public abstract class UIPanelBase : Control, ISupportInitialize
	{
		public Guid Id { get; set; }
		public Point FloatingLocation { get; set; }
		public int ImageIndex { get; set; } = -1;
		private bool closed;

		/// <summary>A closed panel is hidden; opening it shows it again where it was docked. Kept as the program set it, also while the form is not shown yet.</summary>
		public bool Closed
		{
			get { return this.closed; }
			set
			{
				this.Visible = !value;
				UIPanelGroup group = this.Parent as UIPanelGroup;
				if (group != null) group.Tile();
			}
		}

		protected override void SetVisibleCore(bool value)
		{
			this.closed = !value;
			base.SetVisibleCore(value);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>Panel with a caption (and close button) above its inner container.</summary>
	public class UIPanel : UIPanelBase
	{
		private readonly Label caption = new Label();
		private readonly Button closeButton = new Button();
		private UIPanelInnerContainer innerContainer;
		private InheritableBoolean captionVisible, closeButtonVisible;

		public UIPanel()
		{
			this.caption.Dock = DockStyle.Top;
			this.caption.Height = 20;
			this.caption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.caption.BackColor = SystemColors.ActiveCaption;
			this.caption.ForeColor = SystemColors.ActiveCaptionText;
			this.closeButton.Text = "x";
			this.closeButton.Dock = DockStyle.Right;
			this.closeButton.Width = 20;
			this.closeButton.FlatStyle = FlatStyle.Flat;
			this.closeButton.Click += delegate { this.Closed = true; };
			this.caption.Controls.Add(this.closeButton);
			this.Controls.Add(this.caption);
		}

		public UIPanelInnerContainer InnerContainer
		{
			get { return this.innerContainer; }
			set
			{
				if (this.innerContainer != null) this.Controls.Remove(this.innerContainer);
				this.innerContainer = value;
				if (value == null) return;
				value.Dock = DockStyle.Fill;
				this.Controls.Add(value);
				value.BringToFront();
			}
		}

		public InheritableBoolean CaptionVisible
		{
			get { return this.captionVisible; }
			set { this.captionVisible = value; this.caption.Visible = value != InheritableBoolean.False; }
		}

		public InheritableBoolean CloseButtonVisible
		{
			get { return this.closeButtonVisible; }
			set { this.closeButtonVisible = value; this.closeButton.Visible = value != InheritableBoolean.False; }
		}

		/// <summary>
		/// These options, like CaptionDoubleClickAction and InnerAreaStyle below, are only stored
		/// in this stub. Janus applies them to dragging, dropping, auto-hide and the panel border.
		/// </summary>
		public InheritableBoolean AllowPanelDrag { get; set; }
		public InheritableBoolean AllowPanelDrop { get; set; }
		public InheritableBoolean AutoHideButtonVisible { get; set; }
		public InheritableBoolean BorderPanel { get; set; }
		public CaptionDoubleClickAction CaptionDoubleClickAction { get; set; }
		public PanelInnerAreaStyle InnerAreaStyle { get; set; }

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.caption.Text = this.Text;
		}
	}

	/// <summary>Group of panels tiled one above the other (or side by side for VerticalTiles).</summary>
	public class UIPanelGroup : UIPanelBase
	{
		private readonly UIPanelCollection panels = new UIPanelCollection();
		internal PanelGroupStyle GroupStyle = PanelGroupStyle.HorizontalTiles;

		public UIPanelGroup() { this.panels.Owner = this; }

		public UIPanelCollection Panels { get { return this.panels; } }

		internal void Take(UIPanelBase panel)
		{
			if (panel.Parent != this) this.Controls.Add(panel);
			this.Tile();
		}

		internal void Tile()
		{
			List<UIPanelBase> open = this.panels.Cast<UIPanelBase>().Where(p => !p.Closed).ToList();
			// The Tab style falls through to the horizontal case, so all open panels of a Tab
			// group are stacked. Janus shows one panel of such a group at a time, behind tabs.
			bool sideBySide = this.GroupStyle == PanelGroupStyle.VerticalTiles;
			for (int i = 0; i < open.Count; i++)
			{
				UIPanelBase p = open[i];
				p.Dock = i == open.Count - 1 ? DockStyle.Fill : sideBySide ? DockStyle.Left : DockStyle.Top;
				if (i < open.Count - 1)
				{
					if (sideBySide) p.Width = this.Width / open.Count;
					else p.Height = this.Height / open.Count;
				}
				p.BringToFront();
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Tile();
		}
	}

	public class UIPanelInnerContainer : Panel
	{
	}

	/// <summary>Docks the panels on its container control and reports which panel is active.</summary>
	public class UIPanelManager : Component, ISupportInitialize
	{
		private readonly UIPanelCollection panels = new UIPanelCollection();
		private readonly List<Action> panelInfo = new List<Action>();
		private UIPanelBase activePanel;

		public UIPanelManager() { }

		public UIPanelManager(IContainer container) { container.Add(this); }

		public UIPanelCollection Panels { get { return this.panels; } }
		public Control ContainerControl { get; set; }
		public ImageList ImageList { get; set; }
		public Color BackColorGradientAutoHideStrip { get; set; }
		public UIPanelBase ActivePanel { get { return this.activePanel; } }

		public event PanelActionEventHandler PanelActivated;
		public event PanelActionEventHandler PanelDeactivate;

		public void BeginInit() { }
		public void EndInit() { }

		private IEnumerable<UIPanelBase> AllPanels()
		{
			foreach (UIPanelBase p in this.panels)
			{
				yield return p;
				UIPanelGroup g = p as UIPanelGroup;
				if (g == null) continue;
				foreach (UIPanelBase child in g.Panels) yield return child;
			}
		}

		private UIPanelBase Find(Guid id) { return this.AllPanels().FirstOrDefault(p => p.Id == id); }

		private static DockStyle ToDock(PanelDockStyle dock)
		{
			switch (dock)
			{
				case PanelDockStyle.Left: return DockStyle.Left;
				case PanelDockStyle.Top: return DockStyle.Top;
				case PanelDockStyle.Right: return DockStyle.Right;
				case PanelDockStyle.Bottom: return DockStyle.Bottom;
				default: return DockStyle.Fill;
			}
		}

		public void BeginPanelInfo() { this.panelInfo.Clear(); }

		public void AddDockPanelInfo(Guid id, PanelDockStyle dock, Size size, bool visible)
		{
			this.panelInfo.Add(() => this.Dock(this.Find(id), dock, size, visible));
		}

		/// <summary>
		/// The autoHide argument is ignored in this stub, so the group stays docked open. Janus
		/// would collapse it to the auto-hide strip instead.
		/// </summary>
		public void AddDockPanelInfo(Guid id, PanelGroupStyle group, PanelDockStyle dock, bool autoHide, Size size, bool visible)
		{
			this.panelInfo.Add(() =>
			{
				UIPanelGroup g = this.Find(id) as UIPanelGroup;
				if (g != null) g.GroupStyle = group;
				this.Dock(g, dock, size, visible);
			});
		}

		/// <summary>A panel inside a group: its share of the group.</summary>
		public void AddDockPanelInfo(Guid id, Guid parentId, int size, bool visible)
		{
			// The share is applied as Height, but EndPanelInfo then calls Tile, which gives each
			// open panel but the last an equal part of the group. The stored share is therefore
			// lost in this stub, unlike in Janus, which keeps the given size.
			this.panelInfo.Add(() =>
			{
				UIPanelBase p = this.Find(id);
				if (p == null) return;
				p.Height = size;
				p.Closed = !visible;
			});
		}

		/// <summary>
		/// Empty in this stub, so the panel keeps whatever docking its other panel info gave it.
		/// Janus floats it at the given location and size.
		/// </summary>
		public void AddFloatingPanelInfo(Guid id, Point location, Size size, bool visible) { }

		/// <summary>Docks the panels as described and follows the focus to report the active panel.</summary>
		public void EndPanelInfo()
		{
			foreach (Action a in this.panelInfo) a();
			this.panelInfo.Clear();
			foreach (UIPanelBase p in this.AllPanels())
			{
				p.Enter -= this.Panel_Enter;
				p.Enter += this.Panel_Enter;
				if (p is UIPanelGroup) ((UIPanelGroup)p).Tile();
			}
		}

		private void Dock(UIPanelBase p, PanelDockStyle dock, Size size, bool visible)
		{
			if (p == null) return;
			p.Dock = ToDock(dock);
			if (dock != PanelDockStyle.Fill) p.Size = size;
			p.Closed = !visible;
		}

		private void Panel_Enter(object sender, EventArgs e)
		{
			UIPanelBase panel = (UIPanelBase)sender;
			if (panel is UIPanelGroup || panel == this.activePanel) return;
			UIPanelBase old = this.activePanel;
			this.activePanel = panel;
			if (old != null && this.PanelDeactivate != null) this.PanelDeactivate(this, new PanelActionEventArgs(old));
			if (this.PanelActivated != null) this.PanelActivated(this, new PanelActionEventArgs(panel));
		}

		/// <summary>Restores each panel's open state and size written by SaveLayoutFile.</summary>
		public void LoadLayoutFile(Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
			{
				UIPanelBase p = this.Find(new Guid(e.GetAttribute("Id")));
				if (p == null) continue;
				p.Size = new Size(int.Parse(e.GetAttribute("Width")), int.Parse(e.GetAttribute("Height")));
				p.Closed = bool.Parse(e.GetAttribute("Closed"));
			}
		}

		/// <summary>
		/// The mode is ignored: only each panel's Id, size and Closed state are written. Dock side,
		/// group order and floating state are not saved, unlike the Janus layout file, which keeps
		/// the whole arrangement.
		/// </summary>
		public void SaveLayoutFile(Stream stream, PersistMode mode)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.CloseOutput = false;
			using (XmlWriter w = XmlWriter.Create(stream, settings))
			{
				w.WriteStartElement("Panels");
				foreach (UIPanelBase p in this.AllPanels())
				{
					w.WriteStartElement("Panel");
					w.WriteAttributeString("Id", p.Id.ToString());
					w.WriteAttributeString("Width", p.Width.ToString());
					w.WriteAttributeString("Height", p.Height.ToString());
					w.WriteAttributeString("Closed", p.Closed.ToString());
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
		}
	}
}
