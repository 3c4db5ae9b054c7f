// Stand-in for the AutoCAD geometry API (Autodesk.AutoCAD.Geometry), written from the plug-ins' calls.
// Curve3d and the two kinds a polyline's segments come back as (Polyline.GetLineSegmentAt /
// GetArcSegmentAt): LineSegment3d and CircularArc3d. IsOn is within the EqualPoint tolerance.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public abstract partial class Curve3d
    {
        public abstract Point3d StartPoint { get; }
        public abstract Point3d EndPoint { get; }

        public bool IsOn(Point3d point) => IsOn(point, Tolerance.Global);
        public abstract bool IsOn(Point3d point, Tolerance tolerance);
    }

    public partial class LineSegment3d : Curve3d
    {
        readonly Point3d start, end;

        public LineSegment3d(Point3d startPoint, Point3d endPoint)
        {
            start = startPoint;
            end = endPoint;
        }

        public override Point3d StartPoint => start;
        public override Point3d EndPoint => end;
        public Point3d MidPoint => new Point3d((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
        public double Length => start.DistanceTo(end);

        /// <summary>Unit vector from start to end.</summary>
        public Vector3d Direction => (end - start).GetNormal();

        public override bool IsOn(Point3d point, Tolerance tolerance)
        {
            Vector3d d = end - start;
            double len2 = d.LengthSqrd;
            double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, (point - start).DotProduct(d) / len2));
            return (start + d * t).DistanceTo(point) <= tolerance.EqualPoint;
        }

        public override string ToString() => "(" + start + "," + end + ")";
    }

    /// <summary>An arc of radius about center in the plane normal to Normal, running counterclockwise
    /// (seen from the tip of Normal) from StartAngle to EndAngle, both measured from ReferenceVector.</summary>
    public partial class CircularArc3d : Curve3d
    {
        public CircularArc3d(Point3d center, Vector3d normal, Vector3d referenceVector, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Normal = normal.GetNormal();
            // Only the part of the reference vector that lies in the arc's plane counts.
            Vector3d r = referenceVector - Normal * referenceVector.DotProduct(Normal);
            ReferenceVector = r.IsZeroLength() ? Vector3d.ArbitraryXAxis(Normal) : r.GetNormal();
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        /// <summary>The arc from startPoint through pointOnArc to endPoint; three points on a line throw.</summary>
        public CircularArc3d(Point3d startPoint, Point3d pointOnArc, Point3d endPoint)
        {
            Vector3d a = pointOnArc - startPoint, b = endPoint - startPoint;
            Vector3d axb = a.CrossProduct(b);
            double d = 2 * axb.LengthSqrd;
            if (d <= 1e-300 || axb.Length <= Tolerance.Global.EqualVector * a.Length * b.Length)
                throw new ArgumentException("The three points of an arc cannot lie on one line.");
            Center = startPoint + (b * a.LengthSqrd - a * b.LengthSqrd).CrossProduct(axb) / d;
            Normal = axb.GetNormal();
            ReferenceVector = (startPoint - Center).GetNormal();
            Radius = startPoint.DistanceTo(Center);
            StartAngle = 0;
            EndAngle = ReferenceVector.GetAngleTo(endPoint - Center, Normal);
        }

        public Point3d Center { get; }
        public Vector3d Normal { get; }
        public Vector3d ReferenceVector { get; }
        public double Radius { get; }
        public double StartAngle { get; }
        public double EndAngle { get; }

        public override Point3d StartPoint => PointAt(StartAngle);
        public override Point3d EndPoint => PointAt(EndAngle);

        Point3d PointAt(double angle) =>
            Center + ReferenceVector * (Radius * Math.Cos(angle)) + Normal.CrossProduct(ReferenceVector) * (Radius * Math.Sin(angle));

        public override bool IsOn(Point3d point, Tolerance tolerance)
        {
            Vector3d v = point - Center;
            if (Math.Abs(v.DotProduct(Normal)) > tolerance.EqualPoint || Math.Abs(v.Length - Radius) > tolerance.EqualPoint)
                return false;
            if (point.DistanceTo(StartPoint) <= tolerance.EqualPoint || point.DistanceTo(EndPoint) <= tolerance.EqualPoint)
                return true;
            double sweep = EndAngle - StartAngle;
            double a = ReferenceVector.GetAngleTo(v, Normal) - StartAngle;
            a %= 2 * Math.PI;
            if (a < 0) a += 2 * Math.PI;
            return a <= sweep;
        }

        public override string ToString() => "(" + Center + "," + Radius + "," + StartAngle + "," + EndAngle + ")";
    }
}
