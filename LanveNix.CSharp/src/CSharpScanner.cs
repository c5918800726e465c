/*
 * Turns C# source text into tokens one at a time for the Scanner base class. GetNextToken skips
 * whitespace and comments, then dispatches on the first character to a helper that reads a string,
 * verbatim string, character, number, identifier, keyword or directive. Punctuation and operators
 * it builds directly. Static tables built once in the static constructor classify words and
 * multi-character operators. After a directive that carries text, the next call reads the rest of
 * that line raw as one Preprocessor token, using the directive field so this happens once per
 * directive. Malformed literals are reported through AddSyntaxError and yield no token, unknown
 * characters produce a warning, and scanning continues after either.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.IO;


namespace LanveNix.CSharp
{
    internal class CSharpScanner : Scanner
    {
        /// <summary>
        /// Without a name table supplied, each scanner gets its own new NameTable, passed to the
        /// base with the reader and error list.
        /// </summary>
        public CSharpScanner(string filename, TextReader reader, ErrorCollection errors) : this(filename, reader, errors, new NameTable())
        {

        }
        public CSharpScanner(string filename, TextReader reader, ErrorCollection errors, XmlNameTable strs) : base(filename, reader, errors, strs)
        {

        }
        /// <summary>
        /// Errors go into a new ErrorCollection created here.
        /// </summary>
        public CSharpScanner(string filename, TextReader reader) : this(filename, reader, new ErrorCollection())
        {

        }
        /// <summary>
        /// Word tables filled once by the static constructor; only the keys are looked up and every
        /// value is null.
        /// </summary>
        private static Hashtable keywords;
        /// <summary> The directive whose text has been read; its text is on its own line only. </summary>
        private Token directive;
        private static Hashtable preprocessor;
        /// <summary>
        /// Directives whose line text GetNextToken reads as one raw token; #else and #endif are
        /// absent, so anything after them on the line is tokenized normally.
        /// </summary>
        private static Hashtable hasValuePeprocessor;
        /// <summary>
        /// Two- and three-character operators; single characters are judged by IsOperator(char)
        /// instead.
        /// </summary>
        private static Hashtable operators;
        static CSharpScanner()
        {
            keywords = new Hashtable(90);
            keywords.Add("abstract", null);
            keywords.Add("event", null);
            keywords.Add("new", null);
            keywords.Add("struct", null);
            keywords.Add("as", null);
            keywords.Add("explicit", null);
            keywords.Add("null", null);
            keywords.Add("switch", null);
            keywords.Add("base", null);
            keywords.Add("extern", null);
            keywords.Add("object", null);
            keywords.Add("this", null);
            keywords.Add("bool", null);
            keywords.Add("false", null);
            keywords.Add("operator", null);
            keywords.Add("throw", null);
            keywords.Add("break", null);
            keywords.Add("finally", null);
            keywords.Add("out", null);
            keywords.Add("true", null);
            keywords.Add("byte", null);
            keywords.Add("fixed", null);
            keywords.Add("override", null);
            keywords.Add("try", null);
            keywords.Add("case", null);
            keywords.Add("float", null);
            keywords.Add("params", null);
            keywords.Add("typeof", null);
            keywords.Add("catch", null);
            keywords.Add("for", null);
            keywords.Add("private", null);
            keywords.Add("uint", null);
            keywords.Add("char", null);
            keywords.Add("foreach", null);
            keywords.Add("protected", null);
            keywords.Add("ulong", null);
            keywords.Add("checked", null);
            keywords.Add("goto", null);
            keywords.Add("public", null);
            keywords.Add("unchecked", null);
            keywords.Add("class", null);
            keywords.Add("if", null);
            keywords.Add("readonly", null);
            keywords.Add("unsafe", null);
            keywords.Add("const", null);
            keywords.Add("implicit", null);
            keywords.Add("ref", null);
            keywords.Add("ushort", null);
            keywords.Add("continue", null);
            keywords.Add("in", null);
            keywords.Add("return", null);
            keywords.Add("using", null);
            keywords.Add("decimal", null);
            keywords.Add("int", null);
            keywords.Add("sbyte", null);
            keywords.Add("virtual", null);
            keywords.Add("default", null);
            keywords.Add("interface", null);
            keywords.Add("sealed", null);
            keywords.Add("volatile", null);
            keywords.Add("delegate", null);
            keywords.Add("internal", null);
            keywords.Add("short", null);
            keywords.Add("void", null);
            keywords.Add("do", null);
            keywords.Add("is", null);
            keywords.Add("sizeof", null);
            keywords.Add("while", null);
            keywords.Add("double", null);
            keywords.Add("lock", null);
            keywords.Add("stackalloc", null);
            keywords.Add("else", null);
            keywords.Add("long", null);
            keywords.Add("static", null);
            keywords.Add("enum", null);
            keywords.Add("namespace", null);
            keywords.Add("string", null);
            preprocessor = new Hashtable(20);
            preprocessor.Add("#if", null);
            preprocessor.Add("#else", null);
            preprocessor.Add("#elif", null);
            preprocessor.Add("#endif", null);
            preprocessor.Add("#define", null);
            preprocessor.Add("#undef", null);
            preprocessor.Add("#warning", null);
            preprocessor.Add("#error", null);
            preprocessor.Add("#line", null);
            preprocessor.Add("#region", null);
            preprocessor.Add("#endregion", null);
            hasValuePeprocessor = new Hashtable(10);
            hasValuePeprocessor.Add("#if", null);
            hasValuePeprocessor.Add("#elif", null);
            hasValuePeprocessor.Add("#define", null);
            hasValuePeprocessor.Add("#undef", null);
            hasValuePeprocessor.Add("#warning", null);
            hasValuePeprocessor.Add("#error", null);
            hasValuePeprocessor.Add("#line", null);
            hasValuePeprocessor.Add("#region", null);
            hasValuePeprocessor.Add("#endregion", null);
            operators = new Hashtable(30);
            // Each entry must begin with a character IsOperator(char) accepts, since the table is
            // consulted only after that test passes.
            foreach (string op in new string[] { "++", "--", "&&", "||", "==", "!=", "<=", ">=", "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=", "<<", ">>", "<<=", ">>=", "->" })
                operators.Add(op, null);
        }

        public bool IsKeyword(string identifier)
        {
            return keywords.ContainsKey(identifier);
        }
        public bool IsPreprocessor(string identifier)
        {
            return preprocessor.ContainsKey(identifier);
        }
        /// <summary>
        /// Matches only directive tokens listed in hasValuePeprocessor, so #else and #endif return
        /// false.
        /// </summary>
        public bool IsPreprocessor(Token tk)
        {
            return tk.Kind == TokenKind.Preprocessor && hasValuePeprocessor.ContainsKey(tk.Value);
        }

        protected override Token GetNextToken()
        {
            while (!this.EOF)
            {
                // Token is the last token handed out. When it is a directive that carries text and
                // has not been handled yet, the rest of its line is read raw. Storing it in
                // directive keeps the same token from triggering this again on later passes.
                if ((Token != null) && IsPreprocessor(Token) && Token != directive)
                {
                    directive = Token;
                    int line = this.Line;
                    // The text begins after the current position, hence the +1 on column and
                    // position.
                    int col = this.Col + 1;
                    int pos = this.Pos + 1;
                    StringBuilder buf = new StringBuilder();
                    do
                    {
                        char c = this.GetNext();
                        // The first character GetNext reports on another line is pushed back with
                        // UnGet, and the loop ends, so that character is scanned normally next.
                        if (line == this.Line)
                        {
                            buf.Append(c);
                        }
                        else
                        {
                            this.UnGet(c);
                            break;
                        }
                    }
                    while (!this.EOF);

                    string value = GetString(buf, true);
                    // Counts the characters GetString left out of value; adding it shifts the
                    // reported start by that amount.
                    int offset = buf.Length - value.Length;
                    // An empty value with input left falls through to normal scanning, so
                    // #endregion with nothing after it adds no extra token.
                    if (value.Length > 0)
                        return new Token(value, line, col + offset, pos + offset, TokenKind.Preprocessor);
                    else if (this.EOF)
                        return new TokenEOF(line, col, this.Pos);
                }

                char ch = this.GetNext();

                // Line breaks are consumed here too, which is why tokens carry their own line
                // numbers.
                if (Char.IsWhiteSpace(ch))
                {
                    continue; // If white space, process the next character.
                }

                switch (ch)
                {
                    case '/':
                        // Both comment kinds are consumed without producing a token; a '/'
                        // starting neither is handled by default as an operator.
                        if (this.Peek == '/')
                        {
                            // Single-line comment
                            LineComment();
                        }
                        else if (this.Peek == '*')
                        {
                            // Multi-line comment
                            MultiLineComment();
                        }
                        else
                            goto default; // Division operator
                        break;
                    case '@':
                        // @" starts a verbatim string. @ followed by a letter is read as an
                        // identifier whose text keeps the @, so @class is not found among the
                        // keywords and becomes an Identifier. Any other @ yields no token.
                        if (this.Peek == '"')
                        {
                            // Verbatim string literal
                            return VerbatimString();
                        }
                        else if (Char.IsLetter(this.Peek))
                        {
                            // Identifier or verbatim identifier
                            return IdentifierOrKeyword(ch);
                        }
                        break;
                    case '"':
                        // A null result means a syntax error was already reported, so the loop
                        // goes on to the next character.
                        Token token = SingleString();
                        if (token != null)
                            return token;
                        break;
                    case '\'':
                        token = Character();
                        if (token != null)
                            return token;
                        break;
                    default:
                        // .5 is read as a number; a dot not followed by a digit reaches the
                        // operator branch.
                        if ((ch == '.' && Char.IsDigit(this.Peek)))
                            return IntDigit(ch);
                        else if (Char.IsDigit(ch))
                        {
                            // Any digit followed by x or X starts a hex literal.
                            if ('x' == Char.ToLower(this.Peek))
                                return HexIntDigit(ch);
                            return IntDigit(ch);
                        }
                        else if (ch == '_' || ch == '#' || Char.IsLetter(ch))
                        {
                            return IdentifierOrKeyword(ch);
                        }
                        else if (IsPunctuation(ch))
                        {
                            // Col and Pos already point past the character, so subtracting one
                            // gives its start.
                            return new Token(GetString(ch), this.Line, Col - 1, Pos - 1, TokenKind.Punctuation);
                        }
                        else if (IsOperator(ch))
                        {
                            // Longest match up to three characters. For <<= the text < is followed
                            // by <, and << is in the table, so x is read; <<= is also in the
                            // table, so y is read and the token starts three columns back.
                            if (IsOperator(ch.ToString() + this.Peek))
                            {
                                char x = this.GetNext();
                                if (IsOperator(ch.ToString() + x + this.Peek))
                                {
                                    char y = this.GetNext();
                                    return new Token(GetString(ch, x, y), this.Line, Col - 3, Pos - 3, TokenKind.Operator);
                                }
                                else
                                {
                                    return new Token(GetString(ch, x), this.Line, Col - 2, Pos - 2, TokenKind.Operator);
                                }
                            }
                            else
                            {
                                return new Token(GetString(ch), this.Line, Col - 1, Pos - 1, TokenKind.Operator);
                            }
                        }
                        else
                        {
                            // The character is dropped with a warning that shows it and its hex
                            // code, and scanning continues.
                            string message = String.Format("Unknown char '{0}' hex value {1}.", ch, ((int)ch).ToString("x"));
                            AddWarning(message);
                        }
                        break;
                }
            }
            // EOF Token
            return new TokenEOF(Line, Col, Pos);
        }


        /// <summary>
        /// Characters that can begin an operator token; '.' is included, so a dot not followed by a
        /// digit becomes an operator.
        /// </summary>
        private bool IsOperator(char ch)
        {
            switch (ch)
            {
                case '!':
                case '%':
                case '&':
                case '*':
                case '+':
                case '-':
                case '.':
                case '/':
                case '<':
                case '=':
                case '>':
                case '?':
                case '^':
                case '|':
                case '~':
                    return true;
            }
            return false;
        }
        /// <summary> Whether two or three operator characters form one C# operator. </summary>
        private bool IsOperator(string op)
        {
            return operators.ContainsKey(op);
        }
        /// <summary>
        /// Called with the opening quote consumed, so col and pos step back one to point at it. The
        /// token text keeps both quotes and the escape exactly as written;
        /// Utillity.UnescapeCharLiteral decodes it later.
        /// </summary>
        private Token Character()
        {
            int line = this.Line;
            int col = Col - 1;
            int pos = Pos - 1;
            StringBuilder buf = new StringBuilder();
            buf.Append('\'');

            // If the next character is new line...
            if (Peek == '\r' || Peek == '\n')
            {
                AddSyntaxError("Invalid character literal. New line character.");
                return null;
            }

            try
            {
                // Exactly one character or one escape sequence is accepted before the closing
                // quote.
                char ch = GetNext();
                if (ch != '\\')
                {
                    // Common character
                    buf.Append(ch);
                }
                else
                {
                    // Special character
                    buf.Append(ch); // '\'
                    switch (Peek)
                    {
                        case '"':
                        case '\'':
                        case '\\':
                        case '0':
                        case 'a': // bell
                        case 'b':
                        case 'f':
                        case 'n':
                        case 'r':
                        case 't':
                        case 'v':
                            buf.Append(GetNext());
                            break;
                        // \x takes one required hex digit and then up to three more, so 1 to 4
                        // digits in all.
                        case 'x':
                            {
                                buf.Append(GetNext()); // 'x'
                                if (IsHexDigit(Peek))
                                    buf.Append(GetNext());
                                else
                                    throw new InvalidOleVariantTypeException("Invalid escape character.");
                                for (int index = 0; index < 3; index++)
                                {
                                    if (IsHexDigit(Peek))
                                        buf.Append(GetNext());
                                    else
                                        break;
                                }
                            }
                            break;
                        case 'u':
                            {
                                buf.Append(GetNext()); // 'u'
                                for (int index = 0; index < 4; index++)
                                {
                                    if (IsHexDigit(Peek))
                                        buf.Append(GetNext());
                                    else
                                        throw new InvalidOleVariantTypeException("Invalid escape character.");
                                }
                            }
                            break;
                        case 'U':
                            {
                                buf.Append(GetNext()); // 'U'
                                for (int index = 0; index < 8; index++)
                                {
                                    if (IsHexDigit(Peek))
                                        buf.Append(GetNext());
                                    else
                                        throw new InvalidOleVariantTypeException("Invalid escape character.");
                                }
                            }
                            break;
                        // Any other escape letter is rejected the same way.
                        default:
                            throw new InvalidOleVariantTypeException("Invalid escape character.");
                    }
                }
                // If the next character is "'"...
                if (Peek == '\'')
                {
                    buf.Append(GetNext());
                    return new Token(GetString(buf), line, col, pos, TokenKind.CharLiteral);
                }
                AddSyntaxError("Invalid character literal. ' expected.");
            }
            catch (Exception e)
            {
                AddSyntaxError(e.Message);
            }
            return null;
        }
        #region IsHexDigit
        /// <summary>
        /// Accepts whatever Char.IsDigit accepts, plus a to f in either case.
        /// </summary>
        private bool IsHexDigit(char ch)
        {
            if (Char.IsDigit(ch))
                return true;
            ch = Char.ToLower(ch);
            if ((ch >= 'a' && ch <= 'f'))
                return true;
            return false;
        }
        #endregion

        #region 
        /// <summary>
        /// Determines whether the specified character is punctuation.
        /// </summary>
        private bool IsPunctuation(char ch)
        {
            switch (ch)
            {
                case '(':
                case ')':
                case ',':
                case ':':
                case ';':
                case '[':
                case '\\':
                case ']':
                case '{':
                case '}':
                    return true;
            }
            return false;
        }
        #endregion
        /// <summary> Hex Integer Digit </summary>
        private Token HexIntDigit(char first)
        {
            int line = this.Line;
            int col = Col - 1;
            int pos = Pos - 1;
            StringBuilder literal = new StringBuilder();
            literal.Append(first);
            literal.Append(GetNext());
            do
            {
                char ch = GetNext();
                if (IsHexDigit(ch))
                {
                    literal.Append(ch);
                }
                else if (Char.ToLower(ch) == 'u' || Char.ToLower(ch) == 'l')
                {
                    literal.Append(ch);
                }
                else
                {
                    UnGet(ch);
                    break;
                }

            }
            while (!this.EOF);
            return new Token(GetString(literal), line, col, pos, TokenKind.IntDigit);
        }

        /// <summary> Integer Digits </summary>
        private Token IntDigit(char first)
        {
            int line = this.Line;
            int col = Col - 1;
            int pos = Pos - 1;
            StringBuilder literal = new StringBuilder();
            literal.Append(first);
            bool hasDot = false;
            do
            {
                char ch = GetNext();
                if (Char.IsDigit(ch))
                {
                    literal.Append(ch);
                }
                else if (ch == '.' && Char.IsDigit(this.Peek) && !hasDot)
                {
                    hasDot = true;
                    literal.Append(ch);
                }
                else if (Char.ToLower(ch) == 'u' || Char.ToLower(ch) == 'l')
                {
                    literal.Append(ch);
                }
                else if (!this.ExponentPart(literal, ch))
                {
                    break;
                }
            }
            while (!this.EOF);
            return new Token(GetString(literal), line, col, pos, TokenKind.IntDigit);
        }
        // <summary> Attempts to read an exponent part of a floating point literal. </summary>
        // <returns> true if is a exponent part; otherwise, false. </returns>
        private bool ExponentPart(StringBuilder literal, char ch)
        {
            StringBuilder exponent = new StringBuilder();
            switch (Char.ToLower(ch))
            {
                case 'e' :
                    exponent.Append(ch);
                    if (this.Peek == '-' || this.Peek == '+')
                        exponent.Append(this.GetNext());
                    if (Char.IsDigit(this.Peek))
                    {
                        while (!this.EOF && Char.IsDigit(this.Peek))
                            exponent.Append(this.GetNext());
                        switch (Char.ToLower(this.Peek))
                        {
                            case 'f' :
                            case 'd' :
                            case 'm' :
                                exponent.Append(this.GetNext());
                                break;
                            default :
                                break;
                        }
					}
					literal.Append(this.GetString(exponent));
					return true;
				case 'f' :
				case 'd' :
				case 'm' :
					exponent.Append(ch);
					literal.Append(this.GetString(exponent));
					return true;
				default:
					this.UnGet(ch);
					return false;
			}
		}

        /// <summary> Identifier (variable or type name) or Keyword </summary>
        private Token IdentifierOrKeyword(char first)
        {
            int line = this.Line;
            int col = Col - 1;
            int pos = Pos - 1;
            StringBuilder buf = new StringBuilder();
            buf.Append(first);
            char ch;
            bool dotted = false;
            TokenKind identifierType;
            do
            {
                ch = GetNext();
                // If the character is a letter or number...
                if (Char.IsLetterOrDigit(ch) || ch == '_')
                {
                    // Append it to the contents of the token...
                    buf.Append(ch);
                }
                else if (ch == '.' && !dotted)
                {
                    // Check to see if the value is part a namespace-qualified keyword.
                    identifierType = GetIdentifierKind(GetString(buf));
                    if (identifierType == TokenKind.Keyword)
                    {
                        // End of identifier. Return a new token.
                        UnGet(ch);
                        break;
                    }
                    else
                    {
                        dotted = true;
                        buf.Append(ch);
                    }
                }
                else
                {
                    // End of the identifier. Return a new token.
                    UnGet(ch);
                    break;
                }
            }
            while (!this.EOF);

            string identifier = GetString(buf);
            // Keywords and directives contain no dot, so any dotted name comes out as an
            // Identifier.
            return new Token(identifier, line, col, pos, GetIdentifierKind(identifier));
        }
        #region GetIdentifierKind
        /// <summary>
        /// Keywords are checked before directives, and everything else is an Identifier.
        /// </summary>
        private TokenKind GetIdentifierKind(string identifier)
        {
            if (IsKeyword(identifier))
            {
                return TokenKind.Keyword;
            }
            else if (IsPreprocessor(identifier))
            {
                return TokenKind.Preprocessor;
            }
            return TokenKind.Identifier;
        }
        #endregion
        /// <summary>
        /// Called with the opening quote consumed; the token text keeps both quotes and every
        /// escape as written.
        /// </summary>
        private Token SingleString()
        {
            int line = this.Line;
            int col = this.Col - 1;
            int pos = this.Pos - 1;
            StringBuilder literal = new StringBuilder("\"");
            char c;
            do
            {
                c = GetNext();
                // If the character is an escape character...
                if (c == '\\')
                {
                    literal.Append(c);
                    literal.Append(GetNext());
                }
                else
                    literal.Append(c);
            }
            while (!this.EOF && c != '"' && Peek != '\r' && Peek != '\n');
            // Otherwise a syntax error is added, the last character is pushed back and no token is
            // returned.
            if (c == '"')
                return new Token(GetString(literal), line, col, pos, TokenKind.StringLiteral);
            else
            {
                AddSyntaxError("Invalid string literal. \" expected.");
                UnGet(c);
                return null;
            }
        }
        /// <summary>
        /// Verbatim string literal dedicated method 
        /// </summary>
        private Token VerbatimString()
        {
            int line = this.Line;
            int col = this.Col - 1;
            int pos = this.Pos - 1;
            StringBuilder literal = new StringBuilder("@\"");
            SkipChar();
            char c;
            do
            {
                c = GetNext();
                // If the character is a quote..
                if (c == '"' && Peek == '"')
                {
                    literal.Append(c);
                    literal.Append(GetNext());
                    // let do move next.
                    c = ' ';
                }
                else
                    literal.Append(c);
            }
            while (!this.EOF && c != '"');
            // Line breaks are allowed inside. A token is returned even when input ends without a
            // closing quote; unless its text happens to end in a quote, UnescapeStringLiteral
            // later rejects it and the parser records the error.
            return new Token(GetString(literal), line, col, pos, TokenKind.StringLiteral);
        }
        /// <summary>
        /// Entered with the first / consumed and * next; reads up to a * followed by /, then
        /// SkipChar drops that /.
        /// </summary>
        private void MultiLineComment()
        {
            char c;
            do
            {
                c = GetNext();
            }
            while (!this.EOF && (c != '*' || Peek != '/'));
            SkipChar();

        }
        /// <summary>
        /// Reads through the line break; after CR the LF of a CR LF pair is skipped too.
        /// </summary>
        private void LineComment()
        {
            char c;
            do
            {
                c = GetNext();
            }
            while (!this.EOF && c != '\r' && c != '\n');
            if (c == '\r' && Peek == '\n')
                SkipChar();
        }

    }
}
