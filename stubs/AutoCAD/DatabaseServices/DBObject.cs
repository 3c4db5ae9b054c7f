// Stand-in for the AutoCAD API, written from the plug-ins' calls: an object's id (the same as
// ObjectId).
namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class DBObject
    {
        public ObjectId Id { get { return ObjectId; } }
    }
}
