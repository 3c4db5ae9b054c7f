/*
 * Exposes an AutoCAD command that zooms the active tiled viewport to the drawing extents.
 */
using Autodesk.AutoCAD.Runtime;

namespace zoomTools
{
    public class Commands
    {

        [CommandMethod("ModelZoomExtents")]
        public void ModelZoomExtents()
        {
            Methods.ModelZoomExtents();
        }
    }
}
