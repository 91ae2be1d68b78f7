namespace Melleren.Facade
{
  /// <summary>
  /// The handler receives the settings object that raised the change rather than a generic sender.
  /// </summary>
  public delegate void SettingChangedEventHandler(PlantDocumentSettings settings, SettingsChangedEventArgs args);
  
  /// <summary>
  /// Members have implicit values, so reordering them changes their integer values.
  /// </summary>
  public enum PlantDocSettingItems
  {
    NumberFormat,
    FlowLabelFormat,
    DefaultImportDefId,
    DefaultImportPath,
    SpsImportDefId,
    SpsImportPath,
    DefaultExportDefId,
    DefaultExportPath,
    SpsAutoImportMaxDays,
    SpsAutoImportLastDayImported,
    SpsAutoImportLastRun,
    SpsAutoImportEnabled,
    AutoExportDefId,
    AutoExportPath,
    AutoExportPostCommand,
    AutoExportDefPeriodInDays
  }

  
}
