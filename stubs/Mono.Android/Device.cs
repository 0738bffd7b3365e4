// Stand-in for Android: the device that the app runs on here. It keeps the activities on a
// stack, the dialogs over them, one clipboard, and the preferences in files of its data folder,
// and takes the user's taps and typing from the console or from a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.StandIn
{
    /// <summary>
    /// What the user asked for and the device can't do: an unknown id, or a tap under a dialog.
    /// </summary>
    public class DeviceException : Exception
    {
        public DeviceException(string message) : base(message)
        {
        }
    }

    public sealed class Device
    {
        public static Device Current { get; private set; }

        internal readonly Context Context = new Context();
        internal readonly string DataFolder;
        internal readonly TextWriter Output;
        internal readonly List<Activity> Activities = new List<Activity>();
        private Assembly _app;

        /// <summary>
        /// The preferences are kept in dataFolder; what the share sheet is handed goes to output.
        /// </summary>
        public Device(string dataFolder, TextWriter output)
        {
            DataFolder = dataFolder;
            Output = output;
            Current = this;
        }

        public string Clipboard { get; set; }
        public bool Ended { get; private set; }

        public Activity Top
        {
            get { return Activities.LastOrDefault(); }
        }
        public AlertDialog Dialog
        {
            get { return Top == null ? null : Top.Dialogs.LastOrDefault(); }
        }

        /// <summary>
        /// Starts the activity whose ActivityAttribute says MainLauncher.
        /// </summary>
        public Activity Launch(Assembly app)
        {
            _app = app;
            var launcher = app.GetTypes().First(type => type.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher));
            StartActivity(new Intent(Context, launcher));
            return Top;
        }
        internal void StartActivity(Intent intent)
        {
            if (intent.Action == Intent.ActionSend)
            {
                Output.WriteLine("Share sheet: type " + intent.Type + ", subject \"" + intent.GetStringExtra(Intent.ExtraSubject) + "\", text:");
                Output.WriteLine(intent.GetStringExtra(Intent.ExtraText));
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            activity.Create();
        }
        internal void Finish(Activity activity)
        {
            Activities.Remove(activity);
            if (Activities.Count == 0) End();
        }
        /// <summary>
        /// The app leaves the screen, and with it the device ends.
        /// </summary>
        internal void End()
        {
            Ended = true;
        }

        /// <summary>
        /// Reads the layout NAME.axml that the app ships for the id: one view for each element
        /// with an android:id, of that element's class, with its android:text.
        /// </summary>
        internal List<View> Inflate(int layoutId)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var name = ResourceFields("Layout").First(field => (int)field.GetValue(null) == layoutId).Name;
            var resource = _app.GetManifestResourceNames().First(n => n.EndsWith(".Resources.layout." + name + ".axml"));
            using (var stream = _app.GetManifestResourceStream(resource))
            {
                return XDocument.Load(stream).Descendants().Where(e => e.Attribute(android + "id") != null).Select(element =>
                {
                    var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName));
                    var id = (string)element.Attribute(android + "id");
                    view.Id = IdOf(id.Substring(id.IndexOf('/') + 1));
                    var textView = view as TextView;
                    if (textView != null) textView.Text = (string)element.Attribute(android + "text");
                    return view;
                }).ToList();
            }
        }
        private IEnumerable<FieldInfo> ResourceFields(string kind)
        {
            var resource = _app.GetTypes().First(type => type.Name == "Resource" && !type.IsNested);
            return resource.GetNestedType(kind).GetFields(BindingFlags.Public | BindingFlags.Static);
        }
        internal int IdOf(string name)
        {
            var field = ResourceFields("Id").FirstOrDefault(f => f.Name == name);
            if (field == null) throw new DeviceException("No id " + name + " in the app.");
            return (int)field.GetValue(null);
        }
        internal string IdName(int id)
        {
            return ResourceFields("Id").First(field => (int)field.GetValue(null) == id).Name;
        }

        private void NoDialogOpen()
        {
            if (Dialog != null) throw new DeviceException("A dialog is open; press one of its buttons or back.");
        }
        private T ViewOnScreen<T>(string idName) where T : View
        {
            NoDialogOpen();
            var view = Top.FindViewById<View>(IdOf(idName)) as T;
            if (view == null) throw new DeviceException("No " + typeof(T).Name + " " + idName + " on this screen.");
            return view;
        }
        private ListView ListOnScreen(int row)
        {
            NoDialogOpen();
            var list = Top.Views.OfType<ListView>().First();
            if (row < 0 || row >= list.Adapter.Items.Count) throw new DeviceException("No row " + row + " in the list.");
            return list;
        }

        public void Tap(string idName)
        {
            ViewOnScreen<Button>(idName).PerformClick();
        }
        public void Type(string idName, string text)
        {
            var box = ViewOnScreen<EditText>(idName);
            box.Text = text;
            box.SetSelection(text.Length);
        }
        public void Cursor(string idName, int position)
        {
            var box = ViewOnScreen<EditText>(idName);
            if (position < 0 || position > box.Text.Length) throw new DeviceException("No position " + position + " in " + idName + ".");
            box.SetSelection(position);
        }
        public void Item(int row)
        {
            ListOnScreen(row).PerformItemClick(row);
        }
        public void Hold(int row)
        {
            ListOnScreen(row).PerformLongClick(row);
        }
        /// <summary>
        /// Closes the open dialog, then runs the pressed button's handler.
        /// </summary>
        public void Press(string label)
        {
            var dialog = Dialog;
            if (dialog == null) throw new DeviceException("No dialog is open.");
            var button = dialog.Buttons.FirstOrDefault(b => b.Key == label);
            if (button.Key == null) throw new DeviceException("The dialog has no button " + label + ".");
            Top.Dialogs.Remove(dialog);
            button.Value?.Invoke(dialog, new DialogClickEventArgs());
        }
        /// <summary>
        /// The back key: closes a cancelable dialog, or else goes to the activity on top.
        /// </summary>
        public void Back()
        {
            var dialog = Dialog;
            if (dialog == null) Top.OnBackPressed();
            else if (dialog.Cancelable) Top.Dialogs.Remove(dialog);
        }
    }
}
