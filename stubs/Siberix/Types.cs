// Stand-in for the Siberix report engine (Siberix.Report, Siberix.Report.Text, Siberix.Graphics),
// which no registry serves: the types the program's report processor uses, nothing more.
using System;
using System.IO;

namespace Siberix.Graphics
{
	/// <summary>
	/// An image handed to the engine; keeps the encoded bytes as given.
	/// </summary>
	public class Image
	{
		private byte[] m_Data;

		public Image(Stream stream)
		{
			if (stream.CanSeek)
				stream.Position = 0;
			MemoryStream ms = new MemoryStream();
			stream.CopyTo(ms);
			m_Data = ms.ToArray();
		}

		public byte[] Data
		{
			get { return m_Data; }
		}
	}
}

namespace Siberix.Report
{
	/// <summary>
	/// Output formats of Report.Publish.
	/// </summary>
	public enum FileFormat
	{
		PDF,
		XPS
	}

	/// <summary>
	/// Document information written with the report.
	/// </summary>
	public class ReportInfo
	{
		public string Author;
		public string Company;
		public string Comments;
		public string Copyright;
		public DateTime Created;
		public string Creator;
		public string Title;
	}

	/// <summary>
	/// The host's answers while the template is generated.
	/// </summary>
	public interface ICallback
	{
		string ResolvePath(string path);
		string OnMergeCode(string name);
		void OnInjector(string name, Text.IText text, Text.Style style, Text.Hyperlink hyperlink);
		void OnInjector(string name, IGroup group);
		void OnInjector(string name, ISite site);
		void OnInjector(string name, ICanvas canvas);
		Text.Style GetStyle(string name);
		Stream LoadFont(string path);
		Stream LoadImage(string path);
		IDrawing OnDrawing(string name);
	}

	/// <summary>
	/// A group of report objects that an injector may fill.
	/// </summary>
	public interface IGroup
	{
		IImage AddImage(Siberix.Graphics.Image image);
		void Load(Stream stream);
	}

	public interface IImage
	{
		Width Width { get; set; }
		Height Height { get; set; }
		Spacings Spacings { get; }
	}

	public interface ISite
	{
	}

	public interface ICanvas
	{
	}

	public interface IDrawing
	{
	}

	/// <summary>
	/// A width in points.
	/// </summary>
	public class Width
	{
		public float Value;
	}

	public class DirectWidth : Width
	{
		public DirectWidth(float value)
		{
			Value = value;
		}
	}

	/// <summary>
	/// A height in points.
	/// </summary>
	public class Height
	{
		public float Value;
	}

	public class DirectHeight : Height
	{
		public DirectHeight(float value)
		{
			Value = value;
		}
	}

	/// <summary>
	/// Spacing around an object in points; the stand-in notes a change in the generated output.
	/// </summary>
	public class Spacings
	{
		private float m_All;

		internal Action<float> Changed;

		public float All
		{
			get { return m_All; }
			set
			{
				m_All = value;
				if (Changed != null)
					Changed(value);
			}
		}
	}
}

namespace Siberix.Report.Text
{
	/// <summary>
	/// A text object an injector adds content to.
	/// </summary>
	public interface IText
	{
		void AddContent(string content);
	}

	public class Style
	{
	}

	public class Hyperlink
	{
	}
}
