using System;
using System.ComponentModel;

namespace ZenlaRen.UIControls.Rulers
{
	/// <summary>
	/// Sent by a ruler when one of its markers has been dragged. CurrentPosition is in view
	/// coordinates; for the right/bottom client marker (ClientRight, ClientBottom) it is the
	/// distance from the left/top client marker, the new client width or height.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RulerEventArgs : EventArgs
	{
		internal RulerChange m_RulerChange;
		internal float m_fCurrentPosition;

		public RulerEventArgs(RulerChange rulerChange, float currentPosition)
		{
			m_RulerChange = rulerChange;
			m_fCurrentPosition = currentPosition;
		}

		public RulerChange RulerChange
		{
			get { return m_RulerChange; }
		}

		public float CurrentPosition
		{
			get { return m_fCurrentPosition; }
		}
	}
}
