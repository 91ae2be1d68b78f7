/*
 * Two value types for drawing GDI primitives. NPaintInfo carries per-paint settings, including a
 * region it releases on Dispose. NShapeRenderInfo keeps a bounding rect as a center plus width,
 * height and their halves, so shapes can be built around the origin and then placed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public struct NPaintInfo : IDisposable
	{
		/// <summary>
		/// PaintPass bit of the second pass, which paints the part of the shape the fill does not
		/// cover (PaintRegion excluded) with OutsideBrush.
		/// </summary>
		public const int		C_nPaintOutside = 2;

		public float			Angle;
		public bool				InvertScaling;
		public int				PaintPass;
		public Brush			PaintBrush;
		public Region			PaintRegion;
		public Brush			OutsideBrush;

		/// <summary>
		/// Nulling the field makes a second Dispose on the same instance do nothing; as this is a
		/// struct, other copies still hold the disposed region.
		/// </summary>
		public void Dispose()
		{
			if( PaintRegion != null )
			{
				PaintRegion.Dispose();
				PaintRegion = null;
			}
		}
	}

	[ EditorBrowsable( EditorBrowsableState.Never ) ]
	public struct NShapeRenderInfo
	{
		internal float centerX;
		internal float centerY;
		internal float w;
		internal float h;
		internal float wd2;
		internal float hd2;

		/// <summary>
		/// Example: rect (10, 20, 40, 30) gives w = 40, h = 30, wd2 = 20, hd2 = 15 and center (30,
		/// 35).
		/// </summary>
		public NShapeRenderInfo( RectangleF rcBounds )
		{
			w = rcBounds.Width;
			h = rcBounds.Height;
			wd2 = w / 2;
			hd2 = h / 2;
			centerX = rcBounds.Left + wd2;
			centerY = rcBounds.Top + hd2;
		}

		/// <summary>
		/// Grows each side by the given amount; the center stays fixed and the halves are
		/// recomputed.
		/// </summary>
		public void Inflate( float width , float height )
		{
			w += 2 * width;
			h += 2 * height;
			wd2 = w / 2;
			hd2 = h / 2;
		}

		public void Inflate( float size )
		{
			w += 2 * size;
			h += 2 * size;
			wd2 = w / 2;
			hd2 = h / 2;
		}

		/// <summary>
		/// Swaps the full and half extents together so they stay consistent.
		/// </summary>
		public void SwitchWidhtAndHeight()
		{
			float	newW = h;
			float	newH = w;
			w = newW;
			h = newH;
			newW = hd2;
			newH = wd2;
			wd2 = newW;
			hd2 = newH;
		}

		/// <summary>
		/// Same size, centered on the origin instead of the stored center.
		/// </summary>
		internal RectangleF GetCenteredRect()
		{
			return new RectangleF( -wd2 , -hd2 , w , h );
		}

		internal RectangleF GetCenteredRectTransposed()
		{
			return new RectangleF( -hd2 , -wd2 , h , w );
		}

		internal RectangleF GetRect()
		{
			return new RectangleF( centerX - wd2 , centerY - hd2 , w , h );
		}
	}
}
