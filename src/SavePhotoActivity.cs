/*
 * Final screen for a finished picture. It offers to start over, to save the picture held in
 * App.SelectedPhoto into the device's image gallery, or to share it through another app. Each
 * button logs a Flurry event before acting.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using WordsWithSwag.Util;
using Android.Net;
using Flurry.Analytics;

namespace WordsWithSwag
{
	[Activity (Theme="@android:style/Theme.Holo.NoActionBar",
		Label = @"Words with Swag", 
		MainLauncher = false, 
		Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class SavePhotoActivity : Activity
	{
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView (Resource.Layout.SavePhoto);
			FindViewById<Button>(Resource.Id.btn_startover).Click += delegate
			{
				FlurryAgent.LogEvent ("StartOverClicked");
				var intent = new Intent(this, typeof (MainActivity));
				StartActivity(intent);
			};
			
			FindViewById<Button>(Resource.Id.btn_save).Click += delegate
			{
				try
				{
					FlurryAgent.LogEvent ("SaveClicked");
					// InsertImage stores the bitmap with the app name as its title and the credit
					// string as its description; any exception is caught and shown as the
					// save_error toast.
					MediaStore.Images.Media.InsertImage(ContentResolver, App.SelectedPhoto, GetString(Resource.String.ApplicationName), GetString(Resource.String.AppCredit));
					Toast.MakeText (this, GetString(Resource.String.photo_saved), ToastLength.Short).Show();
				}
				catch(Exception e)
				{
					Toast.MakeText (this, GetString(Resource.String.save_error), ToastLength.Long).Show();
				}
			};
			
			FindViewById<Button>(Resource.Id.btn_share).Click += delegate
			{
				FlurryAgent.LogEvent ("ShareClicked");
				var share = new Intent(Android.Content.Intent.ActionSend);
				share.SetType("image/jpeg");
 
				ContentValues values = new ContentValues();
    			values.Put(MediaStore.MediaColumns.Title, GetString(Resource.String.AppCredit));
    			values.Put(MediaStore.Images.Media.InterfaceConsts.MimeType, "image/jpeg");

					// Every Share click adds a new JPEG row to external image storage, titled with
					// the credit string; the returned URI is what the receiving app reads.
					var uri = ContentResolver.Insert (MediaStore.Images.Media.ExternalContentUri, values);
					try 
					{
					var outstream = ContentResolver.OpenOutputStream(uri);
	    			// Quality 100 writes the JPEG at the highest setting, and closing the stream
	    			// flushes the data before the chooser opens.
	    			App.SelectedPhoto.Compress (Bitmap.CompressFormat.Jpeg, 100, outstream);
	    			outstream.Close();
					} catch (Exception ex)
					{
						//just have to save as attachment then
					}
    			share.PutExtra(Intent.ExtraStream, uri);

				StartActivity (Intent.CreateChooser(share, "Share Image"));
			};
		}
	}
}
