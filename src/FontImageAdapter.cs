/*
 * Supplies a grid of font preview images and, through static lookups, the font file that goes with
 * each grid position. thumbIds and FontPaths are parallel arrays: entry i of one belongs with
 * entry i of the other, and Count follows thumbIds. Other code can call GetFontName and
 * GetResourceId with a selected position without holding an adapter instance.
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
	public class FontImageAdapter : BaseAdapter {
		readonly Context context;
		
		/// <summary>
		/// Returns the font path at the given position; an index outside 0 to 30 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string GetFontName(int index){
			return FontPaths [index];
		}
		
		// Constructor
		public FontImageAdapter(Context c) {
			this.context = c;
		}
		
		public override int Count {
			get {
				// The grid shows one cell per thumbnail, so FontPaths must keep the same length
				// and order for GetFontName to match what the user picked.
				return thumbIds.Length;
			}
		}
		
		public override Java.Lang.Object GetItem(int position) {
			return null;
		}
		
		/// <summary>
		/// Every item reports id 0 and GetItem returns null, so selection handlers must go by
		/// position.
		/// </summary>
		public override long GetItemId(int position) {
			return 0;
		}
		
		public static int GetResourceId(int position) {
			return thumbIds[position];
		}
		
		// create a new ImageView for each item referenced by the Adapter
		public override View GetView(int position, View convertView, ViewGroup parent) {
			ImageView imageView;
			if (convertView == null) {  // if it's not recycled, initialize some attributes
				imageView = new ImageView(context);
				// Each cell is as wide as App.ScreenWidth and 75 px tall, with the preview fitted
				// inside and 3 px of padding.
				imageView.LayoutParameters = new GridView.LayoutParams(App.ScreenWidth, 75);
				imageView.SetScaleType(ImageView.ScaleType.FitCenter);
				imageView.SetPadding(3, 3, 3, 3);
			} else {
				imageView = (ImageView)convertView;
			}
			
			// Set on every call, since a recycled view still shows the image of the position it
			// last held.
			imageView.SetImageResource(thumbIds[position]);
			return imageView;
		}
		
		// references to our images
		static readonly int[] thumbIds = {
			Resource.Drawable.algeria,
			Resource.Drawable.aliquam,
			Resource.Drawable.blessedday,
			Resource.Drawable.chalkhand,
			Resource.Drawable.chockablock,
			Resource.Drawable.coneria,
			Resource.Drawable.cookiemonster,
			Resource.Drawable.copperplate,
			Resource.Drawable.cutiepatootiehollow,
			Resource.Drawable.diamonddust,
			Resource.Drawable.dreamland,
			Resource.Drawable.feathergraphy,
			Resource.Drawable.ffftusj,
			Resource.Drawable.fridaynightlights,
			Resource.Drawable.greatvibes,
			Resource.Drawable.impact,
			Resource.Drawable.impregnable,
			Resource.Drawable.jackportcollege,
			Resource.Drawable.josefinsans,
			Resource.Drawable.limetart,
			Resource.Drawable.loveoflove,
			Resource.Drawable.lucida, 
			Resource.Drawable.neoteric, 
			Resource.Drawable.newwaltdisney,
			Resource.Drawable.oldenglish,
			Resource.Drawable.playball,
			Resource.Drawable.remachine, 
			Resource.Drawable.respective,
			Resource.Drawable.showcard,
			Resource.Drawable.somethingstrange,
			Resource.Drawable.starjedi
		};
		
		/// <summary>
		/// Index 0 is fonts/ALGER.TTF, which pairs with the algeria thumbnail; both arrays hold 31
		/// entries.
		/// </summary>
		public static readonly string[] FontPaths = { "fonts/ALGER.TTF", "fonts/Aliquam.ttf", "fonts/blessedday.ttf", "fonts/ChalkHand.ttf", 
			"fonts/chockablock.ttf", "fonts/ConeriaScript.ttf", "fonts/CookieMonster.ttf", "fonts/COPRGTB.TTF",
			"fonts/CutiePatootieHollow.ttf","fonts/DiamondDust.ttf","fonts/dreamlan.ttf","fonts/Feathergraphy2.ttf",
			"fonts/FFF_Tusj.ttf","fonts/FNL.ttf","fonts/GreatVibes.ttf","fonts/impact.ttf","fonts/Impregnable.ttf",
			"fonts/JACKPORTCOLLEGE.ttf","fonts/JosefinSans.ttf","fonts/limetart.ttf","fonts/LoveOfLove.ttf","fonts/LHANDW.TTF",
			"fonts/NEOTERIC.ttf","fonts/NewWaltDisney.ttf","fonts/OLDENGL.TTF","fonts/Playball.ttf","fonts/RemachineScript.ttf",
			"fonts/Respective.ttf","fonts/SHOWG.TTF","fonts/SomethingStrange.ttf","fonts/Starjedi.ttf"};
	}
}
