/*
 * Checks an access code through the native pmAccess64.dll, sending program code 501 when
 * aCommon.Methods.isWorkSpace is true and 250 otherwise. When the check fails, a message box asks
 * for a new code.
 */
using System.Runtime.InteropServices;

namespace psCommon
{
    public class pmAccess64
    {
        public static int _programCode;

        [DllImport("pmAccess64.dll")]
        static extern int CheckAccessCodeVB(int _programCode);

        public static bool checkAccessCodeVB()
        {
            if (aCommon.Methods.isWorkSpace())
                _programCode = 501;
            else
                _programCode = 250;

            int x = CheckAccessCodeVB(_programCode);

            // Only native results 2 and 3 pass; any other value, negatives included, shows the
            // prompt and returns false.
            if (x >= 2 && x < 4)
                return true;
            else
            {
                if (aCommon.Methods.isWorkSpace())
                    System.Windows.Forms.MessageBox.Show
                      ("To place symbols with ProjectWorkspace please enter a new code.",
                        "ProjectSymbols"
                      );
                else
                    System.Windows.Forms.MessageBox.Show
                      ("To place symbols with ProjectSymbols please enter a new code.",
                      "ProjectSymbols");
                return false;
            }
        }
    }
}
