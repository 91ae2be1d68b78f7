/*
 * Picks the form icon by application edition, and turns a control's repainting off and on through
 * the Win32 SendMessage call. Repainting stays off after SuspendDrawing until ResumeDrawing runs
 * on the same control.
 */
using System;
using System.Windows.Forms;

namespace Melleren
{
    static class FormUtil
    {
        [System.Runtime.InteropServices.DllImportAttribute("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, // handle to destination window
        int wMsg, // message
        bool wParam, // first message parameter
        int lParam // second message parameter
        );

        const int WM_SETREDRAW = 11;
        public static void SetAppIcon(Form frm)
        {
            // With no current application, the form keeps its existing icon.
            if (MellerenApplication.Current == null) return;
            // Easy and demo editions share one icon; every other edition gets the standard icon.
            if (MellerenApplication.Current.IsEasyVersion || MellerenApplication.Current.IsDemoVersion)
            {
                frm.Icon = Melleren.Properties.Resources.IcoAppEasy;
            }
            else
            {
                frm.Icon = Melleren.Properties.Resources.IcoApp;
            }
        }

        public static void SuspendDrawing(Control parent)
        {
            // A false wParam stops the window repainting while its contents still change.
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Re-enabling redraw does not repaint by itself, so Refresh shows the changes made
            // meanwhile.
            parent.Refresh();
        }
    }
}
