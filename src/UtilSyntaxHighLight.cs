/*
 * Turns C# source text into HTML markup for display, with each method rewriting the whole string
 * and returning it. ReplaceOpeningsHaak escapes '<'. The keyword, string, char-literal and comment
 * methods wrap their matches in FONT tags of a fixed color. ReplaceNewLines and ReplaceTabs turn
 * line breaks into <BR/> and four-space runs into non-breaking spaces.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System;


namespace Mini_CSharp_Pro
{
    public class UtilSyntaxHighLight
    {
        private const string colorKeyWords = "AQUA";
        private const string colorComments = "GREEN";
        private const string colorStringCharLiteral = "RED";
        public const string colorNeutral = "WHITE";
        //
        public static string ReplaceOpeningsHaak(string code)
        {
            // Only '<' is escaped, so this must run before any step that inserts FONT tags, or
            // their '<' would be escaped too.
            return code.Replace("<", "&lt;");
        }
        //
        static List<string> GenerateReservedWordsList()
        {
            // Built anew on each ReplaceKeyWords call. A word is colored only if it is listed
            // here, and matching is case-sensitive.
            var result = new List<string>();
            result.Add("abstract");
            result.Add("as");
            result.Add("base");
            result.Add("bool");
            result.Add("break");
            result.Add("byte");
            result.Add("case");
            result.Add("catch");
            result.Add("char");
            result.Add("checked");
            result.Add("class");
            result.Add("const");
            result.Add("continue");
            result.Add("decimal");
            result.Add("default");
            result.Add("delegate");
            result.Add("do");
            result.Add("double");
            result.Add("else");
            result.Add("enum");
            result.Add("event");
            result.Add("explicit");
            result.Add("extern");
            result.Add("false");
            result.Add("finally");
            result.Add("fixed");
            result.Add("float");
            result.Add("for");
            result.Add("foreach");
            result.Add("goto");
            result.Add("if");
            result.Add("implicit");
            result.Add("in");
            result.Add("int");
            result.Add("interface");
            result.Add("internal");
            result.Add("is");
            result.Add("lock");
            result.Add("long");
            result.Add("namespace");
            result.Add("new");
            result.Add("null");
            result.Add("object");
            result.Add("operator");
            result.Add("out");
            result.Add("override");
            result.Add("params");
            result.Add("private");
            result.Add("protected");
            result.Add("public");
            result.Add("readonly");
            result.Add("ref");
            result.Add("return");
            result.Add("sbyte");
            result.Add("sealed");
            result.Add("short");
            result.Add("sizeof");
            result.Add("stackalloc");
            result.Add("static");
            result.Add("string");
            result.Add("struct");
            result.Add("switch");
            result.Add("this");
            result.Add("throw");
            result.Add("true");
            result.Add("try");
            result.Add("typeof");
            result.Add("uint");
            result.Add("ulong");
            result.Add("unchecked");
            result.Add("unsafe");
            result.Add("ushort");
            result.Add("using");
            result.Add("virtual");
            result.Add("void");
            result.Add("volatile");
            result.Add("while");
            result.Add("var");
            return result;
        }
        //
        public static string ReplaceKeyWords(string code)
        {
            var reservedWords = GenerateReservedWordsList();
            // Each keyword is applied to text already rewritten by the earlier ones. The inserted
            // markup holds only upper-case words, so later lower-case keywords do not match inside
            // it.
            foreach (string keyword in reservedWords) { code = ReplaceKeyWord(keyword, code); }
            return code;
        }
        //
        static string ReplaceKeyWord(string keyword,string code)
        {
            var patternBuilder = new StringBuilder();
            // The \b anchors keep a keyword from matching inside a longer identifier: "in" matches
            // the whole word "in" but not "int" or "index".
            patternBuilder.Append("\\b");
            patternBuilder.Append(keyword);
            patternBuilder.Append("\\b");
            string pattern=patternBuilder.ToString();
            // The replacement holds the keyword itself, so "int" becomes <FONT
            // COLOR="AQUA">int</FONT>.
            code=Regex.Replace(code
                              ,pattern
                              ,PutExpressionInFont(keyword, colorKeyWords));
            return code;
        }
        //
        static string PutExpressionInFont(string expression,string colorName)
        {
            var fontExpression = new StringBuilder();
            fontExpression.Append("<FONT COLOR=\"");
            fontExpression.Append(colorName);
            fontExpression.Append("\"");
            fontExpression.Append(">");
            fontExpression.Append(expression);
            fontExpression.Append("</FONT>");
            return fontExpression.ToString();
        }
        //
        // kleurt alleen de strings, niet de brackets, plus and // ...
        public static string ReplaceStringLiteral(string code)
        {
            var patternBuilder = new StringBuilder();
            patternBuilder.Append("\"");
            patternBuilder.Append("(");
            patternBuilder.Append(".");
            patternBuilder.Append("*");
            patternBuilder.Append("?");
            patternBuilder.Append(")");
            patternBuilder.Append("\"");
            string pattern = patternBuilder.ToString();
            // The lazy .*? stops at the next double quote on the same line, since . does not match
            // '\n'. Write("a") gives the match "a" with its quotes.
            var matchCollection = Regex.Matches(code, pattern);
            foreach (Match onematch in matchCollection)
            {
                var hit = onematch.Value;
                var colored = PutExpressionInFont(hit, colorStringCharLiteral);
                // Matches are found in the text before any wrapping. string.Replace then rewrites
                // every occurrence of the matched text, not only the matched position.
                code = code.Replace(hit, colored);
            }
            //
            return code;
        }
        //
        public static string ReplaceCharLiteral(string code)
        {
            // Matches exactly one character between single quotes, such as 'x'. An escaped literal
            // like '\n' has two characters between its quotes and stays uncolored.
            var pattern = "'.'";
            var matchCollection = Regex.Matches(code, pattern);
            foreach (Match onematch in matchCollection)
            {
                var hit = onematch.Value;
                var colored = PutExpressionInFont(hit, colorStringCharLiteral);
                code = code.Replace(hit, colored);
            }
            return code;
        }
        //
        public static string ReplaceComments(string code)
        {
            // With Multiline, $ matches before each '\n', so a match runs from // to the end of
            // its own line only.
            var pattern = "//.*$";
            var matchCollection = Regex.Matches(code,pattern,RegexOptions.Multiline);
            foreach(Match onematch in matchCollection)
            {
                var hit = onematch.Value;
                var colored=PutExpressionInFont(hit,colorComments);
                code=code.Replace(hit,colored);
            }
            return code;
        }
        //
        public static string ReplaceNewLines(string code)
        {
            // Once newlines become <BR/>, the // pattern in ReplaceComments would reach to the end
            // of the whole text, so comment coloring has to happen before this.
            code = code.Replace(Environment.NewLine, "<BR/>");
            return code;
        }
        //
        public static string ReplaceTabs(string code)
        {
            // Each run of four spaces, the width UtilIndent uses per level, becomes four &nbsp;
            // entities. Six spaces become four &nbsp; plus two plain spaces.
            code = code.Replace("    ", "&nbsp;&nbsp;&nbsp;&nbsp;");
            return code;
        }
        //
    }
}
