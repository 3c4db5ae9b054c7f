// Stand-in for the AutoCAD API, written from the plug-ins' calls: RXObject's copy.
namespace Autodesk.AutoCAD.Runtime
{
    public partial class RXObject
    {
        public virtual void CopyFrom(RXObject source) { }
    }
}
