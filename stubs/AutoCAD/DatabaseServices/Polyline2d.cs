// Stand-in for the AutoCAD API, written from the plug-ins' calls: the old-style 2D polyline
// (POLYLINE), its vertices with bulges at one elevation. Its geometry is that of the lightweight
// polyline with the same vertices.
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum Poly2dType { SimplePoly = 0, FitCurvePoly = 1, QuadSplinePoly = 2, CubicSplinePoly = 3 }

    public partial class Polyline2d : Curve
    {
        internal List<Point2d> points = new List<Point2d>();
        internal List<double> bulges = new List<double>();
        internal bool closed;
        internal double elevation, startWidth, endWidth;
        internal Poly2dType polyType;

        public Polyline2d() { }
        public Polyline2d(Poly2dType type, Point3dCollection vertices, double elevation, bool closed, double startWidth, double endWidth, DoubleCollection bulges)
        {
            polyType = type; this.elevation = elevation; this.closed = closed; this.startWidth = startWidth; this.endWidth = endWidth;
            for (int i = 0; i < vertices.Count; i++)
            {
                points.Add(new Point2d(vertices[i].X, vertices[i].Y));
                this.bulges.Add(bulges != null && i < bulges.Count ? bulges[i] : 0.0);
            }
        }

        public Poly2dType PolyType { get { return polyType; } set { AssertWriteEnabled(); polyType = value; } }
        public override bool Closed { get { return closed; } set { AssertWriteEnabled(); closed = value; } }
        public double Elevation { get { return elevation; } set { AssertWriteEnabled(); elevation = value; } }
        public double Length { get { return GetDistanceAtParameter(EndParam); } }

        /// <summary>The same vertices as a lightweight polyline, for the geometry.</summary>
        Polyline Shape()
        {
            var pl = new Polyline { closed = closed, elevation = elevation, Normal = Normal };
            for (int i = 0; i < points.Count; i++)
                pl.vertices.Add(new Polyline.Vertex { Pt = points[i], Bulge = bulges[i], StartWidth = startWidth, EndWidth = endWidth });
            return pl;
        }

        public override double EndParam { get { return Shape().EndParam; } }
        public override Point3d GetPointAtParameter(double value) { return Shape().GetPointAtParameter(value); }
        public override double ClosestParameter(Point3d point) { return Shape().ClosestParameter(point); }
        public override double GetDistanceAtParameter(double value) { return Shape().GetDistanceAtParameter(value); }
        public override double GetParameterAtDistance(double dist) { return Shape().GetParameterAtDistance(dist); }
        public override double Area { get { return Shape().Area; } }
        internal override IEnumerable<Point3d> ExtentPoints() { return Shape().ExtentPoints(); }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            var pl = Shape();
            pl.TransformBy(transform);
            for (int i = 0; i < points.Count; i++) { points[i] = pl.vertices[i].Pt; bulges[i] = pl.vertices[i].Bulge; }
            elevation = pl.elevation;
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            var set = new DBObjectCollection();
            Shape().Explode(set);
            foreach (Entity e in set) { e.layerName = Layer; e.color = color; entitySet.Add(e); }
        }
    }
}
