// Stand-in for Novacode DocX (the DocX 1.0 API; no registry serves it): the members the program's
// Word report processor calls. The .docx package is read and written through DocumentFormat.OpenXml;
// the document, header and footer parts are edited as XML (XDocument) and written back on SaveAs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;

namespace Novacode
{
	/// <summary>
	/// A Word document loaded into memory.
	/// </summary>
	public class DocX
	{
		internal static readonly XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		internal static readonly XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		internal static readonly XNamespace wp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
		internal static readonly XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
		internal static readonly XNamespace pic = "http://schemas.openxmlformats.org/drawingml/2006/picture";

		private MemoryStream m_Stream;
		private WordprocessingDocument m_Package;
		private Dictionary<OpenXmlPart, XDocument> m_Parts = new Dictionary<OpenXmlPart, XDocument>();
		private Headers m_Headers = new Headers();
		private Footers m_Footers = new Footers();

		private DocX()
		{
		}

		/// <summary>
		/// Reads a .docx document from a stream; the stream is copied, the document is edited in memory.
		/// </summary>
		public static DocX Load(Stream stream)
		{
			DocX doc = new DocX();
			doc.m_Stream = new MemoryStream();
			stream.CopyTo(doc.m_Stream);
			doc.m_Stream.Position = 0;
			doc.m_Package = WordprocessingDocument.Open(doc.m_Stream, true);
			doc.LoadHeadersAndFooters();
			return doc;
		}

		private void LoadHeadersAndFooters()
		{
			XElement sectPr = MainXml.Root.Element(w + "body")?.Elements(w + "sectPr").LastOrDefault();
			if (sectPr == null)
				return;
			MainDocumentPart main = m_Package.MainDocumentPart;
			foreach (XElement reference in sectPr.Elements(w + "headerReference"))
			{
				Header h = new Header(this, main.GetPartById((string)reference.Attribute(r + "id")));
				switch ((string)reference.Attribute(w + "type"))
				{
					case "first": m_Headers.first = h; break;
					case "even": m_Headers.even = h; break;
					default: m_Headers.odd = h; break;
				}
			}
			foreach (XElement reference in sectPr.Elements(w + "footerReference"))
			{
				Footer f = new Footer(this, main.GetPartById((string)reference.Attribute(r + "id")));
				switch ((string)reference.Attribute(w + "type"))
				{
					case "first": m_Footers.first = f; break;
					case "even": m_Footers.even = f; break;
					default: m_Footers.odd = f; break;
				}
			}
		}

		/// <summary>
		/// The XML of a part, read once and written back by SaveAs.
		/// </summary>
		internal XDocument GetXml(OpenXmlPart part)
		{
			XDocument xml;
			if (!m_Parts.TryGetValue(part, out xml))
			{
				using (Stream s = part.GetStream(FileMode.Open, FileAccess.Read))
				{
					xml = XDocument.Load(s);
				}
				m_Parts.Add(part, xml);
			}
			return xml;
		}

		private XDocument MainXml
		{
			get { return GetXml(m_Package.MainDocumentPart); }
		}

		/// <summary>
		/// The core properties set in the document ("dc:title", "dc:creator" …).
		/// </summary>
		public Dictionary<string, string> CoreProperties
		{
			get
			{
				Dictionary<string, string> props = new Dictionary<string, string>();
				var p = m_Package.PackageProperties;
				AddProperty(props, "dc:title", p.Title);
				AddProperty(props, "dc:subject", p.Subject);
				AddProperty(props, "dc:creator", p.Creator);
				AddProperty(props, "dc:description", p.Description);
				AddProperty(props, "cp:keywords", p.Keywords);
				AddProperty(props, "cp:category", p.Category);
				AddProperty(props, "cp:lastModifiedBy", p.LastModifiedBy);
				AddProperty(props, "cp:revision", p.Revision);
				if (p.Created.HasValue)
					AddProperty(props, "dcterms:created", XmlConvert.ToString(p.Created.Value, XmlDateTimeSerializationMode.Utc));
				if (p.Modified.HasValue)
					AddProperty(props, "dcterms:modified", XmlConvert.ToString(p.Modified.Value, XmlDateTimeSerializationMode.Utc));
				return props;
			}
		}

		private static void AddProperty(Dictionary<string, string> props, string name, string value)
		{
			if (value != null)
				props.Add(name, value);
		}

		/// <summary>
		/// Sets a core property by its prefixed name.
		/// </summary>
		public void AddCoreProperty(string propertyName, string propertyValue)
		{
			var p = m_Package.PackageProperties;
			switch (propertyName)
			{
				case "dc:title": p.Title = propertyValue; break;
				case "dc:subject": p.Subject = propertyValue; break;
				case "dc:creator": p.Creator = propertyValue; break;
				case "dc:description": p.Description = propertyValue; break;
				case "cp:keywords": p.Keywords = propertyValue; break;
				case "cp:category": p.Category = propertyValue; break;
				case "cp:lastModifiedBy": p.LastModifiedBy = propertyValue; break;
				case "cp:revision": p.Revision = propertyValue; break;
				default: throw new ArgumentException("Unbekannte Dokumenteigenschaft: " + propertyName, "propertyName");
			}
		}

		public Headers Headers
		{
			get { return m_Headers; }
		}

