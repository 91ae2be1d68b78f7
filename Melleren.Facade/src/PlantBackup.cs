/*
 * Writes one plant, with its report templates and recorded values, to a zip backup. BackupPlant
 * checks the database-admin or backup flag on Permissions.Current and loads the data through a
 * lazily created data access layer. It then fills a PlantBackupInfo, writes the data set as XML to
 * a temp file, and zips an info.xml entry followed by the data file. Progress from both the data
 * layer and the zip loop goes out through the Progress event, and a listener's cancel is passed
 * back to the data layer.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Common.Data;
using Melleren.Framework;

namespace Melleren.Facade
{
    public class PlantBackup
    {
        private DataSourcePath _path;
        private DataAccessBase _dataAccess;
        private PlantDocumentData _data;
        private PlantBackupInfo _info;
        /// <summary>
        /// Read once when the object is constructed, so a later assignment to Permissions.Current
        /// does not affect this instance.
        /// </summary>
        private Permissions _perms = Permissions.Current;

        public event ProgressEventHandler Progress;

        public PlantBackup(DataSourcePath path, string clientProgram, string clientVersion, string computerName)
        {
            this._path = path;
            this._data = new PlantDocumentData();
            this._info = new PlantBackupInfo();
            this._info.ClientProgram = clientProgram;
            this._info.ClientVersion = clientVersion;
            this._info.ComputerName = computerName;
        }

        public void BackupPlant(Guid plantGuid, string fileName, string remarks)
        {
            // Either AdminDatabase or AdminDbBackup is enough.
            if (!_perms.AdminDatabase && !_perms.AdminDbBackup)
            {
                throw new PermissionException("Keine ausreichenden Berechtigungen für das Erstellen von Anlagensicherungen.");
            }

            // Detached in the finally block, so repeated calls do not stack handlers on the cached
            // data access object.
            this.DataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);

            try
            {
                FireProgress("Das Anlagendokument wird geladen...", 0);
                this.DataAccess.LoadPlantSchema(_data, plantGuid);
                FireProgress("Laden der Berichtsdaten...", 0);
                this.DataAccess.LoadReportTemplateData(_data);
                FireProgress("Die Betriebsdaten werden geladen...", 0);
                this.DataAccess.LoadRecordedValues(_data);
                // Must come after loading, because it reads the plant row and the recorded values
                // from _data.
                this.BuildBackupInfo(remarks);
                //Backup
                string tempFile = FileSystem.GetTempFileName();
                FireProgress("Temporäre Datei wird erstellt", 0);
                this._data.WriteXml(tempFile);
                FireProgress("Daten werden komprimiert", 0);

                using (ZipOutputStream zos = new ZipOutputStream(File.Create(fileName)))
                {
                    // 9 is SharpZipLib's highest compression level.
                    zos.SetLevel(9);

                    byte[] bBuffer = new byte[4096];
                    ZipEntry entry;

                    entry = new ZipEntry("info.xml");
                    entry.DateTime = DateTime.Now;
                    zos.PutNextEntry(entry);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The info entry is built in memory and written before the data entry.
                        this._info.Save(ms);
                        zos.Write(ms.ToArray(), 0, (int)ms.Length);
                    }

                    entry = new ZipEntry("PlantDocumentData.xml");
                    entry.DateTime = DateTime.Now;
                    zos.PutNextEntry(entry);
                    using (FileStream fs = File.OpenRead(tempFile))
                    {
                        // Progress is the fraction of bytes read. For example, 8192 of 16384 bytes
                        // gives 0.5. The loop ends on a Read that returns 0, and that final pass
                        // writes zero bytes.
                        float flSize = fs.Length;
                        float flCountRead = 0;
                        int bytesRead;
                        do
                        {
                            bytesRead = fs.Read(bBuffer, 0, bBuffer.Length);
                            zos.Write(bBuffer, 0, bytesRead);
                            flCountRead += bytesRead;
                            this.FireProgress("Daten werden komprimiert ...", flCountRead / (float)flSize);
                        } while (bytesRead > 0);
                    }

                    zos.Finish();
                    zos.Close();
                }

                // The temp file is removed only after the zip stream has been closed.
                File.Delete(tempFile);
            }
            finally
            {
                this.DataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
            }
        }

        /// <summary>
        /// Takes PlantGuid from the first plant row and the name from the plant's "Name" property,
        /// or empty when that is missing. With no recorded values, both date bounds are
        /// DateTime.MinValue.
        /// </summary>
        private void BuildBackupInfo(string remarks)
        {
            this._info.DbVersion = DataAccessBase.GetDbVersion(_path).ToString();
            this._info.BackupDate = DateTime.Now;
            // CurrentUser is dereferenced here, so a backup expects a logged-on user.
            this._info.BackupUser = string.Format("{0} ({1})", this._perms.CurrentUserName, this._perms.CurrentUser.LoginName);
            this._info.PlantGuid = this._data.Plant[0].PlantGuid;
            this._info.Remarks = remarks;

            PlantDocumentData.PropertyRow row = this._data.Property.GetByPlantKey(this._info.PlantGuid, "Name");
            if (row != null && !row.IsPropValueNull())
            {
                this._info.PlantName = row.PropValue;
            }
            else 
            {
                this._info.PlantName = string.Empty;
            }

            this._info.RecValueCount = this._data.RecValue.Rows.Count;
            if (this._info.RecValueCount > 0)
            {
                // Both bounds start at the first row, then one pass widens them. Example: dates 5,
                // 2, 9 give first 2 and last 9.
                this._info.FirstRecValue = this._data.RecValue[0].RecDate;
                this._info.LastRecValue = this._info.FirstRecValue;
                DateTime date;
                foreach (PlantDocumentData.RecValueRow recVal in this._data.RecValue)
                {
                    date = recVal.RecDate;
                    if (date < this._info.FirstRecValue)
                    {
                        this._info.FirstRecValue = date;
                    }
                    if (date > this._info.LastRecValue)
                    {
                        this._info.LastRecValue = date;
                    }
                }
            }
            else 
            {
                this._info.FirstRecValue = DateTime.MinValue.Date;
                this._info.LastRecValue = DateTime.MinValue.Date;
            }
        }

        /// <summary>
        /// Created on first use from the path and reused for later backups.
        /// </summary>
        private DataAccessBase DataAccess
        {
            get
            {
                if (this._dataAccess == null)
                {
                    this._dataAccess = DataAccessBase.GetDataAccessLayer(this._path);
                }
                return this._dataAccess;
            }
        }

        /// <summary>
        /// If any listener cancels, Cancel is set on the data layer's own event args.
        /// </summary>
        private void DataAccess_Progress(object sender, ProgressEventArgs args)
        {
            if (!this.FireProgress(args.Message, args.Progress))
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Returns true when nobody is listening, so work continues. Returns false when a handler
        /// has set Cancel.
        /// </summary>
        private bool FireProgress(string msg, float progress)
        {
            if (this.Progress != null)
            {
                ProgressEventArgs p = new ProgressEventArgs(msg, progress);
                this.Progress(this, p);
                return !p.Cancel;
            }

            return true;
        }
    }
}
