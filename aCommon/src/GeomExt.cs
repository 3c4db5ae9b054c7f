using System;

using Autodesk.AutoCAD.Geometry;

namespace aCommon
{
    /// <summary>
    /// Point helpers. Polar and Convert2d can also be called as extension methods: pt.Polar(angle, distance).
    /// </summary>
    public static class GeomExt
    {
        /// <summary>
        /// Points closer than this (drawing units) to the segment count as on it.
        /// </summary>
        const double pointTolerance = 1e-8;

        /// <summary>
        /// The point at the distance from the base point along the angle (radians from the X axis,
        /// in the XY plane), as AutoLISP's (polar pt angle distance); Z is kept.
        /// </summary>
        public static Point3d Polar(this Point3d basePoint, double angle, double distance)
        {
            return new Point3d(basePoint.X + distance * Math.Cos(angle), basePoint.Y + distance * Math.Sin(angle), basePoint.Z);
        }

        /// <summary>
        /// The 2D point at the distance from the base point along the angle (radians from the X axis).
        /// </summary>
        public static Point2d Polar(this Point2d basePoint, double angle, double distance)
        {
            return new Point2d(basePoint.X + distance * Math.Cos(angle), basePoint.Y + distance * Math.Sin(angle));
        }

        /// <summary>
        /// X and Y of the point, Z dropped (its projection onto the world XY plane).
        /// </summary>
        public static Point2d Convert2d(this Point3d point)
        {
            return new Point2d(point.X, point.Y);
        }

        public static Point3d midPoint(Point3d point1, Point3d point2)
        {
            return new Point3d((point1.X + point2.X) / 2.0, (point1.Y + point2.Y) / 2.0, (point1.Z + point2.Z) / 2.0);
        }

        /// <summary>
        /// True when the point lies on the segment from start to end, the ends included.
        /// </summary>
        public static bool isBetween(Point3d point, Point3d start, Point3d end)
        {
            Vector3d segment = end - start;
            double length = segment.Length;
            if (length <= pointTolerance)
                return point.DistanceTo(start) <= pointTolerance;

            double along = (point - start).DotProduct(segment) / length;
            if (along < -pointTolerance || along > length + pointTolerance)
                return false;
            Point3d foot = start + segment * (along / length);
            return point.DistanceTo(foot) <= pointTolerance * Math.Max(1.0, length);
        }
    }
}
