/*
 * Editor screen that receives a project name, code and expression through intent extras and lets
 * the user format, run, save and share them. Compile builds a fresh Mono.CSharp Evaluator and runs
 * the code. It turns compiler reports into a dialog and a cursor position, evaluates the
 * expression and shows its value. Only then does it record the code and expression as the last
 * correct state that the repair button restores. Formatting goes through MakeCodePretty, whose
 * output depends on the shared _markup field. SaveLocal writes both the last-used settings read by
 * the start screen and per-project archives.
 */
using System;
using System.IO;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Text;
using Android.Graphics;
using Android.Util;

using Mono.CSharp;
using Mono;
namespace Mini_CSharp_Pro
{
    [Activity(Label = "")]
    public class MainActivity : Activity
    {
        //private member variables
        private string _projectName = string.Empty;
        /// <summary>
        /// Set from the intent in OnCreate and consumed once by DefaultCode; not read afterwards.
        /// </summary>
        private string _defaultCode = string.Empty;
        private string _defaultExpression = string.Empty;
        /// <summary>
        /// Starts as PlainText; SyntaxHighLight switches it to Html and nothing here switches it
        /// back, so after the first highlight the indent button and paste also produce highlighted
        /// text.
        /// </summary>
        private Enums.MarkUp _markup = Enums.MarkUp.PlainText;
        /// <summary>
        /// Tracks which of the two code sizes is applied; SetCodeFontSize flips it.
        /// </summary>
        private Enums.FontSize _codeFontSize = Enums.FontSize.Small;

        /// <summary>
        /// Order matters: the extras must be stored in the fields before DefaultCode reads them,
        /// and a missing extra becomes an empty string so the editors never receive null.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ActionBar.Hide();

            SetContentView(Resource.Layout.Main);
            // Keeps the soft keyboard closed when the screen opens, even though it contains edit
            // boxes.
            this.Window.SetSoftInputMode(SoftInput.StateHidden);
            _projectName = Intent.GetStringExtra(Constants.IntentProjectName) ?? string.Empty;
            _defaultCode = Intent.GetStringExtra(Constants.IntentExtraCode) ?? string.Empty;
            _defaultExpression = Intent.GetStringExtra(Constants.IntentExtraExpression) ?? string.Empty;

            InitButtons();
            InitTextAndEditBoxes();
            DefaultCode();

            FindViewById<EditText>(Resource.Id.editProjectName).Text = _projectName;
        }

