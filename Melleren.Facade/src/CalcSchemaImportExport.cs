using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Facade.ImportExport;
using ICSharpCode.SharpZipLib.Zip;

namespace Melleren.Facade
{
  /// <summary>
  /// This class provides methods to import and export plant calc schema tables.
  /// </summary>
  public class CalcSchemaImportExport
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
    /// Initializes a new instance of the CalcSchemaImportExport-Class.
    /// </summary>
    /// <param name="doc">The plant document used for the transfer of the calc schema.</param>
    public CalcSchemaImportExport(PlantDocument doc)
    {
      // Imported figures are checked against this document's components and layers before they are
      // added.
      _doc = doc;
    }
    #endregion

    #region ... Public methods ...
    /// <summary>
    /// Exports the figures of a plant document as compressed xml-file.
    /// </summary >
    /// <param name="fileName">Name of the exported file</param >
    public void Export(string fileName, List<string> figureKeys = null)
    {
      FileStream fsOut = null;
      ZipOutputStream zipStream = null;

      PlantDocumentData.FigureDataTable srcFigureTable;

      // A null list exports every figure; an empty list exports an empty table.
      if (figureKeys == null) srcFigureTable = _doc.Figure;
      else
        srcFigureTable = GetFigureTable(figureKeys);

      try
      {
        fsOut = File.Create(fileName);
        zipStream = new ZipOutputStream(fsOut);
        zipStream.SetLevel(3);
        // The password must match the one LoadFromFile sets.
        zipStream.Password = ZipPwd;

        // write serialized figure rows to zip file
        ZipEntry dataEntry = new ZipEntry("CalcSchema");
        zipStream.PutNextEntry(dataEntry);
        srcFigureTable.WriteXml(zipStream);
      }
      finally
      {
        if (zipStream != null) zipStream.Close();
        if (fsOut != null) fsOut.Close();
      }

    }

    /// <summary>
    /// Imports the plant figures from an import file. 
    /// </summary >
    /// <param name="fileName">Name of the file to import.</param >
    public ImportResult Import(string fileName, List<string> includedFigures = null, bool replace = true)
    {
      ImportResult ret = new ImportResult();
      ret.ResultCode = ResultCode.Success;

      int deletedCount = 0;
      // The file is read first, so one that cannot be read leaves the existing figures in place.
      PlantDocumentData data = this.LoadFromFile(fileName);

      // remove all existing figures
      PlantDocumentData.FigureDataTable figureTable = _doc.Figure;
      // Unlike the report import, this loop always runs, but rows are deleted only when replace is
      // true.
      foreach (PlantDocumentData.FigureRow figureRow in figureTable.Select())
      {
        if (includedFigures == null || includedFigures.Contains(figureRow.FigureKey))
        {
          if (replace)
          {
            deletedCount++;
            figureRow.Delete();
          }
        }
      }

      if (deletedCount > 0)
      {
        AddMessage(ret, MessageLevel.Info, string.Format("Die vorhandene Systemvariablen ({0}) wurden gelöscht!", deletedCount));
      }

      // add figures which don't yet exist
      PlantDocumentData.FigureDataTable importTable = data.Figure;

      // Each imported figure is checked in order: its component must exist, then its layer key if
      // one is set, and it is added only when its key is new.
      foreach (PlantDocumentData.FigureRow impFigure in importTable.Select())
      {
        if (includedFigures == null || includedFigures.Contains(impFigure.FigureKey))
        {
          // ComponentId is compared as-is, so a figure from another installation imports only when
          // ids happen to line up.
          if (_doc.Component.FindByComponentId(impFigure.ComponentId) == null)
          {
            AddMessage(ret, MessageLevel.Warning, string.Format("Es existiert keine Komponente mit ComponentId={0}!\r\n    -> Die Systemvariable '{1}' konnte nicht importiert werden.", impFigure.ComponentId, impFigure.FigureKey));
            // Any rejected figure downgrades the whole result but does not stop the remaining
            // rows.
            ret.ResultCode = ResultCode.PartialSuccess;
          }
          else if (!impFigure.IsLayerKeyNull() && _doc.Layer.FindByLayerKey(impFigure.LayerKey) == null)
          {
            AddMessage(ret, MessageLevel.Warning, string.Format("Es existiert keine Bilanzgröße mit dem Kennzeichen '{0}'!\r\n    -> Die Systemvariable '{1}' konnte nicht importiert werden.", impFigure.LayerKey, impFigure.FigureKey));
            ret.ResultCode = ResultCode.PartialSuccess;
          }
          else if (_doc.Figure.FindByFigureKey(impFigure.FigureKey) == null)
          {
            _doc.Figure.Rows.Add(impFigure.ItemArray);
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
        data.Figure.ReadXml(zipStream);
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
    /// Returns a sub data table which contains only the figures with the specified figure-keys.
    /// </summary >
    private PlantDocumentData.FigureDataTable GetFigureTable(List<string> figureKeys)
    {
      PlantDocumentData data = new PlantDocumentData();
      // Constraints are off so figure rows can be added without their components.
      data.EnforceConstraints = false;

      PlantDocumentData.FigureDataTable srcFigureTable = _doc.Figure;
      foreach (PlantDocumentData.FigureRow figureRow in srcFigureTable.Select())
      {
        if (figureKeys.Contains(figureRow.FigureKey))
        {
          data.Figure.Rows.Add(figureRow.ItemArray);
        }
      }
      return data.Figure;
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
