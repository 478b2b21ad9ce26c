/*
 * Base for every test. The constructor points the app at the shared pin server, resets Phone.Out
 * and launches the app into a fresh temp folder. Dispose fails the test on any crash line and then
 * deletes that folder. Tests run one at a time because the device state in Phone is static and
 * shared.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Views;
using Pinterest;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WordsWithSwag.Tests
{
    /// <summary>Each test starts the app on the device with a fresh device folder, and types the device's commands.</summary>
    public abstract class OnTheDevice : IDisposable
    {
        /// <summary>
        /// Static, so a single server serves every test in the run.
        /// </summary>
        protected static readonly PinServer Pins = new PinServer();
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "wordswithswag-test-" + Guid.NewGuid().ToString("N"));

        protected OnTheDevice()
        {
            Environment.SetEnvironmentVariable("PINTEREST_URL", Pins.Url);
            Phone.Out = null;
            Launch();
        }

        protected void Launch()
        {
            // Clearing the lines first means Printed sees only output from the latest launch
            // onward.
            Phone.Lines.Clear();
            Device.Start(Folder);
        }

        protected static void Do(params string[] commands)
        {
            foreach (var command in commands) Device.Run(command);
        }

        protected static T View<T>(string id) where T : View => (T)Phone.Find(id);

        protected static bool Printed(string line) => Phone.Lines.Contains(line);

        protected static Type Screen => Phone.Current.GetType();

        protected void ToEditScreen(string quote = "Stay humble") =>
            Do("item gvDefaultImages 2", "type tvAddQuote " + quote, "tap btnAddQuoteNext");

        public void Dispose()
        {
            Assert.DoesNotContain(Phone.Lines, l => l.StartsWith("crash:"));
            Directory.Delete(Folder, true);
        }
    }
}
