// Stand-in for Android: the views that the app's layouts hold, with the members that the app
// calls. The device's console shows them and hands them taps and typing.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Views
{
    public class View
    {
        internal int Id;
        internal Color BackgroundColor;

        public void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }
    }

    public enum SoftInput { StateHidden = 2 }

    public class Window
    {
        internal SoftInput SoftInputMode;

        public void SetSoftInputMode(SoftInput mode)
        {
            // Only the mode is recorded, because the console has no soft keyboard to hide.
            SoftInputMode = mode;
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public enum BufferType { Normal }

        private string _text = string.Empty;
        internal List<Spanned.Span> Spans = new List<Spanned.Span>();
        internal float TextSize = 14;
        internal Color TextColor;

        /// <summary>
        /// Plain text: setting it drops the coloured spans, reading it gives the text without them.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { SetText(value ?? string.Empty, new List<Spanned.Span>()); }
        }
        public void SetText(ISpanned text, BufferType type)
        {
            var spanned = (Spanned)text;
            SetText(spanned.Text, spanned.Spans);
        }
        internal virtual void SetText(string text, List<Spanned.Span> spans)
        {
            _text = text;
            Spans = spans;
        }
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }
        public void SetTextColor(Color color)
        {
            TextColor = color;
        }
    }

    public class EditText : TextView
    {
        internal int Start;
        internal int End;

        public int SelectionStart
        {
            get { return Start; }
        }
        public int SelectionEnd
        {
            get { return End; }
        }
        /// <summary>
        /// New text puts the cursor at its start, as on Android.
        /// </summary>
        internal override void SetText(string text, List<Spanned.Span> spans)
        {
            base.SetText(text, spans);
            Start = End = 0;
        }
        public void SetSelection(int index)
        {
            SetSelection(index, index);
        }
        public void SetSelection(int start, int stop)
        {
            if (start < 0 || stop < 0 || start > Text.Length || stop > Text.Length)
            {
                // Android throws Java's IndexOutOfBoundsException with this message. This is
                // .NET's IndexOutOfRangeException, so a catch written for the Java type would not
                // see it.
                throw new IndexOutOfRangeException("setSpan (" + start + " ... " + stop + ") ends beyond length " + Text.Length);
            }
            Start = start;
            End = stop;
        }
    }

    public class Button : TextView
    {
        public event EventHandler Click;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AdapterView : View
    {
        public class ItemClickEventArgs : EventArgs
        {
            public int Position { get; internal set; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public int Position { get; internal set; }
        }
    }

    public class ListView : AdapterView
    {
        public ArrayAdapter Adapter { get; set; }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public object GetItemAtPosition(int position)
        {
            return Adapter.Items[position];
        }
        internal void PerformItemClick(int position)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs { Position = position });
        }
        internal void PerformLongClick(int position)
        {
            ItemLongClick?.Invoke(this, new ItemLongClickEventArgs { Position = position });
        }
    }

    public class ArrayAdapter
    {
        internal readonly IList Items;

        /// <summary>
        /// The row layout id is ignored, and the console prints each item's ToString instead of
        /// filling that layout. The list passed in is kept itself, not copied.
        /// </summary>
        public ArrayAdapter(Context context, int textViewResourceId, IList objects)
        {
            Items = objects;
        }
        public bool IsEmpty
        {
            get { return Items.Count == 0; }
        }
    }
}
