// Stand-in for the Nevron chart control (Nevron.NChart; not served by any registry): the control's
// state (charts, series with their data and formatting, axes, legends, chart labels, watermarks,
// background, settings) saved and loaded as XML of the stand-in's own form.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Nevron.Standard;

namespace Nevron.NChart
{
	public class NChartState
	{
		private NChartControl m_Control;

		internal NChartState(NChartControl control)
		{
			m_Control = control;
		}

		public void SaveToStream(Stream stream)
		{
			NChartControl c = m_Control;
			XElement root = new XElement("NChartState",
				new XElement("Settings", new XAttribute("Scale2DObjects", c.Settings.Scale2DObjects)),
				new XElement("Background", new XAttribute("Color", c.Background.Color.ToArgb())),
				new XElement("Labels", c.Labels.Cast<NLabel>().Select(l => new XElement("Label", Attr("Text", l.Text),
					new XAttribute("X", l.X), new XAttribute("Y", l.Y), new XAttribute("FontSize", l.FontSize), new XAttribute("Color", l.Color.ToArgb())))),
				new XElement("Watermarks", c.Watermarks.Cast<NWatermark>().Select(w => new XElement("Watermark", Attr("Text", w.Text), new XAttribute("Transparency", w.Transparency)))),
				new XElement("Legends", c.Legends.Cast<NLegend>().Select(l => new XElement("Legend", new XAttribute("Visible", l.Visible), Attr("Header", l.Header)))),
				new XElement("Charts", new XAttribute("ActiveChart", c.Charts.ActiveChart), c.Charts.Cast<NChart>().Select(WriteChart)));
			new XDocument(root).Save(stream);
		}

		public void LoadFromStream(Stream stream)
		{
			XElement root = XDocument.Load(stream).Root;
			if (root == null || root.Name != "NChartState")
				throw new InvalidDataException("Keine Diagrammdefinition.");
			NChartControl c = m_Control;
			NSettings settings = new NSettings();
			settings.Scale2DObjects = (int)root.Element("Settings").Attribute("Scale2DObjects");
			NBackground background = new NBackground();
			background.Color = Color.FromArgb((int)root.Element("Background").Attribute("Color"));
			NLabelCollection labels = new NLabelCollection();
			foreach (XElement e in root.Element("Labels").Elements())
				labels.Add(new NLabel { Text = (string)e.Attribute("Text"), X = (float)e.Attribute("X"), Y = (float)e.Attribute("Y"), FontSize = (float)e.Attribute("FontSize"), Color = Color.FromArgb((int)e.Attribute("Color")) });
			NWatermarkCollection watermarks = new NWatermarkCollection();
			foreach (XElement e in root.Element("Watermarks").Elements())
				watermarks.Add(new NWatermark { Text = (string)e.Attribute("Text"), Transparency = (int)e.Attribute("Transparency") });
			NLegendCollection legends = new NLegendCollection();
			foreach (XElement e in root.Element("Legends").Elements())
				legends.Add(new NLegend { Visible = (bool)e.Attribute("Visible"), Header = (string)e.Attribute("Header") ?? String.Empty });
			NChartCollection charts = new NChartCollection();
			charts.ActiveChart = (int)root.Element("Charts").Attribute("ActiveChart");
			foreach (XElement e in root.Element("Charts").Elements())
				charts.Add(ReadChart(e));
			c.Settings = settings;
			c.Background = background;
			c.Labels = labels;
			c.Watermarks = watermarks;
			c.Legends = legends;
			c.Charts = charts;
			c.Invalidate();
		}

		private static XAttribute Attr(string name, string value)
		{
			return value != null ? new XAttribute(name, value) : null;
		}

		private static XElement WriteChart(NChart chart)
		{
			return new XElement("Chart",
				new XElement("Axes", chart.Axes.Cast<NAxis>().Select(WriteAxis)),
				new XElement("Series", chart.Series.Cast<NSeriesBase>().Select(WriteSeries)));
		}

		private static NChart ReadChart(XElement e)
		{
			NChart chart = new NChart();
			chart.Axes.Clear();
			foreach (XElement a in e.Element("Axes").Elements())
				chart.Axes.Add(ReadAxis(a));
			foreach (XElement s in e.Element("Series").Elements())
				chart.Series.Add(ReadSeries(s));
			return chart;
		}

		private static XElement WriteScale(string name, NScale s)
		{
			return new XElement(name, new XAttribute("AutoMin", s.AutoMin), new XAttribute("AutoMax", s.AutoMax), new XAttribute("Min", s.Min), new XAttribute("Max", s.Max));
		}

