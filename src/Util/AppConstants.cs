/*
 * Holds one internal constant, the UNLOCK identifier string.
 */
namespace WordsWithSwag.Util
{
	class AppConstants
	{
		internal static readonly string UNLOCK = "org.galrerio.wordswithswag.unlock";
	}
}
