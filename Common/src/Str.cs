namespace Common
{
    public static class Str
    {
        /// <summary>
        /// Replaces only the n-th (1-based) occurrence of find with replacement, e.g.
        /// s.replaceNth(' ', 12, '\n') breaks the text at its 12th space. With fewer
        /// occurrences the text comes back unchanged.
        /// </summary>
        public static string replaceNth(this string s, char find, int n, char replacement)
        {
            if (s == null || n < 1) return s;
            int count = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == find && ++count == n)
                {
                    char[] chars = s.ToCharArray();
                    chars[i] = replacement;
                    return new string(chars);
                }
            }
            return s;
        }
    }
}
