/*
 * A registry-backed gallery stored under the ImageGallery key and filled with image items.
 */
namespace ZenlaRen.Standard
{
	internal class NImageGallery : NGallery
	{
		public NImageGallery() : base("ImageGallery")
		{
		}

		protected override NGalleryItem CreateNewGalleryItem()
		{
			return new NImageGalleryItem();
		}
	}
}
