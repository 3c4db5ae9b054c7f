/*
 * Copies the option attribute values of one chosen ProjectSymbol onto the model-space symbols that
 * pass a set of wildcard filters. The parameterless entry point asks for the source symbol and
 * continues only when its enterprise code is set. The overload then gathers every model-space
 * symbol with its catalog code and tag values, and runs a loop around a modal optionCopyForm. The
 * class keeps its state in public static fields. After the dialog closes, optionCopyCaseSwitch
 * picks the next step, the checkbox and radio values choose which filters and which target set
 * apply, and the apply strings hold the filter patterns.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using psAcCommon;
using psCommon;
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Windows.Forms;

namespace prideRa
{

    public class OptionCopy
    {
        /// <summary>
        /// Read once when the type is initialised and again at the start of each run, so a changed
        /// debug setting is picked up between commands.
        /// </summary>
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();
        public static string title = "ProjectSymbols OptionCopy";
        public static string softwareName = "OptionCopy";
        /// <summary>
        /// Registry path under the current user where this command's settings are kept;
        /// clearRegistry deletes named values from it.
        /// </summary>
        public static string regFolder = "Software\\" + psCommon.Methods.companyName + "\\" + softwareName;

        /// <summary>
        /// Each chkBx...Value flag is 1 when its filter is in force and 0 when it is ignored. Case
        /// 3 treats any other number as a failed filter, so every part would be skipped.
        /// </summary>
        public static int chkBxPartNumberToValue = 0;
        public static int chkBxCatalogCodeToValue = 0;
        public static int chkBxTag1ToValue = 0;
        public static int chkBxTag2ToValue = 0;
        public static int chkBxTag3ToValue = 0;
        public static int chkBxTag4ToValue = 0;
        public static int chkBxTag5ToValue = 0;
        /// <summary>
        /// 1 sends the copy to every model-space symbol gathered at the start of the run; any other
        /// value uses the symbols picked in case 2.
        /// </summary>
        public static int rdBtnEntireDrawingValue = 1;

        public static void optionCopyMethod()
        {
            dev = psCommon.registry.pmDebugMessagesValueGet();
            // The result is also stored in the static psToCopy field. A null result, or a symbol
            // without its enterprise code set, ends the command with nothing done.
            psToCopy = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select a ProjectSymbol");
            if (psToCopy != null)
            {
                if (psToCopy.enterpriseCodeSet)
                {
                    optionCopyMethod(psToCopy);
                }
            }
        }

        /// <summary>
        /// Source symbol whose options are copied; both entry points set it before the loop starts.
        /// </summary>
        public static psSymbol psToCopy = new psSymbol();
        public static void optionCopyMethod(psSymbol psToCopy)
        {

            // The parameter shadows the field of the same name, so the class name is needed to
            // store it where case 3 reads it.
            OptionCopy.psToCopy = psToCopy;
            // Cleared so that targets picked in an earlier run are not reused.
            applyToSelectedParts = null;
            // A snapshot taken once per run. Case 3 filters this same array, so symbols added
            // while the dialog is open are not included.
            psSymbol[] allBlocks = getPsSymbolMethods.getAllPsBlockReferencesInModelSpace_Lite(false);
            // Catalog code and tag 1 to 5 values across the drawing, kept in static fields; this
            // method does not read them again.
            attCatalogCodeValues = psAcCommon.Methods.getAllCatalogCodeValues(allBlocks);

            attTag1Values = psAcCommon.Methods.getAllTagNumberValues(allBlocks, 1);
            attTag2Values = psAcCommon.Methods.getAllTagNumberValues(allBlocks, 2);
            attTag3Values = psAcCommon.Methods.getAllTagNumberValues(allBlocks, 3);
            attTag4Values = psAcCommon.Methods.getAllTagNumberValues(allBlocks, 4);
            attTag5Values = psAcCommon.Methods.getAllTagNumberValues(allBlocks, 5);

            // 0 shows the dialog. The dialog may leave 1, 2 or 3 to pick one symbol, pick target
            // symbols or apply the copy. Each case resets the switch to 0 so the dialog reopens,
            // except case 3, which also stops the loop.
            optionCopyCaseSwitch = 0;
            keepGoing = true;
            do
            {
                switch (optionCopyCaseSwitch)
                {
                    //Select a ProjectSymbol
                    case 1:
                        psSymbol pSym = psAcCommon.getPsSymbolMethods.selectPsSymbol("Select a ProjectSymbol");
                        if (pSym != null)
                        {
                            // Only the part number is kept, and this method does not read
                            // selectedPartPn afterwards.
                            selectedPartPn = pSym.partNumber;
                        }
                        optionCopyCaseSwitch = 0;
                        break;
                    //Select ProjectSymbol/s to apply to
                    case 2:
                        // Replaces any earlier pick rather than adding to it; case 3 uses it only
                        // when rdBtnEntireDrawingValue is not 1.
                        applyToSelectedParts = psAcCommon.getPsSymbolMethods.selectPsSymbols("Select ProjectSymbols");
                        optionCopyCaseSwitch = 0;
                        break;
                    //update atts based on regex values
                    case 3:
                        psSymbol[] thisPartsToCopyTo;
                        //get parts to apply to based on users selection
                        if (rdBtnEntireDrawingValue == 1) thisPartsToCopyTo = allBlocks;
                        else thisPartsToCopyTo = applyToSelectedParts;

                        //interate through parts
                        for (int i = 0; i < thisPartsToCopyTo.Count(); i++)
                        {
                            psSymbol psThisSym = thisPartsToCopyTo[i];

                            //get regex expressions from the apply values (wildcards, whole value)
                            Regex partNumberRegex = wildcard(applyPn);
                            Regex catalogCodeRegex = wildcard(applyCatalogCode);
                            Regex tag1Regex = wildcard(applyTag1);
                            Regex tag2Regex = wildcard(applyTag2);
                            Regex tag3Regex = wildcard(applyTag3);
                            Regex tag4Regex = wildcard(applyTag4);
                            Regex tag5Regex = wildcard(applyTag5);

                            //then compare that expression aginst the part number
                            bool partNumberBoolean = chkBxPartNumberToValue == 1 && partNumberRegex.IsMatch(psThisSym.partNumber) || chkBxPartNumberToValue == 0;
                            // && binds tighter than ||, so each test reads as (checked and
                            // matching) or unchecked. Example: with chkBxCatalogCodeToValue 1 and
                            // applyCatalogCode "AB*", "ab-12" passes because case is ignored, but
                            // "xAB" fails because the whole value must match. With the flag at 0,
                            // any value passes.
                            bool catalogCodeBoolean = chkBxCatalogCodeToValue == 1 && catalogCodeRegex.IsMatch(psThisSym.catalogCode) || chkBxCatalogCodeToValue == 0;
                            bool tag1Boolean = chkBxTag1ToValue == 1 && tag1Regex.IsMatch(psThisSym.tag1) || chkBxTag1ToValue == 0;
                            bool tag2Boolean = chkBxTag2ToValue == 1 && tag2Regex.IsMatch(psThisSym.tag2) || chkBxTag2ToValue == 0;
                            bool tag3Boolean = chkBxTag3ToValue == 1 && tag3Regex.IsMatch(psThisSym.tag3) || chkBxTag3ToValue == 0;
                            bool tag4Boolean = chkBxTag4ToValue == 1 && tag4Regex.IsMatch(psThisSym.tag4) || chkBxTag4ToValue == 0;
                            bool tag5Boolean = chkBxTag5ToValue == 1 && tag5Regex.IsMatch(psThisSym.tag5) || chkBxTag5ToValue == 0;

                            //copy options
                            if (partNumberBoolean && catalogCodeBoolean && tag1Boolean && tag2Boolean && tag3Boolean && tag4Boolean && tag5Boolean)
                                psAcCommon.Methods.setOptionAttributeValues(null, psThisSym.id, psToCopy.options);
                        }
                        optionCopyCaseSwitch = 0;
                        // Applying is the final step: the loop ends without showing the dialog
                        // again.
                        keepGoing = false;
                        break;

                    default:
                        optionCopyForm optionCopyFrm = new optionCopyForm();
                        // Modal over the AutoCAD main window, so the loop waits here until the
                        // dialog closes; false keeps the dialog from persisting its size and
                        // position.
                        Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(Autodesk.AutoCAD.ApplicationServices.Application.MainWindow.Handle, optionCopyFrm, false);
                        // If the dialog leaves the switch at 0, no step was chosen and the command
                        // ends.
                        if (optionCopyCaseSwitch == 0) keepGoing = false;
                        break;
                }
            } while (keepGoing);

        }
        /// <summary>
        /// The form's filters are wildcards: * any text, ? one character, matched against the whole value.
        /// </summary>
        static Regex wildcard(string filter) { return new Regex("^" + Regex.Escape(filter).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase); }
        /// <summary>
        /// Deletes the stored checkbox and radio button values from regFolder under the current
        /// user, and does nothing when that key does not exist.
        /// </summary>
        public static void clearRegistry()
        {
            Microsoft.Win32.RegistryKey psFolder = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regFolder);

            if (psFolder != null)
            {
                // The stored names lack the Value suffix that the matching static fields carry.
                Common.Methods.deleteRegistryKey(regFolder, "chkBxPartNumberTo");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxCatalogCodeTo");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxTag1To");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxTag2To");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxTag3To");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxTag4To");
                Common.Methods.deleteRegistryKey(regFolder, "chkBxTag5To");
                Common.Methods.deleteRegistryKey(regFolder, "rdBtnEntireDrawing");
            }
        }
        /// <summary>
        /// Controls the do-while loop in optionCopyMethod; the overload sets it to true at the
        /// start of each run.
        /// </summary>
        public static bool keepGoing = true;
        public static bool bApply = false;
        public static int optionCopyCaseSwitch = 0;

        public static psSymbol[] applyToSelectedParts;
        public static string[] attCatalogCodeValues;
        public static string[] attTag1Values;
        public static string[] attTag2Values;
        public static string[] attTag3Values;
        public static string[] attTag4Values;
        public static string[] attTag5Values;
        public static string selectedPartPn;
        /// <summary>
        /// Wildcard patterns read by case 3; each one is applied only when its matching checkbox
        /// flag is 1.
        /// </summary>
        public static string applyPn;
        public static string applyCatalogCode;
        public static string applyTag1;
        public static string applyTag2;
        public static string applyTag3;
        public static string applyTag4;
        public static string applyTag5;
    }
}
