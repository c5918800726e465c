// Stand-in for Package of the Visual Studio .NET 2003 package SDK (Microsoft.VisualStudio.VSIP.Helper),
// which no registry serves. It holds only what LocalizerVsPackage calls: a host sites it through
// IVsPackage (which runs Initialize), reaches QueryStatus, Exec and CreateTool, and disposes it.
using System;
using System.ComponentModel.Design;
using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.VSIP.Helper
{
	public abstract class Package : IVsPackage, IOleCommandTarget, System.IServiceProvider, IServiceContainer, IDisposable
	{
		private IOleServiceProvider site;
		private ServiceContainer services = new ServiceContainer();

		/// <summary>
		/// Runs once the host has sited the package.
		/// </summary>
		protected virtual void Initialize()
		{
		}

		protected virtual int CreateTool(ref Guid persistenceSlot)
		{
			return (int)OleErrorCodes.OLECMDERR_E_NOTSUPPORTED;
		}

		protected virtual int QueryStatus(ref Guid guidCmdGroup, uint cmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			return (int)OleErrorCodes.OLECMDERR_E_UNKNOWNGROUP;
		}

		protected virtual int Exec(ref Guid guidCmdGroup, uint cmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			return (int)OleErrorCodes.OLECMDERR_E_UNKNOWNGROUP;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
				site = null;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The registry key the host was started with, read from the shell's VirtualRegistryRoot
		/// property under HKEY_LOCAL_MACHINE.
		/// </summary>
		public RegistryKey ApplicationRegistryRoot
		{
			get
			{
				IVsShell shell = GetService(typeof(SVsShell)) as IVsShell;
				object root;
				if (shell == null || NativeMethods.Failed(shell.GetProperty((int)__VSSPROPID.VSSPROPID_VirtualRegistryRoot, out root)))
					return null;
				return Registry.LocalMachine.OpenSubKey((string)root);
			}
		}

		/// <summary>
		/// Services added to the package come first; the rest are asked of the site. A managed
		/// site answers through System.IServiceProvider, since there is no COM here.
		/// </summary>
		public object GetService(Type serviceType)
		{
			object service = services.GetService(serviceType);
			System.IServiceProvider provider = site as System.IServiceProvider;
			if (service == null && provider != null)
				service = provider.GetService(serviceType);
			return service;
		}

		#region IServiceContainer Members
		public void AddService(Type serviceType, object serviceInstance) { services.AddService(serviceType, serviceInstance); }
		public void AddService(Type serviceType, object serviceInstance, bool promote) { services.AddService(serviceType, serviceInstance, promote); }
		public void AddService(Type serviceType, ServiceCreatorCallback callback) { services.AddService(serviceType, callback); }
		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote) { services.AddService(serviceType, callback, promote); }
		public void RemoveService(Type serviceType) { services.RemoveService(serviceType); }
		public void RemoveService(Type serviceType, bool promote) { services.RemoveService(serviceType, promote); }
		#endregion

		#region IVsPackage Members
		int IVsPackage.SetSite(IOleServiceProvider psp)
		{
			site = psp;
			if (psp != null)
				Initialize();
			return VSConstants.S_OK;
		}

		int IVsPackage.CreateTool(ref Guid rguidPersistenceSlot)
		{
			return CreateTool(ref rguidPersistenceSlot);
		}

		int IVsPackage.Close()
		{
			Dispose();
			return VSConstants.S_OK;
		}

		int IVsPackage.QueryClose(out int pfCanClose)
		{
			pfCanClose = 1;
			return VSConstants.S_OK;
		}

		int IVsPackage.GetAutomationObject(string pszPropName, out object ppDisp)
		{
			ppDisp = null;
			return VSConstants.E_NOTIMPL;
		}

		int IVsPackage.GetPropertyPage(ref Guid rguidPage, VSPROPSHEETPAGE[] ppage)
		{
			return VSConstants.E_NOTIMPL;
		}

		int IVsPackage.ResetDefaults(uint grfFlags)
		{
			return VSConstants.S_OK;
		}
		#endregion

		#region IOleCommandTarget Members
		int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			return QueryStatus(ref pguidCmdGroup, cCmds, prgCmds, pCmdText);
		}

		int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			return Exec(ref pguidCmdGroup, nCmdID, nCmdexecopt, pvaIn, pvaOut);
		}
		#endregion
	}
}
