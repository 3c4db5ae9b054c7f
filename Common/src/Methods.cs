using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Common
{
    public static class Methods
    {
        #region Registry (HKEY_CURRENT_USER)
        /// <summary>
        /// Key path under HKCU. Callers pass the full "Software\Company\App" path (sometimes with a
        /// trailing backslash); a bare "Company\App" gets "Software\" put in front.
        /// </summary>
        private static string keyPath(string folder)
        {
            string p = (folder ?? "").Replace('/', '\\');
            while (p.Contains(@"\\")) p = p.Replace(@"\\", @"\");
            p = p.Trim('\\', ' ');
            if (!p.Equals("Software", StringComparison.OrdinalIgnoreCase)
                && !p.StartsWith(@"Software\", StringComparison.OrdinalIgnoreCase))
                p = p.Length == 0 ? "Software" : @"Software\" + p;
            return p;
        }

        /// <summary>The value saved under HKCU\folder, or null when the key or value is missing.</summary>
        public static string readLast(string folder, string name)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath(folder)))
                {
                    object v = key?.GetValue(name);
                    return v?.ToString();
                }
            }
            catch (Exception) { return null; }
        }

        /// <summary>Saves value (as a string) under HKCU\folder, creating the key when needed.</summary>
        public static void saveLast(string folder, string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath(folder)))
                key.SetValue(name, value ?? "");
        }

        /// <summary>The saved folder, or null when nothing is saved or the folder no longer exists.</summary>
        public static string readLastFolder(string folder, string name)
        {
            string dir = readLast(folder, name);
            return valid.str(dir) && Directory.Exists(dir) ? dir : null;
        }

        /// <summary>Deletes the value name under HKCU\folder; missing key or value is fine.</summary>
        public static void deleteRegistryKey(string folder, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath(folder), true))
                key?.DeleteValue(name, false);
        }

        /// <summary>Deletes the subkey name (with everything below it) of an open key, if present.</summary>
        public static void deleteRegistrySubKeys(RegistryKey key, string name)
        {
            if (key == null || string.IsNullOrEmpty(name)) return;
            using (RegistryKey sub = key.OpenSubKey(name))
            {
                if (sub == null) return;
            }
            key.DeleteSubKeyTree(name);
        }

        // A last-N list lives in the subkey folder\name, values "1" (newest) … "N".
        private static string[] readLastN(string folder, string name, int n)
        {
            var list = new List<string>();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath(folder) + @"\" + name))
                {
                    if (key != null)
                        for (int i = 1; i <= n; i++)
                        {
                            string s = key.GetValue(i.ToString())?.ToString();
                            if (valid.str(s)) list.Add(s);
                        }
                }
            }
            catch (Exception) { }
            return list.ToArray();
        }

        // value goes first, then the earlier items; blanks and repeats are dropped, n at most.
        private static void saveLastN(string folder, string name, string value, string[] previous, int n)
        {
            var items = new List<string>();
            foreach (string s in new[] { value }.Concat(previous ?? new string[0]))
                if (valid.str(s) && !items.Contains(s) && items.Count < n) items.Add(s);

            using (RegistryKey parent = Registry.CurrentUser.CreateSubKey(keyPath(folder)))
            {
                deleteRegistrySubKeys(parent, name);
                using (RegistryKey key = parent.CreateSubKey(name))
                    for (int i = 0; i < items.Count; i++) key.SetValue((i + 1).ToString(), items[i]);
            }
        }

        /// <summary>The last five saved values, newest first; empty (never null) when none.</summary>
        public static string[] readLast05(string folder, string name) { return readLastN(folder, name, 5); }

        /// <summary>The last ten saved values, newest first; empty (never null) when none.</summary>
        public static string[] readLast10(string folder, string name) { return readLastN(folder, name, 10); }

        /// <summary>Saves value as the newest entry, followed by the earlier list (five kept).</summary>
        public static void saveLast05(string folder, string name, string value, string[] previous)
        {
            saveLastN(folder, name, value, previous, 5);
        }

        /// <summary>Saves value as the newest entry, followed by the earlier list (ten kept).</summary>
        public static void saveLast10(string folder, string name, string value, string[] previous)
        {
            saveLastN(folder, name, value, previous, 10);
        }
        #endregion

        #region Arrays
        /// <summary>Copy of the array with the new length (items kept, new cells default).</summary>
        public static T[] ResizeArray<T>(T[] oldArray, int newSize)
        {
            Array.Resize(ref oldArray, newSize);
            return oldArray;
        }

        /// <summary>Same for an untyped array; the element type is kept, so the result casts back.</summary>
        public static Array ResizeArray(Array oldArray, int newSize)
        {
            Type elementType = oldArray?.GetType().GetElementType() ?? typeof(object);
            Array newArray = Array.CreateInstance(elementType, newSize);
            if (oldArray != null) Array.Copy(oldArray, newArray, Math.Min(oldArray.Length, newSize));
            return newArray;
        }

        /// <summary>
        /// Resizes a [row, column] array to rows × columns, keeping the cells that still fit.
        /// The new array is also handed back through the ref argument.
        /// </summary>
        public static T[,] ResizeArray<T>(ref T[,] original, int columns, int rows)
        {
            T[,] newArray = new T[rows, columns];
            if (original != null)
            {
                int r = Math.Min(rows, original.GetLength(0)), c = Math.Min(columns, original.GetLength(1));
                for (int i = 0; i < r; i++)
                    for (int j = 0; j < c; j++) newArray[i, j] = original[i, j];
            }
            original = newArray;
            return newArray;
        }
        #endregion

        /// <summary>Current time as yyyyMMddHHmmssfff (digits only, usable in block names).</summary>
        public static string dateTimeFormatted()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>Shows the exception's message (and where it was thrown, when known).</summary>
        public static void Message(Exception ex)
        {
            if (ex == null) return;
            string text = ex.StackTrace == null ? ex.Message : string.Format("{0}\n\n{1}", ex.Message, ex.StackTrace);
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>The path with a trailing backslash added when missing; null/empty unchanged.</summary>
        public static string validateStrEndsWthBackslash(string s)
        {
            if (string.IsNullOrEmpty(s) || s.EndsWith(@"\") || s.EndsWith("/")) return s;
            return s + @"\";
        }
    }
}
