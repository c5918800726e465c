/*
 * Tests the custom tools that turn a project item into code or resx text, calling them through
 * IVsSingleFileGenerator as the IDE would and decoding the bytes they return. The resx wrapper's
 * output is compiled with the CodeDom C# compiler together with an embedded resources file, and
 * its members are then called by reflection. The text-to-resx tool finds ResGen.exe through an
 * InstallDir value under VsKey in the local machine registry, which InstallResGen sets before
 * those tests run. Registration tests write and remove generator keys under the same root, and a
 * last test checks the site handling of IObjectWithSite.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using LanveNix.VS;
using LanveNix.VS.CustomTools;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace LanveNix.Tests
{
	public class CustomToolTests
	{
		const string VsKey = @"SOFTWARE\Microsoft\VisualStudio\7.1";
		/// <summary>
		/// Three entries: a dotted name whose value has escaped angle brackets, a format string
		/// with two placeholders, and an Int32 typed value.
		/// </summary>
		const string Resx = "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>"
			+ "<resheader name=\"resmimetype\"><value>text/microsoft-resx</value></resheader>"
			+ "<resheader name=\"version\"><value>2.0</value></resheader>"
			+ "<resheader name=\"reader\"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>"
			+ "<resheader name=\"writer\"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>"
			+ "<data name=\"main.title\" xml:space=\"preserve\"><value>Main &lt;title&gt;</value></data>"
			+ "<data name=\"Greeting\" xml:space=\"preserve\"><value>Hello {0}, you have {1:N0} mails</value></data>"
			+ "<data name=\"Count\" type=\"System.Int32, mscorlib\"><value>42</value></data></root>";

		/// <summary>
		/// Runs the tool as the IDE does and reads the UTF-8 output from task memory.
		/// </summary>
		static string Generate(IVsSingleFileGenerator tool, string file)
		{
			IntPtr output;
			int size;
			// A missing file is passed as empty content; "App" becomes the namespace of the
			// generated type, as App.Strings shows below.
			tool.Generate(file, File.Exists(file) ? File.ReadAllText(file) : "", "App", out output, out size, null);
			byte[] bytes = new byte[size];
			// The output buffer is task memory the caller owns, so size bytes of UTF-8 are copied
			// out before it is freed.
			Marshal.Copy(output, bytes, 0, size);
			Marshal.FreeCoTaskMem(output);
			return Encoding.UTF8.GetString(bytes);
		}

		[Fact]
		public void WrapResxGivesAWrapperThatCompilesAndReturnsEachValue()
		{
			string file = Path.Combine(Disk.Folder("Strings.resx", Resx), "Strings.resx");
			string code = Generate(new WrapResxCSCustomTool(), file);
			// Both language tools must return identical text for the same file.
			Assert.Equal(code, Generate(new WrapResxVbCustomTool(), file));

			// The resources file is named after namespace and file, so once embedded it carries
			// the name the wrapper must find for the value checks to pass.
			string resources = Path.Combine(Path.GetDirectoryName(file), "App.Strings.resources");
			using (ResourceWriter writer = new ResourceWriter(resources))
			using (ResXResourceReader reader = new ResXResourceReader(file))
				foreach (DictionaryEntry entry in reader)
					writer.AddResource((string)entry.Key, entry.Value);
			CompilerParameters parameters = new CompilerParameters();
			parameters.OutputAssembly = Path.ChangeExtension(file, ".dll");
			parameters.EmbeddedResources.Add(resources);
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code);
			Assert.Empty(results.Errors);

			Type wrapper = results.CompiledAssembly.GetType("App.Strings");
			// The dot in main.title becomes an underscore and the markup is decoded; Greeting
			// becomes a method taking its values, where N0 of 3 prints "3"; and the Int32 entry
			// comes back as 42, not as text.
			Assert.Equal("Main <title>", wrapper.GetProperty("main_title").GetValue(null, null));
			Assert.Equal("Hello Ann, you have 3 mails", wrapper.GetMethod("Greeting").Invoke(null, new object[] { "Ann", 3 }));
			Assert.Equal(42, wrapper.GetProperty("Count").GetValue(null, null));
		}

		[Fact]
		public void GenerateFailuresComeBackAsErrorText()
		{
			string dir = Disk.Folder("Bad.resx", "<root><data name=");
			// Failures come back as output beginning with ***ERROR*** and a line break, not as
			// exceptions; a missing file and a truncated resx give different messages.
			Assert.StartsWith("***ERROR***\nResource file not found", Generate(new WrapResxCSCustomTool(), Path.Combine(dir, "Missing.resx")));
			Assert.StartsWith("***ERROR***\nAn error accured while generating code.", Generate(new WrapResxCSCustomTool(), Path.Combine(dir, "Bad.resx")));
			File.WriteAllText(Path.Combine(dir, "Bad.resx"), Resx);
			// The same path with valid content succeeds, and the class is named after the file.
			Assert.Contains("class Bad", Generate(new WrapResxCSCustomTool(), Path.Combine(dir, "Bad.resx")));
		}

		/// <summary>
		/// Points the IDE's InstallDir into a folder of the test's own, with the ResGen.exe
		/// stand-in where TXT2Resx looks when asked.
		/// </summary>
		static string InstallResGen(string vs, bool present)
		{
			// With present false, InstallDir points into the folder without putting anything
			// there, so the returned path names a ResGen.exe that does not exist.
			if (present)
				VsHost.Host.InstallResGen(vs);
			else
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(VsKey))
					key.SetValue("InstallDir", Path.Combine(vs, "Common7/IDE/"));
			return Path.Combine(vs, "SDK/v1.1/Bin/ResGen.exe");
		}

		[Fact]
		public void Txt2ResxTurnsNameValueLinesIntoResx()
		{
			string dir = Disk.Folder("Words.txt", "hello=Hello world\nbye=Good bye\n");
			InstallResGen(dir, true);
			Txt2ResxCustomTool tool = new Txt2ResxCustomTool();
			Assert.Equal(".resx", ((IVsSingleFileGenerator)tool).GetDefaultExtension());
			Hashtable values = new Hashtable();
			using (ResXResourceReader reader = new ResXResourceReader(new StringReader(Generate(tool, Path.Combine(dir, "Words.txt")))))
				foreach (DictionaryEntry entry in reader)
					values[entry.Key] = entry.Value;
			Assert.Equal("Hello world", values["hello"]);
			Assert.Equal("Good bye", values["bye"]);
		}

		[Fact]
		public void Txt2ResxReportsResGenErrorsAndAMissingResGen()
		{
			string dir = Disk.Folder("Bad.txt", "no equals sign\n");
			InstallResGen(dir, true);
			Assert.Contains("Invalid format at line 1", Generate(new Txt2ResxCustomTool(), Path.Combine(dir, "Bad.txt")));

			string missing = InstallResGen(Disk.Folder(), false);
			// With no ResGen the whole output is the error header plus the path that was tried.
			Assert.Equal("***ERROR***\nCan't find ResGen.exe at " + missing + Environment.NewLine, Generate(new Txt2ResxCustomTool(), Path.Combine(dir, "Bad.txt")));
		}

		[Theory]
		[InlineData(typeof(WrapResxCSCustomTool), "WrapResx", true, false)]
		[InlineData(typeof(WrapResxVbCustomTool), "WrapResx", false, true)]
		[InlineData(typeof(Txt2ResxCustomTool), "TXT2Resx", true, true)]
		public void RegisterClassWritesTheGeneratorKeysOfItsCategories(Type type, string name, bool csharp, bool vb)
		{
			// The first key follows the csharp flag and the second the vb flag, as the bool array
			// comparison shows; both are deleted first, without failing when absent, so earlier
			// runs leave nothing behind.
			string[] keys = { VsKey + @"\Generators\{fae04ec1-301f-11d3-bf4b-00c04f79efbc}\" + name, VsKey + @"\Generators\{164b10b9-b200-11d0-8c61-00a0c91e29d5}\" + name };
			foreach (string key in keys)
				Registry.LocalMachine.DeleteSubKeyTree(key, false);
			object[] args = { type };
			type.GetMethod("RegisterClass").Invoke(null, args);
			Assert.Equal(new bool[] { csharp, vb }, Array.ConvertAll(keys, delegate(string key) { return Registry.LocalMachine.OpenSubKey(key) != null; }));
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keys[csharp ? 0 : 1]))
			{
				// The key's default value is the tool's Description, CLSID is the type's GUID as
				// text, and GeneratesDesignTimeSource is 0.
				Assert.Equal(((BaseCodeGenerator)Activator.CreateInstance(type)).Description, key.GetValue(""));
				Assert.Equal(type.GUID, new Guid((string)key.GetValue("CLSID")));
				Assert.Equal(0, key.GetValue("GeneratesDesignTimeSource"));
			}
			type.GetMethod("UnregisterClass").Invoke(null, args);
			// Unregistering leaves neither key, including the one never written.
			Assert.Equal(new bool[] { false, false }, Array.ConvertAll(keys, delegate(string key) { return Registry.LocalMachine.OpenSubKey(key) != null; }));
		}

		[Fact]
		public void GetSiteGivesTheSitesInterfacePointer()
		{
			IObjectWithSite tool = new WrapResxCSCustomTool();
			Guid iunknown = new Guid("00000000-0000-0000-C000-000000000046");
			IntPtr slot = Marshal.AllocCoTaskMem(IntPtr.Size);
			try
			{
				// With no site set, GetSite throws a COMException with this code, and a zero
				// output slot also throws.
				COMException none = Assert.Throws<COMException>(delegate { tool.GetSite(ref iunknown, slot); });
				Assert.Equal(unchecked((int)0x80004005), none.ErrorCode);
				Assert.ThrowsAny<Exception>(delegate { tool.GetSite(ref iunknown, IntPtr.Zero); });

				object site = new object();
				tool.SetSite(site);
				tool.GetSite(ref iunknown, slot);
				// GetIUnknownForObject gives the same IUnknown pointer GetSite wrote and adds a
				// reference, which Release balances.
				IntPtr expected = Marshal.GetIUnknownForObject(site);
				Assert.Equal(expected, Marshal.ReadIntPtr(slot));
				Marshal.Release(expected);
			}
			finally
			{
				Marshal.FreeCoTaskMem(slot);
			}
		}
	}
}
