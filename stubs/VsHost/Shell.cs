// Part of the stand-in for Visual Studio (see Program.cs): the services the package asks for. The
// shell reads the package's string table and the registry root; the UI shell hosts tool windows
// in frames that show the pane in a form.
using System;
using System.Collections;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace VsHost
{
	/// <summary>
	/// The site handed to the package. There is no COM here, so the package's services are
	/// reached through System.IServiceProvider; QueryService answers none.
	/// </summary>
	public class Services : IOleServiceProvider, System.IServiceProvider
	{
		private readonly Hashtable services = new Hashtable();

		public Services(Dte dte, string registryRoot)
		{
			VsShell shell = new VsShell(registryRoot);
			services[typeof(DTE)] = dte.Proxy;
			services[typeof(SVsShell)] = ComObject.Make<IVsShell>(shell);
			services[typeof(SVsUIShell)] = ComObject.Make<IVsUIShell>(UIShell);
		}

		public readonly UIShell UIShell = new UIShell();

		public object GetService(Type serviceType)
		{
			return services[serviceType];
		}

		public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			ppvObject = IntPtr.Zero;
			return unchecked((int)0x80004002);
		}
	}

	/// <summary>IVsShell.</summary>
	public class VsShell
	{
		private readonly string registryRoot;
		public VsShell(string registryRoot) { this.registryRoot = registryRoot; }

		public int GetProperty(int propid, out object value)
		{
			value = propid == (int)__VSSPROPID.VSSPROPID_VirtualRegistryRoot ? registryRoot : null;
			return value == null ? unchecked((int)0x80070057) : 0;
		}

		/// <summary>
		/// The string table of the registered package: its class's resources, by resource id.
		/// </summary>
		public int LoadPackageString(ref Guid guidPackage, uint resid, out string text)
		{
			text = null;
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(registryRoot + @"\Packages\" + guidPackage.ToString("B")))
			{
				if (key != null)
				{
					Assembly assembly = Assembly.LoadFrom((string)key.GetValue("CodeBase"));
					text = new ResourceManager((string)key.GetValue("Class"), assembly).GetString(resid.ToString());
				}
			}
			return text == null ? unchecked((int)0x80004005) : 0;
		}
	}

	/// <summary>IVsUIShell: keeps the frames it created.</summary>
	public class UIShell
	{
		public readonly ArrayList Frames = new ArrayList();

		public int CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref Guid rclsidTool, ref Guid rguidPersistenceSlot, ref Guid rguidAutoActivate, IOleServiceProvider psp, string pszCaption, int[] pfDefaultPosition, out IVsWindowFrame ppWindowFrame)
		{
			WindowFrame frame = new WindowFrame((IVsWindowPane)punkTool, pszCaption);
			Frames.Add(frame);
			ppWindowFrame = ComObject.Make<IVsWindowFrame>(frame);
			return 0;
		}
	}

	/// <summary>IVsWindowFrame: shows its pane in a form.</summary>
	public class WindowFrame
	{
		private readonly IVsWindowPane pane;
		public readonly Form Form = new Form();
		public readonly Hashtable Properties = new Hashtable();

		public WindowFrame(IVsWindowPane pane, string caption)
		{
			this.pane = pane;
			Form.Text = caption;
		}

		public int SetProperty(int propid, object value)
		{
			Properties[propid] = value;
			return 0;
		}

		public int Show()
		{
			SIZE[] size = new SIZE[1];
			pane.SetSite(null);
			pane.GetDefaultSize(size);
			Form.ClientSize = new System.Drawing.Size(size[0].cx, size[0].cy);
			IntPtr hwnd;
			int hr = pane.CreatePaneWindow(Form.Handle, 0, 0, size[0].cx, size[0].cy, out hwnd);
			Form.Show();
			return hr;
		}
	}
}
