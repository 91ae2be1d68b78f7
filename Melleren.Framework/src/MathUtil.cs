using System;

namespace Melleren.Framework
{
    public static class MathUtil
    {
        /// <summary>
        /// True for a finite number (neither NaN nor infinite).
        /// </summary>
        public static bool IsValid(double d)
        {
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }
    }
}
