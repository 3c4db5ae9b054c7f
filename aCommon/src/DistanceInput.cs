/*
 * Shows a modal AutoCAD dialog for entering a distance, seeds it with saved distance and angle
 * values read from the registry, and returns the string the dialog passes back. The static flag
 * bDistanceInputForm chooses between a dialog that takes both distances and angles and a simpler
 * one that takes only distances. clearRegistry deletes both saved value lists.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using System.Windows.Forms;
using System;
using aCommon;
using aCommon.Forms;

namespace aCommon {
    public class DistanceInput {
        /// <summary>
        /// Spaces are stripped from the configured name so it can be used as the registry subfolder
        /// below. For example, "Distance Input" becomes "DistanceInput".
        /// </summary>
        public static string softwareName = Properties.Settings.Default.sDistanceInputName.Replace(" ", "");
        public static string regFolder = "Software\\aCommon\\" + softwareName;
        public static string distanceRegistryName = "savedDistanceValues";
        public static string angleRegistryName = "savedAngleValues";
        public static System.Boolean bDistanceInputForm = false;

        public static string distanceInputMethod() {
            string savedInput;
            string[] distanceArray = { };
            string[] angleArray = { };

            savedInput = Common.Methods.readLast(regFolder, distanceRegistryName);
            // A null read leaves the empty array, so the dialog gets no entries rather than null.
            // Stored values are separated by semicolons, so "10;20" yields two entries.
            if (savedInput != null) distanceArray = savedInput.Split(';');

            savedInput = Common.Methods.readLast(regFolder, angleRegistryName);
            if (savedInput != null) angleArray = savedInput.Split(';');

            // The angle list is used only by this dialog. The other dialog gets distances only.
            if (bDistanceInputForm) {
                /// create the dialog and capture the result
                var vwForm = new distanceInputForm(distanceArray, angleArray);
                AcadApp.ShowModalDialog(vwForm);

                /// isolate the string to post to the commandline and return to the calling code
                if (vwForm.DialogResult == DialogResult.OK)
                    return vwForm.passBackString;
                // Any result other than OK, such as cancel, returns null, so callers must handle
                // null.
                return null;
            } else {
                var vwForm = new inputForm(distanceArray);
                AcadApp.ShowModalDialog(vwForm);

                /// isolate the string to post to the commandline and return to the calling code
                if (vwForm.DialogResult == DialogResult.OK)
                    return vwForm.passBackString;
                return null;
            }
        }

        /// <summary>
        /// Deletes both stored lists, using the same folder and names that distanceInputMethod
        /// reads.
        /// </summary>
        public static void clearRegistry() {
            Common.Methods.deleteRegistryKey(regFolder, distanceRegistryName);
            Common.Methods.deleteRegistryKey(regFolder, angleRegistryName);
        }
    }
}
