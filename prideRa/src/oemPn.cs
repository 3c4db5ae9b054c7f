/*
 * Runs the part-number entry command. The cursor part-info display is switched off, and a modal
 * dialog titled with the active enterprise name collects values into insertPn's shared static
 * fields. Insertion starts only when a part number and a catalog code both come back. The cursor
 * display is switched back on at the end in either case.
 */
using System;
using System.Windows.Forms;
using psCommon;
using aCommon;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;

namespace prideRa
{
    public class OemPn
    {
        public static string version = "Version 0.95";
        public static string softwareName = "oemPn";
        public static string regFolder = "Software\\" + psCommon.Methods.companyName + "\\" + OemPn.softwareName;

        public static void oemPnMethod()
        {
                psCursorPartInfo.psCursorInfoOff();
                // The values are cleared first, so insertion below runs only when the form sets
                // them again.
                insertPn.fPartNum = null;
                insertPn.fCatalogCode = null;
                insertPn.crossRefValues = null;
                oemPnForm oemPnForm1 = new oemPnForm();

                oemPnForm1.Text = "Enter " + psCommon.Methods.getPsActiveEnterpriseName() + " Part Number";

                oemPnForm1.StartPosition = FormStartPosition.CenterParent;
                Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, oemPnForm1, true);

                // A dialog closed without setting both values skips insertion and goes straight to
                // restoring the cursor display.
                if(!string.IsNullOrEmpty(insertPn.fPartNum) && !string.IsNullOrEmpty(insertPn.fCatalogCode))
                {
                    insertPn.repeat = true;
                    insertPn.skipInserting = false;
                    insertPn.skipRotating = false;
                    insertPn.hideBlock = false;
                    insertPn.insertPnMethod(false);
                }
                psCursorPartInfo.psCursorInfoOn();
        }
    }
}
