using System.Collections;
using ZenlaRen.Comparers;

namespace ZenlaRen.Diagram.Links {
	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// An NBypassGridLineCollection class is a collection of grid lines.
	/// </summary>
	internal class NBypassGridLineCollection : ArrayList {
		public NBypassGridLineCollection() : base() {}

		public void AddLine(float fValue, BPGridLine gridLine) {
			Add(new NBypassGridLine(fValue, gridLine));
		}

		/// <summary>
		/// Sorts the grid line by value.
		/// </summary>
		public override void Sort() {
			// The ordering follows NBypassGridLineComparer; indexes from FindIndex are only valid
			// after the last Sort.
			NBypassGridLineComparer comparer = new NBypassGridLineComparer();
			Sort(comparer);
		}

		/// <summary>
		/// Find the index of a line by its grid line type.
		/// </summary>
		/// <param name="gridLine">The type to look for.</param>
		/// <returns>The index position of the grid line, -1 if it is not found.</returns>
		public int FindIndex(BPGridLine gridLine) {
			int ret = -1;
			// Returns the first match, so if a grid line type is repeated only its lowest index is
			// found.
			for (int i = 0; i < Count; ++i) {
				if (((NBypassGridLine)this[i]).m_GridLine == gridLine) {
					ret = i;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// The accessor function returns the value of the grid line at the given index.
		/// </summary>
		/// <param name="index">The index to return.</param>
		/// <returns>The value of the grid line.</returns>
		public float GetValue(int index) {
			return ((NBypassGridLine)this[index]).m_fValue;
		}
	}
}
