/*
 * Holds the program's settings as public fields, which XmlSerializer writes and reads through Save
 * and Load. Nested classes group the database connection, the import options and the export
 * options, each with its own defaults. BuildConnectionString picks a template by DataSourceType
 * and fills it from DatabaseConnection.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Melleren.Common;
using Melleren.Facade;

namespace Melleren.Cmd.Util
{
    public class Config
    {
        #region Public Methods (3) 

        /// <summary>
        /// For SqlServer the template slots {0}..{5} receive Server, Database, "True" or "False"
        /// for Windows authentication, SqlUser, SqlPwd and Timeout. With the defaults this gives
        /// Data Source=.\SQLEXPRESS, Initial Catalog=melleren and Connect Timeout=30. Any other
        /// type yields null.
        /// </summary>
        public string BuildConnectionString()
        {
            string connectionString;
            if (DatabaseConnection.SourceType == DataSourceType.SqlServer)
            {
                bool integratedSecurity = DatabaseConnection.Authmode == SqlServerAuthenticationMode.Windows;
                connectionString = string.Format(ConnectionStringTemplate,
                    DatabaseConnection.Server, DatabaseConnection.Database,
                    integratedSecurity ? "True" : "False", DatabaseConnection.SqlUser, DatabaseConnection.SqlPwd,
                    DatabaseConnection.Timeout);
            }
            else if (DatabaseConnection.SourceType == DataSourceType.SqlCe)
                connectionString = String.Format(SqlCeConnectionStringTemplate, DatabaseConnection.DatabaseFile);
            else
                connectionString = null;
            return connectionString;

        }

        public void Save(string filename)
        {
            Stream writer = File.Create(filename);
            XmlSerializer ser = new XmlSerializer(typeof(Config));
            ser.Serialize(writer, this);
            writer.Close();
        }

        /// <summary>
        /// File.OpenRead throws if the file is missing. XmlSerializer fills only public fields and
        /// keeps the defaults for elements absent from the file.
        /// </summary>
        public static Config Load(string filename)
        {
            Stream reader = File.OpenRead(filename);
            XmlSerializer ser = new XmlSerializer(typeof(Config));
            return ser.Deserialize(reader) as Config;
        }

        #endregion Public Methods 
        public string MellerenUser = "edabadmin";
        public string MellerenPwd = "<password>";
        public DbConnection DatabaseConnection = new DbConnection();
        public LicenseKeyMode LicenseMode;
        public ImportCommandOptions ImportCommand = new ImportCommandOptions();
        public ExportCommandOptions ExportCommand = new ExportCommandOptions();
        public Command Command;

        #region Private Constants (2) 

        private const string ConnectionStringTemplate = "Data Source={0};Initial Catalog={1};Integrated Security={2};User ID={3};Password={4};Connect Timeout={5};User Instance=False";
        /// <summary>
        /// Only DatabaseFile is filled in. The maximum database size is fixed, in megabytes.
        /// </summary>
        private const string SqlCeConnectionStringTemplate = "Data Source={0};Max Database Size=4091";
        #endregion

        #region Internal Classes (3) 
        public class DbConnection
        {
            public DataSourceType SourceType = DataSourceType.SqlServer;
            public string DatabaseFile = "";
            public SqlServerAuthenticationMode Authmode;
            public string Server = @".\SQLEXPRESS";
            public string Database = @"melleren";
            public int Timeout = 30;
            public string SqlUser = @"melleren";
            public string SqlPwd = @"<password>";
            /// <summary>
            /// Guid.Empty makes CommandBase resolve the plant through PlantName instead.
            /// </summary>
            public Guid PlantGuid = Guid.Empty;
            public string PlantName = string.Empty;
        }

        public class ImportCommandOptions
        {
            public int ID = -1;
            public string Name = string.Empty;
            public string Source = string.Empty;
            public ImportPeriodMode PeriodMode;
            public DateTime DateRangeFirst = DateTime.MinValue;
            public DateTime DateRangeLast = DateTime.MinValue;
            public int AutoImportMaxDays = 400;
            public bool AutoCommit = false;
            public bool ForceReimport;
        }

        public class ExportCommandOptions
        {
            public ExportPeriodMode PeriodMode;
            /// <summary>
            /// A value of -1 makes CmdExport select the definition by Name.
            /// </summary>
            public int ID = -1;
            public string Name = string.Empty;
            public string Destination = string.Empty;
            public DateTime DateRangeFirst = DateTime.MinValue;
            public DateTime DateRangeLast = DateTime.MinValue;
            /// <summary>
            /// In AutoExport mode this is the number of days, inclusive, ending yesterday.
            /// </summary>
            public int AutoExportMaxDays = 400;

        }
        #endregion

    }
}
