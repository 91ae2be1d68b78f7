// Stand-in for Novacode DocX (not served by any registry): Paragraph and Picture, editing the
// WordprocessingML of a paragraph (runs, text, drawings) by character position as DocX 1.0 does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;

namespace Novacode
{
	public class Paragraph
	{
		private static readonly XNamespace w = DocX.w;

		private DocX m_Document;
		private OpenXmlPart m_Part;
		private XElement m_Xml;

		internal Paragraph(DocX document, OpenXmlPart part, XElement xml)
		{
			m_Document = document;
			m_Part = part;
			m_Xml = xml;
		}

		public XElement Xml
		{
			get { return m_Xml; }
		}

		/// <summary>
		/// The paragraph's text: text, tabs ("\t") and breaks ("\n") of its runs.
		/// </summary>
		public string Text
		{
			get { return String.Concat(GetPieces().Select(p => PieceText(p.Element))); }
		}

		/// <summary>
		/// Inserts text at a character position, formatted as the character before it.
		/// </summary>
		public void InsertText(int index, string value, bool trackChanges)
		{
			if (String.IsNullOrEmpty(value))
				return;
			XElement run = new XElement(w + "r");
			XElement format = FormatAt(index);
			if (format != null)
				run.Add(new XElement(format));
			run.Add(new XElement(w + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), value));
			InsertRun(index, run);
		}

		/// <summary>
		/// Inserts a picture at a character position.
		/// </summary>
		public void InsertPicture(Picture picture, int index)
		{
			XElement drawing = new XElement(picture.Xml);
			if (picture.Image != null)
			{
				string id = m_Document.GetImageId(m_Part, picture.Image.Part);
				foreach (XElement blip in drawing.Descendants(DocX.a + "blip"))
					blip.SetAttributeValue(DocX.r + "embed", id);
			}
			foreach (XElement docPr in drawing.Descendants(DocX.wp + "docPr"))
				docPr.SetAttributeValue("id", m_Document.NextDrawingId());
			InsertRun(index, new XElement(w + "r", drawing));
		}

		/// <summary>
		/// Removes count characters from a character position on.
		/// </summary>
		public void RemoveText(int index, int count, bool trackChanges)
		{
			int end = index + count;
			foreach (Piece p in GetPieces())
			{
				int from = Math.Max(index, p.Start);
				int to = Math.Min(end, p.Start + p.Length);
				if (from >= to)
					continue;
				if (p.Element.Name == w + "t" && (to - from) < p.Length)
				{
					string text = p.Element.Value;
					p.Element.Value = text.Remove(from - p.Start, to - from);
					p.Element.SetAttributeValue(XNamespace.Xml + "space", "preserve");
				}
				else
				{
					XElement run = p.Element.Parent;
					p.Element.Remove();
					if (!run.Elements().Any(e => e.Name != w + "rPr"))
						run.Remove();
				}
			}
		}

		private struct Piece
		{
			public XElement Element;
			public int Start;
			public int Length;
		}

		private static string PieceText(XElement e)
		{
			if (e.Name == w + "t")
				return e.Value;
			if (e.Name == w + "tab")
				return "\t";
			return "\n";
		}

		/// <summary>
		/// The text-bearing elements of this paragraph's runs in document order, with their positions.
		/// </summary>
		private List<Piece> GetPieces()
		{
			List<Piece> pieces = new List<Piece>();
			int pos = 0;
			foreach (XElement e in m_Xml.Descendants())
			{
				if (e.Parent.Name != w + "r" || e.Ancestors(w + "p").First() != m_Xml)
					continue;
				if (e.Name != w + "t" && e.Name != w + "tab" && e.Name != w + "br" && e.Name != w + "cr")
					continue;
				int length = PieceText(e).Length;
				pieces.Add(new Piece { Element = e, Start = pos, Length = length });
				pos += length;
			}
			return pieces;
		}

		/// <summary>
		/// The run properties of the character before the position (or of the first run).
		/// </summary>
		private XElement FormatAt(int index)
		{
			List<Piece> pieces = GetPieces();
			Piece? piece = null;
			foreach (Piece p in pieces)
			{
				if (p.Start < index || piece == null)
					piece = p;
			}
			if (piece == null)
				return m_Xml.Elements(w + "r").Select(e => e.Element(w + "rPr")).FirstOrDefault(e => e != null);
			return piece.Value.Element.Parent.Element(w + "rPr");
		}

