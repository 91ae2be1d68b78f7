/*
 * Declares enums for superscript and subscript font placement and for paint and text-render
 * passes. The pass values are distinct powers of two, so they can be combined bitwise.
 */
using System.ComponentModel;

using ZenlaRen.Graphics2D;

namespace ZenlaRen.Graphics2D
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TextFontType : int
    {
        Normal = 0,
        SuperScript,
        SubScript
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum PaintPass : int
    {
        PassPaintFill = 1,
        PassPaintFillBorder = 2,
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum TextRenderPass : int
    {
        PassPaintFill = 1,
        PassPaintBorder = 2,
        PassPaintShadow = 4,
        PassPaintSelection = 8
    }
}
