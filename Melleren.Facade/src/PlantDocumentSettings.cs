using System;
using System.IO;
using System.Runtime.Serialization;
using Melleren.Framework;
using System.Runtime.Serialization.Formatters.Binary;

namespace Melleren.Facade {
	/// <summary>
	/// collects the members of <see cref="PlantDocumentSettings"/> recognized by <see cref="SettingChangedEventHandler"/>
	/// </summary>
	public enum PlantDocSettingItems {
		/// <summary>
		/// no particular setting
		/// </summary>
		None = -1,
		/// <summary>
		/// <see cref="PlantDocumentSettings.NumberFormat"/> setting has changed
		/// </summary>
		NumberFormat,
		/// <summary>
		/// <see cref="PlantDocumentSettings.FlowLabelFormat"/> setting has changed
		/// </summary>
		FlowLabelFormat,
		/// <summary>
		/// <see cref="PlantDocumentSettings.DefaultImportDefId"/> setting has changed
		/// </summary>
		DefaultImportDefId,
		/// <summary>
		/// <see cref="PlantDocumentSettings.DefaultImportPath"/> setting has changed
		/// </summary>
		DefaultImportPath,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsImportDefId"/> setting has changed
		/// </summary>
		SpsImportDefId,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsImportPath"/> setting has changed
		/// </summary>
		SpsImportPath,
		/// <summary>
		/// <see cref="PlantDocumentSettings.DefaultExportDefId"/> setting has changed
		/// </summary>
		DefaultExportDefId,
		/// <summary>
		/// <see cref="PlantDocumentSettings.DefaultExportPath"/> setting has changed
		/// </summary>
		DefaultExportPath,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsAutoImportEnabled"/> setting has changed
		/// </summary>
		SpsAutoImportEnabled,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsAutoImportMaxDays"/> setting has changed
		/// </summary>
		SpsAutoImportMaxDays,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsAutoImportLastDayImported"/> setting has changed
		/// </summary>
		SpsAutoImportLastDayImported,
		/// <summary>
		/// <see cref="PlantDocumentSettings.SpsAutoImportLastRun"/> setting has changed
		/// </summary>
		SpsAutoImportLastRun,
		/// <summary>
		/// <see cref="PlantDocumentSettings.AutoExportDefId"/> setting has changed
		/// </summary>
		AutoExportDefId,
		/// <summary>
		/// <see cref="PlantDocumentSettings.AutoExportPath"/> setting has changed
		/// </summary>
		AutoExportPath,
		/// <summary>
		/// <see cref="PlantDocumentSettings.AutoExportPostCommand"/> setting has changed
		/// </summary>
		AutoExportPostCommand,
		/// <summary>
		/// <see cref="PlantDocumentSettings.AutoExportDefPeriodInDays"/> setting has changed
		/// </summary>
		AutoExportDefPeriodInDays
	}

	/// <summary>
	/// class to store the settings of a <see cref="PlantDocument"/>
	/// </summary>
	[Serializable]
	public class PlantDocumentSettings {
		/// <summary>
		/// event handler called when any setting has changed
		/// </summary>
		[NonSerialized]
		SettingChangedEventHandler m_SettingChanged;
		/// <summary>
		/// event handler called when any setting has changed
		/// </summary>
		public event SettingChangedEventHandler SettingChanged { add { m_SettingChanged += value; } remove { m_SettingChanged -= value; } }

		/// <summary>
		/// Raise this whenever a serialized field is added, and add a matching InitVersionNDefaults
		/// step in Create, or stored settings of the previous version are thrown away.
		/// </summary>
		const int SettingsVersion = 6; // current version of PlantDocumentSettings
		/// <summary>
		/// Serialized with the object, so after deserialization it holds the version the settings
		/// were written with, not the current one.
		/// </summary>
		int m_iVersion = SettingsVersion; // settings structure version to allow to add new settings in future versions and to convert the old stored ones to the new version

		/// <summary>
		/// Shows up to two decimals with group separators, e.g. 1234.5 shows as "1,234.5".
		/// </summary>
		string m_sNumberFormat = "#,0.##"; // the format in wich all values in the document should be displayed by default
		FlowLabelText m_FlowLabelText = FlowLabelText.KeyAndName; // the default vlaue for the flow label text
		/// <summary>
		/// -1 means no definition has been chosen; the same holds for the other DefId fields.
		/// </summary>
		int m_DefaultImportDefId = -1; // default value import definition (when importing a text document instead of an sps document)
		string m_DefaultImportPath; // the default directory for imports
		int m_SpsImportDefId = -1; // sps document import definition id
		string m_SpsImportPath;  // the default directory for sps document imports
		int m_DefaultExportDefId = -1; // default value export definition
		string m_DefaultExportPath; // the default directory for exports

