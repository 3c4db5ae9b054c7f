// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Vector3d: a 3D direction and length; TransformBy uses only the matrix's linear part, not its translation.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Vector3d : IEquatable<Vector3d>
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);

        public double this[int i] => i == 0 ? X : i == 1 ? Y : i == 2 ? Z : throw new IndexOutOfRangeException();

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double LengthSqrd => X * X + Y * Y + Z * Z;

        public Vector3d Add(Vector3d v) => this + v;
        public Vector3d Subtract(Vector3d v) => this - v;
        public Vector3d MultiplyBy(double f) => this * f;
        public Vector3d DivideBy(double f) => this / f;
        public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        /// <summary>The unit vector of the same direction; a zero vector stays zero.</summary>
        public Vector3d GetNormal()
        {
            double len = Length;
            return len == 0 ? this : this / len;
        }

        public bool IsZeroLength() => IsZeroLength(Tolerance.Global);
        public bool IsZeroLength(Tolerance tol) => Length <= tol.EqualVector;

        public bool IsEqualTo(Vector3d v) => IsEqualTo(v, Tolerance.Global);
        public bool IsEqualTo(Vector3d v, Tolerance tol) => (this - v).Length <= tol.EqualVector;

        public bool IsParallelTo(Vector3d v) => IsParallelTo(v, Tolerance.Global);
        public bool IsParallelTo(Vector3d v, Tolerance tol) =>
            GetNormal().CrossProduct(v.GetNormal()).Length <= tol.EqualVector;

        public bool IsPerpendicularTo(Vector3d v) => IsPerpendicularTo(v, Tolerance.Global);
        public bool IsPerpendicularTo(Vector3d v, Tolerance tol) =>
            Math.Abs(GetNormal().DotProduct(v.GetNormal())) <= tol.EqualVector;

        /// <summary>The angle between the two vectors, 0 to pi.</summary>
        public double GetAngleTo(Vector3d v) =>
            Math.Atan2(CrossProduct(v).Length, DotProduct(v));

        /// <summary>The angle from this vector to v, counterclockwise seen from the tip of
        /// referenceVector, 0 to 2*pi.</summary>
        public double GetAngleTo(Vector3d v, Vector3d referenceVector)
        {
            Vector3d cross = CrossProduct(v);
            double angle = Math.Atan2(cross.Length, DotProduct(v));
            if (cross.DotProduct(referenceVector) < 0) angle = 2 * Math.PI - angle;
            return angle >= 2 * Math.PI ? 0 : angle;
        }

        /// <summary>The angle of the vector's projection onto the plane, measured from the plane's
        /// X axis counterclockwise about its normal, 0 to 2*pi.</summary>
        public double AngleOnPlane(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            double angle = Math.Atan2(DotProduct(cs.Yaxis), DotProduct(cs.Xaxis));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public Vector3d RotateBy(double angle, Vector3d axis) => TransformBy(Matrix3d.Rotation(angle, axis, Point3d.Origin));

        public Vector3d TransformBy(Matrix3d m) => m.Apply(this);

        public Vector2d Convert2d(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            return new Vector2d(DotProduct(cs.Xaxis), DotProduct(cs.Yaxis));
        }

        public double[] ToArray() => new[] { X, Y, Z };

        /// <summary>The AutoCAD (DXF) arbitrary axis rule: the X axis of the coordinate system
        /// whose Z axis is normal.</summary>
        internal static Vector3d ArbitraryXAxis(Vector3d normal)
        {
            Vector3d n = normal.GetNormal();
            Vector3d ax = Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? YAxis.CrossProduct(n) : ZAxis.CrossProduct(n);
            return ax.GetNormal();
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d v) => new Vector3d(-v.X, -v.Y, -v.Z);
        public static Vector3d operator *(Vector3d v, double f) => new Vector3d(v.X * f, v.Y * f, v.Z * f);
        public static Vector3d operator *(double f, Vector3d v) => v * f;
        public static Vector3d operator /(Vector3d v, double f) => new Vector3d(v.X / f, v.Y / f, v.Z / f);
        public static Vector3d operator *(Matrix3d m, Vector3d v) => m.Apply(v);

        /// <summary>Equal within the global EqualVector tolerance; Equals compares exactly.</summary>
        public static bool operator ==(Vector3d a, Vector3d b) => a.IsEqualTo(b);
        public static bool operator !=(Vector3d a, Vector3d b) => !a.IsEqualTo(b);
        public bool Equals(Vector3d other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is Vector3d v && Equals(v);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);

        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }
}
