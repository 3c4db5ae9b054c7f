/*
 * Calls the LookupCrossRefVB export of the 64-bit CrossRefVB64.dll the same way the 32-bit wrapper
 * calls CrossRefVB.dll. The three inputs and the support-files path are placed in 255-character
 * ANSI buffers, and fifteen empty buffers receive the outputs. The eighteen non-path buffers are
 * returned as a string array in a fixed order. There is no message box and no dump after the call.
 * A failure is passed to aCommon.Methods.pln regardless of the debug flag, and the array is still
 * returned.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using aCommon;

namespace psCommon {
    
    public class LookupCrossRefVB64 {

        /// <summary>
        /// Read once when the class is first used; here it gates only the input trace.
        /// </summary>
        static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// Bound to CrossRefVB64.dll under the LookupCrossRefVB name, and the export writes its
        /// results into the passed buffers. On x64, Cdecl is ignored because there is one calling
        /// convention, but the parameter order must still match the export.
        /// </summary>
        [DllImport("CrossRefVB64.dll", 
            EntryPoint="LookupCrossRefVB", 
            ExactSpelling = true, 
            CharSet = CharSet.Ansi, 
            SetLastError = true, 
            CallingConvention = CallingConvention.Cdecl)]
        static extern int LookupCrossRefVB64M(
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
        /// Result layout: 0 enterprise, 1 part number, 2 and 3 the 2D and 3D symbols, 4 catalog
        /// code, 5 options, 6 to 11 the six IText values, 12 QT, 13 DH and 14 to 17 Conn1 to Conn4.
        /// This is the same order the 32-bit wrapper returns.
        /// </summary>
        public static string [] CrossRef( 
            string _enterprise,
            string _partNum,
            string _catalogCode) {

            // Capacity of each buffer, and so the most the native side can write into it. Longer
            // inputs enlarge their own buffer.
            int length = 255;
            
            if (dev) aCommon.Methods.pln("\nStart of code setting variable values passed to local variables.");
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_enterprise\": {0}", _enterprise));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_partNum\": {0}", _partNum));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_catalogCode\": {0}", _catalogCode));


            StringBuilder enterprise = new StringBuilder( _enterprise ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"enterprise\": {0}", enterprise));
            
            StringBuilder partNum = new StringBuilder( _partNum ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"partNum\": {0}", partNum));

            StringBuilder catalogCode = new StringBuilder(_catalogCode, length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"catalogCode\": {0}", catalogCode));

            if (dev) aCommon.Methods.pln("\nEnd of code setting variable values passed to local variables.");

            // The path goes to the native code only and is not returned.
            StringBuilder psEnterpriseSupportFiles = new StringBuilder(psCommon.Methods.getPsEnterpriseSupportFiles(), length);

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
            // Sent as false and not returned.
            bool pOptionChanged = false;

            // Any exception is caught, such as a missing DLL or entry point, or a 32-bit process
            // loading this 64-bit DLL. The method therefore still reaches the return.
            try {
                LookupCrossRefVB64M(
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
                // Not gated by dev, so failures are reported even with debug messages off.
                aCommon.Methods.pln(string.Format("psCommon: LookupCrossRefVB (64 bit) has crashed.\n\n{0}", e.Message));
            }

            // After a load failure, indexes 0, 1 and 4 hold the inputs (empty for null) and the
            // other fifteen are empty strings.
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
