using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Diagram.Links;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Menus
{
	#region class NLinkMenuItem
	/// <summary>
	/// Summary description for NLinkMenuItem.
	/// </summary>
	internal class NLinkMenuItem : NOwnerDrawMenuItem
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="style"></param>
		public NLinkMenuItem(LineLinkStyle style)
			: base()
		{
			Param = style;
			// Unlike shape and connector items, link style names are shown without inserted
			// spaces.
			Description = "Link Style: " + style.ToString();
		}
		#endregion
		#region Methods
		#region Over rides
		#region Rendering - overridden base class methods
		/// <summary>
		/// Draws the image on the item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			int cwidth = SystemInformation.MenuCheckSize.Width;
			// Height is 29 pixels (2 * 10 + 9).
			e.ItemHeight = 2 * 10 + 9;
			SizeF szg = e.Graphics.MeasureString(Text, SystemInformation.MenuFont);
			// Width is fixed at 60 minus the check-mark width; the measured text size is not used.
			e.ItemWidth = (int)60 - cwidth;
		}

		/// <summary>
		/// Draws the item when it is selected.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		/// <param name="rText"></param>
		/// <param name="rImage"></param>
		/// <param name="state"></param>
		protected override void DrawItemSelected(Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state)
		{
			bool bXPColors = NEnvironment.IsXPAppearance();

			//other style of drawing
			Color clrHighlightMenu = Color.FromArgb((byte)100, SystemColors.Highlight);
			Color clrHighlightText = Color.Empty;
			if (bXPColors)
			{
				g.FillRectangle(new SolidBrush(clrHighlightMenu), r);
				g.DrawRectangle(SystemPens.Highlight, r);
				// In XP appearance the highlight is drawn the same way whether the item is checked
				// or not.
				clrHighlightText = SystemColors.MenuText;
			}
			else
			{
				if (Checked == true)
				{
					Color clr = Color.FromArgb((byte)100, SystemColors.ControlLightLight);
					g.FillRectangle(new SolidBrush(clr), r);
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter);
					clrHighlightText = SystemColors.MenuText;
				}
				else
				{
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
					clrHighlightText = SystemColors.HighlightText;
				}
			}
			DrawLink(g, r);
		}

		/// <summary>
		/// Draws the item when the item is not selected.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		/// <param name="rText"></param>
		/// <param name="rImage"></param>
		/// <param name="state"></param>
		protected override void DrawItemNormal(Graphics g, Rectangle r, Rectangle rText, Rectangle rImage, DrawItemState state)
		{
			int cwidth = SystemInformation.MenuCheckSize.Width;
			bool bXPColors = NEnvironment.IsXPAppearance();

			//when it's checked, there must be something drawn on top.
			if (Checked == true)
			{
				if (bXPColors)
				{
					g.DrawRectangle(SystemPens.Highlight, r);
				}
				else
				{
					Color clr = Color.FromArgb((byte)100, SystemColors.ControlLightLight);
					g.FillRectangle(new SolidBrush(clr), r);
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.SunkenOuter);
				}
			}
			DrawLink(g, r);
		}

		/// <summary>
		/// Draws the link.
		/// </summary>
		/// <param name="g"></param>
		/// <param name="r"></param>
		internal void DrawLink(Graphics g, Rectangle r)
		{
			#region Draw polyline

			// Shrinks the preview by 4 pixels on every side so the line stays clear of the
			// selection border.
			r.Inflate(-4,-4);
			NLinkBase.PreviewPaint(g, r, (LineLinkStyle)Param, null);
			#endregion
		}
		#endregion
		#endregion
		#endregion
	}
	#endregion
	#region class NLinkMenuItemCollection
	/// <summary>
	/// A collection that holds NLinkMenuItems.
	/// </summary>
	internal class NLinkMenuItemCollection : System.Collections.ArrayList
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public NLinkMenuItemCollection() : base()
		{
			InitMenuItems();
		}

		#endregion

		#region Methods

		private void InitMenuItems()
		{
			NLinkMenuItem item;
			int nItems = 0;
			foreach (LineLinkStyle style in Enum.GetValues(typeof(LineLinkStyle)))
			{
				// Names that stand for the same route come as repeated values; one item each.
				if (nItems > 0 && (LineLinkStyle)((NLinkMenuItem)this[nItems - 1]).Param == style)
					continue;
				item = new NLinkMenuItem(style);
				// Starts a new menu column after every 6 link styles.
				if (nItems % 6 == 0 && nItems > 0)
				{
					item.Break = true;
				}
				Add(item);
				++nItems;
			}
		}

		#endregion
	}

	#endregion
}
