/*
 * Drives WordXMLReportProcessor and SyberixReportProcessor end to end. BuildFromTemplate reads a
 * template, a Callback answers its placeholders with texts and blank bitmaps, and Publish writes
 * the result to a stream that is read back and checked. The Word side builds its .docx in memory
 * with the Open XML SDK, with one placeholder split over two runs and one in the header. The
 * Siberix side uses an XML template with text, image and XML injectors, and each processor refuses
 * formats it does not write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using Obrotro.Reporting;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Obrotro.Reporting.Tests
{
	public class ReportProcessorTests
	{
		/// <summary>
		/// Answers the processors' requests as a report does, and notes the image requests.
		/// </summary>
		private class Callback : IReportCallback
		{
			/// <summary>
			/// Texts answers OnGetText by name; Images collects each image request as trimmed name,
			/// colon and width, showing which image injectors reached the callback and with which
			/// width.
			/// </summary>
			public Dictionary<string, string> Texts = new Dictionary<string, string>();
			public List<string> Images = new List<string>();
			/// <summary>
			/// Pixel size of every bitmap OnGetImage hands out; 40 × 20 unless a test sets it.
			/// </summary>
			public Size ImageSize = new Size(40, 20);

			public Image OnGetImage(string name, float width, float height)
			{
				Images.Add(name.Trim() + ":" + width);
				return new Bitmap(ImageSize.Width, ImageSize.Height);
			}

			public string OnGetText(string name)
			{
				string text;
				// A name without an entry gives an empty string, not null.
				return Texts.TryGetValue(name, out text) ? text : String.Empty;
			}

			public DataTable OnGetTableContent(string name)
			{
				return null;
			}

			public string OnResolvePath(string path)
			{
				return path;
			}
		}

		/// <summary>
		/// Puts each string in its own run with preserved spaces, so a placeholder can be split
		/// over runs.
		/// </summary>
		private static W.Paragraph Para(params string[] runs)
		{
			return new W.Paragraph(runs.Select(t => new W.Run(new W.Text(t) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve })));
		}

		/// <summary>
		/// Builds a minimal .docx with a header holding one placeholder and a body paragraph whose
		/// placeholder spans two runs. It also adds an image placeholder of 50 mm and section
		/// properties that tie the header to the body.
		/// </summary>
		private static byte[] BuildTemplate()
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (WordprocessingDocument doc = WordprocessingDocument.Create(ms, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
				{
					MainDocumentPart main = doc.AddMainDocumentPart();
					HeaderPart header = main.AddNewPart<HeaderPart>();
					header.Header = new W.Header(Para("Kopf: {melleRen Info.Title}"));
					main.Document = new W.Document(new W.Body(
						Para("Anlage: {melleRen ", "Plant.Name} am {melleRen Report.PeriodCode}."),
						Para("{melleRen Image(Schema, 50)}"),
						new W.SectionProperties(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(header) })));
					doc.PackageProperties.Title = "Vorlage";
				}
				// Read only after the document is disposed, since disposing writes the package
				// into the stream.
				return ms.ToArray();
			}
		}

		[Fact]
		public void WordProcessorFillsThePlaceholdersOfADocxTemplate()
		{
			Callback callback = new Callback();
			callback.Texts["Plant.Name"] = "Kläranlage Nord";
			callback.Texts["Report.PeriodCode"] = "März 2024";
			callback.Texts["Info.Title"] = "Monatsbericht";
			WordXMLReportProcessor processor = new WordXMLReportProcessor();
			processor.Info.Title = "Bericht Nord";
			processor.Callback = callback;
			// Info.Title and Callback are set before BuildFromTemplate reads the template; Publish
			// then writes the filled .docx into output.
			processor.BuildFromTemplate(new MemoryStream(BuildTemplate()));
			MemoryStream output = new MemoryStream();
			processor.Publish(output, ReportFormat.DOCX);

			using (WordprocessingDocument doc = WordprocessingDocument.Open(new MemoryStream(output.ToArray()), false))
			{
				MainDocumentPart main = doc.MainDocumentPart;
				List<string> paragraphs = main.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText).ToList();
				// The placeholder split over two runs is resolved as one, with the text the
				// callback gives for its name.
				Assert.Equal("Anlage: Kläranlage Nord am März 2024.", paragraphs[0]);
				Assert.Equal("", paragraphs[1]);
				// The header's Info.Title placeholder takes the callback's text, not the
				// processor's Info.Title, which goes to the package title instead.
				Assert.Equal("Kopf: Monatsbericht", main.HeaderParts.Single().Header.InnerText);
				// the image placeholder became a picture of 50 mm width pointing at an image part of the document
				var blip = main.Document.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Single();
				Assert.IsType<ImagePart>(main.GetPartById(blip.Embed.Value));
				// 50 mm at 36,000 EMU per millimetre is 1,800,000 EMU.
				Assert.Equal(1800000L, main.Document.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single().Cx.Value);
				Assert.Equal(new[] { "Schema:50" }, callback.Images);
				// a template with core properties gets the report's title
				Assert.Equal("Bericht Nord", doc.PackageProperties.Title);
			}
			Assert.True(processor.IsReportFormatSupported(ReportFormat.DOCX));
			Assert.False(processor.IsReportFormatSupported(ReportFormat.PDF));
		}

		[Fact]
		public void AWideImageKeepsTheGivenWidthInTheWordDocument()
		{
			Callback callback = new Callback { ImageSize = new Size(3000, 1500) };
			WordXMLReportProcessor processor = new WordXMLReportProcessor();
			processor.Callback = callback;
			processor.BuildFromTemplate(new MemoryStream(BuildTemplate()));
			MemoryStream output = new MemoryStream();
			processor.Publish(output, ReportFormat.DOCX);

			using (WordprocessingDocument doc = WordprocessingDocument.Open(new MemoryStream(output.ToArray()), false))
			{
				var extent = doc.MainDocumentPart.Document.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single();
				// 50 mm wide, the height keeps the aspect ratio
				Assert.Equal(1800000L, extent.Cx.Value);
				// The 3000 × 1500 bitmap has a 2:1 ratio, so the height is 1,800,000 / 2 = 900,000
				// EMU, that is 25 mm.
				Assert.Equal(900000L, extent.Cy.Value);
			}
		}

		[Fact]
		public void SiberixProcessorGeneratesTheTemplatesInjectors()
		{
			// Injector and MergeCode elements are filled with callback texts, and Image(name,
			// width, height) groups ask the callback for a picture. A group whose injector names a
			// text takes that text as XML, which is itself filled in.
			string template = @"<Report><Page>
				<Text>Anlage <Injector Name='Plant.Name'/>, <MergeCode Name='Report.PeriodCode'/></Text>
				<Group Injector='Image(Chart, 25.4, 12.7)'/>
				<Group Injector='Image(Broken, abc)'/>
				<Group Injector='Xml.Part'/>
			</Page></Report>";
			Callback callback = new Callback();
			callback.Texts["Plant.Name"] = "Nord";
			callback.Texts["Report.PeriodCode"] = "2024";
			callback.Texts["Xml.Part"] = "<Group><Text><Injector Name='Info.Title'/></Text></Group>";
			callback.Texts["Info.Title"] = "Teilbericht";
			SyberixReportProcessor processor = new SyberixReportProcessor();
			processor.Info.Title = "Diagramm";
			processor.Callback = callback;
			processor.BuildFromTemplate(new MemoryStream(Encoding.UTF8.GetBytes(template)));
			MemoryStream output = new MemoryStream();
			processor.Publish(output, ReportFormat.PDF);

			XElement report = XDocument.Load(new MemoryStream(output.ToArray())).Root;
			Assert.Equal("PDF", (string)report.Attribute("Format"));
			Assert.Equal("Diagramm", (string)report.Element("Info").Attribute("Title"));
			// The Xml.Part fragment carries an Info.Title injector, which is answered with the
			// callback's text as well.
			Assert.Equal(new[] { "Anlage Nord, 2024", "Teilbericht" }, report.Descendants("Text").Select(t => t.Value));
			// only the well-formed image injector gives an image, 25.4 x 12.7 mm = 72 x 36 pt
			XElement image = report.Descendants("Image").Single();
			// 25.4 mm is one inch, 72 pt; 12.7 mm is half of that, 36 pt.
			Assert.Equal(72f, (float)image.Attribute("Width"), 3);
			Assert.Equal(36f, (float)image.Attribute("Height"), 3);
			// Image(Broken, abc) has a width that is no number and never reaches the callback.
			Assert.Equal(new[] { "Chart:25.4" }, callback.Images);
			// The image is stored as Base64 bytes; decoded, it has the 40-pixel width of the
			// callback's bitmap, not the point width.
			using (Image jpeg = Image.FromStream(new MemoryStream(Convert.FromBase64String(image.Value))))
				Assert.Equal(40, jpeg.Width);
		}

		[Fact]
		public void AFormatTheProcessorDoesNotWriteIsRefused()
		{
			SyberixReportProcessor siberix = new SyberixReportProcessor();
			siberix.BuildFromTemplate(new MemoryStream(Encoding.UTF8.GetBytes("<Report><Text>x</Text></Report>")));
			// Publish throws ReportFormatNotSupportedException for formats the processor does not
			// write.
			Assert.Throws<ReportFormatNotSupportedException>(() => siberix.Publish(new MemoryStream(), ReportFormat.DOCX));
			Assert.Throws<ReportFormatNotSupportedException>(() => siberix.Publish(new MemoryStream(), ReportFormat.HTML));
			Assert.False(siberix.IsReportFormatSupported(ReportFormat.DOCX));
			// XREP is written as the engine's own file although IsReportFormatSupported does not list it
			MemoryStream xrep = new MemoryStream();
			siberix.Publish(xrep, ReportFormat.XREP);
			Assert.Equal("XREP", (string)XDocument.Load(new MemoryStream(xrep.ToArray())).Root.Attribute("Format"));
		}
	}
}
