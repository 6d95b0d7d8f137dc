using System.Collections.Concurrent;

namespace Jalrono.Util.Regex
{
    /// <summary>
    /// Keeps one compiled expression per pattern. Inside this namespace "Regex" names the
    /// namespace, so the framework class is fully qualified.
    /// </summary>
    public static class RegexCache
    {
        private static readonly ConcurrentDictionary<string, System.Text.RegularExpressions.Regex> Cache =
            new ConcurrentDictionary<string, System.Text.RegularExpressions.Regex>();

        public static string Replace(string pattern, string input, string replacement)
        {
            return Cache.GetOrAdd(pattern, p => new System.Text.RegularExpressions.Regex(p, System.Text.RegularExpressions.RegexOptions.Compiled))
                .Replace(input, replacement);
        }
    }
}
