using System;
using Melleren.Common;
using Melleren.DataAccess;
using Melleren.Framework;
using Melleren.Common.Data;

namespace Melleren.Facade {
	/// <summary>
	/// provides additional methods that affects a whole <see cref="PlantDocument"/>
	/// </summary>
	public class PlantSystem {
		private Permissions _perms;

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="perms"></param>
		public PlantSystem(Permissions perms) {
			_perms = perms;
		}

		/// <summary>
		/// gets the plant list from database
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public PlantListDictionary GetPlantList(DataSourcePath path) {
			return DataAccessBase.GetDataAccessLayer(path).GetPlantList();
		}

		/// <summary>
		/// gets version info of the database
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public DbVersionInfo GetDbVersionInfo(DataSourcePath path) {
			return DataAccessBase.GetDbVersion(path);
		}
		public DbMetaInfo GetDbMetaInfo(DataSourcePath path) {
			return DataAccessBase.GetDbMetaInfo(path);
		}

		/// <summary>
		/// Deletes a Brick Component a database
		/// Affected are the following components of a plant document
		///   Component, Shape, Flow, Figure, Property rows
		/// </summary>
		/// <param name="componentRow"></param>
		public void DeletePlantComponent(PlantDocumentData.ComponentRow componentRow) {
			// A ComponentId of 0 marks a component not yet saved, so nothing needs deleting and no
			// permission is checked.
			if (componentRow.ComponentId == 0)
				// the component is new - there is no component to remove from the database
				return;

			if (!_perms.EditSchema)
				throw new PermissionException("EditSchema", "Keine ausreichenden Berechtigungen für das Entfernen von Anlagenkomponenten.");

			// use rowDelete instead of setting property values to DBnull
			// using DBNull means that the values won't be used any more when (re)loading the document
			// there is a settings for ever PropRow object that stores the default property mapping values
			// by simply deleting the dataRows there is no need to take care of so many details

			// delete the shapes of the component
			foreach (PlantDocumentData.ShapeRow shrow in componentRow.GetShapeRows())
				shrow.Delete();

			// delete the flows of the component
			foreach (PlantDocumentData.FlowRow flowrow in componentRow.GetFlowRows()) 
				flowrow.Delete();

			// delete the properties of the component
			foreach (PlantDocumentData.PropertyRow prpRow in componentRow.GetPropertyRows())
				prpRow.Delete();

			// set the ComponentId property of any Figures that reference the Component to null
			foreach (PlantDocumentData.FigureRow figureRow in componentRow.GetFigureRows())
				figureRow.ComponentId = 0;

			// finaly delete the component itself
			componentRow.Delete();
		}

		/// <summary>
		/// loads the plant template data from a file
		/// </summary>
		/// <param name="sFileName"></param>
		/// <returns></returns>
		public PlantDocumentData GetPlantTemplate(string sFileName) {
			if (!_perms.AdminPlantDocs)
				throw new PermissionException("AdminPlantDocs", "Keine ausreichenden Berechtigungen zum erstellen der Daten für ein Anlagendokument aus einer Vorlage.");

			PlantDocumentData doc = new PlantDocumentData();
			// Reads the XML file into a new data set; nothing is written to a database.
			doc.ReadXml(sFileName);
			return doc;
		}

		/// <summary>
		/// removes a plant from the database
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		public void DeletePlant(DataSourcePath path, Guid plantGuid) {
			if (!_perms.AdminPlantDocs)
				throw new PermissionException("AdminPlantDocs", "Keine ausreichenden Berechtigungen für das Entfernen von Anlagendokument.");
			DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(path);
			dataAccess.DeletePlant(plantGuid);
		}

		/// <summary>
		/// deletes the Runtime Values from database
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		public void DeleteRecValues(DataSourcePath path, Guid plantGuid) {
			if (!_perms.AdminPlantDocs)
				throw new PermissionException("AdminPlantDocs", "Keine ausreichenden Berechtigungen für das Entfernen von Betriebsdaten.");
			DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(path);
			dataAccess.DeleteRecValues(plantGuid);
		}

