/*
 * Provides two helpers for turning diagram documents into images. CreateDocument makes a frameless
 * document of the given size measured in millimetres on a 96 DPI render surface. CreateExporter
 * configures an image export of that document at 300 DPI, with 24-bit RGB, no antialiasing and all
 * objects included.
 */
using ZenlaRen.Diagram;
using ZenlaRen.Utility;
using System.Drawing.Imaging;
using System.Drawing;
using ZenlaRen.GraphicsCore;

using Melleren.Framework;

namespace Melleren.Reports
{
    internal class DiagramImageBuilder
    {
        protected NDocument CreateDocument(float width, float height)
        {
            // create document manger and set the proper resolution         
            NDocumentManager nDocManager = new NDocumentManager();
            // The document is laid out for a 96 DPI surface, while the export below renders at 300
            // DPI.
            nDocManager.RenderSurfaceDescriptor = new NRenderSurfaceDescriptor(96, 96, SizeF.Empty);
            nDocManager.UpdateBackpointers(null);
            nDocManager.Reset();
            nDocManager.Settings.MeasurementUnit = MeasurementUnit.Millimeter;

            NDocument nDoc = nDocManager.Document;
            // Width and height are in millimetres because the measurement unit is set just above.
            nDoc.Bounds = new RectangleF(0, 0, width, height);
            nDoc.Background.FrameType = FrameType.None;
            return nDoc;
        }

        protected NImageExport CreateExporter(NDocument nDoc)
        {
            NImageExport nExport = new NImageExport(nDoc);
            // Sets the output resolution of the exported image independently of the layout
            // surface.
            nExport.DpiX = 300f;
            nExport.DpiY = 300f;
            nExport.ExportedContent = ExportedDocumentContent.AllObjects;
            nExport.GrayScale = false;
            nExport.UseAntialiasing = false;
            nExport.PixelFormat = PixelFormat.Format24bppRgb;
            return nExport;
        }
    }
}
