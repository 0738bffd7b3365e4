// Stand-in for Android: the device's console. It starts the app's launcher activity, prints the
// screen, and reads one command a line: tap ID, type ID TEXT, cursor ID POS, item N, hold N,
// press LABEL, back, clip [TEXT], quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.StandIn;
using Android.Widget;

namespace DeviceConsole
{
    public static class Program
    {
        private static readonly Dictionary<string, string> Ansi = new Dictionary<string, string>
        {
            { "AQUA", "\u001b[36m" }, { "GREEN", "\u001b[32m" }, { "RED", "\u001b[31m" }, { "WHITE", "\u001b[37m" }
        };
        private const string AnsiReset = "\u001b[0m";

        public static void Main()
        {
            var dataFolder = Environment.GetEnvironmentVariable("DEVICE_DATA") ?? Path.Combine(Environment.CurrentDirectory, "device-data");
            var device = new Device(dataFolder, Console.Out);
            if (!Run(device, () => device.Launch(typeof(Mini_CSharp_Pro.Resource).Assembly))) return;
            string line;
            while (!device.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0 && !Run(device, () => Execute(device, line.TrimStart()))) return;
            }
        }
        /// <summary>
        /// Runs one step and prints the screen after it; an app that throws stops, as on a phone.
        /// </summary>
        private static bool Run(Device device, Action step)
        {
            try
            {
                step();
            }
            catch (DeviceException e)
            {
                Console.WriteLine(e.Message);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("The app has stopped: " + e);
                return false;
            }
            if (device.Ended) Console.WriteLine("The app has left the screen; the device ends.");
            else Console.Write(Screen(device));
            return true;
        }
        private static void Execute(Device device, string line)
        {
            // Only the text that type sets keeps its trailing spaces.
            var text = line.Split(new[] { ' ' }, 3);
            line = line.TrimEnd();
            var parts = line.Split(new[] { ' ' }, 3);
            var command = parts[0];
            var argument = line.Length > command.Length ? line.Substring(command.Length + 1) : string.Empty;
            int number;
            // Unlike typing on a phone, type replaces the box's whole text and puts the cursor at
            // its end, so changing the middle of a line means retyping it. Tap, item and hold
            // reach only the activity on top, and an open dialog blocks them until press or back
            // closes it.
            if (command == "tap" && parts.Length == 2) device.Tap(argument);
            else if (command == "type" && parts.Length >= 2) device.Type(parts[1], Unescape(text.Length == 3 ? text[2] : string.Empty));
            else if (command == "cursor" && parts.Length == 3 && int.TryParse(parts[2], out number)) device.Cursor(parts[1], number);
            else if (command == "item" && int.TryParse(argument, out number)) device.Item(number);
            else if (command == "hold" && int.TryParse(argument, out number)) device.Hold(number);
            else if (command == "press" && argument.Length > 0) device.Press(argument);
            else if (command == "back" && parts.Length == 1) device.Back();
            else if (command == "clip" && parts.Length == 1) Console.WriteLine("Clipboard: " + (device.Clipboard ?? "(empty)"));
            else if (command == "clip") device.Clipboard = Unescape(argument);
            else throw new DeviceException("Unknown command: " + line);
        }
        private static string Unescape(string text)
        {
            return text.Replace("\\\\", "\u0000").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\u0000", "\\");
        }

        private static string Screen(Device device)
        {
            var screen = new StringBuilder();
            var top = device.Top;
            var label = top.GetType().GetCustomAttribute<ActivityAttribute>().Label;
            screen.AppendLine("==== " + top.GetType().Name + (string.IsNullOrEmpty(label) ? string.Empty : ": " + label) + " ====");
            // Only views that have an id in the layout are listed, in layout order. The action bar
            // and any background or text colour that the app sets are never shown.
            foreach (var view in top.Views)
            {
                var id = device.IdName(view.Id);
                var list = view as ListView;
                var edit = view as EditText;
                if (list != null)
                {
                    screen.AppendLine(id + ":");
                    for (int row = 0; list.Adapter != null && row < list.Adapter.Items.Count; row++)
                    {
                        screen.AppendLine("  " + row + ": " + list.Adapter.Items[row]);
                    }
                }
                else if (edit != null)
                {
                    screen.AppendLine(id + " (" + edit.TextSize + " sp, cursor " + edit.SelectionStart
                        + (edit.SelectionEnd != edit.SelectionStart ? "-" + edit.SelectionEnd : string.Empty) + "):");
                    foreach (var textLine in Coloured(edit).Split('\n')) screen.AppendLine("  | " + textLine);
                }
                else if (view is Button) screen.AppendLine(id + " [" + ((Button)view).Text + "]");
                else if (view is TextView) screen.AppendLine(id + ": " + ((TextView)view).Text);
            }
            var dialog = device.Dialog;
            if (dialog != null)
            {
                screen.AppendLine("---- dialog" + (string.IsNullOrEmpty(dialog.Title) ? string.Empty : ": " + dialog.Title) + " ----");
                screen.AppendLine(dialog.Message);
                screen.AppendLine(string.Join(" ", dialog.Buttons.Select(button => "[" + button.Key + "]")));
            }
            return screen.ToString();
        }
        /// <summary>
        /// The text with each span in its ANSI colour; inner spans, closed first and so listed first, win; the
        /// colour is set again at each line start so that every printed line stands alone.
        /// </summary>
        private static string Coloured(TextView view)
        {
            var text = view.Text;
            var colours = new string[text.Length];
            foreach (var span in Enumerable.Reverse(view.Spans))
            {
                for (int i = span.Start; i < span.End; i++) colours[i] = span.Color.ToUpperInvariant();
            }
            var result = new StringBuilder();
            string current = null;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n' && current != null)
                {
                    result.Append(AnsiReset);
                    current = null;
                }
                if (colours[i] != current && text[i] != '\n')
                {
                    string code;
                    result.Append(colours[i] != null && Ansi.TryGetValue(colours[i], out code) ? code : AnsiReset);
                    current = colours[i];
                }
                result.Append(text[i]);
            }
            return result.Append(current != null ? AnsiReset : string.Empty).ToString();
        }
    }
}
