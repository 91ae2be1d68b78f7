using System;

namespace Melleren
{
    static class Program32
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Keep [STAThread] on this Main; only the process entry point sets the apartment.
            MellerenApplication.Main(args);
        }
    }
}
