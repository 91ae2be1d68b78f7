using System;

namespace Melleren.Common
{
    /// <summary>
    /// Where a plant document comes from: the kind of store, its connection (a connection string
    /// for a database, a file name for an XML file) and the plant in it.
    /// </summary>
    public class DataSourcePath
    {
        private DataSourceType _sourceType = DataSourceType.None;
        private string _connection = string.Empty;
        private Guid _plantGuid = Guid.Empty;

        public DataSourcePath()
        {
        }

        public DataSourcePath(DataSourceType sourceType, string connection)
        {
            _sourceType = sourceType;
            _connection = connection;
        }

        /// <summary>
        /// A new path with no source. Documents change their path in place, so each call gives
        /// its own instance.
        /// </summary>
        public static DataSourcePath Empty
        {
            get { return new DataSourcePath(); }
        }

        public DataSourceType SourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }

        public string Connection
        {
            get { return _connection; }
            set { _connection = value; }
        }

        public Guid PlantGuid
        {
            get { return _plantGuid; }
            set { _plantGuid = value; }
        }

        public DataSourcePath Clone()
        {
            DataSourcePath result = new DataSourcePath(_sourceType, _connection);
            result._plantGuid = _plantGuid;
            return result;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} ({2})", _sourceType, _connection, _plantGuid);
        }
    }
}
