using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
	//CLASS that defines a comparer for sorting by PointF positions:DOWN-UP
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NComparerIncreaseX : IComparer
	{
		/// <summary>
		/// Orders boxed PointF values by ascending X. Equal X returns 0 and Y is ignored. Arguments
		/// that are not PointF throw on unboxing.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			if(((PointF)x).X < ((PointF)y).X)
			{
				return -1;
			}
			else if(((PointF)x).X > ((PointF)y).X)			
				return 1;
			else 
				return 0;
		}
	}		
}
