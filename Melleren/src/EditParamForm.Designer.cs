namespace Melleren
{
    partial class EditParamForm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditParamForm));
            this.lblPosition = new System.Windows.Forms.Label();
            this.lblParamGroupKey = new System.Windows.Forms.Label();
            this.lblMinMax = new System.Windows.Forms.Label();
            this.lblExpression = new System.Windows.Forms.Label();
            this.lblParamUnit = new System.Windows.Forms.Label();
            this.lblParamType = new System.Windows.Forms.Label();
            this.lblColCaption = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblParamKey = new System.Windows.Forms.Label();
            this.chkIsActive = new Janus.Windows.EditControls.UICheckBox();
            this.chkIsSystem = new Janus.Windows.EditControls.UICheckBox();
            this.cboParamGroupKey = new Janus.Windows.EditControls.UIComboBox();
            this.lblFormatString = new System.Windows.Forms.Label();
            this.lblAggregates = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtParamKey = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtPosition = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblIsMandatory = new System.Windows.Forms.Label();
            this.cboIsMandatory = new Janus.Windows.EditControls.UIComboBox();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtColCaption = new Janus.Windows.GridEX.EditControls.EditBox();
            this.cboParamType = new Janus.Windows.EditControls.UIComboBox();
            this.txtParamUnit = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtMinValue = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtMaxValue = new Janus.Windows.GridEX.EditControls.EditBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtFormatString = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtAggregates = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtExpression = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.btnOK = new Janus.Windows.EditControls.UIButton();
            this.label14 = new System.Windows.Forms.Label();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            this.warning = new System.Windows.Forms.ErrorProvider(this.components);
            this.chkIsOpState = new Janus.Windows.EditControls.UICheckBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtParamKeyAlias1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblParamKeyAlias1 = new System.Windows.Forms.Label();
            this.txtParamKeyAlias2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblParamKeyAlias2 = new System.Windows.Forms.Label();
            this.txtParamKeyAlias3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblParamKeyAlias3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warning)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPosition
            // 
            this.lblPosition.AutoSize = true;
            this.lblPosition.Location = new System.Drawing.Point(9, 39);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(47, 13);
            this.lblPosition.TabIndex = 2;
            this.lblPosition.Text = "Position:";
            // 
            // lblParamGroupKey
            // 
            this.lblParamGroupKey.AutoSize = true;
            this.lblParamGroupKey.Location = new System.Drawing.Point(9, 92);
            this.lblParamGroupKey.Name = "lblParamGroupKey";
            this.lblParamGroupKey.Size = new System.Drawing.Size(39, 13);
            this.lblParamGroupKey.TabIndex = 6;
            this.lblParamGroupKey.Text = "Modul:";
            // 
            // lblMinMax
            // 
            this.lblMinMax.AutoSize = true;
            this.lblMinMax.Location = new System.Drawing.Point(9, 325);
            this.lblMinMax.Name = "lblMinMax";
            this.lblMinMax.Size = new System.Drawing.Size(84, 13);
            this.lblMinMax.TabIndex = 26;
            this.lblMinMax.Text = "Min/Max Werte:";
            // 
            // lblExpression
            // 
            this.lblExpression.AutoSize = true;
            this.lblExpression.Location = new System.Drawing.Point(9, 403);
            this.lblExpression.Name = "lblExpression";
            this.lblExpression.Size = new System.Drawing.Size(41, 13);
            this.lblExpression.TabIndex = 34;
            this.lblExpression.Text = "Formel:";
            // 
            // lblParamUnit
            // 
            this.lblParamUnit.AutoSize = true;
            this.lblParamUnit.Location = new System.Drawing.Point(9, 299);
            this.lblParamUnit.Name = "lblParamUnit";
            this.lblParamUnit.Size = new System.Drawing.Size(39, 13);
            this.lblParamUnit.TabIndex = 24;
            this.lblParamUnit.Text = "Einheit";
            // 
            // lblParamType
            // 
            this.lblParamType.AutoSize = true;
            this.lblParamType.Location = new System.Drawing.Point(9, 274);
            this.lblParamType.Name = "lblParamType";
            this.lblParamType.Size = new System.Drawing.Size(53, 13);
            this.lblParamType.TabIndex = 21;
            this.lblParamType.Text = "Datentyp:";
            // 
            // lblColCaption
            // 
            this.lblColCaption.AutoSize = true;
            this.lblColCaption.Location = new System.Drawing.Point(9, 247);
            this.lblColCaption.Name = "lblColCaption";
            this.lblColCaption.Size = new System.Drawing.Size(95, 13);
            this.lblColCaption.TabIndex = 19;
            this.lblColCaption.Text = "Spaltenüberschrift:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(9, 221);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 13);
            this.lblName.TabIndex = 17;
            this.lblName.Text = "Bezeichnung:";
            // 
            // lblParamKey
            // 
            this.lblParamKey.AutoSize = true;
            this.lblParamKey.Location = new System.Drawing.Point(9, 65);
            this.lblParamKey.Name = "lblParamKey";
            this.lblParamKey.Size = new System.Drawing.Size(69, 13);
            this.lblParamKey.TabIndex = 4;
            this.lblParamKey.Text = "Kennzeichen";
            // 
            // chkIsActive
            // 
            this.chkIsActive.Location = new System.Drawing.Point(126, 12);
            this.chkIsActive.Name = "chkIsActive";
            this.chkIsActive.Size = new System.Drawing.Size(104, 23);
            this.chkIsActive.TabIndex = 0;
            this.chkIsActive.Text = "Aktiviert";
            // 
            // chkIsSystem
            // 
            this.chkIsSystem.Location = new System.Drawing.Point(228, 12);
            this.chkIsSystem.Name = "chkIsSystem";
            this.chkIsSystem.Size = new System.Drawing.Size(116, 23);
            this.chkIsSystem.TabIndex = 1;
            this.chkIsSystem.Text = "Systemparameter";
            // 
            // cboParamGroupKey
            // 
            this.cboParamGroupKey.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboParamGroupKey.Location = new System.Drawing.Point(126, 88);
            this.cboParamGroupKey.Name = "cboParamGroupKey";
            this.cboParamGroupKey.Size = new System.Drawing.Size(218, 20);
            this.cboParamGroupKey.TabIndex = 7;
            this.cboParamGroupKey.Validating += new System.ComponentModel.CancelEventHandler(this.cboParamGroupKey_Validating);
            // 
            // lblFormatString
            // 
            this.lblFormatString.AutoSize = true;
            this.lblFormatString.Location = new System.Drawing.Point(9, 351);
            this.lblFormatString.Name = "lblFormatString";
            this.lblFormatString.Size = new System.Drawing.Size(71, 13);
            this.lblFormatString.TabIndex = 30;
            this.lblFormatString.Text = "Formatierung:";
            // 
            // lblAggregates
            // 
            this.lblAggregates.AutoSize = true;
            this.lblAggregates.Location = new System.Drawing.Point(9, 377);
            this.lblAggregates.Name = "lblAggregates";
            this.lblAggregates.Size = new System.Drawing.Size(59, 13);
            this.lblAggregates.TabIndex = 32;
            this.lblAggregates.Text = "Aggregate:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(9, 428);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(75, 13);
            this.lblDescription.TabIndex = 36;
            this.lblDescription.Text = "Beschreibung:";
            // 
            // txtParamKey
            // 
            this.txtParamKey.Location = new System.Drawing.Point(126, 62);
            this.txtParamKey.Name = "txtParamKey";
            this.txtParamKey.Size = new System.Drawing.Size(219, 20);
            this.txtParamKey.TabIndex = 5;
            this.txtParamKey.Validating += new System.ComponentModel.CancelEventHandler(this.txtParamKey_Validating);
            // 
            // txtPosition
            // 
            this.txtPosition.Location = new System.Drawing.Point(126, 36);
            this.txtPosition.Name = "txtPosition";
            this.txtPosition.Size = new System.Drawing.Size(95, 20);
            this.txtPosition.TabIndex = 3;
            this.txtPosition.Validating += new System.ComponentModel.CancelEventHandler(this.txtPosition_Validating);
            // 
            // lblIsMandatory
            // 
            this.lblIsMandatory.AutoSize = true;
            this.lblIsMandatory.Location = new System.Drawing.Point(9, 196);
            this.lblIsMandatory.Name = "lblIsMandatory";
            this.lblIsMandatory.Size = new System.Drawing.Size(111, 13);
            this.lblIsMandatory.TabIndex = 14;
            this.lblIsMandatory.Text = "Erforderliche Eingabe:";
            // 
            // cboIsMandatory
            // 
            this.cboIsMandatory.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboIsMandatory.Location = new System.Drawing.Point(126, 192);
            this.cboIsMandatory.Name = "cboIsMandatory";
            this.cboIsMandatory.Size = new System.Drawing.Size(59, 20);
            this.cboIsMandatory.TabIndex = 15;
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(126, 218);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(357, 20);
            this.txtName.TabIndex = 18;
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(126, 428);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(357, 70);
            this.txtDescription.TabIndex = 37;
            this.txtDescription.Validating += new System.ComponentModel.CancelEventHandler(this.txtDescription_Validating);
            // 
            // txtColCaption
            // 
            this.txtColCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtColCaption.Location = new System.Drawing.Point(126, 244);
            this.txtColCaption.Name = "txtColCaption";
            this.txtColCaption.Size = new System.Drawing.Size(356, 20);
            this.txtColCaption.TabIndex = 20;
            this.txtColCaption.Validating += new System.ComponentModel.CancelEventHandler(this.txtColCaption_Validating);
            // 
            // cboParamType
            // 
            this.cboParamType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboParamType.Location = new System.Drawing.Point(126, 270);
            this.cboParamType.Name = "cboParamType";
            this.cboParamType.Size = new System.Drawing.Size(108, 20);
            this.cboParamType.TabIndex = 22;
            this.cboParamType.Validating += new System.ComponentModel.CancelEventHandler(this.cboParamType_Validating);
            // 
            // txtParamUnit
            // 
            this.txtParamUnit.Location = new System.Drawing.Point(126, 296);
            this.txtParamUnit.Name = "txtParamUnit";
            this.txtParamUnit.Size = new System.Drawing.Size(108, 20);
            this.txtParamUnit.TabIndex = 25;
            this.txtParamUnit.Validating += new System.ComponentModel.CancelEventHandler(this.txtParamUnit_Validating);
            // 
            // txtMinValue
            // 
            this.txtMinValue.Location = new System.Drawing.Point(126, 322);
            this.txtMinValue.Name = "txtMinValue";
            this.txtMinValue.Size = new System.Drawing.Size(45, 20);
            this.txtMinValue.TabIndex = 27;
            this.txtMinValue.Validating += new System.ComponentModel.CancelEventHandler(this.txtMinValue_Validating);
            // 
            // txtMaxValue
            // 
            this.txtMaxValue.Location = new System.Drawing.Point(187, 322);
            this.txtMaxValue.Name = "txtMaxValue";
            this.txtMaxValue.Size = new System.Drawing.Size(45, 20);
            this.txtMaxValue.TabIndex = 29;
            this.txtMaxValue.Validating += new System.ComponentModel.CancelEventHandler(this.txtMaxValue_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(172, 325);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(12, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "/";
            // 
            // txtFormatString
            // 
            this.txtFormatString.Location = new System.Drawing.Point(126, 348);
            this.txtFormatString.Name = "txtFormatString";
            this.txtFormatString.Size = new System.Drawing.Size(107, 20);
            this.txtFormatString.TabIndex = 31;
            this.txtFormatString.Validating += new System.ComponentModel.CancelEventHandler(this.txtFormatString_Validating);
            // 
            // txtAggregates
            // 
            this.txtAggregates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAggregates.Location = new System.Drawing.Point(126, 374);
            this.txtAggregates.Name = "txtAggregates";
            this.txtAggregates.Size = new System.Drawing.Size(357, 20);
            this.txtAggregates.TabIndex = 33;
            this.txtAggregates.Validating += new System.ComponentModel.CancelEventHandler(this.txtAggregates_Validating);
            // 
            // txtExpression
            // 
            this.txtExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpression.Location = new System.Drawing.Point(126, 400);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(357, 20);
            this.txtExpression.TabIndex = 35;
            this.txtExpression.Validating += new System.ComponentModel.CancelEventHandler(this.txtExpression_Validating);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(407, 504);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 39;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(326, 504);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 38;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(187, 196);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 13);
            this.label14.TabIndex = 16;
            this.label14.Text = "(laut Regelblatt 14)";
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // warning
            // 
            this.warning.ContainerControl = this;
            this.warning.Icon = ((System.Drawing.Icon)(resources.GetObject("warning.Icon")));
            // 
            // chkIsOpState
            // 
            this.chkIsOpState.Location = new System.Drawing.Point(240, 268);
            this.chkIsOpState.Name = "chkIsOpState";
            this.chkIsOpState.Size = new System.Drawing.Size(116, 23);
            this.chkIsOpState.TabIndex = 23;
            this.chkIsOpState.Text = "Betriebszustand";
            this.chkIsOpState.ToolTipText = "Bei Betriebszustands-Paramtern werden die zuletzt eingegebenen Werte automatisch für die folgenden Tage fortgeschrieben";
            // 
            // txtParamKeyAlias1
            // 
            this.txtParamKeyAlias1.Location = new System.Drawing.Point(126, 114);
            this.txtParamKeyAlias1.Name = "txtParamKeyAlias1";
            this.txtParamKeyAlias1.Size = new System.Drawing.Size(219, 20);
            this.txtParamKeyAlias1.TabIndex = 9;
            this.txtParamKeyAlias1.Validating += new System.ComponentModel.CancelEventHandler(this.txtParamKeyAlias1_Validating);
            // 
            // lblParamKeyAlias1
            // 
            this.lblParamKeyAlias1.AutoSize = true;
            this.lblParamKeyAlias1.Location = new System.Drawing.Point(9, 117);
            this.lblParamKeyAlias1.Name = "lblParamKeyAlias1";
            this.lblParamKeyAlias1.Size = new System.Drawing.Size(56, 13);
            this.lblParamKeyAlias1.TabIndex = 8;
            this.lblParamKeyAlias1.Text = "Kennung I";
            // 
            // txtParamKeyAlias2
            // 
            this.txtParamKeyAlias2.Location = new System.Drawing.Point(126, 140);
            this.txtParamKeyAlias2.Name = "txtParamKeyAlias2";
            this.txtParamKeyAlias2.Size = new System.Drawing.Size(219, 20);
            this.txtParamKeyAlias2.TabIndex = 11;
            this.txtParamKeyAlias2.Validating += new System.ComponentModel.CancelEventHandler(this.txtParamKeyAlias2_Validating);
            // 
            // lblParamKeyAlias2
            // 
            this.lblParamKeyAlias2.AutoSize = true;
            this.lblParamKeyAlias2.Location = new System.Drawing.Point(10, 143);
            this.lblParamKeyAlias2.Name = "lblParamKeyAlias2";
            this.lblParamKeyAlias2.Size = new System.Drawing.Size(59, 13);
            this.lblParamKeyAlias2.TabIndex = 10;
            this.lblParamKeyAlias2.Text = "Kennung II";
            // 
            // txtParamKeyAlias3
            // 
            this.txtParamKeyAlias3.Location = new System.Drawing.Point(126, 166);
            this.txtParamKeyAlias3.Name = "txtParamKeyAlias3";
            this.txtParamKeyAlias3.Size = new System.Drawing.Size(219, 20);
            this.txtParamKeyAlias3.TabIndex = 13;
            this.txtParamKeyAlias3.Validating += new System.ComponentModel.CancelEventHandler(this.txtParamKeyAlias3_Validating);
            // 
            // lblParamKeyAlias3
            // 
            this.lblParamKeyAlias3.AutoSize = true;
            this.lblParamKeyAlias3.Location = new System.Drawing.Point(10, 169);
            this.lblParamKeyAlias3.Name = "lblParamKeyAlias3";
            this.lblParamKeyAlias3.Size = new System.Drawing.Size(62, 13);
            this.lblParamKeyAlias3.TabIndex = 12;
            this.lblParamKeyAlias3.Text = "Kennung III";
            // 
            // EditParamForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 533);
            this.Controls.Add(this.txtParamKeyAlias3);
            this.Controls.Add(this.lblParamKeyAlias3);
            this.Controls.Add(this.txtParamKeyAlias2);
            this.Controls.Add(this.lblParamKeyAlias2);
            this.Controls.Add(this.txtParamKeyAlias1);
            this.Controls.Add(this.lblParamKeyAlias1);
            this.Controls.Add(this.chkIsOpState);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtExpression);
            this.Controls.Add(this.txtAggregates);
            this.Controls.Add(this.txtFormatString);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.txtMaxValue);
            this.Controls.Add(this.txtMinValue);
            this.Controls.Add(this.txtParamUnit);
            this.Controls.Add(this.cboParamType);
            this.Controls.Add(this.txtColCaption);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.cboIsMandatory);
            this.Controls.Add(this.lblIsMandatory);
            this.Controls.Add(this.txtPosition);
            this.Controls.Add(this.txtParamKey);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblAggregates);
            this.Controls.Add(this.lblFormatString);
            this.Controls.Add(this.cboParamGroupKey);
            this.Controls.Add(this.chkIsSystem);
            this.Controls.Add(this.chkIsActive);
            this.Controls.Add(this.lblParamKey);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblColCaption);
            this.Controls.Add(this.lblParamType);
            this.Controls.Add(this.lblParamUnit);
            this.Controls.Add(this.lblExpression);
            this.Controls.Add(this.lblMinMax);
            this.Controls.Add(this.lblParamGroupKey);
            this.Controls.Add(this.lblPosition);
            this.MinimumSize = new System.Drawing.Size(470, 460);
            this.Name = "EditParamForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Parameterdefinition";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Label lblParamGroupKey;
        private System.Windows.Forms.Label lblMinMax;
        private System.Windows.Forms.Label lblExpression;
        private System.Windows.Forms.Label lblParamUnit;
        private System.Windows.Forms.Label lblParamType;
        private System.Windows.Forms.Label lblColCaption;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblParamKey;
        private Janus.Windows.EditControls.UICheckBox chkIsActive;
        private Janus.Windows.EditControls.UICheckBox chkIsSystem;
        private Janus.Windows.EditControls.UIComboBox cboParamGroupKey;
        private System.Windows.Forms.Label lblFormatString;
        private System.Windows.Forms.Label lblAggregates;
        private System.Windows.Forms.Label lblDescription;
        private Janus.Windows.GridEX.EditControls.EditBox txtParamKey;
        private Janus.Windows.GridEX.EditControls.EditBox txtPosition;
        private System.Windows.Forms.Label lblIsMandatory;
        private Janus.Windows.EditControls.UIComboBox cboIsMandatory;
        private Janus.Windows.GridEX.EditControls.EditBox txtName;
        private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
        private Janus.Windows.GridEX.EditControls.EditBox txtColCaption;
        private Janus.Windows.EditControls.UIComboBox cboParamType;
        private Janus.Windows.GridEX.EditControls.EditBox txtParamUnit;
        private Janus.Windows.GridEX.EditControls.EditBox txtMinValue;
        private Janus.Windows.GridEX.EditControls.EditBox txtMaxValue;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.GridEX.EditControls.EditBox txtFormatString;
        private Janus.Windows.GridEX.EditControls.EditBox txtAggregates;
        private Janus.Windows.GridEX.EditControls.EditBox txtExpression;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.EditControls.UIButton btnOK;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ErrorProvider error;
        private System.Windows.Forms.ErrorProvider warning;
        private Janus.Windows.EditControls.UICheckBox chkIsOpState;
        private System.Windows.Forms.ToolTip toolTip;
        private Janus.Windows.GridEX.EditControls.EditBox txtParamKeyAlias1;
        private System.Windows.Forms.Label lblParamKeyAlias1;
        private Janus.Windows.GridEX.EditControls.EditBox txtParamKeyAlias3;
        private System.Windows.Forms.Label lblParamKeyAlias3;
        private Janus.Windows.GridEX.EditControls.EditBox txtParamKeyAlias2;
        private System.Windows.Forms.Label lblParamKeyAlias2;
    }
}
