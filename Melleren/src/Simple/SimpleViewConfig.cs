/*
 * Holds the simple view's configuration: which charts and reports to show and which quick checks
 * to run, along with each check's figures and result texts. XmlSerializer round-trips the whole
 * object as XML. The XML is read from the application settings string, or, if that string is
 * empty, from a defaults file next to the executable; if neither exists, an empty instance is
 * returned. Save writes the XML back into the settings property.
 */
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using Melleren.Properties;

namespace Melleren.Simple
    {
    public class SimpleViewConfig
        {
        /// <summary>
        /// A single report entry. Its image is stored as Base64 text in the XML and decoded into a
        /// bitmap whenever that text is assigned.
        /// </summary>
        public struct ReportConfig
            {
            public const string DefaultExportKey = "@DEFAULTEXPORT@";

            public string ReportKey;
            public string Title;
            public string OutputFormat;
            public string OutputDir;
            public bool OpenReport;
            string _base64Image64x64;
            [XmlIgnore]
            System.Drawing.Image _image64x64;

            public string Base64Image64x64
                {
                get { return _base64Image64x64; }
                // Decoding runs at assignment time, so malformed Base64 makes deserialization
                // itself throw.
                set { _base64Image64x64 = value; BuildImage64x64(); }
                }
            [XmlIgnore]
            public System.Drawing.Image Image64x64
                {
                // Falls back to the shared report image resource when no image was configured.
                get { return _image64x64 != null ? _image64x64 : Resources.ImgReportItem; }
                }
            void BuildImage64x64()
                {
                if (string.IsNullOrEmpty(_base64Image64x64))
                    {
                    _image64x64 = null;
                    return;
                    }
                // The stream is deliberately left open: a GDI+ Bitmap created from a stream needs
                // that stream for as long as the bitmap is in use.
                MemoryStream m = new MemoryStream();
                byte[] bytes = System.Convert.FromBase64String(_base64Image64x64);
                m.Write(bytes, 0, bytes.Length);
                m.Position = 0;
                _image64x64 = new Bitmap(m);
                }
            }

        public struct ChartConfig
            {
            public string ChartKey;
            }

        public struct InspectionConfig
            {
            public string Key;
            public string Title;
            public string ControlClass;

            public enum ResultLevel { OK, Warning, Error }

            public struct Figure
                {
                public string FigureKey;
                public string FigureText;
                
                /// <summary>
                /// Maps a numeric result code to a severity and a text for display.
                /// </summary>
                public struct Result
                    {
                    public int Code;
                    public ResultLevel Level;
                    public string Text;
                    }
                public Result[] Results;
                }

            public Figure[] Figures;
            }

        /// <summary>
        /// Configuration of the "ChartsView" control panel in the SimpleMainForm.
        /// </summary>
        public struct ChartsViewConfig
            {
            /// <summary>
            /// Collection of charts that should be visible in the simple form.
            /// </summary>
            public ChartConfig[] Charts;
            }

        /// <summary>
        /// Configuration of the "ReportsView" control panel in the SimpleMainForm.
        /// </summary>
        public struct ReportsViewConfig
            {
            /// <summary>
            /// Collection of reports that should be visible in the simple form.
            /// </summary>
            public ReportConfig[] Reports;
            }

        /// <summary>
        /// Both arrays are null when the XML omits them.
        /// </summary>
        public struct InspectionsViewConfig
            {
            public string[] RequiredFigureKeys;
            public InspectionConfig[] Inspections;
            }

#region
        public ChartsViewConfig ChartsView;
        public ReportsViewConfig ReportsView;
        public InspectionsViewConfig InspectionsView;

#endregion
        /// <summary>
        /// Only sets the settings property, which the main form watches by name. Persisting the
        /// settings to disk is left to the caller.
        /// </summary>
        public void Save()
            {
            StringWriter w = new StringWriter();
            XmlSerializer s = new XmlSerializer(typeof(SimpleViewConfig));
            s.Serialize(w, this);
            Properties.Settings.Default.SimpleFormConfig = w.ToString();
            }

        public static SimpleViewConfig Load()
            {
            string cfgString = Properties.Settings.Default.SimpleFormConfig;
            if (!string.IsNullOrEmpty(cfgString))
                {
                StringReader r = new StringReader(cfgString);
                XmlSerializer s = new XmlSerializer(typeof(SimpleViewConfig));
                return (SimpleViewConfig)s.Deserialize(r);
                }

            // An empty settings string, whether never saved or cleared, falls back to the defaults
            // file.
            return CreateWithDefaults();
            }

        static string DefaultsFileName
            {
            get { return System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "SimpleView.cfg"); }
            }

        static SimpleViewConfig CreateWithDefaults()
            {
            string fileName = DefaultsFileName;
            if (File.Exists(fileName))
                {
                using (Stream dataFileStream = File.OpenRead(fileName))
                    {
                    XmlSerializer sr = new XmlSerializer(typeof(SimpleViewConfig));
                    return (SimpleViewConfig)sr.Deserialize(dataFileStream);
                    }
                }
            // When no defaults file exists, all three view sections hold null arrays.
            return new SimpleViewConfig();
            }
        }
    }
