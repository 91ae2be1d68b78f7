/*
 * Edits one parameter row of a plant document in a modal dialog, either an existing row in place
 * or a new row that is added to the table only on a successful save. EditParam or AddParam sets
 * m_ParamRow, UpdateControls copies its values into the controls and enables each one according to
 * the user's permissions, and ShowDialog then blocks until the dialog closes. Each input's
 * Validating handler asks the shared ParamValidator and records the outcome on either the error or
 * the warning provider. On OK, Apply runs ValidateAll, which re-validates every child and reads
 * the providers back, and only then writes the control values into the row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Common.Data;
using Melleren.Common;
using DataRow = System.Data.DataRow;
using ParamGroupRow = Melleren.Common.PlantDocumentData.ParamGroupRow;
using ParamRow = Melleren.Common.PlantDocumentData.ParamRow;
using PlantDocument = Melleren.Common.PlantDocumentData;

namespace Melleren
{
    /// <summary>
    /// Dialog, der die bearbeitung einzelner Parameter erlaubt
    /// </summary>
    public partial class EditParamForm : Form
    {
        #region Konstante

        /// <summary>
        /// Group key for user-defined parameters. Every row created by AddParam is put in this
        /// group, and BindParamGroupCombo offers it even when the document has no such group row.
        /// </summary>
        private const string OtherParamGroup = "Z0000001";
        /// <summary>
        /// Prefix for generated parameter keys; BuildNewParamKey does not add it a second time when
        /// the template key already starts with it.
        /// </summary>
        private const string NewParamKeyPrefix = "ANL_";
        /// <summary>
        /// Placeholder name for a new parameter that is not copied from a template.
        /// </summary>
        private const string NewParamName = "[Bezeichnung eingeben]";
        /// <summary>
        /// Values stored in the ParamType column. UpdateControls shows any value other than
        /// TextType, null included, as numeric.
        /// </summary>
        private const string NumericType = "System.Double";
        private const string TextType = "System.String";

        #endregion

        #region Felder

        /// <summary>
        /// Application object, read in UpdateControls for the current user's permissions.
        /// </summary>
        private MellerenApplication m_App = MellerenApplication.Current;
        /// <summary>
        /// Document whose Param and ParamGroup tables are read when the controls are filled and
        /// written when a parameter is saved.
        /// </summary>
        private UiPlantDocument m_Doc;
        /// <summary>
        /// Row being edited. It is set by EditParam or AddParam, and every method that reads it
        /// needs that to have happened first; in add mode it stays detached until Apply adds it.
        /// </summary>
        private PlantDocument.ParamRow m_ParamRow;
        private ParamValidator m_Validator;

        #endregion

        #region Konstruktor / Destruktor

        #region Konstruktor

        /// <summary>
        /// The constructor leaves m_ParamRow unset, so the dialog is shown only through EditParam
        /// or AddParam.
        /// </summary>
        internal EditParamForm(UiPlantDocument doc)
        {
            InitializeComponent();
            m_Validator = new ParamValidator(doc);
            FormUtil.SetAppIcon(this);

            m_Doc = doc;
            // Must follow the m_Doc assignment, because BindParamGroupCombo reads
            // m_Doc.ParamGroup.
            InitControls();
        }


        #endregion

        #endregion

        #region Methoden

        /// <summary>
        /// Fills the three combos and places the validation icons. Both providers get the same
        /// padding on each control, so an error and a warning appear at the same spot. The negative
        /// padding pulls each icon back over the control's right end, combos get twice the text-box
        /// offset, and the multiline description box takes a top-right alignment instead.
        /// </summary>
        private void InitControls()
        {
            BindParamGroupCombo();
            PopulateMandatoryCombo();
            PopulateParamTypeCombo();
            error.SetIconPadding(txtPosition, -18);
            error.SetIconPadding(txtParamKey, -18);
            error.SetIconPadding(cboParamGroupKey, -36);
            error.SetIconPadding(txtParamKeyAlias1, -18);
            error.SetIconPadding(txtParamKeyAlias2, -18);
            error.SetIconPadding(txtParamKeyAlias3, -18);
            error.SetIconPadding(cboIsMandatory, -36);
            error.SetIconPadding(txtName, -18);
            error.SetIconPadding(txtColCaption, -18);
            error.SetIconPadding(cboParamType, -36);
            error.SetIconPadding(txtParamUnit, -18);
            error.SetIconPadding(txtMinValue, -18);
            error.SetIconPadding(txtMaxValue, -18);
            error.SetIconPadding(txtFormatString, -18);
            error.SetIconPadding(txtAggregates, -18);
            error.SetIconPadding(txtExpression, -18);
            error.SetIconAlignment(txtDescription, ErrorIconAlignment.TopRight);

            warning.SetIconPadding(txtPosition, -18);
            warning.SetIconPadding(txtParamKey, -18);
            warning.SetIconPadding(cboParamGroupKey, -36);
            warning.SetIconPadding(txtParamKeyAlias1, -18);
            warning.SetIconPadding(txtParamKeyAlias2, -18);
            warning.SetIconPadding(txtParamKeyAlias3, -18);
            warning.SetIconPadding(cboIsMandatory, -36);
            warning.SetIconPadding(txtName, -18);
            warning.SetIconPadding(txtColCaption, -18);
            warning.SetIconPadding(cboParamType, -36);
            warning.SetIconPadding(txtParamUnit, -18);
            warning.SetIconPadding(txtMinValue, -18);
            warning.SetIconPadding(txtMaxValue, -18);
            warning.SetIconPadding(txtFormatString, -18);
            warning.SetIconPadding(txtAggregates, -18);
            warning.SetIconPadding(txtExpression, -18);
            warning.SetIconAlignment(txtDescription, ErrorIconAlignment.TopRight);

            toolTip.SetToolTip(lblColCaption,
                "Für Zeilenumbruch kann ' ~ ' verwendet werden. Es werden maximal 3 Zeilen angezeigt.");

            // The list of allowed aggregates is built at run time from the data table's
            // supported-aggregate list, joined with ", ".
            toolTip.SetToolTip(lblAggregates,
                "Aggregate können durch ', ' getrennt eingeben werden. Zulässige Aggregate: " +
                string.Join(", ", PlantDocument.ParamDataTable.SuppotedAggregates));

            toolTip.SetToolTip(lblParamKeyAlias1,
                "Die alternative Kennung I ist eine Zusatzinformation und wird z.B. im Formular mit den Betriebsdaten angezeigt.");

            toolTip.SetToolTip(lblParamKeyAlias2,
                "Die alternative Kennung II ist eine Zusatzinformation und wird z.B. im Formular mit den Betriebsdaten angezeigt.");

            toolTip.SetToolTip(lblParamKeyAlias3,
                "Die alternative Kennung III ist eine Zusatzinformation und wird z.B. im Formular mit den Betriebsdaten angezeigt.");
        }

        /// <summary>
        /// Adds one item per group, sorted by ParamGroupKey through the Select sort argument, with
        /// the group name as text and the key as value.
        /// </summary>
        private void BindParamGroupCombo()
        {
            foreach (DataRow row in m_Doc.ParamGroup.Select(null, "ParamGroupKey"))
            {
                ParamGroupRow group = (ParamGroupRow)row;
                cboParamGroupKey.Items.Add(group.Name, group.ParamGroupKey);
            }

            // Anwendergruppe für individuelle Patameter anlegen, falls nicht vorhanden
            if (!cboParamGroupKey.Items.Contains(OtherParamGroup))
            {
                // New rows are always assigned this group, so it must be selectable even before a
                // row for it exists; Apply creates the group row when a parameter using it is
                // saved.
                cboParamGroupKey.Items.Add("Individuelle Parameter", OtherParamGroup);
            }
        }


        /// <summary>
        /// Maps the Ja and Nein items to the booleans true and false, so UpdateControls can select
        /// by the row's IsMandatory value and Apply can cast SelectedValue back to bool.
        /// </summary>
        private void PopulateMandatoryCombo()
        {
            cboIsMandatory.Items.Clear();
            // True Zeile
            cboIsMandatory.Items.Add("Ja", true);
            // False Zeile
            cboIsMandatory.Items.Add("Nein", false);
        }

        /// <summary>
        /// Item values are the type-name strings that are written back to ParamType unchanged.
        /// </summary>
        private void PopulateParamTypeCombo()
        {
            cboParamType.Items.Clear();
            cboParamType.Items.Add("Numerisch", NumericType);
            cboParamType.Items.Add("Text", TextType);
        }


        /// <summary>
        /// Edits an existing row in place. Control values reach the row only through Apply on OK,
        /// so Cancel leaves the row untouched.
        /// </summary>
        internal void EditParam(PlantDocument.ParamRow paramRow)
        {
            m_ParamRow = paramRow;

            UpdateControls();
            ShowDialog();
        }

        /// <summary>
        /// Creates a new detached row. With a template, all of its column values are copied;
        /// otherwise only the placeholder name is set. The flags, group, key and position are then
        /// overwritten, so the copy is never a system or mandatory parameter and does not reuse the
        /// template's key. The row joins the table only in Apply, so Cancel simply discards it.
        /// </summary>
        internal void AddParam(PlantDocument.ParamRow paramRow)
        {
            m_ParamRow = m_Doc.Param.NewParamRow();
            if (paramRow != null)
            {
                // Copies every column, including IsActive and the SelectionList aliases, which are
                // not reset afterwards.
                m_ParamRow.ItemArray = (object[])paramRow.ItemArray.Clone(); //Kopieren
            }
            else
            {
                m_ParamRow.Name = NewParamName;
            }

            m_ParamRow.IsSystem = false;
            m_ParamRow.IsMandatory = false;
            m_ParamRow.IsOpState = false;
            m_ParamRow.ParamGroupKey = OtherParamGroup;
            // Derives the key from the template, not from the new row, so a copy of "X" becomes
            // "ANL_X" or a numbered variant of it.
            m_ParamRow.ParamKey = BuildNewParamKey(paramRow);
            m_ParamRow.Position = BuildNewPosition();

            UpdateControls();
            ShowDialog();
        }

        /// <summary>
        /// Parses the stored SelectionList into a ParamInfoData; a null or empty column gives a
        /// fresh, empty instance. Because ApplyExtendedParameterProperties starts from this parsed
        /// object, any other data it holds is written back together with the edited aliases.
        /// </summary>
        private ParamInfoData CreateExtendedParamProperties()
        {
            string selectionListValue = m_ParamRow != null && !m_ParamRow.IsSelectionListNull() ? m_ParamRow.SelectionList : null;

            if (string.IsNullOrEmpty(selectionListValue))
            {
                return new ParamInfoData();
            }

            return ParamInfoData.Create(selectionListValue);
        }


        /// <summary>
        /// Three permission tiers apply. A schema editor may change everything, including the
        /// system flag and the group; AdminUiParam alone always allows the display-related fields
        /// and allows all remaining fields only for rows that are not system rows. For example, an
        /// AdminUiParam user without EditSchema on a system row may change the caption, aliases and
        /// min/max values, but not the name, key or type.
        /// </summary>
        private void UpdateControls()
        {
            bool isSchemaEditor = m_App.Perms.EditSchema;
            bool canEditAllParams = (m_App.Perms.AdminUiParam && !m_ParamRow.IsSystem) || isSchemaEditor;
            bool canEditUiParams = m_App.Perms.AdminUiParam || isSchemaEditor;

            ParamInfoData info = CreateExtendedParamProperties();

            chkIsSystem.Checked = m_ParamRow.IsSystem;
            chkIsSystem.Enabled = isSchemaEditor;

            chkIsActive.Checked = m_ParamRow.IsActive;
            chkIsActive.Enabled = canEditUiParams;

            // Position
            txtPosition.Text = m_ParamRow.Position.ToString();
            txtPosition.Enabled = canEditAllParams;

            txtParamKey.Text = m_ParamRow.ParamKey;
            // The key can be edited only while the row is detached, which is the new row from
            // AddParam; an existing row's key stays fixed even for schema editors.
            txtParamKey.Enabled = canEditAllParams && (m_ParamRow.RowState == DataRowState.Detached);

            cboParamGroupKey.SelectedValue = m_ParamRow.ParamGroupKey;
            cboParamGroupKey.Enabled = isSchemaEditor;

            txtParamKeyAlias1.Text = info != null ? info.ParamKeyAlias1 : string.Empty;
            txtParamKeyAlias1.Enabled = canEditUiParams;
            txtParamKeyAlias2.Text = info != null ? info.ParamKeyAlias2 : string.Empty;
            txtParamKeyAlias2.Enabled = canEditUiParams;
            txtParamKeyAlias3.Text = info != null ? info.ParamKeyAlias3 : string.Empty;
            txtParamKeyAlias3.Enabled = canEditUiParams;
            cboIsMandatory.SelectedValue = m_ParamRow.IsMandatory;
            cboIsMandatory.Enabled = canEditAllParams;
            txtName.Text = m_ParamRow.Name;
            txtName.Enabled = canEditAllParams;

            txtColCaption.Text = m_ParamRow.IsColCaptionNull() ? string.Empty : m_ParamRow.ColCaption;
            txtColCaption.Enabled = canEditUiParams;

            // Datentyp (Standard ist "Zahl")
            if (!m_ParamRow.IsParamTypeNull() && m_ParamRow.ParamType == TextType)
            {
                // Only an exact TextType value selects Text.
                cboParamType.SelectedValue = TextType;
            }
            else
            {
                // Null or any other value falls back to numeric; saving then writes NumericType
                // explicitly into the row.
                cboParamType.SelectedValue = NumericType;
            }
            cboParamType.Enabled = canEditAllParams;

            chkIsOpState.Checked = m_ParamRow.IsOpState;
            chkIsOpState.Enabled = canEditUiParams;

            txtParamUnit.Text = m_ParamRow.IsParamUnitNull() ? string.Empty : m_ParamRow.ParamUnit;
            txtParamUnit.Enabled = canEditAllParams;
            // Min and max are stored as numbers and shown in local number format; Apply and the
            // min/max validators convert the text back to invariant form.
            txtMinValue.Text = m_ParamRow.IsMinValueNull() ? string.Empty : m_ParamRow.MinValue.ToLocalNumber();
            txtMinValue.Enabled = canEditUiParams;
            txtMaxValue.Text = m_ParamRow.IsMaxValueNull() ? string.Empty : m_ParamRow.MaxValue.ToLocalNumber();
            txtMaxValue.Enabled = canEditUiParams;
            txtFormatString.Text = m_ParamRow.IsFormatStringNull() ? string.Empty : m_ParamRow.FormatString;
            txtFormatString.Enabled = canEditAllParams;
            txtAggregates.Text = m_ParamRow.IsAggregatesNull() ? string.Empty : m_ParamRow.Aggregates;
            txtAggregates.Enabled = canEditUiParams;
            txtExpression.Text = m_ParamRow.IsExpressionNull() ? string.Empty : m_ParamRow.Expression;
            txtExpression.Enabled = canEditAllParams;
            txtDescription.Text = m_ParamRow.IsDescriptionNull() ? string.Empty : m_ParamRow.Description;
            txtDescription.Enabled = canEditAllParams;
        }

        /// <summary>
        /// Finds the first free position from 1000 upward within the user-defined group only,
        /// because new rows are always placed there. For example, with 1000 and 1002 taken it
        /// returns 1001. The row being added is still detached, so it is not counted by the Select.
        /// </summary>
        private int BuildNewPosition()
        {
            const string format = "ParamGroupKey = '{0}' AND Position = {1}";
            const int offset = 1000;

            // Wert ab 1000 um einen Block für benutzerspezifische Parameter frei zu halten!
            string filter;
            // Starts one below the offset because the loop increments before its first test.
            int position = offset - 1;
            do
            {
                position++;
                filter = string.Format(format, OtherParamGroup, position);
            } while (m_Doc.Param.Select(filter).Length > 0);

            return position;
        }

        /// <summary>
        /// Builds a key that does not exist yet in the Param table. Template "T" gives "ANL_T", and
        /// if that is taken, then "ANL_T_1", "ANL_T_2" and so on; the counter is always appended to
        /// the base candidate, not to the previous attempt. A template already named "ANL_T" exists
        /// itself, so its copy becomes "ANL_T_1". Without a template the base is "ANL_PARAM".
        /// </summary>
        private string BuildNewParamKey(PlantDocument.ParamRow paramRow)
        {
            string candidateKey;
            if (paramRow != null)
            {
                if (paramRow.ParamKey.StartsWith(NewParamKeyPrefix))
                {
                    candidateKey = paramRow.ParamKey;
                }
                else
                {
                    candidateKey = NewParamKeyPrefix + paramRow.ParamKey;
                }
            }
            else
            {
                candidateKey = NewParamKeyPrefix + "PARAM";
            }

            string paramKey = candidateKey;

            int index = 1;
            while (m_Doc.Param.FindByParamKey(paramKey) != null)
            {
                paramKey = string.Format("{0}_{1}", candidateKey, index++);
            }

            return paramKey;
        }

        /// <summary>
        /// Writes the controls into the row and returns true only when that succeeds. Validation
        /// runs first, so nothing is written when there are errors or the user rejects the
        /// warnings; an exception is shown to the user and also returns false, which keeps the
        /// dialog open.
        /// </summary>
        private bool Apply()
        {
            try
            {
                if (!ValidateAll())
                {
                    return false;
                }

                string paramGroupKey = (string)cboParamGroupKey.SelectedValue;
                // Makes sure the selected group has a row before the parameter points to it; in
                // practice this covers the user-defined group that BindParamGroupCombo added only
                // to the combo.
                if (m_Doc.ParamGroup.FindByParamGroupKey(paramGroupKey) == null)
                {
                    // The combo item is looked up by its key, and its display text becomes the new
                    // group's name.
                    m_Doc.ParamGroup.AddParamGroupRow(paramGroupKey, cboParamGroupKey.Items[paramGroupKey].Text, true, null);
                }

                m_ParamRow.IsSystem = chkIsSystem.Checked;
                m_ParamRow.IsActive = chkIsActive.Checked;
                // Relies on the position validator having accepted the text earlier in
                // ValidateAll.
                m_ParamRow.Position = Convert.ToInt32(txtPosition.Text);
                ApplyStringValue(m_Doc.Param.ParamKeyColumn, txtParamKey.Text);
                ApplyStringValue(m_Doc.Param.ParamGroupKeyColumn, paramGroupKey);
                m_ParamRow.IsMandatory = (bool)cboIsMandatory.SelectedValue;
                ApplyStringValue(m_Doc.Param.NameColumn, txtName.Text);
                ApplyStringValue(m_Doc.Param.ColCaptionColumn, txtColCaption.Text);
                m_ParamRow.ParamType = (string)cboParamType.SelectedValue;
                m_ParamRow.IsOpState = chkIsOpState.Checked;
                ApplyStringValue(m_Doc.Param.ParamUnitColumn, txtParamUnit.Text);
                // Min and max are converted to invariant form before storing; empty text becomes
                // DBNull when the column allows it.
                ApplyStringValue(m_Doc.Param.MinValueColumn, txtMinValue.Text.ToInvariantNumber());
                ApplyStringValue(m_Doc.Param.MaxValueColumn, txtMaxValue.Text.ToInvariantNumber());
                ApplyStringValue(m_Doc.Param.FormatStringColumn, txtFormatString.Text);
                ApplyStringValue(m_Doc.Param.AggregatesColumn, txtAggregates.Text);
                ApplyStringValue(m_Doc.Param.ExpressionColumn, txtExpression.Text);
                ApplyStringValue(m_Doc.Param.DescriptionColumn, txtDescription.Text);

                ApplyExtendedParameterProperties();

                // Attaches a new row only after all of its columns are set; rows passed to
                // EditParam are already in the table and were changed in place.
                if (m_ParamRow.RowState == DataRowState.Detached)
                {
                    m_Doc.Param.AddParamRow(m_ParamRow);
                }

                return true;
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler beim Speichern des Parameters!", ex, this);
            }

            return false;
        }

        /// <summary>
        /// Updates only the three aliases in the parsed extended properties. If the result is
        /// empty, SelectionList is set to null instead of an empty serialized string.
        /// </summary>
        private void ApplyExtendedParameterProperties()
        {
            ParamInfoData info = CreateExtendedParamProperties();

            info.ParamKeyAlias1 = txtParamKeyAlias1.Text;
            info.ParamKeyAlias2 = txtParamKeyAlias2.Text;
            info.ParamKeyAlias3 = txtParamKeyAlias3.Text;

            if (info.IsEmpty())
            {
                m_ParamRow.SetSelectionListNull();
            }
            else
            {
                m_ParamRow.SelectionList = info.SaveAsString();
            }
        }


        /// <summary>
        /// Trims the input and stores DBNull for empty text in nullable columns. For example, "  kg
        /// " is stored as "kg", and "   " becomes DBNull; a column that does not allow null gets an
        /// empty string instead.
        /// </summary>
        private void ApplyStringValue(DataColumn dataColumn, string sValue)
        {
            string sNewValue = sValue.Trim();
            if (sNewValue.Length == 0 && dataColumn.AllowDBNull)
            {
                m_ParamRow[dataColumn] = Convert.DBNull;
            }
            else
            {
                m_ParamRow[dataColumn] = sNewValue;
            }
        }

        /// <summary>
        /// Closes only after a successful Apply; otherwise the dialog stays open for corrections.
        /// DialogResult is set before Close so the ShowDialog caller sees OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (Apply())
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler", ex);
            }
        }

        /// <summary>
        /// Closes without Apply, so an edited row keeps its old values and a new row stays
        /// detached.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }



        #region Validierungsroutinen / Controls

        /// <summary>
        /// ValidateChildren raises Validating on every child, so fields that never had focus are
        /// checked as well. Its return value is ignored; the outcome is read back from the
        /// providers instead. Errors block the save with a general message, while warnings are
        /// listed and the user chooses Yes or No. The method returns true when there are no errors
        /// and either there are no warnings or the user confirmed.
        /// </summary>
        private bool ValidateAll()
        {
            ValidateChildren();

            List<string> errors = GetAllErrors();
            if (errors.Count > 0)
            {
                MellerenApplication.ShowError(
                    "Fehler in Eingaben!\r\n" +
                    "Die Parameterdefinition kann nicht gespeichert werden da ein oder mehrere Fehler fesgestellt wurden. " +
                    "Bitte Überprüfen Sie die Eingaben.",
                    HelpId.NoHelpAvailiable, this);
                return false;

            }
            else
            {
                List<string> warnings = GetAllWarnings();
                if (warnings.Count > 0)
                {
                    StringBuilder sb = new StringBuilder("Bei der Überprüfung sind Warnungen aufgetreten!");
                    sb.AppendLine();
                    foreach (string warn in warnings)
                    {
                        sb.AppendLine(warn);
                    }
                    sb.AppendLine();
                    sb.Append("Sollen die Eingaben trotzdem gespeichert werden?");

                    DialogResult result = MellerenApplication.ShowMessageBox(
                        MessageType.Warning,
                        sb.ToString(),
                        HelpId.NoHelpAvailiable,
                        MessageBoxButtons.YesNo,
                        false,
                        new Size(400,220),
                        this
                    );

                    return result == DialogResult.Yes;
                }
            }

            return true;
        }

        private List<string> GetAllErrors()
        {
            List<string> errors = new List<string>();
            string error;
            // Only the form's direct children are scanned. Every validated input is added straight
            // to the form, and a control moved into a container would no longer be counted. A copy
            // is scanned: under Mono the provider adds its icon control to the form on a first query.
            foreach (Control ctl in new System.Collections.ArrayList(Controls))
            {
                // Collects every non-empty error text in the order of the Controls collection.
                error = this.error.GetError(ctl);
                if (!string.IsNullOrEmpty(error))
                {
                    errors.Add(error);
                }
            }

            return errors;
        }

        /// <summary>
        /// Collects the warning provider's texts in the same way and over the same direct children
        /// as GetAllErrors.
        /// </summary>
        private List<string> GetAllWarnings()
        {
            List<string> warnings = new List<string>();
            string warning;
            foreach (Control ctl in new System.Collections.ArrayList(Controls))
            {
                warning = this.warning.GetError(ctl);
                if (!string.IsNullOrEmpty(warning))
                {
                    warnings.Add(warning);
                }
            }

            return warnings;
        }

        /// <summary>
        /// Each level sets at most one provider and clears the other, so a control never shows an
        /// error and a warning at the same time. A level outside these three leaves both providers
        /// unchanged.
        /// </summary>
        private void SetValidationResult(Control ctl, ValidationResult res)
        {
            if (res.Level == ErrorLevel.OK)
            {
                error.SetError(ctl, null);
                warning.SetError(ctl, null);
            }
            else if (res.Level == ErrorLevel.Warning)
            {
                warning.SetError(ctl, res.Text);
                error.SetError(ctl, null);
            }
            else if (res.Level == ErrorLevel.Error)
            {
                warning.SetError(ctl, null);
                error.SetError(ctl, res.Text);
            }

        }


        /// <summary>
        /// None of the Validating handlers set e.Cancel, so focus can leave an invalid field;
        /// invalid input only blocks saving, in ValidateAll.
        /// </summary>
        private void txtPosition_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidPosition(txtPosition.Text);
            SetValidationResult(txtPosition, res);
        }

        /// <summary>
        /// Checks uniqueness only after the key syntax is valid, and passes the row being edited
        /// together with the entered text.
        /// </summary>
        private void txtParamKey_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidParamKey(txtParamKey.Text);
            if (res.IsValid)
            {
                res = m_Validator.IsUniqueKey(m_ParamRow, txtParamKey.Text);
            }
            SetValidationResult(txtParamKey, res);
        }

        private void cboParamGroupKey_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res;
            // The user-defined group is accepted without the validator, because its group row may
            // not exist yet until Apply creates it.
            if (cboParamGroupKey.SelectedValue.ToString() != OtherParamGroup)
            {
                res = m_Validator.IsValidParamGroupKey(cboParamGroupKey.SelectedValue);
            }
            else
            {
                res = new ValidationResult(ValidatinResultCode.Valid, String.Empty, ErrorLevel.OK);
            }
            SetValidationResult(cboParamGroupKey, res);
        }

        private void txtParamKeyAlias1_Validating(object sender, CancelEventArgs e)
        {
            // The same alias check is used for all three alias fields.
            ValidationResult res = m_Validator.IsValidParameterKeyAlias(txtParamKeyAlias1.Text);
            SetValidationResult(txtParamKeyAlias1, res);
        }


        private void txtParamKeyAlias2_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidParameterKeyAlias(txtParamKeyAlias2.Text);
            SetValidationResult(txtParamKeyAlias2, res);
        }

        private void txtParamKeyAlias3_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidParameterKeyAlias(txtParamKeyAlias3.Text);
            SetValidationResult(txtParamKeyAlias3, res);
        }

        private void txtName_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidName(txtName.Text);
            SetValidationResult(txtName, res);
        }

        private void txtColCaption_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidColCaption(txtColCaption.Text);
            SetValidationResult(txtColCaption, res);
        }

        private void cboParamType_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidParamType(cboParamType.SelectedValue);
            SetValidationResult(cboParamType, res);
        }

        private void txtParamUnit_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidParamUnit(txtParamUnit.Text);
            SetValidationResult(txtParamUnit, res);
        }

        private void txtMinValue_Validating(object sender, CancelEventArgs e)
        {
            // Converts to invariant form before validating, the same form Apply stores.
            ValidationResult res = m_Validator.IsValidMinValue(txtMinValue.Text.ToInvariantNumber());
            SetValidationResult(txtMinValue, res);
        }

        private void txtMaxValue_Validating(object sender, CancelEventArgs e)
        {
            // Uses the same conversion as the minimum, so both values are checked in the form they
            // are saved in.
            ValidationResult res = m_Validator.IsValidMaxValue(txtMaxValue.Text.ToInvariantNumber());
            SetValidationResult(txtMaxValue, res);
        }

        private void txtFormatString_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidFormatString(txtFormatString.Text);
            SetValidationResult(txtFormatString, res);
        }

        private void txtAggregates_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidAggregates(txtAggregates.Text);
            SetValidationResult(txtAggregates, res);
        }

        private void txtExpression_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidExpression(txtExpression.Text);
            SetValidationResult(txtExpression, res);
        }

        private void txtDescription_Validating(object sender, CancelEventArgs e)
        {
            ValidationResult res = m_Validator.IsValidDescription(txtDescription.Text);
            SetValidationResult(txtDescription, res);
        }



        #endregion

        #endregion

    }
}
