// Stand-in for the AutoCAD API, written from the plug-ins' calls: RXObject's copy and its run-time
// class (whose DxfName tells the entity kind, e.g. INSERT).
namespace Autodesk.AutoCAD.Runtime
{
    public partial class RXObject
    {
        public virtual void CopyFrom(RXObject source) { }
        public RXClass GetRXClass() { return RXClass.GetClass(GetType()); }
    }
}
