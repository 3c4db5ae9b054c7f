// Stand-in for the AutoCAD API, written from the plug-ins' calls: the object overrule. The
// stand-in keeps it registered; its base implementations do what the object itself does.
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class ObjectOverrule : Overrule
    {
        public virtual void Erase(DBObject dbObject, bool erasing) { dbObject.Erase(erasing); }
    }
}