        /// <summary>
        /// Back starts a new IntroActivity instead of returning through the back stack.
        /// </summary>
        public override void OnBackPressed()
        {
            var myIntent = new Intent(this, typeof(IntroActivity));
            StartActivity(myIntent);
        }
        /// <summary>
        /// Every button except compile gets the shared button text size; each click handler only
        /// delegates to a private method.
        /// </summary>
        private void InitButtons()
        {
            var buttonIndentCode = FindViewById<Button>(Resource.Id.btnIndentCode);
            buttonIndentCode.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonIndentCode.Click += ButtonIndent_Click;

            var buttonHighlightSyntaxCode = FindViewById<Button>(Resource.Id.btnSyntaxHighLightCode);
            buttonHighlightSyntaxCode.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonHighlightSyntaxCode.Click += ButtonHighlightSyntax_Click;

            var buttonCodeFontSize = FindViewById<Button>(Resource.Id.btnCodeTextSize);
            buttonCodeFontSize.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonCodeFontSize.Click += ButtonCodeFontSize_Click;

            var buttonCompile = FindViewById<Button>(Resource.Id.btnCompile);
            // The compile button uses a fixed 20 sp instead of the shared button size.
            buttonCompile.SetTextSize(ComplexUnitType.Sp, 20);
            buttonCompile.Click += ButtonCompile_Click;

            var buttonSaveCodeLocal = FindViewById<Button>(Resource.Id.btnSaveCode);
            buttonSaveCodeLocal.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonSaveCodeLocal.Click += ButtonSaveLocal_Click;

            var buttonCopyClipBoard = FindViewById<Button>(Resource.Id.btnCopyCode);
            buttonCopyClipBoard.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonCopyClipBoard.Click += ButtonCopyClipboard_Click;

            var buttonMailCode = FindViewById<Button>(Resource.Id.btnMailCode);
            buttonMailCode.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonMailCode.Click += ButtonMailCode_Click;

            var buttonPasteCode = FindViewById<Button>(Resource.Id.btnPasteCode);
            buttonPasteCode.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonPasteCode.Click += ButtonPasteCode_Click;

            var buttonRepairCode = FindViewById<Button>(Resource.Id.btnRepairCode);
            buttonRepairCode.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonRepairCode.Click += ButtonRepairCode_Click;
        }
        /// <summary>
        /// Applies the small code size and dark background to the three edit boxes, matching the
        /// initial Small value of _codeFontSize.
        /// </summary>
        private void InitTextAndEditBoxes()
        {
            var editProjectName = FindViewById<EditText>(Resource.Id.editProjectName);
            editProjectName.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
            editProjectName.SetBackgroundColor(Color.DarkGray);
            FindViewById<TextView>(Resource.Id.textCode).SetTextSize(ComplexUnitType.Sp, Constants.headersTextSize);

            //set background
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            editCode.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
            editCode.SetBackgroundColor(Color.DarkGray);
            FindViewById<TextView>(Resource.Id.textExpression).SetTextSize(ComplexUnitType.Sp, Constants.headersTextSize);

            var editEvaluate = FindViewById<EditText>(Resource.Id.editEvaluate);
            editEvaluate.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
            editEvaluate.SetBackgroundColor(Color.DarkGray);

            //set headers
            FindViewById<TextView>(Resource.Id.textSavebuttons).SetTextSize(ComplexUnitType.Sp, Constants.headersTextSize);
            FindViewById<TextView>(Resource.Id.textOtherbuttons).SetTextSize(ComplexUnitType.Sp, Constants.headersTextSize);
        }

