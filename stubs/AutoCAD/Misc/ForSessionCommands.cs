// A stand-in for the AutoCAD API written from the plug-ins' calls: the application (session) context
// of a command. AutoCAD locks the document for a command that runs in it, but not for a command with
// CommandFlags.Session: that one must call LockDocument before it opens the drawing's objects for write.
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD
{
    public static partial class StandIn
    {
        /// <summary>Set by the host while a CommandFlags.Session command runs.</summary>
        public static bool SessionCommand;

        /// <summary>Refuses a write to an unlocked document's drawing from a session command (eLockViolation).</summary>
        internal static void AssertLocked(Database db)
        {
            var doc = db?.Document as Document;
            if (SessionCommand && doc != null && doc.LockCount == 0)
                throw new Runtime.Exception(Runtime.ErrorStatus.NotApplicable, "eLockViolation");
        }
    }
}
