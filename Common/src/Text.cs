/*
 * Counts the non-overlapping matches of a pattern in a string, comparing characters by ordinal
 * value.
 */
namespace Common
{
    public static class Text
    {
        /// <summary>Number of non-overlapping occurrences of pattern in text (0 for null/empty).</summary>
        public static int countStringOccurrences(string text, string pattern)
        {
            // An empty pattern would match at every index without advancing, so it returns 0
            // first.
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(pattern)) return 0;
            int count = 0;
            int i = text.IndexOf(pattern, System.StringComparison.Ordinal);
            while (i >= 0)
            {
                count++;
                // Restarting after the whole match keeps counts non-overlapping: "aaaa" with "aa"
                // gives 2, not 3.
                i = text.IndexOf(pattern, i + pattern.Length, System.StringComparison.Ordinal);
            }
            return count;
        }
    }
}
