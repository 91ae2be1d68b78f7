/*
 * Creates one UserInputTable per UI parameter group and runs the fixed call sequences for loading,
 * saving and deleting recorded values on it.
 */
using System.Data;
using Obrotro.Math;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.DataAccess;

using Melleren.Framework;

namespace Melleren.Facade
{
	public class UserInputManager
	{
		private PlantDocument m_Doc;

		public UserInputManager(PlantDocument doc)
		{
			m_Doc = doc;
		}

		public UserInputTable CreateTable(UiParamGroupRow groupRow)
		{
			return new UserInputTable(m_Doc, groupRow);
		}

		public void Load(UserInputTable m_Tbl, Period period)
		{
			// Order matters: load unchecked values, mark locked rows, add the aggregate rows, fill
			// them, then accept so the table starts with no pending changes.
			m_Tbl.LoadRecordedValues(period.First, period.Last, ValueBase.Unchecked);
			m_Tbl.UpdateLockedState();
			m_Tbl.AddCalculatedRows();
			m_Tbl.ReCalculateValues();
			m_Tbl.AcceptChanges();
		}

		public void Save(UserInputTable m_Tbl)
		{
			// Recalculating after saving refreshes the aggregate rows with the saved values.
			m_Tbl.SaveRecordedValues();
			m_Tbl.ReCalculateValues();
			m_Tbl.AcceptChanges();
		}

		public void DeleteRecord(UserInputTable m_Tbl, DataRow row, string paramKey)
		{
			m_Tbl.DeleteRecValue(row, paramKey);
		}
	}
}
