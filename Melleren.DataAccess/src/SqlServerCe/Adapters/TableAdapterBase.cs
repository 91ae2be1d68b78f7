using System.Data.SqlServerCe;

namespace Melleren.DataAccess.SqlServerCe.Adapters {
    /// <summary>
    /// Base of the table adapters: one SqlCeDataAdapter on a given connection, whose mapping and
    /// commands the derived class sets up in InitAdapter.
    /// </summary>
    internal abstract class TableAdapterBase {
        private readonly SqlCeConnection connection;
        private readonly SqlCeDataAdapter adapter;

        protected TableAdapterBase(SqlCeConnection cnn) {
            // The connection is set before InitAdapter runs, so the commands it creates can use it.
            connection = cnn;
            adapter = new SqlCeDataAdapter();
            InitAdapter(adapter);
        }

        /// <summary>
        /// Die Datenbankverbindung aller Kommandos des Adapters.
        /// </summary>
        protected SqlCeConnection Connection {
            get { return connection; }
        }

        /// <summary>
        /// Der eingerichtete DataAdapter.
        /// </summary>
        internal SqlCeDataAdapter Adapter {
            get { return adapter; }
        }

        /// <summary>
        /// Richtet Tabellenzuordnung und Kommandos (Select, Insert, Update, Delete) ein.
        /// </summary>
        protected abstract void InitAdapter(SqlCeDataAdapter adapter);
    }
}
