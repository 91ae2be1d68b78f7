using System;

namespace Melleren.Common
{
    /// <summary>
    /// The program's file kinds and their extensions (with the leading dot). The Get...Ext
    /// methods give the extensions for a file dialog filter.
    /// </summary>
    public static class AlyFiles
    {
        public const string DefaultXmlPlantExtension = ".mpd";
        public const string DefaultPlantTemplateExtension = ".mpt";
        public const string DefaultPlantBackupExtension = ".mpb";
        public const string DefaultDiagramExtension = ".mdg";
        public const string DefaultCalcSchemaExtension = ".csf";
        public const string DefaultChartFileExtension = ".mcx";
        public const string DefaultReportExtension = ".pdf";
        public const string DefaultLightDatabaseExt = ".edf";
        public const string DefaultDatabaseExt = ".sdf";

        private static readonly string[] ReportExtensions = { ".pdf", ".xps", ".docx", ".html", ".htm", ".txt", ".rtf", ".xlsx" };

        public static string[] GetXmlPlantDocExt()
        {
            return new string[] { DefaultXmlPlantExtension };
        }

        public static string[] GetPlantTemplateExt()
        {
            return new string[] { DefaultPlantTemplateExtension };
        }

        public static string[] GetCalcSchemaExt()
        {
            return new string[] { DefaultCalcSchemaExtension };
        }

        public static string[] GetChartFileExt()
        {
            return new string[] { DefaultChartFileExtension };
        }

        public static string[] GetReportDocExt()
        {
            return (string[])ReportExtensions.Clone();
        }

        public static string[] GetLightDbExt()
        {
            return new string[] { DefaultLightDatabaseExt };
        }

        public static bool IsPlantTemplateExtension(string ext)
        {
            return IsExt(ext, DefaultPlantTemplateExtension);
        }

        /// <summary>
        /// Database files (SQL Server Compact, also the light database) are opened through a
        /// connection.
        /// </summary>
        public static bool IsDatabaseExtension(string ext)
        {
            return IsExt(ext, DefaultDatabaseExt) || IsExt(ext, DefaultLightDatabaseExt);
        }

        /// <summary>
        /// Plant documents (XML or database file) give Plant, report files Report, anything else
        /// Unknown.
        /// </summary>
        public static DocumentType GetDocumentType(string ext)
        {
            if (IsExt(ext, DefaultXmlPlantExtension) || IsDatabaseExtension(ext))
                return DocumentType.Plant;
            foreach (string reportExt in ReportExtensions)
            {
                if (IsExt(ext, reportExt))
                    return DocumentType.Report;
            }
            return DocumentType.Unknown;
        }

        private static bool IsExt(string ext, string fileExt)
        {
            return string.Equals(ext, fileExt, StringComparison.OrdinalIgnoreCase);
        }
    }
}
