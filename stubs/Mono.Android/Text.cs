// Stand-in for Android: Html.FromHtml, reading the few tags and entities that the app writes.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public interface ISpanned
    {
    }

    public static class Html
    {
        private static readonly Dictionary<string, char> Entities = new Dictionary<string, char>
        {
            { "&lt;", '<' }, { "&gt;", '>' }, { "&amp;", '&' }, { "&nbsp;", '\u00a0' }
        };

        /// <summary>
        /// The text with its tags taken out: BR is a line break, and each FONT COLOR run is kept
        /// as a span with its colour. Other tags are dropped.
        /// </summary>
        public static ISpanned FromHtml(string source)
        {
            var text = new StringBuilder();
            var spans = new List<Spanned.Span>();
            var open = new Stack<Spanned.Span>();
            for (int i = 0; i < source.Length; i++)
            {
                var end = source[i] == '<' ? source.IndexOf('>', i) : -1;
                if (end > i)
                {
                    var tag = source.Substring(i + 1, end - i - 1).Trim();
                    // Only a colour made of word characters is read, so a hex colour such as
                    // #FF0000, which Android accepts, gives no span here.
                    var font = Regex.Match(tag, "^FONT\\s+COLOR=\"?(\\w+)", RegexOptions.IgnoreCase);
                    if (font.Success) open.Push(new Spanned.Span { Start = text.Length, Color = font.Groups[1].Value });
                    else if (Regex.IsMatch(tag, "^/FONT$", RegexOptions.IgnoreCase) && open.Count > 0)
                    {
                        var span = open.Pop();
                        span.End = text.Length;
                        spans.Add(span);
                    }
                    else if (Regex.IsMatch(tag, "^BR\\s*/?$", RegexOptions.IgnoreCase)) text.Append('\n');
                    i = end;
                    continue;
                }
                var entity = source[i] == '&' ? Entities.Keys.FirstOrDefault(key => string.CompareOrdinal(source, i, key, 0, key.Length) == 0) : null;
                if (entity != null)
                {
                    text.Append(Entities[entity]);
                    i += entity.Length - 1;
                    continue;
                }
                // Spaces and line breaks in the source are kept as they are, whereas Android
                // collapses them into one space.
                text.Append(source[i]);
            }
            return new Spanned { Text = text.ToString(), Spans = spans };
        }
    }

    internal sealed class Spanned : ISpanned
    {
        internal class Span
        {
            internal int Start;
            internal int End;
            internal string Color;
        }

        internal string Text;
        internal List<Span> Spans;

        public override string ToString()
        {
            return Text;
        }
    }
}
