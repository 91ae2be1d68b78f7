using System;
using System.IO;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Stellt einen allgemeinen Berichtsprozessor dar.
  /// </summary>
  public interface IReportProcessor
  {
    /// <summary>
    /// Erzeugt einen Bericht mit dem angegebenen Formular und öffnet anschließend den Bericht
    /// im Speicher. 
    /// </summary>
    /// <param name="fileName">Der zu öffnende Dateiname.</param>
    void BuildFromTemplate(String fileName);

    /// <summary>
    /// Erzeugt einen Bericht mit dem angegebenen Formular und öffnet anschließend den Bericht
    /// im Speicher. 
    /// </summary>
    /// <param name="template">Der zu öffnende Stream.</param>
    void BuildFromTemplate(Stream template);

    /// <summary>
    /// Erstellt aus dem Bericht eine finale Version, die unter dem angegebenen Dateinamen
    /// gespeichert wird.
    /// </summary>
    /// <param name="fileName">Der Dateiname unter dem der Bericht gespeichert werden soll.</param>
    /// <param name="format">Das Berichtsformat des Berichts.</param>
    void Publish(String fileName, ReportFormat format);

    /// <summary>
    /// Erstellt aus dem Bericht eine finale Version, die in den angegebenen Stream geschrieben
    /// wird.
    /// </summary>
    /// <param name="stream">Der Stream, in der Bericht geschrieben 
    /// werden soll.</param>
    /// <param name="format">Das Berichtsformat des Berichts.</param>
    void Publish(Stream stream, ReportFormat format);

    /// <summary>
    /// Tells whether Publish can write the given format with this processor; callers can check this
    /// before publishing.
    /// </summary>
    bool IsReportFormatSupported(ReportFormat format);

    /// <summary>
    /// Rückruffunktionen.
    /// </summary>
    IReportCallback Callback { get; set; }

    /// <summary>
    /// Informationen zum Bericht
    /// </summary>
    ReportInfo Info { get; }

    /// <summary>
    /// Gibt das Standard-Berichtsformat zurück.
    /// </summary>
    ReportFormat DefaultFormat { get; }
  }
}
