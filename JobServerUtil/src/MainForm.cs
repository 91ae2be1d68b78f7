/*
 * Monitors and controls the Windows service that hosts a Quartz scheduler, and edits the job
 * server's files. A timer polls the service while the status tab is shown. Each poll sets the
 * service buttons, reloads the job groups when the running state flips, and refreshes the selected
 * job's status through the Scheduler property, which caches remote proxies by server address.
 * _isServiceStarted gates every scheduler call: Scheduler returns null until a poll has seen the
 * service running. Selecting a file tab loads its editor from the configured file name, and Ctrl+S
 * saves the editor on the current tab.
 */
using JobServerUtil.Controls;
using JobServerUtil.Properties;
using Janus.Windows.UI.Tab;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ServiceProcess;
using System.Windows.Forms;

namespace JobServerUtil
{
    public class MainForm : Form
    {
        /// <summary>
        /// Set by the restart button and cleared by the first status poll that sees Stopped, which
        /// then starts the service.
        /// </summary>
        private bool _restart = false;
        /// <summary>
        /// Running state the job lists were last built for. Scheduler returns null while it is
        /// false, and UpdateServiceStatus reverts it when a load fails so the flip is seen again.
        /// </summary>
        private bool _isServiceStarted = false;

        /// <summary>
        /// Designer container that owns updateTimer; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private Janus.Windows.GridEX.EditControls.EditBox txtOutput;
        private Janus.Windows.GridEX.EditControls.EditBox txtServer;
        private Label lblServer;
        private Janus.Windows.EditControls.UIButton btnStartJob;
        private Label lblJob;
        private Janus.Windows.EditControls.UIComboBox cboJob;
        private Label lblJobGroup;
        private Janus.Windows.EditControls.UIComboBox cboJobGroup;
        private Label lblJobsExecuting;
        private UITab tabStrip;
        private UITabPage tabStatus;
        private UITabPage tabJobConfig;
        private Janus.Windows.GridEX.EditControls.EditBox editBox1;
        private EditorControl jobsXmlConfig1;
        private Janus.Windows.EditControls.UIButton btnRestartService;
        private Janus.Windows.EditControls.UIButton btnStopService;
        private Label lblSvcStatusText;
        private Janus.Windows.EditControls.UIButton btnStartService;
        private Timer updateTimer;
        private UITabPage tabLogFiles;
        private LogFileView logFileView1;
        private Janus.Windows.EditControls.UIGroupBox grpService;
        private Label lblSvcStartType;
        private Label lblSvcStatus;
        private Label lblSvcName;
        private Label lblSvcNameText;
        private Label lblSvcStartTypeText;
        private Janus.Windows.EditControls.UIButton btnServices;
        private Janus.Windows.EditControls.UIGroupBox grpJobs;
        private Label lblNextTriggerText;
        private UITabPage tabServiceConfig;
        private EditorControl jobServerXmlConfig1;
        private UITabPage tabDraleRioCfg;
        private EditorControl editor;
        private UITabPage tabBackupDBScript;
        private EditorControl xmlEditor1;

        /// <summary>
        /// Remote scheduler proxies keyed by the exact text of txtServer, filled only by the
        /// Scheduler getter.
        /// </summary>
        private Dictionary<string, IScheduler> _schedulers = new Dictionary<string, IScheduler>();

        /// <summary>
        /// The timer starts only after the controls exist and the server address is loaded, since
        /// each tick reads them.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            InitControls();
            updateTimer.Start();
        }

        /// <summary>
        /// At this point _isServiceStarted is still false, so loading the address opens no
        /// connection; the first poll that sees Running does that.
        /// </summary>
        private void InitControls()
        {
            txtServer.Text = Settings.Default.ServerAddress;
        }

