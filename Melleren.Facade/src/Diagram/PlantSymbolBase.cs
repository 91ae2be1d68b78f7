using System;
using System.Drawing;
using Melleren.Common.Data;
using Melleren.Common;
using System.Data;
using System.Text;
using System.Collections.Generic;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;
using ZenlaRen.GraphicsCore;
using Melleren.Framework;
using System.Resources;

namespace Melleren.Facade.Diagram
{
  ///<summary>
  ///Einfache abstrakte zugrundeliegende Basisklasse, die die Grundfunktionalität der Anlagensymbole zusammenfasst.
  ///</summary>
  public abstract class PlantSymbolBase : DiagramNode
  {
    #region Members

    // System
    protected PlantDiagram          m_PlantDiagram = null;
    protected PlantDocument         m_PlantDoc     = null;
    protected NWinFormDocument      m_DiagramDoc   = null;

    // Diagramm
    protected NShapeNode            m_ShapeNode    = null;
    protected string                m_sName         = string.Empty;
    protected string                m_sKey          = string.Empty;
    protected string                m_sTooltip      = string.Empty;
    
    // Zustand
    protected bool                  m_bIsInitialized = false;

    // Daten
    protected PlantDocumentData.ComponentRow    m_ComponentRow = null;
    protected PlantDocumentData.ShapeRow        m_ShapeRow = null;
    #endregion



    ///<summary>
    /// Erstellt ein neues Symbol des zughrundeliegenden Typs eines 
    /// entspechenden Symboltemplates auf der übergebenen Position.
    /// </summary>
    /// <param name="diagram">Das StreamPlantDiagram, indem das Symbol enthalten ist.</param>
    /// <param name="position">Die Position an der das Symbol eingefügt wird.</param>
    /// <param name="template">Das Symboltemplate als Basis.</param>
    public void CreateNewSymbol(PlantDiagram diagram, PointF position, SymbolLibrary.Symbol template)
    {
      // One instance is set up only once, either as a new symbol or from stored rows, never both.
      if(m_bIsInitialized)
      {
        throw new InvalidOperationException("Das Symbol wurde bereits initialisiert!");
      }

      // Initialisierung
      m_PlantDiagram = diagram;
      m_DiagramDoc   = m_PlantDiagram.m_DiagramDoc;
      m_PlantDoc     = m_PlantDiagram.m_PlantDoc;

      // Erstelle NNode
      SizeF size = SizeF.Empty;
      // Start from the default size; a non-empty drag size overrides it, and with neither the
      // symbol gets 20 x 20.
      if(template.DefaultSize != SizeF.Empty)
      {
        size = template.DefaultSize;
      }
      if(template.DragSize != SizeF.Empty)
      {
        size = template.DragSize;
      }
      else if(template.DefaultSize == SizeF.Empty)
      {
        size = new SizeF(20, 20);
      }
      
      // The node is placed with its top-left corner at the given position, so the symbol hangs
      // down and right from the drop point.
      m_ShapeNode = m_DiagramDoc.Nodes.AddShape(ShapeStyle.Ellipse, new RectangleF(position, size));

      // Bildtemplate an das Symbol übergeben
      ApplyTemplateImage(template);

      // Erstelle neue Component und ein PlantDocu.Property-Datensätze mit den entsprechenden Werten
      m_ComponentRow = this.CreateComponentRow();
      // The shape row ties the node's UID to the component and stores the concrete type name,
      // which BuildSymbolList later passes to Type.GetType to rebuild the symbol.
      m_ShapeRow = this.PlantDocument.Shape.AddShapeRow(m_ShapeNode.UID,
                                                        m_ComponentRow,
                                                        this.GetType().ToString(),
                                                        null);
      // Property rows need the component row to exist first, because each row takes its
      // ComponentId from it.
      this.CreatePropertyRows(template);
      // The flag is set before Init so that a second call to CreateNewSymbol or Create throws
      // instead of creating duplicate rows.
      this.m_bIsInitialized = true;
      
      // Erstellung des NNode-Symbols abschließen
      Init();
    }
    ///<summary>
    ///Erzeugt ein neues Plantsymbol anhand eines bereits existierenden NNode und der entsprechenden Datenbankaufzeichnung.
    ///</summary>
    ///<param name="diagram">Das Diagramm, indem das Symbols enthalten ist.</param>
    ///<param name="node">Das NNode auf der Diagrammoberfläche, auf dem das Symbol basiert.</param>
    ///<param name="componentRow">Der Datenbankeintrag, auf dem das PlantSymbol basiert.</param>
    ///<param name="shapeRow">Der Shape-Datenbankeintrag des Symbols.</param>
    public void Create(PlantDiagram diagram, NShapeNode node, PlantDocumentData.ComponentRow componentRow, PlantDocumentData.ShapeRow shapeRow)
    {
      // Rebuilding from stored rows creates no data rows and only reads the existing properties
      // for key, name and tooltip.
      if(m_bIsInitialized)
      {
        throw new InvalidOperationException("Das Symbol wurde bereits initialisiert!");
      }

      // Daten
      this.m_ComponentRow = componentRow;
      this.m_ShapeRow = shapeRow;

      // Initialisierung
      m_PlantDiagram  = diagram;
      m_DiagramDoc    = m_PlantDiagram.m_DiagramDoc;
      m_PlantDoc      = m_PlantDiagram.m_PlantDoc;
      m_ShapeNode     = node;
      // The tooltip is built from the rows already in the document, since no property rows are
      // created on this path.
      m_sTooltip = this.BuildDescription();
      m_bIsInitialized = true;

      // Erstellung des NNode-Symbols abschließen
      Init();
    }

