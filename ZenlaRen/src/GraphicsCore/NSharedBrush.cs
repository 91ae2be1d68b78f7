/*
 * Wraps a Brush together with a Size as an NSharedObject. GetObject returns the brush, and Dispose
 * releases it once and sets it to null, while Size stays readable.
 */
using System.Drawing;

namespace ZenlaRen.GraphicsCore
{
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class NSharedBrush: NSharedObject
	{
		protected Size m_Size ;
		protected Brush  m_Brush;

		public NSharedBrush(Brush brush, Size size)
		{
			m_Brush = brush ;
			m_Size = size ;
		}

		public override void Dispose()
		{
			if (m_Brush != null)
			{
				m_Brush.Dispose();
				m_Brush = null;
			}
		}

		public		Size		Size 
		{
			get { return m_Size ;}
		}
		public override object GetObject()
		{
			return m_Brush;
		}
		public 	Brush	Brush
		{
			get { return m_Brush ;}
		}
	}
}
