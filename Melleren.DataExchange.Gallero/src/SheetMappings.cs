/*
 * Turns the ExportRef rows of an export configuration into one column map per worksheet. The
 * constructor first checks the shared date column and first data row. If either is invalid, it
 * reports an error and leaves the collection empty. It then parses each 'Sheet$Column' reference
 * and creates a sheet on its first occurrence, with the date column preset to ExportPool.DateTag.
 * Malformed references, empty expressions and duplicate columns are reported as warnings and
 * skipped. The column limit depends on whether the template is a .xls file, and sheets are
 * enumerated in the order they first appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Melleren.Facade.ImportExport;

namespace Melleren.DataExchange.Gallero
{
	/// <summary>
	/// Die Spalten eines Arbeitsblatts (Schlüssel: Spaltenindex, 0-basiert), in die ab StartRow
	/// (0-basiert) die Werte der Ausdrücke geschrieben werden; die Datumsspalte trägt den Ausdruck
	/// '&lt;Date&gt;'.
	/// </summary>
	internal class SheetMapping : Dictionary<int, ColumnMapping>
	{
		private string m_SheetName;
		private int m_StartRow;

		public SheetMapping(string sheetName, int startRow)
		{
			m_SheetName = sheetName;
			m_StartRow = startRow;
		}

		public string SheetName
		{
			get { return m_SheetName; }
		}

		public int StartRow
		{
			get { return m_StartRow; }
		}
	}

	/// <summary>
	/// Die Arbeitsblätter des Exports aus den Zuordnungen der Konfiguration ('Arbeitsblatt$Spalte'
	/// ↔ Ausdruck), in der Reihenfolge ihres ersten Vorkommens. Ungültige Zuordnungen werden als
	/// Warnung gemeldet und übergangen.
	/// </summary>
	internal class SheetMappings : IEnumerable<SheetMapping>
	{
		private List<SheetMapping> m_Sheets = new List<SheetMapping>();

		public SheetMappings(ExportExcelConfigData config, ExportResult res, string templateFile)
		{
			// Eine .xls-Vorlage hat höchstens 256 Spalten (IV)
			bool isXls = string.Equals(Path.GetExtension(templateFile), ".xls", StringComparison.OrdinalIgnoreCase);
			// Any extension other than .xls, including .xlsx or none, gets the larger column
			// limit.
			int maxCol = isXls ? ExcelUtil.MaxExcel97ColNumber : ExcelUtil.MaxExcelColNumber;

			string dateColumn = config.DateColumn.Trim().ToUpper();
			if (!ExcelUtil.IsValidColumnName(dateColumn) || ExcelUtil.ColNameToNumber(dateColumn) > maxCol)
			{
				Messages.AddError(res, "Ungültige Datumsspalte '{0}'!", config.DateColumn);
				return;
			}
			// Column numbers are 1-based while the keys are 0-based, hence the minus one; likewise
			// FirstDataRow 2 gives StartRow 1.
			int dateCol = ExcelUtil.ColNameToNumber(dateColumn) - 1;
			int startRow = config.FirstDataRow - 1;
			if (startRow < 0)
			{
				Messages.AddError(res, "Ungültige erste Datenzeile {0}!", config.FirstDataRow);
				return;
			}

			// The dictionary finds sheets by name with the default case-sensitive comparer, so
			// "Daten" and "daten" become two sheets; m_Sheets keeps their first-occurrence order.
			Dictionary<string, SheetMapping> sheets = new Dictionary<string, SheetMapping>();
			foreach (ExportExcelConfigData.ExportRefRow refRow in config.ExportRef.Rows)
			{
				// "Daten$B" splits into two parts and is accepted; "Daten" or "a$b$c" has the
				// wrong number of parts and is warned about.
				string[] parts = refRow.ColumnRef.Trim().Split('$');
				string column = parts.Length == 2 ? parts[1].Trim().ToUpper() : string.Empty;
				if (parts.Length != 2 || parts[0].Trim().Length == 0 || !ExcelUtil.IsValidColumnName(column) || ExcelUtil.ColNameToNumber(column) > maxCol)
				{
					Messages.AddWarning(res, "Ungültiger Spaltenverweis '{0}' (Format 'Arbeitsblatt$Spalte') für den Ausdruck '{1}'!", refRow.ColumnRef, refRow.Expression);
					continue;
				}
				string sheetName = parts[0].Trim();
				int col = ExcelUtil.ColNameToNumber(column) - 1;
				if (refRow.Expression.Trim().Length == 0)
				{
					Messages.AddWarning(res, "Für die Spalte '{0}' ist kein Ausdruck angegeben!", refRow.ColumnRef);
					continue;
				}

				SheetMapping sheet;
				if (!sheets.TryGetValue(sheetName, out sheet))
				{
					sheet = new SheetMapping(sheetName, startRow);
					// The date column is registered as soon as the sheet is created, so a later
					// mapping to that same column is rejected as a duplicate.
					sheet.Add(dateCol, new ColumnMapping(dateCol, ExportPool.DateTag));
					sheets.Add(sheetName, sheet);
					m_Sheets.Add(sheet);
				}
				// The first mapping of a column wins, and later ones only produce a warning.
				if (sheet.ContainsKey(col))
				{
					Messages.AddWarning(res, "Die Spalte '{0}' ist mehrfach (oder als Datumsspalte) zugeordnet; der Ausdruck '{1}' wird nicht exportiert!", refRow.ColumnRef, refRow.Expression);
					continue;
				}
				sheet.Add(col, new ColumnMapping(col, refRow.Expression.Trim()));
			}
		}

		public int Count
		{
			get { return m_Sheets.Count; }
		}

		public IEnumerator<SheetMapping> GetEnumerator()
		{
			return m_Sheets.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
