/*
 * Rebuilds the UI parameter groups of a plant document and assigns active parameters to them,
 * allowed only with the AdminUiParam permission. One reset creates five fixed groups and sorts
 * parameters into four of them by the first letter of a template row's Source. The other deletes
 * all groups and creates one group per parameter group found among the active parameters. Rows are
 * only added to or marked deleted in the document's tables.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Common.Data;

namespace Melleren.Facade
{
	public class UiParamSetup
	{		
		/// <summary>
		/// Captured once at construction, so a later change of Permissions.Current does not affect
		/// this instance.
		/// </summary>
		private Permissions _perms;
		private PlantDocument _doc;

		public UiParamSetup(PlantDocument doc)
		{
			_perms = Permissions.Current;
			_doc = doc;
		}

		public void ResetToDefaults(RB13Data rb13Template)
		{
			if (!_perms.AdminUiParam)
			{
				throw new PermissionException("AdminUiParam", "Keine ausreichenden Berechtigungen für das Rücksetzen der Parameterzuordnungen.");
			}
			// AddGroup keeps an existing group with the same key but deletes its assignments, so
			// each group starts empty; "SONDER" receives no parameters below, as only the letters
			// E, R, P and L map to a group.
			AddGroup(1, "HAND", "Manuelle Eingaben");
			AddGroup(2, "PROZESS", "Werte aus Leitsystem");
			AddGroup(3, "LABOR", "Laborwerte");
			AddGroup(4, "SONDER", "Sonderwerte");
			AddGroup(5, "RECHEN", "Rechenwerte");
			AssignParamsToGroups(rb13Template);
		}

		public void ResetToDefaults()
		{
			if (!_perms.AdminUiParam)
			{
				throw new PermissionException("AdminUiParam", "Keine ausreichenden Berechtigungen für das Rücksetzen der Parameterzuordnungen.");
			}
			// Groups are marked deleted first so the new groups come only from the active
			// parameters' own groups.
			DeleteAllGroups();
			AssignParamsToGroups();
		}

		private void AssignParamsToGroups(RB13Data rb13Template)
		{
			UiParamRow uiRow;
			char c;
			string groupKey = null;
			string selExpr;
			int pos = 1;
			// Sorting by Source, then ParamIDNew, keeps template rows with the same source
			// together, so positions count up within one run per group.
			foreach (RB13Data.ParamRow r13Row in rb13Template.Param.Select(null, "Source, ParamIDNew"))
			{
				// Template rows without a module or group, or with ModuleID outside 1..25, are
				// skipped.
				if (r13Row.IsModuleIDNull() || r13Row.IsParamGroupNull() || 
					r13Row.ModuleID < 1 || r13Row.ModuleID > 25)
				{
					continue;
				}
				// The LIKE prefix only collects candidates; IsClassMember then keeps the exact key
				// and its numbered variants.
				selExpr = "IsActive = 1 AND ParamKey LIKE '" + r13Row.ParamKey + "%'";
				foreach (ParamRow paramRow in _doc.Param.Select(selExpr, "ParamKey"))
				{
					if (IsClassMember(paramRow, r13Row.ParamKey) == true)
					{
						if (r13Row.IsSourceNull() == false && r13Row.Source.Length > 0)
						{
							c = r13Row.Source[0];
							// Position restarts at 1 only when the target group differs from that
							// of the previous assignment.
							if (c == 'E')
							{
								if (groupKey != "HAND")
								{
									pos = 1;
									groupKey = "HAND";
								}
							}
							else if (c == 'R')
							{
								if (groupKey != "RECHEN")
								{
									pos = 1;
									groupKey = "RECHEN";
								}
							}
							else if (c == 'P')
							{
								if (groupKey != "PROZESS")
								{
									pos = 1;
									groupKey = "PROZESS";
								}
							}
							else if (c == 'L')
							{
								if (groupKey != "LABOR")
								{
									pos = 1;
									groupKey = "LABOR";
								}
							}
							else
							{
								// Any other source letter assigns nothing and clears the current
								// group, so the next mapped letter restarts its positions at 1.
								groupKey = null;
							}
							if (groupKey != null)
							{
								uiRow = _doc.UiParam.NewUiParamRow();
								uiRow.ParamKey = paramRow.ParamKey;
								uiRow.UiParamGroupKey = groupKey;
								uiRow.Position = pos++;
								uiRow.IsActive = true;
								_doc.UiParam.AddUiParamRow(uiRow);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Groups are created in order of first appearance among the Position-sorted active
		/// parameters, e.g. the first parameter of group "A" creates "A" at position 1 and the
		/// first of "B" creates "B" at 2; each parameter gets its 1-based index within its group.
		/// </summary>
		private void AssignParamsToGroups()
		{
			UiParamRow uiRow;
			Dictionary<string, int> groupPosCounter = new Dictionary<string, int>();
			int pos;

			string selExpr = "IsActive = 1";
			foreach (ParamRow paramRow in _doc.Param.Select(selExpr, "Position"))
			{
				if (!groupPosCounter.ContainsKey(paramRow.ParamGroupKey))
				{
					AddGroup(groupPosCounter.Count + 1, paramRow.ParamGroupKey, paramRow.ParamGroupRow.Name);
					groupPosCounter.Add(paramRow.ParamGroupKey, 0);
				}
				// Pre-increment, so a group's first parameter gets position 1.
				pos = ++groupPosCounter[paramRow.ParamGroupKey];
				uiRow = _doc.UiParam.NewUiParamRow();
				uiRow.ParamKey = paramRow.ParamKey;
				uiRow.UiParamGroupKey = paramRow.ParamGroupKey;
				uiRow.Position = pos;
				uiRow.IsActive = true;
				_doc.UiParam.AddUiParamRow(uiRow);
			}
		}

		/// <summary>
		/// True for the exact key, or the key followed by '_' and only digits (at least one), e.g.
		/// key "T1" matches "T1" and "T1_02" but not "T1_", "T1_A" or "T10". The prefix itself is
		/// not checked here; the caller's LIKE filter supplies it.
		/// </summary>
		private bool IsClassMember(ParamRow paramRow, string key)
		{
			if (paramRow.ParamKey == key)
			{
				return true;
			}
			string s = paramRow.ParamKey;
			if (s.Length < key.Length + 2 || s[key.Length] != '_')
			{
				return false;
			}
			for (int i = key.Length + 1; i < s.Length; i++)
			{
				if (!Char.IsDigit(s, i))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// For an existing key the position and name are updated and all its UiParam rows are
		/// marked deleted; otherwise a new group row is added.
		/// </summary>
		private void AddGroup(int pos, string key, string name)
		{
			UiParamGroupRow groupRow = _doc.UiParamGroup.FindByUiParamGroupKey(key);
			if (groupRow != null)
			{
				groupRow.Position = pos;
				groupRow.Name = name;
				string selExpr = string.Format("UiParamGroupKey = '{0}'", key);
				foreach (UiParamRow uiRow in _doc.UiParam.Select(selExpr))
				{
					uiRow.Delete();
				}
				return;
			}
			_doc.UiParamGroup.AddUiParamGroupRow(key, pos, name, true, null, null);
		}

		private void DeleteAllGroups()
		{
			foreach (UiParamGroupRow row in _doc.UiParamGroup.Select())
			{
				row.Delete();
			}
		}
	}
}
