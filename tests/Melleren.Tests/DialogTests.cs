/*
 * Runs the user, logon and periods dialogs through their non-public handlers by reflection,
 * without showing them. The constructor logs a user on and puts an application object with a
 * document manager into MellerenApplication's static field before each test. Dispose clears both
 * again, so tests must not overlap. AnsweringMessages wraps any call that may open a modal message
 * box: a forms timer, ticking in that box's message loop on the same thread, records and closes it
 * so the call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melleren.Common;
using Melleren.Documents;
using Melleren.Facade;
using Xunit;
using static Melleren.Tests.TestUtil;

// Permissions.Current and MellerenApplication.Current are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Melleren.Tests
{
	/// <summary>
	/// The program's dialogs as their commands open them, behind a logon on permission data the
	/// test builds (no licence file is involved).
	/// </summary>
	public class DialogTests : IDisposable
	{
		/// <summary>
		/// Permission data logged on as meier; the user dialog's new user is counted in it and the
		/// logon form's result is read from it.
		/// </summary>
		private readonly Permissions perms;

		public DialogTests()
		{
			perms = BuildPermissions("adminUsers", "editSchema");
			Assert.True(perms.Logon("meier", "geheim"));
			Permissions.Current = perms;

			// The application object as Main builds it, with its document manager.
			MellerenApplication app = (MellerenApplication)Activator.CreateInstance(typeof(MellerenApplication),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0] }, null);
			SetField(typeof(MellerenApplication), null, "current", app);
			SetField(typeof(MellerenApplication), app, "documents", new DocumentManager());
		}

		public void Dispose()
		{
			SetField(typeof(MellerenApplication), null, "current", null);
			Permissions.Current = null;
		}




		/// <summary>
		/// Invokes a parameterless non-public instance method of the target's own type by name, as
		/// a button or handler would run it.
		/// </summary>
		private static void Call(object target, string name)
		{
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(target, null);
		}

		/// <summary>
		/// Runs the action and answers each message box it opens with its default button; returns
		/// the messages shown.
		/// </summary>
		private static List<string> AnsweringMessages(Action action)
		{
			List<string> messages = new List<string>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// The open forms are copied first, because closing a box changes
					// Application.OpenForms during the loop.
					foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
					{
						MellerenMessageBox box = f as MellerenMessageBox;
						// Boxes no longer visible are skipped, so a box closed on an earlier tick
						// is not recorded again.
						if (box != null && box.Visible)
						{
							messages.Add(box.Message);
							box.Close();
						}
					}
				};
				timer.Start();
				// Runs on this thread; the timer ticks only while a message loop pumps, which a
				// modal box opened by the action provides.
				action();
			}
			return messages;
		}

		[Fact]
		public void AUserAddedInTheUserDialogLogsOnInTheLogonDialog()
		{
			using (EditUserForm form = new EditUserForm())
			{
				form.AddNewUser();
				Field<Control>(form, "txtLoginName").Text = "schulz";
				Field<Control>(form, "txtName").Text = "Schulz";
				Field<Control>(form, "txtPassword").Text = "kw1";
				// The confirmation differs from the password on purpose.
				Field<Control>(form, "txtConfirm").Text = "kw2";
				// An unconfirmed password is refused and adds nobody.
				List<string> shown = AnsweringMessages(() => form.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty }));
				Assert.Single(shown);
				// The one user is meier, whom the permission data was built with.
				Assert.Equal(1, perms.Data.User.Count);

				Field<Control>(form, "txtConfirm").Text = "kw1";
				form.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}

			perms.Logoff();
			using (LogonForm form = new LogonForm())
			{
				// The login name in capitals still logs on, and the current user name is the
				// display name entered above.
				Field<Control>(form, "txtUser").Text = "SCHULZ";
				Field<Control>(form, "txtPassword").Text = "kw1";
				Field<CheckBox>(form, "chkSaveCredentials").Checked = false;
				Call(form, "Logon");
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.True(perms.IsLoggedOn);
			Assert.Equal("Schulz", perms.CurrentUserName);
		}

		[Fact]
		public void ThePeriodsDialogProposesTheNextMonthAndTheDocumentRefusesAnInvalidPeriod()
		{
			UiPlantDocument doc = new UiPlantDocument();
			doc.Period.AddPeriodRow(new DateTime(2020, 1, 1), new DateTime(2020, 12, 31), null);
			doc.AcceptChanges();
			using (EditPeriodsForm form = new EditPeriodsForm(doc))
			{
				DateTimePicker first = Field<DateTimePicker>(form, "dtFirstDay");
				DateTimePicker last = Field<DateTimePicker>(form, "dtLastDay");
				// The proposal is the month after the last period: that period ends on 31 Dec
				// 2020, so 1 to 31 Jan 2021.
				Assert.Equal(new DateTime(2021, 1, 1), first.Value.Date);
				Assert.Equal(new DateTime(2021, 1, 31), last.Value.Date);
				Call(form, "AddPeriod");
				Assert.Equal(2, doc.Period.Count);

				first.Value = new DateTime(2022, 3, 1);
				// A last day before the first day is refused with one message, and no period row
				// is added.
				last.Value = new DateTime(2022, 2, 1);
				List<string> shown = AnsweringMessages(() => Call(form, "AddPeriod"));
				Assert.Single(shown);
				Assert.Equal(2, doc.Period.Count);
			}
		}
	}
}
