/*
 * Runs the package's menu commands end to end inside a hosted IDE and checks what they write to
 * the output pane or show in dialogs. Each test builds a solution on disk with Solution or
 * Disk.Folder, starts the package with Package.Start and any paths to select, then runs a command
 * through Exec. Exec's answer delegate plays the user in the modal dialog the command opens.
 * Command availability is checked through QueryStatus under different selections. The last test
 * drives FolderScanner directly and registers the C# provider itself, because the provider
 * registry is shared by every test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LanveNix.VS;
using VsHost;
using Xunit;

namespace LanveNix.Tests
{
	public class CommandTests
	{
		/// <summary>
		/// Two projects; App has a folder, a const string, a bad literal and a file no provider
		/// handles.
		/// </summary>
		static string Solution()
		{
			// Arguments alternate path and content; the readme holds a quoted string, so its
			// absence from results shows it was never parsed.
			return Disk.Folder(
				"App/App.csproj", "",
				"App/Form1.cs", "class Form1 { const string C = \"const text\"; string s = \"app text\"; string bad = \"oops\\q\"; }",
				"App/Sub/S.cs", "class S { string s = \"sub text\"; }",
				"App/readme.txt", "\"not code\"",
				"Lib/Lib.csproj", "",
				"Lib/L.cs", "class L { string s = \"lib text\"; }");
		}

		static string Exec(Host host, VSCommands command, Action<Form> answer)
		{
			// The returned text is the whole pane at that moment, not only this command's part,
			// which is what lets the cancel test compare two runs.
			User.Answer(answer, delegate { CommandManager.Commands.Exec(command); });
			return host.Dte.Output.Text;
		}

		static void Find(Form dialog)
		{
			// Accepting without touching any box searches with the dialog's default options.
			User.Click(dialog, "btnFind");
		}

		[Fact]
		public void FindInSolutionPrintsEveryProject()
		{
			string dir = Solution();
			using (Host host = Package.Start(dir))
			{
				string text = Exec(host, VSCommands.FindStringsInSolution, Find);
				string form1 = Path.Combine(dir, "App/Form1.cs");
				Assert.StartsWith("===== Find string in solution " + Path.GetFileName(dir) + ". =====", text);
				Assert.Contains(form1 + "(1,56): \"app text\"" + Environment.NewLine, text);
				Assert.Contains("\"sub text\"", text);
				Assert.Contains("\"lib text\"", text);
				// Const fields are skipped by default; the project test clears chkConstFields and
				// then finds them.
				Assert.DoesNotContain("const text", text);
				Assert.Contains("Errors in " + form1 + ":" + Environment.NewLine + form1 + "(1,81): Error: Unrecognized escape sequence: \\q.", text);
				// The count of 3 is "app text", "sub text" and "lib text"; neither the const nor
				// the bad literal is counted.
				Assert.EndsWith("===== Founded 3 string(s). =====\n" + Environment.NewLine, text);
			}
		}

		[Fact]
		public void FindInProjectFollowsTheDialogsBoxes()
		{
			string dir = Solution();
			using (Host host = Package.Start(dir, Path.Combine(dir, "App")))
			{
				// Clearing recursion leaves out Sub's file, clearing the const box reports the
				// const, and Lib is absent because only the selected project is scanned.
				string text = Exec(host, VSCommands.FindStringsInProject, delegate(Form f)
				{
					User.Click(f, "btnMore");
					User.Check(f, "chkRecursive", false);
					User.Check(f, "chkConstFields", false);
					Find(f);
				});
				Assert.StartsWith("===== Find string in project App. =====", text);
				Assert.Contains("\"const text\"", text);
				Assert.Contains("\"app text\"", text);
				Assert.DoesNotContain("sub text", text);
				Assert.DoesNotContain("lib text", text);
			}
		}

		[Fact]
		public void FindInFolderScansFoldersAndSkipsFiles()
		{
			string dir = Solution();
			// A folder and a file are selected; "app text" being absent shows the folder command
			// ignores the selected file.
			using (Host host = Package.Start(dir, Path.Combine(dir, "App/Sub"), Path.Combine(dir, "App/Form1.cs")))
			{
				string text = Exec(host, VSCommands.FindStringsInFolder, Find);
				Assert.StartsWith("===== Find string in folder Sub. =====", text);
				Assert.Contains("\"sub text\"", text);
				Assert.DoesNotContain("app text", text);
			}
		}

		[Fact]
		public void FindInItemReadsSavedFilesAndUnsavedEditorText()
		{
			string dir = Solution();
			string edited = Path.Combine(dir, "App/Sub/S.cs");
			using (Host host = Package.Start(dir, Path.Combine(dir, "App/Form1.cs"), edited))
			{
				// The edit lives only in the editor and is not saved, yet the scan must report it
				// at its position instead of the text on disk.
				host.Dte.ItemAt(edited).Edit("class S { string s = \"edited text\"; }");
				string text = Exec(host, VSCommands.FindStringsInItem, Find);
				Assert.Contains("\"app text\"", text);
				Assert.Contains(edited + "(1,21): \"edited text\"", text);
				Assert.DoesNotContain("sub text", text);
			}
		}

		[Fact]
		public void CancelScansNothingAndKeepsTheOutput()
		{
			using (Host host = Package.Start(Solution()))
			{
				string found = Exec(host, VSCommands.FindStringsInSolution, Find);
				// Cancelling must neither scan nor clear the pane, so the text stays equal to the
				// earlier result.
				Assert.Equal(found, Exec(host, VSCommands.FindStringsInSolution, delegate(Form f) { User.Click(f, "btnCancel"); }));
			}
		}

		/// <summary>
		/// Starts the package with one path of the solution selected, or none, and checks the
		/// commands are disabled.
		/// </summary>
		static void AssertDisabled(string dir, string selected, params VSCommands[] commands)
		{
			// A null selected gives no selection, and a null dir starts the package with no
			// solution open.
			using (Host host = Package.Start(dir, selected == null ? new string[0] : new string[] { Path.Combine(dir, selected) }))
				foreach (VSCommands command in commands)
					Assert.Equal(CommandStatus.Disable, CommandManager.Commands.QueryStatus(command));
		}

		[Fact]
		public void FindCommandsNeedASelectionOfHandledFiles()
		{
			string dir = Solution();
			AssertDisabled(dir, null, VSCommands.FindStringsInItem, VSCommands.FindStringsInProject, VSCommands.FindStringsInFolder);
			AssertDisabled(dir, "App/readme.txt", VSCommands.FindStringsInItem);
			AssertDisabled(dir, "App", VSCommands.FindStringsInItem, VSCommands.FindStringsInFolder);
			AssertDisabled(dir, "App/Form1.cs", VSCommands.FindStringsInProject);
			AssertDisabled(null, null, VSCommands.FindStringsInSolution, VSCommands.CollapseAll);
		}

		[Fact]
		public void CollapseAllCollapsesEverythingBelowTheSolution()
		{
			using (Host host = Package.Start(Solution()))
			{
				CommandManager.Commands.Exec(VSCommands.CollapseAll);
				HierarchyNode solution = (HierarchyNode)Assert.Single(host.Dte.Hierarchy.Children);
				Assert.True(solution.Expanded);
				AssertCollapsed(solution);
			}
		}

		static void AssertCollapsed(HierarchyNode parent)
		{
			Assert.NotEmpty(parent.Children);
			foreach (HierarchyNode node in parent.Children)
			{
				Assert.False(node.Expanded, node.Name);
				if (node.Count > 0)
					AssertCollapsed(node);
			}
		}

		[Fact]
		public void AboutShowsTheProductAndItsSupportLinkReportsMailFailure()
		{
			using (Host host = Package.Start(Disk.Folder()))
			{
				string product = null, evaluation = null;
				Exec(host, VSCommands.About, delegate(Form f)
				{
					product = f.Controls.Find("lblProductName", false)[0].Text;
					evaluation = f.Controls.Find("lblEvaluation", false)[0].Text;
					User.Click(f, "btnOk");
				});
				Assert.Equal("FENLAVIA Localizer 1.0.0", product);
				Assert.StartsWith("The Evaluation license has expired on", evaluation);

				// With ThrowException, an exception in a form's event handler leaves the handler
				// instead of going to Windows Forms' thread-exception handling, so the mail
				// failure reaches the command and ends up in the pane.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
				string text = Exec(host, VSCommands.About, delegate(Form f)
				{
					LinkLabel link = (LinkLabel)f.Controls.Find("lnkSupport", false)[0];
					try
					{
						// LinkLabel has no public way to raise a click, so its protected
						// OnLinkClicked is invoked by reflection on the first link.
						typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
					}
					catch (TargetInvocationException e)
					{
						// Reflection wraps the handler's exception; rethrowing the inner one
						// passes the original failure and message on to the command.
						throw e.InnerException;
					}
				});
				Assert.StartsWith("An error occurred while execution command 'Localizer.About'.\nDetails: Cannot find the specified file", text);
			}
		}

		[Fact]
		public void FeedBackReportsMailFailureInTheOutputPane()
		{
			using (Host host = Package.Start(Disk.Folder()))
			{
				string text = Exec(host, VSCommands.FeedBack, delegate(Form f) { f.Close(); });
				Assert.StartsWith("An error occurred while execution command 'Localizer.FeedBack'.\nDetails: Cannot find the specified file", text);
			}
		}

		[Theory]
		[InlineData(VSCommands.FindStrings, "FindStrings")]
		[InlineData(VSCommands.Options, "Options")]
		public void UnfinishedCommandsSayTheyAreUnderConstruction(VSCommands command, string caption)
		{
			using (Host host = Package.Start(Solution()))
			{
				Assert.Equal(CommandStatus.Enabled, CommandManager.Commands.QueryStatus(command));
				string shown = null;
				Exec(host, command, delegate(Form f) { shown = f.Text; f.AcceptButton.PerformClick(); });
				Assert.Equal(caption, shown);
			}
		}

		[Fact]
		public void FolderScannerFollowsPatternRecursionExcludesAndCancel()
		{
			string dir = Disk.Folder(
				"a.cs", "class A { string s = \"a\"; }",
				"b.cs", "class B { string s = \"b\"; }",
				"skip.cs", "class C { string s = \"skip\"; }",
				"notes.txt", "\"txt\"",
				"sub/d.cs", "class D { string s = \"d\"; }");
			ParserTests.CSharp();
			try
			{
				// Arguments are folder, file pattern, recursion, options and exclude pattern;
				// "*.cs" drops notes.txt and "skip*" drops skip.cs.
				FolderScanner scanner = new FolderScanner(dir, "*.cs", true, FindOptions.Default, "skip*");
				scanner.FileProcessing += delegate(string file, CancelEventArgs args) { args.Cancel = Path.GetFileName(file) == "b.cs"; };
				// The handler cancels b.cs, so the recursive scan gives "a d"; the second scanner
				// has no handler and no recursion, so it gives "a b".
				Assert.Equal("a d", Values(scanner.GetResources()));
				Assert.Equal("a b", Values(new FolderScanner(dir, "*.cs", false, FindOptions.Default, "skip*").GetResources()));
			}
			finally
			{
				Language.UnregisterAllProviders();
			}
		}

		static string Values(StringLiteralCollection strings)
		{
			string[] values = new string[strings.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = strings[i].Value;
			// Sorting makes the result independent of the order files are scanned.
			Array.Sort(values);
			return string.Join(" ", values);
		}
	}
}
