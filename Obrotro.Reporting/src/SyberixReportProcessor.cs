using System;
using System.IO;

using Siberix.Report;
using FileFormat = Siberix.Report.FileFormat;

namespace Obrotro.Reporting
{
  /// <summary>
  /// Processes the report and generates output using the report generator: Siberix
  /// </summary>
  public sealed class SyberixReportProcessor : IReportProcessor
  {
    // Member

    /// <summary>
    /// Der Bericht.
    /// </summary>
    private Siberix.Report.Report m_Report;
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
    /// Initialisiert eine Instanz der SyberixReportProcessor-Klasse.
    /// </summary>
    public SyberixReportProcessor()
    {
      m_Report = new Siberix.Report.Report();
      m_ReportInfo = new ReportInfo();
    }

    /// <summary>
    /// Gets the IO-fileformat according to the report format
    /// </summary>
    /// <param name="format"></param>
    /// <returns></returns>
    private FileFormat GetFileFormat(ReportFormat format)
    {
      switch (format)
      {
        case ReportFormat.PDF:
          return FileFormat.PDF;
        case ReportFormat.XPS:
          return FileFormat.XPS;
        default:
          throw new ReportFormatNotSupportedException(format);
      }
    }

    #region IReportProcessor Member

    /// <summary>
    /// Opens the template read-only with shared read access, so several processors can read the
    /// same template file at once.
    /// </summary>
    public void BuildFromTemplate(String template)
    {
      using (FileStream f = new FileStream(template, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        BuildFromTemplate(f);
      }
    }

    public void BuildFromTemplate(Stream template)
    {
      // The template is loaded and generated right away, so the callback must be set before this
      // call for injectors to be resolved.
      m_Report.Load(template);
      m_Report.Generate();
    }

    /// <summary>
    /// FileMode.Create truncates an existing file of the same name before the report is written.
    /// </summary>
    public void Publish(String fileName, ReportFormat format)
    {
      using (FileStream f = new FileStream(fileName, FileMode.Create))
      {
        Publish(f, format);
      }
    }

    /// <summary>
    /// Publish copies the ReportInfo fields into the engine's own Info on every call, so changes
    /// made to Info after building still reach the output.
    /// </summary>
    public void Publish(Stream stream, ReportFormat format)
    {
      //Copy data
      m_Report.Info.Author = m_ReportInfo.Author;
      m_Report.Info.Company = m_ReportInfo.Company;
      m_Report.Info.Comments = m_ReportInfo.Comments;
      m_Report.Info.Copyright = m_ReportInfo.Copyright;
      m_Report.Info.Created = m_ReportInfo.CreationDate;
      m_Report.Info.Creator = m_ReportInfo.Creator;
      m_Report.Info.Title = m_ReportInfo.Title;

      // XREP saves the engine's own report format; every other format is mapped in GetFileFormat,
      // which throws for DOCX, HTML and TXT.
      if (format == ReportFormat.XREP) // save report also as XREP-file
      {
        m_Report.Save(stream);
      }
      else
      {
        FileFormat fileFormat = this.GetFileFormat(format);
        m_Report.Publish(stream, fileFormat);
      }
    }

    public IReportCallback Callback
    {
      get { return m_Callback; }
      // A null value detaches the engine callback as well, after which injectors are no longer
      // resolved by the host.
      set
      {
        m_Callback = value;

        if (m_Callback != null)
          m_Report.Callback = new SiberixCallback(m_Callback);
        else
          m_Report.Callback = null;
      }
    }

    public ReportInfo Info
    {
      get { return m_ReportInfo; }
    }

    /// <summary>
    /// XREP is still accepted by Publish even though this method reports it as unsupported.
    /// </summary>
    public bool IsReportFormatSupported(ReportFormat format)
    {
      return (format == ReportFormat.PDF || format == ReportFormat.XPS);
    }

    public ReportFormat DefaultFormat
    {
      get { return ReportFormat.PDF; }
    }

    #endregion

    /// <summary>
    /// For injectors/callbacks.
    /// </summary>
    private class SiberixCallback : ICallback
    {
      /// <summary>
      /// Das BaseCallback des ReportProcessors.
      /// </summary>
      private IReportCallback m_reportCallback;

      /// <summary>
      /// Initialisiert eine Instanz der SiberixCallback-Klasse.
      /// </summary>
      /// <param name="reportCallback">Das zugrunde liegende BaseCallback.</param>
      public SiberixCallback(IReportCallback reportCallback)
      {
        m_reportCallback = reportCallback;
      }

      /// <summary>
      /// Notify the callback that the syntax parser has discovered an Image injector.
      /// </summary>
      /// <param name="imgName">Image injector name.</param>
      /// <param name="group">Target group object.</param>
      private void OnInsertImage(string imgName, IGroup group)
      {
        // get arguments from string
        string[] args = this.GetArguments(imgName);
        // A name without a parenthesised argument list yields null here and inserts no image.
        if ((args == null) || (args.Length < 1))
          return;

        // extract name
        string name = args[0].Trim();

        // try to get custom width and height
        float width = -1f;
        // A width or height of -1 tells the host and the sizing code below that the argument was
        // absent.
        float height = -1f;

        // An unparsable or out-of-range width or height drops the whole image rather than falling
        // back to defaults.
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
          return;
        }
        catch (OverflowException ex)
        {
          ex.ToString(); // disable compiler warning
          return;
        }

        System.Drawing.Image tmp = m_reportCallback.OnGetImage(name, width, height);
        if (tmp == null)
          return;

        // Bild in R2-Image umwandeln
        MemoryStream ms = new MemoryStream();
        // The image is passed to the engine as JPEG, so any transparency in the host bitmap is
        // lost.
        tmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
        ms.Position = 0;

        Siberix.Graphics.Image img = new Siberix.Graphics.Image(ms);

        // create image
        IImage image = group.AddImage(img);
        // Sizes are taken in millimetres; a missing or non-positive value leaves the engine's own
        // size for that axis.
        if (width > 0f)
          image.Width = new DirectWidth(this.MillimeterToPt(width));
        if (height > 0f)
          image.Height = new DirectHeight(this.MillimeterToPt(height));
        image.Spacings.All = 0f;
      }

      /// <summary>
      /// Konvertiert die angegebene Maßeinheit von Millimeter in Point.
      /// </summary>
      /// <param name="mm">Die Maßeinheit in Millimeter.</param>
      /// <returns>Die in Point umgerechnete Maßeinheit.</returns>
      private float MillimeterToPt(float mm)
      {
        // 72 points per inch over 25.4 mm per inch; for example 25.4 mm gives 72 pt and 10 mm
        // about 28.35 pt.
        return (72 / 25.4f) * mm;
      }

      /// <summary>
      /// Analysiert die Parameter des Platzhalters und gibt diese zurück.
      /// </summary>
      /// <param name="s">Der Platzhalter.</param>
      /// <returns>Ein Array mit den zurückgegebenen Parametern des Platzhalters.</returns>
      private string[] GetArguments(string s)
      {
        var openBracket = s.IndexOf('(');
        // A bracket at the very end leaves no room for arguments, so the placeholder is treated as
        // having none.
        if (openBracket < 0 || openBracket >= s.Length - 1)
          return null;
        openBracket++;
        var closeBracket = s.IndexOf(')', openBracket);
        // Empty brackets "()" or a missing closing bracket both return null.
        if (closeBracket <= openBracket)
          return null;
        // For "Logo(Name, 30, 20)" this yields "Name", " 30" and " 20"; only the name is trimmed
        // by the caller.
        return s.Substring(openBracket, closeBracket - openBracket).Split(',');
      }

      /// <summary>
      /// Notify the callback that the syntax parser has discovered a text injector.
      /// </summary>
      /// <param name="name">The name of the text injector.</param>
      private String OnInsertText(String name)
      {
        return m_reportCallback.OnGetText(name);
      }

      #region ICallback member

      string ICallback.ResolvePath(string path)
      {
        // Unlike the other members this does not check for a missing host callback.
        return m_reportCallback.OnResolvePath(path);
      }

      string ICallback.OnMergeCode(string name)
      {
        if (m_reportCallback == null)
          return null;
        return this.OnInsertText(name);
      }

      void ICallback.OnInjector(string name, Siberix.Report.Text.IText text, Siberix.Report.Text.Style style,
        Siberix.Report.Text.Hyperlink hyperlink)
      {
        if ((m_reportCallback == null) || (string.IsNullOrEmpty(name)))
          return;

        // notify caller
        string ret = this.OnInsertText(name);
        if (!string.IsNullOrEmpty(ret))
          text.AddContent(ret);
      }

      void ICallback.OnInjector(string name, Siberix.Report.IGroup group)
      {
        if ((m_reportCallback == null) || (string.IsNullOrEmpty(name)))
          return;

        // Names starting with "Xml." are read as UTF-8 markup that the engine loads into the
        // group; every other group injector is treated as an image.
        if (name.StartsWith("Xml."))
        {
          string val = this.OnInsertText(name);
          if (!string.IsNullOrEmpty(val))
          {
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding();
            group.Load(new MemoryStream(utf8.GetBytes(val)));
          }
        }
        else
        {
          this.OnInsertImage(name, group);
        }
      }

      /// <summary>
      /// Site and canvas injectors are accepted and left empty.
      /// </summary>
      void ICallback.OnInjector(string name, Siberix.Report.ISite site)
      {
      }

      void ICallback.OnInjector(string name, Siberix.Report.ICanvas canvas)
      {
      }

      public Siberix.Report.Text.Style GetStyle(string name)
      {
        return null;
      }

      public System.IO.Stream LoadFont(string path)
      {
        return null;
      }

      public System.IO.Stream LoadImage(string path)
      {
        return null;
      }

      public IDrawing OnDrawing(string name)
      {
        return null;
      }

      #endregion
    }
  }
}
