using System;
using System.Windows.Forms;

namespace Melleren.ServerUtil
{
	static class Program
	{
		/// <summary>
		/// The main entry point of the database setup utility.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
