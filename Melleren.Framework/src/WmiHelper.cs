using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;

namespace Melleren.Framework
{
    /// <summary>
    /// Serial numbers of this machine. On Windows they come from WMI. Elsewhere (Mono on Linux)
    /// WMI does not exist: only the network address can be read there, the other getters give an
    /// empty text.
    /// </summary>
    public static class WmiHelper
    {
        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>
        /// Volume serial number of a drive ("C:").
        /// </summary>
        public static string GetSerialNumberFromDriveLetter(string driveLetter)
        {
            if (!IsWindows)
                return string.Empty;
            return QueryFirst(string.Format("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = '{0}'", driveLetter), "VolumeSerialNumber");
        }

        /// <summary>
        /// Serial number of the USB disk that holds the drive ("E:"); empty when the drive is on
        /// no USB disk.
        /// </summary>
        public static string GetSerialNumberFromUsbDriveLetter(string driveLetter)
        {
            if (!IsWindows)
                return string.Empty;
            string partitions = string.Format("ASSOCIATORS OF {{Win32_LogicalDisk.DeviceID='{0}'}} WHERE AssocClass = Win32_LogicalDiskToPartition", driveLetter);
            using (ManagementObjectSearcher partSearcher = new ManagementObjectSearcher(partitions))
            {
                foreach (ManagementObject partition in partSearcher.Get())
                {
                    string disks = string.Format("ASSOCIATORS OF {{Win32_DiskPartition.DeviceID='{0}'}} WHERE AssocClass = Win32_DiskDriveToDiskPartition", partition["DeviceID"]);
                    using (ManagementObjectSearcher diskSearcher = new ManagementObjectSearcher(disks))
                    {
                        foreach (ManagementObject disk in diskSearcher.Get())
                        {
                            if (string.Equals(Convert.ToString(disk["InterfaceType"]), "USB", StringComparison.OrdinalIgnoreCase))
                                return Convert.ToString(disk["SerialNumber"]).Trim();
                        }
                    }
                }
            }
            return string.Empty;
        }

        public static string GetProcessorId()
        {
            if (!IsWindows)
                return string.Empty;
            return QueryFirst("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
        }

        /// <summary>
        /// Address of the first working network adapter other than loopback, as
        /// "00:1A:2B:3C:4D:5E"; empty when there is none.
        /// </summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || nic.OperationalStatus != OperationalStatus.Up)
                    continue;
                byte[] bytes = nic.GetPhysicalAddress().GetAddressBytes();
                if (bytes.Length == 0)
                    continue;
                StringBuilder sb = new StringBuilder();
                foreach (byte b in bytes)
                {
                    if (sb.Length > 0)
                        sb.Append(':');
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
            return string.Empty;
        }

        private static string QueryFirst(string query, string property)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                foreach (ManagementObject obj in searcher.Get())
                {
                    object value = obj[property];
                    if (value != null)
                        return value.ToString().Trim();
                }
            }
            return string.Empty;
        }
    }
}
