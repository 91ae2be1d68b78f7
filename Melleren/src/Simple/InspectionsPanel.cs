/*
 * Builds a read-only result list for the quick check of the simple view. The period combo is
 * filled through the base class. Choosing a period writes it to the plant and rebuilds the list,
 * and the calculate button runs the figure calculation before rebuilding. Each list row pairs one
 * inspection with one of its figures. Its result text and colour come from looking up the rounded
 * calculated value among that figure's configured results. The list is also rebuilt whenever the
 * panel becomes visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Melleren.Common;

namespace Melleren.Simple
{
	/// <summary>
	/// The "Quick-Check" tab of the simple view. For the chosen period it lists every configured
	/// inspection (SimpleViewConfig.InspectionsView) with its figures: the calculated value of each
	/// figure is read as a result code and shown with the text and level the configuration gives
	/// that code.
	/// </summary>
	public class InspectionsPanel : ViewPanelBase
	{
		private Panel topPanel;
		private Label lblPeriod;
		private UIComboBox cboPeriod;
		private UIButton btnCalculate;
		private ListView lvResults;
		/// <summary>
		/// Set while the combo is refilled, so the selection changes this causes neither write the
		/// period back to the plant nor rebuild the list, and a nested refill returns at once.
		/// </summary>
		private bool InUpdatePeriodList;

		public InspectionsPanel()
		{
			InitializeComponent();
			UpdatePeriodList();
			UpdateResults();
		}

		internal void UpdatePeriodList()
		{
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

		private int SelectedPeriod
		{
			// Gives -1 when nothing or a non-integer value is selected; -1 is also the value of
			// the no-period entry, so both mean no period.
			get { return cboPeriod.SelectedValue is int ? (int)cboPeriod.SelectedValue : -1; }
		}

		/// <summary>
		/// Lists the inspections of the configuration with the result of each figure for the
		/// selected period. A figure without a calculated value shows the quick-check note.
		/// </summary>
		private void UpdateResults()
		{
			lvResults.BeginUpdate();
			try
			{
				lvResults.Items.Clear();
				SimpleViewConfig.InspectionConfig[] inspections = SimpleMainForm.Config.InspectionsView.Inspections;
				if (_doc == null || inspections == null)
					return;

				int periodId = SelectedPeriod;
				foreach (SimpleViewConfig.InspectionConfig inspection in inspections)
				{
					if (inspection.Figures == null)
						continue;
					foreach (SimpleViewConfig.InspectionConfig.Figure figure in inspection.Figures)
					{
						ListViewItem item = new ListViewItem(inspection.Title);
						item.SubItems.Add(figure.FigureText);
						// With no period chosen, no lookup is made, so every figure shows the
						// quick-check note.
						PlantDocumentData.FigureValueRow valueRow = periodId < 0 ? null : _doc.FigureValue.FindByFigureKeyPeriodId(figure.FigureKey, periodId);
						if (valueRow == null || valueRow.IsCalcValueNull())
						{
							item.SubItems.Add(Melleren.Properties.StringResources.MsgQuickCheckInfo);
							item.ForeColor = SystemColors.GrayText;
						}
						else
						{
							// The calculated value is rounded to the nearest whole code, e.g. 1.6
							// gives 2; Math.Round rounds halves to even, so 2.5 also gives 2.
							int code = (int)Math.Round(valueRow.CalcValue);
							SimpleViewConfig.InspectionConfig.Figure.Result? result = FindResult(figure, code);
							// A code without a configured result shows the bare number in the
							// default colour.
							item.SubItems.Add(result.HasValue ? result.Value.Text : code.ToString());
							if (result.HasValue)
								item.ForeColor = GetLevelColor(result.Value.Level);
						}
						lvResults.Items.Add(item);
					}
				}
			}
			finally
			{
				lvResults.EndUpdate();
			}
		}

		private static SimpleViewConfig.InspectionConfig.Figure.Result? FindResult(SimpleViewConfig.InspectionConfig.Figure figure, int code)
		{
			if (figure.Results != null)
			{
				foreach (SimpleViewConfig.InspectionConfig.Figure.Result result in figure.Results)
				{
					if (result.Code == code)
						return result;
				}
			}
			return null;
		}

		private static Color GetLevelColor(SimpleViewConfig.InspectionConfig.ResultLevel level)
		{
			switch (level)
			{
				case SimpleViewConfig.InspectionConfig.ResultLevel.Error:
					return Color.Red;
				case SimpleViewConfig.InspectionConfig.ResultLevel.Warning:
					return Color.DarkOrange;
				default:
					return Color.Green;
			}
		}

		private void cboPeriod_SelectedItemChanged(object sender, EventArgs e)
		{
			if (InUpdatePeriodList)
				return;
			if (_doc != null && SelectedPeriod >= 0)
				_doc.ThePlant.SelectedPeriod = SelectedPeriod;
			UpdateResults();
		}

		private void btnCalculate_Click(object sender, EventArgs e)
		{
			new Melleren.Command.CmdCalculateFigures().Execute();
			UpdateResults();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
				UpdateResults();
			base.OnVisibleChanged(e);
		}

		private void InitializeComponent()
		{
			this.topPanel = new Panel();
			this.lblPeriod = new Label();
			this.cboPeriod = new UIComboBox();
			this.btnCalculate = new UIButton();
			this.lvResults = new ListView();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();

			this.lblPeriod.AutoSize = true;
			this.lblPeriod.Location = new Point(6, 8);
			this.lblPeriod.Text = "Zeitraum:";

			this.cboPeriod.ComboStyle = ComboStyle.DropDownList;
			this.cboPeriod.Location = new Point(66, 4);
			this.cboPeriod.Size = new Size(180, 20);
			this.cboPeriod.Name = "cboPeriod";
			this.cboPeriod.SelectedItemChanged += new EventHandler(this.cboPeriod_SelectedItemChanged);

			this.btnCalculate.Location = new Point(256, 3);
			this.btnCalculate.Size = new Size(120, 23);
			this.btnCalculate.Text = "Berechnen";
			this.btnCalculate.Click += new EventHandler(this.btnCalculate_Click);

			this.topPanel.Controls.Add(this.lblPeriod);
			this.topPanel.Controls.Add(this.cboPeriod);
			this.topPanel.Controls.Add(this.btnCalculate);
			this.topPanel.Dock = DockStyle.Top;
			this.topPanel.Height = 30;

			this.lvResults.Columns.Add("Prüfung", 200);
			this.lvResults.Columns.Add("Kennzahl", 200);
			this.lvResults.Columns.Add("Ergebnis", 300);
			this.lvResults.Dock = DockStyle.Fill;
			this.lvResults.FullRowSelect = true;
			this.lvResults.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.lvResults.View = System.Windows.Forms.View.Details;
			this.lvResults.Name = "lvResults";

			this.Controls.Add(this.lvResults);
			this.Controls.Add(this.topPanel);
			this.Name = "InspectionsPanel";
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
