/*
 * Start screen that picks the initial project name, code and expression for the editor and hands
 * them to MainActivity. The values come from one of three sources: the last saved settings, the
 * embedded empty template, or a code recipe tapped in the list. A recipe's name selects both an
 * embedded template resource and a sample expression from Constants. Every path converges on
 * GotoMain, which passes the values as intent extras. Opening a saved program instead starts
 * SaveFilesActivity with no extras.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Util;

namespace Mini_CSharp_Pro
{
    /// <summary>
    /// Launcher activity locked to portrait orientation.
    /// </summary>
    [Activity(Label = "Mini C# Pro", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class IntroActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ActionBar.Hide();
            SetContentView(Resource.Layout.Intro);

            InitButtons();
            InitListView();
        }
        /// <summary>
        /// Back sends the whole task to the background instead of finishing this launcher activity.
        /// </summary>
        public override void OnBackPressed()
        {
            MoveTaskToBack(true);
        }
        /// <summary>
        /// Button labels and text sizes are set here in code rather than in the layout; each button
        /// gets its own click handler.
        /// </summary>
        private void InitButtons()
        {
            var buttonContinue = FindViewById<Button>(Resource.Id.btnContinue);
            buttonContinue.Text = "Continue with last saved program";
            buttonContinue.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonContinue.Click += ButtonContinue_Click;

            var buttonOpenSaved = FindViewById<Button>(Resource.Id.btnOpenSavedprogram);
            buttonOpenSaved.Text = "Open a saved program";
            buttonOpenSaved.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonOpenSaved.Click += ButtonOpenSaved_Click;

            var buttonEmptyTemplate = FindViewById<Button>(Resource.Id.btnEmptyTemplate);
            buttonEmptyTemplate.Text = "Start with Empty Template";
            buttonEmptyTemplate.SetTextSize(ComplexUnitType.Sp, Constants.buttonTextSize);
            buttonEmptyTemplate.Click += ButtonEmptyTemplate_Click;
        }
        /// <summary>
        /// Fills the recipe list from MakeCodeRecipes through a one-line-per-item ArrayAdapter; a
        /// tap is handled by Listview_ItemClick using the row position.
        /// </summary>
        private void InitListView()
        {
            var listview = FindViewById<ListView>(Resource.Id.listCodeRecipes);
            listview.SetBackgroundColor(Color.DarkGray);

            var listItems = MakeListCodeRecipes();

            var adapter = new ArrayAdapter(this.ApplicationContext, Android.Resource.Layout.SimpleListItem1, listItems);
            listview.Adapter = adapter;

            listview.ItemClick += Listview_ItemClick;
        }
        /// <summary>
        /// These display strings also serve as lookup keys in GetCodeFromCodeRecipeName and
        /// GetExpressionFromCodeRecipeName, so renaming one here requires changing both lookups, or
        /// the recipe falls back to the empty template with no expression.
        /// </summary>
        private List<string> MakeListCodeRecipes()
        {
            var listItems = new List<string>();

            listItems.Add("Ascii Rectangle");
            listItems.Add("Palindrome");
            listItems.Add("Roman Numerals");
            listItems.Add("To Binary Converter");
            listItems.Add("Mortgage Calculator");
            listItems.Add("KSP Delta V Calculator");
            return listItems;
        }
        /// <summary>
        /// A tapped recipe always starts a new project: the row's name picks the template code and
        /// sample expression, and a fresh project name is generated.
        /// </summary>
        private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var recipeName = GetSelectedCodeRecipeName(e.Position);

            string projectName = UtilGeneral.MakeNewProjetName();
            string code = GetCodeFromCodeRecipeName(recipeName);
            string expression = GetExpressionFromCodeRecipeName(recipeName);
            GotoMain(projectName, code, expression);
        }
        /// <summary>
        /// Reads the item back from the list's adapter at the tapped position; the items are the
        /// strings from MakeCodeRecipes, so ToString returns the recipe name.
        /// </summary>
        private string GetSelectedCodeRecipeName(int selectedRowNumber)
        {
            var listview = FindViewById<ListView>(Resource.Id.listCodeRecipes);
            var selectedItem = listview.GetItemAtPosition(selectedRowNumber);
            return selectedItem.ToString();
        }
        /// <summary>
        /// Maps a recipe name to an embedded resource name. The first five names match ignoring
        /// case, while the last two need an exact match; any other name yields the empty template.
        /// </summary>
        private string GetCodeFromCodeRecipeName(string recipeName)
        {
            if (recipeName.Equals("Ascii Rectangle", StringComparison.OrdinalIgnoreCase))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.AsciiRectangleTemplate.txt");
            }
            if (recipeName.Equals("Palindrome", StringComparison.OrdinalIgnoreCase))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.PalindromeTemplate.txt");
            }
            if (recipeName.Equals("Roman Numerals", StringComparison.OrdinalIgnoreCase))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.RomanNumbersTemplate.txt");
            }

            if (recipeName.Equals("To Binary Converter", StringComparison.OrdinalIgnoreCase))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.ToBinaryTemplate.txt");
            }
            if (recipeName.Equals("Simple Linq Query", StringComparison.OrdinalIgnoreCase))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.SimpleLinqTemplate.txt");
            }
            if (recipeName.Equals("Mortgage Calculator"))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.MortgageCalculatorTemplate.txt");
            }
            if (recipeName.Equals("KSP Delta V Calculator"))
            {
                return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.KSPDeltaVCalculatorTemplate.txt");
            }
            return UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.EmptyTemplate.txt");
        }
        /// <summary>
        /// Parallel to GetCodeFromCodeRecipeName with the same matching rules; an unknown name
        /// gives an empty expression, so the editor opens with an empty expression box.
        /// </summary>
        private string GetExpressionFromCodeRecipeName(string recipeName)
        {
            if (recipeName.Equals("Ascii Rectangle", StringComparison.OrdinalIgnoreCase))
            {
                return Constants.expresionDrawAsciiRectangle;
            }
            if (recipeName.Equals("Palindrome", StringComparison.OrdinalIgnoreCase))
            {
                return Constants.expressionPalindrome;
            }
            if (recipeName.Equals("Roman Numerals", StringComparison.OrdinalIgnoreCase))
            {
                return Constants.expresionToRomanNumber;
            }

            if (recipeName.Equals("To Binary Converter", StringComparison.OrdinalIgnoreCase))
            {
                return Constants.expressionToBinary;
            }
            if (recipeName.Equals("Simple Linq Query", StringComparison.OrdinalIgnoreCase))
            {
                return Constants.expressionSimpleLinq;
            }
            if (recipeName.Equals("Mortgage Calculator"))
            {
                return Constants.expressionMortgageCalculator;
            }
            if (recipeName.Equals("KSP Delta V Calculator"))
            {
                return Constants.expressionKSPDeltaVCalculator;
            }

            return string.Empty;
        }

        /// <summary>
        /// Reopens the state that MainActivity.SaveLocal last stored in settings. Empty stored code
        /// falls back to the empty template, and an empty stored name to a newly generated one. The
        /// expression is passed as retrieved, and MainActivity turns a missing extra into an empty
        /// string.
        /// </summary>
        private void ButtonContinue_Click(object sender, EventArgs e)
        {
            string code = UtilBasicSettings.RetrieveSetting(UtilBasicSettings.settingLastUsedCode);
            string expression = UtilBasicSettings.RetrieveSetting(UtilBasicSettings.settingLastUsedExpression);
            if (string.IsNullOrEmpty(code))
            {
                code = UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.EmptyTemplate.txt");
            }

            string projectName = UtilBasicSettings.RetrieveSetting(UtilBasicSettings.settingLastUsedProjectName);

            if (string.IsNullOrEmpty(projectName))
            {
                projectName = UtilGeneral.MakeNewProjetName();
            }

            GotoMain(projectName, code, expression);
        }
        /// <summary>
        /// Opens SaveFilesActivity without extras; this activity is not finished and stays on the
        /// back stack.
        /// </summary>
        private void ButtonOpenSaved_Click(object sender, EventArgs e)
        {
            var myIntent = new Intent(this, typeof(SaveFilesActivity));
            StartActivity(myIntent);

        }
        /// <summary>
        /// New project from the empty template with no expression.
        /// </summary>
        private void ButtonEmptyTemplate_Click(object sender, EventArgs e)
        {
            string projectName = UtilGeneral.MakeNewProjetName();
            string code = UtilGeneral.TextfromResourceFile("Mini_CSharp_Pro.CodeExamples.EmptyTemplate.txt");
            string expression = string.Empty;
            GotoMain(projectName, code, expression);
        }

        private void ButtonSettings_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Single hand-off point to the editor: the three values travel as string extras keyed by
        /// the Constants intent names that MainActivity.OnCreate reads. This activity is not
        /// finished, so each call starts a new MainActivity on top of it.
        /// </summary>
        private void GotoMain(string projectName, string code, string expression)
        {
            var myIntent = new Intent(this, typeof(MainActivity));
            myIntent.PutExtra(Constants.IntentProjectName, projectName);
            myIntent.PutExtra(Constants.IntentExtraCode, code);
            myIntent.PutExtra(Constants.IntentExtraExpression, expression);
            this.StartActivity(myIntent);

        }
    }
}
