using System;
using System.Diagnostics.CodeAnalysis;

using Melleren.Common;
using Melleren.DataAccess.SqlServer;
using Melleren.DataAccess.SqlServerCe;
using Melleren.Framework;
using System.Runtime.CompilerServices;

namespace Melleren.DataAccess
{
    /// <summary>
    /// Abstrakte Basisklasse für Datenbankschnittstellen
    /// </summary>
    public abstract class DataAccessBase
    {
        #region Fields

        private string connectionString;
        private bool overwriteChanges;

        #endregion

        #region Properties

        /// <summary>
        /// Definiert den Connectionstring für diese Instanz
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Definiert ob Werte überschrieben sollen oder nicht
        /// </summary>
        public bool OverwriteChanges
        {
            get { return overwriteChanges; }
            set { overwriteChanges = value; }
        }

        #endregion

        /// <summary>
        /// Fragt die Datenbankversion ab.
        /// </summary>
        public abstract DbVersionInfo QueryDbVesion();

        /// <summary>
        /// Fragt die Metainformationen Datenbank.
        /// </summary>
        public abstract DbMetaInfo QueryDbMetaInfo();

        //=============================================
        #region LoadPlantSchema, SavePlantSchema

        /// <summary>
        /// Lasst ein Anlagen-Schema
        /// </summary>
        public abstract void LoadPlantSchema(PlantDocumentData data, Guid plantGuid);

        /// <summary>
        /// Speichert die Änderungen an einem Anlagen-Schema in der Datenbank.
        /// </summary>
        public abstract void SavePlantSchema(PlantDocumentData data);

        #endregion

        //=============================================
        #region LoadRecordedValues 

        /// <summary>
        /// Lasst die Messwerten in der Zeitperiode in ein PlantDocumentData
        /// </summary>
        public abstract void LoadRecordedValues(PlantDocumentData data, int periodId);

        /// <summary>
        /// Lasst die Messwerten in der Zeitperiode in ein PlantDocumentData
        /// </summary>
        public abstract void LoadRecordedValues(PlantDocumentData data, DateTime firstDay, 
            DateTime lastDay);

        /// <summary>
        /// Lasst die Messwerten in der Zeitperiode in ein RecValueDataTable.
        /// </summary>
        /// <param name="plantGuid">Der Primärschlüssel einer Anlage</param>
        /// <param name="vBase">Die gewünschte Zeitbasis, Time, Day, oder Month</param>
        public abstract PlantDocumentData.RecValueDataTable 
            LoadRecordedValues(Guid plantGuid, DateTime firstDay, DateTime lastDay, ValueBase vBase);

        /// <summary>
        /// Lasst die Messwerten in der Zeitperiode in ein RecValueDataTable.
        /// </summary>
        /// <param name="plantGuid">Der Primärschlüssel einer Anlage</param>
        /// <param name="vBase">Die gewünschte Zeitbasis, Time, Day, oder Month</param>
        /// <param name="paramKey">Der Parametername im Format META.PARAM</param>
        public abstract PlantDocumentData.RecValueDataTable LoadRecordedValuesByParamKey(Guid plantGuid, 
            DateTime firstDay, DateTime lastDay, ValueBase vBase, string paramKey);

        /// <summary>
        /// Aktualisiert die Tabelle Parmeter, indem die Paramter in den OpStates aktualisiert werden.
        /// </summary>
        public abstract void UpdateOperationStateParams(Guid plantGuid);

        #endregion

        //=============================================
        #region SaveRecordedValues, DeleteRecValues

        /// <summary>
        /// Updated die Messwerten 
        /// </summary>
        public abstract void SaveRecordedValues(PlantDocumentData data);

        /// <summary>
        /// Speichert die Messwerten einer Anlage aus einem RecValueDataTable
        /// </summary>
        public abstract void SaveRecordedValues(Guid plantGuid, PlantDocumentData.RecValueDataTable table);

        /// <summary>
        /// Löscht alle Messwerten 
        /// </summary>
        public abstract void DeleteRecValues(Guid plantGuid);

        /// <summary>
        /// Löscht die Messwerten in der Zeitperiode
        /// </summary>
        public abstract void DeleteRecValues(Guid plantGuid, DateTime firstDay, DateTime lastDay);