		/// <summary>
		/// gets the recorded values of a parameter from database
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <param name="paramKey"></param>
		/// <param name="firstDay"></param>
		/// <param name="lastDay"></param>
		/// <param name="vBase"></param>
		/// <returns></returns>
		public PlantDocumentData.RecValueDataTable QueryRecValues(DataSourcePath path, Guid plantGuid, string paramKey, DateTime firstDay, DateTime lastDay, ValueBase vBase) {
			// Reading recorded values needs only a logged-on user, while deleting and locking need
			// AdminPlantDocs.
			if (!_perms.IsLoggedOn)
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Abfragen von Betriebsdaten.");

			DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(path);
			PlantDocumentData.RecValueDataTable rvs = dataAccess.LoadRecordedValuesByParamKey(
						plantGuid,
						firstDay,
						lastDay,
						vBase,
						paramKey
						);
			if (rvs == null)
				return null;
			return rvs;
		}

		/// <summary>
		/// gets the recorded values of a parameter from database
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <param name="paramKey"></param>
		/// <param name="vBase"></param>
		/// <returns></returns>
		public PlantDocumentData.RecValueDataTable QueryRecValues(DataSourcePath path, Guid plantGuid, string paramKey, ValueBase vBase) {
			// The SQL minimum and maximum dates request the whole stored range.
			return QueryRecValues(path, plantGuid, paramKey, FWUtil.SqlDateMin, FWUtil.SqlDateMax, vBase);
		}

		/// <summary>
		/// gets the recorded values of a parameter from database
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <param name="paramKey"></param>
		/// <returns></returns>
		public PlantDocumentData.RecValueDataTable QueryRecValues(DataSourcePath path, Guid plantGuid, string paramKey) {
			// Values are returned in ValueBase.Raw when no value base is given.
			return QueryRecValues(path, plantGuid, paramKey, FWUtil.SqlDateMin, FWUtil.SqlDateMax, ValueBase.Raw);
		}

		/// <summary>
		/// gets the date when the plant values where last locked
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <returns></returns>
		public DateTime GetRecValuesLockedDate(DataSourcePath path, Guid plantGuid) {
			if (!_perms.IsLoggedOn)
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Abfragen der Betriebsdatensperre.");

			return DataAccessBase.GetDataAccessLayer(path).GetRecValuesLockedDate(plantGuid);
		}

		/// <summary>
		/// sets the date up to wich the values of a plant where locked
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <param name="lockDate"></param>
		public void SetRecValuesLockedDate(DataSourcePath path, Guid plantGuid, DateTime lockDate) {
			if (!_perms.AdminPlantDocs)
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Setzen der Betriebsdatensperre.");

			DataAccessBase.GetDataAccessLayer(path).SetRecValuesLockedDate(plantGuid, lockDate);
		}

		/// <summary>
		/// loads the data for a report template 
		/// <para>contains the report layout, a reference to the recording ocnfigurations and the script blocks</para>
		/// </summary>
		/// <param name="path"></param>
		/// <param name="plantGuid"></param>
		/// <param name="reportRow"></param>
		public void LoadReportTemplateData(DataSourcePath path, Guid plantGuid, PlantDocumentData.ReportRow reportRow) {
			if (!_perms.IsLoggedOn)
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Abfragen von Berichten.");

			DataAccessBase.GetDataAccessLayer(path).LoadReportTemplateData(reportRow, plantGuid);
		}

		/// <summary>
		/// loads all report template data of a plant document
		/// <para>be sure the plant has no uncommited changes on threr report templates when using TransactionHandling</para>
		/// </summary>
		/// <param name="doc"></param>
		public void LoadReportTemplateData(PlantDocument doc) {
			if (!_perms.IsLoggedOn)
				throw new PermissionException("Keine ausreichenden Berechtigungen für das Abfragen von Berichten.");

			DataAccessBase.GetDataAccessLayer(doc.SourcePath).LoadReportTemplateData(doc);
		}

