/*
 * Lets a user view, add, delete and edit the sludge analysis reports of one plant document, loaded
 * from and saved back through a SludgeReportSystem using the document's SourcePath and Key. A date
 * combo lists the reports, and the combo's selection handler makes one of them current.
 * UpdateControls copies the current report's values into numeric boxes, and the Validated and
 * ValueChanged handlers write edits back into the report, storing -1.0 for an empty box.
 * Validating handlers keep mass fields in 0..1000 and percent fields in 0..100. Two flags stop
 * handler loops, and switching reports, adding through the button and saving all run
 * CheckCurrentReport first.
 */
using System;
using System.ComponentModel;

using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;

using Melleren.Facade;
using Melleren.Documents;

namespace Melleren
{
    /// <summary>
    /// Eingabe der Klärschlammgutachten einer Anlage.
    /// </summary>
    internal class SludgeReportForm : PlantDocumentFormBase
    {
        private const string TS_Key = "KSG_TS_Prozent_FS";

        #region Member und Propertys

        /// <summary>
        /// Holds the loaded report collection; the combo is rebuilt from its Reports.Values after
        /// every add or delete, so it must stay in step with the combo.
        /// </summary>
        private SludgeReportSystem m_ReportSystem;
        /// <summary>
        /// Report shown in the boxes. It is null when the combo is empty, and every write-back
        /// handler skips the write in that case.
        /// </summary>
        private SludgeReport m_CurrentReport;
        /// <summary>
        /// True only while UpdateControls fills the boxes. The ValueChanged handlers check it so
        /// that clearing the boxes to null does not write -1.0 back into the report.
        /// </summary>
        bool inUpdateControls = false;
        /// <summary>
        /// Set while the combo handler runs. Resetting SelectedValue to the old report can raise
        /// the event again, and this flag makes that nested call return at once.
        /// </summary>
        bool InSelectedIndexChanged;
        #endregion

        #region Konstruktoren

        /// <summary>
        /// Order matters: controls must exist before ApplyPermissions touches them, and Document is
        /// set before its SourcePath and Key load the reports. The combo is then filled with the
        /// report nearest to now selected. The final UpdateControls clears the boxes and sets their
        /// enabled state even when there is no report.
        /// </summary>
        internal SludgeReportForm(UiPlantDocument doc)
        {
            InitializeComponent();
            ApplyPermissions();
            Document = doc;
            m_ReportSystem = new SludgeReportSystem(MellerenApplication.Current.Perms);
            m_ReportSystem.LoadReports(doc.SourcePath, doc.Key);
            PopulateReportsCombo(DateTime.Now);

            UpdateControls();
        }
        #endregion

        #region Permissions

        /// <summary>
        /// Anwendung von Probe Lesen/Schreiben
        /// für einen Benutzer
        /// </summary>
        private void ApplyPermissions()
        {
            // The same permission flag gates the New and Delete buttons and the read-only state of
            // every numeric box, so a read-only user can browse but not edit.
            bool bReadOnly = _app.Perms.ReadOnly;
            btnNew.Enabled = !bReadOnly;
            btnDelete.Enabled = !bReadOnly;

            SetReadOnly(this, bReadOnly);
        }

