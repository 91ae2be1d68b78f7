/*
 * Reports whether a key is held down or toggled by reading the Win32 key state. If user32 cannot
 * be loaded, every key reads as neither down nor toggled.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melleren {
    abstract class Keyboard {
        [Flags]
        private enum KeyStates {
            None = 0,
            Down = 1,
            Toggled = 2
        }

        /// <summary>
        /// In the Win32 result, the high bit marks the key as down and the low bit marks it as
        /// toggled.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern short GetKeyState(int keyCode);

        private static KeyStates GetKeyState(Keys key) {
            KeyStates state = KeyStates.None;

            short retVal;
            try {
                retVal = GetKeyState((int) key);
            } catch (Exception exc) when (exc is DllNotFoundException || exc is EntryPointNotFoundException) {
                // Without user32 (Mono on Linux) no key counts as pressed.
                return state;
            }

            // retVal is a short and is widened with sign extension, so any negative value has bit
            // 0x8000 set. For example, 0x8001 gives Down and Toggled.
            if ((retVal & 0x8000) == 0x8000) {
                state |= KeyStates.Down;
            }

            if ((retVal & 1) == 1) {
                state |= KeyStates.Toggled;
            }

            return state;
        }

        public static bool IsKeyDown(Keys key) {
            // Each query masks out the flag it needs, so a key can be both down and toggled at
            // once.
            return KeyStates.Down == (GetKeyState(key) & KeyStates.Down);
        }

        public static bool IsKeyToggled(Keys key) {
            return KeyStates.Toggled == (GetKeyState(key) & KeyStates.Toggled);
        }
    }
}
