/*
 * Copies one plant from a source database into a newly created LE database. ExportPlant checks for
 * admin or backup permission, creates the LE schema, and loads the plant schema, report templates
 * and recorded values into a PlantDocumentData. It then marks every row as added so that the LE
 * data access layer writes them as inserts. Progress from both data access layers is passed on
 * through this object's Progress event, and a cancel from a subscriber is handed back to the layer
 * that reported.
 */
using System;
using Melleren.DataAccess;
using Melleren.Common;
using System.Data;

namespace Melleren.Facade.Le
{
    public class ExportDatabase
    {
        private DataSourcePath _path;
        private PlantDocumentData _data;
        private DataAccessBase _dataAccess;
        private DataSourcePath _pathLe;
        private DataAccessBase _dataAccessLe;
        /// <summary>
        /// Permissions are read once, when the exporter is created.
        /// </summary>
        private Permissions _perms = Permissions.Current;

        public event ProgressEventHandler Progress;

        public ExportDatabase(DataSourcePath path, DataSourcePath pathLe)
        {
            _path = path;
            _pathLe = pathLe;
            _data = new PlantDocumentData();
        }

        public void ExportPlant(Guid plantGuid)
        {
            // Either admin permission is enough, and the check runs before any handler is
            // attached.
            if (!_perms.AdminDatabase && !_perms.AdminDbBackup)
            {
                throw new PermissionException("Keine ausreichenden Berechtigungen für das Erstellen von melleRen LE Datenbanken.");
            }
            // The handlers are attached here and removed in finally, so they do not pile up across
            // exports even when a step throws; removing with a new delegate works because
            // delegates with the same target and method compare equal.
            DataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);
            DataAccessLe.Progress += new ProgressEventHandler(DataAccess_Progress);
            try
            {
                // Stage messages report a progress of 0; finer values come from the layers' own
                // progress events.
                this.FireProgress("melleRen LE Datenbankdatei anlegen...", 0.0f);
                this.DataAccessLe.CreateSchema();

                this.FireProgress("Das Anlagendokument wird geladen...", 0.0f);
                DataAccess.LoadPlantSchema(_data, plantGuid);
                this.FireProgress("Laden der Berichtsdaten...", 0.0f);
                DataAccess.LoadReportTemplateData(_data);
                this.FireProgress("Die Betriebsdaten werden geladen...", 0.0f);
                DataAccess.LoadRecordedValues(_data);

                this.ExportAsLeDatabase(_data);
            }
            finally
            {
                DataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
                DataAccessLe.Progress -= new ProgressEventHandler(DataAccess_Progress);
            }
        }

        private void ExportAsLeDatabase(PlantDocumentData data)
        {
            //Markiere alle Rows auf "Added" um die Datensätze als Insert-Statement zu erhalten
            MarkAllRowsAsAdded(data);
            
            DataAccessLe.SavePlantSchema(data);
            DataAccessLe.SaveRecordedValues(data);
            DataAccessLe.SaveProtocols(data);
        }

        private void MarkAllRowsAsAdded(PlantDocumentData data)
        {
            foreach (DataTable table in data.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    // SetAdded only accepts rows in the Unchanged state and throws
                    // InvalidOperationException for any other state.
                    row.SetAdded();
                }
            }

        }

        private DataAccessBase DataAccess
        {
            get
            {
                if (_dataAccess == null)
                {
                    // Created on first use from the source path and reused afterwards.
                    _dataAccess = DataAccessBase.GetDataAccessLayer(_path);
                }
                return _dataAccess;
            }
        }

        private DataAccessBase DataAccessLe
        {
            get
            {
                if (_dataAccessLe == null)
                {
                    // Created on first use for the LE path, with an extra false argument that the
                    // source layer does not get.
                    _dataAccessLe = DataAccessBase.GetDataAccessLayer(_pathLe, false);
                }
                return _dataAccessLe;
            }
        }
        
        private void DataAccess_Progress(object sender, ProgressEventArgs args)
        {
            // FireProgress returns false when a subscriber cancelled, and that is copied into the
            // layer's args so the layer can see it.
            if (!this.FireProgress(args.Message, args.Progress))
            {
                args.Cancel = true;
            }
        }

        private bool FireProgress(string msg, float progress)
        {
            if (this.Progress != null)
            {
                ProgressEventArgs args = new ProgressEventArgs(msg, progress);
                Progress(this, args);
                return !args.Cancel;
            }
            // With no subscriber attached, the export is never cancelled.
            return true;
        }
    }
}
