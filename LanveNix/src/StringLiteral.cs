/*
 * Records string literals found in source files and helps process their escape sequences.
 * StringLiteral keeps the literal as written, a separately supplied value, and where it was found,
 * taken from explicit numbers or from a Token. StringLiteralCollection gathers them for a
 * ParseResult. StringLiteralUtillity reads hexadecimal escape digits into a CharSequence, and can
 * rewrite control characters as backslash escapes for display.
 */
using System;
using System.Collections;

namespace LanveNix
{
        public class StringLiteral
        {
                public StringLiteral(int line, int col, int pos, string literal, string value, string filename)
                {
                        this.line = line;
                        this.col = col;
                        this.pos = pos;
                        this.literal = literal;
                        this.value = value;
                        this.filename = filename;
                }

                /// <summary>
                /// Literal is the token's text; value is stored as passed and may differ from it.
                /// </summary>
                public StringLiteral(Token token, string value, string filename)
                {
                        this.line = token.Line;
                        this.col = token.Col;
                        this.pos = token.Pos;
                        this.literal = token.Value;
                        this.value = value;
                        this.filename = filename;
                }

                public int Line { get { return this.line; } }
                public int Col  { get { return this.col; } }
                public string Literal { get { return this.literal; } }
                public string Value { get { return this.value; } }
                public string Filename { get { return this.filename; } }
                public int Pos { get { return this.pos; } }
				
                /// <summary>
                /// Shows the literal as written, not the stored value.
                /// </summary>
                public override string ToString() { return string.Format("{0}({1},{2}): {3}", this.filename, this.line, this.col, this.literal); }

                private int line, col, pos;
                private string value;
                private string literal;
                private string filename;
        }

        public class StringLiteralCollection : CollectionBase
        {
                public static readonly StringLiteralCollection Empty = new StringLiteralCollection();

                /// <summary>
                /// Appends the StringLiteral objects themselves and leaves the source collection
                /// unchanged.
                /// </summary>
                public void AddRange(StringLiteralCollection coll) { base.InnerList.AddRange(coll); }
                /// <summary>
                /// Both Add overloads write to InnerList, so CollectionBase's OnValidate and
                /// OnInsert hooks are not invoked.
                /// </summary>
                public void Add(Token token, string value, string filename) { base.InnerList.Add(new StringLiteral(token, value, filename)); }
                public void Add(int line, int col, int pos, string literal, string value, string filename) { base.InnerList.Add(new StringLiteral(line, col, pos, literal, value, filename)); }
                public StringLiteral this[int index] { get { return base.List[index] as StringLiteral; } }

                /// <summary>
                /// Makes a shallow copy: the new list holds the same StringLiteral objects, trimmed
                /// to exact capacity.
                /// </summary>
                public StringLiteralCollection Clone()
                {
                        StringLiteralCollection result = new StringLiteralCollection();
                        result.InnerList.AddRange(base.InnerList);
                        result.InnerList.TrimToSize();
                        return result;
                }
        }

        public struct CharSequence
        {
                /// <summary>
                /// Parses the digits as hexadecimal and converts the number to one char, so "0041"
                /// becomes 'A'. Values above 0xFFFF make Convert.ToChar throw OverflowException. An
                /// empty or non-hex string makes int.Parse throw.
                /// </summary>
                public CharSequence(string hex)
                {
                        value = Convert.ToChar(int.Parse(hex, System.Globalization.NumberStyles.AllowHexSpecifier | System.Globalization.NumberStyles.HexNumber));
                        this.hex = hex;
                }

                public char Value { get { return value; } }
                public string Hex { get { return hex; } }
                private char value;
                private string hex;
        }

        public class StringLiteralUtillity
        {
                /// <summary>
                /// Accepts one to four hex digits, stopping at the first non-hex character.
                /// </summary>
                public static CharSequence GetHexEscapeSequence(string value, int start)
                {
                        return GetEscapeSequence(value, start, 1, 4);
                }

                /// <summary>
                /// Requires exactly four hex digits. Any digits after the fourth are left unread.
                /// </summary>
                public static CharSequence GetUnicodeSmallEscapeSequence(string value, int start)
                {
                        return GetEscapeSequence(value, start, 4, 4);
                }

                /// <summary>
                /// Requires exactly eight hex digits.
                /// </summary>
                public static CharSequence GetUnicodeLargeEscapeSequence(string value, int start)
                {
                        return GetEscapeSequence(value, start, 8, 8);
                }
				
                /// <summary>
                /// Counts consecutive hex digits from start, stopping at max or at the first other
                /// character, and throws if fewer than min were found. For value "41g" with start
                /// 0, min 1 and max 4, counting stops at 'g' with 2 and the result is built from
                /// "41". A start at or past the end gives a count of 0. Callers can advance by
                /// Hex.Length to skip the digits consumed.
                /// </summary>
                private static CharSequence GetEscapeSequence(string value, int start, int min, int max)
                {
                        int len = value.Length;
                        int count = 0;
						
                        for ( int cur = start; cur < len; ++cur)
                        {
                                if ( count == max )
                                        break;

                                char hex = value[cur];
                                if ((hex >= '0' && hex <= '9') ||
                                        (hex >= 'A' && hex <= 'F') ||
                                        (hex >= 'a' && hex <= 'f'))
                                        ++count;
                                else
                                {
                                        break;
                                }
                        }
						
                        if ( count < min || count > max )
                                throw new InvalidOperationException(string.Format("Unrecognized escape sequence: {0}", value));

                        return new CharSequence(value.Substring(start, count));
                }

                /// <summary>
                /// Null becomes an empty string. Capacity starts at the input length and grows as
                /// escapes add characters. The three characters a, tab, b become the four
                /// characters a\tb.
                /// </summary>
                public static string Escape(string value)
                {
                        if (value != null)
                        {
                                int len = value.Length;
                                System.Text.StringBuilder sb = new System.Text.StringBuilder(len);
                                for(int i = 0;i < len; ++i)
                                {
                                        char c = value[i];
                                        sb.Append(Escape(c));
                                }
                                return sb.ToString();
                        }
                        else
                                return string.Empty;
                }
				
                /// <summary>
                /// Only carriage return, line feed and tab are rewritten; every other character,
                /// including backslash and quotes, passes through unchanged.
                /// </summary>
                public static string Escape(char c)
                {
                        switch (c)
                        {
                                case '\r' : return @"\r";
                                case '\n' : return @"\n";
                                case '\t' : return @"\t";
                                default :  return c.ToString();
                        }
                }
        }
}
