/*
 * Shows an Android alert dialog modeled on a desktop message box, with a caption, a message body
 * inflated from the messagebox layout, and buttons chosen by MessageBoxButton. Button presses
 * report back through an Action<bool>, true for the positive button and false for the negative
 * one. Show returns as soon as the dialog is displayed, so the answer arrives only through the
 * callback. The shorter overloads route to the full one with an Ok button and a callback that
 * ignores the answer.
 */
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Text.Method;

namespace WordsWithSwag.Util
{
    public static class MessageBox
    {
        public static void Show(Context context, Action<bool> callback, string messageBoxText, string caption,
            MessageBoxButton buttonType)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(context);
            dialog.SetTitle(caption);

            //set similar OK/Cancel to ask question
            switch (buttonType)
            {
                case MessageBoxButton.OK:
                    // Each button's delegate invokes the callback when pressed, so callback must
                    // not be null whenever buttons are added.
                    dialog.SetPositiveButton("Ok", delegate { callback.Invoke(true); });
                    break;
                case MessageBoxButton.OKCancel:
                    dialog.SetPositiveButton("Ok", delegate { callback.Invoke(true); });
                    dialog.SetNegativeButton("Cancel", delegate { callback.Invoke(false); });
                    break;
                case MessageBoxButton.YesNo:
                    // Yes and No labels come from string resources, unlike the literal Ok and
                    // Cancel labels above.
                    dialog.SetPositiveButton(context.GetString(Resource.String.yes), delegate { callback.Invoke(true); });
                    dialog.SetNegativeButton(context.GetString(Resource.String.no), delegate { callback.Invoke(false); });

                    break;
                default:
                    break;
            }

            View view = LayoutInflater.From(context).Inflate(Resource.Layout.messagebox, null);
            TextView text = view.FindViewById<TextView>(Resource.Id.messageTxt);
            text.Text = messageBoxText;
            // LinkMovementMethod makes links in the message text clickable.
            text.MovementMethod = LinkMovementMethod.Instance;

            dialog.SetView(view);

            dialog.Show();
        }

        public static void Show(Context context, string messageBoxText)
        {
            // Empty caption, one Ok button, and the answer is discarded.
            Show(context: context, callback: (b) => { }, messageBoxText: messageBoxText, caption: "", buttonType: MessageBoxButton.OK);
        }

        public static void Show(Context context, string messageBoxText, string caption)
        {
            Show(context: context, callback: (b) => { }, messageBoxText: messageBoxText, caption: caption, buttonType: MessageBoxButton.OK);
        }
    }
}
