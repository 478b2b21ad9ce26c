/*
 * Counts app launches in the "apprater" shared preferences and, once enough launches and enough
 * time have passed, shows a dialog asking the user to rate the app in the store. AppLaunched is
 * meant to run on each launch. It passes its preferences editor to ShowRateDialog so the dialog's
 * buttons can later record that the user should not be asked again.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Net;
using Android.Widget;
using Android.Views;

namespace WordsWithSwag.Util
{
	class AppRater
	{
		readonly static DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		
		internal static long CurrentTimeMillis()
		{
			// Milliseconds since the Unix epoch in UTC, the unit stored in date_firstlaunch.
			return (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
		}
		
		private static readonly int DAYS_UNTIL_PROMPT = 1;
		private static readonly int LAUNCHES_UNTIL_PROMPT = 3;
		internal static void AppLaunched(Context mContext,string APP_PNAME,string APP_TITLE)
		{
			ISharedPreferences prefs = mContext.GetSharedPreferences("apprater", FileCreationMode.Private);

			// Once the user picks "Rate" or "No, thanks", launches stop being counted.
			if(prefs.GetBoolean("dontshowagain", false)){ return ; }

			ISharedPreferencesEditor editor = prefs.Edit();

			// Increment launch counter
			long launch_count = prefs.GetLong("launch_count", 0) + 1;
			editor.PutLong("launch_count",launch_count);

			// Get date of first launch
			long date_firstLaunch = prefs.GetLong("date_firstlaunch", 0);
			// Zero means no first launch has been stored yet, so the current time is recorded once
			// and kept afterwards.
			if (date_firstLaunch == 0 ) {
				date_firstLaunch = CurrentTimeMillis();
				editor.PutLong("date_firstlaunch",date_firstLaunch);
			}

			// Wait at least n days before opening
			if (launch_count >= LAUNCHES_UNTIL_PROMPT) {
				// The delay is 1 × 24 × 60 × 60 × 1000 = 86,400,000 ms. For example, a third
				// launch a day or more after the first shows the dialog, and every later launch
				// does too until dontshowagain is set.
				if(CurrentTimeMillis() >= date_firstLaunch 
   					+ (DAYS_UNTIL_PROMPT * 24 * 60 * 60 * 1000)){
					// The editor is handed over so "Rate" and "No, thanks" can commit dontshowagain later.
					ShowRateDialog(mContext, editor, APP_PNAME,APP_TITLE);
				}
			}
			// Commits the launch count and first-launch date even while the dialog is open,
			// because showing the dialog does not block.
			editor.Commit();
		}

		internal static void ShowRateDialog(Context mContext, ISharedPreferencesEditor editor,string APP_PNAME,string APP_TITLE){
			Dialog dialog = new Dialog(mContext);
			dialog.SetTitle("Rate " + APP_TITLE);

			LinearLayout ll = new LinearLayout(mContext);
			ll.Orientation = Orientation.Vertical;

			TextView tv = new TextView(mContext);
			tv.Text = mContext.GetString(Resource.String.rate_app);
			tv.SetWidth(240);
			tv.SetPadding(4, 0, 4, 10);
			ll.AddView(tv);

			Button b1 = new Button(mContext);
			b1.Text = "Rate " + APP_TITLE;
			b1.Click += ( sender, args) =>
			{
				try
				{
					mContext.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + APP_PNAME)));
				}
				catch (Android.Content.ActivityNotFoundException e) { }
				if (editor != null) {
					editor.PutBoolean("dontshowagain", true);
					editor.Commit();
				}
				dialog.Dismiss();
			};
			ll.AddView(b1);

			Button b2 = new Button(mContext);
			b2.Text = mContext.GetString(Resource.String.remind_me); 
			b2.Click += ( sender, args) =>
			{
					// Remind me only closes the dialog, so the prompt returns on the next launch
					// that meets both thresholds.
					dialog.Dismiss();
			};
			ll.AddView(b2);

			Button b3 = new Button(mContext);
			b3.Text = "No, thanks";
			b3.Click += ( sender, args) =>
			{
				if (editor != null) {
					editor.PutBoolean("dontshowagain", true);
					editor.Commit();
				}
				dialog.Dismiss();
			};
			ll.AddView(b3);

			dialog.SetContentView(ll);
			dialog.Show();		
		}
	}
}
