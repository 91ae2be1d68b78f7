using System;
using System.Drawing;

namespace ZenlaRen.Diagram.Links {
	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// The NBypassGridCellIndex class is a class for storing an cell index.
	/// </summary>
	internal class NBypassGridCellIndex : ICloneable {
		public int m_nX;
		public int m_nY;

		/// <summary>
		/// Initialize a cell index with the given index value.
		/// </summary>
		/// <param name="x">The X index to use.</param>
		/// <param name="y">The Y index to use.</param>
		public NBypassGridCellIndex(int x, int y) {
			m_nX = x;
			m_nY = y;
		}

		/// <summary>
		/// This function compares two indexes to see if they are equal.
		/// </summary>
		/// <param name="index">The index to compare.</param>
		/// <returns>true if they are the same, false if they are not.</returns>
		public bool Equals(NBypassGridCellIndex index) {
			// This overload is not an override of object.Equals and GetHashCode is unchanged, so
			// hashed collections still compare instances by reference.
			return m_nX == index.m_nX && m_nY == index.m_nY;
		}

		/// <summary>
		/// Implementation of the ICloneable interface function.
		/// </summary>
		/// <returns>Returns a clone/copy of this cell index.</returns>
		public object Clone() {
			// The index holds only two ints, so this copy shares nothing with the original.
			return new NBypassGridCellIndex(m_nX, m_nY);
		}
	}

	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// The NBypassGridCell class is a class for storing and manipulating
	/// a bypass grid cell.
	/// </summary>
	internal class NBypassGridCell {
		/// <summary>
		/// The position of this cell.
		/// </summary>
		public PointF m_pt;
		/// <summary>
		/// True if this cell can be passed through, false, if not.
		/// </summary>
		public bool m_bCanPass;
		/// <summary>
		/// True if we can change direction in this cell, false, if not.
		/// </summary>
		public bool m_bCanChangeDir;

		public NBypassGridCell(float x, float y) {
			m_pt = new PointF(x, y);
			// New cells start passable and allow turns; blocking must be set explicitly.
			m_bCanPass = true;
			m_bCanChangeDir = true;
		}

		/// <summary>
		/// Can we pass through this cell?
		/// </summary>
		public bool CanPass {
			get {return m_bCanPass;}
			set {m_bCanPass = value;}
		}

		/// <summary>
		/// This value indicates if we are allowed to change directions in this cell.
		/// This is primarily used to smooth out the final link path.
		/// </summary>
		public bool CanChangeDir {
			get {return m_bCanChangeDir;}
			set {m_bCanChangeDir = value;}
		}
	}

	/// <summary>
	/// For Internal Use Only  *  *  *  *  *  *  *  *  *  *  *  *  *
	/// The NBypassGridLine class is a class for storing and manipulating grid lines.
	/// </summary>
	internal class NBypassGridLine {
		/// <summary>
		/// The coordinate value of the line.
		/// </summary>
		public float m_fValue;
		/// <summary>
		/// The kind of grid line.
		/// </summary>
		public BPGridLine m_GridLine;

		/// <summary>
		/// Initialize a grid line with the value and type.
		/// </summary>
		/// <param name="fValue">The value of the line.</param>
		/// <param name="gridLine">The grid line type.</param>
		public NBypassGridLine(float fValue, BPGridLine gridLine) {
			m_fValue = fValue;
			m_GridLine = gridLine;
		}

		/// <summary>
		/// This function returns is this is a container line not specifically
		/// for a source or destination object.
		/// </summary>
		/// <returns>True if a container, false if not.</returns>
		public bool IsGridCenter() {
			// Container center lines are separate from the source (b1) and destination (b2) center
			// lines.
			return m_GridLine == BPGridLine.CenterX ||
				m_GridLine == BPGridLine.CenterY;
		}

		/// <summary>
		/// This function returns true if the grid line is on the source object.
		/// </summary>
		/// <returns>True if the line is on the source object, false, if not.</returns>
		public bool IsB1Center() {
			return m_GridLine == BPGridLine.b1CenterX ||
				m_GridLine == BPGridLine.b1CenterY;
		}

		/// <summary>
		/// This function returns true if the grid line is on the destination object.
		/// </summary>
		/// <returns>True if the line is on the destination object, false, if not.</returns>
		public bool IsB2Center() {
			return m_GridLine == BPGridLine.b2CenterX ||
				m_GridLine == BPGridLine.b2CenterY;
		}
	}
}
