using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;

namespace ZenlaRen.Geometry
{
	//CLASS that defines a comparer for sorting by PointF positions:DOWN-UP
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NComparerIncreaseY : IComparer
	{
		/// <summary>
		/// Orders boxed PointF values by ascending Y. Equal Y returns 0 and X is ignored. Arguments
		/// that are not PointF throw on unboxing.
		/// </summary>
		public int Compare(Object x, Object y)
		{
			if(((PointF)x).Y < ((PointF)y).Y)
			{
				return -1;
			}
			else if(((PointF)x).Y > ((PointF)y).Y)			
				return 1;
			else 
				return 0;
		}
	}		
}
