/*
 * Wrapper generator whose .cs extension makes GetLanguage pass cs to ClassWriter, the one language
 * it gives a class path; registered only in the C# category.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace LanveNix.VS.CustomTools
{
    [GuidAttribute("330E2638-F27F-47a0-A3E1-E412C44B43C7")]
    public class WrapResxCSCustomTool : WrapResxCustomTool
	{
		public override string DefaultExtension
		{
			get{ return ".cs"; }
		}

		[ComRegisterFunction()]
        public static void RegisterClass(Type t)
		{
			Vs2003Generator.RegisterCustomTool(Vs2003Generator.CSharpCategoryGuid, new WrapResxCSCustomTool());
		}

		[ComUnregisterFunction()]
        public static void UnregisterClass(Type t)
		{
			Vs2003Generator.UnregisterCustomTool(Vs2003Generator.CSharpCategoryGuid, new WrapResxCSCustomTool());
		}
	}
}
