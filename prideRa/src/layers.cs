using Autodesk.AutoCAD.DatabaseServices;

namespace prideRa
{
    /// <summary>
    /// The architectural layers chosen in psSetLayers. Each row's layer name is read from the
    /// psSetLayers registry folder (value "&lt;row&gt;LinesLayerName"); the record comes back null
    /// when no name is saved or the drawing has no layer of that name, and callers then fall back
    /// to the current layer.
    /// </summary>
    public class layers
    {
        private static string sWall = Properties.Settings.Default.sWall;
        private static string sDoor = Properties.Settings.Default.sDoor;
        private static string sJambs = Properties.Settings.Default.sJambs;
        private static string sWindow = Properties.Settings.Default.sWindow;
        private static string sGlass = Properties.Settings.Default.sGlass;
        private static string sSill = Properties.Settings.Default.sSill;

        public static LayerTableRecord wallLayer() { return layer(sWall); }
        public static LayerTableRecord doorLayer() { return layer(sDoor); }
        public static LayerTableRecord doorJambsLayer() { return layer(sDoor + sJambs); }
        public static LayerTableRecord windowLayer() { return layer(sWindow); }
        public static LayerTableRecord windowJambsLayer() { return layer(sWindow + sJambs); }
        public static LayerTableRecord windowGlassLayer() { return layer(sWindow + sGlass); }
        public static LayerTableRecord windowSillLayer() { return layer(sWindow + sSill); }

        private static LayerTableRecord layer(string regSubKey)
        {
            string layerName = Common.Methods.readLast(LayersSetArchForm.regFolder, string.Format("{0}LinesLayerName", regSubKey));
            return layerTools.Methods.getLayer(layerName);
        }
    }
}
