/*
 * Checks the home screen: the grid of 35 bundled backgrounds, searches answered by the shared pin
 * server, picking a gallery photo, and what leaving the screen resets. Commands go through Do and
 * views are found by id. Results are read from the grids' cells, the selected photo and the
 * printed lines.
 */
using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Pinterest;
using StandIn;
using Xunit;

namespace WordsWithSwag.Tests
{
    public class HomeScreenTests : OnTheDevice
    {
        /// <summary>
        /// Reads each grid cell's bitmap source in order; the casts throw if a cell is not an
        /// ImageView showing a BitmapDrawable.
        /// </summary>
        static string[] Cells(string grid) =>
            View<GridView>(grid).Children.Select(c => ((BitmapDrawable)((ImageView)c).Drawable).Bitmap.Source).ToArray();

        [Fact]
        public void StartShowsTheBundledBackgroundsAndCountsTheLaunch()
        {
            Assert.Equal(typeof(MainActivity), Screen);
            Assert.Equal(35, Cells("gvDefaultImages").Length);
            Assert.Equal(ViewStates.Gone, View<GridView>("gvSearchImages").Visibility);
            Assert.True(Printed("analytics: session started"));
            // The constructor launched the app once, so the launch count kept under apprater is 1.
            Assert.Equal(1, Application.Context.GetSharedPreferences("apprater", 0).GetLong("launch_count", 0));
        }

        [Fact]
        public void EachBundledBackgroundIsLoggedUnderTheNameOfThePictureItSelects()
        {
            for (var position = 0; position < 35; position++)
            {
                Do("item gvDefaultImages " + position);
                Assert.Equal(typeof(AddQuoteActivity), Screen);
                // Lines are cleared only at launch, so the last matching line is the one from this
                // pass's selection.
                Assert.Equal("analytics: DefaultImageSelected Name=" + App.SelectedPhoto.Source, Phone.Lines.Last(l => l.Contains("DefaultImageSelected")));
                // Going back returns to the home screen for the next position.
                Do("back");
            }
        }

        [Fact]
        public void SearchShowsTheMatchingPinsInPlaceOfTheDefaultGrid()
        {
            Do("type etSearch Sunset");
            Assert.Equal("Sunset", View<EditText>("etSearch").Text);
            Do("key etSearch enter");
            Assert.True(Printed("toast: Searching..."));
            Assert.True(Printed("analytics: Search Query=Sunset"));
            // Sunset matches two pins, in this order, and the default grid is hidden while the
            // results show.
            Assert.Equal(new[] { Pins.Url + "/pictures/sunset.png", Pins.Url + "/pictures/road.png" }, Cells("gvSearchImages"));
            Assert.Equal(ViewStates.Gone, View<GridView>("gvDefaultImages").Visibility);

            Do("type etSearch mountain lake", "tap btnSearchImages");
            Assert.Equal(new[] { Pins.Url + "/pictures/lake.png" }, Cells("gvSearchImages"));
            Do("type etSearch zebra", "tap btnSearchImages");
            Assert.Empty(Cells("gvSearchImages"));
        }

        [Fact]
        public void AnEmptyQueryToastsAndSearchesNothing()
        {
            Do("type etSearch    ", "tap btnSearchImages");
            Assert.True(Printed("toast: Please type some text first"));
            // No line may mention Search, which rules out both the Searching toast and the Search
            // analytics event.
            Assert.DoesNotContain(Phone.Lines, l => l.Contains("Search"));
            Assert.Equal(ViewStates.Visible, View<GridView>("gvDefaultImages").Visibility);
        }

        [Fact]
        public void ATappedResultBecomesTheSelectedPhoto()
        {
            Do("type etSearch coffee", "key etSearch enter", "item gvSearchImages 0");
            Assert.Equal(typeof(AddQuoteActivity), Screen);
            Assert.Equal(Pins.Url + "/pictures/coffee.png", App.SelectedPhoto.Source);
        }

        [Fact]
        public void AFailedDownloadShowsTheErrorDrawable()
        {
            var data = Path.Combine(Folder, "pins.txt");
            // Each pin line gives a title and a picture name, split by a bar. lost.png is never
            // written, so its download fails and its cell shows the drawable named error.
            File.WriteAllText(data, "A pin whose picture is lost | lost.png\n");
            using (var pins = new PinServer(data))
            {
                // The search runs inside the using block, so this server is still up. The next
                // test's constructor points PINTEREST_URL back at the shared server.
                System.Environment.SetEnvironmentVariable("PINTEREST_URL", pins.Url);
                Do("type etSearch lost", "key etSearch enter");
            }
            Assert.Equal(new[] { "error" }, Cells("gvSearchImages"));
        }

        [Fact]
        public void AGalleryPhotoBecomesTheSelectedPhotoAndACancelledPickChangesNothing()
        {
            App.SelectedPhoto = null;
            // A pick with no path acts as a cancel and leaves both the screen and the selected
            // photo unchanged.
            Do("tap btnTakePhoto", "pick");
            Assert.Equal(typeof(MainActivity), Screen);
            Assert.Null(App.SelectedPhoto);

            var picture = Path.Combine(Folder, "holiday.png");
            File.WriteAllBytes(picture, new byte[] { 1, 2, 3 });
            Do("tap btnTakePhoto", "pick " + picture);
            Assert.Equal(typeof(AddQuoteActivity), Screen);
            var saved = new MemoryStream();
            // Compressing the selected photo gives back exactly the bytes of the picked file.
            App.SelectedPhoto.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, saved);
            Assert.Equal(new byte[] { 1, 2, 3 }, saved.ToArray());
        }

        [Fact]
        public void LeavingTheHomeScreenResetsItToTheDefaultGridAndEndsTheSession()
        {
            Do("type etSearch beach", "key etSearch enter", "item gvSearchImages 1");
            // Selecting a result leaves the home screen, which ends the analytics session.
            Assert.True(Printed("analytics: session ended"));
            Do("back");
            Assert.Equal(ViewStates.Visible, View<GridView>("gvDefaultImages").Visibility);
            Assert.Equal(ViewStates.Gone, View<GridView>("gvSearchImages").Visibility);
        }

        [Fact]
        public void StartOverGoesBackToTheHomeScreen()
        {
            ToEditScreen();
            Do("tap btnFinish", "tap btn_startover");
            Assert.Equal(typeof(MainActivity), Screen);
            Assert.Equal(ViewStates.Visible, View<GridView>("gvDefaultImages").Visibility);
        }
    }
}
