using System;
using System.Text;

namespace Mini_CSharp_Pro
{
    public class UtilIndent
    {
        /// <summary>
        /// Re-indents by brace depth, four spaces per level. Text between double quotes is copied
        /// untouched, so braces inside strings do not change the depth; \" in a regular string and
        /// the char literals '"' and '\"' do not end or start one.
        /// </summary>
        public static string IndentCSharpCode(string code)
        {
            var indentValue = "    ";
            var nl = Environment.NewLine;
            //
            if (string.IsNullOrWhiteSpace(code))
            {
                // Null, empty or whitespace-only code is returned unchanged.
                return code;
            }
            //
            var output = new StringBuilder();
            // The current indent; it grows by four spaces at each { and shrinks at each }.
            var indentString = string.Empty;
            // True once the current output line has text; it decides whether a brace needs its own
            // line and whether spaces are leading.
            var hasLine = false;
            var quoted = false;
            // In a verbatim string (@"...") a backslash escapes nothing.
            var verbatim = false;
            //
            for (int i = 0; i < code.Length; i++)
            {
                var ch = code[i];
                //
                if (ch == '"' && !quoted && !(i > 0 && (code[i - 1] == '\'' || code[i - 1] == '\\')))
                {
                    output.Append(ch);
                    quoted = true;
                    verbatim = i > 0 && code[i - 1] == '@';
                    continue;
                }
                if (ch == '"' && quoted)
                {
                    output.Append(ch);
                    quoted = false;
                    continue;
                }
                if (quoted)
                {
                    output.Append(ch);
                    if (ch == '\\' && !verbatim && i + 1 < code.Length) output.Append(code[++i]);
                    continue;
                }
                //
                // add indent after {
                if (ch == '{' && !quoted)
                {
                    // A brace after text on the same line is moved onto a line of its own.
                    if (hasLine) output.Append(nl);
                    output.Append(indentString).Append("{");
                    if (hasLine && !LineBreakFollows(code, i)) output.Append(nl);
                    indentString += indentValue;
                    hasLine = false;
                    continue;
                }
                // remove one indent before }
                if (ch == '}' && !quoted)
                {
                    // An unmatched } leaves the indent at zero instead of cutting below it.
                    if (indentString.Length > 0)
                    {
                        indentString = indentString.Substring(0, indentString.Length - indentValue.Length);
                    }
                    if (hasLine) output.Append(nl);
                    output.Append(indentString).Append("}");
                    if (hasLine && !LineBreakFollows(code, i)) output.Append(nl);
                    hasLine = false;
                    continue;
                }
                // remove all '\r' chars
                if (ch == '\r')
                {
                    continue;
                }
                // remove leading spaces, tabs
                if (ch == ' ' || ch == '\t')
                {
                    // Spaces and tabs are dropped only at the start of a line; inside a line they
                    // are kept.
                    if (!hasLine)
                    {
                        continue;
                    }
                }
                if (ch == '\n')
                {
                    // Every \n becomes Environment.NewLine, and the next line's text gets the
                    // current indent.
                    hasLine = false;
                    output.Append(nl);
                    continue;
                }
                if (!hasLine)
                {
                    output.Append(indentString);
                    hasLine = true;
                }
                output.Append(ch);
            }
            return output.ToString();
        }
        //
        // True when only white space stands between the brace at index and the next '\n', which
        // then ends the brace's line.
        private static bool LineBreakFollows(string code, int index)
        {
            var lineEnd = code.IndexOf('\n', index + 1);
            return lineEnd > 0 && string.IsNullOrWhiteSpace(code.Substring(index + 1, lineEnd - index - 1));
        }
        //
        public static string PreProcess(string code)
        {
            // Splitting on both \r and \n separately makes CRLF input gain a blank line after each
            // line.
            var lines = code.Split(Environment.NewLine.ToCharArray());
            var result = new StringBuilder();
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string line = lines[lineIndex].Trim();
                result.AppendLine(line);
            }
            return result.ToString();
        }
        //
    }
}
