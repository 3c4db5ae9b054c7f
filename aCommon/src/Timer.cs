/*
 * Measures the wall-clock time between startTimer and stopTimer in shared static fields, then
 * prints the elapsed seconds to the active document's command line.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices.Core;

namespace aCommon
{
    public class Timer
    {
        public static DateTime startTime;
        public static DateTime stopTime;

        public static void startTimer()
        {
            startTime = DateTime.Now;
        }
        public static void stopTimer()
        {
            // Needs an active document, and startTimer must be called first, because the span is
            // measured from whatever startTime last holds.
            Autodesk.AutoCAD.EditorInput.Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            stopTime = DateTime.Now;
            TimeSpan delta = stopTime - startTime;
            ed.WriteMessage(String.Format("seconds:{0}", delta.TotalSeconds));
        }
    }
}
