using System;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Speichert allgemeine Informationen aus dem Bericht.
  /// </summary>
  public class ReportInfo
  {
    /// <summary>
    /// Der Titel des Berichts.
    /// </summary>
    public String Title;
    /// <summary>
    /// Der Autor des Berichts.
    /// </summary>
    public String Author;
    /// <summary>
    /// Das Copyright des Berichts.
    /// </summary>
    public String Copyright;
    /// <summary>
    /// Der Ersteller des Berichts.
    /// </summary>
    public String Creator;
    /// <summary>
    /// Das Erstellungsdatum des Berichts.
    /// </summary>
    public DateTime CreationDate;
    /// <summary>
    /// Die Firma des Berichts.
    /// </summary>
    public String Company;
    /// <summary>
    /// Kommentare zum Bericht.
    /// </summary>
    public String Comments;
    /// <summary>
    /// Der Pfad zur Vorlage des Berichts.
    /// </summary>
    public String Template;
  }
}
