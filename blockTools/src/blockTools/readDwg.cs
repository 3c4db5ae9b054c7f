/*
 * Opens a DWG file as a side database without a document and returns block names or block
 * reference names taken from it by the Methods helpers. Each method returns null when the file
 * does not exist.
 */
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;

namespace blockTools
{
    public class readDwg
    {
        public static string[] getBlockNames(string dwgPathAndFilename)
        {
            string[] valuesToReturn = null;
            System.IO.FileInfo fi = new FileInfo(dwgPathAndFilename);
            if (fi.Exists)
            {
                // Database(false, true) builds no default drawing and attaches no document; the
                // using block closes the file after the names are collected.
                using (Database db = new Database(false, true))
                {
                    // Opens the file for shared reading, allows code-page conversion and passes no
                    // password.
                    db.ReadDwgFile(fi.FullName, System.IO.FileShare.Read, true, null);
                    valuesToReturn = Methods.allBlocks(true, true, db);
                }
            }
            return valuesToReturn;
        }

        public static string[] getBlockReferenceNames(string dwgPathAndFilename)
        {
            string[] valuesToReturn = null;
            System.IO.FileInfo fi = new FileInfo(dwgPathAndFilename);
            if (fi.Exists)
            {
                using (Database db = new Database(false, true))
                {
                    db.ReadDwgFile(fi.FullName, System.IO.FileShare.Read, true, null);
                    valuesToReturn = Methods.getAllBlockReferenceNames(db, true, false, null);
                }
            }
            return valuesToReturn;
        }
    }
}
