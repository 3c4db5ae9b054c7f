/*
 * Reads AutoCAD option values through the COM preferences object. Each public getter casts the
 * managed application's AcadApplication to the interop type, then walks Preferences down to the
 * requested setting. The paper-space color reuses the layout getter, and the model-space
 * black/white checks compare the raw color value for an exact match. A private helper reads a
 * registry key's default value as a string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Autodesk.AutoCAD.Interop;
using Microsoft.Win32;

namespace aCommon
{
    /// <summary>
    /// LinkDemand checks at link time that the immediate caller holds unmanaged-code permission,
    /// since every getter goes through COM interop.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    public class Options
    {
        public static AcadPreferences getOptions()
        {
            // Every getter takes the application's in-process COM object anew on each call.
            AcadApplication acAppComObj = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            return acAppComObj.Preferences;
        }
        public static AcadPreferencesFiles getOptionsFiles()
        {
            AcadApplication acAppComObj = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            return acAppComObj.Preferences.Files;
        }
        public static UInt32 getBackgroundColorLayoutSpace()
        {
            AcadApplication acAppComObj = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            return acAppComObj.Preferences.Display.GraphicsWinLayoutBackgrndColor;
        }
        public static UInt32 getBackgroundColorModelSpace()
        {
            AcadApplication acAppComObj = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            return acAppComObj.Preferences.Display.GraphicsWinModelBackgrndColor;
        }
        public static String getSupportPaths()
        {
            AcadApplication acAppComObj = (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            return acAppComObj.Preferences.Files.SupportPath;
        }
        private static String GetACAD_CurrentVersion()
        {
            String acadApp = "AutoCAD.Application";
            // Builds the key path HKEY_CLASSES_ROOT\AutoCAD.Application\CurVer, and GetString
            // reads its default value.
            String key = GetString(@"HKEY_CLASSES_ROOT\" + acadApp + @"\CurVer");
            return key;
        }
        private static String GetString(String keyName)
        {
            // The empty value name selects the key's default (unnamed) value, and the third
            // argument is returned when that value is absent.
            String strValue = Registry.GetValue(keyName, "", "").ToString();
            return strValue;
        }

        public static UInt32 getBackgroundColorPaperSpace()
        {
            // Paper space has no getter of its own here, so it returns the layout background
            // color.
            return getBackgroundColorLayoutSpace();
        }
        public static Boolean isBackgroundColorModelSpaceBlack()
        {
            UInt32 color = getBackgroundColorModelSpace();
            // The comparison is exact, so any other value gives false.
            if (color == 0x0)
                return true;
            return false;
        }
        public static Boolean isBackgroundColorModelSpaceWhite()
        {
            UInt32 color = getBackgroundColorModelSpace();
            if (color == 0xFFFFFF)
                return true;
            return false;
        }
    }
}
