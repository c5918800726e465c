/*
 * Bundles what one parse produced: the string literals found and the diagnostics raised.
 */
namespace LanveNix
{
        public class ParseResult
        {
                public ParseResult(StringLiteralCollection strings, ErrorCollection errors)
                {
                        this.strings = strings;
                        this.errors = errors;
                }

                /// <summary>
                /// Counts warnings too, since ErrorCollection holds both kinds, so a result with
                /// only warnings still reports true.
                /// </summary>
                public bool HasErrors   { get { return this.errors.Count > 0; } }
                public bool HasStrings    { get { return this.strings.Count > 0; } }
                public StringLiteralCollection Strings { get { return this.strings; } }
                public ErrorCollection Errors     { get { return this.errors; } }

                private StringLiteralCollection strings;
                private ErrorCollection errors;
        }
}
