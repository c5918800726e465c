/*
 * Describes one language: its display name, the file extension it handles and a wildcard search
 * pattern built from that extension. It also acts as the factory for that language's parsers, and
 * Language registers instances under FileExtension.
 */
using System.Collections;

namespace LanveNix
{
        public abstract class ParserProvider
        {
                /// <summary>
                /// Both arguments must be non-empty. The extension is used as given: ".txt" gives
                /// the pattern "*.txt", while "txt" gives "*txt".
                /// </summary>
                protected ParserProvider(string name, string fileExtension)
                {
                        Throw.IsNullOrEmpty(name, "name");
                        Throw.IsNullOrEmpty(fileExtension, "fileExtension");

                        this.name = name;
                        this.fileExtension = fileExtension;
                        this.searchPattern = string.Format(SearchFormat,fileExtension);
                }

                public string Name          { get { return this.name; } }
                public string FileExtension { get { return this.fileExtension; } }
                public string SearchPattern { get { return this.searchPattern; } }

                public abstract Parser CreateParser(IDictionary options);

                /// <summary>
                /// For name "Sample" and extension ".txt" this returns "Sample (*.txt).".
                /// </summary>
                public override string ToString()
                {
                        return string.Format(ProviderName, Name, SearchPattern);
                }

                private string fileExtension;
                private string name;
                private string searchPattern;

                private const string SearchFormat = "*{0}";
                private const string ProviderName = "{0} ({1}).";
        }
}
