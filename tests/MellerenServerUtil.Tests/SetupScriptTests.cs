/*
 * Tests the server utility's MainForm: SplitBatches cutting scripts at GO lines, the database,
 * table and login scripts with their placeholders filled, and the table script holding every
 * stored procedure the SQL Server data access code names, with parameters in the order those calls
 * expect. Further tests check the text written when no server answers and the errors validation
 * lists per tab page. Private fields and methods are reached through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melleren.ServerUtil;
using Xunit;

namespace MellerenServerUtil.Tests
{
	public class SetupScriptTests
	{
		private static T Field<T>(MainForm form, string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		[Fact]
		public void Scripts_SplitAtGo_WithPlaceholdersFilled()
		{
			// A GO line is cut out in either case; text after "go" on its line, " x", starts the
			// next batch.
			Assert.Equal(new[] { "A\n", "\nB\n", " x\nC" }, MainForm.SplitBatches("A\nGO\nB\ngo x\nC"));

			using (MainForm form = new MainForm())
			{
				// The spaces around the name must not reach the USE line checked below.
				Field<TextBox>(form, "txtDBName").Text = " plantdb ";
				string[] scripts =
				{
					form.GetCreateDatabaseScript("plantdb", "/data/plantdb.mdf", "/data/plantdb.ldf", 90),
					form.GetCreateTablesScript(),
					form.GetCreateLoginScript("plantdb", "mellerenuser", "O'Neil"),
				};
				foreach (string script in scripts)
				{
					// No "$(" left means every placeholder in each script was replaced.
					Assert.DoesNotContain("$(", script);
					string[] batches = MainForm.SplitBatches(script);
					Assert.True(batches.Length > 2);
					// A batch that is not skipped must hold a statement, not just the rest of a GO line.
					Assert.All(batches.Where(b => b.Length > 0), b => Assert.False(string.IsNullOrWhiteSpace(b)));
				}
				Assert.Contains("FILENAME = N'/data/plantdb.mdf'", scripts[0]);
				Assert.Contains("FILENAME = N'/data/plantdb.ldf'", scripts[0]);
				Assert.Contains("sp_dbcmptlevel N'plantdb', 90", scripts[0]);
				Assert.StartsWith("USE [plantdb]", MainForm.SplitBatches(scripts[1]).First(b => b.Contains("USE")).Split('\n').Last(l => l.StartsWith("USE")));
				// The single quote in the password is doubled inside the N'' literal.
				Assert.Contains("PASSWORD = N'O''Neil'", scripts[2]);
				Assert.Contains("CREATE USER [mellerenuser] FOR LOGIN [mellerenuser]", scripts[2]);
			}
		}

		[Fact]
		public void CreateTables_HasEveryProcedureTheDataAccessCalls_WithItsParameters()
		{
			string script;
			using (MainForm form = new MainForm())
			{
				script = form.GetCreateTablesScript();
			}
			// Each procedure's name and parameter text up to the "AS" line, split at commas into
			// parameter declarations.
			Dictionary<string, string[]> procs = Regex.Matches(script, @"CREATE PROCEDURE \[dbo\]\.\[(\w+)\](.*?)\nAS\n", RegexOptions.Singleline)
				.Cast<Match>().ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0).ToArray());

			// The data access sources are found relative to the test assembly's folder.
			string dir = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "..", "Melleren.DataAccess", "src", "SqlServer");
			string code = string.Concat(Directory.GetFiles(dir, "*.cs").Select(File.ReadAllText));
			// Every quoted string starting with "Sp" and a capital is taken as a procedure name;
			// the count guards against a path or pattern that finds nothing.
			string[] called = Regex.Matches(code, "\"(Sp[A-Z]\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
			Assert.True(called.Length > 60);
			Assert.Empty(called.Where(name => !procs.ContainsKey(name)));

			// SqlHelper.CreateCommand maps the named source columns onto the procedure's parameters
			// by position; parameters past them are sent unset, so they need a default.
			Match[] calls = Regex.Matches(code, @"CreateCommand\(\w+,\s*""(\w+)""((?:\s*,\s*""\w+"")*)\)").Cast<Match>().ToArray();
			Assert.True(calls.Length > 50);
			foreach (Match call in calls)
			{
				string[] columns = Regex.Matches(call.Groups[2].Value, "\"(\\w+)\"").Cast<Match>().Select(m => "@" + m.Groups[1].Value).ToArray();
				string[] pars = procs[call.Groups[1].Value];
				// The named columns, each prefixed with "@", must equal the first parameter names
				// in order.
				Assert.Equal(columns, pars.Take(columns.Length).Select(p => p.Split(' ')[0]).ToArray());
				Assert.All(pars.Skip(columns.Length), p => Assert.Contains("= NULL", p));
			}
			Assert.Contains(procs["SpFigureUpdate"], p => p.StartsWith("@OrgFigureKey "));
			Assert.Contains(procs["SpFigureValueUpdate"], p => p.StartsWith("@OrgFigureKey "));
		}

		[Fact]
		public void CheckConnection_WithoutServer_ReportsTheError()
		{
			using (MainForm form = new MainForm())
			{
				Field<ComboBox>(form, "cboServerName").Text = "127.0.0.1";
				typeof(MainForm).GetMethod("CheckServerConnection", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				string[] lines = Field<TextBox>(form, "txtOutput").Lines;
				Assert.Equal("Verbindung zum Server wird aufgebaut... Fehler!", lines[0]);
				Assert.False(string.IsNullOrWhiteSpace(lines[1]));
			}
		}

		[Fact]
		public void Validation_FlagsEmptyNamesAndPath()
		{
			using (MainForm form = new MainForm())
			{
				MethodInfo getPageErrors = typeof(MainForm).GetMethod("GetPageErrors", BindingFlags.Instance | BindingFlags.NonPublic);
				TabPage tabInstall = Field<TabPage>(form, "tabInstall");
				TabPage tabServer = Field<TabPage>(form, "tabServer");

				// ValidateChildren runs the validators that fill the error lists; with the form's
				// starting values the install page has none.
				form.ValidateChildren();
				Assert.Empty((List<string>)getPageErrors.Invoke(form, new object[] { tabInstall }));

				Field<TextBox>(form, "txtDBName").Text = "  ";
				Field<TextBox>(form, "txtDBFilePath").Text = "";
				Field<ComboBox>(form, "cboServerName").Text = "";
				form.ValidateChildren();
				List<string> errors = (List<string>)getPageErrors.Invoke(form, new object[] { tabInstall });
				// The blank database name and the empty path give two errors; the empty server
				// name is reported on the server page.
				Assert.Equal(2, errors.Count);
				Assert.Contains(errors, e => e.StartsWith("Es muss ein Datenbankname"));
				Assert.Contains(errors, e => e.StartsWith("Es muss ein Verzeichnis"));
				Assert.Contains("Servername", Assert.Single((List<string>)getPageErrors.Invoke(form, new object[] { tabServer })));
			}
		}
	}
}
