/*
 * Loads a parameter list from an .xls or .xlsx sheet into the Param table of the RB13Data set
 * passed to the constructor. ImportFromRB13List opens the file, picks a reader by extension, moves
 * to the first or the named sheet and hands the reader to ImportRB13Sheet. That method skips the
 * header row and looks each row up by the ID in the second column, updating the existing row or
 * adding a new one. Cells are written through SetText and SetInt, which store DBNull and trace an
 * error instead of throwing when a value cannot be converted.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using Melleren.Framework;
using ExcelDataReader;

#endregion

namespace Melleren.DataExchange.Default
{
    public class RB13Import
    {
        /// <summary>
        /// Target data set; rows are merged into its Param table, so a second import updates what
        /// the first one added.
        /// </summary>
        private Common.RB13Data m_Data = null;

        public RB13Import(Common.RB13Data data)
        {
            m_Data = data;
        }

        public void ImportFromRB13List(string filePath, string sheet)
        {
            using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
            {
                // Only .XLSX, compared after upper-casing, gets the Open XML reader; every other
                // extension, .xls included, gets the binary reader.
                IExcelDataReader excelReader = System.IO.Path.GetExtension(filePath).ToUpper() == ".XLSX" ? 
                    ExcelReaderFactory.CreateOpenXmlReader(fileStream) : ExcelReaderFactory.CreateBinaryReader(fileStream);

                // With no sheet name the first sheet is imported; this Read positions the reader
                // on its first row, which ImportRB13Sheet counts as row 1.
                if (sheet == null && excelReader.Read())
                {
                    ImportRB13Sheet(excelReader);
                }
                else
                {
                    // Searches the sheets for an exact name match and imports only the first one;
                    // if none matches, nothing is imported and no error is raised.
                    do
                    {
                        if (excelReader.Read())
                        {
                            if (excelReader.Name == sheet)
                            {
                                ImportRB13Sheet(excelReader);
                                break;
                            }
                        }
                    }
                    while (excelReader.NextResult());
                }
            }
        }

        /// <summary>
        /// Counts rows from 1, starting on the row the caller already read. Each data row is keyed
        /// by the ID in field 1. An empty ID cell gives -1 and the row is skipped. A non-numeric ID
        /// aborts the whole import with the row number, and rows merged before it stay in the data
        /// set.
        /// </summary>
        private void ImportRB13Sheet(IExcelDataReader reader)
        {
            // Row 1 holds the headers and is skipped.
            int firstDataRow = 2;
            int count = 0;

            do
            {
                ++count;
                if (count >= firstDataRow)
                {
                    int id = -1;
                    try
                    {
                        object o = reader.GetValue(1);
                        if (o != System.Convert.DBNull)
                            id = System.Convert.ToInt32(o);
                    }
                    catch
                    {
                        throw new ApplicationException(string.Format("FEHLER in Zeile {0}: Die 'ID-Nr.' muss eine Zahl sein.", count));
                    }

                    if (id >= 0)
                    {
                        // A row with this ID is updated in place; a new row is filled first and
                        // added only at the end of the row's processing.
                        Common.RB13Data.ParamRow paramRow = m_Data.Param.FindByParamID(id);
                        bool isNew = paramRow == null;
                        if (isNew)
                        {
                            paramRow = m_Data.Param.NewParamRow();
                            paramRow.ParamID = id;
                        }

                        // Field 1 is read twice, as the lookup key above and as ParamIDNew here;
                        // fields 1 to 26 map to the columns in this fixed order, and field 0 is
                        // not read.
                        SetInt(paramRow, count, m_Data.Param.ParamIDNewColumn, reader.GetValue(1));
                        SetInt(paramRow, count, m_Data.Param.ModuleIDColumn, reader.GetValue(2));
                        SetText(paramRow, count, m_Data.Param.ParamGroupColumn, reader.GetValue(3));
                        SetText(paramRow, count, m_Data.Param.NameColumn, reader.GetValue(4));
                        SetText(paramRow, count, m_Data.Param.AbbrevationColumn, reader.GetValue(5));
                        SetText(paramRow, count, m_Data.Param.ParamUnitColumn, reader.GetValue(6));
                        SetText(paramRow, count, m_Data.Param.FormatColumn, reader.GetValue(7));
                        SetText(paramRow, count, m_Data.Param.ParamKeyColumn, reader.GetValue(8));
                        SetText(paramRow, count, m_Data.Param.ColCaptionColumn, reader.GetValue(9));
                        SetText(paramRow, count, m_Data.Param.SourceColumn, reader.GetValue(10));
                        SetText(paramRow, count, m_Data.Param.MasterDataNameColumn, reader.GetValue(11));
                        SetText(paramRow, count, m_Data.Param.MasterDataIDColumn, reader.GetValue(12));
                        SetText(paramRow, count, m_Data.Param.MinValueTextColumn, reader.GetValue(13));
                        SetText(paramRow, count, m_Data.Param.MaxValueTextColumn, reader.GetValue(14));
                        SetText(paramRow, count, m_Data.Param.DescriptionColumn, reader.GetValue(15));
                        SetText(paramRow, count, m_Data.Param.MFIColumn, reader.GetValue(16));
                        SetText(paramRow, count, m_Data.Param.MFIIColumn, reader.GetValue(17));
                        SetText(paramRow, count, m_Data.Param.MFIIIColumn, reader.GetValue(18));
                        SetText(paramRow, count, m_Data.Param.MFIVColumn, reader.GetValue(19));
                        SetText(paramRow, count, m_Data.Param.MAIColumn, reader.GetValue(20));
                        SetText(paramRow, count, m_Data.Param.MAIIColumn, reader.GetValue(21));
                        SetText(paramRow, count, m_Data.Param.MAIIIColumn, reader.GetValue(22));
                        SetText(paramRow, count, m_Data.Param.MAIVColumn, reader.GetValue(23));
                        SetText(paramRow, count, m_Data.Param.AggregationColumn, reader.GetValue(24));
                        SetText(paramRow, count, m_Data.Param.AB14newColumn, reader.GetValue(25));
                        SetText(paramRow, count, m_Data.Param.FormulaLinearColumn, reader.GetValue(26));

                        paramRow.SetMinValueNull();
                        if (!paramRow.IsMinValueTextNull() && paramRow.MinValueText.Length > 0 && paramRow.MinValueText != "asp")
                        {
                            try
                            {
                                paramRow.MinValue = System.Convert.ToDouble(paramRow.MinValueText);
                            }
                            catch { }
                        }

                        paramRow.SetMaxValueNull();
                        if (!paramRow.IsMaxValueTextNull() && paramRow.MaxValueText.Length > 0 && paramRow.MaxValueText != "asp")
                        {
                            try
                            {
                                paramRow.MaxValue = System.Convert.ToDouble(paramRow.MaxValueText);
                            }
                            catch { }
                        }

                        // Adding after all fields are set means a new row enters the table
                        // complete.
                        if (isNew)
                        {
                            m_Data.Param.AddParamRow(paramRow);
                        }
                    }
                }
            }
            while (reader.Read());
        }

        /// <summary>
        /// Stores the cell as a string, cut to the column's MaxLength with a trace warning; null or
        /// DBNull become DBNull. Example: a 12-character text in a column with MaxLength 10 keeps
        /// its first 10 characters. Any exception sets the cell to DBNull and is traced, so one bad
        /// cell does not stop the import.
        /// </summary>
        private void SetText(Melleren.Common.RB13Data.ParamRow dataRow, int iRow, System.Data.DataColumn col, Object value)
        {
            try
            {
                object oval = System.DBNull.Value;
                if (!(value is System.DBNull) && value != null)
                {
                    string sval = System.Convert.ToString(value);
                    if (sval.Length > col.MaxLength)
                    {
                        Melleren.Framework.FWTrace.TraceWarning(string.Format("RB13Import, Zeile {0}, Spalte '{1}': Die Zeichenkette ist zu lange (Maximal {2} Zeichen) und wir abgeschnitten!",
                            iRow, col.ColumnName, col.MaxLength));
                        sval = sval.Substring(0, col.MaxLength);
                    }
                    oval = sval;
                }
                dataRow[col] = oval;
            }
            catch (System.Exception Exc)
            {
                dataRow[col] = System.Convert.DBNull;
                Melleren.Framework.FWTrace.TraceError(string.Format("RB13Import, Zeile {0}, Spalte '{1}': Bei der Übernahme von '{2}' als Zeichenkette ist ein Fehler aufgetreten -> {3}",
                    iRow, col.ColumnName, value, Exc.ToString()));
            }
        }

        /// <summary>
        /// Converts with Convert.ToUInt32, so negative numbers or non-numeric text fail and end as
        /// DBNull with a traced error; a double cell such as 3.0 is stored as 3.
        /// </summary>
        private void SetInt(Melleren.Common.RB13Data.ParamRow dataRow, int iRow, System.Data.DataColumn col, Object value)
        {
            try
            {
                object oval = System.DBNull.Value;
                if (!(value is System.DBNull) && value != null)
                {
                    oval = System.Convert.ToUInt32(value);
                }
                dataRow[col] = oval;
            }
            catch (System.Exception Exc)
            {
                dataRow[col] = System.Convert.DBNull;
                Melleren.Framework.FWTrace.TraceError(string.Format("RB13Import, Zeile {0}, Spalte '{1}': Bei der Übernahme von '{2}' als Ganzzahl ist ein Fehler aufgetreten -> {3}",
                    iRow, col.ColumnName, value, Exc.ToString()));
            }
        }

        private void SetDouble(Melleren.Common.RB13Data.ParamRow dataRow, int iRow, System.Data.DataColumn col, Object value)
        {
            try
            {
                object oval = System.DBNull.Value;
                if (!(value is System.DBNull) && value != null)
                {
                    oval = System.Convert.ToDouble(value);
                }
                dataRow[col] = oval;
            }
            catch (System.Exception Exc)
            {
                dataRow[col] = System.Convert.DBNull;
                Melleren.Framework.FWTrace.TraceError(string.Format("RB13Import, Zeile {0}, Spalte '{1}': Bei der Übernahme von '{2}' als Gleitkommazahl ist ein Fehler aufgetreten -> {3}",
                    iRow, col.ColumnName, value, Exc.ToString()));
            }
        }
    }
}
