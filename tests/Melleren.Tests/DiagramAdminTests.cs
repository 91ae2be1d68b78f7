using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Command;
using Melleren.Common;
using Melleren.Common.Data;
using Melleren.DataAccess;
using Melleren.Documents;
using Melleren.Facade;
using Melleren.Facade.Diagram;
using Melleren.Panels;
using Melleren.Properties;
using ZenlaRen.Diagram;
using Xunit;
using static Melleren.Tests.TestUtil;

namespace Melleren.Tests
{
	/// <summary>
	/// The diagram commands, the admin dialogs, the wizard and the panels of the main window,
	/// through CmdBase.ExecuteFromKey (or the form a command opens, driven through its own
	/// handlers), behind a logon on permission data the test builds, on a plant in a database
	/// file the test creates (SQL Server Compact stand-in) opened in the main window.
	/// </summary>
	public class DiagramAdminTests : IDisposable
	{
		private readonly string dir;
		private readonly Guid plant = Guid.NewGuid();
		private readonly DataSourcePath path;
		private readonly Permissions perms;
		private readonly MellerenApplication app;
		private readonly MainForm mainForm;
		private readonly UiPlantDocument doc;

		private static readonly SymbolLibrary.Symbol Basin = new SymbolLibrary.Symbol
		{
			BaseType = typeof(EnergySymbol).FullName, KeyPrefix = "B", Name = "Becken", DefaultSize = new SizeF(30, 20),
			Properties = new[] { new SymbolLibrary.Property { PropertyKey = "Text", Name = "Text", PropValue = "Becken", PropType = "System.String" } },
		};
		private static readonly SymbolLibrary.Link Flow = new SymbolLibrary.Link
		{
			BaseType = "Melleren.Facade.Diagram.FlowLink", KeyPrefix = "Q", Name = "Fluss", Properties = new SymbolLibrary.Property[0],
		};

		public DiagramAdminTests()
		{
			dir = Path.Combine(Path.GetTempPath(), "melleren-diag-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			path = new DataSourcePath(DataSourceType.SqlServerCe, "Data Source=" + Path.Combine(dir, "plants.sdf"));
			DataAccessBase.GetDataAccessLayer(path, false).CreateSchema();
			Settings.Default.DefDataSourceType = DataSourceType.SqlServerCe;
			Settings.Default.ConnectionString = path.Connection;
			Settings.Default.IsAutoImportEnabled = false;
			// The simple view's defaults beside the program (the test runner starts elsewhere).
			Settings.Default.SimpleFormConfig = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "SimpleView.cfg"));

			perms = BuildPermissions("adminUsers", "adminPlantDocs", "adminDatabase", "adminUiParam", "editSchema", "editFigures");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;
			SavePlant();

