/*
 * Answers month-end questions about the wrapped m_dt, which callers set directly.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	/// <summary>
	/// Summary description for NDateTime.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NDateTime
	{
		public System.DateTime m_dt;

		public NDateTime()
		{}

		public bool IsLastDayOfMonth()
		{
			DateTime dt = m_dt;
			int month = m_dt.Month;
			dt = dt.AddDays(1);
			if(dt.Month != month)
				return true;
			return false;
		}

		public int GetLastDayOfCurrentMonth()
		{
			DateTime dt = m_dt;
			dt = dt.AddMonths(1);
			dt = new DateTime(dt.Year,dt.Month,1,dt.Hour,dt.Minute,dt.Second,dt.Millisecond);
			// For example, January 31 plus a month clamps to February 28 or 29, resets to February
			// 1, and stepping back gives 31.
			dt = dt.AddDays(-1);
			return dt.Day;
		}
	}
}
