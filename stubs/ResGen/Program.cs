// Stand-in for the .NET Framework SDK's ResGen.exe, which the TXT2Resx custom tool runs. It hands
// on to Mono's resgen.exe, which does the work, and writes that tool's error text to standard
// error, where the SDK's tool writes it.
using System;
using System.Diagnostics;
using System.IO;

class Program
{
	static int Main(string[] args)
	{
		ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "resgen.exe"));
		psi.Arguments = "\"" + string.Join("\" \"", args) + "\"";
		psi.UseShellExecute = false;
		psi.RedirectStandardOutput = true;
		using (Process resgen = Process.Start(psi))
		{
			string text = resgen.StandardOutput.ReadToEnd();
			resgen.WaitForExit();
			(resgen.ExitCode == 0 ? Console.Out : Console.Error).Write(text);
			return resgen.ExitCode;
		}
	}
}
