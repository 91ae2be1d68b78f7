using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Melleren.Common;
using Melleren.Facade;
using Xunit;

namespace Melleren.Tests
{
	/// <summary>
	/// What the main program's test classes share: permission data built in memory, typed rows,
	/// reflection on the program's forms, the steps that drive the windows a command opens, Mono's
	/// file dialog and the program folder.
	/// </summary>
	internal static class TestUtil
	{
		/// <summary>User "meier" (password "geheim") in the administrators' group, granted the tasks.</summary>
		public static Permissions BuildPermissions(params string[] tasks)
		{
			Permissions p = new Permissions();
			PermissionData d = p.Data;
			d.Plant.AddPlantRow(Guid.NewGuid(), "Test", "Expertenversion", DateTime.Today, DateTime.MaxValue);
			PermissionData.UserRow user = d.User.AddUserRow(Guid.NewGuid(), "meier", "Meier", "geheim");
			PermissionData.GroupRow group = d.Group.NewGroupRow();
			group.GroupId = Permissions.AdminGroupId;
			group.Name = "Administratoren";
			d.Group.AddGroupRow(group);
			d.GroupMember.AddGroupMemberRow(user, group);
			foreach (string task in tasks)
			{
				PermissionData.PermissionRow perm = d.Permission.NewPermissionRow();
				perm.GroupId = group.GroupId;
				perm.Task = task;
				perm.Granted = true;
				d.Permission.AddPermissionRow(perm);
			}
			return p;
		}

		public static TRow Set<TRow>(TRow row, Action<TRow> set) where TRow : DataRow
		{
			set(row);
			return row;
		}

		public static void SetField(Type type, object target, string name, object value)
		{
			type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).SetValue(target, value);
		}

		/// <summary>A field of the application object (target null for a static one).</summary>
		public static void SetField(object target, string name, object value)
		{
			SetField(typeof(MellerenApplication), target, name, value);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
				.First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		public static void Click(object form, string handler)
		{
			Call(form, handler, null, EventArgs.Empty);
		}

		public static IEnumerable<Control> Descendants(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in Descendants(c))
					yield return d;
			}
		}

		public static void None(List<string> messages)
		{
			Assert.True(messages.Count == 0, string.Join(" | ", messages));
		}

		/// <summary>The Windows Forms grid inside the Janus grid stand-in.</summary>
		public static DataGridView View(GridEX grid)
		{
			return Field<DataGridView>(grid, "view");
		}

		internal class Step
		{
			public Type Type;
			public Action<Form> Act;
			public bool Done;
		}

		/// <summary>
		/// The window of type T the command opens is handed to act (later windows of the type
		/// are left alone); a modal one still open afterwards is closed.
		/// </summary>
		public static Step On<T>(Action<T> act) where T : Form
		{
			return new Step { Type = typeof(T), Act = f => act((T)f) };
		}

		/// <summary>
		/// Chooses the file in Mono's file dialog, its folder first: the dialog refuses any file
		/// while it shows a remembered folder that is gone.
		/// </summary>
		public static void ChooseFile(Form dialog, string file)
		{
			foreach (string name in new[] { Path.GetDirectoryName(file), file })
			{
				Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = name;
				Descendants(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			}
		}

		[DllImport("__Internal")]
		private static extern int mono_runtime_set_main_args(int argc, string[] argv);

		/// <summary>
		/// Runs the action as if the program had been started from bin/: it reads files beside
		/// itself through Application.StartupPath, which Mono takes from the command line.
		/// </summary>
		public static void StartedFromBin(Action run)
		{
			string[] args = Environment.GetCommandLineArgs();
			mono_runtime_set_main_args(1, new[] { typeof(MainForm).Assembly.Location });
			try { run(); }
			finally { mono_runtime_set_main_args(args.Length, args); }
		}
	}
}
