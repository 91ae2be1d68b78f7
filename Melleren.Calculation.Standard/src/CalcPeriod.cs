/*
 * Holds the first and last day of a calculation period.
 */
using System;

namespace Melleren.Calculation.Standard
{
    public class CalcPeriod
    {
        public DateTime FirstDay { get; set; }
        public DateTime LastDay { get; set; }
    }
}
