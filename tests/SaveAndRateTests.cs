/*
 * Covers saving and sharing the finished picture, the rating prompt across launches, and the
 * MessageBox, cache and settings helpers. Saved rows land under the test folder's media directory
 * as numbered .txt and .jpg pairs. The prompt is steered by rewriting date_firstlaunch in the
 * apprater preferences between launches.
 */
using System.Collections.Generic;
using System.IO;
using Android.App;
using StandIn;
using WordsWithSwag.Util;
using Xunit;

namespace WordsWithSwag.Tests
{
    public class SaveScreenTests : OnTheDevice
    {
        string Media(string file) => Path.Combine(Folder, "media", file);

        [Fact]
        public void SaveAddsTheGalleryRowWithTheAppsNameAndCredit()
        {
            ToEditScreen();
            Do("tap btnFinish", "tap btn_save");
            Assert.True(Printed("toast: Photo saved to the gallery"));
            // The first save is row 1: its column lines go in 1.txt and the picture in 1.jpg.
            Assert.Equal(new[] { "title=Words with Swag", "description=Made with Words with Swag", "mime_type=image/jpeg" }, File.ReadAllLines(Media("1.txt")));
            Assert.True(File.Exists(Media("1.jpg")));
        }

        [Fact]
        public void ASaveThatFailsToastsTheError()
        {
            // A plain file named media takes the place of the folder, so writing the row fails.
            File.WriteAllText(Path.Combine(Folder, "media"), "not a folder");
            ToEditScreen();
            Do("tap btnFinish", "tap btn_save");
            Assert.True(Printed("toast: The photo could not be saved"));
            Assert.False(Printed("toast: Photo saved to the gallery"));
        }

        [Fact]
        public void ShareWritesANewJpegRowAndOffersItsStream()
        {
            ToEditScreen();
            Do("tap btnFinish", "tap btn_save", "tap btn_share");
            // Save wrote row 1 first, so the shared row is number 2 and its content URI ends in 2.
            Assert.True(Printed("intent: chooser \"Share Image\" for android.intent.action.SEND type=image/jpeg android.intent.extra.STREAM=content://media/external/images/media/2"));
            Assert.Equal(new[] { "title=Made with Words with Swag", "mime_type=image/jpeg" }, File.ReadAllLines(Media("2.txt")));
            Assert.True(File.Exists(Media("2.jpg")));
        }
    }

    public class RatingPromptTests : OnTheDevice
    {
        /// <summary>
        /// Moves the first launch back by days times 86,400,000 ms; 2 days is 172,800,000 ms before
        /// now.
        /// </summary>
        static void FirstLaunchDaysAgo(double days) =>
            Application.Context.GetSharedPreferences("apprater", 0).Edit()
                .PutLong("date_firstlaunch", AppRater.CurrentTimeMillis() - (long)(days * 24 * 60 * 60 * 1000)).Commit();

        [Fact]
        public void ThePromptComesFromTheThirdLaunchADayAfterTheFirst()
        {
            FirstLaunchDaysAgo(2);
            // The constructor's launch was the first, so this is the second launch and too early
            // for the prompt.
            Launch();
            Assert.Null(Phone.Dialog);
            FirstLaunchDaysAgo(0.9);
            // The third launch comes only 0.9 days after the first, so there is no prompt yet.
            Launch();
            Assert.Null(Phone.Dialog);
            FirstLaunchDaysAgo(1.1);
            // The fourth launch, 1.1 days after the first, shows the prompt.
            Launch();
            Assert.True(Printed("dialog: Rate Words with Swag | If you enjoy this app, please take a moment to rate it. Thanks for your support! | [Rate Words with Swag] | [Remind me later] | [No, thanks]"));
            Do("dialog Rate Words with Swag");
            Assert.True(Printed("intent: android.intent.action.VIEW data=market://details?id=org.galrerio.wordswithswag"));
            // After rating, later launches never prompt.
            Launch();
            Assert.Null(Phone.Dialog);
        }

        [Fact]
        public void RemindMeLaterAsksAgainAndNoThanksNeverDoes()
        {
            Launch();
            Launch();
            FirstLaunchDaysAgo(2);
            // Counting the constructor's launch, this is the fourth, two days on, so the prompt
            // shows.
            Launch();
            Do("dialog Remind me later");
            Assert.Null(Phone.Dialog);
            Launch();
            Assert.NotNull(Phone.Dialog);
            Do("dialog No, thanks");
            Launch();
            Assert.Null(Phone.Dialog);
        }
    }

    public class UtilTests : OnTheDevice
    {
        [Theory]
        [InlineData(MessageBoxButton.OK, "Ok", true)]
        [InlineData(MessageBoxButton.OKCancel, "Cancel", false)]
        [InlineData(MessageBoxButton.YesNo, "Yes", true)]
        [InlineData(MessageBoxButton.YesNo, "No", false)]
        public void MessageBoxAnswersTheCallbackWithTheTappedButton(MessageBoxButton buttons, string tapped, bool expected)
        {
            bool? answer = null;
            Phone.Run(() => MessageBox.Show(Phone.Current, b => answer = b, "Keep it?", "Question", buttons));
            // The dialog line lists the title, the message and one bracketed entry per button of
            // the chosen set.
            Assert.True(Printed("dialog: Question | Keep it? | " + (buttons == MessageBoxButton.OK ? "[Ok]" : buttons == MessageBoxButton.OKCancel ? "[Ok] | [Cancel]" : "[Yes] | [No]")));
            Do("dialog " + tapped);
            Assert.Equal(expected, answer);
        }

        [Fact]
        public void TheCacheRetrievesWhatWasStoredAndDefaultForAMissingFile()
        {
            // Isolated storage lies outside the test folder and is shared between tests, so the
            // name comes from the unique folder and the file is deleted at the end.
            var name = Path.GetFileName(Folder) + ".xml";
            IsolatedStorageCacheManager<List<string>>.Store(name, new List<string> { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, IsolatedStorageCacheManager<List<string>>.Retrieve(name));
            // A missing file gives null, the default for a list.
            Assert.Null(IsolatedStorageCacheManager<List<string>>.Retrieve("missing-" + name));
            System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication().DeleteFile(name);
        }

        [Fact]
        public void SettingsAreSetReadAndRemoved()
        {
            var settings = IsolatedStorageSettings.ApplicationSettings;
            Assert.False(settings.Contains("font"));
            settings["font"] = "fonts/FNL.ttf";
            Assert.True(settings.Contains("font"));
            Assert.Equal("fonts/FNL.ttf", settings["font"]);
            settings.Remove("font");
            // A removed key reads as null rather than throwing.
            Assert.Null(settings["font"]);
        }
    }
}
