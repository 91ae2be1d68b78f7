using System;
using System.IO;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Common.Data;
using ICSharpCode.SharpZipLib.Zip;
using Melleren.Framework;
using System.Data;

namespace Melleren.Facade {
	/// <summary>
	/// class that implements the access to backups
	/// </summary>
	public class PlantRestore {

		/// <summary>
		/// Handlers can set Cancel on the event args; only progress coming from the data access
		/// layer passes a cancel on.
		/// </summary>
		public event ProgressEventHandler Progress;

		Permissions _perms = Permissions.Current;

		DataSourcePath _path;
		DataAccessBase _dataAccess;
		PlantDocumentData _plantDoc;
		int _loadedRecValues;
		PlantBackupInfo _backupInfo;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="path"></param>
		public PlantRestore(DataSourcePath path) {
			_path = path;
		}

		public PlantBackupInfo BackupInfo { get { return _backupInfo; } }

		/// <summary>
		/// loads the backup metainfo from a backup file
		/// </summary>
		/// <param name="backupFile"></param>
		/// <exception cref="System.IO.IOException">if there is a problem while reading the stream from the file</exception>
		/// <exception cref="System.IO.InvalidDataException">if the file does not contain backup info</exception>
		/// <exception cref="ArgumentNullException">if backupFile is null</exception>
		/// <exception cref="ArgumentException">if backupFile contains invalid chars</exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">if the fie does not exist</exception>
		/// <exception cref="PathTooLongException">if the path to the file is too long</exception>
		/// <exception cref="IOException">any other io exception</exception>
		/// <exception cref="UnauthorizedAccessException">if the backup file cannot be accessed</exception>
		/// <exception cref="ObjectDisposedException">if the backup file cannot be accessed</exception>
		/// <exception cref="System.Security.SecurityException">if the backup file cannot be accessed</exception>
		public void LoadBackup(string backupFile) {

			// Remembered so LoadBackupFileData can reopen the same archive; LoadBackup must
			// therefore run before RestorePlant.
			_backupFile = backupFile;
			_backupInfo = null;
			using (System.IO.FileStream fs = System.IO.File.OpenRead(_backupFile)) {
				ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fs);
				ZipEntry entry;
				// Only the first entry named info.xml is read; later entries are never opened.
				while(null != (entry = s.GetNextEntry())) {
					if (entry.Name == "info.xml") {
						_backupInfo = PlantBackupInfo.Create(s);
						break;
					}
				}
			}

			// Also thrown when the archive has no info.xml entry at all.
			if (_backupInfo == null)
				throw new System.IO.InvalidDataException(string.Format("Fehler beim laden der Backupinfo aus der Datei '{0}'!", _backupFile));
		}

		/// <summary>
		/// restores a backup file
		/// </summary>
		/// <param name="plantGuid"></param>
		/// <param name="restoreDoc"></param>
		/// <param name="restoreRecValues"></param>
		/// <param name="firstDay"></param>
		/// <param name="lastDay"></param>
		/// <exception cref="System.IO.IOException">if there is a problem while reading the stream from the file</exception>
		/// <exception cref="System.IO.InvalidDataException">if the file does not contain valid restore data</exception>
		/// <exception cref="Exception">any other exception</exception>
		public void RestorePlant(Guid plantGuid, bool restoreDoc, bool restoreRecValues, DateTime firstDay, DateTime lastDay) {
			if (!restoreDoc && !restoreRecValues)
				return;

			// Checked before the backup is read, so users without rights never load the file.
			if (!(_perms.AdminDatabase || _perms.AdminDbRestore))
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Wiederherstellen von Anlagensicherungen.");

			// Depends on _backupInfo from LoadBackup; the plant guid in the data must match the
			// one in the backup info.
			LoadBackupFileData();

			// Restoring only recorded values needs an existing plant to attach them to; with a
			// document restore an empty guid means a new plant copy.
			if (plantGuid == Guid.Empty && !restoreDoc)
				throw new InvalidOperationException("Es muss eine Anlage (PLantGuid) angegeben werden wenn nur die Betriebsdaten wiederhergestellt werden sollen!");
			if (plantGuid == Guid.Empty)
				plantGuid = Guid.NewGuid();

			// ensure the plant document has the correct plant guid
			if (_plantDoc.Plant[0].PlantGuid != plantGuid) {
				// Constraints are switched off while the plant guid and the property guids
				// referencing it are changed, because between the two steps they would not match.
				_plantDoc.EnforceConstraints = false;
				_plantDoc.Plant[0].PlantGuid = plantGuid;
				foreach (DataRow row in _plantDoc.Property.Select("NOT PropPlantGuid IS NULL"))
					((PlantDocumentData.PropertyRow)row).PropPlantGuid = plantGuid;
				_plantDoc.EnforceConstraints = true;
			}

			// modify the plant name to signify that the plant is a restored one
			PlantDocumentData.PropertyRow prNm = _plantDoc.Property.GetByPlantKey(plantGuid, "Name");
			if (prNm != null && !prNm.IsPropValueNull()) {
				string post = string.Format(" (Wiederhergestellt am {0})", DateTime.Now);
				// Room left for the original name after the suffix is appended; if the suffix
				// alone does not fit, the name stays unchanged.
				int maxLen = prNm.GetMaxStringLength() - post.Length;
				if (maxLen > 0)
					prNm.PropValue = StringUtil.LimitLength(prNm.PropValue, maxLen, "~~~") + post;
			}

			if (restoreDoc) {
				// The existing plant with this guid is deleted first, so the saved schema replaces
				// it instead of being merged.
				DataAccess.DeletePlant(plantGuid);
				DataAccess.SavePlantSchema(_plantDoc);
			}

			if (restoreRecValues) {
				RestoreRecValue(firstDay, lastDay);
			}
		}

