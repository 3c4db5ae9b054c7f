// A stand-in for the AutoCAD API written from the plug-ins' calls: the undo history behind the UNDO
// command's Mark and Back options. After a mark, each committed transaction's earlier state is kept,
// so Back can put the drawing as it was at the mark.
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD
{
    public static partial class StandIn
    {
        sealed class UndoGroup
        {
            public readonly Dictionary<DBObject, DBObject> Snapshots = new Dictionary<DBObject, DBObject>();
            public readonly List<DBObject> Created = new List<DBObject>();
        }

        static readonly Dictionary<Database, UndoGroup> undoMarks = new Dictionary<Database, UndoGroup>();

        public static void UndoMark(Database db) { undoMarks[db] = new UndoGroup(); }

        /// <summary>Called by a committed outermost transaction with the state its objects had before it.</summary>
        internal static void Committed(Database db, Dictionary<DBObject, DBObject> snapshots, List<DBObject> created)
        {
            UndoGroup g;
            if (!undoMarks.TryGetValue(db, out g)) return;
            foreach (var kv in snapshots) if (!g.Snapshots.ContainsKey(kv.Key) && !g.Created.Contains(kv.Key)) g.Snapshots[kv.Key] = kv.Value;
            g.Created.AddRange(created);
        }

        /// <summary>Undoes everything committed since the last mark; false when there is no mark.</summary>
        public static bool UndoBack(Database db)
        {
            UndoGroup g;
            if (!undoMarks.TryGetValue(db, out g)) return false;
            undoMarks.Remove(db);
            foreach (var kv in g.Snapshots) kv.Key.RestoreFrom(kv.Value);
            foreach (var o in g.Created) db.RemoveObject(o);
            return true;
        }
    }
}
