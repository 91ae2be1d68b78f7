// Stand-in for the Nevron chart control (Nevron.NChart.NChartControl; not served by any registry):
// a WinForms control holding the chart model (Model.cs), drawing it simply on screen and into images
// (NChartRenderer.cs), its state saved and loaded in a form of its own (NChartState.cs), with a small
// editor dialog for the series, the Y axis scale and the legend. The licence key is taken and not used.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Standard;

namespace Nevron.NChart
{
	public class NChartControl : Control, ISupportInitialize
	{
		private NChartCollection m_Charts = new NChartCollection();
		private NSettings m_Settings = new NSettings();
		private NBackground m_Background = new NBackground();
		private NLabelCollection m_Labels = new NLabelCollection();
		private NWatermarkCollection m_Watermarks = new NWatermarkCollection();
		private NLegendCollection m_Legends = new NLegendCollection();
		private NInteractivityOperationsCollection m_Operations = new NInteractivityOperationsCollection();
		private NChartState m_State;
		private NImageExport m_ImageExport;

		public NChartControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			m_Charts.Add(new NChart());
			m_Legends.Add(new NLegend());
			m_State = new NChartState(this);
			m_ImageExport = new NImageExport(this);
		}

		public NChartControl(string licenseKey) : this()
		{
		}

		// The designer assigns these from resources; a missing resource (null) keeps the current value.

		public NChartCollection Charts
		{
			get { return m_Charts; }
			set { if (value != null) { m_Charts = value; Invalidate(); } }
		}

		public NSettings Settings
		{
			get { return m_Settings; }
			set { if (value != null) { m_Settings = value; Invalidate(); } }
		}

		public NBackground Background
		{
			get { return m_Background; }
			set { if (value != null) { m_Background = value; Invalidate(); } }
		}

		public NLabelCollection Labels
		{
			get { return m_Labels; }
			set { if (value != null) { m_Labels = value; Invalidate(); } }
		}

		public NWatermarkCollection Watermarks
		{
			get { return m_Watermarks; }
			set { if (value != null) { m_Watermarks = value; Invalidate(); } }
		}

		public NLegendCollection Legends
		{
			get { return m_Legends; }
			set { if (value != null) { m_Legends = value; Invalidate(); } }
		}

		public NInteractivityOperationsCollection InteractivityOperations
		{
			get { return m_Operations; }
			// The operations are kept but never carried out in this stub, while the Nevron control
			// acts on the interactivity they describe.
			set { if (value != null) m_Operations = value; }
		}

		public NChartState State
		{
			get { return m_State; }
		}

		public NImageExport ImageExport
		{
			get { return m_ImageExport; }
		}