        /// <summary>
        /// Lest das bis zu diesem Tag abgesperrte Datum.
        /// </summary>
        public abstract DateTime GetRecValuesLockedDate(Guid plantGuid);

        /// <summary>
        /// Speichert das bis zu diesem Tag abgesperrte Datum.
        /// </summary>
        public abstract void SetRecValuesLockedDate(Guid plantGuid, DateTime dt);
        #endregion

        //=============================================
        #region ImportRecValues )

        /// <summary>
        /// delete current RecValues of plant and imports new ones given 
        /// in dtRecValues.
        /// </summary>
        public abstract void ImportRecValues(PlantDocumentData.RecValueDataTable dtRecValues, Guid plantGuid);
        #endregion

        //=============================================
        #region LoadProtocols, SaveProtocols

        /// <summary>
        /// Lädt alle Protokollelemente
        /// </summary>
        public abstract void LoadProtocols(PlantDocumentData data);

        /// <summary>
        /// Speichert geänderte Protokollelemente
        /// </summary>
        public abstract void SaveProtocols(PlantDocumentData data);

        /// <summary>
        /// Nimmt ein neues Anlagenprotokoll in der Datenbank auf.
        /// pType kann einer dieser Werte sein PROTOCOL_USERDEF,  PROTOCOL_WAITIME,
        /// PROTOCOL_RECCALC, PROTOCOL_AVERAGECALC. Vollständige Werte sind in Melleren.Common
        /// definiert.
        /// </summary>
        /// <param name="plantGuid">Die Anlagennummer.</param>
        /// <param name="pType">Eine Kurzbezeichnung dür den Protokollstyp.</param>
        /// <param name="dt">Ausführungszeitpunkt.</param>
        /// <param name="first">Erster Tag des betroffenen Zeitbereichs oder DateTime.MinValue.</param>
        /// <param name="last">Letzter Tag des betroffenen Zeitbereichs oder DateTime.MinValue.</param>
        /// <param name="recCount">Anzahl der gänderten Datensätze.</param>
        public abstract void AddProtocol(Guid plantGuid, string pType, DateTime dt, DateTime first,
            DateTime last, int recCount, string sProtocol, string sUserInfo);

        #endregion

        //=============================================
        #region LoadReportTemplateData

        /// <summary>
        /// Lädt das Reportvorlagen-Datenobjekt 
        /// </summary>
        public abstract void LoadReportTemplateData(PlantDocumentData.ReportRow reportRow, Guid plantGuid);

        /// <summary>
        /// Lädt die noch nicht geladenen Reportvorlagen.
        /// </summary>
        public void LoadReportTemplateData(PlantDocumentData data)
        {
            // Only a single plant row identifies the plant; with zero or several rows no templates
            // are loaded and the method returns after the warning.
            if (data.Plant.Rows.Count != 1)
            {
                FWTrace.TraceWarning("Das Dokument muss genau einen [PlantRow] Datensatz haben!");
                return;
            }

            // All reports in the document are loaded for this one plant, so reports of another
            // plant must not be mixed into the same document.
            Guid plantGuid = data.Plant[0].PlantGuid;
            foreach (PlantDocumentData.ReportRow reportRow in data.Report)
            {
                // Only reports whose template data is still null are fetched, so calling this
                // again does not reload templates already present.
                if (reportRow.IsTemplateDataNull())
                {
                    this.LoadReportTemplateData(reportRow, plantGuid);                        
                }
            }
        }

        #endregion

        //=============================================
        #region RunDatabaseScript, GetPlantList, DeletePlant, CreateSchema

        /// <summary>
        /// Führt ein Datenbankskript aus.
        /// </summary>
        public abstract string RunDatabaseScript(string script);

        /// <summary>
        /// Lade Anlagenliste.
        /// </summary>
        public abstract PlantListDictionary GetPlantList();


        public abstract void DeletePlant(Guid plantGuid);

        /// <summary>
        /// Erzeugt das Datenbankschema.
        /// </summary>
        public abstract void CreateSchema();
        #endregion

        //=============================================
        #region Events

