// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Plane: a point on it and its normal. Its own 2D axes (used by Point3d.Convert2d, Point2d.Convert3d,
// Vector3d.AngleOnPlane) follow the AutoCAD arbitrary axis rule, so the world XY plane keeps the
// world X and Y axes.
namespace Autodesk.AutoCAD.Geometry
{
    public partial class Plane
    {
        /// <summary>The world XY plane.</summary>
        public Plane() : this(Point3d.Origin, Vector3d.ZAxis) { }

        public Plane(Point3d origin, Vector3d normal)
        {
            if (normal.IsZeroLength()) throw new System.ArgumentException("A plane's normal cannot be a zero vector.", nameof(normal));
            PointOnPlane = origin;
            Normal = normal.GetNormal();
        }

        public Point3d PointOnPlane { get; }

        /// <summary>Unit length.</summary>
        public Vector3d Normal { get; }

        public CoordinateSystem3d GetCoordinateSystem()
        {
            Vector3d x = Vector3d.ArbitraryXAxis(Normal);
            return new CoordinateSystem3d(PointOnPlane, x, Normal.CrossProduct(x).GetNormal(), Normal);
        }

        public override string ToString() => "(" + PointOnPlane + "," + Normal + ")";
    }
}
