using System;
using System.Data.Common;
using System.IO;

using Melleren.Common;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;

namespace Melleren.DataExchange.Benchmarking
{
	public class ExportCsv : Melleren.Facade.ImportExport.IExport
	{
		#region IExportMotion-Implementierung

		#region IExport-Implementierung

		event Melleren.Common.ProgressEventHandler Melleren.Facade.ImportExport.IExport.Progress
		{
			add { m_Progress += value; }
			remove { m_Progress -= value; }
		}
		string Melleren.Facade.ImportExport.IExport.Name { get { return "CSV Export für Benchmarking"; } }
		string Melleren.Facade.ImportExport.IExport.Description { get { return "Implementierung des CSV-Exports von Bewegungsdaten für die Benchmarking Plattform."; } }

		bool Melleren.Facade.ImportExport.IExport.Init(Melleren.Facade.PlantDocument doc, Melleren.Common.PlantDocumentData.ExportDefinitionRow exportDefRow)
		{
			return Init(doc, exportDefRow);
		}

		///** IExport.DataDestination */
		string Melleren.Facade.ImportExport.IExport.DataDestination 
		{
			get { return m_Config.DefDataDest; } 
			set 
			{
				// The configuration is serialized into the definition row only when the path
				// actually changes.
				if (m_Config.DefDataDest != value)
				{
					m_Config.DefDataDest = value;
					SaveConfig();
				}
			} 
		}
		///** IExport.HasConfigDialog */
		bool Melleren.Facade.ImportExport.IExport.HasConfigDialog
		{
			get {return true;}
		}
		///** IExport.CanSelectDataDestinationFile */
		bool Melleren.Facade.ImportExport.IExport.CanSelectDataDestinationFile 
		{
			get {return true;}
		}
		///** IExport.DataSourceExtensions */
		string Melleren.Facade.ImportExport.IExport.DataSourceExtensions
		{
			get {return CsvFileExtensions;}
		}
		///** IExport.ExportRecValues() */
		Melleren.Facade.ImportExport.ExportResult Melleren.Facade.ImportExport.IExport.ExportRecValues()
		{
			return ExportRecValues();
		}
		///** IExport.ExportPeriod */
		Melleren.Facade.Period Melleren.Facade.ImportExport.IExport.ExportPeriod 
		{
			get {return m_ExportPeriod;}
		}
		///** IExport.ShowConfigDialog() */
		void Melleren.Facade.ImportExport.IExport.ShowConfigDialog(Melleren.Facade.PlantDocument doc, object owner)
		{
			ShowConfigDialog(doc, owner);
		}
		#endregion
		#endregion //IExportMotion-Implementierung

		#region private/internal Members

		private const string CsvFileExtensions = "CSV";			/* Exportierbare Dateien */
		private const string Seperator = ";";								/* Trennzeichen zwischen den Feldern */
		private Melleren.Common.ProgressEventHandler m_Progress;
		
        internal ExportCsvConfigData m_Config = new ExportCsvConfigData();/* CSV-Export-Konfiguration */
		internal Melleren.Facade.PlantDocument m_PlantDoc;
		internal Melleren.Common.PlantDocumentData.ExportDefinitionRow m_ExportDefRow;
        private Melleren.Facade.Period m_ExportPeriod = new Melleren.Facade.Period();/* Exportperiode */
		private Melleren.Facade.ImportExport.ExportResult m_Result = new ExportResult();/* Exportstatus */
		private bool m_bIsInitialized = false;
		private float m_fProgress = 0f;
		/// <summary>
		/// Wird für die Evaluierung von Makrotext-Ausdrücken verwendet.
		/// </summary>
		private Melleren.Facade.MacroText m_MacroText;
        ///*
        // * Interne Methoden
        // */

