// Stand-in for Android.Views, Android.Widget, Android.Text.Method and Android.Util (Mono.Android):
// views hold their state (text, visibility, typeface and style, size in px, paint flags, colour,
// x/y, adapter, listeners) and nothing is measured or drawn. An AdapterView fills its children from
// its adapter when the adapter is set.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using StandIn;

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels;
        public int HeightPixels;
    }

    public enum ComplexUnitType { Px = 0 }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    /// <summary>Only Enter is named; every other key comes as Unknown.</summary>
    public enum Keycode { Unknown = 0, Enter = 66 }

    public enum KeyEventActions { Down = 0, Up = 1 }

    public enum MotionEventActions { Down = 0 }

    public enum DragAction { Drop = 3, Ended = 4 }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;

        internal MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }

        public MotionEventActions Action { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public class KeyEvent : Java.Lang.Object
    {
        internal KeyEvent(KeyEventActions action) { Action = action; }

        public KeyEventActions Action { get; }
    }

    public class DragEvent : Java.Lang.Object
    {
        readonly float x, y;

        internal DragEvent(DragAction action, float x, float y, Java.Lang.Object localState) { Action = action; this.x = x; this.y = y; LocalState = localState; }

        public DragAction Action { get; }
        public Java.Lang.Object LocalState { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => new Display();
    }

    /// <summary>A 720 x 1280 px screen.</summary>
    public class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = 720;
            outMetrics.HeightPixels = 1280;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>
        /// The root is ignored and the inflated view comes back unattached, unlike Android, where a
        /// non-null root gets the view added and is itself returned.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => Phone.Inflate(context, resource);
    }

    public class View : Java.Lang.Object
    {
        IOnTouchListener touchListener;
        internal IOnDragListener DragListener;
        internal float X, Y;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        /// <summary>
        /// Width and Height are never set here and stay 0, unlike Android, where they come from
        /// layout.
        /// </summary>
        public int Width { get; }
        public int Height { get; }
        public int MeasuredWidth { get; private set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool DrawingCacheEnabled { get; set; }

        /// <summary>Nothing is drawn here, so the snapshot is an empty picture.</summary>
        public Bitmap DrawingCache => new Bitmap(new byte[0], "snapshot");

        public event EventHandler Click;
        public event EventHandler<KeyEventArgs> KeyPress;

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public void SetOnDragListener(IOnDragListener l) => DragListener = l;
        public void SetX(float x) => X = x;
        public void SetY(float y) => Y = y;
        /// <summary>
        /// SetPadding, SetMinimumWidth and Invalidate do nothing here, while Android stores the
        /// padding and minimum width and schedules a redraw.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumWidth(int minWidth) { }
        public void Invalidate() { }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        /// <summary>
        /// Only the width is kept; Android records the measured height as well.
        /// </summary>
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) => MeasuredWidth = measuredWidth;

        /// <summary>
        /// The clip data, shadow builder and flags are ignored and no drag events are sent. Only
        /// the local state is stored, in Phone.Drag, and the call always reports success.
        /// </summary>
        public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
        {
            Phone.Drag = myLocalState;
            return true;
        }

        public T FindViewById<T>(int id) where T : View => (T)Descendants().FirstOrDefault(v => v.Id == id);

        /// <summary>This view, then each view below it, depth first.</summary>
        internal IEnumerable<View> Descendants() =>
            new[] { this }.Concat((this as ViewGroup)?.Children.SelectMany(c => c.Descendants()) ?? Enumerable.Empty<View>());

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);

        /// <summary>Presses the key down and lets it up; true when a KeyPress handler kept the press down.</summary>
        internal bool PressKey(Keycode key)
        {
            var down = new KeyEventArgs(key, new KeyEvent(KeyEventActions.Down));
            KeyPress?.Invoke(this, down);
            KeyPress?.Invoke(this, new KeyEventArgs(key, new KeyEvent(KeyEventActions.Up)));
            return KeyPress != null && down.Handled;
        }

        internal bool Touch(MotionEvent e) => touchListener?.OnTouch(this, e) ?? false;

        internal virtual string State() =>
            GetType().Name + " " + Visibility.ToString().ToLower() + (X != 0 || Y != 0 ? " at " + X + "," + Y : "");

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnDragListener
        {
            bool OnDrag(View v, DragEvent e);
        }

        public class KeyEventArgs : EventArgs
        {
            internal KeyEventArgs(Keycode keyCode, KeyEvent e) { KeyCode = keyCode; Event = e; }

            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
            /// <summary>As on the phone, a key passed to a KeyPress handler counts as handled unless it says not.</summary>
            public bool Handled { get; set; } = true;
        }

        public class DragShadowBuilder : Java.Lang.Object
        {
            public DragShadowBuilder() { }
            public DragShadowBuilder(View view) { }
            protected DragShadowBuilder(IntPtr javaReference, JniHandleOwnership transfer) { }
            public virtual void OnDrawShadow(Canvas canvas) { }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public void AddView(View child) => Children.Add(child);

        public class LayoutParams : Java.Lang.Object
        {
            /// <summary>
            /// The width and height are dropped, unlike Android, which keeps them in the Width and
            /// Height fields.
            /// </summary>
            public LayoutParams(int width, int height) { }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum ToastLength { Short = 0, Long = 1 }

    public enum Orientation { Vertical = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };

        public void Show() => Phone.Log("toast: " + text);
    }

    public class TextView : View
    {
        internal Color? TextColor;

        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        public Typeface Typeface { get; private set; }
        public float TextSize { get; private set; } = 14;
        public PaintFlags PaintFlags { get; set; }
        public IMovementMethod MovementMethod { get; set; }

        /// <summary>As on Android: a style above Normal on a null typeface gives the default typeface of that style.</summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) =>
            Typeface = style > TypefaceStyle.Normal ? new Typeface(tf?.Source ?? "default", style) : tf;

        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// Ignored here; Android fixes the view's width.
        /// </summary>
        public void SetWidth(int pixels) { }

        internal override string State() => base.State() + " \"" + Text + "\" " + (Typeface?.ToString() ?? "default") + " " + TextSize + "px"
            + ((PaintFlags & PaintFlags.UnderlineText) != 0 ? " underlined" : "") + (TextColor == null ? "" : " " + TextColor);
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }

        public void SetImageBitmap(Bitmap bm) => Drawable = new BitmapDrawable(bm);
        public void SetImageResource(int resId) => SetImageBitmap(BitmapFactory.DecodeResource(Context.Resources, resId));
        /// <summary>
        /// Ignored here; Android uses the scale type when drawing.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }

        internal override string State() => base.State() + (Drawable is BitmapDrawable b ? " picture " + b.Bitmap?.Source : "");

        public enum ScaleType { CenterCrop, FitCenter }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public Orientation Orientation { get; set; }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => null;
    }

    public class AdapterView : ViewGroup
    {
        BaseAdapter adapter;

        public AdapterView(Context context) : base(context) { }

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                // A null adapter throws here at value.Count, unlike Android, which accepts null
                // and shows no items.
                adapter = value;
                Children.Clear();
                for (var i = 0; i < value.Count; i++) AddView(value.GetView(i, null, this));
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void PerformItemClick(int position) =>
            ItemClick?.Invoke(this, new ItemClickEventArgs(Children[position], position));

        internal override string State() => base.State() + " " + Children.Count + " items: "
            + string.Join(", ", Children.Select(c => (c as ImageView)?.Drawable is BitmapDrawable b ? b.Bitmap.Source : "?"));

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(View view, int position) { View = view; Position = position; }

            public View View { get; }
            public int Position { get; }
        }
    }

    public class GridView : AdapterView
    {
        public GridView(Context context) : base(context) { }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context) : base(context) { }
    }
}
