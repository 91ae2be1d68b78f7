/*
 * Finds the export definition row whose description starts with the standard prefix followed by a
 * line break, adds one if none exists, and returns an export processor set up for that row. The
 * public GetExportProcessor passes DescPrefix to the string overload, which queries the document's
 * ExportDefinition table and then hands the row to the row overload. That overload creates the
 * processor through ModuleManager and calls Init on it with the document and row. Only a newly
 * added row goes on to InitWithDefaults.
 */
using System;
using System.Linq;

namespace Melleren.DefaultExport
{
    internal class OperationsData
    {
        public const string ExportDefinitionName = "CSV-Betriebsdatenexport (alle)";
        public const string DescPrefix = "Standard-Betriebsdatenexport";
        public const string DescRemark = "Diese Exportdefinition wird für den Export von Betriebsdaten in eine CSV-Datei " +
            "verwendet. Die Kennzeichnung in der ersten Zeile legt diese Definition als Standard für den Betriebsdatenexport " +
            "fest.";

        public const string DestinationFile = "Betriebsdaten.csv";

        private Melleren.Facade.PlantDocument m_PlantDoc;

        public OperationsData(Facade.PlantDocument doc)
        {
            m_PlantDoc = doc;
        }

        public Melleren.Facade.ImportExport.IExport GetExportProcessor()
        {
            return GetExportProcessor(DescPrefix);
        }

        private Melleren.Facade.ImportExport.IExport GetExportProcessor(string descPrefix)
        {
            string filter = string.Format("Description LIKE '{0}%'", descPrefix + System.Environment.NewLine);

            System.Data.DataRow[] res = ((Melleren.Common.PlantDocumentData)m_PlantDoc).ExportDefinition.Select(filter);
            // No match means a row must be added. If several rows match, the first one returned by
            // Select is used.
            bool bInserted = res.Length < 1;

            Melleren.Common.PlantDocumentData.ExportDefinitionRow exportDefRow;

            if (bInserted) // The ExportDefinition does not exist, yet
            {
                exportDefRow = ((Melleren.Common.PlantDocumentData)m_PlantDoc).ExportDefinition.NewExportDefinitionRow();
                exportDefRow.Name = ExportDefinitionName;
                exportDefRow.Description = descPrefix + Environment.NewLine + DescRemark;
                // This type string is later passed to ModuleManager.CreateExportProcessor to
                // choose the processor.
                exportDefRow.ExportDefType = "Melleren.DataExchange.CsvExport.dll:Melleren.DataExchange.CsvExport.RecValueExport";
                ((Melleren.Common.PlantDocumentData)m_PlantDoc).ExportDefinition.AddExportDefinitionRow(exportDefRow);

            }
            else
            {
                exportDefRow = (Melleren.Common.PlantDocumentData.ExportDefinitionRow)res[0];
            }

            Melleren.Facade.ImportExport.IExport exportProcessor = GetExportProcessor(exportDefRow);
            if (bInserted)
            {
                InitWithDefaults(exportProcessor);
            }
            return exportProcessor;
        }



        private void InitWithDefaults(Melleren.Facade.ImportExport.IExport exportProcessor)
        {
        }

        /// <summary>
        /// Returns null for a null row or when ModuleManager yields no processor. Creation or Init
        /// exceptions are traced and not rethrown, so the caller may also get null, or the
        /// processor as created before Init failed.
        /// </summary>
        private Melleren.Facade.ImportExport.IExport GetExportProcessor(Melleren.Common.PlantDocumentData.ExportDefinitionRow row)
        {
            if (row == null)
                return null;

            Melleren.Facade.ImportExport.IExport processor = null;
            try
            {
                Melleren.Facade.ImportExport.ModuleManager manager = new Facade.ImportExport.ModuleManager();
                processor = manager.CreateExportProcessor(row.ExportDefType);
                if (processor != null)
                {
                    processor.Init(m_PlantDoc, row);
                }
            }
            catch (Exception ex)
            {
                string msg = string.Format("Fehler beim Erstellen einer Instanz des Exportobjekts '{0}'!",
                    row.ExportDefType);
                Melleren.Framework.FWTrace.TraceException(ex, msg);
            }

            return processor;
        }
    }
}
