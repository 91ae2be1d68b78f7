/*
 * A DataTable of recorded values for one UI parameter group, with one column per assigned
 * parameter and one row per record date, plus seven aggregate rows on fixed dates from
 * CalcRowStartDate on. Edits pass through OnColumnChanged, which validates the proposed value and
 * keeps the validation message and a RecValueInfo together in the cell's column error text. Saving
 * writes each changed cell of modified rows per parameter and date through the data access layer,
 * and deletion removes one stored value. Rows at or before the lock date are marked through the
 * RecDate column error; edits to them are not validated and not saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obrotro.Math;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.DataAccess;

using Melleren.Framework;

namespace Melleren.Facade
{
	public class UserInputTable : RecordedValueTable
	{
		#region Delegates

		/// <summary>
		/// Returns NaN when the parameter's aggregate flag is off; ReCalculateValues stores NaN as
		/// DBNull.
		/// </summary>
		private delegate double StatFunc(double[] samples, UiParamInfo info);

		#endregion

		#region Calc Dates

		/// <summary>
		/// Each aggregate row lies one day after the previous: sum, average times N, min, max,
		/// average, count and sum divided by N at offsets 0 to 6 days; the dates serve as the keys
		/// for finding these rows.
		/// </summary>
		public static DateTime SumRowDate = CalcRowStartDate;
		public static DateTime AvgMulNDate = SumRowDate.AddDays(1);
		public static DateTime MinRowDate = AvgMulNDate.AddDays(1);
		public static DateTime MaxRowDate = MinRowDate.AddDays(1);
		public static DateTime AvgRowDate = MaxRowDate.AddDays(1);
		public static DateTime CountRowDate = AvgRowDate.AddDays(1);
		public static DateTime SumDivNDate = CountRowDate.AddDays(1);
		
		#endregion
		
		#region CalcRowItem class

		private class CalcRowItem
		{
			public StatFunc Func;
			public DateTime RecDate;
			/// <summary>
			/// When set, empty cells become samples, as 0 if AssumeNaNasZero is set and as NaN
			/// otherwise.
			/// </summary>
			public bool IncludeNanValues;
			public bool AssumeNaNasZero;

			public CalcRowItem(DateTime recDate, StatFunc func, 
				bool includeNanValues, bool assumeNaNasZero)
			{
				RecDate = recDate;
				Func = func;
				IncludeNanValues = includeNanValues;
				AssumeNaNasZero = assumeNaNasZero;
			}
		}

		#endregion

		private UiParamGroupRow m_GroupRow;
		private RecValueValidator m_Validator;
		private List<CalcRowItem> m_CalcRows;

		/// <summary>
		/// Column error text on the RecDate column that marks a row as locked.
		/// </summary>
		private const string RowLockedText = "RowLocked";

		public UserInputTable(PlantDocument doc, UiParamGroupRow groupRow) : base(doc)
		{
			this.UseColumnErrorInfo = true;
			m_Validator = new RecValueValidator(m_PlantDoc);
			m_GroupRow = groupRow;
			AddColumns();
			m_CalcRows = CreateCalcRows();
		}

		/// <summary>
		/// List order sets the order in which the aggregate rows are added and computed; only the
		/// average-times-N and sum-divided-by-N rows include empty cells, as NaN.
		/// </summary>
		private List<CalcRowItem> CreateCalcRows()
		{
			return new List<CalcRowItem>(new CalcRowItem[] {
				new CalcRowItem(SumRowDate, new StatFunc(CalcSum), false, false),
				new CalcRowItem(AvgMulNDate, new StatFunc(CalcAvgMulN), true, false),
				new CalcRowItem(MinRowDate, new StatFunc(CalcMin), false, false),
				new CalcRowItem(MaxRowDate, new StatFunc(CalcMax), false, false),
				new CalcRowItem(AvgRowDate, new StatFunc(CalcAvg), false, false),
				new CalcRowItem(CountRowDate, new StatFunc(CalcCount), false, false),
				new CalcRowItem(SumDivNDate, new StatFunc(CalcSumDivN), true, false)
			});
		}

		private void AddColumns()
		{
			// Columns follow UiParam Position; a parameter that already has a column only gets its
			// UiParamInfo attached, and one that AddColumn rejects or that throws
			// InvalidOperationException is skipped.
			string selExpr = "UiParamGroupKey = '" + m_GroupRow.UiParamGroupKey + "'";
			foreach (UiParamRow uiRow in m_PlantDoc.UiParam.Select(selExpr, "Position"))
			{
				string paramKey = uiRow.ParamKey;
				if (this.Columns.Contains(paramKey) == false)
				{
					try
					{
						if (AddColumn(uiRow.ParamRow) == false)
						{
							continue;
						}
					}
					catch (InvalidOperationException ex)
					{
						FWTrace.TraceException(ex);
						continue;
					}
				}
				this.Columns[paramKey].ExtendedProperties.Add("UiParamInfo", new UiParamInfo(uiRow));
			}
		}

		private double CalcSum(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.Sum)
			{
				return Statistics.Sum(samples);
			}
			return Double.NaN;
		}

		private double CalcMin(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.Min)
			{
				return Statistics.Min(samples);
			}
			return Double.NaN;
		}

		private double CalcMax(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.Max)
			{
				return Statistics.Max(samples);
			}
			return Double.NaN;
		}

		private double CalcAvg(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.Avg)
			{
				return Statistics.Avg(samples);
			}
			return Double.NaN;
		}

		/// <summary>
		/// Ignores the aggregate flags; for the count row empty cells are not samples, so it counts
		/// filled cells.
		/// </summary>
		private double CalcCount(double[] samples, UiParamInfo info)
		{
			return samples.Length;
		}

		private double CalcSumDivN(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.SumDivDays)
			{
				return Statistics.SumDivN(samples);
			}
			return Double.NaN;
		}

		private double CalcAvgMulN(double[] samples, UiParamInfo info)
		{
			if (info.Aggregates.AvgMulDays)
			{
				return Statistics.AvgMulN(samples);
			}
			return Double.NaN;
		}

		public UiParamGroupRow UiGroupRow
		{
			get { return m_GroupRow; }
		}

		/// <summary>
		/// Must run before ReCalculateValues, which finds these empty rows by their dates and fills
		/// them.
		/// </summary>
		public void AddCalculatedRows()
		{
			DataRow row;
			foreach (CalcRowItem item in m_CalcRows)
			{
				row = this.NewRow();
				row[RecDateColumn] = item.RecDate;
				Rows.Add(row);
			}
		}

		public void ReCalculateValues()
		{
			// Only rows dated before CalcRowStartDate are samples, so aggregate rows never feed
			// into each other.
			string selExpr = "RecDate < " + StringUtil.AdoDateExpression(CalcRowStartDate);
			DataRow[] rows = Select(selExpr);

			// recalculate 'expression' columns first because following row values
			// may depend on them
			UpdateCalculatedValues();
			// recalculate all 'standard' (writeable) columns with their aggregate-rows
			DataRow row;
			double[] samples;
			double value;
			foreach (CalcRowItem item in m_CalcRows)
			{
				row = FindByRecDate(item.RecDate);
				DataColumn col;
				foreach (DataColumn column in Columns)
				{
					col = column;
					if (IsExpressionColumn(col))
					{
						continue;
					}
					UiParamInfo info = (UiParamInfo)col.ExtendedProperties["UiParamInfo"];
					// only double allowed as aggregate value
					if (col.DataType == typeof(double) && info != null)
					{
						// E.g. cells 2, empty and 4 give the sum row the samples [2, 4] and the
						// value 6; if all cells are empty and NaN is not included, the aggregate
						// cell becomes DBNull.
						samples = GetSamples(rows, col, item.IncludeNanValues, item.AssumeNaNasZero);
						if (samples.Length == 0)
						{
							row[col] = DBNull.Value;
							continue;
						}
						value = item.Func(samples, info);
						// NaN from a disabled flag or from the statistics call becomes DBNull.
						row[col] = Double.IsNaN(value) ? DBNull.Value : (object)value;
					}
				}
			}
		}

		internal void DeleteRecValue(DataRow row, string paramKey)
		{
			// Read-only users get a PermissionException before anything changes.
			if (Permissions.Current.ReadOnly)
			{
				throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Löschen von Betriebsdaten.");
			}
			DataAccessBase da = DataAccessBase.GetDataAccessLayer(m_PlantDoc.SourcePath);
			DateTime dt = (DateTime)row[RecDateColumn];
			RecValueDataTable tbl;
			RecValueRow recValRow;
			if (row[paramKey] != DBNull.Value)
			{
				row[paramKey] = DBNull.Value;
			}
			// Clearing the column error drops both the validation message and the RecValueInfo
			// kept there.
			row.SetColumnError(paramKey, null);
			// The stored value for this key and date is loaded and deleted only if it exists;
			// otherwise only the cell is cleared.
			tbl = da.LoadRecordedValuesByParamKey(m_PlantDoc.Key, dt, dt, ValueBase.Unchecked, paramKey);
			recValRow = tbl.FindByPrimaryKey(paramKey, dt);
			if (recValRow == null)
			{
				return;
			}
			recValRow.Delete();
			da.SaveRecordedValues(m_PlantDoc.Key, tbl);
		}

		internal void SaveRecordedValues()
		{
			if (Permissions.Current.ReadOnly)
			{
				throw new PermissionException(null, "Keine ausreichenden Berechtigungen zum Speichern von Betriebsdaten.");
			}

			RecValueDataTable tbl;
			RecValueRow recValRow;
			DateTime dt;
			DataAccessBase da = DataAccessBase.GetDataAccessLayer(m_PlantDoc.SourcePath);
			string selExpr = "RecDate < " + StringUtil.AdoDateExpression(CalcRowStartDate);
			// Only modified rows before CalcRowStartDate are considered; locked rows have their
			// edits reverted instead of saved.
			foreach (DataRow row in Select(selExpr, null, DataViewRowState.ModifiedCurrent))
			{
				if (IsCalulatedRow(row))
				{
					continue;
				}
				if (IsRowLocked(row))
				{
					row.RejectChanges();
					continue;
				}
				dt = (DateTime)row[RecDateColumn];
				foreach (DataColumn col in Columns)
				{
					if (col == RecDateColumn || IsCalculatedColumn(col))
					{
						continue;
					}
					RecValueInfo info = GetRecValueInfo(row, col);
					if (IsValueUnchanged(row, col))
					{
						continue;
					}
					// One load and one save for each changed cell, each for a single parameter and
					// date.
					tbl = da.LoadRecordedValuesByParamKey(m_PlantDoc.Key, dt, dt, ValueBase.Unchecked, col.ColumnName);
					recValRow = tbl.FindByPrimaryKey(col.ColumnName, dt);
					if (col.DataType == typeof(string))
					{
						UpdateOrgValue(recValRow, tbl, row, col, dt, info);
					}
					else if (col.DataType == typeof(double))
					{
						UpdateNumValue(recValRow, tbl, row, col, dt, info);
					}
					else
					{
						// Other data types are only traced; the loaded table is then saved without
						// changes.
						FWTrace.TraceError(string.Format("Der Datentyp '{0}' wird beim Speichern nicht unterstützt (Spalte '{1}')!", col.DataType, col.ColumnName));
					}
					da.SaveRecordedValues(m_PlantDoc.Key, tbl);
				}
			}
			AcceptChanges();
		}

		private RecValueInfo GetRecValueInfo(DataRow row, DataColumn col)
		{
			// The column error text carries the serialized RecValueInfo next to the message.
			return ColumnErrorInfo.Parse(row.GetColumnError(col)).Info;
		}

		/// <summary>
		/// No stored row and a value: a new row is added, with OrgValue from a non-empty info.
		/// Stored row and a value: it is updated when null or different. Empty cell: the row keeps
		/// a null value with the info if the info is non-empty, otherwise it is deleted, so
		/// clearing a cell with no info removes the stored record.
		/// </summary>
		private void UpdateNumValue(RecValueRow recValRow, RecValueDataTable tbl, DataRow row, DataColumn col, DateTime dt, RecValueInfo info)
		{
			double numValue = row.IsNull(col) ? Double.NaN : (double)row[col];
			if (recValRow == null)
			{
				if (!double.IsNaN(numValue))
				{
					recValRow = tbl.NewRecValueRow();
					recValRow.ParamKey = col.ColumnName;
					recValRow.RecDate = dt;
					recValRow.NumValue = numValue;
					if (info != null && info.IsEmpty() == false)
					{
						recValRow.OrgValue = info.ToString();
					}
					tbl.AddRecValueRow(recValRow);
				}
			}
			else
			{
				if (!double.IsNaN(numValue))
				{
					if (recValRow.IsNumValueNull() || recValRow.NumValue != numValue)
					{
						recValRow.NumValue = numValue;
						if (info != null && info.IsEmpty() == false)
						{
							recValRow.OrgValue = info.ToString();
						}
					}
				}
				else
				{
					if (info != null && info.IsEmpty() == false)
					{
						recValRow.SetNumValueNull();
						recValRow.OrgValue = info.ToString();
					}
					else
					{
						recValRow.Delete();
					}
				}
			}
		}

		private void UpdateOrgValue(RecValueRow recValRow, RecValueDataTable tbl, DataRow row, DataColumn col, DateTime dt, RecValueInfo info)
		{
			// For text, the cell value goes into OrgValue; with an info, the previous OrgValue
			// moves to OrgTextValue if that is still empty, and the serialized info is stored
			// instead of the plain text.
			string orgValue = row.IsNull(col) ? null : row[col].ToString().Trim();
			if (info != null)
			{
				if (string.IsNullOrEmpty(info.OrgTextValue))
				{
					info.OrgTextValue = info.OrgValue;
				}
				info.OrgValue = orgValue;
				orgValue = info.ToString();
			}
			if (recValRow == null)
			{
				recValRow = tbl.NewRecValueRow();
				recValRow.ParamKey = col.ColumnName;
				recValRow.RecDate = dt;
				// An empty text on a new row adds nothing; on an existing row it nulls OrgValue
				// but keeps the row.
				if (!string.IsNullOrEmpty(orgValue))
				{
					recValRow.OrgValue = orgValue;
					tbl.AddRecValueRow(recValRow);
				}
			}
			else
			{
				if (!string.IsNullOrEmpty(orgValue))
				{
					if (recValRow.IsOrgValueNull() || recValRow.OrgValue != orgValue)
					{
						recValRow.OrgValue = orgValue;
					}
				}
				else
				{
					recValRow.SetOrgValueNull();
				}
			}
		}

		private double[] GetSamples(DataRow[] rows, DataColumn col, bool includeNanValues, bool assumeNaNasZero)
		{
			List<double> vals = new List<double>();
			// Non-double columns yield no samples.
			if (col.DataType != typeof(double))
			{
				return vals.ToArray();
			}
			foreach (DataRow row in rows)
			{
				if (!row.IsNull(col))
				{
					vals.Add((double)row[col]);
				}
				else if (includeNanValues)
				{
					vals.Add(assumeNaNasZero ? 0.0 : double.NaN);
				}
			}
			return vals.ToArray();
		}

		private double[] GetSamples(DataRow[] rows, DataColumn col)
		{
			return GetSamples(rows, col, false, false);
		}

		protected override void OnColumnChanged(DataColumnChangeEventArgs e)
		{
			if (e.Column != RecDateColumn)
			{
				// Prüfungen nur für Werte vor dem Monatsbeginn durchführen
				DateTime dt = (DateTime)e.Row[RecDateColumn];
				// Aggregate rows are skipped except the min, max and average rows, which are still
				// validated.
				if (dt >= CalcRowStartDate && 
					dt != MinRowDate && dt != MaxRowDate && dt != AvgRowDate)
				{
					return;
				}
				if (IsRowLocked(e.Row))
				{
					return;
				}
				bool isCalcCol = IsCalculatedColumn(e.Column);
				ColumnErrorInfo errInfo = new ColumnErrorInfo(e.Row.GetColumnError(e.Column));
				// A RecValueInfo is kept only for edits to data rows, outside loading and not in
				// calculated columns: a new Manual info for the first non-empty value, or the
				// Modified mark on an existing non-empty info.
				if (dt < CalcRowStartDate && !IsLoadingActice && !isCalcCol)
				{
					if (errInfo.Info == null)
					{
						if (e.ProposedValue != DBNull.Value)
						{
							errInfo.Info = new RecValueInfo(e.ProposedValue.ToString(), RecValueSource.Manual, true, e.ProposedValue.ToString());
						}
					}
					else
					{
						if (!errInfo.Info.IsEmpty())
						{
							errInfo.Info.Modified = true;
						}
					}
				}
				if (e.ProposedValue == DBNull.Value)
				{
					errInfo.ColumnError = null;
				}
				else
				{
					string paramKey = e.Column.ColumnName;
					ValidationResult res;
					if (e.Column.DataType == typeof(double))
					{
						res = m_Validator.IsValidNumValue(paramKey, e.ProposedValue);
					}
					else if (e.Column.DataType == typeof(string))
					{
						res = m_Validator.IsValidOrgValue(paramKey, e.ProposedValue);
					}
					else
					{
						res = new ValidationResult(ValidatinResultCode.Unknown, "Unbekannter Datentyp '" + e.Column.DataType.ToString() + "'", ErrorLevel.Error);
					}
					// The "E-" and "W-" prefixes are what GetColErrors and GetColWarnings count;
					// levels other than these three count as errors.
					if (res.Level == ErrorLevel.NoError)
					{
						errInfo.ColumnError = null;
					}
					else if (res.Level == ErrorLevel.Error)
					{
						errInfo.ColumnError = "E-" + res.Text;
					}
					else if (res.Level == ErrorLevel.Warning)
					{
						errInfo.ColumnError = "W-" + res.Text;
					}
					else
					{
						errInfo.ColumnError = "E-" + res.Text;
					}
				}
				// Written even when the message is cleared, so the RecValueInfo part stays in the
				// column error.
				e.Row.SetColumnError(e.Column, errInfo.ToString());
			}
			base.OnColumnChanged(e);
		}

		/// <summary>
		/// Counts, over all rows with errors, the cells whose column error begins with the prefix;
		/// the RecDate column is left out so lock marks are not counted.
		/// </summary>
		private int CountErrorState(string prefix)
		{
			int count = 0;
			string colErr;
			foreach (DataColumn col in Columns)
			{
				if (col != RecDateColumn)
				{
					foreach (DataRow row in GetErrors())
					{
						colErr = row.GetColumnError(col);
						if (!string.IsNullOrEmpty(colErr) && colErr.StartsWith(prefix))
						{
							count++;
						}
					}
					
				}
			}
			return count;
		}

		public int GetColErrors()
		{
			return CountErrorState("E-");
		}

		public int GetColWarnings()
		{
			return CountErrorState("W-");
		}

		public bool IsRowLocked(DataRow row)
		{
			return row.GetColumnError(RecDateColumn) == RowLockedText;
		}

		internal void UpdateLockedState()
		{
			DataAccessBase da = DataAccessBase.GetDataAccessLayer(m_PlantDoc.SourcePath);
			DateTime lockedDt = da.GetRecValuesLockedDate(m_PlantDoc.Key);
			string selExpr = "RecDate <= " + StringUtil.AdoDateExpression(lockedDt);
			// Marks every row dated at or before the lock date, so the values must be loaded
			// before this runs.
			foreach (DataRow row in Select(selExpr))
			{
				row.SetColumnError(RecDateColumn, RowLockedText);
			}
		}
	}
}
