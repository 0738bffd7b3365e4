/*
 * Compile-time settings shared by the activities: text sizes in sp, limits on displayed results,
 * intent extra keys, sample expressions paired with code recipes, and dialog texts.
 */
namespace Mini_CSharp_Pro
{
    public class Constants
    {
        public const int headersTextSize = 15;
        public const int codeTextSizeSmall = 10;
        public const int codeTextSizeLarge = 16;
        public const int buttonTextSize = 9;

        /// <summary>
        /// ShowEvaluationResult refuses to display a result with more than 25 lines or any line
        /// longer than 40 characters.
        /// </summary>
        public const int MaximumNumberOfResultLines = 25;
        public const int MaximumResultLineLength = 40;

        //Intents
        public const string IntentProjectName = "ProjectName";
        /// <summary>
        /// IntroActivity.GotoMain writes extras under these keys and MainActivity.OnCreate reads
        /// them back, so both sides must use the same constants.
        /// </summary>
        public const string IntentExtraCode = "Code";
        public const string IntentExtraExpression = "Expression";

        //Expressions
        public const string expressionPalindrome = "MiniCSharp.UtilString.IsPalindrome(\"kayak\");";
        public const string expressionToBinary = "MiniCSharp.Util.Decimal2Binary(3);";
        public const string expresionDrawAsciiRectangle = "MiniCSharp.Util.PrintRectangle(5, 5,'#');";
        public const string expresionToRomanNumber = "MiniCSharp.Util.Arabic2Roman(1974);";
        public const string expressionSimpleLinq = "MiniCSharp.Util.DoSimpleLinqQuery();";
        public const string expressionMortgageCalculator = "MiniCSharp.UtilMortgage.CalculateMonthlyPayment(170000, 2.7, 30);";
        public const string expressionKSPDeltaVCalculator = "MiniCSharp.UtilRocket.CalculateDeltaV(50, 30, 500);";

        // error messages
        public const string errorTextBoxTitle = "Error";
        public const string questionTextboxTitle = "?";
        public const string generalError = "Runtime-error in code and/or expression.";

        public const int maximumErrorMessageLength = 1000;
    }
}