        //// Initialisiert das Exportmodul.
        private bool Init(Melleren.Facade.PlantDocument doc, PlantDocumentData.ExportDefinitionRow exportDefRow)
		{
			// Vaildierung
			if (doc == null)
				throw new ArgumentNullException("doc", "Es muss ein Anlagendokument übergeben werden!");
			if (exportDefRow == null)
				throw new ArgumentNullException("exportDefRow", "Es muss ein Datensatz mit den Exportdefinitionen übergeben werden!");

			// Referenz auf Exportdokument speichern
			m_PlantDoc = doc;
			m_ExportDefRow = exportDefRow;
			m_MacroText = new Melleren.Facade.MacroText(doc);

			// Konfiguration initialisieren
			if (m_ExportDefRow.IsConfigNull())
				m_Config.ApplyConfigDefaults();
			else
				DeSerializeConfig(m_ExportDefRow.Config);
			
			// Exportierte Periode auf das 1. Jahr des zuletzt geladenen Istwertebildes legen
			m_ExportPeriod.First = m_PlantDoc.SelectedPeriodRow.FirstDay.Date;
			// Sicher gehen, das wirklich auf den 1. des Monats gesetzt wurde
			m_ExportPeriod.First = new DateTime(m_ExportPeriod.First.Year, m_ExportPeriod.First.Month, 1);
			// The period always spans exactly twelve months from the first of the selected month.
			// If the selected period starts in March of year N, First becomes 1 March N and Last
			// becomes 1 March N+1 minus one day, the last day of February N+1.
			m_ExportPeriod.Last = m_ExportPeriod.First.AddMonths(12).AddDays(-1);

			// ShowConfigDialog and ExportRecValues throw until this flag has been set.
			m_bIsInitialized = true;
			return m_bIsInitialized;
		}

		/// <summary>
		/// Serialisiert die aktuelle Konfiguration in ein Byte-Array.
		/// </summary>
		/// <returns>
		/// - Im Erfolgsfall die serialisierte Konfiguration
		/// - im Fehlerfall falls Fehler bezogen ein 'null'
		/// </returns>
		internal byte[] SerializeConfig()
		{
			// This stays null when serialization fails, and SaveConfig then leaves the row's
			// stored configuration unchanged.
			byte[] blobConfig = null;
			try
			{
				using (MemoryStream ms = new MemoryStream())
				{
					m_Config.WriteXml(ms);
					blobConfig = ms.ToArray();
					ms.Close();
				}
			}
			catch (Exception ex)
			{
				FWTrace.TraceException(ex, "Fehler beim serialisieren der Exportkonfiguration.");
			}
			return blobConfig;
		}
		/// <summary>
		/// Wandelt der als Byte-Array gegebenen Konfigurationsdaten.
		/// In der Exportkonfiguration um
		/// </summary>
		/// <param name="config">
		/// Konfiguration als Byte Array
		/// </param>
		internal void DeSerializeConfig(byte[] config)
		{
			// Ist die übergebenen Konfiguration leer -> Dann werden die Standardwerte verwendet
			if (config == null)
			{
				m_Config.ApplyConfigDefaults();
				return;
			}
			try
			{
				using (MemoryStream ms = new MemoryStream(config))
				{
					// Clear runs before ReadXml so that the stored rows replace the existing ones
					// instead of being merged with them.
					m_Config.Clear();
					m_Config.ReadXml(ms);
					ms.Close();
				}
			}
			catch (Exception ex)
			{
				FWTrace.TraceException(ex, "Fehler beim erstellen der Exportkonfiguration aus den serialisierten Daten.");
				// A configuration that cannot be read falls back to the defaults, so the export
				// stays usable.
				m_Config.ApplyConfigDefaults();
			}
		}
		/// <summary>
		/// Zeigt den Konfigurationsdialog an
		/// </summary>
		/// <param name="doc">Das Anlagendokument.</param>
		/// <param name="owner">Formular welches der Owner des Dialogfeldes sein soll.
		/// Kann auch <b>null</b> sein.
		/// </param>
		private void ShowConfigDialog(PlantDocument doc, object owner)
		{
			if (!m_bIsInitialized)
				throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'ShowConfigDialog()' aufgerufen werden kann!");
			using (ExportCsvConfigForm configDlg = new ExportCsvConfigForm(this))
			{
				if (owner is System.Windows.Forms.IWin32Window)
					configDlg.ShowDialog((System.Windows.Forms.IWin32Window)owner);
				else
					configDlg.ShowDialog();
			}
		}
		/// <summary>
		/// Speichert die aktuelle Konfiguration in die ExportDefinitionRow Klasse ab.
		/// </summary>
		/// <returns>
		/// true - im Erfolgsfall
		/// false - im Fehlerfall
		/// </returns>
		internal bool SaveConfig()
		{
			byte[] blobConfig = SerializeConfig();
			if (blobConfig == null)
				return false;
			m_ExportDefRow.Config = blobConfig;
			return true;
		}

