// Stand-ins for the app's other libraries: Flurry.Analytics (the analytics service: each event is
// printed), Square.Picasso (the image loader, replaced: it downloads for real) and
// Xamarin.InAppBilling (the billing service: nothing is ever paid for on this device).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using StandIn;

namespace Flurry.Analytics
{
    public static class FlurryAgent
    {
        public static void Init(Context context, string apiKey) { }

        public static void OnStartSession(Context context) => Phone.Log("analytics: session started");

        public static void OnEndSession(Context context) => Phone.Log("analytics: session ended");

        public static void LogEvent(string eventId) => Phone.Log("analytics: " + eventId);

        public static void LogEvent(string eventId, IDictionary<string, string> parameters) =>
            Phone.Log("analytics: " + eventId + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}

namespace Square.Picasso
{
    public class Picasso : Java.Lang.Object
    {
        internal static readonly HttpClient Client = new HttpClient();
        static readonly Picasso instance = new Picasso();

        public static Picasso With(Context context) => instance;

        public RequestCreator Load(string path) => new RequestCreator(path);
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly string url;
        int placeholder, error;

        internal RequestCreator(string url) { this.url = url; }

        public RequestCreator Placeholder(int placeholderResId) { placeholder = placeholderResId; return this; }
        public RequestCreator Error(int errorResId) { error = errorResId; return this; }
        public RequestCreator Fit() => this;
        public RequestCreator Tag(Java.Lang.Object tag) => this;

        /// <summary>Shows the placeholder, then the downloaded picture, or the error drawable when the download fails.</summary>
        public void Into(ImageView target)
        {
            // There is no cache and no cancelling: a second Into on the same view leaves the first
            // download running, so whichever ends last is shown. Picasso cancels the earlier
            // request for that view. Fit and Tag do nothing here.
            target.SetImageResource(placeholder);
            var ui = SynchronizationContext.Current;
            ui.OperationStarted();
            Task.Run(async () =>
            {
                Bitmap picture = null;
                try { picture = new Bitmap(await Picasso.Client.GetByteArrayAsync(url), url); }
                catch (Exception) { }
                ui.Post(_ =>
                {
                    if (picture != null) target.SetImageBitmap(picture);
                    else target.SetImageResource(error);
                    ui.OperationCompleted();
                }, null);
            });
        }
    }
}

namespace Xamarin.InAppBilling
{
    public static class ItemType
    {
        public const string Product = "inapp";
    }

    public class Product
    {
        public string ProductId { get; set; }
    }

    public class Purchase
    {
        public string ProductId { get; set; }
    }

    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }

    public class InAppBillingServiceConnection : IDisposable
    {
        public InAppBillingServiceConnection(Context activity, string publicKey) { }

        public event Action OnConnected;

        public InAppBillingHandler BillingHandler { get; } = new InAppBillingHandler();

        /// <summary>Connects at once; OnConnected runs on the UI thread.</summary>
        public void Connect() => SynchronizationContext.Current.Post(_ => OnConnected?.Invoke(), null);

        public void Dispose() { }
    }

    /// <summary>
    /// Answers every purchase as unpaid. Only a test's own call marks a product as owned
    /// (MarkOwned) or lets the next purchase go through (LetNextPurchaseThrough).
    /// </summary>
    public class InAppBillingHandler
    {
        static readonly HashSet<string> owned = new HashSet<string>();
        static bool letThrough;

        internal static void Reset()
        {
            owned.Clear();
            letThrough = false;
        }

        internal static void MarkOwned(string productId) => owned.Add(productId);

        internal static void LetNextPurchaseThrough() => letThrough = true;

        public event Action<int, Bundle> OnGetProductsError;
        public event Action<Bundle> OnInvalidOwnedItemsBundleReturned;
        public event Action<int, string> OnProductPurchasedError;
        public event Action<int, string> OnPurchaseConsumedError;
        public event Action<string> InAppBillingProcesingError;
        public event Action<int, Purchase, string, string> OnProductPurchased;

        /// <summary>
        /// Every requested id comes back as a product, where the billing service returns only the
        /// products it knows.
        /// </summary>
        public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType) =>
            Task.FromResult<IList<Product>>(skuList.Select(id => new Product { ProductId = id }).ToList());

        public IList<Purchase> GetPurchases(string itemType) => owned.Select(id => new Purchase { ProductId = id }).ToList();

        public void BuyProduct(Product product)
        {
            if (!letThrough)
            {
                OnProductPurchasedError?.Invoke(1, product.ProductId);
                return;
            }
            letThrough = false;
            owned.Add(product.ProductId);
            OnProductPurchased?.Invoke(0, new Purchase { ProductId = product.ProductId }, "", "");
        }
    }
}
