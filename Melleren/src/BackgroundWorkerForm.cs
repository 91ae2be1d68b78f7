/*
 * Runs figure calculation for a plant document's periods on a background worker while a modal
 * progress dialog is shown. The internal entry points pick period rows (all, those touching a date
 * range, or one) and hand them to CalcPeriods. CalcPeriods stores the operation, rows and figure
 * keys in fields, calculates on a copy of the document and blocks in ShowDialog. The Shown event
 * starts the worker, and calculator progress is routed to the bar and the label.
 * RunWorkerCompleted stores the result and closes the dialog; only a successful result is then
 * written back into the caller's document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;

using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.Calculation;
using Melleren.Documents;


namespace Melleren
{
    public partial class BackgroundWorkerForm : Form
    {
        private MellerenApplication m_App = MellerenApplication.Current;
        /// <summary>
        /// The copy the worker calculates on; the caller's document is changed only afterwards, by
        /// ApplyFigureValues on the UI thread.
        /// </summary>
        private PlantDocument m_PlantDoc;

        /// <summary>
        /// Selects the work in bgWorker_DoWork; only "CalcPeriods" is handled there, and any other
        /// value makes the worker cancel itself.
        /// </summary>
        private string m_Operation;
        /// <summary>
        /// Set by bgWorker_RunWorkerCompleted: the worker's result on success, null after a cancel
        /// or an error.
        /// </summary>
        private object m_Result;

        //Parameters
        private PlantDocumentData.PeriodRow[] m_PeriodRows;
        /// <summary>
        /// Passed unchanged to the calculator, null included.
        /// </summary>
        private List<string> m_FigureKeys;

        public BackgroundWorkerForm( )
        {
            InitializeComponent();            
        }

        /// <summary>
        /// The worker starts only once the dialog is on screen, so the completion handler always
        /// closes a dialog that is already showing.
        /// </summary>
        private void BackgroundWorkerForm_Shown(object sender, EventArgs e)
        {
            bgWorker.RunWorkerAsync();
        }

        #region Methods and functions ...

        internal bool CalcAllPeriods(UiPlantDocument plantDoc, List<string> figureKeys = null)
        {
            // An empty filter selects every period, sorted by FirstDay.
            PlantDocumentData.PeriodRow[] periodRows = (PlantDocumentData.PeriodRow[])plantDoc.Period.Select( "", "FirstDay" );
          
            return CalcPeriods(plantDoc, periodRows, figureKeys);
        }

        internal bool CalcEffectedPeriods(UiPlantDocument plantDoc, DateTime firstDay, DateTime lastDay, List<string> figureKeys = null)
        {
            // Three overlap cases: a period containing firstDay, a period containing lastDay, or a
            // period lying wholly inside the range. With monthly periods and a range from 10 March
            // to 20 April, March matches the first case, April the second, and February matches
            // none.
            string filterExpr = string.Format("(FirstDay <= {0} AND LastDay >= {0}) OR (FirstDay <= {1} AND LastDay >= {1}) OR (FirstDay >= {0} AND LastDay <= {1})",
                StringUtil.AdoDateExpression(firstDay), StringUtil.AdoDateExpression(lastDay));
            
            PlantDocumentData.PeriodRow[] periodRows = (PlantDocumentData.PeriodRow[])plantDoc.Period.Select( filterExpr, "FirstDay" );

            return CalcPeriods(plantDoc, periodRows, figureKeys);
        }

        internal bool CalcPeriod(UiPlantDocument plantDoc, PlantDocumentData.PeriodRow periodRow, List<string> figureKeys = null)
        {
            // A null row returns false without showing the dialog.
            if (periodRow == null)
                return false;
            
            PlantDocumentData.PeriodRow[] periodRows = new PlantDocumentData.PeriodRow[] {periodRow};
           
            return CalcPeriods(plantDoc, periodRows, figureKeys);
        }

        /// <summary>
        /// Returns true only when the calculation finished with ResultCode.Success. Cancel, error,
        /// or any other result code leaves the caller's document unchanged.
        /// </summary>
        private bool CalcPeriods(UiPlantDocument plantDoc, PlantDocumentData.PeriodRow[] periodRows, List<string> figureKeys = null)
        {
            this.Text = "Systemvariablen berechnen";
            // Block style is used so that the percentage reported through ReportProgress shows as
            // a filling bar.
            progBar.Style = ProgressBarStyle.Blocks;

            m_Operation = "CalcPeriods";
            m_PeriodRows = periodRows;
            m_FigureKeys = figureKeys;  // may be null!

            // The calculator takes the selected period's values from the document, so they are
            // loaded first (kept when already loaded, possibly unsaved).
            if (!plantDoc.EnsureSelectedPeriodRecValues())
                return false;

            // clone the document
            m_PlantDoc = plantDoc.Copy();
            
            // Blocks until bgWorker_RunWorkerCompleted sets DialogResult and closes the form, so
            // m_Result is final here.
            this.ShowDialog(m_App.DialogParent);
            
            // After a cancel or an error m_Result is null, the cast yields null, and the method
            // returns false.
            CalculationResult calcRes = m_Result as CalculationResult;
            if (calcRes != null )
            {
                // The messages are traced whatever the result code is.
                ShowCalculationResults(calcRes);
                
                if (calcRes.ResultCode == ResultCode.Success)
                {
                    ApplyFigureValues( plantDoc );
                    return true;
                }
            }
            
            return false;
        }

        private void ShowCalculationResults(CalculationResult res)
        {
            StringBuilder sb = new StringBuilder();

            foreach (CalcMessage calcMsg in res.Messages)
            {
                sb.AppendLine(calcMsg.Text);
            }

            Trace.WriteLine( sb.ToString());
        }

        /// <summary>
        /// For each calculated period, it resets the period's figure values in the caller's
        /// document. It then copies CalcValue from every FigureValue row of that period in the
        /// copy, updating rows that already exist and creating missing ones. The change event fires
        /// once, after all periods are done.
        /// </summary>
        private void ApplyFigureValues(UiPlantDocument plantDoc)
        {
            foreach (PlantDocumentData.PeriodRow periodRow in m_PeriodRows)
            {
                plantDoc.ResetFigureValues(periodRow.PeriodId);
                
                // PeriodId is numeric, so it goes into the filter without quotes.
                string filterExpr = "PeriodId = " + periodRow.PeriodId.ToString();

                // loop through all figure values of the calculated figures
                foreach (DataRow row in m_PlantDoc.FigureValue.Select(filterExpr) )
                {
                    PlantDocumentData.FigureValueRow figureValueRow = (PlantDocumentData.FigureValueRow)row;

                    bool newRow = false;
                    PlantDocumentData.FigureValueRow destRow = plantDoc.FindFigureValueRow(figureValueRow.FigureKey, figureValueRow.PeriodId);
                    if (destRow == null)
                    {
                        // A new row gets its key columns before it is added to the table.
                        destRow = plantDoc.FigureValue.NewFigureValueRow();
                        destRow.FigureKey = figureValueRow.FigureKey;
                        destRow.PeriodId = figureValueRow.PeriodId;
                        newRow = true;
                    }
                    
                    // A null CalcValue in the copy is carried over as null rather than left at the
                    // old value.
                    if (figureValueRow.IsCalcValueNull())
                        destRow.SetCalcValueNull();
                    else
                        destRow.CalcValue = figureValueRow.CalcValue;

                    if (newRow)
                        plantDoc.FigureValue.AddFigureValueRow(destRow);
                }
            }

            plantDoc.FireAfterFigureValuesChanged();
        }

        /// <summary>
        /// Runs on the worker thread. An exception from the calculator is not caught here and
        /// reaches RunWorkerCompleted as e.Error; the finally block still detaches the progress
        /// handler.
        /// </summary>
        private CalculationResult DoCalcPeriods(BackgroundWorker bw)
        {
            FigureCalculator fc = Util.CreateCalculator(m_PlantDoc);
            
            try
            {
                SubscribeCalculatorEvents(fc);
                return fc.CalcPeriods(m_PeriodRows, m_FigureKeys);
            }
            finally
            {
                UnsubscribeCalculatorEvents(fc);
            }
        }

        private void SubscribeCalculatorEvents(FigureCalculator fc)
        {
            fc.Progress += new ProgressEventHandler(calculate_Progress);
        }

        private void UnsubscribeCalculatorEvents(FigureCalculator fc)
        {
            fc.Progress -= new ProgressEventHandler(calculate_Progress);
        }

        /// <summary>
        /// Raised on the worker thread. The fractional progress is scaled to a percentage and
        /// truncated, so 0.42 gives 42 and 0.999 gives 99. ReportProgress hands the value and
        /// message to bgWorker_ProgressChanged on the UI thread. Setting args.Cancel is how a
        /// pending user cancel reaches the calculator.
        /// </summary>
        private void calculate_Progress(object sender, ProgressEventArgs args)
        {
            bgWorker.ReportProgress((int)(args.Progress * 100), args.Message);
            
            if (bgWorker.CancellationPending)
                args.Cancel = true;
        }

        #endregion

        #region Backgroundworker event handler ...

        /// <summary>
        /// When cancellation is pending after the work returns, e.Cancel is set, and the completion
        /// handler treats the run as cancelled and drops the computed result.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker bw = sender as BackgroundWorker;

            if (m_Operation == "CalcPeriods")
            {
                e.Result = DoCalcPeriods(bw);
            }
            else
            {
                // An unknown operation cancels itself, so the dialog closes with
                // DialogResult.Cancel.
                bw.CancelAsync();
            }

            if (bw.CancellationPending)
                e.Cancel = true;
        }

        /// <summary>
        /// Runs on the UI thread. UserState carries the calculator's message; anything that is not
        /// a string clears the label.
        /// </summary>
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progBar.Value = e.ProgressPercentage;
            lblStatus.Text = e.UserState as string;
        }

        /// <summary>
        /// Cancel is checked before error. An OperationCanceledException also counts as a cancel;
        /// any other exception is shown and gives Abort. Only a clean run stores e.Result and gives
        /// OK.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                m_Result = null;
                this.DialogResult = DialogResult.Cancel;
            }
            else if (e.Error != null)
            {
                m_Result = null;
                if (e.Error is OperationCanceledException)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    MellerenApplication.ShowError("Es ist ein Fehler aufgetreten!" + Environment.NewLine + e.Error?.ToString(), HelpId.NoHelpAvailiable, this);
                    this.DialogResult = DialogResult.Abort;
                }
            }
            else
            {
                m_Result = e.Result;
                this.DialogResult = DialogResult.OK;
            }

            this.Close();
        }
        
        /// <summary>
        /// Cancelling is cooperative: CancelAsync only sets CancellationPending, which
        /// calculate_Progress reads on the next progress event and bgWorker_DoWork reads after the
        /// work returns. The button is disabled so the request is made only once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "Der Vorgang wird abgebrochen...";
            bgWorker.CancelAsync();
            btnCancel.Enabled = false;
        }

        #endregion                
    }
}
