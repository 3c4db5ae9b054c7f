// Host built-in -LAYER (stand-in for the AutoCAD command as the plug-ins send it): the "?" option lists
// the layers whose names match, with their state, colour and linetype; Enter ends the command.
using System;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace AcadHost
{
    public static partial class Host
    {
        static readonly bool addedLayer = AddBuiltIn("-LAYER", Layer);

        static void Layer()
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            while (true)
            {
                StandIn.Write("\nCurrent layer:  \"" + StandIn.GetVar("CLAYER") + "\"");
                var option = Ask("Enter an option [?]: ");
                if (string.IsNullOrWhiteSpace(option)) return;
                if (option.Trim() != "?") { StandIn.WriteLine("\nInvalid option keyword."); continue; }
                var names = Ask("Enter layer name(s) to list <*>: ");
                if (names == null) return;
                if (names.Trim().Length == 0) names = "*";
                StandIn.WriteLine("\nLayer name                       State                  Color  Linetype");
                using (var tr = db.TransactionManager.StartOpenCloseTransaction())
                {
                    var table = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                    var layers = table.Cast<ObjectId>().Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead))
                        .Where(l => StandIn.WcMatch(l.Name, names)).OrderBy(l => l.Name, StringComparer.OrdinalIgnoreCase);
                    foreach (var l in layers)
                    {
                        var linetype = (LinetypeTableRecord)tr.GetObject(l.LinetypeObjectId, OpenMode.ForRead);
                        StandIn.WriteLine(("\"" + l.Name + "\"").PadRight(33) + ((l.IsOff ? "Off" : "On") + " " + (l.IsFrozen ? "Frozen" : "Thawed") + " " + (l.IsLocked ? "Locked" : "Unlocked")).PadRight(23)
                            + l.Color.ColorIndex.ToString().PadLeft(5) + "  \"" + linetype.Name + "\"");
                    }
                }
            }
        }
    }
}
