using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using Melleren.ServerUtil.Properties;
using Microsoft.Win32;

namespace Melleren.ServerUtil
{
	/// <summary>
	/// Provides methods to control services and get its statuses.
	/// </summary>
    public static class SqlServerUtil
    {
		// Starts a Local Sql Server serviceName  
		public static void StartService(string serviceName)
		{
            // The controller does not check the name; only reading Status below reveals a missing
            // service.
            ServiceController SqlSrv = new ServiceController(serviceName);

            try // try to get the serviceName status in order
            {   //to detect that it is installed on the computer
                SqlSrv.Status.ToString();
            }
            catch (Exception e)
            {
                // Any failure reading Status is reported as the service not being installed, with
                // the original exception kept as inner.
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ExSqlServiceNotInstalled, serviceName), e);
            }
            try
            {
                // Both Stopped and StopPending trigger a start; any other state, including
                // Running, StartPending or Paused, returns without action.
                if (SqlSrv.Status.Equals(ServiceControllerStatus.Stopped) |
                   SqlSrv.Status.Equals(ServiceControllerStatus.StopPending))
                {
                    SqlSrv.WaitForStatus(ServiceControllerStatus.Stopped);
                    SqlSrv.Start();
                    // Waits with no timeout, so this call blocks the caller until the service
                    // reports Running.
                    SqlSrv.WaitForStatus(ServiceControllerStatus.Running);
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, Resources.ExStartingService, serviceName), e);
            }
		}

		

		// Checks if the service is running
		public static bool IsServiceRunning(string serviceName)
		{
			ServiceController SqlSrv = new ServiceController(serviceName);
			bool isSrvRunning;

			try // try to get the serviceName status in order
			{   //to detect whether it is running
				isSrvRunning = SqlSrv.Status.Equals(ServiceControllerStatus.Running);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				// An error from the service manager, such as denied access, is treated as not
				// running rather than thrown.
				isSrvRunning = false;
			}
			catch (InvalidOperationException) // thrown if the serviceName hasn't been installed
			{
				isSrvRunning = false;
			}
			return isSrvRunning;
		}

		// Checks if the service is installed
		public static bool IsServiceInstalled(string serviceName)
		{
            //http://support.microsoft.com/kb/914310
			try
			{   
                ServiceController SqlSrv = new ServiceController(serviceName); // try to get the serviceName status
				// Status always converts to a non-empty name, so this returns true whenever Status
				// can be read.
				return !string.IsNullOrEmpty(SqlSrv.Status.ToString());  // in order to detect whether it is installed
			}															  
			catch (InvalidOperationException) // thrown if the serviceName hasn't been installed
			{
				return false;
			}
		}

        public static bool IsSmoInstalled()
        {
            string SmoClassId = "Microsoft.SqlServer.Management.Smo.Database";

            // The library counts as registered when this key exists under HKEY_CLASSES_ROOT; the
            // key's values are never read.
            RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(SmoClassId);
            bool isInstalled = (regkey != null);
            if (regkey != null)
            {
                regkey.Close();
            }
            return isInstalled;
        }

        // Database backup and restore go through SMO, so they are offered only where SMO is
        // registered.
        public static bool IsSmoBackupSupported()
        {
            return IsSmoInstalled();
        }

        // The list of database names on a server is queried through SMO as well.
        public static bool IsSmoQueryDatabaseNamesSupported()
        {
            return IsSmoInstalled();
        }
    }
}
