// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Vector2d: a 2D direction and length.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Vector2d : IEquatable<Vector2d>
    {
        public Vector2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }

        public static Vector2d XAxis => new Vector2d(1, 0);
        public static Vector2d YAxis => new Vector2d(0, 1);

        public double Length => Math.Sqrt(X * X + Y * Y);

        /// <summary>The angle from the X axis, counterclockwise, 0 to 2*pi.</summary>
        public double Angle
        {
            get
            {
                double a = Math.Atan2(Y, X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }

        public double DotProduct(Vector2d v) => X * v.X + Y * v.Y;

        /// <summary>The angle between the two vectors, 0 to pi.</summary>
        public double GetAngleTo(Vector2d v) => Math.Abs(Math.Atan2(X * v.Y - Y * v.X, DotProduct(v)));

        public Vector2d GetNormal()
        {
            double len = Length;
            return len == 0 ? this : this / len;
        }

        public bool IsZeroLength() => Length <= Tolerance.Global.EqualVector;
        public bool IsEqualTo(Vector2d v) => IsEqualTo(v, Tolerance.Global);
        public bool IsEqualTo(Vector2d v, Tolerance tol) => (this - v).Length <= tol.EqualVector;

        public Vector2d TransformBy(Matrix2d m) => m.Apply(this);

        public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
        public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
        public static Vector2d operator -(Vector2d v) => new Vector2d(-v.X, -v.Y);
        public static Vector2d operator *(Vector2d v, double f) => new Vector2d(v.X * f, v.Y * f);
        public static Vector2d operator *(double f, Vector2d v) => v * f;
        public static Vector2d operator /(Vector2d v, double f) => new Vector2d(v.X / f, v.Y / f);

        public static bool operator ==(Vector2d a, Vector2d b) => a.IsEqualTo(b);
        public static bool operator !=(Vector2d a, Vector2d b) => !a.IsEqualTo(b);
        public bool Equals(Vector2d other) => X == other.X && Y == other.Y;
        public override bool Equals(object obj) => obj is Vector2d v && Equals(v);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397);

        public override string ToString() => "(" + X + "," + Y + ")";
    }
}
