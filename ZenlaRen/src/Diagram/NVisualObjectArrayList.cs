/*
 * Serializable rebindable list named "Visual Objects" with NVisualObject as its element type.
 */
using System;
using ZenlaRen.Utility;

namespace ZenlaRen.Diagram
{	
	[Serializable]
	internal class NVisualObjectArrayList : NRebindableArrayList
	{
		public NVisualObjectArrayList() : base("Visual Objects", typeof(NVisualObject))
		{			
		}
	}
}
