/*
 * Records diagnostics raised during scanning and parsing. Each Error holds a kind, a message, a
 * file name and a line and column, taken either directly or from a Token. ErrorCollection keeps
 * them in insertion order and allows only Error objects to be stored. It can render the whole list
 * as text, one diagnostic per line.
 */
using System;
using System.Collections;

namespace LanveNix
{
        public enum ErrorKind
        {
                Error, Warning
        }

        public class Error
        {
                /// <summary>
                /// Produces text such as "a.cs(3,7): Warning: unused", with the kind written as its
                /// enum name.
                /// </summary>
                private const string FormatString = "{0}({1},{2}): {3}: {4}";

                public Error(ErrorKind kind, string message, string filename,int line, int col)
                {
                        this.kind = kind;
                        this.message = message;
                        this.filename = filename;
                        this.line = line;
                        this.col = col;
                }
						    
                /// <summary>
                /// Copies the token's line and column at construction time, so later changes to the
                /// token chain do not affect the error.
                /// </summary>
                public Error(ErrorKind kind, string message, string filename, Token token)
                {
                        this.kind = kind;
                        this.message = message;
                        this.filename = filename;
                        this.line = token.Line;
                        this.col = token.Col;
                }

                public int Col       { get { return this.col; } }
                public string Message   { get { return this.message; } }
                public string Filename     { get { return this.filename; } }
                public ErrorKind Kind    { get { return this.kind; } }
                public int Line { get { return this.line; } }
						
                public override string ToString() 
                {
                        return string.Format(FormatString, this.filename, this.line, this.col, this.kind, this.message);
                }

                private ErrorKind kind;
                private string message;
                private string filename;
                private int line, col;
        }

        public class ErrorCollection : CollectionBase
        {
                /// <summary>
                /// Goes through List rather than InnerList, so OnValidate runs on every insert made
                /// by any of the Add overloads.
                /// </summary>
                public void Add(Error error) { base.List.Add(error); }
                public void AddError(string message, string filename, int line, int col) { this.Add(ErrorKind.Error, message, filename, line, col); }
                public void AddWarning(string message, string filename, int line, int col) { this.Add(ErrorKind.Warning, message, filename, line, col); }
                public void Add(ErrorKind kind, string message, string filename, int line, int col) { this.Add(new Error(kind, message, filename, line, col));  }

                /// <summary>
                /// Rejects null with ArgumentNullException, and rejects anything that is neither
                /// Error nor derived from it with ArgumentException. This keeps the Error loop
                /// variable in ToString valid.
                /// </summary>
                protected override void OnValidate(object value)
                {
                        base.OnValidate(value);
                        Throw.IsNullOrInvalidType(value, typeof(Error), "value");
                }

                public override string ToString()
                {
                        // Pre-sizes the buffer at about 100 characters per entry and grows it if
                        // lines are longer. An empty collection yields an empty string.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(this.Count * 100);
                        foreach(Error e in this.List)
                        {
                                sb.Append(e.ToString());
                                sb.Append(Environment.NewLine);
                        }

                        return sb.ToString();
                }
        }

}
