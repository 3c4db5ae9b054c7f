// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Point2d: a 2D position. == and != compare within the global EqualPoint tolerance, Equals exactly.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point2d : IEquatable<Point2d>
    {
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public static Point2d Origin => new Point2d(0, 0);

        public double GetDistanceTo(Point2d p) => (p - this).Length;
        public Vector2d GetVectorTo(Point2d p) => p - this;
        public Vector2d GetAsVector() => new Vector2d(X, Y);

        public bool IsEqualTo(Point2d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point2d p, Tolerance tol) => GetDistanceTo(p) <= tol.EqualPoint;

        public Point2d TransformBy(Matrix2d m) => m.Apply(this);

        /// <summary>The 3D point at these coordinates of the plane's own 2D system (origin and
        /// X/Y axes of Plane.GetCoordinateSystem).</summary>
        public Point3d Convert3d(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            return cs.Origin + cs.Xaxis * X + cs.Yaxis * Y;
        }

        /// <summary>As Convert3d(Plane) for the plane with this normal at this elevation (distance
        /// from the world origin along the normal).</summary>
        public Point3d Convert3d(Vector3d normal, double elevation) =>
            Convert3d(new Plane(Point3d.Origin + normal.GetNormal() * elevation, normal));

        public double[] ToArray() => new[] { X, Y };

        public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
        public static Point2d operator -(Point2d p, Vector2d v) => new Point2d(p.X - v.X, p.Y - v.Y);
        public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Point2d operator *(Point2d p, double f) => new Point2d(p.X * f, p.Y * f);
        public static Point2d operator /(Point2d p, double f) => new Point2d(p.X / f, p.Y / f);

        public static bool operator ==(Point2d a, Point2d b) => a.IsEqualTo(b);
        public static bool operator !=(Point2d a, Point2d b) => !a.IsEqualTo(b);
        public bool Equals(Point2d other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is Point2d p && Equals(p);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

        public override string ToString() => "(" + X + "," + Y + ")";
    }
}
