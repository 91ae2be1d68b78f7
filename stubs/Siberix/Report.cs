// Stand-in for the Siberix report engine's Report class (Siberix.Report), which no registry serves.
// It reads templates in a plain XML form of its own (not the engine's .xrtp format):
//   <Report>
//     <Text>static text <Injector Name="Info.Title"/> <MergeCode Name="Plant.Name"/></Text>
//     <Group Injector="Image(Chart, 170, 100)"/>
//     <Site Injector="…"/> <Canvas Injector="…"/> <Image Src="logo.jpg"/>
//   </Report>
// Any other element (section, page, band …) is a container whose content is generated in order.
// Generate() asks the callback for each injector the template names; Publish and Save write the
// generated texts and images to the file as plain XML (images base64), with the requested format named.
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Siberix.Report
{
	public class Report
	{
		private ReportInfo m_Info = new ReportInfo();
		private ICallback m_Callback;
		private XElement m_Template;
		private XElement m_Body;

		public ReportInfo Info
		{
			get { return m_Info; }
		}

		public ICallback Callback
		{
			get { return m_Callback; }
			set { m_Callback = value; }
		}

		/// <summary>
		/// Reads a template; a report generated before is dropped.
		/// </summary>
		public void Load(Stream template)
		{
			m_Template = XDocument.Load(template).Root;
			m_Body = null;
		}

		/// <summary>
		/// Builds the report content from the template, asking the callback for every injector.
		/// </summary>
		public void Generate()
		{
			if (m_Template == null)
				throw new InvalidOperationException("Es wurde keine Berichtsvorlage geladen.");
			m_Body = new XElement("Body");
			GenerateContent(m_Template, m_Body);
		}

		/// <summary>
		/// Writes the generated report in the engine's own form (XREP).
		/// </summary>
		public void Save(Stream stream)
		{
			Write(stream, "XREP");
		}

		/// <summary>
		/// Writes the generated report for the given output format.
		/// </summary>
		public void Publish(Stream stream, FileFormat format)
		{
			Write(stream, format.ToString());
		}

		private void Write(Stream stream, string format)
		{
			if (m_Body == null)
				throw new InvalidOperationException("Der Bericht wurde noch nicht erzeugt.");
			XElement info = new XElement("Info");
			AddAttribute(info, "Title", m_Info.Title);
			AddAttribute(info, "Author", m_Info.Author);
			AddAttribute(info, "Company", m_Info.Company);
			AddAttribute(info, "Comments", m_Info.Comments);
			AddAttribute(info, "Copyright", m_Info.Copyright);
			AddAttribute(info, "Creator", m_Info.Creator);
			info.SetAttributeValue("Created", m_Info.Created.ToString("s"));
			XDocument doc = new XDocument(new XElement("GeneratedReport", new XAttribute("Format", format), info, new XElement(m_Body)));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.Encoding = new UTF8Encoding(false);
			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				doc.Save(writer);
			}
		}

		private static void AddAttribute(XElement element, string name, string value)
		{
			if (value != null)
				element.SetAttributeValue(name, value);
		}

		internal void GenerateContent(XElement source, XElement target)
		{
			foreach (XElement e in source.Elements())
			{
				string injector = (string)e.Attribute("Injector");
				switch (e.Name.LocalName)
				{
					case "Text":
						target.Add(GenerateText(e));
						break;
					case "Group":
						XElement group = new XElement("Group");
						target.Add(group);
						if (m_Callback != null && !String.IsNullOrEmpty(injector))
							m_Callback.OnInjector(injector, new Group(this, group));
						GenerateContent(e, group);
						break;
					case "Site":
						if (m_Callback != null && !String.IsNullOrEmpty(injector))
							m_Callback.OnInjector(injector, new Site());
						break;
					case "Canvas":
						if (m_Callback != null && !String.IsNullOrEmpty(injector))
							m_Callback.OnInjector(injector, new Canvas());
						break;
					case "Image":
						AddStaticImage((string)e.Attribute("Src"), target);
						break;
					default:
						GenerateContent(e, target);
						break;
				}
			}
		}

		private XElement GenerateText(XElement source)
		{
			TextContent text = new TextContent();
			foreach (XNode node in source.Nodes())
			{
				XText plain = node as XText;
				if (plain != null)
				{
					text.AddContent(plain.Value);
					continue;
				}
				XElement e = node as XElement;
				if (e == null || m_Callback == null)
					continue;
				string name = (string)e.Attribute("Name");
				if (String.IsNullOrEmpty(name))
					continue;
				if (e.Name.LocalName == "Injector")
				{
					string styleName = (string)e.Attribute("Style");
					Text.Style style = String.IsNullOrEmpty(styleName) ? null : m_Callback.GetStyle(styleName);
					m_Callback.OnInjector(name, text, style, null);
				}
				else if (e.Name.LocalName == "MergeCode")
				{
					string value = m_Callback.OnMergeCode(name);
					if (value != null)
						text.AddContent(value);
				}
			}
			return new XElement("Text", text.ToString());
		}

		private void AddStaticImage(string src, XElement target)
		{
			if (String.IsNullOrEmpty(src))
				return;
			string path = m_Callback != null ? m_Callback.ResolvePath(src) : src;
			Stream stream = m_Callback != null ? m_Callback.LoadImage(path) : null;
			if (stream == null)
				stream = File.OpenRead(path);
			using (stream)
			{
				new Group(this, target).AddImage(new Siberix.Graphics.Image(stream));
			}
		}

		private class TextContent : Text.IText
		{
			private StringBuilder m_Content = new StringBuilder();

			public void AddContent(string content)
			{
				m_Content.Append(content);
			}

			public override string ToString()
			{
				return m_Content.ToString();
			}
		}

		/// <summary>
		/// A group of the generated report: images added, fragments loaded and generated into it.
		/// </summary>
		private class Group : IGroup
		{
			private Report m_Report;
			private XElement m_Element;

			public Group(Report report, XElement element)
			{
				m_Report = report;
				m_Element = element;
			}

			public IImage AddImage(Siberix.Graphics.Image image)
			{
				XElement e = new XElement("Image", Convert.ToBase64String(image.Data));
				m_Element.Add(e);
				return new ImageObject(e);
			}

			public void Load(Stream stream)
			{
				m_Report.GenerateContent(XDocument.Load(stream).Root, m_Element);
			}
		}

		/// <summary>
		/// An image of the generated report; its size and spacing go into the output as attributes.
		/// </summary>
		private class ImageObject : IImage
		{
			private XElement m_Element;
			private Width m_Width;
			private Height m_Height;
			private Spacings m_Spacings = new Spacings();

			public ImageObject(XElement element)
			{
				m_Element = element;
				m_Spacings.Changed = value => m_Element.SetAttributeValue("Spacing", value);
			}

			public Width Width
			{
				get { return m_Width; }
				set
				{
					m_Width = value;
					m_Element.SetAttributeValue("Width", value != null ? (object)value.Value : null);
				}
			}

			public Height Height
			{
				get { return m_Height; }
				set
				{
					m_Height = value;
					m_Element.SetAttributeValue("Height", value != null ? (object)value.Value : null);
				}
			}

			public Spacings Spacings
			{
				get { return m_Spacings; }
			}
		}

		private class Site : ISite
		{
		}

		private class Canvas : ICanvas
		{
		}
	}
}
