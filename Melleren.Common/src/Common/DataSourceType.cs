using System;

namespace Melleren.Common
{
    /// <summary>
    /// The kind of store a plant document is read from or written to. The program's parts name
    /// the same store under several names, so these stand as aliases of one value: a database
    /// file (SQL Server Compact, also the light "LE" database and the single-file mode of the
    /// options) is SqlServerCe, a server database is SqlServer. The value is kept in the user
    /// settings by name; every alias reads back to the same value.
    /// </summary>
    /// <remarks>
    /// Inside one value the order of the names matters: Enum.ToString picks a name by a binary
    /// search over the names sorted by value, and this order makes it give SqlServer and
    /// SqlServerCe.
    /// </remarks>
    public enum DataSourceType
    {
        None = 0,
        New = 1,
        XmlFile = 2,
        SqlServerDb = 3,
        SqlServer = 3,
        Database = 4,
        SqlServerCe = 4,
        SqlCe = 4,
        SqlCE = 4,
        SqlServerCE = 4,
        SqlCeSingleFile = 4,
        SqlLiteServer = 4,
        Fkt = 5
    }
}
