/*
 * Drives the app through a simulated phone to check compiling and evaluating code. Each test opens
 * the editor, enters a program and an expression, taps compile and then reads the title and
 * message of the dialog that appears. The shared Divider program returns 10 divided by its
 * argument. Small edits to it give a normal result, a runtime fault, a syntax error or a warning.
 * The Compile helper always opens the empty template before typing.
 */
using System;
using System.Linq;
using Android.Widget;
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class CompileTests
    {
        /// <summary>
        /// With integer division, C(2) gives 5 and C(5) gives 2. C(0) compiles but fails when the
        /// expression is evaluated.
        /// </summary>
        private const string Divider = "namespace A\n{\n    public class B\n    {\n        public static int C(int x)\n        {\n            return 10 / x;\n        }\n    }\n}";

        private static Phone Compile(string code, string expression)
        {
            var phone = new Phone();
            // This tap comes first so that the editor screen is on top before the code and
            // expression boxes are typed into.
            phone.Device.Tap("btnEmptyTemplate");
            phone.Device.Type("editCode", code);
            phone.Device.Type("editEvaluate", expression);
            phone.Device.Tap("btnCompile");
            return phone;
        }

        [Theory]
        [InlineData(0, "#####\n#####\n#####\n#####\n#####")]
        [InlineData(1, "True")]
        [InlineData(2, "MCMLXXIV")]
        [InlineData(3, "11")]
        [InlineData(4, "689.52")]
        [InlineData(5, "2504.7")]
        public void EachExampleOpensAndCompilesToItsValue(int row, string value)
        {
            var phone = new Phone();
            phone.Device.Item(row);
            Assert.StartsWith("Project_", phone.View<EditText>(Resource.Id.editProjectName).Text);
            Assert.Contains("namespace MiniCSharp", phone.View<EditText>(Resource.Id.editCode).Text);

            phone.Device.Tap("btnCompile");

            Assert.Equal("Result", phone.Device.Dialog.Title);
            Assert.Equal(value.Replace("\n", Environment.NewLine), phone.Device.Dialog.Message);
        }

        [Fact]
        public void EmptyTemplateOpensWithoutExpression()
        {
            var phone = new Phone();
            phone.Device.Tap("btnEmptyTemplate");

            Assert.IsType<MainActivity>(phone.Device.Top);
            Assert.Contains("public class Util", phone.View<EditText>(Resource.Id.editCode).Text);
            Assert.Equal(string.Empty, phone.View<EditText>(Resource.Id.editEvaluate).Text);
        }

        [Fact]
        public void CopyResultPutsTheValueOnTheClipboardAndShowsItAgain()
        {
            var phone = Compile(Divider, "A.B.C(2);");
            // Pressing the dialog button copies the value. The result dialog is then shown again,
            // so the title is still "Result".
            phone.Device.Press("Copy Result To clipboard");

            Assert.Equal("5", phone.Device.Clipboard);
            Assert.Equal("Result", phone.Device.Dialog.Title);
        }

        [Fact]
        public void ErrorShowsItsLocationAndMovesTheCursorThere()
        {
            var code = Divider.Replace("10 / x;", "10 / x");
            var phone = Compile(code, "A.B.C(2);");

            Assert.Equal("Error at: line 8, position 8", phone.Device.Dialog.Title);
            Assert.Contains("error CS1525", phone.Device.Dialog.Message);
            var lines = code.Split('\n');
            var lineStart = lines.Take(7).Sum(line => line.Length + 1);
            Assert.Equal(lineStart + 8, phone.View<EditText>(Resource.Id.editCode).SelectionStart);
        }

        [Fact]
        public void WarningAloneStillEvaluates()
        {
            // The unused local only raises a warning, so evaluation still runs: 10 / 5 = 2.
            var phone = Compile(Divider.Replace("return", "int unused; return"), "A.B.C(5);");

            Assert.Equal("Result", phone.Device.Dialog.Title);
            Assert.Equal("2", phone.Device.Dialog.Message);
        }

        [Fact]
        public void FaultInTheExpressionShowsTheGenericError()
        {
            // Division by zero happens during evaluation, so the dialog shows the fixed Constants
            // texts instead of compiler output.
            var phone = Compile(Divider, "A.B.C(0);");

            Assert.Equal(Constants.errorTextBoxTitle, phone.Device.Dialog.Title);
            Assert.Equal(Constants.generalError, phone.Device.Dialog.Message);
        }

        [Theory]
        [InlineData("new string('x', 40);", "Result")]
        [InlineData("new string('x', 41);", "Error")]
        [InlineData("string.Join(\"\\n\", new string[25]);", "Result")]
        [InlineData("string.Join(\"\\n\", new string[26]);", "Error")]
        public void ResultsOverTheLimitsAreRefused(string expression, string title)
        {
            var phone = Compile(Divider, expression);

            Assert.Equal(title, phone.Device.Dialog.Title);
        }

        [Fact]
        public void RestorePutsBackTheLastCorrectlyCompiledCode()
        {
            // This successful compile is what Restore puts back; the broken code compiled next is
            // not.
            var phone = Compile(Divider, "A.B.C(2);");
            phone.Device.Press("Ok");
            phone.Device.Type("editCode", "broken {");
            phone.Device.Type("editEvaluate", "A.B.C(");
            phone.Device.Tap("btnCompile");
            phone.Device.Press("Ok");

            phone.Device.Tap("btnRepairCode");

            // Restored code is compared in PreProcess form, with each line trimmed, not as
            // originally typed.
            Assert.Equal(UtilIndent.PreProcess(Divider), phone.View<EditText>(Resource.Id.editCode).Text);
            Assert.Equal("A.B.C(2);", phone.View<EditText>(Resource.Id.editEvaluate).Text);
        }
    }
}
