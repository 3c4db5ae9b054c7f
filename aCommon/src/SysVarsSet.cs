/*
 * Writes drawing-editor system variables through Application.SetSystemVariable. Named wrappers
 * pass fixed values to the general setters: 0, 1 or 2 for attribute display, and 0 or 1 for ortho
 * mode.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices.Core;

namespace aCommon
{
    public class SysVarsSet
    {
        public static void setAttMode(Int32 value)
        {
            // 0 - attributes are turned off
            // 1 - normal
            // 2 - on
            Application.SetSystemVariable("attmode", value);
        }
        public static void setAttModeOff()
        {
            setAttMode(0);
        }
        public static void setAttModeNormal()
        {
            setAttMode(1);
        }
        public static void setAttModeOn()
        {
            setAttMode(2);
        }


        /// <summary>
        /// The value is passed straight through with no range check.
        /// </summary>
        public static void setOsMode(Int32 value)
        {
            Application.SetSystemVariable("osmode", value);
        }

        /// <summary>
        /// Maps true to 1 and false to 0, while the Int32 overload below passes any value
        /// unchecked.
        /// </summary>
        public static void setOrthoMode(Boolean on)
        {
            if (on)
                Application.SetSystemVariable("orthoMode", 1);
            else
                Application.SetSystemVariable("orthoMode", 0);
        }
        public static void setOrthoMode(Int32 value) //0 - off, 1 - on
        {
            Application.SetSystemVariable("orthoMode", value);
        }
        public static void setOrthoModeOn()
        {
            setOrthoMode(true);
        }
        public static void setOrthoModeOff()
        {
            setOrthoMode(false);
        }
    }
}
