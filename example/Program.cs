// Example of the LanveNix library: loads the language providers from a configuration file, parses
// the files it is given, and prints each string literal and its value, then each error.
// Usage: mono LanveNix.Example.exe <languages configuration> <file>...
using System;
using System.Collections;
using System.IO;
using LanveNix;

class Program
{
	static int Main(string[] args)
	{
		if (args.Length < 2)
		{
			Console.Error.WriteLine("usage: LanveNix.Example.exe <languages configuration> <file>...");
			return 2;
		}
		Language.LoadFromConfig(args[0]);
		for (int i = 1; i < args.Length; i++)
		{
			ParserProvider provider = Language.GetParserProvider(Path.GetExtension(args[i]));
			if (provider == null)
			{
				Console.WriteLine("{0}: no language provider for this file.", args[i]);
				continue;
			}
			ParseResult result = provider.CreateParser(new Hashtable()).Parse(args[i]);
			foreach (StringLiteral literal in result.Strings)
				Console.WriteLine("{0} = {1}", literal, literal.Value);
			foreach (Error error in result.Errors)
				Console.WriteLine(error);
		}
		return 0;
	}
}
