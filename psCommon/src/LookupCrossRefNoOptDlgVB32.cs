/*
 * Wraps a call to the LookupCrossRefNoOptDlgVB export of the 32-bit CrossRefVB.dll. CrossRef
 * copies the enterprise, part number and catalog code into 255-character ANSI buffers and adds the
 * support-files path from psCommon.Methods.getPsEnterpriseSupportFiles. It also adds fifteen empty
 * buffers, and the native code rewrites all of them in place. After the call, whether it succeeded
 * or threw, the eighteen non-path buffers are read back into a string array in a fixed order that
 * callers index by position. When the registry debug flag is on, the inputs and every resulting
 * value are traced through aCommon.Methods.pln. A failed native call is reported in a message box,
 * centred on the caller's form when one was passed, and is not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

using aCommon;
using Common;

namespace psCommon {

    public class LookupCrossRefNoOptDlgVB32 {

        /// <summary>
        /// Static so the catch block can reach the form. It keeps the form from the most recent
        /// call, and a null form leaves the error box uncentred.
        /// </summary>
        static Form mainForm = null;

        /// <summary>
        /// Read once when the class is first used, so a change to the registry debug value takes
        /// effect only in a new process. It gates every trace line below.
        /// </summary>
        static bool dev = psCommon.registry.pmDebugMessagesValueGet();

        /// <summary>
        /// The native export writes its results into the caller's buffers. With CharSet.Ansi, each
        /// StringBuilder is passed as a writable ANSI char buffer sized from its capacity and is
        /// converted back to .NET text on return. The argument order and the Cdecl convention must
        /// match the export exactly, because a mismatch corrupts the call instead of failing to
        /// compile. CrossRef does not read the int result.
        /// </summary>
        [DllImport("CrossRefVB.dll",
            EntryPoint="LookupCrossRefNoOptDlgVB",
            ExactSpelling = true,
            CharSet = CharSet.Ansi,
            SetLastError = true,
            CallingConvention = CallingConvention.Cdecl)]
        static extern int LookupCrossRefNoOptDlgVB32M(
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
       /// Conn4. The catalog code sits at index 4 even though it is the sixth native argument.
       /// Indexes 0, 1 and 4 come back as the native code left them, so they may differ from what
       /// was passed.
       /// </summary>
       public static string [] CrossRef(
           string _enterprise,
           string _partNum,
           string _catalogCode,
           Form _mainForm){

            mainForm = _mainForm;

            // Capacity of every buffer, which bounds how much the native code can write back into
            // each one. An input longer than 255 characters grows its own buffer's capacity to fit
            // the text.
            int length = 255;
            
            if (dev) aCommon.Methods.pln("\nStart of code setting variable values passed to local variables.");
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_enterprise\": {0}", _enterprise));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_partNum\": {0}", _partNum));
            if (dev) aCommon.Methods.pln(string.Format("\nPassed value for \"_catalogCode\": {0}", _catalogCode));


            // A null argument starts as an empty buffer, because the StringBuilder constructor
            // treats null as an empty string.
            StringBuilder enterprise = new StringBuilder( _enterprise ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"enterprise\": {0}", enterprise));
            
            StringBuilder partNum = new StringBuilder( _partNum ,  length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"partNum\": {0}", partNum));

            StringBuilder catalogCode = new StringBuilder(_catalogCode, length);
            if (dev) aCommon.Methods.pln(string.Format("\nLocal value for \"catalogCode\": {0}", catalogCode));

            // The support-files path is sent as the first native argument but is not part of the
            // returned array.
            StringBuilder psEnterpriseSupportFiles = new StringBuilder(psCommon.Methods.getPsEnterpriseSupportFiles(), length);

            // The output-only buffers start empty with room for 255 characters. If the native code
            // leaves one untouched, its slot in the result is an empty string.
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
            // Sent as false and not included in the returned array.
            bool pOptionChanged = false;


 
            if (dev) aCommon.Methods.pln("\nEnd of code setting variable values passed to local variables.");
            
            // Catching every exception covers load failures such as a missing CrossRefVB.dll, a
            // missing entry point, or a DLL of the wrong bitness for the process. In each of these
            // cases the method still goes on to build and return the array.
            try {
                LookupCrossRefNoOptDlgVB32M(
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
                // Centring is prepared only when a form was supplied. The box is shown either way,
                // and because MessageBox.Show is modal, CrossRef continues only after it is
                // dismissed.
                if (mainForm != null) Common.MessageBoxHelper.PrepToCenterMessageBoxOnForm(mainForm);
                MessageBox.Show(string.Format("psCommon: LookupCrossRefNoOptDlgVB (32 bit) has crashed.\n\n{0}", e.Message));
            }

            // Labels in mapping1 pair by index with the values in mapping2, and both lists follow
            // the same order as the returned array.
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
            
                // Both arrays hold 18 entries, so every label is printed with its value. For
                // example, the second line is a newline, then PN=, then the part-number buffer's
                // text.
                if (mapping1.Length == mapping2.Length) {
                    for ( int i = 0 ; i < mapping2.Length ; i++ ){
                        if (dev) aCommon.Methods.pln(string.Format("\n{0}={1}", mapping1[i], mapping2[i]));
                    }
                }
            }

            // Built after the try/catch, so it is returned even when the native call threw. If the
            // DLL or entry point could not be loaded, indexes 0, 1 and 4 hold the inputs (empty
            // for null) and the other fifteen are empty strings.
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
