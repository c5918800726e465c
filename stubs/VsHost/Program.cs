// Stand-in for Visual Studio .NET 2003, the IDE that loads the add-in's package, which is not
// rebuilt. It does the IDE's part and no more: registers and loads the package, sites it, routes
// commands, hosts tool windows, runs custom tools and serves a DTE over a folder.
// Start: mono VsHost.exe <solution folder> <command> [selected paths...]
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSIP.Tool.RegTool;
using LanveNix.VS;

namespace VsHost
{
	public class Host : IDisposable
	{
		public const string RegistryRoot = @"Software\Microsoft\VisualStudio\7.1";
		public const string PackageFile = "LanveNix.VSPackage.dll";
		public static readonly string[] Categories = { "{fae04ec1-301f-11d3-bf4b-00c04f79efbc}", "{164b10b9-b200-11d0-8c61-00a0c91e29d5}" };

		public readonly Dte Dte;
		public readonly Services Services;
		public readonly object Package;
		private readonly string[] selected;

		/// <summary>
		/// Registers the package beside this program, creates the class its registration names
		/// and sites it, which runs its Initialize.
		/// </summary>
		public Host(string folder, params string[] selected)
		{
			this.selected = selected;
			Dte = new Dte(folder, selected);
			Services = new Services(Dte, RegistryRoot);
			string packagePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PackageFile);
			RegPkg.Register(packagePath, RegistryRoot, RegistrationMethod.CodeBase);
			RegisterComClasses(Assembly.LoadFrom(packagePath));
			RegisterComClasses(typeof(LocalizerShell).Assembly);
			InstallResGen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vs"));
			Package = Load(packagePath);
			((IVsPackage)Package).SetSite(Services);
		}

		/// <summary>
		/// Runs the ComRegisterFunction of each class, as COM registration of the assembly does.
		/// </summary>
		private static void RegisterComClasses(Assembly assembly)
		{
			foreach (Type type in assembly.GetTypes())
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if (m.IsDefined(typeof(ComRegisterFunctionAttribute), false))
						m.Invoke(null, new object[] { type });
		}

		/// <summary>
		/// The ResGen.exe stand-in beside this program goes where TXT2Resx looks for the SDK's:
		/// SDK\v1.1\Bin two levels above the IDE's InstallDir.
		/// </summary>
		public static void InstallResGen(string vs)
		{
			string bin = Path.Combine(vs, "SDK/v1.1/Bin");
			Directory.CreateDirectory(bin);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResGen.exe"), Path.Combine(bin, "ResGen.exe"), true);
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.1"))
				key.SetValue("InstallDir", Path.Combine(vs, "Common7/IDE/"));
		}

		private static object Load(string packagePath)
		{
			using (RegistryKey packages = Registry.LocalMachine.OpenSubKey(RegistryRoot + @"\Packages"))
				foreach (string name in packages.GetSubKeyNames())
					using (RegistryKey key = packages.OpenSubKey(name))
						if (packagePath.Equals(key.GetValue("CodeBase")))
							return Assembly.LoadFrom(packagePath).CreateInstance((string)key.GetValue("Class"));
			throw new InvalidOperationException("The package is not registered.");
		}

		public Guid GuidOf(string name)
		{
			return (Guid)Package.GetType().Assembly.GetType("LanveNix.VS.GuidList").GetField(name).GetValue(null);
		}

		public void Run(string command)
		{
			if (command == "ToolWindow")
			{
				Guid slot = GuidOf("WindowPersistance");
				int hr = ((IVsPackage)Package).CreateTool(ref slot);
				if (hr < 0)
					Console.WriteLine("CreateTool failed: 0x{0:X8}", hr);
				foreach (WindowFrame frame in Services.UIShell.Frames)
					frame.Show();
			}
			else if (Enum.IsDefined(typeof(VSCommands), command))
				Exec((VSCommands)Enum.Parse(typeof(VSCommands), command));
			else if (GeneratorType(command, Categories) != null)
				foreach (string file in selected)
					RunCustomTool(command, Path.GetFullPath(file));
			else
				Console.WriteLine("Unknown command {0}.", command);
		}

