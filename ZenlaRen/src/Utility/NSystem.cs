/*
 * Static helpers shared across the library. They clamp numbers and dates, convert between
 * transparency percent and alpha, round, convert angles, map enums to names and combo boxes,
 * convert Roman numerals, pack two ints into a long key and write or remove an AssemblyFolders
 * registry key. The color formatters share one lazily built table of 256 two-digit hex strings,
 * filled by InitByteHexValues on first use. RomanToNumber rejects bad letters and repeats before
 * handing the string to the recursive CorrectRomanToNumber.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]

	public class NSystem
	{
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static void ClampValueInt(int nLowerBound, int nUpperBound, ref int nValue)
		{
			// The lower bound is applied first, so if the bounds are swapped the upper one wins:
			// clamping 5 to lower 10, upper 0 sets 10, then 0.
			if (nValue<nLowerBound) nValue = nLowerBound;

			if (nValue>nUpperBound) nValue = nUpperBound;
		} // NSystem.ClampValueInt()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static void ClampValueFloat(float fLowerBound, float fUpperBound, ref float fValue)
		{
			// A NaN value fails both comparisons and comes back unchanged.
			if (fValue<fLowerBound) fValue = fLowerBound;

			if (fValue>fUpperBound) fValue = fUpperBound;
		} // NSystem.ClampValueFloat()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static void ClampValueDouble(double dLowerBound, double dUpperBound, ref double dValue)
		{
			if (dValue<dLowerBound) dValue = dLowerBound;

			if (dValue>dUpperBound) dValue = dUpperBound;
		} // NSystem.ClampValueDouble()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static void ClampValueDateTime(DateTime dtLowerBound, DateTime dtUpperBound, ref DateTime dtValue)
		{
			if (dtValue<dtLowerBound) dtValue = dtLowerBound;

			if (dtValue>dtUpperBound) dtValue = dtUpperBound;
		} // NSystem.ClampValueDateTime()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static int ClampSizeToRect(int nSize, ref RectangleF rcBounds)
		{
			int nClamped;

			// adjust size to respect the object's bounds
			if (rcBounds.Width>rcBounds.Height)
				nClamped = (int)rcBounds.Height;
			else
				nClamped = (int)rcBounds.Width;

			// The shorter side, truncated to int, is the limit, and a size is cut only when twice
			// it exceeds that side, to half the side rounded up on .5. Size 30 in a 50 by 41
			// rectangle gives 41/2+0.5 = 21.
			if ((nSize*2)>nClamped)
				nSize = (int)(((float)(nClamped))/2+0.5f);

			return nSize;
		} // NSystem.ClampSizeToRect()

		// Alpha blending on values on rgba must always been filled in percent (0..100%)
		public static int TransparencyToAlpha(float fTransparency)
		{
			if(fTransparency>100) 
				fTransparency = 100;
			if(fTransparency<0)   
				fTransparency = 0;

			// 0% maps to alpha 255 and 100% to 0; 50% gives 255-127.5 = 127.5, truncated to 127.
			int nRes = (int)(255.0f - fTransparency*255.0f/100.0f);
			
			if(nRes>255) 
				nRes = 255;

			if(nRes<0)   
				nRes = 0;

			return nRes;
		} // NSystem.Transparency2Alpha()

		public static float AlphaToTransparency(int nAlpha)
		{
			if(nAlpha>255) 
				nAlpha = 255;

			if(nAlpha<0)   
				nAlpha = 0;

			// Not an exact inverse of TransparencyToAlpha: alpha 127 gives 100*128/255, about
			// 50.2, not 50.
			float fRes = 100.0f*(255.0f - nAlpha)/255.0f;
			
			if (fRes>100.0f) 
				fRes=100.0f;

			if (fRes<0.0f) 
				fRes=0.0f;

			return fRes;
		} // NSystem.Alpha2Transparency()

		[EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public static double Logarithm(double dBase, double dValue)
		{
			// Change of base through Log10; a base of 1 makes the divisor zero, giving infinity or
			// NaN.
			return System.Math.Log10(dValue)/System.Math.Log10(dBase);
		} // NSystem.Logarithm()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static double ToDouble(object obj)
		{
			// Boxed doubles return as is. Other values must implement IConvertible or the cast
			// throws InvalidCastException, and null throws NullReferenceException. Strings parse
			// with the current culture's number format.
			if (obj is Double) return (Double)obj;
			return ((IConvertible)obj).ToDouble(System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
		} // NSystem.ToDouble()

		// Convert from degrees to radians
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static float Degree2Rad(float fDegree)
		{ 
			return (float)(fDegree*(float)System.Math.PI/180.0f);
		} // NSystem.Degree2Rad()
		
		// Convert from radians to degrees
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static float Rad2Degree(float fRadians)
		{
			return (float)(fRadians*180.0f/(float)System.Math.PI);
		} // NSystem.Rad2Degree()
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static double Round(double dValue)
		{
			// Rounds half away from zero by moving 0.5 toward the value's sign and truncating
			// toward zero: 2.5 gives 3, -2.5 gives -3, -2.4 gives -2.
			if (dValue<0.0) 
				return (int)(dValue-0.5);
			else
				return (int)(dValue+0.5);
		} // NSystem.RoundDouble()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static float Round(float fValue)
		{
			if (fValue<0) 
				return (int)(fValue-0.5);
			else
				return (int)(fValue+0.5);
		} // NSystem.RoundFloat()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static string NumberToAlpha(int nNumber)
		{
			string sString = "";

			const int c_MaxLetters = 26;
			// Every step of 26 adds a leading "A" before the final letter; 28 gives "AB" and 27
			// gives "AA". A zero input yields '@' and 26 yields "Z".
			while (nNumber>c_MaxLetters)
			{
				sString+="A";
				nNumber-=c_MaxLetters;
			}
			// 65 is the code of 'A', so a remainder of 1 to 26 picks 'A' to 'Z'.
			char newLetter = ((char)((char)(65+nNumber-1)));

			return sString + newLetter.ToString();
		} // NSystem.NumberToAlpha()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static RectangleF RoundRectangle(ref RectangleF rcRect)
		{
			// Each of left, top, width and height is rounded on its own through Round, and rcRect
			// itself is left unchanged.
			float fWidth = (float)Round(rcRect.Width);
			float fHeight = (float)Round(rcRect.Height);
			float fLeft = (float)Round(rcRect.Left);
			float fTop = (float)Round(rcRect.Top);

			return new RectangleF(fLeft, fTop, fWidth, fHeight);
		} // NSystem.RoundRectangle()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static string RemoveConvention(string s)
		{
			if (s.Length==0) return "";

			// Counts the leading characters that are not uppercase and removes them, so "m_Value"
			// becomes "Value" and a string with no uppercase letter becomes empty.
			int nCut = 0;
			foreach (char c in s.ToCharArray())
			{
				if (Char.IsUpper(c)) break;
				nCut++;
			} // foreach

			return s.Remove(0, nCut);
		} // NSystem.RemoveConvention()

		public static void FillComboFromEnum(System.Windows.Forms.ComboBox combo, object def, Type type, bool insertUppers)
		{
			combo.Items.Clear();

			int nIndex = 0;
			object last = null;
			foreach (object line in Enum.GetValues(type))
			{
				// Other names of a value (aliases) come as repeated values; one entry each, so
				// the entry index stays the value.
				if (last != null && line.Equals(last))
					continue;
				last = line;

				if (insertUppers)
				{
					combo.Items.Add(InsertSpacesBeforeUppers(line.ToString()));
				} // if
				else
				{
					combo.Items.Add(line);
				}  // else

				// nIndex counts the entries added, which matches their combo index because aliases
				// are skipped. With def null nothing is selected. Otherwise the entry whose int
				// value equals def is selected, and the unboxing casts throw InvalidCastException
				// unless both line and def box an int or an int-based enum.
				if (def==null)
				{
					nIndex++;
				} // if
				else
				{
					if (((int)line)==((int)def))
					{
						combo.SelectedIndex = nIndex;
					} // if

					nIndex++;
				} // else
			} // foreach
		} // NSystem.FillComboFromEnum()

		public static string InsertSpacesBeforeUppers(string input)
		{
			if (input.Length==0) return "";

			// The first character never gets a space, and each capital in a run is split:
			// "BackColor" becomes "Back Color", and "RGBValue" becomes "R G B Value".
			string sResult = "";
			sResult += input[0];
			
			for (int i=1; i<input.Length; i++)
			{
				char c = input[i];

				if (System.Char.IsUpper(c))
				{
					sResult+=" "+c;
				} // if
				else
				{
					sResult+=c;
				} // else
			} // for

			return sResult;
		} // NSystem.InsertSpacesBeforeUppers()

		private static string[] s_ByteHexValues;

		static public void InitByteHexValues()
		{
			// The table is built once, and later calls find it non-null. Index i holds i as two
			// uppercase hex digits; for 171, i/16 is 10 and i%16 is 11, giving "AB".
			if (s_ByteHexValues==null)
			{
				s_ByteHexValues = new string[256];

				char[] hexDigits = {
					'0', '1', '2', '3', '4', '5', '6', '7',
					'8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
				char[] digits = new char[2];

				// Byte-Tabelle initialisieren
				for (int i = 0; i < 256; ++i)
				{
					digits[0] = hexDigits[i / 16];
					digits[1] = hexDigits[i % 16];

					s_ByteHexValues.SetValue(new String(digits), i);
				} // for
			} // if
		} // NSystem.InitByteHexValues()

		static public string FormatColor(Color color)
		{
			InitByteHexValues();

			// Order is alpha, red, green, blue, so a color with A=128, R=255, G=0, B=0 gives
			// "80FF0000".
			return s_ByteHexValues[color.A]+s_ByteHexValues[color.R]+s_ByteHexValues[color.G]+s_ByteHexValues[color.B];
		} // NSystem.FormatColor()
		
		static public string FormatColorNoAlpha(Color color)
		{
			InitByteHexValues();

			return s_ByteHexValues[color.R]+s_ByteHexValues[color.G]+s_ByteHexValues[color.B];
		} // NSystem.FormatColorNoAlpha()

		static public string SVGFormatColorNoAlpha(Color color)
		{
			InitByteHexValues();

			// The '#' prefix gives the "#RRGGBB" form, for example "#FF0000" for pure red.
			return "#"+s_ByteHexValues[color.R]+s_ByteHexValues[color.G]+s_ByteHexValues[color.B];
		} // NSystem.SVGFormatColorNoAlpha()

		static public Color ColorFromString(string str)
		{
			if (str==null) return Color.Empty;
			Color color = Color.Empty;

			try
			{
				// FromHtml handles "#" hex forms and known names. If it throws, Color.FromName is
				// tried, which does not throw for an unrecognized name.
				color = ColorTranslator.FromHtml(str);
			}
			catch
			{
				color = Color.FromName(str);
			}

			return color;
		} // NSystem.ColorFromString()

		static public string EnumValueToString(Type enumType, int nEnumValue)
		{
			// Matches by position, relying on GetNames and GetValues being in the same value
			// order. The first name with that value wins, and a value with no name gives an empty
			// string. The (int) cast needs an int-based enum.
			Array arrNames = Enum.GetNames(enumType);
			Array arrValues = Enum.GetValues(enumType);

			for (int i=0; i<arrValues.Length; i++)
			{
				if (nEnumValue==(int)arrValues.GetValue(i))
					return (string)arrNames.GetValue(i);
			} // for

			return "";
		} // NSystem.EnumValueToString()

		static public int EnumStringToValue(Type enumType, string sEnumName)
		{
			Array arrNames = Enum.GetNames(enumType);
			Array arrValues = Enum.GetValues(enumType);

			// Name comparison is exact and case-sensitive, so "red" does not match "Red". An
			// unknown name returns 0, the same as a member whose value is 0.
			for (int i=0; i<arrValues.Length; i++)
			{
				if (sEnumName==(string)arrNames.GetValue(i))
					return (int)arrValues.GetValue(i);
			} // for

			return 0;
		} // NSystem.EnumStringToValue()

		/// <summary>
		/// Each row holds the ten, five and one letter of a decimal place: row 0 units, row 1 tens,
		/// row 2 hundreds. AToRoman reads column 2 for one, 1 for five and 0 for ten.
		/// </summary>
		private static char[,] s_arrRomanGroupNumbers = new char[3,3] {{'X', 'V', 'I'}, {'C', 'L', 'X'}, {'M', 'D', 'C'}};

		private static char[] s_arrRomanNumbers = new char[7] {'I', 'V', 'X', 'L', 'C', 'D', 'M'};
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static string IntToRoman(int nNumber)
		{
			string sResult = "";

			// limit it to 60000, because we need 3 group letters to show it
			if (nNumber>60000) return sResult;

			// Thousands are written as repeated 'M', so 3999 gives "MMMCMXCIX" and 4000 gives
			// "MMMM". Zero and negative numbers match no AToRoman case and give an empty string.
			while (nNumber>=1000)
			{
				sResult+="M";
				nNumber-=1000;
			}

			sResult+=AToRoman(nNumber/100, 2) + AToRoman((nNumber%100)/10, 1) + AToRoman(nNumber%10, 0);
			return sResult;
		} // NSystem.IntToRoman()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public static int RomanToNumber(string sRoman)
		{
			// Lowercase input is accepted through ToUpper; a character outside I, V, X, L, C, D, M
			// returns -1. An empty string passes every check and yields 0.
			sRoman = sRoman.ToUpper();

			int i;

			for (i=0; i<sRoman.Length; i++)
				if (Array.IndexOf(s_arrRomanNumbers, sRoman[i])==-1) return -1;

			int nCount_V = 0, nCount_L = 0, nCount_D = 0;

			// count roman characters which can't be allowed several times
			for (i=0; i<sRoman.Length; i++)
			{
				switch (sRoman[i])
				{
					case 'V': nCount_V++; break;
					case 'L': nCount_L++; break;
					case 'D': nCount_D++; break;
				} // switch
			} // for

			if (nCount_V>1) return -1;
			if (nCount_L>1) return -1;
			if (nCount_D>1) return -1;
			
			// look for more, than 4 same values behind each other
			// (for instance "XXXX")
			if (sRoman.IndexOf("IIII")!=-1) return -1;
			if (sRoman.IndexOf("XXXX")!=-1) return -1;
			if (sRoman.IndexOf("CCCC")!=-1) return -1;

			return CorrectRomanToNumber(sRoman, 0, sRoman.Length-1);
		} // NSystem.RomanToNumber()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private static int CorrectRomanToNumber(string sRoman, int nStart, int nEnd)
		{
			// Finds the first occurrence of the largest letter, subtracts the value of everything
			// to its left and adds the value of everything to its right, recursing on both sides.
			// For "MCMXC", the M at index 0 gives 1000 plus value("CMXC"). There the M gives
			// 1000-100 plus value("XC") = 90, for a total of 1990.
			int nMax = -1;
			int nFirstMax = -1;
			
			if (nStart>nEnd) return 0;
			
			int i, nValue;

			for (i=nStart; i<=nEnd; i++)
			{
				nValue = GetRomanCharValue(sRoman[i]);

				if (nMax<nValue)
				{
					nMax = nValue;
					nFirstMax = i;
				} // if
			} // for

			return nMax-CorrectRomanToNumber(sRoman, nStart, nFirstMax-1)+CorrectRomanToNumber(sRoman, nFirstMax+1, nEnd);
		} // NSystem.CorrectRomanToNumber()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private static string AToRoman(int nNumber, int nGroup)
		{
			string sResult = "";

			// Digits 5 to 8 first build the run of ones, then prepend the five letter: 7 in group
			// 1 gives "XX", then "LXX". Values outside 0 to 9 match no case and give an empty
			// string.
			switch (nNumber)
			{
				case 9:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 0]; break;

				case 4:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 1]; break;

				case 3:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 2];
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; break;

				case 2:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; break;

				case 1:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; break;

				case 8:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 2];
					sResult+=s_arrRomanGroupNumbers[nGroup, 2];
					sResult=s_arrRomanGroupNumbers[nGroup, 1] + sResult; break;

				case 7:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2]; 
					sResult+=s_arrRomanGroupNumbers[nGroup, 2];
					sResult=s_arrRomanGroupNumbers[nGroup, 1] + sResult; break;

				case 6:
					sResult+=s_arrRomanGroupNumbers[nGroup, 2];
					sResult=s_arrRomanGroupNumbers[nGroup, 1] + sResult; break;

				case 5:
					sResult=s_arrRomanGroupNumbers[nGroup, 1] + sResult; break;
			} // switch

			return sResult;
		} // NSystem.AToRoman()

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private static int GetRomanCharValue(char cRoman)
		{
			// An unlisted character counts 0, though RomanToNumber rejects such characters before
			// calling here.
			int nNumber;

			switch (cRoman)
			{
				// I, V, X, L, C, D, M
				case 'I': nNumber = 1; break;
				case 'V': nNumber = 5; break;
				case 'X': nNumber = 10; break;
				case 'L': nNumber = 50; break;
				case 'C': nNumber = 100; break;
				case 'D': nNumber = 500; break;
				case 'M': nNumber = 1000; break;
				default: nNumber = 0; break;
			} // switch

			return nNumber;
		} // NSystem.GetRomanCharValue()
		
		public static long GetKeyFromUniqueNumberAndID(int nUniqueNumber, int nID)
		{
			// Places nUniqueNumber in the high 32 bits and adds nID, so (2, 5) gives 2*2^32 + 5.
			return (long)(((long)nUniqueNumber)<<32)+nID;
		} // NSystem.GetKeyFromUniqueNumberAndID()

		public static int GetIDFromKey(long nKey)
		{
			// Keeps the low 32 bits, and the unchecked cast reinterprets them, so a negative nID
			// such as -1 comes back as -1.
			return (int)((nKey)&0x00000000FFFFFFFF);
		} // NSystem.GetIDFromKey()

		public void GetUniqueNumberAndIDFromKey(long nKey, ref int nUniqueNumber, ref int nID)
		{
			// Masks the high half and shifts right; the arithmetic shift keeps a negative unique
			// number's sign. Unlike the other key helpers, this is an instance method and needs an
			// NSystem object.
			nUniqueNumber = (int)((nKey&unchecked((long)0xFFFFFFFF00000000))>>32);
			nID = (int)((nKey)&0x00000000FFFFFFFF);
		} // NSystem.GetUniqueNumberAndIDFromKey()

		public static void CreateNevronToolboxRegistryKey(string sVersionName, string sAssemblyPath)
		{
			Microsoft.Win32.RegistryKey reg = null;

			// CreateSubKey sits outside the try, so an exception from it, such as lacking write
			// access to HKEY_LOCAL_MACHINE, reaches the caller instead of the message box.
			reg = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\Microsoft\\.NETFramework\\AssemblyFolders\\"+sVersionName);

			try
			{
				try
				{
					if (reg!=null) 
					{
						// Existing subkeys are deleted before the default value is set.
						// DeleteSubKey throws if a subkey has children of its own, and that error
						// ends up in the message box.
						foreach (string sSubKey in reg.GetSubKeyNames())
						{
							reg.DeleteSubKey(sSubKey);
						} // foreach

						// A null name writes the key's unnamed default value.
						reg.SetValue(null, sAssemblyPath);
					} // if
				}
				finally
				{
					if (reg!=null) reg.Close();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		} // NSystem.CreateNevronToolboxRegistryKey()

		public static void RemoveNevronRegistryKeyForAssembly(string sVersionName)
		{
			try
			{
				string sKey = "Software\\Microsoft\\.NETFramework\\AssemblyFolders\\" + sVersionName;

				Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKey);

				if (reg!=null) 
				{
					// The opened handle only checks that the key exists and is closed before the
					// key is deleted. Failures, such as missing rights or child subkeys, are shown
					// in a message box rather than thrown.
					reg.Close();
					Microsoft.Win32.Registry.LocalMachine.DeleteSubKey(sKey);
				} // if
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		} // NSystem.RemoveNevronRegistryKeyForAssembly()
	}
}
