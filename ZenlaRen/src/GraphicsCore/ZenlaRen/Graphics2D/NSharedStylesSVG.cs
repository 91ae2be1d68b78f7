/*
 * Appends the m_sDefinition markup of each NSharedDefSVG in the inherited m_arrFastKeyToObject to
 * the caller's StringBuilder, in index order.
 */
using System.Text;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedStylesSVG : NSharedObjectCollection
	{
		public NSharedStylesSVG(NGraphicsDeviceBase device) : base(device)
		{
			
		}

		public void GetStylesDefinition(ref StringBuilder sSVG)
		{
			// An empty collection leaves the builder unchanged.
			if (m_arrFastKeyToObject.Count == 0)
				return;
            NSharedDefSVG shapeEquivalent;
			for(int i=0;i<m_arrFastKeyToObject.Count;i++)
			{
				shapeEquivalent = (NSharedDefSVG)m_arrFastKeyToObject.GetByIndex(i);
				sSVG.Append(shapeEquivalent.m_sDefinition);
			}
		}
	}
}
