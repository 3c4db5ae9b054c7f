// Stand-in for the AutoCAD API, written from the plug-ins' calls: the 3D polyline, straight
// segments between 3D vertices. Its parameter is the vertex index plus the fraction of the segment.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Poly3dType { SimplePoly = 0, QuadSplinePoly = 1, CubicSplinePoly = 2 }

    public partial class Polyline3d : Curve
    {
        internal List<Point3d> points = new List<Point3d>();
        internal bool closed;
        internal Poly3dType polyType;

        public Polyline3d() { }
        public Polyline3d(Poly3dType type, Point3dCollection vertices, bool closed)
        {
            polyType = type; this.closed = closed;
            foreach (Point3d p in vertices) points.Add(p);
        }

        public Poly3dType PolyType { get { return polyType; } set { AssertWriteEnabled(); polyType = value; } }
        public override bool Closed { get { return closed; } set { AssertWriteEnabled(); closed = value; } }
        public double Length { get { return GetDistanceAtParameter(EndParam); } }

        int Segments { get { return points.Count == 0 ? 0 : (closed ? points.Count : points.Count - 1); } }
        Point3d At(int i) { return points[i % points.Count]; }

        public override double EndParam { get { return Segments; } }
        public override Point3d GetPointAtParameter(double value)
        {
            if (Segments == 0) return points.Count == 0 ? new Point3d(0, 0, 0) : points[0];
            int i = Math.Min((int)Math.Floor(value), Segments - 1); double f = value - i;
            return At(i) + (At(i + 1) - At(i)) * f;
        }
        public override double ClosestParameter(Point3d p)
        {
            double best = 0, bestD = double.MaxValue;
            for (int i = 0; i < Segments; i++)
            {
                var d = At(i + 1) - At(i);
                double f = d.LengthSqrd == 0 ? 0 : Math.Max(0, Math.Min(1, (p - At(i)).DotProduct(d) / d.LengthSqrd));
                double dist = (At(i) + d * f).DistanceTo(p);
                if (dist < bestD) { bestD = dist; best = i + f; }
            }
            return best;
        }
        public override double GetDistanceAtParameter(double value)
        {
            double d = 0; int i = 0;
            for (; i < Segments && i + 1 <= value; i++) d += At(i).DistanceTo(At(i + 1));
            if (i < Segments) d += At(i).DistanceTo(At(i + 1)) * (value - i);
            return d;
        }
        public override double GetParameterAtDistance(double dist)
        {
            for (int i = 0; i < Segments; i++)
            {
                double l = At(i).DistanceTo(At(i + 1));
                if (dist <= l) return i + (l == 0 ? 0 : dist / l);
                dist -= l;
            }
            return Segments;
        }
        internal override IEnumerable<Point3d> ExtentPoints() { return points; }
        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            for (int i = 0; i < points.Count; i++) points[i] = points[i].TransformBy(transform);
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            for (int i = 0; i < Segments; i++) entitySet.Add(new Line(At(i), At(i + 1)) { layerName = Layer, color = color });
        }
    }
}
