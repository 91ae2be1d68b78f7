/*
 * Exports every diagram row of one DiagramType to a zip file, along with the shape, flow,
 * component, property and figure rows reached through that diagram's nodes and links. The zip has
 * two entries: info.xml, written from the shared DiagramFileInfo, and data.xml, written from a
 * PlantDocumentData filled only with the copied rows. Export checks permissions first. It then
 * subscribes to the data access layer's Progress event until it finishes, builds the file info,
 * gathers the rows and writes both entries. Progress from the data access layer is passed on
 * through FireProgress, and a subscriber's cancel is handed back to the layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ZenlaRen.Diagram;
using Melleren.Facade.Diagram;

namespace Melleren.Facade
{
  /// <summary>
  /// Export of diagrams. 
  /// </summary>
  public class DiagramExport
  {
    #region ... Variables ...
    /// <summary>
    /// Read once when the instance is created, so the permission checks and the export user come
    /// from the permissions current at that moment.
    /// </summary>
    private Permissions _perms = Permissions.Current;
    private DataAccessBase _dataAccess;

    private PlantDocument _doc;
    private DiagramFileInfo _info;
    #endregion

    /// <summary>
    /// Raises to give a feedback to the user about the status of a long running operation.
    /// </summary>
    public event ProgressEventHandler Progress;

    #region ... Constructor ...
    public DiagramExport(PlantDocument doc, string clientProgram, string clientVersion, string computerName)
    {
      _doc = doc;
      _info = new DiagramFileInfo();
      _info.ClientProgram = clientProgram;
      _info.ClientVersion = clientVersion;
      _info.ComputerName  = computerName;
    }
    #endregion

    #region ... Private properties ...
    /// <summary>
    /// Created on first use from the document's SourcePath and then reused, so the handler that
    /// Export adds and later removes is attached to the same instance.
    /// </summary>
    private DataAccessBase DataAccess
    {
      get
      {
        if (_dataAccess == null) _dataAccess = DataAccessBase.GetDataAccessLayer(_doc.SourcePath);
        return _dataAccess;
      }
    }
    #endregion
    
    #region ... Events / Delegates ...
    /// <summary>
    /// Passes the layer's message and progress on to this object's subscribers; if one of them
    /// cancels, Cancel is set on the layer's own arguments.
    /// </summary>
    private void DataAccess_Progress(object sender, ProgressEventArgs args)
    {
      if (!FireProgress(args.Message, args.Progress)) args.Cancel = true;
    }
    #endregion

    #region ... Methods ...
    /// <summary>
    /// The user needs AdminPlantDocs or AdminDbBackup, otherwise a PermissionException is thrown
    /// before any file is created; an existing file of that name is overwritten by File.Create.
    /// </summary>
    public void Export(string fileName, DiagramType diagramType, string remarks)
    {
      if (!_perms.AdminPlantDocs && !_perms.AdminDbBackup)
        throw new PermissionException("Keine ausreichenden Berechtigungen für das Exportieren von Diagrammen.");
      
      // Removal in the finally block uses a new delegate for the same method and target, which C#
      // delegate equality treats as the one added here.
      DataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);
      try
      {
        this.BuildFileInfo(diagramType, remarks);
        PlantDocumentData diagramData = this.BuildDiagramData(diagramType);
        // The return value is ignored, so a cancel at this point does not stop the export.
        FireProgress("Daten werden komprimiert", 0f);

        using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(fileName)))
        {
          zipStream.SetLevel(9); // 0 - store only to 9 - means best compression

          byte[] buf = new byte[4096];

          // The entry names must stay "info.xml" and "data.xml", because DiagramImport looks the
          // entries up by these exact names.
          ZipEntry infoEntry = new ZipEntry("info.xml");
          infoEntry.DateTime = DateTime.Now;
          zipStream.PutNextEntry(infoEntry);
          _info.Save(zipStream);

          ZipEntry dataEntry = new ZipEntry("data.xml");
          dataEntry.DateTime = DateTime.Now;
          zipStream.PutNextEntry(dataEntry);
          diagramData.WriteXml(zipStream);

          zipStream.Finish();
          zipStream.Close();
        }
      }
      finally
      {
        DataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
      }
    }
    #endregion

    #region ... Private methods ...
    #region ... Fill data to be exported ...
    /// <summary>
    /// Fills the shared _info that Export later writes. The database version comes from the source
    /// path, and ExportUser is formatted as "display name (login name)".
    /// </summary>
    private DiagramFileInfo BuildFileInfo(DiagramType diagramType, string remarks)
    {
      _info.DiagramType = diagramType.ToString();
      _info.DbVersion = DataAccessBase.GetDbVersion(_doc.SourcePath).ToString();
      _info.ExportDate = DateTime.Now;
      _info.ExportUser = string.Format("{0} ({1})", _perms.CurrentUserName, _perms.CurrentUser.LoginName);
      _info.PlantGuid = _doc.Key;
      _info.PlantName = _doc.PlantName;
      _info.Remarks = remarks;

      return _info;
    }

    /// <summary>
    /// Constraints are off so rows copied by ItemArray can be added in any order, without their
    /// related rows having to be present first.
    /// </summary>
    private PlantDocumentData BuildDiagramData(DiagramType diagramType)
    {
      PlantDocumentData data = new PlantDocumentData();
      data.EnforceConstraints = false;

      // The filter uses the enum name, e.g. DiagramType.Energy gives "DiagramType = 'Energy'".
      PlantDocumentData.DiagramRow[] rows = _doc.Diagram.Select(string.Format("DiagramType = '{0}'", diagramType)) as PlantDocumentData.DiagramRow[];
      foreach(PlantDocumentData.DiagramRow dgRow in rows)
      {
        data.Diagram.Rows.Add(dgRow.ItemArray);
        AddComponents(data, dgRow, diagramType);
      }

      return data;
    }

    /// <summary>
    /// Builds a diagram object of the given type from the whole document to list its nodes and
    /// links. Node UIDs are matched against ShapeGuid and link UIDs against FlowGuid. For any type
    /// other than Schema, Balance or Energy nothing is added here, although the caller has already
    /// copied the diagram row.
    /// </summary>
    private void AddComponents(PlantDocumentData data, PlantDocumentData.DiagramRow row, DiagramType diagramType)
    {
      PlantDiagram diagram = null;
      if (diagramType == DiagramType.Schema)
      {
        diagram = new PlantSchemaDiagram(_doc);
      }
      else if (diagramType == DiagramType.Balance)
      {
        diagram = new PlantBalanceDiagram(_doc);
      }
      else if (diagramType == DiagramType.Energy)
      {
        diagram = new PlantEnergyDiagram(_doc);
      }
      else
      {
        return;  // unbekannter Diagrammtyp
      }
      List<NNode> nodes = new List<NNode>();

      foreach (NNode nNode in diagram.DiagramDocument.Nodes)
      {
        // A node whose UID matches no shape row adds nothing.
        foreach (PlantDocumentData.ShapeRow shpRow in _doc.Shape.Select(string.Format("ShapeGuid='{0}'", nNode.UID)))
        {
          AddShapeComponent(data, shpRow);
        }
      }

      List<NLink> links = new List<NLink>();
      foreach (NLink nLink in diagram.DiagramDocument.Links)
      {
        foreach (PlantDocumentData.FlowRow fRow in _doc.Flow.Select(string.Format("FlowGuid='{0}'", nLink.UID)))
        {
          AddFlowComponent(data, fRow);
        }
      }

      // Plant-level properties belong only to the schema diagram.
      if (diagramType == DiagramType.Schema) this.AddPlantProperties(data);
    }

    private void AddPlantProperties(PlantDocumentData data)
    {
      // These are the rows attached to the plant by PropPlantGuid instead of to a component.
      PlantDocumentData.PropertyRow[] prRows = _doc.Property.Select(string.Format("PropPlantGuid='{0}'", _doc.Key)) as PlantDocumentData.PropertyRow[];
      foreach(PlantDocumentData.PropertyRow prRow in prRows)
      {
        data.Property.Rows.Add(prRow.ItemArray);
      }
    }

    private void AddFlowComponent(PlantDocumentData data, PlantDocumentData.FlowRow fRow)
    {
      // The component and its properties and figures are copied before the flow row itself.
      AddComponentRow(data, fRow.ComponentId);
      data.Flow.Rows.Add(fRow.ItemArray);
    }

    private void AddShapeComponent(PlantDocumentData data, PlantDocumentData.ShapeRow sRow)
    {
      AddComponentRow(data, sRow.ComponentId);
      data.Shape.Rows.Add(sRow.ItemArray);
    }

    /// <summary>
    /// If the id has no component row, no component, property or figure rows are copied, but the
    /// calling method still copies the shape or flow row.
    /// </summary>
    private void AddComponentRow(PlantDocumentData data, int componentId)
    {
      PlantDocumentData.ComponentRow coRow = _doc.Component.FindByComponentId(componentId);
      if (coRow == null) return; // ComponentRow for specified id not found

      data.Component.Rows.Add(coRow.ItemArray);
      AddPropertyRows(data, componentId);
      AddFigureRows(data, componentId);
    }

    private void AddPropertyRows(PlantDocumentData data, int componentId)
    {
      PlantDocumentData.PropertyRow[] prRows = _doc.Property.Select(string.Format("ComponentId={0}", componentId)) as PlantDocumentData.PropertyRow[];
      foreach (PlantDocumentData.PropertyRow prRow in prRows)
      {
        data.Property.Rows.Add(prRow.ItemArray);
      }
    }

    private void AddFigureRows(PlantDocumentData data, int componentId)
    {
      PlantDocumentData.FigureRow[] fgRows = _doc.Figure.Select(string.Format("ComponentId={0}", componentId)) as PlantDocumentData.FigureRow[];
      foreach (PlantDocumentData.FigureRow fgRow in fgRows)
      {
        data.Figure.Rows.Add(fgRow.ItemArray);
      }
    }
    #endregion
    #region ... Raise events ...
    /// <summary>
    /// Returns true when nobody is subscribed; otherwise it returns the inverse of Cancel after all
    /// handlers have run, so a handler that sets Cancel makes it return false.
    /// </summary>
    private bool FireProgress(string msg, float progress)
    {
      if (Progress == null) return true;

      ProgressEventArgs e = new ProgressEventArgs(msg, progress);
      Progress(this, e);
      return !e.Cancel;
    }
    #endregion
    #endregion
  }
}
