using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.Common;
using ZenlaRen.Diagram;
using ZenlaRen.Diagram.WinForm;

namespace Melleren.Facade.Diagram
{
  /// <summary>
  /// Kapselt die Symbole, die auf der Zeichenuberflaeche verfügbar sind.
  /// PlantSymbols ist eine Dictionary-Klasse, die Guids als Schlüsel benutzt
  /// um den zugriff auf die enthaltenen Symbole zu erhalten.
  /// </summary>
  /// <remarks>Es wird keine Referenz auf die selektierten Symbole vorgehalten,
  /// die erweiterten Symbole (auch mit Namen 'Plant'-Symbole) untersuchen dazu
  /// immer ihre NNode-Instanz, ob sie noch selektiert sind oder nicht.</remarks>
  public sealed class PlantSymbols : Dictionary<Guid, PlantSymbolBase>
  {
    #region Members

    /// <summary>
    /// Die Symbolmenge bezieht sich immer auf das aktuelle Diagramm, in dem sie enthalten sind;
    /// dieses wird hier referenziert.
    /// </summary>
    private NWinFormDocument  m_DiagramDoc   = null;
    private PlantDocument     m_PlantDoc     = null;
    private PlantDiagram      m_PlantDiagram = null;
    #endregion


    #region Constructor / Destructor
    /// <summary>
    ///Erstellt eine neue SymbolCollection-Instanz für das angegebene StreamPlantDiagram.
    ///</summary>
    ///<param name="diagram">Das StreamPlantDiagram, auf dem diese SymbolCollection-Instanz sich bezieht.</param>
    ///<remarks>Ohne Instanz des StreamPlantDiagram kann eine SymbolCollection nicht erstellt werden.</remarks>
    internal PlantSymbols(PlantDiagram diagram)
    {
      m_PlantDiagram  = diagram;
      m_DiagramDoc    = diagram.m_DiagramDoc;
      m_PlantDoc      = diagram.m_PlantDoc;
    }
    #endregion



    #region Public methods

    /// <summary>
    /// Generiert aus einem Symboltemplate ein neues Plantsymbol.
    /// </summary>
    public NShapeNode AddPlantSymbol(SymbolLibrary.Symbol symbol, System.Drawing.PointF position)
    {
      // Symbol anlegen
      PlantSymbolBase result = (PlantSymbolBase) Activator.CreateInstance(Type.GetType(symbol.BaseType));
      result.CreateNewSymbol(m_PlantDiagram, position, symbol);

      // Symbol ist fertig angelegt

      // Auto-Verbinden aktiv ?
      if(m_PlantDiagram.AutoConnect)
      {
        // Auto-connect runs after the symbol's data rows exist but before the symbol is in this
        // collection.
        m_PlantDiagram.m_AutoConnector.AutoConnect(result);
      }

      // Symbol anlegen, inbesonderheit die Datenerzeugung unabhängig von AutoConnect/Undo
      Add(result.ShapeNode.UID, result);

      // und im Diagramm anzeigen
      return result.ShapeNode;
    }

