/*
 * Wrapper generator with a .vb extension, so ClassWriter receives the language vb and still loads
 * its single embedded stylesheet; registered only in the VB category.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace LanveNix.VS.CustomTools
{
    [GuidAttribute("5411D89E-8704-4893-BFEF-81FCBEDE77B3")]
    public class WrapResxVbCustomTool : WrapResxCustomTool
	{
		public override string DefaultExtension
		{
			get{ return ".vb"; }
		}

		[ComRegisterFunction()]
        public static void RegisterClass(Type t)
		{
			Vs2003Generator.RegisterCustomTool(Vs2003Generator.VBCategoryGuid, new WrapResxVbCustomTool());
		}

		[ComUnregisterFunction()]
        public static void UnregisterClass(Type t)
		{
			Vs2003Generator.UnregisterCustomTool(Vs2003Generator.VBCategoryGuid, new WrapResxVbCustomTool());
		}
	}
}
