/*
 * Checks an access code through the native pmAccess.dll, sending 501 in a workspace and 250
 * otherwise, and asks for a new code when the check fails. An empty internal Cursor class is
 * declared alongside.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace psCommon
{
    class Cursor
    {
    }

    public class pmAccess
    {        
        /// <summary>
        /// Public and static, and overwritten on every check, so it holds the code sent by the
        /// latest call.
        /// </summary>
        public static int _programCode;

        [DllImport("pmAccess.dll")]
        static extern int CheckAccessCodeVB(int _programCode);

        public static bool checkAccessCodeVB()
        {
            if (aCommon.Methods.isWorkSpace())
            {
                _programCode = 501;
            }
            else
            {
                _programCode = 250;
            }

            int x = CheckAccessCodeVB(_programCode);

            // Only native results 2 and 3 count as valid; anything else prompts the user and
            // returns false.
            if (x >= 2 && x < 4)
                return true;
            else {
                if (aCommon.Methods.isWorkSpace())
                    MessageBox.Show
                      ("To place symbols with ProjectWorkspace please enter a new code.",
                        "ProjectSymbols"
                      );
                else
                    MessageBox.Show
                      ("To place symbols with ProjectSymbols please enter a new code.",
                      "ProjectSymbols");
                return false;
            }
        }
    }
}
