/*
 * Checks a plant document for figures, one chart and two reports that the program needs. After the
 * user confirms, it copies the missing items from the template database in the Templates folder.
 * Check runs the steps in a fixed order: detect, verify that the source file exists, prompt,
 * insert figures, charts and reports, then report the counts. The lists of missing keys and the
 * source document are built on first access and cached, so ShowResults compares against the same
 * lists the inserts worked from. Rows are added only to the in-memory tables; this code does not
 * save the document.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;

using Melleren.Facade;
using Melleren.Facade.Calculation;
using Melleren.Facade.ImportExport;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.Simple;

using Melleren.Documents;
using System.ComponentModel;

using Melleren.Properties;

namespace Melleren
{
    public class DocumentResouceChecker
    {
        #region Members ...

        /// <summary>
        /// Maps each required report key to the exact report name it must have. A report counts as
        /// missing when it is absent or when its name differs. The dictionary is static and shared
        /// by all instances.
        /// </summary>
        private static Dictionary<string, string> m_ExpectedReports = new Dictionary<string, string>()
        {
            { "SYS-WORD-SHORT", "Word-Kurzbericht V1.0" },
            { "SYS-WORD-PLAUSIBILITY", "Word-Plausibilitätsbericht V1.1" }
        };


        private PlantDocument m_SourceDoc;
        private PlantDocument m_Doc;
        /// <summary>
        /// These lists stay null until the matching property is first read.
        /// </summary>
        private List<string> m_MissingFigureKeys;
        private List<string> m_MissingReportKeys;
        private List<string> m_MissingChartKeys;
        #endregion


        public DocumentResouceChecker(PlantDocument doc)
        {
            m_Doc = doc;
        }

        /// <summary>
        /// Each early return leaves the document unchanged. Checking what is missing comes first,
        /// so no warning about the source file appears when nothing needs updating.
        /// </summary>
        public void Check()
        {
            if (!IsUpdateRequired())
               return;

            if (!CheckSourceDbFile())
                return;

            if (!PromptForUpdate())
                return;
            
            ImportResult figuresResult = InsertFigures();
            ImportResult chartsResult = InsertCharts();
            ImportResult reportsResult = InsertReports();

            ShowResults(figuresResult, chartsResult, reportsResult);
        }

        #region Private methods and functions ...

        private bool IsUpdateRequired()
        {
            // The || short-circuits: when figures are missing, the chart and report lists are not
            // built here but on their first later access.
            return MissingFigureKeys.Count > 0 || MissingChartKeys.Count > 0|| MissingReportKeys.Count > 0;
        }

        private bool PromptForUpdate()
        {
            return MellerenApplication.ShowOKCancelQuestion(
                "Anlagendokument aktualisieren?" + Environment.NewLine +
                "Damit alle Funktionen des Programms genutzt werden können muss das Anlagendokument jetzt aktualisiert werden.",
                HelpId.NoHelpAvailiable, MellerenApplication.Current.DialogParent) == DialogResult.OK;
        }

        private bool CheckSourceDbFile()
        {
            if (File.Exists(SourceDbFilePath))
               return true;

            MellerenApplication.ShowWarning("Quelldokument wurde nicht gefunden!" + Environment.NewLine +
                "Das Quelldokument " + SourceDbFilePath + " wurde nicht gefunden. Das Anlagendokument kann daher nicht aktualisiert werden.",
                HelpId.NoHelpAvailiable, MellerenApplication.Current.DialogParent);

            return false;
        }

        /// <summary>
        /// Each category with missing items adds one line. The overall result counts as success
        /// only if every category imported exactly its missing count; for example, 3 figures
        /// imported out of 5 missing gives a "3 of 5" line and a warning. Categories with nothing
        /// missing add no line.
        /// </summary>
        private void ShowResults(ImportResult figuresResult, ImportResult chartsResult, ImportResult reportsResult)
        {
            StringBuilder sb = new StringBuilder();
            bool success = true;

            if (MissingFigureKeys.Count > 0)
            {
                if (figuresResult.RecordsImported == MissingFigureKeys.Count)
                {
                    sb.AppendLine(string.Format("Es wurden alle {0} Systemvariablen angelegt!", MissingFigureKeys.Count));
                }
                else
                {
                    success = false;
                    sb.AppendLine(string.Format("Es wurden {0} von {1} Systemvariablen angelegt!",
                        figuresResult.RecordsImported, MissingFigureKeys.Count));
                }
            }

            if (MissingChartKeys.Count > 0)
            {
                if (chartsResult.RecordsImported == MissingChartKeys.Count)
                {
                    sb.AppendLine(string.Format("Es wurden alle {0} Diagramme angelegt!", MissingChartKeys.Count));
                }
                else
                {
                    success = false;
                    sb.AppendLine(string.Format("Es wurden {0} von {1} Diagrammen angelegt!",
                        chartsResult.RecordsImported, MissingChartKeys.Count));
                }
            }

            if (MissingReportKeys.Count > 0)
            {
                if (reportsResult.RecordsImported == MissingReportKeys.Count)
                {
                    sb.AppendLine(string.Format("Es wurden alle {0} Berichte angelegt!", MissingReportKeys.Count));
                }
                else
                {
                    success = false;
                    sb.AppendLine(string.Format("Es wurden {0} von {1} Berichte angelegt!",
                        reportsResult.RecordsImported, MissingReportKeys.Count));
                }
            }

            if (success)
            {
                // The header goes in front of the per-category lines, and it differs between full
                // and partial success.
                sb.Insert(0, "Das Anlagendokument wurde aktualisiert!" + Environment.NewLine);
                MellerenApplication.ShowInfo(sb.ToString(), HelpId.NoHelpAvailiable, MellerenApplication.Current.DialogParent);

            }
            else
            {
                sb.Insert(0, "Das Anlagendokument konnte nicht vollständig aktualisiert werden!" + Environment.NewLine);
                MellerenApplication.ShowWarning(sb.ToString(), HelpId.NoHelpAvailiable, MellerenApplication.Current.DialogParent);
            }
        }

        /// <summary>
        /// A figure is copied only when it exists in the source document, its ComponentId exists in
        /// the target, and its LayerKey, if set, exists in the target. Otherwise a warning is added
        /// and the figure is skipped without being counted.
        /// </summary>
        private ImportResult InsertFigures()
        {
            ImportResult res = new ImportResult();

            foreach (string figKey in MissingFigureKeys)
            {
                PlantDocumentData.FigureRow figRow = SourceDoc.Figure.FindByFigureKey(figKey);
                if (figRow == null)
                {
                    AddMessage(res, MessageLevel.Warning, "Die Sytemvariable '" + figKey + "' konnte im Quelldokument nicht gefunden werden!" );
                }
                else if (m_Doc.Component.FindByComponentId(figRow.ComponentId) == null)
                {
                    AddMessage(res, MessageLevel.Warning,
                        "Es existiert keine Komponente mit ComponentId=" + figRow.ComponentId + "!" + Environment.NewLine +
                        "    -> Die Systemvariable '" + figKey + "' konnte nicht importiert werden.");             
                }
                else if (!figRow.IsLayerKeyNull() && m_Doc.Layer.FindByLayerKey(figRow.LayerKey) == null)
                {
                    AddMessage(res, MessageLevel.Warning,
                        "Es existiert keine Bilanzgröße mit dem Kennzeichen '" + figRow.LayerKey + "'!" + Environment.NewLine +
                        "    -> Die Systemvariable '" + figKey + "' konnte nicht importiert werden.");                   
                }
                else
                {
                    // Rows.Add with the source values creates a new row carrying every column, the
                    // figure key included.
                    m_Doc.Figure.Rows.Add(figRow.ItemArray);
                    res.RecordsImported++;
                }
            }

            return res;
        }

        private ImportResult InsertCharts()
        {
            ImportResult res = new ImportResult();

            foreach (string chartKey in MissingChartKeys)
            {
                PlantDocumentData.ChartRow chartRow = SourceDoc.Chart.FindByChartKey(chartKey);
                if (chartRow == null)
                {
                    AddMessage(res, MessageLevel.Warning, "Das Diagramm '" + chartKey + "' konnte im Quelldokument nicht gefunden werden!");
                }
                else
                {
                    // we need a new unassigned chartid for each chart
                    PlantDocumentData.ChartRow newChartRow = m_Doc.Chart.NewChartRow();  
                    // The fresh ChartId is saved here because copying the source values would
                    // overwrite it with the source chart's id.
                    int chartId = newChartRow.ChartId;

                    // Cloning gives the new row its own value array, separate from the source
                    // row's.
                    newChartRow.ItemArray = (object[])chartRow.ItemArray.Clone();

                    newChartRow.ChartId = chartId;  

                    m_Doc.Chart.Rows.Add(newChartRow);
                    res.RecordsImported++;
                }
            }

            return res;
        }

        /// <summary>
        /// A report that is absent from the target is added. One that exists with a different name
        /// is overwritten column by column, keeping the target's ReportKey and Stamp. Both cases
        /// are counted as imported.
        /// </summary>
        private ImportResult InsertReports()
        {
            ImportResult res = new ImportResult();
            PlantSystem sys = new PlantSystem(Permissions.Current);

            foreach (string reportKey in MissingReportKeys)
            {
                PlantDocumentData.ReportRow reportRow = SourceDoc.Report.FindByReportKey(reportKey);  
                if (reportRow == null)
                {
                    AddMessage(res, MessageLevel.Warning, "Der Bericht '" + reportKey + "' konnte im Quelldokument nicht gefunden werden!");
                }
                else
                {
                    // Reports whose TemplateSource is "D" have their template data loaded into the
                    // source row before it is copied.
                    if (reportRow.TemplateSource == "D")
                    {
                        // force reading of report template
                        sys.LoadReportTemplateData(SourceDoc.SourcePath, SourceDoc.Key, reportRow);
                    }
                    
                    PlantDocumentData.ReportRow destRow = m_Doc.Report.FindByReportKey(reportKey);
                    if (destRow == null)
                    {
                        m_Doc.Report.Rows.Add(reportRow.ItemArray);
                    }
                    else
                    {
                        // overwrite all but the key and the stamp column
                        DataTable table = destRow.Table;
                        foreach (DataColumn column in table.Columns)
                        {
                            if (column.ColumnName != "ReportKey" && column.ColumnName != "Stamp")
                            {
                                // Values are read by column name, so target and source columns are
                                // matched by name, not by position.
                                destRow[column] = reportRow[column.ColumnName];
                            }
                        }
                        
                    }
                    res.RecordsImported++;
                }
            }

            return res;
        }

        /// <summary>
        /// The required keys come from the inspections view configuration; those without a row in
        /// the document are missing.
        /// </summary>
        private List<string> MissingFigureKeys
        {
            get
            {
                if (m_MissingFigureKeys == null)
                {
                    m_MissingFigureKeys = new List<string>();
                    foreach (string figKey in SimpleMainForm.Config.InspectionsView.RequiredFigureKeys)
                    {
                        if (m_Doc.Figure.FindByFigureKey(figKey) == null)
                            m_MissingFigureKeys.Add(figKey);
                    }
                }
                return m_MissingFigureKeys;
            }
        }

        private List<string> MissingReportKeys
        {
            get
            {
                if (m_MissingReportKeys == null)
                {
                    m_MissingReportKeys = new List<string>();

                    foreach (string reportKey in m_ExpectedReports.Keys)
                    {
                        PlantDocumentData.ReportRow reportRow = m_Doc.Report.FindByReportKey(reportKey);
                        if (!CheckReportVersion(reportRow, m_ExpectedReports[reportKey]))
                            m_MissingReportKeys.Add(reportKey);
                    }
                }
                return m_MissingReportKeys;
            }
        }

        /// <summary>
        /// An exact, case-sensitive name comparison; a null row always counts as not matching.
        /// </summary>
        private bool CheckReportVersion(PlantDocumentData.ReportRow report, string reportName)
        {
            if (report == null)
                return false;

            return (report.Name == reportName);
        }

        private List<string> MissingChartKeys
        {
            get
            {
                if (m_MissingChartKeys == null)
                {
                    m_MissingChartKeys = new List<string>();
                    // Only this single chart key is required.
                    string[] expectedChartKeys = new string[]{"SYSCHART0012a"};
                    foreach (string key in expectedChartKeys)
                    {
                        if (m_Doc.Chart.FindByChartKey(key) == null)
                            m_MissingChartKeys.Add(key);
                    }
                }
                return m_MissingChartKeys;
            }
        }

        /// <summary>
        /// The template is copied to a fixed temp path, replacing any earlier copy, and is loaded
        /// from there as a SQL Server CE source, using the first plant it contains.
        /// </summary>
        private PlantDocument SourceDoc
        {
            get
            {
                if (m_SourceDoc == null)
                {
                    // copy souce file because it could be in use
                    string tmpFile = Path.Combine(Path.GetTempPath(), "~~mellerenTemp20052022"); 
                    File.Copy(SourceDbFilePath, tmpFile, true);

                    m_SourceDoc = new PlantDocument();
                    
                    DataSourcePath path = new DataSourcePath();
                    path.SourceType = DataSourceType.SqlServerCE;
                    path.Connection = "Data Source=" + tmpFile + ";Max Database Size=4091";
                    path.PlantGuid = QueryFirstDocGuid(path); 

                    m_SourceDoc.Load(path);
                }
                return m_SourceDoc;
            }
        }

        private string SourceDbFilePath
        {
            get { return Path.Combine(Application.StartupPath, "Templates\\demo.edf"); }
        }

        /// <summary>
        /// Returns the PlantGuid of the first listed plant, or Guid.Empty when none is listed.
        /// </summary>
        private Guid QueryFirstDocGuid(DataSourcePath path)
        {
            PlantSystem sys = new PlantSystem(Permissions.Current);
            foreach (KeyValuePair<Guid, PlantListItem> item in sys.GetPlantList(path))
            {
                return item.Value.PlantGuid;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// The result code is only ever raised, never lowered: a Warning message raises any lower
        /// code to Warning, and a CriticalWarning message raises it to Critical. Other levels add
        /// the message without changing the code.
        /// </summary>
        private void AddMessage(ImportResult result, MessageLevel msgLevel, string msgText)
        {
            DataExchangeMessage msg = new DataExchangeMessage();
            msg.Level = msgLevel;
            msg.Text = msgText;

            if (msgLevel == MessageLevel.Warning)
            {
                if (result.ResultCode < ResultCode.Warning)
                    result.ResultCode = ResultCode.Warning;
            }
            else if (msgLevel == MessageLevel.CriticalWarning)
            {
                if (result.ResultCode < ResultCode.Critical)
                    result.ResultCode = ResultCode.Critical;
            }

            result.Messages.Add(msg);
        }

        #endregion
    }
}
