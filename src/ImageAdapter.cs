/*
 * Fills a grid with the built-in background pictures as 220 by 220 centre-cropped thumbnails. The
 * drawable ids in thumbIds and the names in DefaultImages run in the same order, with 35 entries
 * each. A grid position can therefore be turned into a resource id through GetResourceId or into a
 * name through DefaultImages.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Square.Picasso;

namespace WordsWithSwag
{
	public class ImageAdapter : BaseAdapter {
		readonly Context context;
		
		// Constructor
		public ImageAdapter(Context c) {
			this.context = c;
		}
		
		public override int Count {
			get {
				return thumbIds.Length;
			}
		}
		
		public override Java.Lang.Object GetItem(int position) {
			return null;
		}
		
		public override long GetItemId(int position) {
			// All items share id 0 and GetItem yields null, so callers identify a picture only by
			// its position.
			return 0;
		}
		
		// create a new ImageView for each item referenced by the Adapter
		public override View GetView(int position, View convertView, ViewGroup parent) {
			ImageView imageView;
			if (convertView == null) {  // if it's not recycled, initialize some attributes

				imageView = new ImageView(context);
				// Cells are a fixed 220 px square; CenterCrop fills each cell and trims whatever
				// part of the picture overflows it.
				imageView.LayoutParameters = new GridView.LayoutParams(220, 220);
				imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
				imageView.SetPadding(3, 3, 3, 3);
			} else {
				imageView = (ImageView)convertView;
			}
			
			// Always rebinds the drawable, because a recycled view still holds the previous
			// position's picture.
			imageView.SetImageResource(thumbIds[position]);
			return imageView;
		}
		
		// references to our images
		static readonly int[] thumbIds = {
			Resource.Drawable.bark,
			Resource.Drawable.barkbirch,
			Resource.Drawable.beach,
			Resource.Drawable.blacksquare,
			Resource.Drawable.blossoms,
			Resource.Drawable.bluecarpet,
			Resource.Drawable.bluetree,
			Resource.Drawable.bluewood,
			Resource.Drawable.cat, 
			Resource.Drawable.droplet, 
			Resource.Drawable.fields,
			Resource.Drawable.flowers,
			Resource.Drawable.foreststeps,
			Resource.Drawable.greytexture,
			Resource.Drawable.heartsky,
			Resource.Drawable.ironman,
			Resource.Drawable.lanterns,
			Resource.Drawable.lighthouse,
			Resource.Drawable.michaeljackson,
			Resource.Drawable.milkyway,
			Resource.Drawable.moon,
			Resource.Drawable.mountains,
			Resource.Drawable.mtfuji,
			Resource.Drawable.ocean,
			Resource.Drawable.pinkcar, 
			Resource.Drawable.plant,
			Resource.Drawable.shoes, 
			Resource.Drawable.milkyway, 
			Resource.Drawable.moon, 
			Resource.Drawable.soccer, 
			Resource.Drawable.space, 
			Resource.Drawable.stripes, 
			Resource.Drawable.sunset,
			Resource.Drawable.whitesquare, 
			Resource.Drawable.woodpanels
		};
		
		/// <summary>
		/// Position must be 0 to 34; anything else throws IndexOutOfRangeException.
		/// </summary>
		public static int GetResourceId(int position) {
			return thumbIds[position];
		}
		
		/// <summary>
		/// milkyway and moon each appear twice, at positions 19 and 27 and at 20 and 28, mirroring
		/// thumbIds so every cell still resolves to its matching name.
		/// </summary>
		public static readonly string[] DefaultImages = { "bark", "barkbirch", "beach", "blacksquare", "blossoms", "bluecarpet", 
			"bluetree", "bluewood", "cat", "droplet", 
			"fields", "flowers", "foreststeps", "greytexture", "heartsky", "ironman", 
			"lanterns", "lighthouse", "michaeljackson", "milkyway", "moon", 
			"mountains", "mtfuji", "ocean", "pinkcar", "plant", "shoes", "milkyway", 
			"moon", "soccer", "space", "stripes", "sunset", "whitesquare", "woodpanels" };
	}
}
