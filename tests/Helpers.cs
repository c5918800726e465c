using System;
using System.IO;
using System.Windows.Forms;
using LanveNix;
using LanveNix.VS;
using VsHost;
using Xunit;

// The shell, the languages and the commands are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanveNix.Tests
{
	/// <summary>
	/// Answers the modal windows an action opens, as a user would.
	/// </summary>
	static class User
	{
		public static void Answer(Action<Form> answer, Action action)
		{
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
					if (form.Modal && form.Visible)
					{
						timer.Stop();
						answer(form);
						return;
					}
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
		}

		public static void Click(Form form, string name)
		{
			((IButtonControl)form.Controls.Find(name, true)[0]).PerformClick();
		}

		public static void Check(Form form, string name, bool check)
		{
			((CheckBox)form.Controls.Find(name, true)[0]).Checked = check;
		}
	}

	/// <summary>
	/// A solution folder on disk: pairs of relative path and text.
	/// </summary>
	static class Disk
	{
		public static string Folder(params string[] files)
		{
			string root = Path.Combine(Path.GetTempPath(), "lnx" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(root);
			for (int i = 0; i < files.Length; i += 2)
			{
				string path = Path.Combine(root, files[i]);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, files[i + 1]);
			}
			return root;
		}
	}

	/// <summary>
	/// The package in the stand-in host, started behind the expiry check.
	/// </summary>
	static class Package
	{
		/// <summary>
		/// Sites the package, answers the expiry message as a user would, then does what Start
		/// does after the check.
		/// </summary>
		public static Host Start(string folder, params string[] selected)
		{
			Host host = null;
			User.Answer(delegate(Form f) { f.AcceptButton.PerformClick(); }, delegate { host = new Host(folder, selected); });
			Language.LoadFromConfig(LocalizerShell.Instance.ConfigFile);
			CommandManager.Initialize();
			return host;
		}
	}
}
