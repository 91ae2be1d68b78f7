/*
 * Holds a key and modifier flags and formats them as menu shortcut text, such as "Ctrl+Shift+Del".
 */
using System;
using System.Windows.Forms;
using ZenlaRen.UIControls;
using System.Collections.Generic;

namespace ZenlaRen.UIControls.CommandBars
{
	[Serializable()]
	public class NShortcut
	{
		internal	Keys	m_Key;
		internal	Keys	m_Modifiers;

		public NShortcut(Keys key, Keys modifiers)
		{
			m_Key = key;
			m_Modifiers = modifiers;
		}

		public override string ToString()
		{
			string sResult = String.Empty;
			// Modifiers are always written in the fixed order Ctrl, Shift, Alt.
			if((m_Modifiers & Keys.Control) != 0)
				sResult += "Ctrl+";
			if((m_Modifiers & Keys.Shift) != 0)
				sResult += "Shift+";
			if((m_Modifiers & Keys.Alt) != 0)
				sResult += "Alt+";

			String sKey = m_Key.ToString();
			// Delete becomes "Del", and digit keys lose their leading D, so D5 becomes "5". Longer
			// names such as Down stay unchanged.
			if(sKey.StartsWith("D"))
			{
				if(sKey == "Delete")
					sKey = "Del";
				else if(sKey.Length == 2 && Char.IsDigit(sKey[1]))
					sKey = sKey.Remove(0, 1);
			}
			if(m_Key == Keys.Add)
				sKey = "Numpad+";
			if(m_Key == Keys.Subtract)
				sKey = "Numpad-";

			sResult += sKey;
			return sResult;
		}

		public Keys Key
		{
			get			{ return m_Key; }
			set	{ m_Key = value; }
		}

		public Keys Modifiers
		{
			get			{ return m_Modifiers; }
			set	{ m_Modifiers = value; }
		}
	}
}
