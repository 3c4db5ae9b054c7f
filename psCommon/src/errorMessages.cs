/*
 * Shows a modal message box with the given prefix and a support line, titled with Methods.psName
 * followed by " Error".
 */
namespace psCommon
{
    public static class errorMessages
    {
        public static void pmAlert(string prefix)
        {
            string temp;
            string errMsg = string.Format("{0}\n\nPlease contact LanleVel for support: (555) 010-0100)", prefix);

            temp = string.Format("{0} Error", Methods.psName);

            System.Windows.Forms.MessageBox.Show(errMsg, temp);
        }
    }
}
