/*
 * Draws a colour picker made of a hue bar and a 256 by 256 square of shades, and turns touches on
 * them into a chosen colour. The constructor derives the starting hue from the given colour,
 * builds the square's colours for that hue and precomputes the bar's colours. A touch on the bar
 * changes the hue and rebuilds the square. A touch in the square picks a colour from mMainColors
 * and reports it to the listener. Drawing reads only the precomputed arrays.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

using System;

namespace WordsWithSwag.Util {
	class ColorPickerView : View {
		Paint mPaint;
		float mCurrentHue;
		int mCurrentX;
		int mCurrentY;
		int mCurrentColor;
		int mDefaultColor;
		/// <summary>
		/// 258 = 6 runs of 43 stops; only the first 256 are drawn.
		/// </summary>
		int[] mHueBarColors = new int[258];
		/// <summary>
		/// One colour per pixel of the square, row by row, at index 256 * y + x.
		/// </summary>
		int[] mMainColors = new int[65536];
		
		OnColorChangedListener mListener;
		
		public ColorPickerView(Context c, OnColorChangedListener l,int color,int defaultColor) : base(c) {
			mListener = l;
			mDefaultColor = defaultColor;
			//Get the current hue from the current color and update the main color field
			float[] hsv = new float[3];
			Color.ColorToHSV(new Color(color), hsv);
			mCurrentHue = hsv[0];
			updateMainColors();
			
			//Initialize the colors of the hue slider bar
			mCurrentColor = color;
			int index=0;
			// 256/42 is integer division, so i steps by 6 through 0..252, giving 43 stops per run;
			// the six runs sweep red to magenta, blue, cyan, green, yellow and back to red.
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb(255, 0, (int)i);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb((int)(255-i), 0, 255);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb(0, (int)i, 255);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb(0, 255, (int)(255-i));
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb((int)i, 255, 0);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				mHueBarColors[index] = (int)Color.Rgb(255, (int)(255-i), 0);
				index++;
			}
			
			//Initializes the Paint that will draw the View
			mPaint = new Paint(PaintFlags.AntiAlias);
			mPaint.TextAlign = Paint.Align.Center;
			mPaint.TextSize = 12;
		}
		
		int getCurrentMainColor() {
			// Maps hue 0–360 onto bar stops in reverse; for example, hue 180 gives 255 - 127 =
			// 128, the last stop of the third run, Rgb(0, 252, 255).
			int translatedHue = 255-(int)(mCurrentHue*255/360);
			int index=0;
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb(255, 0, (int)i);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb((int)(255-i), 0, 255);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb(0, (int)i, 255);
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb(0, 255, (int)(255-i));
				index++;
			}
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb((int)i, 255, 0);
				index++;            
			}
			for(float i=0; i<256; i+=256/42) {
				if(index==translatedHue)
					return (int)Color.Rgb(255, (int)(255-i), 0);
				index++;
			}
			// Fallback when no stop index equals translatedHue.
			return (int)Color.Red;
		}
		
		void updateMainColors() {
			int mainColor = getCurrentMainColor();
			int index=0;
			int[] topColors= new int[256];
			for(int y=0; y<256; y++) {
				for(int x=0; x<256; x++) {
					// Row 0 blends white at x = 0 into the hue colour at x = 255; each channel is
					// 255 - (255 - c) * x / 255.
					if(y==0) {
						mMainColors[index] = (int)Color.Rgb(255 - (((255-new Color(mainColor).R) * x)/255),
						                                    255 - (((255-new Color(mainColor).G) * x)/255),
						                                    255 - (((255-new Color(mainColor).B) * x)/255));
						topColors[x] = mMainColors[index];
					} else {
						// Lower rows darken the top-row colour by (255 - y)/255, reaching black at
						// y = 255.
						mMainColors[index] = (int)Color.Rgb(((255-y) * (new Color(topColors[x]).R))/255,
						                                    ((255-y) * (new Color(topColors[x]).G))/255,
						                                    ((255-y) * (new Color(topColors[x]).B))/255);
					}
					index = index+1;
				}
			}
		}
		
		protected override void OnDraw(Canvas canvas) {
			int translatedHue = 255-(int)(mCurrentHue*255/360);
			for(int x = 0; x<256; x++) {
				// The column for the current hue is drawn black and 3 px wide as the bar's marker.
				if(translatedHue != x) {
					mPaint.Color = new Color(mHueBarColors[x]);
					mPaint.StrokeWidth = 1;
				} else {
					mPaint.Color = Color.Black;
					mPaint.StrokeWidth = 3;
				}
				canvas.DrawLine(x+10, 0, x+10, 40, mPaint);
			}
			for(int x=0; x<256; x++) {
				int[] colors = new int[2];
				colors[0] = mMainColors[x];
				colors[1] = (int)Color.Black;
				// Each column of the square is a vertical gradient from its top-row colour at y 50
				// to black at y 306, offset 10 px right like the bar.
				Shader shader = new LinearGradient(0,50,0,306, colors, null, 
				                                   Shader.TileMode.Repeat);
				
				mPaint.SetShader(shader);
				canvas.DrawLine(x+10, 50, x+10, 50+256, mPaint);
			}
			mPaint.SetShader(null);
			// The selection ring is drawn only once a touch in the square has set both
			// coordinates.
			if(mCurrentX != 0 && mCurrentY != 0) {
				mPaint.SetStyle(Paint.Style.Stroke);
				mPaint.Color = Color.Black;
				canvas.DrawCircle(mCurrentX, mCurrentY, 10, mPaint);
			}
			
			mPaint.SetStyle(Paint.Style.Fill);
			mPaint.Color = new Color(mCurrentColor);
			if (new Color(mCurrentColor).R + new Color(mCurrentColor).G + new Color(mCurrentColor).B < 384)
				mPaint.Color = Color.White;
			else
				mPaint.Color = Color.Black; 
			mPaint.SetStyle(Paint.Style.Fill);
			mPaint.Color = new Color(mDefaultColor);
			if (new Color(mDefaultColor).R + new Color(mDefaultColor).G + new Color(mDefaultColor).B < 384)
				mPaint.Color = Color.White;
			else
				mPaint.Color = Color.Black;
		}
		
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
			Display display = Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>().DefaultDisplay;
			DisplayMetrics metrics = new DisplayMetrics();
			display.GetMetrics(metrics);
			int h = metrics.HeightPixels;
			int w = metrics.WidthPixels;
			// Always reports a fixed 320 by 427 pixels, whatever the measure specs.
			SetMeasuredDimension(320, 427);
			width = widthMeasureSpec;
			height = heightMeasureSpec;
		}
		int width;
		int height;
		
		public override bool OnTouchEvent(MotionEvent e) {
			// Only finger-down events act; returning true in every case keeps the view receiving
			// the gesture.
			if(e.Action != MotionEventActions.Down)
				return true;
			float x = e.GetX();
			float y = e.GetY();
			if(x>10 && x<266 && y>0 && y<40) {
				// The bar is drawn 10 px right, so x = 100 is column 90 and gives (165 * 360)/255 ≈ 232.9.
				mCurrentHue = (255-(x-10))*360/255;
				updateMainColors();
				// After a hue change, the colour under the existing ring is re-read from the
				// rebuilt square so mCurrentColor follows the new hue.
				int transX = mCurrentX - 10;
				int transY = mCurrentY - 50;
				int index = (256 * transY + transX);
				if (index > 0 && index < mMainColors.Length)
					mCurrentColor = mMainColors[index];
				Invalidate();
			}
			if(x>10 && x<266 && y>50 && y<306) {
				mCurrentX = (int)x;
				mCurrentY = (int)y;
				int rgbX = mCurrentX - 10;
				int rgbY = mCurrentY - 50;
				// Example: touch (138, 100) gives rgbX 128, rgbY 50 and index 256 * 50 + 128 =
				// 12928.
				int index = (256 * rgbY + rgbX);
				if (index > 0 && index < mMainColors.Length)
				{
					mCurrentColor = mMainColors[index];
					// Only touches in the square report to the listener, always with an empty key.
					mListener.ColorChanged ("", mCurrentColor);
					Invalidate();
				}
			}
			return true;
		}
	}	
}
