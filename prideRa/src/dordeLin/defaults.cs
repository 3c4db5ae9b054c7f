/*
 * Static settings for drawing jambs: a registry path under the company and software names, a draw
 * switch, the current width and depth, and preset size lists.
 */
using  psCommon;

namespace dordeLin
{
    internal class defaults
    {
        public static string softwareName = "doorWindowJambs";
        public static string regFolder = "Software\\" + Methods.companyName + "\\" + softwareName;
        public static bool drawJambs = true;
        public static double jambWidth = 0;
        public static double jambDepth = 0;
        public static double[] defaultJambWidths = { 1, 1.5, 2, 2.5, 3 };
        public static double[] defaultJambDepths = { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5, 5, 5.5, 6 };
    }
}
