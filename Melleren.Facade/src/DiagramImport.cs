/*
 * Merges a diagram file written by DiagramExport into a plant document. LoadDiagram must run
 * first: it reads only info.xml into Info, which StartImport needs for its type check. StartImport
 * then reads data.xml into a private dataset. UpdateDocument uses that dataset to delete every
 * node of the target PlantDiagram, add each imported shape and flow under a newly created
 * component, and copy their properties and figures. For the schema it also adds plant properties
 * the document lacks, and last it copies the diagram row's Name, Description and Document.
 * AddFigures decides whether figures unknown to the document are created.
 */
using System;
using System.IO;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using ICSharpCode.SharpZipLib.Zip;
using ZenlaRen.Diagram;
using Melleren.Facade.Diagram;

namespace Melleren.Facade
{
  public class DiagramImport
  {
    #region ... Variables ...
    private DiagramFileInfo _info;
    private string _importFile;
    private PlantDocument _doc;
    /// <summary>
    /// Filled by StartImport and read by the private methods that copy rows into the document.
    /// </summary>
    private PlantDocumentData _data = null;
    private PlantDiagram _diagram = null;
    #endregion

    #region ... Properties ...
    /// <summary>
    /// When false, an imported figure whose key is not already in the document is skipped; figures
    /// that exist are reattached either way.
    /// </summary>
    public bool AddFigures { get; set; }

    public DiagramFileInfo Info
    {
      get { return _info; }
    }
    #endregion

    /// <summary>
    /// Raises to give a feedback to the user about the status of a long running operation.
    /// </summary>
    public event ProgressEventHandler Progress;
    #region ... Constructor ...
    public DiagramImport(PlantDocument doc)
    {
      _doc = doc;
    }
    #endregion