    ///<summary>
    ///Aktualisiert das Bild der Figur anhand der entsprechenden Eigenschaft im Template.
    ///</summary>
    ///<param name="template">Das Symboltemplate als Basis.</param>
    public void ApplyTemplateImage(SymbolLibrary.Symbol template)
    {
      if(template.Image64x64 != null)
      {
        // The template bitmap is cloned so that the node's fill does not share the image object
        // with the library template.
        m_ShapeNode.FillEffect.SetBitmap((Bitmap)template.Image64x64.Clone());
        m_ShapeNode.FillEffect.Type = FillEffectType.Bitmap;
      }
    }

    ///<summary>
    ///Erstellt einen neuen Component-Eintrag und gibt ihn zurück.
    ///</summary>
    private PlantDocumentData.ComponentRow CreateComponentRow()
    {
      // Neuen Datensatz für diese Komponente erzeugen
      PlantDocumentData.ComponentRow componentRow = this.PlantDocument.Component.NewComponentRow();
      this.PlantDocument.Component.AddComponentRow(componentRow);

      return componentRow;
    }

    ///<summary>
    ///Setzt m_sKey anhand der Eigenschaften dieser Instanz (property.value).
    ///</summary>
    private void SetKeyFromProperty()
    {
      // With no component row the key stays empty, because GetProperty needs ComponentId.
      PlantDocumentData.PropertyRow keyRow = null;
      
      if(m_ComponentRow != null)
      {
        keyRow = this.GetProperty("Key");
      }

      // A missing key row and a null value both give an empty key.
      if(keyRow != null && !keyRow.IsPropValueNull())
      {
        m_sKey = keyRow.PropValue;
      }
      else
      {
        m_sKey = string.Empty;
      }
    }
    ///<summary>
    ///Setzt m_sName anhand der Eigenschaften dieser Instanz (property.value).
    ///</summary>
    private void SetNameFromProperty()
    {
      PlantDocumentData.PropertyRow nameRow = null;

      if(m_ComponentRow != null)
      {
        nameRow = this.GetProperty("Name");
      }

      // A missing name row and a null value both give an empty name.
      if(nameRow != null && !nameRow.IsPropValueNull())
      {
        m_sName = nameRow.PropValue;
      }
      else
      {
        m_sName = string.Empty;
      }
    }

