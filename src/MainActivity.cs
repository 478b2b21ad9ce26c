/*
 * Home screen that picks the background photo, puts it in App.SelectedPhoto and opens
 * AddQuoteActivity. A photo comes by one of three routes: a tap on the bundled default grid, an
 * image from the system chooser returned through OnActivityResult, or a tap on a search result.
 * Searching fills a second grid with image URLs and swaps it in for the defaults, and OnStop swaps
 * the defaults back. OnStart and OnStop open and close the analytics session.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Widget;
using WordsWithSwag.Util;
using Flurry.Analytics;
using Android.Graphics;
using Android.Views;

namespace WordsWithSwag
{
    [Activity(Theme = "@android:style/Theme.Holo.NoActionBar", Label = "Words with Swag", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Request code that OnActivityResult checks to recognise the chooser's answer.
        /// </summary>
        public static readonly int PickImageId = 1000;

        internal static string ImgurClientId = "YOUR_IMGUR_CLIENT_ID";

        internal static string ImgurClientSecret = "YOUR_IMGUR_CLIENT_SECRET";

        internal static string FlickrClientKey =  "YOUR_FLICKR_CLIENT_KEY";

        internal static string FlickrClientSecret = "YOUR_FLICKR_CLIENT_SECRET";

        /// <summary>
        /// Set once the first search attaches the results grid's ItemClick handler, so later
        /// searches only replace the adapter and one tap never navigates twice.
        /// </summary>
        private bool searchItemClickAttached;

        protected override void OnStart()
        {
            base.OnStart();
            FlurryAgent.OnStartSession(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            FlurryAgent.OnEndSession(this);

            //if app was backgrounded when displaying search images reset to default images
            var defaultImagesGrid = FindViewById<GridView>(Resource.Id.gvDefaultImages);
            var searchImagesGrid = FindViewById<GridView>(Resource.Id.gvSearchImages);
            defaultImagesGrid.Visibility = ViewStates.Visible;
            searchImagesGrid.Visibility = ViewStates.Gone;
        }

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.Home);

            FindViewById<EditText> (Resource.Id.etSearch).KeyPress += (s, e) => {
                if (e.KeyCode == Keycode.Enter){
                    // Enter raises one event on key down and another on key up; only the down
                    // event searches, so one press runs one search.
                    if (e.Event.Action != KeyEventActions.Down)
                        return;
					var txtSearchString = FindViewById<EditText>(Resource.Id.etSearch);
                    PerformSearch(txtSearchString);
                }
                else
                    e.Handled = false;
            };

            FindViewById<ImageButton> (Resource.Id.btnSearchImages).Click += (s, args) => {
				var txtSearchString = FindViewById<EditText>(Resource.Id.etSearch);
                PerformSearch(txtSearchString);
            };

			FindViewById<ImageButton> (Resource.Id.btnTakePhoto).Click += (s, args) => {
				// Replaces the activity's own Intent property with a request for any image type;
				// the chooser's answer returns tagged with PickImageId.
				Intent = new Intent();
				Intent.SetType("image/*");
				Intent.SetAction(Intent.ActionGetContent);
				StartActivityForResult(Intent.CreateChooser(Intent, GetString(Resource.String.browse_photo)), PickImageId);
			};

            //default images
            var defaultImagesGrid = FindViewById<GridView>(Resource.Id.gvDefaultImages);
            var adapter = new ImageAdapter(this);
            defaultImagesGrid.Adapter = adapter;
            defaultImagesGrid.ItemClick += (s, args) => {
                // The tapped position is used both for the logged name and to find the drawable
                // resource to decode.
                var eventProperties = new Dictionary<string, string> { { "Name", ImageAdapter.DefaultImages[args.Position] } };
                FlurryAgent.LogEvent("DefaultImageSelected", eventProperties);
                    
                var imageId = ImageAdapter.GetResourceId(args.Position);
                App.SelectedPhoto = Android.Graphics.BitmapFactory.DecodeResource(Resources, imageId);
                NavigateToAddQuotePage();
            };

			FlurryAgent.Init (this, "YOUR_FLURRY_API_KEY");

			AppRater.AppLaunched (this, PackageName, GetString(Resource.String.google_app_id));
        }

        void PerformSearch(EditText searchBox)
        {
            // Whitespace-only text counts as empty and only shows a toast; otherwise the trimmed
            // text goes to the string overload.
            if (string.IsNullOrWhiteSpace (searchBox.Text))
            {
                Toast.MakeText (this, GetString (Resource.String.no_search_text), ToastLength.Long).Show ();
                return;
            }
            Toast.MakeText (this, GetString (Resource.String.searching), ToastLength.Long).Show ();
            PerformSearch (searchBox.Text.Trim ());
        }

		async void PerformSearch (string query)
		{
            var eventProperties = new Dictionary<string, string> { { "Query", query } };
            FlurryAgent.LogEvent("Search", eventProperties);
			// Execution resumes here when SearchPins finishes, and the URLs it returns go to
			// ProcessSearchResults.
			var results = await PinterestHandler.SearchPins(query);
			ProcessSearchResults(results); 
		}

        void ProcessSearchResults(IEnumerable<string> imageUrls)
        {
            var defaultImagesGrid = FindViewById<GridView>(Resource.Id.gvDefaultImages);
            var searchImagesGrid = FindViewById<GridView>(Resource.Id.gvSearchImages);

            // The grid swap and new adapter run through RunOnUiThread so they happen on the UI
            // thread even if the await resumed elsewhere.
            RunOnUiThread(() =>
            {
                defaultImagesGrid.Visibility = ViewStates.Gone;
                searchImagesGrid.Visibility = ViewStates.Visible;

                searchImagesGrid.Adapter = new DelayLoadImageAdapter(this, imageUrls);
            });

            if (searchItemClickAttached)
            {
                return;
            }
            searchItemClickAttached = true;

			searchImagesGrid.ItemClick += (s, args) => 
			{
                FlurryAgent.LogEvent("SearchImageSelected");
                // The tapped cell's ImageView must already hold a BitmapDrawable; its bitmap
                // becomes the selected photo.
                App.SelectedPhoto = ((Android.Graphics.Drawables.BitmapDrawable)((ImageView)args.View).Drawable).Bitmap;
                NavigateToAddQuotePage ();
			};
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // A cancelled pick or a missing result intent is ignored, and the user stays on this
            // screen.
            if (requestCode == PickImageId && resultCode == Result.Ok && data != null)
            {
                // Decodes the picked content URI into a bitmap through the content resolver.
                App.SelectedPhoto = MediaStore.Images.Media.GetBitmap(ContentResolver, data.Data);
                NavigateToAddQuotePage();
            }
        }

        private void NavigateToAddQuotePage(){
            var addQuoteActivity = new Android.Content.Intent (this, typeof(AddQuoteActivity));
            StartActivity (addQuoteActivity);
        }
    }
}
