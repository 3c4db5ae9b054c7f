/*
 * Tests whether a point lies on a lightweight polyline by taking each segment's 3D curve and
 * asking that curve whether the point is on it.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace aCommon
{
    public class Polylines
    {
        public Boolean isPointOnPolyline(Polyline pl, Point3d pt)
        {
            Boolean result = false;
            for (Int32 n = 0; n < pl.NumberOfVertices; n++)
            {
                Curve3d segment = null;
                SegmentType st = pl.GetSegmentType(n);
                // Only arc and line segments are tested; any other segment type leaves segment
                // null, and that index is skipped.
                if (st == SegmentType.Arc)
                    segment = pl.GetArcSegmentAt(n);
                else
                    if (st == SegmentType.Line)
                        segment = pl.GetLineSegmentAt(n);
                if (segment != null)
                {
                    result = segment.IsOn(pt);
                    if (result) // if the point is on one of the segments
                        break;
                }
            }
            // False when the polyline has no vertices or when no tested segment contains the
            // point.
            return result;
        }
    }
}
