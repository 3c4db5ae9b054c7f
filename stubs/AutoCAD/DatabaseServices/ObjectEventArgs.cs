// Stand-in for the AutoCAD API, written from the plug-ins' calls: the arguments of an object's
// events (the object concerned).
using System;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class ObjectEventArgs : EventArgs
    {
        public ObjectEventArgs(DBObject dbObject) { DBObject = dbObject; }
        public DBObject DBObject { get; }
    }
}