    ///<summary>
    ///Erstellt die Datenbankeinträge der Eigenschaften, wie sie im Template des Symboltyps gespeichert sind.
    ///</summary>
    ///<param name="symbol">Das SymbolLibrary.Symbol-Template, aus welchem das Symbol erzeugt wurde.</param>
    protected virtual void CreatePropertyRows(SymbolLibrary.Symbol symbol)
    { 
      // Position 1 is always the key property, so template properties start at position 2; three
      // template properties get positions 2, 3 and 4.
      int pos = 1;      // Position der Eigenschaften

      // Property Zeile für Kurzzeichen
      this.CreateKeyProperty(symbol, pos++);
      
      // Erstelle Propertieszeilen anhand der Template
      foreach(SymbolLibrary.Property templateProp in symbol.Properties)
      {
        // Erstelle Datensatz
        PlantDocumentData.PropertyRow row = this.PlantDocument.Property.NewPropertyRow();
        row.PropertyKey = templateProp.PropertyKey;
        row.ComponentId = this.ComponentId;
        row.IsSystem    = templateProp.IsSystem;
        row.IsReadOnly  = templateProp.IsReadOnly;
        row.IsHidden    = templateProp.IsHidden;
        row.Pos         = pos++;
        row.Name = templateProp.Name;
        row.Description = templateProp.Description;              
        // Optional text columns are set only when the template has a value, so an empty template
        // string leaves the column DBNull and not "".
        if(!string.IsNullOrEmpty(templateProp.PropValue))
        {
          row.PropValue   = templateProp.PropValue;
        }
        row.PropType    = templateProp.PropType;
        if(!string.IsNullOrEmpty(templateProp.PropUnit))
        {
          row.PropUnit = templateProp.PropUnit;
        }
        row.IsMandatory = templateProp.IsMandatory;
        row.IsSelection = templateProp.IsSelection;
        if(!string.IsNullOrEmpty(templateProp.SelectionList))
        {
          row.SelectionList = templateProp.SelectionList;
        }
        if(!string.IsNullOrEmpty(templateProp.PropMinValue))
        {
          row.MinValue    = templateProp.PropMinValue;
        }
        if(!string.IsNullOrEmpty(templateProp.PropMaxValue))
        {
          row.MaxValue    = templateProp.PropMaxValue;
        }
        // Description was already assigned above; this only assigns it again when it is not empty.
        if(!string.IsNullOrEmpty(templateProp.Description))
        {
          row.Description = templateProp.Description;
        }

        this.PlantDocument.Property.AddPropertyRow(row);
      }

      // Tooltip erstellen
      m_sTooltip = this.BuildDescription();
    }

    ///<summary>
    ///Erstellt einen Property-Eintrag für den eindeutige Schlüssel des Symbols.
    ///</summary>
    ///<param name="symbol">Das Template, aus welchem das Symbol erzeugt wurde.</param>
    ///<param name="pos">Die niedrigste freie Position, an dem sich der Datensatz in der Liste befinden wird.</param>
    private void CreateKeyProperty(SymbolLibrary.Symbol symbol, int pos)
    {
      PlantDocumentData.PropertyRow row = this.PlantDocument.Property.NewPropertyRow();
      row.PropertyKey = "Key";
      row.ComponentId = this.ComponentId;
      row.IsSystem    = true;
      row.IsReadOnly  = false;
      row.IsHidden    = false;
      row.Pos         = pos;
      row.Name = "Kurzzeichen";
      row.Description = "Das Kurzzeichen dient als Schlüssel für den Zugriff auf die Anlagenkomponente.";
      // The key is computed before this row is added, so the search does not match the new row
      // itself.
      row.PropValue = this.GetNextUniqueKey(symbol);
      row.PropType    = "System.String";
      row.IsMandatory = true;
      row.IsSelection = false;

      this.PlantDocument.Property.AddPropertyRow(row);
    }



    #region Eigenschaften

