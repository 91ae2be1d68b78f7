using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Novacode;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Processes the report and generates output using the report generator: Word
  /// </summary>
  public class WordXMLReportProcessor : IReportProcessor
  {
    // Member

    /// <summary>
    /// Das Writer-Objekt.
    /// </summary>
    private DocX m_document;
    /// <summary>
    /// Die Informationen des Berichts.
    /// </summary>
    private ReportInfo m_ReportInfo;
    /// <summary>
    /// A hook for custmoer callbacks/injectors.
    /// </summary>
    private IReportCallback m_Callback;

    // Methods and Properties

    /// <summary>
    /// Initialisiert eine Instanz der WordXMLReportProcessor-Klasse.
    /// </summary>
    public WordXMLReportProcessor()
    {
      m_ReportInfo = new ReportInfo();
    }

    #region IReportProcessor Member

    public void BuildFromTemplate(String template)
    {
      using (FileStream f = new FileStream(template, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        BuildFromTemplate(f);
      }
    }

    public void BuildFromTemplate(Stream template)
    {
      // Placeholders are replaced immediately after loading, so the callback must be set before
      // building.
      m_document = DocX.Load(template);

      // Enthält das Dokument schon Eigenschaften, dann existiert eine Eigenschaftsdatei im docx-Zip-Paket
      // Sonst nicht. Diese müssen daher erst hinzugefügt werden.
      if (m_document.CoreProperties.Count != 0)
      {
        m_document.AddCoreProperty("dc:title", m_ReportInfo.Title);
        m_document.AddCoreProperty("dc:description", m_ReportInfo.Comments);
        m_document.AddCoreProperty("dc:creator", m_ReportInfo.Creator);
      }

      this.Generate();
    }

    public void Publish(String fileName, ReportFormat format)
    {
      using (FileStream f = new FileStream(fileName, FileMode.Create))
      {
        Publish(f, format);
      }
    }

    public void Publish(Stream stream, ReportFormat format)
    {
      // The format argument is ignored; the output is always the Word document.
      m_document.SaveAs(stream);
    }

    public bool IsReportFormatSupported(ReportFormat format)
    {
      if (format == ReportFormat.DOCX)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    public IReportCallback Callback
    {
      get { return m_Callback; }
      set
      {
        m_Callback = value;
      }
    }

    public ReportInfo Info
    {
      get { return m_ReportInfo; }
    }

    public ReportFormat DefaultFormat
    {
      get { return ReportFormat.DOCX; }
    }

    #endregion

    #region Replace

    /// <summary>
    /// Ersetzt die Platzhalter im Dokument.
    /// </summary>
    private void Generate()
    {
      if (m_document == null)
        return;

      Headers hs = m_document.Headers;

      // Header and footer slots can be null when the document does not define that variant, hence
      // the null checks.
      List<Header> headerList = new List<Header> { hs.first, hs.even, hs.odd };
      // Replace all macros in each header.
      foreach (Header h in headerList)
      {
        if (h != null)
        {
          foreach (Paragraph pH in h.Paragraphs)
          {
            // Replace Text-Var and Images-Var in Header
            this.ReplaceContent(pH);
          }
        }
      }

      foreach (Paragraph p in m_document.Paragraphs)
      {
        // Replace Text-Var and Images-Var in Paragraph
        this.ReplaceContent(p);
      }

      Footers fs = m_document.Footers;

      List<Footer> footerList = new List<Footer> { fs.first, fs.even, fs.odd };
      // Replace all macros in each footer.
      foreach (Footer f in footerList)
      {
        if (f != null)
        {
          foreach (Paragraph pF in f.Paragraphs)
          {
            // Replace Text-Var and Images-Var in Footer
            this.ReplaceContent(pF);
          }
        }
      }

      // Replace pictures from the Description.
      foreach (Picture pi in m_document.Pictures)
      {
        // Replace melleRen images.
        this.ReplaceImages(pi);
      }
    }

    /// <summary>
    /// Analysiert die Parameter des Platzhalters und gibt diese zurück.
    /// </summary>
    /// <param name="s">Der Platzhalter.</param>
    /// <returns>Ein Array mit den zurückgegebenen Parametern des Platzhalters.</returns>
    private string[] GetArguments(string s)
    {
      if (String.IsNullOrEmpty(s))
        return null;

      // Öffnende Klammer suchen
      var openBracket = s.IndexOf('(');
      // Same argument rules as the PDF/XPS path: the placeholder needs non-empty brackets,
      // otherwise no image is returned.
      if (openBracket < 0 || openBracket >= s.Length - 1)
        return null;

      // Schließende Klammer suchen
      openBracket++;
      var closeBracket = s.IndexOf(')', openBracket);
      if (closeBracket <= openBracket)
        return null;

      return s.Substring(openBracket, closeBracket - openBracket).Split(',');
    }

    /// <summary>
    /// Gets an Bitmap for a templated string.
    /// </summary>
    /// <param name="tag">The templated string describing the image.</param>
    /// <param name="width">The original width of the image in mm.</param>
    /// <param name="height">The original height of the image in mm.</param>
    /// <returns></returns>
    private System.Drawing.Image GetImage(string tag, out float width, out float height)
    {
      // Default values
      width = -1f;
      height = -1f;

      // get arguments from string
      string[] args = this.GetArguments(tag);
      if ((args == null) || (args.Length < 1))
        return null;

      // extract name and file path
      string name = args[0];

      // try to get custom width and height
      try
      {
        if (args.Length > 1)
          width = Convert.ToSingle(args[1]);
        if (args.Length > 2)
          height = Convert.ToSingle(args[2]);
      }
      catch (FormatException ex)
      {
        ex.ToString(); // disable compiler warning
        return null;
      }
      catch (OverflowException ex)
      {
        ex.ToString(); // disable compiler warning
        return null;
      }

      // Callback is not checked for null here, so building with image placeholders requires a
      // callback.
      return this.Callback.OnGetImage(name, width, height);
    }

    /// <summary>
    /// Replaces integrated TemplateTexts and -Images in a paragraph by using the desired macro
    /// functions to fullfill these tasks.
    /// </summary>
    /// <param name="p">Current paragraph.</param>
    private void ReplaceContent(Paragraph p)
    {
      // support for all melleRen.Reports.Macro-Images
      foreach (Match m in Regex.Matches(p.Text, @"\{melleRen\s+(?<expr>[^{]+)\}")
                          .Cast<Match>()
                          .Reverse())
      {
        // does the match describe an image?
        string tag = m.Groups["expr"].Value;
        if (this.IsImage(tag))
        {
          // Need to convert the Bitmap, returned from the macro factory into   
          // a stream, then an image, then a picture... then you can finally insert the picture
          // into the document.
          float width;
          float height;
          System.Drawing.Image b = this.GetImage(tag, out width, out height);
          // A missing image stops processing of the remaining placeholders in this paragraph, not
          // just this one.
          if (b == null)
            return;

          // add image picture
          Novacode.Image img;
          using (MemoryStream ms = new MemoryStream())
          {
            b.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            ms.Position = 0;

            img = m_document.AddImage(ms);
          }

          // create picture
          Picture pi = img.CreatePicture();

          // Without a given width the pixel size is scaled by 3048 EMU each; 914400 EMU make one
          // inch.
          if (width == -1)
          {
            // Original size
            pi.Width = (Int32)(b.Width * 3048);
            pi.Height = (Int32)(b.Height * 3048);
          }
          else
          {
            if (height == -1)
            {
              // With only a width given, the height keeps the aspect ratio; a 200 x 100 pixel
              // image at 50 mm becomes 25 mm high.
              height = b.Height / (b.Width / width);
            }
            float xs = b.Width / (width / 25.4F);
            // The arithmetic reduces to millimetres times 914400 / 25.4 EMU; for example 50 mm
            // gives 1800000 EMU.
            pi.Width = (Int32)(b.Width * 914400L / xs);
            float ys = b.Height / (height / 25.4F);
            pi.Height = (Int32)(b.Height * 914400L / ys);

          }

          // insert image
          p.InsertPicture(pi, m.Index + m.Value.Length);
          p.RemoveText(m.Index, m.Length, false);
        }
        else
        {
          // insert plain text
          string txt = this.Callback.OnGetText(tag);
          // Text goes in after the placeholder first, then the placeholder is removed, keeping the
          // match index valid.
          p.InsertText(m.Index + m.Value.Length, txt, false);
          p.RemoveText(m.Index, m.Length, false);
        }
      }
    }

    /// <summary>
    /// Replaces Images in a picture by using the desired macro functions to fulfill this task. 
    /// </summary>
    /// <param name="pi">Current picture.</param>
    public void ReplaceImages(Picture pi)
    {
      // Replace TemplatesImages from images in Word-Document.
      if (!string.IsNullOrEmpty(pi.Description) && pi.Description.StartsWith("{melleRen"))
      {
        // Extract tag definition from description using regular expression.
        Match m = Regex.Match(pi.Description, @"\{melleRen\s+(?<expr>[^{]+)\}");

        // Need to convert the Bitmap, returned from the macro factory into   
        // a stream, then an image... then you can finally point the picture
        // to the new image.
        XElement xe = pi.Xml.Descendants().Where(d => d.Name.LocalName.Equals("blip")).Single();
        float width, height;
        System.Drawing.Image b = this.GetImage(m.Groups["expr"].Value, out width, out height);
        if (b == null)
          return;

        MemoryStream ms = new MemoryStream();
        // PNG is used here, unlike the JPEG path for inline placeholders.
        b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

        ms.Position = 0;
        Novacode.Image img = m_document.AddImage(ms);

        // Set the first attribute (the image reference) to the id of the new image
        xe.FirstAttribute.Value = img.Id;
      }
    }

    /// <summary>
    /// Checks if the templated string describes an image.
    /// </summary>
    /// <param name="m">The templated string.</param>
    /// <returns>True, if the templated string is an image. False if it is plain text.</returns>
    private bool IsImage(string m)
    {
      // The test is case-sensitive and needs "Image(" at the very start of the tag, with no
      // leading space.
      if (m.StartsWith("Image("))
        return true;
      else
        return false;
    }

    #endregion
  }
}
