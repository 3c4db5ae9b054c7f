// Stand-in for the AutoCAD API, written from the plug-ins' calls: a named group of entities. The
// code only names the type (an alias in 013 DoorHeightForm.cs).
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Group : DBObject
    {
        public Group() { }
    }
}
