/*
 * Defines the token a Scanner produces: its text, kind, line, column and character offset.
 * Scanner.Tokenize sets the Next and Prev links to form a doubly linked chain. TokenEOF ends the
 * chain and returns itself as Next, so code that steps forward past the end keeps landing on it.
 */
using System;
using System.Diagnostics;

namespace LanveNix
{
        public enum TokenKind
        {
                Keyword, StringLiteral, Identifier, Preprocessor, 
                Punctuation, IntDigit, CharLiteral, EOF, Operator
        }
		
        public class Token
        {
                public Token(string value, int line, int col, int pos, TokenKind kind)
                {
                        this.value = value;
                        this.line = line;
                        this.col = col;
                        this.pos = pos;
                        this.kind = kind;
                }

                public string Value { get { return this.value; } }
                public int Line { get { return this.line; } }
                public int Col { get { return this.col; } }
                /// <summary>
                /// Pos is the character offset into the scanned text.
                /// </summary>
                public int Pos { get { return this.pos; } }
                public virtual Token Next { get { return this.next; } set { this.next = value; } }
                public Token Prev { get { return this.prev; } set { this.prev = value; } }

                public TokenKind Kind { get { return this.kind; } }

                /// <summary>
                /// Virtual so TokenEOF can report true. A plain Token constructed with
                /// TokenKind.EOF also reports true.
                /// </summary>
                public virtual bool IsEOF { get { return kind == TokenKind.EOF; } }

                public override string ToString()
                {
                        return string.Format("{0} {1}", this.kind, this.value);
                }
				
                /// <summary>
                /// Calls are removed unless the DEBUG symbol is defined, so other builds do no
                /// console output here.
                /// </summary>
                [Conditional("DEBUG")]public void DebugPrint(string filename)
                {
                        Console.WriteLine("{0}({1},{2}): {3} {4}", filename, this.line, this.col, this.kind, this.value);
                }



                private string value;
                private int line,col,pos;
                private TokenKind kind;
                private Token next, prev;
        }

        public sealed class TokenEOF : Token
        {
                public TokenEOF(int line, int col, int pos) : base("End of file", line, col, pos, TokenKind.EOF) { }
                public override bool IsEOF { get { return true; } }
                /// <summary>
                /// Setting Next throws NotSupportedException. Tokenize never sets it, because it
                /// stops once the end token is linked.
                /// </summary>
                public override Token Next { get { return this; } set { throw new NotSupportedException(); } }
        }
}
