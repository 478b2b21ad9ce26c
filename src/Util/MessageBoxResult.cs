/*
 * Lists the outcomes a message box can report, with None as the first.
 */
namespace WordsWithSwag.Util
{
    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
    }
}
