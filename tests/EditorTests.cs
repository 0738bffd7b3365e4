/*
 * Checks the editor's buttons through the simulated phone: indenting, syntax colouring, font size,
 * saving, copy, paste, mail and Back. The Editor helper opens the empty template and replaces its
 * code, and Code reads the code box back. Saved values are checked directly through the settings
 * helpers.
 */
using System.Linq;
using Android.Content;
using Android.Widget;
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        private static Phone Editor(string code)
        {
            var phone = new Phone();
            phone.Device.Tap("btnEmptyTemplate");
            phone.Device.Type("editCode", code);
            return phone;
        }
        private static string Code(Phone phone)
        {
            return phone.View<EditText>(Resource.Id.editCode).Text;
        }

        [Fact]
        public void IndentReindentsByBraceDepth()
        {
            // Indenting adds four spaces per open brace and leaves the brace lines themselves at
            // their own depth.
            var phone = Editor("class A\n{\nint x;\n}");
            phone.Device.Tap("btnIndentCode");

            Assert.Equal("class A\n{\n    int x;\n}", Code(phone));
        }

        [Fact]
        public void HighlightColoursTheCodeAndIndentKeepsItColoured()
        {
            // The "<" inside the string and the comment test that highlighting keeps both as plain
            // text while colouring them.
            var phone = Editor("class A\n{\nstring s = \"a<b\"; // note\n}");
            phone.Device.Tap("btnSyntaxHighLightCode");

            var editCode = phone.View<EditText>(Resource.Id.editCode);
            Assert.Equal("class A\n{\n\u00a0\u00a0\u00a0\u00a0string s = \"a<b\"; // note\n}\n", editCode.Text);
            var expected = new[] { "class=AQUA", "string=AQUA", "\"a<b\"=RED", "// note=GREEN" };
            // Keywords are AQUA, string literals RED and comments GREEN. Tapping indent afterwards
            // must leave exactly the same spans.
            Assert.Equal(expected, Colours(editCode));
            phone.Device.Tap("btnIndentCode");
            Assert.Equal(expected, Colours(editCode));
        }
        private static string[] Colours(EditText editCode)
        {
            // Spans are sorted by start and turned into "text=colour" pairs, so the check does not
            // depend on the order the spans are stored in.
            return editCode.Spans.OrderBy(span => span.Start)
                .Select(span => editCode.Text.Substring(span.Start, span.End - span.Start) + "=" + span.Color).ToArray();
        }

        [Fact]
        public void HighlightedCodeStillCompilesAndSavesAsPlainCode()
        {
            var phone = Editor("namespace A\n{\npublic class B\n{\npublic static int C() { return 7; }\n}\n}");
            phone.Device.Tap("btnSyntaxHighLightCode");
            phone.Device.Type("editEvaluate", "A.B.C();");
            phone.Device.Tap("btnCompile");
            // The coloured code still compiles, C() returning 7.
            Assert.Equal("7", phone.Device.Dialog.Message);
            phone.Device.Press("Ok");

            phone.Device.Type("editProjectName", "p");
            phone.Device.Tap("btnSaveCode");

            Assert.StartsWith("namespace A\n{\npublic class B\n", UtilSaveCodeSettings.RetrieveSetting("p"));
        }

        [Fact]
        public void FontSizeTogglesTheEditBoxesAndTheButtonNamesTheOtherSize()
        {
            // The button names the size a tap switches to. The first tap sets all three boxes to
            // 16 and the second sets them back to 10.
            var phone = Editor("class A {}");
            var button = phone.View<Button>(Resource.Id.btnCodeTextSize);
            var boxes = new[] { Resource.Id.editProjectName, Resource.Id.editCode, Resource.Id.editEvaluate };
            Assert.Equal("Large Font", button.Text);

            phone.Device.Tap("btnCodeTextSize");
            Assert.Equal("Small Font", button.Text);
            Assert.All(boxes, id => Assert.Equal(16, phone.View<EditText>(id).TextSize));

            phone.Device.Tap("btnCodeTextSize");
            Assert.Equal("Large Font", button.Text);
            Assert.All(boxes, id => Assert.Equal(10, phone.View<EditText>(id).TextSize));
        }

        [Fact]
        public void SaveStoresForContinueAndUnderTheProjectName()
        {
            // Save strips the indentation and adds a trailing newline, giving "class A\n{\nint
            // x;\n}\n".
            var phone = Editor("class A\n{\n    int x;\n}");
            phone.Device.Type("editEvaluate", "1 + 1;");
            phone.Device.Type("editProjectName", "demo");
            phone.Device.Tap("btnSaveCode");

            Assert.Equal("Code saved to project \"demo\"", phone.Device.Dialog.Message);
            // Save writes to two stores. The basic settings keys hold the last save for Continue,
            // and the project stores hold code and expression under the project name.
            Assert.Equal("class A\n{\nint x;\n}\n", UtilBasicSettings.RetrieveSetting("SettingCode"));
            Assert.Equal("1 + 1;", UtilBasicSettings.RetrieveSetting("SettingExpression"));
            Assert.Equal("demo", UtilBasicSettings.RetrieveSetting("SettingProjectName"));
            Assert.Equal("class A\n{\nint x;\n}\n", UtilSaveCodeSettings.RetrieveSetting("demo"));
            Assert.Equal("1 + 1;", UtilSaveExpressionSettings.RetrieveSetting("demo"));
        }

        [Theory]
        [InlineData("")]
        [InlineData("   ")]
        public void SaveWithoutProjectNameShowsAnErrorAndStoresNothing(string name)
        {
            var phone = Editor("class A {}");
            phone.Device.Type("editProjectName", name);
            phone.Device.Tap("btnSaveCode");

            Assert.Equal("Could not save, no projectname given", phone.Device.Dialog.Message);
            // Nothing is written: there are no project keys and SettingCode stays empty.
            Assert.Empty(UtilSaveCodeSettings.GetAllSettingKeys());
            Assert.Equal(string.Empty, UtilBasicSettings.RetrieveSetting("SettingCode"));
        }

        [Fact]
        public void CopyPutsTheCodeOnTheClipboard()
        {
            var phone = Editor("class A {}");
            phone.Device.Tap("btnCopyCode");

            Assert.Equal("class A {}", phone.Device.Clipboard);
            Assert.Equal("Code copied to clipboard.", phone.Device.Dialog.Message);
        }

        [Fact]
        public void PasteInsertsAtTheCursorAndReindents()
        {
            var phone = Editor("class A {\n}");
            // Offset 9 is just after "class A {", so "int x;" goes inside the braces. Reindenting
            // then puts the brace on its own line, leaving "class A " with its trailing space.
            phone.Device.Cursor("editCode", 9);
            phone.Device.Clipboard = "int x;";
            phone.Device.Tap("btnPasteCode");

            Assert.Equal("class A \n{\n    int x;\n}", Code(phone));
        }

        [Fact]
        public void PasteWithAnEmptyClipboardSaysSo()
        {
            var phone = Editor("class A {}");
            // The clipboard is never set, so paste shows a message and leaves the code unchanged.
            phone.Device.Tap("btnPasteCode");

            Assert.Equal("No text was present in clipboard.", phone.Device.Dialog.Message);
            Assert.Equal("class A {}", Code(phone));
        }

        [Fact]
        public void MailHandsTheCodeToTheShareSheet()
        {
            var phone = Editor("class A {}");
            phone.Device.Tap("btnMailCode");

            // Mailing writes a share-sheet line to the phone's Output, with type message/rfc822, a
            // fixed subject and the code as text.
            Assert.Equal("Share sheet: type message/rfc822, subject \"Code from Mini C#\", text:\nclass A {}\n", phone.Output.ToString());
        }

        [Fact]
        public void BackOpensTheIntroScreen()
        {
            var phone = Editor("class A {}");
            // Back from the editor returns to the intro screen.
            phone.Device.Back();

            Assert.IsType<IntroActivity>(phone.Device.Top);
        }
    }
}
