/*
 * Holds the logged-on user's permission flags, read from an encrypted XML permission store, and
 * the license data stored alongside them. The constructors and the LoadPermissions overloads fill
 * a PermissionData set through an XmlEncryptor keyed by the serial. ApplyPermissions then uses
 * reflection to set every private bool that carries a PermissionAttribute, either from the current
 * user's group permissions or from the attribute's default when nobody is logged on. Logon and
 * Logoff change the current user GUID through the CurrentUser setter, which reapplies the flags
 * and raises CurrentUserChanged. The static Current instance is where other code, such as
 * PlantBackup, reads these flags from.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Melleren.Common;
using Melleren.Framework;

namespace Melleren.Facade
{
	[global::System.Serializable]
	public class Permissions
	{
		/// <summary>
		/// Fixed first argument for every XmlEncryptor; the second is the serial, so loading and
		/// saving go through an encryptor built from the serial held at that moment.
		/// </summary>
		private const string CryptUser = "Aly";
		private const string AdminGuid = "A3510D3E-2564-4e97-9206-21D2961FB06E";
		private const string DeveloperGuid = "457D8600-439F-48f1-9163-687928EC759C";

		/// <summary>
		/// Group ids as stored in GroupMember and Permission rows. IsPermGranted grants every flag
		/// to members of group 0, and group 1's Permission rows decide the optional report
		/// features.
		/// </summary>
		public const int DeveloperGroupId = 0;
		public const int AdminGroupId = 1;
		
		/// <summary>
		/// Created lazily by the Current property.
		/// </summary>
		private static Permissions m_Current;

        /// <summary>
        /// Passed to XmlEncryptor; it stays null after the parameterless constructor.
        /// </summary>
        private string m_Serial;
        private PermissionData m_PermData;

        /// <summary>
        /// ApplyPermissions sets each private bool with a PermissionAttribute through reflection
        /// and uses the field name as the task key in Permission rows, so renaming a field changes
        /// which rows apply to it. The attribute's Default is used when nobody is logged on.
        /// </summary>
        [Permission("Verwaltung", "Benutzer verwalten", false)]
        private bool adminUsers;
        [Permission("Verwaltung", "Gruppenberechtigungen verwalten", false)]
        private bool adminGroupPerms;
        [Permission("Verwaltung", "Anlagendokumente anlegen, löschen", false)]
        private bool adminPlantDocs;
        [Permission("Verwaltung", "Datenbank verwalten", false)]
        private bool adminDatabase;
        [Permission("Verwaltung", "Datenbank Backup", false)]
        private bool adminDbBackup;
        [Permission("Verwaltung", "Datenbank Restore", false)]
        private bool adminDbRestore;
        [Permission("Verwaltung", "Zuordnung von Parametern zu Parametergruppen", false)]
        private bool adminUiParam;
        [Permission("Systemvariable", "Systemvariablen und Kennzahlen definieren", false)]
        private bool editFigures;
        [Permission("Anlagenschema", "Anlagenschema bearbeiten", false)]
        private bool editSchema;
        [Permission("Chart", "Diagrammvorlagen erstellen bearbeiten und löschen", false)]
        private bool adminChartTemplate;
        [Permission("Chart", "Systemdiagramme erstellen, bearbeiten und löschen", false)]
        private bool adminSysChart;
        [Permission("Chart", "Benutzerdiagramme erstellen, bearbeiten und löschen", false)]
        private bool adminUserChart;
        [Permission("Reporting", "Word-Berichte erstellen bzw. bearbeiten", false)]
        private bool createWordReports;
        [Permission("Allgemein", "Daten nur ansehen", false)]
        private bool readOnly;
        [Permission("Optionen", "Energiediagramm anzeigen", false)]
        private bool showEnergySchema;
		
		private string m_FileName = string.Empty;
		/// <summary>
		/// Empty while nobody is logged on. CurrentUser looks this GUID up in the data set on every
		/// access.
		/// </summary>
		private Guid m_CurrentUserGuid = Guid.Empty;
		private Guid m_AdminUserGuid = new Guid(AdminGuid);
		private Guid m_DeveloperUserGuid = new Guid(DeveloperGuid);

        public event EventHandler CurrentUserChanged;

		#region Construction
		/// <summary>
		/// Starts with empty data and no file, so ApplyPermissions finds no current user and every
		/// flag takes its default.
		/// </summary>
		public Permissions()
		{
			this.m_FileName = string.Empty;
			m_PermData = new PermissionData();
			ApplyPermissions();
		}

		/// <summary>
		/// Reads the given file at once, using the serial for decryption.
		/// </summary>
		public Permissions(string fileName, string serial)
		{
			this.m_FileName = fileName;
			this.m_Serial = serial;
			this.m_PermData = new PermissionData();
			LoadPermissions();
		}

        public Permissions(byte[] data, string serial)
        {
            this.m_FileName = string.Empty;
            this.m_Serial = serial;
            this.m_PermData = new PermissionData();
            LoadPermissions(data, serial);
        }
		#endregion

		#region Operations
		/// <summary>
		/// Clears the data first so rows from an earlier load do not merge with the new ones. The
		/// current user GUID is kept, so if that user exists in the reloaded data the flags follow
		/// the new group permissions; otherwise they fall back to defaults.
		/// </summary>
		public void LoadPermissions()
		{
			this.m_PermData.Clear();
			XmlEncryptor se = GetXMLEncryptor();
			se.ReadEncryptedXml(m_PermData, m_FileName);
            ApplyPermissions();
		}

        /// <summary>
        /// Works like the file overload but reads from a byte array. PermissionFile is empty
        /// afterwards, so SaveAs is the way to choose a target file.
        /// </summary>
        public void LoadPermissions(byte[] data, string serial)
        {
            this.m_FileName = string.Empty;
            this.m_PermData.Clear();
            m_Serial = serial;
            this.m_FileName = string.Empty;
            XmlEncryptor se = GetXMLEncryptor();
            se.ReadEncryptedXml(m_PermData, data);
            ApplyPermissions();
        }


		/// <summary>
		/// Encrypts the whole data set with the current serial and writes it to m_FileName.
		/// </summary>
		public void Save()
		{
			XmlEncryptor se = GetXMLEncryptor();
			se.WriteEncryptedXml(m_PermData, m_FileName);
		}

		public void SaveAs(string fileName)
		{
			this.m_FileName = fileName;
			Save();
		}

		/// <summary>
		/// Checks only write access to the current file name.
		/// </summary>
		public bool CanSave()
		{
			return FileSystem.CheckWriteAccess(m_FileName);
		}

		/// <summary>
		/// The dictionary is keyed by field name, which is also the task string used in Permission
		/// rows.
		/// </summary>
		public Dictionary<string, PermissionAttribute> GetPermissionList()
		{
			Type t = this.GetType();
			Dictionary<string, PermissionAttribute> fieldList = new Dictionary<string, PermissionAttribute>();

			foreach (FieldInfo fi in t.GetFields(BindingFlags.NonPublic|BindingFlags.Instance))
			{
				PermissionAttribute attr = GetAttribute(fi);
				if (attr != null)
				{
					fieldList.Add(fi.Name, attr);
				}
			}
		
			return fieldList;
		}

		/// <summary>
		/// If a user is logged on, each attributed flag comes from IsPermGranted; otherwise it
		/// comes from attr.Default. This runs after every load and every user change, so the bool
		/// properties reflect the data only after one of those has happened.
		/// </summary>
		public void ApplyPermissions()
		{
			Type t = this.GetType();

			PermissionData.UserRow user = CurrentUser;

			foreach (FieldInfo fi in t.GetFields(BindingFlags.NonPublic|BindingFlags.Instance))
			{
				PermissionAttribute attr = GetAttribute(fi);
				if (attr != null)
				{
					if (user != null)
					{
						fi.SetValue(this, IsPermGranted(user, fi.Name));
					}
					else
					{
						fi.SetValue(this, attr.Default);
					}
				}
			}
		}

        /// <summary>
        /// Refuses every login once the license has expired, and logs a warning for an empty login
        /// name. Otherwise the name and password are matched through FindByLoginName. A failed
        /// match leaves the current user unchanged.
        /// </summary>
        public bool Logon(string loginName, string password)
        {
            if (IsAppExpired()) 
            {
                return false;
            }
            else if (loginName == null || loginName == string.Empty)
            {
                FWTrace.TraceWarning("Anmeldung konnte nicht durchgeführt werden, da kein Benutzernamen angegeben wurde.");
                return false;
            }         

            PermissionData.UserRow user = m_PermData.User.FindByLoginName(loginName, password);
            if (user != null)
            {
                this.CurrentUser = user;
                return true;
            }
            else
            {
                return false;
            }
        }

		public void Logoff()
		{
			this.CurrentUser = null;
		}
		#endregion
		#region Properties
		public string PermissionFile
		{
			get { return this.m_FileName; }
		}

		public Guid AdminUserGuid
		{
			get { return this.m_AdminUserGuid; }
		}

		public Guid DeveloperUserGuid
		{
			get { return this.m_DeveloperUserGuid; }
		}

		public Guid CurrentUserGuid
		{
			get { return this.m_CurrentUserGuid; }
		}

        public PermissionData Data
        {
            get { return m_PermData; }
        }

		/// <summary>
		/// The row is looked up again on each read, so it becomes null if the user row is gone
		/// after a reload.
		/// </summary>
		public PermissionData.UserRow CurrentUser
		{
			get
			{
				return m_PermData.User.FindByUserGuid(m_CurrentUserGuid);
			}
			private set
			{
				// Order matters: the GUID must be set before ApplyPermissions reads CurrentUser,
				// and the flags are updated before listeners are notified.
				m_CurrentUserGuid = (value==null)?Guid.Empty:value.UserGuid;
				ApplyPermissions();
				FireCurrentUserChanged();
			}
		}

		public string CurrentUserName
		{
			get
			{
				// Falls back to a resource string when nobody is logged on.
				return (CurrentUser == null)?Properties.Resources.Anonymus:CurrentUser.Name;
			}
		}

		public bool IsLoggedOn
		{
			get
			{
				return CurrentUser != null;
			}
		}

		public bool IsDeveloperLoggedOn
		{
			get
			{
				// Developer status comes from membership in group 0, not from DeveloperUserGuid.
				return (m_PermData.GroupMember.FindByUserGuidGroupId(m_CurrentUserGuid, DeveloperGroupId)!=null);
			}
		}
		#endregion

		#region Internals
		private XmlEncryptor GetXMLEncryptor()
		{
			return new XmlEncryptor(CryptUser, this.m_Serial);
		}

		/// <summary>
		/// Walks the user's group memberships in order. Membership in group 0 grants the task at
		/// once. Otherwise the first group that has a Permission row for the task decides, even if
		/// it denies and a later group would grant. Example: groups 2 (Granted false) then 3
		/// (Granted true) gives false. If no group has a matching row, the result is false.
		/// </summary>
		private bool IsPermGranted(PermissionData.UserRow userRow, string task)
		{
			foreach (PermissionData.GroupMemberRow member in userRow.GetGroupMemberRows())
			{
				if (member.GroupId == DeveloperGroupId)
				{
					return true;
				}
				else
				{
					PermissionData.PermissionRow perm = m_PermData.Permission.FindByGroupIdTask(member.GroupId, task);
					if (perm != null)
					{
						return perm.Granted;
					}
				}
			}
			return false;
		}

		private PermissionAttribute GetAttribute(FieldInfo fi)
		{
			Attribute attr = Attribute.GetCustomAttribute(fi, typeof(PermissionAttribute));
			if (attr is PermissionAttribute)
			{
				return (PermissionAttribute)attr;
			}
			return null;
		}

		private void FireCurrentUserChanged()
		{
			if (this.CurrentUserChanged != null)
			{
				CurrentUserChanged(this, new EventArgs());
			}
		}
		#endregion

		#region overrider Permissions
		/// <summary>
		/// Created on first read with the parameterless constructor. Until a loaded instance is
		/// assigned, every flag holds its default and the data set is empty.
		/// </summary>
		public static Permissions Current
		{
			get
			{
				if(m_Current == null)
				{
					m_Current = new Permissions();
				}
				return m_Current;
			}
			set
			{
				m_Current = value;
			}
		}
		#region Verwaltung
		public bool AdminUsers
		{
			get{return this.adminUsers;}
		}
		public bool AdminGroupPerms
		{
			get{return this.adminGroupPerms;}
		}
		public bool AdminPlantDocs
		{
			get{return this.adminPlantDocs;}
		}
		public bool AdminDatabase
		{
			get{return this.adminDatabase;}
		}
		public bool AdminDbBackup
		{
			get{return this.adminDbBackup;}
		}
		public bool AdminDbRestore
		{
			get{return this.adminDbRestore;}
		}
		public bool AdminUiParam
		{
			get{return this.adminUiParam;}
		}
		#endregion
		#region Systemvariablen
		public bool EditFigures
		{
			get{return this.editFigures;}
		}
		#endregion
		#region Anlagenschema
		public bool EditSchema
		{
			get{return this.editSchema;}
		}
		#endregion
		#region Charts
		public bool AdminChartTemplate
		{
			get{return this.adminChartTemplate;}
		}

		public bool AdminSysChart
		{
			get{return this.adminSysChart;}
		}

		public bool AdminUserChart
		{
			get{return this.adminUserChart;}
		}
		#endregion
		#region Reporting
		public bool CreateWordReports
		{
			get{return this.createWordReports;}
		}
		#endregion
		#region Charts
		/// <summary>
		/// True if any one of the three chart flags is set.
		/// </summary>
		public bool ChartAdd()
		{
			if (AdminChartTemplate || AdminUserChart || AdminSysChart)
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// Charts with IsSystem set can never be deleted, even with adminSysChart. Otherwise
        /// deletion needs the flag that matches the chart kind. Template rights alone do not allow
        /// deletion, unlike in ChartEdit.
        /// </summary>
        public bool ChartDelete(PlantDocumentData.ChartRow row)
        {
            if (row == null)
            {
                return false;
            }
            if (row.IsSystem)
            {
                return false;
            }
            else if (row.IsSystemChart() && this.adminSysChart)
            {
                return true;
            }
            else if (row.IsUserChart() && this.adminUserChart)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// AdminChartTemplate allows editing any chart. Otherwise the flag must match whether the
        /// chart is a system chart or a user chart.
        /// </summary>
        public bool ChartEdit(PlantDocumentData.ChartRow row)
        {
            if (row == null)
            {
                return false;
            }
            if (AdminChartTemplate)
            {
                return true;
            }
            else if (row.IsSystemChart() && this.adminSysChart)
            {
                return true;
            }
            else if (row.IsUserChart() && this.adminUserChart)
            {
                return true;
            }
            
            return false;
        }

        public bool ChartEditName(PlantDocumentData.ChartRow row)
        {
            return ChartEdit(row);
        }

        public bool ChartEditDesctiption(PlantDocumentData.ChartRow row)
        {
            return ChartEdit(row);
        }

        /// <summary>
        /// Same as ChartEdit without the user-chart case, so adminUserChart alone cannot change
        /// this field.
        /// </summary>
        public bool ChartEditCategory1(PlantDocumentData.ChartRow row)
        {
            if (row == null)
            {
                return false;
            }
            if (AdminChartTemplate)
            {
                return true;
            }
            else if (row.IsSystemChart() && this.adminSysChart)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Goes through ChartEditName, so the ChartEdit rules apply.
        /// </summary>
        public bool ChartEditCategory2(PlantDocumentData.ChartRow row)
        {
            return ChartEditName(row);
        }

        public bool ChartEditCategory3(PlantDocumentData.ChartRow row)
        {
            return ChartEditName(row);
        }
        #endregion
        #region Allgemein
        public bool ReadOnly
        {
            get { return this.readOnly; }
        }
        #endregion
        #region Optionen
        public bool ShowEnergySchema
        {
            get { return this.showEnergySchema; }
        }
        #endregion
        #region Lizenzdaten
        public Guid LicenseGuid
        {
            get { return Plant.ApplicationGuid; }
        }

        /// <summary>
        /// A missing date reads as DateTime.MaxValue, which IsAppExpired treats as no expiry. The
        /// setter stores only the date part.
        /// </summary>
        public DateTime ExpirationDate
        {
            get
            {
                if (this.Plant.IsExpirationDateNull())
                {
                    return DateTime.MaxValue;
                }
                return Plant.ExpirationDate.Date;
            }
            set { Plant.ExpirationDate = value.Date; }
        }

        public DateTime RegDate
        {
            get { return Plant.RegDate; }
        }

        public string RegName
        {
            get { return Plant.RegName; }
        }

        public string RegVersion
        {
            get { return Plant.RegVersion; }
        }

        public bool IsRegistered
        {
            // The placeholder row from Plant is created with exactly NotRegisteredDate, so it
            // counts as unregistered.
            get { return this.Plant.RegDate > NotRegisteredDate; }
        }

        /// <summary>
        /// The expiry day itself is still valid. With expiry day D, expDate.AddDays(1) is midnight
        /// starting D+1, and any moment after that midnight counts as expired.
        /// </summary>
        public bool IsAppExpired()
        {
            if (this.Plant.IsExpirationDateNull() || this.Plant.ExpirationDate == DateTime.MaxValue)
            {
                return false;
            }

            DateTime curDate = DateTime.Now;       // Aktuelles Datum
            DateTime expDate = this.Plant.ExpirationDate.Date;
            if (curDate > expDate.AddDays(1))    // Verfallsdatum überschritten.
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// RegVersion must match these strings exactly.
        /// </summary>
        public bool IsExpertLicense
        {
            get { return this.RegVersion == "Expertenversion"; }
        }

        public bool IsDemoLicense
        {
            get { return this.RegVersion == "Demoversion"; }
        }

        public bool IsEasyLicense
        {
            get { return this.RegVersion == "Easy"; }
        }

        /// <summary>
        /// Adds a placeholder row when the table is empty, so the license properties always find
        /// row 0. Reading them can therefore add a row to the data set, and a later Save writes
        /// that row out.
        /// </summary>
        private PermissionData.PlantRow Plant
        {
            get
            {
                if (this.m_PermData.Plant.Count < 1)
                {
                    this.m_PermData.Plant.AddPlantRow(Guid.NewGuid(), "(unbekannt)", "Nicht registrierte Demoversion", NotRegisteredDate, DateTime.MinValue);
                }
                return this.m_PermData.Plant[0];
            }
        }
        private static DateTime NotRegisteredDate = new DateTime(2010, 1, 1);
        #endregion
        #region Optionale Berichte
        /// <summary>
        /// Checks only that group 1 has a row for the task, whatever its Granted value.
        /// </summary>
        public bool IsWordReportsOptionEnabled
        {
            get
            {
                if (this.m_PermData == null)
                {
                    return false;
                }
                return (this.m_PermData.Permission.FindByGroupIdTask(AdminGroupId, "createWordReports") != null);
            }
        }

        public bool IsEnergyReportOptionEnabled
        {
            get
            {
                if (this.m_PermData == null)
                {
                    return false;
                }
                return (this.m_PermData.Permission.FindByGroupIdTask(AdminGroupId, "showEnergySchema") != null);
            }
        }
        #endregion
        #endregion
	}
}
