// Stand-in for NativeMethods, VSConstants and OleErrorCodes of the Visual Studio .NET 2003 package
// SDK (Microsoft.VisualStudio.VSIP), which no registry serves. There is no user32 here, so
// SetParent works on Windows Forms handles.
using System;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.VSIP
{
	public sealed class NativeMethods
	{
		private NativeMethods() { }

		public static bool Failed(int hr) { return hr < 0; }
		public static bool Succeeded(int hr) { return hr >= 0; }

		/// <summary>
		/// Makes the control behind hWndChild a child of the control behind hWndParent and
		/// returns the old parent's handle.
		/// </summary>
		public static IntPtr SetParent(IntPtr hWndChild, IntPtr hWndParent)
		{
			Control child = Control.FromHandle(hWndChild);
			if (child == null)
				return IntPtr.Zero;
			IntPtr old = child.Parent == null ? IntPtr.Zero : child.Parent.Handle;
			child.Parent = Control.FromHandle(hWndParent);
			return old;
		}
	}

	public sealed class VSConstants
	{
		private VSConstants() { }

		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
		public const int E_FAIL = unchecked((int)0x80004005);
	}

	public enum OleErrorCodes
	{
		OLECMDERR_E_NOTSUPPORTED = unchecked((int)0x80040100),
		OLECMDERR_E_UNKNOWNGROUP = unchecked((int)0x80040104)
	}
}
