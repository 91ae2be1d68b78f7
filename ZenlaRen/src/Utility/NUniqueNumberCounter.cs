/*
 * Hands out ints from one static counter: each call returns the current value and then increments
 * it, so the first call gives 0.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public class NUniqueNumberCounter
	{
		private static int s_nUniqueNumberCounter = 0;

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static int GetNextUniqueNumber()
		{
			return s_nUniqueNumberCounter++;
		} // NUniqueNumberCounter.GetNextUniqueNumber()
	}
}
