/*
 * Opens the Make Typicals palette. It first finds a typicals folder from the last saved base
 * folder, or from psAcCommon.Methods.makeTypicalsFolder when that path is unset or missing. The
 * palette set and its user control are created once, kept in static fields, and shown again on
 * later calls. Cursor part info is off during the call.
 */
using System;
using System.IO;
using Common;
using psCommon;
using System.Windows.Forms;
using Autodesk.AutoCAD.Windows;
using System.Runtime.InteropServices;

namespace prideRa
{
    public class makeTypical
    {
        static public string softwareName = "psMakeTypical";
        /// <summary>
        /// Registry path under which the last base folder is read, built from the company name and
        /// softwareName.
        /// </summary>
        public static string regFolder = @"Software\" + psCommon.Methods.companyName + @"\" + softwareName;
        public static PaletteSet psPaletteSet;
        public static makeTypicalUserControl psPalette;

        static public ImageList imageList = new ImageList();

        public static DirectoryInfo diProjectSymbolsTypicals;

        private static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Main method
        /// </summary>
        public static void psMakeTypicalMethod()
        {
            psCursorPartInfo.psCursorInfoOff();

            string projectPath = Common.Methods.readLast(regFolder, "baseFolder");
            if (Common.valid.str(projectPath))
            {
                diProjectSymbolsTypicals = new System.IO.DirectoryInfo(projectPath);
                // A saved path that no longer exists falls back to the same folder creator as an
                // unset one.
                if (!diProjectSymbolsTypicals.Exists) diProjectSymbolsTypicals = psAcCommon.Methods.makeTypicalsFolder();
            }
            else diProjectSymbolsTypicals = psAcCommon.Methods.makeTypicalsFolder();

            if (diProjectSymbolsTypicals.Exists)
            {
                #region pstb paletteSet show

                // The product key is read, and printed in debug mode, only while the palette set
                // has not been created yet.
                if (psPaletteSet == null)
                {
                        string prdctKey = pInvoke.GetProductKey();
                        if (dev) aCommon.Methods.pln($"\n prdctKey = {prdctKey}");
                }

                if (psPaletteSet == null)
                {
                    psPaletteSet = new PaletteSet($"psMakeTypical", new Guid("{DB57E55D-CAE0-451a-B364-4482EAF00567}"));

                    string psPaletteName = $"{psCommon.Methods.psName} Make Typicals";
                    psPaletteSet.Name = psPaletteName;

                    psPalette = new makeTypicalUserControl();
                    psPaletteSet.Add(psPaletteName, psPalette);

                }
            psPaletteSet.Visible = true;
            #endregion

            }

            psCursorPartInfo.psCursorInfoOn();
        }
    }
}
