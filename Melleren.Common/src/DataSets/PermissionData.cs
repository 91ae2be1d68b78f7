using System;
using System.Data;

namespace Melleren.Common
{
    /// <summary>
    /// Hand-written members of the permission data (users, groups, granted tasks and the licence
    /// record); the tables are generated from PermissionData.xsd into PermissionData.Designer.cs.
    /// </summary>
    public partial class PermissionData
    {
        public partial class UserDataTable
        {
            /// <summary>
            /// The user with this login name (any letter case) and exactly this password. A user
            /// without a password logs on with a null or empty one. Null when none matches.
            /// </summary>
            public UserRow FindByLoginName(string loginName, string password)
            {
                string given = password ?? string.Empty;
                foreach (UserRow row in this.Rows)
                {
                    if (row.RowState == DataRowState.Deleted
                        || !string.Equals(row.LoginName, loginName, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string stored = row.IsPasswordNull() ? string.Empty : row.Password;
                    if (string.Equals(stored, given, StringComparison.Ordinal))
                        return row;
                }
                return null;
            }
        }
    }
}