		private static void ReadScale(XElement e, NScale s)
		{
			s.AutoMin = (bool)e.Attribute("AutoMin");
			s.AutoMax = (bool)e.Attribute("AutoMax");
			s.Min = (double)e.Attribute("Min");
			s.Max = (double)e.Attribute("Max");
		}

		private static XElement WriteAxis(NAxis a)
		{
			return new XElement("Axis", new XAttribute("Visible", a.Visible), Attr("Title", a.Title), new XAttribute("ScaleMode", a.ScaleMode),
				WriteScale("NumericScale", a.NumericScale), WriteScale("LogarithmicScale", a.LogarithmicScale),
				WriteData("Labels", a.Labels),
				new XElement("CustomLabels", a.CustomLabels.Cast<NAxisLabel>().Select(l => new XElement("Label", new XAttribute("Value", l.Value), Attr("Text", l.Text)))),
				new XElement("ConstLines", a.ConstLines.Cast<NAxisConstLine>().Select(l => new XElement("Line", new XAttribute("Value", l.Value), WriteLine("Stroke", l.StrokeStyle)))),
				new XElement("Stripes", a.Stripes.Cast<NAxisStripe>().Select(s => new XElement("Stripe", new XAttribute("From", s.From), new XAttribute("To", s.To), WriteFill("Fill", s.FillEffect)))));
		}

		private static NAxis ReadAxis(XElement e)
		{
			NAxis a = new NAxis();
			a.Visible = (bool)e.Attribute("Visible");
			a.Title = (string)e.Attribute("Title") ?? String.Empty;
			a.ScaleMode = (AxisScaleMode)Enum.Parse(typeof(AxisScaleMode), (string)e.Attribute("ScaleMode"));
			ReadScale(e.Element("NumericScale"), a.NumericScale);
			ReadScale(e.Element("LogarithmicScale"), a.LogarithmicScale);
			ReadData(e.Element("Labels"), a.Labels);
			foreach (XElement l in e.Element("CustomLabels").Elements())
				a.CustomLabels.Add(new NAxisLabel { Value = (double)l.Attribute("Value"), Text = (string)l.Attribute("Text") });
			foreach (XElement l in e.Element("ConstLines").Elements())
			{
				NAxisConstLine line = new NAxisConstLine { Value = (double)l.Attribute("Value") };
				ReadLine(l.Element("Stroke"), line.StrokeStyle);
				a.ConstLines.Add(line);
			}
			foreach (XElement s in e.Element("Stripes").Elements())
			{
				NAxisStripe stripe = new NAxisStripe { From = (double)s.Attribute("From"), To = (double)s.Attribute("To") };
				ReadFill(s.Element("Fill"), stripe.FillEffect);
				a.Stripes.Add(stripe);
			}
			return a;
		}

		private static XElement WriteLine(string name, NLineProperties l)
		{
			return new XElement(name, new XAttribute("Color", l.Color.ToArgb()), new XAttribute("Width", l.Width));
		}

		private static void ReadLine(XElement e, NLineProperties l)
		{
			l.Color = Color.FromArgb((int)e.Attribute("Color"));
			l.Width = (int)e.Attribute("Width");
		}

		private static XElement WriteFill(string name, NFillEffect f)
		{
			return new XElement(name, new XAttribute("Color", f.Color.ToArgb()));
		}

		private static void ReadFill(XElement e, NFillEffect f)
		{
			f.Color = Color.FromArgb((int)e.Attribute("Color"));
		}

		/// <summary>
		/// Data points keep their type: number, date, text or gap.
		/// </summary>
		private static XElement WriteData(string name, NDataSeries data)
		{
			XElement e = new XElement(name);
			foreach (object v in data)
			{
				if (v == null || v is DBNull)
					e.Add(new XElement("N"));
				else if (v is DateTime)
					e.Add(new XElement("D", ((DateTime)v).ToString("o", CultureInfo.InvariantCulture)));
				else if (v is string)
					e.Add(new XElement("S", v));
				else
					e.Add(new XElement("V", Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture)));
			}
			return e;
		}

		private static void ReadData(XElement e, NDataSeries data)
		{
			data.Clear();
			if (e == null)
				return;
			foreach (XElement v in e.Elements())
			{
				switch (v.Name.LocalName)
				{
					case "D": data.Add(DateTime.Parse(v.Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)); break;
					case "S": data.Add(v.Value); break;
					case "V": data.Add(Double.Parse(v.Value, CultureInfo.InvariantCulture)); break;
					default: data.Add(DBNull.Value); break;
				}
			}
		}

