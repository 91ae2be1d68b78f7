using System;
using System.IO;
using System.Windows.Forms;

namespace JobServerUtil.Controls
{
    /// <summary>
    /// Lists the job server's log files (*.log in its Logs folder, newest first) and shows the
    /// selected one. The list is read again each time the view is shown.
    /// </summary>
    public class LogFileView : UserControl
    {
        public const string LogFolder = "Logs";

        private ListBox lstFiles;
        private TextBox txtLog;

        public LogFileView()
        {
            txtLog = new TextBox();
            txtLog.Multiline = true;
            txtLog.ReadOnly = true;
            txtLog.ScrollBars = ScrollBars.Both;
            txtLog.WordWrap = false;
            txtLog.Dock = DockStyle.Fill;

            lstFiles = new ListBox();
            lstFiles.Dock = DockStyle.Left;
            lstFiles.Width = 200;
            lstFiles.SelectedIndexChanged += lstFiles_SelectedIndexChanged;

            Controls.Add(txtLog);
            Controls.Add(lstFiles);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                RefreshFiles();
        }

        public void RefreshFiles()
        {
            lstFiles.Items.Clear();
            txtLog.Clear();

            if (!Directory.Exists(LogFolder))
                return;

            string[] files = Directory.GetFiles(LogFolder, "*.log");
            Array.Sort(files, (a, b) => File.GetLastWriteTime(b).CompareTo(File.GetLastWriteTime(a)));
            foreach (string file in files)
                lstFiles.Items.Add(Path.GetFileName(file));

            if (lstFiles.Items.Count > 0)
                lstFiles.SelectedIndex = 0;
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string file = Path.Combine(LogFolder, (string)lstFiles.SelectedItem);

            // The server keeps its current log open for writing, so it is read with shared access.
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                txtLog.Text = reader.ReadToEnd();
            }
        }
    }
}
