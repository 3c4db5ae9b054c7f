using System;
using System.Diagnostics;
using System.IO;

namespace Common
{
    public static class Windows
    {
        /// <summary>True on a 64-bit operating system (not the bitness of this process).</summary>
        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>Creates a new empty file with the extension ("txt" or ".txt") in the temp folder; returns its path.</summary>
        public static string GetTemporaryFile(string extension)
        {
            string ext = (extension ?? "").TrimStart('.');
            string path = Path.Combine(Path.GetTempPath(),
                Guid.NewGuid().ToString("N") + (ext.Length > 0 ? "." + ext : ""));
            File.WriteAllBytes(path, new byte[0]);
            return path;
        }

        /// <summary>Creates a new, empty, uniquely named folder in the temp folder.</summary>
        public static DirectoryInfo MakeTemporaryFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        /// <summary>The file's lines, or null when it is missing or cannot be read.</summary>
        public static string[] ReadFile(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllLines(path) : null;
            }
            catch (IOException) { return null; }
            catch (UnauthorizedAccessException) { return null; }
        }

        /// <summary>
        /// Opens a file or folder with the desktop's default program (Explorer on Windows,
        /// xdg-open elsewhere). False when no program could be started.
        /// </summary>
        internal static bool ShellOpen(string target)
        {
            try
            {
                ProcessStartInfo psi = Environment.OSVersion.Platform == PlatformID.Win32NT
                    ? new ProcessStartInfo(target) { UseShellExecute = true }
                    : new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false };
                using (Process.Start(psi)) { }
                return true;
            }
            catch (Exception) { return false; }
        }
    }
}
