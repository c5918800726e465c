/*
 * Checks the package as the IDE shell sees it: command routing, tool window creation, product
 * information and shutdown. Most tests start a host with Package.Start and call the package
 * through IOleCommandTarget, IVsPackage or IVsInstalledProduct. The first builds Host directly and
 * answers the message box startup raises. Because the parser registry and CommandManager.Commands
 * are global, tests assert them empty or null where no commands should be loaded.
 */
using System;
using System.Windows.Forms;
using LanveNix.VS;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using VsHost;
using Xunit;

namespace LanveNix.Tests
{
	public class PackageTests
	{
		const int NotSupported = unchecked((int)0x80040100);
		const int UnknownGroup = unchecked((int)0x80040104);

		static int QueryStatus(Host host, Guid cmdSet, uint id, out uint flags)
		{
			// QueryStatus fills cmdf in the array it is given, so one element carries the id in
			// and the flags back out.
			OLECMD[] cmds = new OLECMD[1];
			cmds[0].cmdID = id;
			int hr = ((IOleCommandTarget)host.Package).QueryStatus(ref cmdSet, 1, cmds, IntPtr.Zero);
			flags = cmds[0].cmdf;
			return hr;
		}

		[Fact]
		public void StartShowsTheExpiryMessageAndLoadsNoCommands()
		{
			string caption = null;
			Host host = null;
			// Building Host directly shows the expiry box during startup; the answer records its
			// caption and accepts it, after which no commands or parsers are loaded.
			User.Answer(delegate(Form f) { caption = f.Text; f.AcceptButton.PerformClick(); }, delegate { host = new Host(Disk.Folder()); });
			using (host)
			{
				Assert.Equal("FENLAVIA Localizer 1.0.0", caption);
				Assert.StartsWith("The Evaluation license has expired on", LocalizerShell.Instance.GetEvaluationMessage());
				Assert.Null(CommandManager.Commands);
				Assert.Empty(Language.GetParserProviders());
			}
		}

		[Fact]
		public void CommandsAreRoutedOnlyInTheCommandSet()
		{
			using (Host host = Package.Start(Disk.Folder()))
			{
				Guid cmdSet = host.GuidOf("LocalizerVsPackageCmdSet");
				uint flags;
				Assert.Equal(0, QueryStatus(host, cmdSet, (uint)VSCommands.About, out flags));
				Assert.Equal((uint)(OLECMDF.OLECMDF_ENABLED | OLECMDF.OLECMDF_SUPPORTED), flags);
				Assert.Equal(0, QueryStatus(host, cmdSet, (uint)VSCommands.FindStringsInItem, out flags));
				// With nothing selected the item command is supported but not enabled.
				Assert.Equal((uint)OLECMDF.OLECMDF_SUPPORTED, flags);
				// An unknown id in the right set gives NotSupported and no flags; any other group
				// gives UnknownGroup for both QueryStatus and Exec.
				Assert.Equal(NotSupported, QueryStatus(host, cmdSet, 0x999, out flags));
				Assert.Equal(0u, flags);
				Guid other = Guid.NewGuid();
				Assert.Equal(UnknownGroup, QueryStatus(host, other, (uint)VSCommands.About, out flags));
				Assert.Equal(UnknownGroup, ((IOleCommandTarget)host.Package).Exec(ref other, (uint)VSCommands.About, 0, IntPtr.Zero, IntPtr.Zero));
			}
		}

		[Fact]
		public void CreateToolHostsTheToolWindowInItsFrame()
		{
			using (Host host = Package.Start(Disk.Folder()))
			{
				IVsPackage package = (IVsPackage)host.Package;
				Guid other = Guid.NewGuid();
				// Only the GUID named WindowPersistance creates a frame; any other leaves the
				// shell's frame list empty.
				Assert.Equal(NotSupported, package.CreateTool(ref other));
				Assert.Empty(host.Services.UIShell.Frames);

				Guid slot = host.GuidOf("WindowPersistance");
				Assert.Equal(0, package.CreateTool(ref slot));
				WindowFrame frame = (WindowFrame)Assert.Single(host.Services.UIShell.Frames);
				Assert.Equal(0, frame.Show());
				Control window = Assert.Single(frame.Form.Controls.Find("MyToolWindow", false));
				string caption = null;
				// The tool window's button opens a message box, answered here, whose caption is
				// checked.
				User.Answer(delegate(Form f) { caption = f.Text; f.AcceptButton.PerformClick(); }, delegate { User.Click(frame.Form, "button1"); });
				Assert.Equal("My Tool Window", caption);
				frame.Form.Close();
			}
		}

		[Fact]
		public void ProductNamesComeFromTheStringTable()
		{
			using (Host host = Package.Start(Disk.Folder()))
			{
				IVsInstalledProduct product = (IVsInstalledProduct)host.Package;
				string name, details;
				Assert.Equal(0, product.OfficialName(out name));
				Assert.Equal("FENLAVIA Localizer", name);
				Assert.Equal(0, product.ProductDetails(out details));
				Assert.Equal("Finds the string literals to localize in the projects of a solution.", details);
			}
		}

		[Fact]
		public void DisposeStopsTheShell()
		{
			Host host = Package.Start(Disk.Folder());
			// Starting registers the parsers; disposing the host removes them and clears the
			// command table.
			Assert.NotEmpty(Language.GetParserProviders());
			host.Dispose();
			Assert.Empty(Language.GetParserProviders());
			Assert.Null(CommandManager.Commands);
		}
	}
}
