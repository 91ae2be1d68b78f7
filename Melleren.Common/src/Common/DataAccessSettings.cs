using System;

namespace Melleren.Common
{
    /// <summary>
    /// Settings for the data access layer, set by the program at start.
    /// </summary>
    public static class DataAccessSettings
    {
        /// <summary>
        /// Command timeout in seconds for SQL commands (the ADO.NET default is 30).
        /// </summary>
        public static int DefaultSqlCommandTimeout = 30;
    }
}
