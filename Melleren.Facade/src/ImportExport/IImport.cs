/*
 * Contract for an import plug-in: Init takes a PlantDocument and its import definition row and
 * returns a bool, and QueryRecValues takes a Period and a RecValueDataTable and returns an
 * ImportResult, while Progress raises progress events.
 */
using System;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.DataAccess;

namespace Melleren.Facade.ImportExport
{
  public interface IImport
  {
    event ProgressEventHandler Progress;
    string Name { get; }
    string Description { get; }
    bool Init(PlantDocument doc, Melleren.Common.PlantDocumentData.ImportDefinitionRow importDefRow);
    string DataSource { get; set; }
    bool HasConfigDialog { get; }
    bool CanSelectDataSourceFile { get; }
    string DataSourceExtensions { get; }
    ImportResult QueryRecValues(Period period, Melleren.Common.PlantDocumentData.RecValueDataTable data);
    void ShowConfigDialog(PlantDocument doc, object owner);
  }
}
