using System;
using System.Text;
using System.Runtime.InteropServices;
using EnvDTE;

namespace LanveNix.VS
{
	/// <summary>
	/// Base for custom tools: turns a generator's string output into the UTF-8 buffer handed back
	/// through IVsSingleFileGenerator.
	/// </summary>
	public abstract class BaseCodeGenerator : IVsSingleFileGenerator, IObjectWithSite
	{
		/// <summary>
		/// Name of custom tool.
		/// </summary>
		public abstract string Name { get;}

		/// <summary>
		/// Description of custom tool.
		/// </summary>
		public abstract string Description { get;}

		/// <summary>
		/// Get default extension for generated file.
		/// </summary>
		public abstract string DefaultExtension { get; }


		string IVsSingleFileGenerator.GetDefaultExtension()
		{
			return DefaultExtension;
		}

		void IVsSingleFileGenerator.Generate(string wszInputFilePath, string bstrInputFileContents, string wszDefaultNamespace, out IntPtr pbstrOutputFileContents, out int pbstrOutputFileContentsSize, IVsGeneratorProgress pGenerateProgress)
		{
			// Out parameters are set first so they hold zero values if an exception escapes below.
			pbstrOutputFileContents = new IntPtr();
			pbstrOutputFileContentsSize = 0;

			if (bstrInputFileContents == null)
				throw new ArgumentNullException();

			// Kept in a field because GenerateCode reads it through DefaultNamespace rather than
			// taking it as a parameter.
			defaultNamespace = wszDefaultNamespace.Trim();
			byte[] bytes = GenerateCode(wszInputFilePath, bstrInputFileContents);
			int fileSize = bytes.Length;

			// The buffer comes from the COM task allocator, so the caller frees it with the
			// matching COM call, not the GC.
			IntPtr rgbBytes = Marshal.AllocCoTaskMem(fileSize);
			pbstrOutputFileContents = rgbBytes;
			pbstrOutputFileContentsSize = fileSize;
			Marshal.Copy(bytes, 0, rgbBytes, fileSize);
		}

		private string defaultNamespace = string.Empty;
		
		public string DefaultNamespace
		{
			get{ return defaultNamespace; }
		}

		/// <summary>
		/// Never throws for generator errors: a failure is written into the output file as text
		/// starting with ***ERROR***.
		/// </summary>
		public byte[] GenerateCode(string fileName, string fileContents)
		{
			string codeFileContent = string.Empty;
			try
			{
				codeFileContent = Generate(fileName, fileContents, DefaultNamespace);
			}
			catch(Exception ex)
			{
				codeFileContent = "***ERROR***\n" + PrintException(ex);
			}
			return UTF8Encoding.UTF8.GetBytes(codeFileContent);
		}

		protected abstract string Generate(string fileName, string source, string defaultNamespace);

		public static string PrintException(Exception ex)
		{
			Throw.IsNull(ex, "ex");

			// Capacity is only a guess from the outer message; the builder grows as inner messages
			// are appended.
			StringBuilder sb = new StringBuilder(ex.Message.Length * 4);
			// Walks the whole InnerException chain, one message per line, outermost first.
			while(ex != null)
			{
				sb.Append(ex.Message);
				sb.Append(Environment.NewLine);
				ex = ex.InnerException;
			}

			return sb.ToString();
		}



		#region IObjectWithSite Members

        private object site = null;
        protected object Site
        {
            get { return site; }
            set { site = value; }
        }

        void IObjectWithSite.SetSite(object pUnkSite)
        {
            site = pUnkSite;
        }

	    void IObjectWithSite.GetSite(ref Guid riid, IntPtr ppvSite) 
		{
			// A null out pointer is rejected before anything is written through it.
			if (ppvSite == IntPtr.Zero)
				Marshal.ThrowExceptionForHR(unchecked((int)0x80000005));	// Bad arguments

			// This next call will clear out the pointer at ppvSite to IntPtr.Zero
			Marshal.WriteIntPtr(ppvSite, IntPtr.Zero);	// no site yet, or at least not one we know how to use

			// The out pointer is already zeroed, so the caller sees null when this throws.
			if (this.Site == null)
				Marshal.ThrowExceptionForHR(unchecked((int)0x80004005));	// no site object!

			// Now try to QI the site's IUnknown for the requested interface
			IntPtr pUnkSite = Marshal.GetIUnknownForObject(site);

			IntPtr pSiteInterface = IntPtr.Zero;
			int hr = Marshal.QueryInterface(pUnkSite, ref riid, out pSiteInterface);
			// The IUnknown from GetIUnknownForObject holds a reference, released here whether or
			// not the query succeeded.
			Marshal.Release(pUnkSite);	// Release regardless of the result of the query interface
			// Bail if query interface failed or the resulting pointer was null
			if (hr < 0 || pSiteInterface == IntPtr.Zero)
				Marshal.ThrowExceptionForHR(unchecked((int)0x80000004));
			// We now have the interface we want.  Write it into the return value
			Marshal.WriteIntPtr(ppvSite, pSiteInterface);
		}
		#endregion
	}

}
