using System;
using System.Windows.Forms;

namespace ZenlaRen.GraphicsCore
{
	/// <summary>
	/// Event argument for the drag events.
	/// </summary>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class NDragEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the NDragEventArgs.
		/// </summary>
		internal NDragEventArgs(int nX, int nY, int nKeyState)
		{
			// Values are taken from the mouse event in control coordinates; the drag operation
			// always passes 0 for the key state.
			m_nX = nX;
			m_nY = nY;
			m_nKeyState = nKeyState;
		}
		
		public int X { get { return m_nX; } }
		public int Y { get { return m_nY; } }
		public int KeyState { get { return m_nKeyState; } }

		protected int m_nX;
		protected int m_nY;
		protected int m_nKeyState;		
	};
}
