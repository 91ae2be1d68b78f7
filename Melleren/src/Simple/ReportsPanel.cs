/*
 * Lists one report tile per entry in the simple view's report configuration, and offers a period
 * selector and a command that calculates figures. When the document signals a schema change, the
 * tiles are not rebuilt at once but only when the main form next becomes visible; the
 * _isSchemaModifiedChanged flag carries the change until then. The period combo and the document's
 * selected period are kept in step both ways: a user's choice is written to the document, and the
 * document's period is pushed into the combo when the panel becomes visible. Tiles read the chosen
 * period through SelectedPeriod.
 */
using System;
using Melleren.Reports;
using static Melleren.Common.PlantDocumentData;
using Melleren.Properties;
using Obrotro.Reporting;
using Melleren.Common;
using System.Windows.Forms;
using Melleren.Framework;
using Melleren.Command;
using Melleren.Facade;
using Janus.Windows.GridEX;

namespace Melleren.Simple
{
    public partial class ReportsPanel : ViewPanelBase
	{
        private static string[] ExpectedReports = new string[]
        {
            "SYS-WORD-SHORT",
            "SYS-WORD-PLAUSIBILITY"
        };
        /// <summary>
        /// Set by the document's schema event and cleared after the deferred rebuild.
        /// </summary>
        private bool _isSchemaModifiedChanged = false;
        /// <summary>
        /// Guards UpdatePeriodList against reentrant calls while the combo is refilled; the finally
        /// block resets it even when an exception is thrown.
        /// </summary>
        private bool InUpdatePeriodList;


        public ReportsPanel()
            : base()
		{
            InitializeComponent();
            InitControls();
            if (_doc != null)
            {
                _doc.IsSchemaModifiedChanged += new EventHandler(IsSchemaModifiedChanged);
            }
		}

        void InitControls()
        {
            InitReportIcons();
            UpdatePeriodList();
        }

        void InitReportIcons()
        {
            // Clearing first keeps a rebuild from adding duplicate tiles.
            reportItemsPanel.Controls.Clear();

            if (_doc == null)
            {
                return;
            }

            foreach (SimpleViewConfig.ReportConfig reportConfig in SimpleMainForm.Config.ReportsView.Reports)
            {
                ReportPanelItem ri;
                // The default-export key gets a tile without a report row. Other keys with no
                // matching row in the document are skipped, so the tiles follow configuration
                // order, minus reports that are not found.
                if (reportConfig.ReportKey == "@DEFAULTEXPORT@")
                {
                    ri = new ReportPanelItem(reportConfig, null);
                    reportItemsPanel.Controls.Add(ri);
                    continue;
                }

                ReportRow row = _doc.Report.FindByReportKey(reportConfig.ReportKey);
                if (row == null)
                {
                    continue;
                }
                ri = new ReportPanelItem(reportConfig, row);                
                reportItemsPanel.Controls.Add(ri);                
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (this.SimpleMainForm != null)
            {
                this.SimpleMainForm.VisibleChanged += new EventHandler(SimpleMainForm_VisibleChanged);
            }

            base.OnLoad(e);
        }

        void IsSchemaModifiedChanged(object sender, EventArgs e)
        {
            _isSchemaModifiedChanged = true;
        }

        void SimpleMainForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.SimpleMainForm.Visible == false) return;
            if (_isSchemaModifiedChanged)
            {
                InitControls();
                _isSchemaModifiedChanged = false;
            }
        }

        /// <summary>
        /// Returns -1 when nothing is selected or the selected value is not an int.
        /// </summary>
        internal int SelectedPeriod
        {
            get
            {
                if (cboPeriod.SelectedValue is int)
                {
                    return (int)cboPeriod.SelectedValue;
                }
                return -1;            
            }
        }

        internal void UpdatePeriodList()
        {
            if (InUpdatePeriodList)
            {
                return;
            }
            try
            {
                InUpdatePeriodList = true;                
                UpdatePeriodCombo(cboPeriod);
            }
            finally
            {
                InUpdatePeriodList = false;
            }
        }

        void DoCalcFigures()
        {
            CmdCalculateFigures cmd = new CmdCalculateFigures();
            cmd.Execute();
        }

        private void cboPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative value is ignored, so an empty selection leaves the document's period
            // unchanged.
            if (SelectedPeriod >= 0)
            {
                _doc.ThePlant.SelectedPeriod = SelectedPeriod;
            }
        }

        private void uiCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
        {
            try
            {
                if (e.Command.Key == "CalcFigures")
                {
                    DoCalcFigures();
                }
            }
            catch (Exception ex)
            {
                MellerenApplication.ShowException("Fehler bei Befehlsausführung!", ex);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Pushes the document's period into the combo before base processing; a negative
            // document period leaves the combo as it is.
            if (_doc != null && _doc.SelcetedPeriodId >= 0)
            {
                cboPeriod.SelectedValue = _doc.SelcetedPeriodId;
            }
            base.OnVisibleChanged(e);
        }

    }
}
