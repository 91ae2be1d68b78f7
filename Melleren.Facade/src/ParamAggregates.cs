/*
 * Parses an aggregate settings string once, in the internal constructor, into nine read-only
 * flags; several entry names map to the same flag, and nothing changes a flag after construction.
 */
using System;
using Melleren.Common;

namespace Melleren.Facade
{
    /// <summary>
    /// Flags for the statistical aggregates requested in a comma-separated settings string.
    /// </summary>
    public class ParamAggregates
    {
        /// <summary>
        /// Leaves every flag false, which is the same result as passing a null or empty settings
        /// string.
        /// </summary>
        internal ParamAggregates()
        {
        }

        internal ParamAggregates(string sAggregates)
        {
            if (string.IsNullOrEmpty(sAggregates)) return;

            // Entries are trimmed and compared case-insensitively; unknown entries are ignored and
            // duplicates simply set the same flag again.
            string[] aggregates = sAggregates.Split(',');

            // Example: " sum, perc50,foo" splits into three entries and sets Sum and Median,
            // leaving the other flags false. An entry that is blank after trimming matches no
            // name.
            foreach (string sAgg in aggregates)
            {
                string aggregate = sAgg.Trim();
                // Aliases share one flag: MEDIAN and PERC50 both set Median, and AVG*nTage and
                // MW*nTage both set AvgMulDays.
                if (String.Equals(aggregate, "SUM", StringComparison.OrdinalIgnoreCase)) m_Sum = true;
                else if (String.Equals(aggregate, "MW", StringComparison.OrdinalIgnoreCase)) m_Avg = true;
                else if (String.Equals(aggregate, "MEDIAN", StringComparison.OrdinalIgnoreCase)) m_Median = true;
                else if (String.Equals(aggregate, "PERC50", StringComparison.OrdinalIgnoreCase)) m_Median = true;
                else if (String.Equals(aggregate, "SUM/nTage", StringComparison.OrdinalIgnoreCase)) m_SumDivDays = true;
                else if (String.Equals(aggregate, "AVG*nTage", StringComparison.OrdinalIgnoreCase)) m_AvgMulDays = true;
                else if (String.Equals(aggregate, "MW*nTage", StringComparison.OrdinalIgnoreCase)) m_AvgMulDays = true;
                else if (String.Equals(aggregate, "PERC15", StringComparison.OrdinalIgnoreCase)) m_Perc15 = true;
                else if (String.Equals(aggregate, "PERC85", StringComparison.OrdinalIgnoreCase)) m_Perc85 = true;
                // "PERC80" is the name the list of supported aggregates offers; it stays valid for stored settings.
                else if (String.Equals(aggregate, "PERC80", StringComparison.OrdinalIgnoreCase)) m_Perc85 = true;
                else if (String.Equals(aggregate, "MIN", StringComparison.OrdinalIgnoreCase)) m_Min = true;
                else if (String.Equals(aggregate, "MAX", StringComparison.OrdinalIgnoreCase)) m_Max = true;
            }
        }

        /// <summary>
        /// Each flag stays false unless one of its names appeared in the settings string.
        /// </summary>
        private bool m_Sum;
        public bool Sum { get { return m_Sum; } }

        private bool m_Avg;
        public bool Avg { get { return m_Avg; } }

        private bool m_Median;
        public bool Median { get { return m_Median; } }

        private bool m_SumDivDays;
        public bool SumDivDays { get { return m_SumDivDays; } }

        private bool m_AvgMulDays;
        public bool AvgMulDays { get { return m_AvgMulDays; } }
        
        private bool m_Perc15;
        public bool Perc15 { get { return m_Perc15; } }

        /// <summary>
        /// Set by either PERC85 or PERC80, so afterwards there is no way to tell which of the two
        /// names was given.
        /// </summary>
        private bool m_Perc85;
        public bool Perc85 { get { return m_Perc85; } }

        private bool m_Min;
        public bool Min { get { return m_Min; } }

        private bool m_Max;
        public bool Max { get { return m_Max; } }
    }
}
