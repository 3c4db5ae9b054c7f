// Host built-in BLOCKICON (stand-in for the AutoCAD command in its command-line form, as code sends it):
// gives the named blocks a preview icon. Nothing is drawn here, so the icon is a blank image.
using System.Drawing;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace AcadHost
{
    public static partial class Host
    {
        static readonly bool addedBlockIcon = AddBuiltIn("BLOCKICON", BlockIcon);

        static void BlockIcon()
        {
            var names = Ask("Enter block names <*>: ");
            if (names == null) return;
            if (names.Trim().Length == 0) names = "*";
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            int count = 0;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
                {
                    var btr = (BlockTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    if (btr.IsLayout || btr.IsAnonymous || !StandIn.WcMatch(btr.Name, names)) continue;
                    btr.UpgradeOpen();
                    btr.PreviewIcon = new Bitmap(32, 32);
                    count++;
                }
                tr.Commit();
            }
            StandIn.WriteLine("\n" + count + " block preview icon(s) updated.");
        }
    }
}
