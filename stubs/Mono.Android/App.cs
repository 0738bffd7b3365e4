// Stand-in for Android: the members of Android.App that the app calls, running on the device in
// Device.cs instead of a phone.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.StandIn;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        internal readonly List<View> Views = new List<View>();
        internal readonly List<AlertDialog> Dialogs = new List<AlertDialog>();

        public Intent Intent { get; set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }
        internal void Create()
        {
            OnCreate(null);
        }
        /// <summary>
        /// By default the activity finishes, and the one beneath shows again.
        /// </summary>
        public virtual void OnBackPressed()
        {
            Device.Current.Finish(this);
        }
        public void SetContentView(int layoutResId)
        {
            Views.Clear();
            Views.AddRange(Device.Current.Inflate(layoutResId));
        }
        public T FindViewById<T>(int id) where T : View
        {
            return (T)Views.Find(view => view.Id == id);
        }
        public void StartActivity(Intent intent)
        {
            Device.Current.StartActivity(intent);
        }
        /// <summary>
        /// Android moves the task behind others and keeps the app alive. Here the device ends at
        /// once, so no screen is printed after this call, and the result is always true.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            Device.Current.End();
            return true;
        }
    }

    public class ActionBar
    {
        internal bool Hidden;

        /// <summary>
        /// Only the flag is recorded, because the console never draws an action bar.
        /// </summary>
        public void Hide()
        {
            Hidden = true;
        }
    }

    public static class Application
    {
        public static Context Context
        {
            get { return Device.Current.Context; }
        }
    }

    public class AlertDialog
    {
        internal string Title = string.Empty;
        internal string Message = string.Empty;
        internal bool Cancelable = true;
        // Shown left to right as Android does: the negative button, then the positive one.
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public class Builder
        {
            private readonly Activity _owner;
            private string _title = string.Empty;
            private string _message = string.Empty;
            private bool _cancelable = true;
            private KeyValuePair<string, EventHandler<DialogClickEventArgs>>? _positive;
            private KeyValuePair<string, EventHandler<DialogClickEventArgs>>? _negative;

            /// <summary>
            /// Android takes any Context here. This stub casts it to Activity, so an application
            /// context throws InvalidCastException at once, not later when the dialog is shown.
            /// </summary>
            public Builder(Context context)
            {
                _owner = (Activity)context;
            }
            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }
            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }
            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _positive = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
                return this;
            }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _negative = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
                return this;
            }
            /// <summary>
            /// Each call puts a new dialog over the owner's screen, so a button's handler may show
            /// the same builder again.
            /// </summary>
            public AlertDialog Show()
            {
                var dialog = new AlertDialog { Title = _title, Message = _message, Cancelable = _cancelable };
                if (_negative.HasValue) dialog.Buttons.Add(_negative.Value);
                if (_positive.HasValue) dialog.Buttons.Add(_positive.Value);
                _owner.Dialogs.Add(dialog);
                return dialog;
            }
        }
    }
}
