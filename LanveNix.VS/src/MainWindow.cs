/*
 * Wraps an existing window handle in a NativeWindow so it can be used as an IWin32Window.
 */
using System;
using System.Windows.Forms;

namespace LanveNix.VS
{
	class MainWindow : NativeWindow, IWin32Window
	{
		public MainWindow(IntPtr handle)
		{
			base.AssignHandle(handle);
		}

		IntPtr IWin32Window.Handle{get{return this.Handle; }}
	}
}
