/*
 * Tests for main-window commands run by their keys through CmdBase.ExecuteFromKey. The setup
 * creates a database file in a temp folder, saves a plant with recorded values for P1 and a figure
 * F1, logs on with the listed rights, builds the application object by reflection and opens the
 * plant in the shown main window. Tests run commands through Run, drive the dialogs with steps,
 * and check the open document or, through Saved, what the database holds. The static current
 * application and Permissions.Current are set in the constructor and cleared in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Panels;
using Melleren.Properties;
using Melleren.Framework;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The data commands of the main window (user input, definitions, import/export, figures,
	/// reports, document pages, charts) through CmdBase.ExecuteFromKey, behind a logon on
	/// permission data the test builds, on a plant in a database file the test creates (SQL
	/// Server Compact stand-in) opened in the main window.
	/// </summary>
	public class DataCommandTests : IDisposable
	{
		/// <summary>
		/// Temp folder for the database file and exported files; Dispose deletes it.
		/// </summary>
		private readonly string dir;
		/// <summary>
		/// Key of the plant stored by SavePlant and opened in the main window.
		/// </summary>
		private readonly Guid plant = Guid.NewGuid();
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		/// <summary>
		/// Not readonly, because it is assigned inside the lambda run by Drive.
		/// </summary>
		private UiPlantDocument doc;

		public DataCommandTests()
		{
			// A new folder name per instance, so tests never share a database file.
			dir = Path.Combine(Path.GetTempPath(), "melleren-cmd-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DataSourcePath path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			// The schema is created before SavePlant and before the application reads the file.
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;

			Permissions perms = BuildPermissions("adminUiParam", "editFigures", "adminChartTemplate", "showEnergySchema", "adminDatabase", "editSchema");
			// The logon has to succeed before the permissions become current and the plant is
			// saved.
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant(path);

			// The application object as Main builds it: panels, documents and the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			// The static "current" field is set so that MellerenApplication.Current returns this
			// instance.
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new Melleren.Facade.Diagram.SymbolLibManager());
			mainForm = new MainForm(false);
			// The main window is registered on the application context through reflection, then
			// shown.
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			mainForm.Show();
			// Opening runs inside Drive so that any window it shows is answered.
			Drive(() => doc = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant));
			Assert.NotNull(doc);
		}

		public void Dispose()
		{
			// The static application and permissions are cleared so that later tests do not see
			// this instance.
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			// Deletion is best effort: an IOException is ignored.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}


		/// <summary>
		/// "Kläranlage Nord": the year 2020 selected, layer L1, parameter P1 (on the input page
		/// "Zulauf") recorded on 1-3 January (1, 2, 3), figure F1 = twice the sum of P1.
		/// </summary>
		private void SavePlant(DataSourcePath path)
		{
			// The plant is saved first; the recorded values follow through their own
			// SaveRecordedValues call.
			PlantDocument d = new PlantDocument();
			d.SourcePath = path.Clone();
			d.SourcePath.PlantGuid = plant;
			d.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			d.Layer.AddLayerRow(Set(d.Layer.NewLayerRow(), r => { r.LayerKey = "L1"; r.Name = "Wasser"; r.LayerColor = 255; }));
			d.Plant.AddPlantRow(Set(d.Plant.NewPlantRow(), r => { r.PlantGuid = plant; r.SelectedPeriod = d.Period[0].PeriodId; r.SelectedLayer = "L1"; }));
			d.Component.AddComponentRow(Set(d.Component.NewComponentRow(), r => r.ComponentId = 0));
			d.Property.AddPropertyRow(Set(d.Property.NewPropertyRow(), r => { r.PropertyId = 1; r.PropertyKey = "Name"; r.PropPlantGuid = plant; r.Pos = 0; r.Name = "Name"; r.PropValue = "Kläranlage Nord"; r.PropType = "System.String"; }));
			d.ParamGroup.AddParamGroupRow(Set(d.ParamGroup.NewParamGroupRow(), r => { r.ParamGroupKey = "G1"; r.Name = "Zulauf"; r.IsActive = true; }));
			d.Param.AddParamRow(Set(d.Param.NewParamRow(), r => { r.ParamKey = "P1"; r.ParamGroupKey = "G1"; r.IsActive = true; r.Position = 1; r.Name = "Zufluss"; r.ParamType = "System.Double"; }));
			// F1 = 2 × Sum(P1); with the values 1, 2, 3 this gives 2 × 6 = 12, which the
			// calculation test expects.
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "F1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F1"; r.SourceCode = "return Sum(\"P1\") * 2;"; }));
			// Places P1 on the input page U1 "Zulauf".
			PlantDocumentData.UiParamGroupRow ui = d.UiParamGroup.AddUiParamGroupRow("U1", 1, "Zulauf", true, null, null);
			d.UiParam.AddUiParamRow(d.Param.FindByParamKey("P1"), ui, 1, true, null, null);
			d.Save(false);
			for (int day = 1; day <= 3; day++)
			{
				d.RecValue.AddRecValueRow(Set(d.RecValue.NewRecValueRow(), r => { r.ParamKey = "P1"; r.RecDate = new DateTime(2020, 1, day); r.NumValue = day; }));
			}
			d.SaveRecordedValues();
		}







		private List<string> Run(string key, params Step[] steps)
		{
			// Returns the message and error texts that Drive collected while the command ran.
			return Drive(() => CmdBase.ExecuteFromKey(key, null), steps);
		}

		/// <summary>The plant as the database holds it.</summary>
		private PlantDocument Saved()
		{
			PlantDocument saved = new PlantDocument();
			// A separate document is loaded from a copy of the source path, so checks read the
			// database and not the open document.
			saved.Load(doc.SourcePath.Clone());
			return saved;
		}

		/// <summary>
		/// On the figure page (F1 and a second figure F2 on layer L1), F2's key typed over with F1's
		/// and Enter to leave the row; shown gets the messages that gives.
		/// </summary>
		private DataGridView TypeF1OverF2sKey(out List<string> shown)
		{
			// F1 moves to L1 and F2 is added on L1 so that both rows show under the page's layer
			// filter; F2 is row 1.
			doc.Figure.FindByFigureKey("F1").LayerKey = "L1";
			doc.Figure.AddFigureRow(Set(doc.Figure.NewFigureRow(), r => { r.FigureKey = "F2"; r.LayerKey = "L1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F2"; r.SourceCode = "return 0;"; }));
			Assert.Empty(Run("ShowFiguresView"));
			DataGridView view = View(Field<Janus.Windows.GridEX.GridEX>(Field<Control>(app.Panels.ContentPanel.SelectedDocumentPage, "_plantFigure"), "grid"));
			view.Focus();
			view.CurrentCell = view.Rows[1].Cells["FigureKey"];
			// BeginEdit(true) selects the cell's text, so the typed key replaces it.
			Assert.True(view.BeginEdit(true));
			view.EditingControl.Text = "F1";
			// ProcessDialogKey with Enter commits the cell and leaves the row, which runs the key
			// check.
			shown = Drive(() => Call(view, "ProcessDialogKey", Keys.Enter));
			return view;
		}

		/// <summary>
		/// Runs the action while the windows it opens are driven by the steps; message boxes are
		/// agreed to (Yes/OK), error windows closed. Returns the messages and errors shown.
		/// </summary>
		private List<string> Drive(Action run, params Step[] steps)
		{
			List<string> messages = new List<string>();
			Exception failure = null;
			// Ticks on the UI thread, including while a modal dialog opened by the action pumps
			// messages.
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// Copied to a list, because closing a form during the loop changes
					// Application.OpenForms.
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						if (!f.Visible || f.IsDisposed)
							continue;
						MellerenMessageBox box = f as MellerenMessageBox;
						ExceptionInfoForm error = f as ExceptionInfoForm;
						// A step for Form stands for a window of Windows Forms itself (a file dialog).
						Step step = steps.FirstOrDefault(s => !s.Done && s.Type.IsInstanceOfType(f) && (s.Type != typeof(Form) || f.GetType().Assembly == typeof(Form).Assembly));
						if (box != null)
						{
							messages.Add(box.Message);
							// Setting DialogResult closes the modal box: Yes for yes/no questions,
							// OK for the rest.
							box.DialogResult = box.Buttons == MessageBoxButtons.YesNo || box.Buttons == MessageBoxButtons.YesNoCancel ? DialogResult.Yes : DialogResult.OK;
						}
						else if (error != null)
						{
							messages.Add("Fehler: " + error.ExceptionInfo);
							error.Close();
						}
						else if (step != null)
						{
							// Set before posting, so later ticks do not run the same step a second
							// time.
							step.Done = true;
							// The action runs after the tick returns. The first exception is kept,
							// and a modal form left open is closed so the caller's ShowDialog
							// returns.
							f.BeginInvoke((MethodInvoker)delegate
							{
								try { step.Act(f); }
								catch (Exception e) { failure = failure ?? e; }
								if (f.Modal && f.Visible)
									f.Close();
							});
						}
					}
				};
				timer.Start();
				run();
				// Steps not yet done get up to 60 × 50 ms, about 3 seconds, after the action
				// returns.
				for (int i = 0; i < 60 && steps.Any(s => !s.Done); i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				Application.DoEvents();
			}
			// The step failure is rethrown wrapped; a step that never ran fails the assertion,
			// with the collected messages in the text.
			if (failure != null)
				throw new Exception("Driving a window failed", failure);
			foreach (Step s in steps)
				Assert.True(s.Done, s.Type.Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}


		[Fact]
		public void DocumentPagesOpenAndTheFigurePageShowsTheCalculatedFigures()
		{
			Assert.Empty(Run("ShowFiguresView"));
			PlantFigurePage figures = Assert.IsType<PlantFigurePage>(app.Panels.ContentPanel.SelectedDocumentPage);
			// The figure types of the type column's drop-down, each with its text.
			Janus.Windows.GridEX.GridEX grid = Field<Janus.Windows.GridEX.GridEX>(Field<Control>(figures, "_plantFigure"), "grid");
			// Order and texts of the type column's drop-down as the grid holds them.
			Assert.Equal(new[] { "Measured", "Not applicable", "Calculated" }, grid.RootTable.Columns["FigureType"].ValueList.Cast<Janus.Windows.GridEX.GridEXValueListItem>().Select(i => i.Text));
			Assert.Empty(Run("ShowBalanceView"));
			// The balance and energy pages are identified by the key PlantShemaPage.MakeKey builds
			// for the document and diagram type.
			Assert.Equal(PlantShemaPage.MakeKey(doc, DiagramType.Balance), app.Panels.ContentPanel.SelectedDocumentPage.Key);
			Assert.Empty(Run("ShowEnergyView"));
			Assert.Equal(PlantShemaPage.MakeKey(doc, DiagramType.Energy), app.Panels.ContentPanel.SelectedDocumentPage.Key);
			Assert.Empty(Run("ShowChartView"));
			Assert.IsType<ChartPage>(app.Panels.ContentPanel.SelectedDocumentPage);
		}

		[Fact]
		public void AFigureTypedIntoTheFigurePagesNewRowIsStoredOnTheSelectedLayer()
		{
			Assert.Empty(Run("ShowFiguresView"));
			Janus.Windows.GridEX.GridEX grid = Field<Janus.Windows.GridEX.GridEX>(Field<Control>(app.Panels.ContentPanel.SelectedDocumentPage, "_plantFigure"), "grid");
			DataGridView view = View(grid);
			// The new row shows the key's default; the key typed, the default formula changed in
			// the editor of the formula column's button, Enter moves on.
			view.Focus();
			// The new row's key cell starts with the selected layer's prefix "Figure_L1_".
			view.CurrentCell = view.Rows[view.NewRowIndex].Cells["FigureKey"];
			Assert.True(view.BeginEdit(true));
			Assert.Equal("Figure_L1_", view.EditingControl.Text);
			view.EditingControl.Text = "Figure_L1_Ablauf";
			DataGridViewCell cell = view.Rows[view.CurrentCell.RowIndex].Cells["SourceCode"];
			view.CurrentCell = cell;
			// A click 5 pixels left of the cell's right edge lands on the formula column's button
			// and opens EditSourceCodeForm.
			int x = view.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false).Width - 5;
			Drive(() => Call(view, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(cell.ColumnIndex, cell.RowIndex, x, 5, new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0))),
				On<EditSourceCodeForm>(f => { Assert.Equal("return 0;", f.SourceCode); f.SourceCode = "return 1;"; f.DialogResult = DialogResult.OK; }));
			Call(view, "ProcessDialogKey", Keys.Enter);
			// Stored on the selected layer L1, so still shown under the page's layer filter.
			PlantDocumentData.FigureRow figure = doc.Figure.FindByFigureKey("Figure_L1_Ablauf");
			Assert.Equal("L1", figure.LayerKey);
			Assert.Equal("return 1;", figure.SourceCode);
			// F1 is not on L1 in this plant, so under the L1 filter the new figure is the first
			// grid row.
			Assert.Same(figure, ((DataRowView)grid.GetRow(0).DataRow).Row);
		}

		[Fact]
		public void AFigureKeyChangedToAnotherFiguresKeyIsRefusedWithTheValidatorsMessage()
		{
			List<string> shown;
			DataGridView view = TypeF1OverF2sKey(out shown);
			// The single message is MsgUpdateFigureError filled with the text FigureValidator
			// gives for the duplicate key F1.
			Assert.Equal(string.Format(StringResources.MsgUpdateFigureError, new FigureValidator(doc).IsUniqueKey(null, "F1").Text), Assert.Single(shown));
			// The row stays current and F2 keeps its key.
			Assert.Equal(1, view.CurrentCell.RowIndex);
			// The Current version of row 1 is still F2, so the typed key never reached the table.
			Assert.Equal("F2", doc.Figure.Rows[1]["FigureKey", DataRowVersion.Current]);
		}

		[Fact]
		public void ARefusedFigureKeyIsGivenBackByEscapeAndTheDocumentSaves()
		{
			List<string> shown;
			DataGridView view = TypeF1OverF2sKey(out shown);
			// Refused; Escape gives F2 back.
			Assert.Single(shown);
			// Escape cancels the edit, the cell shows F2 again and the save goes through without
			// messages.
			Call(view, "ProcessDialogKey", Keys.Escape);
			Assert.Equal("F2", view.Rows[1].Cells["FigureKey"].FormattedValue);
			Assert.Empty(Run("FileSave"));
			// A later save stores a name typed over.
			view.CurrentCell = view.Rows[1].Cells["Name"];
			Assert.True(view.BeginEdit(true));
			view.EditingControl.Text = "Kennzahl Zwei";
			Call(view, "ProcessDialogKey", Keys.Enter);
			Assert.Empty(Run("FileSave"));
			PlantDocument saved = Saved();
			Assert.Equal("Kennzahl Zwei", saved.Figure.FindByFigureKey("F2").Name);
		}

		[Fact]
		public void ARefusedFigureKeyLeftInTheGridIsNotSavedAndLaterSavesWork()
		{
			List<string> shown;
			DataGridView view = TypeF1OverF2sKey(out shown);
			// Refused, and refused again by FileSave, which saves the stored F2.
			Assert.Single(shown);
			Func<IEnumerable<string>> savedKeys = () => Saved().Figure.Cast<PlantDocumentData.FigureRow>().Select(f => f.FigureKey).OrderBy(k => k);
			// The save brings the refusal once more but stores F1 and F2 as held in the table,
			// while the grid still shows F1.
			Assert.Single(Run("FileSave"));
			Assert.Equal(new[] { "F1", "F2" }, savedKeys());
			Assert.Equal("F1", view.Rows[1].Cells["FigureKey"].FormattedValue);
			// The key corrected in the grid, a later save stores it.
			Assert.True(view.BeginEdit(true));
			view.EditingControl.Text = "F3";
			Call(view, "ProcessDialogKey", Keys.Enter);
			// With the key corrected to F3 the save has no messages, and the database holds F1 and
			// F3.
			Assert.Empty(Run("FileSave"));
			Assert.Equal(new[] { "F1", "F3" }, savedKeys());
		}

		[Fact]
		public void AnUntouchedNewRowOfTheFigurePageIsNotSaved()
		{
			doc.Figure.FindByFigureKey("F1").LayerKey = "L1";
			Assert.Empty(Run("ShowFiguresView"));
			DataGridView view = View(Field<Janus.Windows.GridEX.GridEX>(Field<Control>(app.Panels.ContentPanel.SelectedDocumentPage, "_plantFigure"), "grid"));
			view.Focus();
			// The new row only gets the current cell; nothing is typed into it.
			view.CurrentCell = view.Rows[view.NewRowIndex].Cells["FigureKey"];
			Assert.Empty(Run("FileSave"));
			PlantDocument saved = Saved();
			Assert.Equal(new[] { "F1" }, saved.Figure.Cast<PlantDocumentData.FigureRow>().Select(f => f.FigureKey));
		}

		[Fact]
		public void TheFigurePagesTypeColumnShowsTheTypesText()
		{
			doc.Figure.FindByFigureKey("F1").LayerKey = "L1";
			Assert.Empty(Run("ShowFiguresView"));
			Janus.Windows.GridEX.GridEX grid = Field<Janus.Windows.GridEX.GridEX>(Field<Control>(app.Panels.ContentPanel.SelectedDocumentPage, "_plantFigure"), "grid");
			Assert.Equal("Measured", View(grid).Rows[0].Cells["FigureType"].FormattedValue);
		}

		[Fact]
		public void FiguresAreCalculatedForThePeriodAndAllPeriodsAndTheirSourceIsShown()
		{
			// Success is told in a message (the resource text the program ships).
			Assert.Equal(new[] { StringResources.MsgCalcSeletedPeriod }, Run("CalculateFigures"));
			// 2 × (1 + 2 + 3) = 12 for the selected period.
			Assert.Equal(12d, doc.GetFigureValue("F1", doc.SelectedPeriodRow.PeriodId));

			doc.Figure.FindByFigureKey("F1").SourceCode = "return Sum(\"P1\") * 3;";
			Assert.Equal(new[] { StringResources.MsgCalcAllPeriods }, Run("CalculateAllFigures"));
			// With the formula changed to × 3, the recalculation gives 3 × 6 = 18.
			Assert.Equal(18d, doc.GetFigureValue("F1", doc.SelectedPeriodRow.PeriodId));

			ViewSourceCodeForm source = null;
			// The step keeps the form. Drive closes only modal forms, so the test closes this one
			// itself.
			Run("ShowSourceCode", On<ViewSourceCodeForm>(f => source = f));
			Assert.Contains("CalcFigure_F1", source.txtSource.Text);
			source.Close();
		}
		[Fact]
		public void AFigureWithoutSourceCodeYetDoesNotStopTheOtherFiguresBeingCalculated()
		{
			// F2 is added without SourceCode; the run still reports success and F1 still gets 12.
			doc.Figure.AddFigureRow(Set(doc.Figure.NewFigureRow(), r => { r.FigureKey = "F2"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F2"; }));
			Assert.Equal(new[] { StringResources.MsgCalcSeletedPeriod }, Run("CalculateFigures"));
			Assert.Equal(12d, doc.GetFigureValue("F1", doc.SelectedPeriodRow.PeriodId));
		}
		[Fact]
		public void ParamsPeriodsAndLayersAreEditedInTheirDialogsAndSaved()
		{
			// The program reads its RB13 template from its own folder; the runner's folder is another.
			MellerenApplication.Current.GetType().GetField("rb13Template", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, LoadRB13Template());
			// A parameter of the list in another unit than the list's: the RB13 update gives it the list's.
			doc.Param.AddParamRow(Set(doc.Param.NewParamRow(), r => { r.ParamKey = "Q_Zu"; r.ParamGroupKey = "G1"; r.Position = 2; r.Name = "Zulauf"; r.ParamUnit = "l/s"; r.ParamType = "System.Double"; }));
			// Counted after Q_Zu is added, so the expected +1 is the param added through
			// EditParamForm.
			int paramCount = doc.Param.Count;
			List<string> shown = Run("EditParamDefinition", On<EditParamsForm>(f =>
			{
				Drive(() => Click(f, "btnAdd_Click"), On<EditParamForm>(p => Click(p, "btnOK_Click")));
				Drive(() => Click(f, "btnRB13Update_Click"), On<UpdateParamsForm>(u => { Click(u, "btnAll_Click"); Click(u, "btnOK_Click"); }));
				Click(f, "btnOK_Click");
			}));
			// The dialogs may show messages, but none of them may be an error window.
			Assert.False(shown.Any(m => m.StartsWith("Fehler")), string.Join("\n", shown));
			Assert.Equal(paramCount + 1, doc.Param.Count);
			// After OK the document is no longer modified, and Saved below finds the changes in
			// the database.
			Assert.False(doc.IsModified);

			int periods = doc.Period.Count;
			Run("EditPeriods", On<EditPeriodsForm>(f => { Call(f, "AddPeriod"); Click(f, "btnOK_Click"); }));
			Assert.Equal(periods + 1, doc.Period.Count);
			Run("EditLayers", On<EditLayersForm>(f =>
			{
				Call(f, "NewLayer");
				Field<Control>(f, "txtKey").Text = "L2";
				Field<Control>(f, "txtName").Text = "Schlamm";
				Call(f, "ApplyLayer");
				Click(f, "btnOK_Click");
			}));
			Assert.NotNull(doc.Layer.FindByLayerKey("L2"));

			PlantDocument saved = Saved();
			Assert.Equal(paramCount + 1, saved.Param.Count);
			// The RB13 update has replaced Q_Zu's unit "l/s" with the list's unit.
			Assert.Equal("m³", saved.Param.FindByParamKey("Q_Zu").ParamUnit);
			Assert.Equal(periods + 1, saved.Period.Count);
			Assert.Equal("Schlamm", saved.Layer.FindByLayerKey("L2").Name);
		}

		[Fact]
		public void ThePeriodsDialogAddsTheProposedNextMonthWhenAddIsClickedRightAfterOpening()
		{
			// With the 2020 period the last day is 2020-12-31, so the proposal starts on
			// 2021-01-01.
			DateTime next = doc.Period.Cast<PlantDocumentData.PeriodRow>().Max(p => p.LastDay).AddDays(1);
			Run("EditPeriods", On<EditPeriodsForm>(f => { Call(f, "AddPeriod"); Click(f, "btnOK_Click"); }));
			PlantDocumentData.PeriodRow added = doc.Period.Cast<PlantDocumentData.PeriodRow>().OrderBy(p => p.FirstDay).Last();
			Assert.Equal(next, added.FirstDay);
			// It ends one month later minus a day: 2021-01-01 → 2021-01-31.
			Assert.Equal(next.AddMonths(1).AddDays(-1), added.LastDay);
		}

		[Fact]
		public void ALayerWithAnEmptyNameIsStoredAfterTheValidatorsWarningIsAgreedTo()
		{
			List<string> shown = Run("EditLayers", On<EditLayersForm>(f =>
			{
				Call(f, "NewLayer");
				Field<Control>(f, "txtKey").Text = "L2";
				Call(f, "ApplyLayer");
				Click(f, "btnOK_Click");
			}));
			// The layer gets no name; the single warning is agreed to by Drive, and the layer is
			// stored with an empty name.
			Assert.StartsWith("Der Name der Ebene darf nicht kürzer als 3 Zeichen sein.", Assert.Single(shown));
			Assert.Equal("", doc.Layer.FindByLayerKey("L2").Name);
		}

		private static RB13Data LoadRB13Template()
		{
			RB13Data data = new RB13Data();
			// Reads the sheet "Betriebsdaten" of RB13Params.xls from the folder of the program's
			// assembly.
			new Melleren.DataExchange.Default.RB13Import(data).ImportFromRB13List(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "RB13Params.xls"), "Betriebsdaten");
			return data;
		}

		[Fact]
		public void ASludgeReportIsAddedAfterItsParamsAreCreated()
		{
			DateTime day = new DateTime(2020, 5, 4);
			List<string> shown = Run("EditSludgeReport", On<SludgeReportForm>(f =>
			{
				Drive(() => Click(f, "btnNew_Click"), On<SelectDateForm>(d => { d.Calendar.SetDate(day); d.DialogResult = DialogResult.OK; }));
				Assert.Equal(day, f.CurrentReport.Date);
				// Without the dry matter the report is refused.
				Assert.False(f.ApplyChanges());
				Field<Janus.Windows.GridEX.EditControls.NumericEditBox>(f, "neTsPercentFs").Value = 25d;
				Assert.Equal(25d, f.CurrentReport.TsPercentFs);
				// The question to create the missing sludge report params is answered Yes by
				// Drive.
				Assert.True(f.ApplyChanges());
			}));
			// The question to create the missing params was agreed to; the document is saved.
			Assert.Contains(shown, m => m.StartsWith("Parameter für Klärschlammgutachten"));
			Assert.Contains(shown, m => m.StartsWith("Ungültige Angaben im Klärschlammgutachten"));
			Assert.True(doc.CheckSludgeParams());
			Assert.Equal(SludgeReportSystem.KSG_Nges_Name, doc.Param.FindByParamKey(SludgeReportSystem.KSG_Nges).Name);
			Assert.False(doc.IsModified);
			SludgeReportSystem reports = new SludgeReportSystem(Permissions.Current);
			// A new SludgeReportSystem loads the reports from the database, so the report dated
			// 2020-05-04 must have been stored.
			reports.LoadReports(doc.SourcePath, doc.Key);
			Assert.True(reports.Reports.Values.Any(r => r.Date == day));
		}

		[Fact]
		public void RecordedValuesAreExportedAndALightDatabaseIsMade()
		{
			string csv = Path.Combine(dir, "Betriebsdaten_2020.csv");
			List<string> exported = null;
			Run("DefaultExport", On<DefaultExportForm>(f =>
			{
				exported = Drive(() => Click(f, "btnExportRecValues_Click"), On<Form>(d => ChooseFile(d, csv)));
				// Export runs on a background worker. Events are pumped for up to 100 × 50 ms,
				// about 5 seconds, until it is no longer busy.
				for (int i = 0; i < 100 && Field<System.ComponentModel.BackgroundWorker>(f, "bgWorker").IsBusy; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
			}));
			// On failure, the messages of the export step show why no file was written.
			Assert.True(File.Exists(csv), string.Join(" | ", exported));
			Assert.Contains("P1", File.ReadAllText(csv));

			List<string> shown = Run("LeExportDatabase", On<ExportLightDbForm>(f =>
			{
				Field<Control>(f, "txtBackupDir").Text = dir;
				Click(f, "btnBackup_Click");
			}));
			// The backup goes into the test folder, and the text of the success box is checked.
			Assert.Contains("Die melleRen Light Datenbank wurde erstellt!", shown);
		}
		[Fact]
		public void AChartIsExportedAndImportedAgainFromTheChartPage()
		{
			// The chart is added only to the open document before the chart view is shown.
			PlantDocumentData.ChartRow chart = doc.Chart.NewChartRow();
			chart.ChartKey = "USR-C1";
			chart.Name = "Zufluss";
			chart.IsSystem = false;
			chart.Bindings = new Melleren.Common.Data.ChartBindingData().SaveAsXmlString();
			doc.Chart.AddChartRow(chart);
			Run("ShowChartView");
			TreeView tree = Field<TreeView>(app.Panels.PropertyPanel.ChartPropertyPage, "chartTree");
			Func<TreeNodeCollection, TreeNode> find = null;
			// Depth-first search of the chart tree for the node tagged USR-C1, the first match in
			// tree order.
			find = nodes => nodes.Cast<TreeNode>().Select(n => "USR-C1".Equals(n.Tag) ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
			tree.SelectedNode = find(tree.Nodes);

			string file = Path.Combine(dir, "zufluss.chart");
			Assert.Empty(Run("ChartExport", On<Form>(d => ChooseFile(d, file))));
			Assert.True(File.Exists(file));

			// The row is deleted, so the import has to bring USR-C1 back from the exported file.
			chart.Delete();
			Run("ChartImport", On<Form>(d => ChooseFile(d, file)));
			Assert.Equal("Zufluss", doc.Chart.FindByChartKey("USR-C1").Name);
		}
	}
}
