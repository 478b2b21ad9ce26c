using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace WordsWithSwag
{
    /// <summary>
    /// Searches Pinterest's pins; the base address comes from PINTEREST_URL when it is set.
    /// </summary>
    public static class PinterestHandler
    {
        static readonly HttpClient client = new HttpClient();

        static string BaseUrl
        {
            get { return (Environment.GetEnvironmentVariable("PINTEREST_URL") ?? "https://www.pinterest.com").TrimEnd('/'); }
        }

        /// <summary>
        /// Returns the picture URLs of the result page's img tags, in page order.
        /// </summary>
        public static async Task<List<string>> SearchPins(string query)
        {
            var page = await client.GetStringAsync(BaseUrl + "/search/pins/?q=" + Uri.EscapeDataString(query));
            return Regex.Matches(page, "<img[^>]*?\\ssrc=\"([^\"]+)\"", RegexOptions.IgnoreCase)
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }
    }
}
