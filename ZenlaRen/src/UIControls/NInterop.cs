using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ZenlaRen.UIControls
{
	/// <summary>
	/// The user32/uxtheme calls of the UI controls. Where the platform lacks them (Mono on Linux has
	/// no user32 or uxtheme), each member falls back to the managed WinForms way: a window is shown
	/// through its Control, and a device context comes from the window's Graphics, so the controls
	/// still paint.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class NInterop
	{
		private NInterop()
		{
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PAINTSTRUCT
		{
			public IntPtr hdc;
			public int fErase;
			public RECT rcPaint;
			public int fRestore;
			public int fIncUpdate;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
			public byte[] rgbReserved;
		}

		#region Platform calls

		[DllImport("user32.dll", EntryPoint = "ShowWindow")]
		private static extern bool NativeShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll", EntryPoint = "GetWindowDC")]
		private static extern IntPtr NativeGetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "ReleaseDC")]
		private static extern int NativeReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll", EntryPoint = "BeginPaint")]
		private static extern IntPtr NativeBeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

		[DllImport("user32.dll", EntryPoint = "EndPaint")]
		private static extern bool NativeEndPaint(IntPtr hWnd, ref PAINTSTRUCT ps);

		[DllImport("uxtheme.dll", EntryPoint = "GetCurrentThemeName", CharSet = CharSet.Unicode)]
		private static extern int NativeGetCurrentThemeName(StringBuilder pszThemeFileName, int dwMaxNameChars,
			StringBuilder pszColorBuff, int cchMaxColorChars, StringBuilder pszSizeBuff, int cchMaxSizeChars);

		#endregion

		// false once a user32/uxtheme call has been found missing
		private static bool s_bUser32 = true;
		private static bool s_bUxTheme = true;

		// device contexts handed out by the managed fallback, with the Graphics that owns each
		private static Hashtable s_FallbackDCs = new Hashtable();

		private const int SW_HIDE = 0;

		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			if (s_bUser32)
			{
				try
				{
					return NativeShowWindow(hWnd, nCmdShow);
				}
				catch (EntryPointNotFoundException) { s_bUser32 = false; }
				catch (DllNotFoundException) { s_bUser32 = false; }
			}

			Control control = Control.FromHandle(hWnd);
			if (control == null)
				return false;

			bool bWasVisible = control.Visible;
			control.Visible = (nCmdShow != SW_HIDE);
			return bWasVisible;
		}

		/// <summary>
		/// The device context of the whole window; the managed fallback gives the client area's.
		/// Each call must be paired with ReleaseDC.
		/// </summary>
		public static IntPtr GetWindowDC(IntPtr hWnd)
		{
			if (s_bUser32)
			{
				try
				{
					return NativeGetWindowDC(hWnd);
				}
				catch (EntryPointNotFoundException) { s_bUser32 = false; }
				catch (DllNotFoundException) { s_bUser32 = false; }
			}

			return GetFallbackDC(hWnd);
		}

		public static int ReleaseDC(IntPtr hWnd, IntPtr hDC)
		{
			if (s_FallbackDCs.ContainsKey(hDC))
				return ReleaseFallbackDC(hDC) ? 1 : 0;

			if (s_bUser32)
			{
				try
				{
					return NativeReleaseDC(hWnd, hDC);
				}
				catch (EntryPointNotFoundException) { s_bUser32 = false; }
				catch (DllNotFoundException) { s_bUser32 = false; }
			}

			return 0;
		}

		public static IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps)
		{
			if (s_bUser32)
			{
				try
				{
					return NativeBeginPaint(hWnd, ref ps);
				}
				catch (EntryPointNotFoundException) { s_bUser32 = false; }
				catch (DllNotFoundException) { s_bUser32 = false; }
			}

			ps.hdc = GetFallbackDC(hWnd);
			Control control = Control.FromHandle(hWnd);
			if (control != null)
			{
				ps.rcPaint.right = control.Width;
				ps.rcPaint.bottom = control.Height;
			}
			return ps.hdc;
		}

		public static bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps)
		{
			if (s_FallbackDCs.ContainsKey(ps.hdc))
				return ReleaseFallbackDC(ps.hdc);

			if (s_bUser32)
			{
				try
				{
					return NativeEndPaint(hWnd, ref ps);
				}
				catch (EntryPointNotFoundException) { s_bUser32 = false; }
				catch (DllNotFoundException) { s_bUser32 = false; }
			}

			return false;
		}

		/// <summary>
		/// Fills the colour scheme and size names of the active visual style. Without uxtheme the
		/// names come from WinForms' VisualStyleInformation, and stay empty when no visual style is
		/// active.
		/// </summary>
		public static int GetCurrentThemeName(StringBuilder pszThemeFileName, int dwMaxNameChars,
			StringBuilder pszColorBuff, int cchMaxColorChars, StringBuilder pszSizeBuff, int cchMaxSizeChars)
		{
			if (s_bUxTheme)
			{
				try
				{
					return NativeGetCurrentThemeName(pszThemeFileName, dwMaxNameChars, pszColorBuff, cchMaxColorChars, pszSizeBuff, cchMaxSizeChars);
				}
				catch (EntryPointNotFoundException) { s_bUxTheme = false; }
				catch (DllNotFoundException) { s_bUxTheme = false; }
			}

			if (!System.Windows.Forms.VisualStyles.VisualStyleInformation.IsEnabledByUser)
				return 0;

			if (pszThemeFileName != null)
				pszThemeFileName.Append(System.Windows.Forms.VisualStyles.VisualStyleInformation.DisplayName);
			if (pszColorBuff != null)
				pszColorBuff.Append(System.Windows.Forms.VisualStyles.VisualStyleInformation.ColorScheme);
			if (pszSizeBuff != null)
				pszSizeBuff.Append(System.Windows.Forms.VisualStyles.VisualStyleInformation.Size);
			return 0;
		}

		#region Managed fallback

		private static IntPtr GetFallbackDC(IntPtr hWnd)
		{
			Control control = Control.FromHandle(hWnd);
			Graphics g = (control != null) ? control.CreateGraphics() : Graphics.FromHwnd(hWnd);
			IntPtr hDC = g.GetHdc();
			s_FallbackDCs[hDC] = g;
			return hDC;
		}

		private static bool ReleaseFallbackDC(IntPtr hDC)
		{
			Graphics g = (Graphics)s_FallbackDCs[hDC];
			s_FallbackDCs.Remove(hDC);
			g.ReleaseHdc(hDC);
			g.Dispose();
			return true;
		}

		#endregion
	}
}
