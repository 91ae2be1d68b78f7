/*
 * Lets an administrator edit users, group memberships and group permissions directly in the shared
 * in-memory dataset m_App.Perms.Data. Each checkbox toggle writes its change to the tables
 * immediately. OK then calls ApplyPermissions and Save, and any other way of closing calls
 * LoadPermissions, which throws those edits away. The grid check states are not data-bound:
 * FormattingRow works them out from the entry selected in a combo box, and changing that entry
 * calls Refetch, which formats every row again. Group 0 and the developer user never appear in the
 * lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Facade;
using Janus.Windows.GridEX;

namespace Melleren
{
    internal partial class AdminUserForm : Form
    {
        /// <summary>
        /// Shared application object. Edits made here reach the same Perms data that other code
        /// reads, until they are saved or reloaded.
        /// </summary>
        MellerenApplication m_App = MellerenApplication.Current;

        internal AdminUserForm()
        {
            InitializeComponent();

            Util.LocalizeGrid(groupGrid);
            Util.LocalizeGrid(permsGrid);

            // The group-permissions tab only shows when the current permissions grant
            // AdminGroupPerms. The user tab is always shown.
            m_GroupTab.TabVisible = m_App.Perms.AdminGroupPerms;

            // Needs the controls that InitializeComponent creates.
            BindData();
        }

        private void BindData()
        {
            // The grids are bound before the combos are filled, because filling a combo selects
            // its first entry and the change handlers then refetch these grids.
            groupGrid.SetDataBinding(GetGroups(), null);
            permsGrid.SetDataBinding(GetPermissionTable(), null);
            PopulateUserCombo();
            PopulateGroupCombo();
        }

        /// <summary>
        /// Builds a two-column table from GetPermissionList: the dictionary key becomes Task and
        /// the attribute's Description becomes Name. The grid handlers read Task back through
        /// Cells["Task"].
        /// </summary>
        private DataTable GetPermissionTable()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Task", typeof(string));
            table.Columns.Add("Name", typeof(string));
            Dictionary<string, PermissionAttribute> permDict = m_App.Perms.GetPermissionList();
            foreach (string task in permDict.Keys)
            {
                PermissionAttribute attr = permDict[task];
                table.Rows.Add(new object[] { task, attr.Description });
            }
            return table;
        }

        private DataView GetGroups()
        {
            DataView view = new DataView(m_App.Perms.Data.Group);
            // Hides group 0 through the filter "GroupId <> 0", the same rule PopulateGroupCombo
            // applies. The view stays live over the Group table.
            view.RowFilter = "GroupId <> " + 0.ToString();
            return view;
        }

        private void RejectChanges()
        {
            // Reloading discards every unsaved change to users, memberships and permissions made
            // in this form.
            m_App.Perms.LoadPermissions();
        }

        /// <returns>true wenn Anderungen erfolgreich angewendet wurden, andernfalls false</returns>
        private bool ApplyChanges()
        {
            // ApplyPermissions runs before Save. If either one throws, the error is shown, false
            // is returned and the form stays open.
            try
            {
                m_App.Perms.ApplyPermissions();
                m_App.Perms.Save();
                DialogResult = DialogResult.OK;
                return true;
            }
            catch (Exception exc)
            {
                MellerenApplication.ShowException("Fehler beim Speichern der Berechtigungen!", exc);
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ApplyChanges())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Any close that is not OK, such as Cancel, the window's close box, or Escape through
            // CancelButton, reverts the edits by reloading.
            if (DialogResult != DialogResult.OK)
            {
                // Cancel: Anderungen ruckgangig machen
                RejectChanges();
            }
            base.OnClosed(e);
        }

        private void PopulateUserCombo()
        {
            cbUser.Items.Clear();
            // Select(null, "LoginName") returns all user rows sorted by login name. Each item
            // stores the UserGuid as its value, which GetUserRow expects.
            foreach (DataRow row in m_App.Perms.Data.User.Select(null, "LoginName"))
            {
                PermissionData.UserRow userRow = (PermissionData.UserRow)row;
                if (userRow.UserGuid != m_App.Perms.DeveloperUserGuid)
                    cbUser.Items.Add(userRow.LoginName, userRow.UserGuid);
            }
            // With no users, nothing is selected, GetUserRow returns null and every group row
            // shows unchecked.
            if (cbUser.Items.Count > 0)
                cbUser.SelectedIndex = 0;
        }

        private void AddNewUser()
        {
            // The combo is rebuilt only when the dialog returns OK. Rebuilding resets the
            // selection to the first user.
            using (EditUserForm form = new EditUserForm())
            {
                form.AddNewUser();
                if (form.ShowDialog() == DialogResult.OK)
                    PopulateUserCombo();
            }
        }

        private void EditUser()
        {
            PermissionData.UserRow user = GetUserRow();
            if (user == null)
                return;

            using (EditUserForm form = new EditUserForm())
            {
                form.EditUser(user.UserGuid);
                if (form.ShowDialog() == DialogResult.OK)
                    PopulateUserCombo();
            }
        }

        private void DeleteUser()
        {
            PermissionData.UserRow userRow = GetUserRow();
            if (userRow == null)
                return;

            // The administrator account and the logged-in user cannot be deleted. The second test
            // compares row references.
            if (userRow.UserGuid == m_App.Perms.AdminUserGuid)
            {
                MellerenApplication.ShowWarning("Der Administrator kann nicht gelöscht werden!", HelpId.NoHelpAvailiable);
                return;
            }

            if (userRow == m_App.Perms.CurrentUser)
            {
                MellerenApplication.ShowWarning("Der angemeldete Benutzer kann nicht gelöscht werden!", HelpId.NoHelpAvailiable);
                return;
            }

            // zuerst alle Gruppenmitgliedschaften löschen
            string filterExpr = string.Format("UserGuid='{0}'", userRow.UserGuid);
            // Memberships are removed before the user row. Select returns an array, so removing
            // rows while looping over it is fine. Example filter: UserGuid='<guid>'.
            foreach (PermissionData.GroupMemberRow memberRow in m_App.Perms.Data.GroupMember.Select(filterExpr))
                m_App.Perms.Data.GroupMember.Rows.Remove(memberRow);

            // The removal is only in memory until OK saves it, and Cancel restores it.
            m_App.Perms.Data.User.RemoveUserRow(userRow);

            PopulateUserCombo();
        }

        private PermissionData.GroupRow GetGroupRow(GridEXRow gridRow)
        {
            // Only record rows bound to a DataRowView over a GroupRow give a result. Any other
            // grid row type gives null.
            if (gridRow != null && gridRow.RowType == RowType.Record && gridRow.DataRow is DataRowView)
            {
                DataRowView rowView = (DataRowView)gridRow.DataRow;
                if (rowView.Row is PermissionData.GroupRow)
                    return (PermissionData.GroupRow)rowView.Row;
            }
            return null;
        }

        private PermissionData.UserRow GetUserRow()
        {
            // SelectedValue is the boxed Guid stored by PopulateUserCombo. With no selection the
            // result is null.
            if (cbUser.SelectedValue is Guid)
                return m_App.Perms.Data.User.FindByUserGuid((Guid)cbUser.SelectedValue);
            return null;
        }

        private bool IsGroupMember(PermissionData.UserRow userRow, PermissionData.GroupRow groupRow)
        {
            if (userRow == null || groupRow == null)
                return false;
            // Looks up the membership row by its composite key of user Guid and group id.
            PermissionData.GroupMemberRow member = m_App.Perms.Data.GroupMember.FindByUserGuidGroupId(userRow.UserGuid, groupRow.GroupId);
            return member != null;
        }

        private void btnAddUser_Click(object sender, EventArgs e)
        {
            AddNewUser();
        }

        private void btnEditUser_Click(object sender, EventArgs e)
        {
            EditUser();
        }

        private void btnDelUser_Click(object sender, EventArgs e)
        {
            DeleteUser();
        }

        private void groupGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            PermissionData.GroupRow groupRow = GetGroupRow(e.Row);
            PermissionData.UserRow userRow = GetUserRow();
            // Recomputed for every row each time the grid formats, so the checks always show the
            // user currently selected.
            e.Row.CheckState = IsGroupMember(userRow, groupRow) ? RowCheckState.Checked : RowCheckState.Unchecked;
        }

        private void cbUser_SelectedValueChanged(object sender, EventArgs e)
        {
            // Refetch formats the rows again, so the checks switch to the new user's memberships.
            groupGrid.Refetch();
        }

        private void groupGrid_RowCheckStateChanging(object sender, RowCheckStateChangingEventArgs e)
        {
            PermissionData.GroupRow groupRow = GetGroupRow(e.Row);
            PermissionData.UserRow userRow = GetUserRow();
            if (groupRow == null || userRow == null)
                return;

            // Checking adds a membership only if none exists, which avoids a duplicate key.
            // Unchecking removes the row if present. Any other check state changes nothing.
            if (e.CheckState == RowCheckState.Checked)
            {
                if (!IsGroupMember(userRow, groupRow))
                    // Gruppenmitgliedschaft erzeugen
                    m_App.Perms.Data.GroupMember.AddGroupMemberRow(userRow, groupRow);
            }
            else if (e.CheckState == RowCheckState.Unchecked)
            {
                PermissionData.GroupMemberDataTable table = m_App.Perms.Data.GroupMember;
                PermissionData.GroupMemberRow member = table.FindByUserGuidGroupId(userRow.UserGuid, groupRow.GroupId);
                if (member != null)
                    // Gruppenmitgliedschaft aufheben
                    table.Rows.Remove(member);
            }
        }

        #region "Gruppenberechtigungen"

        private void PopulateGroupCombo()
        {
            cbGroup.Items.Clear();
            foreach (DataRow row in m_App.Perms.Data.Group.Select(null, "Name"))
            {
                PermissionData.GroupRow groupRow = (PermissionData.GroupRow)row;
                // Casting to int stores a boxed int, which is exactly what the is int test in
                // GetSelectedGroupRow matches.
                if (groupRow.GroupId != 0)
                    cbGroup.Items.Add(groupRow.Name, (int)groupRow.GroupId);
            }
            if (cbGroup.Items.Count > 0)
                cbGroup.SelectedIndex = 0;
        }

        private PermissionData.GroupRow GetSelectedGroupRow()
        {
            if (cbGroup.SelectedValue is int)
                return m_App.Perms.Data.Group.FindByGroupId((int)cbGroup.SelectedValue);
            return null;
        }

        private bool IsPermGranted(PermissionData.GroupRow groupRow, string task)
        {
            if (groupRow == null)
                return false;

            PermissionData.PermissionRow permRow = m_App.Perms.Data.Permission.FindByGroupIdTask(groupRow.GroupId, task);
            // Both a missing row and a row with Granted false count as not granted.
            return permRow != null && permRow.Granted;
        }

        private void permsGrid_FormattingRow(object sender, RowLoadEventArgs e)
        {
            PermissionData.GroupRow groupRow = GetSelectedGroupRow();
            // Task holds the dictionary key put in by GetPermissionTable.
            e.Row.CheckState = IsPermGranted(groupRow, e.Row.Cells["Task"].Value.ToString())
                ? RowCheckState.Checked : RowCheckState.Unchecked;
        }

        private void cbGroup_SelectedValueChanged(object sender, EventArgs e)
        {
            permsGrid.Refetch();
        }

        private void permsGrid_RowCheckStateChanging(object sender, RowCheckStateChangingEventArgs e)
        {
            PermissionData.GroupRow groupRow = GetSelectedGroupRow();
            string task = e.Row.Cells["Task"].Value.ToString();
            if (groupRow == null || string.IsNullOrEmpty(task))
                return;

            // Checking reuses an existing row by setting Granted, or adds a new row with Granted
            // true. Unchecking deletes the row instead of clearing Granted, so a missing row means
            // no permission.
            PermissionData.PermissionRow permRow = m_App.Perms.Data.Permission.FindByGroupIdTask(groupRow.GroupId, task);
            if (e.CheckState == RowCheckState.Checked)
            {
                if (permRow == null)
                    // Berechtigung hinzufügen
                    m_App.Perms.Data.Permission.AddPermissionRow(groupRow, task, true);
                else
                    permRow.Granted = true;
            }
            else if (e.CheckState == RowCheckState.Unchecked)
            {
                if (permRow != null)
                    // Berechtigung löschen
                    m_App.Perms.Data.Permission.Rows.Remove(permRow);
            }
        }

        #endregion
    }
}