    ///<summary>
    ///Gibt das StreamPlantDocument dieser PlantSymbol-Instanz zurück.
    ///</summary>
    internal PlantDocument PlantDocument
    {
      get{ return m_PlantDoc; }
    }
    
    ///<summary>
    ///Gibt die PlantComponentRow zurück, die ein Plantkomponente in der backend-Datenstruktur repräsentiert.
    ///</summary>
    internal PlantDocumentData.ComponentRow ComponentRow
    {
      get{ return this.m_ComponentRow; }
    }

    ///<summary>
    ///Gibt die Id dieser Komponente zurück.
    ///</summary>
    public int ComponentId
    {
      get{ return m_ComponentRow.ComponentId; }
    }

    ///<summary>
    ///Das PlantSymbol basiert auf einem NNode-Symbol, das sein Aussehen bestimmt. Diese Eigenschaft gibt das dem PlantSymbol
    ///zugrundeliegende NNode zurück.
    ///</summary>
    public NShapeNode ShapeNode
    {
      get{ return m_ShapeNode; }
    }

    ///<summary>
    ///Gibt den Tooltip für dieses Symbol zurück.
    ///</summary>
    public string Tooltip
    {
      get{ return m_sTooltip; }
    }
    #endregion



    #region Funktionen

    ///<summary>
    ///Vergleicht und gibt den gleichen PlantSymbol-Eintrag unter allen Symbolen, incl. Subshapes, zurück, auf den der Schlüssel verweist.
    ///Wenn die Schlüssel nicht übereinstimmen wird null zurückgegeben.
    ///</summary>   
    internal PlantSymbolBase FindByGuid(Guid key)
    {
      // Prüfe den Schlüssel des eigenen NNode-Symbols auf Gleichheit
      if(m_ShapeNode.UID == key)
      {
        return this;
      }

      // Prüfe die ShapeNodes der
      // Subshapes auf Gleichheit
      foreach(NShapeNode subNode in GetSubShapes())
      {
        if(subNode.UID == key)
        {
          return this;
        }
      }

      return null;
    }
    ///<summary>
    ///Entfernt das Symbol inkl zugehörigem ShapeNode
    ///und der ShapeNodes der Subshapes von der graphischen Oberfläche und anderen Diagrammobjekten.
    ///</summary>  
    internal virtual void RemoveFromDiagram()
    {
      // Die Innereien sind so angelegt, daß man das
      // eigentliche Symbol-Model-Objekt normalerweise
      // nicht löschen muss. Der GarbageCollector reicht.

      // Eigentliches Symbol entfernen
      m_DiagramDoc.Nodes.Remove(m_ShapeNode);

      // Subshapes entfernen
      foreach(NShapeNode subNode in GetSubShapes())
      {
        m_DiagramDoc.Nodes.Remove(subNode);
      }
    }

    ///<summary>
    ///Bestimmt einen passenden Kurzzeichenschlüssel aus dem Template.
    ///</summary>
    ///<param name="symbol">Das Template, aus welchem das Symbol erzeugt wurde.</param>
    ///<returns>Das generierte Kurzzeichen.</returns>
    private string GetNextUniqueKey(SymbolLibrary.Symbol symbol)
    {
      // The first key is the bare prefix; later tries append the counter, so with prefix "P" and
      // "P" and "P2" taken the result is "P3".
      int n = 1;

      string sFilter = String.Empty;
      string sResult = String.Empty;

      do
      {       
        sResult = symbol.KeyPrefix;
        if (n > 1) sResult += n.ToString();
        // Single quotes are doubled so that a prefix containing a quote does not break the
        // DataTable filter expression.
        sFilter = String.Format("PropertyKey = 'Key' AND PropValue='{0}'", (sResult ?? String.Empty).Replace("'", "''"));
        n++;
      }
      while (m_PlantDoc.Property.Select(sFilter).Length > 0);

      return sResult;
  }
    ///<summary>
    ///Überprüft, ob der übergebene Link auf diesem Symbol anliegt.
    ///</summary>
    ///<param name="link">Der auf Anliegen überprüfte Link.</param>
    internal bool IsLinkConnected(NLink link)
    {
      NNode toNode = link.GetToNode();
      // A link counts as connected when either end is this symbol's node or one of its subshapes.
      if(toNode != null && FindByGuid(toNode.UID) == this)
      {
        return true;
      }

      NNode fromNode = link.GetFromNode();
      if(fromNode != null && FindByGuid(fromNode.UID) == this)
      {
        return true;
      }

      return false;
    }


