using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ZenlaRen.UIControls;
using ZenlaRen.UIControls.Menus;
using ZenlaRen.Graphics2D;
using ZenlaRen.Graphics2D.Shapes;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram.Menus
{
	#region NShapeMenuItem
	/// <summary>
	/// NShapeMenuItem is used to draw shapes in their owner-draw styles.
	/// </summary>
	internal class NShapeMenuItem : NOwnerDrawMenuItem
	{
		#region Members
		/// <summary>
		/// Path Array
		/// </summary>
		internal NPathArray m_arrPaths;

		/// <summary>
		/// Size
		/// </summary>
		internal Size	m_Size;

		/// <summary>
		/// bitmap rendered flag
		/// </summary>
		internal bool m_bPathRendered;

		/// <summary>
		/// device
		/// </summary>
		[NonSerialized()] internal ZenlaRenGraphicsDeviceGDI m_Device;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="size">Size</param>
		/// <param name="style">ShapeStyle</param>
		/// <param name="device">NGraphicsDevice</param>
		public NShapeMenuItem(Size size, ShapeStyle style, ZenlaRenGraphicsDeviceGDI device)
			:base()
		{
			m_Device = device;
			m_Size = size;
			Param = style;
			Description = "Shape Style: " + NSystem.InsertSpacesBeforeUppers(style.ToString());
			m_arrPaths = new NPathArray();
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
				if (m_arrPaths != null)
				{
					m_arrPaths.Dispose();
					m_arrPaths = null;
				}
			}
			base.Dispose (disposing);
		}

		#region Rendering
		/// <summary>
		/// Draws the image on the item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Height is the shape size plus 2, so with a 13 pixel check mark (size 26) the item is
			// 28 high.
			e.ItemHeight = m_Size.Height + 2;
			// Width is the height plus 2 less the check-mark width added by Windows: 28 + 2 - 13 =
			// 17 requested.
			e.ItemWidth = e.ItemHeight + 2 - SystemInformation.MenuCheckSize.Width;
		}

		/// <summary>
		/// Draws the item.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			//do the rendering
			Graphics g = e.Graphics;
			bool bXPColors = NEnvironment.IsXPAppearance();

			//the rectangle to fill and draw.
			Rectangle rectToFill = new Rectangle( e.Bounds.Left,
				                                  e.Bounds.Top,
												  e.Bounds.Width - 1,
												  e.Bounds.Height - 1);
			//initialize the path
			if (!m_bPathRendered)
			{
				// Paths are generated once from the first bounds and reused on later paints.
				RenderPath(e.Bounds);
			}

			//other style of drawing
			Color clrHighlightMenu = Color.FromArgb((byte)80, SystemColors.Highlight);

			//fill the whole background.
			g.FillRectangle(SystemBrushes.Menu, rectToFill);

			if ((e.State & DrawItemState.Selected) != 0)
			{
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
			for (int i = 0; i < m_arrPaths.Count; i++)
			{
				g.DrawPath(SystemPens.MenuText, (GraphicsPath)m_arrPaths[i]);
			}
			g.SmoothingMode = SmoothingMode.Default;
		}
		#endregion
						
		/// <summary>
		/// Renders the path
		/// </summary>
		/// <param name="r"></param>
		internal void RenderPath(Rectangle r)
		{
			// The shape comes from the device shared by the whole collection, so round-rect ratio
			// changes affect every item using that device.
			NRotatableShape shape = m_Device.GetShapeFromStyle((ShapeStyle)Param);

			float oldRoundRect = 0;
			// The round rectangle gets ratio 3 so its corners remain visible at menu-item size.
			if (((ShapeStyle)Param) == ShapeStyle.RoundedRectangle)
			{
				oldRoundRect = m_Device.SetRoundRectRatio(3);
			}
			// Keeps the preview 4 pixels inside each edge and 2 more pixels off the right and
			// bottom, so the outline does not touch the 1 pixel border.
			r.Inflate(-4,-4);
			r.Width -= 2;
			r.Height -= 2;
			shape.GeneratePaths(m_arrPaths, r);

			// The earlier ratio is returned by SetRoundRectRatio only for RoundRect; for other
			// styles it stays 0 and this step is skipped.
			if (oldRoundRect > 0)
			{
				m_Device.SetRoundRectRatio(oldRoundRect);
			}
			m_bPathRendered = true;
		}
		#endregion

		#endregion
	}
	#endregion
	#region NShapeMenuItemCollection
	/// <summary>
	/// NShapeMenuItemCollection is a collection of NShapeMenuItems.
	/// </summary>
	internal class NShapeMenuItemCollection : System.Collections.ArrayList
	{
		#region Members
		/// <summary>
		/// device
		/// </summary>
		[NonSerialized()] internal ZenlaRenGraphicsDeviceGDI		m_Device;
		#endregion

		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		public NShapeMenuItemCollection() : base()
		{
			// One device is created per collection and its primitives must be initialised before
			// any item can ask it for a shape.
			m_Device = new ZenlaRenGraphicsDeviceGDI();
			m_Device.InitPrimitives();
			InitMenuItems();
		}
		#endregion

		#region Methods
		private void InitMenuItems()
		{
			NShapeMenuItem item;
			int cWidth	= SystemInformation.MenuCheckSize.Width;
			// Each preview is twice the check-mark width square, so it scales with the system menu
			// metrics.
			Size theSize = new Size(2 * cWidth, 2 * cWidth);
			int nItems = 0;
			foreach (ShapeStyle style in Enum.GetValues(typeof(ShapeStyle)))
			{
				item = new NShapeMenuItem(theSize, style, m_Device);
				// Starts a new menu column after every 5 shape styles.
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
