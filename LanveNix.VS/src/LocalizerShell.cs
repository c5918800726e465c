/*
 * Holds the package's process-wide state in a singleton: the host's service provider and
 * container, the registry root, and the product name and version. It also keeps a log, a DTE
 * reference and a main-window wrapper, each created on first use. Start stores these values; if
 * the class's expiry attribute has passed it shows a message, and otherwise it loads the language
 * configuration and creates the command registry. Stop undoes this and clears the cached fields.
 * The IServiceProvider and IServiceContainer members forward to the package's own implementations,
 * so they work only between Start and Stop.
 */
using System;
using System.IO;
using System.ComponentModel.Design;
using System.Windows.Forms;

using EnvDTE;

using Microsoft.Win32;


namespace LanveNix.VS
{
	[ExpirationDate("30.03.2006")]
	public class LocalizerShell: IServiceContainer, System.IServiceProvider
	{
		/// <summary>
		/// Created when the type is initialized; the private constructor keeps this the only
		/// instance.
		/// </summary>
		private static readonly LocalizerShell instance = new LocalizerShell();
		public static LocalizerShell Instance{get{return LocalizerShell.instance;}}

		private LocalizerShell()
		{
			ResetFields();
		}

		private VsLog log = null;
		
		/// <summary>
		/// Built on first use from the current service provider and product name; ResetFields
		/// clears it so the next Start builds a new one.
		/// </summary>
		public VsLog Log { get
							 {
								if(this.log == null)
									this.log = new VsLog(this.serviceProv, this.ProductName);
								return this.log;
							 }
						  }

		private MainWindow mainWindow = null;

		/// <summary>
		/// Exposes the IDE main window's handle as an IWin32Window; both the wrapper and the DTE
		/// lookup it needs happen on first access.
		/// </summary>
		public IWin32Window MainWnd {  get
							{				
								if(this.mainWindow == null)
									mainWindow = new MainWindow(this.DTE.MainWindow.HWnd);
								return this.mainWindow;
							}
					   }

		private DTE dte = null;
		/// <summary>
		/// Fetched through GetService on first access, so it needs Start to have set the service
		/// provider.
		/// </summary>
		public DTE DTE { get
							{
								if(this.dte == null)
									this.dte = (DTE ) GetService(typeof(DTE));
								return this.dte;
							}
					} 

		private IServiceProvider serviceProv;
        private IServiceContainer serviceContainer;
		private Guid packageGUID;
		private RegistryKey registryRoot;

		private string productName;
		public string ProductName { get{return this.productName;}}
		private string productVersion;
		public string ProductVersion { get{return this.productVersion;}}
		public string ProductFullName { get{return String.Format("{0} {1}", ProductName, ProductVersion);}}

		/// <summary>
		/// Both read the package's CodeBase value through GetCodeBase, which returns an empty
		/// string when the package key is absent; ConfigFile appends .config to that path.
		/// </summary>
		public string InstallDir { get { return Path.GetDirectoryName(GetCodeBase());} }

		public string ConfigFile{ get { return GetCodeBase() + ".config";}}

		/// <summary>
		/// The product name and provider are stored before anything can fail, so the log created in
		/// the catch below names its pane from them.
		/// </summary>
		public void Start(Object package, Guid packageGUID, RegistryKey registryRoot, string name, string version)
		{
			try
			{
				this.packageGUID = packageGUID;
				this.registryRoot = registryRoot;
				this.productName = name;
				this.productVersion = version;
				serviceProv = package as System.IServiceProvider;
				serviceContainer = package as IServiceContainer;
				// Every forwarding member below uses one of these two references.
				if(serviceProv == null || serviceContainer == null)
					throw new ArgumentException("The package don't implement IServiceProvider, IServiceContainer.");
				// When the evaluation has ended, the message box is shown and neither the language
				// configuration nor the command registry is loaded, leaving
				// CommandManager.Commands null; the exception hook below is still installed.
				if(!ShowEvaluationMessage())
				{
					Language.LoadFromConfig(ConfigFile);
					CommandManager.Initialize();
				}			
				// Every unhandled exception in the AppDomain is written to the log; Stop removes
				// the handler with an equal delegate.
				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledException_Handler);
			}
			catch(Exception ex)
			{
				// Failures are logged to the output pane and rethrown unchanged to the host.
				this.Log.WriteLine("Error loading package: {0}", ex.Message);
				throw;
			}
		}

