// Stand-ins for the AutoCAD commands that the plug-ins send themselves, in their command-line forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Path = System.IO.Path;

namespace AcadHost
{
    public static partial class Host
    {
        // BLOCKICON gives the named blocks a preview icon. Nothing is drawn here, so the icon is a blank image.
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

        // -LAYER: the "?" option lists
        // the layers whose names match, with their state, colour and linetype; Enter ends the command.
        static readonly bool addedLayer = AddBuiltIn("-LAYER", Layer);

        static void Layer()
        {
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            while (true)
            {
                StandIn.Write("\nCurrent layer:  \"" + StandIn.GetVar("CLAYER") + "\"");
                var option = Ask("Enter an option [?]: ");
                if (string.IsNullOrWhiteSpace(option)) return;
                // Only ? is accepted here, and any other keyword is reported as invalid; AutoCAD's
                // -LAYER also takes options such as New, Make, Set, On, Off, Freeze and Lock.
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

        // MFG (the symbol library's enterprise manager, the command "_mfg" that
        // psAcCommon's catalog reader starts when the catalog asks for an enterprise): lists the installed
        // enterprises of PSSymbolsInstalled.ini and makes the chosen one active through the catalog stand-in's
        // ChangeActiveMfg (stubs/native/CatalogReaderDll.c), which rewrites PSPlaceA.ini. Enter keeps the active
        // one; Esc cancels.
        static readonly bool addedMfg = AddBuiltIn("MFG", Mfg);

        [DllImport("CatalogReaderDll", EntryPoint = "ChangeActiveMfg")]
        static extern bool ChangeActiveMfg(int index);

        static void Mfg()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "LanleVel");
            string installedFolder = IniValue(Path.Combine(folder, "PSSymbolsPointer.ini"), "PSCatalogsInstalledINI", null);
            string installed = installedFolder == null ? null : Path.Combine(installedFolder.Replace('\\', '/'), "PSSymbolsInstalled.ini");
            var names = new List<string>();
            for (int i = 1; installed != null && IniValue(installed, "Installed Manufacturers", i.ToString()) != null; i++)
                names.Add(IniValue(installed, "Installed Manufacturers", i.ToString()));
            if (names.Count == 0) { StandIn.WriteLine("\nNo enterprises are installed."); return; }
            string active = IniValue(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleVel", "PSPlaceA.ini"), "PSPlace", "ActiveMfgLongName");
            for (int i = 0; i < names.Count; i++) StandIn.Write("\n" + (i + 1) + ". " + names[i]);
            while (true)
            {
                var s = Ask("Enter the number of the enterprise to make active <" + (active ?? "") + ">: ");
                if (s == null || s.Trim().Length == 0) return;
                int n;
                if (int.TryParse(s.Trim(), out n) && n >= 1 && n <= names.Count && ChangeActiveMfg(n))
                {
                    StandIn.WriteLine("\nActive enterprise: " + names[n - 1]);
                    return;
                }
                StandIn.WriteLine("\nRequires an integer between 1 and " + names.Count + ".");
            }
        }

        /// <summary>The value of key in [section] of an INI file (key null: the section's first value), or null.</summary>
        static string IniValue(string path, string section, string key)
        {
            if (!File.Exists(path)) return null;
            bool inSection = false;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.StartsWith("[")) { inSection = string.Equals(line.Trim('[', ']'), section, StringComparison.OrdinalIgnoreCase); continue; }
                int eq = line.IndexOf('=');
                if (inSection && eq > 0 && (key == null || string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)))
                    return line.Substring(eq + 1).Trim();
            }
            return null;
        }

        // PURGE removes the unused blocks, layers, linetypes, text styles or registered applications whose names
        // match, asking for each one when verification is on.
        static readonly bool addedPurge = AddBuiltIn("PURGE", Purge) && AddBuiltIn("-PURGE", Purge);

        /// <summary>
        /// In this stub, PURGE and -PURGE both use these command-line prompts, unlike AutoCAD,
        /// whose PURGE opens the Purge dialog box. The list of kinds also leaves out others that
        /// AutoCAD's -PURGE offers, such as Dimstyles and Mlinestyles.
        /// </summary>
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

        // UNDO: Mark sets a mark and Back undoes everything done since it; the other options are accepted only.
        static readonly bool addedUndo = AddBuiltIn("UNDO", Undo);

        static void Undo()
        {
            var o = Ask("Enter the number of operations to undo or [Auto/Control/BEgin/End/Mark/Back] <1>: ");
            var db = Application.DocumentManager.MdiActiveDocument.Database;
            var option = (o ?? "").TrimStart('_').ToUpperInvariant();
            if (option == "M" || option == "MARK") { StandIn.UndoMark(db); StandIn.WriteLine("\nUNDO Mark"); }
            else if (option == "B" || option == "BACK") StandIn.WriteLine(StandIn.UndoBack(db) ? "\nUNDO Back: everything since the mark is undone" : "\nUNDO Back: there is no mark");
            else StandIn.WriteLine("\nUNDO " + (o ?? "") + " (the stand-in keeps no undo history for this option)");
        }

        // ZOOM, as the code sends it ("._zoom _all "): All and Extents fit the drawing's extents into the view; other options keep the view.
        static readonly bool addedZoom = AddBuiltIn("ZOOM", Zoom);

        static void Zoom()
        {
            var option = Ask("Specify corner of window, enter a scale factor (nX or nXP), or\n[All/Center/Dynamic/Extents/Previous/Scale/Window/Object] <real time>: ");
            if (option == null) return;
            option = option.Trim().TrimStart('_').ToUpperInvariant();
            if (option.Length == 0 || !("ALL".StartsWith(option) || "EXTENTS".StartsWith(option))) return;
            ZoomExtents();
        }

        static void ZoomExtents()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            Point3d min = doc.Database.Extmin, max = doc.Database.Extmax;
            if (min.X > max.X) return;
            var view = doc.Editor.GetCurrentView();
            view.CenterPoint = new Point2d((min.X + max.X) / 2, (min.Y + max.Y) / 2);
            view.Height = Math.Max(max.Y - min.Y, 1e-6);
            view.Width = Math.Max(max.X - min.X, 1e-6);
            doc.Editor.SetCurrentView(view);
        }

        // PLAN: World (and Current or Ucs, the stand-in's UCS being the world) looks straight down at the
        // drawing's extents.
        static readonly bool addedPlan = AddBuiltIn("PLAN", Plan);

        static void Plan()
        {
            var option = Ask("Enter an option [Current ucs/Ucs/World] <Current>: ");
            if (option == null) return;
            // Any answer, including one that matches no keyword, sets the same view here, whereas
            // AutoCAD rejects an unknown option keyword.
            StandIn.SetVar("VIEWTWIST", 0.0);
            StandIn.SetVar("VIEWDIR", new Point3d(0, 0, 1));
            ZoomExtents();
        }
    }
}
