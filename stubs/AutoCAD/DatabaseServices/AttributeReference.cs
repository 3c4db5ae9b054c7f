// Stand-in for the AutoCAD API, written from the plug-ins' calls: a multi-line attribute's text is
// laid out again after a change; the stand-in's attributes are single-line, so nothing changes.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class AttributeReference
    {
        public void UpdateMTextAttribute() { AssertWriteEnabled(); }
    }
}