        /// <summary>
        /// If the service cannot be queried, for instance because no service has that name, the
        /// outer catch shows "?" and disables all three service buttons. Scheduler work sits in an
        /// inner try, so its errors leave the service labels as they were.
        /// </summary>
        private void UpdateServiceStatus()
        {
            try
            {
                // A new controller is made on each poll, so each poll reads a fresh status rather
                // than one held over from the last poll.
                ServiceController svcCtrl = new ServiceController(Settings.Default.ServiceName);
                lblSvcNameText.Text = String.Format("{0} ({1})", svcCtrl.DisplayName, svcCtrl.ServiceName);
                lblSvcStartTypeText.Text = ServiceHelper.GetStartMode(svcCtrl.ServiceName).ToString();
                lblSvcStatusText.Text = svcCtrl.Status.ToString();

                if (svcCtrl.Status == ServiceControllerStatus.Stopped)
                {
                    SetEnableProperty(btnStartService, true);
                    SetEnableProperty(btnStopService, false);
                    SetEnableProperty(btnRestartService, false);

                    // Second half of a restart: the restart button only stops the service, and
                    // this start happens on the first timer tick that sees Stopped. Ticks only run
                    // while the status tab is selected, so the start waits until that tab is
                    // shown.
                    if (_restart)
                    {
                        _restart = false;
                        svcCtrl.Start();
                    }
                }

                // Any status other than Running, such as StartPending, StopPending or Paused,
                // leaves only Start enabled.
                if (svcCtrl.Status == ServiceControllerStatus.Running)
                {
                    SetEnableProperty(btnStartService, false);
                    SetEnableProperty(btnStopService, true);
                    SetEnableProperty(btnRestartService, true);
                }
                else
                {
                    SetEnableProperty(btnStartService, true);
                    SetEnableProperty(btnStopService, false);
                    SetEnableProperty(btnRestartService, false);
                }

                bool isStarted = svcCtrl.Status == ServiceControllerStatus.Running;
                try
                {
                    // Groups are reloaded only when the running state flips, not on every tick; when
                    // stopped, Scheduler is null and the lists are emptied. A load that could not
                    // reach the scheduler is tried again on the next tick.
                    if (_isServiceStarted != isStarted)
                    {
                        _isServiceStarted = isStarted;
                        bool loaded = false;
                        // If PopulateJobGroups throws, loaded stays false, the finally block
                        // restores the old flag, and the exception reaches the inner catch below.
                        // The next poll then tries the same flip again.
                        try
                        {
                            PopulateJobGroups();
                            // Stopped counts as loaded because emptying the lists is all that is
                            // needed. Running counts only if a proxy was actually obtained.
                            loaded = !isStarted || Scheduler != null;
                        }
                        finally
                        {
                            if (!loaded)
                                _isServiceStarted = !isStarted;
                        }
                    }

                    // This runs on every poll, whether or not the groups were reloaded.
                    UpdateJobStatus();
                }
                catch (Exception ex)
                {
                    // Scheduler errors leave the service status shown above intact.
                    lblNextTriggerText.Text = ex.Message;
                    // Start-job stays disabled until a later poll's UpdateJobStatus succeeds.
                    SetEnableProperty(btnStartJob, false);
                }
            }
            catch
            {
                lblSvcNameText.Text = "?";
                lblSvcStartTypeText.Text = "?";
                lblSvcStatusText.Text = "?";

                SetEnableProperty(btnStartService, false);
                SetEnableProperty(btnStopService, false);
                SetEnableProperty(btnRestartService, false);
            }
        }

        /// <summary>
        /// Assigns only on change, so buttons that keep their state are not touched on every timer
        /// tick.
        /// </summary>
        private void SetEnableProperty(Control ctl, bool state)
        {
            if (ctl.Enabled != state)
                ctl.Enabled = state;
        }

        /// <summary>
        /// Counts the running instances of the selected job, enables manual start only at zero, and
        /// shows the next fire time and the running count.
        /// </summary>
        private void UpdateJobStatus()
        {
            int jobCountRunning = 0;
            JobKey currentJobKey = cboJob.SelectedValue as JobKey;

            if ((Scheduler != null) && (currentJobKey != null))
            {
                // Every scheduler call in the form blocks like this on the UI thread until the
                // remote call returns.
                var jobs = Scheduler.GetCurrentlyExecutingJobs().GetAwaiter().GetResult();
                foreach (IJobExecutionContext job in jobs)
                {
                    // Matches on job name only, so a running job of the same name in another group
                    // also counts.
                    if (job.JobDetail.Key.Name == currentJobKey.Name)
                        jobCountRunning++;
                }

                // Manual triggering is only allowed while no instance of the selected job is
                // executing.
                btnStartJob.Enabled = (jobCountRunning < 1);

                DateTime nextFireTime = GetNextTriggerTime(currentJobKey);
                // MinValue is GetNextTriggerTime's marker for "no next fire time". Otherwise the
                // third value is the remaining TimeSpan, about 00:30:00 for a job due in half an
                // hour.
                if (nextFireTime > DateTime.MinValue)
                    lblNextTriggerText.Text = String.Format("Nachste Ausführung am {0} um {1} ({2})!", nextFireTime.ToShortDateString(), nextFireTime.ToLongTimeString(), nextFireTime - DateTime.Now);
                else
                    lblNextTriggerText.Text = "Keine Ausführung geplant!";
            }
            else
            {
                lblNextTriggerText.Text = "";
                btnStartJob.Enabled = false;
            }

            // Exactly 1 gives the singular text. 0 or 2 and more give the plural, and the label
            // turns red for any running job, green for none.
            if (jobCountRunning == 1)
                lblJobsExecuting.Text = String.Format("{0} Job wird ausgeführt.", jobCountRunning);
            else
                lblJobsExecuting.Text = String.Format("{0} Jobs werden ausgeführt.", jobCountRunning);

            lblJobsExecuting.ForeColor = jobCountRunning > 0 ? System.Drawing.Color.Red : System.Drawing.Color.Green;
        }

        private void PopulateJobGroups()
        {
            cboJobGroup.Items.Clear();
            cboJobGroup.Text = null;

            if(Scheduler != null)
            {
                // Both lists are read again from the server each time the running state flips to
                // Running.
                var groups = Scheduler.GetJobGroupNames().GetAwaiter().GetResult();
                foreach (string group in groups)
                {
                    // The group name is both the display text and the value, which PopulateJobs
                    // reads back as a string through SelectedValue.
                    cboJobGroup.Items.Add(group, group);
                }
            }

            // Selecting the first group raises SelectedIndexChanged, which fills the job list.
            if (cboJobGroup.Items.Count > 0)
                cboJobGroup.SelectedIndex = 0;
        }

