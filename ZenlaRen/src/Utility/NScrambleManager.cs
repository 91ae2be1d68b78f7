/*
 * Turns a string of four-digit uppercase hex groups back into text. UnScramble cuts off one group
 * at a time and UnpackCharacter turns it into a char code. The next entry of arrTable, cycling
 * back to the start, is then subtracted to give each output character.
 */
using System.Text;
using System.ComponentModel;

namespace ZenlaRen.Utility
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class NScrambleManager
	{
		private static int[] arrTable = new int[] {23, 53, 76, 11, 83, 45, 98, 16, 89, 4, 33};
		private static char[] arrHexNumbers = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};

		[EditorBrowsable(EditorBrowsableState.Never)]
		static char UnpackCharacter(string sCurrentChar)
		{
			// Digits are weighted 4096, 256, 16 and 1 from left to right, so "0041" gives 4*16+1 =
			// 65.
			int nFac = 4096;
			int c;
			int nChar = 0;

			for (int i=0; i<sCurrentChar.Length; i++)
			{
				c = (int) sCurrentChar[i];

				for (int j=0; j<16; j++)
				{
					if (arrHexNumbers[j]==((char)c))
					{
						c = (ushort) j;
						j = 99999;
					}
				} // for

				nChar += c * nFac;
				nFac /= 16;
			} // for

			return (char)nChar;
		} // UnpackCharacter()

		[EditorBrowsable(EditorBrowsableState.Never)]
		static public string UnScramble(string text)
		{
			char character;
			int i=0;
			StringBuilder sbResult = new StringBuilder();
			
			try
			{
				while (text.Length!=0)
				{
					// A trailing group shorter than four characters makes Substring throw, and the
					// empty catch then returns only what was decoded so far.
					character = UnpackCharacter(text.Substring(0, 4));
					text = text.Remove(0, 4);

					character = (char)(character - arrTable[i]);
					sbResult.Append(character);

					i++;
					if (i>=arrTable.Length) i=0;
				}
			}
			catch {}
			
			return sbResult.ToString(); 
		} // NScrambleManager.UnScramble()
	}
}
