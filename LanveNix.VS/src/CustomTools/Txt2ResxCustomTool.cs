/*
 * Custom tool that converts the input file to .resx text by running ResGen.exe from an SDK folder
 * found relative to the Visual Studio 7.1 install directory, writing into a temporary file and
 * returning its contents. Anything ResGen writes to standard error is returned in place of the
 * resource text. The COM registration functions register one instance under both the C# and the VB
 * generator categories.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace LanveNix.VS.CustomTools
{
    [GuidAttribute("3573BFCC-0B51-47a2-9AFC-CF629919F20D")]
    public class Txt2ResxCustomTool : Vs2003Generator
	{
		private const string S_Name = "TXT2Resx";
		private const string S_Description = "DT Localizer TXT 2 Resx converter";
		private const string S_DefaultExtension = ".resx";

		public override string Name
		{
			get{ return S_Name; }
		}

		public override string Description
		{
			get{ return S_Description; }
		}

		public override string DefaultExtension
		{
			get{ return S_DefaultExtension; }
		}
		
		protected override string Generate(string fileName, string source, string defaultNamespace)
		{
			string strRetVal = string.Empty;
			string strTempResourceFile = null;

			try
			{
				string strResGenExePath = string.Empty;
				using (RegistryKey kDevenv = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\7.1"))
				{
					if (kDevenv != null)
						strResGenExePath = (string) kDevenv.GetValue("InstallDir");
				}

				// The path climbs two levels from InstallDir; if the registry key is absent the
				// path stays empty and resolves against the current directory.
				strResGenExePath = Path.GetFullPath(Path.Combine(strResGenExePath, @"..\..\SDK\v1.1\Bin\ResGen.exe"));
				if (!File.Exists(strResGenExePath))
					throw new ApplicationException("Can't find ResGen.exe at " + strResGenExePath);

				// Create a temporary file name to generate rsource file into.
				strTempResourceFile = Path.ChangeExtension(Path.GetTempFileName(), "resx");

				ProcessStartInfo psi = new ProcessStartInfo();
				psi.FileName = strResGenExePath;
				// Both paths are quoted so paths with spaces stay single arguments.
				psi.Arguments = string.Format("\"{0}\" \"{1}\"", fileName, strTempResourceFile);
				psi.CreateNoWindow = true;
				psi.RedirectStandardError = true;
				psi.RedirectStandardInput = true;
				psi.RedirectStandardOutput = true;
				psi.UseShellExecute = false;

				// Standard output is drained in the background and standard error read before the
				// wait, so a full pipe never blocks the child.
				using (Process p = Process.Start(psi))
				{
					p.BeginOutputReadLine();
					string stderr = p.StandardError.ReadToEnd();
					p.WaitForExit();
					// Error text becomes the generated content; the finally block still removes
					// the temporary files.
					if (stderr.Length > 0)
						return stderr;
				}

				strRetVal = ReadToEnd(strTempResourceFile);
			}
			finally
			{
				// Runs on success, error return and exception alike. The empty .tmp file that
				// GetTempFileName made goes too.
				if (strTempResourceFile != null)
				{
					File.Delete(strTempResourceFile);
					File.Delete(Path.ChangeExtension(strTempResourceFile, "tmp"));
				}
			}
			
			return strRetVal;
		}

		/// <summary>
		/// Reads the file as UTF-8 without byte-order-mark detection.
		/// </summary>
		protected static string ReadToEnd(string fileName)
		{
			using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8, false))
			{
				return sr.ReadToEnd();
			}
		}

		#region ComRegister

		/// <summary>
		/// Called when the assembly is registered for COM; the instance only supplies Name,
		/// Description and the class GUID.
		/// </summary>
		[ComRegisterFunction()]
        public static void RegisterClass(Type t)
		{
			Txt2ResxCustomTool tool = new Txt2ResxCustomTool();
			Vs2003Generator.RegisterCustomTool(Vs2003Generator.CSharpCategoryGuid, tool);
			Vs2003Generator.RegisterCustomTool(Vs2003Generator.VBCategoryGuid, tool);
		}

		[ComUnregisterFunction()]
        public static void UnregisterClass(Type t)
		{
			Txt2ResxCustomTool tool = new Txt2ResxCustomTool();
			Vs2003Generator.UnregisterCustomTool(Vs2003Generator.CSharpCategoryGuid, tool);
			Vs2003Generator.UnregisterCustomTool(Vs2003Generator.VBCategoryGuid, tool);
		}

		#endregion
	}
}
