/*
 * Shared base of the resx wrapper tools: it hands the input file path, a language derived from the
 * subclass's DefaultExtension and the default namespace to ClassWriter and returns the generated
 * text, wrapping any failure in an InvalidOperationException that GenerateCode turns into error
 * text.
 */
using System;

namespace LanveNix.VS
{
	/// <summary>
	/// Summary description for WrapResxCustomTool.
	/// </summary>
	public abstract class WrapResxCustomTool : Vs2003Generator
	{
		private const string S_Name = "WrapResx";
		private const string S_Description = "Generate wrapper for resx file.";

		public override string Name
		{
			get{ return S_Name; }
		}

		public override string Description
		{
			get{ return S_Description; }
		}

		protected override string Generate(string fileName, string source, string defaultNamespace)
		{
			ClassWriter writer = new ClassWriter(fileName, GetLanguage(DefaultExtension), defaultNamespace);
			try
			{
				return writer.Generate();
			}
			catch(Exception ex)
			{
				throw new InvalidOperationException("An error accured while generating code.", ex);
			}
		}

		private string GetLanguage(string defaultExtension)
		{
			Throw.IsNullOrEmpty(defaultExtension, "defaultExtension");

			// Strips one leading dot, so .cs gives cs.
			if(defaultExtension.StartsWith("."))
				return defaultExtension.Remove(0, 1);
			else
				return defaultExtension;
		}
	}
}
