using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.VSIP;
using Microsoft.VisualStudio.VSIP.Helper;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace LanveNix.VS
{
	/// <summary>
	/// This attribute tells the registration utility (regpkg.exe) that this class needs
	/// to be registered as package.
	/// </summary>
	[
	DefaultRegistryRootAttribute(@"Software\Microsoft\VisualStudio\7.1Exp"),
	InstalledProductRegistration(
			UseInterface = true
		),
	ProvideMenuResource(1000, 1),	// This should match the resource id(s) passed into the CommandManager singleton.
	RegisterLoadKey("Standard", "1.0", "FENLAVIA Localizer 1.0", "Developer Tools", 101),
	RegisterAutoLoad("{ADFC4E64-0397-11D1-9F4E-00A0C911004F}"),	// Autoload package when no solution-based context exists
	// This GUID identifies this package.
	Guid("950A55C2-91D8-4C6D-92D4-2F9E1D352609")]
	public class LocalizerVsPackage : Microsoft.VisualStudio.VSIP.Helper.Package, IVsInstalledProduct
	{
		/// <summary>
		/// Must match the bitmap id in the .ctc file and be non-zero.
		/// </summary>
		private const int bitmapResourceID = (int)UIConstants.IDB_MENU_IMAGES; // some id (non zero) hardcoded .ctc file
		private IVsWindowFrame windowFrame;

		/// <summary>
		/// An empty entry point, so the package assembly can also be built as an executable.
		/// </summary>
		public static void Main(string[] args)
		{
		}

		/////////////////////////////////////////////////////////////////////////////
		// Overriden Package Implementation

		/// <summary>
		/// Needs to put in an override here to specify the startup and shutdown of the 
		/// shell based on Initialize and Dispose.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			Assembly assembly = typeof(LocalizerShell).Assembly;
			string version = assembly.GetName().Version.ToString(3);

			object[] AssemblyProductAttributeObjs = assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
			string productName = string.Empty;
			// With no AssemblyProductAttribute the product name stays empty, and the tool window
			// title is then empty too.
			if (AssemblyProductAttributeObjs != null && AssemblyProductAttributeObjs.Length > 0)
				productName = ((AssemblyProductAttribute)AssemblyProductAttributeObjs[0]).Product;

			// The shell is started with the package GUID and the registry root the IDE was
			// launched with, so experimental and normal hives stay apart.
			LocalizerShell.Instance.Start(this, typeof(LocalizerVsPackage).GUID,
				ApplicationRegistryRoot, productName, version);
		}

		/// <summary>
		/// Called when a tool is created, read: when a tool window is launched.
		/// </summary>
		/// <param name="guidPersistenceSlot"></param>
		/// <returns></returns>
		protected override int CreateTool(ref Guid guidPersistenceSlot)
		{
			Console.WriteLine("Entering CreateTool() of: {0}", this.ToString());

			// Only the one persistence slot is handled; any other slot gets NOTSUPPORTED.
			if (guidPersistenceSlot == GuidList.WindowPersistance)
			{
				MyToolWindow window = new MyToolWindow();

				// This array is used to return parameter values one of which is the window frame.
				// The Shell owns the window frame and controls its lifetime.
				int[] result = new int[1];
				Guid empty = Guid.Empty;

				// Create the tool window frame.
				IVsUIShell shell = (IVsUIShell)GetService(typeof(SVsUIShell));
				// On failure the window is returned without a frame, and windowFrame keeps
				// whatever the out parameter received.
				int hr = shell.CreateToolWindow((uint)(__VSCREATETOOLWIN.CTW_fForceCreate),
					0, window, ref empty, ref guidPersistenceSlot,
					ref empty, null, LocalizerShell.Instance.ProductName, result, out windowFrame);
				if (NativeMethods.Failed(hr)) return hr;

				// Tell the tool window about the frame.
				window.Frame = windowFrame;

				// Set the bitmap resource used to draw the tab.
				hr = windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapResource,
					bitmapResourceID);
				// Each frame property is checked separately, so a failed bitmap setup stops before
				// the index is set.
				if (NativeMethods.Failed(hr)) return hr;

				// Set the indexed bitmap used to draw the tab
				hr = windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_BitmapIndex, 1);
				if (NativeMethods.Failed(hr)) return hr;
			}
			else
				return (int)OleErrorCodes.OLECMDERR_E_NOTSUPPORTED;
			return 0;
		} // CreateTool


		/// <summary>
		/// This Dispose() implementation will emit a deferred Stop() call.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Stop is called only on explicit disposal, not from a finalizer.
				LocalizerShell.Instance.Stop();

				// Only the reference is dropped; the shell owns the frame and controls its
				// lifetime.
				if (windowFrame != null) windowFrame = null;
			}
			base.Dispose(disposing);
		} // Dispose

		protected override int QueryStatus(ref System.Guid guidCmdGroup, uint cmds, OLECMD[] prgCmds, System.IntPtr pCmdText)
		{
			OLECMDF cmdFlags = 0;
			int iret = 0;

			if (guidCmdGroup == GuidList.LocalizerVsPackageCmdSet)
			{
				// Only the first entry of prgCmds is read and written, so a batched query with
				// several commands reports on the first one only.
				CommandStatus status = CommandManager.Commands.QueryStatus((VSCommands)prgCmds[0].cmdID);
				switch (status)
				{
					case CommandStatus.Enabled:
						cmdFlags = OLECMDF.OLECMDF_ENABLED | OLECMDF.OLECMDF_SUPPORTED;
						break;
					case CommandStatus.Disable:
						cmdFlags = OLECMDF.OLECMDF_SUPPORTED;
						break;
					case CommandStatus.Hide:
						cmdFlags = OLECMDF.OLECMDF_INVISIBLE | OLECMDF.OLECMDF_SUPPORTED;
						break;
					// For UnSupported the flags stay 0, and they are still written to prgCmds[0].
					case CommandStatus.UnSupported:
						iret = (int)OleErrorCodes.OLECMDERR_E_NOTSUPPORTED;
						break;
				}
			}
			else
				iret = (int)OleErrorCodes.OLECMDERR_E_UNKNOWNGROUP;
			prgCmds[0].cmdf = (uint)cmdFlags;
			return iret;
		} // QueryStatus

		/// <summary>
		/// This is called when the toolbarcontrol is 
		/// set to use Command Target delegation (versus command target chain)
		/// </summary>
		/// <param name="guidCmdGroup"></param>
		/// <param name="cmdID"></param>
		/// <param name="nCmdexecopt"></param>
		/// <param name="pvaIn"></param>
		/// <param name="pvaOut"></param>
		/// <returns></returns>
		protected override int Exec(ref System.Guid guidCmdGroup, uint cmdID, uint nCmdexecopt, System.IntPtr pvaIn, System.IntPtr pvaOut)
		{
			int iret = 0;
			if (guidCmdGroup == GuidList.LocalizerVsPackageCmdSet)
			{
				try
				{
					// When the evaluation message is shown, the command is not run but the result
					// still reports success.
					if (!LocalizerShell.Instance.ShowEvaluationMessage())
						CommandManager.Commands.Exec((VSCommands)cmdID);
				}
				catch (System.NotSupportedException)
				{
					iret = (int)OleErrorCodes.OLECMDERR_E_NOTSUPPORTED;
				}
				catch (Exception ex)
				{
					LocalizerShell.Instance.Log.WriteLine(ex.ToString());
					// -1 is a generic failure HRESULT (E_FAIL's sign bit), so the IDE sees the
					// command as failed.
					iret = -1;
				}
			}
			else
				iret = (int)OleErrorCodes.OLECMDERR_E_UNKNOWNGROUP;
			return iret;
		} // Exec

		

		/////////////////////////////////////////////////////////////////////////////
		// IVsInstalledProduct Implementation

		public int IdBmpSplash(out uint idBmp)
		{
			idBmp = UIConstants.IDB_SPLASHSCREEN;
			return VSConstants.S_OK;
		}

		public int ProductDetails(out string productDetails)
		{
			productDetails = GetLocalizedString(UIConstants.IDS_PRODUCTDETAILS);
			return VSConstants.S_OK;
		} // ProductDetails

		public int IdIcoLogoForAboutbox(out uint idIco)
		{
			idIco = UIConstants.IDI_PACKAGE_ICON;
			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method returns the product identifier string, which is the package assembly version.
		/// </summary>
		/// <param name="pid">[out] The product ID.</param>
		/// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
		public int ProductID(out string pid)
		{
			// Uses the full four-part version of the package assembly, unlike Initialize, which
			// uses three parts of the shell assembly.
			pid = GetType().Assembly.GetName().Version.ToString();
			return VSConstants.S_OK;
		}

		/// <summary>
		/// This method loads the localized official name of the product.
		/// </summary>
		/// <param name="name">[out] The localized name.</param>
		/// <returns>If the method succeeds, it returns S_OK. If it fails, it returns an error code.</returns>
		public int OfficialName(out string name)
		{
			name = GetLocalizedString(UIConstants.IDS_OFFICIALNAME);
			return VSConstants.S_OK;
		} // OfficialName

		/// <summary>
		/// Returns an empty string, never null, when the shell service is unavailable or the string
		/// fails to load.
		/// </summary>
		public string GetLocalizedString(uint resid)
		{
			string str = string.Empty;
			IVsShell vsShell = GetService(typeof(SVsShell)) as IVsShell;
			if (vsShell != null)
			{
				// Strings are loaded from the satellite resources registered under this package's
				// GUID.
				Guid guidLocaleDLL = typeof(LocalizerVsPackage).GUID;

				if (NativeMethods.Succeeded(vsShell.LoadPackageString(ref guidLocaleDLL, resid, out str)))
					return str;
				else
					return string.Empty;
			}
			else
				return str;
		} // GetLocalizedString
	}
}
