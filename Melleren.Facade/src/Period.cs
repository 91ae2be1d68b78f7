/*
 * Represents a date range with inclusive bounds, where DateTime.MinValue marks an unset endpoint.
 * Days and DaysInPeriod return nothing for unset bounds, and equality compares both bounds by
 * value.
 */
using System;
using System.Collections.Generic;

namespace Melleren.Facade
{
	public class Period
	{
		public DateTime First;
		public DateTime Last;
		public static Period Max;
		public static Period Empty;

		public Period(DateTime first, DateTime last)
		{
			First = first;
			Last = last;
		}
		public Period()
			: this(DateTime.MinValue, DateTime.MinValue)
		{
		}
		public int Days()
		{
			if (First == DateTime.MinValue || Last == DateTime.MinValue)
				return 0;

			// Partial days are truncated, so Jan 1 23:00 to Jan 2 01:00 gives 0 + 1 = 1.
			TimeSpan ts = new TimeSpan(Last.Ticks - First.Ticks);
			return ts.Days + 1;
		}
		public DateTime[] DaysInPeriod()
		{
			List<DateTime> list = new List<DateTime>();
			if (First != DateTime.MinValue)
			{
				// Works on dates only, so the same range yields two dates. If only Last is unset,
				// the loop never runs.
				for (DateTime dt = First.Date; dt <= Last.Date; dt = dt.AddDays(1))
					list.Add(dt);
			}
			return list.ToArray();
		}
		public bool Comprises(DateTime dt)
		{
			// Both ends are inclusive and compare full times, not just dates.
			return dt >= First && dt <= Last;
		}
		public override bool Equals(object obj)
		{
			if (obj is Period)
			{
				Period p = (Period)obj;
				return p.First == First && p.Last == Last;
			}

			return base.Equals(obj);
		}
		public override int GetHashCode()
		{
			return First.GetHashCode() ^ (Last.GetHashCode() * 31);
		}
		static public bool operator ==(Period a, Period b)
		{
            // Casting to object avoids calling this operator recursively.
            if ((object)a != null)
				return a.Equals(b);
            return (object)b == null;
		}
		static public bool operator !=(Period a, Period b)
		{
			return (a == b) == false;
		}
		static Period()
		{
			Empty = new Period(DateTime.MinValue, DateTime.MinValue);
			Max = new Period(DateTime.MinValue, DateTime.MaxValue);
		}
	}
}
