using System;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Die Klasse repräsentiert eine Ausnahmebedingung, die anzeigt, dass der ausgewählte Reportgenerator das Zielformat
  /// nicht unterstützt.
  /// </summary>
  public class ReportFormatNotSupportedException : NotSupportedException
  {
    /// <summary>
    /// Initialisiert eine Instanz der ReportFormatNotSupportedException-Klasse.
    /// </summary>
    /// <param name="format">Das nicht unterstützte Berichtsformat.</param>
    public ReportFormatNotSupportedException(ReportFormat format) : base(String.Format(
      "Das Berichtsformat '{0}' wird von diesem Berichtsprozessor nicht unterstützt!", format))
    {
    }
  }
}
