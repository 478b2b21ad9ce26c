// Stand-in for Android.App (Mono.Android): activities with their lifecycle, the application
// context, and dialogs, which are printed when shown. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        internal View ContentView;

        public Intent Intent { get; set; }

        public IWindowManager WindowManager => new WindowManager();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// Android passes a saved-state bundle when it recreates an activity, but here OnCreate
        /// always gets null, as on a first start.
        /// </summary>
        internal void Create() => OnCreate(null);
        internal void Start() => OnStart();
        internal void Stop() => OnStop();
        internal void Destroy() => OnDestroy();
        internal void Result(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void SetContentView(int layoutResId) => ContentView = Phone.Inflate(this, layoutResId);

        public T FindViewById<T>(int id) where T : View => ContentView.FindViewById<T>(id);

        /// <summary>Only a photo pick is asked for: it waits for the device's answer.</summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // The intent is never started, so OnActivityResult runs only when Phone.AnswerPick
            // answers the request.
            Phone.PickFor = this;
            Phone.PickCode = requestCode;
            Phone.Log("asks for a photo: " + intent);
        }

        public void RunOnUiThread(Action action) => Phone.RunOnUi(action);
    }

    public class Dialog : Java.Lang.Object
    {
        bool created;
        internal string Title;
        internal View Content;

        public Dialog(Context context) { Context = context; }

        public Context Context { get; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public void SetTitle(string title) => Title = title;

        public void SetContentView(View view) => Content = view;

        public void Show()
        {
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            Phone.Dialog = this;
            var views = Content?.Descendants().OfType<TextView>() ?? Enumerable.Empty<TextView>();
            var texts = new[] { Title }.Concat(views.Select(t => t is Button ? "[" + t.Text + "]" : t.Text)).Concat(Buttons().Select(b => "[" + b + "]"));
            Phone.Log("dialog: " + string.Join(" | ", texts));
        }

        public void Dismiss()
        {
            if (Phone.Dialog != this) return;
            Phone.Dialog = null;
            Phone.Log("dialog closed");
        }

        internal virtual IEnumerable<string> Buttons() => new string[0];

        /// <summary>The tap on the dialog's button with that text; a dialog without it says so at once.</summary>
        internal virtual Action Press(string text) =>
            (Content.Descendants().OfType<Button>().FirstOrDefault(b => b.Text == text) ?? throw new ArgumentException("no button " + text)).PerformClick;
    }

    public class AlertDialog : Dialog
    {
        readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();

        AlertDialog(Context context) : base(context) { }

        internal override IEnumerable<string> Buttons() => buttons.Select(b => b.Text);

        internal override Action Press(string text)
        {
            var index = buttons.FindIndex(b => b.Text == text);
            if (index < 0) throw new ArgumentException("no button " + text);
            return () =>
            {
                buttons[index].Handler?.Invoke(this, new DialogClickEventArgs());
                Dismiss();
            };
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context) { dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }

            public Builder SetView(View view) { dialog.SetContentView(view); return this; }

            /// <summary>
            /// Both builder methods append to one list, so a second SetPositiveButton adds another
            /// button. Android's builder keeps one positive and one negative button, and a later
            /// call replaces the earlier one.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.buttons.Add((text, handler)); return this; }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }
}
