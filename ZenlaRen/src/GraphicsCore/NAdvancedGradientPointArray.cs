using System;
using System.Runtime.InteropServices;
using ZenlaRen.Utility;

namespace ZenlaRen.GraphicsCore
{
    /// <summary>
    /// This class provides typed list of NAdvancedGradientPoint objects.
    /// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
	public class NAdvancedGradientPointArray : NArrayList
	{
		/// <summary>
		/// This constructor creates object of type NAdvancedGradientPointArray.
		/// </summary>
		public NAdvancedGradientPointArray() : base(typeof(NAdvancedGradientPoint)) {}
		
		/// <summary>
		/// Returns shallow copy of an array.
		/// </summary>
		/// <returns>The copy of the array.</returns>
		public override object Clone() 
		{
			// A new typed array is created so that the clone keeps the NAdvancedGradientPoint
			// element type.
			NArrayList advancedGradientPointArray = new NAdvancedGradientPointArray();
			CloneContent(advancedGradientPointArray);
			return advancedGradientPointArray;
		}
	}
}
