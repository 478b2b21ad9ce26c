/*
 * Lets the user style and place the quote over the selected photo, then turns the result into one
 * bitmap. OnCreate loads App.SelectedPhoto and App.Quote into the layout and wires the formatting
 * buttons to the toggle and size helpers. It also opens an in-app billing connection; its
 * OnConnected handler queries the unlock product and hides the watermark if any product purchase
 * exists. Touching the quote starts a drag that carries the quote view itself, and OnDrag on the
 * background image moves it. Finish renders the edit layout into App.SelectedPhoto before opening
 * SavePhotoActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using WordsWithSwag.Util;
using Android.Graphics;
using Android.Provider;
using Java.Lang;
using Android.Net;
using Flurry.Analytics;
using Xamarin.InAppBilling;

namespace WordsWithSwag
{
    [Activity(Theme = "@android:style/Theme.Holo.NoActionBar", Label = "Words with Swag", MainLauncher = false, Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditActivity : Activity, View.IOnTouchListener, View.IOnDragListener, OnColorChangedListener
    {
        /// <summary>
        /// Created in OnCreate, used by PurchaseProduct and disposed in OnDestroy; it stays null if
        /// its constructor throws.
        /// </summary>
        InAppBillingServiceConnection m_service;
        /// <summary>
        /// Filled only when the billing connection reports OnConnected; until then it is null, so a
        /// purchase attempt ends in PurchaseProduct's catch and nothing is bought.
        /// </summary>
        internal IList<Product> creditsAvailableForPurchase;

        private static string AndroidLicenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        private int m_requestId = 1;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView (Resource.Layout.Edit);

            var imageView = FindViewById<ImageView> (Resource.Id.backgroundImage);
            imageView.SetImageBitmap (App.SelectedPhoto);
            imageView.SetOnDragListener(this);

            var textView = FindViewById<TextView> (Resource.Id.tvEditText);
            textView.Text = App.Quote;
            textView.SetOnTouchListener(this);

			// The activity itself is handed to the dialog; its ColorChanged method is the
			// OnColorChangedListener implementation that recolours the quote.
			FindViewById<ImageButton> (Resource.Id.btnSelectColor).Click += (s, args) => new ColorPickerDialog (this, this, "picker", (int)Color.Black, (int)Color.White).Show ();

            // This button hides the font list and toggles the help panel, while
            // btnTextFontSelector hides the help panel and toggles the font list, so after either
            // click at most one of the two panels is visible.
            FindViewById<ImageButton> (Resource.Id.btnSelectFont).Click += (s, args) => { 
                var fontList = FindViewById<ListView>(Resource.Id.lvFonts);
                if(fontList.Visibility != ViewStates.Gone){
                    fontList.Visibility = ViewStates.Gone;
                }

                var helpView = FindViewById<LinearLayout>(Resource.Id.ivHelpView);
                if(helpView.Visibility == ViewStates.Gone){
                    helpView.Visibility = ViewStates.Visible;
                } else{
                    helpView.Visibility = ViewStates.Gone;
                }
            };

            FindViewById<ImageButton> (Resource.Id.btnBold).Click += (s, args) => { BoldText(textView); };

            FindViewById<ImageButton> (Resource.Id.btnItalic).Click += (s, args) => { ItalicText(textView); };

            FindViewById<ImageButton> (Resource.Id.btnUnderline).Click += (s, args) => { UnderlineText(textView); };

            FindViewById<ImageButton> (Resource.Id.btnShrink).Click += (s, args) => { ShrinkText(textView); };

            FindViewById<ImageButton> (Resource.Id.btnGrow).Click += (s, args) => { GrowText(textView); };

            FindViewById<ImageButton> (Resource.Id.btnTextFontSelector).Click += (s, args) => { 
                // Nothing in this activity makes tvTextList visible again once this runs.
                FindViewById<TextView>(Resource.Id.tvTextList).Visibility = ViewStates.Gone;

                var helpView = FindViewById<LinearLayout>(Resource.Id.ivHelpView);
                if(helpView.Visibility != ViewStates.Gone){
                    helpView.Visibility = ViewStates.Gone;
                }

                var fontList = FindViewById<ListView>(Resource.Id.lvFonts);
                if(fontList.Visibility == ViewStates.Gone){
                    fontList.Visibility = ViewStates.Visible;
                } else{
                    fontList.Visibility = ViewStates.Gone;
                }
            };

			var listView = FindViewById<ListView> (Resource.Id.lvFonts);
			var fontAdapter = new FontImageAdapter (this);
			listView.Adapter = fontAdapter;
            // Makes the list at least as wide as the display, in pixels.
            listView.SetMinimumWidth(GetScreenWidth());
			listView.ItemClick += (s, args) => {
				// The font name at this position serves both as the logged value and as the asset
				// path loaded by CreateFromAsset below.
				var eventProperties = new Dictionary<string, string> { { "Name", FontImageAdapter.GetFontName(args.Position) } };
                FlurryAgent.LogEvent("FontSelected", eventProperties);
				var face = Typeface.CreateFromAsset(Assets, FontImageAdapter.GetFontName(args.Position));
				textView.SetTypeface (face, TypefaceStyle.Normal);
			};

            FindViewById<Button> (Resource.Id.btnFinish).Click += (s, args) => { 
                // Enabling the drawing cache makes DrawingCache render the layout as currently
                // drawn, including the quote at its dragged position, and that bitmap replaces
                // App.SelectedPhoto for the next screen.
                var ll = FindViewById<LinearLayout>(Resource.Id.editLinearLayout);
                ll.DrawingCacheEnabled = true;
                App.SelectedPhoto = Bitmap.CreateBitmap(ll.DrawingCache);

				var savePhotoActivity = new Android.Content.Intent (this, typeof(SavePhotoActivity));
				StartActivity (savePhotoActivity);
            };

            // ProcessMessageBoxResult is passed as the message box's callback; only a true answer
            // starts the unlock purchase.
            FindViewById<ImageButton> (Resource.Id.btnHelp).Click += (s, args) => WordsWithSwag.Util.MessageBox.Show(this, ProcessMessageBoxResult, GetString(Resource.String.unlock_message), GetString(Resource.String.unlock_message_title), MessageBoxButton.YesNo);

            // Any exception while creating or connecting the service is caught here, so the editor
            // still opens; m_service may then be null or never connected.
            try {
                m_service = new InAppBillingServiceConnection(this, AndroidLicenseKey);
                // Everything that uses BillingHandler runs inside this handler, after the
                // connection reports it is up.
                m_service.OnConnected += async () => {
                    m_service.BillingHandler.OnGetProductsError += (responseCode, ownedItems) => {
                        // Each error toast goes through RunOnUiThread so it is shown on the UI
                        // thread whatever thread raises the callback.
                        RunOnUiThread(() => Toast.MakeText(this, "Error getting products", ToastLength.Long).Show());
                    };

                    m_service.BillingHandler.OnInvalidOwnedItemsBundleReturned += (ownedItems) => {
                        RunOnUiThread(() => Toast.MakeText(this, "Invalid owned items bundle returned", ToastLength.Long).Show());
                    };

                    m_service.BillingHandler.OnProductPurchasedError += (responseCode, sku) => {
                        RunOnUiThread(() => Toast.MakeText(this, string.Format("Error purchasing item {0}", sku), ToastLength.Long).Show());
                    };

                    m_service.BillingHandler.OnPurchaseConsumedError += (responseCode, token) => {
                        RunOnUiThread(() => Toast.MakeText(this, "Error consuming previous purchase", ToastLength.Long).Show());
                    };

                    m_service.BillingHandler.InAppBillingProcesingError += (message) => {
                        RunOnUiThread(() => Toast.MakeText(this, string.Format("In app billing processing error {0}", message), ToastLength.Long).Show());
                    };

                    // Execution resumes here after the inventory query; the list it returns is
                    // what PurchaseProduct searches by product id.
                    creditsAvailableForPurchase = await m_service.BillingHandler.QueryInventoryAsync(new List<string> { AppConstants.UNLOCK }, ItemType.Product);
                    m_service.BillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;
                    var purchases = m_service.BillingHandler.GetPurchases(ItemType.Product);

                    // Any owned product counts as the unlock: a non-empty purchase list hides the
                    // watermark without checking which product it is.
                    if (purchases != null && purchases.Count > 0) {
                        RunOnUiThread (() => {
						    FindViewById<ImageView> (Resource.Id.ivWatermark).Visibility = ViewStates.Gone;
                        });
                    }
                };
                m_service.Connect();
            } catch (System.Exception) {
            }
        }

        public void ProcessMessageBoxResult(bool user_response)
		{
			if(user_response)
			{
				PurchaseProduct(AppConstants.UNLOCK);
			}
		}

		/// <summary>
		/// The click is logged before the attempt, so the event is counted even when the purchase
		/// cannot start.
		/// </summary>
		internal void PurchaseProduct (string productId)
		{
            var eventProperties = new Dictionary<string, string> { { "Product", productId } };
            FlurryAgent.LogEvent("PurchaseUnlockClicked", eventProperties);

            try{
			    // An id missing from the list gives null, which is passed on to BuyProduct; a null
			    // list or service throws and the catch ends the attempt.
			    var creditsProduct = creditsAvailableForPurchase.FirstOrDefault(x => x.ProductId.Equals (productId));
			    m_service.BillingHandler.BuyProduct (creditsProduct);
            } catch (System.Exception){
            }
		}

        /// <summary>
        /// The success toast shows on every call, but the watermark is hidden and the unlock logged
        /// only when a Purchase object is supplied.
        /// </summary>
        void BillingHandler_OnProductPurchased (int response, Purchase purchase, string purchaseData, string purchaseSignature)
        {
			RunOnUiThread (() => {
                Toast.MakeText (this, GetString (Resource.String.purchase_successful), ToastLength.Long).Show ();

				if (purchase != null) {
					FindViewById<ImageView> (Resource.Id.ivWatermark).Visibility = ViewStates.Gone;

                    FlurryAgent.LogEvent("UnlockPurchased");
                }
			});
        }

		/// <summary>
		/// Reads the default display's width in pixels afresh on each call.
		/// </summary>
		private int GetScreenWidth ()
		{
			var displaymetrics = new DisplayMetrics ();
			WindowManager.DefaultDisplay.GetMetrics (displaymetrics);
			return displaymetrics.WidthPixels;
		}

        /// <summary>
        /// Screen height minus the current heights of the background image and help panel, e.g.
        /// 1920 - 1080 - 300 = 540 pixels.
        /// </summary>
        private int CalculateFontListViewPrefferedHeight()
        {
            var displaymetrics = new DisplayMetrics ();
            WindowManager.DefaultDisplay.GetMetrics (displaymetrics);
            return displaymetrics.HeightPixels - FindViewById<ImageView>(Resource.Id.backgroundImage).Height - FindViewById<LinearLayout>(Resource.Id.ivHelpView).Height;
        }

		#region OnColorChangedListener implementation

		public void ColorChanged (string key, int color)
		{
			// The colour int is wrapped in Color only to get a string for the analytics event.
			var eventProperties = new Dictionary<string, string> { { "Name", new Android.Graphics.Color(color).ToString() } };
            FlurryAgent.LogEvent("ColorSelected", eventProperties);
			var textView = FindViewById<TextView> (Resource.Id.tvEditText);
			textView.SetTextColor (new Color (color));
		}

		#endregion

		#region OnTouchListener implementation

        public bool OnTouch(View view, MotionEvent motionEvent)
        {
            // Only the Down action is consumed; returning false for other actions leaves them to
            // the view's normal handling.
            if (motionEvent.Action == MotionEventActions.Down)
            {
                // The clip data is empty; the dragged view travels as the drag's local state,
                // which OnDrag casts back.
                var data = ClipData.NewPlainText("", "");
                var shadowBuilder = new View.DragShadowBuilder(view);
                // Hides the original so only the drag shadow shows while dragging; OnDrag shows it
                // again when the drag ends.
                view.Visibility = ViewStates.Invisible;
                view.StartDrag(data, shadowBuilder, view, 0);
                return true;
            }
            return false;
        }

		#endregion

		#region OnDragListener implementation

        public bool OnDrag(View mainView, DragEvent ev)
        {
            // LocalState is the quote view passed to StartDrag in OnTouch; drop coordinates come
            // from the background image this listener is set on.
            var v = (View) ev.LocalState;
            switch(ev.Action){
                case DragAction.Drop:
                // Centres the view on the drop point: a 200x80 view dropped at (500, 300) gets X
                // 400 and Y 260; odd sizes round down, e.g. 201 / 2 = 100.
                v.SetX(ev.GetX() - (v.Width / 2));
                v.SetY(ev.GetY() - (v.Height / 2));

                v.Invalidate();
                mainView.Invalidate();
                // The view was hidden in OnTouch when the drag began; it becomes visible again
                // when a drop is handled here, or when the drag ends anywhere else.
                v.Visibility = ViewStates.Visible;
                return true;
                case DragAction.Ended:
                v.Visibility = ViewStates.Visible;
                return true;
            }

            // Returning true for every other action, including DragStarted, keeps this view
            // receiving events for the rest of the drag, so Drop and Ended reach it.
            return true;
        }

        #endregion

        protected override void OnDestroy()
        {
            // The null check covers a billing constructor that threw in OnCreate.
            if (m_service != null)
            {
                m_service.Dispose();
            }
            base.OnDestroy();
        }

        /// <summary>
        /// Toggles only the bold bit and keeps italic: BoldItalic becomes Italic, Italic becomes
        /// BoldItalic, Bold becomes Normal, and a plain view, or one with no typeface yet, becomes
        /// Bold.
        /// </summary>
        private void BoldText(TextView textView){
            FlurryAgent.LogEvent("BoldButtonClicked");
            if (textView.Typeface == null)
            {
                textView.SetTypeface(null, TypefaceStyle.Bold);
            }
            else if (textView.Typeface.IsItalic)
            {
                if (textView.Typeface.IsBold)
                {
                    textView.SetTypeface(null, TypefaceStyle.Italic);
                }
                else
                {
                    textView.SetTypeface(null, TypefaceStyle.BoldItalic);
                }
            }
            else
            {
                if (textView.Typeface.IsBold)
                {
                    textView.SetTypeface(null, TypefaceStyle.Normal);
                }
                else
                {
                    textView.SetTypeface(null, TypefaceStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Same scheme for the italic bit: BoldItalic becomes Bold, Bold becomes BoldItalic, Italic
        /// becomes Normal, and a plain view or one with no typeface becomes Italic.
        /// </summary>
        private void ItalicText(TextView textView){
            FlurryAgent.LogEvent("ItalicButtonClicked");
            if (textView.Typeface == null)
            {
                textView.SetTypeface(null, TypefaceStyle.Italic);
            }
            else if (textView.Typeface.IsBold)
            {
                if (textView.Typeface.IsItalic)
                {
                    textView.SetTypeface(null, TypefaceStyle.Bold);
                }
                else
                {
                    textView.SetTypeface(null, TypefaceStyle.BoldItalic);
                }
            }
            else
            {
                if (textView.Typeface.IsItalic)
                {
                    textView.SetTypeface(null, TypefaceStyle.Normal);
                }
                else
                {
                    textView.SetTypeface(null, TypefaceStyle.Italic);
                }
            }
        }

        /// <summary>
        /// Flips only the underline bit and leaves the other paint flags as they are.
        /// </summary>
        private void UnderlineText(TextView textView){
            FlurryAgent.LogEvent("UnderlineButtonClicked");
            if ((textView.PaintFlags & PaintFlags.UnderlineText) == PaintFlags.UnderlineText)
            {
                textView.PaintFlags &= ~PaintFlags.UnderlineText;
            }
            else
            {
                textView.PaintFlags |= PaintFlags.UnderlineText;
            }
        }

        /// <summary>
        /// TextSize is in pixels and the new size is set in Px, so each step is exactly 5 pixels:
        /// 12 becomes 7, then 2, and then stays at 2.
        /// </summary>
        private void ShrinkText(TextView textView){
            FlurryAgent.LogEvent("ShrinkButtonClicked");
            if (textView.TextSize > 5.0f)
            {
                textView.SetTextSize(ComplexUnitType.Px, textView.TextSize - 5.0f);
            }
        }

        private void GrowText(TextView textView){
            FlurryAgent.LogEvent("GrowButtonClicked");
            // Has no upper bound; each click adds 5 pixels.
            textView.SetTextSize(ComplexUnitType.Px, textView.TextSize + 5.0f);
        }
    }

    /// <summary>
    /// Draws the same shadow as the base builder; scaling by (1, 1) leaves the canvas unchanged.
    /// </summary>
    public class MyDragShadowBuilder : View.DragShadowBuilder
    {
        public MyDragShadowBuilder() 
        { 
        } 
        public MyDragShadowBuilder(View view) : base(view) 
        {
        }
        /// <summary>
        /// Constructor for the binding runtime, which uses it to wrap a Java-side instance from its
        /// handle.
        /// </summary>
        protected MyDragShadowBuilder(IntPtr javaReference, JniHandleOwnership transfer)
                    : base(javaReference, transfer) { }
        public override void OnDrawShadow (Android.Graphics.Canvas canvas) 
        {
            canvas.Scale (1, 1);     
            base.OnDrawShadow(canvas);
        }
    }
}
