#region Using-Direktiven
using System;

using Melleren.Common;
using static Melleren.Common.PlantDocumentData;
using Melleren.Facade;
using Melleren.Facade.ImportExport;
using Melleren.Framework;
# endregion

namespace Melleren.DataExchange.Database
{
	internal abstract class Import : IImport
	{
		#region Variables

		/// <summary>
		///		Ereignis das bei fortschritt des Schnittstellenvorgangs ausgelöst wird
		/// </summary>
		private ProgressEventHandler m_Progress;

		/// <summary>
		/// Die Konfigurationsparameter dieser Schnittstelle
		/// </summary>
		internal ImportConfigData m_Config = new ImportConfigData();

		/// <summary>
		/// Ob diese Instanz der Schnittstelle initialisiert wurde
		/// </summary>
		private bool m_bIsInitialized = false;

		/// <summary>
		/// Das Anlagendokument bei dem die Schnittstelle angewendet werden soll
		/// </summary>
		internal PlantDocument	m_PlantDoc;

		/// <summary>
		/// Der Datensatz mit den Importdefinitionsdaten
		/// </summary>
		internal ImportDefinitionRow	m_ImportDefRow;

		/// <summary>
		/// Das Ergebnis des Imports
		/// </summary>
		protected ImportResult	m_Result = new ImportResult();
		#endregion

		#region Protected Constants
		/// <summary>
		/// Die 'minimum" Zeit die beim Import angenommen wird
		/// </summary>
		protected static DateTime	ImportDateMin = new DateTime(1900, 1, 1, 0, 0, 0);
		/// <summary>
		/// Die 'maximum" Zeit die beim Import angenommen wird
		/// </summary>
		protected static DateTime	ImportDateMax = new DateTime(3999, 12, 31, 11, 59, 59);
		#endregion

		#region Implementable
		#region Conffiguration
		/// <summary>
		/// Holt die vom Import unterstützten Datei-Erweiterungen
		/// </summary>
		internal abstract string SupportedFileExtensions
		{
			get;
		}
		/// <summary>
		/// Ob diese Eigenschaft eine Konfigurationszeichenkette hat
		/// </summary>
		internal abstract bool HasConfigString
		{
			get;
		}

		/// <summary>
		/// Holt den Namen der Importschnittstelle
		/// </summary>
		internal abstract string Name
		{
			get;
		}

		/// <summary>
		/// Holt die Beschreibung der Importschnittstelle
		/// </summary>
		internal abstract string Description
		{
			get;
		}
		#endregion
		/// <summary>
		/// Fragt die Messwert-Daten von der Datenquelle ab
		/// </summary>
		/// <param name="period">die Periode für die die Daten abzufragen sind</param>
		/// <param name="data">Die Tabelle in die die MEsswerte eingetragen werden sollen</param>
		internal abstract void QueryData(Period period, RecValueDataTable data);
		#endregion


		#region Private methods
		/// <summary>
		/// Initialisiert diese Instanz für den aktuellen Import.
		/// Es muss ein Anlagendokument übergeben werden.
		/// Andernfalls wird eine Ausnahme 'ArgumentNullException' ausgelöst.
		/// </summary>
		/// <param name="doc">das Anlagendokument</param>
		/// <param name="importDefRow">Der Datensatz mit den Importdefinitionen, aus dein diese Instanz den Status herstellen soll</param>
		/// <returns>Bool, ob die Initialisierung erfolgreich ist</returns>
		private bool Init (PlantDocument doc, ImportDefinitionRow importDefRow)
		{
			if (doc==null)
			{
				throw new ArgumentNullException("doc", "Es muss ein Anlagendokument übergeben werden!");
			}
			if (importDefRow==null)
			{
				throw new ArgumentNullException("importDefRow", "Es muss ein Datensatz mit den Importdefinitionen übergeben werden!");
			}
			m_PlantDoc = doc;
			m_ImportDefRow = importDefRow;
			// A missing stored configuration and a null byte array both lead to defaults, so Init
			// never leaves m_Config unset.
			if (m_ImportDefRow.IsConfigNull())
			{
				// Wenn es keine Konfigurationsdaten gibt, dann Defauls anwenden
				m_Config.ApplyConfigDefaults();
			}
			else
			{
				// Wenn es Konfigurationsdaten gibt, dann Objekt aus den serialisierten Daten erstellen
				DeSerializeConfig(m_ImportDefRow.Config);
			}
			// Only reached after both arguments were validated; QueryRecValues and
			// ShowConfigDialog refuse to run until this flag is set.
			m_bIsInitialized = true;
			return m_bIsInitialized;
		}

