/*
 * Reports a machine identifier and the running assembly's company, product and file location, and
 * declares the license key modes. The identifier comes from three WMI queries tried in order; each
 * query's failure is swallowed so the next one runs.
 */
using System;
using System.Reflection;

using Melleren.Common;
using Melleren.Common.Data;
using Melleren.Framework;
using Melleren.Facade;
using Melleren.Cmd;

namespace Melleren.Cmd.Util
{
	internal sealed class Helper
	{
		public static string QueryHwid()
		{
			string val = null;

			try 
			{
				// The first two characters of the system directory give the drive, e.g.
				// "C:\Windows\system32" becomes "C:".
				val = WmiHelper.GetSerialNumberFromDriveLetter(Environment.SystemDirectory.Substring(0, 2));
				if (val != null && val.Length > 0)
					return val;
			}
			catch {}

			try 
			{
				val = WmiHelper.GetProcessorId();
				if (val != null && val.Length > 0)
					return "PR" + val;
			}
			catch {}

			try 
			{
				val = WmiHelper.GetMacAddress();
				if (val != null && val.Length > 0)
					return "MA" + val.Replace(":", "");
			}
			catch {}

			// Callers get this fixed text rather than null when every query fails.
			return "<Fehler bei Abfrage!>";
		}

		public static string GetAssemblyCompany()
		{
			Object[]  attributes  = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
			if (attributes.Length != 0) 
			{
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
			// Null means the attribute is not declared on this assembly.
			return null;
		}

		public static string GetAssemblyProduct()
		{
			Object[]  attributes  = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
			if (attributes.Length != 0) 
			{
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
			return null;
		}	

		public static string GetStartupPath()
		{
			// This is the assembly file's full path, not its directory.
			return Assembly.GetExecutingAssembly().Location;
		}
	}

	public enum LicenseKeyMode
	{
		Default,
		Dongle,
		HWID
	}
}
