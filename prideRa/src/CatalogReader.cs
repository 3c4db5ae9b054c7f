/*
 * Opens the catalog picker and, when a selection comes back, hands the chosen part number, catalog
 * code and options to insertPn for insertion. Cursor part info is switched off for the duration.
 */
using Common;
using psCommon;
using psAcCommon;
using Autodesk.AutoCAD.Windows;

namespace prideRa
{
    /// <summary>
    /// Catalog reader
    /// Reads OEM catalogs and allows part number lookup and part insert
    /// </summary>
    public class CatalogReader
    {
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Main method
        /// </summary>
        public static void catalogReaderMethod()
        {
            // A null result means nothing was picked, so the cursor info is left untouched and
            // nothing is inserted.
            string[] result = psAcCommon.CatalogReader.CatReader("");
            if (result != null)
            {
                psCursorPartInfo.psCursorInfoOff();

                string partNum = result[0];
                // Clears earlier cross-reference values and resets the skip and hide flags so
                // insertPn starts fresh, with repeat set.
                insertPn.crossRefValues = null;
                insertPn.fPartNum = partNum;
                insertPn.fCatalogCode = result[1];
                insertPn.fOptions = result[2];
                insertPn.repeat = true;

                insertPn.skipInserting = false;
                insertPn.skipRotating = false;
                insertPn.hideBlock = false;

                if (Common.valid.str(partNum))
                {
                    // Only when Common.valid.str accepts the part number is it added to the saved
                    // cmboxPartNumber history and inserted.
                    string[] lastCmboxPartNumberValues = Common.Methods.readLast10(OemPn.regFolder, "cmboxPartNumber");
                    Common.Methods.saveLast10(OemPn.regFolder, "cmboxPartNumber", insertPn.fPartNum, lastCmboxPartNumberValues);
                    insertPn.insertPnMethod(false);
                }
                psCursorPartInfo.psCursorInfoOn();
            }
        } // end catalogReaderMethod
    }
}