		#region Serialization
		/// <summary>
		/// Serialisiert die Konfigurationsdaten dieser Schnittstelle
		/// </summary>
		/// <returns>die Konfigurationsdaten serialisiert als Bytes</returns>
		internal byte[] SerializeConfig()
		{
			byte[] serStream = null;
			try
			{
				using (System.IO.MemoryStream mStrm = new System.IO.MemoryStream())
				{
					m_Config.WriteXml(mStrm);
					serStream = mStrm.ToArray();
					mStrm.Close();
				}
			}
			catch(Exception ex)
			{
				FWTrace.TraceException(ex, "Fehler beim Serialisieren der Importkonfiguration.");
			}
			// Null signals a serialization failure; SaveConfig relies on this to leave the stored
			// configuration untouched.
			return serStream;
		}

		/// <summary>
		/// Deserialisiert die Konfigurationsdaten
		/// </summary>
		/// <param name="config">Serialisierte Konfigurationsdaten</param>
		internal void DeSerializeConfig(byte[] config)
		{
			if (config==null)
			{
				// Wenn es keine Daten gibt, dann Defauls anwenden
				m_Config.ApplyConfigDefaults();
			}
			else
			{
				// Wenn es Konfigurationsdaten gibt, dann Objekt aus den serialisierten Daten erstellen
				try
				{
					using (System.IO.MemoryStream mStrm = new System.IO.MemoryStream(config))
					{
						// Cleared before ReadXml so rows from an earlier configuration are not
						// merged with the loaded ones.
						m_Config.Clear();
						m_Config.ReadXml(mStrm);
						mStrm.Close();
					}
				}
				catch(Exception ex)
				{
					FWTrace.TraceException(ex, "Fehler beim Erstellen der Importkonfiguration aus den serialisierten Daten.");
					// A corrupt or unreadable configuration falls back to defaults instead of
					// failing Init, so the import stays usable but the stored settings are
					// ignored.
					m_Config.ApplyConfigDefaults();
				}
			}
		}
		#endregion


		/// <summary>
		/// Zeigt den Dialog zum Konfigurieren des Imports an.
		/// Setzt zuvor voraus, dass diese Instanz initialisiert wurde.
		/// </summary>
		private void ShowConfigDialog(PlantDocument doc, object owner)
		{
			if (!m_bIsInitialized)
			{
				throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'ShowConfigDialog()' aufgerufen werden kann!");
			}
			using(ImportConfigForm dlg = new ImportConfigForm(this))
			{
				// The dialog is only parented when the owner is a window; any other owner,
				// including null, shows it without a parent.
				if (owner is System.Windows.Forms.IWin32Window) 
				{
					dlg.ShowDialog((System.Windows.Forms.IWin32Window)owner);
				}
				else
				{
					dlg.ShowDialog();
				}
			}
		}


		internal bool SaveConfig()
		{
			byte[]	data = SerializeConfig();
			// On a failed serialization the definition row keeps its previous Config bytes.
			if (data==null) return false;
			m_ImportDefRow.Config = data;
			return true;
		}

