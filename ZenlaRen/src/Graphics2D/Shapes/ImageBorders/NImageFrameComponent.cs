using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.ComponentModel ;
using ZenlaRen.GraphicsCore;
using ZenlaRen.Graphics2D.Shapes.ImageBorders;


namespace ZenlaRen.Graphics2D.Shapes.ImageBorders
{
	/// <summary>
    /// Basic subpart component of a NImageFrameBase object.
    /// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NImageFrameComponent
	{
		/// <summary>
        /// Default rectangle of this image frame
        /// </summary>
        public RectangleF m_Rect;
        
        public NImageFrameComponent () {}

        public virtual void DrawShading(NGraphicsDeviceBase device, Bitmap bitmapShading, ref NShadingDrawContext shadowContext)
        {

        }

		/// <summary>
        /// Create paths of the frame to be used as filling paths.
        /// </summary>
        /// <param name="arrPaths">Paths container that will store created paths of this image frame.</param>
		/// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
		public virtual void CreateOuterPaths(NPathArray arrPaths, NGraphicsDeviceGDI device)
		{
		}

        /// <summary>
        /// Create paths of the frame to be used as filling paths.
        /// </summary>
        /// <param name="arrPaths">Paths container that will store created paths of this image frame.</param>
		/// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
		public virtual void CreateInnerPaths(NPathArray arrPaths, NGraphicsDeviceGDI device)
		{
		}

		/// <summary>
        /// Paint GDI+ graphics.
        /// </summary>
        /// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
        /// <param name="imageFrameProperties">Properties like light edge, default line width, etc.</param>
		public virtual void Draw(NGraphicsDeviceGDI device, NImageFrameBase imageFrameProperties)
		{
		}

		#region OpenGL

		/// <summary>
		/// Paint filling surface with openGL textures.
		/// </summary>
		public virtual void DrawFillingGL(NGraphicsDeviceBase device, NImageFrameDrawerBase imageFrameDrawer, float fZ)
		{
			
		}

		public virtual void DrawShadowGL(NGraphicsDeviceBase device, ref NShadingDrawContext shadowContext, float fZ)
		{
			
		}

		public virtual void DrawLightEffectGL(NGraphicsDeviceBase device, object textureShadow, float fZ)
		{
			
		}

		#endregion

		#region Reposition

		public virtual void RepositionEdge()
		{
 
		}

		public virtual void RepositionCorner(ref RectangleF rcBounds)
		{
			
		}

	    public virtual void Inflate(SizeF size)
	    {

	    }

	    /// <summary>
	    /// Only m_Rect moves here. Subclasses that keep other geometry must override this.
	    /// </summary>
	    public virtual void Offset(SizeF size)
		{
			m_Rect.Offset(size.Width, size.Height);
		}

        #endregion

		/// <summary>
		/// Draws three parallel lines in the light colour, offset by one unit right and down, and
		/// then the same three in the dark colour at the start point. This gives a bevelled edge.
		/// Each step moves the start by startPointChange and lengthens the line by fHeightChange.
		/// </summary>
		protected void DrawColumn(NGraphicsDeviceGDI device, PointF ptStart, SizeF startPointChange, float fHeight, float fHeightChange,
			NImageFrameBase imageFrameProperties)
		{
			Graphics g = device.m_Graphics;

			// The light pass comes first so the dark lines drawn afterwards overlap it where the
			// two coincide.
			device.ActivateLineProperties(imageFrameProperties.m_BorderLight, 0);

			float x = ptStart.X + 1;
			float y = ptStart.Y + 1;
			float yAddon = ptStart.Y + fHeight + 1;
			
			for (int i = 0 ; i < 3 ; i ++)
			{
				g.DrawLine(device.m_ActivePen.PrimaryPen, x, y, x, yAddon);
				y += startPointChange.Height;
				x += startPointChange.Width;
				yAddon += startPointChange.Height + fHeightChange;
			}

			device.ActivateLineProperties(imageFrameProperties.m_BorderDark, 0);

			x = ptStart.X;
			y = ptStart.Y;
			yAddon = ptStart.Y + fHeight;
			
			for (int i = 0 ; i < 3 ; i ++)
			{
				g.DrawLine(device.m_ActivePen.PrimaryPen, x, y, x, yAddon);
				y += startPointChange.Height;
				x += startPointChange.Width;
				yAddon += startPointChange.Height + fHeightChange;
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NImageFrameComponentCollection : System.Collections.ArrayList
	{
		public NImageFrameComponentCollection()
		{
		}

		/// <summary>
		/// All corners are repositioned before any edges. This order is needed whenever edges take
		/// their position from corners that have already moved, so keep the two loops separate.
		/// </summary>
		public void Reposition(ref RectangleF rcBounds)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.RepositionCorner(ref rcBounds);
			}

			foreach (NImageFrameComponent component in this)
			{
				component.RepositionEdge();
			}
		}

		#region OpenGL 

		public void DrawShadowGL(NGraphicsDeviceBase device, ref NShadingDrawContext shadowContext, float fZ)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.DrawShadowGL(device, ref shadowContext, fZ);
			}
		}

