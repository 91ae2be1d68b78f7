/*
 * Runs a four-page wizard that rebuilds a plant document's parameter setup from template modules
 * chosen by the user. The constructor reads module groups from the application's template and
 * labels and pre-checks the module checkboxes. Next and Prev move between visible pages. Leaving
 * the module page rebuilds the count grid from the current checks. Finishing clears recorded
 * values and modules, adds one module per checked box using counts read back from the grid by key,
 * recreates the operations log export definition, and saves the document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Melleren.Common;
using Melleren.Properties;
using Melleren.Documents;

using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;
using Melleren.Facade;
using Melleren.DefaultExport;

namespace Melleren
{
	public class PlantConfigWizard : Form
	{
		/// <summary>
		/// Shared application instance; supplies the template and the permissions passed to the
		/// setup and plant-system helpers.
		/// </summary>
		private MellerenApplication app = MellerenApplication.Current;
		RB13Data rb13Template;
		/// <summary>
		/// Module id to the first ParamGroup text found for it in the template;
		/// UpdateRB13ModuleDefaults uses it to label the checkboxes.
		/// </summary>
		Dictionary<int, string> rb31Modules;
		UiPlantDocument doc;

		/// <summary>
		/// Column handles cached once in the constructor, so cells can be addressed without
		/// repeated name lookups.
		/// </summary>
		private GridEXColumn colKey;
		private GridEXColumn colModule;
		private GridEXColumn colCount;
		private GridEXColumn colName;
		private GridEXColumn colMin;
		private GridEXColumn colMax;

		private System.ComponentModel.IContainer components;

		Janus.Windows.EditControls.UIButton btnPrev;
		Janus.Windows.EditControls.UIButton btnNext;
		Janus.Windows.EditControls.UIButton btnOK;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private Janus.Windows.UI.Tab.UITabPage tabModule;
		private Janus.Windows.EditControls.UICheckBox chkModule1;
		private Janus.Windows.EditControls.UICheckBox chkModule11;
		private Janus.Windows.EditControls.UICheckBox chkModule9;
		private Janus.Windows.EditControls.UICheckBox chkModule10;
		private Janus.Windows.EditControls.UICheckBox chkModule12;
		private Janus.Windows.EditControls.UICheckBox chkModule8;
		private Janus.Windows.EditControls.UICheckBox chkModule7;
		private Janus.Windows.EditControls.UICheckBox chkModule5;
		private Janus.Windows.EditControls.UICheckBox chkModule6;
		private Janus.Windows.EditControls.UICheckBox chkModule4;
		private Janus.Windows.EditControls.UICheckBox chkModule3;
		private Janus.Windows.EditControls.UICheckBox chkModule2;
		private Janus.Windows.EditControls.UICheckBox chkModule13;
		private Janus.Windows.EditControls.UICheckBox chkModule24;
		private Janus.Windows.EditControls.UICheckBox chkModule22;
		private Janus.Windows.EditControls.UICheckBox chkModule23;
		private Janus.Windows.EditControls.UICheckBox chkModule25;
		private Janus.Windows.EditControls.UICheckBox chkModule21;
		private Janus.Windows.EditControls.UICheckBox chkModule20;
		private Janus.Windows.EditControls.UICheckBox chkModule18;
		private Janus.Windows.EditControls.UICheckBox chkModule19;
		private Janus.Windows.EditControls.UICheckBox chkModule17;
		private Janus.Windows.EditControls.UICheckBox chkModule16;
		private Janus.Windows.EditControls.UICheckBox chkModule15;
		private Janus.Windows.EditControls.UICheckBox chkModule14;
		private Janus.Windows.UI.Tab.UITabPage tabCount;
		private Janus.Windows.UI.Tab.UITabPage tabEDI;
		private Janus.Windows.GridEX.GridEX gridCount;
		private Janus.Windows.EditControls.UICheckBox chkEDI_RS;
		private Janus.Windows.EditControls.UICheckBox chkEDI_USS;
		private System.Windows.Forms.Label label1;
		private Janus.Windows.EditControls.UICheckBox chkEDI_PS;
		private Janus.Windows.EditControls.UICheckBox chkEDI_MS;
		private Janus.Windows.EditControls.UICheckBox chkEDI_FKS;
		private Janus.Windows.EditControls.UICheckBox chkEDI_AES;
		private Janus.Windows.EditControls.UICheckBox chkEDI_FLS;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Janus.Windows.UI.Tab.UITabPage tabFinish;
		private System.Windows.Forms.Label label4;
		private Janus.Windows.GridEX.EditControls.EditBox txtFinish;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_FLS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_RS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_USS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_PS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_MS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_FKS;
		private Janus.Windows.GridEX.EditControls.IntegerUpDown iudEDI_AES;
		private Janus.Windows.EditControls.UICheckBox chkDeleteAllModules;
		private Janus.Windows.EditControls.UICheckBox chkModule27;
		private Janus.Windows.EditControls.UICheckBox chkModule26;
		private Janus.Windows.EditControls.UICheckBox chkModule28;

		internal PlantConfigWizard(UiPlantDocument doc)
		{
			// Must run first: the column lookups and the template step below both need the
			// designer-created grid and checkboxes.
			InitializeComponent();
			FormUtil.SetAppIcon(this);

			this.doc = doc;

			LoadRB13Template();

			colKey = gridCount.RootTable.Columns["Key"];
			colModule = gridCount.RootTable.Columns["Module"];
			colCount = gridCount.RootTable.Columns["Count"];
			colName = gridCount.RootTable.Columns["Name"];
			colMin = gridCount.RootTable.Columns["Min"];
			colMax = gridCount.RootTable.Columns["Max"];

			// With tabs hidden, the page can only change through btnNext and btnPrev, which keeps
			// the count grid in step with the module checks.
			this.tabStrip.ShowTabs = false;
		}

		private Janus.Windows.UI.Tab.UITab tabStrip;

		/// <summary>
		/// Only rows with both ModuleID and ParamGroup set and an id from 1 to 28 are used,
		/// matching the 28 module checkboxes. When several rows share an id, the first one wins
		/// because later duplicates fail the ContainsKey test.
		/// </summary>
		private void LoadRB13Template()
		{
			rb13Template = app.RB13Template;
			rb31Modules = new Dictionary<int, string>();
			foreach (RB13Data.ParamRow param in rb13Template.Param)
			{
				if (!param.IsModuleIDNull() 
					&& !param.IsParamGroupNull()
					&& param.ModuleID >= 1
					&& param.ModuleID <= 28
					&& !rb31Modules.ContainsKey(param.ModuleID))
				{
					rb31Modules.Add(param.ModuleID, param.ParamGroup);
				}
			}

			UpdateRB13ModuleDefaults();
		}
		/// <summary>
		/// Each module found in the template gets a label such as "07 - X" (id padded to two
		/// digits). The listed default modules are checked and disabled, so the user cannot drop
		/// them. Every other template module is unchecked and left editable. Checkboxes for ids
		/// missing from the template keep their designer text and state.
		/// </summary>
		private void UpdateRB13ModuleDefaults()
		{
			List<int> defaultedModules = new List<int>(
				new int[] { 1, 2, 3, 4, 20, 21, 23, 24, 27, 28 });

			foreach (int moduleId in rb31Modules.Keys)
			{
				string moduleName = "chkModule" + moduleId.ToString();

				if (this.tabModule.Controls.ContainsKey(moduleName))
				{
					UICheckBox moduleCheckbox = (UICheckBox)this.tabModule.Controls[moduleName];

					moduleCheckbox.Text = string.Format("{0:00} - {1}", moduleId, rb31Modules[moduleId]);
					moduleCheckbox.Checked = defaultedModules.Contains(moduleId);
					moduleCheckbox.Enabled = !moduleCheckbox.Checked;
				}
			}
		}

		/// <summary>
		/// Rebuilds the grid from scratch on each call, so rows follow the current checks. Only
		/// modules 1, 7, 8, 9, 12 and 15 take counts. Their keys must match the ones
		/// ApplyParameterSetup passes to GetParamCount.
		/// </summary>
		private void PopulateCountGrid()
		{
			gridCount.ClearItems();

			string module;

			if (chkModule1.Checked)
			{
				module = chkModule1.Text;
				AddGridCountRow(module, "01-ZL", "Anzahl der Zuläufe", 1, 99);
			}

			if (chkModule7.Checked)
			{
				module = chkModule7.Text;
				AddGridCountRow(module, "07-HL", "Hochlast", 1, 99);
				AddGridCountRow(module, "07-ZKB", "Zwischenklärbecken", 1, 99);
				AddGridCountRow(module, "07-RSHL", "Rücklaufschlamm", 1, 99);
				AddGridCountRow(module, "07-USHL", "Überschussschlamm", 1, 99);
			}

			if (chkModule8.Checked)
			{
				module = chkModule8.Text;
				AddGridCountRow(module, "08-BB", "Belebungsbecken", 1, 99);
				AddGridCountRow(module, "08-NKB", "Nachklärbecken", 1, 99);
				AddGridCountRow(module, "08-RS", "Rücklaufschlamm", 1, 99);
				AddGridCountRow(module, "08-USS", "Überschussschlamm", 1, 99);
			}

			if (chkModule9.Checked)
			{
				module = chkModule9.Text;
				AddGridCountRow(module, "09-SBR", "SBR-Anlagen", 1, 99);
			}

			if (chkModule12.Checked)
			{
				module = chkModule12.Text;
				AddGridCountRow(module, "12-P", "P-Entfernung", 1, 99);
			}

			if (chkModule15.Checked)
			{
				module = chkModule15.Text;
				AddGridCountRow(module, "15-SF", "Schlammfaulung", 1, 99);
			}
		}

		/// <summary>
		/// Count starts at 1. Min and Max are kept in the row itself so that gridCount_EditingCell
		/// can read them back as the bounds of the Count up-down.
		/// </summary>
		private void AddGridCountRow(string module, string key, string name, int min, int max)
		{
			GridEXRow newRow = gridCount.AddItem();
			newRow.BeginEdit();

			newRow.Cells[colKey].Value = key;
			newRow.Cells[colModule].Value = module;
			newRow.Cells[colCount].Value = 1;
			newRow.Cells[colName].Value = name;
			newRow.Cells[colMin].Value = min;
			newRow.Cells[colMax].Value = max;

			newRow.EndEdit();
		}

		/// <summary>
		/// The count page is shown only when at least one counted module is checked. The Eindicker
		/// page is always hidden here.
		/// </summary>
		private void UpdateTabState()
		{
			PopulateCountGrid();

			this.tabCount.TabVisible = (gridCount.GetRows().Length > 0);
			this.tabEDI.TabVisible = false;
		}

		/// <summary>
		/// Walks backwards from the current page and stops at the first visible one. If none is
		/// visible, the selection stays put.
		/// </summary>
		private void btnPrev_Click(object sender, System.EventArgs e)
		{
			for (int i = this.tabStrip.SelectedIndex - 1; i >= 0; i--)
			{
				if (tabStrip.TabPages[i].TabVisible)
				{
					this.tabStrip.SelectedTab = tabStrip.TabPages[i];
					return;
				}
			}
		}

		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Refreshing here, before the move, is what keeps the grid and page visibility in step
			// with the checks. Going back and changing checks is picked up on the next Next from
			// this page.
			if (this.tabStrip.SelectedTab == this.tabModule)
			{
				UpdateTabState();
			}
			// Skips hidden pages. For example, from index 0 with tabCount and tabEDI hidden,
			// indexes 1 and 2 are passed over and tabFinish at 3 is selected.
			for (int i = this.tabStrip.SelectedIndex + 1; i < this.tabStrip.TabPages.Count; i++)
			{
				if (this.tabStrip.TabPages[i].TabVisible)
				{
					this.tabStrip.SelectedTab = tabStrip.TabPages[i];
					return;
				}
			}
		}


		private void tabStrip_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
		{
			// OK is available only on the last page. Next and Prev are enabled by index position
			// alone, whether or not hidden pages lie beyond.
			this.btnOK.Enabled = this.tabStrip.SelectedTab == this.tabFinish;
			this.btnNext.Enabled = this.tabStrip.SelectedIndex < this.tabStrip.TabPages.Count - 1;
			this.btnPrev.Enabled = this.tabStrip.SelectedIndex > 0;
		}

		/// <summary>
		/// The up-down limits belong to the whole Count column, so they are reset from the row
		/// being edited each time editing starts. A row made with min 1 and max 99 limits the edit
		/// to that range.
		/// </summary>
		private void gridCount_EditingCell(object sender, Janus.Windows.GridEX.EditingCellEventArgs e)
		{
			GridEXRow row = this.gridCount.GetRow();

			if (row.RowType == RowType.Record)
			{
				colCount.UpDownMinimum = (int)row.Cells[colMin].Value;
				colCount.UpDownMaximum = (int)row.Cells[colMax].Value;
			}
		}

		/// <summary>
		/// One handler is shared by all Eindicker checkboxes. The sender picks which count box is
		/// enabled to match its checkbox.
		/// </summary>
		private void chkEDI_PS_CheckedChanged(object sender, System.EventArgs e)
		{
			if (sender == this.chkEDI_PS)
			{
				this.iudEDI_PS.Enabled = this.chkEDI_PS.Checked;
			}
			else if (sender == this.chkEDI_USS)
			{
				this.iudEDI_USS.Enabled = this.chkEDI_USS.Checked;
			}
			else if (sender == this.chkEDI_RS)
			{
				this.iudEDI_RS.Enabled = this.chkEDI_RS.Checked;
			}
			else if (sender == this.chkEDI_FLS)
			{
				this.iudEDI_FLS.Enabled = this.chkEDI_FLS.Checked;
			}
			else if (sender == this.chkEDI_AES)
			{
				this.iudEDI_AES.Enabled = this.chkEDI_AES.Checked;
			}
			else if (sender == this.chkEDI_FKS)
			{
				this.iudEDI_FKS.Enabled = this.chkEDI_FKS.Checked;
			}
			else if (sender == this.chkEDI_MS)
			{
				this.iudEDI_MS.Enabled = this.chkEDI_MS.Checked;
			}

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Order matters: existing values and modules are removed before the checked modules are
		/// added, then the log definition is recreated from the new setup and the document is
		/// saved. On any exception the error is shown, DialogResult is not set and the wizard stays
		/// open. DeleteParams has already called Save by then.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				RB13ParamSetup rbs = new RB13ParamSetup(app.Perms, this.doc, this.rb13Template);

				DeleteParams(rbs);
				ApplyParameterSetup(rbs);

				ReCreateOperatoinsLogDefinition();

				this.doc.Save();

				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception exc)
			{
				MellerenApplication.ShowError(string.Format(
					StringResources.MsgErrorInParamSetup,
					exc.ToString()), HelpId.NoHelpAvailiable, this);
			}

		}


		private void ReCreateOperatoinsLogDefinition()
		{
			OperationsLog log = new OperationsLog(this.doc);
			log.ReCreateExportDefinition();
		}
		/// <summary>
		/// Clears recorded values both in the document and through PlantSystem for the document's
		/// source path and key. It then removes modules, all of them or per the helper's rule
		/// depending on the finish-page checkbox, and saves.
		/// </summary>
		private void DeleteParams(RB13ParamSetup rbs)
		{
			this.doc.ClearRecordedValues();

			PlantSystem plantSystem = new PlantSystem(this.app.Perms);
			plantSystem.DeleteRecValues(this.doc.SourcePath, this.doc.Key);

			rbs.DeleteModules(chkDeleteAllModules.Checked);
			this.doc.Save();
		}

		/// <summary>
		/// Each checked box adds its module, named with the label's text after the id prefix.
		/// Modules with counts read them from the grid by key. For module 13, an unchecked
		/// Eindicker option passes 0 in place of its up-down value.
		/// </summary>
		private void ApplyParameterSetup(RB13ParamSetup rbs)
		{
			if (chkModule1.Checked)
			{
				rbs.AddModule1(true, GetModuleName(chkModule1.Text), GetParamCount("01-ZL"));
			}

			if (chkModule2.Checked)
			{
				rbs.AddModule2(true, GetModuleName(chkModule2.Text));
			}

			if (chkModule3.Checked)
			{
				rbs.AddModule3(true, GetModuleName(chkModule3.Text));
			}

			if (chkModule4.Checked)
			{
				rbs.AddModule4(true, GetModuleName(chkModule4.Text));
			}

			if (chkModule5.Checked)
			{
				rbs.AddModule5(true, GetModuleName(chkModule5.Text));
			}

			if (chkModule6.Checked)
			{
				rbs.AddModule6(true, GetModuleName(chkModule6.Text));
			}

			if (chkModule7.Checked)
			{
				rbs.AddModule7(true, GetModuleName(chkModule7.Text),
					GetParamCount("07-HL"),
					GetParamCount("07-ZKB"), 
					GetParamCount("07-RSHL"), 
					GetParamCount("07-USHL"));
			}

			if (chkModule8.Checked)
			{
				rbs.AddModule8(true, GetModuleName(chkModule8.Text), 
					GetParamCount("08-BB"),
					GetParamCount("08-NKB"), 
					GetParamCount("08-RS"), 
					GetParamCount("08-USS"));
			}

			if (chkModule9.Checked)
			{
				rbs.AddModule9(true, GetModuleName(chkModule9.Text), GetParamCount("09-SBR"));
			}

			if (chkModule10.Checked)
			{
				rbs.AddModule10(true, GetModuleName(chkModule10.Text));
			}

			if (chkModule11.Checked)
			{
				rbs.AddModule11(true, GetModuleName(chkModule11.Text));
			}

			if (chkModule12.Checked)
			{
				rbs.AddModule12(true, GetModuleName(chkModule12.Text), 
					GetParamCount("12-P"));
			}

			if (chkModule13.Checked)
			{
				rbs.AddModule13(true, GetModuleName(chkModule13.Text), chkEDI_PS.Checked ? iudEDI_PS.Value : 0, 
					chkEDI_USS.Checked ? iudEDI_USS.Value : 0, chkEDI_RS.Checked ? iudEDI_RS.Value : 0,
					chkEDI_FLS.Checked ? iudEDI_FLS.Value : 0, chkEDI_AES.Checked ? iudEDI_AES.Value : 0,
					chkEDI_FKS.Checked ? iudEDI_FKS.Value : 0, chkEDI_MS.Checked ? iudEDI_MS.Value : 0);
			}

			if (chkModule14.Checked)
			{
				rbs.AddModule14(true, GetModuleName(chkModule14.Text));
			}

			if (chkModule15.Checked)
			{
				rbs.AddModule15(true, GetModuleName(chkModule15.Text), GetParamCount("15-SF"));
			}

			if (chkModule16.Checked)
			{
				rbs.AddModule16(true, GetModuleName(chkModule16.Text));
			}

			if (chkModule17.Checked)
			{
				rbs.AddModule17(true, GetModuleName(chkModule17.Text));
			}

			if (chkModule18.Checked) 
			{
				rbs.AddModule18(true, GetModuleName(chkModule18.Text)); 
			}

			if (chkModule19.Checked)
			{
				rbs.AddModule19(true, GetModuleName(chkModule19.Text));
			}

			if (chkModule20.Checked)
			{
				rbs.AddModule20(true, GetModuleName(chkModule20.Text));
			}

			if (chkModule21.Checked)
			{
				rbs.AddModule21(true, GetModuleName(chkModule21.Text));
			}

			if (chkModule22.Checked)
			{
				rbs.AddModule22(true, GetModuleName(chkModule22.Text));
			}

			if (chkModule23.Checked)
			{
				rbs.AddModule23(true, GetModuleName(chkModule23.Text));
			}

			if (chkModule24.Checked)
			{
				rbs.AddModule24(true, GetModuleName(chkModule24.Text));
			}

			if (chkModule25.Checked)
			{
				rbs.AddModule25(true, GetModuleName(chkModule25.Text));
			}

			if (chkModule26.Checked)
			{
				rbs.AddModule26(true, GetModuleName(chkModule26.Text));
			}

			if (chkModule27.Checked)
			{
				rbs.AddModule27(true, GetModuleName(chkModule27.Text));
			}

			if (chkModule28.Checked)
			{
				rbs.AddModule28(true, GetModuleName(chkModule28.Text));
			}
		}

		/// <summary>
		/// Strips the "NN - " prefix added by UpdateRB13ModuleDefaults. For "07 - X", the separator
		/// is found at index 2 and Substring(5) returns "X". Text without the separator, or with it
		/// at index 0, is returned unchanged. Null or empty text yields an empty string.
		/// </summary>
		private string GetModuleName(string s)
		{
			if (string.IsNullOrEmpty(s)) { return string.Empty; }

			int dashPos = s.IndexOf(" - ");
			if (dashPos > 0)
			{
				return s.Substring(dashPos + 3);
			}
			return s;
		}

		/// <summary>
		/// Returns the Count of the first record row whose Key matches. A cell holding anything
		/// other than an int, such as an empty value, gives 0.
		/// </summary>
		private int GetParamCount(string key)
		{
			foreach (GridEXRow row in gridCount.GetDataRows())
			{
				if ((row.RowType == RowType.Record) && ((string)row.Cells[colKey].Value == key))
				{
					object obj = row.Cells[colCount].Value;
					if (!(obj is int))
					{
						return 0;
					}
					return (int)obj;
				}
			}
			// Reached when no row has the key, meaning the grid was not built for a module that is
			// checked now.
			throw new ApplicationException(
				string.Format("Eingabe für '{0}' nicht vorhanden!", key));
		}
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only on an explicit dispose. The base form
			// then disposes its child controls.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout gridCount_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlantConfigWizard));
			this.btnPrev = new Janus.Windows.EditControls.UIButton();
			this.btnNext = new Janus.Windows.EditControls.UIButton();
			this.btnOK = new Janus.Windows.EditControls.UIButton();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			this.tabStrip = new Janus.Windows.UI.Tab.UITab();
			this.tabModule = new Janus.Windows.UI.Tab.UITabPage();
			this.chkModule27 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule26 = new Janus.Windows.EditControls.UICheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.chkModule24 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule22 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule23 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule25 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule21 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule20 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule18 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule19 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule17 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule16 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule15 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule14 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule13 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule11 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule9 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule10 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule12 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule8 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule7 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule5 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule6 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule4 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule3 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule2 = new Janus.Windows.EditControls.UICheckBox();
			this.chkModule1 = new Janus.Windows.EditControls.UICheckBox();
			this.tabCount = new Janus.Windows.UI.Tab.UITabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.gridCount = new Janus.Windows.GridEX.GridEX();
			this.tabEDI = new Janus.Windows.UI.Tab.UITabPage();
			this.iudEDI_MS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_FKS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_AES = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_FLS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_RS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_USS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.iudEDI_PS = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
			this.chkEDI_MS = new Janus.Windows.EditControls.UICheckBox();
			this.chkEDI_FKS = new Janus.Windows.EditControls.UICheckBox();
			this.chkEDI_AES = new Janus.Windows.EditControls.UICheckBox();
			this.chkEDI_FLS = new Janus.Windows.EditControls.UICheckBox();
			this.chkEDI_RS = new Janus.Windows.EditControls.UICheckBox();
			this.chkEDI_USS = new Janus.Windows.EditControls.UICheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkEDI_PS = new Janus.Windows.EditControls.UICheckBox();
			this.tabFinish = new Janus.Windows.UI.Tab.UITabPage();
			this.chkDeleteAllModules = new Janus.Windows.EditControls.UICheckBox();
			this.txtFinish = new Janus.Windows.GridEX.EditControls.EditBox();
			this.label4 = new System.Windows.Forms.Label();
			this.chkModule28 = new Janus.Windows.EditControls.UICheckBox();
			((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
			this.tabStrip.SuspendLayout();
			this.tabModule.SuspendLayout();
			this.tabCount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCount)).BeginInit();
			this.tabEDI.SuspendLayout();
			this.tabFinish.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnPrev
			// 
			this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrev.Location = new System.Drawing.Point(182, 326);
			this.btnPrev.Name = "btnPrev";
			this.btnPrev.Size = new System.Drawing.Size(75, 23);
			this.btnPrev.TabIndex = 1;
			this.btnPrev.Text = "<< Zurück";
			this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Location = new System.Drawing.Point(263, 326);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 2;
			this.btnNext.Text = "Weiter >>";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(346, 326);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "Abschließen";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(426, 326);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Abbrechen";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tabStrip
			// 
			this.tabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabStrip.Location = new System.Drawing.Point(7, 7);
			this.tabStrip.Name = "tabStrip";
			this.tabStrip.Size = new System.Drawing.Size(494, 313);
			this.tabStrip.TabIndex = 5;
			this.tabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabModule,
            this.tabCount,
            this.tabEDI,
            this.tabFinish});
			this.tabStrip.UseCompatibleTextRendering = true;
			this.tabStrip.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabStrip_SelectedTabChanged);
			// 
			// tabModule
			// 
			this.tabModule.Controls.Add(this.chkModule28);
			this.tabModule.Controls.Add(this.chkModule27);
			this.tabModule.Controls.Add(this.chkModule26);
			this.tabModule.Controls.Add(this.label2);
			this.tabModule.Controls.Add(this.chkModule24);
			this.tabModule.Controls.Add(this.chkModule22);
			this.tabModule.Controls.Add(this.chkModule23);
			this.tabModule.Controls.Add(this.chkModule25);
			this.tabModule.Controls.Add(this.chkModule21);
			this.tabModule.Controls.Add(this.chkModule20);
			this.tabModule.Controls.Add(this.chkModule18);
			this.tabModule.Controls.Add(this.chkModule19);
			this.tabModule.Controls.Add(this.chkModule17);
			this.tabModule.Controls.Add(this.chkModule16);
			this.tabModule.Controls.Add(this.chkModule15);
			this.tabModule.Controls.Add(this.chkModule14);
			this.tabModule.Controls.Add(this.chkModule13);
			this.tabModule.Controls.Add(this.chkModule11);
			this.tabModule.Controls.Add(this.chkModule9);
			this.tabModule.Controls.Add(this.chkModule10);
			this.tabModule.Controls.Add(this.chkModule12);
			this.tabModule.Controls.Add(this.chkModule8);
			this.tabModule.Controls.Add(this.chkModule7);
			this.tabModule.Controls.Add(this.chkModule5);
			this.tabModule.Controls.Add(this.chkModule6);
			this.tabModule.Controls.Add(this.chkModule4);
			this.tabModule.Controls.Add(this.chkModule3);
			this.tabModule.Controls.Add(this.chkModule2);
			this.tabModule.Controls.Add(this.chkModule1);
			this.tabModule.Location = new System.Drawing.Point(1, 21);
			this.tabModule.Name = "tabModule";
			this.tabModule.Size = new System.Drawing.Size(490, 289);
			this.tabModule.TabStop = true;
			this.tabModule.Text = "Module";
			// 
			// chkModule27
			// 
			this.chkModule27.BackColor = System.Drawing.Color.Transparent;
			this.chkModule27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule27.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule27.Location = new System.Drawing.Point(250, 247);
			this.chkModule27.Name = "chkModule27";
			this.chkModule27.Size = new System.Drawing.Size(230, 18);
			this.chkModule27.TabIndex = 27;
			this.chkModule27.Text = "Modul 27";
			// 
			// chkModule26
			// 
			this.chkModule26.BackColor = System.Drawing.Color.Transparent;
			this.chkModule26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule26.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule26.Location = new System.Drawing.Point(250, 229);
			this.chkModule26.Name = "chkModule26";
			this.chkModule26.Size = new System.Drawing.Size(230, 18);
			this.chkModule26.TabIndex = 26;
			this.chkModule26.Text = "Modul 26";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(110, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "Modulauswahl";
			// 
			// chkModule24
			// 
			this.chkModule24.BackColor = System.Drawing.Color.Transparent;
			this.chkModule24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule24.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule24.Location = new System.Drawing.Point(250, 193);
			this.chkModule24.Name = "chkModule24";
			this.chkModule24.Size = new System.Drawing.Size(230, 18);
			this.chkModule24.TabIndex = 24;
			this.chkModule24.Text = "Modul 24";
			// 
			// chkModule22
			// 
			this.chkModule22.BackColor = System.Drawing.Color.Transparent;
			this.chkModule22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule22.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule22.Location = new System.Drawing.Point(250, 157);
			this.chkModule22.Name = "chkModule22";
			this.chkModule22.Size = new System.Drawing.Size(230, 18);
			this.chkModule22.TabIndex = 22;
			this.chkModule22.Text = "Modul 22";
			// 
			// chkModule23
			// 
			this.chkModule23.BackColor = System.Drawing.Color.Transparent;
			this.chkModule23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule23.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule23.Location = new System.Drawing.Point(250, 175);
			this.chkModule23.Name = "chkModule23";
			this.chkModule23.Size = new System.Drawing.Size(230, 18);
			this.chkModule23.TabIndex = 23;
			this.chkModule23.Text = "Modul 23";
			// 
			// chkModule25
			// 
			this.chkModule25.BackColor = System.Drawing.Color.Transparent;
			this.chkModule25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule25.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule25.Location = new System.Drawing.Point(250, 211);
			this.chkModule25.Name = "chkModule25";
			this.chkModule25.Size = new System.Drawing.Size(230, 18);
			this.chkModule25.TabIndex = 25;
			this.chkModule25.Text = "Modul 25";
			// 
			// chkModule21
			// 
			this.chkModule21.BackColor = System.Drawing.Color.Transparent;
			this.chkModule21.Location = new System.Drawing.Point(250, 139);
			this.chkModule21.Name = "chkModule21";
			this.chkModule21.Size = new System.Drawing.Size(230, 18);
			this.chkModule21.TabIndex = 21;
			this.chkModule21.Text = "Modul 21";
			// 
			// chkModule20
			// 
			this.chkModule20.BackColor = System.Drawing.Color.Transparent;
			this.chkModule20.Location = new System.Drawing.Point(250, 121);
			this.chkModule20.Name = "chkModule20";
			this.chkModule20.Size = new System.Drawing.Size(230, 18);
			this.chkModule20.TabIndex = 20;
			this.chkModule20.Text = "Modul 20";
			// 
			// chkModule18
			// 
			this.chkModule18.BackColor = System.Drawing.Color.Transparent;
			this.chkModule18.Location = new System.Drawing.Point(250, 85);
			this.chkModule18.Name = "chkModule18";
			this.chkModule18.Size = new System.Drawing.Size(230, 18);
			this.chkModule18.TabIndex = 18;
			this.chkModule18.Text = "Modul 18";
			// 
			// chkModule19
			// 
			this.chkModule19.BackColor = System.Drawing.Color.Transparent;
			this.chkModule19.Location = new System.Drawing.Point(250, 103);
			this.chkModule19.Name = "chkModule19";
			this.chkModule19.Size = new System.Drawing.Size(230, 18);
			this.chkModule19.TabIndex = 19;
			this.chkModule19.Text = "Modul 19";
			// 
			// chkModule17
			// 
			this.chkModule17.BackColor = System.Drawing.Color.Transparent;
			this.chkModule17.Location = new System.Drawing.Point(250, 67);
			this.chkModule17.Name = "chkModule17";
			this.chkModule17.Size = new System.Drawing.Size(230, 18);
			this.chkModule17.TabIndex = 17;
			this.chkModule17.Text = "Modul 17";
			// 
			// chkModule16
			// 
			this.chkModule16.BackColor = System.Drawing.Color.Transparent;
			this.chkModule16.Location = new System.Drawing.Point(250, 49);
			this.chkModule16.Name = "chkModule16";
			this.chkModule16.Size = new System.Drawing.Size(230, 18);
			this.chkModule16.TabIndex = 16;
			this.chkModule16.Text = "Modul 16";
			// 
			// chkModule15
			// 
			this.chkModule15.BackColor = System.Drawing.Color.Transparent;
			this.chkModule15.Location = new System.Drawing.Point(250, 31);
			this.chkModule15.Name = "chkModule15";
			this.chkModule15.Size = new System.Drawing.Size(230, 18);
			this.chkModule15.TabIndex = 15;
			this.chkModule15.Text = "Modul 15";
			// 
			// chkModule14
			// 
			this.chkModule14.BackColor = System.Drawing.Color.Transparent;
			this.chkModule14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule14.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule14.Location = new System.Drawing.Point(12, 267);
			this.chkModule14.Name = "chkModule14";
			this.chkModule14.Size = new System.Drawing.Size(230, 18);
			this.chkModule14.TabIndex = 14;
			this.chkModule14.Text = "Modul 14";
			// 
			// chkModule13
			// 
			this.chkModule13.BackColor = System.Drawing.Color.Transparent;
			this.chkModule13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule13.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule13.Location = new System.Drawing.Point(12, 247);
			this.chkModule13.Name = "chkModule13";
			this.chkModule13.Size = new System.Drawing.Size(230, 18);
			this.chkModule13.TabIndex = 13;
			this.chkModule13.Text = "Modul 13";
			// 
			// chkModule11
			// 
			this.chkModule11.BackColor = System.Drawing.Color.Transparent;
			this.chkModule11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule11.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule11.Location = new System.Drawing.Point(12, 211);
			this.chkModule11.Name = "chkModule11";
			this.chkModule11.Size = new System.Drawing.Size(230, 18);
			this.chkModule11.TabIndex = 11;
			this.chkModule11.Text = "Modul 11";
			// 
			// chkModule9
			// 
			this.chkModule9.BackColor = System.Drawing.Color.Transparent;
			this.chkModule9.Location = new System.Drawing.Point(12, 175);
			this.chkModule9.Name = "chkModule9";
			this.chkModule9.Size = new System.Drawing.Size(230, 18);
			this.chkModule9.TabIndex = 9;
			this.chkModule9.Text = "Modul 9";
			// 
			// chkModule10
			// 
			this.chkModule10.BackColor = System.Drawing.Color.Transparent;
			this.chkModule10.Location = new System.Drawing.Point(12, 193);
			this.chkModule10.Name = "chkModule10";
			this.chkModule10.Size = new System.Drawing.Size(230, 18);
			this.chkModule10.TabIndex = 10;
			this.chkModule10.Text = "Modul 10";
			// 
			// chkModule12
			// 
			this.chkModule12.BackColor = System.Drawing.Color.Transparent;
			this.chkModule12.Location = new System.Drawing.Point(12, 229);
			this.chkModule12.Name = "chkModule12";
			this.chkModule12.Size = new System.Drawing.Size(230, 18);
			this.chkModule12.TabIndex = 12;
			this.chkModule12.Text = "Modul 12";
			// 
			// chkModule8
			// 
			this.chkModule8.BackColor = System.Drawing.Color.Transparent;
			this.chkModule8.Location = new System.Drawing.Point(12, 157);
			this.chkModule8.Name = "chkModule8";
			this.chkModule8.Size = new System.Drawing.Size(230, 18);
			this.chkModule8.TabIndex = 8;
			this.chkModule8.Text = "Modul 8";
			// 
			// chkModule7
			// 
			this.chkModule7.BackColor = System.Drawing.Color.Transparent;
			this.chkModule7.Location = new System.Drawing.Point(12, 139);
			this.chkModule7.Name = "chkModule7";
			this.chkModule7.Size = new System.Drawing.Size(230, 18);
			this.chkModule7.TabIndex = 7;
			this.chkModule7.Text = "Modul 7";
			// 
			// chkModule5
			// 
			this.chkModule5.BackColor = System.Drawing.Color.Transparent;
			this.chkModule5.Location = new System.Drawing.Point(12, 103);
			this.chkModule5.Name = "chkModule5";
			this.chkModule5.Size = new System.Drawing.Size(230, 18);
			this.chkModule5.TabIndex = 5;
			this.chkModule5.Text = "Modul 5";
			// 
			// chkModule6
			// 
			this.chkModule6.BackColor = System.Drawing.Color.Transparent;
			this.chkModule6.Location = new System.Drawing.Point(12, 121);
			this.chkModule6.Name = "chkModule6";
			this.chkModule6.Size = new System.Drawing.Size(230, 18);
			this.chkModule6.TabIndex = 6;
			this.chkModule6.Text = "Modul 6";
			// 
			// chkModule4
			// 
			this.chkModule4.BackColor = System.Drawing.Color.Transparent;
			this.chkModule4.Location = new System.Drawing.Point(12, 85);
			this.chkModule4.Name = "chkModule4";
			this.chkModule4.Size = new System.Drawing.Size(230, 18);
			this.chkModule4.TabIndex = 4;
			this.chkModule4.Text = "Modul 4";
			// 
			// chkModule3
			// 
			this.chkModule3.BackColor = System.Drawing.Color.Transparent;
			this.chkModule3.Location = new System.Drawing.Point(12, 67);
			this.chkModule3.Name = "chkModule3";
			this.chkModule3.Size = new System.Drawing.Size(230, 18);
			this.chkModule3.TabIndex = 3;
			this.chkModule3.Text = "Modul 3";
			// 
			// chkModule2
			// 
			this.chkModule2.BackColor = System.Drawing.Color.Transparent;
			this.chkModule2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule2.Location = new System.Drawing.Point(12, 49);
			this.chkModule2.Name = "chkModule2";
			this.chkModule2.Size = new System.Drawing.Size(230, 18);
			this.chkModule2.TabIndex = 2;
			this.chkModule2.Text = "Modul 2";
			// 
			// chkModule1
			// 
			this.chkModule1.BackColor = System.Drawing.Color.Transparent;
			this.chkModule1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule1.Location = new System.Drawing.Point(12, 31);
			this.chkModule1.Name = "chkModule1";
			this.chkModule1.Size = new System.Drawing.Size(230, 18);
			this.chkModule1.TabIndex = 1;
			this.chkModule1.Text = "Modul 1";
			// 
			// tabCount
			// 
			this.tabCount.Controls.Add(this.label3);
			this.tabCount.Controls.Add(this.gridCount);
			this.tabCount.Location = new System.Drawing.Point(1, 21);
			this.tabCount.Name = "tabCount";
			this.tabCount.Size = new System.Drawing.Size(444, 271);
			this.tabCount.TabStop = true;
			this.tabCount.Text = "Anzahl";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(153, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Angaben zur Anzahl";
			// 
			// gridCount
			// 
			this.gridCount.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridCount.BoundMode = Janus.Windows.GridEX.BoundMode.Unbound;
			this.gridCount.ColumnAutoResize = true;
			gridCount_DesignTimeLayout.LayoutString = resources.GetString("gridCount_DesignTimeLayout.LayoutString");
			this.gridCount.DesignTimeLayout = gridCount_DesignTimeLayout;
			this.gridCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridCount.GroupByBoxVisible = false;
			this.gridCount.HideColumnsWhenGrouped = Janus.Windows.GridEX.InheritableBoolean.True;
			this.gridCount.Location = new System.Drawing.Point(11, 33);
			this.gridCount.Name = "gridCount";
			this.gridCount.Size = new System.Drawing.Size(424, 235);
			this.gridCount.TabIndex = 0;
			this.gridCount.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(this.gridCount_EditingCell);
			// 
			// tabEDI
			// 
			this.tabEDI.Controls.Add(this.iudEDI_MS);
			this.tabEDI.Controls.Add(this.iudEDI_FKS);
			this.tabEDI.Controls.Add(this.iudEDI_AES);
			this.tabEDI.Controls.Add(this.iudEDI_FLS);
			this.tabEDI.Controls.Add(this.iudEDI_RS);
			this.tabEDI.Controls.Add(this.iudEDI_USS);
			this.tabEDI.Controls.Add(this.iudEDI_PS);
			this.tabEDI.Controls.Add(this.chkEDI_MS);
			this.tabEDI.Controls.Add(this.chkEDI_FKS);
			this.tabEDI.Controls.Add(this.chkEDI_AES);
			this.tabEDI.Controls.Add(this.chkEDI_FLS);
			this.tabEDI.Controls.Add(this.chkEDI_RS);
			this.tabEDI.Controls.Add(this.chkEDI_USS);
			this.tabEDI.Controls.Add(this.label1);
			this.tabEDI.Controls.Add(this.chkEDI_PS);
			this.tabEDI.Location = new System.Drawing.Point(1, 21);
			this.tabEDI.Name = "tabEDI";
			this.tabEDI.Size = new System.Drawing.Size(448, 289);
			this.tabEDI.TabStop = true;
			this.tabEDI.Text = "Eindicker";
			// 
			// iudEDI_MS
			// 
			this.iudEDI_MS.Enabled = false;
			this.iudEDI_MS.Location = new System.Drawing.Point(148, 184);
			this.iudEDI_MS.Maximum = 99;
			this.iudEDI_MS.Minimum = 1;
			this.iudEDI_MS.Name = "iudEDI_MS";
			this.iudEDI_MS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_MS.TabIndex = 14;
			this.iudEDI_MS.Value = 1;
			this.iudEDI_MS.Visible = false;
			// 
			// iudEDI_FKS
			// 
			this.iudEDI_FKS.Enabled = false;
			this.iudEDI_FKS.Location = new System.Drawing.Point(148, 160);
			this.iudEDI_FKS.Maximum = 99;
			this.iudEDI_FKS.Minimum = 1;
			this.iudEDI_FKS.Name = "iudEDI_FKS";
			this.iudEDI_FKS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_FKS.TabIndex = 12;
			this.iudEDI_FKS.Value = 1;
			this.iudEDI_FKS.Visible = false;
			// 
			// iudEDI_AES
			// 
			this.iudEDI_AES.Enabled = false;
			this.iudEDI_AES.Location = new System.Drawing.Point(148, 136);
			this.iudEDI_AES.Maximum = 99;
			this.iudEDI_AES.Minimum = 1;
			this.iudEDI_AES.Name = "iudEDI_AES";
			this.iudEDI_AES.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_AES.TabIndex = 10;
			this.iudEDI_AES.Value = 1;
			this.iudEDI_AES.Visible = false;
			// 
			// iudEDI_FLS
			// 
			this.iudEDI_FLS.Enabled = false;
			this.iudEDI_FLS.Location = new System.Drawing.Point(148, 112);
			this.iudEDI_FLS.Maximum = 99;
			this.iudEDI_FLS.Minimum = 1;
			this.iudEDI_FLS.Name = "iudEDI_FLS";
			this.iudEDI_FLS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_FLS.TabIndex = 8;
			this.iudEDI_FLS.Value = 1;
			this.iudEDI_FLS.Visible = false;
			// 
			// iudEDI_RS
			// 
			this.iudEDI_RS.Enabled = false;
			this.iudEDI_RS.Location = new System.Drawing.Point(148, 88);
			this.iudEDI_RS.Maximum = 99;
			this.iudEDI_RS.Minimum = 1;
			this.iudEDI_RS.Name = "iudEDI_RS";
			this.iudEDI_RS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_RS.TabIndex = 6;
			this.iudEDI_RS.Value = 1;
			this.iudEDI_RS.Visible = false;
			// 
			// iudEDI_USS
			// 
			this.iudEDI_USS.Enabled = false;
			this.iudEDI_USS.Location = new System.Drawing.Point(148, 64);
			this.iudEDI_USS.Maximum = 99;
			this.iudEDI_USS.Minimum = 1;
			this.iudEDI_USS.Name = "iudEDI_USS";
			this.iudEDI_USS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_USS.TabIndex = 4;
			this.iudEDI_USS.Value = 1;
			this.iudEDI_USS.Visible = false;
			// 
			// iudEDI_PS
			// 
			this.iudEDI_PS.Enabled = false;
			this.iudEDI_PS.Location = new System.Drawing.Point(148, 40);
			this.iudEDI_PS.Maximum = 99;
			this.iudEDI_PS.Minimum = 1;
			this.iudEDI_PS.Name = "iudEDI_PS";
			this.iudEDI_PS.Size = new System.Drawing.Size(75, 20);
			this.iudEDI_PS.TabIndex = 2;
			this.iudEDI_PS.Value = 1;
			this.iudEDI_PS.Visible = false;
			// 
			// chkEDI_MS
			// 
			this.chkEDI_MS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_MS.Location = new System.Drawing.Point(12, 185);
			this.chkEDI_MS.Name = "chkEDI_MS";
			this.chkEDI_MS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_MS.TabIndex = 13;
			this.chkEDI_MS.Text = "Mischschlamm";
			this.chkEDI_MS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// chkEDI_FKS
			// 
			this.chkEDI_FKS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_FKS.Location = new System.Drawing.Point(12, 161);
			this.chkEDI_FKS.Name = "chkEDI_FKS";
			this.chkEDI_FKS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_FKS.TabIndex = 11;
			this.chkEDI_FKS.Text = "Fäkalschlamm";
			this.chkEDI_FKS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// chkEDI_AES
			// 
			this.chkEDI_AES.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_AES.Location = new System.Drawing.Point(12, 137);
			this.chkEDI_AES.Name = "chkEDI_AES";
			this.chkEDI_AES.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_AES.TabIndex = 9;
			this.chkEDI_AES.Text = "Aerobschlamm";
			this.chkEDI_AES.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// chkEDI_FLS
			// 
			this.chkEDI_FLS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_FLS.Location = new System.Drawing.Point(12, 113);
			this.chkEDI_FLS.Name = "chkEDI_FLS";
			this.chkEDI_FLS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_FLS.TabIndex = 7;
			this.chkEDI_FLS.Text = "Faulschlamm";
			this.chkEDI_FLS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// chkEDI_RS
			// 
			this.chkEDI_RS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_RS.Location = new System.Drawing.Point(12, 89);
			this.chkEDI_RS.Name = "chkEDI_RS";
			this.chkEDI_RS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_RS.TabIndex = 5;
			this.chkEDI_RS.Text = "Rohschlamm";
			this.chkEDI_RS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// chkEDI_USS
			// 
			this.chkEDI_USS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_USS.Location = new System.Drawing.Point(12, 65);
			this.chkEDI_USS.Name = "chkEDI_USS";
			this.chkEDI_USS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_USS.TabIndex = 3;
			this.chkEDI_USS.Text = "Überschussschlamm";
			this.chkEDI_USS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(177, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Angaben zum Eindicker";
			// 
			// chkEDI_PS
			// 
			this.chkEDI_PS.BackColor = System.Drawing.Color.Transparent;
			this.chkEDI_PS.Location = new System.Drawing.Point(12, 41);
			this.chkEDI_PS.Name = "chkEDI_PS";
			this.chkEDI_PS.Size = new System.Drawing.Size(130, 18);
			this.chkEDI_PS.TabIndex = 1;
			this.chkEDI_PS.Text = "Primärschlamm";
			this.chkEDI_PS.CheckedChanged += new System.EventHandler(this.chkEDI_PS_CheckedChanged);
			// 
			// tabFinish
			// 
			this.tabFinish.Controls.Add(this.chkDeleteAllModules);
			this.tabFinish.Controls.Add(this.txtFinish);
			this.tabFinish.Controls.Add(this.label4);
			this.tabFinish.Location = new System.Drawing.Point(1, 21);
			this.tabFinish.Name = "tabFinish";
			this.tabFinish.Size = new System.Drawing.Size(448, 289);
			this.tabFinish.TabStop = true;
			this.tabFinish.Text = "Abschließen";
			// 
			// chkDeleteAllModules
			// 
			this.chkDeleteAllModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.chkDeleteAllModules.BackColor = System.Drawing.Color.Transparent;
			this.chkDeleteAllModules.Location = new System.Drawing.Point(12, 265);
			this.chkDeleteAllModules.Name = "chkDeleteAllModules";
			this.chkDeleteAllModules.Size = new System.Drawing.Size(427, 18);
			this.chkDeleteAllModules.TabIndex = 7;
			this.chkDeleteAllModules.Text = "Alle Module entfernen.";
			// 
			// txtFinish
			// 
			this.txtFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFinish.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.txtFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFinish.Location = new System.Drawing.Point(11, 43);
			this.txtFinish.Multiline = true;
			this.txtFinish.Name = "txtFinish";
			this.txtFinish.ReadOnly = true;
			this.txtFinish.Size = new System.Drawing.Size(428, 216);
			this.txtFinish.TabIndex = 6;
			this.txtFinish.Text = resources.GetString("txtFinish.Text");
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.BackColor = System.Drawing.Color.Transparent;
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(213, 20);
			this.label4.TabIndex = 5;
			this.label4.Text = "Parametersetup abschließen";
			// 
			// chkModule28
			// 
			this.chkModule28.BackColor = System.Drawing.Color.Transparent;
			this.chkModule28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkModule28.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkModule28.Location = new System.Drawing.Point(250, 267);
			this.chkModule28.Name = "chkModule28";
			this.chkModule28.Size = new System.Drawing.Size(230, 18);
			this.chkModule28.TabIndex = 28;
			this.chkModule28.Text = "Modul 28";
			// 
			// PlantConfigWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(508, 356);
			this.Controls.Add(this.tabStrip);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnPrev);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(524, 392);
			this.Name = "PlantConfigWizard";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Parametersetup";
			((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
			this.tabStrip.ResumeLayout(false);
			this.tabModule.ResumeLayout(false);
			this.tabModule.PerformLayout();
			this.tabCount.ResumeLayout(false);
			this.tabCount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCount)).EndInit();
			this.tabEDI.ResumeLayout(false);
			this.tabEDI.PerformLayout();
			this.tabFinish.ResumeLayout(false);
			this.tabFinish.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
