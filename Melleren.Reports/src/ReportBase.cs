/*
 * Base class for reports that an IReportProcessor fills from a template. The constructor writes
 * document info into the processor. BuildReport registers this object as the callback while
 * BuildFromTemplate runs. For each placeholder, the processor calls OnGetText, OnGetImage or
 * OnGetTableContent, which count the request, raise Progress and delegate to virtual Process
 * methods that return null unless a subclass overrides them. Relative paths and "Xml." fragments
 * are resolved against the template's directory.
 */
using System;
using Melleren.Facade;
using Obrotro.Reporting;
using System.Drawing;
using System.Data;
using Melleren.Common;

using Resources = Melleren.Reports.Properties.Resources;

using System.IO;

namespace Melleren.Reports
{
    /// <summary>
    /// Basisklasse alle elektronischen Dokumente.
    /// </summary>
    public abstract class ReportBase : IReportCallback
    {
        #region fields

        protected IReportProcessor m_reportProcessor;
        protected Permissions m_perms;
        /// <summary>
        /// Counters for each kind of request, reset by BuildReport, that number the progress
        /// messages.
        /// </summary>
        protected int m_TextsPocessed = 0;
        protected int m_ImagesPocessed = 0;
        protected int m_TablesPocessed = 0;

        #endregion

        #region private fields
        
        private string m_Name;

        #endregion

        /// <summary>
        /// Ereignis - verusuerng des Rrport-Builder-Progress.
        /// </summary>
        public event ProgressEventHandler Progress;

        protected ReportBase(string name, Permissions perms, IReportProcessor reportProcessor)
        {
            m_reportProcessor = reportProcessor;
            m_perms = perms;
			// A null or empty name falls back to the resource text.
			m_Name = String.IsNullOrEmpty(name) ? Resources.Report : name;
            // Runs before the derived constructors, so subclasses can overwrite fields such as
            // Title afterwards.
            Init();
        }

        protected void Init()
        {
            m_reportProcessor.Info.Author = m_perms.CurrentUserName;
            m_reportProcessor.Info.Company = "Example Vendor";
            m_reportProcessor.Info.Comments = "elektronisches Datenerfassungs-, Analyse- und Bilanzierungstool";
            m_reportProcessor.Info.Copyright = "Copyright © Example Vendor 2008";
            // The creation date is taken when the report object is constructed, not when
            // BuildReport runs.
            m_reportProcessor.Info.CreationDate = DateTime.Now;
            m_reportProcessor.Info.Creator = "elektronisches Datenerfassungs-, Analyse- und Bilanzierungstool";
            m_reportProcessor.Info.Title = "melleRen - Report";
        }

        public virtual void BuildReport(string templateFile)
        {
            // The template is stored before building so that OnResolvePath and BuildFragment can
            // use its directory during the callbacks.
            m_reportProcessor.Info.Template = templateFile;

            m_TextsPocessed = 0;
            m_ImagesPocessed = 0;
            m_TablesPocessed = 0;

            //Callback-Objekt - abfragen nach Text und Bilder
            m_reportProcessor.Callback = this;
            // The callback is registered only around the build, so after a successful build the
            // processor no longer calls back into this object.
            m_reportProcessor.BuildFromTemplate(templateFile);
            m_reportProcessor.Callback = null;
        }

		public void Publish(string outputFile, ReportFormat format)
		{
			m_reportProcessor.Publish(outputFile, format);
		}

		public bool IsReportFormatSupported(ReportFormat format)
		{
			return m_reportProcessor.IsReportFormatSupported(format);
		}

		public ReportFormat DefaultFormat
		{
			get { return m_reportProcessor.DefaultFormat; }
		}

        public virtual string ReportName
        {
            get 
            {
                if (!String.IsNullOrEmpty(m_Name))
                    return m_Name;
                return Resources.Report;
            }
        }

        #region IReportCallback Members

        public Image OnGetImage(string name, float width, float height)
		{
            // The counter is incremented before the message, so the first image is reported as 1;
            // the progress value passed is always 0.
            FireProgress(String.Format("Grafik ({0}) einfügen ...", ++m_ImagesPocessed), 0);
			return ProcessGetImage(name, width, height);
		}

		protected virtual Image ProcessGetImage(string name, float width, float height)
		{
			return null;
		}

        public string OnGetText(string name)
		{
            FireProgress(String.Format("Text ({0}) einfügen ...", ++m_TextsPocessed), 0);
            string str;
            // Info.* names are answered from the processor info before any subclass hook runs.
            // Names starting with "Xml." go to BuildFragment, and all other names go to
            // ProcessGetText.
            if (name.Equals("Info.Author"))
                str = m_reportProcessor.Info.Author;
            else if (name.Equals("Info.Company"))
                str = m_reportProcessor.Info.Company;
            else if (name.Equals("Info.Comments"))
                str = m_reportProcessor.Info.Comments;
            else if (name.Equals("Info.Copyright"))
                str = m_reportProcessor.Info.Copyright;
            else if (name.Equals("Info.CreationDate"))
                str = m_reportProcessor.Info.CreationDate.ToShortDateString();
            else if (name.Equals("Info.Creator"))
                str = m_reportProcessor.Info.Creator;
            else if (name.Equals("Info.Title"))
                str = m_reportProcessor.Info.Title;
            else if (name.StartsWith("Xml."))
                str = this.BuildFragment(name);
            else
                str = ProcessGetText(name);
            // A null from any source becomes an empty string, so the template never receives null.
            if (str != null)
                return str;
			return String.Empty;
		}

        public string OnResolvePath(string path)
        {
            // Without a template, the path is returned unchanged. With template "C:\t\r.docx" and
            // path "img.png", the result is "C:\t\img.png", and a rooted path stays as it is after
            // Path.Combine.
            if (m_reportProcessor == null || String.IsNullOrEmpty(m_reportProcessor.Info.Template))
                return path;
            path = Path.Combine(Path.GetDirectoryName(m_reportProcessor.Info.Template), path);
            return path;
        }

        /// <summary>
        /// Liefert den Inhalt der Datei, die relativ zur Vorlage angegeben ist ("Xml.{Dateiname}").
        /// </summary>
        protected virtual string BuildFragment(string name)
        {
            string fragment = null;
            if (name.StartsWith("Xml."))
            {
                // Strips the "Xml." prefix, so "Xml.head.xml" reads "head.xml" from the template's
                // directory. Without a template, the result stays null, and a missing file makes
                // File.OpenText throw to the caller.
                name = name.Substring(4);
                if (!String.IsNullOrEmpty(m_reportProcessor.Info.Template))
                {
                    name = Path.Combine(Path.GetDirectoryName(m_reportProcessor.Info.Template), name);
                    using (StreamReader reader = File.OpenText(name))
                    {
                        fragment = reader.ReadToEnd();
                        reader.Close();
                    }
                }
            }
            return fragment;
        }

		protected virtual string ProcessGetText(string name)
		{
			return null;
		}

        public DataTable OnGetTableContent(string name)
		{
            FireProgress(String.Format("Tabelle ({0}) einfügen ...", ++m_TablesPocessed), 0);
			return ProcessGetTableContent(name);
		}

		protected virtual DataTable ProcessGetTableContent(string name)
		{
			return null;
		}
        #endregion

        /// <summary>
        /// Returns true when no handler is attached; otherwise it returns false if a handler set
        /// Cancel.
        /// </summary>
        private bool FireProgress(string msg, float progress)
        {
            if (Progress == null)
                return true;
            ProgressEventArgs e = new ProgressEventArgs(msg, progress);
            Progress(this, e);
            return !e.Cancel;
        }
    }
}
