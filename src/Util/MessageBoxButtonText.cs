/*
 * Lists the labels a message box button can carry.
 */
namespace WordsWithSwag.Util
{
    public enum MessageBoxButtonText
    {
        Ok,
        Cancel,
        Yes,
        No,
    }   
}