		/// <summary>
		/// Puts a run at a character position, splitting the run that holds the position.
		/// </summary>
		private void InsertRun(int index, XElement newRun)
		{
			List<Piece> pieces = GetPieces();
			if (pieces.Count == 0)
			{
				XElement last = m_Xml.Elements(w + "r").LastOrDefault();
				if (last != null)
					last.AddAfterSelf(newRun);
				else
					m_Xml.Add(newRun);
				return;
			}
			foreach (Piece p in pieces)
			{
				if (index >= p.Start + p.Length)
					continue;
				XElement at = p.Element;
				if (index > p.Start)
				{
					// split the text element itself: the tail becomes a text element of its own
					string text = at.Value;
					XElement tail = new XElement(w + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), text.Substring(index - p.Start));
					at.Value = text.Substring(0, index - p.Start);
					at.SetAttributeValue(XNamespace.Xml + "space", "preserve");
					at.AddAfterSelf(tail);
					at = tail;
				}
				SplitBefore(at, newRun);
				return;
			}
			pieces[pieces.Count - 1].Element.Parent.AddAfterSelf(newRun);
		}

		/// <summary>
		/// Places newRun just before the element, splitting its run in two where needed.
		/// </summary>
		private static void SplitBefore(XElement element, XElement newRun)
		{
			XElement run = element.Parent;
			if (!element.ElementsBeforeSelf().Any(e => e.Name != w + "rPr"))
			{
				run.AddBeforeSelf(newRun);
				return;
			}
			List<XElement> moved = new List<XElement> { element };
			moved.AddRange(element.ElementsAfterSelf());
			XElement second = new XElement(w + "r", run.Attributes());
			XElement format = run.Element(w + "rPr");
			if (format != null)
				second.Add(new XElement(format));
			foreach (XElement e in moved)
			{
				e.Remove();
				second.Add(e);
			}
			run.AddAfterSelf(newRun, second);
		}
	}

	/// <summary>
	/// A picture (w:drawing) in the document, or one made by Image.CreatePicture to be inserted.
	/// </summary>
	public class Picture
	{
		private XElement m_Xml;
		private Image m_Image;

		internal Picture(XElement drawing)
		{
			m_Xml = drawing;
		}

		internal Picture(Image image, long cx, long cy)
		{
			m_Image = image;
			XNamespace wp = DocX.wp, a = DocX.a, pic = DocX.pic;
			m_Xml = new XElement(DocX.w + "drawing",
				new XElement(wp + "inline", new XAttribute("distT", 0), new XAttribute("distB", 0), new XAttribute("distL", 0), new XAttribute("distR", 0),
					new XElement(wp + "extent", new XAttribute("cx", cx), new XAttribute("cy", cy)),
					new XElement(wp + "docPr", new XAttribute("id", 1), new XAttribute("name", "Picture"), new XAttribute("descr", "")),
					new XElement(wp + "cNvGraphicFramePr", new XElement(a + "graphicFrameLocks", new XAttribute("noChangeAspect", 1))),
					new XElement(a + "graphic",
						new XElement(a + "graphicData", new XAttribute("uri", "http://schemas.openxmlformats.org/drawingml/2006/picture"),
							new XElement(pic + "pic",
								new XElement(pic + "nvPicPr", new XElement(pic + "cNvPr", new XAttribute("id", 0), new XAttribute("name", "Picture")), new XElement(pic + "cNvPicPr")),
								new XElement(pic + "blipFill",
									new XElement(a + "blip", new XAttribute(DocX.r + "embed", image.Id)),
									new XElement(a + "stretch", new XElement(a + "fillRect"))),
								new XElement(pic + "spPr",
									new XElement(a + "xfrm", new XElement(a + "off", new XAttribute("x", 0), new XAttribute("y", 0)),
										new XElement(a + "ext", new XAttribute("cx", cx), new XAttribute("cy", cy))),
									new XElement(a + "prstGeom", new XAttribute("prst", "rect"), new XElement(a + "avLst"))))))));
		}

		internal Image Image
		{
			get { return m_Image; }
		}

		public XElement Xml
		{
			get { return m_Xml; }
		}

		/// <summary>
		/// The description (alternative text) of the picture.
		/// </summary>
		public string Description
		{
			get
			{
				XElement docPr = m_Xml.Descendants(DocX.wp + "docPr").FirstOrDefault();
				return docPr != null ? (string)docPr.Attribute("descr") : null;
			}
		}

		/// <summary>
		/// Width in EMU (914400 an inch).
		/// </summary>
		public int Width
		{
			get { return GetExtent("cx"); }
			set { SetExtent("cx", value); }
		}

		/// <summary>
		/// Height in EMU (914400 an inch).
		/// </summary>
		public int Height
		{
			get { return GetExtent("cy"); }
			set { SetExtent("cy", value); }
		}

		private int GetExtent(string name)
		{
			XElement extent = m_Xml.Descendants(DocX.wp + "extent").FirstOrDefault();
			return extent != null ? (int)(long)extent.Attribute(name) : 0;
		}

		private void SetExtent(string name, int value)
		{
			foreach (XElement e in m_Xml.Descendants().Where(e => e.Name == DocX.wp + "extent" || e.Name == DocX.a + "ext"))
				e.SetAttributeValue(name, value);
		}
	}
}
