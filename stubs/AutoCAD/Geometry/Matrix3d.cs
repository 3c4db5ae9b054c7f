// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Matrix3d: a 4x4 transform kept row-major in 16 doubles and applied to column vectors, so
// (a * b) applied to a point is a applied after b; the translation is the last column.
// A default (never assigned) Matrix3d behaves as the identity.
using System;
using System.Text;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Matrix3d
    {
        readonly double[] m;

        /// <summary>From 16 values, row by row.</summary>
        public Matrix3d(double[] data)
        {
            if (data == null || data.Length != 16) throw new ArgumentException("Matrix3d needs 16 values.", nameof(data));
            m = (double[])data.Clone();
        }

        static readonly double[] identity = { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        double[] E => m ?? identity;

        public static Matrix3d Identity => new Matrix3d(identity);

        public double this[int row, int column] => E[row * 4 + column];

        public double[] ToArray() => (double[])E.Clone();

        /// <summary>The last column: where the origin goes.</summary>
        public Vector3d Translation => new Vector3d(E[3], E[7], E[11]);

        /// <summary>The coordinate system the matrix maps the world one to: origin = translation,
        /// axes = the first three columns.</summary>
        public CoordinateSystem3d CoordinateSystem3d
        {
            get
            {
                double[] e = E;
                return new CoordinateSystem3d(new Point3d(e[3], e[7], e[11]), new Vector3d(e[0], e[4], e[8]),
                    new Vector3d(e[1], e[5], e[9]), new Vector3d(e[2], e[6], e[10]));
            }
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            double[] x = a.E, y = b.E, r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i * 4 + j] = x[i * 4] * y[j] + x[i * 4 + 1] * y[4 + j] + x[i * 4 + 2] * y[8 + j] + x[i * 4 + 3] * y[12 + j];
            return new Matrix3d(r);
        }

        /// <summary>this * right: right is applied first.</summary>
        public Matrix3d PostMultiplyBy(Matrix3d right) => this * right;

        /// <summary>Gauss-Jordan elimination with partial pivoting; a singular matrix throws.</summary>
        public Matrix3d Inverse()
        {
            double[] a = ToArray(), r = Identity.ToArray();
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++)
                    if (Math.Abs(a[i * 4 + c]) > Math.Abs(a[p * 4 + c])) p = i;
                if (Math.Abs(a[p * 4 + c]) < 1e-300) throw new ArithmeticException("Matrix3d is singular.");
                if (p != c)
                    for (int j = 0; j < 4; j++)
                    {
                        double t = a[c * 4 + j]; a[c * 4 + j] = a[p * 4 + j]; a[p * 4 + j] = t;
                        t = r[c * 4 + j]; r[c * 4 + j] = r[p * 4 + j]; r[p * 4 + j] = t;
                    }
                double d = a[c * 4 + c];
                for (int j = 0; j < 4; j++) { a[c * 4 + j] /= d; r[c * 4 + j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i * 4 + c];
                    if (f == 0) continue;
                    for (int j = 0; j < 4; j++) { a[i * 4 + j] -= f * a[c * 4 + j]; r[i * 4 + j] -= f * r[c * 4 + j]; }
                }
            }
            return new Matrix3d(r);
        }

        public static Matrix3d Displacement(Vector3d v) =>
            new Matrix3d(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });

        /// <summary>Uniform scaling by factor about center.</summary>
        public static Matrix3d Scaling(double factor, Point3d center) =>
            new Matrix3d(new double[]
            {
                factor, 0, 0, center.X * (1 - factor),
                0, factor, 0, center.Y * (1 - factor),
                0, 0, factor, center.Z * (1 - factor),
                0, 0, 0, 1
            });

        /// <summary>Rotation by angle (radians, counterclockwise seen from the tip of axis) about
        /// the line through center along axis.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d u = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = u.X, y = u.Y, z = u.Z;
            double[] r =
            {
                t * x * x + c,     t * x * y - s * z, t * x * z + s * y, 0,
                t * x * y + s * z, t * y * y + c,     t * y * z - s * x, 0,
                t * x * z - s * y, t * y * z + s * x, t * z * z + c,     0,
                0, 0, 0, 1
            };
            // Keep center fixed: p' = R (p - c) + c.
            r[3] = center.X - (r[0] * center.X + r[1] * center.Y + r[2] * center.Z);
            r[7] = center.Y - (r[4] * center.X + r[5] * center.Y + r[6] * center.Z);
            r[11] = center.Z - (r[8] * center.X + r[9] * center.Y + r[10] * center.Z);
            return new Matrix3d(r);
        }

        /// <summary>From the coordinates of a plane through the world origin with this normal (axes
        /// by the arbitrary axis rule, as Plane.GetCoordinateSystem) to world coordinates.</summary>
        public static Matrix3d PlaneToWorld(Vector3d normal) => PlaneToWorld(new Plane(Point3d.Origin, normal));

        public static Matrix3d PlaneToWorld(Plane plane)
        {
            CoordinateSystem3d cs = plane.GetCoordinateSystem();
            return FromAxes(cs.Origin, cs.Xaxis, cs.Yaxis, cs.Zaxis);
        }

        public static Matrix3d WorldToPlane(Vector3d normal) => PlaneToWorld(normal).Inverse();
        public static Matrix3d WorldToPlane(Plane plane) => PlaneToWorld(plane).Inverse();

        static Matrix3d FromAxes(Point3d o, Vector3d x, Vector3d y, Vector3d z) =>
            new Matrix3d(new double[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });

        internal Point3d Apply(Point3d p)
        {
            double[] e = E;
            double x = e[0] * p.X + e[1] * p.Y + e[2] * p.Z + e[3];
            double y = e[4] * p.X + e[5] * p.Y + e[6] * p.Z + e[7];
            double z = e[8] * p.X + e[9] * p.Y + e[10] * p.Z + e[11];
            double w = e[12] * p.X + e[13] * p.Y + e[14] * p.Z + e[15];
            return w == 1 || w == 0 ? new Point3d(x, y, z) : new Point3d(x / w, y / w, z / w);
        }

        internal Vector3d Apply(Vector3d v)
        {
            double[] e = E;
            return new Vector3d(e[0] * v.X + e[1] * v.Y + e[2] * v.Z, e[4] * v.X + e[5] * v.Y + e[6] * v.Z, e[8] * v.X + e[9] * v.Y + e[10] * v.Z);
        }

        public override string ToString()
        {
            double[] e = E;
            var sb = new StringBuilder("(");
            for (int i = 0; i < 4; i++)
                sb.Append(i == 0 ? "(" : ",(").Append(e[i * 4]).Append(',').Append(e[i * 4 + 1]).Append(',')
                  .Append(e[i * 4 + 2]).Append(',').Append(e[i * 4 + 3]).Append(')');
            return sb.Append(')').ToString();
        }
    }
}
