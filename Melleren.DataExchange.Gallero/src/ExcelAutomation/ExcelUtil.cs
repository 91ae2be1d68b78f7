/*
 * Converts between Excel column letters and 1-based column numbers, builds A1-style cell names,
 * validates column names against the Excel limits and checks the registry for a registered Excel
 * application. ColNameToNumber and ColNumberToName treat letters as a base-26 system without a
 * zero digit, where A is 1 and Z is 26.
 */
using System;
using Microsoft.Win32;

namespace Melleren.DataExchange.Gallero
{
    internal static class ExcelUtil
    {
        /// <summary>
        /// Column and row limits of the current file format; the "97" values are the older, smaller
        /// limits.
        /// </summary>
        public const string MaxExcelColName = "XFD";
        public const int MaxExcelColNumber = 16384;   // Max column 'XFD'
        public const int MaxExcelRows = 1048576;
        public const string MaxExcel97ColName = "IV";
        public const int MaxExcel97ColNumber = 256;
        public const int MaxExcel97Rows = 65536;

        public static int ColNameToNumber(string sCol)
        {
            if (string.IsNullOrEmpty(sCol))
                return -1;

            sCol = sCol.ToUpper();


            int iCol = 0;
            int iPos = 0;
            int iVal;

            // Reads the letters from right to left with increasing powers of 26; "AB" gives 2*1 +
            // 1*26 = 28. No character is checked here, so callers should validate first.
            for (int i = sCol.Length - 1; i >= 0; i--)
            {
                iVal = (int)sCol[i] - 64;
                iCol += iVal * (int)Math.Pow(26, iPos);
                iPos++;
            }
            return iCol;
        }

        /// <summary>
        /// Convert a number into a spread sheet column name according to the Excel convention.
        /// (e.g. 1 -> "A", 26 -> "Z", 27 -> "AA" )
        /// </summary>
        /// <param name="iCol">a column number greater 0</param>
        /// <returns>The excel column name for the supplied column number.</returns>
        public static string ColNumberToName(int iCol)
        {
            // Because no letter stands for zero, a remainder of 0 means a trailing "Z" and one
            // less carried; 52 gives "AZ", and 28 gives "AB".
            if (iCol <= 26)
                return Char.ConvertFromUtf32(iCol + 64);

            int modulo = iCol % 26;
            int div = iCol / 26;
            if (modulo == 0)
                return ColNumberToName(div - 1) + "Z";
            else
                return ColNumberToName(div) + Char.ConvertFromUtf32(modulo + 64);
        }

        public static bool IsValidColumnName(string sName)
        {
            if (string.IsNullOrEmpty(sName))
                return false;

            // Max column 'XFD'
            if (sName.Length > 3)
                return false;

            // Only upper-case A to Z pass; lower case is rejected here even though ColNameToNumber
            // would accept it.
            foreach (int ch in sName)
            {
                if (ch < 65 || ch > 90)
                    return false;
            }

            return ColNameToNumber(sName) <= MaxExcelColNumber;
        }

        public static string RCToName(int r, int c)
        {
            return ColNumberToName(c) + r.ToString();
        }

        public static bool IsExcelInstalled()
        {
            // Looks for the Excel.Application ProgID under HKEY_CLASSES_ROOT; its presence is
            // taken as Excel being installed.
            RegistryKey key = Registry.ClassesRoot.OpenSubKey("Excel.Application");
            if (key != null)
            {
                key.Close();
                return true;
            }
            return false;
        }

    }


}