    #region virtuell

    ///<summary>
    ///Initialisierung des Symbols nach dem Erzeugen des NNode.
    ///</summary>
    protected virtual void Init()
    {
      // Key, Name aus DB laden wenn Eigenschaften vorhanden
      this.SetKeyFromProperty();
      this.SetNameFromProperty();
    }

    ///<summary>
    /// Wird von Klassen überschrieben, um ihren eigenen Namen unabhängig von m_sName zurückzugeben.
    ///</summary>
    public virtual string Name
    {
      get
      {
        PlantDocumentData.PropertyRow row = null;

        if(m_ComponentRow != null)
        {
          row = GetProperty("Name");
        }

        if (row != null && !row.IsPropValueNull())
        {
          // The typed value is used, not the raw text, so the name shows in the property's own
          // type format.
          string val = row.GetTypedValue().ToString();
          if(val != null)
          {
            return val;
          }
        }

        // Fallback
        return Melleren.Facade.Properties.Resources.PlantComponent;
      }
    }
    
    ///<summary>
    ///Gibt die PlantProperty-Eintrag-Instanz für den angegebenen Eigenschaftsschlüssel nach der Zeichenkette 'key' zurück, wenn ein Eintrag für diese Komponente vorhanden ist, andernfalls wird null zurückgegeben.
    ///</summary>
    ///<param name="key">Der Property-Token, anhand welchem er gesucht wird.</param>
    internal virtual PlantDocumentData.PropertyRow GetProperty(string key)
    {      
      // Needs a component row, because ComponentId reads it without a null check.
      return PlantDocument.Property.GetByComponentKey(ComponentId, key);
    }

    ///<summary>
    ///Gibt alle PlantProperties-Datensätze zurück, die zu dieser Component gehören. Sind keine Datensätze vorhanden, wird ein leeres
    ///Array zurückgegebem.
    ///</summary>
    internal virtual PlantDocumentData.PropertyRow[] GetProperties()
    {
      return this.ComponentRow.GetPropertyRows();
    }

    ///<summary>
    ///Wird nach dem Ändern eines Datensatzes aufgerufen. Wenn ein Schlüssel des Datensatzes für dieses Symbol relevant ist,
    ///z.B. Key und das Symbol den Schlüssel cacht, wird er aktualisiert. Gibt zurück, obs ich um einen relevanten Schlüssel handelt.
    ///</summary>
    internal virtual bool OnPropertyChanged(PlantDocumentData.PropertyRow row)
    {
      bool bResult = false;

      // Relevante Ereignisbehandlung
      if(row.PropertyKey == "Key")
      {
        SetKeyFromProperty();
        bResult =  true;
      }
      else if(row.PropertyKey == "Name")
      {
        SetNameFromProperty();
        bResult =  true;
      }

      // The tooltip is rebuilt on every change, even for properties that are neither key nor name.
      m_sTooltip = this.BuildDescription();
      return bResult;
    }