		/// <summary>
		/// converts the database to the version nedded for the application
		/// </summary>
		/// <param name="path"></param>
		/// <exception cref="PermissionException">if insuffitient permissions to perform the conversion</exception>
		/// <exception cref="InvalidOperationException">if there is already one conversion running</exception>
		/// <exception cref="DataAccessException">if some kind of database error occurs</exception>
		/// <exception cref="NotImplementedException">if the db version cannot be upgraded to <see cref="PlantDocumentData.RequiredDbVersion"/></exception>
        public void ConvertDb(DataSourcePath path) {
			// Database administrators convert the database too; it is the task "Datenbank verwalten".
			if (!(_perms.AdminDatabase || _perms.AdminPlantDocs))
				throw new PermissionException("Keine ausreichenden Berechtigungen für die Konvertierung der Datenbank.");
			DbVersionInfo dbVer = GetDbVersionInfo(path);

			// Each known version runs every script from its own version up in sequence; scripts
			// must stay in this order because each builds on the previous one.
			if (dbVer == new DbVersionInfo(1, 0, 0)) {
				RunScript(path, @"Update10to11.sql");
				RunScript(path, @"Update11to12.sql");
				RunScript(path, @"Update12to13.sql");
				RunScript(path, @"Update13to14.sql");
				RunScript(path, @"Update14to14_1.sql");
			}
			else if (dbVer == new DbVersionInfo(1, 1, 0)) {
				RunScript(path, @"Update11to12.sql");
				RunScript(path, @"Update12to13.sql");
				RunScript(path, @"Update13to14.sql");
				RunScript(path, @"Update14to14_1.sql");
			}
			else if (dbVer == new DbVersionInfo(1, 2, 0)) {
				RunScript(path, @"Update12to13.sql");
				RunScript(path, @"Update13to14.sql");
				RunScript(path, @"Update14to14_1.sql");
			}
			else if (dbVer == new DbVersionInfo(1, 3, 0)) {
				RunScript(path, @"Update13to14.sql");
				RunScript(path, @"Update14to14_1.sql");
			}
			else if (dbVer == new DbVersionInfo(1, 4, 0)) {
				RunScript(path, @"Update14to14_1.sql");
			}
			else 
				throw new NotImplementedException(string.Format("Die Konvertierung der Datenbank von 'V {0}' auf 'V {1}' ist nicht implementiert!", dbVer.Version, PlantDocumentData.RequiredDbVersion.Version));
		}

		/// <summary>
		/// runs a sql script file
		/// </summary>
		/// <param name="path"></param>
		/// <param name="scriptName"></param>
		private void RunScript(DataSourcePath path, string scriptName) {
            // Opened with false as the second argument, the same way RunDatabaseScript below does,
            // unlike the other calls here.
            DataAccessBase dataAccess = DataAccessBase.GetDataAccessLayer(path, false);
			// Scripts are read from the folder of the executing assembly, so they must be deployed
			// next to it.
			string script = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), scriptName));
			dataAccess.RunDatabaseScript(script);
		}

		/// <summary>
		/// gets a value indicating if the database can be converted to the recommended version
		/// </summary>
		/// <param name="ver"></param>
		/// <returns></returns>
		public static bool CanConvertDb(DbVersionInfo ver) {
			// Must list the same versions ConvertDb handles, or callers are told a conversion is
			// possible that then throws.
			return 
				ver == new DbVersionInfo(1, 0, 0)
				|| ver == new DbVersionInfo(1, 1, 0)
				|| ver == new DbVersionInfo(1, 2, 0)
				|| ver == new DbVersionInfo(1, 3, 0)
				|| ver == new DbVersionInfo(1, 4, 0)
				;
		}

		/// <summary>
		/// Runs the given script with no permission check in this method.
		/// </summary>
		public string RunDatabaseScript(DataSourcePath path, string script) {
            DataAccessBase da = DataAccessBase.GetDataAccessLayer(path, false);
            return da.RunDatabaseScript(script);
		}

		/// <summary>
		/// Gets/Sets a value indicating if all database changes and writing temporary files are not allowed to the application
		/// <para>E.g. no Database changes, createing temporary files for paramter value check( JumpToParent)</para>
		/// </summary>
		public static bool ReadOnlyAccess {
			get	{
				return DataAccessBase.ReadOnly;
			}
			set {
				// Static, so the setting applies to every data access in the process, not just
				// this instance.
				DataAccessBase.ReadOnly = value;
			}
		}
	}
}
