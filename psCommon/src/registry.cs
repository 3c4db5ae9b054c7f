/*
 * Reads and writes two settings under the key path Software\<companyName>\ through
 * Common.Methods.readLast and saveLast. One is a debug-messages flag stored as "1" or "0"; the
 * other is a placement option limited to 2D, 3D or 2D3D. The getters normalize whatever is stored,
 * and outside a workspace the placement option is 2D3D without any registry read. The
 * isPsPlacementOption* checks compare without case and look up the current setting when given
 * null, while the setter upper-cases its input and rejects anything else with an alert.
 */
using System;
using Microsoft.Win32;
using Common;

namespace psCommon
{
    public class registry
    {
        private const string regPmShwErrMsgs = "pmShowErrorMessages";
        private const string regPsPlcmntOpts = "psPlacementOptions";
        private const string regPsPlcmntLyrS = "psPlacementLayerState";
        private const string d2 = "2D";
        private const string d3 = "3D";
        private const string d2d3 = "2D3D";

        /// <summary>
        /// Only the exact string "1" counts as on, so a missing value, "0", "" or "true" all give
        /// false.
        /// </summary>
        public static Boolean pmDebugMessagesValueGet()
        {
            String value = Common.Methods.readLast(String.Format(@"Software\{0}\", Methods.companyName), regPmShwErrMsgs);
            if (value == null || value != "1") { return false; }
            else { return true; }
        }
        public static string pmDebugMessagesValueGetOnOff()
        {
            if (pmDebugMessagesValueGet()) { return "ON"; }
            else { return "OFF"; }
        }
        /// <summary>
        /// It writes the same "1" or "0" tokens that pmDebugMessagesValueGet tests for.
        /// </summary>
        public static void pmDebugMessagesValueSet(Boolean value)
        {
            String folderName = String.Format(@"Software\{0}\", Methods.companyName);
            if (value)
                { Common.Methods.saveLast(folderName, regPmShwErrMsgs, "1"); }
            else
                { Common.Methods.saveLast(folderName, regPmShwErrMsgs, "0"); }
        }
        public static void pmDebugMessagesValueSetOn()
        {
            pmDebugMessagesValueSet(true);
        }
        public static void pmDebugMessagesValueSetOff()
        {
            pmDebugMessagesValueSet(false);
        }

        public static string psPlacementOptionGet()
        {
            //Only applies to Workspace, Enterprise symbols always 2D/3D
            if (!aCommon.Methods.isWorkSpace()) { return d2d3; }

            String value = Common.Methods.readLast(String.Format(@"Software\{0}\", Methods.companyName), regPsPlcmntOpts);

            // This comparison is case-sensitive, so a stored "3d" is not recognized and falls back
            // to "2D", just like a missing value.
            if (value == null || !Common.valid.str(value) || (value != d2 && value != d3 && value != d2d3))
                { return d2; }
            else
                { return value; }
        }
        /// <summary>
        /// Null means check the current stored option. The whole string is compared without case,
        /// so "2d" matches but "2D3D" does not.
        /// </summary>
        public static Boolean isPsPlacementOption2D(string value)
        {
            if (value == null) { value = psPlacementOptionGet(); }
            if ((Common.valid.str(value)) && (0 == String.Compare(value, d2, true)))
                { return true; }
            else
                { return false; }
        }
        public static Boolean isPsPlacementOption2D3D(string value)
        {
            if (value == null) { value = psPlacementOptionGet(); }
            if ((Common.valid.str(value)) && (0 == String.Compare(value, d2d3, true)))
                { return true; }
            else
                { return false; }
        }
        public static Boolean isPsPlacementOption3D(string value)
        {
            if (value == null) { value = psPlacementOptionGet(); }
            if ((Common.valid.str(value)) && (0 == String.Compare(value, d3, true)))
                { return true; }
            else
                { return false; }
        }
        public static void psPlacementOptionSet(string value)
        {
            if (value != null && Common.valid.str(value))
            {
                // Upper-casing lets "2d3d" pass and be stored as "2D3D", which is the form
                // psPlacementOptionGet's case-sensitive check accepts.
                value = value.ToUpper();
                if (value == d2 || value == d3 || value == d2d3)
                {
                    Common.Methods.saveLast(String.Format(@"Software\{0}\", Methods.companyName), regPsPlcmntOpts, value);
                    return;
                }
            }
            // Null, empty or unrecognized values end here and nothing is written.
            errorMessages.pmAlert("The value sent to psCommon.registry.psPlacementOptionSet was invalid.");
        }
    }
}
