// Stand-in for the Nevron chart control (Nevron.NChart; not served by any registry): draws the chart
// model simply with System.Drawing: chart labels, plot area with axes, stripes, const lines, custom
// labels, each series as joined points, points, bars, candles or high/low bars, legend, watermarks.
// It is no charting engine.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using Nevron.Standard;

namespace Nevron.NChart
{
	internal class NChartRenderer
	{
		private Graphics m_G;
		private float m_Scale;
		private RectangleF m_Plot;
		private double m_XMin, m_XMax, m_YMin, m_YMax;
		private bool m_YLog;
		private bool m_XDates;

		public static void Draw(NChartControl control, Graphics g, Rectangle bounds)
		{
			new NChartRenderer().DrawControl(control, g, bounds);
		}

		private void DrawControl(NChartControl c, Graphics g, Rectangle bounds)
		{
			m_G = g;
			m_Scale = Math.Max(1, c.Settings.Scale2DObjects);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush b = new SolidBrush(c.Background.Color))
				g.FillRectangle(b, bounds);

			NChart chart = null;
			if (c.Charts.Count > 0)
				chart = c.Charts[c.Charts.ActiveChart >= 0 && c.Charts.ActiveChart < c.Charts.Count ? c.Charts.ActiveChart : 0];
			List<NSeries> series = chart == null ? new List<NSeries>() : chart.Series.Cast<NSeries>().Where(s => s.Visible).ToList();
			NLegend legend = c.Legends.Count > 0 ? c.Legends[0] : null;
			bool showLegend = legend != null && legend.Visible && series.Count > 0;

			float top = (c.Labels.Count > 0 ? 40 : 15) * m_Scale;
			float right = (showLegend ? 150 : 20) * m_Scale;
			m_Plot = new RectangleF(bounds.Left + 70 * m_Scale, bounds.Top + top,
				Math.Max(10, bounds.Width - 70 * m_Scale - right), Math.Max(10, bounds.Height - top - 45 * m_Scale));

			using (Font font = new Font(FontFamily.GenericSansSerif, 8 * m_Scale))
			{
				foreach (NLabel label in c.Labels)
					DrawLabel(label, bounds);
				if (chart != null)
				{
					ComputeRanges(chart, series);
					DrawAxes(chart, series, font);
					int bars = series.Count(s => s is NBarSeries);
					int bar = 0;
					foreach (NSeries s in series)
						DrawSeries(s, s is NBarSeries ? bar++ : 0, Math.Max(1, bars));
				}
				if (showLegend)
					DrawLegend(legend, series, font, new RectangleF(m_Plot.Right + 10 * m_Scale, m_Plot.Top, right - 15 * m_Scale, m_Plot.Height));
			}
			foreach (NWatermark w in c.Watermarks)
			{
				if (String.IsNullOrEmpty(w.Text))
					continue;
				int alpha = Math.Max(0, Math.Min(255, 255 * (100 - w.Transparency) / 100));
				using (Font font = new Font(FontFamily.GenericSansSerif, 24 * m_Scale, FontStyle.Bold))
				using (Brush b = new SolidBrush(Color.FromArgb(alpha, Color.Gray)))
				using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					g.DrawString(w.Text, font, b, bounds, sf);
			}
		}

