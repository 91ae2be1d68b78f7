// Stand-in for the Nevron chart control (Nevron.NChart; not served by any registry): the chart model
// the program builds and reads back: charts, series and their data, axes with scales, custom labels,
// const lines and stripes, legends, settings. It holds data only; NChartRenderer draws it simply.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Nevron.NChart
{
	/// <summary>
	/// Kinds of data series a series holds.
	/// </summary>
	[Flags]
	public enum DataSeriesMask
	{
		None = 0,
		Values = 1,
		XValues = 2,
		Labels = 4,
		OpenValues = 8,
		HighValues = 16,
		LowValues = 32,
		CloseValues = 64,
		ValuesOrWeight = Values,
		All = Values | XValues | Labels | OpenValues | HighValues | LowValues | CloseValues
	}

	public enum AxisScaleMode
	{
		Numeric,
		Logarithmic,
		DateTime,
		Dimension
	}

	/// <summary>
	/// Indexes of the standard axes of a chart.
	/// </summary>
	public enum StandardAxis
	{
		PrimaryY = 0,
		SecondaryY = 1,
		PrimaryX = 2,
		SecondaryX = 3,
		Depth = 4
	}

	/// <summary>
	/// A list of data points (numbers, dates, texts or DBNull for a gap).
	/// </summary>
	[Serializable]
	public class NDataSeries : CollectionBase
	{
		private DataSeriesMask m_Kind;

		public NDataSeries(DataSeriesMask kind)
		{
			m_Kind = kind;
		}

		public DataSeriesMask Kind
		{
			get { return m_Kind; }
		}

		public object this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}

		public void Add(object value)
		{
			List.Add(value);
		}

		/// <summary>
		/// The point as a number: numbers and dates (OLE date) give a value, anything else NaN.
		/// </summary>
		public double GetDouble(int index)
		{
			if (index < 0 || index >= Count)
				return Double.NaN;
			object v = List[index];
			if (v is DateTime)
				return ((DateTime)v).ToOADate();
			if (v == null || v is DBNull || v is string)
				return Double.NaN;
			try
			{
				return Convert.ToDouble(v);
			}
			catch (InvalidCastException)
			{
				return Double.NaN;
			}
		}
	}

	[Serializable]
	public class NLineProperties
	{
		public Color Color = Color.Black;
		public int Width = 1;
	}

	[Serializable]
	public class NFillEffect
	{
		public Color Color = Color.SteelBlue;
	}

	/// <summary>
	/// Base of all series.
	/// </summary>
	[Serializable]
	public abstract class NSeriesBase : ICloneable
	{
		/// <summary>
		/// The data series of the given kinds (mask or extraMask); empty ones only when includeEmpty.
		/// </summary>
		public NDataSeries[] GetDataSeries(DataSeriesMask mask, DataSeriesMask extraMask, bool includeEmpty)
		{
			List<NDataSeries> result = new List<NDataSeries>();
			foreach (NDataSeries ds in AllDataSeries())
			{
				if (((mask | extraMask) & ds.Kind) != 0 && (includeEmpty || ds.Count > 0))
					result.Add(ds);
			}
			return result.ToArray();
		}

		internal abstract IEnumerable<NDataSeries> AllDataSeries();

		/// <summary>
		/// A deep copy (data, formatting, axes).
		/// </summary>
		public object Clone()
		{
			return NChartState.CloneSeries(this);
		}
	}

	/// <summary>
	/// A series of values with labels, shown on a Y and an X axis.
	/// </summary>
	[Serializable]
	public class NSeries : NSeriesBase
	{
		public string Name = String.Empty;
		public bool Visible = true;
		private NDataSeries m_Values = new NDataSeries(DataSeriesMask.Values);
		private NDataSeries m_Labels = new NDataSeries(DataSeriesMask.Labels);
		private List<int> m_Axes = new List<int> { (int)StandardAxis.PrimaryY, (int)StandardAxis.PrimaryX };

		public NDataSeries Values
		{
			get { return m_Values; }
		}

		public NDataSeries Labels
		{
			get { return m_Labels; }
		}

		public bool IsDisplayedOnAxis(int axisIndex)
		{
			return m_Axes.Contains(axisIndex);
		}

		public void DisplayOnAxis(int axisIndex, bool display)
		{
			if (display && !m_Axes.Contains(axisIndex))
				m_Axes.Add(axisIndex);
			else if (!display)
				m_Axes.Remove(axisIndex);
		}

		internal List<int> DisplayAxes
		{
			get { return m_Axes; }
		}

		/// <summary>
		/// The colour the series is drawn in.
		/// </summary>
		internal virtual Color DrawColor
		{
			get { return Color.SteelBlue; }
		}

		internal override IEnumerable<NDataSeries> AllDataSeries()
		{
			yield return m_Values;
			yield return m_Labels;
		}
	}

	/// <summary>
	/// A series whose points have their own X values (numbers or dates).
	/// </summary>
	[Serializable]
	public class NXYScatterSeries : NSeries
	{
		private NDataSeries m_XValues = new NDataSeries(DataSeriesMask.XValues);
		public bool UseXValues = true;

		public NDataSeries XValues
		{
			get { return m_XValues; }
		}

		/// <summary>
		/// Adds a point with its Y and X value.
		/// </summary>
		public void AddXY(double y, double x)
		{
			Values.Add(y);
			m_XValues.Add(x);
		}

		internal override IEnumerable<NDataSeries> AllDataSeries()
		{
			foreach (NDataSeries ds in base.AllDataSeries())
				yield return ds;
			yield return m_XValues;
		}
	}

	[Serializable]
	public class NLineSeries : NXYScatterSeries
	{
		public NLineProperties LineBorder = new NLineProperties();
		public NFillEffect LineFillEffect = new NFillEffect();

		internal override Color DrawColor
		{
			get { return LineBorder.Color; }
		}
	}

	[Serializable]
	public class NPointSeries : NXYScatterSeries
	{
		public float Size = 5;
		public NLineProperties PointBorder = new NLineProperties();
		public NFillEffect PointFillEffect = new NFillEffect();

		internal override Color DrawColor
		{
			get { return PointFillEffect.Color; }
		}
	}

	[Serializable]
	public class NBarSeries : NXYScatterSeries
	{
		public int WidthPercent = 70;
		public NLineProperties BarBorder = new NLineProperties();
		public NFillEffect BarFillEffect = new NFillEffect();

		internal override Color DrawColor
		{
			get { return BarFillEffect.Color; }
		}
	}

	/// <summary>
	/// Open/high/low/close points (candles); Values holds the close values.
	/// </summary>
	[Serializable]
	public class NStockSeries : NXYScatterSeries
	{
		public float CandleWidth = 6;
		public NFillEffect UpFillEffect = new NFillEffect { Color = Color.White };
		public NFillEffect DownFillEffect = new NFillEffect { Color = Color.Black };
		private NDataSeries m_Open = new NDataSeries(DataSeriesMask.OpenValues);
		private NDataSeries m_High = new NDataSeries(DataSeriesMask.HighValues);
		private NDataSeries m_Low = new NDataSeries(DataSeriesMask.LowValues);

		public NDataSeries OpenValues
		{
			get { return m_Open; }
		}

		public NDataSeries HighValues
		{
			get { return m_High; }
		}

		public NDataSeries LowValues
		{
			get { return m_Low; }
		}

		public NDataSeries CloseValues
		{
			get { return Values; }
		}

		public void AddStock(double open, double high, double low, double close)
		{
			m_Open.Add(open);
			m_High.Add(high);
			m_Low.Add(low);
			Values.Add(close);
		}

		internal override Color DrawColor
		{
			get { return UpFillEffect.Color; }
		}

		internal override IEnumerable<NDataSeries> AllDataSeries()
		{
			foreach (NDataSeries ds in base.AllDataSeries())
				yield return ds;
			yield return m_Open;
			yield return m_High;
			yield return m_Low;
		}
	}

	/// <summary>
	/// High/low ranges; Values holds the high values.
	/// </summary>
	[Serializable]
	public class NHighLowSeries : NXYScatterSeries
	{
		public NFillEffect HighFillEffect = new NFillEffect();
		private NDataSeries m_Low = new NDataSeries(DataSeriesMask.LowValues);

		public NDataSeries HighValues
		{
			get { return Values; }
		}

		public NDataSeries LowValues
		{
			get { return m_Low; }
		}

		public void AddHighLow(double high, double low)
		{
			Values.Add(high);
			m_Low.Add(low);
		}

		internal override Color DrawColor
		{
			get { return HighFillEffect.Color; }
		}

		internal override IEnumerable<NDataSeries> AllDataSeries()
		{
			foreach (NDataSeries ds in base.AllDataSeries())
				yield return ds;
			yield return m_Low;
		}
	}

	[Serializable]
	public class NSeriesCollection : CollectionBase
	{
		public NSeries this[int index]
		{
			get { return (NSeries)List[index]; }
		}

		public int Add(NSeriesBase series)
		{
			return List.Add(series);
		}

		public void Remove(NSeriesBase series)
		{
			List.Remove(series);
		}

		/// <summary>
		/// Adds a new series of the given type and returns it.
		/// </summary>
		public NSeriesBase Add(Type seriesType)
		{
			NSeriesBase series = (NSeriesBase)Activator.CreateInstance(seriesType);
			List.Add(series);
			return series;
		}
	}

	/// <summary>
	/// Scale of an axis: automatic from the data, or a fixed end.
	/// </summary>
	[Serializable]
	public class NScale
	{
		public bool AutoMin = true;
		public bool AutoMax = true;
		public double Min;
		public double Max = 100;
	}

	[Serializable]
	public class NAxisLabel
	{
		public double Value;
		public string Text;
	}

	[Serializable]
	public class NAxisConstLine
	{
		public double Value;
		public NLineProperties StrokeStyle = new NLineProperties { Color = Color.Red };
	}

	[Serializable]
	public class NAxisStripe
	{
		public double From;
		public double To;
		public NFillEffect FillEffect = new NFillEffect { Color = Color.FromArgb(60, Color.Gold) };
	}

	[Serializable]
	public class NAxisLabelCollection : CollectionBase
	{
		public NAxisLabel this[int index]
		{
			get { return (NAxisLabel)List[index]; }
		}

		public int Add(NAxisLabel label)
		{
			return List.Add(label);
		}
	}

	[Serializable]
	public class NAxisConstLineCollection : CollectionBase
	{
		public NAxisConstLine this[int index]
		{
			get { return (NAxisConstLine)List[index]; }
		}

		public int Add(NAxisConstLine line)
		{
			return List.Add(line);
		}
	}

	[Serializable]
	public class NAxisStripeCollection : CollectionBase
	{
		public NAxisStripe this[int index]
		{
			get { return (NAxisStripe)List[index]; }
		}

		public int Add(NAxisStripe stripe)
		{
			return List.Add(stripe);
		}
	}

	/// <summary>
	/// An axis with its scale, text labels (one a point, for category axes), custom labels, const lines and stripes.
	/// </summary>
	[Serializable]
	public class NAxis
	{
		public bool Visible = true;
		public string Title = String.Empty;
		public AxisScaleMode ScaleMode = AxisScaleMode.Numeric;
		private NScale m_Numeric = new NScale();
		private NScale m_Logarithmic = new NScale { Min = 1 };
		private NDataSeries m_Labels = new NDataSeries(DataSeriesMask.Labels);
		private NAxisLabelCollection m_CustomLabels = new NAxisLabelCollection();
		private NAxisConstLineCollection m_ConstLines = new NAxisConstLineCollection();
		private NAxisStripeCollection m_Stripes = new NAxisStripeCollection();

		public NScale NumericScale
		{
			get { return m_Numeric; }
		}

		public NScale LogarithmicScale
		{
			get { return m_Logarithmic; }
		}

		public NDataSeries Labels
		{
			get { return m_Labels; }
		}

		public NAxisLabelCollection CustomLabels
		{
			get { return m_CustomLabels; }
		}

		public NAxisConstLineCollection ConstLines
		{
			get { return m_ConstLines; }
		}

		public NAxisStripeCollection Stripes
		{
			get { return m_Stripes; }
		}

		/// <summary>
		/// The scale of the current scale mode.
		/// </summary>
		internal NScale Scale
		{
			get { return ScaleMode == AxisScaleMode.Logarithmic ? m_Logarithmic : m_Numeric; }
		}
	}

	[Serializable]
	public class NAxisCollection : CollectionBase
	{
		public object this[int index]
		{
			get { return List[index]; }
		}

		public int Add(NAxis axis)
		{
			return List.Add(axis);
		}
	}

	/// <summary>
	/// A chart: its series and axes (primary Y, secondary Y, primary X, secondary X, depth).
	/// </summary>
	[Serializable]
	public class NChart
	{
		private NSeriesCollection m_Series = new NSeriesCollection();
		private NAxisCollection m_Axes = new NAxisCollection();

		public NChart()
		{
			for (int i = 0; i <= (int)StandardAxis.Depth; i++)
				m_Axes.Add(new NAxis { Visible = i == (int)StandardAxis.PrimaryY || i == (int)StandardAxis.PrimaryX });
		}

		public NSeriesCollection Series
		{
			get { return m_Series; }
		}

		public NAxisCollection Axes
		{
			get { return m_Axes; }
		}

		public NAxis Axis(StandardAxis axis)
		{
			return (NAxis)m_Axes[(int)axis];
		}
	}

	[Serializable]
	public class NChartCollection : CollectionBase
	{
		public int ActiveChart;

		public NChart this[int index]
		{
			get { return (NChart)List[index]; }
		}

		public int Add(NChart chart)
		{
			return List.Add(chart);
		}
	}

	[Serializable]
	public class NLegend
	{
		public bool Visible = true;
		public string Header = String.Empty;
	}

	[Serializable]
	public class NLegendCollection : CollectionBase
	{
		public NLegend this[int index]
		{
			get { return (NLegend)List[index]; }
		}

		public int Add(NLegend legend)
		{
			return List.Add(legend);
		}
	}

	/// <summary>
	/// Mouse operations of the control (kept; the stand-in offers none).
	/// </summary>
	[Serializable]
	public class NInteractivityOperationsCollection : CollectionBase
	{
	}

	/// <summary>
	/// Global settings; Scale2DObjects scales texts and lines (e.g. for high-resolution images).
	/// </summary>
	[Serializable]
	public class NSettings
	{
		public int Scale2DObjects = 1;
	}
}
