// Stand-in for the regpkg registration tool of the Visual Studio .NET 2003 package SDK
// (Microsoft.VisualStudio.VSIP.Tool.RegTool), which no registry serves. It writes and removes the
// Packages\{GUID} key of each package class in an assembly under HKEY_LOCAL_MACHINE\root.
using System;
using System.Reflection;
using Microsoft.Win32;
using Microsoft.VisualStudio.VSIP.Helper;

namespace Microsoft.VisualStudio.VSIP.Tool.RegTool
{
	public enum RegistrationMethod
	{
		Assembly,
		CodeBase
	}

	public sealed class RegPkg
	{
		private RegPkg() { }

		public static void Register(string assemblyPath, string root, RegistrationMethod method)
		{
			Assembly assembly = Assembly.LoadFrom(assemblyPath);
			foreach (Type type in PackageTypes(assembly))
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PackageKey(root, type)))
				{
					key.SetValue("", type.FullName);
					key.SetValue("Class", type.FullName);
					if (method == RegistrationMethod.CodeBase)
						key.SetValue("CodeBase", new Uri(assembly.CodeBase).LocalPath);
					else
						key.SetValue("Assembly", assembly.FullName);
				}
			}
		}

		public static void Unregister(string assemblyPath, string root, RegistrationMethod method)
		{
			foreach (Type type in PackageTypes(Assembly.LoadFrom(assemblyPath)))
				Registry.LocalMachine.DeleteSubKeyTree(PackageKey(root, type), false);
		}

		private static string PackageKey(string root, Type type)
		{
			return root + @"\Packages\" + type.GUID.ToString("B");
		}

		private static Type[] PackageTypes(Assembly assembly)
		{
			return Array.FindAll(assembly.GetTypes(), delegate(Type t) { return !t.IsAbstract && typeof(Package).IsAssignableFrom(t); });
		}
	}
}
