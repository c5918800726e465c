/*
 * Character-level base for language tokenizers. The whole input is read into memory up front, and
 * GetNext, Peek and UnGet walk it while tracking offset, line and column. A subclass supplies
 * GetNextToken, and Tokenize calls it repeatedly to link the tokens into a doubly linked chain
 * ending at an end-of-file token. Diagnostics are stamped with the scanner's current line and
 * column. Token text is interned through the shared XmlNameTable.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace LanveNix
{
        public abstract class Scanner : IDisposable
        {
                /// <summary>
                /// Line starts at 1 and column at 0. The reader is drained fully here, so the
                /// caller may close it once construction returns.
                /// </summary>
                public Scanner(string filename, TextReader reader, ErrorCollection errors, XmlNameTable nameTable)
                {
                        this.pos      = 0;
                        this.col      = 0;
                        this.line     = 1;
                        this.errors   = errors;
                        this.filename = filename;
                        this.nameTable = nameTable;
                        this.buf      = reader.ReadToEnd();
                }

                public bool BOF { get { return pos == 0; } }
                public bool EOF { get { return pos >= buf.Length; } }

                public char GetNext()
                {
                        if (EOF) return CharEOF;
                        char ch = buf[pos++];
                        if (ch == '\r' && Peek == '\n')
                        {
                                NextLine();
                                ++pos;
                        }
                        else if (ch == '\r' || ch == '\n')
                                NextLine();
                        else
                                col++;

                        return ch;
                }

                private void NextLine()
                {
                        col = 0;
                        line++;
                }

                public char Peek
                {
                        get
                        {
                                if (EOF) return CharEOF;
                                return buf[pos];
                        }
                }

                public void SkipChar() { GetNext(); }

                /// <summary>
                /// Expects the character most recently returned by GetNext. For a '\r' that was
                /// read together with its '\n', pos moves back over both, so the next GetNext
                /// returns the '\r' again and re-consumes the pair.
                /// </summary>
                public void UnGet(char ch)
                {
                        /* Last charcter was a '\r' read with the '\n' after it. Now they are unget, so we should 
                         * decrement both line numbers and pos.  */
                        if (pos > 1 && ch == '\r' && buf[pos - 1] == '\n') 
                        { 
                                line--;
                                pos--;
                        }
                        
                        /* Last char was '\r' or '\n'. We should decrement line numbers */
                        else if (ch == '\r' || ch == '\n') 
                                line--; 

                        /* We just decrement columns for all other chars. */
                        else   
                                col--;
                        --pos;
                        if (pos < 0) throw new Exception("Can't ungeting first char.");
                } 
        
                /// <summary>
                /// Stops right after linking the first token whose IsEOF is true, so the end
                /// token's Next is never assigned; a TokenEOF would throw if it were. If the first
                /// token is already EOF, the chain holds just that token. A null from GetNextToken,
                /// or any other exception, is rethrown as InvalidOperationException. Afterwards
                /// Token and Prev both refer to the last token.
                /// </summary>
                public Token Tokenize()
                {
                        try
                        {
                                this.token = GetNextToken();
                                Token first = this.token;

                                if (first == null) throw new InvalidOperationException("first token.");

                                this.prev  = first;
                                while (!prev.IsEOF)
                                {
                                        this.token = GetNextToken();
                                        if (this.token == null) throw new InvalidOperationException("next token.");
                                        this.prev.Next = this.token;
                                        this.token.Prev = this.prev;
                                        this.prev = this.token;
                                }
                                return first;
                        }
                        catch(Exception e)
                        {
                                throw new InvalidOperationException("AddError occurred while tokenizing.", e);
                        }
                }

                public ErrorCollection Errors  { get { return this.errors; } }
                public int Line      { get { return this.line; } }
                public int Col       { get { return this.col; } }
                public int Pos  { get { return this.pos; } }
                public Token Token   { get { return this.token; } }
                public Token Prev    { get { return this.prev; } }

                protected abstract Token GetNextToken();
                protected void AddWarning(string message) { this.Errors.AddWarning(message, this.filename, this.Line, this.Col); }
                protected void AddSyntaxError(string message) { this.Errors.AddError(message, this.filename, this.Line, this.Col); }
                /// <summary>
                /// An empty array passed to TrimStart trims leading white space. All GetString
                /// overloads intern through the name table, so equal texts return the same string
                /// instance and can be compared by reference.
                /// </summary>
                protected string GetString(StringBuilder sb, bool trimStart)
                {
                        if (trimStart)
                                return this.nameTable.Add(sb.ToString().TrimStart(new char[0]));
                        else
                                return GetString(sb);
                }

                protected string GetString(StringBuilder sb)
                {
                        return this.nameTable.Add(sb.ToString());
                }

                protected string GetString(params char[] ch)
                {
                        return this.nameTable.Add(new string(ch));
                }
                /// <summary>
                /// Drops the buffer; EOF and Peek read its length, so the scanner cannot be read
                /// afterwards.
                /// </summary>
                public virtual void Dispose() { buf = null; }

                private const char CharEOF = '\0';

                private string buf;
				
                private int pos,line,col;
                private ErrorCollection errors;
                private string filename;
                private XmlNameTable nameTable;
                private Token token, prev;
        }
}
