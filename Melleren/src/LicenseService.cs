/*
 * Builds permissions from a licence record fetched over HTTP: CreatePermissions requests the
 * record for the built-in key and serial, QueryLicenseData downloads the body and Base64-decodes
 * it, and Permissions loads those bytes with the same serial.
 */
using System;
using System.Net;
using System.IO;

namespace Melleren
{
    enum LicenseKeyMode
    {
        Default,
        Dongle,
        HWID,
        Service
    }

   class LicenseService
   {
        const string DefaultSerial = "00000000-0000-0000-0000-000000000000";
        const string DefaultCustomerKey = "CUSTOMER_KEY";
        const string DefaultServiceUrl = "http://license.example/QueryLicense";

        public static Melleren.Facade.Permissions CreatePermissions()
        {
            var data = QueryLicenseData(DefaultServiceUrl, DefaultCustomerKey, DefaultSerial);
            if (data != null)
            {
                var permissions = new Melleren.Facade.Permissions();
                permissions.LoadPermissions(data, DefaultSerial);
                return permissions;
            }
            // Reached when the response body was too short to hold a payload, so callers get null
            // rather than an empty Permissions object.
            return null;
        }

        private static byte[] QueryLicenseData(string serviceUrl, string customerKey, string serial)
        {
            // Escaping both path segments keeps a slash in the key or serial from adding extra
            // path levels.
            var req = (HttpWebRequest)HttpWebRequest.Create(
                string.Format("{0}/{1}/{2}.json",
                serviceUrl,
                Uri.EscapeDataString(customerKey),
                Uri.EscapeDataString(serial)));

            req.Method = "GET";

            string data = string.Empty;

            using (var response = (HttpWebResponse)req.GetResponse())
            {
                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream);
                data = sr.ReadToEnd();
                sr.Close();
                stream.Close();
            }

            //{"d": "Miy7RQqA5OQ=\r\n"}
            if (data.Length < 11)
                return null;
            // Drops a fixed 9-character prefix and 2-character suffix; the length check above
            // keeps Substring from throwing on shorter bodies.
            data = data.Substring(9, data.Length - 11);

            // The escaped text backslash-r-backslash-n becomes two spaces, which the Base64
            // decoder skips as whitespace.
            return Convert.FromBase64String(data.Replace(@"\r\n", "  "));
        }
   }
}
