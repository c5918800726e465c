/*
 * Decodes the raw text of literal tokens into the values the parser stores. UnescapeStringLiteral
 * and UnescapeCharLiteral check the surrounding quotes, choose how many characters to strip and
 * whether verbatim rules apply, then call UnescapeLiteral, which walks the inner characters once.
 * Most escapes become the characters they denote, but line feed, carriage return and tab end up as
 * two-character backslash text in both regular and verbatim literals. Malformed input raises
 * InvalidOperationException, which the parser turns into an error entry.
 */
using System;
using System.Text;


namespace LanveNix.CSharp
{
    internal class Utillity
    {
        /// <summary>
        /// Null gives an empty string. The closing quote is checked first, then the prefix picks
        /// the mode: @" strips two leading characters and a plain quote one; any other start
        /// throws.
        /// </summary>
        public static string UnescapeStringLiteral(string value)
        {
            if (value == null)
                return string.Empty;
            else if (value.EndsWith("\"") == false)
                throw new InvalidOperationException("Invalid C# string literal.");
            else if (value.StartsWith("@\""))
                return UnescapeLiteral(value, 2, 1, true);
            else if (value.StartsWith("\""))
                return UnescapeLiteral(value, 1, 1, false);
            throw new InvalidOperationException("Invalid C# string literal.");
        }

        /// <summary>
        /// Both the opening and closing quote are required; one character is stripped at each end.
        /// </summary>
        public static string UnescapeCharLiteral(string value)
        {
            if (value == null)
                return string.Empty;
            else if (value.EndsWith("'") == false || value.StartsWith("'") == false)
                throw new InvalidOperationException("Invalid C# character literal.");
            return UnescapeLiteral(value, 1, 1, false);
        }

        /// <summary> Invariant method for string and character literals. </summary>
        /// <param name="start">1 with character literals and the normal string literals</param>
        /// <param name="end">1 with character literals and the normal string literals</param>
        /// <param name="verbatim">true if the literal is a verbatim string; otherwise, false with others</param>
        public static string UnescapeLiteral(string value, int start, int end, bool verbatim)
        {
            if (value == null)
                return string.Empty;

            // end_index is the first index not copied. For @"a""b" (length 7) with start 2 and end
            // 1, indexes 2 to 5 hold a""b, which decodes to a"b.
            int end_index = value.Length - end;
            StringBuilder sb = new StringBuilder(end_index - start);
            for (int index = start; index < end_index; index++)
            {
                char c = value[index];
                if (verbatim)
                {
                    // Raw line breaks and tabs inside a verbatim string become \r, \n and \t text,
                    // the same form regular literals keep.
                    switch (c)
                    {
                        case '\r': // CR
                            sb.Append("\\r");
                            break;
                        case '\n': // LF
                            sb.Append("\\n");
                            break;
                        case '\t': // HT
                            sb.Append("\\t");
                            break;
                        case '"':
                            // this member of a verbatim-literal
                            if (index + 1 < end_index && value[index + 1] == '"')
                            {
                                //the quote-escape-sequence "".
                                sb.Append('"');
                                ++index;
                            }
                            else
                                sb.Append(c);
                            break;
                        default:
                            sb.Append(c);
                            break;
                    }
                }
                else
                {
                    int next = index + 1;
                    // If it's the start of an escape sequence...
                    if (c == '\\' && next < end_index)
                    {
                        // Check the escape character at the current position...
                        switch (value[next])
                        {
                            case '\"': // Quotation mark
                            case '\'': // Apostrophe
                            case '\\': // Reverse solidus
                                // The escaped quote, apostrophe or backslash is copied without its
                                // backslash.
                                sb.Append(value[next]);
                                ++index;
                                break;
                            case '0':  // Empty
                                sb.Append('\0');
                                ++index;
                                break;
                            case 'a': // Bell
                                sb.Append('\a');
                                ++index;
                                break;
                            case 'b': // Backspace
                                sb.Append('\b');
                                ++index;
                                break;
                            case 'f': // Form feed
                                sb.Append('\f');
                                ++index;
                                break;
                            case 'v': // Vertical tab
                                sb.Append('\v');
                                ++index;
                                break;
                            case 'n': // New line
                            case 'r': // Carriage return
                            case 't': // Horizontal tab
                                // do escaped it.
                                sb.Append(@"\" + value[next]);
                                ++index;
                                break;
                            case 'x': // Hex number (1-4 chars)
                                {
                                    // The helper reads the hex digits starting after the x. index
                                    // then moves past the letter and the digits, less one for the
                                    // loop's own increment: with two digits at i+2 and i+3, index
                                    // goes from i to i+3 and the loop resumes at i+4.
                                    CharSequence val = StringLiteralUtillity.GetHexEscapeSequence(value, next + 1);
                                    sb.Append(StringLiteralUtillity.Escape(val.Value));
                                    index += val.Hex.Length + 1;
                                }
                                break;
                            case 'u': // Unicode character (4 hex chars)
                                {
                                    // Same skipping rule as for \x, with the letter u before the
                                    // digits.
                                    CharSequence val = StringLiteralUtillity.GetUnicodeSmallEscapeSequence(value, next + 1);
                                    sb.Append(StringLiteralUtillity.Escape(val.Value));
                                    index += val.Hex.Length + 1;
                                }
                                break;
                            case 'U': // Unicode character (8 hex chars)
                                {
                                    CharSequence val = StringLiteralUtillity.GetUnicodeLargeEscapeSequence(value, next + 1);
                                    sb.Append(StringLiteralUtillity.Escape(val.Value));
                                    index += val.Hex.Length + 1;
                                }
                                break;
                            // An unknown letter such as \q throws, naming the letter in the
                            // message.
                            default:
                                // Unknown escape sequence
                                throw new InvalidOperationException(string.Format("Unrecognized escape sequence: \\{0}.", value[next]));
                        }
                    }
                    else
                        sb.Append(c);
                }
            }
            // For a regular literal the result can be shorter than the copied span, since each
            // escape collapses to fewer characters.
            return sb.ToString();
        }
    }
}