        /// <summary>
        /// Werte aller NumericEditBox-Control auf nurLesen
        /// Parameter: Control, nurLesen=true
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="readOnly"></param>
        private void SetReadOnly(System.Windows.Forms.Control ctl, bool readOnly)
        {
            // Recurses into every container, because the numeric boxes sit inside group boxes
            // within backFrame. A NumericEditBox itself is not searched further.
            foreach (System.Windows.Forms.Control c in ctl.Controls)
            {
                if (c is NumericEditBox)
                {
                    NumericEditBox nudb = (NumericEditBox)c;
                    nudb.ReadOnly = readOnly;
                }
                else
                    SetReadOnly(c, readOnly);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The setter only assigns the field. It neither refreshes the boxes nor moves the combo
        /// selection, so a caller must call UpdateControls itself.
        /// </summary>
        public SludgeReport CurrentReport
        {
            get { return m_CurrentReport; }
            set { m_CurrentReport = value; }
        }



        #endregion

        protected override void OnCancel()
        {
            // The question is asked only when there are unsaved changes. Any answer other than Yes
            // returns before base.OnCancel, so the form stays open.
            if (HasChanges)
            {
                if (MellerenApplication.ShowYesNoQuestion(
                    "Änderungen verwerfen?" + Environment.NewLine +
                    "Die Änderungen an den Klärschlammgutachten werden nicht gespeichert. " +
                    "Sollen die Änderungen wirklich verwofen werden?",
                    HelpId.NoHelpAvailiable) != System.Windows.Forms.DialogResult.Yes)
                {
                    return;
                }
            }
            base.OnCancel();
        }

        /// <summary>
        /// An invalid current report blocks saving and returns false. If the save throws, the error
        /// is shown and HasChanges stays set, so a later cancel still warns about unsaved edits.
        /// </summary>
        public override bool ApplyChanges()
        {
            if (!CheckCurrentReport())
            {
                return false;
            }
            try
            {
                m_ReportSystem.SaveReports(Document.SourcePath, Document.Key);
                HasChanges = false;
                return true;
            }
            catch (Exception e)
            {
                MellerenApplication.ShowException(
                    "Fehler beim Speichern der Daten!",
                    e, this);
                return false;
            }
        }

        /// <summary>
        /// Each item shows the short date text and carries the SludgeReport object as its value.
        /// Items follow the enumeration order of Reports.Values.
        /// </summary>
        private void PopulateReportsCombo(DateTime dt)
        {
            cboReportDate.Items.Clear();
            foreach (SludgeReport rep in m_ReportSystem.Reports.Values)
            {
                cboReportDate.Items.Add(rep.Date.ToShortDateString(), rep);
            }
            SelectReportNearest(dt);
        }

        /// <summary>
        /// Picks the report with the smallest absolute tick distance to dt. With reports 3 days
        /// before and 6 days after dt, the diffs are 3 and 6 days, so the earlier one wins. On a
        /// tie the strict &lt; keeps the item listed first. With no items, the combo text and the
        /// current report are cleared.
        /// </summary>
        private void SelectReportNearest(DateTime dt)
        {
            SludgeReport nearest = null;
            // Longs sind größer als DateTimes!
            long diff = DateTime.MaxValue.Ticks;
            foreach (Janus.Windows.EditControls.UIComboBoxItem item in cboReportDate.Items)
            {
                SludgeReport rep = (SludgeReport)item.Value;
                long curr = Math.Abs(rep.Date.Ticks - dt.Ticks);
                if (curr < diff)
                {
                    nearest = rep;
                    diff = curr;
                }
            }
            if (nearest != null)
            {
                // m_CurrentReport is not assigned here. It changes in
                // cboReportDate_SelectedIndexChanged when the selection moves.
                cboReportDate.SelectedValue = nearest;
            }
            else
            {
                cboReportDate.Text = "";
                m_CurrentReport = null;
            }
        }

        /// <summary>
        /// Every box is cleared first, so a group whose check fails stays empty rather than showing
        /// the previous report's numbers. The finally block resets the flag even if a report getter
        /// throws.
        /// </summary>
        private void UpdateControls()
        {
            try
            {
                this.inUpdateControls = true;

                neTsFs.Value = null;
                neTsPercentFs.Value = null;
                neOtsFS.Value = null;
                neOtsTS.Value = null;
                neOtsPercentFS.Value = null;
                neOtsPercentTS.Value = null;
                neNgesFS.Value = null;
                neNgesTS.Value = null;
                neNgesPercentFS.Value = null;
                neNgesPercentTS.Value = null;
                nePgesFS.Value = null;
                nePgesTS.Value = null;
                nePgesPercentFS.Value = null;
                nePgesPercentTS.Value = null;
                neP2O5FS.Value = null;
                neP2O5TS.Value = null;
                neP2O5PercentFS.Value = null;
                neP2O5PercentTS.Value = null;
                if (m_CurrentReport != null)
                {
                    SludgeReport rep = m_CurrentReport;
                    if (rep.IsTsValid())
                    {
                        neTsFs.Value = rep.TsFs;
                        neTsPercentFs.Value = rep.TsPercentFs;
                    }

                    // A group is filled only when its validity check passes and its TS mass is
                    // non-negative. -1.0 is what the handlers store for an empty box, so this test
                    // hides such groups.
                    if (rep.IsOtsValid()
                        && rep.OtsTs >= 0.0
                        )
                    {
                        neOtsFS.Value = rep.OtsFs;
                        neOtsTS.Value = rep.OtsTs;
                        neOtsPercentFS.Value = rep.OtsPercentFs;
                        neOtsPercentTS.Value = rep.OtsPercentTs;
                    }

                    if (rep.IsNgesValid()
                        && rep.NgesTs >= 0.0
                        )
                    {
                        neNgesFS.Value = rep.NgesFs;
                        neNgesTS.Value = rep.NgesTs;
                        neNgesPercentFS.Value = rep.NgesPercentFs;
                        neNgesPercentTS.Value = rep.NgesPercentTs;
                    }

                    if (rep.IsPgesValid()
                        && rep.PgesTs >= 0.0
                        )
                    {
                        nePgesFS.Value = rep.PgesFs;
                        nePgesTS.Value = rep.PgesTs;
                        nePgesPercentFS.Value = rep.PgesPercentFs;
                        nePgesPercentTS.Value = rep.PgesPercentTs;
                    }

                    if (rep.IsP2O5Valid()
                        && rep.PgesTs >= 0.0
                        )
                    {
                        neP2O5FS.Value = rep.P2O5Fs;
                        neP2O5TS.Value = rep.P2O5Ts;
                        neP2O5PercentFS.Value = rep.P2O5PercentFs;
                        neP2O5PercentTS.Value = rep.P2O5PercentTs;
                    }
                }
                // Runs while inUpdateControls is still true, so enabling boxes cannot trigger
                // write-back.
                UpdateEnabledState();
            }

            finally
            {
                this.inUpdateControls = false;
            }
        }

        /// <summary>
        /// The two TS boxes are enabled whenever a report exists. The other sixteen boxes all
        /// follow neOtsFS, which also needs IsTsValid, so the user must enter the TS values before
        /// anything else.
        /// </summary>
        private void UpdateEnabledState()
        {
            neTsFs.Enabled = m_CurrentReport != null;
            neTsPercentFs.Enabled = neTsFs.Enabled;
            neOtsFS.Enabled = m_CurrentReport != null && m_CurrentReport.IsTsValid();
            neOtsTS.Enabled = neOtsFS.Enabled;
            neOtsPercentFS.Enabled = neOtsFS.Enabled;
            neOtsPercentTS.Enabled = neOtsFS.Enabled;
            neNgesFS.Enabled = neOtsFS.Enabled;
            neNgesTS.Enabled = neOtsFS.Enabled;
            neNgesPercentFS.Enabled = neOtsFS.Enabled;
            neNgesPercentTS.Enabled = neOtsFS.Enabled;
            nePgesFS.Enabled = neOtsFS.Enabled;
            nePgesTS.Enabled = neOtsFS.Enabled;
            nePgesPercentFS.Enabled = neOtsFS.Enabled;
            nePgesPercentTS.Enabled = neOtsFS.Enabled;
            neP2O5FS.Enabled = neOtsFS.Enabled;
            neP2O5TS.Enabled = neOtsFS.Enabled;
            neP2O5PercentFS.Enabled = neOtsFS.Enabled;
            neP2O5PercentTS.Enabled = neOtsFS.Enabled;
        }

        /// <summary>
        /// A null report counts as valid, so an empty form can still save or switch. Otherwise the
        /// report's own check decides, and its text is shown in the warning.
        /// </summary>
        private bool CheckCurrentReport()
        {
            if (m_CurrentReport == null)
            {
                return true;
            }

            ValidationResult res = m_CurrentReport.CheckReport();
            if (res.IsInvalid)
            {
                MellerenApplication.ShowWarning(
                    "Ungültige Angaben im Klärschlammgutachten!" + Environment.NewLine +
                    res.Text,
                    HelpId.NoHelpAvailiable
                    );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks changes only for writable users, then re-reads the whole report. This also re-runs
        /// the enabled state and the per-group checks after each accepted edit.
        /// </summary>
        private void RepValueChanged()
        {
            if (!this._app.Perms.ReadOnly)
            {
                HasChanges = true;
            }
            UpdateControls();
        }

        /// <summary>
        /// The current report is validated before the dialog opens, and dates that already have a
        /// report are shown in bold. Cancelling returns without touching the collection. Otherwise
        /// the calendar's SelectionStart becomes the new report's date.
        /// </summary>
        private void AddNewReport()
        {
            if (!CheckCurrentReport())
            {
                return;
            }
            DateTime dt;
            using (SelectDateForm dlg = new SelectDateForm())
            {
                foreach (Janus.Windows.EditControls.UIComboBoxItem item in cboReportDate.Items)
                {
                    SludgeReport rep = (SludgeReport)item.Value;
                    dlg.Calendar.AddBoldedDate(rep.Date);
                }

                if (dlg.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                dt = dlg.Calendar.SelectionStart;
            }

            AddNewReport(dt);
        }

        /// <summary>
        /// This overload does not validate. Repopulating around dt selects the entry nearest the
        /// chosen day, and the collection change marks the form as changed.
        /// </summary>
        private void AddNewReport(DateTime dt)
        {
            m_ReportSystem.AddNewReport(dt);
            PopulateReportsCombo(dt);
            HasChanges = true;
        }

        /// <summary>
        /// There is no confirmation and no validation. m_CurrentReport is nulled before
        /// repopulating so that the combo handler's CheckCurrentReport sees null and lets the
        /// selection move to the report nearest the deleted date.
        /// </summary>
        private void DeletedCurrentReport()
        {
            if (m_CurrentReport != null)
            {
                HasChanges = true;
                DateTime ToDelete = m_CurrentReport.Date;
                m_ReportSystem.DeleteReport(ToDelete);
                m_CurrentReport = null;
                PopulateReportsCombo(ToDelete);
            }
        }

        /// <summary>
        /// Validated runs only after the Validating handler accepted the value. An empty box
        /// becomes -1.0 in the report, and RepValueChanged then marks the change and refreshes the
        /// boxes.
        /// </summary>
        private void neTsFs_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.TsFs = neTsFs.Value is double ? (double)neTsFs.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neTsPercentFs_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.TsPercentFs = neTsPercentFs.Value is double ? (double)neTsPercentFs.Value : -1.0;
            }
            RepValueChanged();
        }

        /// <summary>
        /// Same pattern as the TS handlers. These boxes are only enabled once the TS values are
        /// valid, so they write into a report that already has TS data.
        /// </summary>
        private void neOtsFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.OtsFs = neOtsFS.Value is double ? (double)neOtsFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neOtsPercentFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.OtsPercentFs = neOtsPercentFS.Value is double ? (double)neOtsPercentFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neOtsTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.OtsTs = neOtsTS.Value is double ? (double)neOtsTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neOtsPercentTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.OtsPercentTs = neOtsPercentTS.Value is double ? (double)neOtsPercentTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neNgesFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.NgesFs = neNgesFS.Value is double ? (double)neNgesFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neNgesPercentFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.NgesPercentFs = neNgesPercentFS.Value is double ? (double)neNgesPercentFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neNgesTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.NgesTs = neNgesTS.Value is double ? (double)neNgesTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neNgesPercentTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.NgesPercentTs = neNgesPercentTS.Value is double ? (double)neNgesPercentTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void nePgesFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.PgesFs = nePgesFS.Value is double ? (double)nePgesFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void nePgesPercentFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.PgesPercentFs = nePgesPercentFS.Value is double ? (double)nePgesPercentFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void nePgesTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.PgesTs = nePgesTS.Value is double ? (double)nePgesTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void nePgesPercentTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.PgesPercentTs = nePgesPercentTS.Value is double ? (double)nePgesPercentTS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neP2O5FS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.P2O5Fs = neP2O5FS.Value is double ? (double)neP2O5FS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neP2O5PercentFS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.P2O5PercentFs = neP2O5PercentFS.Value is double ? (double)neP2O5PercentFS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neP2O5TS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.P2O5Ts = neP2O5TS.Value is double ? (double)neP2O5TS.Value : -1.0;
            }
            RepValueChanged();
        }

        private void neP2O5PercentTS_Validated(object sender, System.EventArgs e)
        {
            if (m_CurrentReport != null)
            {
                m_CurrentReport.P2O5PercentTs = neP2O5PercentTS.Value is double ? (double)neP2O5PercentTS.Value : -1.0;
            }
            RepValueChanged();
        }

        /// <summary>
        /// A null value is accepted, so the field can be left empty. A double in 0..1000 passes.
        /// For example, 1200 is cleared to null and cancelled, keeping focus, and leaving the box
        /// again then accepts the null, which Validated stores as -1.0. A sender that is not a
        /// NumericEditBox is always cancelled.
        /// </summary>
        private void mass_Valigating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is NumericEditBox)
            {
                NumericEditBox neb = (NumericEditBox)sender;
                if (neb.Value is double)
                {
                    double db = (double)neb.Value;
                    if (db >= 0.0 && db <= 1000.0) return;
                    neb.Value = null;
                }
                else return;
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Same rule as the mass check but bounded at 100. For example, 100.5 is cleared to null
        /// with focus kept, while 100.0 passes.
        /// </summary>
        private void percent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is NumericEditBox)
            {
                NumericEditBox neb = (NumericEditBox)sender;
                if (neb.Value is double)
                {
                    double db = (double)neb.Value;
                    if (db >= 0.0 && db <= 100.0) return;
                    neb.Value = null;
                }
                else return;
            }
            e.Cancel = true;

        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeletedCurrentReport();
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            AddNewReport();
        }