    ///<summary>
    ///Vergleicht und gibt den gleichen PlantSymbol-Eintrag unter allen Symbolen, incl. Subshapes, zurück, auf den der Schlüssel verweist.
    ///Wenn die Schlüssel nicht übereinstimmen wird null zurückgegeben.
    ///</summary>
    ///<param name="key">Der zu vergleichende Schlüssel.</param>
    ///<returns>Liefert eine Referenz auf das entsprechende PlantSymbolBase-Objekt zurück oder null, wenn der Schlüssel unbekannt ist.</returns>
    public PlantSymbolBase FindByGuid(Guid key)
    {
      PlantSymbolBase result;

      // Es wird jedes Symbol mit FindByGuid überprüft; FindByGuid
      // prüft dann rekursiv die eigene NNode-Subshapes-UID.
      foreach(PlantSymbolBase symbol in this.Values)
      {
        // Returns the first symbol whose node or subshape has the key; the order follows the
        // dictionary's enumeration.
        result = symbol.FindByGuid(key);
        if(result != null)
        {
          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Aktualisiert alle Symbole, die ihren Multiplikator vom Firstvalue-Mengen-Block holen müssen.
    /// </summary>
    public void UpdateFromFigureValue()
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      // Balance refreshes run with history recording off, so they leave no undo steps.
      m_DiagramDoc.History.InternalSuspend = true;

      try
      {
        // Alle Tank- und EnergySymbol-Instanzen suchen
        foreach(PlantSymbolBase symbol in this.Values)
        {
          if(symbol is Tank)
          {
            ((Tank)symbol).RefreshBalanceValue();
          }
          else if(symbol is EnergySymbol)
          {
            ((EnergySymbol)symbol).RefreshBalanceValue();
          }
        }
      }
      finally
      {
        // The earlier suspend state is restored rather than reset to false, so nested suspended
        // calls keep working.
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }

    /// <summary>
    /// Erstellt aus alten Datenbankeinträgen wieder relevante Abbildungen. Es wird vorausgesetzt, daß noch keine Komponenten im
    /// Diagramm vorhanden sind.
    /// </summary>
    internal void SyncDiagramWithModel()
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        // The suspend is set inside try so that finally always restores it, even if rebuilding
        // fails.
        m_DiagramDoc.History.InternalSuspend = true;
        
        this.BuildSymbolList();
        m_DiagramDoc.History.Suspend = false;
      }
      catch(Exception ex)
      {
        // Rollback zu alter Instanz:
        m_DiagramDoc.History.Clear();
        // A failed rebuild is logged and not rethrown, so the diagram may hold only part of the
        // symbols.
        FWTrace.TraceException(ex, "Fehler beim Erstellen der Symbolliste.");
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
        // History is cleared in every case, so the loaded diagram starts with an empty undo stack.
        m_DiagramDoc.History.Clear();
      }
    }
    
    #endregion



    #region Internal methods

    /// <summary>
    /// Entfernt das Element mit einem bestimmten Schlüssel aus den PlantSymbols.
    /// Die Komponente wird aus dem zugehörigen StreamPlantDiagram entfernt, so daß sie nicht mehr zeichenbar ist.
    /// </summary>
    /// <param name="key">Der Schlüssel dieses Elements.</param>
    internal new void Remove(Guid key)
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;
          
        // The indexer throws KeyNotFoundException for an unknown key; finally still restores the
        // history state.
        PlantSymbolBase symbol = this[key];
        // Events are detached before the nodes are removed so that the symbol gets no more diagram
        // events.
        symbol.UnSubscribeEvents();
        symbol.RemoveFromDiagram();
        base.Remove(key);
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
        // Removing a symbol clears the undo history, so earlier steps can no longer be undone.
        m_DiagramDoc.History.Clear();
      }
    }
    ///<summary>
    ///Fügt einen neuen Wert als Schlüssel und Wert der Liste hinzu. Der neue Schlüssel wird auch im Zielsymbol gesetzt.
    ///</summary>
    ///<param name="key">Der einzufügende Schlüssel.</param>
    ///<param name="symbol">Die Instanz des PlantSymbol, welche der Schlüssel 'key' bezeichnet.</param>
    internal new void Add(Guid key, PlantSymbolBase symbol)
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        // Subscribing happens with history recording off, so it adds no undo steps.
        m_DiagramDoc.History.InternalSuspend = true;
          
        // Eigenes auf eine Instanz drauf verweisendes
        // Event an alle Symbole abonieren:
        symbol.SubscribeEvents();

