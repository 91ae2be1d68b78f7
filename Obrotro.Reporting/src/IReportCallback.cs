using System.Drawing;
using System.Data;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Base Callback class, defines an abstract part of all ReportProcessor related Callback classes.
  /// </summary>
  public interface IReportCallback
  {
    /// <summary>
    /// Width and height are in millimetres, or -1 when the placeholder gives none.
    /// </summary>
    Image OnGetImage(string name, float width, float height);
    string OnGetText(string name);
    DataTable OnGetTableContent(string name);
    string OnResolvePath(string path);
  }
}
