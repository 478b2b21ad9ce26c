using Android.Graphics;

namespace WordsWithSwag
{
    /// <summary>
    /// What the screens hand on to each other: the screen width, the quote and the selected photo.
    /// </summary>
    public static class App
    {
        public static int ScreenWidth { get; set; }

        public static string Quote { get; set; }

        public static Bitmap SelectedPhoto { get; set; }
    }
}