		private ExportResult ExportRecValues()
		{
			// Geht nur wenn die Schnittstelle einmalig initialisiert wurde
			if (!m_bIsInitialized)
				throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'ExportRecValues()' aufgrufen werden kann!");

			// Exportiere Istwerte für das 1. Jahr des zuletz geladenenm Istwertbildes
			m_ExportPeriod.First = new DateTime(m_ExportPeriod.First.Year, m_ExportPeriod.First.Month, 1);
			m_ExportPeriod.Last = m_ExportPeriod.First.AddMonths(12).AddDays(-1);
			// Gültigkeit überprüfen
			if (m_ExportPeriod.First.AddMonths(12).AddDays(-1) != m_ExportPeriod.Last)
				throw new InvalidOperationException("Die ausgewählte Periode muss genau 12 Monate umfassen!");
			m_Result.FirstDayExported = m_ExportPeriod.First;
			m_Result.LastDayExported = m_ExportPeriod.Last;
			int Jahr = m_Result.FirstDayExported.Year;

			try
			{
				// Initialisieren  etc... 
				m_fProgress = 0;
				m_Result.RecordsExported = 0;

				// Exportieren
				float fSumMappingRows = m_Config.Mapping.Rows.Count;
				string BenchPlantId = m_Config.BenchPlantId.ToString();
				// StreamWriter overwrites an existing file at the destination path. A bad path
				// throws here and is reported through the catch below.
				using (TextWriter sw = new StreamWriter(m_Config.DefDataDest))
				{
					foreach (ExportCsvConfigData.MappingRow mappingRow in m_Config.Mapping.Rows)
					{
						// Den Fortschritt berechnen und Meldung ausgeben
						// Um das Programm nicht zu bremsen, den Fortschritt bloß in bestimmten Schritten melden
						m_fProgress = m_Result.RecordsExported / fSumMappingRows;
						// The event fires only on every tenth row, so a cancel request takes
						// effect at the next multiple of ten.
						if (m_Result.RecordsExported % 10 == 0)
							if (!FireProgress(string.Format("Exportiere Datensatz {0} ...", m_Result.RecordsExported+1), m_fProgress))
							{
								AddLog(MessageLevel.Error, "Der Export wurde abgebrochen!");
								// Rows written before the cancel stay in the file. The using block
								// still flushes and closes the writer.
								break;
							}

						// Wert berechnen
						sw.Write(mappingRow.BenchKey);
						sw.Write(Seperator);
						// All rows share the year of the period's first day, even when the period
						// runs into the next year. An expression that cannot be evaluated writes
						// an empty field, so the line still has four fields.
						sw.Write(EvalExpression(mappingRow, Jahr));
						sw.Write(Seperator);
						sw.Write(BenchPlantId);
						sw.Write(Seperator);
						sw.Write(Jahr.ToString());
						sw.Write(Environment.NewLine);
						m_Result.RecordsExported++;
					}
			} // using des TextWriters

			}
			catch (Exception ex)
			{
				ExceptionInfo exInfo = new ExceptionInfo(ex);
				AddLog(MessageLevel.Error, "Der Export wurde wegen einer Ausnahme abgebrochen!{0}{1}", Environment.NewLine, exInfo.ToString());
				// A failure part way through can leave a partially written file.
				m_Result.ResultCode = ResultCode.Error;
			}

			// Das war's Ergebnis zurückgeben
			return m_Result;
		}

