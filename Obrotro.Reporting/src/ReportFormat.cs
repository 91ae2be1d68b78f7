namespace Obrotro.Reporting
{
  /// <summary>
  /// Aufzählung der unterstützten Berichtsformate.
  /// </summary>
  public enum ReportFormat
  {
    /// <summary>
    /// These numeric values may be stored or exchanged, so existing members should keep their
    /// numbers.
    /// </summary>
    PDF = 0,
    XPS = 1,
    DOCX = 2,
    HTML = 3,
    TXT = 4,
    XREP = 5,
    RTF = 6,
    XLSX = 7
  }
}