        private void PopulateJobs()
        {
            cboJob.Items.Clear();
            cboJob.Text = null;

            string currentGroup = cboJobGroup.SelectedValue as string;
            if ((Scheduler != null) && (currentGroup != null))
            {
                // GroupEquals matches the group name exactly, so only jobs of the selected group
                // are listed.
                var jobKeys = Scheduler.GetJobKeys(GroupMatcher<JobKey>.GroupEquals(currentGroup)).GetAwaiter().GetResult();
                foreach (JobKey jobKey in jobKeys)
                {
                    // The item shows the job name, but its value is the JobKey that
                    // UpdateJobStatus and btnStartJob_Click read back.
                    cboJob.Items.Add(jobKey.Name, jobKey);
                }
            }

            // The next fire time and running count for this selection appear on the next poll,
            // since only the timer path calls UpdateJobStatus.
            if (cboJob.Items.Count > 0)
                cboJob.SelectedIndex = 0;

            // Stays disabled when the group has no jobs.
            btnStartJob.Enabled = cboJob.SelectedValue is JobKey;
        }

        /// <summary>
        /// Every scheduler use in the form goes through this getter, and callers skip their work
        /// when it returns null. Each access reads txtServer again, so consecutive accesses follow
        /// edits to that box.
        /// </summary>
        private IScheduler Scheduler
        {
            get
            {
                if (!_isServiceStarted) return null;

                // The cache is keyed by the text currently in the server box, so editing it
                // creates and caches a new proxy on next access; entries are never removed while
                // the form lives.
                var addr = txtServer.Text;

                if (!_schedulers.ContainsKey(addr))
                {
                    IScheduler scheduler = CreateScheduler(addr);
                    // A failed connection is not cached, so every later access retries it and logs
                    // another error line.
                    if (scheduler == null) return null;

                    _schedulers.Add(addr, scheduler);
                }

                return _schedulers[addr];
            }
        }

