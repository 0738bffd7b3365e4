/*
 * Calls the formatting helpers directly, without a phone. The tests check indenting, line trimming
 * and the chain of highlight replacements in order.
 */
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class FormatRulesTests
    {
        [Theory]
        [InlineData("a {b;}", "a \n{\n    b;\n}\n")]
        [InlineData("s = \"{\";\nt;", "s = \"{\";\nt;")]
        [InlineData("}\n  x;", "}\nx;")]
        [InlineData("  \t", "  \t")]
        public void IndentFollowsBraceDepthOutsideQuotes(string code, string indented)
        {
            Assert.Equal(indented, UtilIndent.IndentCSharpCode(code));
        }

        [Fact]
        public void PreProcessTrimsEachLine()
        {
            Assert.Equal("a\nb\n", UtilIndent.PreProcess("  a\u00a0\n\tb"));
        }

        [Fact]
        public void HighlightReplacementsInTheOrderMakeCodePrettyRuns()
        {
            // "<" is escaped to &lt; first, so the FONT tags added later are not escaped. Keywords
            // are coloured before comments, so the comment's tag wraps the "int" keyword tag.
            // Newlines become <BR/> and leading spaces become &nbsp;.
            var code = UtilSyntaxHighLight.ReplaceOpeningsHaak("if (a<b) print(\"x\", 'c'); // int\n    y;");
            Assert.Equal("if (a&lt;b) print(\"x\", 'c'); // int\n    y;", code);
            code = UtilSyntaxHighLight.ReplaceStringLiteral(code);
            code = UtilSyntaxHighLight.ReplaceCharLiteral(code);
            Assert.Contains("<FONT COLOR=\"RED\">\"x\"</FONT>, <FONT COLOR=\"RED\">'c'</FONT>", code);
            code = UtilSyntaxHighLight.ReplaceKeyWords(code);
            Assert.StartsWith("<FONT COLOR=\"AQUA\">if</FONT> (a&lt;b) print(", code);
            code = UtilSyntaxHighLight.ReplaceComments(code);
            Assert.Contains("<FONT COLOR=\"GREEN\">// <FONT COLOR=\"AQUA\">int</FONT></FONT>", code);
            code = UtilSyntaxHighLight.ReplaceNewLines(code);
            code = UtilSyntaxHighLight.ReplaceTabs(code);
            Assert.EndsWith("</FONT><BR/>&nbsp;&nbsp;&nbsp;&nbsp;y;", code);
        }
    }
}
