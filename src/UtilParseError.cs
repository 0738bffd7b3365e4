/*
 * Turns a compiler error message into a short text plus its line and column, and maps a line and
 * column back to a character offset in the source. ParseRawErrorMessage finds the first
 * "digits,digits" pair and returns it through the ref parameters. It then strips the "(line,col):"
 * prefix and cuts the rest to Constants.maximumErrorMessageLength.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;

namespace Mini_CSharp_Pro
{
    public class UtilParseError
    {
        public static string ParseRawErrorMessage(string errorMessage
                                                 ,ref int lineNumber
                                                 ,ref int charPosition)
        {
            try
            {
                var locationPattern="(\\d+,\\d+)";
                // Value is the whole match, so "(12,5): error CS1002: ; expected" gives "12,5".
                // With no match it is empty.
                var errorLocation=Regex.Match(errorMessage,locationPattern).Value;
                GetErrorLocation(errorLocation,ref lineNumber,ref charPosition);
                errorMessage = RemoveLocationPartFromError(errorMessage,errorLocation);
                return ShortenMessage(errorMessage);
            }
            catch
            {
                // Reached, for instance, when no location was found. Convert.ToInt32("") throws
                // before either ref value is assigned, so both keep what the caller passed, and
                // the full message is returned without shortening.
                return errorMessage;
            }
        }
        //
        private static string ShortenMessage(string message)
        {
            if (message.Length > Constants.maximumErrorMessageLength) return message.Substring(0, Constants.maximumErrorMessageLength);
            return message;
        }
        //
        private static void GetErrorLocation(string errorLocation
                                            ,ref int lineNumber
                                            ,ref int charPosition)
        {
            var parts=errorLocation.Split(",".ToCharArray());
            lineNumber=Convert.ToInt32(parts[0]);
            charPosition=Convert.ToInt32(parts[1]);
        }
        //
        private static string RemoveLocationPartFromError(string error
                                                         ,string errorLocation)
        {
            var errorLocationString=new StringBuilder();
            errorLocationString.Append("(");
            errorLocationString.Append(errorLocation);
            errorLocationString.Append("):");
            errorLocation=errorLocationString.ToString();
            // Continuing the example, "(12,5):" is removed, which leaves " error CS1002: ;
            // expected" with its leading space.
            return error.Replace(errorLocation,string.Empty);
        }
        //
        public static string MakeNiceErrorLocationString(int lineNumber
                                                        ,int charPosition)
        {
            var error=new StringBuilder();
            error.Append("Error at: line ");
            error.Append(lineNumber.ToString());
            error.Append(", position ");
            error.Append(charPosition.ToString());
            return error.ToString();
        }
        //
        public static int PositionFromLineAndCharPos(string text
                                                    ,int errorlineNumber
                                                    ,int errorCharPos)
        {
            var position=0;
            var lines=text.Split(Environment.NewLine.ToCharArray());
            for (int lineCount=1; lineCount<=lines.Length; lineCount++)
            {
                if (lineCount == errorlineNumber) { return position + errorCharPos; }
                position = position + lines[lineCount-1].Length+1;
            }
            return 0;
        }
        //
        public static bool ErrorIsWarning(string errorString)
        {
            // The leading space matches text left by RemoveLocationPartFromError, as in " warning
            // ...".
            if (errorString.StartsWith(" warning "))
            {
                return true;
            }
            return false;
        }
        //
    }
}
