/*
 * Lists every saved project by name, opens one in MainActivity on tap, and deletes one after a
 * confirmation on long tap. The names are the keys of the code store in UtilSaveCodeSettings. The
 * same name keys the project's expression in UtilSaveExpressionSettings, so opening reads both
 * stores and deleting clears both. OnCreate must set the layout, build the adapter and attach
 * events in that order, because the emptiness check reads the adapter that InitListView sets.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using System.Text;
using Android.Content;
using Android.Graphics;

namespace Mini_CSharp_Pro
{
    [Activity(Label = "Tap file to open - Tap file long to delete")]
    public class SaveFilesActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.SaveFiles);
            //
            InitListView();
            InitListViewEvents();
            //
            if (FindViewById<ListView>(Resource.Id.listSaveFiles).Adapter.IsEmpty)
            {
                // Reached when the code store has no keys. With SetCancelable(false), the notice
                // closes only through its Ok button, which does nothing else.
                var dialog = new AlertDialog.Builder(this);
                dialog.SetMessage("No saved projects.");
                dialog.SetTitle(string.Empty);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton("Ok", (senderAlert, args) => { return; });
                dialog.Show();
            }
        }
        //
        private void InitListView()
        {
            var listView = FindViewById<ListView>(Resource.Id.listSaveFiles);
            listView.SetBackgroundColor(Color.DarkGray);
            var items = MakeListFromSaveFiles();
            // Each call builds a fresh adapter from the current keys, which is how the list
            // refreshes after a delete.
            var adapter = new ArrayAdapter(ApplicationContext, Android.Resource.Layout.SimpleListItem1, items);
            listView.Adapter = adapter;
        }
        //
        private void InitListViewEvents()
        {
            var listView = FindViewById<ListView>(Resource.Id.listSaveFiles);
            // Handlers are attached once, to the ListView itself, so they keep working when
            // InitListView later replaces the adapter.
            listView.ItemClick += Listview_ItemClick;
            listView.ItemLongClick += Listview_ItemLongClick;
        }
        //
        private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var selectedItemFileName = GetSelectedFileName(e.Position);
            // A name missing from either store yields an empty string, so MainActivity then
            // receives empty text rather than null.
            var code = GetCodeFromSaveFileName(selectedItemFileName);
            var expression = GetExpressionFromSaveFileName(selectedItemFileName);
            GotoMain(selectedItemFileName, code, expression);
        }
        //
        private void Listview_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            var selectedSaveFileName = GetSelectedFileName(e.Position);
            var deleteQuestion = new StringBuilder();
            deleteQuestion.Append("Remove project \"");
            deleteQuestion.Append(selectedSaveFileName);
            deleteQuestion.Append("\" ?");
            //
            var dialog = new AlertDialog.Builder(this);
            dialog.SetMessage(deleteQuestion.ToString());
            dialog.SetTitle(Constants.questionTextboxTitle);
            dialog.SetCancelable(false);
            // Removal happens only on Yes: the name is cleared from both stores, then the adapter
            // is rebuilt so the row disappears.
            dialog.SetPositiveButton("Yes", (senderAlert, args) => { RemoveSavedFile(selectedSaveFileName); InitListView(); return; });
            dialog.SetNegativeButton("No", (senderAlert, args) => { return; });
            dialog.Show();
        }
        //
        private void RemoveSavedFile(string savedFileName)
        {
            UtilSaveCodeSettings.RemoveSetting(savedFileName);
            UtilSaveExpressionSettings.RemoveSetting(savedFileName);
        }
        //
        private string GetSelectedFileName(int selectedRowNumber)
        {
            // The position indexes the adapter's current list, so this returns the key string
            // shown in that row.
            return FindViewById<ListView>(Resource.Id.listSaveFiles).GetItemAtPosition(selectedRowNumber).ToString();
        }
        //
        private string GetCodeFromSaveFileName(string saveFileName)
        {
            return UtilSaveCodeSettings.RetrieveSetting(saveFileName);
        }
        //
        private string GetExpressionFromSaveFileName(string saveFileName)
        {
            return UtilSaveExpressionSettings.RetrieveSetting(saveFileName);
        }
        //
        private void GotoMain(string projectName, string code, string expression)
        {
            // The project name, code and expression travel to MainActivity as string extras under
            // the keys defined in Constants.
            var intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra(Constants.IntentProjectName, projectName);
            intent.PutExtra(Constants.IntentExtraCode, code);
            intent.PutExtra(Constants.IntentExtraExpression, expression);
            StartActivity(intent);
        }
        //
        private List<string> MakeListFromSaveFiles()
        {
            return UtilSaveCodeSettings.GetAllSettingKeys();
        }
        //
    }
}
