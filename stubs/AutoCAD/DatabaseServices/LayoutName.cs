// Stand-in for the AutoCAD API, written from the plug-ins' calls: a layout's name, the key it is
// kept under in the layout dictionary.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Layout
    {
        public string LayoutName { get { return (ownerId.Target as DBDictionary)?.NameAt(ObjectId) ?? ""; } }
    }
}
