/*
 * Starts a bundled remote-support program, or brings it to the front if it is already running. The
 * command is enabled only when the executable exists in the Support folder next to the
 * application. That check runs once and is cached in static fields. Execute first looks for a
 * running process with the expected name and window title. Otherwise it starts a new process and
 * polls up to 60 seconds for its main window while a busy form shows progress. On timeout it kills
 * the process and shows a warning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Melleren.Command
{
    class CmdHelpSupport : CmdBase
    {
        private const string TeamViewerExeSubPath = @"Support\TeamViewer\TeamViewer.exe";
        private const string TeamViewerArguments = "--configuration YOUR_TEAMVIEWER_CONFIG_ID --dre";
        private const string TeamViewerProcessName = "TeamViewer";
        private const string TeamViewerWindowTitle= "melleRen Fernwartung";
        /// <summary>
        /// The timeout is in seconds; WaitAndActivate converts it to ticks, and the warning text
        /// shows it.
        /// </summary>
        private const int TeamVieverStartTimeout = 60; // seconds
        
        /// <summary>
        /// Nullable, so "not checked yet" differs from "missing". The field is static, so the
        /// result is shared by all instances and is not checked again if the file appears later.
        /// </summary>
        private static bool? teamViewerExeExists;
        private static string teamViewerExePath;

        #region Win32 API calls

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd); 

        #endregion

        #region Overrides of CmdBase

        public override bool CanExecute(object param)
        {
            return TeamViewerExeExists;
        }

        public override void Execute(object param)
        {
            if (CanExecute(param))
            {
                StartTeamViewer();
            }
        }

        #endregion

        #region Properties

        private bool TeamViewerExeExists
        {
            get
            {
                // File.Exists runs only on the first call; later calls return the cached result.
                if (!teamViewerExeExists.HasValue)
                    teamViewerExeExists = File.Exists(TeamViewerExePath);
                return teamViewerExeExists.Value;
            }
        }

        private string TeamViewerExePath
        {
            get
            {
                if (teamViewerExePath == null)
                {
                    // The path is resolved against the folder of the running executable, and
                    // GetFullPath normalises it.
                    teamViewerExePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), TeamViewerExeSubPath);
                    teamViewerExePath = Path.GetFullPath(teamViewerExePath);
                }
                return teamViewerExePath;
            }
        }

        #endregion

        #region Support methods

        private void StartTeamViewer()
        {
            if (ActivateIfRunning())
                return;
            
            Process proc = new Process();
            proc.StartInfo.FileName = TeamViewerExePath;
            // Without shell execute the executable is launched directly, and proc.Id is available
            // for the polling that follows.
            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.Arguments = TeamViewerArguments;
            proc.Start();

            if (!WaitAndActivate(proc.Id, TeamVieverStartTimeout))
            {
                // Kill throws InvalidOperationException when the process has already ended, so
                // that case is ignored.
                try { proc.Kill(); } catch (InvalidOperationException) { } // the process may already have exited

                MellerenApplication.ShowWarning("Zeitüberschreitung beim Starten der Fernwartung!\r\n" +
                                            string.Format("Das Starten der Fernwartungssoftware wurde abgebrochen, da das Zeitlimit von {0} Sekunden überschritten wurde.", TeamVieverStartTimeout),
                                                HelpId.NoHelpAvailiable);
            }
        }

        private bool WaitAndActivate(int processId, int timeout)
        {
            bool activated = false;
            // One tick is 100 ns, so 60 seconds give 600,000,000 ticks.
            long processTimeout = TimeSpan.FromSeconds(timeout).Ticks;
            long abortTime = DateTime.Now.Ticks + processTimeout;
            
            BusyForm busyForm = new BusyForm {Text = "Die Fernwartung wird gestartet..."};
            busyForm.Show(MellerenApplication.Current.MainForm);

            try
            {
                long currentTime = DateTime.Now.Ticks;
                while (currentTime < abortTime)
                {
                    // Progress is the elapsed share in percent. For example, 45 of 60 seconds
                    // remaining gives (1 - 0.75) * 100 = 25.
                    busyForm.Progress = (int)((1-((double) (abortTime - currentTime) / (double) processTimeout)) * 100);

                    // A new Process object on each pass reads the current main window handle. If
                    // the process has ended, GetProcessById throws, and the empty catch leaves the
                    // loop with activated still false.
                    Process proc = Process.GetProcessById(processId);
                    // The handle stays zero until the started process has created its main window.
                    if (proc != null && proc.MainWindowHandle != IntPtr.Zero)
                    {
                        SetForegroundWindow(proc.MainWindowHandle);
                        activated = true;
                        break;
                    }
                    // There is a 50 ms pause between polls, and the elapsed time is measured again
                    // afterwards.
                    System.Threading.Thread.Sleep(50);
                    currentTime = DateTime.Now.Ticks;
                }
            }
            catch {}
            finally
            {
                // The busy form is closed and disposed on every exit path, including timeout and
                // exceptions.
                busyForm.Close();
                busyForm.Dispose();
            }
            return activated;
        }

        private bool ActivateIfRunning()
        {
            foreach (Process proc in Process.GetProcesses())
            {
                // All three conditions must hold, so a process with the same name but a different
                // window title is not reused.
                if (proc.MainWindowHandle != IntPtr.Zero && proc.ProcessName == TeamViewerProcessName && proc.MainWindowTitle == TeamViewerWindowTitle)
                {
                    SetForegroundWindow(proc.MainWindowHandle);
                    return true;
                } 
            }
            return false;
        }

        #endregion
    }
}
