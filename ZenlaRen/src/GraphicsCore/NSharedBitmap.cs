/*
 * Wraps a Bitmap as an NSharedObject. The bitmap is exposed through GetObject and Bitmap, and
 * Dispose releases it once, after which both return null.
 */
using System.Drawing;

namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NSharedBitmap: NSharedObject
	{
		protected Bitmap m_Bitmap ;

		public NSharedBitmap(Bitmap bitmap)
		{
			m_Bitmap = bitmap ;
		}

		public override void Dispose()
		{
			if (m_Bitmap != null)
			{
				m_Bitmap.Dispose();
				m_Bitmap = null;
			}
		}

		public override object GetObject()
		{
			return m_Bitmap;
		}
	
		public Bitmap Bitmap
		{
			get { return m_Bitmap ;}
		}
	}
}
