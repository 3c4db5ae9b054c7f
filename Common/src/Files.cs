using System;
using System.IO;

namespace Common
{
    public static class Files
    {
        /// <summary>
        /// Copies the files of source into destination (created when missing, existing files
        /// overwritten); with copySubDirs the subfolders are copied the same way.
        /// </summary>
        public static void copyDirectory(string source, string destination, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(source);
            if (!dir.Exists)
                throw new DirectoryNotFoundException("Source folder does not exist: " + source);

            Directory.CreateDirectory(destination);
            foreach (FileInfo file in dir.GetFiles())
                file.CopyTo(Path.Combine(destination, file.Name), true);

            if (copySubDirs)
                foreach (DirectoryInfo sub in dir.GetDirectories())
                    copyDirectory(sub.FullName, Path.Combine(destination, sub.Name), true);
        }

        /// <summary>The file's lines, or null when the file does not exist.</summary>
        public static string[] readFile(string path)
        {
            return File.Exists(path) ? File.ReadAllLines(path) : null;
        }
    }
}