		bool m_SpsAutoImportEnabled; // enables the sps autoImport funcionality
		int m_SpsAutoImportMaxDays = 10; // max days to import after the day of last import
		/// <summary>
		/// DateTime.MinValue means no autoimport day has been recorded yet.
		/// </summary>
		DateTime m_SpsAutoImportLastDayImported = DateTime.MinValue; // the day imported in the last autoimport run
		DateTime m_SpsAutoImportLastRun = DateTime.MinValue; // the day of the last autoimport run (for information only)

		int m_AutoExportDefId = -1; // palnt export definition which should be used for auto exports
		string m_AutoExportPath = string.Empty; // the playt dxf file that should be used on aoto exports
		string m_AutoExportPostCommand = string.Empty; // a command line command that should be run after each export to handle the generated export files
		/// <summary>
		/// Used only as the default period for new export definitions; existing definitions keep
		/// their own period.
		/// </summary>
		int m_AutoExportDefPeriodInDays = 365; // default number of days for export period queries when creating new export definitions

		/// <summary>
		/// gets or sets the format in wich all values in the document should be displayed by default
		/// </summary>
		public string NumberFormat {
			get { return m_sNumberFormat; }
			set {
				// Every setter compares before assigning, so setting the same value again raises
				// no event.
				if (m_sNumberFormat != value) {
					m_sNumberFormat = value;
					FireSettingChanged(PlantDocSettingItems.NumberFormat);
				}
			}
		}
		/// <summary>
		/// gets or sets the default vlaue for the flow label text
		/// </summary>
		public FlowLabelText FlowLabelFormat {
			get { return m_FlowLabelText; }
			set {
				if (m_FlowLabelText != value) {
					m_FlowLabelText = value;
					FireSettingChanged(PlantDocSettingItems.FlowLabelFormat);
				}
			}
		}
		/// <summary>
		/// gets or sets the default value import definition id if a non sps value import should be executed
		/// </summary>
		public int DefaultImportDefId {
			get { return m_DefaultImportDefId; }
			set {
				if (m_DefaultImportDefId != value) {
					m_DefaultImportDefId = value;
					FireSettingChanged(PlantDocSettingItems.DefaultImportDefId);
				}
			}
		}
		/// <summary>
		/// gets or sets the default directory for non sps value imports
		/// </summary>
		public string DefaultImportPath {
			get { return m_DefaultImportPath; }
			set {
				if (m_DefaultImportPath != value) {
					m_DefaultImportPath = value;
					FireSettingChanged(PlantDocSettingItems.DefaultImportPath);
				}
			}
		}
		/// <summary>
		/// gets or sets the import definition for sps imports
		/// </summary>
		public int SpsImportDefId {
			get { return m_SpsImportDefId; }
			set {
				if (m_SpsImportDefId != value) {
					m_SpsImportDefId = value;
					FireSettingChanged(PlantDocSettingItems.SpsImportDefId);
				}
			}
		}
		/// <summary>
		/// gets or sets the directory for sps value imports
		/// </summary>
		public string SpsImportPath {
			get { return m_SpsImportPath; }
			set {
				if (m_SpsImportPath != value) {
					m_SpsImportPath = value;
					FireSettingChanged(PlantDocSettingItems.SpsImportPath);
				}
			}
		}
		/// <summary>
		/// gets or sets the default value export definition
		/// </summary>
		public int DefaultExportDefId {
			get { return m_DefaultExportDefId; }
			set {
				if (m_DefaultExportDefId != value) {
					m_DefaultExportDefId = value;
					FireSettingChanged(PlantDocSettingItems.DefaultExportDefId);
				}
			}
		}
		/// <summary>
		/// gets or sets the default directory for exports
		/// </summary>
		public string DefaultExportPath {
			get { return m_DefaultExportPath; }
			set {
				if (m_DefaultExportPath != value) {
					m_DefaultExportPath = value;
					FireSettingChanged(PlantDocSettingItems.DefaultExportPath);
				}
			}
		}

