/*
 * Carries the DPI and size of a render surface, so the converter can be initialized without a
 * Graphics; CompareWithGraphics matches on DPI alone and ignores Size.
 */
using System.Drawing;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
    [ EditorBrowsable( EditorBrowsableState.Never ) ]
    public struct NRenderSurfaceDescriptor
    {
        public float DpiX;
        public float DpiY;
        public SizeF Size;

        public NRenderSurfaceDescriptor(float fDpiX, float fDpiY, SizeF size)
        {
            DpiX = fDpiX;
            DpiY = fDpiY;
            Size = size;
        }

        public bool CompareWithGraphics(Graphics g)
        {
            return (DpiX == g.DpiX && DpiY == g.DpiY);
        }
    }
}
