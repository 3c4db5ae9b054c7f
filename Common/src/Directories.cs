using System;
using System.IO;

namespace Common
{
    public static class Directories
    {
        /// <summary>True when the folder exists and a file can be written in it.</summary>
        public static bool CheckDirectoryAccess(string path)
        {
            if (!valid.folder(path)) return false;
            try
            {
                string probe = Path.Combine(path, Path.GetRandomFileName());
                using (new FileStream(probe, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose)) { }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Empties the folder: every file (read-only ones too) and subfolder goes, the folder
        /// itself stays. Items that cannot be deleted are left; a missing folder is ignored.
        /// </summary>
        public static void deleteDirectoryFilesAndSubfolders(string path)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists) return;
            foreach (FileInfo file in dir.GetFiles())
            {
                try { file.Attributes = FileAttributes.Normal; file.Delete(); }
                catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                try { deleteDirectoryFilesAndSubfolders(sub.FullName); sub.Delete(true); }
                catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
        }

        /// <summary>Shows the folder in the desktop's file manager, when it exists.</summary>
        public static void openFolder(string path)
        {
            if (valid.folder(path)) Windows.ShellOpen(path);
        }
    }
}