		public Footers Footers
		{
			get { return m_Footers; }
		}

		/// <summary>
		/// The paragraphs of the document body, those in tables included.
		/// </summary>
		public List<Paragraph> Paragraphs
		{
			get { return GetParagraphs(m_Package.MainDocumentPart); }
		}

		internal List<Paragraph> GetParagraphs(OpenXmlPart part)
		{
			return GetXml(part).Descendants(w + "p").Select(p => new Paragraph(this, part, p)).ToList();
		}

		/// <summary>
		/// The pictures of the document body.
		/// </summary>
		public List<Picture> Pictures
		{
			get { return MainXml.Descendants(w + "drawing").Where(d => d.Descendants(a + "blip").Any()).Select(d => new Picture(d)).ToList(); }
		}

		/// <summary>
		/// Adds a JPEG, PNG, GIF or BMP image to the document's parts.
		/// </summary>
		public Image AddImage(Stream stream)
		{
			MemoryStream data = new MemoryStream();
			stream.CopyTo(data);
			byte[] bytes = data.ToArray();
			ImagePart part = m_Package.MainDocumentPart.AddImagePart(GetImageType(bytes));
			using (MemoryStream feed = new MemoryStream(bytes))
			{
				part.FeedData(feed);
			}
			int widthPx, heightPx;
			using (MemoryStream ms = new MemoryStream(bytes))
			using (System.Drawing.Image image = System.Drawing.Image.FromStream(ms))
			{
				widthPx = image.Width;
				heightPx = image.Height;
			}
			return new Image(this, part, m_Package.MainDocumentPart.GetIdOfPart(part), widthPx, heightPx);
		}

		private static ImagePartType GetImageType(byte[] b)
		{
			if (b.Length > 3 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
				return ImagePartType.Png;
			if (b.Length > 2 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
				return ImagePartType.Gif;
			if (b.Length > 1 && b[0] == 'B' && b[1] == 'M')
				return ImagePartType.Bmp;
			return ImagePartType.Jpeg;
		}

		/// <summary>
		/// The relationship id under which the image is referenced from the given part.
		/// </summary>
		internal string GetImageId(OpenXmlPart part, ImagePart image)
		{
			foreach (IdPartPair pair in part.Parts)
			{
				if (pair.OpenXmlPart == image)
					return pair.RelationshipId;
			}
			return part.CreateRelationshipToPart(image);
		}

		/// <summary>
		/// The next free id of a drawing object in the document.
		/// </summary>
		internal int NextDrawingId()
		{
			int max = 0;
			foreach (XDocument xml in m_Parts.Values)
			{
				foreach (XElement docPr in xml.Descendants(wp + "docPr"))
				{
					int id;
					if (Int32.TryParse((string)docPr.Attribute("id"), out id) && id > max)
						max = id;
				}
			}
			return max + 1;
		}

		/// <summary>
		/// Writes the document, with every change made, to the stream.
		/// </summary>
		public void SaveAs(Stream stream)
		{
			foreach (KeyValuePair<OpenXmlPart, XDocument> pair in m_Parts)
			{
				using (Stream s = pair.Key.GetStream(FileMode.Create, FileAccess.Write))
				using (XmlWriter writer = XmlWriter.Create(s))
				{
					pair.Value.Save(writer);
				}
			}
			using (MemoryStream copy = new MemoryStream())
			{
				m_Package.Clone(copy).Dispose();
				copy.Position = 0;
				copy.CopyTo(stream);
			}
		}
	}

	public class Headers
	{
		public Header first;
		public Header even;
		public Header odd;
	}

	public class Footers
	{
		public Footer first;
		public Footer even;
		public Footer odd;
	}

	public class Header
	{
		private DocX m_Document;
		private OpenXmlPart m_Part;

		internal Header(DocX document, OpenXmlPart part)
		{
			m_Document = document;
			m_Part = part;
		}

		public List<Paragraph> Paragraphs
		{
			get { return m_Document.GetParagraphs(m_Part); }
		}
	}

	public class Footer
	{
		private DocX m_Document;
		private OpenXmlPart m_Part;

		internal Footer(DocX document, OpenXmlPart part)
		{
			m_Document = document;
			m_Part = part;
		}

		public List<Paragraph> Paragraphs
		{
			get { return m_Document.GetParagraphs(m_Part); }
		}
	}

	/// <summary>
	/// An image added to the document.
	/// </summary>
	public class Image
	{
		private DocX m_Document;
		private ImagePart m_Part;
		private string m_Id;
		private int m_WidthPx;
		private int m_HeightPx;

		internal Image(DocX document, ImagePart part, string id, int widthPx, int heightPx)
		{
			m_Document = document;
			m_Part = part;
			m_Id = id;
			m_WidthPx = widthPx;
			m_HeightPx = heightPx;
		}

		/// <summary>
		/// The relationship id of the image in the main document part.
		/// </summary>
		public string Id
		{
			get { return m_Id; }
		}

		internal ImagePart Part
		{
			get { return m_Part; }
		}

		/// <summary>
		/// A picture showing the image at its pixel size (9525 EMU a pixel), ready to be inserted.
		/// </summary>
		public Picture CreatePicture()
		{
			return new Picture(this, m_WidthPx * 9525, m_HeightPx * 9525);
		}
	}
}
