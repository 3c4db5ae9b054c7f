using System;

// AutoCAD usings
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;

namespace aCommon
{
    public class SysVarsGet
    {
        public static Int32 getAttMode()
        {
            // Integer variables come back boxed as Int16. Unboxing straight to Int32 would throw
            // InvalidCastException, so the value is unboxed to Int16 and then widened.
            return (Int16)Application.GetSystemVariable("attMode");
        }
        public static String getCLayer()
        {
            return (String)Application.GetSystemVariable("cLayer");
        }
        public static String getCTab()
        {
            return (String)Application.GetSystemVariable("cTab");
            //For more detail than the CVPORT sysvar provides, use the CTAB sysvar 
            //with a return value of "Model" indicating model space and a value 
            //of anything else indicating paper space. In model space, the CVPORT 
            //value does not indicate whether a viewport is active, so be sure to query the CTAB sysvar first. 
        }
        public static Int32 getDbMod()
        {
            return (Int16)Application.GetSystemVariable("dbmod");
        }
        public static String getDwgName()
        {
            return (String)Application.GetSystemVariable("dwgname");
        }
        public static String getDwgPrefix()
        {
            // Holds only the folder; the file name comes from getDwgName.
            return (String)Application.GetSystemVariable("dwgprefix");
        }
        public static Int32 getDwgTitled()
        {
            // 0 while the drawing has no saved name, 1 once it has one.
            return (Int16)Application.GetSystemVariable("dwgtitled");
        }
        public static Int32 getOrthoMode()
        {
            return (Int16)Application.GetSystemVariable("orthoMode");
        }
        public static Int32 getOsMode()
        {
            return (Int16)Application.GetSystemVariable("osmode");
        }
        public static Int32 getPickBox()
        {
            return (Int16)Application.GetSystemVariable("pickbox");
        }
        public static String getProgram()
        {
            return (String)Application.GetSystemVariable("program");
        }
        public static String getSaveName()
        {
            //doc.Name returns the drawing fullpath and filename: ex: c:\tmp\a.dwg;
            return (String)Application.GetSystemVariable("savename");
        }
        public static Point2d getScreenSize()
        {
            // The cast throws InvalidCastException if the variable is boxed as any other type.
            return (Point2d)Application.GetSystemVariable("screensize");
        }
        public static Int32 getViewMode()
        {
            return (Int16)Application.GetSystemVariable("viewmode");
        }

        public static Point3d getViewCtr()
        {
            return (Point3d)Application.GetSystemVariable("viewctr");
        }

        public static double getViewSize()
        {
            return (Double)Application.GetSystemVariable("viewsize");
        }

        public static Point3d getVsMax()
        {
            //vsmax exists for viewctr and viewsize.
            return (Point3d)Application.GetSystemVariable("vsmax");
        }

        public static Point3d getVsMin()
        {
            //vsmin exists for viewctr and viewsize.
            return (Point3d)Application.GetSystemVariable("vsmin");
        }

        public static Boolean isModelSpace()
        {
            // The comparison is case-sensitive, so only the exact text "Model" counts as model
            // space.
            if (getCTab() == "Model")
                return true;
            return false;
        }
    }
}
