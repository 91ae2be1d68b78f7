using System.IO;
using System.Data;

using Melleren.Facade;
using Melleren.Facade.ImportExport;

using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System;

namespace Melleren.DataExchange.Gallero
{
  /// <summary>
  /// Exportiert Werte des Anlagenarchivs in ein Excel-Datei.
  /// </summary>
  class ExcelFileExporter
  {
    PlantDocument m_PlantDoc;
    ExportResult m_Result;
    string m_FileName;
    IWorkbook m_Workbook;

    /// <summary>
    /// Initialisiert eine neue Instanz der <i>ExcelFileExporter</i>-Klasse.
    /// </summary>
    /// <param name="doc">
    /// Anlagendokument, in dem die Werte für Export vorliegen.
    /// </param>
    /// <param name="res">
    /// Container, in dem man das Ergebnis der Exportierung erfassen kann.
    /// </param>
    /// <param name="fileName">
    /// Der Dateipfad, in den man die Werte exportieren wird.
    /// </param>
    public ExcelFileExporter(PlantDocument doc, ExportResult res, string fileName)
    {
      m_PlantDoc = doc;
      m_Result = res;
      m_FileName = fileName;
    }

    /// <summary>
    /// Exportiert Messwerte entsprechend der vom Benutzer angegebenen
    /// Export-Spezifikationen.
    /// </summary>
    /// <param name="sheet">
    /// Exportdefinition, die für diese Blatt und zugehörige Tabelle gilt.
    /// </param>
    /// <param name="tbl">
    /// Tabelle, die die Werten, die in das angegebene Arbeitsblatt exportiert
    /// werden sollen, enthält.
    /// </param>
    public void Export(SheetMapping sheet, RecordedValueTable tbl)
    {
      ISheet xlSheet = Workbook.GetSheet(sheet.SheetName);
      if (xlSheet == null)
      {
        // A missing sheet adds an error and writes nothing, so RecordsExported stays unchanged for
        // it.
        AddError("Es existiert kein Arbeitsblatt mit der Bezeichnung '{0}'.", sheet.SheetName);
        return;
      }

      foreach (ColumnMapping colMapping in sheet.Values)
      {
        int count = ExportColumnValues(xlSheet, sheet.StartRow, tbl, colMapping);
        // Every column adds the full table row count, so three columns over 10 rows add 30.
        m_Result.RecordsExported += count;
      }
    }

    /// <summary>
    /// Schreibt Messwerte in die Excel-Datei.
    /// </summary>
    public void SaveAndExit()
    {
      // Reading Workbook here loads the file if no sheet has touched it yet.
      if (Workbook != null)
      {
        // Re-evaluate all formulas in the workbook
        var evaluator = WorkbookFactory.CreateFormulaEvaluator(Workbook);
        // Evaluating before writing stores formula results that reflect the newly written values.
        evaluator.EvaluateAll();

        // FileMode.Create overwrites the workbook that was read from this same path.
        using (var stream = new FileStream(m_FileName, FileMode.Create, FileAccess.Write))
        {
          Workbook.Write(stream);
        }
      }
    }

    /// <summary>
    /// Liefert das Excel-Dokument.
    /// </summary>
    IWorkbook Workbook
    {
      get 
      {
        // Loaded once and then reused, so every sheet written by Export ends up in the same
        // in-memory workbook.
        if (m_Workbook == null)
        {
          m_Workbook = GetWorkBook(m_FileName);
        }

        return m_Workbook; 
      }
    }

    /// <summary>
    /// Liefert das Workbook unabhängig, ob der Pfad als XLS oder als XLSx bezeichnet werden.
    /// </summary>
    /// <param name="path">
    /// Vollständiger Pfad zur Arbeitsmappe.
    /// </param>
    /// <returns>
    /// IWorkbook für eine XLS oder XLSx-Datei.
    /// </returns>
    IWorkbook GetWorkBook(string path)
    {
      IWorkbook workbook;
      using (var fileStream = File.Open(path, FileMode.Open, FileAccess.Read))
      {
        // Only ".xls", in any letter case, selects the old format; every other extension is opened
        // as XLSX.
        string ext = Path.GetExtension(path).ToLower();
        workbook = (ext == ".xls") ? new HSSFWorkbook(fileStream) :
                                    (IWorkbook)new XSSFWorkbook(fileStream);
      }

      return workbook;
    }

    /// <summary>
    /// Erfaßt eine Fehlernachricht im <c>ExportResult</c>.
    /// </summary>
    void AddError(string fmt, params object[] args)
    {
      DataExchangeMessage msg = new DataExchangeMessage();
      msg.Level = MessageLevel.Error;
      msg.Text = string.Format(fmt, args);
      m_Result.Messages.Add(msg);
    }

    /// <summary>
    /// Exportiert Werte auf die angegebene Spalte des Arbeitsblattes.
    /// </summary>
    /// <param name="xlSheet">
    /// Das anzusprechende Arbeitsblatt
    /// </param>
    /// <param name="startRow">
    /// Der Index der ersten Zeile, auf die Werte exportiert werden
    /// </param>
    /// <param name="tbl">
    /// Die Zeitreihentabelle, aus der die zu exportierenden Werte genommen werden
    /// </param>
    /// <param name="colMapping">
    /// Eine Expression, die die zu exportierenden Werte auswertet
    /// </param>
    int ExportColumnValues(ISheet xlSheet, int startRow, RecordedValueTable tbl, ColumnMapping colMapping)
    {
      // The DataTable name indexer returns null for an unknown name, which leaves every cell in
      // this column blank.
      DataColumn tblColumn = (colMapping.Expression == ExportPool.DateTag) ? tbl.RecDateColumn : tbl.Columns[colMapping.Expression];
      int rowCount = 0;
      foreach (DataRow tblRow in tbl.Rows)
      {
        // DBNull and NaN both become null and so end up as blank cells.
        object val = (tblColumn != null) ? tblRow[tblColumn] : null;
        if (val == Convert.DBNull)
        {
          val = null;
        }
        else if ((val is double) && double.IsNaN((double)val))
        {
          val = null;
        }

        // Existing rows are reused so that template cells outside the mapped column are kept.
        IRow row = xlSheet.GetRow(startRow + rowCount) ?? xlSheet.CreateRow(startRow + rowCount);
        ICell cell = row.GetCell(colMapping.Column, MissingCellPolicy.CREATE_NULL_AS_BLANK);
        if ((val is double) || (val is float))
        {
          cell.SetCellValue(Convert.ToDouble(val));
        }
        else if (val is byte)
        {
          // The byte widens to double and is stored as a number.
          cell.SetCellValue((byte)val);
        }
        else if (val is DateTime)
        {
          cell.SetCellValue((DateTime)val);
        }
        else if (val is string)
        {
          cell.SetCellValue(val as string);
        }
        else if (val != null)
        {
          cell.SetCellValue(val.ToString());
        }
        else
        {
          // Blanking clears any value the template already had in this cell.
          cell.SetCellType(CellType.Blank);
        }

        rowCount++;
      }

      // Every table row is counted, including rows written as blanks.
      return tbl.Rows.Count;
    }
  }
}
