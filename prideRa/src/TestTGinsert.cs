/*
 * Prompts for a drawing file path and an insertion point, then works in one transaction. If the
 * block table has no block named after the file, a block is defined from that drawing. A reference
 * to the block is inserted at the picked point and passed to
 * Methods.getDictionaryAttributeInformation before the commit. A cancelled prompt or a missing
 * file ends the command before any change.
 */
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Application;

namespace prideRa
{
    /// <summary>
    /// Test command: inserts a typical drawing file as a block at a picked point, with its
    /// attributes, without the psMakeTypical palette. The block is defined from the file only when
    /// the drawing has no block of that name, as the palette does.
    /// </summary>
    public class TestTGinsert
    {
        public static void testTGinsertMethod()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            PromptStringOptions pso = new PromptStringOptions("\nEnter typical drawing file: ");
            pso.AllowSpaces = true;
            PromptResult prFile = ed.GetString(pso);
            if (prFile.Status != PromptStatus.OK) return;
            // Double quotes are trimmed, so a path pasted as "D:\typ\a b.dwg" is read as D:\typ\a
            // b.dwg.
            FileInfo fi = new FileInfo(prFile.StringResult.Trim('"'));
            if (!fi.Exists)
            {
                aCommon.Methods.pln(string.Format("{0} was not found.", fi.FullName));
                return;
            }
            // The block name is the file name without its extension: wall-01.dwg gives wall-01.
            string blockName = Path.GetFileNameWithoutExtension(fi.Name);

            PromptPointResult ppr = ed.GetPoint("\nInsertion point: ");
            if (ppr.Status != PromptStatus.OK) return;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                // An existing block of that name is used as it is, even when the file's contents
                // differ from it.
                if (!bt.Has(blockName))
                {
                    // The side database has no default drawing content (false) and no document
                    // (true). It is disposed once its contents have been copied into the drawing.
                    using (Database typicalDb = new Database(false, true))
                    {
                        // The file is opened for reading with shared reading allowed, code page
                        // conversion allowed and no password.
                        typicalDb.ReadDwgFile(fi.FullName, FileOpenMode.OpenForReadAndReadShare, true, null);
                        // Copies the side database into a new block definition named blockName;
                        // false means the source database is not preserved.
                        db.Insert(blockName, typicalDb, false);
                    }
                }

                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[blockName], OpenMode.ForRead);
                BlockTableRecord space = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                // GetPoint returns UCS coordinates, so the point is transformed by the current UCS
                // matrix into WCS before it becomes the block's position.
                BlockReference br = new BlockReference(ppr.Value.TransformBy(ed.CurrentUserCoordinateSystem), btr.ObjectId);
                br.SetDatabaseDefaults();
                space.AppendEntity(br);
                tr.AddNewlyCreatedDBObject(br, true);
                // The reference is already appended to the space and added to the transaction when
                // it is passed on for its attributes.
                Methods.getDictionaryAttributeInformation(tr, btr, br);

                tr.Commit();
                aCommon.Methods.pln(string.Format("Typical {0} inserted ({1}).", blockName, br.ObjectId.Handle));
            }
        }
    }
}
