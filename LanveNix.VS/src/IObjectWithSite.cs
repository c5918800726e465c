/*
 * Declares the COM IObjectWithSite interface for managed code as IUnknown-based, with the site
 * passed as a raw IUnknown.
 */
using System;
using System.Runtime.InteropServices;

namespace LanveNix.VS
{
	[Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)] 
	public interface IObjectWithSite 
	{ 
		void SetSite( 
			[In, MarshalAs(UnmanagedType.IUnknown)] 
			object pUnkSite); 

		void GetSite( 
			[In] ref Guid riid, 
			[Out] IntPtr ppvSite); 
	}
}
