/*
 * Names chart element kinds with distinct single-bit values, so several can be combined; Unknown
 * shares zero with Nothing.
 */
namespace ZenlaRen.GraphicsCore
{
	public enum ChartElement 
	{
		Nothing = 0x0000,
		ControlBackground = 0x0001,
		DataPoint = 0x0002,
		SurfaceDataPoint = 0x0004,
		Axis = 0x0008,
		ChartWall = 0x0010,
		Legend = 0x0020,
		LegendDataItem = 0x0040,
		AxisStripe = 0x0080,
		Label = 0x0100,
		Watermark = 0x0200,
		Unknown = Nothing
	}
}