		/// <summary>
		/// gets the <see cref="DataAccessBase"/> for acces to the plant document
		/// </summary>
		DataAccessBase DataAccess {
			get {
				if (_dataAccess == null)
					_dataAccess = DataAccessBase.GetDataAccessLayer(_path);
				return _dataAccess;
			}
		}

		string _backupFile;
		private void LoadBackupFileData() {
			FireProgress("Die Sicherungsdaten werden geladen...", 0.0f);

			try {
				_plantDoc = new PlantDocumentData();
				// Reset per load so the progress count starts at zero for each restore.
				_loadedRecValues = 0;
				// subscribe to progess event handler while reading big files
				_plantDoc.RecValue.RecValueRowChanged += new PlantDocumentData.RecValueRowChangeEventHandler(RecValue_RecValueRowChanged);

				using (System.IO.FileStream fs = System.IO.File.OpenRead(_backupFile)) {
					ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fs);
					ZipEntry entry;
					while (null != (entry = s.GetNextEntry())) {
						if (entry.Name == "PlantDocumentData.xml") {
							// Only the first PlantDocumentData.xml entry is read; an archive
							// without one leaves the plant table empty and fails the check below.
							_plantDoc.ReadXml(s);
							break;
						}
					}
				}

				if (_plantDoc.Plant.Count < 1 || _plantDoc.Plant[0].PlantGuid != _backupInfo.PlantGuid)
					throw new System.IO.InvalidDataException(string.Format("Fehler beim Laden der Backupdaten aus der Datei '{0}'!", _backupFile));
			} finally {
				// Removed in finally so a failed read does not leave this instance subscribed to
				// the data set.
				_plantDoc.RecValue.RecValueRowChanged -= new PlantDocumentData.RecValueRowChangeEventHandler(RecValue_RecValueRowChanged);
			}
		}

		private void DataAccess_Progress(object sender, ProgressEventArgs args) {
			// A cancel from a Progress subscriber is passed on to the data access layer.
			if (!FireProgress(args.Message, args.Progress))
				args.Cancel = true;
		}

		private bool FireProgress(string msg, float progress) {
			if (Progress == null)
				return true;
			ProgressEventArgs e = new ProgressEventArgs(msg, progress);
			Progress(this, e);
			return !e.Cancel;
		}

		private void RestoreRecValue(DateTime firstDay, DateTime lastDay) {
			// check if there is no date range to restore
			if (firstDay == DateTime.MinValue && lastDay == DateTime.MinValue)
				return;

			// if a date range is to be restored make sure the old presens in the backup file data is removed
			if (firstDay > DateTime.MinValue || lastDay < DateTime.MaxValue) {
				firstDay = FWUtil.SqlAdjustDate(firstDay);
				lastDay = FWUtil.SqlAdjustDate(lastDay);
				string exp = string.Format("RecDate < {0} OR RecDate > {1}", StringUtil.AdoDateExpression(firstDay), StringUtil.AdoDateExpression(lastDay));
				DateTime recDay = DateTime.MinValue;
				foreach (PlantDocumentData.RecValueRow r in _plantDoc.RecValue.Select(exp, "RecDate")) {
					// Rows come sorted by RecDate, so one progress message is sent per skipped
					// day, not per row.
					if (r.RecDate > recDay) {
						FireProgress(string.Format("Betriebsdaten vom {0} werden übersprungen...", r.RecDate.ToShortDateString()), 0.0f);
						recDay = r.RecDate;
					}
					r.Delete();
				}
			}

			DataAccess.Progress += new ProgressEventHandler(DataAccess_Progress);
			try {
				Guid id = _plantDoc.Plant[0].PlantGuid;
				// An active lock is lifted for the delete and save, and set back afterwards to the
				// value read here.
				DateTime lockDate = DataAccess.GetRecValuesLockedDate(id);
				if (lockDate > DateTime.MinValue) {
					DataAccess.SetRecValuesLockedDate(id, DateTime.MinValue);
				}

				FireProgress("Betriebsdaten werden entfernt...", 0.0f);
				// Existing values in the range are deleted before saving, so restored rows replace
				// them.
				DataAccess.DeleteRecValues(_plantDoc.Plant[0].PlantGuid, FWUtil.SqlAdjustDate(firstDay), FWUtil.SqlAdjustDate(lastDay));

				FireProgress("Betriebsdaten werden wiederhergestellt...", 0.0f);
				DataAccess.SaveRecordedValues(_plantDoc);

				// If an exception occurs before this point the lock stays cleared.
				if (lockDate > DateTime.MinValue) {
					DataAccess.SetRecValuesLockedDate(id, lockDate);
				}
			} finally {
				DataAccess.Progress -= new ProgressEventHandler(DataAccess_Progress);
			}
		}

		private void RecValue_RecValueRowChanged(object sender, PlantDocumentData.RecValueRowChangeEvent e) {
			if (e.Action == DataRowAction.Add) {
				_loadedRecValues++;
				// Reports every 100th added row, e.g. at 100, 200, 300, to keep event traffic low
				// while large files load.
				if ((_loadedRecValues % 100) == 0) {
					FireProgress(string.Format("{0} Betriebsdatensätze wurden geladen ...", _loadedRecValues), 0.0f);
				}
			}
		}
	}
}