		/// <summary>
		/// gets or sets the value that specifies if the sps autoImport funcionality is enabled or disabled
		/// </summary>
		public bool SpsAutoImportEnabled {
			get { return m_SpsAutoImportEnabled; }
			set {
				if (m_SpsAutoImportEnabled != value) {
					m_SpsAutoImportEnabled = value;
					FireSettingChanged(PlantDocSettingItems.SpsAutoImportEnabled);
				}
			}
		}

		/// <summary>
		/// gets or sets the value that specifies the max days to import after the day of last import
		/// </summary>
		public int SpsAutoImportMaxDays {
			get { return m_SpsAutoImportMaxDays; }
			set {
				if (m_SpsAutoImportMaxDays != value) {
					m_SpsAutoImportMaxDays = value;
					FireSettingChanged(PlantDocSettingItems.SpsAutoImportMaxDays);
				}
			}
		}
		/// <summary>
		/// gets or sets the value that specifies the day imported in the last autoimport run
		/// </summary>
		public DateTime SpsAutoImportLastDayImported {
			get { return m_SpsAutoImportLastDayImported; }
			set {
				if (m_SpsAutoImportLastDayImported != value) {
					m_SpsAutoImportLastDayImported = value;
					FireSettingChanged(PlantDocSettingItems.SpsAutoImportLastDayImported);
				}
			}
		}
		/// <summary>
		/// gets or sets the value that specifies the date of the last autoimport run (for information only)
		/// </summary>
		public DateTime SpsAutoImportLastRun {
			get { return m_SpsAutoImportLastRun; }
			set {
				if (m_SpsAutoImportLastRun != value) {
					m_SpsAutoImportLastRun = value;
					FireSettingChanged(PlantDocSettingItems.SpsAutoImportLastRun);
				}
			}
		}
		/// <summary>
		/// gets or sets the <see cref="PlantDocExportDefinition"/> ID that should be used on aoto exports
		/// </summary>
		public int AutoExportDefId {
			get { return m_AutoExportDefId; }
			set {
				if (m_AutoExportDefId != value) {
					m_AutoExportDefId = value;
					FireSettingChanged(PlantDocSettingItems.AutoExportDefId);
				}
			}
		}
		/// <summary>
		/// gets or sets the directory where to store  exported data files
		/// </summary>
		public string AutoExportPath {
			get { return m_AutoExportPath; }
			set {
				if (m_AutoExportPath != value) {
					m_AutoExportPath = value;
					FireSettingChanged(PlantDocSettingItems.AutoExportPath);
				}
			}
		}
		/// <summary>
		/// gets or sets a command line command that should be run after each export to handle the generated export files
		/// </summary>
		public string AutoExportPostCommand {
			get { return m_AutoExportPostCommand; }
			set {
				if (m_AutoExportPostCommand != value) {
					m_AutoExportPostCommand = value;
					FireSettingChanged(PlantDocSettingItems.AutoExportPostCommand);
				}
			}
		}
		/// <summary>
		/// gets or sets the number of days for export queries when a new export defenition is created
		/// </summary>
		public int AutoExportDefPeriodInDays {
			get { return m_AutoExportDefPeriodInDays; }
			set {
				if (m_AutoExportDefPeriodInDays != value) {
					m_AutoExportDefPeriodInDays = value;
					FireSettingChanged(PlantDocSettingItems.AutoExportDefPeriodInDays);
				}
			}
		}

		/// <summary>
		/// fires the setting changed event
		/// </summary>
		/// <param name="item"></param>
		private void FireSettingChanged(PlantDocSettingItems item) {
			// With no subscriber the change is only stored; nothing else is notified.
			if (m_SettingChanged != null) {
				m_SettingChanged(this, new SettingsChangedEventArgs(item));
			}
		}

		/// <summary>
		/// restricts the deserialization of stored settings to the types of the settings
		/// </summary>
		private sealed class SettingsBinder : SerializationBinder {
			/// <summary>
			/// Only the settings class and the FlowLabelText enum may be created from stored bytes;
			/// any other type name in the data aborts deserialization.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName) {
				if (typeName == typeof(PlantDocumentSettings).FullName)
					return typeof(PlantDocumentSettings);
				if (typeName == typeof(FlowLabelText).FullName)
					return typeof(FlowLabelText);
				// The exception is caught in Create, which then falls back to default settings.
				throw new SerializationException(string.Format("Unzulässiger Typ '{0}' in den Dokumenteinstellungen.", typeName));
			}
		}

