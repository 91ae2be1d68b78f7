/*
 * Fetches license data from an HTTP service and builds Permissions from it, and checks whether the
 * service is reachable. CreatePermissions maps the key mode to a serial type, QueryLicenseData
 * requests and unpacks the Base64 payload, and the bytes go to Permissions.LoadPermissions
 * together with the serial.
 */
using System;
using System.IO;
using System.Net;
using Melleren.Common;

namespace Melleren.Facade
{
	public class LicenseService
	{
		private const int DefaultTimeout = 60000; // 60s
		private const string DefaultServiceUrl = @"http://license-service.example/QueryLicense";

		/// <summary>
		/// SN maps to "SN"; HWID and Service map to "HWID"; other modes return null without any
		/// request.
		/// </summary>
		public Permissions CreatePermissions(string customerKey, string serial, LicenseKeyMode mode)
		{
			string serialType;

			if (mode == LicenseKeyMode.SN)
				serialType = "SN";
			else if (mode == LicenseKeyMode.HWID || mode == LicenseKeyMode.Service)
				serialType = "HWID";
			else
				// Dongle/Demo
				return null;

			byte[] data = QueryLicenseData(DefaultServiceUrl, customerKey, serial, serialType);

			if (data == null)
				return null;

			Permissions result = new Permissions();
			result.LoadPermissions(data, serial);

			return result;
		}

		/// <summary>
		/// Returns true only for a 200 response within the timeout in milliseconds; timeouts,
		/// connection errors and error statuses all return false.
		/// </summary>
		public bool TestConnection(int timeout = 5000)
		{
			string url = string.Format(@"{0}?format=json", DefaultServiceUrl);
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = @"GET";
				request.Timeout = timeout;

				string responseString = string.Empty;

				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					return response.StatusCode == HttpStatusCode.OK;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// All query values are URI-escaped. Network errors are not caught here and propagate to
		/// the caller.
		/// </summary>
		private byte[] QueryLicenseData(string serviceUrl, string customerKey, string serial, string serialType)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(string.Format(@"{0}?customerKey={1}&serial={2}&serialType={3}&format=json", serviceUrl, Uri.EscapeDataString(customerKey), Uri.EscapeDataString(serial), Uri.EscapeDataString(serialType)));
			request.Method = @"GET";
			request.Timeout = DefaultTimeout;

			string responseString = string.Empty;

			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			{
				Stream s = response.GetResponseStream();

				StreamReader reader = new StreamReader(s);

				responseString = reader.ReadToEnd();

				reader.Close();

				s.Close();
			}

			// A body shorter than 11 characters cannot hold the 9 leading and 2 trailing wrapper
			// characters.
			if (responseString.Length < 11)
				return null;

			// die response ist in JSON Array ( [{d:xxxx...xxx}] )
			// mit Klammern und '\\r\\n' => nur den eigentlichen Lizenzstring (in Base64) herausholen
			responseString = responseString.Substring(9, responseString.Length - 11);

			// The literal four-character text "\r\n" becomes whitespace, which FromBase64String
			// skips.
			return Convert.FromBase64String(responseString.Replace(@"\r\n", "  "));
		}
	}
}
