// Stand-in for the AutoCAD API (Autodesk.AutoCAD.Colors.Color's equality operators), written from the plug-ins' calls.
namespace Autodesk.AutoCAD.Colors
{
    public sealed partial class Color
    {
        public static bool operator ==(Color a, Color b) { return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b)); }
        public static bool operator !=(Color a, Color b) { return !(a == b); }
    }
}
