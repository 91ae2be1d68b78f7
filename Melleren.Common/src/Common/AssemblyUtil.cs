using System;
using System.IO;
using System.Reflection;

namespace Melleren.Common
{
    /// <summary>
    /// Facts about the program's start assembly: its file and its company and product names
    /// (used, for example, to build the program's data folder).
    /// </summary>
    public static class AssemblyUtil
    {
        /// <summary>
        /// Full file name of the start assembly; without one (e.g. when hosted), a file in the
        /// application base folder named after the application domain.
        /// </summary>
        public static string GetStartupPath()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry != null && !string.IsNullOrEmpty(entry.Location))
                return entry.Location;
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
        }

        public static string GetAssemblyCompany()
        {
            AssemblyCompanyAttribute attr = GetEntryAttribute<AssemblyCompanyAttribute>();
            return attr == null ? string.Empty : attr.Company;
        }

        public static string GetAssemblyProduct()
        {
            AssemblyProductAttribute attr = GetEntryAttribute<AssemblyProductAttribute>();
            return attr == null ? string.Empty : attr.Product;
        }

        private static T GetEntryAttribute<T>() where T : Attribute
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null)
                return null;
            return (T)Attribute.GetCustomAttribute(entry, typeof(T));
        }
    }
}