			// The application object as Main builds it: panels, documents, symbols and the main window.
			app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "panels", new PanelManager());
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
			SetField(typeof(MellerenApplication), app, "symbols", new SymbolLibManager());
			mainForm = new MainForm(false);
			typeof(ApplicationContext).GetProperty("MainForm").SetValue(app, mainForm);
			// The standard symbol library (its key is the one a link drawn by hand takes) as the
			// program loads it from its XML file; the symbol panel lists it.
			SymbolLibrary lib = new SymbolLibrary { Key = new Guid("f0fb7d5e-706e-4c3a-962a-ada20645bb37"), Name = "Standard", Symbols = new[] { Basin }, Links = new[] { Flow } };
			lib.Save(Path.Combine(dir, "Standard.xml"));
			app.Symbols.LoadInstalledLibraries(dir, new[] { "%LIBPATH%/Standard.xml" });
			mainForm.Tag = "main";
			mainForm.Show();
			UiPlantDocument opened = null;
			// The resource check warns that the demo template with the standard reports is not there.
			Run<Form>(() => opened = (UiPlantDocument)app.Documents.OpenDbDocument(DocumentType.UiPlant, plant), null);
			doc = opened;
			Assert.NotNull(doc);
			Application.DoEvents();
		}

		public void Dispose()
		{
			// The main window lives as long as the program and never lets go of the idle and
			// settings events; a test's window does here, so later tests do not reach it.
			Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), mainForm, "Application_Idle");
			Settings.Default.PropertyChanged -= (System.ComponentModel.PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(System.ComponentModel.PropertyChangedEventHandler), mainForm, "SettingPropertyChanged");
			mainForm.Dispose();
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// "Kläranlage Nord": the year 2020, layer L1, parameter P1, figure F1.
		/// </summary>
		private void SavePlant()
		{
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
			d.Figure.AddFigureRow(Set(d.Figure.NewFigureRow(), r => { r.FigureKey = "F1"; r.ComponentId = 0; r.IsCurrent = false; r.Name = "Kennzahl F1"; r.SourceCode = "return Sum(\"P1\") * 2;"; }));
			d.Save(false);
		}






		/// <summary>
		/// Runs the command by its key; each window of type T it opens is handed to drive (a
		/// modal one is closed after), each message box is answered with answer. Returns the
		/// messages shown.
		/// </summary>
		private static List<string> Run<T>(string key, Action<T> drive, object param = null, DialogResult answer = DialogResult.OK) where T : Form
		{
			return Run(() => CmdBase.ExecuteFromKey(key, param), drive, answer);
		}

		private static List<string> Run<T>(Action action, Action<T> drive, DialogResult answer = DialogResult.OK) where T : Form
		{
			List<string> messages = new List<string>();
			int driven = 0;
			Exception failure = null;
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
					{
						MellerenMessageBox box = f as MellerenMessageBox;
						Melleren.Framework.ExceptionInfoForm error = f as Melleren.Framework.ExceptionInfoForm;
						if (box != null && box.Visible)
						{
							messages.Add(box.Message);
							box.DialogResult = answer;
							box.Close();
						}
						else if (error != null && error.Visible)
						{
							messages.Add(error.ExceptionInfo.Exception.ToString());
							error.Close();
						}
						else if (f.Visible && f.GetType().FullName.Contains("FileDialog"))
						{
							// A file dialog is cancelled.
							messages.Add(f.GetType().Name);
							f.Close();
						}
						else if (drive != null && f is T && f.Visible && f.Tag == null)
						{
							f.Tag = "driven";
							driven++;
							try { drive((T)f); }
							catch (Exception e) { failure = failure ?? e; }
							if (f.Modal && f.Visible)
								f.Close();
						}
					}
				};
				timer.Start();
				action();
				Application.DoEvents();
			}
			if (failure != null)
				throw new Exception("Driving " + typeof(T).Name + " failed", failure);
			Assert.True(driven > 0 || typeof(T) == typeof(Form), typeof(T).Name + " was not shown; messages: " + string.Join(" | ", messages));
			return messages;
		}


		private static void Diagram(string key, object param = null, DialogResult answer = DialogResult.OK)
		{
			None(Run<Form>(key, null, param, answer));
		}

		[Fact]
		public void DiagramCommandsActOnThePlantSchema()
		{
			doc.ShowPlantSchemaView(true);
			PlantSchemaControl schema = ((PlantShemaPage)app.Panels.ContentPanel.SelectedDocumentPage).PlantSchema;
			PlantDiagram diagram = schema.Diagram;
			NShapeNode b = diagram.Symbols.AddPlantSymbol(Basin, new PointF(10, 10));
			NShapeNode b2 = diagram.Symbols.AddPlantSymbol(Basin, new PointF(80, 10));
			// A link drawn between them becomes a flow of the plant.
			NLineLink link = (NLineLink)diagram.DiagramDocument.Links.AddLine(b, b2);
			Assert.Equal(1, diagram.Links.Count);

			// The toggles switch their setting and the open schema follows it.
			Settings s = Settings.Default;
			bool grid = s.Diagram_ShowGrid, snap = s.Diagram_GridSnap, sankey = s.Diagram_ShowSankey, anchors = s.Diagram_AnchorsVisible, tips = s.Diagram_ShowTooltip;
			foreach (string key in new[] { "DiagramGridShow", "DiagramGridSnap", "DiagramShowSankey", "DiagramAnchorShow", "DiagramTooltips" })
				Diagram(key);
			Assert.Equal(!grid, schema.Document.Grid.Visible);
			Assert.Equal(!snap, schema.GridSnap);
			Assert.Equal(!sankey, diagram.ShowSankey);
			Assert.Equal(!anchors, diagram.AnchorsVisible);
			Assert.Equal(!tips, s.Diagram_ShowTooltip);
			Assert.True(CmdBase.GetFromKey("DiagramGridShow").IsChecked() != grid);

			Diagram("DiagramFlow");
			Assert.Equal(InteractivityOperation.Flow, schema.Document.Interactivity.ActiveOperation);
			Diagram("DiagramPointer");
			Assert.Equal(InteractivityOperation.Standard, schema.Document.Interactivity.ActiveOperation);

			// The zoom commands stand hidden in the menu; the diagram control zooms itself.
			foreach (string key in new[] { "DiagramZoomIn", "DiagramZoomOut", "DiagramZoomFactor" })
			{
				Assert.False(CmdBase.GetFromKey(key).IsVisible());
				Diagram(key);
			}
			Diagram("DiagramUpdate");

			// A link style goes to the selected link: through the command and from the popup.
			Action selectLink = () => diagram.DiagramDocument.Selection.Select(link, false);
			selectLink();
			Diagram("ApplyFlowStyle", LineLinkStyle.VH);
			Assert.Equal(LineLinkStyle.VH, link.Style);
			selectLink();
			object linkStyleCmd = mainForm.GetType().GetField("LinkStyle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mainForm);
			LinkStylePopup popup = (LinkStylePopup)linkStyleCmd.GetType().GetProperty("Control").GetValue(linkStyleCmd);
			popup.CreateControl();
			PictureBox tile = popup.Controls.Cast<PictureBox>().First(p => p.Name == LineLinkStyle.HV.ToString());
			Call(popup, "pict_Click", tile, EventArgs.Empty);
			Assert.Equal(LineLinkStyle.HV, link.Style);

			// The panels: the symbol panel lists the library's symbol, the property panel shows the
			// page of what is selected, the trace panel what is traced until it is cleared.
			List<IPanel> panels = Field<List<IPanel>>(app.Panels, "panels");
			Assert.Equal("Becken", panels.OfType<SymbolPanel>().Single().Controls.OfType<PictureBox>().Single().Name);
			Control linkPage = app.Panels.PropertyPanel.Controls.OfType<PlantLinkPage>().Single();
			Control symbolPage = app.Panels.PropertyPanel.Controls.OfType<PlantSymbolPage>().Single();
			Assert.True(linkPage.Visible && !symbolPage.Visible, "link page");
			diagram.DiagramDocument.Selection.Select(b2, false);
			Assert.True(symbolPage.Visible && !linkPage.Visible, "symbol page");
			Melleren.Framework.FWTrace.TraceWarning("Testmeldung");
			RichTextBox trace = Field<RichTextBox>(app.Panels.TracePanel, "rtfOutput");
			Application.DoEvents();
			Assert.Contains("Testmeldung", trace.Text);
			Diagram("TracePanelClear");
			Assert.Equal("", trace.Text);

			// Delete asks first when told so; a No keeps the selection.
			Assert.True(CmdBase.CanExecuteFromKey("DiagramDelete", null));
			Assert.Single(Run<Form>("DiagramDelete", null, true, DialogResult.No));
			Assert.Equal(2, diagram.Symbols.Count);
			Diagram("DiagramDelete");
			Assert.Equal(1, diagram.Symbols.Count);

			// The cleanup asks, then clears what no diagram uses.
			Assert.Single(Run<Form>("DiagramCleanup", null));

			foreach (string key in new[] { "DiagramGridShow", "DiagramGridSnap", "DiagramShowSankey", "DiagramAnchorShow", "DiagramTooltips" })
				Diagram(key);
			Assert.Equal(grid, s.Diagram_ShowGrid);
		}

		[Fact]
		public void TheWizardOffersTheShippedModulesAndSetsUpTheirParams()
		{
			// The modules by their names in the parameter list shipped beside the program, the
			// default ones ticked for good; two inflows counted, the inflow in m³ sums its copies.
			StartedFromBin(() => None(Run<PlantConfigWizard>("PlantConfigWizard", f =>
			{
				CheckBox inflow = Field<CheckBox>(f, "chkModule1"), highLoad = Field<CheckBox>(f, "chkModule7");
				Assert.Equal("01 - Zulauf", inflow.Text);
				Assert.True(inflow.Checked && !inflow.Enabled);
				Assert.Equal("07 - Hochlaststufe", highLoad.Text);
				Assert.True(!highLoad.Checked && highLoad.Enabled);
				highLoad.Checked = true;
				Click(f, "btnNext_Click");
				Field<Janus.Windows.GridEX.GridEX>(f, "gridCount").GetDataRows().First(r => (string)r.Cells["Key"].Value == "01-ZL").Cells["Count"].Value = 2;
				Click(f, "btnOK_Click");
				Assert.Equal(DialogResult.OK, f.DialogResult);
			})));
			Assert.Equal("Hochlaststufe", doc.ParamGroup.FindByParamGroupKey("RB130007").Name);
			Assert.Equal("RB130007", doc.Param.FindByParamKey("O2_HL").ParamGroupKey);
			Assert.Equal("RB130023", doc.Param.FindByParamKey("KSG_TS").ParamGroupKey);
			Assert.Equal("Q Zu2", doc.Param.FindByParamKey("Q_Zu_2").ColCaption);
			Assert.Equal("SumDay(Q_Zu_1,Q_Zu_2)", doc.Param.FindByParamKey("Q_Zu").Expression);
		}

		[Fact]
		public void CountsTypedIntoTheWizardSetUpTheParamCopies()
		{
			// 2 typed for the inflows, 0 for the high-load basins (held to their minimum 1).
			StartedFromBin(() => None(Run<PlantConfigWizard>("PlantConfigWizard", f =>
			{
				Field<CheckBox>(f, "chkModule7").Checked = true;
				Click(f, "btnNext_Click");
				Janus.Windows.GridEX.GridEX grid = Field<Janus.Windows.GridEX.GridEX>(f, "gridCount");
				DataGridView view = View(grid);
				view.Focus();
				foreach (string[] typed in new[] { new[] { "01-ZL", "2" }, new[] { "07-HL", "0" } })
				{
					view.CurrentCell = view.Rows[grid.GetDataRows().First(r => (string)r.Cells["Key"].Value == typed[0]).Position].Cells["Count"];
					Assert.True(view.BeginEdit(true));
					view.EditingControl.Text = typed[1];
					Call(view, "ProcessDialogKey", Keys.Enter);
				}
				Assert.Equal(1, grid.GetDataRows().First(r => (string)r.Cells["Key"].Value == "07-HL").Cells["Count"].Value);
				Click(f, "btnOK_Click");
			})));
			Assert.Equal("SumDay(Q_Zu_1,Q_Zu_2)", doc.Param.FindByParamKey("Q_Zu").Expression);
		}

		[Fact]
		public void AdminDialogsOpenOnThePlant()
		{
			List<string> failed = new List<string>();
			Action<string, Func<List<string>>> open = (key, run) =>
			{
				try { List<string> m = run(); if (m.Count > 0) failed.Add(key + ": " + string.Join(" | ", m)); }
				catch (Exception e) { failed.Add(key + ": " + e); }
			};
			open("AdminUser", () => Run<AdminUserForm>("AdminUser", f =>
			{
				// A user added in the user dialog's own editor; OK keeps the edits (the test's
				// permissions stand in memory, there is no permission file to save to).
				None(Run<EditUserForm>(() => Click(f, "btnAddUser_Click"), e =>
				{
					Field<Control>(e, "txtLoginName").Text = "schulz";
					Field<Control>(e, "txtName").Text = "Schulz";
					Field<Control>(e, "txtPassword").Text = "kw1";
					Field<Control>(e, "txtConfirm").Text = "kw1";
					Click(e, "btnOK_Click");
				}));
				Assert.Equal(2, perms.Data.User.Count);
				f.DialogResult = DialogResult.OK;
			}));
			// The schema exported to the file named in the export dialog (its success box answered).
			string diagramFile = Path.Combine(dir, "schema.dia");
			Run<ExportDiagramForm>("AdmizenlaRenExport", f =>
			{
				Field<Control>(f, "txtDiagramFile").Text = diagramFile;
				Run<Form>(() => Call(f, "StartExport"), null);
			});
			Assert.True(File.Exists(diagramFile));

			open("UiParamSetup", () => Run<EditUiParamForm>("UiParamSetup", f => { }));

			// Backup first closes the open documents (asked), saving the plant changed above (asked).
			Assert.Equal(2, Run<BackupPlantForm>("AdminBackupPlant", f => { }, null, DialogResult.Yes).Count);
			Assert.Equal(0, app.Documents.DocumentCount);
			Assert.True(failed.Count == 0, string.Join("\n", failed));
		}
	}
}
