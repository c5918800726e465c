/*
 * Base for language parsers. Every public Parse overload reduces its input to a file name, a
 * TextReader and an ErrorCollection. All of them end in one method that calls the subclass's
 * ParseImpl. Subclasses report findings through the protected helpers. These drop literals when
 * the collection is null or SkipString is true, and drop diagnostics when the error collection is
 * null. Options are stored as given for subclasses to read.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;

namespace LanveNix
{
        public abstract class Parser
        {
                /// <summary>
                /// Implemented by each language. Any exception it throws is wrapped by Parse with
                /// the file name attached.
                /// </summary>
                protected abstract ParseResult ParseImpl(string filename, TextReader reader, ErrorCollection errors);
                /// <summary>
                /// When true, AddStringLiteral records nothing, so a parser can run only for its
                /// diagnostics.
                /// </summary>
                protected abstract bool SkipString { get; }


                public Parser(IDictionary options)
                {
                        this.options = options;
                }

                public IDictionary Options { get { return this.options; } }

                public ParseResult Parse(string filename)
                {
                        return Parse(filename, new ErrorCollection());
                }

                public ParseResult Parse(string filename, ErrorCollection errors)
                {
                        // The FileStream is closed once parsing returns or throws.
                        using (FileStream fs = File.OpenRead(filename))
                                return Parse(fs, errors);
                }

                public ParseResult Parse(FileStream stream)
                {
                        return Parse(stream, new ErrorCollection());
                }

                public ParseResult Parse(FileStream stream, ErrorCollection errors)
                {
                        // Uses the stream's own path as the reported file name. The reader starts
                        // from Encoding.Default but switches to the encoding named by a byte order
                        // mark when one is present.
                        return Parse(stream.Name, new StreamReader(stream, Encoding.Default, true), errors);
                }

                public ParseResult Parse(string filename, Stream stream)
                {
                        return Parse(filename, stream, new ErrorCollection());
                }

                public ParseResult Parse(string filename, Stream stream, ErrorCollection errors)
                {
                        return Parse(filename, new StreamReader(stream, Encoding.Default, true), errors);
                }

                public ParseResult Parse(string filename, TextReader reader)
                {
                        return Parse(filename, reader, new ErrorCollection());
                }

                /// <summary>
                /// Every overload reaches here. The wrapping InvalidOperationException carries the
                /// file name in its message and the original exception as InnerException, so
                /// callers catch one exception type.
                /// </summary>
                public ParseResult Parse(string filename, TextReader reader, ErrorCollection errors)
                {
                        try
                        {
                                return ParseImpl(filename, reader, errors);
                        }
                        catch(Exception e)
                        {
                                throw new InvalidOperationException(string.Format("An intrenal error occurred while parsing file {0}.", filename), e);
                        }
                }

                /// <summary>
                /// Checks both null and SkipString before building a StringLiteral, so subclasses
                /// can call it unconditionally.
                /// </summary>
                protected void AddStringLiteral(StringLiteralCollection strings, Token token, string value, string filename)
                {
                        if (strings != null && !SkipString) 
                                strings.Add(token,value, filename);
                }

                protected void AddStringLiteral(StringLiteralCollection strings, int line, int col, int pos, string literal, string value, string filename)
                {
                        if (strings != null && !SkipString)
                                strings.Add(line, col, pos, literal, value, filename);
                }

                protected void AddError(ErrorCollection errors, string message, string filename, int line, int col)
                {
                        AddMessage(errors, ErrorKind.Error, message, filename, line, col);
                }

                protected void AddError(ErrorCollection errors, string message, string filename, Token token)
                {
                        AddMessage(errors, ErrorKind.Error, message, filename, token);
                }

                protected void AddWarning(ErrorCollection errors, string message, string filename, int line, int col)
                {
                        AddMessage(errors, ErrorKind.Warning, message, filename, line, col);
                }

                protected void AddWarning(ErrorCollection errors, string message, string filename, Token token)
                {
                        AddMessage(errors, ErrorKind.Warning, message, filename, token);
                }

                /// <summary>
                /// A null collection means the caller does not want diagnostics; the message is
                /// discarded rather than raising an exception.
                /// </summary>
                private void AddMessage(ErrorCollection errors, ErrorKind kind, string message, string filename, Token token)
                {
                        if (errors != null)
                                errors.Add(new Error(kind, message, filename, token));
                }

                private void AddMessage(ErrorCollection errors, ErrorKind kind, string message, string filename, int line, int col)
                {
                        if (errors != null)
                                errors.Add(new Error(kind, message, filename, line, col));
                }

                private IDictionary options;
        }
}
