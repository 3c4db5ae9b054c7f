using System;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace aCommon
{
    public class VisualStyles
    {
        /// <summary>
        /// The current viewport's visual style name (VSCURRENT), e.g. "2dWireframe", "Realistic".
        /// </summary>
        public static string getVisualStyle()
        {
            return Convert.ToString(AcadApp.GetSystemVariable("VSCURRENT"));
        }

        /// <summary>
        /// Queues VSCURRENT 2dWireframe for the current viewport. It is queued rather than run at
        /// once because the caller is a system variable event handler, where no command can run;
        /// it runs as soon as the handler has returned.
        /// </summary>
        public static void setVisualStyleTo2dWireframe()
        {
            AcadApp.DocumentManager.MdiActiveDocument.SendStringToExecute("._VSCURRENT 2dWireframe ", false, false, false);
        }
    }
}
