/*
 * Each test builds a fresh SQL Server CE database file in its own temporary folder, saves a small
 * plant into it, logs on with permission data built in memory and opens that plant as a document
 * in a shown main window. The tests then drive the user-input window through its commands, grid
 * and calendar. Drive wraps every step that can raise a modal window: a timer answers or closes
 * those windows and collects their texts, so tests can assert on what the user would have been
 * told. Results are read from the grid or by loading the plant again from the database file.
 * Dispose closes the user-input windows, clears the application and permission statics and deletes
 * the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Tab;
using Melleren.Command;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Panels;
using Melleren.Properties;
using Melleren.UserInput;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The user-input window (EditUserInput) on a plant in a database file the test creates,
	/// opened in the main window behind a logon on permission data the test builds.
	/// </summary>
	public class UserInputTests : IDisposable
	{
		/// <summary>
		/// Unique per test instance through the Guid in "N" form; Dispose deletes it with
		/// everything in it.
		/// </summary>
		private readonly string dir;
		/// <summary>
		/// The same Guid is used to save the plant and to open it, so the document found is the one
		/// SavePlant wrote.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		/// <summary>
		/// Assigned inside Drive in the constructor; tests read figures and settings from it, and
		/// LoadSaved uses its SourcePath to read the database back.
		/// </summary>
		private UiPlantDocument doc;

		public UserInputTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-ui-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema must exist before SavePlant writes to the file.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			// The settings point the application at the same file the test just created, so the
			// opened document reads the saved plant.
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			// Read from SimpleView.cfg beside the program assembly; if that file is not there,
			// ReadAllText throws and every test in the class fails in the constructor.
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));

			Permissions perms = new Permissions();
			PermissionData d = perms.Data;
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.AddUserRow(Guid.NewGuid(), "meier", "Meier", "geheim");
			PermissionData.GroupRow group = d.Group.NewGroupRow();
			// The group id is Permissions.AdminGroupId, which makes the user a member of the
			// administrators' group.
			group.GroupId = Permissions.AdminGroupId;
			group.Name = "Administratoren";
			d.Group.AddGroupRow(group);
			d.GroupMember.AddGroupMemberRow(user, group);
			// The three tasks granted here are what the user-input window and its commands are
			// opened under.
			foreach (string task in new[] { "adminUiParam", "editSchema", "adminPlantDocs" })
			{
				PermissionData.PermissionRow perm = d.Permission.NewPermissionRow();
				perm.GroupId = group.GroupId;
				perm.Task = task;
				perm.Granted = true;
				d.Permission.AddPermissionRow(perm);
			}
			// Logon must succeed before the data becomes Permissions.Current; otherwise the
			// constructor fails here.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			// The constructor is non-public, so it is called through reflection with one argument,
			// an empty string array.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			// The static field is set so code reaching the application through it finds this
			// instance; Dispose sets it back to null.
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			// The panel, document and symbol managers are set by hand on the instance.
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			// The ApplicationContext's MainForm property is set through reflection on the
			// application object.
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			// The resource check at opening looks for the demo database beside the test runner.
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			// OpenDbDocument must have returned a document; the cast above throws if it is of
			// another type.
			Assert.NotNull(doc);
		}

		public void Dispose()
		{
			// ToList copies the list first, since closing a form removes it from
			// Application.OpenForms during the loop.
			foreach (Form f in Application.OpenForms.OfType<UserInputForm>().ToList())
				f.Close();
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			// An IOException while deleting leaves the folder behind instead of failing the test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// Parameters P1 and P2 (input page "Zulauf"), P1 recorded on 1-3 January 2020 (1, 2, 3),
		/// figure F1 = the sum of P1.
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			// One period covering all of 2020; its id becomes the plant's selected period below.
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			// The input page "Zulauf" holds both parameters; it is the tab the window shows.
			PlantDocumentData.UiParamGroupRow ui = d.UiParamGroup.AddUiParamGroupRow("U1", 1, "Zulauf", true, null, null);
			foreach (string key in new[] { "P1", "P2" })
			{
				d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = key; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss " + key; r.ParamType = "System.Double"; }));
				// P1 gets position 1 and P2 position 2 on the page, the column order the Find test
				// expects.
				d.UiParam.AddUiParamRow(d.Param.FindByParamKey(key), ui, key == "P1" ? 1 : 2, true, null, null);
			}
			// With P1 recorded as 1, 2 and 3, this figure comes to 6 after a calculation.
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "F1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F1"; r.SourceCode = "return Sum(\"P1\");"; }));
			// The plant is saved before its recorded values, which have their own save step.
			d.Save(false);
			for (int day = 1; day <= 3; day++)
			{
				// Each day's value equals its day number: 1 January holds 1, 2 January holds 2, 3
				// January holds 3.
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			d.SaveRecordedValues();
		}





		/// <summary>
		/// Runs the action while message boxes are agreed to (Yes/OK), error windows and other
		/// modal windows but the calculation's progress window closed; returns the messages and
		/// errors shown.
		/// </summary>
		private static List<string> Drive(Action run)
		{
			List<string> messages = new List<string>();
			// A Windows Forms timer ticks only while a message loop runs, so it fires inside a
			// modal window's own loop as well as during DoEvents.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						MellerenMessageBox box = f as MellerenMessageBox;
						ExceptionInfoForm error = f as ExceptionInfoForm;
						// Non-modal windows such as the find window stay open, and so does the
						// calculation's progress window.
						if (!f.Visible || f.IsDisposed || !f.Modal || f is BackgroundWorkerForm)
							continue;
						if (box != null)
						{
							messages.Add(box.Message);
							// Setting DialogResult closes the modal box; a Yes/No question gets
							// Yes, every other box gets OK.
							box.DialogResult = box.Buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
						}
						else if (error != null)
						{
							messages.Add("Fehler: " + error.ExceptionInfo);
							error.Close();
						}
						else
						{
							// Any other modal window is recorded as its type name and the texts of
							// its top-level controls, then closed.
							messages.Add(f.GetType().Name + ": " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
							f.Close();
						}
					}
				};
				timer.Start();
				run();
				// Ten rounds of DoEvents with 20 ms pauses let posted messages and timer ticks run
				// after the action returns, so late windows are handled before the timer is
				// disposed.
				for (int i = 0; i < 10; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}
			return messages;
		}

		private static void Quiet(List<string> shown)
		{
			// Fails with every shown text, one per line, when anything was shown.
			Assert.True(shown.Count == 0, string.Join("\n", shown));
		}

		/// <summary>Opens the window through the main window's command, on the month of 2 January 2020.</summary>
		private UserInputPanel Open()
		{
			Quiet(Drive(() => CmdBase.ExecuteFromKey("EditUserInput", null)));
			// Exactly one user-input window must be open after the command.
			UserInputForm form = Application.OpenForms.OfType<UserInputForm>().Single();
			UserInputPanel panel = form.Controls.OfType<UserInputPanel>().Single();
			// Setting the calendar to 2 January 2020 switches the grid to January 2020.
			Quiet(Drive(() => Field<Janus.Windows.CalendarCombo.CalendarCombo>(panel, "cboCalendar").Value = new DateTime(2020, 1, 2)));
			return panel;
		}

		private static UserInputGrid CurrentGrid(UserInputPanel panel)
		{
			return (UserInputGrid)Call(panel, "GetCurrentGrid");
		}

		private static DataGridView View(UserInputGrid grid)
		{
			// The Grid object in the UserInputGrid's "grid" field is read through GridEX's private
			// "view" field.
			return (DataGridView)typeof(GridEX).GetField("view", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Field<Grid>(grid, "grid"));
		}

		/// <summary>Types the text into the cell of the day (row) and the column as a user does.</summary>
		private static List<string> TypeInto(UserInputGrid grid, int row, string column, string text)
		{
			DataGridView view = View(grid);
			return Drive(() =>
			{
				view.Focus();
				view.CurrentCell = view.Rows[row].Cells[column];
				// BeginEdit(true) returns false for a cell that cannot be edited; the test fails
				// there instead of typing nowhere.
				Assert.True(view.BeginEdit(true));
				view.EditingControl.Text = text;
				// EndEdit commits the text through the grid's own handling, as when the user
				// leaves the cell.
				view.EndEdit();
			});
		}

		private static double? Recorded(PlantDocument saved, string key, DateTime day)
		{
			PlantDocumentData.RecValueRow row = saved.RecValue.Cast<PlantDocumentData.RecValueRow>().FirstOrDefault(r => r.ParamKey == key && r.RecDate == day);
			// Null both when no row exists for the key and day and when the row's value is null.
			return row == null || row.IsNumValueNull() ? (double?)null : row.NumValue;
		}

		/// <summary>The plant as saved, with the recorded values of 2020.</summary>
		private PlantDocument LoadSaved()
		{
			PlantDocument saved = new PlantDocument();
			// A separate document is loaded from a copy of the source path, so the values come
			// from the database file and not from the open document.
			saved.Load(doc.SourcePath.Clone());
			// The first period is the only one, 2020.
			saved.LoadRecordedValues(saved.Period[0]);
			return saved;
		}

		[Fact]
		public void AValueTypedIntoADayIsStoredInTheDatabase()
		{
			UserInputPanel panel = Open();
			UserInputGrid grid = CurrentGrid(panel);
			Grid g = Field<Grid>(grid, "grid");
			// January 2020 with the summary rows below; the recorded values of P1 per day.
			Assert.Equal("Zulauf", Field<UITab>(panel, "tabStrip").SelectedTab.Text);
			// Row 0 is 1 January; the date is in column "_Col1".
			Assert.Equal(new DateTime(2020, 1, 1), g.GetRow(0).Cells["_Col1"].Value);
			Assert.Equal(2d, g.GetRow(1).Cells["P1"].Value);
			// More than the 31 days of January, since summary rows follow the days.
			Assert.True(g.RowCount > 31);

			// Row 3 is 4 January; 7.5 is formatted in the current culture so the grid reads it
			// back as 7.5.
			Quiet(TypeInto(grid, 3, "P1", 7.5.ToString()));
			Assert.Equal(7.5, g.GetRow(3).Cells["P1"].Value);
			Assert.Equal(7.5, Recorded(LoadSaved(), "P1", new DateTime(2020, 1, 4)));
		}

		[Fact]
		public void AValueChangedInTheWindowIsInTheNextCalculation()
		{
			UserInputPanel panel = Open();
			// The calculation shows one message, which Drive agrees to.
			Assert.Single(Drive(() => CmdBase.ExecuteFromKey("CalculateFigures", null)));
			// 1 + 2 + 3 = 6 from the values SavePlant recorded.
			Assert.Equal(6d, doc.GetFigureValue("F1", doc.SelcetedPeriodId));

			// 2 January from 2 to 5.
			Quiet(TypeInto(CurrentGrid(panel), 1, "P1", "5"));
			Assert.Single(Drive(() => CmdBase.ExecuteFromKey("CalculateFigures", null)));
			// After 2 January changes from 2 to 5: 1 + 5 + 3 = 9.
			Assert.Equal(9d, doc.GetFigureValue("F1", doc.SelcetedPeriodId));
		}

		/// <summary>Clicks the window's toolbar button or menu entry of the command.</summary>
		private static List<string> Click(UserInputPanel panel, string key)
		{
			object manager = Field<object>(panel, "uiCmdManager");
			// The command manager's private "items" field pairs each command with its tool strip
			// item; the item whose command key matches is clicked.
			ToolStripItem item = ((IEnumerable<KeyValuePair<Janus.Windows.UI.CommandBars.UICommand, ToolStripItem>>)manager.GetType()
				.GetField("items", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager)).First(p => p.Key.Key == key).Value;
			return Drive(() => item.PerformClick());
		}

		/// <summary>The days the grid shows (the summary rows below them left out).</summary>
		private static List<DateTime> Days(UserInputGrid grid)
		{
			UserInputTable table = Field<UserInputTable>(grid, "m_Tbl");
			// Rows dated from RecordedValueTable.CalcRowStartDate on are summary rows, so only
			// earlier dates count as days.
			return table.Rows.Cast<DataRow>().Select(r => (DateTime)r[table.RecDateColumn]).Where(d => d < RecordedValueTable.CalcRowStartDate).ToList();
		}

		[Fact]
		public void TheMonthCommandsKeepTheDayWithinTheMonthAndYearShowsTheWholeYear()
		{
			UserInputPanel panel = Open();
			Janus.Windows.CalendarCombo.CalendarCombo calendar = Field<Janus.Windows.CalendarCombo.CalendarCombo>(panel, "cboCalendar");
			// Starting from 31 January tests the case where the day does not exist in the target
			// month.
			Quiet(Drive(() => calendar.Value = new DateTime(2020, 1, 31)));
			// The 31st becomes the last day of February (a leap year).
			Quiet(Click(panel, "Month02"));
			Assert.Equal(new DateTime(2020, 2, 29), calendar.Value);
			List<DateTime> days = Days(CurrentGrid(panel));
			// February 2020 has 29 days because 2020 is a leap year.
			Assert.Equal(29, days.Count);
			Assert.Equal(new DateTime(2020, 2, 1), days[0]);
			Assert.Equal(new DateTime(2020, 2, 29), CurrentGrid(panel).GetSelectedDate());

			Quiet(Click(panel, "Year"));
			days = Days(CurrentGrid(panel));
			// A leap year has 366 days, the last of them 31 December.
			Assert.Equal(366, days.Count);
			Assert.Equal(new DateTime(2020, 12, 31), days.Last());
			// Only the chosen period's command is checked: Year is on and Month02 off again.
			Assert.Equal(Janus.Windows.UI.InheritableBoolean.True, Field<Janus.Windows.UI.CommandBars.UICommand>(panel, "Year").Checked);
			Assert.Equal(Janus.Windows.UI.InheritableBoolean.False, Field<Janus.Windows.UI.CommandBars.UICommand>(panel, "Month02").Checked);
		}

		[Fact]
		public void MarkedCellsAreClearedOnlyAfterTheQuestionAndCopiedValuesArePasted()
		{
			UserInputPanel panel = Open();
			UserInputGrid grid = CurrentGrid(panel);
			Grid g = Field<Grid>(grid, "grid");
			// Nothing marked: only the hint (Ctrl + left mouse button) is shown.
			Assert.StartsWith("Es wurden keine Zellen markiert!", Assert.Single(Click(panel, "DeleteSelectedCells")));

			// Ctrl-click marks the cell of 2 January; the question is agreed to.
			g.SelectedCells.AddOrRemove(1, "P1");
			// Drive answers the question with Yes, so the value is deleted.
			Assert.StartsWith("Soll der Wert in der markierten Zelle gelöscht werden?", Assert.Single(Click(panel, "DeleteSelectedCells")));
			Assert.Equal(DBNull.Value, g.GetRow(1).Cells["P1"].Value);
			// The deletion reached the database: the reloaded plant has no value for 2 January.
			Assert.Null(Recorded(LoadSaved(), "P1", new DateTime(2020, 1, 2)));

			// The value of 3 January copied and pasted (Ctrl+V) into 6 January.
			DataGridView view = View(grid);
			// Row 2 is 3 January, which holds 3.
			Quiet(Drive(() => view.CurrentCell = view.Rows[2].Cells["P1"]));
			Quiet(Click(panel, "ClipCopy"));
			Quiet(Drive(() => view.CurrentCell = view.Rows[5].Cells["P1"]));
			// The grid's KeyDown handler is called directly with Ctrl+V while 6 January (row 5) is
			// the current cell.
			Quiet(Drive(() => Call(grid, "grid_KeyDown", g, new KeyEventArgs(Keys.Control | Keys.V))));
			Assert.Equal(3d, Recorded(LoadSaved(), "P1", new DateTime(2020, 1, 6)));
		}

		[Fact]
		public void FindGoesToTheMatchingParamColumnsInTurnAndStartsAgainAtTheFirst()
		{
			UserInputPanel panel = Open();
			// The find window is not modal, so Drive leaves it open.
			Quiet(Click(panel, "Find"));
			FindParamForm find = Application.OpenForms.OfType<FindParamForm>().Single();
			Assert.True(find.Visible);
			// "Zufluss*" matches both parameter names, "Zufluss P1" and "Zufluss P2".
			Field<Control>(find, "cboSearch").Text = "Zufluss*";
			Grid g = Field<Grid>(CurrentGrid(panel), "grid");
			List<string> found = new List<string>();
			for (int i = 0; i < 3; i++)
			{
				Quiet(Drive(() => Call(find, "btnFindNext_Click", null, EventArgs.Empty)));
				found.Add(g.CurrentColumn.Key);
			}
			// The third search starts again at the first match after the last one.
			Assert.Equal(new[] { "P1", "P2", "P1" }, found);
			Assert.False(Field<Label>(find, "lblNotFound").Visible);

			Field<Control>(find, "cboSearch").Text = "Ablauf";
			Quiet(Drive(() => Call(find, "btnFindNext_Click", null, EventArgs.Empty)));
			// "Ablauf" matches no parameter, so the not-found label appears.
			Assert.True(Field<Label>(find, "lblNotFound").Visible);
			// The command hides the window again.
			Quiet(Click(panel, "Find"));
			Assert.False(find.Visible);
		}

		[Fact]
		public void TheExcelExportWritesTheShownValues()
		{
			UserInputPanel panel = Open();
			string file = Path.Combine(Path.GetTempPath(), "melleRenExport.xml");
			// The file is deleted first, so reading it proves the export wrote it.
			File.Delete(file);
			// No spreadsheet program here opens the file afterwards (told in a message).
			Click(panel, "ExcelExport");
			string xml = File.ReadAllText(file);
			Assert.Contains("Zufluss P1", xml);
			// ">3<" is the value 3 of 3 January inside a cell of the exported XML.
			Assert.Contains(">3<", xml);
		}

		[Fact]
		public void TheImportFromTheControlSystemTakesTheSelectedDaysOnly()
		{
			string file = Path.Combine(dir, "leitsystem.csv");
			// Three days, 4 to 6 January, in semicolon-separated columns with a header line.
			File.WriteAllText(file, "Datum;Zufluss\n04.01.2020;40\n05.01.2020;50\n06.01.2020;60\n");
			PlantDocumentData.ImportDefinitionRow def = doc.ImportDefinition.NewImportDefinitionRow();
			def.ImportDefType = "Melleren.DataExchange.Default.dll:Melleren.DataExchange.Default.TextImport";
			def.Name = "Leitsystem";
			// The configuration reads columns A to B from row 2 on, takes the date from column A,
			// and parses with a semicolon delimiter and German culture so that "04.01.2020" is a
			// date.
			def.Config = System.Text.Encoding.UTF8.GetBytes("<XLImportConfigData><WorkSheets><Name>leitsystem.csv</Name><FirstColumn>A</FirstColumn><LastColumn>B</LastColumn><FirstRow>2</FirstRow>"
				+ "<MaxRows>-1</MaxRows><ParamKeyRow>0</ParamKeyRow><DateColumnOrKey>A</DateColumnOrKey><DateOffset>0</DateOffset></WorkSheets>"
				+ "<Settings><ConfigString>DELIMITER=\";\";CULTURE=de-DE;ENCODING=utf-8</ConfigString></Settings></XLImportConfigData>");
			doc.ImportDefinition.AddImportDefinitionRow(def);
			// Column B of the file is mapped to parameter P2.
			doc.ImportRef.AddImportRefRow(Set(doc.ImportRef.NewImportRefRow(), r => { r.ImportDefId = def.ImportDefId; r.ParamKey = "P2"; r.Path = "leitsystem.csv$B"; }));
			UserInputPanel panel = Open();
			UserInputGrid grid = CurrentGrid(panel);
			// Without an import definition in the options nothing is imported.
			Assert.StartsWith("Es wurde keine Impordefinition festgelegt!", Assert.Single(Click(panel, "SpsImport")));

			doc.DocumentSettings.SpsImportDefId = def.ImportDefId;
			doc.DocumentSettings.SpsImportPath = file;
			// Only 4 and 5 January are selected, so 6 January in the file must be skipped.
			grid.SetSelectedPeriod(new Period(new DateTime(2020, 1, 4), new DateTime(2020, 1, 5)));
			// A calculation first fills doc.RecValue, which the last assertion expects to be
			// emptied by the import.
			Assert.Single(Drive(() => CmdBase.ExecuteFromKey("CalculateFigures", null)));
			List<string> shown = Click(panel, "SpsImport");
			Assert.True(shown.Count == 1 && shown[0].StartsWith("Die Daten wurden erfolgreich eingelesen."), string.Join("\n", shown));
			PlantDocument saved = LoadSaved();
			Assert.Equal(40d, Recorded(saved, "P2", new DateTime(2020, 1, 4)));
			Assert.Equal(50d, Recorded(saved, "P2", new DateTime(2020, 1, 5)));
			// 6 January lies outside the selected days and stays empty.
			Assert.Null(Recorded(saved, "P2", new DateTime(2020, 1, 6)));
			// Row 4 is 5 January; the grid shows the imported value.
			Assert.Equal(50d, Field<Grid>(grid, "grid").GetRow(4).Cells["P2"].Value);
			// the values the calculation loaded are let go, so the next one loads the imported values
			Assert.Empty(doc.RecValue);
		}
	}
}
