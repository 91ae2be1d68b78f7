using System;
using System.IO;

using Obrotro.Reporting;
using Melleren.Facade;
using Melleren.Framework;
using Melleren.Common;

namespace Melleren.Reports
{
	/// <summary>
	/// Builds the reports defined in the report table of a plant document: creates the report
	/// class named by the row, takes its template from the template folder (source "F") or from
	/// the template data installed in the database (source "D") and publishes the report.
	/// </summary>
	public class ReportSystem
	{
		#region private const

		/// <summary>
		/// Separates the report class from the report processor class in ReportClass.
		/// </summary>
		private const char ProcessorSeparator = '|';

		private const string TemplateSourceDatabase = "D";

		#endregion

		#region private fields

		private PlantDocument m_plantDoc;
		private PlantDocumentData.ReportRow m_ReportRow;
		private string m_TemplateDir;
		private string m_ReportDir;

		#endregion

		/// <summary>
		/// Ereignis - Fortschritt beim Erstellen des Berichts.
		/// </summary>
		public event ProgressEventHandler Progress;

		#region constructor

		/// <summary>
		/// Initialisiert das Berichtssystem für einen Bericht des Dokuments.
		/// </summary>
		/// <param name="doc">das Anlagendokument</param>
		/// <param name="reportRow">die Berichtsdefinition</param>
		/// <param name="templateDir">Ordner der Berichtsvorlagen (bzw. der installierten Vorlagen)</param>
		/// <param name="reportDir">Ordner, in den die Berichte geschrieben werden</param>
		public ReportSystem(PlantDocument doc, PlantDocumentData.ReportRow reportRow, string templateDir, string reportDir)
		{
			m_plantDoc = doc;
			m_ReportRow = reportRow;
			m_TemplateDir = templateDir;
			m_ReportDir = reportDir;
		}

		#endregion

		#region public static methods

		/// <summary>
		/// Erzeugt eine Instanz der Berichtsklasse "Typ, Assembly", optional gefolgt von
		/// "|Prozessortyp, Assembly" (sonst der SyberixReportProcessor).
		/// </summary>
		public static PlantDocumentReport CreateReportInstance(string reportClass, string name, PlantDocument doc)
		{
			string[] classes = reportClass.Split(ProcessorSeparator);
			IReportProcessor processor;
			if (classes.Length > 1 && classes[1].Trim().Length > 0)
				processor = (IReportProcessor)Activator.CreateInstance(Type.GetType(classes[1].Trim(), true));
			else
				processor = new SyberixReportProcessor();

			Type reportType = Type.GetType(classes[0].Trim(), true);
			return (PlantDocumentReport)Activator.CreateInstance(reportType, name, Permissions.Current, doc, processor);
		}

		/// <summary>
		/// Gibt an, ob der Bericht eine Word-Vorlage (*.docx) über den WordXMLReportProcessor füllt.
		/// </summary>
		public static bool IsWordXmlReport(PlantDocumentData.ReportRow reportRow)
		{
			string[] classes = reportRow.ReportClass.Split(ProcessorSeparator);
			return classes.Length > 1 && classes[1].Trim().StartsWith(typeof(WordXMLReportProcessor).FullName + ",");
		}

		#endregion

		#region public methods

		/// <summary>
		/// Erstellt den Bericht im Standardformat im Berichtsordner und gibt den Dateinamen zurück.
		/// </summary>
		public string Publish()
		{
			PlantDocumentReport report = CreateReportInstance(m_ReportRow.ReportClass, m_ReportRow.Name, m_plantDoc);
			string fileName = FileSystem.BuildValidFileName(StringUtil.LimitLength(report.ReportName, 100, "~~~"));
			fileName = Path.Combine(m_ReportDir, fileName + "." + report.DefaultFormat.ToString());
			return Publish(report, report.DefaultFormat, FileSystem.GetUniqueFileName(fileName));
		}

		/// <summary>
		/// Erstellt den Bericht im angegebenen Format unter dem angegebenen Dateinamen und gibt den
		/// Dateinamen zurück.
		/// </summary>
		public string Publish(ReportFormat format, string fileName)
		{
			PlantDocumentReport report = CreateReportInstance(m_ReportRow.ReportClass, m_ReportRow.Name, m_plantDoc);
			return Publish(report, format, fileName);
		}

		/// <summary>
		/// Speichert die Vorlagendatei als installierte Vorlage (Quelle "Datenbank") in der
		/// Berichtsdefinition.
		/// </summary>
		public void InstallReport(string templateFile)
		{
			m_ReportRow.TemplateData = File.ReadAllBytes(templateFile);
			m_ReportRow.TemplateSource = TemplateSourceDatabase;
			DeleteInstalledTemplate();
		}

		/// <summary>
		/// Entfernt die installierte Vorlage aus der Berichtsdefinition und deren lokale Kopie.
		/// </summary>
		public void UnInstallReport()
		{
			m_ReportRow.SetTemplateDataNull();
			DeleteInstalledTemplate();
		}

		/// <summary>
		/// Löscht die lokale Kopie der installierten Vorlage, damit sie beim nächsten Erstellen
		/// neu aus der Datenbank geschrieben wird.
		/// </summary>
		public void DeleteInstalledTemplate()
		{
			string file = GetInstalledTemplateFile();
			if (File.Exists(file))
				File.Delete(file);
		}

		#endregion

		#region private methods

		private string Publish(PlantDocumentReport report, ReportFormat format, string fileName)
		{
			report.Progress += new ProgressEventHandler(OnReportProgress);
			try
			{
				report.BuildReport(GetTemplateFile());
				FireProgress(String.Format("Bericht '{0}' speichern ...", Path.GetFileName(fileName)), 1);
				report.Publish(fileName, format);
			}
			finally
			{
				report.Progress -= new ProgressEventHandler(OnReportProgress);
			}
			return fileName;
		}

		/// <summary>
		/// Vorlage aus dem Vorlagenordner; eine installierte Vorlage wird dort zuerst aus der
		/// Datenbank abgelegt, falls es sie noch nicht gibt.
		/// </summary>
		private string GetTemplateFile()
		{
			if (m_ReportRow.TemplateSource.Trim() != TemplateSourceDatabase)
				return Path.Combine(m_TemplateDir, m_ReportRow.TemplateFile);

			string file = GetInstalledTemplateFile();
			if (!File.Exists(file))
			{
				if (m_ReportRow.IsTemplateDataNull())
					new PlantSystem(Permissions.Current).LoadReportTemplateData(m_plantDoc.SourcePath, m_plantDoc.Key, m_ReportRow);
				if (m_ReportRow.IsTemplateDataNull())
					throw new FileNotFoundException(String.Format("Die Berichtsvorlage '{0}' ist nicht installiert.", m_ReportRow.Name), file);
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, m_ReportRow.TemplateData);
			}
			return file;
		}

		/// <summary>
		/// Lokale Kopie einer installierten Vorlage: je Anlage und Bericht ein Ordner.
		/// </summary>
		private string GetInstalledTemplateFile()
		{
			string dir = Path.Combine(Path.Combine(m_TemplateDir, m_plantDoc.Key.ToString()), m_ReportRow.ReportKey);
			return Path.Combine(dir, Path.GetFileName(m_ReportRow.TemplateFile));
		}

		private void OnReportProgress(object sender, ProgressEventArgs e)
		{
			if (Progress != null)
				Progress(this, e);
		}

		private void FireProgress(string msg, float progress)
		{
			if (Progress != null)
				Progress(this, new ProgressEventArgs(msg, progress));
		}

		#endregion
	}
}
