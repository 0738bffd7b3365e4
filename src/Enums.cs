/*
 * Display modes that MainActivity toggles for the code editor: markup and font size.
 */
namespace Mini_CSharp_Pro
{
    public class Enums
    {
        public enum MarkUp { PlainText, Html }
        public enum FontSize { Large, Small }
    }
}
