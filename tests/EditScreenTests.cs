/*
 * Drives the edit screen through typed device commands, then checks the views, the app state and
 * the printed lines that result. Each test reaches the screen through ToEditScreen, which picks
 * bundled background 2 and enters a quote. It then taps buttons, touches the colour picker, drags
 * the quote or answers dialogs. The purchase tests prepare the billing handler first, so that the
 * unlock fails, is already owned or goes through.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using StandIn;
using WordsWithSwag.Util;
using Xamarin.InAppBilling;
using Xunit;

namespace WordsWithSwag.Tests
{
    public class EditScreenTests : OnTheDevice
    {
        /// <summary>
        /// The view is looked up anew on every read, so each use sees the view on the screen shown
        /// at that moment.
        /// </summary>
        static TextView Quote => View<TextView>("tvEditText");

        [Fact]
        public void TheQuoteIsTrimmedAndKeptAndAnEmptyOneOnlyToasts()
        {
            // A prior quote is set so the test can show that a blank entry leaves it untouched.
            App.Quote = "earlier";
            // The typed quote is four spaces, which trim to nothing, so the app toasts and stays
            // on AddQuoteActivity.
            Do("item gvDefaultImages 2", "type tvAddQuote    ", "tap btnAddQuoteNext");
            Assert.True(Printed("toast: Please type some text first"));
            Assert.Equal(typeof(AddQuoteActivity), Screen);
            Assert.Equal("earlier", App.Quote);

            // Leading and trailing spaces are cut, so three spaces, the words and two spaces
            // become "Stay humble".
            Do("type tvAddQuote   Stay humble  ", "tap btnAddQuoteNext");
            Assert.Equal("Stay humble", App.Quote);
            Assert.Equal(typeof(EditActivity), Screen);
        }

        [Fact]
        public void TheEditScreenShowsTheSelectedPhotoWithTheQuote()
        {
            ToEditScreen();
            Assert.Equal("Stay humble", Quote.Text);
            Assert.Equal("beach", ((BitmapDrawable)View<ImageView>("backgroundImage").Drawable).Bitmap.Source);
            Assert.Equal(ViewStates.Visible, View<ImageView>("ivWatermark").Visibility);
        }

        [Fact]
        public void BoldAndItalicCombineAndComeOffOneAtATimeAndUnderlineToggles()
        {
            ToEditScreen();
            Do("tap btnBold", "tap btnItalic");
            Assert.True(Quote.Typeface.IsBold && Quote.Typeface.IsItalic);
            Do("tap btnBold");
            Assert.True(!Quote.Typeface.IsBold && Quote.Typeface.IsItalic);
            Do("tap btnItalic");
            // Turning the last style off may leave a null typeface, since SetTypeface with Normal
            // keeps whatever typeface it is given, null included.
            Assert.True(Quote.Typeface == null || !Quote.Typeface.IsBold && !Quote.Typeface.IsItalic);
            Do("tap btnUnderline");
            Assert.Equal(PaintFlags.UnderlineText, Quote.PaintFlags & PaintFlags.UnderlineText);
            Do("tap btnUnderline");
            Assert.Equal(0, (int)(Quote.PaintFlags & PaintFlags.UnderlineText));
        }

        [Fact]
        public void GrowAndShrinkGoBy5PxAndStopShrinkingAt5PxOrBelow()
        {
            ToEditScreen();
            var start = Quote.TextSize;
            Do("tap btnGrow");
            Assert.Equal(start + 5, Quote.TextSize);
            Do("tap btnShrink", "tap btnShrink");
            Assert.Equal(start - 5, Quote.TextSize);
            while (Quote.TextSize > 5) Do("tap btnShrink");
            // The loop stops at the first size of 5 px or less. For example, from 14 px a grow
            // gives 19, two shrinks give 9, one more shrink gives 4, and the last tap leaves 4.
            var smallest = Quote.TextSize;
            Do("tap btnShrink");
            Assert.Equal(smallest, Quote.TextSize);
            Assert.True(smallest > 0);
        }

        [Fact]
        public void TheFontListOpensClosesTheHelpPanelAndSetsTheTappedFont()
        {
            ToEditScreen();
            Do("tap btnSelectFont", "tap btnTextFontSelector");
            Assert.Equal(ViewStates.Visible, View<ListView>("lvFonts").Visibility);
            // The list holds 31 fonts, and opening it hides both the help text and the help panel.
            Assert.Equal(31, View<ListView>("lvFonts").Children.Count);
            Assert.Equal(ViewStates.Gone, View<TextView>("tvTextList").Visibility);
            Assert.Equal(ViewStates.Gone, View<LinearLayout>("ivHelpView").Visibility);

            // Position 13 of the list is fonts/FNL.ttf, and choosing it logs the font name as well
            // as setting the typeface.
            Do("item lvFonts 13");
            Assert.Equal("fonts/FNL.ttf", Quote.Typeface.Source);
            Assert.True(Printed("analytics: FontSelected Name=fonts/FNL.ttf"));
            Do("tap btnTextFontSelector");
            Assert.Equal(ViewStates.Gone, View<ListView>("lvFonts").Visibility);
        }

        [Fact]
        public void TheHelpPanelOpensClosesTheFontListAndClosesAgain()
        {
            ToEditScreen();
            Do("tap btnTextFontSelector", "tap btnSelectFont");
            Assert.Equal(ViewStates.Visible, View<LinearLayout>("ivHelpView").Visibility);
            Assert.Equal(ViewStates.Gone, View<ListView>("lvFonts").Visibility);
            Do("tap btnSelectFont");
            Assert.Equal(ViewStates.Gone, View<LinearLayout>("ivHelpView").Visibility);
        }

        [Fact]
        public void AFieldTouchSetsTheColourOfThatPointAndClosesThePicker()
        {
            ToEditScreen();
            Do("tap btnSelectColor");
            Assert.IsType<ColorPickerDialog>(Phone.Dialog);
            Assert.True(Printed("dialog: Pick a colour"));
            // A touch at y 45 sets no colour and leaves the picker open; only the touch at y 100
            // below picks a colour and closes the picker.
            Do("touch 138 45");
            Assert.Null(Quote.TextColor);
            Assert.NotNull(Phone.Dialog);

            Do("touch 138 100");
            Assert.Equal(Color.Rgb(205, 108, 102), Quote.TextColor);
            Assert.Null(Phone.Dialog);
            // The analytics line carries the colour as Color formats it, so the expected text is
            // built the same way.
            Assert.True(Printed("analytics: ColorSelected Name=" + Color.Rgb(205, 108, 102)));
        }

        [Fact]
        public void TheHueBarChangesTheField()
        {
            ToEditScreen();
            // Bar column 100 is drawn at x 110 in (0, 84, 255); the field's top right corner takes it.
            Do("tap btnSelectColor", "touch 110 20", "touch 265 50.5");
            Assert.Equal(Color.Rgb(0, 84, 255), Quote.TextColor);
        }

        [Fact]
        public void ADroppedQuoteIsCentredOnTheDropPointAndShownWhereverTheDragEnds()
        {
            ToEditScreen();
            Do("drag tvEditText 300 400");
            // Width and Height of the views shown here are always 0, so this checks that X and Y
            // equal the drop point itself.
            Assert.Equal((300f, 400f), (Quote.X + Quote.Width / 2, Quote.Y + Quote.Height / 2));
            Assert.Equal(ViewStates.Visible, Quote.Visibility);
            // A drag ending at a negative x leaves the quote where the first drop put it, and the
            // quote stays visible.
            Do("drag tvEditText -5 100");
            Assert.Equal((300f, 400f), (Quote.X + Quote.Width / 2, Quote.Y + Quote.Height / 2));
            Assert.Equal(ViewStates.Visible, Quote.Visibility);
        }

        [Fact]
        public void FinishSnapshotsTheEditAreaAndOpensTheSaveScreen()
        {
            ToEditScreen();
            Do("tap btnFinish");
            Assert.Equal(typeof(SavePhotoActivity), Screen);
            // DrawingCache gives a bitmap whose source is "snapshot", so this shows that the save
            // screen received the edit area's snapshot.
            Assert.Equal("snapshot", App.SelectedPhoto.Source);
        }

        [Fact]
        public void AnUnpaidUnlockToastsTheErrorAndKeepsTheWatermark()
        {
            ToEditScreen();
            // Declining the unlock dialog logs no purchase click.
            Do("tap btnHelp", "dialog No");
            Assert.DoesNotContain(Phone.Lines, l => l.Contains("PurchaseUnlockClicked"));
            Do("tap btnHelp");
            Assert.True(Printed("dialog: Remove the watermark | Remove the watermark from all your pictures with a one-time purchase? | [Yes] | [No]"));
            Do("dialog Yes");
            // Without LetNextPurchaseThrough the purchase fails, so the error toast names the
            // unlock product and the watermark stays.
            Assert.True(Printed("toast: Error purchasing item org.galrerio.wordswithswag.unlock"));
            Assert.Equal(ViewStates.Visible, View<ImageView>("ivWatermark").Visibility);
        }

        [Fact]
        public void AnOwnedUnlockHidesTheWatermarkWhenTheEditScreenOpens()
        {
            // Ownership is marked before the edit screen opens, because the watermark is hidden as
            // the screen opens.
            InAppBillingHandler.MarkOwned(AppConstants.UNLOCK);
            ToEditScreen();
            Assert.Equal(ViewStates.Gone, View<ImageView>("ivWatermark").Visibility);
        }

        [Fact]
        public void ABoughtUnlockToastsThanksAndHidesTheWatermark()
        {
            ToEditScreen();
            InAppBillingHandler.LetNextPurchaseThrough();
            Do("tap btnHelp", "dialog Yes");
            Assert.True(Printed("toast: Thank you! The watermark is gone."));
            Assert.Equal(ViewStates.Gone, View<ImageView>("ivWatermark").Visibility);
        }
    }
}
