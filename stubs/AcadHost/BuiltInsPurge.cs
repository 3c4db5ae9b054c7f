// Host built-in PURGE (stand-in for the AutoCAD command in its command-line form, as code sends it):
// removes the unused blocks, layers, linetypes, text styles or registered applications whose names
// match, asking for each one when verification is on.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace AcadHost
{
    public static partial class Host
    {
        static readonly bool addedPurge = AddBuiltIn("PURGE", Purge) && AddBuiltIn("-PURGE", Purge);

        static void Purge()
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            var kinds = new[] { "Blocks", "LAyers", "LTypes", "textSTyles", "Regapps", "All" };
            string kind = null;
            while (kind == null)
            {
                var s = Ask("Enter type of unused objects to purge [" + string.Join("/", kinds) + "]: ");
                if (s == null) return;
                s = s.Trim();
                kind = kinds.FirstOrDefault(k => k.Equals(s, StringComparison.OrdinalIgnoreCase) || new string(k.Where(char.IsUpper).ToArray()).Equals(s, StringComparison.OrdinalIgnoreCase));
                if (kind == null) StandIn.WriteLine("\nInvalid option keyword.");
            }
            var names = Ask("Enter name(s) to purge <*>: ");
            if (names == null) return;
            if (names.Trim().Length == 0) names = "*";
            var verify = Ask("Verify each name to be purged? [Yes/No] <Yes>: ");
            if (verify == null) return;
            bool ask = !verify.Trim().StartsWith("N", StringComparison.OrdinalIgnoreCase);

            var tables = new List<KeyValuePair<string, ObjectId>>
            {
                new KeyValuePair<string, ObjectId>("block", db.BlockTableId), new KeyValuePair<string, ObjectId>("layer", db.LayerTableId),
                new KeyValuePair<string, ObjectId>("linetype", db.LinetypeTableId), new KeyValuePair<string, ObjectId>("text style", db.TextStyleTableId),
                new KeyValuePair<string, ObjectId>("registered application", db.RegAppTableId),
            };
            if (kind != "All") tables = tables.Where((t, i) => kinds[i] == kind).ToList();
            int deletedInPass;
            do
            {
                // Purging a block can leave its layers, linetypes and styles unused: All goes on until nothing more goes.
                deletedInPass = 0;
                foreach (var table in tables)
                {
                    int deleted = 0;
                    using (var tr = db.TransactionManager.StartTransaction())
                    {
                        var records = (SymbolTable)tr.GetObject(table.Value, OpenMode.ForRead);
                        var ids = new ObjectIdCollection();
                        foreach (ObjectId id in records)
                            if (StandIn.WcMatch(((SymbolTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name, names)) ids.Add(id);
                        db.Purge(ids);
                        foreach (ObjectId id in ids)
                        {
                            var record = (SymbolTableRecord)tr.GetObject(id, OpenMode.ForRead);
                            if (ask)
                            {
                                var yes = Ask("Purge " + table.Key + " \"" + record.Name + "\"? <N>: ");
                                if (yes == null) { tr.Commit(); return; }
                                if (!yes.Trim().StartsWith("Y", StringComparison.OrdinalIgnoreCase)) continue;
                            }
                            StandIn.Write("\nDeleting " + table.Key + " \"" + record.Name + "\".");
                            record.UpgradeOpen();
                            record.Erase();
                            deleted++;
                        }
                        tr.Commit();
                    }
                    if (deleted > 0) StandIn.WriteLine("\n" + deleted + " " + table.Key + (deleted > 1 ? "s" : "") + " deleted.");
                    else if (deletedInPass == 0 && kind != "All") StandIn.WriteLine("\nNo unreferenced " + table.Key + "s found.");
                    deletedInPass += deleted;
                }
            } while (kind == "All" && deletedInPass > 0);
        }
    }
}
