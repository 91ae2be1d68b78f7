using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melleren.Common;
using Melleren.Facade.ImportExport;
using ICSharpCode.SharpZipLib.Zip;
using System.Data;

namespace Melleren.Facade
{
  /// <summary>
  /// This class provides methods to import and export plant report templates.
  /// </summary>
  public class ReportImportExport
  {
    #region ... Variables ...
    /// <summary>
    /// Password used to encrypt the files.
    /// </summary>
    private const string ZipPwd = "<zip-password>";

    /// <summary>
    /// Defines the target plant document.
    /// </summary>
    private PlantDocument _doc;
    #endregion

    #region ... Constructor ...
    /// <summary>
    /// Initializes a new instance of the ReportImportExport-Class.
    /// </summary>
    /// <param name="doc">The plant document used for the transfer of plant reports.</param>
    public ReportImportExport(PlantDocument doc)
    {
      // The document is both the export source and the import target; rows are added to and
      // deleted from its tables directly.
      _doc = doc;
    }
    #endregion
   
    #region ... Public methods ...
    /// <summary>
    /// Exports the report templates of a plant document as compressed xml-file.
    /// </summary >
    /// <param name="fileName">Name of the exported file</param >
    public void Export(string fileName, List<string> reportKeys = null)
    {
      FileStream fsOut = null;
      ZipOutputStream zipStream = null;

      // Report template data is loaded into the document first, so an export without keys writes
      // the full template set.
      PlantSystem plantSystem = new PlantSystem(Permissions.Current);
      plantSystem.LoadReportTemplateData(_doc);

      PlantDocumentData.ReportDataTable srcReportTable;
      // A null key list exports every report; an empty list exports an empty table.
      if (reportKeys == null) srcReportTable = _doc.Report;
      else
        srcReportTable = GetReportTable(reportKeys);
      try
      {
        fsOut = File.Create(fileName);
        zipStream = new ZipOutputStream(fsOut);
        // Level 3 trades ratio for speed; any level reads back the same way.
        zipStream.SetLevel(3);
        // The password must match the one LoadFromFile sets, or the archive cannot be read back.
        zipStream.Password = ZipPwd;

        // write serialized report rows to zip file
        ZipEntry dataEntry = new ZipEntry("Reports");
        zipStream.PutNextEntry(dataEntry);
        // A single entry holds the table XML, and LoadFromFile reads only the first entry.
        srcReportTable.WriteXml(zipStream);
      }
      finally
      {
        // The zip stream is closed before the file stream so the zip trailer is flushed into the
        // still-open file.
        if (zipStream != null) zipStream.Close();
        if (fsOut != null) fsOut.Close();
      }
    }

    /// <summary>
    /// Imports the plant template reports from an import file. 
    /// </summary >
    /// <param name="fileName">Name of the file to import.</param >
    public ImportResult Import(string fileName, List<string> includedReports = null, bool replace = true)
    {
      ImportResult ret = new ImportResult();
      ret.ResultCode = ResultCode.Success;

      int deletedCount = 0;
      // The file is read first, so one that cannot be read leaves the existing reports in place.
      PlantDocumentData data = this.LoadFromFile(fileName);

      // Rows are only marked deleted here, so an import that fails after this point leaves them
      // pending in the document rather than gone from storage.
      if (replace)
      {
        // delete existing reports
        PlantDocumentData.ReportDataTable reportTable = _doc.Report;
        foreach (PlantDocumentData.ReportRow existingRow in reportTable.Select())
        {
          // A null list selects every existing report for deletion.
          if (includedReports == null || includedReports.Contains(existingRow.ReportKey))
          {
            deletedCount++;
            existingRow.Delete();
          }
        }
      }

      if (deletedCount > 0)
      {
        this.AddMessage(ret, MessageLevel.Info, string.Format("Die vorhandenen Berichte ({0}) wurden gelöscht!", deletedCount));
      }

      // add reports which don't yet exist
      PlantDocumentData.ReportDataTable importTable = data.Report;
      foreach (PlantDocumentData.ReportRow reportRow in importTable.Select())
      {
        if (includedReports == null || includedReports.Contains(reportRow.ReportKey))
        {
          // Keys already present are skipped silently, so with replace set to false existing
          // reports are kept and not counted.
          if (_doc.Report.FindByReportKey(reportRow.ReportKey) == null)
          {
            // ItemArray copies the values, because a row cannot belong to two tables.
            _doc.Report.Rows.Add(reportRow.ItemArray);
            ret.RecordsImported++;
          }
        }
      }
      return ret;
    }

    /// <summary>
    /// Loads the file. 
    /// </summary >
    /// <param name="fileName">Name of the file to import.</param >
    public PlantDocumentData LoadFromFile(string fileName)
    {
      PlantDocumentData data = new PlantDocumentData();
      // Constraints are off because only one table of the dataset is filled and related rows are
      // absent.
      data.EnforceConstraints = false;

      ZipFile zip = null;
      FileStream fs = null;
      try
      {
        fs = File.OpenRead(fileName);
        zip = new ZipFile(fs);
        zip.Password = ZipPwd;

        // Only the first entry is read, whatever its name.
        ZipEntry entry = zip[0];
        string entryName = entry.Name;

        byte[] buffer = new byte[4096];
        Stream zipStream = zip.GetInputStream(entry);
        data.Report.ReadXml(zipStream);
        return data;
      }
      finally
      {
        if (zip != null) zip.Close();
        if (fs != null) fs.Close();
      }
    }
    #endregion

    #region ... Private  methods ...
    /// <summary>
    /// Returns a sub data table which contains only the report with the specified report-keys.
    /// </summary >
    private PlantDocumentData.ReportDataTable GetReportTable(List<string> reportKeys)
    {
      PlantDocumentData data = new PlantDocumentData();
      // Constraints are off so report rows can be added without their related rows.
      data.EnforceConstraints = false;

      PlantDocumentData.ReportDataTable srcReportTable = _doc.Report;
      foreach (PlantDocumentData.ReportRow reportRow in srcReportTable.Select())
      {
        // Keys that have no matching report are ignored, so the result may hold fewer rows than
        // keys.
        if (reportKeys.Contains(reportRow.ReportKey))
        {
          data.Report.Rows.Add(reportRow.ItemArray);
        }
      }
      return data.Report;
    }

    /// <summary>
    /// Adds a message to the data exchange result.
    /// </summary>
    /// <param name="ret">The result data of the transfer action.</param>
    /// <param name="msgLevel">The message severity level.</param>
    /// <param name="msgText">The message text.</param>
    private void AddMessage(ImportResult ret, MessageLevel msgLevel, string msgText)
    {
      DataExchangeMessage msg = new DataExchangeMessage();
      msg.Level = msgLevel;
      msg.Text = msgText;

      ret.Messages.Add(msg);
    }
    #endregion
  }
}
