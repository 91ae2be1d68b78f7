/*
 * Shows and edits one stored chart. It edits the chart's row fields and its series binding, and
 * applies style changes to the live chart control as a preview. EditChart looks up the row by the
 * control's chart key, parses the row's Bindings text into a ChartBindingData, and fills the
 * controls under the m_processValueChanged counter so that filling is not taken as user input.
 * After that, user edits go to the binding item of the remembered series (m_SelectedSeriesIndex)
 * or straight to the matching chart series. ApplyChanges validates every tab page, writes the
 * trimmed row fields, the box chart parameters and the value base, and then serializes the binding
 * back into the row. RejectChanges reloads the chart control from the row. EditChart must run
 * before any series control is used, because the handlers read m_ChartControl and m_ChartBinding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using Janus.Windows.UI.Tab;

using Nevron.NChart;

using Melleren.Facade;

using Melleren.Common;
using Melleren.Common.Data;

using Melleren.Framework;
using Melleren.Reports;
using Melleren.Documents;
using Melleren.Controls;


namespace Melleren {
    /// <summary>
    /// Wird zur Anzeige und zum Bearbeiten von Diagrammen verwendet.
    /// </summary>
    internal class EditChartForm : PlantDocumentFormBase {
        
        /// <summary>
        /// Entries of cbChartType. The form never stores them directly: GetChartType derives the
        /// type from the binding's ChartType text, and only ApplyBoxChartSettings writes that text.
        /// </summary>
        public enum ChartTypes { Standard, BoxChart };

        /// <summary>
        /// Upper length bound used by CheckSeriesName and CheckExpression for the series name and
        /// the Y value expression.
        /// </summary>
        public const int MaxStringLength = 200;

        //--
        #region private member

        private PlantDocumentData.ChartRow m_ChartRow = null;
        /// <summary>
        /// Parsed binding of m_ChartRow. Its Series list has the same order as the lbSeries
        /// entries, so a list index is also a binding index. Each item's SeriesIndex points into
        /// the active chart's Series collection. It is null when EditChart finds no row.
        /// </summary>
        private ChartBindingData m_ChartBinding = null;
        /// <summary>
        /// Chart being edited. Style changes are written to its series at once and it is refreshed,
        /// so the preview follows the dialog before anything is saved.
        /// </summary>
        private ChartControl m_ChartControl = null;

        /// <summary>
        /// Set while lbSeries is changed in code, so its SelectedIndexChanged handler does not
        /// treat that change as a user selection.
        /// </summary>
        private int m_ignoreSelectedIndexChanged = 0;
        /// <summary>
        /// Counter, not a flag, because the Update and Reset methods nest (UpdateSeriesControls
        /// calls UpdateChartSeriesControls). While it is above zero, Value_Changed,
        /// Aggregate_SelectedValueChanged and Period_SelectedValueChanged return at once, so
        /// filling controls from the binding neither writes back into it nor sets HasChanges.
        /// </summary>
        private int m_processValueChanged = 0;
        /// <summary>
        /// Last list index that passed the series error check. GetBindingSeries and the Validated
        /// handlers write to this series, not to the list box's current selection. -1 means no
        /// series is selected, and then the series checks accept any text.
        /// </summary>
        private int m_SelectedSeriesIndex = -1;

        /// <summary>
        /// Permissions captured once in the constructor. They decide whether the expert tab exists,
        /// whether category 1 is editable and whether the chart is editable at all.
        /// </summary>
        private Permissions m_Perms;

        #endregion

        //--
        #region Konstruktoren

        public EditChartForm() {
            // Controls must exist before the permissions, column lengths and combo items are
            // applied to them.
            InitializeComponent();

            // Read before InitControls, which uses it to drop the expert tab and lock category 1.
            m_Perms = _app.Perms;
            // Document must be set before InitControls, which reads column lengths from it.
            this.Document = MellerenApplication.Current.Documents.ActiveDocument as UiPlantDocument;
            Icon = Melleren.Properties.Resources.IcoChart;
            // InitControls ends with ResetControls, so the form opens with empty, disabled inputs
            // until EditChart loads a chart.
            InitControls();
            // The form opens on the series tab, not on the first tab.
            TabStrip.SelectedTab = tabSeries;

        }

        /// <summary>
        /// 
        /// </summary>
        private void InitControls() {
            // The chart key box takes its limit from the data column, which is the same limit
            // txtChartKey_Validating checks.
            this.txtChartKey.MaxLength = Document.Chart.ChartKeyColumn.MaxLength;
            
            if(!m_Perms.AdminChartTemplate) {
                // Expert-Tab nur für ChartTemplateAdmins anzeigen
                TabStrip.TabPages.Remove(tabExpert);
            }

            // Negative padding draws the error icon inside the right edge of the edit box.
            error.SetIconPadding(txtName,            -18);
            error.SetIconPadding(txtCategory1,       -18);
            error.SetIconPadding(txtCategory2,       -18);
            error.SetIconPadding(txtCategory3,       -18);
            error.SetIconAlignment(txtDescription, ErrorIconAlignment.TopRight);

            error.SetIconPadding(txtSeriesName,      -18);
            error.SetIconPadding(txtExpYValue,       -18);

            // Combos are filled before ResetControls, which sets SelectedValue on them and needs
            // the items to exist.
            PopulateChartTypeCombo() ;
            PopulateValueBase();
            PopulateInterval();
            PopulateAggregate();
            PopulatePeriod();

            // Category 1 is editable only by template admins. UpdateControls does not change this.
            txtCategory1.Enabled = m_Perms.AdminChartTemplate;

            // No chart is loaded yet, so every input is cleared and the series controls are
            // disabled.
            ResetControls();
        }

        /// <summary>
        /// Each entry is added as display text then value. The code selects by the second argument,
        /// e.g. SelectedValue = ChartTypes.BoxChart.
        /// </summary>
        private void PopulateChartTypeCombo() {
            this.cbChartType.Items.Clear();
            this.cbChartType.Items.Add("Standard", ChartTypes.Standard);
            this.cbChartType.Items.Add("BoxChart", ChartTypes.BoxChart);
        }

        /// <summary>
        /// 
        /// </summary>
        private void PopulateValueBase() {
            // The values are ValueBase members. ApplyChanges stores SelectedValue.ToString(), e.g.
            // "Month", and GetValueBase parses that text back with Enum.Parse.
            this.cbValueBase.Items.Clear();
            this.cbValueBase.Items.Add("Tagesmittelwerte", ValueBase.Day);
            this.cbValueBase.Items.Add("Monatsmittelwerte", ValueBase.Month);
            this.cbValueBase.Items.Add("Jahresmittelwerte", ValueBase.Year);

        }

        private void PopulateInterval()
        {
            // These values are the interval tokens that UpdateSeriesControls matches in the stored
            // aggregate and that Aggregate_SelectedValueChanged writes back, e.g. "DayOfWeek".
            this.cbInterval.Items.Clear();
            this.cbInterval.Items.Add("Tag", "Day");
            this.cbInterval.Items.Add("Wochentag", "DayOfWeek");
            this.cbInterval.Items.Add("Monat", "Month");
            this.cbInterval.Items.Add("Jahr", "Year");
        }

        private void PopulateAggregate()
        {
            // Values are the aggregate function names used in the stored expression. "Avg" is
            // special: it is stored as the bare interval.
            this.cbAggregate.Items.Clear();
            this.cbAggregate.Items.Add("Mittelwert", "Avg");
            this.cbAggregate.Items.Add("Median", "Median");
            this.cbAggregate.Items.Add("Minimum", "Min");
            this.cbAggregate.Items.Add("Maximum", "Max");
            this.cbAggregate.Items.Add("Summe", "Sum");
            this.cbAggregate.Items.Add("Anzahl", "Count");
        }

        private void PopulatePeriod()
        {
            // "Default" is stored as is. "YearCompare" is stored together with the offset from
            // iudOffset.
            this.cbPeriod.Items.Clear();
            this.cbPeriod.Items.Add("Betrachtungszeitraum", "Default");
            this.cbPeriod.Items.Add("Jahresvergleich", "YearCompare");
        }

        /// <summary>
        /// Rebuilds the list from the binding, one entry per binding series in binding order, which
        /// keeps list index and binding index equal. The list is cleared first, so it ends up empty
        /// when there is no chart control or no active chart.
        /// </summary>
        private void PopulateSeriesCombo() {
            lbSeries.Items.Clear();

            if (m_ChartControl == null) {
                return;
            }

            NChart chart = m_ChartControl.GetActiveChart();
            if (chart == null) {
                return;
            }

            string seriesName;
            foreach(ChartBindingData.SeriesItem bSeries in m_ChartBinding.Series) {
                seriesName = GetSeriesName(bSeries);
                this.lbSeries.Items.Add(seriesName);
            }
        }

        #endregion

        //--
        #region Public Methoden

        public void EditChart(ChartControl ctl) {
            // The control's chart key selects the row in the active document's Chart table.
            m_ChartRow = Document.Chart.FindByChartKey(ctl.ChartKey);
            // A missing row leaves m_ChartBinding null, and UpdateControls then resets all
            // controls. A row without bindings starts with an empty binding.
            if (m_ChartRow != null && !m_ChartRow.IsBindingsNull()) {
                // The stored binding text is parsed into a fresh object. Edits in this dialog
                // change only this object until ApplyChanges serializes it back.
                m_ChartBinding = ChartBindingData.Create(m_ChartRow.Bindings);
            } else {
                m_ChartBinding = m_ChartRow != null ? new ChartBindingData() : null;
            }
            m_ChartControl = ctl;

            // Fills the common fields and rebuilds the series list. It resets everything when row,
            // binding or control is missing.
            UpdateControls();

            // The first series is selected so its controls are filled at once.
            if(lbSeries.Items.Count > 0) {
                // Setting SelectedIndex raises SelectedIndexChanged, and that handler fills the
                // series controls for entry 0 and remembers it in m_SelectedSeriesIndex.
                lbSeries.SelectedIndex = 0;
            }
        }

        #endregion


        /// <summary>
        /// Any ChartType text not starting with "BoxChart", and also a null binding, counts as
        /// Standard.
        /// </summary>
        private ChartTypes GetChartType() {
            // ChartType holds the whole expression including its parameters, so only the prefix is
            // compared.
            if (m_ChartBinding != null && m_ChartBinding.ChartType.StartsWith("BoxChart")) {
                return ChartTypes.BoxChart;
            }
            return ChartTypes.Standard;
        }

        /// <summary>
        /// Day is returned when there is no binding, as well as when the stored text cannot be
        /// parsed.
        /// </summary>
        private ValueBase GetValueBase() {
            ValueBase rc = ValueBase.Day;
            if (m_ChartBinding == null) {
                return rc;
            }
            try {
                // Enum.Parse is case-sensitive here. Null, empty or unknown text falls back to
                // Day.
                rc = (ValueBase)Enum.Parse(typeof(ValueBase), m_ChartBinding.ValueBase);
            } catch {
            }
            
            return rc;
        }

        //--
        #region Control-Synchronisation

        /// <summary>
        /// 
        /// </summary>
        private void UpdateControls() {
            // Raised before the first control is written and lowered in finally, so the counter is
            // balanced even on the early return after ResetControls.
            try {
                m_processValueChanged++;

                // If any one of row, binding or chart control is missing, the form shows empty
                // controls.
                if (m_ChartRow == null || m_ChartBinding == null || m_ChartControl == null) {
                    ResetControls();
                    return;
                }

                // The group layout depends on the binding's chart type, so it is set before the
                // fields are filled.
                UpdateBoxChartVisibility();

                // A chart is editable for system chart admins on system charts, user chart admins
                // on user charts, and template admins on any chart.
                bool enableEdit =  (IsSystemChart() && m_Perms.AdminSysChart) || 
                                   (IsUserChart()   && m_Perms.AdminUserChart) ||
                                   m_Perms.AdminChartTemplate;
                
                //--------

                // Read
                this.tabCommon.Enabled = enableEdit;
                this.tabSeries.Enabled = enableEdit;

                // Write
                this.txtChartKey.Enabled = enableEdit;
                txtName.Enabled = enableEdit;
                txtDescription.Enabled = enableEdit;
                txtCategory2.Enabled = enableEdit;
                txtCategory3.Enabled = enableEdit;

                //--------

                txtChartKey.Text = m_ChartRow.ChartKey;
                txtName.Text = m_ChartRow.Name;;
                // Optional columns show as empty text when they hold DBNull.
                txtCategory1.Text = m_ChartRow.IsCategory1Null() ? string.Empty : m_ChartRow.Category1;
                txtCategory2.Text = m_ChartRow.IsCategory2Null() ? string.Empty : m_ChartRow.Category2;
                txtCategory3.Text = m_ChartRow.IsCategory3Null() ? string.Empty : m_ChartRow.Category3;
                txtDescription.Text = m_ChartRow.IsDescriptionNull() ? string.Empty : m_ChartRow.Description;

                // These are the same enum values the combos were filled with, so the matching
                // entry is selected.
                cbChartType.SelectedValue = GetChartType();
                cbValueBase.SelectedValue = GetValueBase();

                // Rebuilds the list from the binding. EditChart then selects the first entry.
                PopulateSeriesCombo();

            } finally {
                m_processValueChanged--;
            }
        }

        /// <summary>
        /// Uses the designer positions as an example: the box group at Top 185 with Height 76 puts
        /// the format group at 185 + 76 + 4 = 265. Without the box group, the format group moves up
        /// to 185.
        /// </summary>
        private void UpdateBoxChartVisibility() {
            if (GetChartType() == ChartTypes.BoxChart) {
                this.grpBoxChart.Visible = true;
                // The format group moves below the box chart group with a 4 px gap. When that
                // group is hidden, the format group takes its place.
                this.grpSeriesFormat.Top = this.grpBoxChart.Top + this.grpBoxChart.Height + 4;
            } else {
                this.grpBoxChart.Visible = false;
                this.grpSeriesFormat.Top = this.grpBoxChart.Top;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void UpdateSeriesControls(int idx) {
            // Every control written below would otherwise raise Value_Changed or the combo
            // handlers and write the values straight back into the binding.
            try {
                m_processValueChanged++;

                // In box charts the chart type decides the series set, so most data source and
                // format controls are locked below.
                bool boxChart = (GetChartType() == ChartTypes.BoxChart);

                NChart chart = m_ChartControl.GetActiveChart();
                // idx is the list and binding position. The chart series position comes from the
                // binding item's SeriesIndex, which can differ from idx.
                ChartBindingData.SeriesItem bSeries = m_ChartBinding.Series[idx];

                NSeries nSeries = chart.Series[bSeries.SeriesIndex];

                //--------
                // Datenquelle

                this.btnNew.Enabled = !boxChart;
                // Only non-template series can be deleted, and box charts allow neither adding nor
                // deleting.
                this.btnDelete.Enabled = !bSeries.IsTemplate && !boxChart;

                this.txtExpYValue.Text = bSeries.ExpYValue;

                // The expression box and parameter picker stay editable for every selected series,
                // including template series and box chart series.
                this.txtExpYValue.Enabled = true;
                this.btnSelectParamKey.Enabled = true;

                string interval;
                string aggregate;
                string period;

                // Splits the stored Aggregate text into an aggregate part and an interval part.
                // The comparisons below ignore case, and an interval that is not recognised shows
                // as Day.
                ChartBinder.ParseAggregateExpression(bSeries.Aggregate, out aggregate, out interval);
                if (String.Equals(interval, "DayOfWeek", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.cbInterval.SelectedValue = "DayOfWeek";
                }
                else if (String.Equals(interval, "Month", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.cbInterval.SelectedValue = "Month";
                }
                else if (String.Equals(interval, "Year", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.cbInterval.SelectedValue = "Year";
                }
                else
                {
                    this.cbInterval.SelectedValue = "Day";
                }

                // Interval can be changed only in standard charts.
                this.cbInterval.Enabled = !boxChart;

                // The aggregate is read from the stored expression only for intervals other than
                // Day. For Day it is shown as Avg and locked, matching what
                // Aggregate_SelectedValueChanged stores.
                if (((string)this.cbInterval.SelectedValue) != "Day") 
                {
                    if (String.Equals(aggregate, "Min", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cbAggregate.SelectedValue = "Min";
                    }
                    else if (String.Equals(aggregate, "Max", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cbAggregate.SelectedValue = "Max";
                    }
                    else if (String.Equals(aggregate, "Sum", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cbAggregate.SelectedValue = "Sum";
                    }
                    else if (String.Equals(aggregate, "Median", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cbAggregate.SelectedValue = "Median";
                    }
                    else if (String.Equals(aggregate, "Count", StringComparison.InvariantCultureIgnoreCase))
                    {
                        this.cbAggregate.SelectedValue = "Count";
                    }
                    else
                    {
                        // Any aggregate that is not recognised, including an empty one, shows as
                        // Avg. This matches the bare-interval form that Avg is stored in.
                        this.cbAggregate.SelectedValue = "Avg";
                    }
                    this.cbAggregate.Enabled = !boxChart;
                }
                else
                {
                    this.cbAggregate.SelectedValue = "Avg";
                    this.cbAggregate.Enabled = false;
                }

                int offset;
                // Splits the stored Period text into its name and an integer offset.
                ChartBinder.ParsePeriodExpression(bSeries.Period, out period, out offset);
                // Written while the counter is raised. iudOffset.ValueChanged is wired to
                // Period_SelectedValueChanged, which therefore returns early and does not rewrite
                // the Period.
                this.iudOffset.Value = offset;

                if (String.Equals(period, "YearCompare", StringComparison.InvariantCultureIgnoreCase))
                {
                    this.cbPeriod.SelectedValue = "YearCompare";
                    // Offset applies only to the year comparison, and never in box charts.
                    this.iudOffset.Enabled = !boxChart;
                }
                else
                {
                    this.cbPeriod.SelectedValue = "Default";
                    this.iudOffset.Enabled = false;
                }

                this.cbPeriod.Enabled = !boxChart;

                //--------
                // Diagrammserie
                this.txtSeriesName.Enabled = true;
                // Uses the binding's name if set, else the chart series name, else the
                // placeholder.
                this.txtSeriesName.Text = GetSeriesName(bSeries);

                // The box chart quantiles live in the chart type text, not in the series, so every
                // series shows the same four values.
                UpdateBoxChartControls();
                // Colour, size and visibility are read from the chart series, not from the
                // binding.
                UpdateChartSeriesControls(nSeries);

            } finally {
                m_processValueChanged--;
            }
        }

        private void UpdateBoxChartControls() {
            ValueBase groupBy;
            float open, close, low, high;
            int idxMedian, idxLow, idxHigh;

            ParseBoxChartExpression(m_ChartBinding.ChartType, out groupBy, out open, out close, out low, out high, out idxMedian, out idxLow, out idxHigh);
            // Fraction to percent. The rounding matters because float products are not exact:
            // 0.29f * 100 is just under 29 and a plain cast would give 28.
            iudOpen.Value = (int)Math.Round(open * 100);
            iudClose.Value = (int)Math.Round(close * 100);
            iudHigh.Value = (int)Math.Round(high * 100);
            iudLow.Value = (int)Math.Round(low * 100);
        }

        private void UpdateChartSeriesControls(NSeries series) {
            if(series == null) {
                return;
            }

            try {
                m_processValueChanged++;

                bool boxChart = (GetChartType() == ChartTypes.BoxChart);

                // Shows the chart series' current visibility. The box is locked for box charts.
                chkSeriesVisible.Checked = series.Visible;
                chkSeriesVisible.Enabled = !boxChart;

                // Each supported series type keeps its colour and size in different properties,
                // and each size has its own range for converting to and from the 1..100 trackbar.
                if(series is NLineSeries) {

                    NLineSeries s = (NLineSeries)series;
                
                    clrSeriesColor.SelectedColor = s.LineBorder.Color;
                    clrSeriesColor.Enabled = true;

                    // Example: a border width of 3 in range 1..10 gives trackbar 30.
                    SetLineSize(s.LineBorder.Width);
                    trbSize.Enabled = true;


                } else if (series is NPointSeries) {

                    NPointSeries s = (NPointSeries)series;

                    clrSeriesColor.SelectedColor = s.PointBorder.Color;
                    clrSeriesColor.Enabled = true;

                    // Example: a point size of 1.0 in range 0.5..2 gives trackbar 50.
                    SetPointSize(s.Size);
                    trbSize.Enabled = true;


                } else if (series is NBarSeries) {

                    NBarSeries s = (NBarSeries)series;

                    clrSeriesColor.SelectedColor = s.BarFillEffect.Color;
                    clrSeriesColor.Enabled = true;

                    // Bar width percent maps one to one, e.g. 70 gives trackbar 70.
                    SetBarSize(s.WidthPercent);
                    trbSize.Enabled = true;


                } else if (series is NStockSeries && boxChart) {

                    NStockSeries s = (NStockSeries)series;

                    clrSeriesColor.SelectedColor = s.UpFillEffect.Color;
                    clrSeriesColor.Enabled = true;

                    // Example: a candle width of 5 in range 1..20 gives trackbar 25.
                    SetCandleSize(s.CandleWidth);
                    trbSize.Enabled = true;


                } else {
                    // Series types not handled above get empty, disabled style controls.
                    ResetChartSeriesControls();
                }

            } finally {
                m_processValueChanged--;
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        private void ResetControls() {
            try {
                m_processValueChanged++;

                txtChartKey.Text = String.Empty;
                txtName.Text = String.Empty;
                txtCategory1.Text = String.Empty;
                txtCategory2.Text = String.Empty;
                txtCategory3.Text = String.Empty;
                txtDescription.Text = String.Empty;

                cbChartType.SelectedValue = ChartTypes.Standard;
                cbValueBase.SelectedValue = ValueBase.Day;
                    
                // Clears the list. It stays empty when no chart control is loaded.
                PopulateSeriesCombo();
                ResetSeriesControls();

            } finally {
                m_processValueChanged--;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void ResetSeriesControls() {
            try {
                m_processValueChanged++;

                btnNew.Enabled = false;
                btnDelete.Enabled = false;

                txtExpYValue.Text = String.Empty;
                txtExpYValue.Enabled = false;
                btnSelectParamKey.Enabled = false;

                // "?" matches none of the item values, so no entry is meant to be selected.
                cbInterval.SelectedValue = "?";
                cbAggregate.SelectedValue = "?";
                cbPeriod.SelectedValue = "?";

                cbInterval.Enabled = false;
                cbAggregate.Enabled = false;
                iudOffset.Enabled = false;

                txtSeriesName.Enabled = false;
                txtSeriesName.Text = String.Empty;
                // Color.Empty shows as the picker's empty-colour text.
                clrSeriesColor.SelectedColor = Color.Empty;
                clrSeriesColor.Enabled = false;

                ResetChartSeriesControls();

            } finally {
                m_processValueChanged--;
            }
        }

        private void ResetChartSeriesControls() {
            try {
                m_processValueChanged++;

                clrSeriesColor.SelectedColor = Color.Empty;
                clrSeriesColor.Enabled = false;

                // 1 is the trackbar minimum set in InitializeComponent.
                trbSize.Value = 1;
                trbSize.Enabled = false;

                chkSeriesVisible.Enabled = false;
                chkSeriesVisible.Checked = false;
                
            } finally {
                m_processValueChanged--;
            }
        }

        #endregion

        //--
        #region Applys & Resets

        /// <summary>
        /// 
        /// </summary>
        public override bool ApplyChanges() {
            // Order of steps: validate, replace the binding from the expert XML if that tab is
            // shown, write the row fields, save the chart control settings, rewrite the box chart
            // parameters, store the value base, serialize the binding into the row, end the edit.
            try {
                //--
                if (ValidateAll()) {
                    //--
                    this.m_ChartRow.BeginEdit();

                    // On the expert tab the edited XML replaces the whole binding, including
                    // series state. That text was taken from the binding when the tab was opened.
                    if (TabStrip.SelectedTab == tabExpert) {
                        m_ChartBinding = ChartBindingData.Create(txtBindings.Text);
                    }
                    m_ChartRow.BeginEdit();

                    // Row fields are written from the common tab. ApplyString trims them and turns
                    // empty text into null.
                    ApplyRowChanges();

                    // update binding data
                    m_ChartControl.SaveSettings();
                    // Only box charts have their ChartType text rebuilt. Standard charts keep the
                    // stored text unchanged.
                    if (GetChartType() == ChartTypes.BoxChart) {
                        ApplyBoxChartSettings();
                    }
                    // SelectedValue is a ValueBase, so this stores "Day", "Month" or "Year", which
                    // GetValueBase parses back.
                    m_ChartBinding.ValueBase = cbValueBase.SelectedValue.ToString();
                    // The serialized binding becomes the row's Bindings value. Series edits made
                    // in the dialog are persisted only here.
                    m_ChartRow.Bindings = m_ChartBinding.SaveAsXmlString();

                    m_ChartRow.EndEdit();

                    // Cleared only after the row edit has ended without an exception.
                    HasChanges = false;
                    return true;
                }
            } catch (Exception ex) {
                // On any exception the row edit is cancelled and false is returned. HasChanges
                // stays set, so the dialog still counts as changed.
                this.m_ChartRow.CancelEdit();
                MellerenApplication.ShowException("Fehler beim Speichern des Diagramms!", ex);
            }
            // Reached when validation fails, after the warning has been shown, or after an
            // exception.
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        private void ApplyRowChanges() {
            // Every row field on the common tab goes through ApplyString, so they all get the same
            // trimming and null rule.
            ApplyString(Document.Chart.ChartKeyColumn, txtChartKey.Text);
            ApplyString(Document.Chart.NameColumn, txtName.Text);
            ApplyString(Document.Chart.Category1Column, txtCategory1.Text);
            ApplyString(Document.Chart.Category2Column, txtCategory2.Text);
            ApplyString(Document.Chart.Category3Column, txtCategory3.Text);
            ApplyString(Document.Chart.DescriptionColumn, txtDescription.Text);
        }

        private void ApplyString(DataColumn dataColumn, string s) {
            object o;

            // Empty input is stored as DBNull where the column allows null, otherwise as an empty
            // string. Other input is trimmed.
            if (String.IsNullOrEmpty(s)) {
                if (dataColumn.AllowDBNull) {
                    o = DBNull.Value;
                } else {
                    o = String.Empty;
                }
            } else {
                o = s.Trim();
            }

            if (m_ChartRow[dataColumn] != o) {
                m_ChartRow[dataColumn] = o;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void ApplyChartSeriesSettings() {
            // Uses the remembered series, not the list box's current selection. Without a series
            // or a matching chart series, nothing changes.
            ChartBindingData.SeriesItem bSeries = GetBindingSeries();
            NSeries nSeries = GetChartSeries(bSeries);
            if(nSeries == null) {
                return;
            }

            ApplyChartSeriesSettings(nSeries);
        }

        private void ApplyChartSeriesSettings(NSeries series) {
            if (series == null)
            {
                return;
            }

            bool boxChart = (GetChartType() == ChartTypes.BoxChart);

            // Visibility is set for every series type, including types not handled below.
            series.Visible = chkSeriesVisible.Checked;

            if(series is NLineSeries) {

                NLineSeries s = (NLineSeries)series;

                // A line series gets the colour on both its border and its fill.
                s.LineBorder.Color = clrSeriesColor.SelectedColor;
                s.LineFillEffect.Color = clrSeriesColor.SelectedColor;
                // GetLineSize returns a rounded whole width, e.g. trackbar 30 gives 3.
                s.LineBorder.Width = GetLineSize();

            } else if (series is NPointSeries) {

                NPointSeries s = (NPointSeries)series;

                s.PointBorder.Color = clrSeriesColor.SelectedColor;
                s.PointFillEffect.Color = clrSeriesColor.SelectedColor;
                s.Size = GetPointSize();

            } else if (series is NBarSeries) {

                NBarSeries s = (NBarSeries)series;

                // A bar series gets the colour on both border and fill. Its width is a percent
                // taken from the trackbar.
                s.BarBorder.Color = clrSeriesColor.SelectedColor;
                s.BarFillEffect.Color = clrSeriesColor.SelectedColor;
                s.WidthPercent = GetBarSize();
            } else if (series is NStockSeries && boxChart) {

                NStockSeries s = (NStockSeries)series;

                // For a stock series only the up fill takes the colour, and the trackbar sets the
                // candle width.
                s.UpFillEffect.Color = clrSeriesColor.SelectedColor;
                s.CandleWidth = GetCandleSize();
            }

            // Refreshes at once, so the change shows in the chart before ApplyChanges.
            m_ChartControl.Refresh();
        }

        private void ApplyBoxChartSettings() {
            ValueBase groupBy;
            float open, close, low, high;
            int idxMedian, idxLow, idxHigh;

            // Parsed first so that groupBy and the three series indexes are kept from the stored
            // expression. Only the four quantiles come from the dialog.
            ParseBoxChartExpression(m_ChartBinding.ChartType, out groupBy, out open, out close, out low, out high, out idxMedian, out idxLow, out idxHigh);

            // Percent in the spin boxes becomes a fraction, e.g. 15 -> 0.15, rounded to two
            // places.
            open = (float)Math.Round(iudOpen.Value / (double)100, 2);
            close = (float)Math.Round(iudClose.Value / (double)100, 2);
            low = (float)Math.Round(iudLow.Value / (double)100, 2);
            high = (float)Math.Round(iudHigh.Value / (double)100, 2);

            CultureInfo culture = CultureInfo.InvariantCulture;
            // Invariant culture keeps '.' as the decimal mark. Under a culture that writes "0,15",
            // the ',' split in ParseBoxChartExpression would see extra arguments. Example:
            // BoxChart(Year, 0.15, 0.85, 0.05, 0.95, -1, -1, -1).
            m_ChartBinding.ChartType = string.Format(culture, "BoxChart({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7})", groupBy, open, close, low, high, idxMedian, idxLow, idxHigh);
        }



        /// <summary>
        /// Returns true only when no direct child control of any tab page has an error message.
        /// Otherwise it shows all messages in one warning.
        /// </summary>
        private bool ValidateAll() {
            // Runs every Validating handler so the error provider is current before it is read.
            this.ValidateChildren();

            StringBuilder errStr = new StringBuilder();
            errStr.AppendLine("Fehler in Eingaben!");
            List<string> pageErrs;
            // Stays -1 while no page has errors.
            int errPage = -1;

            // Only pages still in the strip are checked. The expert tab is absent when
            // InitControls removed it.
            foreach(UITabPage page in TabStrip.TabPages) {
                pageErrs = GetPageErrors(page);
                if(pageErrs.Count > 0) {
                    if(errPage < 0) {
                        // Only the first page found with errors is remembered. Later pages add
                        // messages but do not change it.
                        errPage = page.Index;
                    }
                    foreach(string err in pageErrs) {
                        errStr.AppendLine(err);
                    }
                }
            }

            if(errPage >= 0) {
                // The first page that has errors is brought to the front, and all messages are
                // listed together.
                TabStrip.SelectedIndex = errPage;
                MellerenApplication.ShowWarning(errStr.ToString(), HelpId.NoHelpAvailiable);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public override void RejectChanges() {
            try {
                if (this.HasChanges && m_ChartRow != null) {
                    // Reloads the chart from the stored row to undo preview changes already
                    // applied to the chart control. Failures are only traced, so the base reject
                    // still runs.
                    m_ChartControl.LoadSettings(m_ChartRow);
                }
            } catch (Exception ex) {
                FWTrace.TraceException(ex, "Fehler in EditChartForm.RejectChanges()");
            }
            // The base reject runs in every case, whether or not the reload ran or failed.
            base.RejectChanges();
        }

        private bool IsDeveloper {
            get {
                return m_Perms.IsDeveloperLoggedOn;
            }
        }

        /// <summary>
        /// Without a loaded row, a chart is neither a system chart nor a user chart. Then only
        /// template admins may edit.
        /// </summary>
        private bool IsSystemChart() {
            return (m_ChartRow != null) ? m_ChartRow.IsSystemChart() : false; 
        }

        private bool IsUserChart() {
            return (m_ChartRow != null) ? m_ChartRow.IsUserChart() : false; 
        }
        #endregion


        //--
        #region private Helper-Methoden

        private NSeries GetChartSeries(ChartBindingData.SeriesItem bSeries) {
            // Returns null for a missing binding item, a missing active chart, or a SeriesIndex
            // outside the chart's Series, so callers can return early.
            if(bSeries == null) {
                return null;
            }
            NChart chart = m_ChartControl.GetActiveChart();
            if(chart != null && bSeries.SeriesIndex < chart.Series.Count && bSeries.SeriesIndex >= 0) {
                return chart.Series[bSeries.SeriesIndex];
            }

            return null;
        }

        private ChartBindingData.SeriesItem GetBindingSeries() {
            // The remembered index must be valid for both the list and the binding. Otherwise no
            // series is returned.
            if ((m_ChartBinding != null) && (m_SelectedSeriesIndex >= 0) && (m_SelectedSeriesIndex < lbSeries.Items.Count) 
                 && (m_ChartBinding.Series.Count > m_SelectedSeriesIndex)) {
                return m_ChartBinding.Series[m_SelectedSeriesIndex];
            }

            return null;
        }

        private bool HasError(Control ctl) {
            // An empty or null message from the error provider means the control has no error.
            return !String.IsNullOrEmpty(error.GetError(ctl));
        }

        private bool HasSeriesError() {
            // Only the two series text boxes count. They are the fields whose Validated handlers
            // write into the remembered series.
            return (HasError(txtSeriesName) || HasError(txtExpYValue));
        }

        private List<string> GetPageErrors(UITabPage page) {
            List<string> items = new List<string>();
            string err;
            // Only the page's direct child controls are read, not controls inside group boxes or
            // the split container. A copy of the list is walked: Mono's GetError adds an icon
            // control beside each control it is asked about, and would never reach the end.
            foreach(Control ctl in new System.Collections.ArrayList(page.Controls)) {
                err = error.GetError(ctl);
                if(!String.IsNullOrEmpty(err)) {
                    items.Add(err);
                }
            }
            return items;
        }

        /// <summary>
        /// Gibt die Bezeichnung der Serie zurück.
        /// </summary>
        /// <param name="bSeries">Serie die benannt werden soll</param>
        /// <returns>Name der Serie</returns>
        private string GetSeriesName(ChartBindingData.SeriesItem bSeries) {
            // Name der Serie ist im Binding gespiechert
            if (bSeries == null) {
                // Placeholder text for a missing binding item.
                return "(null)";
            }
            if(!String.IsNullOrEmpty(bSeries.Name)) {
                return bSeries.Name;
            }

            // Nevron Chart verwenden
            NSeries nSeries = GetChartSeries(bSeries);
            if(nSeries != null) {
                return nSeries.Name;
            }
            // Default-Wert zurück geben
            return "[Keine Bezeichnung]";
        }

        /// <summary>
        /// Call before removing the chart series at idx. Later binding entries shift down with the
        /// chart collection, e.g. removing 2 moves 3 to 2 and 4 to 3. The entry at idx itself is
        /// not changed.
        /// </summary>
        private void DecrementIndexes(int idx) {
            foreach(ChartBindingData.SeriesItem bSeries in m_ChartBinding.Series) {
                if(bSeries.SeriesIndex > idx) {
                    bSeries.SeriesIndex--;
                }
            }
        }

        /// <summary>
        /// Prueft ob der String bereits als Name einer Datenreihe vergeben wurde
        /// </summary>
        /// <param name="sName">Name</param>
        /// <returns></returns>
        private bool IsUniqueSeriesName(string sName) {
            // Compared against the name stored in the binding only, not against chart series
            // names. An entry with no stored name never blocks a non-empty name.
            foreach(ChartBindingData.SeriesItem bSeries in m_ChartBinding.Series) {
                if(String.Equals(bSeries.Name, sName)) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gibt einen eindeutigen Namen für die Datenserie zurück.
        /// </summary>
        /// <param name="sName">Name</param>
        /// <returns></returns>
        private string GetUniqueSeriesName(string sName) {
            string s = sName;
            
            int idx = 1;
            while(!IsUniqueSeriesName(s)) {
                // Example: "Neue Datenserie", then "Neue Datenserie (1)", "(2)" and so on. The
                // comparison is ordinal and case-sensitive.
                s = String.Format("{0} ({1})", sName, idx++);
            }

            return s;
        }

        /// <summary>
        /// Berechnet den Wert zw. min und max aus dem Prozentsatz der Groesse
        /// </summary>
        private float CalcValFromPercent(float min, float max, float percent) {
            // Scales max by percent/100 and clamps the result to min..max. min only acts as a
            // floor, e.g. min 1, max 10, percent 5 gives 0.5, which becomes 1.
            return Math.Min(Math.Max(max * percent / (float)100, min), max);
        }

        /// <summary>
        /// Berechnet den Prozentsatz für den Wert zw. min und max 
        /// </summary>
        private int CalcPercentFromVal(float min, float max, float val) {
            // Inverse of CalcValFromPercent, clamped to the trackbar range 1..100. Example: point
            // size 0.2 with max 2 -> 10.
            return Math.Min(Math.Max((int)Math.Round(val / max * (float)100), 1), 100);
        }

        // Punkte-Groesse
        private float GetPointSize() {
            // Points 0.5..2. Example: trackbar 50 -> 1.0, trackbar 10 -> 0.2 -> clamped to 0.5.
            return CalcValFromPercent(0.5f, 2f, trbSize.Value);
        }

        private void SetPointSize(float size) {
            // Example: size 1.0 gives 50, and the minimum size 0.5 gives 25.
            trbSize.Value = CalcPercentFromVal(0.5f, 2f, size);
        }

        // Linien-Groesse
        private int GetLineSize() {
            // Example: trackbar 30 gives 3.0, which rounds to 3. Trackbar 5 gives 0.5, which is
            // clamped to 1.
            return (int)(Math.Round(CalcValFromPercent(1, 10, trbSize.Value)));
        }

        // Linien-Groesse
        private void SetLineSize(float size) {
            // Example: width 3 in range 1..10 gives trackbar 30.
            trbSize.Value = CalcPercentFromVal(1, 10, size);
        }

        // Balken-Groesse in Prozent
        private int GetBarSize() {
            // Bar width in percent 1..100, equal to the trackbar value.
            return (int)Math.Round(CalcValFromPercent(1, 100, trbSize.Value));
        }

        // Balken-Groesse in Prozent
        private void SetBarSize(float size) {
            // Example: WidthPercent 70 gives trackbar 70. A width of 0 is clamped to 1.
            trbSize.Value = CalcPercentFromVal(1, 100, size);
        }

        private float GetCandleSize() {
            // Candle width 1..20. Example: trackbar 25 -> 5.
            return CalcValFromPercent(1f, 20f, trbSize.Value);
        }

        private void SetCandleSize(float size) {
            // Example: candle width 5 in range 1..20 gives trackbar 25.
            trbSize.Value = CalcPercentFromVal(1f, 20f, size);
        }
        
        /// <summary>
        /// Returns its argument unchanged, except for exactly "BoxChart", which throws
        /// NotImplementedException.
        /// </summary>
        private string GetChartTypeString(string s) {
            if (s == "BoxChart") {
                throw new NotImplementedException("BoxChart Parameter");
            }
            return s;
        }

        private void ParseBoxChartExpression(string expression, out string func, out string args) {
            // Captures a leading word as func and everything between the outer parentheses as
            // args. "BoxChart" with no parentheses gives null args.
            Regex regex = new Regex(@"^\s*(?<func>\w+)\s*(\((?<args>.*)\))*");
            // Only the match at the start is used. Example: "BoxChart(Year, 0.1)" gives func
            // "BoxChart" and args "Year, 0.1".
            Match matcher = regex.Match(expression);
            Group group = matcher.Groups["func"];
            func = group.Success ? group.Value : null;
            group = matcher.Groups["args"];
            args = group.Success ? group.Value.Trim() : null;
        }

        /// <summary>
        /// Fills defaults first so a missing or short argument list still yields usable values:
        /// Year, quantiles 0.15/0.85/0.05/0.95, indexes -1.
        /// </summary>
        private void ParseBoxChartExpression(string chartTypeExp, out ValueBase groupBy, out float open, out float close, out float low, out float high, out int idxMedian, out int idxLow, out int idxHigh) {
            groupBy = ValueBase.Year;
            open = (float)0.15;
            close = (float)0.85;
            low = (float)0.05;
            high = (float)0.95;
            idxMedian = -1;
            idxLow = -1;
            idxHigh = -1;

            String func;
            String args;
            ParseBoxChartExpression(chartTypeExp, out func, out args);
            if (String.IsNullOrEmpty(args)) {
                return;
            }

            // Example: "Month, 0.2, 0.8" gives three parts. groupBy becomes Month, and the
            // quantiles keep their defaults because fewer than five arguments are present.
            String[] prms = args.Split(',');
            if(prms.Length > 0) {
                // Year is the fallback for unknown text. An empty first argument gives Day in
                // ParseValueBase.
                groupBy = ParseValueBase(prms[0].Trim(), ValueBase.Year);
            }

            // Quantiles are read only when all four are present, i.e. at least five arguments.
            // Otherwise the defaults stay.
            if (prms.Length >= (1 + 4)) {
                open = ParseAlpha(prms[1].Trim(), open);
                close = ParseAlpha(prms[2].Trim(), close);
                low = ParseAlpha(prms[3].Trim(), low);
                high = ParseAlpha(prms[4].Trim(), high);
            }

            // Series indexes are read only when all three follow the quantiles, i.e. eight
            // arguments.
            if (prms.Length >= (1 + 4 + 3)) {
                idxMedian = ParseSeriesIndex(prms[5].Trim());
                idxLow = ParseSeriesIndex(prms[6].Trim());
                idxHigh = ParseSeriesIndex(prms[7].Trim());
            }
        }

        private ValueBase ParseValueBase(String sBase, ValueBase def) {
            // An empty argument gives Day, not the passed default. Only unknown text falls back to
            // def, with trace warnings.
            if (String.IsNullOrEmpty(sBase)) {
                return ValueBase.Day;
            }
            if (sBase.Equals("Day", StringComparison.InvariantCultureIgnoreCase)) {
                return ValueBase.Day;
            }
            if (sBase.Equals("Month", StringComparison.InvariantCultureIgnoreCase)) {
                return ValueBase.Month;
            }
            if (sBase.Equals("Year", StringComparison.InvariantCultureIgnoreCase)) {
                return ValueBase.Year;
            }
            FWTrace.TraceWarning(String.Format("Unbekannte Verdichtungsstufe (ValueBase): '{0}'", sBase));
            FWTrace.TraceWarning(String.Format("Es wird die Standard-Verdichtungstufe '{0}' verwendet", def));
            return def;
        }

        private float ParseAlpha(String s, float def) {
            try {
                // Invariant culture reads '.' as the decimal mark, which matches the text
                // ApplyBoxChartSettings writes.
                float f = Convert.ToSingle(s, CultureInfo.InvariantCulture);
                // A parsed value outside 0..1 becomes 0. Text that does not parse keeps the
                // caller's default.
                if (f < 0 || f > 1) {
                    f = 0;
                }
                return f;
            } catch {}
            return def;
        }

        private int ParseSeriesIndex(String s) {
            try {
                return Convert.ToInt32(s, CultureInfo.InvariantCulture);
            } catch {}
            // Unparsable text yields -1, the same value used for an unset index.
            return -1;
        }

        #endregion
        //--
        #region Parameter-Check-Methoden

        private bool CheckSeriesName(string s) {
            // With no series remembered there is nothing to write the name to, so any text passes.
            if(m_SelectedSeriesIndex < 0) {
                return true;
            }
            // Series names need 1 to MaxStringLength characters. The expression check allows empty
            // text.
            if(!StringUtil.CheckLength(s, 1, MaxStringLength)) {
                return false;
            }

            return true;
        }

        private bool CheckExpression(string s) {
            if(m_SelectedSeriesIndex < 0) {
                return true;
            }

            // An empty expression is allowed, and so is any text up to MaxStringLength characters.
            if(!StringUtil.CheckLength(s, 0, MaxStringLength)) {
                return false;
            }

            return true;
        }

        private bool CheckSelectedIndex(UIComboBox box) {
            // False when nothing is selected, including after ResetSeriesControls.
            return (box.SelectedIndex >= 0) && (box.SelectedIndex < box.Items.Count);
        }

        #endregion


        //--
        #region Control-Events

        //--
        #region Validating-Events

        #region Common-Controls

        private void txtSeriesName_Validating(object sender, CancelEventArgs e) {
            // Setting an empty message clears the error icon. This is how a corrected entry loses
            // its error.
            string err = String.Empty;
            if(!CheckSeriesName(txtSeriesName.Text)) {
                err = "Ungültige Bezeichnung für eine Datenreihe!";
            }
            error.SetError(txtSeriesName, err);
        }

        private void txtExpYValue_Validating(object sender, CancelEventArgs e) {
            string err = String.Empty;
            if(!CheckExpression(txtExpYValue.Text)) {
                err = "Ungültiger Ausdruck für die Werte der Y-Achse!";
            }
            error.SetError(txtExpYValue, err);
        }

        private void cbChartType_Validating(object sender, CancelEventArgs e) {

            string err = String.Empty;
            // cbChartType is disabled in InitializeComponent and is filled only from code, so this
            // check fails only when no entry matches.
            if (!CheckSelectedIndex(this.cbChartType)) {
                err = "Ungültiger Diagrammtyp!";
            }
            
            error.SetError(this.cbChartType, err);


        }

        private void cbValueBase_Validating(object sender, CancelEventArgs e) {
            
            string err = String.Empty;
            if (!CheckSelectedIndex(this.cbValueBase)) {
                err = "Ungültige Verdichtungsstufe!";
            }
            
            error.SetError(this.cbValueBase, err);
        }
        #endregion

        #region Common-Tab
        private void txtChartKey_Validating(object sender, CancelEventArgs e) {
            string err = String.Empty;
            // The limit comes from the data column, the same one InitControls sets as MaxLength.
            int maxLength = Document.Chart.ChartKeyColumn.MaxLength;
            // The key is checked trimmed, the same form ApplyString stores.
            string chartKey = this.txtChartKey.Text.Trim();
            if(!StringUtil.CheckLength(chartKey, 1, maxLength)) {
                err = string.Format("Die Bezeichnung muss zwischen 1 und {0} Zeichen lang sein!", maxLength);
            } else {
                PlantDocumentData.ChartRow chartKeyRow = Document.Chart.FindByChartKey(chartKey);
                // The chart's own row is excluded by id, so keeping the current key passes.
                if(chartKeyRow != null && chartKeyRow.ChartId != m_ChartRow.ChartId) {
                    err = string.Format("Es gibt bereits ein Diagramm mit dem Kennzeichen '{0}'!", chartKey);
                }
            }
            error.SetError(txtChartKey, err);
        }
        
        private void txtName_Validating(object sender, CancelEventArgs e) {
            string err = string.Empty;
            // The name's length is checked as typed.
            int maxLength = Document.Chart.NameColumn.MaxLength;
            if(!StringUtil.CheckLength(txtName.Text, 1, maxLength)) {
                err = string.Format("Die Bezeichnung muss zwischen 1 und {0} Zeichen lang sein!", maxLength);
            }
            error.SetError(txtName, err);
        }

        private void txtCategory1_Validating(object sender, CancelEventArgs e) {
            string err = String.Empty;
            int maxLength = Document.Chart.Category1Column.MaxLength;
            // Category 1 may be empty. Only its length is limited, and the limit comes from its
            // column.
            if(!StringUtil.CheckLength(txtCategory1.Text, 0, maxLength)) {
                err = string.Format("Die Kategrie 1 darf nicht länger als {0} Zeichen sein!", maxLength);
            }
            error.SetError(txtCategory1, err);
        }

        private void txtCategory2_Validating(object sender, CancelEventArgs e) {
        }

        private void txtCategory3_Validating(object sender, CancelEventArgs e) {
            string err = String.Empty;
            int maxLength = Document.Chart.Category3Column.MaxLength;
            // Category 3 may be empty. Only its length is limited, and the limit comes from its
            // column.
            if(!StringUtil.CheckLength(txtCategory3.Text, 0, maxLength)) {
                err = string.Format("Die Kategrie 3 darf nicht länger als {0} Zeichen sein!", maxLength);
            }
            error.SetError(txtCategory3, err);
        }

        private void txtDescricption_Validating(object sender, CancelEventArgs e) {
            string err = String.Empty;
            int maxLength = Document.Chart.DescriptionColumn.MaxLength;
            // The description may be empty. Only its length is limited, and the limit comes from
            // its column.
            if(!StringUtil.CheckLength(txtDescription.Text, 0, maxLength)) {
                err = string.Format("Die Anmerkungen dürfen nicht länger als {0} Zeichen sein!", maxLength);
            }
            error.SetError(txtDescription, err);
        }

        #endregion

        #endregion

        //--
        #region Validated-Events

        private void txtSeriesName_Validated(object sender, EventArgs e) {
            // Validated follows Validating. An error set there keeps the invalid name out of the
            // series.
            if(HasError(txtSeriesName)) {
                return;
            }
            
            // Writes to the remembered series, which can still differ from the list selection
            // while an error blocks switching.
            ChartBindingData.SeriesItem bSeries = GetBindingSeries();
            NSeries nSeries = GetChartSeries(bSeries);
            if(nSeries == null || bSeries == null) {
                return;
            }
            
            // The name is kept in both the chart series and the binding. GetSeriesName prefers the
            // binding's name.
            nSeries.Name = txtSeriesName.Text;
            bSeries.Name = txtSeriesName.Text;

            // The list entry text is replaced under the guard so the selection handler does not
            // react to it.
            m_ignoreSelectedIndexChanged++;
            // The list text is updated so the entry shows the new name.
            lbSeries.Items[m_SelectedSeriesIndex] = nSeries.Name;
            m_ignoreSelectedIndexChanged--;


            // Redraws so a legend or label showing the name is current.
            m_ChartControl.Refresh();
        }

        private void txtExpYValue_Validated(object sender, EventArgs e) {
            // An expression with an error is not stored in the binding.
            if(HasError(txtExpYValue)) {
                return;
            }

            ChartBindingData.SeriesItem bSeries = GetBindingSeries();
            if(bSeries == null) {
                return;
            }

            // Stored as typed, including empty text, which CheckExpression allows.
            bSeries.ExpYValue = txtExpYValue.Text;
        }
        #endregion

        //--
        #region Tab-Events

        private void TabStrip_SelectedTabChanged(object sender, TabEventArgs e) {
            // The expert text is rebuilt from the current binding each time the tab is opened.
            if(e.Page == this.tabExpert) {
                // Shows the binding including all series edits not yet saved. ApplyChanges parses
                // this text back if the tab is still selected.
                txtBindings.Text = m_ChartBinding.SaveAsXmlString();
            }
        }

        #endregion

        /// <summary>
        /// Adds a copy of the selected series to both the chart and the binding. Without a selected
        /// series that has a chart series, it does nothing.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e) {
            ChartBindingData.SeriesItem bSeries = this.GetBindingSeries();
            NSeries nSeries = this.GetChartSeries(bSeries);

            if (nSeries == null) {
                return;
            }
            
            // neuen Serien-Clone anlegen
            // das Chart mit dem Clone-Serien hinzufuegen
                        
            //--

            bSeries = bSeries.Clone();
            // Both halves are cloned, so the copy starts with the template's style and settings.
            nSeries = (NSeries)nSeries.Clone();

            // A copy is never a template series, so it can be deleted later.
            bSeries.IsTemplate = false;
            bSeries.TemplateRemark = null;
            // The base name gets a counter suffix when needed, e.g. "Neue Datenserie (1)" if the
            // plain name exists.
            bSeries.Name = GetUniqueSeriesName("Neue Datenserie");
            bSeries.ExpYValue = string.Empty;

            // The chart series and the binding use the same name.
            nSeries.Name = bSeries.Name;


            m_ChartControl.GetActiveChart().Series.Add(nSeries);
            // A series appended to the chart gets the last index, and the binding has to point
            // there.
            bSeries.SeriesIndex = m_ChartControl.GetActiveChart().Series.Count - 1;

            // Appended last, so after the list is rebuilt the new series is the last entry.
            m_ChartBinding.Series.Add(bSeries);

            //--

            this.PopulateSeriesCombo();
            // Selecting it raises SelectedIndexChanged, which fills the controls for the copy.
            this.lbSeries.SelectedIndex = lbSeries.Items.Count - 1;
            this.m_ChartControl.Refresh();
            HasChanges = true;
        }

        /// <summary>
        /// Removes the selected series from chart and binding. Template series and a missing
        /// selection are ignored.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e) {
            ChartBindingData.SeriesItem bSeries = this.GetBindingSeries();
            NSeries nSeries = this.GetChartSeries(bSeries);

            if (nSeries == null) {
                return;
            }

            // Template series cannot be deleted. The button is already disabled for them.
            if (bSeries.IsTemplate) {
                return;
            }

            // The list position is kept before the list is rebuilt, so the selection can return to
            // it.
            int idx = m_SelectedSeriesIndex;
            
            // Index der nachfolgenden Serien herabsetzen
            DecrementIndexes(bSeries.SeriesIndex);
            
            // The chart series and its binding item are removed together, so the list stays in
            // step with the binding.
            m_ChartControl.GetActiveChart().Series.Remove(nSeries);
            m_ChartBinding.Series.Remove(bSeries);

            // --                
            this.PopulateSeriesCombo();

            // Keeps the same list position after a delete, or moves to the new last entry. An
            // empty list leaves nothing selected.
            if(idx < lbSeries.Items.Count) {
                lbSeries.SelectedIndex = idx;
            } else if(lbSeries.Items.Count > 0) {
                lbSeries.SelectedIndex = lbSeries.Items.Count - 1;
            }

            m_ChartControl.Refresh();
            HasChanges = true;
        }

        private void btnSelectParamKey_Click(object sender, EventArgs e) {
            // The picker gets the document so it can list that document's parameters.
            using(SelectParamForm frmParam = new SelectParamForm(Document)) {
                if(frmParam.ShowDialog(this) == DialogResult.OK) {
                    if(frmParam.SelectedRow != null) {
                        // Replaces the selected text with the parameter key, or inserts it at the
                        // caret when nothing is selected. Example: "A+B" with "B" selected becomes
                        // "A+" plus the key.
                        int sStart = txtExpYValue.SelectionStart;
                        int sEnd = sStart + txtExpYValue.SelectionLength;
                        string s = txtExpYValue.Text.Substring(0, sStart);
                        s += frmParam.SelectedRow.ParamKey;
                        s += txtExpYValue.Text.Substring(sEnd, txtExpYValue.Text.Length - sEnd);
                        // Setting Text raises TextChanged and sets HasChanges. The binding gets
                        // the text only when txtExpYValue is validated.
                        txtExpYValue.Text = s;
                    }
                }
            }
        }

        private void lbSeries_SelectedIndexChanged(object sender, EventArgs e) {
            // Changes made in code, such as the reselect below or renaming an entry, are ignored.
            if(m_ignoreSelectedIndexChanged > 0) {
                return;
            }
            
            // Switching while the name or expression has an error would drop the pending input or
            // write it to the wrong series, so the old selection is restored. The guard counter
            // keeps this handler from running again while it does so.
            if(HasSeriesError()) {
                // nicht wechseln
                m_ignoreSelectedIndexChanged++;
                lbSeries.SelectedIndex = m_SelectedSeriesIndex;
                m_ignoreSelectedIndexChanged--;
                return;
            }
            // Updated only after the error check, so the Validated handlers keep writing to the
            // series that was being edited.
            m_SelectedSeriesIndex = lbSeries.SelectedIndex;

            // m_ChartControl is set by EditChart, which has to run before this handler.
            NChart chart = m_ChartControl.GetActiveChart();
            if (chart != null && m_ChartBinding != null && lbSeries.SelectedIndex >= 0) {
                
                int idx = lbSeries.SelectedIndex;
                // Controls are filled only when both the chart and the binding have an entry at
                // that position.
                if(chart.Series.Count > idx && m_ChartBinding.Series.Count > idx) {
                    UpdateSeriesControls(idx);
                    return;
                }
            }
            // A cleared selection or an entry missing in chart or binding leaves the series
            // controls empty and disabled.
            ResetSeriesControls();
        }

        /// <summary>
        /// Shared handler for text boxes, spin boxes, the value base combo, the trackbar, the
        /// checkbox, the colour button and the expert text.
        /// </summary>
        private void Value_Changed(object sender, EventArgs e) {

            if (m_processValueChanged > 0) {
                return;
            }

            // Bereich Zeichnen
            if(sender == clrSeriesColor || sender == trbSize || sender == chkSeriesVisible) {
                ApplyChartSeriesSettings();
            }

            // Any user change marks the dialog as changed, including the expert text and the box
            // chart spin boxes.
            HasChanges = true;
        }

        /// <summary>
        /// Wired to both cbInterval and cbAggregate, so a change to either one rebuilds the whole
        /// Aggregate expression.
        /// </summary>
        private void Aggregate_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_processValueChanged > 0) {
                return;
            }

            // With no interval selected, Day is assumed.
            string interval = (this.cbInterval.SelectedValue as string) ?? "Day";
            // A Day interval has no aggregate to choose: Avg is forced and the combo is locked.
            if (interval == "Day")
            {
                this.cbAggregate.SelectedValue = "Avg";
                this.cbAggregate.Enabled = false;
            }
            else
            {
                this.cbAggregate.Enabled = true;
            }

            // With no aggregate selected, Avg is assumed.
            string aggregate = (this.cbAggregate.SelectedValue as string) ?? "Avg";
            // Avg is stored as the bare interval. Other aggregates wrap it, e.g. Max on Month ->
            // "Max(Month)", Avg on Month -> "Month". Day always gives "Day".
            string expression = (aggregate == "Avg") ? interval : String.Format("{0}({1})", aggregate, interval);

            ChartBindingData.SeriesItem item = this.GetBindingSeries();
            if (item != null) {
                // Without a remembered series the combos change, but nothing is stored. HasChanges
                // is still set.
                item.Aggregate = expression;
            }

            HasChanges = true;
        }

        private void Period_SelectedValueChanged(object sender, EventArgs e)
        {
            if (m_processValueChanged > 0) {
                return;
            }

            // Can be null when no series is remembered. The combo still changes but nothing is
            // stored.
            ChartBindingData.SeriesItem item = this.GetBindingSeries();

            // With no period selected, Default is assumed.
            string period = (this.cbPeriod.SelectedValue as string) ?? "Default";
            if (period == "YearCompare")
            {
                this.iudOffset.Enabled = true;

                if (item != null) {
                    // Example: offset -1 gives "YearCompare(-1)". The designer limits the offset
                    // to -99..0. iudOffset.ValueChanged also runs this handler, so the stored text
                    // follows the spin box.
                    item.Period = String.Format("{0}({1})", period, iudOffset.Value);
                }
            }
            else
            {
                // The offset is kept in the spin box but not stored for Default.
                this.iudOffset.Enabled = false;

                if (item != null) {
                    // Default is stored without an offset.
                    item.Period = period;
                }
            }

            HasChanges = true;
        }

        private void btnChartEditor_Click(object sender, EventArgs e) {
            // HasChanges is set however the editor closes, so RejectChanges reloads the chart from
            // the row.
            m_ChartControl.ShowEditor();
            HasChanges = true;
        }

        private void clrSeriesColor_MoreColorsButtonClick(object sender, EventArgs e) {
            // The dialog opens on the current series colour, with the full custom colour section
            // shown.
            using (ColorDialog dialog = new ColorDialog()) {

                dialog.AnyColor = true;
                dialog.FullOpen = true;
                dialog.Color = clrSeriesColor.SelectedColor;
                dialog.SolidColorOnly = false;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Setting the colour raises SelectedColorChanged, which goes to Value_Changed
                    // and applies the colour to the series.
                    clrSeriesColor.SelectedColor = dialog.Color;
                }
            }
        }
        #endregion

        //--
        #region Designer

        private System.ComponentModel.IContainer components = null;
        private Janus.Windows.UI.Tab.UITab TabStrip;
        private Janus.Windows.UI.Tab.UITabPage tabCommon;
        private Janus.Windows.GridEX.EditControls.EditBox txtName;
        private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblCategory1;
        private Janus.Windows.GridEX.EditControls.EditBox txtCategory3;
        private System.Windows.Forms.Label lblCategory2;
        private Janus.Windows.GridEX.EditControls.EditBox txtCategory2;
        private System.Windows.Forms.Label lblCategory3;
        private Janus.Windows.GridEX.EditControls.EditBox txtCategory1;
        private Janus.Windows.UI.Tab.UITabPage tabSeries;
        private System.Windows.Forms.Label lblChartType;
        private Janus.Windows.EditControls.UIComboBox cbChartType;
        private Janus.Windows.EditControls.UIButton btnDelete;
        private Janus.Windows.EditControls.UIButton btnNew;
        private Janus.Windows.GridEX.EditControls.EditBox txtExpYValue;
        private Janus.Windows.GridEX.EditControls.EditBox txtSeriesName;
        private System.Windows.Forms.Label lblSeriesName;
        private System.Windows.Forms.Label lblSeriesWidth;
        private Janus.Windows.EditControls.UIColorButton clrSeriesColor;
        private System.Windows.Forms.Label lblSeriesColor;
        private Janus.Windows.EditControls.UIComboBox cbValueBase;
        private System.Windows.Forms.Label lblValueBase;
        /// <summary>
        /// Range 1..100. The Get*Size helpers convert this percent into each series type's size.
        /// </summary>
        private Janus.Windows.EditControls.UITrackBar trbSize;
        /// <summary>
        /// Entries are in the same order as m_ChartBinding.Series, so list index and binding index
        /// are the same.
        /// </summary>
        private System.Windows.Forms.ListBox lbSeries;
        private Janus.Windows.EditControls.UIGroupBox grpDataSource;
        private Janus.Windows.EditControls.UIGroupBox grpSeriesFormat;
        private Janus.Windows.EditControls.UIButton btnSelectParamKey;
        private Janus.Windows.UI.Tab.UITabPage tabExpert;
        private Janus.Windows.EditControls.UIButton btnChartEditor;
        private Janus.Windows.GridEX.EditControls.EditBox txtBindings;
        /// <summary>
        /// Holds the messages set by the Validating handlers. ValidateAll and HasError read them
        /// back.
        /// </summary>
        private System.Windows.Forms.ErrorProvider error;
        private Janus.Windows.EditControls.UIGroupBox grpBoxChart;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudClose;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudOpen;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudHigh;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudLow;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblChartKey;
        private Janus.Windows.GridEX.EditControls.EditBox txtChartKey;
        private Janus.Windows.EditControls.UICheckBox chkSeriesVisible;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private Janus.Windows.EditControls.UIComboBox cbInterval;
        private Janus.Windows.EditControls.UIComboBox cbAggregate;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label8;
        /// <summary>
        /// Limited to -99..0 in InitializeComponent.
        /// </summary>
        private Janus.Windows.GridEX.EditControls.IntegerUpDown iudOffset;
        private System.Windows.Forms.Label label7;
        private Janus.Windows.EditControls.UIComboBox cbPeriod;

        protected override void Dispose(bool disposing) {
            // components holds the error provider, so it is disposed here together with the form.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and lays them out, and wires events. Most inputs report to
        /// Value_Changed, cbInterval and cbAggregate to Aggregate_SelectedValueChanged, and
        /// cbPeriod and iudOffset to Period_SelectedValueChanged.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.TabStrip = new Janus.Windows.UI.Tab.UITab();
            this.tabCommon = new Janus.Windows.UI.Tab.UITabPage();
            this.txtChartKey = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblChartKey = new System.Windows.Forms.Label();
            this.cbValueBase = new Janus.Windows.EditControls.UIComboBox();
            this.lblValueBase = new System.Windows.Forms.Label();
            this.cbChartType = new Janus.Windows.EditControls.UIComboBox();
            this.lblChartType = new System.Windows.Forms.Label();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblCategory1 = new System.Windows.Forms.Label();
            this.txtCategory3 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCategory2 = new System.Windows.Forms.Label();
            this.txtCategory2 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblCategory3 = new System.Windows.Forms.Label();
            this.txtCategory1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabSeries = new Janus.Windows.UI.Tab.UITabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lbSeries = new System.Windows.Forms.ListBox();
            this.btnNew = new Janus.Windows.EditControls.UIButton();
            this.btnDelete = new Janus.Windows.EditControls.UIButton();
            this.txtSeriesName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.grpBoxChart = new Janus.Windows.EditControls.UIGroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.iudHigh = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.iudLow = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.iudClose = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.iudOpen = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblSeriesName = new System.Windows.Forms.Label();
            this.grpSeriesFormat = new Janus.Windows.EditControls.UIGroupBox();
            this.chkSeriesVisible = new Janus.Windows.EditControls.UICheckBox();
            this.lblSeriesColor = new System.Windows.Forms.Label();
            this.clrSeriesColor = new Janus.Windows.EditControls.UIColorButton();
            this.lblSeriesWidth = new System.Windows.Forms.Label();
            this.trbSize = new Janus.Windows.EditControls.UITrackBar();
            this.grpDataSource = new Janus.Windows.EditControls.UIGroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.iudOffset = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.cbPeriod = new Janus.Windows.EditControls.UIComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbInterval = new Janus.Windows.EditControls.UIComboBox();
            this.cbAggregate = new Janus.Windows.EditControls.UIComboBox();
            this.btnSelectParamKey = new Janus.Windows.EditControls.UIButton();
            this.txtExpYValue = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabExpert = new Janus.Windows.UI.Tab.UITabPage();
            this.txtBindings = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnChartEditor = new Janus.Windows.EditControls.UIButton();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).BeginInit();
            this.backFrame.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TabStrip)).BeginInit();
            this.TabStrip.SuspendLayout();
            this.tabCommon.SuspendLayout();
            this.tabSeries.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxChart)).BeginInit();
            this.grpBoxChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSeriesFormat)).BeginInit();
            this.grpSeriesFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDataSource)).BeginInit();
            this.grpDataSource.SuspendLayout();
            this.tabExpert.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.SuspendLayout();
            // 
            // backFrame
            // 
            this.backFrame.Controls.Add(this.TabStrip);
            this.backFrame.Size = new System.Drawing.Size(546, 406);
            // 
            // TabStrip
            // 
            this.TabStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TabStrip.Location = new System.Drawing.Point(7, 7);
            this.TabStrip.Name = "TabStrip";
            this.TabStrip.Size = new System.Drawing.Size(532, 399);
            this.TabStrip.TabIndex = 0;
            this.TabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabCommon,
            this.tabSeries,
            this.tabExpert});
            this.TabStrip.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.TabStrip_SelectedTabChanged);
            // 
            // tabCommon
            // 
            this.tabCommon.Controls.Add(this.txtChartKey);
            this.tabCommon.Controls.Add(this.lblChartKey);
            this.tabCommon.Controls.Add(this.cbValueBase);
            this.tabCommon.Controls.Add(this.lblValueBase);
            this.tabCommon.Controls.Add(this.cbChartType);
            this.tabCommon.Controls.Add(this.lblChartType);
            this.tabCommon.Controls.Add(this.txtName);
            this.tabCommon.Controls.Add(this.txtDescription);
            this.tabCommon.Controls.Add(this.lblName);
            this.tabCommon.Controls.Add(this.lblDescription);
            this.tabCommon.Controls.Add(this.lblCategory1);
            this.tabCommon.Controls.Add(this.txtCategory3);
            this.tabCommon.Controls.Add(this.lblCategory2);
            this.tabCommon.Controls.Add(this.txtCategory2);
            this.tabCommon.Controls.Add(this.lblCategory3);
            this.tabCommon.Controls.Add(this.txtCategory1);
            this.tabCommon.Location = new System.Drawing.Point(1, 21);
            this.tabCommon.Name = "tabCommon";
            this.tabCommon.Size = new System.Drawing.Size(528, 375);
            this.tabCommon.TabStop = true;
            this.tabCommon.Text = "Allgemein";
            // 
            // txtChartKey
            // 
            this.txtChartKey.Location = new System.Drawing.Point(104, 12);
            this.txtChartKey.Name = "txtChartKey";
            this.txtChartKey.Size = new System.Drawing.Size(174, 20);
            this.txtChartKey.TabIndex = 1;
            this.txtChartKey.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtChartKey.Validating += new System.ComponentModel.CancelEventHandler(this.txtChartKey_Validating);
            // 
            // lblChartKey
            // 
            this.lblChartKey.AutoSize = true;
            this.lblChartKey.BackColor = System.Drawing.Color.Transparent;
            this.lblChartKey.Location = new System.Drawing.Point(5, 15);
            this.lblChartKey.Name = "lblChartKey";
            this.lblChartKey.Size = new System.Drawing.Size(72, 13);
            this.lblChartKey.TabIndex = 0;
            this.lblChartKey.Text = "Kennzeichen:";
            // 
            // cbValueBase
            // 
            this.cbValueBase.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbValueBase.Location = new System.Drawing.Point(104, 63);
            this.cbValueBase.Name = "cbValueBase";
            this.cbValueBase.Size = new System.Drawing.Size(174, 20);
            this.cbValueBase.TabIndex = 5;
            this.cbValueBase.SelectedValueChanged += new System.EventHandler(this.Value_Changed);
            this.cbValueBase.Validating += new System.ComponentModel.CancelEventHandler(this.cbValueBase_Validating);
            // 
            // lblValueBase
            // 
            this.lblValueBase.AutoSize = true;
            this.lblValueBase.BackColor = System.Drawing.Color.Transparent;
            this.lblValueBase.Location = new System.Drawing.Point(5, 67);
            this.lblValueBase.Name = "lblValueBase";
            this.lblValueBase.Size = new System.Drawing.Size(62, 13);
            this.lblValueBase.TabIndex = 4;
            this.lblValueBase.Text = "Basisdaten:";
            // 
            // cbChartType
            // 
            this.cbChartType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbChartType.Enabled = false;
            this.cbChartType.Location = new System.Drawing.Point(104, 37);
            this.cbChartType.Name = "cbChartType";
            this.cbChartType.Size = new System.Drawing.Size(174, 20);
            this.cbChartType.TabIndex = 3;
            this.cbChartType.Validating += new System.ComponentModel.CancelEventHandler(this.cbChartType_Validating);
            // 
            // lblChartType
            // 
            this.lblChartType.AutoSize = true;
            this.lblChartType.BackColor = System.Drawing.Color.Transparent;
            this.lblChartType.Location = new System.Drawing.Point(5, 41);
            this.lblChartType.Name = "lblChartType";
            this.lblChartType.Size = new System.Drawing.Size(71, 13);
            this.lblChartType.TabIndex = 2;
            this.lblChartType.Text = "Diagrammtyp:";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(104, 89);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(415, 20);
            this.txtName.TabIndex = 7;
            this.txtName.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtName.Validating += new System.ComponentModel.CancelEventHandler(this.txtName_Validating);
            // 
            // txtDescription
            // 
            this.txtDescription.AcceptsReturn = true;
            this.txtDescription.AcceptsTab = true;
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDescription.Location = new System.Drawing.Point(104, 193);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtDescription.Size = new System.Drawing.Size(415, 171);
            this.txtDescription.TabIndex = 15;
            this.txtDescription.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtDescription.Validating += new System.ComponentModel.CancelEventHandler(this.txtDescricption_Validating);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.lblName.Location = new System.Drawing.Point(5, 92);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(72, 13);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "Bezeichnung:";
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Location = new System.Drawing.Point(5, 193);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(76, 13);
            this.lblDescription.TabIndex = 14;
            this.lblDescription.Text = "Anmerkungen:";
            // 
            // lblCategory1
            // 
            this.lblCategory1.AutoSize = true;
            this.lblCategory1.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory1.Location = new System.Drawing.Point(5, 118);
            this.lblCategory1.Name = "lblCategory1";
            this.lblCategory1.Size = new System.Drawing.Size(83, 13);
            this.lblCategory1.TabIndex = 8;
            this.lblCategory1.Text = "Hauptkategorie:";
            // 
            // txtCategory3
            // 
            this.txtCategory3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory3.Location = new System.Drawing.Point(104, 167);
            this.txtCategory3.Name = "txtCategory3";
            this.txtCategory3.Size = new System.Drawing.Size(415, 20);
            this.txtCategory3.TabIndex = 13;
            this.txtCategory3.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtCategory3.Validating += new System.ComponentModel.CancelEventHandler(this.txtCategory3_Validating);
            // 
            // lblCategory2
            // 
            this.lblCategory2.AutoSize = true;
            this.lblCategory2.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory2.Location = new System.Drawing.Point(5, 144);
            this.lblCategory2.Name = "lblCategory2";
            this.lblCategory2.Size = new System.Drawing.Size(89, 13);
            this.lblCategory2.TabIndex = 10;
            this.lblCategory2.Text = "Unterkategorie 1:";
            // 
            // txtCategory2
            // 
            this.txtCategory2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory2.Location = new System.Drawing.Point(104, 141);
            this.txtCategory2.Name = "txtCategory2";
            this.txtCategory2.Size = new System.Drawing.Size(415, 20);
            this.txtCategory2.TabIndex = 11;
            this.txtCategory2.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtCategory2.Validating += new System.ComponentModel.CancelEventHandler(this.txtCategory2_Validating);
            // 
            // lblCategory3
            // 
            this.lblCategory3.AutoSize = true;
            this.lblCategory3.BackColor = System.Drawing.Color.Transparent;
            this.lblCategory3.Location = new System.Drawing.Point(5, 170);
            this.lblCategory3.Name = "lblCategory3";
            this.lblCategory3.Size = new System.Drawing.Size(89, 13);
            this.lblCategory3.TabIndex = 12;
            this.lblCategory3.Text = "Unterkategorie 2:";
            // 
            // txtCategory1
            // 
            this.txtCategory1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCategory1.Location = new System.Drawing.Point(104, 115);
            this.txtCategory1.Name = "txtCategory1";
            this.txtCategory1.Size = new System.Drawing.Size(415, 20);
            this.txtCategory1.TabIndex = 9;
            this.txtCategory1.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtCategory1.Validating += new System.ComponentModel.CancelEventHandler(this.txtCategory1_Validating);
            // 
            // tabSeries
            // 
            this.tabSeries.Controls.Add(this.splitContainer1);
            this.tabSeries.Location = new System.Drawing.Point(1, 21);
            this.tabSeries.Name = "tabSeries";
            this.tabSeries.Size = new System.Drawing.Size(528, 375);
            this.tabSeries.TabStop = true;
            this.tabSeries.Text = "Datenreihen";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.lbSeries);
            this.splitContainer1.Panel1.Controls.Add(this.btnNew);
            this.splitContainer1.Panel1.Controls.Add(this.btnDelete);
            this.splitContainer1.Panel1MinSize = 100;
            this.splitContainer1.Panel2.Controls.Add(this.txtSeriesName);
            this.splitContainer1.Panel2.Controls.Add(this.grpBoxChart);
            this.splitContainer1.Panel2.Controls.Add(this.lblSeriesName);
            this.splitContainer1.Panel2.Controls.Add(this.grpSeriesFormat);
            this.splitContainer1.Panel2.Controls.Add(this.grpDataSource);
            this.splitContainer1.Panel2MinSize = 100;
            this.splitContainer1.Size = new System.Drawing.Size(528, 375);
            this.splitContainer1.SplitterDistance = 205;
            this.splitContainer1.TabIndex = 8;
            // 
            // lbSeries
            // 
            this.lbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSeries.FormattingEnabled = true;
            this.lbSeries.IntegralHeight = false;
            this.lbSeries.Location = new System.Drawing.Point(4, 4);
            this.lbSeries.Name = "lbSeries";
            this.lbSeries.Size = new System.Drawing.Size(198, 340);
            this.lbSeries.TabIndex = 0;
            this.lbSeries.SelectedIndexChanged += new System.EventHandler(this.lbSeries_SelectedIndexChanged);
            // 
            // btnNew
            // 
            this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNew.Image = Melleren.Properties.Resources.ImgSeriesAdd;
            this.btnNew.Location = new System.Drawing.Point(4, 349);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(28, 23);
            this.btnNew.TabIndex = 1;
            this.btnNew.ToolTipText = "Datenreihe kopieren";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Image = Melleren.Properties.Resources.ImgSeriesDelete;
            this.btnDelete.Location = new System.Drawing.Point(38, 349);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(28, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.ToolTipText = "Datenreihe entfernen";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtSeriesName
            // 
            this.txtSeriesName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSeriesName.Location = new System.Drawing.Point(4, 18);
            this.txtSeriesName.Name = "txtSeriesName";
            this.txtSeriesName.Size = new System.Drawing.Size(311, 20);
            this.txtSeriesName.TabIndex = 0;
            this.txtSeriesName.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtSeriesName.Validating += new System.ComponentModel.CancelEventHandler(this.txtSeriesName_Validating);
            this.txtSeriesName.Validated += new System.EventHandler(this.txtSeriesName_Validated);
            // 
            // grpBoxChart
            // 
            this.grpBoxChart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpBoxChart.BackColor = System.Drawing.Color.Transparent;
            this.grpBoxChart.Controls.Add(this.label4);
            this.grpBoxChart.Controls.Add(this.label3);
            this.grpBoxChart.Controls.Add(this.label2);
            this.grpBoxChart.Controls.Add(this.label1);
            this.grpBoxChart.Controls.Add(this.iudHigh);
            this.grpBoxChart.Controls.Add(this.iudLow);
            this.grpBoxChart.Controls.Add(this.iudClose);
            this.grpBoxChart.Controls.Add(this.iudOpen);
            this.grpBoxChart.Location = new System.Drawing.Point(4, 185);
            this.grpBoxChart.Name = "grpBoxChart";
            this.grpBoxChart.Size = new System.Drawing.Size(311, 76);
            this.grpBoxChart.TabIndex = 2;
            this.grpBoxChart.Text = "Box Chart (Alpha Quantile in %)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(155, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(12, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "/";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(155, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(12, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "/";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(6, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Low/High:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Open/Close:";
            // 
            // iudHigh
            // 
            this.iudHigh.Location = new System.Drawing.Point(173, 45);
            this.iudHigh.Name = "iudHigh";
            this.iudHigh.Size = new System.Drawing.Size(58, 20);
            this.iudHigh.TabIndex = 7;
            this.iudHigh.ValueChanged += new System.EventHandler(this.Value_Changed);
            // 
            // iudLow
            // 
            this.iudLow.Location = new System.Drawing.Point(90, 45);
            this.iudLow.Name = "iudLow";
            this.iudLow.Size = new System.Drawing.Size(58, 20);
            this.iudLow.TabIndex = 5;
            this.iudLow.ValueChanged += new System.EventHandler(this.Value_Changed);
            // 
            // iudClose
            // 
            this.iudClose.Location = new System.Drawing.Point(173, 19);
            this.iudClose.Name = "iudClose";
            this.iudClose.Size = new System.Drawing.Size(58, 20);
            this.iudClose.TabIndex = 3;
            this.iudClose.ValueChanged += new System.EventHandler(this.Value_Changed);
            // 
            // iudOpen
            // 
            this.iudOpen.Location = new System.Drawing.Point(90, 19);
            this.iudOpen.Name = "iudOpen";
            this.iudOpen.Size = new System.Drawing.Size(58, 20);
            this.iudOpen.TabIndex = 1;
            this.iudOpen.ValueChanged += new System.EventHandler(this.Value_Changed);
            // 
            // lblSeriesName
            // 
            this.lblSeriesName.AutoSize = true;
            this.lblSeriesName.BackColor = System.Drawing.Color.Transparent;
            this.lblSeriesName.Location = new System.Drawing.Point(1, 4);
            this.lblSeriesName.Name = "lblSeriesName";
            this.lblSeriesName.Size = new System.Drawing.Size(72, 13);
            this.lblSeriesName.TabIndex = 2;
            this.lblSeriesName.Text = "Bezeichnung:";
            // 
            // grpSeriesFormat
            // 
            this.grpSeriesFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSeriesFormat.BackColor = System.Drawing.Color.Transparent;
            this.grpSeriesFormat.Controls.Add(this.chkSeriesVisible);
            this.grpSeriesFormat.Controls.Add(this.lblSeriesColor);
            this.grpSeriesFormat.Controls.Add(this.clrSeriesColor);
            this.grpSeriesFormat.Controls.Add(this.lblSeriesWidth);
            this.grpSeriesFormat.Controls.Add(this.trbSize);
            this.grpSeriesFormat.Location = new System.Drawing.Point(4, 267);
            this.grpSeriesFormat.Name = "grpSeriesFormat";
            this.grpSeriesFormat.Size = new System.Drawing.Size(311, 101);
            this.grpSeriesFormat.TabIndex = 3;
            this.grpSeriesFormat.Text = "Formatierung";
            // 
            // chkSeriesVisible
            // 
            this.chkSeriesVisible.Location = new System.Drawing.Point(9, 72);
            this.chkSeriesVisible.Name = "chkSeriesVisible";
            this.chkSeriesVisible.Size = new System.Drawing.Size(154, 23);
            this.chkSeriesVisible.TabIndex = 4;
            this.chkSeriesVisible.Text = "Datenserie anzeigen";
            this.chkSeriesVisible.CheckedChanged += new System.EventHandler(this.Value_Changed);
            // 
            // lblSeriesColor
            // 
            this.lblSeriesColor.AutoSize = true;
            this.lblSeriesColor.BackColor = System.Drawing.Color.Transparent;
            this.lblSeriesColor.Location = new System.Drawing.Point(6, 24);
            this.lblSeriesColor.Name = "lblSeriesColor";
            this.lblSeriesColor.Size = new System.Drawing.Size(37, 13);
            this.lblSeriesColor.TabIndex = 0;
            this.lblSeriesColor.Text = "Farbe:";
            // 
            // clrSeriesColor
            // 
            this.clrSeriesColor.ColorPicker.BorderStyle = Janus.Windows.UI.BorderStyle.None;
            this.clrSeriesColor.ColorPicker.Location = new System.Drawing.Point(0, 0);
            this.clrSeriesColor.ColorPicker.MoreColorsButtonText = "Weitere Farben ...";
            this.clrSeriesColor.ColorPicker.Name = "";
            this.clrSeriesColor.ColorPicker.ShowAutomaticButton = false;
            this.clrSeriesColor.ColorPicker.ShowToolTips = false;
            this.clrSeriesColor.ColorPicker.Size = new System.Drawing.Size(100, 100);
            this.clrSeriesColor.ColorPicker.TabIndex = 0;
            this.clrSeriesColor.ColorPicker.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.clrSeriesColor.EmptyColorText = "(keine)";
            this.clrSeriesColor.Location = new System.Drawing.Point(9, 40);
            this.clrSeriesColor.Name = "clrSeriesColor";
            this.clrSeriesColor.Size = new System.Drawing.Size(45, 23);
            this.clrSeriesColor.TabIndex = 2;
            this.clrSeriesColor.UseColorName = false;
            this.clrSeriesColor.MoreColorsButtonClick += new System.EventHandler(this.clrSeriesColor_MoreColorsButtonClick);
            this.clrSeriesColor.SelectedColorChanged += new System.EventHandler(this.Value_Changed);
            // 
            // lblSeriesWidth
            // 
            this.lblSeriesWidth.AutoSize = true;
            this.lblSeriesWidth.BackColor = System.Drawing.Color.Transparent;
            this.lblSeriesWidth.Location = new System.Drawing.Point(83, 24);
            this.lblSeriesWidth.Name = "lblSeriesWidth";
            this.lblSeriesWidth.Size = new System.Drawing.Size(38, 13);
            this.lblSeriesWidth.TabIndex = 1;
            this.lblSeriesWidth.Text = "Dicke:";
            // 
            // trbSize
            // 
            this.trbSize.BackColor = System.Drawing.Color.Transparent;
            this.trbSize.Location = new System.Drawing.Point(77, 40);
            this.trbSize.Maximum = 100;
            this.trbSize.Minimum = 1;
            this.trbSize.Name = "trbSize";
            this.trbSize.Size = new System.Drawing.Size(154, 29);
            this.trbSize.TabIndex = 3;
            this.trbSize.ThumbColor = System.Drawing.SystemColors.Control;
            this.trbSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trbSize.Value = 1;
            this.trbSize.ValueChanged += new System.EventHandler(this.Value_Changed);
            // 
            // grpDataSource
            // 
            this.grpDataSource.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDataSource.BackColor = System.Drawing.Color.Transparent;
            this.grpDataSource.Controls.Add(this.label8);
            this.grpDataSource.Controls.Add(this.iudOffset);
            this.grpDataSource.Controls.Add(this.label7);
            this.grpDataSource.Controls.Add(this.cbPeriod);
            this.grpDataSource.Controls.Add(this.label6);
            this.grpDataSource.Controls.Add(this.label5);
            this.grpDataSource.Controls.Add(this.cbInterval);
            this.grpDataSource.Controls.Add(this.cbAggregate);
            this.grpDataSource.Controls.Add(this.btnSelectParamKey);
            this.grpDataSource.Controls.Add(this.txtExpYValue);
            this.grpDataSource.Location = new System.Drawing.Point(4, 44);
            this.grpDataSource.Name = "grpDataSource";
            this.grpDataSource.Size = new System.Drawing.Size(311, 134);
            this.grpDataSource.TabIndex = 1;
            this.grpDataSource.Text = "Datenquelle";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(216, 48);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(38, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "Offset:";
            // 
            // iudOffset
            // 
            this.iudOffset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.iudOffset.Location = new System.Drawing.Point(256, 45);
            this.iudOffset.Maximum = 0;
            this.iudOffset.Minimum = -99;
            this.iudOffset.Name = "iudOffset";
            this.iudOffset.Size = new System.Drawing.Size(46, 20);
            this.iudOffset.TabIndex = 3;
            this.iudOffset.ValueChanged += new System.EventHandler(this.Period_SelectedValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(3, 48);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Zeitraum:";
            // 
            // cbPeriod
            // 
            this.cbPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPeriod.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbPeriod.Location = new System.Drawing.Point(63, 45);
            this.cbPeriod.Name = "cbPeriod";
            this.cbPeriod.Size = new System.Drawing.Size(151, 20);
            this.cbPeriod.TabIndex = 1;
            this.cbPeriod.SelectedValueChanged += new System.EventHandler(this.Period_SelectedValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(3, 101);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Aggregat:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(3, 75);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Intervall:";
            // 
            // cbInterval
            // 
            this.cbInterval.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbInterval.Location = new System.Drawing.Point(63, 71);
            this.cbInterval.Name = "cbInterval";
            this.cbInterval.Size = new System.Drawing.Size(111, 20);
            this.cbInterval.TabIndex = 5;
            this.cbInterval.SelectedValueChanged += new System.EventHandler(this.Aggregate_SelectedValueChanged);
            // 
            // cbAggregate
            // 
            this.cbAggregate.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cbAggregate.Location = new System.Drawing.Point(63, 97);
            this.cbAggregate.Name = "cbAggregate";
            this.cbAggregate.Size = new System.Drawing.Size(111, 20);
            this.cbAggregate.TabIndex = 7;
            this.cbAggregate.SelectedValueChanged += new System.EventHandler(this.Aggregate_SelectedValueChanged);
            // 
            // btnSelectParamKey
            // 
            this.btnSelectParamKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectParamKey.Location = new System.Drawing.Point(268, 17);
            this.btnSelectParamKey.Name = "btnSelectParamKey";
            this.btnSelectParamKey.Size = new System.Drawing.Size(37, 23);
            this.btnSelectParamKey.TabIndex = 1;
            this.btnSelectParamKey.Text = "<<";
            this.btnSelectParamKey.ToolTipText = "Betriebsdatenparameter auswählen ...";
            this.btnSelectParamKey.Click += new System.EventHandler(this.btnSelectParamKey_Click);
            // 
            // txtExpYValue
            // 
            this.txtExpYValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpYValue.Location = new System.Drawing.Point(6, 19);
            this.txtExpYValue.Name = "txtExpYValue";
            this.txtExpYValue.Size = new System.Drawing.Size(256, 20);
            this.txtExpYValue.TabIndex = 0;
            this.txtExpYValue.TextChanged += new System.EventHandler(this.Value_Changed);
            this.txtExpYValue.Validating += new System.ComponentModel.CancelEventHandler(this.txtExpYValue_Validating);
            this.txtExpYValue.Validated += new System.EventHandler(this.txtExpYValue_Validated);
            // 
            // tabExpert
            // 
            this.tabExpert.Controls.Add(this.txtBindings);
            this.tabExpert.Controls.Add(this.btnChartEditor);
            this.tabExpert.Location = new System.Drawing.Point(1, 21);
            this.tabExpert.Name = "tabExpert";
            this.tabExpert.Size = new System.Drawing.Size(406, 344);
            this.tabExpert.TabStop = true;
            this.tabExpert.Text = "Experten";
            // 
            // txtBindings
            // 
            this.txtBindings.AcceptsReturn = true;
            this.txtBindings.AcceptsTab = true;
            this.txtBindings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBindings.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBindings.Location = new System.Drawing.Point(3, 44);
            this.txtBindings.Multiline = true;
            this.txtBindings.Name = "txtBindings";
            this.txtBindings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBindings.Size = new System.Drawing.Size(400, 297);
            this.txtBindings.TabIndex = 1;
            this.txtBindings.TextChanged += new System.EventHandler(this.Value_Changed);
            // 
            // btnChartEditor
            // 
            this.btnChartEditor.Location = new System.Drawing.Point(3, 15);
            this.btnChartEditor.Name = "btnChartEditor";
            this.btnChartEditor.Size = new System.Drawing.Size(97, 23);
            this.btnChartEditor.TabIndex = 0;
            this.btnChartEditor.Tag = "nSeries.Name";
            this.btnChartEditor.Text = "Chart Editor ...";
            this.btnChartEditor.Click += new System.EventHandler(this.btnChartEditor_Click);
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // EditChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 442);
            this.MinimumSize = new System.Drawing.Size(498, 480);
            this.Name = "EditChartForm";
            this.OKButtonVisible = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagramm bearbeiten";
            ((System.ComponentModel.ISupportInitialize)(this.backFrame)).EndInit();
            this.backFrame.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TabStrip)).EndInit();
            this.TabStrip.ResumeLayout(false);
            this.tabCommon.ResumeLayout(false);
            this.tabCommon.PerformLayout();
            this.tabSeries.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBoxChart)).EndInit();
            this.grpBoxChart.ResumeLayout(false);
            this.grpBoxChart.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSeriesFormat)).EndInit();
            this.grpSeriesFormat.ResumeLayout(false);
            this.grpSeriesFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDataSource)).EndInit();
            this.grpDataSource.ResumeLayout(false);
            this.grpDataSource.PerformLayout();
            this.tabExpert.ResumeLayout(false);
            this.tabExpert.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
