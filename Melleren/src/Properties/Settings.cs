using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Melleren.Facade;

namespace Melleren.Properties
{
	/// <summary>
	/// The methods and derived values of the settings: the folders the dialogs start in, the
	/// credentials of the automatic logon, and the messages and warnings the user suppressed.
	/// </summary>
	internal sealed partial class Settings
	{
		private const int MaxMruConnections = 10;

		public Settings()
		{
			// Mono saves a value that still holds its default as empty; set to itself, the default is saved.
			SettingsSaving += delegate
			{
				foreach (SettingsPropertyValue value in PropertyValues)
					value.PropertyValue = value.PropertyValue;
			};
		}

		#region Derived values

		/// <summary>
		/// The connection of the plant database; the stored setting is AppConnectionString.
		/// </summary>
		public string ConnectionString
		{
			get { return AppConnectionString; }
			set { AppConnectionString = value; }
		}

		/// <summary>
		/// The plant template for new documents; a relative DefaultPlantTemplate is taken from
		/// the program folder.
		/// </summary>
		public string DefaultPlantTemplatePath
		{
			get { return Path.Combine(Application.StartupPath, DefaultPlantTemplate); }
		}

		/// <summary>
		/// Recently used connection strings, newest first.
		/// </summary>
		public MruList MruConnections
		{
			get { return new MruList(MaxMruConnections, MruConnectionList); }
		}

		public bool Diagram_ShowGrid
		{
			get { return Diagram_ShowGrid_Intern; }
			set { Diagram_ShowGrid_Intern = value; }
		}

		public bool Diagram_AnchorsVisible
		{
			get { return Diagram_AnchorsVisible_Intern; }
			set { Diagram_AnchorsVisible_Intern = value; }
		}

		#endregion

		#region Directories

		/// <summary>
		/// Folder the open dialog starts in: the last one used, else the user's documents.
		/// </summary>
		public string GetOpenFromDirectory()
		{
			return ExistingDirectory(LastOpenedFromDirectory, PersonalDirectory);
		}

		/// <summary>
		/// Folder the save dialogs start in: the last one used, else the user's documents.
		/// </summary>
		public string GetSaveAsDirectory()
		{
			return ExistingDirectory(LastSavedAsDirectory, PersonalDirectory);
		}

		/// <summary>
		/// Folder of the plant templates: the last one used, else Templates in the program folder.
		/// </summary>
		public string GetTemplateDirectory()
		{
			return ExistingDirectory(LastTemplateDirectory, ProgramDirectory("Templates"));
		}

		/// <summary>
		/// Folder the reports are written to: the last one used, else the user's documents.
		/// </summary>
		public string GetReportDirectory()
		{
			return ExistingDirectory(LastReportOutputDirectory, PersonalDirectory);
		}

		/// <summary>
		/// Local folder the report templates stored in the database are written to before a
		/// report is built.
		/// </summary>
		public string GetReportTemplateDirectory()
		{
			return UserDataDirectory("ReportTemplates");
		}

		/// <summary>
		/// Folder of the backups: the configured backup folder, else the user's documents.
		/// </summary>
		public string GetBackupDirectory()
		{
			return ExistingDirectory(DbBackupPath, PersonalDirectory);
		}

		/// <summary>
		/// Local folder of the light (SQL CE) databases, such as the demo database.
		/// </summary>
		public string GetLightDbDir()
		{
			return UserDataDirectory("Database");
		}

		/// <summary>
		/// Folder a light database is exported to: the last save folder, else the user's
		/// documents.
		/// </summary>
		public string GetExportLightDbDirectory()
		{
			return GetSaveAsDirectory();
		}

		/// <summary>
		/// Folder the charts are exported to: the last save folder, else the user's documents.
		/// </summary>
		public string GetDiagramDirectory()
		{
			return GetSaveAsDirectory();
		}

		/// <summary>
		/// Folder the chart templates are imported from: Templates in the program folder, else the
		/// user's documents.
		/// </summary>
		public string GetDiagramTemplateDirectory()
		{
			return ExistingDirectory(ProgramDirectory("Templates"), PersonalDirectory);
		}

		private static string PersonalDirectory
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); }
		}

		private static string ProgramDirectory(string name)
		{
			return Path.Combine(Application.StartupPath, name);
		}

		private static string UserDataDirectory(string name)
		{
			string dir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Melleren"), name);
			Directory.CreateDirectory(dir);
			return dir;
		}

		private static string ExistingDirectory(string dir, string defaultDir)
		{
			if (!String.IsNullOrEmpty(dir) && Directory.Exists(dir))
				return dir;
			return defaultDir;
		}

		#endregion

		#region Credentials

		/// <summary>
		/// The saved user of the automatic logon; pwd gets the saved password (empty when none is
		/// saved or it was saved by another Windows user).
		/// </summary>
		public string GetCredentials(out string pwd)
		{
			pwd = String.Empty;
			if (!String.IsNullOrEmpty(AutoLogonPwd))
			{
				try
				{
					byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(AutoLogonPwd), null, DataProtectionScope.CurrentUser);
					pwd = Encoding.UTF8.GetString(data);
				}
				catch (Exception)
				{
					pwd = String.Empty;
				}
			}
			return AutoLogonUser;
		}

		/// <summary>
		/// Saves user and password for the automatic logon; the password is protected for the
		/// current Windows user.
		/// </summary>
		public void SaveCredentials(string user, string pwd)
		{
			AutoLogonUser = user;
			if (String.IsNullOrEmpty(pwd))
				AutoLogonPwd = String.Empty;
			else
				AutoLogonPwd = Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser));
		}

		public void ClearCredentials()
		{
			AutoLogonUser = String.Empty;
			AutoLogonPwd = String.Empty;
		}

		#endregion

		#region Suppressed messages

		public bool IsSuppressedMessage(SuppresedMessageKey key)
		{
			return Contains(SuppressedMessages, key.ToString());
		}

		public void AddSuppressedMessage(SuppresedMessageKey key)
		{
			SuppressedMessages = SetItem(SuppressedMessages, key.ToString(), true);
		}

		/// <summary>
		/// Whether warnings with the code of this result are suppressed.
		/// </summary>
		public bool IsSuppressedWarning(ValidationResult result)
		{
			return Contains(SuppressedWarnings, result.Code.ToString());
		}

		/// <summary>
		/// Suppresses (or shows again) the warnings with the code of this result.
		/// </summary>
		public void SupressWarning(ValidationResult result, bool suppress)
		{
			SuppressedWarnings = SetItem(SuppressedWarnings, result.Code.ToString(), suppress);
		}

		private static bool Contains(StringCollection items, string item)
		{
			return items != null && items.Contains(item);
		}

		/// <summary>
		/// Returns the list with the item added or removed; the caller assigns it back, so the
		/// setting is marked as changed.
		/// </summary>
		private static StringCollection SetItem(StringCollection items, string item, bool present)
		{
			StringCollection result = new StringCollection();
			if (items != null)
			{
				foreach (string s in items)
				{
					if (s != item)
						result.Add(s);
				}
			}
			if (present)
				result.Add(item);
			return result;
		}

		#endregion
	}
}
