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
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace psAcCommon {
    /// <summary>
    /// P/Invoke wrappers for the 32-bit catalog library. They mirror CatalogReader64 except that
    /// the window handle is passed as Int16 rather than long.
    /// </summary>
    public class CatalogReader32 {
        #region catalogReader32
        /// <summary>
        /// CharSet.Ansi marshals every string as ANSI, so characters outside the current code page
        /// will not reach the library unchanged.
        /// </summary>
        [DllImport("CatalogReaderDll.dll",
            EntryPoint = "CatalogReader",
            CharSet = CharSet.Ansi,
            SetLastError = true,
            ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CatalogReader(
            string pM, // Manufacturer Code - 1-12 characters (including the spaces)
            string pP, // full Part Number to search for   - 1-24 characters (including the spaces)
            string pT1, // additional Part Number to search for   - 1-24 characters (including the spaces)
            string pT2, // additional Part Number to search for   - 1-24 characters (including the spaces)
            string pT3, // additional Part Number to search for   - 1-24 characters (including the spaces)
            string pT4, // additional Part Number to search for   - 1-24 characters (including the spaces)
            string pT5, // additional Part Number to search for   - 1-24 characters (including the spaces)
            string pZ, // not currently used - 0 or 1 character (including the spaces)
            string pX, // Full Path and Filename of the tempory output text filename (Unicode, ANSI or UTF-8)
            string pY, // Full Path and Filename of the tempory input text filename (Unicode, ANSI or UTF-8)
            bool bF, // TRUE indicates the last options passed are keeper options
            bool bS, // TRUE indicates doing a substitution
            string pI, // not currently used - 1-40 characters (including the spaces)
            Int16 nPID, // AutoCAD Window Handle  (Call and pass the value to ShowWindow to bring that AutoCAD to the foreground if multiple copies of AutoCAD are running)
            bool bPO, // not currently used - TRUE indicates Price Only (pass in TRUE)
            StringBuilder chCallSeelctMfg, // TRUE if the calling application should select the manufacturer
            StringBuilder chCallSelectPartNum  // TRUE if the calling applcation should look at the returned part number vs. the passed part number
        );

        /// <summary>
        /// Returns an int status. No caller shown here interprets its value.
        /// </summary>
        [DllImport("CatalogReaderDll.dll",
        EntryPoint = "PriceLine2",
        CharSet = CharSet.Ansi,
        SetLastError = true,
        ExactSpelling = true,
        CallingConvention = CallingConvention.StdCall)]
        private static extern int PriceLine2(
            string sPN, // [In] actual Part Number for parsing and pricing.  The passed part number does not need to be the same as the PN value recieved when calling CatalogReader
            string sMFC, // [In] which enterprise the part number is being priced from
            string sPZ, // [In] an addtional digit added after the Exchange group cooresponds to the country price level - example:  pass 2 for Ausralia pass "1"
            string sON, // [In] addtional options that were not cleared and are being passed back in.  PriceLineEx will automatically retrieved the cleared options and pass them back in.
            string sOD, // [In] for living desgin parts, to price the appropriate prefix
            string sPL, // [In] unused
            string sPD, // [In] When the list price of a part needs to be changed because additional hardware (anchor plate, embedded parts, etc) are being used in the same price line, the total price is passed in.
            string fTemp, // [In] (optional) unique temporary filename to produce
            bool bUpdatePD // [In] unused
        );

        /// <summary>
        /// Switches the library's active enterprise by index and returns its success flag.
        /// </summary>
        [DllImport("CatalogReaderDll.dll",
            EntryPoint = "ChangeActiveMfg",
            CharSet = CharSet.Ansi,
            SetLastError = true,
            ExactSpelling = true,
            CallingConvention = CallingConvention.StdCall)]
        private static extern bool ChangeActiveMfg(
            int iINDX // enterprise index ID
        );
        #endregion

        #region methods
        /// <summary>
        /// The parameter order is output file first, then input file. The caller passes its
        /// variables in the opposite order, so its "input" file is the one sent as pX.
        /// </summary>
        public static IntPtr CatReader(string partNum, string tempFileOutput, string tempFileInput, StringBuilder callSelectEnterprise, StringBuilder callSelectPartNum) {
            // The manufacturer code is left empty, so the library decides which enterprise to use.
            // When it cannot, it asks the caller to pick one through callSelectEnterprise.
            IntPtr tempHwnd = CatalogReader(
                        "",                                                         //Mfg Code - 1-12 characters (including the spaces)
                        partNum,                                                    // full Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // additional Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // additional Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // additional Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // additional Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // additional Part Number to search for   - 1-24 characters (including the spaces)
                        "",                                                         // not currently used - 0 or 1 character (including the spaces)
                        tempFileOutput,                              // unique temporary filename to produce
                        tempFileInput,                              // unique temporary filename to produce
                        false,                                                      // TRUE indicates the last options passed are keeper options
                        false,                                                      // TRUE indicates doing a substitution
                        "",                                                         // not currently used - 1-40 characters (including the spaces)
                        Convert.ToInt16(250),                                       // AutoCAD Window Handle  (Call and pass the handle to ShowWindow to bring that AutoCAD to the foreground if multiple copies of AutoCAD are running)
                        true,                                                       // not currently used - TRUE indicates Price Only
                        callSelectEnterprise,                                       // TRUE if the calling application should select the manufacturer
                        callSelectPartNum                                           // TRUE if the calling applcation should look at the returned part number vs. the passed part number
                    );
            return tempHwnd;
        }
        /// <summary>
        /// The price level is always "1", and the prefix, price-line and price fields are sent
        /// empty.
        /// </summary>
        public static int PriceLine(string pN, string catalogCode, string optionsPassed, string tempFileName) {
            int returnValue = PriceLine2(pN,
                catalogCode,
                "1",
                optionsPassed,
                "", "", "",
                tempFileName,
                true
                );
            return returnValue;
        }

        public static bool SetActiveEnterprise(int enterpriseIndex) {
            return ChangeActiveMfg(enterpriseIndex);
        }
        #endregion

    }
}
