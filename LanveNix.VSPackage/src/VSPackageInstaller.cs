using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.VSIP.Tool.RegTool;
using Microsoft.VisualStudio.VSIP.Helper;

namespace LanveNix.VS
{
	/// <summary>
	/// This class will handle the install and uninstall tasks of the extensibility
	/// package.  It is added as a custom installer component and will run when
	/// "installutil Installer.dll" is called form the DOS prompt.
	/// </summary>
	[RunInstaller(true)]
	public class VSPackageInstaller : Installer
	{
		// The registry key where VS keeps its settings
		private const string regRoot = @"Software\Microsoft\VisualStudio\7.1";
		
		/// <summary>
		/// Both assemblies are registered for COM and unregistered together; the package type and
		/// the shell type live in separately registered assemblies.
		/// </summary>
		private readonly Assembly packageAssembly = typeof(LocalizerVsPackage).Assembly;
		private readonly Assembly vsAssembly = typeof(LocalizerShell).Assembly;
		private readonly RegistrationServices registrationServices = new RegistrationServices();

		public VSPackageInstaller()
		{
		}


		/// <summary>
		/// Performs the actual installation of the custom component. This method is invoked during
		/// the installation phase.
		/// </summary>
		/// <param name="stateSaver">An IDictionary interface that allows for custom information to be saved.</param>
		public override void Install(IDictionary stateSaver)
		{
			// The base Install runs first so that any nested installers finish before COM and VS
			// registration add their own entries.
			base.Install(stateSaver);

			// Register the assembly for COM interop
			registrationServices.RegisterAssembly(packageAssembly, AssemblyRegistrationFlags.SetCodeBase);
			registrationServices.RegisterAssembly(vsAssembly, AssemblyRegistrationFlags.SetCodeBase);

			// Register the assembly with Visual Studio
			RegPkg.Register(Context.Parameters["assemblypath"], regRoot, RegistrationMethod.CodeBase);

			// Update the VS devenv
			ExecDevenv();
		}


		/// <summary>
		/// Performs the uninstallation of the custom component. This method is invoked during the
		/// uninstallation phase.
		/// </summary>
		/// <param name="savedState">An IDictionary object that contains custom state information
		/// saved during the installation.</param>
		public override void Uninstall(IDictionary savedState)
		{
			// The base uninstall runs outside the try, so a failure there propagates, while later
			// failures are only shown in a message box and do not roll back.
			base.Uninstall(savedState);

			try
			{
				// Unregister the assembly for COM Interop
				registrationServices.UnregisterAssembly(packageAssembly);
				registrationServices.UnregisterAssembly(vsAssembly);

				// Unregister from Visual Studio
				RegPkg.Unregister(Context.Parameters["assemblypath"], regRoot, RegistrationMethod.CodeBase);

				// Update the VS devenv
				ExecDevenv();
			}
			catch (Exception ex)
			{
				// Swallowing the error lets uninstall complete even if COM or VS unregistration
				// fails, leaving registry entries behind.
				MessageBox.Show(ex.Message, "Uninstall Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Runs devenv /setup so the IDE rebuilds its menu and package caches; without it, added or
		/// removed commands may not show until the next setup run.
		/// </summary>
		private void ExecDevenv()
		{
			string devenvPath = Context.Parameters["path"];
			// If the "path" parameter is absent or points to no file, the setup step is skipped
			// silently.
			if (File.Exists(devenvPath))
			{
				// Blocks the installer until devenv finishes, so registration changes are applied
				// before install or uninstall returns.
				using (Process p = System.Diagnostics.Process.Start(devenvPath, "/setup"))
				{
					// Wait for it to exit
					p.WaitForExit();
				}
			}

		}

	}
}