        /// <summary>
        /// Its only caller is Scheduler, which passes the same txtServer text this method reads
        /// below, so the cache key and the proxy address agree.
        /// </summary>
        private IScheduler CreateScheduler(string address)
        {
            try
            {
                if (!_isServiceStarted) return null;

                NameValueCollection properties = new NameValueCollection();
                // These Quartz settings make the factory return a remote proxy to the scheduler at
                // the given address instead of creating a local scheduler.
                properties["quartz.scheduler.proxy"] = "true";
                properties["quartz.scheduler.proxy.address"] = txtServer.Text;

                ISchedulerFactory sf = new StdSchedulerFactory(properties);
                IScheduler scheduler = sf.GetScheduler().GetAwaiter().GetResult();

                // "OK" only means the factory returned without throwing.
                ShowInfoMsg("Verbindungsaufbau - OK");

                return scheduler;
            }
            catch (Exception ex)
            {
                // The exception text goes in as a format argument, so any braces in it are not
                // parsed as format items.
                ShowInfoMsg("Verbindungsaufbau - FEHLER\n    -> {0}", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the earliest of the triggers' next fire times: with triggers due
        /// at 08:00 and 12:00 it gives 08:00. Returns DateTime.MinValue when no trigger has a next
        /// fire time. The caller ensures Scheduler is not null.
        /// </summary>
        private DateTime GetNextTriggerTime(JobKey currentJobKey)
        {
            DateTime result = DateTime.MinValue;
            var triggers = Scheduler.GetTriggersOfJob(currentJobKey).GetAwaiter().GetResult();

            foreach(ITrigger trigger in triggers)
            {
                DateTimeOffset? nextTrigger = trigger.GetNextFireTimeUtc();

                if (nextTrigger != null)
                {
                    // The UTC offset's DateTime has Kind Unspecified, which ToLocalTime treats as
                    // UTC; for example 06:00+00:00 becomes 07:00 at UTC+1.
                    DateTime nextTriggerTime = nextTrigger.Value.DateTime.ToLocalTime();
                    if (result == DateTime.MinValue || nextTriggerTime < result)
                        result = nextTriggerTime;
                }
            }

            return result;
        }

        /// <summary>
        /// Null editors are ignored. Format is set before FileName because the FileName setter
        /// reads the file at once, using the encoding Format selects; in the other order the file
        /// would be decoded with the previous format. Editors start with FileName "" from the
        /// designer, so the first visit to a tab loads its configured file.
        /// </summary>
        private void LoadFile(EditorControl ctl, string fileName, string format)
        {
            // Reloads only when the file name changes, so returning to a tab keeps its current
            // contents.
            if ((ctl != null) && (ctl.FileName != fileName))
            {
                ctl.Format = format;
                ctl.FileName = fileName;
            }
        }

        private EditorControl GetCurrentEditor()
        {
            // Assumes the editor is the first child of a tab page; on the Jobs.xml tab the editor
            // is added before editBox1 for this reason.
            if (tabStrip.SelectedTab.Controls.Count < 1) 
                return null;

            // On the Status and Logfiles tabs the first child is not an EditorControl, so this
            // yields null and Ctrl+S does nothing there.
            return tabStrip.SelectedTab.Controls[0] as EditorControl;
        }

        private void SaveCurrentFile()
        {
            EditorControl editor = GetCurrentEditor();

            if (editor != null)
            {
                // SaveFile itself does nothing when the editor has no file name.
                editor.SaveFile();
            }
        }

        private void ClearOutput()
        {
            txtOutput.Clear();
        }

        private void Write(string text)
        {
            // Null and empty text are ignored, so WriteLine still appends only the newline.
            if (String.IsNullOrEmpty(text)) return;

            txtOutput.AppendText(text);
        }

        /// <summary>
        /// A call with one string binds to this overload, not the params one, so that text is
        /// appended as is and never formatted.
        /// </summary>
        private void WriteLine(string text)
        {
            Write(text);
            Write(Environment.NewLine);
        }

        /// <summary>
        /// The text is always passed through String.Format, so braces in the format string must be
        /// escaped even when there are no arguments.
        /// </summary>
        private void Write(string fmt, params object[] args)
        {
            Write(String.Format(fmt, args));
        }

        private void WriteLine(string fmt, params object[] args)
        {
            WriteLine(String.Format(fmt, args));
        }

        /// <summary>
        /// For example, ShowInfoMsg("Verbindungsaufbau - OK") appends "I:Verbindungsaufbau - OK"
        /// followed by a newline.
        /// </summary>
        private void ShowInfoMsg(string format, params object[] args)
        {
            Write("I:");
            WriteLine(format, args);
        }

        /// <summary>
        /// Only the start request is sent here; labels and buttons catch up on the next poll of the
        /// status tab.
        /// </summary>
        private void btnStartService_Click(object sender, EventArgs e)
        {
            ServiceController svc = new ServiceController(Settings.Default.ServiceName);

            try
            {
                svc.Start();
            }
            catch (Exception ex)
            {
                Program.ShowException("Fehler beim Starten des Service!", ex);
            }
        }

        private void btnStopService_Click(object sender, EventArgs e)
        {
            ServiceController svc = new ServiceController(Settings.Default.ServiceName);

            try
            {
                svc.Stop();
            }
            catch (Exception ex)
            {
                Program.ShowException("Fehler beim Stoppen des Service!", ex);
            }
        }

        private void btnRestartService_Click(object sender, EventArgs e)
        {
            ServiceController svc = new ServiceController(Settings.Default.ServiceName);

            try
            {
                // The flag is set before Stop so the next Stopped status seen on a tick starts the
                // service again. It stays set if Stop throws.
                _restart = true;
                svc.Stop();
            }
            catch (Exception ex)
            {
                Program.ShowException("Fehler beim Neustart des Service!", ex);
            }
        }

        /// <summary>
        /// Opens the Windows Services console through the shell; a failure is reported, not thrown.
        /// </summary>
        private void btnServices_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("services.msc");
            }
            catch (Exception ex)
            {
                Program.ShowException("Fehler beim Anzeigen der 'Dienste'!", ex);
            }
        }

        private void btnStartJob_Click(object sender, EventArgs e)
        {
            try
            {
                JobKey currentJobKey = cboJob.SelectedValue as JobKey;

                if ((currentJobKey == null) || (Scheduler == null)) 
                    return;

                // Fires the job once now. The next poll sees it executing and disables the button
                // until it finishes.
                Scheduler.TriggerJob(currentJobKey).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                Program.ShowException("Fehler beim Ausfüren des Jobs!", ex);
            }
        }

        private void cboJobGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each group change rebuilds the job list, which also resets the start-job button.
            PopulateJobs();
        }

