/*
 * Lets the user rewrite the values of TYPE attributes throughout the drawing. The current values
 * are collected into paths, and a table with one row and two columns per value is sized to match.
 * Both arrays go to a modal dialog. The table is passed to setTypeAttributePaths only if cont is
 * true once the dialog closes.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using blockTools;
using selectionSetTools;
using Common;
using psAcCommon;
using psCommon;

namespace prideRa
{
    class UpdateTypePaths
    {
        //vars
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static string title = "ProjectSymbols Update Type Paths";
        public static string version = "Version 0.90";
        public static string softwareName = "updateTypePaths";
        public static bool cont = false;
        public static string[] paths;
        public static string[,] oldNewPaths;
        //methods
        public static void updateTypePathsMethod()
        {
            paths = blockTools.Methods.getTypeAttributePaths();
            // A null paths gives a zero-row table; three paths give a 3 by 2 table.
            oldNewPaths = new string[paths != null ? paths.Length : 0, 2];
            // A first entry of null is treated the same as no paths and leads to the alert.
            if (paths != null && paths.Length > 0 && paths[0] != null)
            {
                updateTypePathsMainForm form = new updateTypePathsMainForm(paths, oldNewPaths);
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // ShowModalDialog blocks until the form closes, so cont and oldNewPaths are read
                // only after the user has finished.
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.MainWindow.Handle, form, true);
                if (cont)
                    blockTools.Methods.setTypeAttributePaths(oldNewPaths);
            }
            else
                Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog(
                    "There are 0 attributes with the tag name: TYPE.");
        }
    }
}
