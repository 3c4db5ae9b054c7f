// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Scale3d: the X, Y and Z scale factors of a block reference.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Scale3d : IEquatable<Scale3d>
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }

        public Scale3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        /// <summary>True when the three factors are equal, within the global EqualPoint tolerance.</summary>
        public bool IsProportional()
        {
            double tol = Tolerance.Global.EqualPoint;
            return Math.Abs(X - Y) <= tol && Math.Abs(X - Z) <= tol;
        }

        public double[] ToArray() => new[] { X, Y, Z };

        public bool Equals(Scale3d other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is Scale3d s && Equals(s);
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public static bool operator ==(Scale3d a, Scale3d b) => a.Equals(b);
        public static bool operator !=(Scale3d a, Scale3d b) => !a.Equals(b);

        public override string ToString() => "(" + X + "," + Y + "," + Z + ")";
    }
}