		/// <summary>
		/// After this runs, a later Start finds no cached log, DTE or window wrapper and creates
		/// fresh ones.
		/// </summary>
		public void Stop()
		{
			Language.UnregisterAllProviders();
			CommandManager.ShutDown();			
			ResetFields();			
			AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(UnhandledException_Handler);
		}
	
		/// <summary>
		/// packageGUID, productName and productVersion are left as they are.
		/// </summary>
		private void ResetFields()
		{
			this.log = null;
			this.mainWindow = null;
			this.dte = null;
			this.serviceProv = null;
			this.serviceContainer = null;
			this.registryRoot = null;
		}

		private void UnhandledException_Handler(Object sender, UnhandledExceptionEventArgs e)
		{			
			Log.WriteLine("An UnhandledException occurred: {0}", e.ExceptionObject);
		}

		private string GetCodeBase()
		{
			// The subkey is Packages\ followed by the package GUID in the braced "B" format.
			string sPackageKeyName = @"Packages\" + packageGUID.ToString("B");
			using(RegistryKey keyPkg = registryRoot.OpenSubKey(sPackageKeyName))
			{
				if(keyPkg != null)
					return Convert.ToString(keyPkg.GetValue("CodeBase", string.Empty));
				else
					return string.Empty;
			}
		}
	
		public bool ShowEvaluationMessage()
		{
			ExpirationDateAttribute attr = ExpirationDateAttribute.GetEvaluationDateAttribute(this.GetType());
			// Returns true only after showing the expired message; a missing attribute or a future
			// date returns false with no UI.
			if(attr != null && attr.IsExpired)
			{
				MessageBox.Show(GetEvaluationMessage(attr), 
					            this.ProductFullName, 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Information);
				return true;
			}
			else
				return false;
		}

		public string GetEvaluationMessage()
		{
			return GetEvaluationMessage(ExpirationDateAttribute.GetEvaluationDateAttribute(this.GetType()));
		}

		/// <summary>
		/// An unexpired attribute yields the will-expire text, which only the public overload can
		/// return; dates are formatted with the current culture's short pattern.
		/// </summary>
		private string GetEvaluationMessage(ExpirationDateAttribute attr)
		{
			if(attr !=null)
				if(attr.IsExpired)
					return String.Format("The Evaluation license has expired on {0}.", attr.Date.ToShortDateString());
				else
					return String.Format("The Evaluation license will expire on {0}.", attr.Date.ToShortDateString());
			else
				return string.Empty;
		}

		#region IServiceProvider Members

		/// <summary>
		/// Valid only between Start and Stop, while the provider field is set.
		/// </summary>
		public object GetService(Type serviceType)
		{
			return this.serviceProv.GetService(serviceType);
		}

		#endregion

		#region IServiceContainer Members

		public void RemoveService(Type serviceType, bool promote)
		{
			this.serviceContainer.RemoveService(serviceType, promote);
		}

		public void RemoveService(Type serviceType)
		{
			this.serviceContainer.RemoveService(serviceType);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
		{
			this.serviceContainer.AddService(serviceType, callback, promote);
		}

		public void AddService(Type serviceType, ServiceCreatorCallback callback)
		{
			this.serviceContainer.AddService(serviceType, callback);
		}

		public void AddService(Type serviceType, object serviceInstance, bool promote)
		{
			this.serviceContainer.AddService(serviceType, serviceInstance, promote);
		}

		public void AddService(Type serviceType, object serviceInstance)
		{
			this.serviceContainer.AddService(serviceType, serviceInstance);
		}

		#endregion
	}
}