		public void DrawLightEffectGL(NGraphicsDeviceBase device, object textureShadow, float fZ)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.DrawLightEffectGL(device, textureShadow, fZ);
			}
		}

		public void DrawFillingGL(NGraphicsDeviceBase device, NImageFrameDrawerBase imageFrameDrawer, float fZ)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.DrawFillingGL(device, imageFrameDrawer, fZ);
			}
		}

		#endregion


		public void Draw(NGraphicsDeviceGDI device, NImageFrameBase imageFrameProperties)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.Draw(device, imageFrameProperties);
			}
		}

		public void Offset(SizeF offsetSize)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.Offset(offsetSize);
			}
		}

		/// <summary>
		/// Edges are repositioned only after every component has been inflated, for the same
		/// ordering reason as in Reposition.
		/// </summary>
		public void Inflate(SizeF inflateSize)
		{
            foreach (NImageFrameComponent component in this)
            {
                component.Inflate(inflateSize);
            }

			foreach (NImageFrameComponent component in this)
			{
				component.RepositionEdge();
			}
		}
        
        /// <summary>
		/// Draw the shading of all components of the frame.
		/// </summary>
		/// <param name="device">The drawing device.</param>
		/// <param name="bitmapShading">Bitmap that receives the shading.</param>
		/// <param name="shadingDrawContext">Context of the shading drawing.</param>
		public void DrawShading(NGraphicsDeviceGDI device, Bitmap bitmapShading, ref NShadingDrawContext shadingDrawContext)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.DrawShading(device, bitmapShading, ref shadingDrawContext);
			}
		}

        /// <summary>
        /// Create paths of the frame to be used as filling paths.
        /// </summary>
        /// <param name="arrPaths">Paths container that will store created paths of this image frame.</param>
        /// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
		/// <param name="bExcludeInnerPaths">Whether the inner paths are added as well.</param>
		public void CreateFillPaths(NPathArray arrPaths, NGraphicsDeviceGDI device, bool bExcludeInnerPaths)
		{
			// All outer paths are created and closed before any inner path is added, so the inner
			// outlines form separate figures.
			foreach (NImageFrameComponent component in this)
			{
				component.CreateOuterPaths(arrPaths, device);
			}

			arrPaths.CloseAllFigures();

			// The inner paths are added in reverse component order, which walks the inner outline
			// in the opposite direction to the outer one.
			if (bExcludeInnerPaths)
			{
				// reverse iteration is necessary.
				for (int i = Count - 1 ; i >= 0 ; i --)
				{
					NImageFrameComponent component = (NImageFrameComponent) this[i];
					component.CreateInnerPaths(arrPaths, device);
				}

				arrPaths.CloseAllFigures();
			}
		}

        /// <summary>
        /// Create paths of the frame to be used as filling paths.
        /// </summary>
        /// <param name="arrPaths">Paths container that will store created paths of this image frame.</param>
        /// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
		public void CreateOuterPaths(NPathArray arrPaths, NGraphicsDeviceGDI device)
		{
			foreach (NImageFrameComponent component in this)
			{
				component.CreateOuterPaths(arrPaths, device);
			}

			arrPaths.CloseAllFigures();
		}

        /// <summary>
        /// Create paths of the frame to be used as filling paths.
        /// </summary>
        /// <param name="arrPaths">Paths container that will store created paths of this image frame.</param>
        /// <param name="device">The drawing device for creating GDI+ graphics paths in the device context.</param>
		public void CreateInnerPaths(NPathArray arrPaths, NGraphicsDeviceGDI device)
		{
			// reverse iteration is necessary.
			for (int i = Count - 1 ; i >= 0 ; i --)
			{
				// The reverse order matches the inner pass in CreateFillPaths. Keep the two in
				// step.
				NImageFrameComponent component = (NImageFrameComponent) this[i];
				component.CreateInnerPaths(arrPaths, device);
			}

			arrPaths.CloseAllFigures();
		}
	}
}
