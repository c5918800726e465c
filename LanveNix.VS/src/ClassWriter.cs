/*
 * Turns one resource file into source code in two passes: its entries are written into an
 * intermediate XML document, and an XSLT stylesheet embedded in this assembly is applied to that
 * document. The constructor stores namespace and language and calls Init, which derives class
 * name, directory and class path and opens the matching resource reader. Generate loads the
 * stylesheet and calls GetResourceXml, which drains and disposes that reader through WriteXml, so
 * each instance yields its output once.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing.Design;
using System.Xml.Xsl;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Resources;
using System.Xml;

using Microsoft.CSharp;

namespace LanveNix.VS
{
	/// <summary>
	/// Handles translation from selected XML, RESX or RESOURCES file to source working translations
	/// with the stylesheets.
	/// </summary>
	class ClassWriter
	{
		#region Constants

		/// <summary>
		/// Element and attribute names of the intermediate XML; FILE_NAME and RESOURCE_NAME share
		/// the value name but sit on different elements.
		/// </summary>
		private const string ROOT = "root", 
			FILE = "file",
			FILE_NAME = "name",
			FILE_NAMESPACE = "namespace",
			FILE_FULLNAME = "fullname",
			RESOURCES = "resources",
			RESOURCE = "resource",
			RESOURCE_NAME = "name",
			RESOURCE_CONST = "uppername",
			RESOURCE_TYPE = "type",
			RESOURCE_SAFENAME = "safename";

		private const string CSHARP = "LanveNix.VS.CustomTools.ResourceWrapper.CSharpWrapper.xslt" ;
		private const string CSHARP_EXT = ".cs";

		#endregion

		#region Fields

		string _className;
		string _namespace;
		string _language;
		string _classPath;
		string _directory;
		IResourceReader _resourceReader;
		/// <summary>
		/// Matches composite-format placeholders such as {0} or {1:N2}; ProcessStringFormat counts
		/// the matches, not the indexes inside them.
		/// </summary>
		Regex formatRegex = new Regex(@"{\d+:?[^}]*}", RegexOptions.Compiled | RegexOptions.Multiline);
		/// <summary>
		/// Maps runtime types of resource values to C# type names for the type attribute.
		/// </summary>
		ICodeGenerator csharpGenerator = new CSharpCodeProvider().CreateGenerator();

		#endregion

		#region Constructor

		public ClassWriter(string resourcefilepath , string language, string nspace)
		{
			_namespace = nspace;
			_language = language;
			Init(resourcefilepath);
		}

		#endregion

		#region Properties

		public string ClassName
		{
			get { return _className; }
			set { _className = value; }
		}

		public string Language
		{
			get { return _language; }
			set { _language = value; }
		}

		public string Namespace
		{
			get { return _namespace; }
			set { _namespace = value; }
		}

		public string ClassPath
		{
			get
			{
				return _classPath;
			}
			set
			{
				_classPath = value;
			}
		}

		#endregion

		#region Methods

		public string Generate()
		{
			MemoryStream ms = new MemoryStream(0x10000);
			XslTransform transform = new XslTransform();
			// The stylesheet is loaded with this assembly's evidence as its security context.
			transform.Load(GetStylesheet(), null, typeof(ClassWriter).Assembly.Evidence);
			transform.Transform(GetResourceXml(), null, ms, null);
			ms.Flush();
			// Rewinds the written output so the reader starts at its first byte.
			ms.Seek(0, SeekOrigin.Begin);
			using (StreamReader sr = new StreamReader(ms, UTF8Encoding.UTF8, false))
			{
				return sr.ReadToEnd();
			}
		}

		void Init(string resourcefilepath)
		{
			string ext = Path.GetExtension(resourcefilepath);
			_className = Path.GetFileNameWithoutExtension(resourcefilepath);
			_directory = Path.GetDirectoryName(resourcefilepath);
			_resourceReader = null;
			//Set class path
			SetClassPath();
			if (File.Exists(resourcefilepath) == false)
				throw new FileNotFoundException("Resource file not found", resourcefilepath);

			// Both .xml and .resx go through the ResX reader over a UTF-8 stream, binary
			// .resources use ResourceReader, and any other extension leaves the reader null.
			if (string.Compare(ext.ToLower(), ".xml", true) == 0 ||
				string.Compare(ext.ToLower(), ".resx", true) == 0)
			{
				_resourceReader = new ResXResourceReader(new StreamReader(resourcefilepath, UTF8Encoding.UTF8));
			}
			else if(string.Compare(ext, ".resources", true) == 0)
			{
				_resourceReader = new ResourceReader(resourcefilepath);
			}
		}

		void WriteXml(XmlTextWriter writer)
		{
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement(ROOT);
			writer.WriteStartElement(FILE);
			// Dots become underscores before XML name encoding, so My.Strings.resx gives name
			// My_Strings, while fullname keeps the dots, giving App.My.Strings under namespace
			// App.
			writer.WriteAttributeString(FILE_NAME, XmlConvert.EncodeName(_className.Replace(".", "_")));
			writer.WriteAttributeString(FILE_NAMESPACE, _namespace);
			if (_namespace.Length > 0)
				writer.WriteAttributeString(FILE_FULLNAME, _namespace + "." + _className);
			else
				writer.WriteAttributeString(FILE_FULLNAME, _className);
			writer.WriteEndElement();
			writer.WriteStartElement(RESOURCES);
			
			foreach (DictionaryEntry de in _resourceReader) 
			{
				string name = (string)de.Key;
				object resvalue = de.Value;
				// The type name comes from the value's runtime type, so a System.String value
				// yields the keyword string that the check below compares against.
				string restype = csharpGenerator.GetTypeOutput(new CodeTypeReference(resvalue.GetType()));

				writer.WriteStartElement(RESOURCE);
				writer.WriteAttributeString(RESOURCE_NAME, name);
				// For key Err.Title this writes uppername ERR_TITLE and safename Err_Title.
				writer.WriteAttributeString(RESOURCE_CONST, XmlConvert.EncodeName(name.ToUpper().Replace(".", "_")));
				writer.WriteAttributeString(RESOURCE_TYPE, restype);
				writer.WriteAttributeString(RESOURCE_SAFENAME, XmlConvert.EncodeName(name.Replace(".", "_")));
				// Only string entries get a desc element with their text and argument elements for
				// their placeholders.
				if (restype == "string")
				{
					string value = resvalue.ToString();
					writer.WriteElementString("desc", HtmlEncode(value));
					ProcessStringFormat(writer, value);
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}

		/// <summary>
		/// Writes arg0, arg1 and so on, one per match: Hello {0}, you owe {1:C} gives two argument
		/// elements, and a repeated {0} counts twice.
		/// </summary>
		void ProcessStringFormat(XmlTextWriter wr, string value)
		{
			int n = 0;
			System.Collections.IEnumerator e = formatRegex.Matches(value).GetEnumerator();
			while (e.MoveNext())
				wr.WriteElementString("argument", string.Format("arg{0}", n++));
		}

		XmlReader GetStylesheet()
		{
			Stream res = typeof(ClassWriter).Assembly.GetManifestResourceStream(CSHARP);
			return new XmlTextReader(res);
		}

		System.Xml.XPath.XPathNavigator GetResourceXml()
		{
			MemoryStream ms = new MemoryStream();
			// The reader is read once, here, and closed with the resource file it holds open.
			using (_resourceReader)
				WriteXml(new XmlTextWriter(ms, UTF8Encoding.UTF8));
			// Rewinds the written XML so XPathDocument parses it from the start.
			ms.Seek(0, SeekOrigin.Begin);
			return new System.Xml.XPath.XPathDocument(ms).CreateNavigator();
		}

		/// <summary>
		/// Escapes markup characters as entities and turns CR, LF and tab into backslash sequences,
		/// so a&lt;b gives a&amp;lt;b; WriteElementString escapes this text again, so the
		/// stylesheet reads the entity text itself.
		/// </summary>
		public string HtmlEncode(string value)
		{
			StringBuilder stringBuilder = new StringBuilder(value.Length);
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];
				switch (c)
				{
					case '"':
						stringBuilder.Append("&quot;");
						break;
					case '\'':
						stringBuilder.Append("&apos;");
						break;
					case '&':
						stringBuilder.Append("&amp;");
						break;
					case '<':
						stringBuilder.Append("&lt;");
						break;
					case '>':
						stringBuilder.Append("&gt;");
						break;
					case '\r':
						stringBuilder.Append("\\r");
						break;
					case '\n':
						stringBuilder.Append("\\n");
						break;
					case '\t':
						stringBuilder.Append("\\t");
						break;
					default:
						stringBuilder.Append(c);
						break;
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Only language cs sets a path, the resource file's directory plus class name plus .cs;
		/// other languages leave _classPath unset.
		/// </summary>
		void SetClassPath()
		{
			switch (_language.ToLower())
			{
				case "cs":
					_classPath = Path.Combine(_directory, _className + CSHARP_EXT);
					break;
			}
		}

		#endregion
	}
}