		private static XElement WriteSeries(NSeriesBase series)
		{
			NSeries s = (NSeries)series;
			XElement e = new XElement("Series", new XAttribute("Type", s.GetType().Name), Attr("Name", s.Name), new XAttribute("Visible", s.Visible),
				new XAttribute("Axes", String.Join(",", s.DisplayAxes)));
			NXYScatterSeries xy = s as NXYScatterSeries;
			if (xy != null)
				e.Add(new XAttribute("UseXValues", xy.UseXValues));
			NLineSeries line = s as NLineSeries;
			if (line != null)
				e.Add(WriteLine("LineBorder", line.LineBorder), WriteFill("LineFillEffect", line.LineFillEffect));
			NPointSeries point = s as NPointSeries;
			if (point != null)
				e.Add(new XAttribute("Size", point.Size), WriteLine("PointBorder", point.PointBorder), WriteFill("PointFillEffect", point.PointFillEffect));
			NBarSeries bar = s as NBarSeries;
			if (bar != null)
				e.Add(new XAttribute("WidthPercent", bar.WidthPercent), WriteLine("BarBorder", bar.BarBorder), WriteFill("BarFillEffect", bar.BarFillEffect));
			NStockSeries stock = s as NStockSeries;
			if (stock != null)
				e.Add(new XAttribute("CandleWidth", stock.CandleWidth), WriteFill("UpFillEffect", stock.UpFillEffect), WriteFill("DownFillEffect", stock.DownFillEffect));
			NHighLowSeries highLow = s as NHighLowSeries;
			if (highLow != null)
				e.Add(WriteFill("HighFillEffect", highLow.HighFillEffect));
			foreach (NDataSeries ds in s.GetDataSeries(DataSeriesMask.All, DataSeriesMask.None, true))
				e.Add(WriteData(ds.Kind.ToString(), ds));
			return e;
		}

		private static NSeriesBase ReadSeries(XElement e)
		{
			Type type = typeof(NSeries).Assembly.GetType("Nevron.NChart." + (string)e.Attribute("Type"), true);
			NSeries s = (NSeries)Activator.CreateInstance(type);
			s.Name = (string)e.Attribute("Name") ?? String.Empty;
			s.Visible = (bool)e.Attribute("Visible");
			s.DisplayAxes.Clear();
			foreach (string axis in ((string)e.Attribute("Axes")).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				s.DisplayAxes.Add(Int32.Parse(axis, CultureInfo.InvariantCulture));
			NXYScatterSeries xy = s as NXYScatterSeries;
			if (xy != null)
				xy.UseXValues = (bool)e.Attribute("UseXValues");
			NLineSeries line = s as NLineSeries;
			if (line != null)
			{
				ReadLine(e.Element("LineBorder"), line.LineBorder);
				ReadFill(e.Element("LineFillEffect"), line.LineFillEffect);
			}
			NPointSeries point = s as NPointSeries;
			if (point != null)
			{
				point.Size = (float)e.Attribute("Size");
				ReadLine(e.Element("PointBorder"), point.PointBorder);
				ReadFill(e.Element("PointFillEffect"), point.PointFillEffect);
			}
			NBarSeries bar = s as NBarSeries;
			if (bar != null)
			{
				bar.WidthPercent = (int)e.Attribute("WidthPercent");
				ReadLine(e.Element("BarBorder"), bar.BarBorder);
				ReadFill(e.Element("BarFillEffect"), bar.BarFillEffect);
			}
			NStockSeries stock = s as NStockSeries;
			if (stock != null)
			{
				stock.CandleWidth = (float)e.Attribute("CandleWidth");
				ReadFill(e.Element("UpFillEffect"), stock.UpFillEffect);
				ReadFill(e.Element("DownFillEffect"), stock.DownFillEffect);
			}
			NHighLowSeries highLow = s as NHighLowSeries;
			if (highLow != null)
				ReadFill(e.Element("HighFillEffect"), highLow.HighFillEffect);
			foreach (NDataSeries ds in s.GetDataSeries(DataSeriesMask.All, DataSeriesMask.None, true))
				ReadData(e.Element(ds.Kind.ToString()), ds);
			return s;
		}

		/// <summary>
		/// A deep copy of a series through its saved form.
		/// </summary>
		internal static object CloneSeries(NSeriesBase series)
		{
			return ReadSeries(WriteSeries(series));
		}
	}
}
