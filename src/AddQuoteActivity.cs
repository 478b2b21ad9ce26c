/*
 * Collects the quote text that is drawn over the chosen photo. OnCreate records the screen width
 * in App.ScreenWidth and wires the Next button to ProcessQuote. ProcessQuote stores the trimmed
 * text in App.Quote and opens EditActivity, which reads that value when it fills its text view.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Flurry.Analytics;

namespace WordsWithSwag
{
    [Activity(Theme = "@android:style/Theme.Holo.NoActionBar", Label = "Words with Swag", MainLauncher = false, Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddQuoteActivity : Activity
    {
        private Bitmap bitmap;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView (Resource.Layout.AddQuote);

            var textBox = FindViewById<EditText>(Resource.Id.tvAddQuote);
            FindViewById<Button> (Resource.Id.btnAddQuoteNext).Click += (s, args) => { ProcessQuote(textBox); };

            var displaymetrics = new DisplayMetrics ();
            WindowManager.DefaultDisplay.GetMetrics (displaymetrics);
            App.ScreenWidth = displaymetrics.WidthPixels;
        }

        private void ProcessQuote(EditText quoteBox)
        {
            // Whitespace-only input counts as empty, so "   " shows the toast and nothing is
            // stored or opened.
            if (string.IsNullOrWhiteSpace (quoteBox.Text))
            {
                Toast.MakeText (this, GetString (Resource.String.no_search_text), ToastLength.Long).Show ();
                return;
            }
            App.Quote = quoteBox.Text.Trim ();

            var editActivity = new Android.Content.Intent (this, typeof(EditActivity));
            StartActivity (editActivity);
        }
    }
}