        /// <summary>
        /// Die Schnittstelle bietet die Möglichkeit Status-Infos in einer Benutzeroberfläche
        /// zu bedienen.
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// Löst das Progress-Ereignis aus. Liefert false, wenn abgebrochen werden soll.
        /// </summary>
        internal bool FireProgress(string msg, float progress)
        {
            // With no subscriber the operation always continues, so callers never see a cancel
            // unless a handler sets Cancel.
            if (Progress == null)
            {
                return true;
            }

            ProgressEventArgs e = new ProgressEventArgs(msg, progress);
            Progress(this, e);
            // Returns false when a handler set Cancel; callers are expected to stop their loop on
            // false.
            return !e.Cancel;
        }

        #endregion

        #region Sonstige Funktionen 

        /// <summary>
        /// Lasst alle Messwerten ohne Einschränkung der Zeitperiode in ein PlantDocumentData.
        /// </summary>
        public void LoadRecordedValues(PlantDocumentData data)
        {
            // MinValue and MaxValue make the period unbounded, so every recorded value of the
            // plant is loaded.
            LoadRecordedValues(data, DateTime.MinValue, DateTime.MaxValue);
        }



        #endregion

        #region Factory-Methods

        /// <summary>
        /// Erzeugt eine neue DataAccess-Komponente auf Basis eines Datenquellenobjekts
        /// </summary>
        public static DataAccessBase GetDataAccessLayer(DataSourcePath sourcePath, bool checkVersion)
        {            
            DataAccessBase da = null;
            // Source types other than SqlServer and SqlServerCe leave da null, and null is
            // returned without a version check.
            if (sourcePath.SourceType == DataSourceType.SqlServer)
            {
                da = new SqlDataAccess(sourcePath.Connection);
            }            
            else if (sourcePath.SourceType == DataSourceType.SqlServerCe)
            {
                da = new SqlCeDataAccess(sourcePath.Connection);
            }

            // The version check opens a query against the database, so passing false lets callers
            // reach databases of a wrong version, as GetDbVersion and GetDbMetaInfo do.
            if (checkVersion && da != null)
            {
                CheckDbVersion(da);
            }

            return da;
        }

        /// <summary>
        /// Defaults to checking the version, so this overload throws ApplicationException on a
        /// mismatched database.
        /// </summary>
        public static DataAccessBase GetDataAccessLayer(DataSourcePath sourcePath)
        {
            return GetDataAccessLayer(sourcePath, true);
        }

        public static DbVersionInfo GetDbVersion(DataSourcePath sourcePath)
        {
            // No version check here, because reading the version of a mismatched database must
            // still work.
            DataAccessBase da = GetDataAccessLayer(sourcePath, false);
            if (da != null)
            {
                return da.QueryDbVesion();
            }

            // An unknown source type yields version 0.0.0 instead of null.
            return new DbVersionInfo(0, 0, 0);
        }

        public static DbMetaInfo GetDbMetaInfo(DataSourcePath sourcePath)
        {
            DataAccessBase da = GetDataAccessLayer(sourcePath, false);
            if (da != null)
            {
                return da.QueryDbMetaInfo();
            }

            // An unknown source type yields "?" with zero size and zero maximum instead of null.
            return new DbMetaInfo("?", 0d, 0d);
        }


        private static void CheckDbVersion(DataAccessBase da)
        {
            DbVersionInfo curvers = da.QueryDbVesion();
            DbVersionInfo reqvers = PlantDocumentData.RequiredDbVersion;
            // Major and minor must match exactly, while the release may be equal or newer;
            // required 2.1.5 accepts 2.1.5 and 2.1.7 but rejects 2.1.4 and 2.2.0.
            if (curvers.MajorVersion != reqvers.MajorVersion ||
                curvers.MinorVersion != reqvers.MinorVersion ||
                curvers.Release < reqvers.Release)
            {
                throw new ApplicationException(String.Format(
                    "Falsche Datenbankversion {0}. Es wird zumindest die Version {1} benötigt!",
                    curvers, reqvers));
            }
        }

        #endregion

        /// <summary>
        /// Schaltet das Ausführen von UPDATE und DELETE Funktionen ab.
        /// </summary>
        public static bool ReadOnly = false;

        /// <summary>
        /// Marker text used as a row error to flag a record that was skipped because it lies in the
        /// locked period.
        /// </summary>
        public static string RowErrorSkipedLockedRecord = "RowErrorSkipedLockedRecord";

    }


}