		/// <summary>
		/// Opens the editor dialog for the active chart.
		/// </summary>
		public void ShowEditor()
		{
			using (NChartEditorForm form = new NChartEditorForm(this))
			{
				form.ShowDialog(FindForm());
			}
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			NChartRenderer.Draw(this, e.Graphics, ClientRectangle);
			base.OnPaint(e);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}
	}

	/// <summary>
	/// Draws the control's charts into images.
	/// </summary>
	public class NImageExport
	{
		private NChartControl m_Control;

		internal NImageExport(NChartControl control)
		{
			m_Control = control;
		}

		/// <summary>
		/// Draws the charts over the whole bitmap.
		/// </summary>
		public void RenderToBitmap(Bitmap bitmap)
		{
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				NChartRenderer.Draw(m_Control, g, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
			}
		}
	}

	/// <summary>
	/// The stand-in's chart editor: series (add by type, remove, name, visible, colour), Y axis scale, legend.
	/// </summary>
	internal class NChartEditorForm : Form
	{
		private NChartControl m_Control;
		private ListBox m_List = new ListBox();
		private TextBox m_Name = new TextBox();
		private CheckBox m_Visible = new CheckBox { Text = "Sichtbar" };
		private Button m_Color = new Button { Text = "Farbe ..." };
		private CheckBox m_AutoMin = new CheckBox { Text = "Min. automatisch" };
		private CheckBox m_AutoMax = new CheckBox { Text = "Max. automatisch" };
		private NumericUpDown m_Min = new NumericUpDown { DecimalPlaces = 2, Minimum = -1000000000, Maximum = 1000000000 };
		private NumericUpDown m_Max = new NumericUpDown { DecimalPlaces = 2, Minimum = -1000000000, Maximum = 1000000000 };
		private CheckBox m_Legend = new CheckBox { Text = "Legende" };
		private bool m_Loading;

		public NChartEditorForm(NChartControl control)
		{
			m_Control = control;
			Text = "Diagramm bearbeiten";
			ClientSize = new Size(460, 330);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;

			m_List.SetBounds(10, 10, 200, 200);
			Controls.Add(m_List);
			string[] types = { "Linie", "Balken", "Punkte", "Kerzen", "Hoch/Tief" };
			Type[] seriesTypes = { typeof(NLineSeries), typeof(NBarSeries), typeof(NPointSeries), typeof(NStockSeries), typeof(NHighLowSeries) };
			for (int i = 0; i < types.Length; i++)
			{
				Type t = seriesTypes[i];
				Button add = new Button { Text = "+ " + types[i] };
				add.SetBounds(10 + (i % 3) * 68, 215 + (i / 3) * 28, 66, 24);
				add.Click += (s, e) => AddSeries(t);
				Controls.Add(add);
			}
			Button remove = new Button { Text = "Entfernen" };
			remove.SetBounds(144, 243, 66, 24);
			remove.Click += (s, e) => RemoveSeries();
			Controls.Add(remove);

			m_Name.SetBounds(220, 10, 230, 22);
			m_Visible.SetBounds(220, 38, 110, 22);
			m_Color.SetBounds(340, 36, 110, 24);
			m_AutoMin.SetBounds(220, 90, 130, 22);
			m_Min.SetBounds(350, 90, 100, 22);
			m_AutoMax.SetBounds(220, 118, 130, 22);
			m_Max.SetBounds(350, 118, 100, 22);
			m_Legend.SetBounds(220, 160, 130, 22);
			Controls.AddRange(new Control[] { m_Name, m_Visible, m_Color, m_AutoMin, m_Min, m_AutoMax, m_Max, m_Legend });

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			ok.SetBounds(375, 295, 75, 25);
			Controls.Add(ok);
			AcceptButton = ok;

			m_List.SelectedIndexChanged += (s, e) => ShowSeries();
			m_Name.TextChanged += (s, e) => { if (!m_Loading && Selected != null) { Selected.Name = m_Name.Text; RefreshList(); } };
			m_Visible.CheckedChanged += (s, e) => { if (!m_Loading && Selected != null) Selected.Visible = m_Visible.Checked; };
			m_Color.Click += (s, e) => ChooseColor();
			EventHandler scale = (s, e) => ApplyScale();
			m_AutoMin.CheckedChanged += scale;
			m_AutoMax.CheckedChanged += scale;
			m_Min.ValueChanged += scale;
			m_Max.ValueChanged += scale;
			m_Legend.CheckedChanged += (s, e) => { if (!m_Loading && m_Control.Legends.Count > 0) m_Control.Legends[0].Visible = m_Legend.Checked; };
			LoadValues();
		}

		private NChart Chart
		{
			get
			{
				NChartCollection charts = m_Control.Charts;
				return charts.ActiveChart >= 0 && charts.ActiveChart < charts.Count ? charts[charts.ActiveChart] : null;
			}
		}

		private NSeries Selected
		{
			get { return Chart != null && m_List.SelectedIndex >= 0 && m_List.SelectedIndex < Chart.Series.Count ? Chart.Series[m_List.SelectedIndex] : null; }
		}

		private void LoadValues()
		{
			m_Loading = true;
			RefreshList();
			if (Chart != null)
			{
				NScale s = Chart.Axis(StandardAxis.PrimaryY).Scale;
				m_AutoMin.Checked = s.AutoMin;
				m_AutoMax.Checked = s.AutoMax;
				m_Min.Value = (decimal)Math.Max(-1000000000, Math.Min(1000000000, s.Min));
				m_Max.Value = (decimal)Math.Max(-1000000000, Math.Min(1000000000, s.Max));
			}
			m_Legend.Checked = m_Control.Legends.Count > 0 && m_Control.Legends[0].Visible;
			m_Loading = false;
			ShowSeries();
		}

		private void RefreshList()
		{
			bool loading = m_Loading;
			m_Loading = true;
			int index = m_List.SelectedIndex;
			m_List.Items.Clear();
			if (Chart != null)
			{
				foreach (NSeries s in Chart.Series)
					m_List.Items.Add(String.Format("{0} ({1})", s.Name, s.GetType().Name));
			}
			if (m_List.Items.Count > 0)
				m_List.SelectedIndex = Math.Max(0, Math.Min(index, m_List.Items.Count - 1));
			m_Loading = loading;
		}

		private void ShowSeries()
		{
			if (m_Loading)
				return;
			m_Loading = true;
			NSeries s = Selected;
			m_Name.Text = s != null ? s.Name : String.Empty;
			m_Visible.Checked = s != null && s.Visible;
			m_Name.Enabled = m_Visible.Enabled = m_Color.Enabled = s != null;
			m_Loading = false;
		}

		private void AddSeries(Type type)
		{
			if (Chart == null)
				return;
			NSeries s = (NSeries)Chart.Series.Add(type);
			s.Name = "Serie " + Chart.Series.Count;
			RefreshList();
			m_List.SelectedIndex = m_List.Items.Count - 1;
		}

		private void RemoveSeries()
		{
			if (Selected == null)
				return;
			Chart.Series.Remove(Selected);
			RefreshList();
			ShowSeries();
		}

		private void ChooseColor()
		{
			NSeries s = Selected;
			if (s == null)
				return;
			using (ColorDialog dlg = new ColorDialog { Color = s.DrawColor })
			{
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				if (s is NLineSeries)
					((NLineSeries)s).LineBorder.Color = ((NLineSeries)s).LineFillEffect.Color = dlg.Color;
				else if (s is NPointSeries)
					((NPointSeries)s).PointFillEffect.Color = dlg.Color;
				else if (s is NBarSeries)
					((NBarSeries)s).BarFillEffect.Color = dlg.Color;
				else if (s is NStockSeries)
					((NStockSeries)s).UpFillEffect.Color = dlg.Color;
				else if (s is NHighLowSeries)
					((NHighLowSeries)s).HighFillEffect.Color = dlg.Color;
			}
		}

		private void ApplyScale()
		{
			if (m_Loading || Chart == null)
				return;
			NScale s = Chart.Axis(StandardAxis.PrimaryY).Scale;
			s.AutoMin = m_AutoMin.Checked;
			s.AutoMax = m_AutoMax.Checked;
			s.Min = (double)m_Min.Value;
			s.Max = (double)m_Max.Value;
		}
	}
}