        // Hinzufügen
        base.Add(key, symbol);
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
        // Adding a symbol clears the undo history as well.
        m_DiagramDoc.History.Clear();
      }
    }
    
    internal void OzenlaRenClose()
    {
      // (UN)Subscribe-Ereignisse werden vom .NET Garbage Collektor nicht berücksichtigt und müssen
      // manuell aufgelöst werden.
      foreach(PlantSymbolBase symbol in this.Values)
      {
        // Each symbol holds handlers on the diagram document, which keep it referenced until they
        // are removed.
        symbol.UnSubscribeEvents();
      }
    }

    /// <summary>
    /// Überprüft, ob das übergebene Node in irgendwelchen Symbolen als "bewegliche" Subshape vorkommt.
    /// </summary>
    /// <param name="node">Das zu überprüfende Node</param>
    /// <returns>True, wenn node im MovableShape irgendeines Symbols vorkommt.</returns>
    internal bool IsMoveableSubShape(NNode node)
    {
      foreach (PlantSymbolBase symbol in Values)
      {
        if(symbol.IsMovableSubShape(node))
        {
          return true;
        }
      }

      return false;
    }
    /// <summary>
    /// Aktualisiert die Anzeige aller Symbole.
    /// </summary>
    internal void Refresh()
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;

        foreach (PlantSymbolBase symbol in this.Values)
        {
          symbol.Refresh();
        }
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }

    /// <summary>
    /// Deselektiert alle Subshapes, die im Diagrammobjekt selektiert worden sind. z.B.
    /// nach der Verwendung als Anchor.
    /// </summary>
    internal void DeselectMovableShapes()
    {
      foreach (PlantSymbolBase symbol in this.Values)
      {
        symbol.DeselectMovableSubShapes();
      }
    }

    /// <summary>
    /// Findet den Anker mit dem übergebenen NNode.
    /// </summary>
    /// <param name="node">Der Anker, der gesucht wird.</param>
    internal Anchor FindAnchor(NNode node)
    {
      if(node == null)
      {
        return null;
      }

      // Nach dem Anker suchen.
      Anchor anchor = null;
      // Only anchor symbols are searched; the first match ends the loop.
      foreach (PlantSymbolBase symbol in this.Values)
      {
        if(symbol is AnchorSymbol)
        {
          anchor = ((AnchorSymbol)symbol).FindAnchor(node.UID);
          if(anchor != null)
          {
            break;
          }
        }
      }

      return anchor;
    }

    /// <summary>
    /// Verbinder auf alle Anchor-Symbolen anzeigen/ausblenden.
    /// </summary>
    internal void SetAnchorVisibility(bool visible)
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;

        // Ankervisibility einstellen.
        foreach (PlantSymbolBase symbol in this.Values)
        {
          if(symbol is AnchorSymbol)
          {
            ((AnchorSymbol)symbol).AnchorsVisible = visible;
          }
        }
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }
    ///<summary>
    ///Wird aufgrufen, wenn ein Kind des entsprechenden DataSets, PlantProperty, geändert wurde.
    ///</summary>
    ///<param name="row">Die geänderte DataRow-Instanz.</param>
    internal bool OnPropertyChanged(PlantDocumentData.PropertyRow row)
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;

        bool refreshOnKeyChanged = false;
        
        // Durchlaufe alle Symbole
        foreach(PlantSymbolBase symbol in this.Values)
        {
          // Und führe auf denen, die eine Eigenschaft der übergebenen Row verwenden, die auf Änderung von Eigenschaften
          // reagierende Ereignisbehandlung aus.
          if(row.ComponentRow == symbol.ComponentRow)
          {
            if(symbol.OnPropertyChanged(row))
            {
              refreshOnKeyChanged = true;
            }
          }
        }
        // Soll Verbindungsliste aktualisiert werden
        return refreshOnKeyChanged;
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }

    ///<summary>
    ///Informiert alle Symbole, daß sich die generellen Einstellungen von PlantDocSettings geändert haben.
    ///</summary>
    internal bool OnSettingChanged(PlantDocSettingItems item)
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;

        bool bResult = false;
        
        foreach(PlantSymbolBase symbol in this.Values)
        {
          // The |= operator makes every symbol get the setting change even after one has returned
          // true.
          bResult |= symbol.OnSettingChanged(item);
        }
        return bResult;
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }

    internal void OnAfterUpdateVars()
    {
      // History atmen lassen...
      bool oldIsSuspended = m_DiagramDoc.History.InternalSuspend;
      
      try
      {
        m_DiagramDoc.History.InternalSuspend = true;
      
        foreach(PlantSymbolBase symbol in this.Values)
        {
          symbol.OnAfterUpdateVars();
        }
      }
      finally
      {
        m_DiagramDoc.History.InternalSuspend = oldIsSuspended;
      }
    }

    ///<summary>
    ///Informiert alle Symbole, daß sie vor dem Drucken des gesamten Dokuments optimieren läßt. Parameter können verändert werden.
    ///</summary>
    internal void PreparePrinting()
    {
      foreach(PlantSymbolBase symbol in this.Values)
      {
        symbol.PreparePrinting();
      }
    }
    #endregion


   
    #region Private methods
    ///<summary>
    ///Erstellt anhand der im Backend gespeicherten Datenstruktur die Symbole des Diagramms.
    ///</summary>
    ///<remarks>Vorhandene Symbole werden nicht beeinflußt.</remarks>
    private void BuildSymbolList()
    {
      // Each component may have several shape rows; each one found becomes its own symbol.
      foreach(PlantDocumentData.ComponentRow pcompRow in m_PlantDoc.Component.Select())
      {
        // Finde Shape, die an der eindeutigen ComponentId hängen.
        string filter = string.Format("ComponentId={0}", pcompRow.ComponentId);

        // Durchläuft alle Zeilen von PlantDocument.Shape, die die aktuelle ComponentId besitzen.
        foreach(PlantDocumentData.ShapeRow shapeRow in m_PlantDoc.Shape.Select(filter))
        {
          NVisualObject nodeResult = m_DiagramDoc.Nodes.GetFromID(shapeRow.ShapeGuid);
          // Shape rows whose node is missing from the diagram, or is not a shape node, are skipped
          // without a message.
          if(nodeResult != null)
          {
            if(nodeResult is NShapeNode)
            {
              // The stored ShapeType string must resolve with Type.GetType, or the exception ends
              // the whole rebuild.
              PlantSymbolBase plantNode = (PlantSymbolBase) Activator.CreateInstance(Type.GetType(shapeRow.ShapeType));
              plantNode.Create(m_PlantDiagram, (NShapeNode)nodeResult, pcompRow, shapeRow);
              Add(nodeResult.UID, plantNode);
            }
          }
        }
      }
    }
    #endregion
  }
}
