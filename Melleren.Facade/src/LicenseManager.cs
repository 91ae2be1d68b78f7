/*
 * Loads, installs, renews and removes license files for the single key mode fixed at construction,
 * and publishes the result as Permissions.Current. License files live in one directory: a
 * "Customer\License" folder beside the assembly if it exists, otherwise
 * CommonApplicationData\company\product. SN and HWID file names encode "serial@customerKey" after
 * a mode prefix. Names are parsed by GetSerialAndCusomerFromLicenseFile, which passes the
 * remainder to the mode-specific key check. Service mode, renewal and key installation fetch data
 * from LicenseService. Any load that fails falls back to a demo file copied from the startup
 * directory.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using Melleren.Common;
using Melleren.Framework;

namespace Melleren.Facade
{
	public class LicenseManager
	{
		/// <summary>
		/// The SN and HWID prefixes start license file names; the part after the prefix, up to
		/// ".license", is "serial@customerKey".
		/// </summary>
		private const string SN_PREFIX = "melleRen-SN-";
		private const string HWID_PREFIX = "melleRen-HWID-";
		/// <summary>
		/// The three fixed file names are recognized by IsLicenseFile regardless of mode.
		/// </summary>
		const string PermissionFile = "melleRen.license";
		const string ExpertPermissionFile = "melleRenExpert.license";
		const string DemoPermissionFile = "melleRenDemo.license";
		/// <summary>
		/// Service mode always asks the service with this serial and customer key pair.
		/// StandardModeSerial is handed out as the second Permissions argument for the fixed
		/// standard and demo files.
		/// </summary>
		const string ServiceModeSerial = "YOUR_SERVICE_MODE_SERIAL";
		const string ServiceModeCustomerKey = "MELLEREN";
		const string StandardModeSerial = "YOUR_STANDARD_MODE_SERIAL";

		/// <summary>
		/// The mode selects the file lookup, the key syntax, the file name prefix and the service
		/// serial type.
		/// </summary>
		LicenseKeyMode mode;

		public LicenseManager(LicenseKeyMode mode)
		{
			this.mode = mode;
		}

		/// <summary>
		/// The lookup order depends on the mode. Service asks the service. SN tries prefixed files,
		/// then the standard file, then the demo file. HWID tries prefixed files, then the expert
		/// file. Dongle searches USB drives, and Demo uses the demo file. A Permissions constructor
		/// failure is swallowed, so it lands in the demo fallback. That fallback returns
		/// PartialSuccess with a message. Any exception outside these steps, such as a missing demo
		/// source during the copy, becomes Failure with the exception text.
		/// </summary>
		public ResultCode LoadPermissions(out string resultMessage)
		{
			try
			{
				Permissions perms = null;
				string customerProductName = null;
				string licPath = null;
				resultMessage = null;

				// Service-Lizenz immer von Service holen
				if (this.mode == LicenseKeyMode.Service)
				{
					var service = new LicenseService();
					perms = service.CreatePermissions(ServiceModeCustomerKey, ServiceModeSerial, this.mode);
				}
				else
				{
					if (this.mode == LicenseKeyMode.SN)
					{
						licPath = GetDefaultLicenseFile(out customerProductName);

						// GetDefaultLicenseFile returns the standard path even when that file is
						// absent, so this check is what switches to the demo file.
						if (!File.Exists(licPath))
							licPath = GetDemoLicenseFile(out customerProductName);
					}
					else if (this.mode == LicenseKeyMode.HWID)
					{
						licPath = GetHwidLicenseFile(out customerProductName);
					}
					else if (this.mode == LicenseKeyMode.Dongle)
					{
						licPath = this.QueryUsbLicenseFile(out customerProductName);
					}
					else if (this.mode == LicenseKeyMode.Demo)
					{
						licPath = GetDemoLicenseFile(out customerProductName);
					}

					// A null path (for example, no USB license found) fails File.Exists and leads
					// to the fallback.
					if (File.Exists(licPath) && customerProductName != null)
					{
						try
						{
							perms = new Permissions(licPath, customerProductName);
						}
						catch
						{
						}
					}
				}

				// Permissions.Current is replaced by the demo permissions here, so callers must
				// read the PartialSuccess code to tell that the requested license was not loaded.
				if (perms == null)
				{
					// auf Demolizenz im Programmverzeichnis (siehe GetDemoLicenseFile) zurückgreifen
					licPath = GetDemoLicenseFile(out customerProductName);
					perms = new Permissions(licPath, customerProductName);
					if (licPath != null)
					{
						resultMessage = "Die Lizenz konnte nicht geladen werden!" + Environment.NewLine
							+ "Da die Lizenz nicht geladen werden konnte wird die Demolizenz verwendet.";
						Permissions.Current = perms;
						return ResultCode.PartialSuccess;
					}
				}

				if (perms == null)
				{
					resultMessage = "Fehler beim Laden der Lizenz!" + Environment.NewLine
						+ string.Format("Die Lizenz ({0}) konnte nicht geladen werden.", this.mode);
					return ResultCode.Failure;
				}

				Permissions.Current = perms;
				return ResultCode.Success;
			}
			catch (Exception ex)
			{
				resultMessage = string.Format("Fehler beim Laden der Lizenz ({0})!{1}", this.mode, Environment.NewLine) + ex.ToString();
				return ResultCode.Failure;
			}
		}

		/// <summary>
		/// A source name that is not a recognized license name is renamed to the expert or standard
		/// file name, depending on a "melleRenExpert" start. Prefix-matching license files for the
		/// current mode are deleted before the copy.
		/// </summary>
		public void InstallLicenseFile(string sourceFilePath)
		{
			string licFile = Path.GetFileName(sourceFilePath);

			if (!this.IsLicenseFile(licFile))
			{
				licFile = licFile.StartsWith("melleRenExpert", StringComparison.OrdinalIgnoreCase)
					? ExpertPermissionFile
					: PermissionFile;
			}

			this.DeleteLicenseFiles();

			licFile = Path.Combine(this.GetLicenseFileDirectory(), licFile);

			// Clearing the attributes first keeps a read-only target from making the overwrite
			// fail. The second call leaves the copy writable for later deletes and overwrites.
			if (File.Exists(licFile))
				File.SetAttributes(licFile, FileAttributes.Normal);

			File.Copy(sourceFilePath, licFile, true);
			File.SetAttributes(licFile, FileAttributes.Normal);
		}

		/// <summary>
		/// Works only in SN and HWID modes and requires Permissions.Current to be set. The serial
		/// and customer key come from the current license file's name. After a 5-second
		/// reachability test, fresh permissions are fetched and the existing users and groups are
		/// merged into them. The result becomes current and is written over the same file path.
		/// </summary>
		public LicenseRenewResult RenewLicense()
		{
			Permissions currentPerms = Permissions.Current;
			LicenseService service = new LicenseService();
			string serial, customerKey;

			if (this.mode == LicenseKeyMode.SN)
			{
				if (!this.GetSerialAndCusomerFromLicenseFile(currentPerms.PermissionFile, SN_PREFIX, out serial, out customerKey))
					return LicenseRenewResult.NoValidLicenseFile;
			}
			else if (this.mode == LicenseKeyMode.HWID)
			{
				if (!this.GetSerialAndCusomerFromLicenseFile(currentPerms.PermissionFile, HWID_PREFIX, out serial, out customerKey))
					return LicenseRenewResult.NoValidLicenseFile;
			}
			else // Service/Dongle/Demo
				return LicenseRenewResult.NoValidLicenseFile;

			if (!service.TestConnection(5000))
				return LicenseRenewResult.LizenseServiceTimout;

			Permissions perms = service.CreatePermissions(customerKey, serial, this.mode);
			if (perms == null)
				return LicenseRenewResult.CantLoadFromLicenseService;

			MigrateLogins(currentPerms, perms);

			Permissions.Current = perms;
			perms.SaveAs(currentPerms.PermissionFile);
			return LicenseRenewResult.OK;
		}

		/// <summary>
		/// Parses the typed key for the current mode and checks that the service responds within 5
		/// seconds. Only after fresh permissions arrive are the old prefix-matching files deleted
		/// and the new ones saved under a name built from the key.
		/// </summary>
		public LicenseRenewResult InstallLicense(string licenseKey)
		{
			Permissions currentPerms = Permissions.Current;
			LicenseService service = new LicenseService();
			string serial, customerKey;

			if (!this.GetSerialAndCusomerFromLicenseKey(licenseKey, out customerKey, out serial))
				return LicenseRenewResult.InvalidLicenseKey;

			if (!service.TestConnection(5000))
				return LicenseRenewResult.LizenseServiceTimout;

			Permissions perms = service.CreatePermissions(serial, customerKey, this.mode);
			if (perms == null)
				return LicenseRenewResult.CantLoadFromLicenseService;

			DeleteLicenseFiles();

			Permissions.Current = perms;
			perms.SaveAs(this.BuildLicenseFilePath(customerKey, serial));
			return LicenseRenewResult.OK;


		}

		/// <summary>
		/// SN mode yields "serial@customerKey" from the file name. HWID mode yields this machine's
		/// HWID with the customer key, or the HWID alone when the file name does not parse. Dongle
		/// mode yields the USB device serial, or null. Every other mode yields null.
		/// </summary>
		public string GetLicenseKey(Permissions perms = null)
		{
			if (perms == null)
				perms = Permissions.Current;

			string serial, customerKey;

			if (this.mode == LicenseKeyMode.SN)
			{
				if (this.GetSerialAndCusomerFromLicenseFile(perms.PermissionFile, LicenseFilePrefix, out serial, out customerKey))
					return serial + "@" + customerKey;
			}
			else if (this.mode == LicenseKeyMode.HWID)
			{
				if (this.GetSerialAndCusomerFromLicenseFile(perms.PermissionFile, LicenseFilePrefix, out serial, out customerKey))
					return QueryHwid() + "@" + customerKey;
				else
					return QueryHwid() ?? "";
			}
			else if (this.mode == LicenseKeyMode.Dongle)
			{
				this.QueryUsbLicenseFile(out serial);
				return serial;
			}

			return null;
		}

		/// <summary>
		/// Returns the first SN-prefixed file whose name parses, with its serial. Otherwise it
		/// returns the standard path and StandardModeSerial, first copying a standard file from the
		/// legacy "melleRen 2.0" directory when only that one exists. When a custom license
		/// directory exists, both directory lookups resolve to it.
		/// </summary>
		private string GetDefaultLicenseFile(out string serial)
		{
			// Default-Lizenzdatei in 'common App data'
			string path;
			foreach(string licFile in Directory.GetFiles(this.GetLicenseFileDirectory(), "melleRen-SN-*.license"))
			{
				string customerKey;
				if (this.GetSerialAndCusomerFromLicenseFile(licFile, SN_PREFIX, out serial, out customerKey))
				{
					return licFile;
				}
			}

			path = Path.Combine(this.GetLicenseFileDirectory(), PermissionFile);

			// Standardlizenz (melleRen 2.0)
			serial = StandardModeSerial;

			// wenn das alte melleRen-Lizenzfile im common app data existiert kopieren
			if (!File.Exists(path))
			{
				var oldLicPath = Path.Combine(this.GetLicenseFileDirectory("melleRen 2.0"), PermissionFile);
				if (File.Exists(oldLicPath))
				{
					File.Copy(oldLicPath, path);
				}
			}

			return path;
		}

		/// <summary>
		/// Recognition uses only the file name: one of the three fixed names (case-insensitive), or
		/// a prefixed name that parses as a key for the current mode. In Service, Dongle and Demo
		/// modes, prefixed names are therefore never recognized, and in HWID mode only names
		/// carrying this machine's HWID are.
		/// </summary>
		private bool IsLicenseFile(string filePath)
		{
			string fileName = Path.GetFileName(filePath);
			if (string.Equals(fileName, PermissionFile, StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (string.Equals(fileName, ExpertPermissionFile, StringComparison.InvariantCultureIgnoreCase))
				return true;
			if (string.Equals(fileName, DemoPermissionFile, StringComparison.InvariantCultureIgnoreCase))
				return true;

			string serial;
			string customerKey;

			if (this.GetSerialAndCusomerFromLicenseFile(fileName, SN_PREFIX, out serial, out customerKey))
				return true;
			if (this.GetSerialAndCusomerFromLicenseFile(fileName, HWID_PREFIX, out customerKey, out serial))
				return true;

			return false;
		}

		/// <summary>
		/// Returns the first HWID-prefixed file that parses for this machine. Otherwise it returns
		/// the expert file path with the current HWID, copying the expert file from the legacy
		/// directory when only that one exists.
		/// </summary>
		private string GetHwidLicenseFile(out string serial)
		{
			// Default-Lizenzdatei in 'common App data'
			foreach (string licFile in Directory.GetFiles(this.GetLicenseFileDirectory(), "melleRen-HWID-*.license"))
			{
				string customerKey;
				if (this.GetSerialAndCusomerFromLicenseFile(licFile, HWID_PREFIX, out serial, out customerKey))
				{
					return licFile;
				}
			}

			var licPath = Path.Combine(this.GetLicenseFileDirectory(), ExpertPermissionFile);
			serial = QueryHwid();
			if (!File.Exists(licPath))
			{
				// falls alte Lizenz-Datei im 'melleRen 2.0' Ordner existiert kopieren
				var oldLicPath = Path.Combine(this.GetLicenseFileDirectory("melleRen 2.0"), ExpertPermissionFile);
				if (File.Exists(oldLicPath))
				{
					File.Copy(oldLicPath, licPath);
				}
			}

			return licPath;
		}

		private string _startupDir;
		/// <summary>
		/// Caches the directory of the startup path, which is where the demo license is shipped.
		/// </summary>
		private string StartupDir
		{
			get
			{
				if (this._startupDir == null)
					this._startupDir = Path.GetDirectoryName(Melleren.Common.AssemblyUtil.GetStartupPath());

				return this._startupDir;
			}
		}


		/// <summary>
		/// The demo file is copied into the license directory on first use; File.Copy throws if the
		/// startup directory lacks it.
		/// </summary>
		private string GetDemoLicenseFile(out string serial)
		{
			var licPath = Path.Combine(this.GetLicenseFileDirectory(), DemoPermissionFile);
			if (!File.Exists(licPath))
			{
				File.Copy(Path.Combine(this.StartupDir, DemoPermissionFile), licPath);
			}
			serial = StandardModeSerial;
			return licPath;
		}

		/// <summary>
		/// Each logical drive's first two characters (for example "E:") are passed to WmiHelper.
		/// Only drives that report a non-empty USB serial are checked for the standard license file
		/// at their root. The first hit returns that file, with the device serial as the out value;
		/// otherwise both the result and the out value are null.
		/// </summary>
		private string QueryUsbLicenseFile(out string serial)
		{
			serial = null;

			foreach (var drive in Directory.GetLogicalDrives())
			{
				var deviceSerialNumber = WmiHelper.GetSerialNumberFromUsbDriveLetter(drive.Substring(0, 2));
				if (!string.IsNullOrEmpty(deviceSerialNumber))
				{
					var licFile = drive + PermissionFile;
					if (File.Exists(licFile))
					{
						serial = deviceSerialNumber;
						return licFile;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gibt den Pfad zum Lizenzdateiverzeichnis zurück.
		/// </summary>
		/// <returns>der Pfad (wird das Verzeichnis automatisch erstellt falls es nicht existiert)</returns>
		private string GetLicenseFileDirectory(string productName = null)
		{
			// A custom license directory overrides everything, including an explicit productName.
			// Otherwise the path is root\company\product, created when missing, so even the legacy
			// lookups create their folder.
			if (!string.IsNullOrEmpty(this.CustomLicenseDirectory))
				return this.CustomLicenseDirectory;

			string root = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string pathFormat = "{0}" + Path.DirectorySeparatorChar + "{1}" + Path.DirectorySeparatorChar + "{2}";
			string company = this.AssemblyCompany;
			string product = String.IsNullOrEmpty(productName) ? this.AssemblyProduct : productName;

			var path = string.Format(CultureInfo.CurrentCulture, pathFormat, root, company, product);
			if (!Directory.Exists(path))
				Framework.FileSystem.CreateDirectory(path, true);

			return path;
		}

		private string _customLicenseDirectory;
		/// <summary>
		/// An empty string is cached when the folder is absent, so the check on disk runs once and
		/// an empty value means no override.
		/// </summary>
		private string CustomLicenseDirectory
		{
			get
			{
				if (this._customLicenseDirectory == null)
				{
					var exe = Assembly.GetExecutingAssembly().Location;

					// im Standardinstallationsverzeichnis (MellerenClient\Bin) nach dem Ordner für eine Custom-Lizenzdatei suchen
					var dir = Path.Combine(Path.GetDirectoryName(exe), Path.Combine("..", "Customer", "License"));
					dir = Path.GetFullPath(dir);

					this._customLicenseDirectory = Directory.Exists(dir) ? dir : string.Empty;
				}

				return this._customLicenseDirectory;
			}
		}

		private string _assemblyCompany;
		/// <summary>
		/// Read once from the assembly attributes and cached; it is the middle segment of the
		/// license directory path.
		/// </summary>
		private string AssemblyCompany
		{
			get
			{
				if (this._assemblyCompany == null)
				{
					this._assemblyCompany = AssemblyUtil.GetAssemblyCompany();
				}

				return this._assemblyCompany;
			}
		}

		private string _assemblyProduct;
		/// <summary>
		/// Read once from the assembly attributes and cached; it is the last segment of the license
		/// directory path unless a product name is passed.
		/// </summary>
		private string AssemblyProduct
		{
			get
			{
				if (this._assemblyProduct == null)
				{
					this._assemblyProduct = AssemblyUtil.GetAssemblyProduct();
				}

				return this._assemblyProduct;
			}
		}

		/// <summary>
		/// Dispatches on the mode; Service, Dongle and Demo keys are always rejected.
		/// </summary>
		private bool GetSerialAndCusomerFromLicenseKey(string licenseKey, out string serial, out string customerKey)
		{
			serial = customerKey = null;

			if (this.mode == LicenseKeyMode.SN)
				return GetSerialAndCusomerFromSNKey(licenseKey, out serial, out customerKey);
			else if (this.mode == LicenseKeyMode.HWID)
				return GetSerialAndCusomerFromHwidKey(licenseKey, out serial, out customerKey);
			else // Service/Dongle/Demo
				return false;
		}

		/// <summary>
		/// Splits at the last '@', so the customer key cannot contain '@'. The serial must be 36
		/// characters long (the default Guid text length) and parse as a Guid, and the customer key
		/// must not be empty.
		/// </summary>
		private bool GetSerialAndCusomerFromSNKey(string licenseKey, out string serial, out string customerKey)
		{
			serial = customerKey = null;
			if (string.IsNullOrEmpty(licenseKey))
				return false;

			int idxAt = licenseKey.LastIndexOf('@');
			if (idxAt == -1)
				return false;

			serial = licenseKey.Substring(0, idxAt);
			customerKey = licenseKey.Substring(idxAt + 1);

			// Test
			int serialLength = serial.Length;

			// die Länge ist static -> Dummy-Instanz erzeugen ;-)
			Guid dummy = Guid.Empty;
			if (serialLength != dummy.ToString().Length)
				return false;
			if (customerKey.Length < 1)
				return false;
			try
			{
				Guid g = new Guid(serial);
			}
			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Besides a non-empty HWID and customer key, the HWID must equal this machine's QueryHwid
		/// result, so a key issued for another machine fails.
		/// </summary>
		private bool GetSerialAndCusomerFromHwidKey(string hwidKey, out string serial, out string customerKey)
		{
			serial = customerKey = null;
			if (string.IsNullOrEmpty(hwidKey))
				return false;

			int idxAt = hwidKey.LastIndexOf('@');
			if (idxAt == -1)
				return false;

			serial = hwidKey.Substring(0, idxAt);
			customerKey = hwidKey.Substring(idxAt + 1);

			// Test
			int hwidLength = serial.Length;
			if (hwidLength < 1)
				return false;
			if (customerKey.Length < 1)
				return false;

			return serial == QueryHwid();
		}

		/// <summary>
		/// Holt aus dem Lizenzdateinamen die Seriennummer und den Custmer-Key und generiert daraus den Licence-Key.
		/// </summary>
		/// <param name="path">der Dateiname der Lizenzdatei</param>
		/// <returns>der Licence-Key oder null bei einem Fehler (etwa falsche Format)</returns>
		private bool GetSerialAndCusomerFromLicenseFile(string path, string prefix, out string serial, out string customerKey)
		{
			customerKey = null;
			serial = null;

			string file = Path.GetFileName(path);

			if (string.IsNullOrEmpty(file))
				return false;
			if (!file.StartsWith(prefix))
				return false;
			file = Path.GetFileNameWithoutExtension(file);
			// absplitten des SN-Prefix und der Extension
			file = file.Substring(prefix.Length, file.Length - prefix.Length);

			bool result = GetSerialAndCusomerFromLicenseKey(file, out serial, out customerKey);

			return result;
		}

		/// <summary>
		/// Übernimmt Benutzer/Benutzergruppen von einer Permission-Datei in eine zweite.
		/// </summary>
		/// <remarks>
		/// Es werden bestehende User/Gruppen mit den neuen überschrieben. Im Ziel bereits existierende
		/// User/Gruppen, die nicht in der Quelle existieren, bleiben unverändert.
		/// </remarks>
		/// <param name="sourcePerms"></param>
		/// <param name="destPerms"></param>
		/// <returns>true wenn die Benutzer übertragen wurden; sonst false</returns>
		private bool MigrateLogins(Permissions sourcePerms, Permissions destPerms)
		{
			if (sourcePerms == null || destPerms == null)
				return false;

			return this.MigrateLogins(sourcePerms.Data, destPerms.Data);
		}

		private bool MigrateLogins(PermissionData source, PermissionData dest)
		{
			if (source == null || dest == null)
				return false;

			// Users are matched by UserGuid; an existing destination user is overwritten, and a
			// missing one is imported.
			foreach (PermissionData.UserRow srcUser in ((DataTable)source.User).Select())
			{
				var user = dest.User.FindByUserGuid(srcUser.UserGuid);
				if (user != null)
					UpdateUser(srcUser, user);
				else
					AddUser(srcUser, dest);
			}

			return true;
		}

		/// <summary>
		/// ImportRow copies the row's values into the destination table, then the user's
		/// memberships are merged into the destination.
		/// </summary>
		private void AddUser(PermissionData.UserRow srcUser, PermissionData dest)
		{
			((DataTable)dest.User).ImportRow(srcUser);

			this.UpdateGroupMembership(srcUser, dest.GroupMember);
		}

		/// <summary>
		/// Copying the whole ItemArray assumes both user tables share the same column layout. The
		/// destination data set is reached through the row so that its memberships can be merged
		/// too.
		/// </summary>
		private void UpdateUser(PermissionData.UserRow srcUser, PermissionData.UserRow destUser)
		{
			destUser.ItemArray = srcUser.ItemArray.Clone() as object[];

			PermissionData destData = destUser.Table.DataSet as PermissionData;

			this.UpdateGroupMembership(srcUser, destData.GroupMember);
		}

		/// <summary>
		/// Memberships are keyed by user GUID and group id: matching rows are overwritten and new
		/// ones imported. Destination memberships absent from the source stay as they are.
		/// </summary>
		private void UpdateGroupMembership(PermissionData.UserRow srcUser, PermissionData.GroupMemberDataTable memberTable)
		{
			foreach (var srcGroupMember in srcUser.GetGroupMemberRows())
			{
				var groupMem = memberTable.FindByUserGuidGroupId(srcUser.UserGuid, srcGroupMember.GroupId);
				if (groupMem != null)
					groupMem.ItemArray = srcGroupMember.ItemArray.Clone() as object[];
				else
					((DataTable)memberTable).ImportRow(srcGroupMember);
			}
		}

		/// <summary>
		/// Entfernt alle in Frage kommenden Lizenz-Dateien im LicenseVerzeichnis.
		/// </summary>
		private void DeleteLicenseFiles()
		{
			foreach (var licFile in Directory.GetFiles(this.GetLicenseFileDirectory(), this.LicenseFilePrefix + "*.license"))
			{
				string serial;
				string customerKey;
				if (this.GetSerialAndCusomerFromLicenseFile(licFile, this.LicenseFilePrefix, out serial, out customerKey))
				{
					File.Delete(licFile);
				}
			}
		}

		private string _licenseFilePrefix;
		/// <summary>
		/// The prefix is computed once from the mode; every mode other than SN and HWID, Service
		/// included, gets an empty prefix.
		/// </summary>
		private string LicenseFilePrefix
		{
			get
			{
				if (this._licenseFilePrefix == null)
				{
					if (this.mode == LicenseKeyMode.SN)
						this._licenseFilePrefix = SN_PREFIX;
					else if (this.mode == LicenseKeyMode.HWID)
						this._licenseFilePrefix = HWID_PREFIX;
					else // Dongle/Demo
						this._licenseFilePrefix = "";
				}

				return this._licenseFilePrefix;
			}
		}

		/// <summary>
		/// Builds "&lt;prefix&gt;&lt;first&gt;@&lt;second&gt;.license" in the license directory,
		/// the same shape that GetSerialAndCusomerFromLicenseFile parses back.
		/// </summary>
		private string BuildLicenseFilePath(string serial, string customerKey)
		{
			return Path.Combine(this.GetLicenseFileDirectory(), this.LicenseFilePrefix + serial + "@" + customerKey + ".license");
		}

		/// <summary>
		/// Removes recognized license files from both the current and the legacy directory. Files
		/// with other names, or prefixed files that do not parse for the current mode, stay.
		/// </summary>
		public void RemoveAllLicenses()
		{
			// in "Melleren" app directories
			foreach (var file in Directory.GetFiles(this.GetLicenseFileDirectory(), "*.license"))
			{
				if (IsLicenseFile(file))
					File.Delete(file);
			}

			// in legacy "melleRen 2.0" app directory
			foreach (var file in Directory.GetFiles(this.GetLicenseFileDirectory("melleRen 2.0"), "*.license"))
			{
				if (IsLicenseFile(file))
					File.Delete(file);
			}
		}

		/// <summary>
		/// Uses the same mode-specific check as installation, so in HWID mode the key must also
		/// match this machine.
		/// </summary>
		public bool IsValidLicenseKeyFormat(string licenseKey)
		{
			string serial, customerKey;

			return this.GetSerialAndCusomerFromLicenseKey(licenseKey, out serial, out customerKey);
		}

		/// <summary>
		/// Ermittelt die Rechner HWID oder eine Ersatz-HWID falls bei der Ermittlung der HW-Id Fehler auftraten.
		/// </summary>
		/// <returns>die HWID</returns>
		public static string QueryHwid()
		{
			string hwid = null;

			// HWID
			try
			{
				hwid = WmiHelper.GetSerialNumberFromDriveLetter(Environment.SystemDirectory.Substring(0, 2));

				if (hwid != null && hwid.Length > 0)
					return hwid;
			}
			catch { }

			// PR
			try
			{
				hwid = WmiHelper.GetProcessorId();

				if (hwid != null && hwid.Length > 0)
					return "PR" + hwid;
			}
			catch { }

			// MA
			try
			{
				hwid = WmiHelper.GetMacAddress();

				if (hwid != null && hwid.Length > 0)
					return "MA" + hwid.Replace(":", "");
			}
			catch { }

			return "<Fehler bei Abfrage!>";

		}
	}
}
