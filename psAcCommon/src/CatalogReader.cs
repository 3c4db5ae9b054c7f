using System;
using System.Linq;
using System.Text;
using Common;
using aCommon;
using Autodesk.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;

namespace psAcCommon {
    /// <summary>
    /// Wraps the native catalog reader, picking the 32-bit or 64-bit library at run time, and reads
    /// its results back from a temporary text file.
    /// </summary>
    public class CatalogReader {
        public static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Starts out as 1024 spaces, but every call to CatReader replaces it with the part number
        /// the caller passed in.
        /// </summary>
        public static string partNum = String.Format("{0,1024}", "");

        /// <summary>
        /// Returns the part number, the enterprise code and the options string, in that order.
        /// Returns null when the native side asks for a part number selection.
        /// </summary>
        public static string[] CatReader(string _partNum) {
            partNum = _partNum;

            bool correctMfg = false;

            // The loop only repeats after the enterprise picker has been started. The catalog is
            // then queried again with the same part number, unless no enterprise was chosen.
            do {
                StringBuilder callSelectEnterprise = (new StringBuilder());
                StringBuilder callSelectPartNum = (new StringBuilder());
                var tempFileOutput = Common.Windows.GetTemporaryFile("txt");
                var tempFileInput = Common.Windows.GetTemporaryFile("txt");
                // The returned handle is assigned but never read after the call.
                IntPtr tempHwnd = new IntPtr();

                // this method is sent the full part number and will find and return a specific hardware piece based on the options sent in the part number

                if (Environment.Is64BitProcess)
                    tempHwnd = CatalogReader64.CatReader(partNum, tempFileInput, tempFileOutput, callSelectEnterprise, callSelectPartNum);
                else
                    tempHwnd = CatalogReader32.CatReader(partNum, tempFileInput, tempFileOutput, callSelectEnterprise, callSelectPartNum);

                string callSelectEnterpriseStr = callSelectEnterprise.ToString();
                string callSelectPartNumStr = callSelectPartNum.ToString();

                // The native call writes "1" into one of these buffers when it cannot resolve the
                // part by itself. The enterprise flag is checked first, so it wins when both are
                // set.
                if (callSelectEnterpriseStr == "1") {
                    string activeEnterprise = psCommon.Methods.getPsActiveEnterpriseCode();
                    setEnterprise();
                    correctMfg = activeEnterprise == psCommon.Methods.getPsActiveEnterpriseCode();
                }
                else if (callSelectPartNumStr == "1") {
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("oemPn command");
                    return null;
                }
                else {
                    // All three results are read from tempFileInput, which is passed in the fifth
                    // argument position of the native wrapper. The temp files are not deleted
                    // here.
                    string partNumberFromMfrDataBase = readCatalogReaderTempFile(tempFileInput, "PN=");
                    string enterpriseFromMfrDataBase = readCatalogReaderTempFile(tempFileInput, "MC=");
                    string options = readCatalogReaderTempFileForOptions(tempFileInput);

                    string[] returnValues = { partNumberFromMfrDataBase, enterpriseFromMfrDataBase, options };
                    return returnValues;
                }

            }
            while (!correctMfg);

            return null;
        }



        /// <summary>
        /// Runs the _mfg command so the user can choose the active enterprise before the lookup is
        /// retried.
        /// </summary>
        public static void setEnterprise() {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("Enterprise Manager.");
            CommandLine.Command("_mfg");
        }




        /// <summary>
        /// Returns the rest of the first line that starts with lookForValue, or null when the file
        /// is missing, no line matches, or reading fails.
        /// </summary>
        public static string readCatalogReaderTempFile(string tempFileName, string lookForValue) {
            // read the Enterprise and Part Number for price lines...
            FileInfo partDetailFile = new FileInfo(tempFileName);

            if (partDetailFile.Exists) {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                try {
                    using (StreamReader sr = new StreamReader(partDetailFile.FullName)) {
                        string line;

                        // Read lines from the file until the end of the file is reached.
                        while ((line = sr.ReadLine()) != null) {
                            if (line.StartsWith(lookForValue)) {
                                return line.Substring(lookForValue.Length);
                            }
                        }
                    }
                }
                catch (System.Exception e) {
                    // Errors are reported to the user instead of thrown, and the method falls
                    // through to return null.
                    PriceLine.msgBoxException(partDetailFile, e);
                }
            }
            return null;
        }


        /// <summary>
        /// Gathers every "ON=" line in file order and joins them into one backslash-delimited
        /// string. Returns null when none are found.
        /// </summary>
        public static string readCatalogReaderTempFileForOptions(string tempFileName) {
            // read the options for price lines...
            FileInfo partDetailFile = new FileInfo(tempFileName);
            string lookForValue = "ON=";
            string[] options = new string[0];


            if (partDetailFile.Exists) {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                try {
                    using (StreamReader sr = new StreamReader(partDetailFile.FullName)) {
                        string line;

                        while ((line = sr.ReadLine()) != null) {
                            if (line.StartsWith(lookForValue)) {
                                // The array grows by one for each match, so n options cost n
                                // copies.
                                options = (string[])Common.Methods.ResizeArray(options, options.Length + 1);
                                options[options.Length - 1] = line.Substring(lookForValue.Length);
                            }
                        }
                    }
                }
                catch (System.Exception e) {
                    PriceLine.msgBoxException(partDetailFile, e);
                }
            }
            // Example: options A and B become \,\A\B\ with a leading "\," marker and a trailing
            // backslash.
            if (options.Length > 0) {
                string optionsHolder = @"\,";
                foreach (string option in options) {
                    optionsHolder = string.Format(@"{0}\{1}", optionsHolder, option);
                }
                optionsHolder = string.Format(@"{0}\", optionsHolder);
                return optionsHolder;
            }

            return null;
        }
    }
}
