/*
 * Starts the program with MainForm as its main window and offers one shared error box.
 */
using System;
using System.Windows.Forms;

namespace JobServerUtil
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        public static void ShowException(string message, Exception ex)
        {
            // The product name titles the box, and the exception message follows the given text
            // after a blank line.
            MessageBox.Show(String.Format("{0}\n\n{1}", message, ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
