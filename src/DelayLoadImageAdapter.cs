/*
 * Adapts a list of image URLs for an Android list or grid, recycling square image views and
 * letting Picasso fetch each image in the background.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Widget;
using Android.Views;

using Square.Picasso;

namespace WordsWithSwag
{
	public class DelayLoadImageAdapter : BaseAdapter<string>
	{
		readonly Context context;
		readonly List<string> urls = new List<string>();

		public DelayLoadImageAdapter(Context context, IEnumerable<string> Urls)
		{
			this.context = context;
			// Copies the sequence into the adapter's own list, so Count and the indexer see only
			// the URLs given here.
			urls = new List<string>(Urls);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var imageView = convertView as SquaredImageView;
			if (imageView == null)
			{
				imageView = new SquaredImageView(context);
				imageView.SetScaleType(ImageView.ScaleType.CenterCrop);
			}

			var url = this[position];

			// Picasso shows the placeholder until the image arrives and the error drawable if
			// loading fails; Fit scales the image to the view's size.
			Picasso.With(context)
				.Load(url)
				.Placeholder(Resource.Drawable.placeholder)
				.Error(Resource.Drawable.error)
				.Fit ()
				.Tag(context)
				.Into(imageView);
			return imageView;
		}

		public override int Count
		{
			get { return urls.Count; }
		}

		public override string this[int position]
		{
			get { return urls[position]; }
		}

		public override long GetItemId(int position)
		{
			return position;
		}
	}
}
