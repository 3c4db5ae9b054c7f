using System;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace aCommon
{
    /// <summary>
    /// Runs AutoCAD commands from code, synchronously, as if typed: the command name followed by
    /// its answers, "" for Enter.
    /// </summary>
    public class CommandLine
    {
        /// <summary>
        /// E.g. Command("_-layer", "?", "*", "") or Command(new object[] { "VSCURRENT", "REALISTIC" }).
        /// Points and ObjectIds may be passed as they are.
        /// </summary>
        public static void Command(params object[] parameters)
        {
            AcadApp.DocumentManager.MdiActiveDocument.Editor.Command(parameters);
        }

        /// <summary>
        /// Starts PURGE, which then asks the drafter which unused named objects to remove.
        /// </summary>
        public static void Purge()
        {
            Command("_.PURGE");
        }

        /// <summary>
        /// Sets an UNDO mark that Undo goes back to.
        /// </summary>
        public static void UndoMark()
        {
            Command("_.UNDO", "_Mark");
        }

        /// <summary>
        /// Undoes everything back to the last UndoMark (UNDO Back).
        /// </summary>
        public static void Undo()
        {
            Command("_.UNDO", "_Back");
        }
    }
}
