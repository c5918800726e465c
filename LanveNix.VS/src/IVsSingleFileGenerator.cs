using System;
using System.Runtime.InteropServices;

namespace LanveNix.VS
{
	/// <summary>
	/// COM interop declaration of the custom tool interface the IDE calls. The GUID and method
	/// order must match the native interface exactly for the vtable to line up.
	/// </summary>
	[Guid("3634494C-492F-4F91-8009-4541234E4E99"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IVsSingleFileGenerator
	{
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDefaultExtension();

		void Generate(
			[MarshalAs(UnmanagedType.LPWStr)] string wszInputFilePath,
			[MarshalAs(UnmanagedType.BStr)] string bstrInputFileContents,
			[MarshalAs(UnmanagedType.LPWStr)] string wszDefaultNamespace,
			out IntPtr pbstrOutputFileContents,
			[MarshalAs(UnmanagedType.U4)] out int pbstrOutputFileContentsSize,
			IVsGeneratorProgress pGenerateProgress);
	}

	/// <summary>
	/// COM interop declaration of the progress sink the IDE hands to a custom tool.
	/// </summary>
	[Guid("BED89B98-6EC9-43CB-B0A8-41D6E2D6669D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IVsGeneratorProgress
	{
	}
}
