using Android.Content;
using Android.Widget;

namespace WordsWithSwag
{
    /// <summary>
    /// An ImageView kept square: its height follows its measured width.
    /// </summary>
    public class SquaredImageView : ImageView
    {
        public SquaredImageView(Context context) : base(context)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }
    }
}