        private void ButtonIndent_Click(object sender, EventArgs e)
        {
            MakeCodePretty();
        }
        private void ButtonHighlightSyntax_Click(object sender, EventArgs e)
        {
            SyntaxHighLight();
        }
        /// <summary>
        /// Switches to HTML mode for the rest of this activity's life and reformats at once.
        /// </summary>
        private void SyntaxHighLight()
        {
            _markup = Enums.MarkUp.Html;
            MakeCodePretty();
        }
        /// <summary>
        /// Rewrites the whole editor text. In plain mode it only indents. In HTML mode it
        /// preprocesses and indents, then passes the text through the UtilSyntaxHighLight
        /// replacements in a fixed order, finishing with newlines and tabs. The resulting markup is
        /// rendered with Html.FromHtml.
        /// </summary>
        private void MakeCodePretty()
        {
            string strResult;

            if (_markup == Enums.MarkUp.PlainText)
            {
                var editCode = FindViewById<EditText>(Resource.Id.editCode);
                strResult = UtilIndent.IndentCSharpCode(editCode.Text);
                editCode.Text = strResult;
            }
            else if (_markup == Enums.MarkUp.Html)
            {
                var editCode = FindViewById<EditText>(Resource.Id.editCode);
                strResult = UtilSyntaxHighLight.ReplaceOpeningsHaak(UtilIndent.IndentCSharpCode(UtilIndent.PreProcess(editCode.Text)));
                strResult = UtilSyntaxHighLight.ReplaceStringLiteral(strResult);
                strResult = UtilSyntaxHighLight.ReplaceCharLiteral(strResult);
                strResult = UtilSyntaxHighLight.ReplaceKeyWords(strResult);
                strResult = UtilSyntaxHighLight.ReplaceComments(strResult);
                strResult = UtilSyntaxHighLight.ReplaceNewLines(strResult);
                strResult = UtilSyntaxHighLight.ReplaceTabs(strResult);

                // The editor now holds styled text built from the markup; reading editCode.Text
                // later returns its characters without the tags, which is what Compile and
                // SaveLocal see.
                editCode.SetText(Android.Text.Html.FromHtml(strResult), TextView.BufferType.Normal);
                editCode.SetTextColor(Color.White);
            }
        }
        /// <summary>
        /// Overwrites the current code and expression, without asking, with the values Compile
        /// stored after its last successful evaluation.
        /// </summary>
        private void ButtonRepairCode_Click(object sender, EventArgs e)
        {
            string code = UtilBasicSettings.RetrieveSetting(UtilBasicSettings.settingLastCorrectCode);
            string expression = UtilBasicSettings.RetrieveSetting(UtilBasicSettings.settingLastCorrectExpression);

            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            var editExpression = FindViewById<EditText>(Resource.Id.editEvaluate);
            editCode.Text = code;
            editExpression.Text = expression;
            var dialog = new AlertDialog.Builder(this);
            dialog.SetMessage("Code and expression restored to last correctly compiled state");
            dialog.SetTitle(string.Empty);
            dialog.Show();
        }
        private void ButtonCompile_Click(object sender, EventArgs e)
        {
            Compile();
        }
        /// <summary>
        /// A new Evaluator is built on every call, so types and variables from earlier runs are not
        /// kept. Compiler reports go to a StringWriter through ConsoleReportPrinter, and any text
        /// there counts as a report. Errors stop before the expression is evaluated; warnings let
        /// evaluation continue.
        /// </summary>
        private void Compile()
        {
            var settings = new Mono.CSharp.CompilerSettings();
            settings.GenerateDebugInfo = true;
            var writer = new System.IO.StringWriter();
            var printer = new Mono.CSharp.ConsoleReportPrinter(writer);
            var evaluator = new Mono.CSharp.Evaluator(new Mono.CSharp.CompilerContext(settings, printer));

            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            string strCode = editCode.Text;

            evaluator.Run(strCode);
            string strError = writer.ToString();

            if (!string.IsNullOrEmpty(strError))
            {
                // -1 marks an unknown location; ParseRawErrorMessage may set both through ref, and
                // the check below treats any remaining -1 as unknown.
                int line = -1;
                int charPositionInLine = -1;
                string parsedErrorMessage = UtilParseError.ParseRawErrorMessage(strError, ref line, ref charPositionInLine);

                bool errorIsWarning = UtilParseError.ErrorIsWarning(parsedErrorMessage);
                // With a location, the parsed message is shown with the location string as the
                // dialog title and the cursor is moved to the error; without one, only the generic
                // error is shown.
                if (!errorIsWarning && line > -1 && charPositionInLine > -1)
                {
                    string errorlocation = UtilParseError.MakeNiceErrorLocationString(line, charPositionInLine);

                    ShowError(parsedErrorMessage, errorlocation);
                    // Turns the reported line and column into an absolute offset in the compiled
                    // text so SetSelection can place the cursor there.
                    int position = UtilParseError.PositionFromLineAndCharPos(strCode, line, charPositionInLine);
                    editCode.SetSelection(position);
                    return;
                }

                // Reached for errors without a location; a warning skips both branches and
                // evaluation goes ahead.
                if (!errorIsWarning)
                {
                    ShowError(Constants.generalError, Constants.errorTextBoxTitle);
                    return;
                }
            }

            var editExpression = FindViewById<EditText>(Resource.Id.editEvaluate);
            var expression = editExpression.Text;
            // Any exception from Evaluate shows the generic error and returns before the correct
            // state is saved.
            try
            {
                object objValueExpression = evaluator.Evaluate(expression);
                ShowEvaluationResult(objValueExpression);
            }
            catch (Exception)
            {
                ShowError(Constants.generalError, Constants.errorTextBoxTitle);
                return;
            }

            //save correct state for restoring afterwards.
            string preprocessedCode = UtilIndent.PreProcess(editCode.Text);
            UtilBasicSettings.SaveSetting(UtilBasicSettings.settingLastCorrectCode, preprocessedCode);
            UtilBasicSettings.SaveSetting(UtilBasicSettings.settingLastCorrectExpression, editExpression.Text);
        }
        /// <summary>
        /// Shows the value's ToString only when it fits the limits in Constants: a result counted
        /// as 30 lines, or one with a 41-character line, is refused, while 25 lines of 40
        /// characters each are shown. The copy button copies the result and then calls Show on the
        /// builder again, which opens a fresh result dialog.
        /// </summary>
        private void ShowEvaluationResult(object objResultaat)
        {
            string strResultaat = objResultaat.ToString();

            // only show result if it's not too long
            var numberOfLines = UtilGeneral.NumberOfLines(strResultaat);
            var longestLineLength = UtilGeneral.LongestLineInText(strResultaat);

            if (numberOfLines > Constants.MaximumNumberOfResultLines || longestLineLength > Constants.MaximumResultLineLength)
            {
                var dialog = new AlertDialog.Builder(this);
                dialog.SetMessage("Result is too long. Cannot show it.");
                dialog.SetTitle(Constants.errorTextBoxTitle);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton("Ok", (senderAlert, args) => { return; });
                dialog.Show();
            }
            else
            {
                var dialog = new AlertDialog.Builder(this);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton("Ok", (senderAlert, args) => { return; });
                dialog.SetNegativeButton("Copy Result To clipboard", (senderAlert, args) => { this.CopyTextToClipBoard(strResultaat); dialog.Show(); return; });
                dialog.SetTitle("Result");
                dialog.SetMessage(strResultaat);
                dialog.Show();
            }
        }
        /// <summary>
        /// Non-cancelable dialog that only its Ok button closes.
        /// </summary>
        private void ShowError(string errorMessage, string errorTitle)
        {
            var dialog = new AlertDialog.Builder(this);
            dialog.SetMessage(errorMessage);
            dialog.SetTitle(errorTitle);
            dialog.SetCancelable(false);
            dialog.SetPositiveButton("Ok", (senderAlert, args) => { return; });
            dialog.Show();
        }
        private void ButtonSaveLocal_Click(object sender, EventArgs e)
        {
            SaveLocal();
        }
        /// <summary>
        /// An empty or whitespace-only project name is refused with an error dialog. Otherwise it
        /// writes code, expression and name to the last-used settings that the start screen's
        /// continue button reads, then stores code and expression per project under the name's
        /// text.
        /// </summary>
        private void SaveLocal()
        {
            var editProjectName = FindViewById<EditText>(Resource.Id.editProjectName);
            if (string.IsNullOrEmpty(editProjectName.Text) || string.IsNullOrWhiteSpace(editProjectName.Text))
            {
                var errorDialog = new AlertDialog.Builder(this);
                errorDialog.SetCancelable(false);
                errorDialog.SetPositiveButton("Ok", (senderAlert, args) => { return; });
                errorDialog.SetTitle(Constants.errorTextBoxTitle);
                errorDialog.SetMessage("Could not save, no projectname given");
                errorDialog.Show();
                return;
            }

            //extract relevant code to save
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            var editExpression = FindViewById<EditText>(Resource.Id.editEvaluate);
            // Saved code goes through UtilIndent.PreProcess, the same step Compile applies before
            // storing the last correct code.
            string code2Save = UtilIndent.PreProcess(editCode.Text);

            //save in phone's settings
            UtilBasicSettings.SaveSetting(UtilBasicSettings.settingLastUsedCode, code2Save);
            UtilBasicSettings.SaveSetting(UtilBasicSettings.settingLastUsedExpression, editExpression.Text);
            UtilBasicSettings.SaveSetting(UtilBasicSettings.settingLastUsedProjectName, editProjectName.Text);

            //save in archive files
            UtilSaveCodeSettings.SaveSetting(editProjectName.Text, code2Save);
            UtilSaveExpressionSettings.SaveSetting(editProjectName.Text, editExpression.Text);

            var dialog = new AlertDialog.Builder(this);
            var message = "Code saved to project \"" + editProjectName.Text + "\"";
            dialog.SetMessage(message);
            dialog.Show();
        }
        private void ButtonCopyClipboard_Click(object sender, EventArgs e)
        {
            CopyCodeClipboard();
        }
        private void CopyCodeClipboard()
        {
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            CopyTextToClipBoard(editCode.Text);
            var dialog = new AlertDialog.Builder(this);
            dialog.SetMessage("Code copied to clipboard.");
            dialog.Show();
        }
        /// <summary>
        /// Replaces the clipboard content with plain text through the ClipboardManager Text
        /// property.
        /// </summary>
        private void CopyTextToClipBoard(string text)
        {
            Android.Content.ClipboardManager clipManager = (Android.Content.ClipboardManager)this.GetSystemService(Context.ClipboardService);
            clipManager.Text = text;
        }
        private void ButtonMailCode_Click(object sender, EventArgs e)
        {
            MailOrShareCode();
        }
        /// <summary>
        /// Shares the code as plain intent text; the message/rfc822 type narrows the system's
        /// choice of receivers to apps that handle mail.
        /// </summary>
        private void MailOrShareCode()
        {
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            var intent = new Intent(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraSubject, "Code from Mini C#");
            intent.PutExtra(Intent.ExtraText, editCode.Text);
            intent.SetType("message/rfc822");
            this.StartActivity(intent);
        }
        private void ButtonPasteCode_Click(object sender, EventArgs e)
        {
            PasteCode();
        }
        /// <summary>
        /// Inserts clipboard text at the selection start without removing any selected text, then
        /// reformats everything. Example: text "abcd" with selection 1 to 3 and clipboard "XY"
        /// becomes "aXYbcd". The old selection offsets are reapplied before MakeCodePretty rewrites
        /// the text.
        /// </summary>
        private void PasteCode()
        {
            Android.Content.ClipboardManager clipManager = (Android.Content.ClipboardManager)this.GetSystemService(Context.ClipboardService);
            if (clipManager.HasText)
            {
                var text2Add = clipManager.Text;
                var editCode = FindViewById<EditText>(Resource.Id.editCode);

                int selectionstart = editCode.SelectionStart;
                int selectionend = editCode.SelectionEnd;

                var firstpart = editCode.Text.Substring(0, selectionstart);
                var length2Substr = editCode.Text.Length - selectionstart;
                var lastpart = editCode.Text.Substring(selectionstart, length2Substr);

                var strBuilderTotalText = new StringBuilder();
                strBuilderTotalText.Append(firstpart);
                strBuilderTotalText.Append(text2Add);
                strBuilderTotalText.Append(lastpart);
                editCode.Text = strBuilderTotalText.ToString();
                editCode.SetSelection(selectionstart, selectionend);
                MakeCodePretty();
            }
            else
            {
                var dialog = new AlertDialog.Builder(this);
                dialog.SetMessage("No text was present in clipboard.");
                dialog.Show();
            }
        }
        /// <summary>
        /// Called once from OnCreate while _markup is still PlainText, so the incoming code is only
        /// indented; the expression is shown unchanged.
        /// </summary>
        private void DefaultCode()
        {
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            editCode.Text = _defaultCode;
            MakeCodePretty();

            var editExpression = FindViewById<EditText>(Resource.Id.editEvaluate);
            editExpression.Text = _defaultExpression;
        }
        private void ButtonCodeFontSize_Click(object sender, EventArgs e)
        {
            SetCodeFontSize();
        }
        /// <summary>
        /// Toggles the project name, code and expression boxes between the small and large code
        /// sizes; the button label names the size the next tap will apply.
        /// </summary>
        private void SetCodeFontSize()
        {
            var editProjectName = FindViewById<EditText>(Resource.Id.editProjectName);
            var editCode = FindViewById<EditText>(Resource.Id.editCode);
            var editExpression = FindViewById<EditText>(Resource.Id.editEvaluate);
            var buttonCodeFontSize = FindViewById<Button>(Resource.Id.btnCodeTextSize);

            if (_codeFontSize == Enums.FontSize.Small)
            {
                editProjectName.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeLarge);
                editCode.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeLarge);
                editExpression.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeLarge);
                _codeFontSize = Enums.FontSize.Large;
                buttonCodeFontSize.Text = "Small Font";
            }
            else if (_codeFontSize == Enums.FontSize.Large)
            {
                editProjectName.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
                editCode.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
                editExpression.SetTextSize(ComplexUnitType.Sp, Constants.codeTextSizeSmall);
                _codeFontSize = Enums.FontSize.Small;
                buttonCodeFontSize.Text = "Large Font";
            }
        }
    }
}
