// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Point3d: a 3D position. == and != compare within the global EqualPoint tolerance, Equals exactly.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d : IEquatable<Point3d>
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Origin => new Point3d(0, 0, 0);

        public double this[int i] => i == 0 ? X : i == 1 ? Y : i == 2 ? Z : throw new IndexOutOfRangeException();

        public Point3d Add(Vector3d v) => this + v;
        public Point3d Subtract(Vector3d v) => this - v;
        public Point3d MultiplyBy(double f) => new Point3d(X * f, Y * f, Z * f);
        public Point3d DivideBy(double f) => new Point3d(X / f, Y / f, Z / f);

        public double DistanceTo(Point3d p) => (p - this).Length;
        public Vector3d GetVectorTo(Point3d p) => p - this;
        public Vector3d GetAsVector() => new Vector3d(X, Y, Z);

        public bool IsEqualTo(Point3d p) => IsEqualTo(p, Tolerance.Global);
        public bool IsEqualTo(Point3d p, Tolerance tol) => DistanceTo(p) <= tol.EqualPoint;

        public Point3d TransformBy(Matrix3d m) => m.Apply(this);
        public Point3d RotateBy(double angle, Vector3d axis, Point3d center) => TransformBy(Matrix3d.Rotation(angle, axis, center));

        /// <summary>The point's coordinates in the plane's own 2D system (origin and X/Y axes of
        /// Plane.GetCoordinateSystem); the distance off the plane is dropped.</summary>
        public Point2d Convert2d(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            Vector3d d = this - cs.Origin;
            return new Point2d(d.DotProduct(cs.Xaxis), d.DotProduct(cs.Yaxis));
        }

        public double[] ToArray() => new[] { X, Y, Z };

        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator *(Matrix3d m, Point3d p) => m.Apply(p);

        public static bool operator ==(Point3d a, Point3d b) => a.IsEqualTo(b);
        public static bool operator !=(Point3d a, Point3d b) => !a.IsEqualTo(b);
        public bool Equals(Point3d other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is Point3d p && Equals(p);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }
}
