/*
 * Parses one file with the parser registered for its extension and reports it through the base
 * class's processing hooks.
 */
using System;
using System.IO;
using System.Collections;

using LanveNix;

namespace LanveNix.VS
{
	public class FileScanner : ResourceScanner
	{
		private string fileName;

		public FileScanner(string fileName)
		{
			this.fileName = fileName;
		}

		public FileScanner(string fileName, IDictionary options) : this(fileName)
		{
			this.options = options;
		}

		public string FileName { get{return this.fileName;}}

		public override string Name { get{return String.Format("file {0}", this.FileName);}}

		/// <summary>
		/// Returns the shared empty collection when no provider matches the extension or
		/// OnFileProcessing returns false; otherwise OnFileProcessed receives the strings and
		/// errors before the strings are returned.
		/// </summary>
		public override StringLiteralCollection GetResources()
		{
			ParserProvider provider = Language.GetParserProvider(Path.GetExtension(fileName));
			if(provider !=null)
			{				
				Parser parser = provider.CreateParser(options);
				if(OnFileProcessing(fileName))
				{
					ParseResult r = parser.Parse(fileName);
					OnFileProcessed(fileName, r.Strings, r.Errors);
					return r.Strings;
				}				
			}
			return StringLiteralCollection.Empty;
		}
	}
}
