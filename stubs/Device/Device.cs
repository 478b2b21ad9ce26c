// The device: stands in for the phone's user and screen. It starts the Pinterest stand-in and
// points the app at it, launches the app's MainLauncher activity, then reads one command a line
// from standard input (see README.md), lets the work each command starts finish and prints what
// happened. Preferences and the gallery are kept in $DEVICE_DIR.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using Pinterest;
using StandIn;

public static class Device
{
    public static void Main()
    {
        var folder = Environment.GetEnvironmentVariable("DEVICE_DIR") ?? Path.Combine(Path.GetTempPath(), "wordswithswag-device");
        using (var pins = new PinServer())
        {
            Environment.SetEnvironmentVariable("PINTEREST_URL", pins.Url);
            Start(folder);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                Run(line);
            }
        }
    }

    public static void Start(string folder) => Phone.Launch(typeof(WordsWithSwag.MainActivity).Assembly, folder);

    /// <summary>Carries out one typed command; a command that can't be carried out says why.</summary>
    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            if (Phone.Current == null) throw new InvalidOperationException("the app is closed");
            Action action = Command(words, line);
            Phone.Run(action);
        }
        catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("cannot: " + e.Message);
        }
    }

    static Action Command(string[] words, string line)
    {
        switch (words[0])
        {
            case "type":
                var text = line.TrimStart().Split(' ', 3);
                var box = (TextView)Phone.Find(words[1]);
                return () =>
                {
                    box.Text = "";
                    foreach (var c in text.Length > 2 ? text[2] : "")
                        if (!box.PressKey(Keycode.Unknown)) box.Text += c;
                };
            case "key":
                if (words[2] != "enter") throw new ArgumentException("only the enter key is known");
                var view = Phone.Find(words[1]);
                return () => view.PressKey(Keycode.Enter);
            case "tap":
                var button = Phone.Find(words[1]);
                return button.PerformClick;
            case "item":
                var list = (AdapterView)Phone.Find(words[1]);
                var position = int.Parse(words[2]);
                if (position < 0 || position >= list.Children.Count) throw new ArgumentException("no item " + position);
                return () => list.PerformItemClick(position);
            case "drag":
                return Drag(Phone.Find(words[1]), float.Parse(words[2]), float.Parse(words[3]));
            case "touch":
                var dialog = Phone.Dialog ?? throw new InvalidOperationException("no dialog is open");
                var touch = new MotionEvent(MotionEventActions.Down, float.Parse(words[1]), float.Parse(words[2]));
                return () => dialog.Content.OnTouchEvent(touch);
            case "dialog":
                var open = Phone.Dialog ?? throw new InvalidOperationException("no dialog is open");
                return open.Press(line.Trim().Substring(7));
            case "pick":
                if (Phone.PickFor == null) throw new InvalidOperationException("no photo was asked for");
                return () => Phone.AnswerPick(words.Length > 1 ? line.Trim().Substring(5) : null);
            case "back":
                return Phone.Back;
            case "show":
                return Phone.Show;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    /// <summary>
    /// Touches the view down, drops the drag it starts at x,y on the view that listens for drags
    /// (a negative x or y is outside that view, so nothing is dropped), then ends the drag.
    /// </summary>
    static Action Drag(View view, float x, float y) => () =>
    {
        Phone.Drag = null;
        view.Touch(new MotionEvent(MotionEventActions.Down, 0, 0));
        var target = Phone.Current.ContentView.Descendants().FirstOrDefault(v => v.DragListener != null);
        if (Phone.Drag == null || target == null) return;
        if (x >= 0 && y >= 0) target.DragListener.OnDrag(target, new DragEvent(DragAction.Drop, x, y, Phone.Drag));
        target.DragListener.OnDrag(target, new DragEvent(DragAction.Ended, 0, 0, Phone.Drag));
    };
}
