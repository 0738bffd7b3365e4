// Stand-in for Android: the members of Android.Content that the app calls. Preferences are kept
// in one file a name in the device's data folder; the clipboard is the device's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Android.StandIn;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public class Context
    {
        public const string ClipboardService = "clipboard";

        public Context ApplicationContext
        {
            get { return Device.Current.Context; }
        }
        /// <summary>
        /// The mode is ignored, and unlike Android nothing is cached in memory. Each read goes to
        /// the file, so an edit shows only after Commit.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(Path.Combine(Device.Current.DataFolder, name + ".xml"));
        }
        public object GetSystemService(string name)
        {
            // Any name but clipboard gives null here, where Android returns its other system
            // services.
            return name == ClipboardService ? new ClipboardManager() : null;
        }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        internal readonly Type Component;
        internal readonly string Action;
        internal string Type;
        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }
        public Intent(string action)
        {
            Action = action;
        }
        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }
        public string GetStringExtra(string name)
        {
            string value;
            return _extras.TryGetValue(name, out value) ? value : null;
        }
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class ClipboardManager
    {
        public string Text
        {
            get { return Device.Current.Clipboard; }
            set { Device.Current.Clipboard = value; }
        }
        public bool HasText
        {
            get { return !string.IsNullOrEmpty(Text); }
        }
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    internal sealed class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string _path;
        private readonly List<Action<Dictionary<string, string>>> _edits = new List<Action<Dictionary<string, string>>>();

        public SharedPreferences(string path)
        {
            _path = path;
        }
        private Dictionary<string, string> Read()
        {
            if (!File.Exists(_path)) return new Dictionary<string, string>();
            return XDocument.Load(_path, LoadOptions.PreserveWhitespace).Root.Elements("string")
                .ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }
        public IDictionary<string, object> All
        {
            get { return Read().ToDictionary(pair => pair.Key, pair => (object)pair.Value); }
        }
        public string GetString(string key, string defValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defValue;
        }
        public ISharedPreferencesEditor Edit()
        {
            return new SharedPreferences(_path);
        }
        public ISharedPreferencesEditor PutString(string key, string value)
        {
            // A null value is stored as an empty string here, while Android treats putString with
            // null as Remove.
            _edits.Add(map => map[key] = value);
            return this;
        }
        public ISharedPreferencesEditor Remove(string key)
        {
            _edits.Add(map => map.Remove(key));
            return this;
        }
        /// <summary>
        /// Writes the file at once, so what was committed is there after the device restarts.
        /// </summary>
        public bool Commit()
        {
            // A failed write throws here, while Android's Commit returns false instead.
            var map = Read();
            _edits.ForEach(edit => edit(map));
            _edits.Clear();
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            var root = new XElement("map", map.Select(pair => new XElement("string", new XAttribute("name", pair.Key), pair.Value)));
            using (var writer = XmlWriter.Create(_path, new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize }))
            {
                root.Save(writer);
            }
            return true;
        }
    }
}
