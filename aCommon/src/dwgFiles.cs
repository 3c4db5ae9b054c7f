using System;
using System.IO;

namespace aCommon
{
    public class dwgFiles
    {
        /// <summary>
        /// Keeps the drawing file's present content as a .bak file next to it (the same name with
        /// the .bak extension, as AutoCAD's own backups), replacing an older .bak. With
        /// moveOriginal false the drawing is copied and stays in place; with true it is renamed.
        /// Nothing happens when the drawing does not exist yet.
        /// </summary>
        public static void makeDwgBak(string dwgPath, bool moveOriginal)
        {
            if (!Common.valid.file(dwgPath))
                return;
            string bakPath = Path.ChangeExtension(dwgPath, ".bak");
            if (moveOriginal)
            {
                if (File.Exists(bakPath))
                    File.Delete(bakPath);
                File.Move(dwgPath, bakPath);
            }
            else
                File.Copy(dwgPath, bakPath, true);
        }
    }
}
