/*
 * Walks the token chain produced by CSharpScanner once and collects every string and character
 * literal into a StringLiteralCollection. While walking, it tracks whether the current literal
 * sits in a const declaration, an attribute, or the body of InitializeComponent. The three ignore
 * options combine with those context flags in SkipString. ParseImpl creates the scanner and hands
 * its first token to Parse, which follows Next links until the EOF token. A method body starts on
 * ')' or an accessor name followed by '{', and ends when the brace stack Parse keeps for that body
 * empties again.
 */
using System;
using System.Collections;
using System.IO;


namespace LanveNix.CSharp
{
    internal class CSharpParser : Parser
    {
        /// <summary>
        /// Read once in the constructor and fixed for the parser's life; each pairs with one
        /// context flag below.
        /// </summary>
        private bool ignoreConstants;
        private bool ignoreInitializeComponent;
        private bool ignoreAttributes;
        /// <summary>
        /// Context flags that Parse sets and clears as tokens pass; the Skip properties combine
        /// each with its option.
        /// </summary>
        private bool isConstString;
        private bool isInitComponents;
        private bool isAttributeString;
        /// <summary>
        /// True from the start of a method or accessor body until the '}' that empties the brace
        /// stack.
        /// </summary>
        private bool inMethod = false;
        /// <summary>
        /// Holds one null per '{' seen since the current body began; only its Count is used.
        /// </summary>
        private Stack braces = new Stack();
        #region constructor
        public CSharpParser(IDictionary options) : base(options)
        {
            // Convert.ToBoolean turns a null value into false, so an option the dictionary returns
            // as null leaves those literals collected.
            ignoreConstants = Convert.ToBoolean(options["IgnoreConstants"]);
            ignoreInitializeComponent = Convert.ToBoolean(options["IgnoreInitializeComponent"]);
            ignoreAttributes = Convert.ToBoolean(options["IgnoreAttributes"]);
        }
        #endregion

