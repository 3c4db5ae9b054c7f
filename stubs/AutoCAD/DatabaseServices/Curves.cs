// Stand-in for the AutoCAD curve entities (Line, Circle, Arc, Polyline), written from the plug-ins'
// calls. Parameters follow AutoCAD: a line's is the distance from its start, a circle's and an arc's
// the angle, a polyline's the vertex index plus the fraction of the segment.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Curve : Entity
    {
        public virtual Point3d StartPoint { get { return GetPointAtParameter(StartParam); } set { throw new Runtime.Exception(ErrorStatus.NotApplicable); } }
        public virtual Point3d EndPoint { get { return GetPointAtParameter(EndParam); } set { throw new Runtime.Exception(ErrorStatus.NotApplicable); } }
        public virtual double StartParam { get { return 0; } }
        public abstract double EndParam { get; }
        public virtual bool Closed { get { return false; } set { } }
        public virtual double Area { get { return 0; } }
        public virtual Vector3d Normal { get; set; } = Vector3d.ZAxis;

        public abstract Point3d GetPointAtParameter(double value);
        /// <summary>The parameter of the point nearest the given point.</summary>
        public abstract double ClosestParameter(Point3d point);
        public abstract double GetDistanceAtParameter(double value);
        public abstract double GetParameterAtDistance(double dist);

        static bool On(Point3d a, Point3d b) { return a.DistanceTo(b) <= 1e-8; }
        public double GetParameterAtPoint(Point3d point)
        {
            double p = ClosestParameter(point);
            if (!On(GetPointAtParameter(p), point)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "eInvalidInput");
            return p;
        }
        public double GetDistAtPoint(Point3d point) { return GetDistanceAtParameter(GetParameterAtPoint(point)); }
        /// <summary>
        /// This stub ignores the extend flag, so the result always lies on the curve as drawn. In
        /// AutoCAD, extend set to true measures against the curve extended past its ends, such as
        /// the infinite line through a Line.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d givenPoint, bool extend) { return GetPointAtParameter(ClosestParameter(givenPoint)); }
        /// <summary>
        /// This stub ignores the direction and returns the plain nearest point. AutoCAD first
        /// projects the curve along that direction and then finds the closest point.
        /// </summary>
        public Point3d GetClosestPointTo(Point3d givenPoint, Vector3d direction, bool extend) { return GetClosestPointTo(givenPoint, extend); }
        public virtual Vector3d GetFirstDerivative(double value)
        {
            double h = 1e-6 * Math.Max(1, Math.Abs(EndParam - StartParam));
            double a = Math.Max(StartParam, value - h), b = Math.Min(EndParam, value + h);
            return (GetPointAtParameter(b) - GetPointAtParameter(a)) / (b - a);
        }
        public Vector3d GetFirstDerivative(Point3d point) { return GetFirstDerivative(GetParameterAtPoint(point)); }
        public double GetLength() { return GetDistanceAtParameter(EndParam); }
    }

    public partial class Line : Curve
    {
        internal Point3d start, end;
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { start = pointer1; end = pointer2; }
        public override Point3d StartPoint { get { return start; } set { AssertWriteEnabled(); start = value; } }
        public override Point3d EndPoint { get { return end; } set { AssertWriteEnabled(); end = value; } }
        public double Length { get { return start.DistanceTo(end); } }
        public Vector3d Delta { get { return end - start; } }
        public double Angle { get { var a = Math.Atan2(end.Y - start.Y, end.X - start.X); return a < 0 ? a + 2 * Math.PI : a; } }
        public double Thickness { get; set; }
        public override double EndParam { get { return Length; } }
        public override Point3d GetPointAtParameter(double value) { return Length == 0 ? start : start + Delta * (value / Length); }
        public override double ClosestParameter(Point3d p)
        {
            double l = Length;
            if (l == 0) return 0;
            return Math.Max(0, Math.Min(l, (p - start).DotProduct(Delta) / l));
        }
        public override double GetDistanceAtParameter(double value) { return value; }
        public override double GetParameterAtDistance(double dist) { return dist; }
        internal override IEnumerable<Point3d> ExtentPoints() { yield return start; yield return end; }
        public override void TransformBy(Matrix3d m) { AssertWriteEnabled(); start = start.TransformBy(m); end = end.TransformBy(m); }
    }

    public partial class Circle : Curve
    {
        internal Point3d center;
        internal double radius;
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { this.center = center; Normal = normal; this.radius = radius; }
        public Point3d Center { get { return center; } set { AssertWriteEnabled(); center = value; } }
        public double Radius { get { return radius; } set { AssertWriteEnabled(); radius = value; } }
        public override bool Closed { get { return true; } }
        public override double Area { get { return Math.PI * radius * radius; } }
        public override double EndParam { get { return 2 * Math.PI; } }
        /// <summary>
        /// This stub builds points in a plane parallel to world XY through the centre, so the
        /// Normal passed to the constructor has no effect. AutoCAD places them in the circle's own
        /// plane.
        /// </summary>
        public override Point3d GetPointAtParameter(double a) { return center + new Vector3d(Math.Cos(a), Math.Sin(a), 0) * radius; }
        public override double ClosestParameter(Point3d p)
        {
            double a = Math.Atan2(p.Y - center.Y, p.X - center.X);
            return a < 0 ? a + 2 * Math.PI : a;
        }
        public override double GetDistanceAtParameter(double value) { return value * radius; }
        public override double GetParameterAtDistance(double dist) { return dist / radius; }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            yield return center - new Vector3d(radius, radius, 0); yield return center + new Vector3d(radius, radius, 0);
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var edge = (center + new Vector3d(radius, 0, 0)).TransformBy(m);
            center = center.TransformBy(m); radius = center.DistanceTo(edge);
        }
    }

    public partial class Arc : Curve
    {
        internal Point3d center;
        internal double radius, startAngle, endAngle;
        public Arc() { }
        public Arc(Point3d center, double radius, double startAngle, double endAngle) { this.center = center; this.radius = radius; this.startAngle = startAngle; this.endAngle = endAngle; }
        public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle) : this(center, radius, startAngle, endAngle) { Normal = normal; }
        public Point3d Center { get { return center; } set { AssertWriteEnabled(); center = value; } }
        public double Radius { get { return radius; } set { AssertWriteEnabled(); radius = value; } }
        public double StartAngle { get { return startAngle; } set { AssertWriteEnabled(); startAngle = value; } }
        public double EndAngle { get { return endAngle; } set { AssertWriteEnabled(); endAngle = value; } }
        public double TotalAngle { get { double s = endAngle - startAngle; while (s <= 0) s += 2 * Math.PI; return s; } }
        public double Length { get { return TotalAngle * radius; } }
        public override double StartParam { get { return startAngle; } }
        public override double EndParam { get { return startAngle + TotalAngle; } }
        /// <summary>
        /// As with Circle, this stub does not use the arc's Normal, so points lie parallel to world
        /// XY rather than in the arc's own plane as in AutoCAD.
        /// </summary>
        public override Point3d GetPointAtParameter(double a) { return center + new Vector3d(Math.Cos(a), Math.Sin(a), 0) * radius; }
        public override double ClosestParameter(Point3d p)
        {
            double a = Math.Atan2(p.Y - center.Y, p.X - center.X) - startAngle;
            while (a < 0) a += 2 * Math.PI;
            while (a >= 2 * Math.PI) a -= 2 * Math.PI;
            if (a <= TotalAngle) return startAngle + a;
            // Outside the sweep: the nearer end.
            return GetPointAtParameter(StartParam).DistanceTo(p) <= GetPointAtParameter(EndParam).DistanceTo(p) ? StartParam : EndParam;
        }
        public override double GetDistanceAtParameter(double value) { return (value - startAngle) * radius; }
        public override double GetParameterAtDistance(double dist) { return startAngle + dist / radius; }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            yield return StartPoint; yield return EndPoint;
            for (int q = 0; q < 8; q++)
            {
                double a = q * Math.PI / 2;
                double rel = a - startAngle; while (rel < 0) rel += 2 * Math.PI; while (rel >= 2 * Math.PI) rel -= 2 * Math.PI;
                if (rel <= TotalAngle) yield return GetPointAtParameter(a);
            }
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            var s = StartPoint.TransformBy(m); var e = EndPoint.TransformBy(m);
            var edge = (center + new Vector3d(radius, 0, 0)).TransformBy(m);
            center = center.TransformBy(m); radius = center.DistanceTo(edge);
            bool mirrored = m.CoordinateSystem3d.Xaxis.CrossProduct(m.CoordinateSystem3d.Yaxis).Z < 0;
            if (mirrored) { var t = s; s = e; e = t; }
            startAngle = Math.Atan2(s.Y - center.Y, s.X - center.X); endAngle = Math.Atan2(e.Y - center.Y, e.X - center.X);
            if (startAngle < 0) startAngle += 2 * Math.PI; if (endAngle < 0) endAngle += 2 * Math.PI;
        }
    }

    /// <summary>Lightweight polyline: 2D vertices with bulges at an elevation.</summary>
    public partial class Polyline : Curve
    {
        internal struct Vertex { public Point2d Pt; public double Bulge, StartWidth, EndWidth; }
        internal List<Vertex> vertices = new List<Vertex>();
        internal bool closed;
        internal double elevation, constantWidth;

        public Polyline() { }
        /// <summary>
        /// This stub ignores the argument. In AutoCAD it only reserves room, so in both a new
        /// polyline starts with no vertices.
        /// </summary>
        public Polyline(int vertices) { }
        public int NumberOfVertices { get { return vertices.Count; } }
        public override bool Closed { get { return closed; } set { AssertWriteEnabled(); closed = value; } }
        public double Elevation { get { return elevation; } set { AssertWriteEnabled(); elevation = value; } }
        public bool HasBulges { get { return vertices.Any(v => v.Bulge != 0); } }
        public double Length { get { return GetDistanceAtParameter(EndParam); } }
        int Segments { get { return vertices.Count == 0 ? 0 : (closed ? vertices.Count : vertices.Count - 1); } }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            AssertWriteEnabled();
            vertices.Insert(index, new Vertex { Pt = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
        }
        public Point2d GetPoint2dAt(int index) { return vertices[index].Pt; }
        public Point3d GetPoint3dAt(int index) { var p = vertices[index].Pt; return new Point3d(p.X, p.Y, elevation); }
        public double GetBulgeAt(int index) { return vertices[index].Bulge; }
        public double GetStartWidthAt(int index) { return vertices[index].StartWidth; }

        public SegmentType GetSegmentType(int index)
        {
            if (index < 0 || index >= vertices.Count) throw new Runtime.Exception(ErrorStatus.InvalidIndex, "eInvalidIndex");
            if (vertices.Count == 1) return SegmentType.Point;
            if (index >= Segments) return SegmentType.Empty;
            var a = vertices[index].Pt; var b = vertices[(index + 1) % vertices.Count].Pt;
            if (a.IsEqualTo(b)) return SegmentType.Coincident;
            return vertices[index].Bulge == 0 ? SegmentType.Line : SegmentType.Arc;
        }
        public LineSegment3d GetLineSegmentAt(int index)
        {
            return new LineSegment3d(GetPoint3dAt(index), GetPoint3dAt((index + 1) % vertices.Count));
        }
        public CircularArc3d GetArcSegmentAt(int index)
        {
            var a = GetPoint3dAt(index); var b = GetPoint3dAt((index + 1) % vertices.Count);
            return new CircularArc3d(a, ArcMid(index), b);
        }
        Point3d ArcMid(int index)
        {
            // The bulge is tan(sweep/4); the arc's middle lies off the chord's midpoint by bulge*chord/2.
            var a = vertices[index].Pt; var b = vertices[(index + 1) % vertices.Count].Pt; double bulge = vertices[index].Bulge;
            var mid = new Point2d((a.X + b.X) / 2, (a.Y + b.Y) / 2); var chord = b - a;
            var left = new Vector2d(-chord.Y, chord.X);
            var m = mid + left * (bulge / 2);
            return new Point3d(m.X, m.Y, elevation);
        }
        double SegLength(int i)
        {
            var a = vertices[i].Pt; var b = vertices[(i + 1) % vertices.Count].Pt; double c = a.GetDistanceTo(b), bu = vertices[i].Bulge;
            if (bu == 0 || c == 0) return c;
            double sweep = 4 * Math.Atan(Math.Abs(bu)); double r = c / (2 * Math.Sin(sweep / 2));
            return r * sweep;
        }
        Point3d SegPoint(int i, double f)
        {
            var a = GetPoint3dAt(i); var b = GetPoint3dAt((i + 1) % vertices.Count); double bu = vertices[i].Bulge;
            if (bu == 0 || a.IsEqualTo(b)) return a + (b - a) * f;
            var arc = GetArcSegmentAt(i);
            double ang = arc.StartAngle + (arc.EndAngle - arc.StartAngle) * f;
            var x = arc.ReferenceVector; var y = arc.Normal.CrossProduct(x);
            return arc.Center + x * (arc.Radius * Math.Cos(ang)) + y * (arc.Radius * Math.Sin(ang));
        }
        public override double EndParam { get { return Segments; } }
        public override Point3d GetPointAtParameter(double value)
        {
            if (vertices.Count == 0) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            int i = (int)Math.Floor(value); double f = value - i;
            if (i >= Segments) { i = Math.Max(0, Segments - 1); f = Segments == 0 ? 0 : 1; }
            return Segments == 0 ? GetPoint3dAt(0) : SegPoint(i, f);
        }
        public override double ClosestParameter(Point3d p)
        {
            double best = 0, bestD = double.MaxValue;
            for (int i = 0; i < Segments; i++)
            {
                // Coarse sampling, then refinement by bisection of the best interval.
                int n = vertices[i].Bulge == 0 ? 1 : 64;
                for (int k = 0; k <= n; k++)
                {
                    double f = (double)k / n;
                    if (n == 1)
                    {
                        var a = GetPoint3dAt(i); var b = GetPoint3dAt((i + 1) % vertices.Count); var d = b - a;
                        f = d.LengthSqrd == 0 ? 0 : Math.Max(0, Math.Min(1, (p - a).DotProduct(d) / d.LengthSqrd));
                    }
                    double dist = SegPoint(i, f).DistanceTo(p);
                    if (dist < bestD) { bestD = dist; best = i + f; }
                    if (n == 1) break;
                }
                if (n > 1)
                {
                    double lo = Math.Max(i, best - 1.0 / n), hi = Math.Min(i + 1, best + 1.0 / n);
                    if (best >= i && best <= i + 1)
                        for (int it = 0; it < 60; it++)
                        {
                            double m1 = lo + (hi - lo) / 3, m2 = hi - (hi - lo) / 3;
                            if (SegPoint(i, m1 - i).DistanceTo(p) < SegPoint(i, m2 - i).DistanceTo(p)) hi = m2; else lo = m1;
                        }
                    double c = (lo + hi) / 2; double cd = SegPoint(i, c - i).DistanceTo(p);
                    if (cd <= bestD) { bestD = cd; best = c; }
                }
            }
            return best;
        }
        public override double GetDistanceAtParameter(double value)
        {
            double d = 0; int i = 0;
            for (; i < Segments && i + 1 <= value; i++) d += SegLength(i);
            if (i < Segments) d += SegLength(i) * (value - i);
            return d;
        }
        public override double GetParameterAtDistance(double dist)
        {
            for (int i = 0; i < Segments; i++)
            {
                double l = SegLength(i);
                if (dist <= l) return i + (l == 0 ? 0 : dist / l);
                dist -= l;
            }
            return Segments;
        }
        /// <summary>
        /// This stub sums over the vertices only and leaves bulges out: 0,0 10,0 10,10 0,10 gives
        /// (0+100+100+0)/2 = 100 whatever the bulges. AutoCAD adds or removes the area between each
        /// arc and its chord.
        /// </summary>
        public override double Area
        {
            get
            {
                double a = 0; int n = vertices.Count;
                for (int i = 0; i < n; i++) { var p = vertices[i].Pt; var q = vertices[(i + 1) % n].Pt; a += p.X * q.Y - q.X * p.Y; }
                return Math.Abs(a) / 2;
            }
        }
        internal override IEnumerable<Point3d> ExtentPoints()
        {
            for (int i = 0; i < vertices.Count; i++) yield return GetPoint3dAt(i);
            for (int i = 0; i < Segments; i++) if (vertices[i].Bulge != 0) for (int k = 1; k < 16; k++) yield return SegPoint(i, k / 16.0);
        }
        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            bool mirrored = m.CoordinateSystem3d.Xaxis.CrossProduct(m.CoordinateSystem3d.Yaxis).Z < 0;
            for (int i = 0; i < vertices.Count; i++)
            {
                var v = vertices[i]; var p = GetPoint3dAt(i).TransformBy(m);
                v.Pt = new Point2d(p.X, p.Y); if (mirrored) v.Bulge = -v.Bulge; vertices[i] = v;
                if (i == 0) elevation = p.Z;
            }
        }
        public override void Explode(DBObjectCollection entitySet)
        {
            for (int i = 0; i < Segments; i++)
            {
                Entity e;
                if (vertices[i].Bulge == 0) e = new Line(GetPoint3dAt(i), GetPoint3dAt((i + 1) % vertices.Count));
                else
                {
                    var arc = GetArcSegmentAt(i);
                    var refAng = Math.Atan2(arc.ReferenceVector.Y, arc.ReferenceVector.X);
                    double s = refAng + arc.StartAngle, en = refAng + arc.EndAngle;
                    if (arc.Normal.Z < 0) { s = refAng - arc.EndAngle; en = refAng - arc.StartAngle; }
                    e = new Arc(arc.Center, arc.Radius, s, en);
                }
                // This stub copies only layer and color onto each piece. In AutoCAD, the exploded
                // lines and arcs also keep the polyline's linetype, lineweight and other entity
                // properties.
                e.layerName = Layer; e.color = color;
                entitySet.Add(e);
            }
        }
    }
}
