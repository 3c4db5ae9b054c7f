using System;
using System.Collections.Generic;
using System.Linq;

namespace aCommon.Forms
{
    /// <summary>
    /// The Distance Input dialogs' distance check and saved values: ';'-separated lists in the registry under
    /// DistanceInput.regFolder, newest first, without duplicates or empty entries, at most
    /// maxSaved long.
    /// </summary>
    internal static class savedInputs
    {
        internal const int maxSaved = 10;

        /// <summary>
        /// The list as the dialogs offer it: trimmed, no empty entries, no duplicates (the first
        /// one kept, any case), at most maxSaved.
        /// </summary>
        internal static string[] clean(IEnumerable<string> values)
        {
            List<string> list = new List<string>();
            if (values != null)
                foreach (string v in values)
                {
                    string t = (v ?? "").Trim();
                    if (t.Length > 0 && !list.Contains(t, StringComparer.OrdinalIgnoreCase))
                        list.Add(t);
                }
            return list.Take(maxSaved).ToArray();
        }

        /// <summary>
        /// The message for a distance entry that is empty or unreadable; null for a distance.
        /// </summary>
        internal static string distanceError(string distance)
        {
            if (distance.Length == 0) return "Enter a distance.";
            try
            {
                Methods.DistanceStringTo(distance);
            }
            catch (FormatException)
            {
                return string.Format("\"{0}\" is not a distance.", distance);
            }
            return null;
        }

        /// <summary>
        /// Puts the value at the front of the saved list (dropping its earlier copy) and saves the
        /// list under the registry value name.
        /// </summary>
        internal static void saveFirst(string registryName, string value, IEnumerable<string> previous)
        {
            string[] list = clean(new[] { value }.Concat(previous ?? new string[0]));
            Common.Methods.saveLast(DistanceInput.regFolder, registryName, string.Join(";", list));
        }
    }
}
