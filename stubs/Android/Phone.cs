// Stand-in for the phone that runs the app: its UI thread, what it prints (toasts, dialogs,
// screens, intents, analytics), the app's resources read from the build output, and the activity
// stack. The device (stubs/Device) and the tests drive the app through it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Phone
    {
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Lines = new List<string>();
        public static string DeviceDir { get; private set; }
        public static readonly List<Activity> Activities = new List<Activity>();
        public static Activity Current => Activities.LastOrDefault();
        public static Dialog Dialog { get; internal set; }
        internal static Activity PickFor;
        internal static int PickCode;
        internal static Java.Lang.Object Drag;
        static readonly UiThread ui = new UiThread();
        static Type resource;
        static string appDir;
        static XDocument strings;
        internal static string PackageName;

        public static void Log(string line)
        {
            lock (Lines) Lines.Add(line);
            Out?.WriteLine(line);
        }

        /// <summary>Starts the app's MainLauncher activity, as Android does when the app is tapped.</summary>
        public static void Launch(Assembly app, string deviceDir)
        {
            DeviceDir = deviceDir;
            Directory.CreateDirectory(deviceDir);
            appDir = Path.GetDirectoryName(app.Location);
            resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            strings = XDocument.Load(File("Resources/values/Strings.xml"));
            PackageName = (string)XDocument.Load(File("Properties/AndroidManifest.xml")).Root.Attribute("package");
            Activities.Clear();
            Dialog = null;
            Drag = PickFor = null;
            Xamarin.InAppBilling.InAppBillingHandler.Reset();
            Application.Context = new Application();
            var main = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Run(() => StartActivity(new Intent(Application.Context, main)));
        }

        /// <summary>Runs an action on the UI thread, then the work it started, until all is done.</summary>
        public static void Run(Action action) => ui.Run(action);

        internal static void RunOnUi(Action action)
        {
            if (Environment.CurrentManagedThreadId == ui.ThreadId) action();
            else ui.Post(_ => action(), null);
        }

        internal static void StartActivity(Intent intent)
        {
            // An intent with no component is only printed, so ActivityNotFoundException is never
            // thrown here. Android would start a matching app or throw it.
            if (intent.Component == null)
            {
                Log("intent: " + intent);
                return;
            }
            var previous = Current;
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            Activities.Add(activity);
            Log("screen: " + intent.Component.Name);
            activity.Create();
            activity.Start();
            previous?.Stop();
        }

        /// <summary>The back key: the shown activity stops and is destroyed, the one before it starts again.</summary>
        public static void Back()
        {
            var leaving = Current;
            Activities.Remove(leaving);
            Log("screen: " + (Current == null ? "none, the app is closed" : Current.GetType().Name));
            Current?.Start();
            leaving.Stop();
            leaving.Destroy();
        }

        /// <summary>Answers the open "choose a photo" request with a file, or cancels it (null).</summary>
        public static void AnswerPick(string path)
        {
            var activity = PickFor;
            PickFor = null;
            if (path == null) activity.Result(PickCode, Result.Canceled, null);
            else activity.Result(PickCode, Result.Ok, new Intent { Data = Android.Net.Uri.Parse("file://" + Path.GetFullPath(path)) });
        }

        public static View Find(string idName) =>
            Current.ContentView.FindViewById<View>(Id("Id", idName)) ?? throw new ArgumentException("no view " + idName + " on this screen");

        public static void Show()
        {
            Log("screen: " + Current.GetType().Name);
            foreach (var view in Current.ContentView.Descendants().Where(v => v.Id != 0))
                Log("  " + Name("Id", view.Id) + " " + view.State());
        }

        internal static string File(string path) => Path.Combine(appDir, path);

        internal static string Name(string kind, int id) =>
            resource.GetNestedType(kind).GetFields().First(f => f.IsLiteral && (int)f.GetRawConstantValue() == id).Name;

        internal static int Id(string kind, string name) =>
            (int)(resource.GetNestedType(kind).GetField(name) ?? throw new ArgumentException("no " + kind + " " + name)).GetRawConstantValue();

        internal static string String(int id)
        {
            var name = Name("String", id);
            return (string)strings.Root.Elements("string").FirstOrDefault(e => (string)e.Attribute("name") == name)
                ?? throw new KeyNotFoundException("string " + name + " is not in Strings.xml");
        }

        internal static View Inflate(Context context, int layout) =>
            Build(context, XDocument.Load(File("Resources/layout/" + Name("Layout", layout) + ".axml")).Root);

        /// <summary>
        /// Only the id and visibility attributes are read, and only Android.Widget and
        /// Android.Views types are built. Android's inflater reads every attribute and any view
        /// class named in full.
        /// </summary>
        static View Build(Context context, XElement element)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var name = element.Name.LocalName;
            var type = typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name);
            var view = (View)Activator.CreateInstance(type, context);
            var id = (string)element.Attribute(android + "id");
            if (id != null) view.Id = Id("Id", id.Substring(id.IndexOf('/') + 1));
            var visibility = (string)element.Attribute(android + "visibility");
            if (visibility != null) view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            foreach (var child in element.Elements()) ((ViewGroup)view).AddView(Build(context, child));
            return view;
        }

        /// <summary>The UI thread: posted work and async continuations run here, one at a time.</summary>
        sealed class UiThread : SynchronizationContext
        {
            readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            int pending;
            internal int ThreadId;

            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

            public override void OperationStarted() => Interlocked.Increment(ref pending);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref pending);
                queue.Add(() => { });
            }

            /// <summary>
            /// Unlike Android's looper, this thread returns once nothing is queued or pending, or
            /// after 30 seconds with nothing new.
            /// </summary>
            internal void Run(Action action)
            {
                ThreadId = Environment.CurrentManagedThreadId;
                var before = Current;
                SetSynchronizationContext(this);
                try
                {
                    Invoke(action);
                    while ((pending > 0 || queue.Count > 0) && queue.TryTake(out var next, 30000)) Invoke(next);
                }
                finally
                {
                    SetSynchronizationContext(before);
                }
            }

            static void Invoke(Action action)
            {
                // A thrown exception is printed as a crash and the queue goes on, where an
                // uncaught exception on Android's UI thread ends the app.
                try { action(); }
                catch (Exception e) { Log("crash: " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message); }
            }
        }
    }
}
