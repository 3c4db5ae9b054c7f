using System;

// AutoCAD usings
using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace aCommon
{
    public class Linetypes
    {
        /// <summary>
        /// The linetype record with this id, or null for a null id or an object that is not a
        /// linetype.
        /// </summary>
        public static LinetypeTableRecord getLinetype(ObjectId linetypeId)
        {
            if (linetypeId.IsNull)
                return null;
            using (Transaction tr = linetypeId.Database.TransactionManager.StartOpenCloseTransaction())
            {
                LinetypeTableRecord ltr = tr.GetObject(linetypeId, OpenMode.ForRead) as LinetypeTableRecord;
                tr.Commit();
                return ltr;
            }
        }

        /// <summary>
        /// The active drawing's linetype of this name (any case), or null when it has none.
        /// </summary>
        public static LinetypeTableRecord getLinetype(string linetypeName)
        {
            return getLinetype(linetypeName, false);
        }

        /// <summary>
        /// As getLinetype(name); with load true a linetype the drawing lacks is first loaded from
        /// the standard linetype file (acad.lin, or acadiso.lin when MEASUREMENT is 1). Null when
        /// it can be neither found nor loaded.
        /// </summary>
        public static LinetypeTableRecord getLinetype(string linetypeName, bool load)
        {
            if (!Common.valid.str(linetypeName))
                return null;
            Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;

            ObjectId id = findLinetype(db, linetypeName);
            if (id.IsNull && load)
            {
                try
                {
                    db.LoadLineTypeFile(linetypeName, linetypeFile());
                }
                catch (Autodesk.AutoCAD.Runtime.Exception)
                {
                    // Not in the file, or no file: the linetype stays missing.
                }
                id = findLinetype(db, linetypeName);
            }
            return getLinetype(id);
        }

        private static ObjectId findLinetype(Database db, string linetypeName)
        {
            using (Transaction tr = db.TransactionManager.StartOpenCloseTransaction())
            {
                LinetypeTable lt = (LinetypeTable)tr.GetObject(db.LinetypeTableId, OpenMode.ForRead);
                ObjectId id = lt.Has(linetypeName) ? lt[linetypeName] : ObjectId.Null;
                tr.Commit();
                return id;
            }
        }

        private static string linetypeFile()
        {
            try
            {
                if (Convert.ToInt32(AcadApp.GetSystemVariable("MEASUREMENT")) == 1)
                    return "acadiso.lin";
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
            }
            return "acad.lin";
        }
    }
}
