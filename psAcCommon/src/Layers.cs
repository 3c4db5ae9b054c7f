/*
 * Creates, freezes, thaws, and switches on or off two fixed layers, ps2D and ps3D, by passing
 * their names to layerTools.Methods. Each method first asks existLayer about the name. The create
 * methods act only when the layer is missing, and every other method acts only when it exists, so
 * a call in the other case does nothing and raises no error. The names and descriptions are
 * public, non-readonly static fields, so changing one redirects every later call.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using psCommon;
using Common;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;
using acApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.EditorInput;
using layerTools;
using Form = System.Windows.Forms;

namespace psAcCommon
{
    public class Layers
    {
        public static string ps2dLayerName = "ps2D";
        /// <summary>
        /// The descriptions are built once, when the type is first initialized, from
        /// psCommon.Methods.psName, so a later change to psName does not reach them.
        /// </summary>
        public static string ps2dLayerDesc = psCommon.Methods.psName + " 2D symbols";
        public static string ps3dLayerName = "ps3D";
        public static string ps3dLayerDesc = psCommon.Methods.psName + " 3D symbols";
                
        public static void createPs2dLayer()
        {
            if (!layerTools.Methods.existLayer(ps2dLayerName))
            {
                // The second argument is 2 here and 3 in createPs3dLayer; both layers are created
                // with the string Continuous.
                layerTools.Methods.createLayer(ps2dLayerName, 2, "Continuous", ps2dLayerDesc);
            }
        }

        public static void createPs3dLayer()
        {
            if (!layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.createLayer(ps3dLayerName, 3, "Continuous", ps3dLayerDesc);
            }
        }

        /// <summary>
        /// Each freeze, thaw, on and off method has the same shape: it checks existLayer, then
        /// makes a single layerTools call for one fixed name.
        /// </summary>
        public static void freezePs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName))
            {
                layerTools.Methods.layerFreeze(ps2dLayerName);
            }
        }

        public static void freezePs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.layerFreeze(ps3dLayerName);
            }
        }

        public static void thawPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName))
            {
                layerTools.Methods.layerThaw(ps2dLayerName);
            }
        }

        public static void thawPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.layerThaw(ps3dLayerName);
            }
        }

        public static void onPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName))
            {
                layerTools.Methods.layerOn(ps2dLayerName);
            }
        }

        public static void onPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.layerOn(ps3dLayerName);
            }
        }

        public static void offPs2dLayer()
        {
            if (layerTools.Methods.existLayer(ps2dLayerName))
            {
                layerTools.Methods.layerOff(ps2dLayerName);
            }
        }

        public static void offPs3dLayer()
        {
            if (layerTools.Methods.existLayer(ps3dLayerName))
            {
                layerTools.Methods.layerOff(ps3dLayerName);
            }
        }
    }
}
