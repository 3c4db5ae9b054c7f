using System;
using System.IO;

namespace Common
{
    public static class Ini
    {
        /// <summary>
        /// Reads key in [section] of an INI file (names ignore case; ';' and '#' lines are
        /// comments; surrounding quotes are removed). Like the Win32 buffer it replaces, the text
        /// comes back ending in '\0' (just "\0" when missing), and callers cut it there.
        /// </summary>
        public static string IniReadValue(string path, string section, string key)
        {
            string value = "";
            if (valid.file(path))
            {
                bool inSection = false;
                foreach (string raw in File.ReadAllLines(path))
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                    if (line[0] == '[')
                    {
                        if (inSection) break;
                        int end = line.IndexOf(']');
                        string name = end > 0 ? line.Substring(1, end - 1).Trim() : line.Substring(1).Trim();
                        inSection = string.Equals(name, section, StringComparison.OrdinalIgnoreCase);
                        continue;
                    }
                    int eq = line.IndexOf('=');
                    if (inSection && eq > 0
                        && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = line.Substring(eq + 1).Trim();
                        if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                            value = value.Substring(1, value.Length - 2);
                        break;
                    }
                }
            }
            return value + "\0";
        }
    }
}
