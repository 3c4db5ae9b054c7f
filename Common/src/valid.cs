using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Quick validity checks, usable as extension methods (s.str()) or plainly (valid.str(s)).
    /// </summary>
    public static class valid
    {
        /// <summary>True when the string is neither null nor empty (psUnZipFiles reads a lone tab as a string).</summary>
        public static bool str(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>True when the string is neither null nor empty (white space counts as set).</summary>
        public static bool notNull(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        /// <summary>True for a real number: not NaN and not infinite. Zero is valid.</summary>
        public static bool dbl(this double d)
        {
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }

        /// <summary>True when the path names an existing file.</summary>
        public static bool file(this string path)
        {
            return str(path) && File.Exists(path);
        }

        /// <summary>True when the path names an existing folder.</summary>
        public static bool folder(this string path)
        {
            return str(path) && Directory.Exists(path);
        }
    }
}
