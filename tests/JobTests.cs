/*
 * Tests drive MainForm through controls looked up by name: they write temporary RPT files, enter
 * the path, click the load button, and read the grid's rows back as "Line|Cnt|LineNumber" strings.
 * Two tests set and reload Settings.Default.LastLogFile, which persists past each test. The rest
 * call the static log helpers on DorvevanErrorClass directly.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArmaAddonLogChecker;
using ArmaAddonLogChecker.Properties;
using Xunit;

namespace ArmaAddonLogChecker.Tests
{
	public class JobTests
	{
		static Control Find(Form form, string name)
		{
			// The search includes nested containers, and Single throws unless exactly one control
			// has the name.
			return form.Controls.Find(name, true).Single();
		}

		static string TempPath(string name)
		{
			// A new GUID folder for each call keeps tests' files apart; nothing deletes them.
			string dir = Path.Combine(Path.GetTempPath(), "ArmaAddonLogCheckerTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}

		static string[] Rows(Form form)
		{
			DataView view = (DataView)((DataGridView)Find(form, "dgvResults")).DataSource;
			// Rows come in the view's current order, so the asserts check both sorting and
			// filtering.
			return view.Cast<DataRowView>().Select(r => r["Line"] + "|" + r["Cnt"] + "|" + r["LineNumber"]).ToArray();
		}

		static MainForm LoadedForm(string path)
		{
			MainForm form = new MainForm();
			// PerformClick raises Click only when the button can be selected, so the form is shown
			// first.
			form.Show();
			Find(form, "txtArmaRPT").Text = path;
			((Button)Find(form, "btnLoadArmaRPT")).PerformClick();
			return form;
		}

		[Fact]
		public void StartShowsDefaultPathOrLastLogFile()
		{
			Settings.Default.LastLogFile = "";
			using (MainForm form = new MainForm()) {
				form.Show();
				Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Arma\arma.RPT", Find(form, "txtArmaRPT").Text);
			}
			Settings.Default.LastLogFile = "/logs/last.RPT";
			using (MainForm form = new MainForm()) {
				form.Show();
				Assert.Equal("/logs/last.RPT", Find(form, "txtArmaRPT").Text);
			}
		}

		[Fact]
		public void EditedPathIsSavedAndShownAtNextStart()
		{
			string path = TempPath("saved.RPT");
			using (MainForm form = new MainForm()) {
				form.Show();
				Find(form, "txtArmaRPT").Text = path;
			}
			// Reload re-reads stored settings, so this checks that the path typed before the form
			// closed was actually saved.
			Settings.Default.Reload();
			Assert.Equal(path, Settings.Default.LastLogFile);
			using (MainForm form = new MainForm()) {
				form.Show();
				Assert.Equal(path, Find(form, "txtArmaRPT").Text);
			}
		}

		[Fact]
		public void LoadGroupsLinesMostFrequentFirstAndSkipsHeaders()
		{
			string path = TempPath("arma.RPT");
			File.WriteAllLines(path, new[] {
				"== C:\\Arma\\arma.exe", "Exe version: 1.0", "---------------------", "",
				"warn a", "Error b", "warn a", "  ", "Warn a", "warn a", "Error b" });
			using (MainForm form = LoadedForm(path)) {
				Assert.Equal(new[] { "warn a|3|10", "Error b|2|11", "Warn a|1|9" }, Rows(form));
			}
		}

		[Fact]
		public void FilterBeforeLoadDoesNothing()
		{
			using (MainForm form = new MainForm()) {
				form.Show();
				Find(form, "txtFilterLog").Text = "ab";
				Assert.Null(((DataGridView)Find(form, "dgvResults")).DataSource);
			}
		}

		[Fact]
		public void FilterShowsLinesWithAnyWordMostFrequentFirst()
		{
			string path = TempPath("arma.RPT");
			File.WriteAllLines(path, new[] { "addon [x] 50%", "plain *", "it's here", "other", "plain *", "other", "plain *" });
			using (MainForm form = LoadedForm(path)) {
				Control filter = Find(form, "txtFilterLog");
				filter.Text = "[x];*";
				// Words split on ';' match as literal substrings: brackets and '*' are not
				// patterns, so "plain *" matches and sorts first with count 3.
				Assert.Equal(new[] { "plain *|3|7", "addon [x] 50%|1|1" }, Rows(form));
				filter.Text = "%; it's";
				// " it's" keeps its leading space, and "it's here" starts the line, so it doesn't
				// match.
				Assert.Equal(new[] { "addon [x] 50%|1|1" }, Rows(form));
				filter.Text = "'s h";
				Assert.Equal(new[] { "it's here|1|3" }, Rows(form));
				filter.Text = " ; ";
				// Words made only of spaces filter nothing, so all four distinct lines show.
				Assert.Equal(4, Rows(form).Length);
				filter.Text = "x";
				filter.Text = " ";
				Assert.Equal(new[] { "plain *|3|7", "other|2|6", "addon [x] 50%|1|1", "it's here|1|3" }, Rows(form));
			}
		}

		[Fact]
		public void LogErrorAppendsTimestampedLineAndRollsOverPastTenMegabytes()
		{
			string log = TempPath("Error.log");
			DorvevanErrorClass.LogError("first", log);
			DorvevanErrorClass.LogError("second", log);
			string[] lines = File.ReadAllLines(log);
			Assert.Equal(2, lines.Length);
			Assert.Matches(@"^\d\d-\d\d-\d\d \d\d:\d\d:\d\d    first$", lines[0]);
			Assert.EndsWith("    second", lines[1]);

			// 10485761 is one byte over ten mebibytes. The next write moves the whole file to
			// ".old" and starts a fresh one-line log.
			File.WriteAllBytes(log, new byte[10485761]);
			DorvevanErrorClass.LogError("third", log);
			Assert.Equal(10485761, new FileInfo(log + ".old").Length);
			Assert.EndsWith("    third", File.ReadAllLines(log).Single());
		}

		[Fact]
		public void LogHelpersCreateFolderOverwriteAndAppend()
		{
			string dir = Path.Combine(TempPath("logs"), "sub");
			DorvevanErrorClass.CheckDirectory(dir);
			Assert.True(Directory.Exists(dir));

			string file = Path.Combine(dir, "out.txt");
			DorvevanErrorClass.LogToFileAppend("one", file);
			DorvevanErrorClass.LogToFileAppend("two", file);
			Assert.Equal(new[] { "one", "two" }, File.ReadAllLines(file));
			// Overwrite replaces everything the two appends wrote.
			DorvevanErrorClass.LogToFileOverwrite("three", file);
			Assert.Equal(new[] { "three" }, File.ReadAllLines(file));
		}
	}
}