        #region protected property
        protected bool SkipConstString
        {
            get
            {
                if (ignoreConstants && isConstString) 
                    return true;
                return false;
            }
        }
        protected bool SkipInitComponents
        {
            get
            {
                if (ignoreInitializeComponent && isInitComponents)
                    return true;
                return false;
            }
        }
        protected bool SkipAttributeString
        {
            get
            {
                if (ignoreAttributes && isAttributeString)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// True when any enabled ignore option matches the current context, for example
        /// IgnoreConstants on while a const declaration has not yet reached its ';'.
        /// </summary>
        protected override bool SkipString
        {
            get
            {
                if (SkipConstString || SkipInitComponents || SkipAttributeString)
                    return true;
                return false;
            }
        }
        #endregion
        #region ParseImpl
        protected override ParseResult ParseImpl(string filename, TextReader reader, ErrorCollection errors)
        {
            // The using block disposes the scanner after tokenizing and parsing; the same errors
            // collection gathers problems from both stages.
            using (Scanner sc = new CSharpScanner(filename, reader, errors))
            {
                StringLiteralCollection literals = this.Parse(sc.Tokenize(), filename, errors);
                return new ParseResult(literals, errors);
            }
        }
        #endregion

        #region BeginMethod
        /// <summary>
        /// Clearing drops braces counted for the enclosing class or namespace, so Count measures
        /// nesting inside this body only.
        /// </summary>
        private void BeginMethod()
        {
            //clear
            braces.Clear();
            inMethod = true;
        }
        #endregion

        #region EndMethod
        private void EndMethod()
        {
            inMethod = false;
            //clear
            braces.Clear();
        }
        #endregion

        #region Parse
        private StringLiteralCollection Parse(Token token, string filename, ErrorCollection errors)
        {
            StringLiteralCollection literals = new StringLiteralCollection();
            while (true)
            {
                switch (token.Kind)
                {
                    case TokenKind.Keyword:
                        // IsInterned returns null for text equal to no interned string; every case
                        // label is a literal and therefore interned, so matching still works and
                        // other text falls through every case.
                        switch (string.IsInterned(token.Value))
                        {
                            case "const":
                                // Stays true until the next ';', so every literal in const string
                                // A = "x", B = "y"; counts as constant.
                                isConstString = true;
                                break;
                        }
                        break;
                    case TokenKind.Identifier:
                        switch (string.IsInterned(token.Value))
                        {
                            case "InitializeComponent":
                                // Only a name seen outside any body starts tracking, which is the
                                // case for the method's declaration; a call to it from a
                                // constructor body arrives with inMethod already true and changes
                                // nothing. Because the body is begun here, the following ')' '{'
                                // pair does not begin it again.
                                if (!inMethod)
                                {
                                    BeginMethod();
                                    isInitComponents = true;
                                }
                                break;
                            case "set":
                            case "get":
                            case "add":
                            case "remove":
                                // An accessor starts a body only when '{' follows, so a bare get;
                                // or set; leaves the state unchanged.
                                if (token.Next.Value == "{")
                                    BeginMethod();
                                break;
                        }
                        break;
                    case TokenKind.Punctuation:
                        switch (string.IsInterned(token.Value))
                        {
                            // Outside a body, brackets enclose attributes; inside one they are
                            // indexers and leave the flag alone.
                            case "[":
                                if (!inMethod) isAttributeString = true;
                                break;
                            case "]":
                                if (!inMethod) isAttributeString = false;
                                break;
                            case "{":
                                // Every '{' is counted, including those of nested blocks inside a
                                // body.
                                braces.Push(null);
                                break;
                            case "}":
                                // pop
                                if (braces.Count > 0)
                                {
                                    braces.Pop();
                                    // A '}' with an empty stack, such as a class or namespace
                                    // closer after a body ended, is ignored. When the stack
                                    // empties inside a body, the body ends and the
                                    // InitializeComponent flag is cleared with it.
                                    if (inMethod && braces.Count == 0)
                                    {
                                        if (isInitComponents) isInitComponents = false;
                                        this.EndMethod();
                                    }
                                }
                                break;
                            case ")":
                                // Outside a body, a ')' directly before '{' marks the start of a
                                // method, constructor or operator body.
                                if (!inMethod && token.Next.Value == "{")
                                    BeginMethod();
                                break;
                            case ";":
                                // A ';' ends any const declaration.
                                isConstString = false;
                                break;
                        }
                        break;
                    case TokenKind.Preprocessor:
                        // Skips every token on the directive's line, including the raw directive
                        // text the scanner emits as a separate token. The continue skips the
                        // advance at the loop's end, because token already points at the first
                        // token of a later line or at EOF.
                        int last = token.Line;
                        do
                        {
                            token = token.Next;
                        }
                        while (!token.IsEOF && token.Line == last);
                        continue;
                    case TokenKind.StringLiteral:
                        try
                        {
                            // A failure to unescape, such as an unknown escape sequence, is
                            // recorded against the token and parsing goes on.
                            string str = Utillity.UnescapeStringLiteral(token.Value);
                            this.AddStringLiteral(literals, token, str, filename);
                        }
                        catch (Exception x)
                        {
                            this.AddError(errors, x.Message, filename, token);
                        }
                        break;
                    case TokenKind.CharLiteral:
                        try
                        {
                            // Character literals are stored in the same collection as strings.
                            string chr = Utillity.UnescapeCharLiteral(token.Value);
                            this.AddStringLiteral(literals, token, chr, filename);
                        }
                        catch (Exception x)
                        {
                            this.AddError(errors, x.Message, filename, token);
                        }
                        break;
                    case TokenKind.EOF:
                        // stop
                        return literals;
                }
                // The EOF token is never passed, so the next pass reaches the EOF case and
                // returns.
                if (!token.IsEOF)
                    token = token.Next;
            }
        }
        #endregion
    }
}
