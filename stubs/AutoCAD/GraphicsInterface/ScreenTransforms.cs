// Stand-in for the AutoCAD API, written from the plug-ins' calls: the screen-relative transforms a
// jig pushes while it draws (state only: nothing is drawn), and the pixels of a unit square.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum OrientationBehavior { Screen = 0, Camera = 1, Model = 2 }
    public enum PositionBehavior { Screen = 0, Camera = 1, Model = 2 }

    public partial class Geometry
    {
        public bool PushOrientationTransform(OrientationBehavior behavior) { return true; }
        public bool PushPositionTransform(PositionBehavior behavior, Point2d offset) { return true; }
        public bool PushPositionTransform(PositionBehavior behavior, Point3d offset) { return true; }
    }

    public partial class Viewport
    {
        public Point2d GetNumPixelsInUnitSquare(Point3d givenWorldpt)
        {
            var p = new Point2d();
            GetNumPixelsInUnitSquare(givenWorldpt, ref p);
            return p;
        }
    }
}
