// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Matrix2d: a 3x3 2D transform kept row-major in 9 doubles and applied to column vectors, as
// Matrix3d. A default (never assigned) Matrix2d behaves as the identity.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Matrix2d
    {
        readonly double[] m;

        /// <summary>From 9 values, row by row.</summary>
        public Matrix2d(double[] data)
        {
            if (data == null || data.Length != 9) throw new ArgumentException("Matrix2d needs 9 values.", nameof(data));
            m = (double[])data.Clone();
        }

        static readonly double[] identity = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        double[] E => m ?? identity;

        public static Matrix2d Identity => new Matrix2d(identity);

        public double this[int row, int column] => E[row * 3 + column];

        public double[] ToArray() => (double[])E.Clone();

        public static Matrix2d operator *(Matrix2d a, Matrix2d b)
        {
            double[] x = a.E, y = b.E, r = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i * 3 + j] = x[i * 3] * y[j] + x[i * 3 + 1] * y[3 + j] + x[i * 3 + 2] * y[6 + j];
            return new Matrix2d(r);
        }

        public static Matrix2d Displacement(Vector2d v) => new Matrix2d(new double[] { 1, 0, v.X, 0, 1, v.Y, 0, 0, 1 });

        /// <summary>Counterclockwise rotation by angle (radians) about center.</summary>
        public static Matrix2d Rotation(double angle, Point2d center)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle);
            return new Matrix2d(new double[]
            {
                c, -s, center.X - (c * center.X - s * center.Y),
                s, c, center.Y - (s * center.X + c * center.Y),
                0, 0, 1
            });
        }

        public static Matrix2d Scaling(double factor, Point2d center) =>
            new Matrix2d(new double[] { factor, 0, center.X * (1 - factor), 0, factor, center.Y * (1 - factor), 0, 0, 1 });

        internal Point2d Apply(Point2d p)
        {
            double[] e = E;
            double x = e[0] * p.X + e[1] * p.Y + e[2];
            double y = e[3] * p.X + e[4] * p.Y + e[5];
            double w = e[6] * p.X + e[7] * p.Y + e[8];
            return w == 1 || w == 0 ? new Point2d(x, y) : new Point2d(x / w, y / w);
        }

        internal Vector2d Apply(Vector2d v)
        {
            double[] e = E;
            return new Vector2d(e[0] * v.X + e[1] * v.Y, e[3] * v.X + e[4] * v.Y);
        }

        public override string ToString()
        {
            double[] e = E;
            return "((" + e[0] + "," + e[1] + "," + e[2] + "),(" + e[3] + "," + e[4] + "," + e[5] + "),(" + e[6] + "," + e[7] + "," + e[8] + "))";
        }
    }
}
