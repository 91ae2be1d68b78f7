using System;
using System.Collections.Generic;
using System.IO;
using Melleren.Common.Data;
using Melleren.Framework;

namespace Melleren.Facade.Diagram
{
  ///<summary>
  ///Sammlung von geladenen Symbolbibliotheken.
  ///</summary>
  public class SymbolLibManager: Dictionary<Guid, SymbolLibrary>
  { 
    #region Constants
    /// <summary>
    /// In Symbolbibliotheken kann über diesen Platzhalter der Pfad für die Symbolbilder angegeben werden.
    /// </summary>
    private const string PH_LIBPATH = "%LIBPATH%";
    #endregion


    #region Events

    ///<summary>
    /// Löst aus, sobald eine Bibliothek dem Manager hinzugefügt wird.      
    ///</summary> 
    public event SymbolLibEventHandler LibraryAdded;
    #endregion


    #region Constructors/Destructors

    ///<summary>
    /// Initialisiert eine neue SymbolLibManager-Instanz.      
    ///</summary>
    public SymbolLibManager()
      : base()
    {
    }

    #endregion



    #region Functions

    ///<summary>
    /// Regisistriert ein neues SymbolLibrary-Objekt.     
    ///</summary>
    public Guid AddFromXmlFile(string fileName)
    {
      // Lade Symbolbibliothek
      SymbolLibrary symboLib = SymbolLibrary.Load(fileName);

      // und registriere Objekt
      base.Add(symboLib.Key, symboLib);

      // Jemand interessiert ?
      FireLibraryAdded(symboLib);
      
      // Schlüssel für den Index-Zugriff auf den Manager zurückliefern
      return symboLib.Key;
    }

    ///<summary>
    /// Löst Event aus, sobald eine Bibliothek fertig geladen wurde       
    ///</summary>
    private void FireLibraryAdded(SymbolLibrary lib)
    {
      // The null check keeps the call from throwing when no handler is attached.
      if (LibraryAdded != null)
      {
        LibraryAdded(this, new SymbolLibEventArgs(lib));
      }
    }

    /// <summary>
    /// Die installierten Symbolbibliotheken laden      
    ///</summary>
    public void LoadInstalledLibraries(string libPath, string[] installedLibs)
    {
      string path;

      foreach (string s in installedLibs)
      {
        // The placeholder is replaced by the library folder before the file is checked.
        path = s.Replace(PH_LIBPATH, libPath);
        // Each library loads on its own; a failing file is logged and the rest still load.
        try
        {

          // A missing file only gives a warning and no exception.
          if (File.Exists(path))
          {
            //Library laden
            AddFromXmlFile(path);
          }
          else
          {
            FWTrace.TraceWarning(string.Format("Die Symbolbibliothek '{0}' konnte nicht gefunden werden!", path));
          }

        }
        catch (Exception ex)
        {
          FWTrace.TraceException(ex, string.Format("Fehler beim Laden der Symbolbiliothek '{0}'!", path));
        }
      }
    }

    /// <summary>
    ///Durchforstet alle vorhandenen Symbole auf ihren BaseType und gibt
    ///das Template, dessen BaseType Filter("Melleren.Symbols.Tank") zurueck, wenn entsprechend
    ///vorhanden.
    /// </summary>
    internal SymbolLibrary.Symbol FindPlantSymbol()
    {
      // Only the first symbol of each library is checked against the type name.
      string filter = "Melleren.Symbols.Tank";

      foreach (SymbolLibrary lib in this.Values)
      {
        if ((lib.Symbols.Length > 0) && (lib.Symbols[0].BaseType == filter))
        {
          return lib.Symbols[0];
        }
      }

      // With no match, the Empty value is returned instead of null.
      return SymbolLibrary.Symbol.Empty;
    }

    /// <summary>
    /// Beispielhafte Erstellung einer XML-Datei einer Symbolliste. Kann haendisch aufgerufen
    /// werden, um Bibliotheken zu erstellen.
    /// </summary>
    /// <param name="fileName"></param>
    private void CreateXMLFile(String fileName)
    {
      SymbolLibrary l = new SymbolLibrary();
      l.Name = "Name";
      l.Key = Guid.NewGuid();
      l.Description = "Beschreibung";
      // The symbol elements are set in place here, which assumes Symbol is a value type filled
      // with defaults.
      l.Symbols = new SymbolLibrary.Symbol[1];
      l.Symbols[0].BaseType = "BaseType";
      l.Symbols[0].Description = "Description";
      l.Symbols[0].DragSize = new System.Drawing.SizeF(20, 5);
      l.Save(fileName);
    }

    #endregion


  }

  ///<summary>
  ///Event, das ausgeführt wird, wenn eine neue Symbolbibliothek geladen wird.
  ///</summary>
  public class SymbolLibEventArgs : EventArgs
  {
    #region Members
    private SymbolLibrary symboLib;
    #endregion

    #region Constructors/Destructors

    ///<summary>
    ///Erstellt eine neue SymbolLibEventArgs-Instanz.
    ///</summary>
    public SymbolLibEventArgs(SymbolLibrary symboLib)
      : base()
    {
      this.symboLib = symboLib;

    }

    #endregion

    #region Public properties

    /// <summary>
    /// Die gerade aktive Instanz der Bibliothek.
    /// </summary>
    public SymbolLibrary SymboLib
    {
      get 
      {
        return this.symboLib;
      }
    }

    #endregion

  }
}
