/*
 * Tests the language layer: loading parser providers from the package's config file, parsing C#
 * source into string literals and errors, and the C# scanner's tokens and character reads. CSharp
 * reloads providers from Config and builds a parser with the named ignore options, and Values
 * returns the decoded literal values in source order. Providers live in a static registry, so the
 * class clears it after each test, and other test classes reuse CSharp.
 */
using System;
using System.Collections;
using System.IO;
using LanveNix;
using Xunit;

namespace LanveNix.Tests
{
	public class ParserTests : IDisposable
	{
		/// <summary>
		/// xUnit calls Dispose after every test, so no test inherits providers registered by
		/// another.
		/// </summary>
		public void Dispose()
		{
			Language.UnregisterAllProviders();
		}

		/// <summary>
		/// The languages configuration that the package ships.
		/// </summary>
		public static readonly string Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanveNix.VSPackage.dll.config");

		public static Parser CSharp(params string[] ignored)
		{
			// Clearing first gives every call the same fresh registration, whatever an earlier
			// test left.
			Language.UnregisterAllProviders();
			Language.LoadFromConfig(Config);
			Hashtable options = new Hashtable();
			// Each ignored name becomes a key set to true; names not passed leave those literals
			// in the results.
			foreach (string option in ignored)
				options[option] = true;
			return Language.GetParserProvider(".cs").CreateParser(options);
		}

		static string[] Values(string source, params string[] ignored)
		{
			ParseResult result = CSharp(ignored).Parse("a.cs", new StringReader(source));
			ArrayList values = new ArrayList();
			foreach (StringLiteral s in result.Strings)
				values.Add(s.Value);
			return (string[])values.ToArray(typeof(string));
		}

		[Fact]
		public void ConfiguredProviderParsesFileIntoLiterals()
		{
			string file = Path.Combine(Disk.Folder("a.cs", "class A\n{\n  string s = \"hi\";\n}\n"), "a.cs");
			ParseResult result = CSharp().Parse(file);
			Assert.False(result.HasErrors);
			StringLiteral literal = Assert.Single(result.Strings) as StringLiteral;
			// Column 13 is the zero-based offset of the opening quote: "  string s = " is 13
			// characters.
			Assert.Equal(file + "(3,13): \"hi\"", literal.ToString());
			Assert.Equal("hi", literal.Value);
		}

		[Theory]
		[InlineData("IgnoreConstants", "class A { const string C = \"x\"; string s = \"y\"; }")]
		[InlineData("IgnoreInitializeComponent", "class A { void InitializeComponent() { if (b) { } s = \"x\"; } void B() { s = \"y\"; } }")]
		[InlineData("IgnoreAttributes", "[Obsolete(\"x\")] class A { string s = \"y\"; }")]
		public void EachOptionDropsOnlyItsOwnLiterals(string option, string source)
		{
			Assert.Equal(new string[] { "x", "y" }, Values(source));
			Assert.Equal(new string[] { "y" }, Values(source, option));
		}

		[Fact]
		public void LiteralValuesAreDecoded()
		{
			string source = @"class A { string v = @""a """"q"""" \""; string e = ""\x41\u0042\U00000043\""\'""; char c = '\x44'; char q = '\''; char u = '\u0045'; }";
			Assert.Equal(new string[] { @"a ""q"" \", @"ABC""'", "D", "'", "E" }, Values(source));
		}

		[Fact]
		public void BadLiteralsAreErrorsAtTheirPlace()
		{
			ParseResult result = CSharp().Parse("a.cs", new StringReader("class A {\n string a = \"bad\\q\";\n string b = \"open\n}"));
			Assert.False(result.HasStrings);
			string nl = Environment.NewLine;
			// The unterminated literal is reported at its line's end, column 17 after "open",
			// before the bad escape at its quote; neither yields a string.
			Assert.Equal("a.cs(3,17): Error: Invalid string literal. \" expected." + nl + "a.cs(2,12): Error: Unrecognized escape sequence: \\q." + nl, result.Errors.ToString());
		}

		[Theory]
		[InlineData("class A {\n #region\n #endregion\n public string Name { get { return \"kept\"; } }\n}", "")]
		[InlineData("class A { public string Name { get { return table[\"kept\"]; } } }", "IgnoreAttributes")]
		[InlineData("class A { void M(int x) { if (x > 0) { x = 1; } y = table[\"kept\"]; } }", "IgnoreAttributes")]
		public void LiteralsAfterDirectivesAccessorsAndBlocksAreKept(string source, string option)
		{
			// Regions, accessors, nested blocks and indexers must not hide a later literal, with
			// or without an option set.
			Assert.Equal(new string[] { "kept" }, Values(source, option));
		}

		static Scanner Scanner(string source)
		{
			// CSharpScanner is created by reflection from the parser's assembly, given a file name
			// and a reader.
			return (Scanner)Activator.CreateInstance(CSharp().GetType().Assembly.GetType("LanveNix.CSharp.CSharpScanner"), "a.cs", new StringReader(source));
		}

		[Fact]
		public void ScannerKeepsOperatorsNumbersQualifiedNamesAndDirectivesWhole()
		{
			ArrayList tokens = new ArrayList();
			for (Token token = Scanner("#else\nx /= a.b/2; y=-10L;").Tokenize(); !token.IsEOF; token = token.Next)
				tokens.Add(token.ToString());
			// Compound operators and dotted names stay whole, while a minus before a number is its
			// own operator and the L suffix stays on the number.
			Assert.Equal(new string[] { "Preprocessor #else", "Identifier x", "Operator /=", "Identifier a.b", "Operator /", "IntDigit 2", "Punctuation ;",
				"Identifier y", "Operator =", "Operator -", "IntDigit 10L", "Punctuation ;" }, tokens.ToArray(typeof(string)));
		}

		[Fact]
		public void UnGetOfALineBreakGivesItBack()
		{
			Scanner scanner = Scanner("a\r\nb");
			scanner.GetNext();
			// Ungetting the line break makes the next reads give '\r' and then 'b', with Line at
			// 2, so the pair is counted once.
			scanner.UnGet(scanner.GetNext());
			Assert.Equal('\r', scanner.GetNext());
			Assert.Equal('b', scanner.GetNext());
			Assert.Equal(2, scanner.Line);
		}

		[Fact]
		public void LoadFromConfigRegistersByExtensionInAnyCase()
		{
			CSharp();
			Assert.Equal("C# (C Sharp)", Language.GetParserProvider(".CS").Name);
			Assert.Same(Language.GetParserProvider(".cs"), Language.GetParserProvider(".Cs"));
			string bad = Path.Combine(Disk.Folder("bad.config", "<configuration><languages><languageProvider type=\"No.Such, Nowhere\" fileExtension=\".x\"/></languages></configuration>"), "bad.config");
			// A type that cannot be loaded makes LoadFromConfig throw InvalidOperationException
			// naming it.
			InvalidOperationException e = Assert.Throws<InvalidOperationException>(delegate { Language.LoadFromConfig(bad); });
			Assert.Contains("No.Such, Nowhere", e.Message);
		}
	}
}