        private void cboJob_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Interval is never set, so it keeps the Windows Forms default of 100 ms, which means
        /// about ten status polls a second while the status tab is shown.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polling runs only while the status tab is visible, which also means no scheduler
            // calls are made from the other tabs.
            if (tabStrip.SelectedTab == tabStatus)
                UpdateServiceStatus();
        }

        /// <summary>
        /// Each file tab maps to a settings file name. Format only selects the encoding, so every
        /// file except the BAT script, dralerio.cfg included, is read and written as UTF-8. The
        /// Logfiles tab needs no case here because LogFileView reloads its list whenever it becomes
        /// visible.
        /// </summary>
        private void tabStrip_SelectedTabChanged(object sender, TabEventArgs e)
        {
            if (e.Page == tabJobConfig)
            {
                // Controls[0] must be the editor; adding another child ahead of it makes the cast
                // yield null and LoadFile then does nothing.
                EditorControl editor = tabJobConfig.Controls[0] as EditorControl;
                LoadFile(editor, Settings.Default.JobConfigFileName, "XML");
            }
            else if (e.Page == tabServiceConfig)
            {
                EditorControl editor = tabServiceConfig.Controls[0] as EditorControl;
                LoadFile(editor, Settings.Default.JobServerConfigFileName, "XML");
            }
            else if (e.Page == tabDraleRioCfg)
            {
                EditorControl editor = tabDraleRioCfg.Controls[0] as EditorControl;
                LoadFile(editor, Settings.Default.DraleRioConfigFileName, "XML");
            }
            else if (e.Page == tabBackupDBScript)
            {
                EditorControl editor = tabBackupDBScript.Controls[0] as EditorControl;
                LoadFile(editor, Settings.Default.BackupDBScriptFileName, "BAT");
            }
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so Ctrl+S reaches the form before the focused editor; Handled
            // stops it going further.
            if (e.KeyCode == Keys.S && e.Control)
            {
                SaveCurrentFile();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Disposing components also disposes updateTimer, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a six-page tab strip whose status page puts the service and job
        /// groups above the output box. Each file tab holds an EditorControl that stays empty until
        /// its tab is selected. All button, combo, tab, timer and key handlers are wired here, and
        /// KeyPreview is switched on for Ctrl+S.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grpJobs = new Janus.Windows.EditControls.UIGroupBox();
            this.lblNextTriggerText = new System.Windows.Forms.Label();
            this.lblServer = new System.Windows.Forms.Label();
            this.lblJobsExecuting = new System.Windows.Forms.Label();
            this.txtServer = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblJobGroup = new System.Windows.Forms.Label();
            this.btnStartJob = new Janus.Windows.EditControls.UIButton();
            this.cboJobGroup = new Janus.Windows.EditControls.UIComboBox();
            this.cboJob = new Janus.Windows.EditControls.UIComboBox();
            this.lblJob = new System.Windows.Forms.Label();
            this.grpService = new Janus.Windows.EditControls.UIGroupBox();
            this.btnServices = new Janus.Windows.EditControls.UIButton();
            this.lblSvcNameText = new System.Windows.Forms.Label();
            this.lblSvcStartTypeText = new System.Windows.Forms.Label();
            this.lblSvcStartType = new System.Windows.Forms.Label();
            this.lblSvcStatus = new System.Windows.Forms.Label();
            this.lblSvcName = new System.Windows.Forms.Label();
            this.btnStartService = new Janus.Windows.EditControls.UIButton();
            this.lblSvcStatusText = new System.Windows.Forms.Label();
            this.btnRestartService = new Janus.Windows.EditControls.UIButton();
            this.btnStopService = new Janus.Windows.EditControls.UIButton();
            this.txtOutput = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tabStrip = new Janus.Windows.UI.Tab.UITab();
            this.editBox1 = new Janus.Windows.GridEX.EditControls.EditBox();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.tabStatus = new Janus.Windows.UI.Tab.UITabPage();
            this.tabJobConfig = new Janus.Windows.UI.Tab.UITabPage();
            this.jobsXmlConfig1 = new JobServerUtil.Controls.EditorControl();
            this.tabLogFiles = new Janus.Windows.UI.Tab.UITabPage();
            this.logFileView1 = new JobServerUtil.Controls.LogFileView();
            this.tabBackupDBScript = new Janus.Windows.UI.Tab.UITabPage();
            this.xmlEditor1 = new JobServerUtil.Controls.EditorControl();
            this.tabDraleRioCfg = new Janus.Windows.UI.Tab.UITabPage();
            this.editor = new JobServerUtil.Controls.EditorControl();
            this.tabServiceConfig = new Janus.Windows.UI.Tab.UITabPage();
            this.jobServerXmlConfig1 = new JobServerUtil.Controls.EditorControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpJobs)).BeginInit();
            this.grpJobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpService)).BeginInit();
            this.grpService.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).BeginInit();
            this.tabStrip.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.tabJobConfig.SuspendLayout();
            this.tabLogFiles.SuspendLayout();
            this.tabBackupDBScript.SuspendLayout();
            this.tabDraleRioCfg.SuspendLayout();
            this.tabServiceConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.grpJobs);
            this.splitContainer1.Panel1.Controls.Add(this.grpService);
            this.splitContainer1.Panel1MinSize = 360;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.txtOutput);
            this.splitContainer1.Size = new System.Drawing.Size(768, 590);
            this.splitContainer1.SplitterDistance = 360;
            this.splitContainer1.TabIndex = 21;
            // 
            // grpJobs
            // 
            this.grpJobs.Controls.Add(this.lblNextTriggerText);
            this.grpJobs.Controls.Add(this.lblServer);
            this.grpJobs.Controls.Add(this.lblJobsExecuting);
            this.grpJobs.Controls.Add(this.txtServer);
            this.grpJobs.Controls.Add(this.lblJobGroup);
            this.grpJobs.Controls.Add(this.btnStartJob);
            this.grpJobs.Controls.Add(this.cboJobGroup);
            this.grpJobs.Controls.Add(this.cboJob);
            this.grpJobs.Controls.Add(this.lblJob);
            this.grpJobs.Location = new System.Drawing.Point(15, 155);
            this.grpJobs.Name = "grpJobs";
            this.grpJobs.Size = new System.Drawing.Size(505, 193);
            this.grpJobs.TabIndex = 1;
            this.grpJobs.Text = "Jobs";
            this.grpJobs.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // lblNextTriggerText
            // 
            this.lblNextTriggerText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNextTriggerText.AutoEllipsis = true;
            this.lblNextTriggerText.BackColor = System.Drawing.SystemColors.Info;
            this.lblNextTriggerText.Location = new System.Drawing.Point(57, 93);
            this.lblNextTriggerText.Name = "lblNextTriggerText";
            this.lblNextTriggerText.Size = new System.Drawing.Size(438, 13);
            this.lblNextTriggerText.TabIndex = 6;
            this.lblNextTriggerText.Text = "?";
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(6, 16);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(41, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "Server:";
            // 
            // lblJobsExecuting
            // 
            this.lblJobsExecuting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblJobsExecuting.BackColor = System.Drawing.SystemColors.Info;
            this.lblJobsExecuting.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblJobsExecuting.Location = new System.Drawing.Point(57, 163);
            this.lblJobsExecuting.Name = "lblJobsExecuting";
            this.lblJobsExecuting.Size = new System.Drawing.Size(438, 18);
            this.lblJobsExecuting.TabIndex = 8;
            this.lblJobsExecuting.Text = "?";
            // 
            // txtServer
            // 
            this.txtServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServer.Location = new System.Drawing.Point(57, 12);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new System.Drawing.Size(438, 20);
            this.txtServer.TabIndex = 1;
            this.txtServer.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            // 
            // lblJobGroup
            // 
            this.lblJobGroup.AutoSize = true;
            this.lblJobGroup.Location = new System.Drawing.Point(6, 43);
            this.lblJobGroup.Name = "lblJobGroup";
            this.lblJobGroup.Size = new System.Drawing.Size(45, 13);
            this.lblJobGroup.TabIndex = 2;
            this.lblJobGroup.Text = "Gruppe:";
            // 
            // btnStartJob
            // 
            this.btnStartJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartJob.Location = new System.Drawing.Point(57, 116);
            this.btnStartJob.Name = "btnStartJob";
            this.btnStartJob.Size = new System.Drawing.Size(438, 38);
            this.btnStartJob.TabIndex = 7;
            this.btnStartJob.Text = "Den Job jetzt ausführen";
            this.btnStartJob.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnStartJob.Click += new System.EventHandler(this.btnStartJob_Click);
            // 
            // cboJobGroup
            // 
            this.cboJobGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboJobGroup.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboJobGroup.Location = new System.Drawing.Point(57, 39);
            this.cboJobGroup.Name = "cboJobGroup";
            this.cboJobGroup.Size = new System.Drawing.Size(438, 20);
            this.cboJobGroup.TabIndex = 3;
            this.cboJobGroup.SelectedIndexChanged += new System.EventHandler(this.cboJobGroup_SelectedIndexChanged);
            // 
            // cboJob
            // 
            this.cboJob.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboJob.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cboJob.Location = new System.Drawing.Point(57, 67);
            this.cboJob.Name = "cboJob";
            this.cboJob.Size = new System.Drawing.Size(438, 20);
            this.cboJob.TabIndex = 5;
            this.cboJob.SelectedValueChanged += new System.EventHandler(this.cboJob_SelectedValueChanged);
            // 
            // lblJob
            // 
            this.lblJob.AutoSize = true;
            this.lblJob.Location = new System.Drawing.Point(6, 71);
            this.lblJob.Name = "lblJob";
            this.lblJob.Size = new System.Drawing.Size(27, 13);
            this.lblJob.TabIndex = 4;
            this.lblJob.Text = "Job:";
            // 
            // grpService
            // 
            this.grpService.Controls.Add(this.btnServices);
            this.grpService.Controls.Add(this.lblSvcNameText);
            this.grpService.Controls.Add(this.lblSvcStartTypeText);
            this.grpService.Controls.Add(this.lblSvcStartType);
            this.grpService.Controls.Add(this.lblSvcStatus);
            this.grpService.Controls.Add(this.lblSvcName);
            this.grpService.Controls.Add(this.btnStartService);
            this.grpService.Controls.Add(this.lblSvcStatusText);
            this.grpService.Controls.Add(this.btnRestartService);
            this.grpService.Controls.Add(this.btnStopService);
            this.grpService.Location = new System.Drawing.Point(15, 16);
            this.grpService.Name = "grpService";
            this.grpService.Size = new System.Drawing.Size(505, 133);
            this.grpService.TabIndex = 0;
            this.grpService.Text = "Service";
            this.grpService.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2010;
            // 
            // btnServices
            // 
            this.btnServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnServices.Image = global::JobServerUtil.Properties.Resources.cog;
            this.btnServices.Location = new System.Drawing.Point(462, 102);
            this.btnServices.Name = "btnServices";
            this.btnServices.Size = new System.Drawing.Size(33, 25);
            this.btnServices.TabIndex = 9;
            this.btnServices.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnServices.Click += new System.EventHandler(this.btnServices_Click);
            // 
            // lblSvcNameText
            // 
            this.lblSvcNameText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSvcNameText.AutoEllipsis = true;
            this.lblSvcNameText.BackColor = System.Drawing.SystemColors.Info;
            this.lblSvcNameText.Location = new System.Drawing.Point(86, 16);
            this.lblSvcNameText.Name = "lblSvcNameText";
            this.lblSvcNameText.Size = new System.Drawing.Size(409, 13);
            this.lblSvcNameText.TabIndex = 1;
            this.lblSvcNameText.Text = "?";
            // 
            // lblSvcStartTypeText
            // 
            this.lblSvcStartTypeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSvcStartTypeText.AutoEllipsis = true;
            this.lblSvcStartTypeText.BackColor = System.Drawing.SystemColors.Info;
            this.lblSvcStartTypeText.Location = new System.Drawing.Point(86, 43);
            this.lblSvcStartTypeText.Name = "lblSvcStartTypeText";
            this.lblSvcStartTypeText.Size = new System.Drawing.Size(409, 13);
            this.lblSvcStartTypeText.TabIndex = 3;
            this.lblSvcStartTypeText.Text = "?";
            // 
            // lblSvcStartType
            // 
            this.lblSvcStartType.AutoSize = true;
            this.lblSvcStartType.Location = new System.Drawing.Point(11, 43);
            this.lblSvcStartType.Name = "lblSvcStartType";
            this.lblSvcStartType.Size = new System.Drawing.Size(46, 13);
            this.lblSvcStartType.TabIndex = 2;
            this.lblSvcStartType.Text = "Starttyp:";
            // 
            // lblSvcStatus
            // 
            this.lblSvcStatus.AutoSize = true;
            this.lblSvcStatus.Location = new System.Drawing.Point(11, 67);
            this.lblSvcStatus.Name = "lblSvcStatus";
            this.lblSvcStatus.Size = new System.Drawing.Size(40, 13);
            this.lblSvcStatus.TabIndex = 4;
            this.lblSvcStatus.Text = "Status:";
            // 
            // lblSvcName
            // 
            this.lblSvcName.AutoSize = true;
            this.lblSvcName.Location = new System.Drawing.Point(11, 16);
            this.lblSvcName.Name = "lblSvcName";
            this.lblSvcName.Size = new System.Drawing.Size(72, 13);
            this.lblSvcName.TabIndex = 0;
            this.lblSvcName.Text = "Bezeichnung:";
            // 
            // btnStartService
            // 
            this.btnStartService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStartService.Location = new System.Drawing.Point(11, 102);
            this.btnStartService.Name = "btnStartService";
            this.btnStartService.Size = new System.Drawing.Size(76, 25);
            this.btnStartService.TabIndex = 6;
            this.btnStartService.Text = "Start";
            this.btnStartService.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnStartService.Click += new System.EventHandler(this.btnStartService_Click);
            // 
            // lblSvcStatusText
            // 
            this.lblSvcStatusText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSvcStatusText.AutoEllipsis = true;
            this.lblSvcStatusText.BackColor = System.Drawing.SystemColors.Info;
            this.lblSvcStatusText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSvcStatusText.Location = new System.Drawing.Point(86, 63);
            this.lblSvcStatusText.Name = "lblSvcStatusText";
            this.lblSvcStatusText.Size = new System.Drawing.Size(409, 18);
            this.lblSvcStatusText.TabIndex = 5;
            this.lblSvcStatusText.Text = "?";
            // 
            // btnRestartService
            // 
            this.btnRestartService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRestartService.Location = new System.Drawing.Point(175, 102);
            this.btnRestartService.Name = "btnRestartService";
            this.btnRestartService.Size = new System.Drawing.Size(76, 25);
            this.btnRestartService.TabIndex = 8;
            this.btnRestartService.Text = "Neu starten";
            this.btnRestartService.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnRestartService.Click += new System.EventHandler(this.btnRestartService_Click);
            // 
            // btnStopService
            // 
            this.btnStopService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStopService.Location = new System.Drawing.Point(93, 102);
            this.btnStopService.Name = "btnStopService";
            this.btnStopService.Size = new System.Drawing.Size(76, 25);
            this.btnStopService.TabIndex = 7;
            this.btnStopService.Text = "Stop";
            this.btnStopService.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.btnStopService.Click += new System.EventHandler(this.btnStopService_Click);
            // 
            // txtOutput
            // 
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(0, 0);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOutput.Size = new System.Drawing.Size(768, 226);
            this.txtOutput.TabIndex = 0;
            // 
            // tabStrip
            // 
            this.tabStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabStrip.Location = new System.Drawing.Point(0, 0);
            this.tabStrip.Name = "tabStrip";
            this.tabStrip.Size = new System.Drawing.Size(770, 612);
            this.tabStrip.TabIndex = 0;
            this.tabStrip.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tabStatus,
            this.tabJobConfig,
            this.tabBackupDBScript,
            this.tabDraleRioCfg,
            this.tabServiceConfig,
            this.tabLogFiles});
            this.tabStrip.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Office2010;
            this.tabStrip.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabStrip_SelectedTabChanged);
            // 
            // editBox1
            // 
            this.editBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editBox1.Location = new System.Drawing.Point(0, 0);
            this.editBox1.Multiline = true;
            this.editBox1.Name = "editBox1";
            this.editBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.editBox1.Size = new System.Drawing.Size(768, 590);
            this.editBox1.TabIndex = 7;
            // 
            // updateTimer
            // 
            this.updateTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.splitContainer1);
            this.tabStatus.Location = new System.Drawing.Point(1, 21);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Size = new System.Drawing.Size(768, 590);
            this.tabStatus.TabStop = true;
            this.tabStatus.Text = "Status";
            // 
            // tabJobConfig
            // 
            this.tabJobConfig.Controls.Add(this.jobsXmlConfig1);
            this.tabJobConfig.Controls.Add(this.editBox1);
            this.tabJobConfig.Location = new System.Drawing.Point(1, 21);
            this.tabJobConfig.Name = "tabJobConfig";
            this.tabJobConfig.Size = new System.Drawing.Size(768, 590);
            this.tabJobConfig.TabStop = true;
            this.tabJobConfig.Text = "Jobs.xml";
            // 
            // jobsXmlConfig1
            // 
            this.jobsXmlConfig1.BackColor = System.Drawing.Color.Transparent;
            this.jobsXmlConfig1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobsXmlConfig1.FileName = "";
            this.jobsXmlConfig1.Format = "XML";
            this.jobsXmlConfig1.Location = new System.Drawing.Point(0, 0);
            this.jobsXmlConfig1.Name = "jobsXmlConfig1";
            this.jobsXmlConfig1.Size = new System.Drawing.Size(768, 590);
            this.jobsXmlConfig1.TabIndex = 0;
            // 
            // tabLogFiles
            // 
            this.tabLogFiles.Controls.Add(this.logFileView1);
            this.tabLogFiles.Location = new System.Drawing.Point(1, 21);
            this.tabLogFiles.Name = "tabLogFiles";
            this.tabLogFiles.Size = new System.Drawing.Size(768, 590);
            this.tabLogFiles.TabStop = true;
            this.tabLogFiles.Text = "Logfiles";
            // 
            // logFileView1
            // 
            this.logFileView1.BackColor = System.Drawing.Color.Transparent;
            this.logFileView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logFileView1.Location = new System.Drawing.Point(0, 0);
            this.logFileView1.Name = "logFileView1";
            this.logFileView1.Size = new System.Drawing.Size(768, 590);
            this.logFileView1.TabIndex = 0;
            // 
            // tabBackupDBScript
            // 
            this.tabBackupDBScript.Controls.Add(this.xmlEditor1);
            this.tabBackupDBScript.Location = new System.Drawing.Point(1, 21);
            this.tabBackupDBScript.Name = "tabBackupDBScript";
            this.tabBackupDBScript.Size = new System.Drawing.Size(768, 590);
            this.tabBackupDBScript.TabStop = true;
            this.tabBackupDBScript.Text = "BackupDB.bat";
            // 
            // xmlEditor1
            // 
            this.xmlEditor1.BackColor = System.Drawing.Color.Transparent;
            this.xmlEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xmlEditor1.FileName = "";
            this.xmlEditor1.Format = "XML";
            this.xmlEditor1.Location = new System.Drawing.Point(0, 0);
            this.xmlEditor1.Name = "xmlEditor1";
            this.xmlEditor1.Size = new System.Drawing.Size(768, 590);
            this.xmlEditor1.TabIndex = 0;
            // 
            // tabDraleRioCfg
            // 
            this.tabDraleRioCfg.Controls.Add(this.editor);
            this.tabDraleRioCfg.Location = new System.Drawing.Point(1, 21);
            this.tabDraleRioCfg.Name = "tabDraleRioCfg";
            this.tabDraleRioCfg.Size = new System.Drawing.Size(768, 590);
            this.tabDraleRioCfg.TabStop = true;
            this.tabDraleRioCfg.Text = "dralerio.cfg";
            // 
            // editor
            // 
            this.editor.BackColor = System.Drawing.Color.Transparent;
            this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editor.FileName = "";
            this.editor.Format = "XML";
            this.editor.Location = new System.Drawing.Point(0, 0);
            this.editor.Name = "editor";
            this.editor.Size = new System.Drawing.Size(768, 590);
            this.editor.TabIndex = 0;
            // 
            // tabServiceConfig
            // 
            this.tabServiceConfig.Controls.Add(this.jobServerXmlConfig1);
            this.tabServiceConfig.Location = new System.Drawing.Point(1, 21);
            this.tabServiceConfig.Name = "tabServiceConfig";
            this.tabServiceConfig.Size = new System.Drawing.Size(768, 590);
            this.tabServiceConfig.TabStop = true;
            this.tabServiceConfig.Text = "Quartz.server.exe.config";
            // 
            // jobServerXmlConfig1
            // 
            this.jobServerXmlConfig1.BackColor = System.Drawing.Color.Transparent;
            this.jobServerXmlConfig1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jobServerXmlConfig1.FileName = "";
            this.jobServerXmlConfig1.Format = "XML";
            this.jobServerXmlConfig1.Location = new System.Drawing.Point(0, 0);
            this.jobServerXmlConfig1.Name = "jobServerXmlConfig1";
            this.jobServerXmlConfig1.Size = new System.Drawing.Size(768, 590);
            this.jobServerXmlConfig1.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 612);
            this.Controls.Add(this.tabStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(560, 494);
            this.Name = "MainForm";
            this.Text = "Job-Server Utility";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpJobs)).EndInit();
            this.grpJobs.ResumeLayout(false);
            this.grpJobs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpService)).EndInit();
            this.grpService.ResumeLayout(false);
            this.grpService.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabStrip)).EndInit();
            this.tabStrip.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.tabJobConfig.ResumeLayout(false);
            this.tabJobConfig.PerformLayout();
            this.tabLogFiles.ResumeLayout(false);
            this.tabBackupDBScript.ResumeLayout(false);
            this.tabDraleRioCfg.ResumeLayout(false);
            this.tabServiceConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
