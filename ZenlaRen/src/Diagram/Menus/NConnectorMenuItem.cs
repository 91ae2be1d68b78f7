using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Diagram.Connectors;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Menus
{
	#region internal class NConnectorMenuItem
	/// <summary>
	/// NConnectorMenuItem is used to draw connector shapes in their
	/// owner-draw styles instead of text.
	/// </summary>
	internal class NConnectorMenuItem : NOwnerDrawMenuItem
	{
		#region Members

		//these 2 members are used to draw the shape
		[NonSerialized()] internal GraphicsPath m_Path = null;
		/// <summary>
		/// Points are stored in pairs, each pair one line segment; an odd trailing point is
		/// ignored.
		/// </summary>
		[NonSerialized()] internal PointF[] m_arrLinePoints = null;

		//a flag indicating whether path has been rendered.
		//we only render it once.
		bool m_bPathRendered = false;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="style">ConnectorStyle</param>
		internal NConnectorMenuItem(ConnectorStyle style)
		{
			Param = style;
			// Spaces are inserted before capitals so an enum name reads as words in the status
			// bar.
			Description = "Connector Style: " + NSystem.InsertSpacesBeforeUppers(style.ToString());
			m_bPathRendered = false;
		}

		#endregion

		#region Methods

		#region Overrides
		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_Path != null)
				{
					m_Path.Dispose();
					m_Path = null;
				}
		
			}

			base.Dispose (disposing);
		}
		#region Rendering
		/// <summary>
		/// OnMeasureItem
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			int cwidth = SystemInformation.MenuCheckSize.Width;
			// Fixed height of 26 pixels (2 * 10 + 6), enough for the 15 by 15 preview plus
			// padding.
			e.ItemHeight = 2 * 10 + 6;
			// The check-mark width is subtracted because Windows adds that space to owner-drawn
			// items; with 26 and a 13 pixel check, 13 is requested.
			e.ItemWidth = e.ItemHeight - cwidth;
		}

		/// <summary>
		/// OnDrawItem
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			//do the rendering
			Graphics g = e.Graphics;

			//fill the whole background
			g.FillRectangle(SystemBrushes.Menu, e.Bounds);

			bool bXPColors = NEnvironment.IsXPAppearance();

			//the rectangle to fill and draw.
			Rectangle rectToFill = new Rectangle( e.Bounds.Left,
				e.Bounds.Top,
				e.Bounds.Width - 1,
				e.Bounds.Height - 1);

			//initialize the path
			if (!m_bPathRendered)
			{
				// The preview is built once from the first bounds; it is centred on those bounds
				// and is not rebuilt if the item later moves.
				RenderConnector(e.Bounds);
			}

			//other rendering styles
			Color clrHighlightMenu = Color.FromArgb((byte)80, SystemColors.Highlight);
			if ((e.State & DrawItemState.Selected) != 0)
			{
				// A new Pen is created on each paint and is not disposed here.
				g.DrawRectangle(new Pen(SystemColors.Menu), rectToFill);
				if (Checked == true)
				{
					g.FillRectangle(new SolidBrush(Color.FromArgb((byte)155, SystemColors.ControlLightLight)), rectToFill);
					if (bXPColors)
					{
						g.DrawRectangle(SystemPens.Highlight, rectToFill);
					}
					else
					{
						ControlPaint.DrawBorder3D(g, rectToFill, Border3DStyle.SunkenOuter);
					}
				}
				else
				{
					if (bXPColors)
					{
						g.FillRectangle(new SolidBrush(clrHighlightMenu), rectToFill);
						g.DrawRectangle(SystemPens.Highlight, rectToFill);
					}
					else
					{
						ControlPaint.DrawBorder3D(g, rectToFill, Border3DStyle.RaisedInner);
					}
				}
			}
			else
			{
				g.DrawRectangle(new Pen(SystemColors.Menu), rectToFill);
				//if it's checked, there must be something drawn on top.
				if (Checked == true)
				{
					if (bXPColors)
					{
						g.DrawRectangle(SystemPens.Highlight, rectToFill);
					}
					else
					{
						ControlPaint.DrawBorder3D(g, rectToFill, Border3DStyle.SunkenOuter);
					}
				}
			}

			//for drawing anti-aliased customize button
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (m_Path != null)
			{
				g.DrawPath(SystemPens.MenuText, m_Path);
			}
			if (m_arrLinePoints != null)
			{
				// Two points per segment: 6 points draw 3 lines.
				int nLines = m_arrLinePoints.GetLength(0) / 2;
				int nLineIndex = 0, i = 0;
				while (nLineIndex < nLines)
				{
					g.DrawLine(SystemPens.MenuText, m_arrLinePoints[i], m_arrLinePoints[i + 1]);
					
					++nLineIndex;
					i += 2;
				}
			}
			g.SmoothingMode = SmoothingMode.Default;
		}
		#endregion

		/// <summary>
		/// Render Connector
		/// </summary>
		/// <param name="r"></param>
		internal void RenderConnector(Rectangle r)
		{
			NConnectorBase connector = NConnectorBase.GetConnector((ConnectorStyle)Param);
			connector.m_fHeight = 15;
			connector.m_fWidth = 15;
			// Centres the connector in the item, such as (10 + 26/2, 0 + 26/2) = (23, 13) for
			// bounds at (10, 0) of 26 by 26.
			connector.m_ptLocation = new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
			connector.GeneratePreviewPaths();
			// The item holds the connector's path and points and disposes the path itself in
			// Dispose.
			m_Path = connector.m_Path;
			m_arrLinePoints = connector.m_arrLinePoints;
			m_bPathRendered = true;
		}
		#endregion
		#endregion
	}

	#endregion

	#region internal class NConnectorMenuItemCollection
	/// <summary>
	/// NConnectorMenuItemCollection : a collection of NConnectorMenuItem
	/// </summary>
	internal class NConnectorMenuItemCollection : System.Collections.ArrayList
	{
		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		internal NConnectorMenuItemCollection() : base()
		{
			InitMenuItems();
		}

		#endregion

		#region Methods

		private void InitMenuItems()
		{
			NConnectorMenuItem item;
			int nItems = 0;
			foreach (ConnectorStyle connector in Enum.GetValues(typeof(ConnectorStyle)))
			{
				//Normal style, not available now.
				if (connector == ConnectorStyle.DirectedLine)
					continue;
				item = new NConnectorMenuItem(connector);
				// Starts a new menu column after every 5 items; the first item never breaks.
				if (nItems % 5 == 0 && nItems > 0)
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
