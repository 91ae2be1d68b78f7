using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenlaRen.Utility;
using ZenlaRen.Diagram.VisualInterface;

namespace ZenlaRen.Diagram
{
    /// <summary>
    /// The class that exports the NDocument content as an image
    /// </summary>
    public class NImageExport
    {
        /// <summary>
        /// Every setter below marks the renderer dirty, so new values are copied to the renderer
        /// only on the next UpdateRenderer call, never at assignment.
        /// </summary>
        internal PixelFormat m_PixelFormat;
        internal bool m_bUseAntialiasing;
        internal bool m_bGrayScale;
        internal SizeF m_SelectedObjectsInflate;
        internal RectangleF m_CustomRect;
        internal ExportedDocumentContent m_ExportedContent;
        internal float m_fDpiX;
        internal float m_fDpiY;

        internal NDocument m_Document;
        internal NBitmapRenderer m_Renderer;
        /// <summary>
        /// True whenever a setting has changed since the last UpdateRenderer; it starts true so the
        /// first export always pushes the settings.
        /// </summary>
        internal bool m_bRendererDirty;
        public NImageExport(NDocument document)
        {
            m_Document = document;
            m_bRendererDirty = true;
            m_Renderer = new NBitmapRenderer(m_Document);

            m_ExportedContent = ExportedDocumentContent.EntireDocument;
            m_SelectedObjectsInflate = new SizeF(0.0f, 0.0f);
            // The custom rectangle starts as a copy of the document bounds taken at construction;
            // it does not follow later changes to those bounds.
            m_CustomRect = new RectangleF(m_Document.Bounds.Location, m_Document.Bounds.Size);
            m_PixelFormat = PixelFormat.Format24bppRgb;
            m_bUseAntialiasing = true;
            m_bGrayScale = false;
            m_fDpiX = 96.0f;
            m_fDpiY = 96.0f;
        }
        /// <summary>
        /// Gets or sets a value indicating which part of the document will be exported.
        /// </summary>
        /// <remarks>The default value is ExportedDocumentContent.EntireDocument</remarks>
        public ExportedDocumentContent ExportedContent
        {
            get
            {
                return m_ExportedContent;
            }
            set
            {
                m_ExportedContent = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets number of pixels that will be added on each side of the selected objects
        /// when only selected objects are exported(SXF).
        /// </summary>
        /// <remarks>Use it to increase or decrease exported area </remarks>
        public SizeF SelectedObjectsInflate
        {
            get
            {
                return m_SelectedObjectsInflate;
            }
            set
            {
                m_SelectedObjectsInflate = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets the custom rectangle.
        /// </summary>
        public RectangleF CustomRectangle
        {
            get
            {
                return m_CustomRect;
            }
            set
            {
                m_CustomRect = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to convert colors to grayscale.
        /// </summary>
        public bool GrayScale
        {
            get
            {
                return m_bGrayScale;
            }
            set
            {
                m_bGrayScale = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether to use image antialiasing.
        /// </summary>
        public bool UseAntialiasing
        {
            get
            {
                return m_bUseAntialiasing;
            }
            set
            {
                m_bUseAntialiasing = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets the pixel format.
        /// </summary>
        public PixelFormat PixelFormat
        {
            get
            {
                return m_PixelFormat;
            }
            set
            {
                m_PixelFormat = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets the DpiX.
        /// </summary>
        public float DpiX
        {
            get
            {
                return m_fDpiX;
            }
            set
            {
                m_fDpiX = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets or sets the DpiY.
        /// </summary>
        public float DpiY
        {
            get
            {
                return m_fDpiY;
            }
            set
            {
                m_fDpiY = value;
                m_bRendererDirty = true;
            }
        }
        /// <summary>
        /// Gets a value indicating whether we can export image
        /// </summary>
        /// <remarks>Will return false if the exported content is empty</remarks>
        public bool CanExportImage()
        {
            // A renderer that has no surface yet gets a temporary 100 x 100 surface at the current
            // DPI so CanRender can be asked; if that creation fails, nothing can be exported.
            if (!m_Renderer.m_bRenderSurfaceCreated && !m_Renderer.CreateRenderSurface(new NRenderSurfaceDescriptor(m_fDpiX, m_fDpiY, new SizeF(100.0f, 100.0f))))
            {
                return false;
            }
            // Settings must be pushed before asking CanRender, since the answer depends on which
            // content is transferred.
            UpdateRenderer();
            return m_Renderer.CanRender();
        }

        public bool CopyToClipboard()
        {
            // RenderToBitmap throws rather than returning null when the content is empty, so that
            // case reaches the caller as an exception, not as false.
            Bitmap outBitmap = RenderToBitmap();
            if (outBitmap == null)
            {
                return false;
            }
            try
            {
                // Passing false means the bitmap is not kept on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(new DataObject(DataFormats.Bitmap, outBitmap), false);
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to set clipboard content.", "Failed to set clipboard content. Exception was: " + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Exports document content to a bitmap
        /// </summary>
        /// <remarks>None</remarks>
        public Bitmap RenderToBitmap() 
        {
            //for consistency
            if (!CanExportImage())
            {
                throw new System.Exception("The specified document content is empty or invalid");
            }
            // The wait cursor is restored after rendering even when Render throws, because that
            // exception is swallowed and b stays null.
            Cursor temp = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Bitmap b = null;

            try
            {
                b = m_Renderer.Render();
            }
            catch (Exception)
            {
            }
            Cursor.Current = temp;

            return b;
        }

        public bool SaveToImageFile(string fileName, ImageFormat format)
        {
            Bitmap outBitmap = RenderToBitmap();
            if (outBitmap == null)
            {
                return false;
            }
            try
            {
                // A failed save is reported in a message box and returned as false; the exception
                // does not propagate.
                outBitmap.Save(fileName, format);
            }
            catch (System.Exception e)
            {
                MessageBox.Show("Failed to save image file.", "Failed to save image file. Exception was: " + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Show dialog
        /// </summary>
        public void ShowDialog()
        {
            NImageExportForm form = new NImageExportForm(this);
            // The form is shown modeless, so this returns at once and the export object stays
            // shared with the open form.
            form.Show();
        }
        internal void UpdateRenderer()
        {
            if (m_bRendererDirty)
            {
                m_Renderer.m_bUseAntialiasing = m_bUseAntialiasing;
                m_Renderer.m_bGrayScale = m_bGrayScale;
                m_Renderer.m_PixelFormat = m_PixelFormat;
                // With pixel units the surface resolution is left unchanged, so DpiX and DpiY only
                // affect documents in other units.
                if (m_Document.m_MeasurementUnit != MeasurementUnit.Pixel)
                {
                    m_Renderer.ChangeSurfaceResolution(m_fDpiX, m_fDpiY);                        
                }
                m_Renderer.m_CustomRect = m_CustomRect;
                m_Renderer.m_SelectedObjectsInflate = m_SelectedObjectsInflate;
                // Transferring document content is the costly step, so it runs only the first time
                // or when the exported-content choice changes; changing the rectangle or inflate
                // alone does not trigger it.
                if (!m_Renderer.m_bContentTransferred || m_Renderer.m_ExportedContent != m_ExportedContent)
                {
                    m_Renderer.m_ExportedContent = m_ExportedContent;
                    m_Renderer.TransferDocumentContent();
                }
                m_bRendererDirty = false;
            }
        }
    }
}