		/// <summary>
		/// As the IDE's menus do: Exec only when QueryStatus says the command is enabled.
		/// </summary>
		public void Exec(VSCommands command)
		{
			Guid cmdSet = GuidOf("LocalizerVsPackageCmdSet");
			OLECMD[] cmds = new OLECMD[1];
			cmds[0].cmdID = (uint)command;
			IOleCommandTarget target = (IOleCommandTarget)Package;
			int hr;
			try
			{
				hr = target.QueryStatus(ref cmdSet, 1, cmds, IntPtr.Zero);
			}
			catch (Exception e)
			{
				Console.WriteLine("QueryStatus of {0} failed: {1}", command, e.Message);
				return;
			}
			if (hr < 0)
				Console.WriteLine("QueryStatus of {0} failed: 0x{1:X8}", command, hr);
			else if ((cmds[0].cmdf & (uint)OLECMDF.OLECMDF_ENABLED) == 0)
				Console.WriteLine("{0} is not enabled.", command);
			else if ((hr = target.Exec(ref cmdSet, (uint)command, 0, IntPtr.Zero, IntPtr.Zero)) < 0)
				Console.WriteLine("Exec of {0} failed: 0x{1:X8}", command, hr);
		}

		/// <summary>
		/// The class whose GUID is the CLSID registered for a custom tool of that name under the
		/// first of the categories that has it.
		/// </summary>
		public static Type GeneratorType(string name, params string[] categories)
		{
			foreach (string category in categories)
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.1\Generators\" + category + @"\" + name))
					if (key != null)
					{
						Guid clsid = new Guid((string)key.GetValue("CLSID"));
						return Array.Find(typeof(LocalizerShell).Assembly.GetTypes(), delegate(Type t) { return t.GUID == clsid; });
					}
			return null;
		}

		/// <summary>
		/// As the IDE does for a file whose Custom Tool property names the tool: the tool is looked
		/// up under the category of the language of the file's project (VB for a .vbproj, else C#),
		/// sited, and its output written beside the file, with the tool's extension.
		/// </summary>
		public void RunCustomTool(string name, string file)
		{
			string project = ProjectOf(file);
			Type type = GeneratorType(name, Categories[project != null && Dte.IsVbProject(project) ? 1 : 0]);
			if (type == null)
			{
				Console.WriteLine("No custom tool {0} for {1}.", name, file);
				return;
			}
			LanveNix.VS.IVsSingleFileGenerator tool = (LanveNix.VS.IVsSingleFileGenerator)Activator.CreateInstance(type);
			((LanveNix.VS.IObjectWithSite)tool).SetSite(Services);
			IntPtr output;
			int size;
			tool.Generate(file, File.ReadAllText(file), DefaultNamespace(project), out output, out size, null);
			byte[] bytes = new byte[size];
			Marshal.Copy(output, bytes, 0, size);
			Marshal.FreeCoTaskMem(output);
			string outFile = Path.ChangeExtension(file, tool.GetDefaultExtension());
			File.WriteAllBytes(outFile, bytes);
			Console.WriteLine("{0}: {1}", type.Name, outFile);
		}

		/// <summary>
		/// The folder of the project that holds the file, else null.
		/// </summary>
		private string ProjectOf(string file)
		{
			foreach (string dir in Dte.ProjectFolders())
				if (file.StartsWith(dir + Path.DirectorySeparatorChar))
					return dir;
			return null;
		}

		/// <summary>
		/// The name of the project folder, else the solution's.
		/// </summary>
		private string DefaultNamespace(string project)
		{
			return project == null ? Dte.SolutionName : Path.GetFileName(project);
		}

		public void Dispose()
		{
			((IVsPackage)Package).Close();
		}

		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: VsHost.exe <solution folder> <command> [selected paths...]");
				return 2;
			}
			string[] selected = new string[args.Length - 2];
			Array.Copy(args, 2, selected, 0, selected.Length);
			Host host = new Host(args[0], selected);
			using (host)
			{
				host.Run(args[1]);
				foreach (WindowFrame frame in host.Services.UIShell.Frames)
					Application.Run(frame.Form);
			}
			Console.Write(host.Dte.Output.Text);
			return 0;
		}
	}
}
