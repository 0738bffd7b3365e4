/*
 * Text helpers that read an embedded resource of the executing assembly, count the lines of a text
 * and the length of its longest line, and build a time-stamped project name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Mini_CSharp_Pro
{
    public class UtilGeneral
    {
        public static string TextfromResourceFile(string resourcefilename)
        {
            // The argument must match a manifest resource name exactly. When none matches, the
            // stream is null and the StreamReader constructor throws.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcefilename))
            using (var streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }
        //
        public static int NumberOfLines(string text)
        {
            // Splits at each character of Environment.NewLine separately. An empty text still
            // yields one part, so the result is 1.
            return text.Split(Environment.NewLine.ToCharArray()).Length;
        }
        //
        public static int LongestLineInText(string text)
        {
            var longestline = 0;
            var lines = text.Split(Environment.NewLine.ToCharArray());
            foreach (var line in lines)
            {
                if (line.Length > longestline) { longestline = line.Length; }
            }
            return longestline;
        }
        //
        public static string MakeNewProjetName()
        {
            var result = new StringBuilder();
            result.Append("Project_");
            var now = DateTime.Now;
            // ToLongDateString follows the current culture; only its ", " separators become
            // underscores.
            var datum = now.ToLongDateString().Replace(", ", "_");
            result.Append(datum);
            result.Append("_");
            // Hour and minute are padded to two digits, so 7 and 5 give "07:05".
            var uur = AddToSingleNumberString(now.Hour.ToString());
            result.Append(uur);
            result.Append(":");
            var minuten = AddToSingleNumberString(now.Minute.ToString());
            result.Append(minuten);
            return result.ToString();
        }
        //
        private static string AddToSingleNumberString(string numberstring)
        {
            if (numberstring.Length == 1) { return "0" + numberstring; }
            return numberstring;
        }
        //
    }
}
