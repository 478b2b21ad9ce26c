/*
 * Hosts a ColorPickerView in a dialog and sits between the view and the caller's listener.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace WordsWithSwag.Util
{
	class ColorPickerDialog : Dialog, OnColorChangedListener {
		OnColorChangedListener mListener;
		int mInitialColor;
		int mDefaultColor;
		string mKey;

		public ColorPickerDialog (Context context, OnColorChangedListener listener, string key, int initialColor, int defaultColor) : base (context)
		{
			mListener = listener;
			mKey = key;
			mInitialColor = initialColor;
			mDefaultColor = defaultColor;
		}
		
		public void ColorChanged(string key, int color) {
			// The view reports with an empty key, so the key given at construction is substituted;
			// the first pick also closes the dialog.
			mListener.ColorChanged(mKey, color);
			Dismiss();
		}
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			// Passing itself as the view's listener is what routes picks through ColorChanged
			// above.
			SetContentView(new ColorPickerView(Context, this, mInitialColor,mDefaultColor));
			SetTitle (Context.GetString (Resource.String.color_picker_title));
		}
	}
}