		/// <summary>
		/// Führt den eigentlichen Daten Import in je nach dem angegebenen 
		/// Parameter auch nur einen Test-Import aus.
		/// Dabei müssen sämtliche Messwert-Daten von der Datenquelle 
		/// abgefragt werden.
		/// Informations- und Fehlermeldungen sind zu dokumentieren.
		/// Setzt zuvor voraus, dass diese Instanz initialisiert wurde.
		/// </summary>
		/// <param name="period">die Periode für die die Messwert zu importieren sind</param>
		/// <param name="data">Hier müssen die abgefragten Daten eingetragen werden.</param>
		private ImportResult QueryRecValues(Period period, RecValueDataTable data)
		{
			if (!m_bIsInitialized)
			{
				throw new InvalidOperationException("Die Schnittstelle muss initialisiert werden bevor die Methode 'Import(bool bImport)' aufgrufen werden kann!");
			}
			if (data==null)
			{
				throw new ArgumentException("Die Tabelle darf nicht null sein.", "data");
			}
			// A fresh result per query, so messages and counts from an earlier run on this
			// instance never leak into this one. AddLog writes into this object, so it must be
			// replaced before any logging.
			m_Result = new ImportResult();

			// The caller's table is emptied first; RecordsImported therefore counts only rows from
			// this query.
			data.Clear();

			try
			{
				// Clamps the requested period to the configured MinDate..MaxDate before querying.
				// Example: request 1.1.2020–31.12.2020 with MinDate 1.3.2020 gives
				// 1.3.2020–31.12.2020. If the request lies wholly outside the range, First can end
				// up after Last; no check is made for that here.
				Period subPeriod = new Period(period.First<m_Config.MinDate ? m_Config.MinDate : period.First, period.Last>m_Config.MaxDate ? m_Config.MaxDate : period.Last);

				// Daten von der Datenquelle abfragen!
				QueryData(subPeriod, data);
			}
			catch(Exception ex)
			{
				ExceptionInfo ei = new ExceptionInfo(ex);
				AddLog(MessageLevel.Error, "Der Import wurde wegen einer Ausnahme abgebrochen!{0}{1}", Environment.NewLine, ei.ToString());
				// Set after AddLog, because AddLog only raises the code to ErrorsOccured; Failed
				// must overwrite that and is never downgraded later.
				m_Result.ResultCode = ResultCode.Failed;
			}

			// Runs even after an exception, so rows that QueryData added before failing are still
			// counted in RecordsImported while ResultCode stays Failed.
			m_Result.RecordsImported += data.Rows.Count;
			
			return m_Result;
		}
		#endregion


		#region Helper methods
		/// <summary>
		/// Prüft, ob der übergebene Parameter vom Typ Text ist.
		/// </summary>
		/// <param name="paramRow">der Datensatz des Parameters</param>
		/// <returns>Bool, ob der Parameter ein Textparameter ist</returns>
		protected bool IsTextCol(ParamRow paramRow)
		{
			// Compares against the full .NET type name exactly, so a differently spelled or cased
			// type name is not treated as text.
			return !paramRow.IsParamTypeNull() && paramRow.ParamType == "System.String";
		}

