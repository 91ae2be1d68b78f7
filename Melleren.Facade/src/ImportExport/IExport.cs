/*
 * Contract for an export plug-in: Init takes a PlantDocument and its export definition row and
 * returns a bool, and ExportRecValues runs the export and returns an ExportResult, while Progress
 * raises progress events.
 */
using System;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.DataAccess;

namespace Melleren.Facade.ImportExport
{
  public interface IExport
  {
    event ProgressEventHandler Progress;
    string Name { get; }
    string Description { get; }
    bool Init(PlantDocument doc, Melleren.Common.PlantDocumentData.ExportDefinitionRow exportDefRow);
    string DataDestination { get; set; }
    bool HasConfigDialog { get; }
    bool CanSelectDataDestinationFile { get; }
    string DataSourceExtensions { get; }
    Period ExportPeriod { get; }
    ExportResult ExportRecValues();
    void ShowConfigDialog(PlantDocument doc, object owner);
  }
}
