/*
 * Registers and unregisters custom tools under the Visual Studio 7.1 Generators key in HKLM, one
 * subkey per language category GUID and tool name, pointing Visual Studio at the tool's COM class.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace LanveNix.VS
{
	/// <summary>
	/// This class handle code generation for Visual Studio 2003.
	/// </summary>
	public abstract class Vs2003Generator : BaseCodeGenerator
	{
		#region Constants

		public const string Version = "7.1";

		#endregion
		
		#region Fields

		public static Guid CSharpCategoryGuid = new Guid("{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}");
		public static Guid VBCategoryGuid = new Guid("{164B10B9-B200-11D0-8C61-00A0C91E29D5}");

		#endregion

		#region Methods

		protected static string GetRegRootKey(Guid categoryGuid, string name)
		{
			// For the C# category and tool WrapResx this gives
			// SOFTWARE\Microsoft\VisualStudio\7.1\Generators\{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}\WrapResx.
			return string.Format(@"SOFTWARE\Microsoft\VisualStudio\{0}\Generators\{1}\{2}", Version, categoryGuid.ToString("B"), name);
		}

		protected static void RegisterCustomTool(Guid categoryGuid, BaseCodeGenerator tool)
		{
			Throw.IsNull(tool, "tool");

			Type type = tool.GetType();
			// A tool class without a GuidAttribute is not registered at all, since there is no
			// CLSID to write.
			GuidAttribute customToolGuid = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute));
			if (customToolGuid != null)
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(GetRegRootKey(categoryGuid, tool.Name)))
				{
					key.SetValue("", tool.Description);
					key.SetValue("CLSID", "{" + customToolGuid.Value + "}");
					key.SetValue("GeneratesDesignTimeSource", 0);
				}
			}
		}

		protected static void UnregisterCustomTool(Guid categoryGuid, BaseCodeGenerator tool)
		{
			Throw.IsNull(tool, "tool");

			// Passing false makes deleting an absent key a no-op instead of an error.
			Registry.LocalMachine.DeleteSubKey(GetRegRootKey(categoryGuid, tool.Name), false);
		}

		#endregion
	}
}
