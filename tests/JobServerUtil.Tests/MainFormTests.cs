/*
 * Drives the main form through reflection in two xUnit tests. The first writes a job file into a
 * temporary working directory, opens it in the jobs tab and saves an edit with Ctrl+S. The second
 * starts a QuartzHost process under mono on port 5561, then checks the job lists, the next-run
 * label and a job triggered remotely. The Field and Call helpers reach non-public instance members
 * by name, so renaming those members in MainForm breaks these tests at run time, not at compile
 * time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using Janus.Windows.UI.Tab;
using JobServerUtil;
using JobServerUtil.Controls;
using Quartz;
using Xunit;

namespace JobServerUtil.Tests {
	public class MainFormTests {
		/// <summary>
		/// GetField returns null for a name that doesn't exist, so a renamed field shows up here as
		/// a NullReferenceException.
		/// </summary>
		static object Field(object o, string name) {
			return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		/// <summary>
		/// An exception thrown inside the invoked method reaches the test wrapped in a
		/// TargetInvocationException.
		/// </summary>
		static void Call(object o, string name, params object[] args) {
			o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}

		[Fact]
		public void JobsTabLoadsTheJobFileAndCtrlSSavesIt() {
			// The directory gets a fresh Guid name on each run, so the job file written below
			// meets no file left over from another run.
			string dir = Path.Combine(Path.GetTempPath(), "jsu" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string cwd = Environment.CurrentDirectory;
			// The test writes the job file by relative path and expects the editor to show that
			// same relative name. The finally block restores the old working directory before
			// deleting the folder, so the folder being deleted is no longer the current directory.
			Environment.CurrentDirectory = dir;
			try {
				File.WriteAllText("quartz_jobs.xml", "<job-scheduling-data/>");
				using (var form = new MainForm()) {
					var tabs = (UITab)Field(form, "tabStrip");
					var page = (UITabPage)Field(form, "tabJobConfig");
					// The editor is looked up only after the tab is selected. It is expected as
					// the page's first control, and its text box as the editor's first control.
					tabs.SelectedTab = page;
					var editor = (EditorControl)page.Controls[0];
					Assert.Equal("quartz_jobs.xml", editor.FileName);
					var text = (TextBox)editor.Controls[0];
					Assert.Equal("<job-scheduling-data/>", text.Text);

					text.Text = "<job-scheduling-data version=\"2.0\"/>";
					// Ctrl+S is simulated by calling the form's KeyDown handler directly, with the
					// form as sender. The file on disk must then hold the edited text.
					Call(form, "MainForm_KeyDown", form, new KeyEventArgs(Keys.Control | Keys.S));
					Assert.Equal("<job-scheduling-data version=\"2.0\"/>", File.ReadAllText("quartz_jobs.xml"));
				}
			} finally {
				Environment.CurrentDirectory = cwd;
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ListsGroupsJobsAndNextFireTimeAndTriggersAJobOnTheServer() {
			// The host executable and its job file are expected next to the QuartzHost assembly in
			// the test output folder.
			string bin = Path.GetDirectoryName(typeof(QuartzHost.Program).Assembly.Location);
			// The host gets the job file and port 5561; the form below connects to the same port
			// over tcp.
			var host = new Process { StartInfo = new ProcessStartInfo("mono", $"\"{Path.Combine(bin, "QuartzHost.exe")}\" \"{Path.Combine(bin, "quartz_jobs.xml")}\" 5561") {
				UseShellExecute = false, RedirectStandardOutput = true } };
			var output = new BlockingCollection<string>();
			// A null Data marks the end of the output stream and is dropped. Every other line goes
			// into a blocking queue, which the test waits on.
			host.OutputDataReceived += (s, e) => { if (e.Data != null) output.Add(e.Data); };
			host.Start();
			host.BeginOutputReadLine();
			try {
				// The host's first line of output is taken as the sign that it is ready; the wait
				// is up to 30 seconds.
				Assert.True(output.TryTake(out string started, 30000), "host did not start");
				using (var form = new MainForm()) {
					((Control)Field(form, "txtServer")).Text = "tcp://127.0.0.1:5561/QuartzScheduler";
					// Behind the service check: the Windows service's state can't be read under Mono.
					form.GetType().GetField("_isServiceStarted", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
					// Fills both combo boxes from the remote scheduler. The test expects one group
					// with two jobs and that group's import job selected.
					Call(form, "PopulateJobGroups");

					var groups = (UIComboBox)Field(form, "cboJobGroup");
					var jobs = (UIComboBox)Field(form, "cboJob");
					Assert.Equal("Melleren", groups.SelectedValue);
					Assert.Equal(2, jobs.Items.Count);
					Assert.Equal(new JobKey("DraleRioImport", "Melleren"), jobs.SelectedValue);

					Call(form, "UpdateJobStatus");
					Assert.StartsWith("Nachste Ausführung am", ((Label)Field(form, "lblNextTriggerText")).Text);
					Assert.Equal("0 Jobs werden ausgeführt.", ((Label)Field(form, "lblJobsExecuting")).Text);

					// A second trigger three days ahead: the soonest run (the daily one at 2:00) is announced.
					var scheduler = (IScheduler)form.GetType().GetProperty("Scheduler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
					scheduler.ScheduleJob(TriggerBuilder.Create().ForJob(new JobKey("DraleRioImport", "Melleren")).StartAt(DateTime.Today.AddDays(3).AddHours(12)).Build()).GetAwaiter().GetResult();
					Call(form, "UpdateJobStatus");
					// The daily run is at 2:00. Before 2 o'clock that is today at 2:00; otherwise
					// it is 26 hours after today's midnight. At 14:30, for example, it is tomorrow
					// at 02:00:00.
					DateTime daily = DateTime.Today.AddHours(DateTime.Now.Hour < 2 ? 2 : 26);
					Assert.StartsWith($"Nachste Ausführung am {daily.ToShortDateString()} um {daily.ToLongTimeString()}", ((Label)Field(form, "lblNextTriggerText")).Text);

					// The host is expected to print a line ending in group.job and "ausgeführt"
					// once the selected job has run; the wait is up to 10 seconds.
					Call(form, "btnStartJob_Click", form, EventArgs.Empty);
					Assert.True(output.TryTake(out string ran, 10000));
					Assert.EndsWith("Melleren.DraleRioImport ausgeführt", ran);
				}
			} finally {
				// The host is killed even when an assertion fails, so the process doesn't stay
				// behind holding port 5561.
				host.Kill();
			}
		}
	}
}
