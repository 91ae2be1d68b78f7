using System;

namespace Melleren.Common
{
    /// <summary>
    /// Time base of recorded values: Raw gives the single stored values (time base "Time"),
    /// Day, Month and Year the values condensed to one per day, month or year. The other names
    /// are used where the parts load daily values into a RecordedValueTable (which builds one
    /// row per day only for Day), so they stand as aliases of Day; Undefined reads the plain
    /// stored values and stands for Raw.
    /// </summary>
    /// <remarks>
    /// Chart bindings store the name (ToString) and read back "Day", "Month" and "Year". Inside
    /// one value the order of the names matters: Enum.ToString picks a name by a binary search
    /// over the names sorted by value, and this order makes it give Day, Month and Year.
    /// </remarks>
    public enum ValueBase
    {
        Raw = 0,
        Undefined = 0,
        Avg = 1,
        V = 1,
        Unchecked = 1,
        Day = 1,
        UserRelevantOnly = 1,
        Total = 1,
        None = 1,
        Month = 2,
        Year = 3
    }
}
