namespace Melleren
{
    partial class AdminUserForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Janus.Windows.GridEX.GridEXLayout groupGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminUserForm));
            Janus.Windows.GridEX.GridEXLayout permsGrid_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.m_TabStrip = new Janus.Windows.UI.Tab.UITab();
            this.m_UserTab = new Janus.Windows.UI.Tab.UITabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.groupGrid = new Janus.Windows.GridEX.GridEX();
            this.btnEditUser = new Janus.Windows.EditControls.UIButton();
            this.btnDelUser = new Janus.Windows.EditControls.UIButton();
            this.btnAddUser = new Janus.Windows.EditControls.UIButton();
            this.lblUser = new System.Windows.Forms.Label();
            this.cbUser = new Janus.Windows.EditControls.UIComboBox();
            this.m_GroupTab = new Janus.Windows.UI.Tab.UITabPage();
            this.lblPerms = new System.Windows.Forms.Label();
            this.permsGrid = new Janus.Windows.GridEX.GridEX();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cbGroup = new Janus.Windows.EditControls.UIComboBox();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).BeginInit();
            this.m_TabStrip.SuspendLayout();
            this.m_UserTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupGrid)).BeginInit();
            this.m_GroupTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permsGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(346, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // m_TabStrip
            // 
            this.m_TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TabStrip.Location = new System.Drawing.Point(7, 7);
            this.m_TabStrip.Name = "m_TabStrip";
            this.m_TabStrip.Size = new System.Drawing.Size(413, 225);
            this.m_TabStrip.TabIndex = 0;
            this.m_TabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.m_UserTab,
            this.m_GroupTab});
            // 
            // m_UserTab
            // 
            this.m_UserTab.Controls.Add(this.label1);
            this.m_UserTab.Controls.Add(this.groupGrid);
            this.m_UserTab.Controls.Add(this.btnEditUser);
            this.m_UserTab.Controls.Add(this.btnDelUser);
            this.m_UserTab.Controls.Add(this.btnAddUser);
            this.m_UserTab.Controls.Add(this.lblUser);
            this.m_UserTab.Controls.Add(this.cbUser);
            this.m_UserTab.Location = new System.Drawing.Point(1, 21);
            this.m_UserTab.Name = "m_UserTab";
            this.m_UserTab.Size = new System.Drawing.Size(409, 201);
            this.m_UserTab.TabStop = true;
            this.m_UserTab.Text = "&Benutzer";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(7, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Gruppenzuordnung:";
            // 
            // groupGrid
            // 
            this.groupGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupGrid.ColumnAutoResize = true;
            groupGrid_DesignTimeLayout.LayoutString = resources.GetString("groupGrid_DesignTimeLayout.LayoutString");
            this.groupGrid.DesignTimeLayout = groupGrid_DesignTimeLayout;
            this.groupGrid.GroupByBoxVisible = false;
            this.groupGrid.Location = new System.Drawing.Point(114, 39);
            this.groupGrid.Name = "groupGrid";
            this.groupGrid.Size = new System.Drawing.Size(291, 159);
            this.groupGrid.TabIndex = 5;
            this.groupGrid.RowCheckStateChanging += new Janus.Windows.GridEX.RowCheckStateChangingEventHandler(this.groupGrid_RowCheckStateChanging);
            this.groupGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.groupGrid_FormattingRow);
            // 
            // btnEditUser
            // 
            this.btnEditUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEditUser.Image = global::Melleren.Properties.Resources.ImgUserEdit;
            this.btnEditUser.Location = new System.Drawing.Point(303, 11);
            this.btnEditUser.Name = "btnEditUser";
            this.btnEditUser.Size = new System.Drawing.Size(30, 23);
            this.btnEditUser.TabIndex = 2;
            this.btnEditUser.ToolTipText = "Benutzer bearbeiten";
            this.btnEditUser.Click += new System.EventHandler(this.btnEditUser_Click);
            // 
            // btnDelUser
            // 
            this.btnDelUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelUser.Image = global::Melleren.Properties.Resources.ImgUserDelete;
            this.btnDelUser.Location = new System.Drawing.Point(375, 11);
            this.btnDelUser.Name = "btnDelUser";
            this.btnDelUser.Size = new System.Drawing.Size(30, 23);
            this.btnDelUser.TabIndex = 4;
            this.btnDelUser.ToolTipText = "Benutzer löschen";
            this.btnDelUser.Click += new System.EventHandler(this.btnDelUser_Click);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddUser.Image = global::Melleren.Properties.Resources.ImgUserAdd;
            this.btnAddUser.Location = new System.Drawing.Point(339, 11);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new System.Drawing.Size(30, 23);
            this.btnAddUser.TabIndex = 3;
            this.btnAddUser.ToolTipText = "Neuen Benutzer anlegen";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Location = new System.Drawing.Point(7, 16);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(52, 13);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "Benutzer:";
            // 
            // cbUser
            // 
            this.cbUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbUser.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbUser.Location = new System.Drawing.Point(114, 12);
            this.cbUser.Name = "cbUser";
            this.cbUser.Size = new System.Drawing.Size(184, 20);
            this.cbUser.TabIndex = 1;
            this.cbUser.SelectedValueChanged += new System.EventHandler(this.cbUser_SelectedValueChanged);
            // 
            // m_GroupTab
            // 
            this.m_GroupTab.Controls.Add(this.lblPerms);
            this.m_GroupTab.Controls.Add(this.permsGrid);
            this.m_GroupTab.Controls.Add(this.lblGroup);
            this.m_GroupTab.Controls.Add(this.cbGroup);
            this.m_GroupTab.Location = new System.Drawing.Point(1, 21);
            this.m_GroupTab.Name = "m_GroupTab";
            this.m_GroupTab.Size = new System.Drawing.Size(409, 200);
            this.m_GroupTab.TabStop = true;
            this.m_GroupTab.Text = "&Gruppenberechtigungen";
            // 
            // lblPerms
            // 
            this.lblPerms.AutoSize = true;
            this.lblPerms.BackColor = System.Drawing.Color.Transparent;
            this.lblPerms.Location = new System.Drawing.Point(6, 39);
            this.lblPerms.Name = "lblPerms";
            this.lblPerms.Size = new System.Drawing.Size(85, 13);
            this.lblPerms.TabIndex = 13;
            this.lblPerms.Text = "Berechtigungen:";
            // 
            // permsGrid
            // 
            this.permsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.permsGrid.ColumnAutoResize = true;
            permsGrid_DesignTimeLayout.LayoutString = resources.GetString("permsGrid_DesignTimeLayout.LayoutString");
            this.permsGrid.DesignTimeLayout = permsGrid_DesignTimeLayout;
            this.permsGrid.GroupByBoxVisible = false;
            this.permsGrid.Location = new System.Drawing.Point(114, 39);
            this.permsGrid.Name = "permsGrid";
            this.permsGrid.Size = new System.Drawing.Size(292, 158);
            this.permsGrid.TabIndex = 12;
            this.permsGrid.RowCheckStateChanging += new Janus.Windows.GridEX.RowCheckStateChangingEventHandler(this.permsGrid_RowCheckStateChanging);
            this.permsGrid.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.permsGrid_FormattingRow);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.BackColor = System.Drawing.Color.Transparent;
            this.lblGroup.Location = new System.Drawing.Point(6, 15);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(45, 13);
            this.lblGroup.TabIndex = 7;
            this.lblGroup.Text = "Gruppe:";
            // 
            // cbGroup
            // 
            this.cbGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbGroup.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbGroup.Location = new System.Drawing.Point(114, 12);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Size = new System.Drawing.Size(292, 20);
            this.cbGroup.TabIndex = 8;
            this.cbGroup.SelectedValueChanged += new System.EventHandler(this.cbGroup_SelectedValueChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(265, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // AdminUserForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(428, 268);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.m_TabStrip);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(370, 260);
            this.Name = "AdminUserForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Benutzer und Berechtigungen";
            ((System.ComponentModel.ISupportInitialize)(this.m_TabStrip)).EndInit();
            this.m_TabStrip.ResumeLayout(false);
            this.m_UserTab.ResumeLayout(false);
            this.m_UserTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupGrid)).EndInit();
            this.m_GroupTab.ResumeLayout(false);
            this.m_GroupTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.permsGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.UI.Tab.UITab m_TabStrip;
        private Janus.Windows.UI.Tab.UITabPage m_UserTab;
        private Janus.Windows.UI.Tab.UITabPage m_GroupTab;
        private System.Windows.Forms.Label lblUser;
        private Janus.Windows.EditControls.UIComboBox cbUser;
        private Janus.Windows.EditControls.UIButton btnAddUser;
        private Janus.Windows.EditControls.UIButton btnDelUser;
        private Janus.Windows.EditControls.UIButton btnEditUser;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.GridEX groupGrid;
        private Janus.Windows.EditControls.UIButton btnOK;
        private System.Windows.Forms.Label lblPerms;
        private Janus.Windows.GridEX.GridEX permsGrid;
        private System.Windows.Forms.Label lblGroup;
        private Janus.Windows.EditControls.UIComboBox cbGroup;
    }
}
