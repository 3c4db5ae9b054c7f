// Stand-in for the AutoCAD API, written from the plug-ins' calls: the layer filters' namespace,
// which 013 layerUC.cs imports (nothing from it is called).
namespace Autodesk.AutoCAD.DatabaseServices.Filters
{
    public partial class LayerFilter
    {
        public string Name { get; set; } = "";
    }
}
