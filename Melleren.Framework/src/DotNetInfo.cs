using System;
using Microsoft.Win32;

namespace Melleren.Framework
{
    public static class DotNetInfo
    {
        public static bool IsFwOrAboveInstalled(string version)
        {
            return IsFwOrAboveInstalled(version, 0);
        }

        /// <summary>
        /// True when the .NET Framework <paramref name="version"/> ("v3.5") with at least the given
        /// service pack, or a later one, is there: the running runtime counts, else the setup
        /// entry in the registry (NDP\v3.5: Install, SP).
        /// </summary>
        public static bool IsFwOrAboveInstalled(string version, int servicePack)
        {
            Version wanted = new Version(version.TrimStart('v', 'V'));
            Version running = new Version(Environment.Version.Major, Environment.Version.Minor);
            if (running > wanted || (running == wanted && servicePack <= 0))
                return true;
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\" + version))
                {
                    if (key == null)
                        return false;
                    object install = key.GetValue("Install");
                    object sp = key.GetValue("SP");
                    return install is int && (int)install == 1 && (sp is int ? (int)sp : 0) >= servicePack;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