		/// <summary>
		/// creates a <see cref="PlantDocumentSettings"/> object from a <see cref="PlantDocument"/>
		/// </summary>
		/// <param name="doc"></param>
		/// <returns></returns>
		internal static PlantDocumentSettings Create(PlantDocument doc) {
			PlantDocumentSettings ret = new PlantDocumentSettings();
			
			// A plant without stored settings gets the defaults of the current version.
			if (doc.ThePlant.IsSettingsNull()) {
				return ret;
			}

			try {
				// load the settings from binary serialization
				using (System.IO.MemoryStream dataMem = new System.IO.MemoryStream(doc.ThePlant.Settings))
				{
					// The binder limits what the stored bytes can instantiate; the assembly name
					// is not checked, only the full type name.
					ret = (PlantDocumentSettings)new BinaryFormatter { Binder = new SettingsBinder() }.Deserialize(dataMem);
					dataMem.Close();
				}
			}
			catch(Exception ex) {
				// On failure ret still holds the freshly constructed defaults, so loading
				// continues with those.
				FWTrace.TraceException(ex, "Fehler beim Erstellen der Dokumenteinstellungen.");
			}

			// set default values for version 5 if version 4 was loaded
			if (ret.m_iVersion == 4) {
				// Order matters: version 5 defaults must be applied before version 6, because each
				// step sets m_iVersion for the next check.
				InitVersion5Defaults(ret);
				InitVersion6Defaults(ret);
			}

			// set default values for version 6 if version 5 was loaded
			if (ret.m_iVersion == 5) {
				// Also reached after the version 4 branch is skipped; a version 4 object has
				// become 6 by now, so this runs only for data stored as version 5.
				InitVersion6Defaults(ret);
			}

			// Any version not upgraded to SettingsVersion, older than 4 or newer than this code,
			// is discarded completely rather than partly used.
			if (ret.m_iVersion != SettingsVersion) {
				// if the settings structure version is wrong then all default values will be used
				FWTrace.TraceWarning(String.Format("Die Dokumenteinstellungen sind ungültig (Version '{0}').", ret.m_iVersion));
				FWTrace.TraceWarning(String.Format("Es werden die Standardwerte der Version '{0}' verwendet.", SettingsVersion));
				ret = new PlantDocumentSettings();
			}

			return ret;
		}

		/// <summary>
		/// sets values for version 5
		/// </summary>
		/// <param name="ret"></param>
		private static void InitVersion5Defaults(PlantDocumentSettings ret) {
			// Fields added in version 5 are missing from version 4 data, so they are set to the
			// same defaults a new object gets.
			ret.m_SpsAutoImportEnabled = false;
			ret.m_SpsAutoImportMaxDays = 10;
			ret.m_SpsAutoImportLastDayImported = DateTime.MinValue;
			ret.m_SpsAutoImportLastRun = DateTime.MinValue;

			ret.m_iVersion = 5;
		}

		/// <summary>
		/// sets values for version 6
		/// </summary>
		/// <param name="ret"></param>
		private static void InitVersion6Defaults(PlantDocumentSettings ret) {
			// Fields added in version 6 are missing from version 4 and 5 data, so they are set to
			// the same defaults a new object gets.
			ret.m_AutoExportDefId = -1;
			ret.m_AutoExportPath = string.Empty;
			ret.m_AutoExportPostCommand = string.Empty;
			ret.m_AutoExportDefPeriodInDays = 365;

			// Must be set last so Create recognizes the upgrade as complete.
			ret.m_iVersion = 6;
		}

		/// <summary>
		/// updates the settings in a <see cref="PlantDocument"/>
		/// </summary>
		/// <param name="doc"></param>
		internal void UpdateDocument(PlantDocument doc) {
			try {
				// save the settings as binary serialized data
				using (MemoryStream bindata = new MemoryStream()) {
					// No binder is needed when writing; the binder only matters when reading the
					// bytes back in Create.
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Serialize(bindata, this);
					// The whole object is stored, including m_iVersion, which Create relies on to
					// upgrade later.
					doc.ThePlant.Settings = bindata.ToArray();

					bindata.Close();
				}
			} catch(Exception ex) {
				FWTrace.TraceException(ex, "Fehler beim aktualisieren der Dokumenteinstellungen.");
				// when there is an error this will be ignored and the settings will be lost
				// it is assumed that all settings have their own defaults
			}
		}
	}
}
