// Stand-in for the Nevron chart control (not served by any registry): the Nevron.Standard types the
// chart control's designer code sets (background, chart labels, watermarks), and the other Nevron
// namespaces the program's files name in using lines.
using System;
using System.Collections;
using System.Drawing;

namespace Nevron.Standard
{
	/// <summary>
	/// Background of the chart control.
	/// </summary>
	[Serializable]
	public class NBackground
	{
		public Color Color = Color.White;
	}

	/// <summary>
	/// A text of the chart control (title, caption) at a position in percent of the control.
	/// </summary>
	[Serializable]
	public class NLabel
	{
		public string Text;
		public float X = 50;
		public float Y = 3;
		public float FontSize = 12;
		public Color Color = Color.Black;

		public NLabel()
		{
		}

		public NLabel(string text)
		{
			Text = text;
		}
	}

	[Serializable]
	public class NLabelCollection : CollectionBase
	{
		public NLabel this[int index]
		{
			get { return (NLabel)List[index]; }
		}

		public int Add(NLabel label)
		{
			return List.Add(label);
		}

		public NLabel AddHeader(string text)
		{
			NLabel label = new NLabel(text);
			List.Add(label);
			return label;
		}
	}

	/// <summary>
	/// A faint text drawn over the middle of the chart control.
	/// </summary>
	[Serializable]
	public class NWatermark
	{
		public string Text;
		public int Transparency = 80;

		public NWatermark()
		{
		}

		public NWatermark(string text)
		{
			Text = text;
		}
	}

	[Serializable]
	public class NWatermarkCollection : CollectionBase
	{
		public NWatermark this[int index]
		{
			get { return (NWatermark)List[index]; }
		}

		public int Add(NWatermark watermark)
		{
			return List.Add(watermark);
		}
	}
}

namespace Nevron.GraphicsCore
{
	/// <summary>
	/// Marks the namespace the program's files name; nothing of it is used.
	/// </summary>
	public static class NGraphicsCoreNamespace
	{
	}
}

namespace Nevron.Utilities
{
	/// <summary>
	/// Marks the namespace the program's files name; nothing of it is used.
	/// </summary>
	public static class NUtilitiesNamespace
	{
	}
}

namespace Nevron.Diagram
{
	/// <summary>
	/// Marks the namespace the program's files name; nothing of it is used.
	/// </summary>
	public static class NDiagramNamespace
	{
	}
}

namespace Nevron.Chart
{
	/// <summary>
	/// Marks the namespace the program's files name; nothing of it is used.
	/// </summary>
	public static class NChartNamespace
	{
	}
}
