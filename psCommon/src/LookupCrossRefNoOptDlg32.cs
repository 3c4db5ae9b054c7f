/*
 * Wraps one native cross-reference lookup in CrossRefVB.dll. CrossRef copies the enterprise, part
 * number and catalog code, plus the enterprise support-files path, into fixed-capacity
 * StringBuilder buffers, and gives every output field an empty buffer. It then calls the native
 * function once and returns the final text of eighteen buffers as a string array. When the
 * registry debug flag is on, it prints the inputs before the call and each name/value pair after
 * it. An exception from the call is shown in a message box and does not stop the method, so the
 * caller still gets an array, usually the unchanged inputs plus empty strings.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace psCommon
{
    public class LookupCrossRefNoOptDlg32
    {
        /// <summary>
        /// Arguments are positional and must match the native signature exactly, including catalog
        /// code sitting after the two symbol buffers. StringBuilder arguments marshal as writable
        /// ANSI character buffers the native side fills in place. The Boolean goes by value as a
        /// 4-byte Win32 BOOL, so any change the native code makes to it never comes back.
        /// </summary>
        [DllImport("CrossRefVB.dll", EntryPoint = "LookupCrossRefNoOptDlg", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        private static extern int LookupCrossRefNoOptDlg32M(StringBuilder pEnterpriseSupportFilesPath, StringBuilder pEnterprise, StringBuilder pPartNum
            , StringBuilder pSymbol2D, StringBuilder pSymbol3D, StringBuilder pCatalogCode
            , StringBuilder pOptions
            , StringBuilder pIText, Boolean pOptionChanged, StringBuilder pIText2
            , StringBuilder pIText3, StringBuilder pIText4, StringBuilder pIText5
            , StringBuilder pIText6, StringBuilder pQT, StringBuilder pDH
            , StringBuilder pConn1, StringBuilder pConn2, StringBuilder pConn3, StringBuilder pConn4);

        /// <summary>
        /// The result order is fixed: 0 enterprise, 1 part number, 2 2D symbol, 3 3D symbol, 4
        /// catalog code, 5 options, 6 to 11 the six item texts, 12 QT, 13 DH, 14 to 17 connections
        /// 1 to 4.
        /// </summary>
        public static string[] CrossRef(string _enterprise, string _partNum, string _catalogCode, Form _mainForm)
        {
            // This is the starting capacity of every buffer, and it is the room the native code
            // has to write each result into.
            int length = 255;
            // The flag is read once, so all logging in one call follows the same setting.
            Boolean debug = psCommon.registry.pmDebugMessagesValueGet();

            if(debug) aCommon.Methods.pln("\nStart of code setting variable values passed to local variables.");
            if (debug) aCommon.Methods.pln(String.Format("\nPassed value for \"_enterprise\": {0}", _enterprise));
            if (debug) aCommon.Methods.pln(String.Format("\nPassed value for \"_partNum\": {0}", _partNum));
            if (debug) aCommon.Methods.pln(String.Format("\nPassed value for \"_catalogCode\": {0}", _catalogCode));
            StringBuilder enterprise = new StringBuilder(_enterprise, length);
            if (debug) aCommon.Methods.pln(String.Format("\nLocal value for \"enterprise\": {0}", enterprise));
            StringBuilder partNum = new StringBuilder(_partNum, length);
            if (debug) aCommon.Methods.pln(String.Format("\nLocal value for \"partNum\": {0}", partNum));
            StringBuilder catalogCode = new StringBuilder(_catalogCode, length);
            if (debug) aCommon.Methods.pln(String.Format("\nLocal value for \"catalogCode\": {0}", catalogCode));
            // The support-files path is an input only and is left out of the returned array.
            StringBuilder enterpriseSupportFilesPath = new StringBuilder(psCommon.Methods.getPsEnterpriseSupportFiles(), length);            
            // Output buffers start empty, so a field the native call does not fill, or a failed
            // call, comes back as "".
            StringBuilder symbol2D = new StringBuilder("", length);
            StringBuilder symbol3D = new StringBuilder("", length);
            StringBuilder options = new StringBuilder("", length);
            StringBuilder iText = new StringBuilder("", length);
            StringBuilder iText2 = new StringBuilder("", length);
            StringBuilder iText3 = new StringBuilder("", length);
            StringBuilder iText4 = new StringBuilder("", length);
            StringBuilder iText5 = new StringBuilder("", length);
            StringBuilder iText6 = new StringBuilder("", length);
            StringBuilder qt = new StringBuilder("", length);
            StringBuilder dh = new StringBuilder("", length);
            StringBuilder conn1 = new StringBuilder("", length);
            StringBuilder conn2 = new StringBuilder("", length);
            StringBuilder conn3 = new StringBuilder("", length);
            StringBuilder conn4 = new StringBuilder("", length);
            // This is always false when passed, and it is not read back afterwards.
            Boolean optionChanged = false;


            if(debug) aCommon.Methods.pln("\nEnd of code setting variable values passed to local variables.");

            try
            {
                // The int the native function returns is discarded, so success is judged only by
                // the buffer contents.
                LookupCrossRefNoOptDlg32M(enterpriseSupportFilesPath, enterprise, partNum, symbol2D, symbol3D, catalogCode, options, iText, optionChanged, iText2, iText3
                    , iText4, iText5, iText6, qt, dh, conn1, conn2, conn3, conn4);
            }
            catch (Exception error)
            {
                // Execution continues after the message, so callers cannot tell a crash from an
                // empty lookup by the return value.
                MessageBox.Show(String.Format("psCommon:LookupCrossRefNoOptDlg (32 bit) has crashed.\n\n{0}", error.Message));
            }


            if (debug)
            {
                // The labels run parallel to the values below: MFG is the enterprise, MC the
                // catalog code, ON the options.
                string[] parameterNames = {"MFG","PN","2d","3d","MC","ON","Itext1","Itext2","Itext3","Itext4"
                    ,"Itext5","Itext6","QT","DH","Conn1","Conn2","Conn3","Conn4"};
                string[] parameterValues = {enterprise.ToString(),partNum.ToString(),symbol2D.ToString(),symbol3D.ToString()
                    ,catalogCode.ToString(),options.ToString(),iText.ToString(),iText2.ToString(),iText3.ToString(),iText4.ToString()
                    ,iText5.ToString(),iText6.ToString(),qt.ToString(),dh.ToString(),conn1.ToString(),conn2.ToString(),conn3.ToString(),conn4.ToString()};
                // Both arrays hold 18 entries now; if an edit makes them differ, nothing is logged
                // instead of indexing past the end.
                if (parameterNames.Length == parameterValues.Length)
                {
                    for (int i = 0; i < parameterValues.Length; i++)
                    {
                        if (debug) aCommon.Methods.pln(String.Format("\n{0}={1}", parameterNames[i], parameterValues[i]));
                    }
                }
            }

            string[] output = { enterprise.ToString(),partNum.ToString(),symbol2D.ToString(),symbol3D.ToString()
                    ,catalogCode.ToString(),options.ToString(),iText.ToString(),iText2.ToString(),iText3.ToString(),iText4.ToString()
                    ,iText5.ToString(),iText6.ToString(),qt.ToString(),dh.ToString(),conn1.ToString(),conn2.ToString(),conn3.ToString(),conn4.ToString()};
            return output;
        }
    }
}