		#region Conversion function for numeric values
		/// <summary>
		/// prüft ob das übergebene Objekt ein NULL-Wert darstellt.
		/// Also wenn es null, DbNull.Value oder ein leerer String ist.
		/// </summary>
		/// <param name="o">das zu überprüfenden Objekt</param>
		/// <returns>Bool, Ob das übergebene Objekt ein Nullwert ist.</returns>
		protected bool IsNullValue(object o)
		{
			if (o == null || o == DBNull.Value)
			{
				return true;
			}
			// Only an empty string counts as null; whitespace-only text is treated as a value.
			if ((o is string) && ((string)o).Length<1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Konvertiert ein übergebenes Objekt in einens double-Wert.
		/// Falls es kein numerischer Datentyp ist,
		/// wird versucht einen using Parse() aus einem String double
		/// Wert zu erzeugen.
		/// Ist es nicht möglich wird NaN (not a number) zurückgeliefert.
		/// </summary>
		/// <param name="oValue">das zu konvertierende Objekt</param>
		/// <returns>double-Wert nach der Konvertierung</returns>
		protected double ConvertToDouble(object oValue)
		{
			if (oValue == null || oValue == ((object)(System.DBNull.Value)))
			{
				return Double.NaN;
			}
			double	lfValue;
			// Any object is parsed via its ToString with the current culture, so a decimal comma
			// or point is read according to that culture; unparsable text yields NaN rather than
			// an exception.
			if (Double.TryParse(oValue.ToString(), out lfValue))
			{
				return lfValue;
			}
			return double.NaN;
		}

		/// <summary>
		/// Konvertiert ein übergebenes Objekt in ein DateTime-Wert.
		/// Falls es kein zeitlicher Datentyp ist,
		/// wird versucht einen using Parse() aus einem String DateTime
		/// Wert zu erzeugen.
		/// Ist es nicht möglich wird DateTime.MinValue zurückgeliefert.
		/// </summary>
		/// <param name="o">das zu konvertierende Objekt</param>
		/// <returns>DateTime-Wert nach der Konvertierung</returns>
		protected DateTime ConvertToDay(object o)
		{
			if (o == null || o == ((object)(System.DBNull.Value)))
			{
				return DateTime.MinValue;
			}
			// The time of day is dropped in every successful path, so callers always get midnight
			// of the day.
			if (o is DateTime)
			{
				return ((DateTime)o).Date;
			}
			if (o is string)
			{
				// wir versuchens player mit einem numerischen Wert
				string		s = (string)o;
				DateTime	time;
				// Text is first parsed as a date; only if that fails is it read as an OLE
				// Automation number, e.g. "2.5" becomes 1.1.1900 12:00 and is then cut to
				// 1.1.1900.
				if (DateTime.TryParse(s, out time))
				{
					return time.Date;
				}
				time = ConvertToOADate(s);
				if (time != DateTime.MinValue)
				{
					return time.Date;
				}
			}
			// DateTime.MinValue marks "no date" for null, DBNull, unparsable text and unsupported
			// types alike, so callers cannot tell these apart.
			return DateTime.MinValue;
		}

		/// <summary>
		/// Konvertiert ein übergebenes Objekt in einens String.
		/// Falls es kein String ist,
		/// wird versucht einen using ToString() aus dem übergebenen
		/// Objekt String-Wert zu erzeugen.
		/// Ist es nicht möglich wird null zurückgeliefert.
		/// </summary>
		/// <param name="oValue">das zu konvertierende Objekt</param>
		/// <returns>String-Wert nach der Konvertierung</returns>
		protected string ConvertToString(object oValue)
		{
			if (oValue == null || oValue == ((object)(System.DBNull.Value)))
			{
				return null;
			}
			return oValue.ToString();
		}

		/// <summary>
		/// Konvertiert ein DateTime-Wert aus einem OleAutomationDatum, das
		/// in diesem Fall als String ausgedrückt ist.
		/// Ist eine Konvertierung nicht möglich dann wird DateTime.MinValue zurückgleifert.
		/// </summary>
		/// <param name="s">das zu konvertierende Objekt</param>
		/// <returns>DateTime-Wert nach der Konvertierung</returns>
		protected DateTime ConvertToOADate(string s)
		{
			double	lfValue;
			if (Double.TryParse(s, out lfValue))
			{
				try
				{
					// FromOADate throws for numbers outside its supported range; that is swallowed
					// so such input yields DateTime.MinValue like any other unparsable text.
					return DateTime.FromOADate(lfValue);
				}
				catch
				{
				}
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Überprüft das übergebene Datum, ob es im gültigen Bereich
		/// liegt (sonst müßte der Datensatz verworfen werden).
		/// </summary>
		protected static DateTime AdjustImportDate(DateTime dt)
		{
			// Dates are clamped into ImportDateMin..ImportDateMax instead of rejected, so
			// out-of-range records are kept with a boundary date.
			if (dt<ImportDateMin)
			{
				return ImportDateMin;
			}
			if (dt>ImportDateMax)
			{
				return ImportDateMax;
			}
			return dt;
		}
		#endregion

		/// <summary>
		/// Hilfsfunktion die einen Ereignis für einen Meldungseintrag
		/// bei der Durchführung des Importvorgangs auslöst.
		/// </summary>
		/// <param name="level">die Meldungsstufe </param>
		/// <param name="format">der Text des Meldung, der das Format nach dem .NET-Framework-Standard haben kann</param>
		/// <param name="args">Hier können ein oder mehrere Parameter übergeben werden, deren Stellvertreter im Text mit den Platzhaltern{0},{1}, ... angegeben werden müssen</param>
		protected void AddLog(MessageLevel level, string format, params object[] args)
		{
			DataExchangeMessage	info = new DataExchangeMessage();
			// string.Format throws if format is null or references more arguments than given;
			// callers must match placeholders to args.
			info.Text = string.Format(format, args);
			info.Level = level;
			m_Result.Messages.Add(info);
			// Any level other than Information marks the result as having errors, but never
			// replaces Failed, so a hard failure stays visible after later warnings.
			if (level!=MessageLevel.Information)
			{
				if (m_Result.ResultCode!=ResultCode.Failed)
				{
					m_Result.ResultCode = ResultCode.ErrorsOccured;
				}
			}
		}

		/// <summary>
		/// Feuert ein Ereignis und meldet den Zwischenstand des Importvorgangs
		/// und den aktuellen Arbeitsschritt.
		/// Es wird der Zwischenstand zurück gelesen, wobei das Ereignishandling
		/// also die Fortschrittsmeldung auch abgebrochen werden kann.
		/// In diesem Fall wird 'false' zurück gegeben, ansonsten 'true'.
		/// </summary>
		/// <param name="msg">die einfache Meldung über den aktuellen Arbeitsschritt</param>
		/// <param name="progress">der Fortschrittszustand zwischen 0.0 und 1.0</param>
		/// <returns>der Operation wird normal fortgesetzt falls als Ergebnis true zurückgegeben wird</returns>
		protected bool FireProgress(string msg, float progress)
		{
			// With no subscriber the import always continues; cancellation is only possible
			// through a handler setting Cancel.
			if (m_Progress==null)
			{
				return true;
			}
			// Progress is clamped to 0..1 before reaching handlers. Example: 1.3 is reported as 1,
			// -0.2 as 0.
			if (progress<0)
			{
				progress=0;
			}
			else if (progress>1)
			{
				progress=1;
			}
			ProgressEventArgs	args = new ProgressEventArgs(msg, progress);
			m_Progress(this, args);
			// Returns false when any handler set Cancel; subclasses are expected to stop their
			// work when this returns false.
			return !args.Cancel;
		}
		#endregion

		#region IImport Member

		event ProgressEventHandler IImport.Progress
		{
			add
			{
				m_Progress += value;
			}
			remove
			{
				m_Progress -= value;
			}
		}



		string IImport.Name
		{
			get { return Name; }
		}

		string IImport.Description
		{
			get { return Description; }
		}

		bool IImport.Init(PlantDocument doc, ImportDefinitionRow importDefRow)
		{
			return Init(doc, importDefRow);
		}

		bool IImport.HasConfigDialog
		{
			get { return true; }
		}

		bool IImport.CanSelectDataSourceFile
		{
			get { return false; }
		}

		string IImport.DataSource
		{
			// This importer has no selectable data source; the value is always empty and
			// assignments are ignored.
			get { return string.Empty; }
			set { }
		}

		string IImport.DataSourceExtensions
		{
			get { return SupportedFileExtensions; }
		}

		ImportResult IImport.QueryRecValues(Period period, RecValueDataTable data)
		{
			return QueryRecValues(period, data);
		}

		void IImport.ShowConfigDialog(PlantDocument doc, object owner)
		{
			ShowConfigDialog(doc, owner);
		}
		#endregion

	}
}
