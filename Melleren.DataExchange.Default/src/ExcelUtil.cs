using System;
using NCalc;

namespace Melleren.DataExchange.Default
{
	internal static class ExcelUtil
	{
		public const String MaxExcelColName = "XFD";
		public const Int32 MaxExcelColNumber = 16384;
        public const Int32 MaxExcelRows = 65536;

        /// <summary>
        /// Konvertiert eine Spaltenbezeichnung in eine Spaltennummer
        /// </summary>
        /// <param name="sCol"></param>
        /// <returns></returns>
        public static Int32 ColNameToNumber(string sCol)
        {
            if (String.IsNullOrEmpty(sCol)) return -1;
            // Spaltennummer berechnen:            
            int nCol = 0;
            int nPow = 0;
            for (int i = sCol.Length - 1; i >= 0; i--)
            {
                int v = (int)(sCol[i]) - 64;    // ergibt bei 'A' -> 1, 'B' -> 2, ...
                nCol += v * (int)(Math.Pow(26, nPow));
                nPow++;
            }            
            return nCol;
        }
        /// <summary>
        /// Wandelt eine Spaltennummer in eine Spaltenbezeichnung um
        /// </summary>
        /// <param name="iCol"></param>
        /// <returns></returns>
        public static String ColNumberToName(Int32 iCol)
        {
            if (iCol <= 26)
            {
                return (String.Format("{0}", Char.ConvertFromUtf32(iCol + 64)));
            }
            else
            {
                Int32 restbigmod = iCol % 26;
                Int32 divbig = iCol / 26;
                if (restbigmod == 0)
                {
                    return (ColNumberToName(divbig - 1) + "Z");
                }
                else
                {
                    return ColNumberToName(divbig) + Char.ConvertFromUtf32(restbigmod + 64);
                }
            }
        }

        /// <summary>
        /// Testet, ob ein String eine gültige Spaltenbezeichnung ist
        /// </summary>
        /// <param name="sName"></param>
        /// <returns></returns>
        public static bool IsValidColumnName(string sName)
        {
            // Prüfen der Länge:
            if (String.IsNullOrEmpty(sName)) return false;
            if (sName.Length > 3) return false;
            // Prüfen der Zeichen:
            foreach (Int32 i in sName)
            {
                // Only uppercase letters are accepted, which is what ColNameToNumber expects.
                if (i < 65 || i > 90)    // A..Z
                {
                    return false;
                }
            }
            // Inhalt prüfen
            return (ExcelUtil.ColNameToNumber(sName) <= ExcelUtil.MaxExcelColNumber);
        }
	}




}
