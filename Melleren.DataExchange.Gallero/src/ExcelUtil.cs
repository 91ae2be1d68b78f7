/*
 * Converts between Excel column letters and 1-based column numbers, checks column names against
 * the XFD/16384 limit, and builds A1-style cell references, also keeping row and column limits for
 * current and 97-format sheets. IsValidColumnName and RCToName build on the two conversion
 * methods.
 */
using System;

namespace Melleren.DataExchange.ExcelExport
{
    /// <summary>
    /// Excel常用方法
    /// </summary>
    internal static class ExcelUtil
    {
        /// <summary>
        /// Excel列名最大
        /// </summary>
        public const string MaxExcelColName = "XFD";

        /// <summary>
        /// Excel最大列数
        /// </summary>
        public const int MaxExcelColNumber = 16384;

        /// <summary>
        /// Excel最大行数
        /// </summary>
        public const int MaxExcelRows = 1048576;

        /// <summary>
        /// Excel 97列名最大
        /// </summary>
        public const string MaxExcel97ColName = "IV";

        /// <summary>
        /// Excel 97最大列数
        /// </summary>
        public const int MaxExcel97ColNumber = 256;

        /// <summary>
        /// Excel 97最大行数
        /// </summary>
        public const int MaxExcel97Rows = 65536;

        /// <summary>
        /// 列名称转成数值
        /// </summary>
        /// <param name="sCol"></param>
        /// <returns></returns>
        public static int ColNameToNumber(string sCol)
        {
            // A null or empty name gives -1 rather than a column number.
            if (string.IsNullOrEmpty(sCol))
            {
                return -1;
            }

            // Upper-casing lets lowercase letters map to the same numbers.
            sCol = sCol.ToUpper();
            int iTotal = 0, iTemp = 0;
            for (int i = sCol.Length - 1; i >= 0; i--)
            {
                // 'A' is 65, so letters give digits 1 to 26.
                int x = sCol[i] - 64;
                // Digits use base 26 with no zero: "AB" gives 2*1 + 1*26 = 28.
                iTotal = iTotal + (x * (int)(Math.Pow(26, iTemp)));
                iTemp = iTemp + 1;
            }

            return iTotal;
        }

        /// <summary>
        /// 把数字列转关为excel列名
        /// </summary>
        /// <param name="iCol"></param>
        /// <returns></returns>
        public static string ColNumberToName(int iCol)
        {
            if (iCol <= 26)
            {
                return char.ConvertFromUtf32(iCol + 64);
            }

            int iPos = iCol % 26;
            int iFirstPos = iCol / 26;
            // A remainder of 0 means the last letter is Z, so one is taken from the prefix: 52
            // gives ColNumberToName(1) + "Z" = "AZ".
            if (iPos == 0)
            {
                return ColNumberToName(iFirstPos - 1) + "Z";
            }
            else
            {
                // For example, 28 gives 28 % 26 = 2 and 28 / 26 = 1, so "A" + "B" = "AB".
                return ColNumberToName(iFirstPos) + char.ConvertFromUtf32(iPos + 64);
            }
        }

        /// <summary>
        /// 是否合法的列名，【列名+最大数量】算法，不支持更大版本。
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static bool IsValidColumnName(string sName)
        {
            if (string.IsNullOrEmpty(sName))
            {
                return false;
            }

            if (sName.Length > 3)
            {
                return false;
            }

            foreach (char c in sName)
            {
                // Only uppercase A to Z pass, so lowercase names are rejected here even though
                // ColNameToNumber accepts them.
                if (c < '\x0041' || c > '\x005a')
                {
                    return false;
                }
            }

            // "XFD" gives 16384 and passes, while "XFE" gives 16385 and fails.
            return ColNameToNumber(sName) <= MaxExcelColNumber;
        }

        /// <summary>
        /// 行列转excel名称
        /// </summary>
        /// <param name="r"></param>
        /// <param name="c">列名</param>
        /// <returns></returns>
        public static string RCToName(int r, int c)
        {
            // Column letters come before the row number: r = 3 and c = 28 give "AB3".
            return ColNumberToName(c) + r;
        }
    }
}
