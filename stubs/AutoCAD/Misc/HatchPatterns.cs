// Stand-in for the AutoCAD API, written from the plug-ins' calls: the Windows.Data namespace,
// which 013 makeTypicalUserControl.cs imports (nothing from it is called).
namespace Autodesk.AutoCAD.Windows.Data
{
    public partial class HatchPatterns
    {
    }
}
