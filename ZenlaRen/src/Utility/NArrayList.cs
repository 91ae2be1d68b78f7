/*
 * Keeps a list whose Add accepts only instances of m_Type, and adds helpers for int search, bubble
 * sorts for double and float, power conversion, min and max, reference lookup, swapping and
 * in-place shifts. The typed helpers check m_Type first and throw if it differs. Clone copies the
 * name and type and refills the new list through CloneContent, which calls Add, so each copied
 * item is type-checked again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Summary description for ArrayList.
	/// </summary>
	[System.Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[Editor(typeof(NArrayListEditor),typeof(System.Drawing.Design.UITypeEditor))]
	public class NArrayList:System.Collections.ArrayList
	{
		/// <summary>
		/// Element type checked by Add and required by the typed helpers; NArrayListForm also uses
		/// it as the grid column type.
		/// </summary>
		internal Type m_Type;
		internal string m_sName;

		public NArrayList(Type type)
		{
			m_Type = type;
		}

		public NArrayList(string name,Type type)
		{
			m_Type = type;
			m_sName = name;
		}

		public override object this[int index]
		{
			get
			{
				return base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		public override object Clone()
		{
			NArrayList arr = new NArrayList(m_sName,m_Type);
			arr.m_Type = m_Type;
			if(m_sName != null)
				arr.m_sName = (string)m_sName.Clone();
			CloneContent(arr);
			return arr;
		}

		/// <summary>
		/// IsInstanceOfType is false for null, so null is refused too.
		/// </summary>
		public override int Add(object value)
		{
			if(!(m_Type.IsInstanceOfType(value)))
				throw new Exception("value is of incompatible type");
			return base.Add (value);
		}

		/// <summary>
		/// This override makes no m_Type check of its own.
		/// </summary>
		public override void AddRange(ICollection c)
		{
			base.AddRange(c);
		}

		public override void SetRange(int index, ICollection c)
		{
			base.SetRange (index, c);
		}

		/// <summary>
		/// Finds an int in array. Returns index of the value or -1 if not found.
		/// </summary>
		public int FindInt(int nSearchFor)
		{
			if(m_Type != typeof(int))
				throw new Exception("Array must be of type int");
			// Returns the first matching index.
			for(int i=0;i<this.Count;i++)
			{
				if((int)this[i] == nSearchFor)
					return i;
			}
			return -1;
		}

		public  void SortAscendingDbl()
		{
			if(m_Type != typeof(double))
				throw new Exception("Array must be of type double");
			// Bubble sort repeated until a pass makes no swap. Example: 3,1,2 becomes 1,2,3 in the
			// first pass, and the second pass swaps nothing and stops.
			bool dosort = true;
			while(dosort)
			{
				dosort = false;
				for(int i=0; i<this.Count-1;i++)
				{
					if((double)this[i]>(double)this[i+1])
					{
						object temp = this[i];
						this[i] = this[i+1];
						this[i+1] = temp;
						dosort = true;
					}
				}
			}
		}

		public  void SortAscendingFlt()
		{
			if(m_Type != typeof(float))
				throw new Exception("Array must be of type float");
			bool dosort = true;
			while(dosort)
			{
				dosort = false;
				for(int i=0; i<this.Count-1;i++)
				{
					if((float)this[i]>(float)this[i+1])
					{
						object temp = this[i];
						this[i] = this[i+1];
						this[i+1] = temp;
						dosort = true;
					}
				}
			}
		}

		// e.g fBase=10, val1=1,val2=2, result:(10^1, 10^2)
		public void ConvertToExponentDbl(float fBase)
		{
			if(m_Type != typeof(double))
				throw new Exception("Array must be of type double");
			// With fBase 10, a stored 2 becomes 100.0; fBase is widened to double.
			for(int i=0;i<this.Count;i++)
			{
				this[i] = Math.Pow(fBase,(double)this[i]);
			}
		}

		public double GetMinValueDbl()
		{
			if(m_Type != typeof(double))
				throw new Exception("Array must be of type double");
			double val=0;
			double val2;
			// The first element seeds the result, so an empty list returns 0; GetMaxValueDbl does
			// the same.
			bool first = true;
			for(int i=0;i<this.Count;i++)
			{
				val2 = (double)this[i];
				if(first)
				{
					val = val2;
					first = false;
				}
				else
				{	if(val2<val)
						val = val2;
				}
			}
			return val;
		}

		public double GetMaxValueDbl()
		{
			if(m_Type != typeof(double))
				throw new Exception("Array must be of type double");
			double val=0;
			double val2;
			bool first = true;
			for(int i=0;i<this.Count;i++)
			{
				val2 = (double)this[i];
				if(first)
				{
					val = val2;
					first = false;
				}
				else
				{	if(val2>val)
						val = val2;
				}
			}
			return val;
		}

		public int GetObjectIndex(object obj)
		{
			for(int i=0;i<this.Count;i++)
			{
				// Reference equality: a separately boxed 5 never matches a stored 5, only the same
				// object does.
				if(obj == this[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void TransposeObjects(int index1, int index2)
		{
			if(index1 < 0 || index1 >= this.Count)
				throw new Exception("index1 is not a valid index");
			if(index2 < 0 || index2 >= this.Count)
				throw new Exception("index2 is not a valid index");
			object temp = this[index1];
			this[index1] = this[index2];
			this[index2] = temp;
		}

		/// <summary>
		/// Ascending order reads each item before its slot is overwritten; Count is unchanged and
		/// the range's last slot keeps its value. Example: a,b,c,d with start 1 and count 2 gives
		/// b,c,c,d.
		/// </summary>
		public void LeftShiftItems(int startIndex,int itemCount)
		{
			if(this.Count <=1)
				throw new Exception("Item count must be greater than 1 to perform a left shift");
			if(startIndex<1)
				throw new ArgumentException("Must have space on the left to perform the shift","startIndex");
			if(startIndex+itemCount > this.Count)
				throw new ArgumentException("Too much objects specified for left shift","itemCount");
			// get the items and perform the shift
			for(int i=startIndex;i<startIndex+itemCount;i++)
			{
				object obj = this[i];
				this[i-1] = obj;
			}
		}

		/// <summary>
		/// Walks backwards so nothing is overwritten before it is read; startIndex+itemCount must
		/// stay below Count. Example: a,b,c,d with start 1 and count 2 gives a,b,b,c.
		/// </summary>
		public void RightShiftItems(int startIndex,int itemCount)
		{
			if(this.Count <=1)
				throw new Exception("Item count must be greater than 1 to perform a right shift");
			if(startIndex>this.Count-2)
				throw new ArgumentException("Must have space on the right to perform the shift","startIndex");
			if(startIndex+itemCount >= this.Count)
				throw new ArgumentException("Too much objects specified for right shift","itemCount");
			// get the items and perform the shift
			for(int i=startIndex+itemCount-1;i>=startIndex;i--)
			{
				object obj = this[i];
				this[i+1] = obj;
			}
		}

		/// <summary>
		/// ICloneable items are copied and others are shared; both go through arr.Add and its type
		/// check.
		/// </summary>
		protected void CloneContent(NArrayList arr)
		{
			int i=0;
			int count = base.Count;
			object obj;
			for(;i<count;i++)
			{
				obj = this[i];
				if(obj is ICloneable)
				{
					ICloneable clone = (ICloneable)obj;
					arr.Add(clone.Clone());
				}
				else
				{
					arr.Add(obj);
				}
			}
		}
	}
}
