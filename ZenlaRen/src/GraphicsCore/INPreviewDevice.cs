/*
 * Declares one method that hands an NPreview to a device.
 */
namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public interface INPreviewDevice
	{
		void SetPreview(NPreview preview);
	}
}
