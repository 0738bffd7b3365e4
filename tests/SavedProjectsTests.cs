/*
 * Checks saving, Continue, the saved-project list and removal through the simulated phone. A
 * second Phone built on an earlier phone's DataFolder acts as a restart, which shows what was
 * really stored. The Save helper types a full project and saves it, and AssertEditorShows checks
 * the three editor boxes.
 */
using Android.Widget;
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class SavedProjectsTests
    {
        private static void Save(Phone phone, string name, string code, string expression)
        {
            phone.Device.Tap("btnEmptyTemplate");
            phone.Device.Type("editCode", code);
            phone.Device.Type("editEvaluate", expression);
            phone.Device.Type("editProjectName", name);
            phone.Device.Tap("btnSaveCode");
            // Two Back presses leave the phone on the intro screen, where the next Save call taps
            // the empty template again.
            phone.Device.Back();
            phone.Device.Back();
        }
        private static void AssertEditorShows(Phone phone, string name, string code, string expression)
        {
            Assert.IsType<MainActivity>(phone.Device.Top);
            Assert.Equal(name, phone.View<EditText>(Resource.Id.editProjectName).Text);
            Assert.Equal(code, phone.View<EditText>(Resource.Id.editCode).Text);
            Assert.Equal(expression, phone.View<EditText>(Resource.Id.editEvaluate).Text);
        }

        [Fact]
        public void ContinueOpensWhatSaveStoredLastAfterARestart()
        {
            var phone = new Phone();
            Save(phone, "first", "class A {}", "1;");
            Save(phone, "second", "class B {}", "2;");

            // Restart on the same data. Continue opens the last save, "second", with its code in
            // saved form: brace split onto its own line and a trailing newline added.
            var restarted = new Phone(phone.DataFolder);
            restarted.Device.Tap("btnContinue");

            AssertEditorShows(restarted, "second", "class B \n{\n}\n", "2;");
        }

        [Fact]
        public void ContinueWithNothingSavedOpensTheEmptyTemplateUnderANewName()
        {
            var phone = new Phone();
            // With nothing saved, Continue falls back to the empty template under a fresh
            // "Project_" name.
            phone.Device.Tap("btnContinue");

            Assert.StartsWith("Project_", phone.View<EditText>(Resource.Id.editProjectName).Text);
            Assert.Contains("public class Util", phone.View<EditText>(Resource.Id.editCode).Text);
        }

        [Fact]
        public void OpenSavedWithNoProjectsSaysSo()
        {
            var phone = new Phone();
            phone.Device.Tap("btnOpenSavedprogram");

            Assert.IsType<SaveFilesActivity>(phone.Device.Top);
            // An empty list opens the saved-projects screen with a message. Back from there
            // returns to the intro.
            Assert.Equal("No saved projects.", phone.Device.Dialog.Message);
            phone.Device.Press("Ok");
            phone.Device.Back();
            Assert.IsType<IntroActivity>(phone.Device.Top);
        }

        [Fact]
        public void TapOnASavedProjectOpensIt()
        {
            var phone = new Phone();
            Save(phone, "first", "class A {}", "1;");
            Save(phone, "second", "class B {}", "2;");
            phone.Device.Tap("btnOpenSavedprogram");

            // The list shows the projects in the order they were saved. Tapping a row opens that
            // project in the editor.
            Assert.Equal(new[] { "first", "second" }, phone.View<ListView>(Resource.Id.listSaveFiles).Adapter.Items);
            phone.Device.Item(0);
            AssertEditorShows(phone, "first", "class A \n{\n}\n", "1;");
        }

        [Fact]
        public void LongTapAsksAndYesRemovesTheProjectFromBothStores()
        {
            var phone = new Phone();
            Save(phone, "first", "class A {}", "1;");
            Save(phone, "second", "class B {}", "2;");
            phone.Device.Tap("btnOpenSavedprogram");

            // A long tap asks for confirmation before removing. Answering No keeps both entries.
            phone.Device.Hold(0);
            Assert.Equal("Remove project \"first\" ?", phone.Device.Dialog.Message);
            phone.Device.Press("No");
            Assert.Equal(2, phone.View<ListView>(Resource.Id.listSaveFiles).Adapter.Items.Count);

            phone.Device.Hold(0);
            phone.Device.Press("Yes");
            Assert.Equal(new[] { "second" }, phone.View<ListView>(Resource.Id.listSaveFiles).Adapter.Items);
            // Yes removes the project from the list and from the expression store.
            Assert.Equal(string.Empty, UtilSaveExpressionSettings.RetrieveSetting("first"));

            // A restart confirms the removal also persisted in the code store.
            new Phone(phone.DataFolder);
            Assert.Equal(new[] { "second" }, UtilSaveCodeSettings.GetAllSettingKeys());
        }

        [Fact]
        public void BackOnTheIntroEndsTheDevice()
        {
            var phone = new Phone();
            // Back on the intro screen ends the device instead of opening another screen.
            phone.Device.Back();

            Assert.True(phone.Device.Ended);
        }
    }
}
