/*
 * NSharedDefSVG holds one SVG definition as an id, a reference and its markup text.
 * NSharedFiltersSVG writes the markup of every stored item into the caller's StringBuilder in
 * index order.
 */
using System.Text;
using System.ComponentModel;
using ZenlaRen.GraphicsCore;

namespace ZenlaRen.Graphics2D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedDefSVG : NSharedObject
	{
		public string m_sId;
		public string m_sReference;
		public string m_sDefinition;

		public NSharedDefSVG()
		{
			
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NSharedFiltersSVG : NSlowKeySharedObjectCollection
	{
		public NSharedFiltersSVG(NGraphicsDeviceBase device) : base(device)
		{
			
		}

		public void GetFiltersDefinition(ref StringBuilder sSVG)
		{
			NSharedDefSVG shapeEquivalent;
			for(int i=0;i<Count;i++)
			{
				// Each stored item must be an NSharedDefSVG, or the cast throws.
				shapeEquivalent = (NSharedDefSVG)GetByIndex(i);
				sSVG.Append(shapeEquivalent.m_sDefinition);
			}
		}
	}
}
