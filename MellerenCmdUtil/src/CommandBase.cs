/*
 * Base class for the commands. Each subclass implements Execute and reaches shared resources
 * through members that are created on first access and cached in the private fields at the end.
 * Reading Document builds the chain Document, DataSourcePath, ConnectionString, and looks up the
 * plant by name when no PlantGuid is configured. The output helpers forward to Program, and
 * Dispose releases only the loaded document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melleren.Common;
using Melleren.Facade;
using Melleren.Framework;

namespace Melleren.Cmd.Util
{
    internal abstract class CommandBase : IDisposable
    {
        #region Public Methods (1) 

        public abstract ExitCodes Execute();

        #endregion Public Methods 
        #region Protected Properties (5) 

        /// <summary>
        /// This is static and returns the process-wide Permissions.Current on every read.
        /// </summary>
        protected static Permissions Perms
        {
            get { return Melleren.Facade.Permissions.Current; }
        }
        /// <summary>
        /// Gets the default connection string
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                // BuildConnectionString returns null for source types other than SqlServer and
                // SqlCe. A null result is not cached and is rebuilt on every read.
                if (_connectionString == null)
                    _connectionString = Program.AppConfig.BuildConnectionString();
                return _connectionString;
            }
        }
        protected DataSourcePath DataSourcePath
        {
            get
            {
                if (_dataSourcePath == null)
                {
                    _dataSourcePath = new DataSourcePath();
                    _dataSourcePath.SourceType = Program.AppConfig.DatabaseConnection.SourceType;
                    _dataSourcePath.Connection = ConnectionString;
                    _dataSourcePath.PlantGuid = Program.AppConfig.DatabaseConnection.PlantGuid;
                    // _dataSourcePath is already assigned at this point. QueryPlantGuid's own read
                    // of DataSourcePath therefore returns this same instance, still holding
                    // Guid.Empty, and uses it to list the plants instead of recursing.
                    if (_dataSourcePath.PlantGuid == Guid.Empty)
                        _dataSourcePath.PlantGuid = QueryPlantGuid();
                }
                return _dataSourcePath;
            }
        }

        /// <summary>
        /// The current time is read once, so all time tokens in one call agree. The CW tokens use
        /// the ISO week-numbering year, which can differ from "yyyy" for days around New Year.
        /// </summary>
        protected string ReplaceFileNameTokens(string input, Period period)
        {
            DateTime now = DateTime.Now;
            TokenReplacer replacer = new TokenReplacer(new Dictionary<string, string>() {
                {"first_yearCW", CalendarHelper.GetIsoYear(period.First).ToString()},
                {"last_yearCW", CalendarHelper.GetIsoYear(period.Last).ToString()},
                {"first_year", period.First.ToString("yyyy")},
                {"first_month", period.First.ToString("MM")},
                {"first_day", period.First.ToString("dd")},
                {"last_year", period.Last.ToString("yyyy")},
                {"last_month", period.Last.ToString("MM")},
                {"last_day", period.Last.ToString("dd")},
                {"year", now.ToString("yyyy")},
                {"month", now.ToString("MM")},
                {"day", now.ToString("dd")},
                {"hour", now.ToString("HH")},
                {"minute", now.ToString("mm")},
                {"second", now.ToString("ss")},
            });
            return replacer.Replace(input);
        }

        #endregion Protected Properties 
        #region Private Methods (2) 

        /// <summary>
        /// The configured name and each plant name are trimmed and compared case-sensitively under
        /// the current culture. One match returns its GUID, several matches throw with the count,
        /// and no match or an empty list throws not-found.
        /// </summary>
        private Guid QueryPlantGuid()
        {
            string plantName = Program.AppConfig.DatabaseConnection.PlantName ?? string.Empty;
            plantName = plantName.Trim();
            if (plantName.Length < 1)
                throw new ApplicationException("Wenn keine ID (PlantGuid) angegeben wird dann muss eine Anlagenbezeichnung (PlantName) angegeben werden!");
            PlantListDictionary list = PlantSystem.GetPlantList(DataSourcePath);
            if (list.Count > 0)
            {
                IEnumerable<Guid> query = (from item in list.Values
                                           where string.Equals(item.Name.Trim(), plantName, StringComparison.CurrentCulture)
                                           select item.PlantGuid);
                int count = query.Count();
                if (count == 1)
                    return query.First();
                else if (count > 1)
                    throw new ApplicationException(string.Format("Die Anlagenbezeichnung (PlantName) '{0}' ist nicht eindeutig! Es gibt {1} Anlagendokumente mit dieser Bezeichnung!", plantName, count));
            }
            throw new ApplicationException(string.Format("Das Anlagendokument mit der Bezeichnung '{0}' konnte nicht in der Datenbank gefunden werden!", plantName));
        }

        #endregion Private Methods 
        #region Protected Properties (5) 

        protected PlantSystem PlantSystem
        {
            get
            {
                // The plant system is created once with the current permissions and reused by
                // every later lookup.
                if (_plantSystem == null)
                    _plantSystem = new PlantSystem(Perms);
                return _plantSystem;
            }
        }

        protected PlantDocument Document
        {
            get
            {
                // The first access loads the document. This can throw from QueryPlantGuid when the
                // plant name is empty, ambiguous or unknown.
                if (_document == null)
                {
                    _document = new PlantDocument();
                    _document.Load(DataSourcePath);
                }
                return _document;
            }
        }

        #endregion Protected Properties 
        #region Protected Methods (5) 

        internal void ShowException(string message, Exception ex)
        {
            Program.ShowException(message, ex);
        }
        internal void ShowError(string message)
        {
            Program.ShowError(message);
        }

        internal void ShowWarning(string message)
        {
            Program.ShowWarning(message);
        }

        internal void ShowInfo(string message)
        {
            Program.ShowInfo(message);
        }

        internal void Write(string message)
        {
            Program.Write(message);
        }

        internal void WriteLine(string message)
        {
            Program.WriteLine(message);
        }

        #endregion Protected Methods 
        #region IDisposable Members

        /// <summary>
        /// Only the document is disposed, and only if it was ever loaded.
        /// </summary>
        public void Dispose()
        {
            if (_document != null)
                _document.Dispose();
        }

        #endregion

        private string _connectionString;
        private DataSourcePath _dataSourcePath;

        private PlantSystem _plantSystem;
        private PlantDocument _document;
    }
}
