namespace ZenlaRen.Diagram
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;

	using ZenlaRen.Utility;
	using ZenlaRen.Standard;
	using ZenlaRen.UIControls;

	public class NBitmapRenderer
	{
		#region Fields
		/// <summary>
		/// Pixel format of the image to be rendered.
		/// </summary>
		internal PixelFormat m_PixelFormat;

		/// <summary>
		/// True if antialiasing should be used while rendering.
		/// Only supported in case of Format32bppArgb, Format32bppPArgb and Format64bppArgb.
		/// Setting it to true for other formats can reduce the performance.
		/// </summary>
		internal bool m_bUseAntialiasing;

		/// <summary>
		/// True if the image should be rendered in GrayScale.
		/// </summary>
		internal bool m_bGrayScale;

		/// <summary>
		/// Because of the possible wider frame widths
		/// certain objects can get clipped when bitmap
		/// is being rendered containing only selected objects.
		/// This members accounts for those missing pixels/units.
		/// </summary>
		internal SizeF m_SelectedObjectsInflate;

		/// <summary>
		/// Used in the case when the exported image
		/// contains predefined RectangleF.
		/// </summary>
		internal RectangleF m_CustomRect;

		/// <summary>
		/// Determines the content that will be exported 
		/// to the resulting bitmap.
		/// </summary>
		internal ExportedDocumentContent m_ExportedContent;

		/// <summary>
		/// DocumentManager used as a render surface.
		/// </summary>
		internal NDocumentManager m_DocManager;
					
		/// <summary>
		/// Document being used as the render surface.
		/// </summary>
		internal NDocument m_DocTarget;
		
		/// <summary>
		/// Document that contains the diagram
		/// that should be exported to bitmap.
		/// </summary>
		internal NDocument m_DocSource;

		/// <summary>
		/// True if the CreateRenderSurface or AttachToDocManager methods are
		/// called otherwise false.
		/// </summary>
		internal bool m_bRenderSurfaceCreated;

		/// <summary>
		/// True if the content has been successfully transferred 
		/// from source document to the target document.
		/// </summary>
		internal bool m_bContentTransferred;
		#endregion

		#region Ctor
		/// <summary>
		/// Contructs the empty bitmap renderer.
		/// </summary>
		/// <param name="docSource">Source document.</param>
		public NBitmapRenderer(NDocument docSource)
		{
			m_DocSource = docSource;
			m_ExportedContent = ExportedDocumentContent.EntireDocument;
			m_PixelFormat = PixelFormat.Format24bppRgb;
			m_bUseAntialiasing = true;
			m_bGrayScale = false;
			m_SelectedObjectsInflate = new SizeF(0.0f, 0.0f);
			m_CustomRect = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
			m_bRenderSurfaceCreated = false;
		}
		#endregion

		#region Interface
		/// <summary>
		/// Attaches to a given NDocumentManager.
		/// </summary>
		/// <param name="docManager">NDocumentManager that will be used as render target.</param>
		/// <param name="surfaceDesc">Descriptor that determines render surface resolution.</param>
		/// <returns>True if the attachment goes good otherwise false.</returns>
		public bool AttachToDocManager(NDocumentManager docManager, NRenderSurfaceDescriptor surfaceDesc)
		{
			m_bRenderSurfaceCreated = true;
			m_DocManager = docManager;
			// Using the source measurement unit keeps the bounds and page sizes copied later in
			// the same units.
			m_DocManager.Settings.MeasurementUnit = m_DocSource.m_MeasurementUnit;
			m_DocManager.RenderSurfaceDescriptor = surfaceDesc;
			m_DocTarget = m_DocManager.WinFormDocument;
			
			return true;
		}
		
		/// <summary>
		/// Creates the render surface (document manager and document)
		/// for bitmap rendering.
		/// </summary>
		/// <param name="surfaceDesc">Descriptor that determines render surface resolution.</param>
		/// <returns>True if the creation goes good otherwise false.</returns>
		public bool CreateRenderSurface(NRenderSurfaceDescriptor surfaceDesc)
		{
			m_bContentTransferred = false;
			try
			{
                m_DocManager = new NDocumentManager();
                
				m_DocManager.RenderSurfaceDescriptor = surfaceDesc;
                // The back pointers are set before Reset, so the reset runs on a manager whose
                // children are already linked.
                m_DocManager.UpdateBackpointers(null);
				m_DocManager.Reset();
				m_DocManager.Settings.MeasurementUnit = m_DocSource.m_MeasurementUnit;
				
				// The target is taken only after Reset, since Reset may replace the document.
				m_DocTarget = m_DocManager.m_Document;
			}
			catch(Exception)
			{
				m_bRenderSurfaceCreated = false;
				return false;
			}
			m_bRenderSurfaceCreated = true;

			return true;
		}
		
		/// <summary>
		/// Synchronizes document mapping with source document's mapping.
		/// </summary>
		public void SynchronizeDocumentMapping()
		{		
			m_DocTarget.Bounds = m_DocSource.Bounds;
			m_DocTarget.Page.Width = m_DocSource.Page.Width;
			m_DocTarget.Page.Height = m_DocSource.Page.Height;
			m_DocTarget.View.ViewStyle = m_DocSource.View.ViewStyle;
			m_DocTarget.Page.PageMode = m_DocSource.Page.PageMode;
		}
		
		/// <summary>
		/// Changes render surface resolution.
		/// </summary>
		/// <param name="fDpiX">The new horizontal resolution of the render surface.</param>
		/// <param name="fDpiY">The new vertical resolution of the render surface.</param>
		public void ChangeSurfaceResolution(float fDpiX, float fDpiY)
		{
			NRenderSurfaceDescriptor oldSurfaceDesc = m_DocManager.RenderSurfaceDescriptor;

			NRenderSurfaceDescriptor newSurfaceDesc 
				= new NRenderSurfaceDescriptor(fDpiX, fDpiY, oldSurfaceDesc.Size);
   			
			m_DocManager.RenderSurfaceDescriptor = newSurfaceDesc;
			// The view transforms are recomputed so that later view rectangle reads reflect the
			// new DPI.
			m_DocTarget.m_View.UpdateTransformations();
		}
		
		/// <summary>
		/// Changes render surface size.
		/// </summary>
		/// <param name="size">New size of the render surface.</param>
		public void ChangeSurfaceSize(SizeF size)
		{
			NRenderSurfaceDescriptor oldSurfaceDesc = m_DocManager.RenderSurfaceDescriptor;

			NRenderSurfaceDescriptor newSurfaceDesc 
				= new NRenderSurfaceDescriptor(oldSurfaceDesc.DpiX, oldSurfaceDesc.DpiY, size);
   			
			m_DocManager.RenderSurfaceDescriptor = newSurfaceDesc;
			// The transforms are recomputed so that the new size takes effect before the next
			// render.
			m_DocTarget.m_View.UpdateTransformations();
		}
		
		/// <summary>
		/// Checks if rendering can be performed. For example rendering 
		/// won't be performed if selected objects are being exported and
		/// no objects are currently selected.
		/// </summary>
		public bool CanRender()
		{
			switch(m_ExportedContent)
			{
				case ExportedDocumentContent.EntireDocument:
					// An entire-document export needs a non-empty target bounds, which means the
					// content must already have been transferred.
					return !m_DocTarget.Bounds.Size.IsEmpty;
				case ExportedDocumentContent.SelectedObjects:
					// The selection is read from the source, because the target's selection is not
					// used.
					return m_DocSource.Selection.GetSelected(VisualObjectMask.All).Count != 0;
				case ExportedDocumentContent.CustomRectangle:
					// A negative width or height still passes this check; only zero is rejected.
					if(m_CustomRect.Width != 0.0f && m_CustomRect.Height != 0.0f)
						return true;
					else 
						return false;
			}
			
			return false;
		}

		/// <summary>
		/// Renders the document to bitmap.
		/// </summary>
		/// <returns>Rendered bitmap.</returns>
		public Bitmap Render()
		{
			Bitmap img = null;
			
			switch(m_ExportedContent)
			{
				case ExportedDocumentContent.EntireDocument:
				{
					img = RenderEntireDocument();
					break;
				}
				case ExportedDocumentContent.SelectedObjects:
				{
					img = RenderSelectedObjects();
					break;
				}
				case ExportedDocumentContent.CustomRectangle:
				{
					img = RenderCustomRectangle();
					break;
				}
			}
			
			// If m_ExportedContent matches no case, img stays null, and ApplyFilters then returns
			// null only when grayscale is off.
			return ApplyFilters(img);
		}

		/// <summary>
		/// Transfers document content from source document to the target document.
		/// </summary>
		/// <returns>True if the operation is successfully performed otherwise false.</returns>
		public bool TransferDocumentContent()
		{
			m_bContentTransferred = false;
			try
			{	
				// The source state goes out through a stream and is read back into the target, so
				// the target gets its own copy to restyle and hide without touching the source.
				// The stream must be rewound before it is loaded.
				MemoryStream stream = new MemoryStream();
				
				m_DocSource.State.SaveToStream(stream);
				stream.Seek(0, SeekOrigin.Begin);
				m_DocTarget.State.LoadFromStream(stream);
				
				// After loading, the target is forced to Normal view with history suspended, so
				// the export edits are not recorded. MinSize is set to zero so that Bounds can
				// shrink to the exported region.
				m_DocTarget.m_View.ViewStyle = ViewStyle.Normal;
				m_DocTarget.History.Suspend = true;
				m_DocTarget.MinSize = new SizeF(0.0f, 0.0f);
			}
			catch(Exception)
			{
				return false;
			}
			m_bContentTransferred = true;
			
			return true;
		}
		#endregion
		
		#region Implementation
		/// <summary>
		/// Renders entire document to bitmap.
		/// </summary>
		/// <returns>Rendered bitmap.</returns>
		internal Bitmap RenderEntireDocument()
		{
			Bitmap img = null;
					
			// Each dimension is rounded and then widened by one pixel, so the right and bottom
			// edges of the view rectangle fall inside the bitmap. For example, a 99.6-wide view
			// gives a 101-pixel bitmap.
			Rectangle imageRect = Rectangle.Round(m_DocTarget.m_mvRect.m_View.RectF);
			imageRect.Width ++;
			imageRect.Height ++;
			// This switch handles only Normal and Page. Any other view style leaves img null, and
			// Graphics.FromImage then throws.
			switch(m_DocTarget.m_View.m_ViewStyle)
			{
				case ViewStyle.Normal:
				{
					img = new Bitmap(imageRect.Width, imageRect.Height, m_PixelFormat);
					break;
				}
				case ViewStyle.Page:
				{
					// In Page view the bitmap takes the render surface size, truncated, rather
					// than the view rectangle.
					int width = (int)m_DocManager.m_RenderSurfaceDescriptor.Size.Width;
					int height = (int)m_DocManager.m_RenderSurfaceDescriptor.Size.Height;
					img = new Bitmap(width, height, m_PixelFormat);
					break;
				}
			}
			
			Graphics gImage = Graphics.FromImage(img);
			if(m_DocTarget.m_View.m_ViewStyle == ViewStyle.Page)
				gImage.Clear(Color.FromArgb(0, Color.White));

			// This must run before painting because it also rescales line widths to the target
			// resolution. The selected-objects and custom-rectangle paths skip it, so their lines
			// are not rescaled.
			PrepareGraphics(gImage);
			
			m_DocTarget.BeforePaint();
			m_DocTarget.PaintBackground(gImage);
			m_DocTarget.Paint(gImage, false);
			m_DocTarget.AfterPaint();
			
            gImage.Dispose();
			
			return img;
		}
		
		/// <summary>
		/// Renders selected object to bitmap.
		/// </summary>
		/// <returns>Rendered bitmap.</returns>
		internal Bitmap RenderSelectedObjects()
		{
			RectangleF selRect = m_DocSource.Selection.GetSelectedRect(VisualObjectMask.All);
			// The selection is widened by m_SelectedObjectsInflate so that wide frames at the
			// edges are not clipped.
			selRect.Inflate(m_SelectedObjectsInflate);  
			m_DocTarget.Bounds = selRect;
			
			ArrayList selObjs = m_DocSource.Selection.GetSelected(VisualObjectMask.All);
			// Target objects are matched to the selection by UID, since the target holds copies
			// loaded from a stream. Unselected objects are hidden, not removed. This is O(objects
			// × selected).
			foreach(NVisualObject obj in m_DocTarget.GetObjects(VisualObjectMask.All))
			{
				bool bIsSelected = false;
				foreach(NVisualObject selObj in selObjs)
				{
					if(selObj.m_UID == obj.m_UID)
					{
						bIsSelected = true;
						break;
					}
				}
				obj.Visible = bIsSelected;
			}
			
			Rectangle imageRect = Rectangle.Round(m_DocTarget.m_mvRect.m_View.RectF);
			imageRect.Width ++;
			imageRect.Height ++;
			Bitmap img = new Bitmap(imageRect.Width, imageRect.Height, m_PixelFormat);
			Graphics gImage = Graphics.FromImage(img);
			
			gImage.SmoothingMode = m_bUseAntialiasing ? SmoothingMode.AntiAlias : SmoothingMode.None;
					
			m_DocTarget.BeforePaint();
			m_DocTarget.PaintBackground(gImage);
			m_DocTarget.Paint(gImage, false);
			m_DocTarget.AfterPaint();
			
            gImage.Dispose();
					
			return img;
		}
		
		/// <summary>
		/// Renders a custom rectangle to bitmap.
		/// </summary>
		/// <returns>Rendered bitmap.</returns>
		internal Bitmap RenderCustomRectangle()
		{
			m_DocTarget.Bounds = m_CustomRect;
			
			Rectangle imageRect = Rectangle.Round(m_DocTarget.m_mvRect.m_View.RectF);
			imageRect.Width ++;
			imageRect.Height ++;
			Bitmap img = new Bitmap(imageRect.Width, imageRect.Height, m_PixelFormat);
			Graphics gImage = Graphics.FromImage(img);

			gImage.SmoothingMode = m_bUseAntialiasing ? SmoothingMode.AntiAlias : SmoothingMode.None;
			
			m_DocTarget.BeforePaint();
			m_DocTarget.PaintBackground(gImage);
			m_DocTarget.Paint(gImage, false);
			m_DocTarget.AfterPaint();
			
            gImage.Dispose();
			
			return img;
		}
		
		/// <summary>
		/// Applies filters to the rendered image.
		/// </summary>
		/// <param name="bmp">Rendered bitmap.</param>
		internal Bitmap ApplyFilters(Bitmap bmp)
		{
			if(!m_bGrayScale)
				return bmp;
			
			// The grey copy uses the default 32bpp ARGB format, not m_PixelFormat. The original
			// bitmap is not disposed here and still belongs to the caller's path.
			Bitmap bmpTemp = new Bitmap(bmp.Width, bmp.Height);
			Graphics gTemp = Graphics.FromImage(bmpTemp);
			
			ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetColorMatrix(NDrawHelper.GetGrayScaleMatrix());
                                    
			Rectangle Rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			
			// These three points give the upper-left, upper-right and lower-left corners of the
			// destination parallelogram, which here is the same-size rectangle.
			Point point1 = new Point(0, 0);
			Point point2 = new Point(Rect.Width, 0);
			Point point3 = new Point(0, Rect.Height);
			Point[] points = {point1, point2, point3};

			gTemp.DrawImage(bmp, points, Rect, GraphicsUnit.Pixel, imgAttributes);
			
			gTemp.Dispose();
			
			return bmpTemp;
		}
		
		/// <summary>
		/// Sets up Graphics drawing parameters.
		/// </summary>
		internal  void PrepareGraphics(Graphics g)
		{
			UpdateLineWidth();
			
			if(m_bUseAntialiasing)
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.None;
			}
			else
			{
				g.SmoothingMode = SmoothingMode.None;
				g.PixelOffsetMode = PixelOffsetMode.None;
			}
		}
		
		/// <summary>
		/// Updates line widths for the transformed widths.
		/// </summary>
		internal void UpdateLineWidth()
		{
            // The ratio of the target mapper's vertical scale to the source's sets how much line
            // widths grow. For example, a source scale of 1 and a target scale of 3 give a factor
            // of 3, so a 2-unit line becomes 6.
            UpdateLineWidth(m_DocTarget.Mapper.m_fScaleY / m_DocSource.Mapper.m_fScaleY);
		}
		
		internal void UpdateLineWidth(float factor)
		{
            foreach(NLink link in m_DocTarget.Links)
            {
                if(link is NLineLink)
                {
                    NLineLink lineLink = ((NLineLink)link);
                    // Links are paired with the source by UID. This relies on the transfer having
                    // kept the same UIDs.
                    NLineLink oldLink = (NLineLink)m_DocSource.Links.GetFromID(lineLink.UID);

                    // Widths are always recomputed from the source link, never from the target's
                    // current width, so repeated calls do not compound the factor. A zero width
                    // stays zero, so hidden lines remain hidden.
                    if(oldLink.LineProps.Width > 0)
                        lineLink.LineProps.Width = Math.Max((int)(oldLink.LineProps.Width * factor), 1);

                    // The text frame border is likewise scaled from the source link's border, so
                    // it does not compound when this method runs again.
                    NLineProperties border = lineLink.TextProperties.Backplane.StandardFrame.Border;
                    NLineProperties oldBorder = oldLink.TextProperties.Backplane.StandardFrame.Border;
                    if(oldBorder.Width > 0)
                        border.Width = Math.Max((int)(oldBorder.Width * factor), 1);
                }
            }         

			foreach(NNode node in m_DocTarget.Nodes)
			{
				if(node is NShapeNode)
				{
					NShapeNode shape = ((NShapeNode)node);
					NShapeNode oldShape = (NShapeNode)m_DocSource.Nodes.GetFromID(shape.UID);

					if(oldShape.Border.Width > 0)
					{
						shape.Border.Width = Math.Max((int)(oldShape.Border.Width * factor), 1);
						// A pattern value of 65535 is left with its factor untouched. For every
						// other pattern the factor is scaled from the source along with the width,
						// and it stays at least 1.
						if(((int)shape.Border.Pattern) != 65535)
						{
							shape.Border.Factor = Math.Max((int)(oldShape.Border.Factor * factor), 1);
						}
					}
				}
            }
		}
		#endregion
	}
}