    ///<summary>
    ///Erstellt aus den Eigenschaften dieser Komponente eine kombinierte Text-Beschreibung, die als Tooltip verwendet wird.
    ///</summary>
    internal virtual string BuildDescription()
    {
      StringBuilder desc = new StringBuilder();

      foreach(PlantDocumentData.PropertyRow item in GetProperties())
      {
        // Ist diese Eigenschaft eine Auswahl, dann wird kein einfacher Typewert zurückgegeben, sondern ein Indexwert.
        if(item.IsSelection && !item.IsSelectionListNull())
        {
          // For selection properties the typed value is an index into the '|'-separated list; an
          // index past the list's end throws.
          desc.AppendFormat("{0}: {1}", item.Name, item.SelectionList.Split('|')[(int)item.GetTypedValue()]);
          desc.AppendLine();
        }
        else
        {
          desc.AppendFormat("{0}: {1}", item.Name, item.GetTypedValue());
          if(!item.IsPropUnitNull())
          {
            desc.Append(" " + item.PropUnit);
          }
          desc.AppendLine();
        }
      }

      return desc.ToString();
    }
    ///<summary>
    ///Komponentenereignisse an das StreamPlantDiagram, in welchem die Komponente enthalten ist, werden abboniert.
    ///</summary>
    internal virtual void SubscribeEvents()
    {
      m_DiagramDoc.DragTranslateNode += new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.EndTranslateNode += new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.DragResizeNode += new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.EndResizeNode += new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.History.UndoExecuted += new EventHandler(History_UndoRedoExecuted);
      m_DiagramDoc.History.RedoExecuted += new EventHandler(History_UndoRedoExecuted);
    }
    ///<summary>
    ///StreamPlantDiagram-Ereignisses werden deabboniert. Muss aufgerufen werden, wenn das PlantSymbol nicht mehr benutzt wird.
    ///</summary>
    internal virtual void UnSubscribeEvents()
    {
      // Removing a new delegate for the same instance method detaches the handler added in
      // SubscribeEvents, because delegates compare by target and method.
      m_DiagramDoc.DragTranslateNode -= new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.EndTranslateNode -= new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.DragResizeNode -= new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.EndResizeNode -= new NodeChangeEventHandler(nDoc_NodeSizeChanged);
      m_DiagramDoc.History.UndoExecuted -= new EventHandler(History_UndoRedoExecuted);
      m_DiagramDoc.History.RedoExecuted -= new EventHandler(History_UndoRedoExecuted);
    }

    internal virtual List<NShapeNode> GetSubShapes()
    {
      return new List<NShapeNode>();
    }

    /// <summary>
    /// Wird aufgerufen, wenn die SubShapes zurückgesetzt/angepasst werden müssen. Anzeigerefresh braucht nicht aufgerufen zu werden.
    /// </summary>
    protected virtual void OnSizeChanged()
    {
    }

    /// <summary>
    /// Prepares the symbol for printing (e.g. hides what is only shown on screen).
    /// </summary>
    internal virtual void PreparePrinting()
    {
    }

    /// <summary>
    /// Called after the values of the document (recorded values, figure values) were updated.
    /// </summary>
    internal virtual void OnAfterUpdateVars()
    {
    }

    /// <summary>
    /// Called when a setting of the document changed; true when the symbol changed its display.
    /// </summary>
    internal virtual bool OnSettingChanged(PlantDocSettingItems item)
    {
      return false;
    }

    /// <summary>
    /// Aktualisiert Anzeigen der Komponenten.
    /// </summary>
    internal virtual void Refresh()
    {     
    }
    #endregion

    #region Ereignisbehandlung

    /// <summary>
    /// Wird aufgerufen, wenn sich die Größe auf der Oberfläche ändern.
    /// Sorgt dafür, daß die Subshapes resizet werden.
    /// </summary>
    private void nDoc_NodeSizeChanged(NDocument document, NNodeChangeEventArgs args)
    {
      // Every symbol gets every node's move and resize event, so only the selected symbol adjusts
      // its subshapes.
      if(m_ShapeNode.Selected)
      {
        OnSizeChanged();
      }
    }


    ///<summary>
    ///Wird ausgeführt, wenn eine Undo- oder Redo-Operation ausgeführt wurde.
    ///Es wird die refresh-Methode ausgeführt, um die Auswirkung der History auf die Komponenten sichtbar zu machen.
    ///</summary>
    private void History_UndoRedoExecuted(object sender, EventArgs e)
    {
      Refresh();
    }
    #endregion


    #endregion


  }
}