        /// <summary>
        /// Runs whenever the combo selection changes, including changes made in code.
        /// </summary>
        private void cboReportDate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Almost neverending story!
            if (this.InSelectedIndexChanged)
            {
                return;
            }

            try
            {
                this.InSelectedIndexChanged = true;

                // If the report being left is invalid, the selection is put back on it, so the
                // user cannot leave a report with bad data. The nested event this raises is
                // stopped by the flag.
                if (CheckCurrentReport())
                {
                    // When nothing is selected, SelectedValue is not a SludgeReport and the
                    // current report becomes null, which disables and clears every box.
                    m_CurrentReport = cboReportDate.SelectedValue is SludgeReport ? (SludgeReport)cboReportDate.SelectedValue : null;
                    UpdateControls();
                }
                else
                {
                    cboReportDate.SelectedValue = m_CurrentReport;
                }
            }

            finally
            {
                this.InSelectedIndexChanged = false;
            }
        }


        /// <summary>
        /// Only the two TS boxes have this handler. It writes while the user types so that
        /// UpdateEnabledState can enable the dependent groups as soon as the TS data is valid,
        /// without waiting for focus to leave.
        /// </summary>
        private void neTsFs_ValueChanged(object sender, EventArgs e)
        {
            if (inUpdateControls) return;   // Controls are being updated

            if (m_CurrentReport != null)
            {
                m_CurrentReport.TsFs = neTsFs.Value is double ? (double)neTsFs.Value : -1.0;
            }
            UpdateEnabledState();
        }

        /// <summary>
        /// Same as the TS mass handler. The Validated handler writes the same property again later
        /// and then marks the change.
        /// </summary>
        private void neTsPercentFs_ValueChanged(object sender, EventArgs e)
        {
            if (inUpdateControls) return;   // Controls are being updated

            if (m_CurrentReport != null)
            {
                m_CurrentReport.TsPercentFs = neTsPercentFs.Value is double ? (double)neTsPercentFs.Value : -1.0;
            }
            UpdateEnabledState();
        } 
        #region Vom Designer generiert

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every mass box gets MaxLength 8 and mass_Valigating, and every percent box gets
        /// MaxLength 6 and percent_Validating. All boxes are Double-typed with MaintainValue null
        /// behaviour. Only neTsFs and neTsPercentFs also get a ValueChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SludgeReportForm));
            this.label1 = new System.Windows.Forms.Label();
            this.btnDelete = new Janus.Windows.EditControls.UIButton();
            this.btnNew = new Janus.Windows.EditControls.UIButton();
            this.neTsFs = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.neTsPercentFs = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label5 = new System.Windows.Forms.Label();
            this.neOtsPercentTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label6 = new System.Windows.Forms.Label();
            this.neOtsTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.neOtsFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.neOtsPercentFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.neNgesFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.neNgesPercentFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.neNgesTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.neNgesPercentTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.nePgesFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.nePgesPercentFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.nePgesTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.nePgesPercentTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.neP2O5FS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.neP2O5PercentFS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.neP2O5TS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.neP2O5PercentTS = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.cboReportDate = new Janus.Windows.EditControls.UIComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
            this.backFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // backFrame
            // 
            this.backFrame.Controls.Add(this.cboReportDate);
            this.backFrame.Controls.Add(this.uiGroupBox5);
            this.backFrame.Controls.Add(this.uiGroupBox4);
            this.backFrame.Controls.Add(this.uiGroupBox3);
            this.backFrame.Controls.Add(this.uiGroupBox2);
            this.backFrame.Controls.Add(this.uiGroupBox1);
            this.backFrame.Controls.Add(this.btnDelete);
            this.backFrame.Controls.Add(this.btnNew);
            this.backFrame.Controls.Add(this.label1);
            this.backFrame.Size = new System.Drawing.Size(542, 284);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Datum des Gutachtens:";
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(310, 17);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(28, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.ToolTipText = "Gutachten löschen.";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.Image = global::Melleren.Properties.Resources.ImgCalendarAdd;
            this.btnNew.Location = new System.Drawing.Point(276, 17);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(28, 23);
            this.btnNew.TabIndex = 2;
            this.btnNew.ToolTipText = "Neues Gutachten eingeben.";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // neTsFs
            // 
            this.neTsFs.Location = new System.Drawing.Point(6, 19);
            this.neTsFs.MaxLength = 8;
            this.neTsFs.Name = "neTsFs";
            this.neTsFs.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neTsFs.Size = new System.Drawing.Size(76, 20);
            this.neTsFs.TabIndex = 0;
            this.neTsFs.Text = "0,00";
            this.neTsFs.Value = 0;
            this.neTsFs.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neTsFs.ValueChanged += new System.EventHandler(this.neTsFs_ValueChanged);
            this.neTsFs.Validated += new System.EventHandler(this.neTsFs_Validated);
            this.neTsFs.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(85, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "kg/t FS";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(215, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "% FS";
            // 
            // neTsPercentFs
            // 
            this.neTsPercentFs.Location = new System.Drawing.Point(135, 19);
            this.neTsPercentFs.MaxLength = 6;
            this.neTsPercentFs.Name = "neTsPercentFs";
            this.neTsPercentFs.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neTsPercentFs.Size = new System.Drawing.Size(76, 20);
            this.neTsPercentFs.TabIndex = 2;
            this.neTsPercentFs.Text = "0,00";
            this.neTsPercentFs.Value = 0;
            this.neTsPercentFs.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neTsPercentFs.ValueChanged += new System.EventHandler(this.neTsPercentFs_ValueChanged);
            this.neTsPercentFs.Validated += new System.EventHandler(this.neTsPercentFs_Validated);
            this.neTsPercentFs.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(215, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "% TS";
            // 
            // neOtsPercentTS
            // 
            this.neOtsPercentTS.Location = new System.Drawing.Point(135, 45);
            this.neOtsPercentTS.MaxLength = 6;
            this.neOtsPercentTS.Name = "neOtsPercentTS";
            this.neOtsPercentTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neOtsPercentTS.Size = new System.Drawing.Size(76, 20);
            this.neOtsPercentTS.TabIndex = 6;
            this.neOtsPercentTS.Text = "0,00";
            this.neOtsPercentTS.Value = 0;
            this.neOtsPercentTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neOtsPercentTS.Validated += new System.EventHandler(this.neOtsPercentTS_Validated);
            this.neOtsPercentTS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(85, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "kg/t TS";
            // 
            // neOtsTS
            // 
            this.neOtsTS.Location = new System.Drawing.Point(6, 45);
            this.neOtsTS.MaxLength = 8;
            this.neOtsTS.Name = "neOtsTS";
            this.neOtsTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neOtsTS.Size = new System.Drawing.Size(76, 20);
            this.neOtsTS.TabIndex = 4;
            this.neOtsTS.Text = "0,00";
            this.neOtsTS.Value = 0;
            this.neOtsTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neOtsTS.Validated += new System.EventHandler(this.neOtsTS_Validated);
            this.neOtsTS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Controls.Add(this.neOtsFS);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.label7);
            this.uiGroupBox1.Controls.Add(this.neOtsPercentFS);
            this.uiGroupBox1.Controls.Add(this.neOtsTS);
            this.uiGroupBox1.Controls.Add(this.label5);
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.neOtsPercentTS);
            this.uiGroupBox1.Location = new System.Drawing.Point(6, 112);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(261, 76);
            this.uiGroupBox1.TabIndex = 5;
            this.uiGroupBox1.Text = "Organische Trockensubstanz (oTS)";
            // 
            // neOtsFS
            // 
            this.neOtsFS.Location = new System.Drawing.Point(6, 19);
            this.neOtsFS.MaxLength = 8;
            this.neOtsFS.Name = "neOtsFS";
            this.neOtsFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neOtsFS.Size = new System.Drawing.Size(76, 20);
            this.neOtsFS.TabIndex = 0;
            this.neOtsFS.Text = "0,00";
            this.neOtsFS.Value = 0;
            this.neOtsFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neOtsFS.Validated += new System.EventHandler(this.neOtsFS_Validated);
            this.neOtsFS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(215, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "% FS";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(85, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 1;
            this.label7.Text = "kg/t FS";
            // 
            // neOtsPercentFS
            // 
            this.neOtsPercentFS.Location = new System.Drawing.Point(135, 19);
            this.neOtsPercentFS.MaxLength = 6;
            this.neOtsPercentFS.Name = "neOtsPercentFS";
            this.neOtsPercentFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neOtsPercentFS.Size = new System.Drawing.Size(76, 20);
            this.neOtsPercentFS.TabIndex = 2;
            this.neOtsPercentFS.Text = "0,00";
            this.neOtsPercentFS.Value = 0;
            this.neOtsPercentFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neOtsPercentFS.Validated += new System.EventHandler(this.neOtsPercentFS_Validated);
            this.neOtsPercentFS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.Controls.Add(this.neTsFs);
            this.uiGroupBox2.Controls.Add(this.label3);
            this.uiGroupBox2.Controls.Add(this.label4);
            this.uiGroupBox2.Controls.Add(this.neTsPercentFs);
            this.uiGroupBox2.Location = new System.Drawing.Point(6, 56);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(261, 50);
            this.uiGroupBox2.TabIndex = 4;
            this.uiGroupBox2.Text = "Trockensubstanz";
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Controls.Add(this.neNgesFS);
            this.uiGroupBox3.Controls.Add(this.label20);
            this.uiGroupBox3.Controls.Add(this.label8);
            this.uiGroupBox3.Controls.Add(this.label9);
            this.uiGroupBox3.Controls.Add(this.neNgesPercentFS);
            this.uiGroupBox3.Controls.Add(this.neNgesTS);
            this.uiGroupBox3.Controls.Add(this.label10);
            this.uiGroupBox3.Controls.Add(this.label11);
            this.uiGroupBox3.Controls.Add(this.neNgesPercentTS);
            this.uiGroupBox3.Location = new System.Drawing.Point(273, 112);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Size = new System.Drawing.Size(261, 76);
            this.uiGroupBox3.TabIndex = 6;
            this.uiGroupBox3.Text = "Stickstoff (GesN)";
            // 
            // neNgesFS
            // 
            this.neNgesFS.Location = new System.Drawing.Point(6, 19);
            this.neNgesFS.MaxLength = 8;
            this.neNgesFS.Name = "neNgesFS";
            this.neNgesFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neNgesFS.Size = new System.Drawing.Size(76, 20);
            this.neNgesFS.TabIndex = 0;
            this.neNgesFS.Text = "0,00";
            this.neNgesFS.Value = 0;
            this.neNgesFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neNgesFS.Validated += new System.EventHandler(this.neNgesFS_Validated);
            this.neNgesFS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(85, -203);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(43, 13);
            this.label20.TabIndex = 6;
            this.label20.Text = "kg/t FS";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(215, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "% FS";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(85, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "kg/t FS";
            // 
            // neNgesPercentFS
            // 
            this.neNgesPercentFS.Location = new System.Drawing.Point(135, 19);
            this.neNgesPercentFS.MaxLength = 6;
            this.neNgesPercentFS.Name = "neNgesPercentFS";
            this.neNgesPercentFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neNgesPercentFS.Size = new System.Drawing.Size(76, 20);
            this.neNgesPercentFS.TabIndex = 2;
            this.neNgesPercentFS.Text = "0,00";
            this.neNgesPercentFS.Value = 0;
            this.neNgesPercentFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neNgesPercentFS.Validated += new System.EventHandler(this.neNgesPercentFS_Validated);
            this.neNgesPercentFS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // neNgesTS
            // 
            this.neNgesTS.Location = new System.Drawing.Point(6, 45);
            this.neNgesTS.MaxLength = 8;
            this.neNgesTS.Name = "neNgesTS";
            this.neNgesTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neNgesTS.Size = new System.Drawing.Size(76, 20);
            this.neNgesTS.TabIndex = 4;
            this.neNgesTS.Text = "0,00";
            this.neNgesTS.Value = 0;
            this.neNgesTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neNgesTS.Validated += new System.EventHandler(this.neNgesTS_Validated);
            this.neNgesTS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(215, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 13);
            this.label10.TabIndex = 7;
            this.label10.Text = "% TS";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(85, 48);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(44, 13);
            this.label11.TabIndex = 5;
            this.label11.Text = "kg/t TS";
            // 
            // neNgesPercentTS
            // 
            this.neNgesPercentTS.Location = new System.Drawing.Point(135, 45);
            this.neNgesPercentTS.MaxLength = 6;
            this.neNgesPercentTS.Name = "neNgesPercentTS";
            this.neNgesPercentTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neNgesPercentTS.Size = new System.Drawing.Size(76, 20);
            this.neNgesPercentTS.TabIndex = 6;
            this.neNgesPercentTS.Text = "0,00";
            this.neNgesPercentTS.Value = 0;
            this.neNgesPercentTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neNgesPercentTS.Validated += new System.EventHandler(this.neNgesPercentTS_Validated);
            this.neNgesPercentTS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Controls.Add(this.nePgesFS);
            this.uiGroupBox4.Controls.Add(this.label12);
            this.uiGroupBox4.Controls.Add(this.label13);
            this.uiGroupBox4.Controls.Add(this.nePgesPercentFS);
            this.uiGroupBox4.Controls.Add(this.nePgesTS);
            this.uiGroupBox4.Controls.Add(this.label14);
            this.uiGroupBox4.Controls.Add(this.label15);
            this.uiGroupBox4.Controls.Add(this.nePgesPercentTS);
            this.uiGroupBox4.Location = new System.Drawing.Point(6, 194);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Size = new System.Drawing.Size(261, 76);
            this.uiGroupBox4.TabIndex = 7;
            this.uiGroupBox4.Text = "Phosphor (GesP)";
            // 
            // nePgesFS
            // 
            this.nePgesFS.Location = new System.Drawing.Point(6, 19);
            this.nePgesFS.MaxLength = 8;
            this.nePgesFS.Name = "nePgesFS";
            this.nePgesFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.nePgesFS.Size = new System.Drawing.Size(76, 20);
            this.nePgesFS.TabIndex = 0;
            this.nePgesFS.Text = "0,00";
            this.nePgesFS.Value = 0;
            this.nePgesFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.nePgesFS.Validated += new System.EventHandler(this.nePgesFS_Validated);
            this.nePgesFS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(215, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(31, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "% FS";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(85, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 1;
            this.label13.Text = "kg/t FS";
            // 
            // nePgesPercentFS
            // 
            this.nePgesPercentFS.Location = new System.Drawing.Point(135, 19);
            this.nePgesPercentFS.MaxLength = 6;
            this.nePgesPercentFS.Name = "nePgesPercentFS";
            this.nePgesPercentFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.nePgesPercentFS.Size = new System.Drawing.Size(76, 20);
            this.nePgesPercentFS.TabIndex = 2;
            this.nePgesPercentFS.Text = "0,00";
            this.nePgesPercentFS.Value = 0;
            this.nePgesPercentFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.nePgesPercentFS.Validated += new System.EventHandler(this.nePgesPercentFS_Validated);
            this.nePgesPercentFS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // nePgesTS
            // 
            this.nePgesTS.Location = new System.Drawing.Point(6, 45);
            this.nePgesTS.MaxLength = 8;
            this.nePgesTS.Name = "nePgesTS";
            this.nePgesTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.nePgesTS.Size = new System.Drawing.Size(76, 20);
            this.nePgesTS.TabIndex = 4;
            this.nePgesTS.Text = "0,00";
            this.nePgesTS.Value = 0;
            this.nePgesTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.nePgesTS.Validated += new System.EventHandler(this.nePgesTS_Validated);
            this.nePgesTS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(215, 48);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(32, 13);
            this.label14.TabIndex = 7;
            this.label14.Text = "% TS";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(85, 48);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(44, 13);
            this.label15.TabIndex = 5;
            this.label15.Text = "kg/t TS";
            // 
            // nePgesPercentTS
            // 
            this.nePgesPercentTS.Location = new System.Drawing.Point(135, 45);
            this.nePgesPercentTS.MaxLength = 6;
            this.nePgesPercentTS.Name = "nePgesPercentTS";
            this.nePgesPercentTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.nePgesPercentTS.Size = new System.Drawing.Size(76, 20);
            this.nePgesPercentTS.TabIndex = 6;
            this.nePgesPercentTS.Text = "0,00";
            this.nePgesPercentTS.Value = 0;
            this.nePgesPercentTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.nePgesPercentTS.Validated += new System.EventHandler(this.nePgesPercentTS_Validated);
            this.nePgesPercentTS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // uiGroupBox5
            // 
            this.uiGroupBox5.Controls.Add(this.neP2O5FS);
            this.uiGroupBox5.Controls.Add(this.label16);
            this.uiGroupBox5.Controls.Add(this.label17);
            this.uiGroupBox5.Controls.Add(this.neP2O5PercentFS);
            this.uiGroupBox5.Controls.Add(this.neP2O5TS);
            this.uiGroupBox5.Controls.Add(this.label18);
            this.uiGroupBox5.Controls.Add(this.label19);
            this.uiGroupBox5.Controls.Add(this.neP2O5PercentTS);
            this.uiGroupBox5.Location = new System.Drawing.Point(273, 194);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.Size = new System.Drawing.Size(261, 76);
            this.uiGroupBox5.TabIndex = 8;
            this.uiGroupBox5.Text = "Phosphor (P2O5)";
            // 
            // neP2O5FS
            // 
            this.neP2O5FS.Location = new System.Drawing.Point(6, 19);
            this.neP2O5FS.MaxLength = 8;
            this.neP2O5FS.Name = "neP2O5FS";
            this.neP2O5FS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neP2O5FS.Size = new System.Drawing.Size(76, 20);
            this.neP2O5FS.TabIndex = 0;
            this.neP2O5FS.Text = "0,00";
            this.neP2O5FS.Value = 0;
            this.neP2O5FS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neP2O5FS.Validated += new System.EventHandler(this.neP2O5FS_Validated);
            this.neP2O5FS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(215, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(31, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "% FS";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(85, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(43, 13);
            this.label17.TabIndex = 1;
            this.label17.Text = "kg/t FS";
            // 
            // neP2O5PercentFS
            // 
            this.neP2O5PercentFS.Location = new System.Drawing.Point(135, 19);
            this.neP2O5PercentFS.MaxLength = 6;
            this.neP2O5PercentFS.Name = "neP2O5PercentFS";
            this.neP2O5PercentFS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neP2O5PercentFS.Size = new System.Drawing.Size(76, 20);
            this.neP2O5PercentFS.TabIndex = 2;
            this.neP2O5PercentFS.Text = "0,00";
            this.neP2O5PercentFS.Value = 0;
            this.neP2O5PercentFS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neP2O5PercentFS.Validated += new System.EventHandler(this.neP2O5PercentFS_Validated);
            this.neP2O5PercentFS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // neP2O5TS
            // 
            this.neP2O5TS.Location = new System.Drawing.Point(6, 45);
            this.neP2O5TS.MaxLength = 8;
            this.neP2O5TS.Name = "neP2O5TS";
            this.neP2O5TS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neP2O5TS.Size = new System.Drawing.Size(76, 20);
            this.neP2O5TS.TabIndex = 4;
            this.neP2O5TS.Text = "0,00";
            this.neP2O5TS.Value = 0;
            this.neP2O5TS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neP2O5TS.Validated += new System.EventHandler(this.neP2O5TS_Validated);
            this.neP2O5TS.Validating += new System.ComponentModel.CancelEventHandler(this.mass_Valigating);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(215, 48);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(32, 13);
            this.label18.TabIndex = 7;
            this.label18.Text = "% TS";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(85, 48);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(44, 13);
            this.label19.TabIndex = 5;
            this.label19.Text = "kg/t TS";
            // 
            // neP2O5PercentTS
            // 
            this.neP2O5PercentTS.Location = new System.Drawing.Point(135, 45);
            this.neP2O5PercentTS.MaxLength = 6;
            this.neP2O5PercentTS.Name = "neP2O5PercentTS";
            this.neP2O5PercentTS.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MaintainValue;
            this.neP2O5PercentTS.Size = new System.Drawing.Size(76, 20);
            this.neP2O5PercentTS.TabIndex = 6;
            this.neP2O5PercentTS.Text = "0,00";
            this.neP2O5PercentTS.Value = 0;
            this.neP2O5PercentTS.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.neP2O5PercentTS.Validated += new System.EventHandler(this.neP2O5PercentTS_Validated);
            this.neP2O5PercentTS.Validating += new System.ComponentModel.CancelEventHandler(this.percent_Validating);
            // 
            // cboReportDate
            // 
            this.cboReportDate.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboReportDate.Location = new System.Drawing.Point(141, 18);
            this.cboReportDate.Name = "cboReportDate";
            this.cboReportDate.Size = new System.Drawing.Size(126, 20);
            this.cboReportDate.TabIndex = 1;
            this.cboReportDate.SelectedIndexChanged += new System.EventHandler(this.cboReportDate_SelectedIndexChanged);
            // 
            // SludgeReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(542, 320);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximumSize = new System.Drawing.Size(548, 346);
            this.MinimumSize = new System.Drawing.Size(0, 0);
            this.Name = "SludgeReportForm";
            this.OKButtonVisible = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Klärschlammgutachten";
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
            this.backFrame.ResumeLayout(false);
            this.backFrame.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.uiGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            this.uiGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            this.uiGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.uiGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            this.uiGroupBox5.PerformLayout();
            this.ResumeLayout(false);

        } 
        #endregion

        private System.Windows.Forms.Label label1;
        private Janus.Windows.EditControls.UIButton btnNew;
        private Janus.Windows.EditControls.UIButton btnDelete;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Percent share of the fresh substance. It is the only percent box with a ValueChanged
        /// handler.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox neTsPercentFs;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// TS mass box. Together with neTsPercentFs it decides, through IsTsValid, whether all the
        /// other groups are enabled.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.NumericEditBox neTsFs;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neOtsFS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neOtsPercentFS;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neOtsTS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neOtsPercentTS;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neP2O5FS;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neP2O5PercentFS;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neP2O5TS;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neP2O5PercentTS;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.GridEX.EditControls.NumericEditBox nePgesFS;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private Janus.Windows.GridEX.EditControls.NumericEditBox nePgesPercentFS;
        private Janus.Windows.GridEX.EditControls.NumericEditBox nePgesTS;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private Janus.Windows.GridEX.EditControls.NumericEditBox nePgesPercentTS;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neNgesFS;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neNgesPercentFS;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neNgesTS;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private Janus.Windows.GridEX.EditControls.NumericEditBox neNgesPercentTS;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Drop-down list style, so only existing report dates can be chosen. Each item's Value is
        /// the SludgeReport that the handlers cast back.
        /// </summary>
        private Janus.Windows.EditControls.UIComboBox cboReportDate;
    } 
}
