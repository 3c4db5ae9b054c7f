// Stand-in for the AutoCAD API, written from the plug-ins' calls: the internal utilities (the last
// entity added, focus to the drawing window, a fresh command prompt).
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.Internal
{
    public static partial class Utils
    {
        /// <summary>The last entity not erased in the active drawing's current space; Null when none.</summary>
        public static ObjectId EntLast()
        {
            var db = ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;
            var space = db?.CurrentSpaceId.Target as BlockTableRecord;
            if (space == null) return ObjectId.Null;
            return space.entities.LastOrDefault(i => !i.IsErased);
        }
        public static void SetFocusToDwgView() { }
        public static void PostCommandPrompt() { }
    }
}