		/// <summary>
		/// Wertet den Berechnungs-Ausdruck der angegebenen Mapping-Zeile aus.
		/// </summary>
		/// <param name="mappingRow">Die auszuwertende Mapping-Zeile</param>
		/// <param name="year">Das Jahr welches für den Export für diese Zeile herangezogen wird.</param>
		/// <returns>
		/// Den ausgewerteten Wert oder im Fehlerfalle <c>String.Empty</c>
		/// Zusaetzlich wird ein Eintrag im Log erstellt.
		/// </returns>
		private string EvalExpression(ExportCsvConfigData.MappingRow mappingRow, int year)
		{
			// Ausdruck extrahieren
			string strExpression = mappingRow.ParamExpression.Trim();
			// Leeren Ausdruck überprüfen
			if (strExpression.Length == 0)
			{
				string strError = "{0}: Es wurde kein Ausdruck zur Berechnung des Wertes angegeben!";
				AddLog(MessageLevel.Warning, strError, mappingRow.BenchKey);
				return string.Empty;
			}

			// Bei einem Monat grösser 12 -> Ausdruck wird als Makrotext Ausdruck ausgewertet
			if (mappingRow.Month > 12)
			{
				// Month values above 12 mark the expression as macro text, which is evaluated
				// without any period. Month values below 1 fall through to the recorded-value path
				// and then use the whole year in GetPeriod.
				string strValue = m_MacroText.Substitute(strExpression);
				double value;
				if (!double.TryParse(strValue, out value))
				{
					string strError = "{0}: Der Makrotext-Ausdruck '{1}' liefert den ungültigen Wert -> '{2}'!";
					AddLog(MessageLevel.Warning, strError, mappingRow.BenchKey, strExpression, strValue);
					return string.Empty;
				}
				// The "0.00" format follows the current culture, so the decimal separator may be a
				// comma. This does not clash with the ";" field separator.
				return value.ToString("0.00");
			}

			// Die zu exportierenden Datensätze holen
			RecordedValueTable recVal = new RecordedValueTable(m_PlantDoc);
			recVal.AddColumn(strExpression);
			DateTime First, Last;
			GetPeriod(mappingRow, year, out First, out Last);
			recVal.LoadRecordedValues(First, Last, ValueBase.None);
			// Only the first loaded row is used. A value that is not a double, including DBNull,
			// is logged and exported as an empty field.
			if (recVal.Rows.Count > 0)
			{
				// Eventuell in einen gültigen double-Wert umwandeln
				object objValue = recVal.Rows[0][strExpression];
				if (objValue is double)
					return ((double)objValue).ToString("0.00");
				string strError = "{0}: Der Ausdruck '{1}' liefert den ungültigen Wert -> '{2}'!";
				AddLog(MessageLevel.Warning, strError, mappingRow.BenchKey, strExpression, objValue.ToString());
				return string.Empty;
			}
			else
			{
				string strError = "{0}: Es konnten keine Datensätze für den Ausdruck '{1}' gefunden werden!";
				AddLog(MessageLevel.Warning, strError, mappingRow.BenchKey, strExpression);
				return string.Empty;
			}
		}

		/// <summary>
		/// A month from 1 to 12 selects that calendar month of the given year. Any other value
		/// selects the whole year.
		/// </summary>
		private void GetPeriod(ExportCsvConfigData.MappingRow mappingRow, int year, out DateTime first, out DateTime last)
		{
			// Ist der angegebene Monat ungültig -> Das ganze Jahr nehmen
			if (mappingRow.Month < 1 || mappingRow.Month > 12)
			{
				first = FWUtil.FirstDateInYear(year);
				last = FWUtil.LastDateInYear(year);
				return;
			}
			first = new DateTime(year, mappingRow.Month, 1);
			// DaysInMonth accounts for leap years, so February of a leap year ends on the 29th.
			last = new DateTime(year, mappingRow.Month, DateTime.DaysInMonth(year, mappingRow.Month));
		}

		/// <summary>
		/// Fügt einen neuen Eintrag in das Log hinzu.
		/// </summary>
		/// <param name="level">Art des Eintrages (Fehler, Warnung, Info)</param>
		/// <param name="format">Meldungstext. Hier können formatspezifizierende Platzhalter 
		/// für die folgenden Argumente enthalten sein.</param>
		/// <param name="args">Beliebige Anzahl von Argumenten.
		/// Diese Argumente werden für die im <i>format</i>-Parameter beschriebenen Platzhalter in den 
		/// Meldungstext eingebaut.</param>
		internal void AddLog(Melleren.Facade.MessageLevel level, string format, params object[] args)
		{
			DataExchangeMessage msg = new DataExchangeMessage();
			msg.Text = string.Format(format, args);
			msg.Level = level;
			this.m_Result.Messages.Add(msg);
			// Fehler oder Warnung setzt den Status...
			if ((level != Melleren.Facade.MessageLevel.Information)
				&& (this.m_Result.ResultCode != Melleren.Facade.ResultCode.Error))
				this.m_Result.ResultCode = Melleren.Facade.ResultCode.Warning;
		  // Every log entry is also sent as a progress message. A cancel returned from this call
		  // is ignored.
		  FireProgress(msg.ToString(), m_fProgress);
		}
		/// <summary>
		/// Generiert das <see cref="ProgressEvent">ProgressEvent</see>.
		/// </summary>
		/// <param name="msg">Ein Informationstext (kann auch <B>null</B> sein)</param>
		/// <param name="progress">Aktueller Fortschritt (erlaubte Werte von 0 bis 1).</param>
		/// <returns>
		/// - false: Wenn das Ereignis ein Abbruch ausgelöst hat
		/// - true: In alle anderen Fällen.</returns>
		private bool FireProgress(string msg, float progress)
		{
			// With no subscriber there is nobody to cancel, so the export always continues.
			if (m_Progress == null)
				return true;

			ProgressEventArgs args = new ProgressEventArgs(msg, progress);
			m_Progress(this, args);
			return !args.Cancel;
		}

		#endregion
	}
}