    #region ... Methods ...
    #region ... Public ...
    /// <summary>
    /// Entries are read in order until info.xml is found. _info is cleared first, so a file without
    /// that entry throws InvalidDataException and does not leave the info of an earlier file in
    /// place.
    /// </summary>
    public void LoadDiagram(string fileName)
    {
      _importFile = fileName;
      _info = null;
      using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(_importFile)))
      {
        ZipEntry entry;
        while ((entry = zipStream.GetNextEntry()) != null)
        {
          if (entry.Name == "info.xml")
          {
            _info = DiagramFileInfo.Create(zipStream);
            break;
          }
        }
      }
      if (_info == null) throw new System.IO.InvalidDataException("Fehler beim laden der Diagrammdatei '" + _importFile + "'!");
    }

    public void StartImport(PlantDiagram diagram)
    {
      // Requires a successful LoadDiagram, since _info is read here. The types are compared by
      // enum name, so importing a "Balance" file into a schema diagram throws ArgumentException.
      if (_info.DiagramType != diagram.DiagramType.ToString())
        throw new ArgumentException(string.Format("Ungültiger Diagrammtyp '{0}'!", diagram.DiagramType), "diagram");

      _diagram = diagram;

      FireProgress("Die Diagrammdaten werden geladen...", 0f);
      _data = new PlantDocumentData();
      _data.EnforceConstraints = false;
      // The file is opened again and scanned from the start, because LoadDiagram closed its stream
      // after reading info.xml.
      using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(_importFile)))
      {
        ZipEntry entry;
        while ((entry = zipStream.GetNextEntry()) != null)
        {
          if (entry.Name == "data.xml")
          {
            _data.ReadXml(zipStream);
            break;
          }
        }
      }

      UpdateDocument();
      if (_data == null) throw new System.IO.InvalidDataException(string.Format("Fehler beim Import der Diagrammdatei '{0}'!", _importFile));
    }
    #endregion

    #region ... Private methods ...
    /// <summary>
    /// The document must already contain a diagram row of the same type, or an ApplicationException
    /// is thrown; its name comes from Strings.Find with a key such as "DiagramType_Schema". Only
    /// the first matching document row and the first imported diagram row are used. The steps run
    /// in a fixed order: delete nodes, add shapes, add flows, add plant properties (schema only),
    /// then copy diagram columns.
    /// </summary>
    private void UpdateDocument()
    {
      FireProgress("Das Anlagendokument wird aktualisiert...", 0.2f);
      DiagramType diagramType = _diagram.DiagramType;
      string diagramName = Strings.Find("DiagramType_" + diagramType.ToString());
      PlantDocumentData.DiagramRow[] rows = _doc.Diagram.Select(string.Format("DiagramType = '{0}'", diagramType)) as PlantDocumentData.DiagramRow[];
      if (rows.Length < 1) throw new ApplicationException("Das " + diagramName + " wurde nicht gefunden!");

      PlantDocumentData.DiagramRow srcDiagramRow = _data.Diagram[0];
      PlantDocumentData.DiagramRow dstDiagramRow = rows[0];

      FireProgress("Das Diagramm wird gelöscht...", 0.25f);
      RemoveExistingSymbols(dstDiagramRow);

      FireProgress("Symboldatensätze werden eingefügt...", 0.4f);
      AddShapeRows();

      FireProgress("Frachtdatensätze werden eingefügt...", 0.5f);
      AddFlowRows();

      FireProgress("Das Diagramm wird eingefügt...", 0.6f);
      if (diagramType == DiagramType.Schema)
      {
        AddPlantProperties();
      }

      // Copied by column name instead of ItemArray, so the destination row keeps its own key and
      // DiagramType.
      dstDiagramRow["Name"] = srcDiagramRow["Name"];
      dstDiagramRow["Description"] = srcDiagramRow["Description"];
      dstDiagramRow["Document"] = srcDiagramRow["Document"];

      FireProgress("Das Anlagendokument wurde aktuualisiert...", 1.0f);
    }

    private void RemoveExistingSymbols(PlantDocumentData.DiagramRow diagramRow)
    {
      _diagram.DiagramDocument.Selection.SelectAll(VisualObjectMask.Nodes);
      _diagram.DeleteSelection(false);
    }

    /// <summary>
    /// Each imported shape gets a new component row, and the clone of its values is given that
    /// component's id. The file's original ComponentId is still read from srcShapeRow to find its
    /// properties and figures. Example: a shape with ComponentId 7 in the file whose new component
    /// gets id 120 has its file properties with ComponentId=7 copied with ComponentId=120.
    /// </summary>
    private void AddShapeRows()
    {
      foreach (PlantDocumentData.ShapeRow srcShapeRow in _data.Shape)
      {
        // add a component record
        PlantDocumentData.ComponentRow componentRow = _doc.Component.NewComponentRow();
        // The component row is added first, so the shape row below can take its ComponentId.
        _doc.Component.AddComponentRow(componentRow);

        // add the shape record
        PlantDocumentData.ShapeRow shapeRow = _doc.Shape.NewShapeRow();
        shapeRow.ItemArray = srcShapeRow.ItemArray.Clone() as object[];
        shapeRow.ComponentId = componentRow.ComponentId;
        _doc.Shape.AddShapeRow(shapeRow);

        // add the property-records
        this.AddPropertyRows(srcShapeRow.ComponentId, componentRow.ComponentId);
        AddFigureRows(srcShapeRow.ComponentId, componentRow.ComponentId);
      }
    }

    /// <summary>
    /// Flows are handled like shapes: a new component per flow, with properties and figures moved
    /// from the file's component id to the new one.
    /// </summary>
    private void AddFlowRows()
    {
      foreach (PlantDocumentData.FlowRow srcFlowRow in _data.Flow)
      {
        // add a component record
        PlantDocumentData.ComponentRow componentRow = _doc.Component.NewComponentRow();
        _doc.Component.AddComponentRow(componentRow);

        // add the flow record
        PlantDocumentData.FlowRow flowRow = _doc.Flow.NewFlowRow();
        flowRow.ItemArray = srcFlowRow.ItemArray.Clone() as object[];
        flowRow.ComponentId = componentRow.ComponentId;
        _doc.Flow.AddFlowRow(flowRow);

        // add the property-records
        AddPropertyRows(srcFlowRow.ComponentId, componentRow.ComponentId);
        AddFigureRows(srcFlowRow.ComponentId, componentRow.ComponentId);
      }
    }

    private void AddPlantProperties()
    {
      // Only properties bound to a plant are taken, and each is rebound to this document's Key.
      PlantDocumentData.PropertyRow[] psRows = _data.Property.Select("NOT PropPlantGuid IS NULL") as PlantDocumentData.PropertyRow[];
      foreach (PlantDocumentData.PropertyRow psRow in psRows)
      {
        // A property the plant already has (its "Name", say) keeps its value and is not added a
        // second time, as CreatePlantPropertyRows does.
        if (_doc.Property.GetByPlantKey(_doc.Key, psRow.PropertyKey) != null) continue;
        PlantDocumentData.PropertyRow ptRow = _doc.Property.NewPropertyRow();
        // As in AddPropertyRows, the generated PropertyId is kept so the id from the file does
        // not collide with ids in the document.
        int id = ptRow.PropertyId;
        ptRow.ItemArray = psRow.ItemArray.Clone() as object[];
        ptRow.PropPlantGuid = _doc.Key;
        ptRow.PropertyId = id;
        _doc.Property.AddPropertyRow(ptRow);
      }
    }

    /// <summary>
    /// Copies the file's properties for component srcId to destId. The PropertyId generated for the
    /// new row is saved before ItemArray overwrites it and then restored.
    /// </summary>
    private void AddPropertyRows(int srcId, int destId)
    {
      PlantDocumentData.PropertyRow[] psRows = _data.Property.Select(string.Format("ComponentId={0}", srcId)) as PlantDocumentData.PropertyRow[];
      foreach (PlantDocumentData.PropertyRow psRow in psRows)
      {
        PlantDocumentData.PropertyRow ptRow = _doc.Property.NewPropertyRow();
        int id = ptRow.PropertyId;
        ptRow.ItemArray = psRow.ItemArray.Clone() as object[];
        ptRow.ComponentId = destId;
        ptRow.PropertyId = id;
        _doc.Property.AddPropertyRow(ptRow);
      }
    }

    private string GetUniquePropertyKey(string propertyKey)
    {
      string key = propertyKey;
      int i = 1;
      while (_doc.Property.Select(string.Format("PropertyKey='Key' AND PropValue='{0}'", (key ?? string.Empty).Replace("'", "''"))).Length > 0)
      {
        key = propertyKey + i.ToString();
        i++;
      }
      return key;
    }

    /// <summary>
    /// A figure whose key already exists keeps its other values; only ComponentId is set to destId
    /// and IsCurrent is taken from the file. A figure with an unknown key is added as a full copy,
    /// and only when AddFigures is true.
    /// </summary>
    private void AddFigureRows(int srcId, int destId)
    {
      PlantDocumentData.FigureRow[] psRows = _data.Figure.Select(string.Format("ComponentId={0}", srcId)) as PlantDocumentData.FigureRow[];
      foreach (PlantDocumentData.FigureRow psRow in psRows)
      {
        PlantDocumentData.FigureRow fgRow = _doc.Figure.FindByFigureKey(psRow.FigureKey);
        if (fgRow == null)
        {
          if (AddFigures)
          {
            fgRow = _doc.Figure.NewFigureRow();
            fgRow.ItemArray = psRow.ItemArray.Clone() as object[];
            fgRow.ComponentId = destId;
            _doc.Figure.AddFigureRow(fgRow);
          }
        }
        else
        {
          fgRow.ComponentId = destId;
          fgRow.IsCurrent = psRow.IsCurrent;
        }
      }
    }
    #endregion

    #region ... Raise events ...
    /// <summary>
    /// Returns true without subscribers, otherwise the inverse of Cancel after the handlers ran;
    /// the callers in this class ignore the result.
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
