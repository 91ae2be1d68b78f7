/*
 * Draws a rectangle decorated by an image frame, handing every drawing operation to the one
 * NImageFrameDrawerBase created in the constructor and bound to the device. Before each call into
 * the drawer, InitDrawer copies the shape's rectangle, background rectangle, frame properties and
 * background flag into it and rebuilds its components. This way, changes made to those fields
 * between renders take effect. GDI filling changes device settings only for the duration of the
 * draw, while the SVG paths go through the drawer's SVG methods.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Utility;
using System.ComponentModel;
using ZenlaRen.Graphics2D.Shapes.ImageBorders;

namespace ZenlaRen.Graphics2D.Shapes
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NImageFrameRectangle : NShapeBase
	{
		//draw background on the device
		public bool m_bDrawFrameBackground;
		public RectangleF m_BackgroundRect;
		public NImageFrameBase m_ImageFrameProperties;
		public NImageFrameDrawerBase m_ImageFrameDrawer;

		public NImageFrameRectangle(NGraphicsDeviceGDI device) : base(device)
		{
			m_ImageFrameDrawer = new NImageFrameDrawerBase();
			m_ImageFrameDrawer.m_Device = device;
		}

		protected internal override void RenderFillingSVG(ref NPaintInfo pi)
		{
			InitDrawer();
			m_ImageFrameDrawer.DrawSVG();
		}

		protected internal override void RenderFilling(ref NPaintInfo pi)
		{
			InitDrawer();
			SmoothingMode sm = m_pDevice.m_Graphics.SmoothingMode;
			InterpolationMode im = m_pDevice.m_Graphics.InterpolationMode;
			PixelOffsetMode pom = m_pDevice.m_Graphics.PixelOffsetMode;
			WrapMode wm = m_pDevice.m_ActiveBrush.m_StretchWrapMode;

			// Antialiasing, nearest-neighbour interpolation, half pixel offset and tiled brush
			// wrapping apply only while the frame is drawn. The four values saved above are put
			// back afterwards.
			m_pDevice.m_Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			m_pDevice.m_Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
			m_pDevice.m_Graphics.PixelOffsetMode = PixelOffsetMode.Half;
			m_pDevice.m_ActiveBrush.m_StretchWrapMode = WrapMode.Tile;

			m_ImageFrameDrawer.Draw();

			m_pDevice.m_Graphics.SmoothingMode = sm;
			m_pDevice.m_Graphics.InterpolationMode = im;
			m_pDevice.m_Graphics.PixelOffsetMode = pom;
			m_pDevice.m_ActiveBrush.m_StretchWrapMode = wm;
		}

		protected internal override void RenderLines()
		{
			InitDrawer();
			// Smoothing is switched to AntiAlias around the lines call only when it is not already
			// set, and the previous mode is restored afterwards.
			if(m_pDevice.m_Graphics.SmoothingMode != SmoothingMode.AntiAlias)
			{
				SmoothingMode sm = m_pDevice.m_Graphics.SmoothingMode;
				m_pDevice.m_Graphics.SmoothingMode = SmoothingMode.AntiAlias;
				m_ImageFrameDrawer.DrawLines();
				m_pDevice.m_Graphics.SmoothingMode = sm;
			}else
				m_ImageFrameDrawer.DrawLines();
		}

		public override void RenderShadow() 
		{ 
			// Any mode other than DRM_GDI takes the SVG branch. Each branch returns early, before
			// touching the drawer, when its shadow brush or fill style is not valid.
			if(m_pDevice.m_nRenderMode == DeviceRenderMode.DRM_GDI)
			{
				if(m_pDevice.m_ActiveShadowBrush.IsValid() == false)
					return;
				InitDrawer();
				m_ImageFrameDrawer.DrawShadow();
			}
			else 
			{
				if(m_pDevice.m_ActiveFillStyleSVG.m_bStyleValid == false)
					return;
				InitDrawer();
				m_ImageFrameDrawer.DrawSVG();
			}
		}

		public void DrawBackground()
		{
			// Does nothing unless m_bDrawFrameBackground is set.
			if(m_bDrawFrameBackground == false)
				return;
			InitDrawer();
			if(m_pDevice.m_nRenderMode == DeviceRenderMode.DRM_GDI)
				m_ImageFrameDrawer.DrawBackground();
			else 
				m_ImageFrameDrawer.DrawBackgroundSVG();
		}

		public override void GeneratePaths(NPathArray arrPaths, RectangleF rect)
		{
			arrPaths.Prepare(1);
			arrPaths[0].AddRectangle(rect);
		}

		protected void InitDrawer()
		{
			m_ImageFrameDrawer.m_bDrawFrameBackground = m_bDrawFrameBackground;
			m_ImageFrameDrawer.m_ImageFrameProperties = m_ImageFrameProperties;
			m_ImageFrameDrawer.m_Rect = m_Rect;
			m_ImageFrameDrawer.m_BackgroundRect = m_BackgroundRect;

			m_ImageFrameDrawer.CreateImageFrameComponents();
			m_ImageFrameDrawer.ConfigureDrawer(); 
		}
	}
}
