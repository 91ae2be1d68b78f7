/*
 * Orders NBypassGridLine objects for a sort through the non-generic IComparer interface. Lines go
 * in ascending order of m_fValue. When values are equal, B1-center lines come before grid-center
 * lines, and grid-center lines come before B2-center lines.
 */
namespace ZenlaRen.Comparers
{
    using ZenlaRen.Diagram.Links;
    using System.Collections;

	/// <summary>
	/// Summary description for NBypassGridLineComparer.
	/// </summary>
    internal class NBypassGridLineComparer : IComparer
	{
		public int Compare(object o1, object o2)
		{
            NBypassGridLine line1 = (NBypassGridLine)o1;
            NBypassGridLine line2 = (NBypassGridLine)o2;

			// Both arguments are cast directly, so any other type throws InvalidCastException. For
			// example, values 5 and 2 return 1, so line2 sorts first.
			if (line1.m_fValue > line2.m_fValue)
			{
				return 1;
			}
			else if (line1.m_fValue < line2.m_fValue)
			{
				return -1;
			}
			else
			{
                // same value:
                if (line1.IsGridCenter())
                {
                    if (line2.IsB1Center())
                    {
                        return 1;  // line2 first
                    }
                    else if (line2.IsB2Center())
                    {
                        return -1; // line1 first
                    }
                }

                // Mirror of the block above with the roles swapped, so Compare(a, b) and
                // Compare(b, a) give opposite signs.
                if (line2.IsGridCenter())
                {
                    if (line1.IsB1Center())
                    {
                        return -1; // line1 first
                    }
                    else if (line1.IsB2Center())
                    {
                        return 1;  // line2 first
                    }
                }

                if (line1.IsB1Center() && line2.IsB2Center())
                {
                    return -1;
                }

                if (line1.IsB2Center() && line2.IsB1Center())
                {
                    return 1;
                }

				// Any other tie counts as equal, such as two grid-center lines or a plain line
				// against any line. A sort that is not stable may then order them either way.
				return 0;
			}
		}
	}
}
