// Host built-in UNDO (stand-in for the AutoCAD command in its command-line form, as code sends it):
// Mark sets a mark and Back undoes everything done since it; the other options are accepted only.
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;

namespace AcadHost
{
    public static partial class Host
    {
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
    }
}
