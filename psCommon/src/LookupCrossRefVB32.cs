/*
 * Wraps the LookupCrossRefVB export of the 32-bit CrossRefVB.dll. CrossRef puts the enterprise,
 * part number and catalog code into 255-character ANSI buffers and adds the support-files path and
 * fifteen empty output buffers. It then calls the export, which can rewrite the buffers in place,
 * and copies the eighteen non-path buffers into a string array in a fixed order. With the registry
 * debug flag on, the inputs and every resulting value are printed through aCommon.Methods.pln. A
 * failed call shows a message box, and the array is still returned. Unlike
 * LookupCrossRefNoOptDlgVB32, it takes no form, so the box is not centred on one.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

using aCommon;
using Common;

namespace psCommon {
    
    public class LookupCrossRefVB32 {

        /// <summary>
        /// Evaluated once when the class is first used, so later registry changes need a new
        /// process to take effect.
        /// </summary>
        static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Native results come back only through the buffers. CharSet.Ansi makes each StringBuilder
        /// a writable ANSI buffer whose size follows its capacity, and the text is converted back
        /// to .NET after the call. The argument order and Cdecl must match the export, because a
        /// mismatch is not caught at compile time. CrossRef does not use the int return value.
        /// </summary>
        [DllImport("CrossRefVB.dll", 
            EntryPoint="LookupCrossRefVB", 
            ExactSpelling = true, 
            CharSet = CharSet.Ansi, 
            SetLastError = true, 
            CallingConvention = CallingConvention.Cdecl)]
        static extern int LookupCrossRefVB32M(
            StringBuilder pEnterpriseSupportFilesPath,
            StringBuilder pEnterprise,
            StringBuilder pPartNum,
            StringBuilder pSymbol2D,
            StringBuilder pSymbol3D,
            StringBuilder pCatalogCode,
            StringBuilder pOptions,
            StringBuilder pIText,
            bool pOptionChanged,
            StringBuilder pIText2,
            StringBuilder pIText3,
            StringBuilder pIText4,
            StringBuilder pIText5,
            StringBuilder pIText6,
            StringBuilder pQT,
            StringBuilder pDH,
            StringBuilder pConn1,
            StringBuilder pConn2,
            StringBuilder pConn3,
            StringBuilder pConn4
            );
        
        /// <summary>
        /// Returns 18 strings: 0 enterprise, 1 part number, 2 the 2D symbol, 3 the 3D symbol, 4
        /// catalog code, 5 options, 6 to 11 IText to IText6, 12 QT, 13 DH and 14 to 17 Conn1 to
        /// Conn4. Indexes 0, 1 and 4 carry whatever the native code left in the input buffers, so
        /// they may differ from the arguments.
        /// </summary>
        public static string [] CrossRef( 
            string _enterprise,
            string _partNum,
            string _catalogCode) {

            // One capacity for all buffers, which caps how much the native side can write into
            // each. An argument longer than this grows its own buffer's capacity.
            int length = 255;
            
            if (dev) aCommon.Methods.pln("\nStart of code setting variable values passed to local variables.");
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_enterprise\": {0}", _enterprise));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_partNum\": {0}", _partNum));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_catalogCode\": {0}", _catalogCode));


            // A null argument gives an empty buffer, because the StringBuilder constructor treats
            // null as an empty string.
            StringBuilder enterprise = new StringBuilder( _enterprise ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"enterprise\": {0}", enterprise));
            
            StringBuilder partNum = new StringBuilder( _partNum ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"partNum\": {0}", partNum));

            StringBuilder catalogCode = new StringBuilder(_catalogCode, length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"catalogCode\": {0}", catalogCode));

            // Passed first to the native code and not returned.
            StringBuilder psEnterpriseSupportFiles = new StringBuilder(psCommon.Methods.getPsEnterpriseSupportFiles(), length);

            // The output buffers start empty, so one the native code leaves untouched yields an
            // empty string in the result.
            StringBuilder pSymbol2D = new StringBuilder("", length);

            StringBuilder pSymbol3D = new StringBuilder("", length);

            StringBuilder pOptions = new StringBuilder("", length);

            StringBuilder pIText = new StringBuilder("", length);

            StringBuilder pIText2 = new StringBuilder("", length);

            StringBuilder pIText3 = new StringBuilder("", length);

            StringBuilder pIText4 = new StringBuilder("", length);

            StringBuilder pIText5 = new StringBuilder("", length);

            StringBuilder pIText6 = new StringBuilder("", length);

            StringBuilder pQT = new StringBuilder("", length);

            StringBuilder pDH = new StringBuilder("", length);
   
            StringBuilder pConn1 = new StringBuilder("", length);
            
            StringBuilder pConn2 = new StringBuilder("", length);

            StringBuilder pConn3 = new StringBuilder("", length);

            StringBuilder pConn4 = new StringBuilder("", length);
            // Sent as false; it does not appear in the result.
            bool pOptionChanged = false;


 
            if (dev) aCommon.Methods.pln("\nEnd of code setting variable values passed to local variables.");
            
            // Catching all exceptions means that load failures end in a message box instead of
            // propagating. These include a missing CrossRefVB.dll, a missing entry point, or a
            // 64-bit process loading this 32-bit DLL.
            try {
                LookupCrossRefVB32M(
                     psEnterpriseSupportFiles, //ByRef pEnterpriseSupportFilesPath As String, _
                     enterprise, //ByRef pEnterprise As String, _
                     partNum, //ByRef pPartNum As String, _
                     pSymbol2D, //ByRef pSymbol2D As String, _
                     pSymbol3D, //ByRef pSymbol3D As String, _
                     catalogCode, //ByRef pCatalogCode As String, _
                     pOptions, //ByRef pOptions As String, _
                     pIText, //ByRef pIText As String, _
                     pOptionChanged, //ByRef pOptionChanged As Boolean, _
                     pIText2, //ByRef pIText2 As String, _
                     pIText3, //ByRef pIText3 As String, _
                     pIText4, //ByRef pIText4 As String, _
                     pIText5, //ByRef pIText5 As String, _
                     pIText6, //ByRef pIText6 As String, _
                     pQT, //ByRef pQT As String, _
                     pDH, //ByRef pDH As String, _
                     pConn1, //ByRef pConn1 As String, _
                     pConn2, //ByRef pConn2 As String, _
                     pConn3, //ByRef pConn3 As String, _
                     pConn4 //ByRef pConn4 As String) As Long
                    );
            } catch (Exception e) {
                // MessageBox.Show is modal, so CrossRef returns only after the user dismisses the
                // box.
                MessageBox.Show(string.Format("psCommon: LookupCrossRefVB32M (32 bit) has crashed.\n\n{0}", e.Message));
            }

            // Prints each label from mapping1 next to the value at the same index in mapping2, in
            // the order of the returned array. For example, one line is a newline, then MC=, then
            // the catalog-code buffer's text.
            if (dev) {
                //Check to see if the variable values were changed.
                string [] mapping1 = {
                                       "MFG",
                                       "PN",
                                       "2d",
                                       "3d",
                                       "MC",
                                       "ON",
                                       "Itext1",
                                       "Itext2",
                                       "Itext3",
                                       "Itext4",
                                       "Itext5",
                                       "Itext6",
                                       "QT",
                                       "DH",
                                       "Conn1",
                                       "Conn2",
                                       "Conn3",
                                       "Conn4"
                                   };
            
                string [] mapping2 = {
                                   enterprise.ToString(),
                                   partNum.ToString(),
                                   pSymbol2D.ToString(),
                                   pSymbol3D.ToString(),
                                   catalogCode.ToString(),
                                   pOptions.ToString(),
                                   pIText.ToString(),
                                   pIText2.ToString(),
                                   pIText3.ToString(),
                                   pIText4.ToString(),
                                   pIText5.ToString(),
                                   pIText6.ToString(),
                                   pQT.ToString(),
                                   pDH.ToString(),
                                   pConn1.ToString(),
                                   pConn2.ToString(),
                                   pConn3.ToString(),
                                   pConn4.ToString()
                               };
            
                // Both arrays have 18 entries, so the check passes and all pairs are printed.
                if (mapping1.Length == mapping2.Length) {
                    for ( int i = 0 ; i < mapping2.Length ; i++ ){
                        if (dev) aCommon.Methods.pln(string.Format("\n{0}={1}", mapping1[i], mapping2[i]));
                    }
                }
            }

            // Filled after the try/catch, so it is returned even after a failure. When the DLL did
            // not load, indexes 0, 1 and 4 hold the inputs (empty for null) and the other fifteen
            // are empty strings.
            string[] ret = {
                enterprise.ToString(),
                partNum.ToString(),
                pSymbol2D.ToString(),
                pSymbol3D.ToString(),
                catalogCode.ToString(),
                pOptions.ToString(),
                pIText.ToString(),
                pIText2.ToString(),
                pIText3.ToString(),
                pIText4.ToString(),
                pIText5.ToString(),
                pIText6.ToString(),
                pQT.ToString(),
                pDH.ToString(),
                pConn1.ToString(),
                pConn2.ToString(),
                pConn3.ToString(),
                pConn4.ToString()
            };

            return ret;
        }
    }
}
