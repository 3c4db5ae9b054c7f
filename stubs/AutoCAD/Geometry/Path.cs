// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Path: 003 layerTools only names it in a using alias (using Path = Autodesk.AutoCAD.Geometry.Path;),
// so the type just has to exist.
namespace Autodesk.AutoCAD.Geometry
{
    public partial class Path
    {
    }
}
