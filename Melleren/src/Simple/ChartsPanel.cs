/*
 * Shows configured charts in a panel: a toolbar with a period combo and a chart combo, plus a
 * ChartControl filling the rest when a document exists. Picking a chart or period, or the panel
 * becoming visible, ends in DoUpdateChart, which writes the period to the plant and the chart key
 * to the chart control. A schema change only sets a flag, and the chart and period lists are
 * rebuilt the next time the main form becomes visible.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.ComponentModel;
using Melleren.Common;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using Janus.Windows.GridEX;
using Melleren.Documents;
using Melleren.Command;
using Janus.Windows.EditControls;
using Obrotro;
using Janus.Windows.GridEX.EditControls;
using Melleren.Simple;

namespace Melleren.Simple
{
  public partial class ChartsPanel : ViewPanelBase
  {
    /// <summary>
    /// Set by the document's schema-change event and cleared after the lists are rebuilt.
    /// </summary>
    private bool _isSchemaModifiedChanged = false;
    /// <summary>
    /// Created only when a document is present at construction.
    /// </summary>
    private ChartControl _chartControl = null;
    #region Designer

    private Janus.Windows.UI.CommandBars.UICommandManager uiCmdManager;
    private Janus.Windows.UI.CommandBars.UIRebar BottomRebar1;
    private Janus.Windows.UI.CommandBars.UICommandBar uiCommandBar1;
    private Janus.Windows.UI.CommandBars.UICommand Period1;
    private Janus.Windows.UI.CommandBars.UICommand Period;
    private Janus.Windows.UI.CommandBars.UIRebar TopRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar LeftRebar1;
    private Janus.Windows.UI.CommandBars.UIRebar RightRebar1;
    private Janus.Windows.UI.CommandBars.UICommand Separator1;
    private Janus.Windows.UI.CommandBars.UICommand PreviousChart1;
    private Janus.Windows.UI.CommandBars.UICommand NextChart1;
    private Janus.Windows.UI.CommandBars.UICommand PreviousChart;
    private Janus.Windows.UI.CommandBars.UICommand SelectChart;
    private Janus.Windows.UI.CommandBars.UICommand NextChart;
    private Janus.Windows.EditControls.UIComboBox cboPeriod;
    private Janus.Windows.EditControls.UIComboBox cboCharts;
    private Janus.Windows.UI.CommandBars.UICommand Charts;
    private Janus.Windows.UI.CommandBars.UICommand Charts1;
    private Janus.Windows.UI.CommandBars.UICommand CalcFigures1;
    private Janus.Windows.UI.CommandBars.UICommand CalcFigures;
    #endregion

    /// <summary>
    /// Konstruktor der Klasse
    /// </summary>
    public ChartsPanel()
    {
      InitializeComponent();
      // Without a document no chart control is created and no schema event is subscribed.
      if (_doc != null)
      {
        _chartControl = new ChartControl(_doc);
        _chartControl.Dock = DockStyle.Fill;
        base.Controls.Add(_chartControl);
        _doc.IsSchemaModifiedChanged += new EventHandler(IsSchemaModifiedChanged);
      }
      InitControls();
    }

    private void InitControls()
    {
      InitChartList();
      UpdatePeriodList();
    }

    private void InitChartList()
    {
      cboCharts.Items.Clear();
      if (_doc == null)
        return;
      // Configured keys missing from the document's Chart table are skipped, so the combo can hold
      // fewer entries than the config; each item shows the chart name and carries its key as
      // value.
      foreach (SimpleViewConfig.ChartConfig config in SimpleMainForm.Config.ChartsView.Charts)
      {
        PlantDocumentData.ChartRow row = _doc.Chart.FindByChartKey(config.ChartKey);
        if (row != null)
        {
          cboCharts.Items.Add(row.Name, row.ChartKey);
        }
      }
      // Selecting the first entry raises SelectedItemChanged, which updates the chart.
      if (cboCharts.Items.Count > 0) cboCharts.SelectedIndex = 0;
    }


    protected override void OnLoad(EventArgs e)
    {
      // If SimpleMainForm is null at load, later schema changes never trigger a rebuild here.
      if (SimpleMainForm != null)
        SimpleMainForm.VisibleChanged += SimpleMainForm_VisibleChanged;
      base.OnLoad(e);
    }

    private void IsSchemaModifiedChanged(object sender, EventArgs e)
    {
      _isSchemaModifiedChanged = true;
    }

    private void SimpleMainForm_VisibleChanged(object sender, EventArgs e)
    {
      // Only the change to visible checks the flag; hiding the form does nothing.
      if (!SimpleMainForm.Visible)
        return;
      if (_isSchemaModifiedChanged)
      {
        InitControls();
        _isSchemaModifiedChanged = false;
      }
    }

    private int SelectedPeriod
    {
      get
      {
        // Yields -1 when nothing is selected or the value is not an int, which makes DoUpdateChart
        // skip.
        if (!(cboPeriod.SelectedValue is int))
          return -1;
        return (int)cboPeriod.SelectedValue;
      }
    }

    private bool InUpdatePeriodList = false;

    internal void UpdatePeriodList()
    {
      // Re-entry guard: a nested call returns at once, and the finally clears the flag even when
      // UpdatePeriodCombo throws.
      if (InUpdatePeriodList)
        return;
      try
      {
        InUpdatePeriodList = true;
        UpdatePeriodCombo(cboPeriod);
      }
      finally
      {
        InUpdatePeriodList = false;
      }
    }

    private void DoNextChart()
    {
      // Stops at the end instead of wrapping: with 3 charts at index 2, 3 < 3 fails and nothing
      // changes. A change raises cboCharts_SelectedItemChanged and so updates the chart.
      if (cboCharts.SelectedIndex + 1 < cboCharts.Items.Count) cboCharts.SelectedIndex++;
    }

    private void DoPreviousChart()
    {
      if (cboCharts.SelectedIndex - 1 >= 0) cboCharts.SelectedIndex--;
    }

    private void DoUpdateChart()
    {
      // Needs both a period of 0 or more and a string chart key; otherwise plant and chart stay as
      // they are.
      if (SelectedPeriod >= 0 && cboCharts.SelectedValue is string)
      {
        _doc.ThePlant.SelectedPeriod = SelectedPeriod;
        _chartControl.ChartKey = (string)cboCharts.SelectedValue;
      }
    }

    private void DoCalcFigures()
    {
      new CmdCalculateFigures().Execute();
    }

    #region Commands
    private void uiCmdManager_CommandClick(object sender, CommandEventArgs e)
    {
      try
      {
        UICommand cmd = e.Command;
        // Keys are the UICommand Key strings; the Period and Charts containers match no case, as
        // their combos drive updates through their own events.
        switch (cmd.Key)
        {
          case "NextChart":
            DoNextChart();
            break;
          case "PreviousChart":
            DoPreviousChart();
            break;
          case "Refresh":
            DoUpdateChart();
            break;
          case "CalcFigures":
            DoCalcFigures();
            break;
        }
      }
      catch (Exception ex)
      {
        // Errors from any command are shown to the user instead of leaving the toolbar event.
        MellerenApplication.ShowException("Fehler bei Befehlsausführung!", ex);
      }
    }
    #endregion

    private void cboCharts_SelectedItemChanged(object sender, EventArgs e)
    {
      DoUpdateChart();
    }

    private void cboPeriod_SelectedItemChanged(object sender, EventArgs e)
    {
      DoUpdateChart();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      // Pulls the document's selected period into the combo first, so the chart follows a period
      // chosen elsewhere; a negative id leaves the combo unchanged.
      if (_doc != null && _doc.SelcetedPeriodId >= 0) cboPeriod.SelectedValue = _doc.SelcetedPeriodId;
      DoUpdateChart();
      base.OnVisibleChanged(e);
    }
  }
}
