/*
 * Plugs the C# parser into the framework: it gives ParserProvider the language name and a file
 * extension, .cs by default, and each CreateParser call builds a new CSharpParser from the
 * caller's options.
 */
using System.Collections;


namespace LanveNix.CSharp
{
    public class CSharpParserProvider : ParserProvider
    {

        private const string Extension = ".cs";

        private const string LanguageName = "C# (C Sharp)";

        #region constructor
        public CSharpParserProvider() : this(Extension)
        {
        }

        public CSharpParserProvider(string fileExtension) : base(LanguageName, fileExtension)
        {
        }
        #endregion

        #region CreateParser method
        public override Parser CreateParser(IDictionary options)
        {
            return new CSharpParser(options);
        }
        #endregion
    }//Class
}
