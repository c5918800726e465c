/*
 * Scans one project item through the editor rather than the disk, so the text includes unsaved
 * edits, picking a parser by file extension and firing the file events around the parse.
 */
using System; 
using System.IO;
using System.Collections;
using EnvDTE;

namespace LanveNix.VS.Resource
{
	/// <summary>
	/// Summary description for ItemScanner.
	/// </summary>
	internal class ItemScanner : ResourceScanner
	{
		ProjectItem item;

		public ItemScanner(ProjectItem item, IDictionary options)
		{
			this.item = item;
			this.options = options;
		}

		public override string Name	{ get { return string.Format("item {0}", item.Name);	}}

		public override StringLiteralCollection GetResources()
		{
			// File names on a ProjectItem are indexed from 1; the first one gives the extension
			// that chooses the parser.
			string fileName = item.get_FileNames(1);
			ParserProvider prov = Language.GetParserProvider(Path.GetExtension(fileName));
			if(prov != null)
			{
				StringLiteralCollection cols = new StringLiteralCollection();
				// An item with a document is read from it; one not open in text view is opened,
				// scanned and closed without saving. Unknown extensions return the shared empty
				// collection.
				if(item.Document != null)
					ScannText(item.Document.Object(string.Empty) as TextDocument, fileName, prov, cols);
				else if(item.IsOpen[Constants.vsViewKindTextView] == false)
				{
					// Open file.
					Window w = item.Open(Constants.vsViewKindTextView);
					ScannText(w.Document.Object(string.Empty) as TextDocument, fileName, prov, cols);
					w.Close(vsSaveChanges.vsSaveChangesNo);
				}
				return cols;
			}
			else return StringLiteralCollection.Empty;
		}

		void ScannText(TextDocument text, string fileName, ParserProvider prov, StringLiteralCollection cols)
		{
			if(text != null)
			{
				// Get source file string.
				string source = text.CreateEditPoint(text.StartPoint).GetText(text.EndPoint);

				if(this.OnFileProcessing(fileName))
				{
					Parser p = prov.CreateParser(options);
					ParseResult res = p.Parse(fileName, new StringReader(source));
					OnFileProcessed(fileName, res.Strings, res.Errors);
					cols.AddRange(res.Strings);
				}
			}
		}
	}
}
