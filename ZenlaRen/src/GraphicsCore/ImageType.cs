/*
 * Lists five raster image formats, numbered from zero in declaration order.
 */
namespace ZenlaRen.GraphicsCore
{
	public enum ImageType { 
        BMP, 
        JPEG, 
        PNG, 
        GIF, 
        TIFF
    }
}
