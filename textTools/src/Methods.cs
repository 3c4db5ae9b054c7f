using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace textTools
{
    /// <summary>
    /// Both methods act on the active document's database and fall back to Standard.
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// Test if named text style exists, and if not then create it.
        /// </summary>
        /// <returns>Text style ID</returns>
        public static ObjectId assertOrMakeTextStyle(string styleName, string styleFileName)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.TextStyleTable tbl = tr.GetObject(db.TextStyleTableId,
                                                OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.TextStyleTable;

                ObjectId myStyleId = tbl["Standard"]; // Standard always exists so can safely be used to set the default value

                if (!tbl.Has(styleName))
                {
                    TextStyleTableRecord rec = new TextStyleTableRecord();
                    rec.Name = styleName;
                    rec.FileName = styleFileName;
                    rec.IsVertical = false;
                    // A text size of zero leaves the height unfixed, so each text entity sets its
                    // own height.
                    rec.TextSize = 0.0;

                    // The table was opened ForRead; Add needs it open for write, so it is upgraded
                    // only when a record is actually added.
                    tbl.UpgradeOpen();

                    tbl.Add(rec);
                    // Registers the new record with the transaction so Commit saves it; without
                    // this the record is not owned by the database transaction.
                    tr.AddNewlyCreatedDBObject(rec, true);
                }

                // Re-checks after the add so the returned ID is the new style's; if the name still
                // is not found, Standard is returned.
                if (tbl.Has(styleName))
                    myStyleId = tbl[styleName];

                tr.Commit();

                return myStyleId;
            }
        }

        /// <summary>
        /// Get the ID of the named text style.
        /// </summary>
        /// <returns>The text style ID, or the ID of the Standard style if the named style is not found.</returns>
        public static ObjectId getTextStyleId(string styleName)
        {
            Autodesk.AutoCAD.DatabaseServices.Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Autodesk.AutoCAD.DatabaseServices.TextStyleTable tbl = tr.GetObject(db.TextStyleTableId,
                                                OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.TextStyleTable;

                ObjectId styleId = tbl["Standard"]; // Standard always exists so can safely be used to set the default value

                if (tbl.Has(styleName))
                    styleId = tbl[styleName];

                // Commit is needed even though only reads were done; otherwise disposing the
                // transaction aborts it.
                tr.Commit();

                return styleId;
            }
        }
    }

}
