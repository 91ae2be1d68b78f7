/*
 * Shows a plant document's entered operating data as one tab per active parameter group, each tab
 * holding one UserInputGrid, under a toolbar of period, view, export, print, clipboard, import and
 * search commands. One selected date drives the panel: the period commands and the calendar combo
 * feed SetSelectedDate, which checks the matching period command, syncs the calendar and loads
 * only the visible grid through QueryData. Other grids load when their tab is selected, using
 * their cached LoadedPeriod. An edit or import in one grid clears that cache in the others and
 * makes the document unload its recorded values. Changes to the parameter definition tables only
 * set a flag, and the tabs are rebuilt when the hosting form is next activated.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Tab;
using View = Janus.Windows.GridEX.View;

using Melleren.Common;
using Melleren.Documents;
using Melleren.Framework;
using Melleren.Facade;


namespace Melleren.UserInput
{
	/// <summary>
	/// One UserInputGrid tab per active parameter group. All tabs follow the same month or year,
	/// chosen through the period commands and the calendar combo.
	/// </summary>
	public class UserInputPanel : UserControl
	{
		/// <summary>
		/// Container for the components created in InitializeComponent, such as the command
		/// manager; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Holds the panels keyed "Status" and "Progress", which ShowStatus looks up by key.
		/// </summary>
		private Janus.Windows.UI.StatusBar.UIStatusBar uiStatusBar;
		/// <summary>
		/// Owns every command, the three command categories and the three top bars. Commands are
		/// matched by their key strings in uiCmdManager_CommandClick, GetSelectedPeriod,
		/// SetSelectedDate and UpdateCommands, so renaming a key means changing it in all of these.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommandManager uiCmdManager;
		private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
		private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
		/// <summary>
		/// The commands ending in an extra 1 are the instances placed on the command bars; each
		/// shares its key with the command of the same name without the suffix, and clicks are
		/// dispatched by key.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand Month011;
		private Janus.Windows.UI.CommandBars.UICommand Month021;
		private Janus.Windows.UI.CommandBars.UICommand Month031;
		private Janus.Windows.UI.CommandBars.UICommand Month041;
		private Janus.Windows.UI.CommandBars.UICommand Month051;
		private Janus.Windows.UI.CommandBars.UICommand Month061;
		private Janus.Windows.UI.CommandBars.UICommand Month071;
		private Janus.Windows.UI.CommandBars.UICommand Month081;
		private Janus.Windows.UI.CommandBars.UICommand Month091;
		private Janus.Windows.UI.CommandBars.UICommand Month101;
		private Janus.Windows.UI.CommandBars.UICommand Month111;
		private Janus.Windows.UI.CommandBars.UICommand Month121;
		private Janus.Windows.UI.CommandBars.UICommand Year1;
		private Janus.Windows.UI.CommandBars.UICommand Calendar1;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar2;
		private Janus.Windows.UI.CommandBars.UICommand Find1;
		private Janus.Windows.UI.CommandBars.UICommand Separator1;
		private Janus.Windows.UI.CommandBars.UICommand ViewTableView1;
		private Janus.Windows.UI.CommandBars.UICommand ViewSingleCard1;
		private Janus.Windows.UI.CommandBars.UICommand Separator2;
		private Janus.Windows.UI.CommandBars.UICommand AutoSizeHeaderAndCells1;
		private Janus.Windows.UI.CommandBars.UICommand AutoSizeHeaderOnly1;
		private Janus.Windows.UI.CommandBars.UICommand Separator3;
		private Janus.Windows.UI.CommandBars.UICommand ExcelExport1;
		private Janus.Windows.UI.CommandBars.UICommand Separator4;
		private Janus.Windows.UI.CommandBars.UICommand Print1;
		private Janus.Windows.UI.CommandBars.UICommand PrintPreview1;
		private Janus.Windows.UI.CommandBars.UICommand Separator5;
		private Janus.Windows.UI.CommandBars.UICommand ReloadData1;
		private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar3;
		private Janus.Windows.UI.CommandBars.UICommand SpsImport1;
		private Janus.Windows.UI.CommandBars.UICommand Separator6;
		private Janus.Windows.UI.CommandBars.UICommand ClipCopy1;
		private Janus.Windows.UI.CommandBars.UICommand ClipPaste1;
		private Janus.Windows.UI.CommandBars.UICommand Separator7;
		private Janus.Windows.UI.CommandBars.UICommand DeleteSelectedCells1;
		/// <summary>
		/// The commands in the PeriodCommand category. SetSelectedDate checks exactly one of them
		/// or Year, and GetSelectedPeriod reads the month number from the key suffix.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand Month01;
		private Janus.Windows.UI.CommandBars.UICommand Month02;
		private Janus.Windows.UI.CommandBars.UICommand Month03;
		private Janus.Windows.UI.CommandBars.UICommand Month04;
		private Janus.Windows.UI.CommandBars.UICommand Month05;
		private Janus.Windows.UI.CommandBars.UICommand Month06;
		private Janus.Windows.UI.CommandBars.UICommand Month07;
		private Janus.Windows.UI.CommandBars.UICommand Month08;
		private Janus.Windows.UI.CommandBars.UICommand Month09;
		private Janus.Windows.UI.CommandBars.UICommand Month10;
		private Janus.Windows.UI.CommandBars.UICommand Month11;
		private Janus.Windows.UI.CommandBars.UICommand Month12;
		/// <summary>
		/// Its Checked state is read through Year.Checked, so that year mode is kept when only the
		/// date changes.
		/// </summary>
		private Janus.Windows.UI.CommandBars.UICommand Year;
		private Janus.Windows.UI.CommandBars.UICommand Calendar;
		private Janus.Windows.UI.CommandBars.UICommand ViewTableView;
		private Janus.Windows.UI.CommandBars.UICommand ViewSingleCard;
		private Janus.Windows.UI.CommandBars.UICommand ViewCardView;
		private Janus.Windows.UI.CommandBars.UICommand ExcelExport;
		private Janus.Windows.UI.CommandBars.UICommand AutoSizeHeaderAndCells;
		private Janus.Windows.UI.CommandBars.UICommand AutoSizeHeaderOnly;
		private Janus.Windows.UI.CommandBars.UICommand Print;
		private Janus.Windows.UI.CommandBars.UICommand PrintPreview;
		private Janus.Windows.UI.CommandBars.UICommand ClipCopy;
		private Janus.Windows.UI.CommandBars.UICommand ClipPaste;
		private Janus.Windows.UI.CommandBars.UICommand SpsImport;
		private Janus.Windows.UI.CommandBars.UICommand ReloadData;
		private Janus.Windows.UI.CommandBars.UICommand Find;
		private Janus.Windows.UI.CommandBars.UICommand DeleteSelectedCells;
		/// <summary>
		/// Each page holds a single UserInputGrid at Controls[0]. A page's index is also the
		/// PageIndex carried in search results.
		/// </summary>
		private Janus.Windows.UI.Tab.UITab tabStrip;
		/// <summary>
		/// Source of the current date. Period calculations read its Value, and SetSelectedDate
		/// writes it.
		/// </summary>
		private Janus.Windows.CalendarCombo.CalendarCombo cboCalendar;
		private Janus.Windows.UI.CommandBars.UICommand EditSludgeReport;
		private Janus.Windows.UI.CommandBars.UICommand EditSludgeReport1;
		private Janus.Windows.UI.CommandBars.UICommand DefaultExport1;
		private Janus.Windows.UI.CommandBars.UICommand DefaultExport;
		
		/// <summary>
		/// Document whose parameter tables are watched and whose recorded values are unloaded after
		/// edits. It is also passed to every grid.
		/// </summary>
		Melleren.Documents.UiPlantDocument m_Doc;
		private GridEXPrintDocument m_PrintDocument;
		bool m_AllowPaste = false;
		/// <summary>
		/// Created on first access through the FindParamForm property, then reused:
		/// ToggleFindDialog only hides and shows it.
		/// </summary>
		private FindParamForm m_FindParamForm = null;
		/// <summary>
		/// Set by ParamDefinitionChanged and cleared by ParentForm_Activated just before the
		/// rebuild.
		/// </summary>
		private bool m_ParamdefChanged = false;
		/// <summary>
		/// When true, UpdateCommands hides the three view-mode commands.
		/// </summary>
		private bool m_SimpleView = false;
		
		/// <summary>
		/// InitializeComponent must run first, because InitTabPages and UpdateCommands use the tab
		/// strip and the command manager it creates.
		/// </summary>
		internal UserInputPanel(UiPlantDocument doc)
		{
			InitializeComponent();
			
			m_Doc = doc;
			// The tabs are built before the events are subscribed, so the date set at the end of
			// InitTabPages does not pass through cboCalendar_ValueChanged.
			InitTabPages();
			SubscribeEvents();
			// Paste is shown only to users who may edit the schema; UpdateCommands below then
			// enables or disables it.
			AllowPaste = Permissions.Current.EditSchema;
			UpdateCommands();

			this.Text = "Betriebsdaten | " + m_Doc.PlantName;
		}

		/// <summary>
		/// Every handler added here is removed, one for one, in UnSubscribeEvents, so a new
		/// subscription needs its counterpart there as well.
		/// </summary>
		private void SubscribeEvents()
		{
			// Any committed change to parameters, groups or their UI assignment marks the tabs for
			// rebuilding.
			m_Doc.Param.RowChanging += new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.ParamGroup.RowChanging += new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.UiParam.RowChanging += new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.UiParamGroup.RowChanging += new DataRowChangeEventHandler(ParamDefinitionChanged);
			// A change of the locked date reloads the current grid through DoReloadData.
			m_Doc.LockedDateChanged += new EventHandler(LockedDateChanged);
			// The calendar handlers route date changes into SetSelectedDate and switch the up/down
			// step while the dropdown is open.
			cboCalendar.ValueChanged += new EventHandler(cboCalendar_ValueChanged);
			cboCalendar.DroppingDown += new CancelEventHandler(cboCalendar_DroppingDown);
			cboCalendar.CloseUp += new EventHandler(cboCalendar_CloseUp);
			Melleren.Properties.Settings.Default.PropertyChanged += new PropertyChangedEventHandler(Default_PropertyChanged);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// The handlers go on the hosting form. FormClosed is where the document, calendar and
			// settings subscriptions are released.
			if (this.ParentForm != null) {
				this.ParentForm.Activated += new System.EventHandler(ParentForm_Activated);
				this.ParentForm.FormClosed += new System.Windows.Forms.FormClosedEventHandler(ParentForm_FormClosed);
			}
			base.OnParentChanged (e);
		}

		private void ParentForm_Activated(object sender, EventArgs e)
		{
			// Rebuilding waits until the hosting form is activated again. The flag is cleared
			// first, so one rebuild covers all definition changes made in the meantime.
			if (m_ParamdefChanged) {
				m_ParamdefChanged = false;
				InitTabPages();
			}
		}

		/// <summary>
		/// Closing the hosting form is the point where the subscriptions made in SubscribeEvents
		/// are removed.
		/// </summary>
		private void ParentForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			UnSubscribeEvents();
		}

		/// <summary>
		/// Removing with a new delegate works, because delegates to the same method on the same
		/// instance compare equal.
		/// </summary>
		private void UnSubscribeEvents()
		{
			m_Doc.Param.RowChanging -= new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.ParamGroup.RowChanging -= new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.UiParam.RowChanging -= new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.UiParamGroup.RowChanging -= new DataRowChangeEventHandler(ParamDefinitionChanged);
			m_Doc.LockedDateChanged -= new EventHandler(LockedDateChanged);
			cboCalendar.ValueChanged -= new EventHandler(cboCalendar_ValueChanged);
			cboCalendar.DroppingDown -= new CancelEventHandler(cboCalendar_DroppingDown);
			cboCalendar.CloseUp -= new EventHandler(cboCalendar_CloseUp);
			// Settings.Default is shared across the application; leaving this handler attached
			// would keep the panel reachable after its form closes.
			Melleren.Properties.Settings.Default.PropertyChanged -= new PropertyChangedEventHandler(Default_PropertyChanged);
		}

		private void ParamDefinitionChanged(object sender, DataRowChangeEventArgs e)
		{
			// Once the flag is set, further row events are ignored until the rebuild clears it.
			if(m_ParamdefChanged)	
				return;
			
			// RowChanging with Commit fires before AcceptChanges, so RowState still shows whether
			// the row was added, modified or deleted. Commits of unchanged rows do not trigger a
			// rebuild.
			if(e.Action == DataRowAction.Commit && e.Row.RowState != DataRowState.Unchanged)
				m_ParamdefChanged = true;
		}
		
		protected override void OnLoad(EventArgs e)
		{
			// Setting the calendar raises ValueChanged, which selects the date and loads the
			// current grid.
			cboCalendar.Value = DateTime.Now;
		}
		
		/// <summary>
		/// Builds the tab pages from scratch. On a rebuild it shows a notice, keeps the date
		/// selected before, detaches the old grids, and finally applies the date and the period
		/// mode again.
		/// </summary>
		private void InitTabPages()
		{
			// Default date when there is no current grid or when that grid has no selected row.
			DateTime selectDate = DateTime.Now;
			
			if(tabStrip.TabPages.Count > 0) //Nicht beim ersten Mal ausführen
				ShowReInitMessage();
			
			// Drawing stays suspended while pages are removed and added. The finally block resumes
			// it even if building a grid throws.
			try {
				FormUtil.SuspendDrawing(tabStrip);
				// The current grid's date is read before its page is removed, so the rebuilt pages
				// open on the same day.
				if(tabStrip.TabPages.Count > 0) {
					UserInputGrid grid = GetCurrentGrid();
					if(grid != null) 	
						selectDate = (grid.GetSelectedDate() != DateTime.MinValue) ? (DateTime)grid.GetSelectedDate() : selectDate;
					RemoveAllPages();
				}
				
				View viewMode = View.TableView;
				// One tab per active parameter group, in Position order. Every page holds exactly
				// one UserInputGrid as Controls[0], and the casts elsewhere rely on this.
				foreach (DataRow row in m_Doc.UiParamGroup.Select("IsActive = 1", "Position"))
				{
					PlantDocumentData.UiParamGroupRow grpRow = (PlantDocumentData.UiParamGroupRow)row;
					
					// The group name becomes the tab caption, which ExportToExcel later hands to
					// the grid's export.
					UITabPage pg = new UITabPage(grpRow.Name);
					tabStrip.TabPages.Add(pg);
					UserInputGrid grid = new UserInputGrid(m_Doc);
					grid.HideModuleRow = Melleren.Properties.Settings.Default.UserInputGridHideModuleRow;
					// The last grid's view mode drives the view command checks. With no active
					// group, the table view stays checked.
					viewMode = grid.ViewMode;
					grid.UiParamGroup = grpRow;
					grid.Dock = DockStyle.Fill;
					pg.Controls.Add(grid);
					
					// Connects the grid's events to this panel; RemoveAllPages detaches them again
					// on the next rebuild.
					SubcribeGridExents(grid);
				}
				
				UpdateViewCommands(viewMode);
			}
			finally {
				FormUtil.ResumeDrawing(tabStrip);
			}
			
			// Keeps year mode if it was checked, and loads the data for the selected tab.
			SetSelectedDate(selectDate, Util.ToBool(Year.Checked));
		}
		
		/// <summary>
		/// Tells the user that the worksheets are about to be rebuilt after a change to the
		/// parameter definition or assignment.
		/// </summary>
		private void ShowReInitMessage()
		{
                    MellerenApplication.ShowInfo("Parameter wurde geändert!\r\nDie Parameterdefinition bzw. Parameterzuordnung wurde geändert. Die Arbeitsblätter müssen neu aufgebaut werden.", HelpId.NoHelpAvailiable, this);
		}
		
		/// <summary>
		/// Detaches this panel from every grid before the pages are cleared, so the old grids no
		/// longer raise selection or data events into the panel.
		/// </summary>
		private void RemoveAllPages()
		{
			foreach(UITabPage pg in tabStrip.TabPages)
				this.UnsubcribeGridExents(((UserInputGrid)pg.Controls[0]));

			tabStrip.TabPages.Clear(); 
		}
		
		/// <summary>
		/// The three grid events drive, in turn, the status line, date synchronisation and the
		/// invalidation of the other grids.
		/// </summary>
		private void SubcribeGridExents(UserInputGrid grid)
		{
			grid.CurrentCellChanged += new System.EventHandler(grid_CurrentCellChanged);
			grid.SelectionChanged +=new EventHandler(grid_SelectionChanged);
			grid.DataChanged += new EventHandler(grid_DataChanged);
		}

		private void UnsubcribeGridExents(UserInputGrid grid)
		{
			grid.CurrentCellChanged -= new System.EventHandler(grid_CurrentCellChanged);
			grid.SelectionChanged -=new EventHandler(grid_SelectionChanged);
			grid.DataChanged -= new EventHandler(grid_DataChanged);
		}
		
		/// <summary>
		/// Setting it refreshes the commands at once, so the view-mode buttons appear or disappear
		/// right away.
		/// </summary>
		public bool SimpleView {
			get { return m_SimpleView;}
			set {m_SimpleView = value; UpdateCommands();}
		}

		/// <summary>
		/// Controls only the visibility of the paste command. UpdateCommands sets its Enabled
		/// state, and uiCmdManager_CommandClick checks this value again before pasting.
		/// </summary>
		private bool AllowPaste
		{
			get { return m_AllowPaste;}
			set {
				m_AllowPaste = value;
				ClipPaste.Visible = Util.ToIhBool(value);
			}
		}

		/// <summary>
		/// Created once and reused, so its settings persist between prints. Margins are in
		/// hundredths of an inch, so 39 is about one centimetre.
		/// </summary>
		private GridEXPrintDocument PrintDocument
		{
			get {
				if(m_PrintDocument == null)
				{
					m_PrintDocument = new GridEXPrintDocument();
                    m_PrintDocument.DefaultPageSettings.Landscape = true;
					m_PrintDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(39,39,39,39);
					m_PrintDocument.ExpandFarColumn = true;
					m_PrintDocument.FooterDistance = 30;
					
				}
				return m_PrintDocument;
			}
		}
		private UserInputGrid GetCurrentGrid()
		{
			// A selected tab that holds no UserInputGrid yields null, which callers treat as
			// nothing to do.
			if(tabStrip.SelectedTab == null || tabStrip.SelectedTab.Controls.Count < 1)
				return null;
				
			if(!(tabStrip.SelectedTab.Controls[0] is UserInputGrid))
				return null;
				
			return (UserInputGrid)tabStrip.SelectedTab.Controls[0];
		}

		/// <summary>
		/// Accepts null, so callers can pass the result of GetCurrentGrid directly.
		/// </summary>
		private void FocusGrid(UserInputGrid grid)
		{
			if(grid != null)
				grid.Focus();
		}
		
		private void FocusGrid()
		{
			FocusGrid(GetCurrentGrid());
		}

		private void SetSelectedGridPeriod(Period p)
		{
			// Nothing happens without a selected tab or with an empty period.
			if(tabStrip.SelectedTab == null || p == Period.Empty)
			{
				return;
			}
			((UserInputGrid)tabStrip.SelectedTab.Controls[0]).SetSelectedPeriod(p);
		}
		
		/// <summary>
		/// Shows the current grid's column information or clears the message. Progress 0 also hides
		/// the bar and resets the cursor.
		/// </summary>
		private void UpdateStatusLine()
		{
			UserInputGrid currentGrid = GetCurrentGrid();
			string statusInfo = (currentGrid != null) ? currentGrid.GetCurrentColumnInfoLine() : string.Empty;
			if(string.IsNullOrEmpty(statusInfo))
				ShowStatus(string.Empty, 0); //Statuszeile löschen
			else
				ShowStatus(statusInfo, 0);    
		}

		/// <summary>
		/// Every grid except current loses its cached period, and current keeps its own. Passing
		/// null clears all grids.
		/// </summary>
		private void ResetLoadedPeriod(UserInputGrid current)
		{
			foreach(UITabPage pg in tabStrip.TabPages)
			{
				UserInputGrid grid = (UserInputGrid)pg.Controls[0];
				if(grid != current)
					grid.LoadedPeriod = null;
			}
		}
		
		/// <summary>
		/// After a load, the columns are auto-sized with headers and cell contents (false), so a
		/// freshly loaded grid fits its data.
		/// </summary>
		private void QueryData(UserInputGrid grid, Period p)
		{
			if(grid == null)
				return;
			
			// ResetLoadedPeriod clears LoadedPeriod so that this check reloads the grid the next
			// time it is shown.
			if(grid.LoadedPeriod != p)
			{
				LoadData(grid, p);
				grid.AutoSizeColumns(false);
			}
			
		}
		
		/// <summary>
		/// True only while grid.LoadData runs; grid_SelectionChanged reads it.
		/// </summary>
		bool inLoadData = false;
		/// <summary>
		/// Shows a half-full progress bar with a message, which also sets the wait cursor through
		/// ShowStatus. Load errors are shown to the user and not rethrown, so callers carry on with
		/// whatever the grid holds.
		/// </summary>
		private void LoadData(UserInputGrid grid, Period period)
		{
			ShowStatus("Daten aus Datenbank laden..", 0.5);
			try
			{
				// Suppresses grid_SelectionChanged while rows are replaced during loading.
				inLoadData = true;
				grid.LoadData(period);
			}
			catch(Exception ex)
			{
                            MellerenApplication.ShowException("Fehler beim Laden der Daten!", ex);
			}
			finally
			{
				inLoadData = false;
			}
			// Also runs after a failed load, so the wait cursor and progress bar are reset.
			ClearStatus();
		}
		
		/// <summary>
		/// Re-entry flag for SetSelectedDate, reset in its finally block.
		/// </summary>
		bool inSetSelectedDate = false;
		private void SetSelectedDate(DateTime dt, bool selYear)
		{
			// Guards against re-entry: setting cboCalendar.Value below raises ValueChanged, which
			// calls back here.
			if(inSetSelectedDate)
				return;
			try {
				// Drops the time of day, so the calendar and the row comparisons work on whole
				// days; DateTime.Now from the callers becomes midnight of today.
				dt = dt.Date;
				inSetSelectedDate = true;
				// Exactly one period command ends up checked: Year in year mode, otherwise the one
				// whose key ends in the two-digit month. For example, a date in March gives "03"
				// and checks Month03. Calendar is outside this category and stays untouched.
				Janus.Windows.UI.CommandBars.UICommandCategory cat = uiCmdManager.Categories["PeriodCommand"];
				foreach(UICommand cmd in uiCmdManager.Commands.GetCommandsByCategory(cat))
				{
					if(selYear )
						cmd.Checked = Util.ToIhBool(cmd.Key == "Year");
					else
						cmd.Checked = Util.ToIhBool(cmd.Key.EndsWith(dt.Month.ToString("00")));
				}
				// Writing the calendar raises ValueChanged, which returns at once because the flag
				// is set.
				if (cboCalendar.Value != dt) 
					cboCalendar.Value = dt;
					
				UserInputGrid grid = GetCurrentGrid();
				Period p = GetSelectedPeriod();
				if (grid != null) {
					
					// The selected date and the scroll position are captured before QueryData,
					// which may replace the rows.
					DateTime selectedDate = grid.GetSelectedDate();
					int prevPos = grid.VerticalScrollPosition;
					QueryData(grid, p);
					FocusGrid(grid);
					// A selection past CalcRowStartDate is selected again after loading. Otherwise
					// the row for the calendar date is selected when it differs from the current
					// one.
					if(selectedDate > RecordedValueTable.CalcRowStartDate) 
						grid.SelectRow(selectedDate);
					else if (grid.GetSelectedDate() != cboCalendar.Value) 
						grid.SelectRow(cboCalendar.Value);
					// Loading and selecting can scroll the grid, so the saved position is put
					// back.
					grid.VerticalScrollPosition = prevPos;
					
				}
			}
			finally { inSetSelectedDate = false;}
		}
		
		private Period GetSelectedPeriod()
		{
			// With no checked period command, the month of the calendar date is used. Month02 in a
			// leap year yields the 1st to the 29th; Year yields the whole calendar year.
			DateTime dt = cboCalendar.Value.Date;
			
			UICommand peridCmd = FindCheckedPeriodCommand();
			if(peridCmd == null)
			{
				DateTime selDay = new DateTime(dt.Year, dt.Month, 1);
				// AddMonths(1).AddDays(-1) gives the last day of the month, for example 1 April to
				// 30 April.
				return new Period(selDay, selDay.AddMonths(1).AddDays(-1));
			}
			if(peridCmd.Key.StartsWith("Month"))
			{
				// "Month07" gives 7.
				int nMonth = Convert.ToInt32(peridCmd.Key.Substring("Month".Length));
				DateTime selDay = new DateTime(dt.Year, nMonth, 1);
				return new Period(selDay, selDay.AddMonths(1).AddDays(-1));
			}
			else if(peridCmd.Key == "Year")
			{
				DateTime selDay = new DateTime(dt.Year, 1, 1);
				return new Period(selDay, selDay.AddYears(1).AddDays(-1));
			}
			// A checked key that is neither a month nor Year yields a default Period.
			return new Period();
		}
		
		/// <summary>
		/// Returns the first checked command of the PeriodCommand category in collection order, or
		/// null when none is checked.
		/// </summary>
		private UICommand FindCheckedPeriodCommand()
		{
			Janus.Windows.UI.CommandBars.UICommandCategory cat = uiCmdManager.Categories["PeriodCommand"];
			foreach(UICommand cmd in uiCmdManager.Commands.GetCommandsByCategory(cat))
			{
				if(Util.ToBool(cmd.Checked))
					return cmd;
			}
			return null;
		}

		private void UserInputForm_Load(object sender, EventArgs e)
		{
			AutoSizeColumns(true);
		}
		
		/// <summary>
		/// Passes a date picked in a grid on to the calendar and the period commands. In month
		/// mode, selecting a row dated 3 May checks Month05 and loads May; in year mode, Year stays
		/// checked.
		/// </summary>
		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			if(inLoadData)
				return;
			UserInputGrid grid = (UserInputGrid)sender;
                        DateTime dt = (DateTime)grid.GetSelectedDate();
			// MinValue means no date is selected. Rows dated at or after CalcRowStartDate never
			// move the calendar or the period.
			if(dt == DateTime.MinValue || dt >= RecordedValueTable.CalcRowStartDate)
				return;
			// Detached while the date is applied, because SetSelectedDate selects a row itself and
			// would raise this handler again.
			grid.SelectionChanged -=new EventHandler(grid_SelectionChanged);
			SetSelectedDate(dt, Util.ToBool(Year.Checked));
			grid.SelectionChanged +=new EventHandler(grid_SelectionChanged);
		}
		
		private void grid_DataChanged(object sender, EventArgs e)
		{
			// The other grids drop their cached period, so they reload on their next display
			// instead of showing values loaded before this change.
			ResetLoadedPeriod((UserInputGrid)sender);
			// The values are written to the database only; the document lets go of its recorded
			// values, so the next calculation loads them anew.
			m_Doc.UnLoadRecordedValues();
		}
		
		private void grid_CurrentCellChanged(object sender, System.EventArgs e)
		{
			UpdateStatusLine();
		}

		private void tabStrip_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
		{
			UserInputGrid currentGrid = GetCurrentGrid();
			// The previous grid's selected date and scroll position carry over. int.MinValue marks
			// that there was no previous grid, so the scroll position is left as loaded.
			UserInputGrid prevGrid = (e.PreviousPage != null) ? e.PreviousPage.Controls[0] as UserInputGrid : null;
			
			if(currentGrid != null) {
				Period p = GetSelectedPeriod();
				DateTime selectDate = prevGrid != null ? prevGrid.GetSelectedDate() : cboCalendar.Value;
				int prevPos = (prevGrid != null) ? prevGrid.VerticalScrollPosition : int.MinValue; 
				// The newly shown grid loads only if its cached period differs from the selected
				// one.
				QueryData(currentGrid, p);
				currentGrid.SelectRow(selectDate);
				if(prevPos > int.MinValue)
					currentGrid.VerticalScrollPosition = prevPos;
				FocusGrid(currentGrid);
			}
			UpdateStatusLine();
		}

		/// <summary>
		/// Keeps the current year or month mode; only the date changes.
		/// </summary>
		private void cboCalendar_ValueChanged(object sender, EventArgs e)
		{
			SetSelectedDate(cboCalendar.Value, Util.ToBool(Year.Checked));
		}

		private void cboCalendar_CloseUp(object sender, EventArgs e)
		{
			cboCalendar.YearIncrement = 1;
			// Returns keyboard focus to the grid after a date is picked.
			FocusGrid();
		}
		
		private void cboCalendar_DroppingDown(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// While the calendar is open the up/down step is zero. CloseUp restores the step of
			// one year.
			cboCalendar.YearIncrement = 0;
		}

		private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Applied to existing grids immediately; grids created later take the setting in
			// InitTabPages.
			if(e.PropertyName == "UserInputGridHideModuleRow") {
				foreach (UITabPage pg in tabStrip.TabPages)
					((UserInputGrid)pg.Controls[0]).HideModuleRow = Melleren.Properties.Settings.Default.UserInputGridHideModuleRow;
			}
		}

		private void LockedDateChanged(object sender, EventArgs e)
		{
			// Only the current grid is reloaded here.
			DoReloadData();
		}
		
		/// <summary>
		/// Dispatches on the command key string. Any exception from a command is caught here and
		/// shown. Keys not listed, such as Calendar or the separators, do nothing.
		/// </summary>
		private void uiCmdManager_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
                    try {
			UICommand cmd = e.Command;
			if(cmd.Key.StartsWith("Month"))
			{
				int iYear = cboCalendar.Value.Year;
				int iMonth = Convert.ToInt32(cmd.Key.Substring("Month".Length));
				// Clamps the day to the target month: the 31st becomes the 30th for Month04, and
				// the 28th or 29th for Month02.
				int iDay = Math.Min(DateTime.DaysInMonth(iYear, iMonth), cboCalendar.Value.Day);
				// Passing false leaves year mode, even if Year was checked before.
				SetSelectedDate(new DateTime(iYear, iMonth, iDay), false);
			}
			else if(cmd.Key == "Year")
				SetSelectedDate(cboCalendar.Value, true);
			else if(cmd.Key == "ViewCardView")
				SetViewMode(Janus.Windows.GridEX.View.CardView);
			else if(cmd.Key == "ViewSingleCard")
				SetViewMode(Janus.Windows.GridEX.View.SingleCard);
			else if(cmd.Key == "ViewTableView")
				SetViewMode(Janus.Windows.GridEX.View.TableView);
			else if(cmd.Key == "ExcelExport")
				ExportToExcel();
			else if (cmd.Key == "DefaultExport")
				DoDefaultExport();
			else if(cmd.Key == "AutoSizeHeaderOnly")
				AutoSizeColumns(true);
			else if(cmd.Key == "AutoSizeHeaderAndCells")
				AutoSizeColumns(false);
			else if(cmd.Key == "Print")
				PrintGrid(false);
			else if(cmd.Key == "PrintPreview")
				PrintGrid(true);
			else if(cmd.Key == "ClipCopy")
				CopyGrid();
			else if(cmd.Key == "ClipPaste" && AllowPaste)
				PasteGrid();
			else if(cmd.Key == "SpsImport")
				ImportFromSps();
			else if (cmd.Key == "EditSludgeReport")
				DoEditSludgeReport();
			else if(cmd.Key == "ReloadData")
				DoReloadData();
			else if(cmd.Key == "Find")
				ToggleFindDialog();
			else if(cmd.Key == "DeleteSelectedCells")
				CmdDeleteSelectedCells();
                    }
                    catch(Exception ex){
                        MellerenApplication.ShowException("Fehler bei Befehlsausführung!", ex);
                    }
		}

		private void CmdDeleteSelectedCells()
		{
			// Read-only users are refused here as well as through the disabled command.
			if(Permissions.Current.ReadOnly)
				return;

			if(tabStrip.SelectedTab == null)
				return;
			
			// Relies on Controls[0] being a UserInputGrid, as InitTabPages sets it up.
			UserInputGrid grid = ((UserInputGrid)tabStrip.SelectedTab.Controls[0]);
			
			bool forceRemove; 
			// forceRemove can only be true for users with AdminPlantDocs, since only they are
			// shown the checkbox.
			if(PromptDeleteSelectsCells(grid.SelectedCellCount, out forceRemove))
				grid.DeleteSelectedCells(forceRemove);
		}

		/// <summary>
		/// Returns true only when the user answers Yes. With no selected cells, it warns and
		/// returns false without asking.
		/// </summary>
		private bool PromptDeleteSelectsCells(int count, out bool forceRemove)
		{
			forceRemove = false;
			string sMessage;
			if(count < 1)
			{
				sMessage = "Es wurden keine Zellen markiert!\r\nVerwenden Sie 'Strg + linke Maustaste' um die ensprechenden Zellen zu markieren.";
				MellerenApplication.ShowWarning(sMessage, HelpId.NoHelpAvailiable, this);
				return false;
			}
			// The text tells one cell from several; for example, 5 cells give the plural wording
			// with the count 5.
			if(count == 1)
				sMessage = "Soll der Wert in der markierten Zelle gelöscht werden?";
			else 
				sMessage = string.Format("Sollen die Werte in den {0} markierten Zellen gelöscht werden?", count);
			sMessage += Environment.NewLine + "Dieser Vorgang kann nicht rückgängig gemacht werden.";
			
			
			// The using block disposes the dialog after both the answer and the checkbox have been
			// read.
			using(MellerenMessageBox dlg = new MellerenMessageBox()) {
				dlg.CheckBoxChecked = false;
				if(Permissions.Current.AdminPlantDocs) {
					dlg.CheckBoxText = Properties.StringResources.RemoveRecValue;
					dlg.ShowCheckBox = true;
				}
				dlg.Buttons = MessageBoxButtons.YesNo;
				dlg.MessageType = MessageType.Info;
				dlg.Message = sMessage;
				dlg.HelpId = HelpId.NoHelpAvailiable;
				dlg.IsRtfMessage = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				
				bool rslt = (dlg.ShowDialog(this) == DialogResult.Yes);
				// The checkbox state is read even when No was chosen; the caller ignores it in
				// that case.
				forceRemove = dlg.CheckBoxChecked;
				return rslt;
			}
		}
		
		/// <summary>
		/// Copying needs no write permission, unlike pasting, importing and deleting.
		/// </summary>
		private void CopyGrid()
		{
			if(tabStrip.SelectedTab == null)
				return;
			((UserInputGrid)tabStrip.SelectedTab.Controls[0]).CopyData();
				
			
		}
		
		/// <summary>
		/// Runs only for writable users; the grid itself reads the clipboard content.
		/// </summary>
		private void PasteGrid()
		{
			if(Permissions.Current.ReadOnly)
				return;

			if(tabStrip.SelectedTab == null)
				return;
			((UserInputGrid)tabStrip.SelectedTab.Controls[0]).PasteData();
				
			
		}

		
		/// <summary>
		/// Printing and preview both reuse the shared PrintDocument, with the hosting form as the
		/// preview's owner.
		/// </summary>
		private void PrintGrid(bool preview)
		{
			if(tabStrip.SelectedTab == null)
				return;
				
			// Without an installed printer, a warning is shown and nothing is printed.
			if(System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
			{
				MellerenApplication.ShowWarning(Properties.StringResources.MsgNoPrinterInstalled, HelpId.NoHelpAvailiable);
				return;
			}
			
			UserInputGrid grid = ((UserInputGrid)tabStrip.SelectedTab.Controls[0]);
			if(preview)
				grid.PrintPreview(PrintDocument, ParentForm);
			else
				grid.Print(PrintDocument);
			
		}
		
		/// <summary>
		/// Applies to every tab, not only the visible one.
		/// </summary>
		private void AutoSizeColumns(bool headerOnly)
		{
			foreach(UITabPage pg in tabStrip.TabPages)
			{
				((UserInputGrid)pg.Controls[0]).AutoSizeColumns(headerOnly);
			}
		}
		
		/// <summary>
		/// Builds the command key from the enum name, for example View.SingleCard gives
		/// "ViewSingleCard", and checks only that command in the ViewCommand category. Every other
		/// command in that category, Find included, ends up unchecked.
		/// </summary>
		private void UpdateViewCommands(View viewMode)
		{
			string stViewCmd = string.Empty;
			stViewCmd = "View" + viewMode.ToString();
			
			Janus.Windows.UI.CommandBars.UICommandCategory cat = uiCmdManager.Categories["ViewCommand"];
			foreach(UICommand cmd in uiCmdManager.Commands.GetCommandsByCategory(cat))
			{
				cmd.Checked = Util.ToIhBool(cmd.Key == stViewCmd);
			}
		}
		
		private void AutoSizeColumns()
		{
			AutoSizeColumns(false);
		}
		/// <summary>
		/// All grids share one view mode, and the command checks follow it.
		/// </summary>
		private void SetViewMode(View view)
		{
			foreach(UITabPage pg in tabStrip.TabPages)
			{
				((UserInputGrid)pg.Controls[0]).ViewMode = view;
			}
			UpdateViewCommands(view);
		}
		
		private void ExportToExcel()
		{
			// One fixed file in the temp folder, overwritten on each export. If the file is still
			// open elsewhere, File.Create throws and the error is shown.
			string sTempFile = Path.GetTempPath();
			sTempFile = Path.Combine(sTempFile, "melleRenExport.xml");
			
			try {
				// The stream is closed before Excel opens the file.
				using(FileStream fs = File.Create(sTempFile)) {
					ExportToExcel(tabStrip.SelectedTab, fs);
				}
				
				FWUtil.OpenWithExcel(sTempFile);
			}
			catch(Exception exc) {
				MellerenApplication.ShowError("Fehler beim Export!" + Environment.NewLine + exc.Message, HelpId.NoHelpAvailiable, this);
			}
		}
		
		/// <summary>
		/// Does nothing without a page or when Controls[0] is not a UserInputGrid. The tab caption
		/// is passed to the grid's export together with the stream.
		/// </summary>
		private void ExportToExcel(UITabPage pg, Stream stream)
		{
			if(pg == null || !(pg.Controls[0] is UserInputGrid)) 
				return;
			
			((UserInputGrid)pg.Controls[0]).ExportToExcel(pg.Text, stream);
		}
		
		private void DoReloadData()
		{
			UserInputGrid grid = GetCurrentGrid();
			if(grid == null)
				return;
				
			// Ends a pending cell edit first so the reload does not lose it. The selected period
			// is restored afterwards.
			grid.EndCurrentEdit();
			
			// false takes the whole selection, locked days included, as ImportFromSps shows by
			// contrast.
			Period selectedPeriod = grid.GetSelectedPeriod(false);
			grid.ReloadData();
			grid.SetSelectedPeriod(selectedPeriod);
		}

		/// <summary>
		/// The command decides from the hosting form whether it can run; otherwise nothing happens.
		/// </summary>
		private void DoEditSludgeReport()
		{
			Melleren.Command.CmdEditSludgeReport cmd = new Melleren.Command.CmdEditSludgeReport();
			if(cmd.CanExecute(ParentForm))
				cmd.Execute(ParentForm);
		}

		/// <summary>
		/// Only the hosting form and the calendar's year are handed to the export command; the
		/// checked month plays no part.
		/// </summary>
		private void DoDefaultExport()
		{
			Melleren.Command.CmdDefaultExport cmd = new Melleren.Command.CmdDefaultExport();
			Melleren.Command.CmdDefaultExportParam arg = new Melleren.Command.CmdDefaultExportParam(){
				ParentForm = ParentForm,
				Year = cboCalendar.Value.Year
			};
			if(cmd.CanExecute(arg))
				cmd.Execute(arg);
		}

		private void ImportFromSps()
		{
			if(Permissions.Current.ReadOnly)
				return;
				
			UserInputGrid grid = GetCurrentGrid();
			if(grid == null)
				return;
				
			// A pending cell edit is ended before the selection is read and the import runs.
			grid.EndCurrentEdit();
			
			// The true argument leaves out locked days. An empty result alongside a non-empty
			// unfiltered selection means only locked days were chosen.
			Period period = grid.GetSelectedPeriod(true);
			
			if(period.Days() < 1) {
				string sMessage;
				if(grid.GetSelectedPeriod(false).Days() < 1) 
						sMessage = "Es sind keine gültigen Tage ausgewählt!\r\nVor dem Import aus dem Leitsystem müssen die entsprechenden Zeilen markiert werden.";
				else 
						sMessage = "Es sind nur gesperrte Tage ausgewählt!\r\nGesperrte Betriebsdatensätze können nicht importiert werden.";
						
				MellerenApplication.ShowWarning(sMessage, HelpId.NoHelpAvailiable, this);
				return;
			}
			
			if(ImportFromSps(period))
			{
				// The other grids drop their cached period, so they also reload after the import;
				// the document lets go of its recorded values, as after a value typed in.
				ResetLoadedPeriod(grid);
				m_Doc.UnLoadRecordedValues();
				grid.ReloadData();
				grid.SetSelectedPeriod(period);
			}
		}
		
		/// <summary>
		/// Returns the import's success flag; the caller reloads only when it is true.
		/// </summary>
		private bool ImportFromSps(Period period)
		{
			Melleren.DefaultImport.SpsImport imp = new Melleren.DefaultImport.SpsImport(m_Doc, ParentForm);
			
			return imp.DoImport(period);
		}
		
		/// <summary>
		/// Restores a state returned by an earlier ShowStatus call; null clears the status line.
		/// </summary>
		internal ProgressInfo ShowStatus(ProgressInfo info)
		{
			if(info != null)
				return ShowStatus(info.Message, info.Progress);
			else
				return ShowStatus(string.Empty, 0);
		}
		internal ProgressInfo ShowStatus(string msg, double progval)
		{
			Janus.Windows.UI.StatusBar.UIStatusBarPanel msgPanel = uiStatusBar.Panels["Status"];
			Janus.Windows.UI.StatusBar.UIStatusBarPanel progPanel = uiStatusBar.Panels["Progress"];
			// The previous text and value are returned, so a caller can restore them through
			// ShowStatus(ProgressInfo).
			ProgressInfo oldInfo = new ProgressInfo(msgPanel.Text, progPanel.ProgressBarValue);
			msgPanel.Text = msg;
			// progval is a fraction: 0.5 shows 50, and values above 1 are capped at 100.
			progPanel.ProgressBarValue = (int) Math.Min(progval * 100, 100);
			// The bar is visible only above zero, and the cursor follows it: wait cursor while
			// shown, default cursor otherwise.
			progPanel.Visible = progPanel.ProgressBarValue > 0;
			if(!progPanel.Visible) {
                if (Cursor.Current != Cursors.Default)
					Cursor.Current = Cursors.Default;
			}
			else if (Cursor.Current != Cursors.WaitCursor)
				Cursor.Current = Cursors.WaitCursor;
			
			// Refresh repaints the status bar at once, so the message shows even while a long load
			// is running.
			uiStatusBar.Refresh();
			return oldInfo;
		}
		
		internal ProgressInfo ShowStatus(string msg, int current, int max)
		{
			// Avoids division by zero. 3 of 4 gives 0.75, shown as 75.
			if(max > 0)
				return ShowStatus(msg, (double) current / max);
			else	
				return ShowStatus(msg, 0);
		}
		
		/// <summary>
		/// Also restores the default cursor, because progress 0 hides the bar.
		/// </summary>
		internal void ClearStatus()
		{
			ShowStatus(string.Empty, 0);
		}

		internal void ToggleFindDialog()
		{
			if (this.FindParamForm.Visible)
				this.FindParamForm.Hide();
			else {
				// Centers the search form over the hosting form. m_FindParamForm already exists
				// here, because the FindParamForm getter in the visibility check created it.
				int x = this.ParentForm.Location.X + (this.ParentForm.Bounds.Width - m_FindParamForm.Bounds.Width) / 2;
				int y = this.ParentForm.Location.Y + (this.ParentForm.Bounds.Height - m_FindParamForm.Bounds.Height) / 2;
				m_FindParamForm.Location = new Point(x, y);
				this.FindParamForm.Show(this);
			}
			// The Find command's checked state follows the form's visibility after the toggle.
			uiCmdManager.Commands["Find"].Checked = Util.ToIhBool(this.FindParamForm.Visible);
		}

		internal SearchResult FindNextParamColomn(string searchExpression, SearchResult lastResult, bool ignoreCase)
		{
			// With no tabs, an empty search result is returned.
			if( tabStrip.TabPages.Count < 1) {
				return new SearchResult();
			}
			
			if(lastResult == null)
				lastResult = new SearchResult();
			
			// Two passes make the search wrap around. The first runs from the column after the
			// last hit to the end of the last page; the second runs from column 0 of the first
			// page up to the page of the last hit. Example with three pages and a last hit on page
			// 1, column 4: page 1 from column 5, then page 2, then pages 0 and 1 from column 0. A
			// single match is therefore found again.
			int iPage = lastResult.IsValid() ? lastResult.PageIndex : 0;
			int iLastPage = tabStrip.TabPages.Count - 1;
			int iStartCol = lastResult.ColIndex + 1;
			
			SearchResult rslt = FindParamColumn(searchExpression, ignoreCase, iPage, iLastPage, iStartCol);
			if (rslt.IsValid())
				return rslt;
			
			iLastPage = iPage;
			iPage = 0;
			iStartCol = 0;
			
			return FindParamColumn(searchExpression, ignoreCase, iPage, iLastPage, iStartCol);
		}
		
		private SearchResult FindParamColumn(string searchExpression, bool ignoreCase, int idxStartPage, int idxLastPage, int startCol)
		{
			// Clamps to the current page count, which can shrink when the tabs are rebuilt.
			idxLastPage = Math.Min(idxLastPage, tabStrip.TabPages.Count - 1);
			
			for(int iPage = idxStartPage; iPage <= idxLastPage; iPage++) {
				UserInputGrid grid = ((UserInputGrid)tabStrip.TabPages[iPage].Controls[0]);
				
				// The grid returns the index of a matching column from startCol on; a negative
				// value means no match on this page.
				startCol = grid.FindNextParamColumn(searchExpression, startCol, ignoreCase);
				if(startCol >= 0) 
					return GotoGridColumn(grid, iPage, startCol);
				
				startCol = 0; //StartCol für die nächsten Seiten ist 0
			}
			
			return new SearchResult();
		}
		
		private SearchResult GotoGridColumn(UserInputGrid grid, int iPage, int iCol)
		{
			// Changing the tab raises SelectedTabChanged, which loads the grid's data before the
			// column is located.
			tabStrip.SelectedIndex = iPage;
			FocusGrid(grid);
			if(grid.GotoColumn(iCol)) 
				return new SearchResult(iPage, iCol);
			
			return new SearchResult();
		}
		
		/// <summary>
		/// Creates the form on first access, passing this panel, and returns the same instance
		/// afterwards.
		/// </summary>
		private FindParamForm FindParamForm {
			get {
				if (m_FindParamForm == null)
					m_FindParamForm = new FindParamForm(this);
					
				return m_FindParamForm;
			}
		}

		private void UpdateCommands()
		{
                    try {
			// Permissions and clipboard contents are read only when this runs; later changes take
			// effect on the next call, for example when SimpleView is set.
			bool notReadOnly = !Permissions.Current.ReadOnly;
			
			// Paste is enabled only for writable users, and only when the clipboard holds Unicode
			// text at the time this runs. Its visibility is set separately through AllowPaste.
			uiCmdManager.Commands["ClipPaste"].Enabled = Util.ToIhBool(notReadOnly && Clipboard.ContainsData(DataFormats.UnicodeText));
			uiCmdManager.Commands["SpsImport"].Enabled = Util.ToIhBool(notReadOnly);
			uiCmdManager.Commands["DeleteSelectedCells"].Enabled = Util.ToIhBool(notReadOnly);
			
			uiCmdManager.Commands["ViewCardView"].Visible = Util.ToIhBool(!SimpleView);
			uiCmdManager.Commands["ViewSingleCard"].Visible = Util.ToIhBool(!SimpleView);
			uiCmdManager.Commands["ViewTableView"].Visible = Util.ToIhBool(!SimpleView);

			// Top bars get increasing X positions in collection order, so the rebar keeps them
			// side by side in that order.
			int i = 0;
			foreach (UICommandBar cb in uiCmdManager.CommandBars)
			{
                            if (cb.DockStyle == BarsDockStyle.Top)
				cb.Location = new Point(i++,0);
			}
                    }
                    catch(Exception exc) {
                        // Failures are only traced, so a toolbar problem does not stop the panel
                        // from being built.
                        FWTrace.TraceException(exc, "Fehler in UpdateCommands()");
                    }
		}




	#region Von Windows Form Designer generierter Code

	/// <summary>
	/// Disposes the components container, which holds the command manager. Child controls such as
	/// the tab strip go through base.Dispose.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	
	/// <summary>
	/// Creates the status panels keyed Progress and Status, the PeriodCommand, ViewCommand and
	/// EditCommand categories, the three top bars and every command with the key the handlers match
	/// on. The month commands carry Ctrl+F1 to Ctrl+F12, Find has Ctrl+F and DeleteSelectedCells
	/// has Ctrl+Del. The Calendar command hosts the calendar combo, which shows only the year and
	/// has up/down buttons. Print and AutoSizeHeaderOnly start hidden. CommandClick and
	/// SelectedTabChanged are wired here, and the other events in SubscribeEvents.
	/// </summary>
	private void InitializeComponent()
	{
            this.components = new System.ComponentModel.Container();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel Progress = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.StatusBar.UIStatusBarPanel Status = new Janus.Windows.UI.StatusBar.UIStatusBarPanel();
            Janus.Windows.UI.CommandBars.UICommandCategory PeriodCommand = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory ViewCommand = new Janus.Windows.UI.CommandBars.UICommandCategory();
            Janus.Windows.UI.CommandBars.UICommandCategory EditCommand = new Janus.Windows.UI.CommandBars.UICommandCategory();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserInputPanel));
            this.uiStatusBar = new Janus.Windows.UI.StatusBar.UIStatusBar();
            this.uiCmdManager = new Janus.Windows.UI.CommandBars.UICommandManager(this.components);
            this.BottomRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.uiCommandBar1 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.Month011 = new Janus.Windows.UI.CommandBars.UICommand("Month01");
            this.Month021 = new Janus.Windows.UI.CommandBars.UICommand("Month02");
            this.Month031 = new Janus.Windows.UI.CommandBars.UICommand("Month03");
            this.Month041 = new Janus.Windows.UI.CommandBars.UICommand("Month04");
            this.Month051 = new Janus.Windows.UI.CommandBars.UICommand("Month05");
            this.Month061 = new Janus.Windows.UI.CommandBars.UICommand("Month06");
            this.Month071 = new Janus.Windows.UI.CommandBars.UICommand("Month07");
            this.Month081 = new Janus.Windows.UI.CommandBars.UICommand("Month08");
            this.Month091 = new Janus.Windows.UI.CommandBars.UICommand("Month09");
            this.Month101 = new Janus.Windows.UI.CommandBars.UICommand("Month10");
            this.Month111 = new Janus.Windows.UI.CommandBars.UICommand("Month11");
            this.Month121 = new Janus.Windows.UI.CommandBars.UICommand("Month12");
            this.Year1 = new Janus.Windows.UI.CommandBars.UICommand("Year");
            this.Calendar1 = new Janus.Windows.UI.CommandBars.UICommand("Calendar");
            this.cboCalendar = new Janus.Windows.CalendarCombo.CalendarCombo();
            this.uiCommandBar2 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.Find1 = new Janus.Windows.UI.CommandBars.UICommand("Find");
            this.Separator1 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ViewTableView1 = new Janus.Windows.UI.CommandBars.UICommand("ViewTableView");
            this.ViewSingleCard1 = new Janus.Windows.UI.CommandBars.UICommand("ViewSingleCard");
            this.Separator2 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.AutoSizeHeaderAndCells1 = new Janus.Windows.UI.CommandBars.UICommand("AutoSizeHeaderAndCells");
            this.AutoSizeHeaderOnly1 = new Janus.Windows.UI.CommandBars.UICommand("AutoSizeHeaderOnly");
            this.Separator3 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ExcelExport1 = new Janus.Windows.UI.CommandBars.UICommand("ExcelExport");
            this.Separator4 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.Print1 = new Janus.Windows.UI.CommandBars.UICommand("Print");
            this.PrintPreview1 = new Janus.Windows.UI.CommandBars.UICommand("PrintPreview");
            this.Separator5 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ReloadData1 = new Janus.Windows.UI.CommandBars.UICommand("ReloadData");
            this.uiCommandBar3 = new Janus.Windows.UI.CommandBars.UICommandBar();
            this.SpsImport1 = new Janus.Windows.UI.CommandBars.UICommand("SpsImport");
            this.EditSludgeReport1 = new Janus.Windows.UI.CommandBars.UICommand("EditSludgeReport");
            this.Separator6 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.ClipCopy1 = new Janus.Windows.UI.CommandBars.UICommand("ClipCopy");
            this.ClipPaste1 = new Janus.Windows.UI.CommandBars.UICommand("ClipPaste");
            this.Separator7 = new Janus.Windows.UI.CommandBars.UICommand("Separator");
            this.DeleteSelectedCells1 = new Janus.Windows.UI.CommandBars.UICommand("DeleteSelectedCells");
            this.Month01 = new Janus.Windows.UI.CommandBars.UICommand("Month01");
            this.Month02 = new Janus.Windows.UI.CommandBars.UICommand("Month02");
            this.Month03 = new Janus.Windows.UI.CommandBars.UICommand("Month03");
            this.Month04 = new Janus.Windows.UI.CommandBars.UICommand("Month04");
            this.Month05 = new Janus.Windows.UI.CommandBars.UICommand("Month05");
            this.Month06 = new Janus.Windows.UI.CommandBars.UICommand("Month06");
            this.Month07 = new Janus.Windows.UI.CommandBars.UICommand("Month07");
            this.Month08 = new Janus.Windows.UI.CommandBars.UICommand("Month08");
            this.Month09 = new Janus.Windows.UI.CommandBars.UICommand("Month09");
            this.Month10 = new Janus.Windows.UI.CommandBars.UICommand("Month10");
            this.Month11 = new Janus.Windows.UI.CommandBars.UICommand("Month11");
            this.Month12 = new Janus.Windows.UI.CommandBars.UICommand("Month12");
            this.Year = new Janus.Windows.UI.CommandBars.UICommand("Year");
            this.Calendar = new Janus.Windows.UI.CommandBars.UICommand("Calendar");
            this.ViewTableView = new Janus.Windows.UI.CommandBars.UICommand("ViewTableView");
            this.ViewSingleCard = new Janus.Windows.UI.CommandBars.UICommand("ViewSingleCard");
            this.ViewCardView = new Janus.Windows.UI.CommandBars.UICommand("ViewCardView");
            this.ExcelExport = new Janus.Windows.UI.CommandBars.UICommand("ExcelExport");
            this.AutoSizeHeaderAndCells = new Janus.Windows.UI.CommandBars.UICommand("AutoSizeHeaderAndCells");
            this.AutoSizeHeaderOnly = new Janus.Windows.UI.CommandBars.UICommand("AutoSizeHeaderOnly");
            this.Print = new Janus.Windows.UI.CommandBars.UICommand("Print");
            this.PrintPreview = new Janus.Windows.UI.CommandBars.UICommand("PrintPreview");
            this.ClipCopy = new Janus.Windows.UI.CommandBars.UICommand("ClipCopy");
            this.ClipPaste = new Janus.Windows.UI.CommandBars.UICommand("ClipPaste");
            this.SpsImport = new Janus.Windows.UI.CommandBars.UICommand("SpsImport");
            this.ReloadData = new Janus.Windows.UI.CommandBars.UICommand("ReloadData");
            this.Find = new Janus.Windows.UI.CommandBars.UICommand("Find");
            this.DeleteSelectedCells = new Janus.Windows.UI.CommandBars.UICommand("DeleteSelectedCells");
            this.EditSludgeReport = new Janus.Windows.UI.CommandBars.UICommand("EditSludgeReport");
            this.DefaultExport = new Janus.Windows.UI.CommandBars.UICommand("DefaultExport");
            this.LeftRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.RightRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.TopRebar1 = new Janus.Windows.UI.CommandBars.UIRebar();
            this.tabStrip = new Janus.Windows.UI.Tab.UITab();
            this.DefaultExport1 = new Janus.Windows.UI.CommandBars.UICommand("DefaultExport");
            ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).BeginInit();
            this.uiCommandBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).BeginInit();
            this.TopRebar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
            this.SuspendLayout();
            // 
            // uiStatusBar
            // 
            this.uiStatusBar.Location = new System.Drawing.Point(0, 552);
            this.uiStatusBar.Name = "uiStatusBar";
            Progress.BorderColor = System.Drawing.Color.Empty;
            Progress.Key = "Progress";
            Progress.PanelType = Janus.Windows.UI.StatusBar.StatusBarPanelType.ProgressBar;
            Progress.ProgressBarValue = 0;
            Status.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            Status.BorderColor = System.Drawing.Color.Empty;
            Status.Key = "Status";
            Status.ProgressBarValue = 0;
            Status.Width = 886;
            this.uiStatusBar.Panels.AddRange(new Janus.Windows.UI.StatusBar.UIStatusBarPanel[] {
            Progress,
            Status});
            this.uiStatusBar.Size = new System.Drawing.Size(994, 23);
            this.uiStatusBar.TabIndex = 5;
            // 
            // uiCmdManager
            // 
            this.uiCmdManager.AllowClose = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.AllowCustomize = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.BottomRebar = this.BottomRebar1;
            PeriodCommand.CategoryName = "PeriodCommand";
            ViewCommand.CategoryName = "ViewCommand";
            EditCommand.CategoryName = "EditCommand";
            this.uiCmdManager.Categories.AddRange(new Janus.Windows.UI.CommandBars.UICommandCategory[] {
            PeriodCommand,
            ViewCommand,
            EditCommand});
            this.uiCmdManager.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1,
            this.uiCommandBar2,
            this.uiCommandBar3});
            this.uiCmdManager.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Month01,
            this.Month02,
            this.Month03,
            this.Month04,
            this.Month05,
            this.Month06,
            this.Month07,
            this.Month08,
            this.Month09,
            this.Month10,
            this.Month11,
            this.Month12,
            this.Year,
            this.Calendar,
            this.ViewTableView,
            this.ViewSingleCard,
            this.ViewCardView,
            this.ExcelExport,
            this.AutoSizeHeaderAndCells,
            this.AutoSizeHeaderOnly,
            this.Print,
            this.PrintPreview,
            this.ClipCopy,
            this.ClipPaste,
            this.SpsImport,
            this.ReloadData,
            this.Find,
            this.DeleteSelectedCells,
            this.EditSludgeReport,
            this.DefaultExport});
            this.uiCmdManager.ContainerControl = this;
            this.uiCmdManager.EditContextMenu.Key = "";
            this.uiCmdManager.Id = new System.Guid("9c06d387-56af-4fce-83d1-1f036d4d6a8e");
            this.uiCmdManager.LeftRebar = this.LeftRebar1;
            this.uiCmdManager.RightRebar = this.RightRebar1;
            this.uiCmdManager.ShowAddRemoveButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.ShowCustomizeButton = Janus.Windows.UI.InheritableBoolean.False;
            this.uiCmdManager.TopRebar = this.TopRebar1;
            this.uiCmdManager.CommandClick += new Janus.Windows.UI.CommandBars.CommandEventHandler(this.uiCmdManager_CommandClick);
            // 
            // BottomRebar1
            // 
            this.BottomRebar1.CommandManager = this.uiCmdManager;
            this.BottomRebar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BottomRebar1.Location = new System.Drawing.Point(0, 0);
            this.BottomRebar1.Name = "BottomRebar1";
            this.BottomRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // uiCommandBar1
            // 
            this.uiCommandBar1.CommandManager = this.uiCmdManager;
            this.uiCommandBar1.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Month011,
            this.Month021,
            this.Month031,
            this.Month041,
            this.Month051,
            this.Month061,
            this.Month071,
            this.Month081,
            this.Month091,
            this.Month101,
            this.Month111,
            this.Month121,
            this.Year1,
            this.Calendar1});
            this.uiCommandBar1.FloatingLocation = new System.Drawing.Point(286, 165);
            this.uiCommandBar1.FloatingSize = new System.Drawing.Size(555, 164);
            this.uiCommandBar1.Key = "CmdBarPeriod";
            this.uiCommandBar1.Location = new System.Drawing.Point(0, 0);
            this.uiCommandBar1.Name = "uiCommandBar1";
            this.uiCommandBar1.RowIndex = 0;
            this.uiCommandBar1.Size = new System.Drawing.Size(478, 28);
            this.uiCommandBar1.Text = "Zeitraum";
            // 
            // Month011
            // 
            this.Month011.Key = "Month01";
            this.Month011.Name = "Month011";
            // 
            // Month021
            // 
            this.Month021.Key = "Month02";
            this.Month021.Name = "Month021";
            // 
            // Month031
            // 
            this.Month031.Key = "Month03";
            this.Month031.Name = "Month031";
            // 
            // Month041
            // 
            this.Month041.Key = "Month04";
            this.Month041.Name = "Month041";
            // 
            // Month051
            // 
            this.Month051.Key = "Month05";
            this.Month051.Name = "Month051";
            // 
            // Month061
            // 
            this.Month061.Key = "Month06";
            this.Month061.Name = "Month061";
            // 
            // Month071
            // 
            this.Month071.Key = "Month07";
            this.Month071.Name = "Month071";
            // 
            // Month081
            // 
            this.Month081.Key = "Month08";
            this.Month081.Name = "Month081";
            // 
            // Month091
            // 
            this.Month091.Key = "Month09";
            this.Month091.Name = "Month091";
            // 
            // Month101
            // 
            this.Month101.Key = "Month10";
            this.Month101.Name = "Month101";
            // 
            // Month111
            // 
            this.Month111.Key = "Month11";
            this.Month111.Name = "Month111";
            // 
            // Month121
            // 
            this.Month121.Key = "Month12";
            this.Month121.Name = "Month121";
            // 
            // Year1
            // 
            this.Year1.Key = "Year";
            this.Year1.Name = "Year1";
            // 
            // Calendar1
            // 
            this.Calendar1.Control = this.cboCalendar;
            this.Calendar1.Key = "Calendar";
            this.Calendar1.Name = "Calendar1";
            // 
            // cboCalendar
            // 
            this.cboCalendar.BorderStyle = Janus.Windows.CalendarCombo.BorderStyle.None;
            this.cboCalendar.CustomFormat = "yyyy";
            this.cboCalendar.DateFormat = Janus.Windows.CalendarCombo.DateFormat.Year;
            this.cboCalendar.DropDownCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            this.cboCalendar.Location = new System.Drawing.Point(415, 4);
            this.cboCalendar.MaxDate = new System.DateTime(4000, 12, 31, 0, 0, 0, 0);
            this.cboCalendar.MinDate = new System.DateTime(1900, 2, 1, 0, 0, 0, 0);
            this.cboCalendar.Name = "cboCalendar";
            this.cboCalendar.ShowUpDown = true;
            this.cboCalendar.Size = new System.Drawing.Size(60, 20);
            this.cboCalendar.TabIndex = 8;
            this.cboCalendar.TodayButtonText = "Heute";
            this.cboCalendar.Value = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.cboCalendar.VisualStyle = Janus.Windows.CalendarCombo.VisualStyle.Office2007;
            // 
            // uiCommandBar2
            // 
            this.uiCommandBar2.CommandManager = this.uiCmdManager;
            this.uiCommandBar2.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.Find1,
            this.Separator1,
            this.ViewTableView1,
            this.ViewSingleCard1,
            this.Separator2,
            this.AutoSizeHeaderAndCells1,
            this.AutoSizeHeaderOnly1,
            this.Separator3,
            this.ExcelExport1,
            this.DefaultExport1,
            this.Separator4,
            this.Print1,
            this.PrintPreview1,
            this.Separator5,
            this.ReloadData1});
            this.uiCommandBar2.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            this.uiCommandBar2.Key = "CmdBarExtra";
            this.uiCommandBar2.Location = new System.Drawing.Point(478, 0);
            this.uiCommandBar2.Name = "uiCommandBar2";
            this.uiCommandBar2.RowIndex = 0;
            this.uiCommandBar2.Size = new System.Drawing.Size(224, 28);
            this.uiCommandBar2.Text = "Werkzeuge";
            // 
            // Find1
            // 
            this.Find1.Key = "Find";
            this.Find1.Name = "Find1";
            // 
            // Separator1
            // 
            this.Separator1.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator1.Key = "Separator";
            this.Separator1.Name = "Separator1";
            // 
            // ViewTableView1
            // 
            this.ViewTableView1.Key = "ViewTableView";
            this.ViewTableView1.Name = "ViewTableView1";
            // 
            // ViewSingleCard1
            // 
            this.ViewSingleCard1.Key = "ViewSingleCard";
            this.ViewSingleCard1.Name = "ViewSingleCard1";
            // 
            // Separator2
            // 
            this.Separator2.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator2.Key = "Separator";
            this.Separator2.Name = "Separator2";
            // 
            // AutoSizeHeaderAndCells1
            // 
            this.AutoSizeHeaderAndCells1.Key = "AutoSizeHeaderAndCells";
            this.AutoSizeHeaderAndCells1.Name = "AutoSizeHeaderAndCells1";
            // 
            // AutoSizeHeaderOnly1
            // 
            this.AutoSizeHeaderOnly1.Key = "AutoSizeHeaderOnly";
            this.AutoSizeHeaderOnly1.Name = "AutoSizeHeaderOnly1";
            // 
            // Separator3
            // 
            this.Separator3.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator3.Key = "Separator";
            this.Separator3.Name = "Separator3";
            // 
            // ExcelExport1
            // 
            this.ExcelExport1.Key = "ExcelExport";
            this.ExcelExport1.Name = "ExcelExport1";
            // 
            // Separator4
            // 
            this.Separator4.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator4.Key = "Separator";
            this.Separator4.Name = "Separator4";
            // 
            // Print1
            // 
            this.Print1.Key = "Print";
            this.Print1.Name = "Print1";
            // 
            // PrintPreview1
            // 
            this.PrintPreview1.Key = "PrintPreview";
            this.PrintPreview1.Name = "PrintPreview1";
            // 
            // Separator5
            // 
            this.Separator5.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator5.Key = "Separator";
            this.Separator5.Name = "Separator5";
            // 
            // ReloadData1
            // 
            this.ReloadData1.Key = "ReloadData";
            this.ReloadData1.Name = "ReloadData1";
            // 
            // uiCommandBar3
            // 
            this.uiCommandBar3.CommandManager = this.uiCmdManager;
            this.uiCommandBar3.Commands.AddRange(new Janus.Windows.UI.CommandBars.UICommand[] {
            this.SpsImport1,
            this.EditSludgeReport1,
            this.Separator6,
            this.ClipCopy1,
            this.ClipPaste1,
            this.Separator7,
            this.DeleteSelectedCells1});
            this.uiCommandBar3.CommandsStyle = Janus.Windows.UI.CommandBars.CommandStyle.TextImage;
            this.uiCommandBar3.FloatingLocation = new System.Drawing.Point(922, 150);
            this.uiCommandBar3.FloatingSize = new System.Drawing.Size(63, 22);
            this.uiCommandBar3.Key = "CmdBarEdit";
            this.uiCommandBar3.Location = new System.Drawing.Point(702, 0);
            this.uiCommandBar3.Name = "uiCommandBar3";
            this.uiCommandBar3.RowIndex = 0;
            this.uiCommandBar3.Size = new System.Drawing.Size(137, 28);
            this.uiCommandBar3.Text = "Bearbeiten";
            // 
            // SpsImport1
            // 
            this.SpsImport1.Key = "SpsImport";
            this.SpsImport1.Name = "SpsImport1";
            // 
            // EditSludgeReport1
            // 
            this.EditSludgeReport1.Key = "EditSludgeReport";
            this.EditSludgeReport1.Name = "EditSludgeReport1";
            // 
            // Separator6
            // 
            this.Separator6.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator6.Key = "Separator";
            this.Separator6.Name = "Separator6";
            // 
            // ClipCopy1
            // 
            this.ClipCopy1.Key = "ClipCopy";
            this.ClipCopy1.Name = "ClipCopy1";
            // 
            // ClipPaste1
            // 
            this.ClipPaste1.Key = "ClipPaste";
            this.ClipPaste1.Name = "ClipPaste1";
            // 
            // Separator7
            // 
            this.Separator7.CommandType = Janus.Windows.UI.CommandBars.CommandType.Separator;
            this.Separator7.Key = "Separator";
            this.Separator7.Name = "Separator7";
            // 
            // DeleteSelectedCells1
            // 
            this.DeleteSelectedCells1.Key = "DeleteSelectedCells";
            this.DeleteSelectedCells1.Name = "DeleteSelectedCells1";
            // 
            // Month01
            // 
            this.Month01.CategoryName = "PeriodCommand";
            this.Month01.Key = "Month01";
            this.Month01.Name = "Month01";
            this.Month01.Shortcut = System.Windows.Forms.Shortcut.CtrlF1;
            this.Month01.Text = "Jän.";
            this.Month01.ToolTipText = "Jänner (Strg+F1)";
            // 
            // Month02
            // 
            this.Month02.CategoryName = "PeriodCommand";
            this.Month02.Key = "Month02";
            this.Month02.Name = "Month02";
            this.Month02.Shortcut = System.Windows.Forms.Shortcut.CtrlF2;
            this.Month02.Text = "Feb.";
            this.Month02.ToolTipText = "Februar (Strg+F2)";
            // 
            // Month03
            // 
            this.Month03.CategoryName = "PeriodCommand";
            this.Month03.Key = "Month03";
            this.Month03.Name = "Month03";
            this.Month03.Shortcut = System.Windows.Forms.Shortcut.CtrlF3;
            this.Month03.Text = "März";
            this.Month03.ToolTipText = "März (Strg+F3)";
            // 
            // Month04
            // 
            this.Month04.CategoryName = "PeriodCommand";
            this.Month04.Key = "Month04";
            this.Month04.Name = "Month04";
            this.Month04.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
            this.Month04.Text = "Apr.";
            this.Month04.ToolTipText = "April (Strg+F4)";
            // 
            // Month05
            // 
            this.Month05.CategoryName = "PeriodCommand";
            this.Month05.Key = "Month05";
            this.Month05.Name = "Month05";
            this.Month05.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
            this.Month05.Text = "Mai";
            this.Month05.ToolTipText = "Mai (Strg+F5)";
            // 
            // Month06
            // 
            this.Month06.CategoryName = "PeriodCommand";
            this.Month06.Key = "Month06";
            this.Month06.Name = "Month06";
            this.Month06.Shortcut = System.Windows.Forms.Shortcut.CtrlF6;
            this.Month06.Text = "Juni";
            this.Month06.ToolTipText = "Juni (Strg+F6)";
            // 
            // Month07
            // 
            this.Month07.CategoryName = "PeriodCommand";
            this.Month07.Key = "Month07";
            this.Month07.Name = "Month07";
            this.Month07.Shortcut = System.Windows.Forms.Shortcut.CtrlF7;
            this.Month07.Text = "Juli";
            this.Month07.ToolTipText = "Juli (Strg+F7)";
            // 
            // Month08
            // 
            this.Month08.CategoryName = "PeriodCommand";
            this.Month08.Key = "Month08";
            this.Month08.Name = "Month08";
            this.Month08.Shortcut = System.Windows.Forms.Shortcut.CtrlF8;
            this.Month08.Text = "Aug.";
            this.Month08.ToolTipText = "August (Strg+F8)";
            // 
            // Month09
            // 
            this.Month09.CategoryName = "PeriodCommand";
            this.Month09.Key = "Month09";
            this.Month09.Name = "Month09";
            this.Month09.Shortcut = System.Windows.Forms.Shortcut.CtrlF9;
            this.Month09.Text = "Sep.";
            this.Month09.ToolTipText = "September (Strg+F9)";
            // 
            // Month10
            // 
            this.Month10.CategoryName = "PeriodCommand";
            this.Month10.Key = "Month10";
            this.Month10.Name = "Month10";
            this.Month10.Shortcut = System.Windows.Forms.Shortcut.CtrlF10;
            this.Month10.Text = "Okt.";
            this.Month10.ToolTipText = "Oktober (Strg+F10)";
            // 
            // Month11
            // 
            this.Month11.CategoryName = "PeriodCommand";
            this.Month11.Key = "Month11";
            this.Month11.Name = "Month11";
            this.Month11.Shortcut = System.Windows.Forms.Shortcut.CtrlF11;
            this.Month11.Text = "Nov.";
            this.Month11.ToolTipText = "November (Strg+F11)";
            // 
            // Month12
            // 
            this.Month12.CategoryName = "PeriodCommand";
            this.Month12.Key = "Month12";
            this.Month12.Name = "Month12";
            this.Month12.Shortcut = System.Windows.Forms.Shortcut.CtrlF12;
            this.Month12.Text = "Dez.";
            this.Month12.ToolTipText = "Dezember (Strg+F12)";
            // 
            // Year
            // 
            this.Year.CategoryName = "PeriodCommand";
            this.Year.Key = "Year";
            this.Year.Name = "Year";
            this.Year.Text = "Jahr";
            // 
            // Calendar
            // 
            this.Calendar.CommandType = Janus.Windows.UI.CommandBars.CommandType.Control;
            this.Calendar.ControlWidth = 60;
            this.Calendar.Key = "Calendar";
            this.Calendar.Name = "Calendar";
            // 
            // ViewTableView
            // 
            this.ViewTableView.CategoryName = "ViewCommand";
            this.ViewTableView.Image = ((System.Drawing.Image)(resources.GetObject("ViewTableView.Image")));
            this.ViewTableView.Key = "ViewTableView";
            this.ViewTableView.Name = "ViewTableView";
            this.ViewTableView.Text = "Tabellenansicht";
            this.ViewTableView.ToolTipText = "Tabellenansicht anzeigen";
            // 
            // ViewSingleCard
            // 
            this.ViewSingleCard.CategoryName = "ViewCommand";
            this.ViewSingleCard.Image = ((System.Drawing.Image)(resources.GetObject("ViewSingleCard.Image")));
            this.ViewSingleCard.Key = "ViewSingleCard";
            this.ViewSingleCard.Name = "ViewSingleCard";
            this.ViewSingleCard.Text = "Einzelne Karte";
            this.ViewSingleCard.ToolTipText = "Einzelne Karten anzeigen";
            // 
            // ViewCardView
            // 
            this.ViewCardView.CategoryName = "ViewCommand";
            this.ViewCardView.Image = ((System.Drawing.Image)(resources.GetObject("ViewCardView.Image")));
            this.ViewCardView.Key = "ViewCardView";
            this.ViewCardView.Name = "ViewCardView";
            this.ViewCardView.Text = "Mehrere Karten";
            this.ViewCardView.ToolTipText = "Mehrere Karten anzeigen";
            // 
            // ExcelExport
            // 
            this.ExcelExport.Image = ((System.Drawing.Image)(resources.GetObject("ExcelExport.Image")));
            this.ExcelExport.Key = "ExcelExport";
            this.ExcelExport.Name = "ExcelExport";
            this.ExcelExport.Text = "Excel Export...";
            // 
            // AutoSizeHeaderAndCells
            // 
            this.AutoSizeHeaderAndCells.CategoryName = "ViewCommand";
            this.AutoSizeHeaderAndCells.Image = ((System.Drawing.Image)(resources.GetObject("AutoSizeHeaderAndCells.Image")));
            this.AutoSizeHeaderAndCells.Key = "AutoSizeHeaderAndCells";
            this.AutoSizeHeaderAndCells.Name = "AutoSizeHeaderAndCells";
            this.AutoSizeHeaderAndCells.Text = "Spaltenbreite automatisch einstellen";
            this.AutoSizeHeaderAndCells.ToolTipText = "Spaltenbreite mit Berücksichtigung von Überschriften und Zellinhalten einstellen.";
            // 
            // AutoSizeHeaderOnly
            // 
            this.AutoSizeHeaderOnly.CategoryName = "ViewCommand";
            this.AutoSizeHeaderOnly.Image = ((System.Drawing.Image)(resources.GetObject("AutoSizeHeaderOnly.Image")));
            this.AutoSizeHeaderOnly.Key = "AutoSizeHeaderOnly";
            this.AutoSizeHeaderOnly.Name = "AutoSizeHeaderOnly";
            this.AutoSizeHeaderOnly.Text = "Spaltenbreite einstellen (Ohne Überschriften)";
            this.AutoSizeHeaderOnly.ToolTipText = "Spaltenbreite mit Berücksichtigung von Zellinhalten einstellen.";
            this.AutoSizeHeaderOnly.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // Print
            // 
            this.Print.CategoryName = "ViewCommand";
            this.Print.Image = ((System.Drawing.Image)(resources.GetObject("Print.Image")));
            this.Print.Key = "Print";
            this.Print.Name = "Print";
            this.Print.Text = "Drucken";
            this.Print.ToolTipText = "Drucken";
            this.Print.Visible = Janus.Windows.UI.InheritableBoolean.False;
            // 
            // PrintPreview
            // 
            this.PrintPreview.CategoryName = "ViewCommand";
            this.PrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("PrintPreview.Image")));
            this.PrintPreview.Key = "PrintPreview";
            this.PrintPreview.Name = "PrintPreview";
            this.PrintPreview.Text = "Druckvorschau anzeigen...";
            this.PrintPreview.ToolTipText = "Druckvorschau anzeigen...";
            // 
            // ClipCopy
            // 
            this.ClipCopy.CategoryName = "EditCommand";
            this.ClipCopy.Image = ((System.Drawing.Image)(resources.GetObject("ClipCopy.Image")));
            this.ClipCopy.Key = "ClipCopy";
            this.ClipCopy.Name = "ClipCopy";
            this.ClipCopy.Text = "Kopieren";
            this.ClipCopy.ToolTipText = "Auswahl in Zwischenablage kopieren (Strg+C)";
            // 
            // ClipPaste
            // 
            this.ClipPaste.CategoryName = "EditCommand";
            this.ClipPaste.Image = ((System.Drawing.Image)(resources.GetObject("ClipPaste.Image")));
            this.ClipPaste.Key = "ClipPaste";
            this.ClipPaste.Name = "ClipPaste";
            this.ClipPaste.Text = "Einfügen";
            this.ClipPaste.ToolTipText = "Werte aus Zwischenablage einfügen (Strg+V)";
            // 
            // SpsImport
            // 
            this.SpsImport.CategoryName = "EditCommand";
            this.SpsImport.Image = ((System.Drawing.Image)(resources.GetObject("SpsImport.Image")));
            this.SpsImport.Key = "SpsImport";
            this.SpsImport.Name = "SpsImport";
            this.SpsImport.Text = "Daten aus Leitsystem übernehmen...";
            this.SpsImport.ToolTipText = "Daten aus Leitsystem übernehmen...";
            // 
            // ReloadData
            // 
            this.ReloadData.CategoryName = "ViewCommand";
            this.ReloadData.Image = ((System.Drawing.Image)(resources.GetObject("ReloadData.Image")));
            this.ReloadData.Key = "ReloadData";
            this.ReloadData.Name = "ReloadData";
            this.ReloadData.Text = "Werte aus Datenbank laden...";
            this.ReloadData.ToolTipText = "Werte aus Datenbank laden...";
            // 
            // Find
            // 
            this.Find.CategoryName = "ViewCommand";
            this.Find.Image = ((System.Drawing.Image)(resources.GetObject("Find.Image")));
            this.Find.Key = "Find";
            this.Find.Name = "Find";
            this.Find.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.Find.Text = "Parameter suchen...";
            this.Find.ToolTipText = "Parameter suchen... (Strg+F)";
            // 
            // DeleteSelectedCells
            // 
            this.DeleteSelectedCells.Image = ((System.Drawing.Image)(resources.GetObject("DeleteSelectedCells.Image")));
            this.DeleteSelectedCells.Key = "DeleteSelectedCells";
            this.DeleteSelectedCells.Name = "DeleteSelectedCells";
            this.DeleteSelectedCells.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.DeleteSelectedCells.Text = "Markierte Werte löschen...";
            this.DeleteSelectedCells.ToolTipText = "Markierte Werte löschen (Strg+Entf)...";
            // 
            // EditSludgeReport
            // 
            this.EditSludgeReport.CategoryName = "EditCommand";
            this.EditSludgeReport.Image = ((System.Drawing.Image)(resources.GetObject("EditSludgeReport.Image")));
            this.EditSludgeReport.Key = "EditSludgeReport";
            this.EditSludgeReport.Name = "EditSludgeReport";
            this.EditSludgeReport.Text = "Klärschlammgutachten...";
            this.EditSludgeReport.ToolTipText = "Klärschlammgutachten...";
            // 
            // DefaultExport
            // 
            this.DefaultExport.CategoryName = "ViewCommand";
            this.DefaultExport.Image = ((System.Drawing.Image)(resources.GetObject("DefaultExport.Image")));
            this.DefaultExport.Key = "DefaultExport";
            this.DefaultExport.Name = "DefaultExport";
            this.DefaultExport.Text = "Standard-Export...";
            this.DefaultExport.ToolTipText = "Standard-Export (Betriebsprotokoll, Betriebsdaten)...";
            // 
            // LeftRebar1
            // 
            this.LeftRebar1.CommandManager = this.uiCmdManager;
            this.LeftRebar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftRebar1.Location = new System.Drawing.Point(0, 0);
            this.LeftRebar1.Name = "LeftRebar1";
            this.LeftRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // RightRebar1
            // 
            this.RightRebar1.CommandManager = this.uiCmdManager;
            this.RightRebar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightRebar1.Location = new System.Drawing.Point(0, 0);
            this.RightRebar1.Name = "RightRebar1";
            this.RightRebar1.Size = new System.Drawing.Size(0, 0);
            // 
            // TopRebar1
            // 
            this.TopRebar1.CommandBars.AddRange(new Janus.Windows.UI.CommandBars.UICommandBar[] {
            this.uiCommandBar1,
            this.uiCommandBar2,
            this.uiCommandBar3});
            this.TopRebar1.CommandManager = this.uiCmdManager;
            this.TopRebar1.Controls.Add(this.uiCommandBar1);
            this.TopRebar1.Controls.Add(this.uiCommandBar2);
            this.TopRebar1.Controls.Add(this.uiCommandBar3);
            this.TopRebar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopRebar1.Location = new System.Drawing.Point(0, 0);
            this.TopRebar1.Name = "TopRebar1";
            this.TopRebar1.Size = new System.Drawing.Size(994, 28);
            // 
            // tabStrip
            // 
            this.tabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStrip.Location = new System.Drawing.Point(0, 28);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(994, 524);
            this.tabStrip.TabIndex = 7;
            this.tabStrip.TabsStateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(255, 192, 128);
            this.tabStrip.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2003;
            this.tabStrip.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabStrip_SelectedTabChanged);
            // 
            // DefaultExport1
            // 
            this.DefaultExport1.Key = "DefaultExport";
            this.DefaultExport1.Name = "DefaultExport1";
            // 
            // UserInputPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabStrip);
            this.Controls.Add(this.uiStatusBar);
            this.Controls.Add(this.TopRebar1);
            this.Name = "UserInputPanel";
            this.Size = new System.Drawing.Size(994, 575);
            ((System.ComponentModel.ISupportInitialize)(this.uiCmdManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BottomRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar1)).EndInit();
            this.uiCommandBar1.ResumeLayout(false);
            this.uiCommandBar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiCommandBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightRebar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopRebar1)).EndInit();
            this.TopRebar1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
            this.ResumeLayout(false);

        }

	#endregion

	}
}
