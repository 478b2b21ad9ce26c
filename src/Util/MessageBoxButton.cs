/*
 * Names the button sets a message box dialog can offer.
 */
namespace WordsWithSwag.Util
{
    public enum MessageBoxButton
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel,
    }
}
