// Stand-in for Android.Content, Android.Content.PM, Android.Content.Res, Android.Net,
// Android.Provider, Android.OS, Android.Runtime and Java.Lang (Mono.Android): contexts, intents,
// shared preferences kept as Android's XML files under the device folder, the app's resources and
// assets, and the gallery (MediaStore) whose rows and files are kept under the device folder too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using StandIn;

namespace Java.Lang
{
    public class Object { }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public enum JniHandleOwnership { }

    public static class Extensions
    {
        /// <summary>
        /// This is only a C# cast, so it throws when the object's managed type doesn't match.
        /// Mono.Android's JavaCast converts through the underlying Java object instead.
        /// </summary>
        public static T JavaCast<T>(this Java.Lang.Object instance) => (T)(object)instance;
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object { }

    public class AssetManager : Java.Lang.Object
    {
        /// <summary>A missing asset throws, as on a phone.</summary>
        public Stream Open(string fileName) => File.OpenRead(Phone.File("Assets/" + fileName));
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => text;
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public class Context : Java.Lang.Object
    {
        public const string WindowService = "window";

        public Resources Resources => new Resources();

        public AssetManager Assets => new AssetManager();

        public ContentResolver ContentResolver => new ContentResolver();

        public string PackageName => Phone.PackageName;

        public string GetString(int resId) => Phone.String(resId);

        /// <summary>
        /// The mode is ignored, and each call loads a new object from the file. An object made
        /// before another one's Commit doesn't see that change, whereas Android hands out one
        /// shared instance per name.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public void StartActivity(Intent intent) => Phone.StartActivity(intent);

        /// <summary>
        /// Any name other than WindowService gives null here, where Android returns the matching
        /// system service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == WindowService ? new WindowManager() : null;
    }

    public class ActivityNotFoundException : Exception { }

    public class DialogClickEventArgs : EventArgs { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ExtraStream = "android.intent.extra.STREAM";
        internal System.Type Component;
        string action, type, title;
        Intent target;
        readonly Dictionary<string, Java.Lang.Object> extras = new Dictionary<string, Java.Lang.Object>();

        public Intent() { }

        public Intent(Context packageContext, System.Type type) { Component = type; }

        public Intent(string action) { this.action = action; }

        public Intent(string action, Android.Net.Uri uri) : this(action) { Data = uri; }

        public Android.Net.Uri Data { get; set; }

        public Intent SetType(string type) { this.type = type; return this; }

        public Intent SetAction(string action) { this.action = action; return this; }

        public Intent PutExtra(string name, Java.Lang.Object value) { extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent("android.intent.action.CHOOSER") { target = target, title = title };

        public override string ToString() => target != null ? "chooser \"" + title + "\" for " + target
            : string.Join(" ", new[] { action, type == null ? null : "type=" + type, Data == null ? null : "data=" + Data }
                .Concat(extras.Select(e => e.Key + "=" + e.Value)).Where(s => s != null));
    }

    public class ClipData : Java.Lang.Object
    {
        /// <summary>
        /// The label and text are ignored, so the clip holds nothing.
        /// </summary>
        public static ClipData NewPlainText(string label, string text) => new ClipData();
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public void Put(string key, string value) => Values[key] = value;
    }

    /// <summary>The gallery's rows: media/N.txt holds row N's values, media/N.jpg its picture.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        static string Folder => Path.Combine(Phone.DeviceDir, "media");

        public Android.Net.Uri Insert(Android.Net.Uri url, ContentValues values)
        {
            Directory.CreateDirectory(Folder);
            var row = Directory.GetFiles(Folder, "*.txt").Length + 1;
            File.WriteAllLines(Path.Combine(Folder, row + ".txt"), values.Values.Select(v => v.Key + "=" + v.Value));
            return Android.Net.Uri.Parse(url + "/" + row);
        }

        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(PathOf(uri));

        internal Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(PathOf(uri));

        static string PathOf(Android.Net.Uri uri)
        {
            var text = uri.ToString();
            return text.StartsWith("file://") ? text.Substring(7) : Path.Combine(Folder, text.Substring(text.LastIndexOf('/') + 1) + ".jpg");
        }
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    /// <summary>Kept as Android keeps them: shared_prefs/NAME.xml, a map of typed entries.</summary>
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string path;
        readonly XElement map;
        readonly Dictionary<string, XElement> changes = new Dictionary<string, XElement>();

        public SharedPreferences(string name)
        {
            path = Path.Combine(Phone.DeviceDir, "shared_prefs", name + ".xml");
            map = File.Exists(path) ? XElement.Load(path) : new XElement("map");
        }

        XElement Entry(string key) => map.Elements().FirstOrDefault(e => (string)e.Attribute("name") == key);

        public bool Contains(string key) => Entry(key) != null;
        /// <summary>
        /// GetBoolean or GetLong on an entry stored as a string gives the default here, where
        /// Android throws ClassCastException.
        /// </summary>
        public bool GetBoolean(string key, bool defValue) => (bool?)Entry(key)?.Attribute("value") ?? defValue;
        public long GetLong(string key, long defValue) => (long?)Entry(key)?.Attribute("value") ?? defValue;
        public string GetString(string key, string defValue) => (string)Entry(key) ?? defValue;
        public ISharedPreferencesEditor Edit() => this;

        ISharedPreferencesEditor Put(string key, XElement entry)
        {
            changes[key] = entry;
            return this;
        }

        static XElement Typed(string type, string key, object value) => new XElement(type, new XAttribute("name", key), new XAttribute("value", value));

        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, Typed("boolean", key, value));
        public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, Typed("long", key, value));
        public ISharedPreferencesEditor PutString(string key, string value) => Put(key, new XElement("string", new XAttribute("name", key), value));
        public ISharedPreferencesEditor Remove(string key) => Put(key, null);

        public bool Commit()
        {
            foreach (var change in changes)
            {
                Entry(change.Key)?.Remove();
                if (change.Value != null) map.Add(change.Value);
            }
            changes.Clear();
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            map.Save(path);
            // This always returns true, and a failed write throws. Android's Commit returns false
            // when the write fails.
            return true;
        }
    }
}

namespace Android.Provider
{
    using Android.Content;
    using Android.Net;

    public static class MediaStore
    {
        public static class MediaColumns
        {
            public const string Title = "title";
        }

        public static class Images
        {
            public static class Media
            {
                public static class InterfaceConsts
                {
                    public const string MimeType = "mime_type";
                }

                public static Uri ExternalContentUri => Uri.Parse("content://media/external/images/media");

                public static Bitmap GetBitmap(ContentResolver cr, Uri url)
                {
                    using (var stream = cr.OpenInputStream(url)) return BitmapFactory.DecodeStream(stream, url.ToString());
                }

                /// <summary>A new row titled and described as asked, holding the picture as a JPEG.</summary>
                public static string InsertImage(ContentResolver cr, Bitmap source, string title, string description)
                {
                    var values = new ContentValues();
                    values.Put(MediaColumns.Title, title);
                    values.Put("description", description);
                    values.Put(InterfaceConsts.MimeType, "image/jpeg");
                    var uri = cr.Insert(ExternalContentUri, values);
                    using (var stream = cr.OpenOutputStream(uri)) source.Compress(Bitmap.CompressFormat.Jpeg, 50, stream);
                    return uri.ToString();
                }
            }
        }
    }
}