		private void DrawLabel(NLabel label, Rectangle bounds)
		{
			if (String.IsNullOrEmpty(label.Text))
				return;
			using (Font font = new Font(FontFamily.GenericSansSerif, label.FontSize * m_Scale))
			using (Brush b = new SolidBrush(label.Color))
			using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center })
				m_G.DrawString(label.Text, font, b, bounds.Left + bounds.Width * label.X / 100f, bounds.Top + bounds.Height * label.Y / 100f, sf);
		}

		private static bool XYMode(NSeries s)
		{
			NXYScatterSeries xy = s as NXYScatterSeries;
			return xy != null && xy.UseXValues && xy.XValues.Count > 0;
		}

		private static double XOf(NSeries s, int i)
		{
			if (XYMode(s))
				return ((NXYScatterSeries)s).XValues.GetDouble(i);
			return i;
		}

		private static IEnumerable<NDataSeries> YData(NSeries s)
		{
			yield return s.Values;
			NStockSeries stock = s as NStockSeries;
			if (stock != null)
			{
				yield return stock.HighValues;
				yield return stock.LowValues;
				yield return stock.OpenValues;
			}
			NHighLowSeries highLow = s as NHighLowSeries;
			if (highLow != null)
				yield return highLow.LowValues;
		}

		/// <summary>
		/// Ranges come only from the primary Y and X axes, and DisplayOnAxis is not read. A series
		/// meant for a secondary axis therefore shares the primary scale in this stub, whereas
		/// Nevron gives a secondary axis its own scale.
		/// </summary>
		private void ComputeRanges(NChart chart, List<NSeries> series)
		{
			NAxis yAxis = chart.Axis(StandardAxis.PrimaryY);
			NAxis xAxis = chart.Axis(StandardAxis.PrimaryX);
			m_YLog = yAxis.ScaleMode == AxisScaleMode.Logarithmic;
			m_XDates = series.Any(s => XYMode(s) && ((NXYScatterSeries)s).XValues.Cast<object>().Any(v => v is DateTime));
			double xMin = Double.MaxValue, xMax = Double.MinValue, yMin = Double.MaxValue, yMax = Double.MinValue;
			foreach (NSeries s in series)
			{
				for (int i = 0; i < s.Values.Count; i++)
				{
					double x = XOf(s, i);
					if (!IsValid(x))
						continue;
					xMin = Math.Min(xMin, x);
					xMax = Math.Max(xMax, x);
				}
				foreach (NDataSeries ds in YData(s))
				{
					for (int i = 0; i < ds.Count; i++)
					{
						double y = ds.GetDouble(i);
						if (!IsValid(y) || (m_YLog && y <= 0))
							continue;
						yMin = Math.Min(yMin, y);
						yMax = Math.Max(yMax, y);
					}
				}
			}
			if (xAxis.Labels.Count > 0)
			{
				xMin = Math.Min(xMin, 0);
				xMax = Math.Max(xMax, xAxis.Labels.Count - 1);
			}
			if (xMin > xMax)
			{
				xMin = 0;
				xMax = 1;
			}
			if (yMin > yMax)
			{
				yMin = m_YLog ? 1 : 0;
				yMax = m_YLog ? 10 : 1;
			}
			else if (!m_YLog && series.Any(s => s is NBarSeries))
			{
				yMin = Math.Min(0, yMin);
				yMax = Math.Max(0, yMax);
			}
			NScale ys = yAxis.Scale, xs = xAxis.Scale;
			if (!ys.AutoMin) yMin = ys.Min;
			if (!ys.AutoMax) yMax = ys.Max;
			if (!xs.AutoMin) xMin = xs.Min;
			if (!xs.AutoMax) xMax = xs.Max;
			if (m_YLog)
			{
				yMin = Math.Log10(Math.Max(yMin, 1e-12));
				yMax = Math.Log10(Math.Max(yMax, 1e-12));
			}
			if (yMax - yMin < 1e-12)
			{
				yMin -= 1;
				yMax += 1;
			}
			// half a slot on each side, so the first and last bar or candle are whole
			double slot = Math.Max(xMax - xMin, 1) / Math.Max(1, series.Select(s => s.Values.Count).DefaultIfEmpty(1).Max());
			if (series.Any(s => s is NBarSeries || s is NStockSeries || s is NHighLowSeries) || xMax - xMin < 1e-12)
			{
				xMin -= slot / 2;
				xMax += slot / 2;
			}
			m_XMin = xMin;
			m_XMax = xMax;
			m_YMin = yMin;
			m_YMax = yMax;
		}

		private static bool IsValid(double d)
		{
			return !Double.IsNaN(d) && !Double.IsInfinity(d);
		}

		private float PX(double x)
		{
			return (float)(m_Plot.Left + (x - m_XMin) / (m_XMax - m_XMin) * m_Plot.Width);
		}

		private float PY(double y)
		{
			if (m_YLog)
				y = y > 0 ? Math.Log10(y) : m_YMin;
			return (float)(m_Plot.Bottom - (y - m_YMin) / (m_YMax - m_YMin) * m_Plot.Height);
		}

		private float Clamp(float v, float min, float max)
		{
			return Math.Max(min, Math.Min(max, v));
		}

		private string FormatX(double x)
		{
			if (m_XDates && x > -657435 && x < 2958465)
				return DateTime.FromOADate(x).ToShortDateString();
			return x.ToString("G4", CultureInfo.CurrentCulture);
		}

		private void DrawAxes(NChart chart, List<NSeries> series, Font font)
		{
			NAxis yAxis = chart.Axis(StandardAxis.PrimaryY);
			NAxis xAxis = chart.Axis(StandardAxis.PrimaryX);
			for (int i = 0; i < chart.Axes.Count; i++)
			{
				NAxis axis = (NAxis)chart.Axes[i];
				bool vertical = i == (int)StandardAxis.PrimaryY || i == (int)StandardAxis.SecondaryY;
				foreach (NAxisStripe stripe in axis.Stripes)
				{
					using (Brush b = new SolidBrush(stripe.FillEffect.Color))
					{
						if (vertical)
						{
							float y1 = Clamp(PY(stripe.To), m_Plot.Top, m_Plot.Bottom), y2 = Clamp(PY(stripe.From), m_Plot.Top, m_Plot.Bottom);
							m_G.FillRectangle(b, m_Plot.Left, Math.Min(y1, y2), m_Plot.Width, Math.Abs(y2 - y1));
						}
						else
						{
							float x1 = Clamp(PX(stripe.From), m_Plot.Left, m_Plot.Right), x2 = Clamp(PX(stripe.To), m_Plot.Left, m_Plot.Right);
							m_G.FillRectangle(b, Math.Min(x1, x2), m_Plot.Top, Math.Abs(x2 - x1), m_Plot.Height);
						}
					}
				}
			}
			using (Pen grid = new Pen(Color.Gainsboro, m_Scale))
			using (Pen axisPen = new Pen(Color.Black, m_Scale))
			using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
			using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center })
			{
				// Y ticks
				for (int t = 0; t <= 5; t++)
				{
					double v = m_YMin + (m_YMax - m_YMin) * t / 5;
					float y = (float)(m_Plot.Bottom - (v - m_YMin) / (m_YMax - m_YMin) * m_Plot.Height);
					m_G.DrawLine(grid, m_Plot.Left, y, m_Plot.Right, y);
					double shown = m_YLog ? Math.Pow(10, v) : v;
					m_G.DrawString(shown.ToString("G4", CultureInfo.CurrentCulture), font, Brushes.Black, m_Plot.Left - 4 * m_Scale, y, right);
				}
				// X labels: the axis' text labels, else the labels of the first series that has some, else ticks
				NSeries labelled = series.FirstOrDefault(s => s.Labels.Count > 0);
				if (xAxis.Labels.Count > 0 || labelled != null)
				{
					int count = xAxis.Labels.Count > 0 ? xAxis.Labels.Count : labelled.Labels.Count;
					int step = Math.Max(1, (int)Math.Ceiling(count * 70 * m_Scale / m_Plot.Width));
					for (int i = 0; i < count; i += step)
					{
						object text = xAxis.Labels.Count > 0 ? xAxis.Labels[i] : labelled.Labels[i];
						double x = xAxis.Labels.Count > 0 ? i : XOf(labelled, i);
						if (text != null && IsValid(x))
							m_G.DrawString(text.ToString(), font, Brushes.Black, PX(x), m_Plot.Bottom + 4 * m_Scale, center);
					}
				}
				else
				{
					for (int t = 0; t <= 5; t++)
					{
						double v = m_XMin + (m_XMax - m_XMin) * t / 5;
						m_G.DrawString(FormatX(v), font, Brushes.Black, PX(v), m_Plot.Bottom + 4 * m_Scale, center);
					}
				}
				// Axis lines, ticks and titles are drawn only for the primary Y and X axes. A
				// secondary axis gets only its stripes, const lines and custom labels, placed on
				// the primary scale, where Nevron would draw it as an axis of its own.
				m_G.DrawLine(axisPen, m_Plot.Left, m_Plot.Top, m_Plot.Left, m_Plot.Bottom);
				m_G.DrawLine(axisPen, m_Plot.Left, m_Plot.Bottom, m_Plot.Right, m_Plot.Bottom);
				if (!String.IsNullOrEmpty(yAxis.Title))
					m_G.DrawString(yAxis.Title, font, Brushes.Black, m_Plot.Left, m_Plot.Top - 14 * m_Scale);
				if (!String.IsNullOrEmpty(xAxis.Title))
					m_G.DrawString(xAxis.Title, font, Brushes.Black, m_Plot.Left + m_Plot.Width / 2, m_Plot.Bottom + 20 * m_Scale, center);

				for (int i = 0; i < chart.Axes.Count; i++)
				{
					NAxis axis = (NAxis)chart.Axes[i];
					bool vertical = i == (int)StandardAxis.PrimaryY || i == (int)StandardAxis.SecondaryY;
					foreach (NAxisConstLine line in axis.ConstLines)
					{
						using (Pen p = new Pen(line.StrokeStyle.Color, line.StrokeStyle.Width * m_Scale))
						{
							if (vertical)
							{
								float y = PY(line.Value);
								if (y >= m_Plot.Top && y <= m_Plot.Bottom)
									m_G.DrawLine(p, m_Plot.Left, y, m_Plot.Right, y);
							}
							else
							{
								float x = PX(line.Value);
								if (x >= m_Plot.Left && x <= m_Plot.Right)
									m_G.DrawLine(p, x, m_Plot.Top, x, m_Plot.Bottom);
							}
						}
					}
					foreach (NAxisLabel label in axis.CustomLabels)
					{
						if (String.IsNullOrEmpty(label.Text))
							continue;
						if (vertical)
							m_G.DrawString(label.Text, font, Brushes.DarkBlue, m_Plot.Right - 2 * m_Scale, PY(label.Value), right);
						else
							m_G.DrawString(label.Text, font, Brushes.DarkBlue, PX(label.Value), m_Plot.Top, center);
					}
				}
			}
		}

		private void DrawSeries(NSeries s, int barIndex, int barCount)
		{
			Color color = s.DrawColor;
			int count = s.Values.Count;
			float slot = count > 0 ? Math.Abs(PX(XOf(s, Math.Min(1, count - 1))) - PX(XOf(s, 0))) : 0;
			if (slot < 1)
				slot = m_Plot.Width / Math.Max(1, count);
			RectangleF clip = m_G.ClipBounds;
			m_G.SetClip(m_Plot);
			using (Pen pen = new Pen(color, m_Scale * (s is NLineSeries ? Math.Max(1, ((NLineSeries)s).LineBorder.Width) : 1)))
			using (Brush brush = new SolidBrush(color))
			{
				if (s is NBarSeries)
				{
					NBarSeries bar = (NBarSeries)s;
					float width = slot * bar.WidthPercent / 100f / barCount;
					float baseY = PY(m_YLog ? Math.Pow(10, m_YMin) : Math.Max(m_YMin, Math.Min(m_YMax, 0)));
					using (Pen border = new Pen(bar.BarBorder.Color, m_Scale))
					{
						for (int i = 0; i < count; i++)
						{
							double x = XOf(s, i), y = s.Values.GetDouble(i);
							if (!IsValid(x) || !IsValid(y))
								continue;
							float left = PX(x) - slot * bar.WidthPercent / 200f + barIndex * width;
							float py = PY(y);
							RectangleF r = new RectangleF(left, Math.Min(py, baseY), width, Math.Abs(baseY - py));
							m_G.FillRectangle(brush, r);
							m_G.DrawRectangle(border, r.X, r.Y, r.Width, r.Height);
						}
					}
				}
				else if (s is NStockSeries)
				{
					NStockSeries stock = (NStockSeries)s;
					float half = Math.Max(1, Math.Min(stock.CandleWidth * m_Scale, slot * 0.8f) / 2);
					using (Brush down = new SolidBrush(stock.DownFillEffect.Color))
					{
						for (int i = 0; i < count; i++)
						{
							double x = XOf(s, i), open = stock.OpenValues.GetDouble(i), close = stock.Values.GetDouble(i);
							double high = stock.HighValues.GetDouble(i), low = stock.LowValues.GetDouble(i);
							if (!IsValid(x) || !IsValid(open) || !IsValid(close) || !IsValid(high) || !IsValid(low))
								continue;
							float px = PX(x);
							m_G.DrawLine(Pens.Black, px, PY(high), px, PY(low));
							float y1 = PY(Math.Max(open, close)), y2 = PY(Math.Min(open, close));
							m_G.FillRectangle(close >= open ? brush : down, px - half, y1, 2 * half, Math.Max(1, y2 - y1));
							m_G.DrawRectangle(Pens.Black, px - half, y1, 2 * half, Math.Max(1, y2 - y1));
						}
					}
				}
				else if (s is NHighLowSeries)
				{
					NHighLowSeries highLow = (NHighLowSeries)s;
					using (Pen thick = new Pen(color, Math.Max(2, slot * 0.3f)))
					{
						for (int i = 0; i < count; i++)
						{
							double x = XOf(s, i), high = highLow.Values.GetDouble(i), low = highLow.LowValues.GetDouble(i);
							if (IsValid(x) && IsValid(high) && IsValid(low))
								m_G.DrawLine(thick, PX(x), PY(high), PX(x), PY(low));
						}
					}
				}
				else if (s is NPointSeries)
				{
					float size = Math.Max(2, ((NPointSeries)s).Size * m_Scale);
					using (Pen border = new Pen(((NPointSeries)s).PointBorder.Color, m_Scale))
					{
						for (int i = 0; i < count; i++)
						{
							double x = XOf(s, i), y = s.Values.GetDouble(i);
							if (!IsValid(x) || !IsValid(y))
								continue;
							m_G.FillEllipse(brush, PX(x) - size / 2, PY(y) - size / 2, size, size);
							m_G.DrawEllipse(border, PX(x) - size / 2, PY(y) - size / 2, size, size);
						}
					}
				}
				else
				{
					// line and plain series: points joined, a gap (DBNull) breaks the line
					PointF? last = null;
					for (int i = 0; i < count; i++)
					{
						double x = XOf(s, i), y = s.Values.GetDouble(i);
						if (!IsValid(x) || !IsValid(y))
						{
							last = null;
							continue;
						}
						PointF p = new PointF(PX(x), PY(y));
						if (last.HasValue)
							m_G.DrawLine(pen, last.Value, p);
						else
							m_G.FillEllipse(brush, p.X - pen.Width, p.Y - pen.Width, 2 * pen.Width, 2 * pen.Width);
						last = p;
					}
				}
			}
			m_G.SetClip(clip);
		}

		private void DrawLegend(NLegend legend, List<NSeries> series, Font font, RectangleF area)
		{
			float y = area.Top;
			float line = font.GetHeight(m_G) * 1.3f;
			if (!String.IsNullOrEmpty(legend.Header))
			{
				m_G.DrawString(legend.Header, font, Brushes.Black, area.Left, y);
				y += line;
			}
			foreach (NSeries s in series)
			{
				using (Brush b = new SolidBrush(s.DrawColor))
					m_G.FillRectangle(b, area.Left, y + line * 0.2f, line * 0.6f, line * 0.6f);
				m_G.DrawRectangle(Pens.Black, area.Left, y + line * 0.2f, line * 0.6f, line * 0.6f);
				m_G.DrawString(s.Name ?? String.Empty, font, Brushes.Black, new RectangleF(area.Left + line, y, area.Width - line, line));
				y += line;
			}
		}
	}
}
